using SqlSugar;
using System;
using System.ComponentModel;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using RenneVik.Attributes;

namespace RenneVik.PushMessage.DataEntity;

/// <summary>
/// 用户账号客户端关系数据模型实体类
/// </summary>
[Description("用户账号客户端关系数据模型实体类")]
[DisplayName("用户账号客户端关系数据模型实体类")]
[SugarTable("AccountClient", "用户账号客户端关系表")]
[Table("AccountClient")]
[SysTable]
[SugarIndex("IX_{table}_ClientId", nameof(AppType), OrderByType.Asc, nameof(ClientType), OrderByType.Asc, nameof(ClientId), OrderByType.Asc, false)]
[SugarIndex("IX_{table}_PersonnelId", nameof(AppType), OrderByType.Asc, nameof(ClientType), OrderByType.Asc, nameof(PersonnelId), OrderByType.Asc, true)]
[Serializable]
public class AccountClient : IDataEntity, ICreateUserName, ICreateBy, ICreateTime
{
    /// <summary>
    /// 账号客户端 ID
    /// </summary>
    [Display(Name = "账号客户端 ID"), DisplayName("账号客户端 ID")]
    [SugarColumn(ColumnDescription = "账号客户端 ID", IsPrimaryKey = true)]
    [Key, Required]
    public virtual long Id { get; set; }

    /// <summary>
    /// 人员ID
    /// </summary>
    [Display(Name = "人员ID"), DisplayName("人员ID")]
    [SugarColumn(ColumnDescription = "人员ID", DefaultValue = "0")]
    public virtual long PersonnelId { get; set; }

    /// <summary>
    /// 应用程序类型
    /// </summary>
    [Display(Name = "应用程序类型"), DisplayName("应用程序类型")]
    [SugarColumn(ColumnDescription = "应用程序类型", Length = 192, DefaultValue = "")]
    [MaxLength(192)]
    public virtual string AppType { get; set; }

    /// <summary>
    /// 客户端类型
    /// </summary>
    [Display(Name = "客户端类型"), DisplayName("客户端类型")]
    [SugarColumn(ColumnDescription = "客户端类型（WeChatSmall：微信小程序，PC：Web PC 端，Android：Android，IOS：IOS）", Length = 192, DefaultValue = "")]
    [MaxLength(192)]
    public virtual string ClientType { get; set; }

    /// <summary>
    /// 客户端/用户唯一标识
    /// </summary>
    [Display(Name = "客户端/用户唯一标识"), DisplayName("客户端/用户唯一标识")]
    [SugarColumn(ColumnDescription = "客户端/用户唯一标识", Length = 384, DefaultValue = "")]
    [MaxLength(384)]
    public virtual string ClientId { get; set; }

    /// <summary>
    /// 用户在开放平台的唯一标识符
    /// </summary>
    [Display(Name = "用户在开放平台的唯一标识符"), DisplayName("用户在开放平台的唯一标识符")]
    [SugarColumn(ColumnDescription = "用户在开放平台的唯一标识符", Length = 384, DefaultValue = "")]
    [MaxLength(384)]
    public virtual string UnionId { get; set; }

    /// <summary>
    /// 创建人
    /// </summary>
    [Display(Name = "创建人"), DisplayName("创建人")]
    [SugarColumn(ColumnDescription = "创建人", IsOnlyIgnoreUpdate = true, DefaultValue = "0")]
    public virtual long CreateBy { get; set; }

    /// <summary>
    /// 创建人姓名
    /// </summary>
    [Display(Name = "创建人姓名"), DisplayName("创建人姓名")]
    [SugarColumn(ColumnDescription = "创建人姓名", Length = 256, IsOnlyIgnoreUpdate = true, DefaultValue = "")]
    [MaxLength(256)]
    public virtual string CreateUserName { get; set; }

    /// <summary>
    /// 创建时间
    /// </summary>
    [Display(Name = "创建时间"), DisplayName("创建时间")]
    [SugarColumn(ColumnDescription = "创建时间", IsOnlyIgnoreUpdate = true, DefaultValue = "1753-01-01 00:00:00")]
    public virtual DateTime CreateTime { get; set; } = DateTime.Now;
}
