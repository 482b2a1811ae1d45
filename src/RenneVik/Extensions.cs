using System.Collections;
using Microsoft.AspNetCore.Http;
using Microsoft.Extensions.Primitives;

namespace RenneVik;

/// <summary>
/// 通用扩展方法
/// </summary>
public static class Extensions
{
    /// <summary>
    /// 是否有值：非 null、非空白字符串、非空集合、非零数字
    /// </summary>
    public static bool HasVal<T>(this T value) => value switch
    {
        null => false,
        string text => !string.IsNullOrWhiteSpace(text),
        IEnumerable items => items.GetEnumerator().MoveNext(),
        IConvertible number when number.GetTypeCode() is >= TypeCode.SByte and <= TypeCode.Decimal => number.ToDecimal(null) != 0,
        _ => true
    };

    /// <summary>
    /// 读取请求头中的客户端信息（AppType、ClientType）
    /// </summary>
    public static (StringValues AppType, StringValues ClientType) GetClientInfo(this HttpContext context) =>
        context is null ? default : (context.Request.Headers["AppType"], context.Request.Headers["ClientType"]);
}

/// <summary>
/// 键值对
/// </summary>
public class KeyValue<TKey, TValue>
{
    public TKey Key { get; set; }

    public TValue Value { get; set; }
}
