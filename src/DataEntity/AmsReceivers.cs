using SqlSugar;
using System;
using System.ComponentModel;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using RenneVik.Attributes;

namespace RenneVik.PushMessage.DataEntity;

/// <summary>
/// AmsReceivers数据模型实体类
/// </summary>
[Description("AmsReceivers数据模型实体类")]
[DisplayName("AmsReceivers数据模型实体类")]
[SugarTable("AmsReceivers", "AmsReceivers表")]
[Table("AmsReceivers")]
[SysTable]
[Serializable]
public class AmsReceivers : IDataEntity, IName
{
    /// <summary>
    /// Id
    /// </summary>
    [Display(Name = "Id"), DisplayName("Id")]
    [SugarColumn(ColumnDescription = "Id", IsPrimaryKey = true)]
    [Key, Required]
    public virtual long Id { get; set; }

    /// <summary>
    /// 消息Id
    /// </summary>
    [Display(Name = "消息Id"), DisplayName("消息Id")]
    [SugarColumn(ColumnDescription = "消息Id", DefaultValue = "0")]
    public virtual long AmsId { get; set; }

    /// <summary>
    /// 接收人客户端唯一标识
    /// </summary>
    [Display(Name = "接收人客户端唯一标识"), DisplayName("接收人客户端唯一标识")]
    [SugarColumn(ColumnDescription = "接收人客户端唯一标识", Length = 96, DefaultValue = "")]
    [MaxLength(96)]
    public virtual string ClientId { get; set; }

    /// <summary>
    /// 接收人人员 Id
    /// </summary>
    [Display(Name = "接收人人员 Id"), DisplayName("接收人人员 Id")]
    [SugarColumn(ColumnDescription = "接收人人员 Id", DefaultValue = "0")]
    public virtual long PersonnelId { get; set; }

    /// <summary>
    /// 接收人人员姓名
    /// </summary>
    [Display(Name = "接收人人员姓名"), DisplayName("接收人人员姓名")]
    [SugarColumn(ColumnDescription = "接收人人员姓名", Length = 96, DefaultValue = "")]
    [MaxLength(96)]
    public virtual string Name { get; set; }

    /// <summary>
    /// 接收人人员手机号
    /// </summary>
    [Display(Name = "接收人人员手机号"), DisplayName("接收人人员手机号")]
    [SugarColumn(ColumnDescription = "接收人人员手机号", Length = 96, DefaultValue = "")]
    [MaxLength(96)]
    public virtual string PhoneNum { get; set; }

    /// <summary>
    /// 消息标题
    /// </summary>
    [Display(Name = "消息标题"), DisplayName("消息标题")]
    [SugarColumn(ColumnDescription = "消息标题", Length = 150, DefaultValue = "")]
    [MaxLength(150)]
    public virtual string Title { get; set; }

    /// <summary>
    /// 消息内容
    /// </summary>
    [Display(Name = "消息内容"), DisplayName("消息内容")]
    [SugarColumn(ColumnDescription = "消息内容", Length = 12288, DefaultValue = "")]
    [MaxLength(12288)]
    public virtual string Body { get; set; }
}
