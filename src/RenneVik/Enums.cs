namespace RenneVik.Enums;

/// <summary>
/// 错误码
/// </summary>
public enum ErrorCode
{
    [Description("请求参数不能为空")] D1000 = 1000,
    [Description("请求参数不能为空")] D1001 = 1001,
    [Description("记录不存在")] D1002 = 1002,
    [Description("记录不存在")] D1005 = 1005,
    [Description("记录不存在")] D1008 = 1008,
    [Description("记录已存在")] D1009 = 1009,
    [Description("记录不存在")] D1014 = 1014,
    [Description("记录已存在")] D1018 = 1018,
    [Description("记录不存在")] D2000 = 2000,
    [Description("记录不存在")] D2004 = 2004,
    [Description("请求参数不能为空")] D4004 = 4004,
    [Description("请求参数不能为空")] D5000 = 5000,
    [Description("记录不存在")] D5005 = 5005,
    [Description("参数不能为空")] ParameterIsNull = 9000,
    [Description("数据不存在")] EntityNotExist = 9001,
    [Description("参数不正确")] 参数不正确 = 9002,
    [Description("数据不存在")] 数据不存在 = 9003
}

/// <summary>
/// 同步状态
/// </summary>
public enum SyncStatus
{
    Fail = 0,
    Success = 1,
    成功 = Success
}

/// <summary>
/// 推送平台
/// </summary>
public enum PushPlatform
{
    android,
    ios
}
