namespace RenneVik.Attributes
{
    /// <summary>
    /// 标记系统数据表实体
    /// </summary>
    [AttributeUsage(AttributeTargets.Class)]
    public class SysTableAttribute : Attribute;
}

namespace RenneVik
{
    /// <summary>数据实体</summary>
    public interface IDataEntity;
    public interface IBaseId;
    public interface IName;
    public interface INotes;
    public interface ICode;
    public interface ICreateBy;
    public interface ICreateTime;
    public interface ICreateUserName;
    public interface IModifyBy;
    public interface IModifyTime;
    public interface IProjectId;
    public interface IOwnerId;
    public interface ITeamId;
    public interface ICorpId;
}
