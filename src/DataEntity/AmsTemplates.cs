using SqlSugar;
using System;
using System.ComponentModel;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using RenneVik.Attributes;

namespace RenneVik.PushMessage.DataEntity;

/// <summary>
/// AmsTemplates数据模型实体类
/// </summary>
[Description("AmsTemplates数据模型实体类")]
[DisplayName("AmsTemplates数据模型实体类")]
[SugarTable("AmsTemplates", "AmsTemplates表")]
[Table("AmsTemplates")]
[SysTable]
[Serializable]
public class AmsTemplates : IDataEntity, IName, INotes, ICode, ICreateBy, ICreateTime, IModifyBy, IModifyTime
{
    /// <summary>
    /// Id
    /// </summary>
    [Display(Name = "Id"), DisplayName("Id")]
    [SugarColumn(ColumnDescription = "Id", IsPrimaryKey = true)]
    [Key, Required]
    public virtual long Id { get; set; }

    /// <summary>
    /// 消息模板Code 
    /// </summary>
    [Display(Name = "消息模板Code "), DisplayName("消息模板Code ")]
    [SugarColumn(ColumnDescription = "消息模板Code （唯一）", Length = 96, DefaultValue = "")]
    [MaxLength(96)]
    public virtual string Code { get; set; }

    /// <summary>
    /// 消息模板名称
    /// </summary>
    [Display(Name = "消息模板名称"), DisplayName("消息模板名称")]
    [SugarColumn(ColumnDescription = "消息模板名称", Length = 192, DefaultValue = "")]
    [MaxLength(192)]
    public virtual string Name { get; set; }

    /// <summary>
    /// 消息模板备注
    /// </summary>
    [Display(Name = "消息模板备注"), DisplayName("消息模板备注")]
    [SugarColumn(ColumnDescription = "消息模板备注", Length = 192, DefaultValue = "")]
    [MaxLength(192)]
    public virtual string Notes { get; set; }

    /// <summary>
    /// 消息类型  
    /// </summary>
    [Display(Name = "消息类型  "), DisplayName("消息类型  ")]
    [SugarColumn(ColumnDescription = "消息类型  （0: 通知 1:透传 9:撤回）", DefaultValue = "0")]
    public virtual int Type { get; set; }

    /// <summary>
    /// 消息标题
    /// </summary>
    [Display(Name = "消息标题"), DisplayName("消息标题")]
    [SugarColumn(ColumnDescription = "消息标题", Length = 150, DefaultValue = "")]
    [MaxLength(150)]
    public virtual string Title { get; set; }

    /// <summary>
    /// 消息体
    /// </summary>
    [Display(Name = "消息体"), DisplayName("消息体")]
    [SugarColumn(ColumnDescription = "消息体", Length = 768, DefaultValue = "")]
    [MaxLength(768)]
    public virtual string Body { get; set; }

    /// <summary>
    /// 消息离线时间
    /// </summary>
    [Display(Name = "消息离线时间"), DisplayName("消息离线时间")]
    [SugarColumn(ColumnDescription = "消息离线时间（消息离线时间设置，单位毫秒，-1表示不设离线， 个推的免费版最多3天，个推的VIP版最多7天）", DefaultValue = "3600000")]
    public virtual int Ttl { get; set; }

    /// <summary>
    /// 消息点击事件 
    /// </summary>
    [Display(Name = "消息点击事件 "), DisplayName("消息点击事件 ")]
    [SugarColumn(ColumnDescription = "消息点击事件 (0：纯通知，无后续动作  1：打开应用首页  2：打开应用内特定页面 3：打开网页地址)", DefaultValue = "0")]
    public virtual int ClickEvent { get; set; }

    /// <summary>
    /// 点击事件参数 
    /// </summary>
    [Display(Name = "点击事件参数 "), DisplayName("点击事件参数 ")]
    [SugarColumn(ColumnDescription = "点击事件参数 (ClickEvent为0或1时，该列应为空)", Length = 3072, DefaultValue = "")]
    [MaxLength(3072)]
    public virtual string EventArgs { get; set; }

    /// <summary>
    /// 是否启用消息模板，0：不启用，1：启用
    /// </summary>
    [Display(Name = "是否启用消息模板，0：不启用，1：启用"), DisplayName("是否启用消息模板，0：不启用，1：启用")]
    [SugarColumn(ColumnDescription = "是否启用消息模板，0：不启用，1：启用", DefaultValue = "0")]
    public virtual string IsEnable { get; set; }

    /// <summary>
    /// 创建人
    /// </summary>
    [Display(Name = "创建人"), DisplayName("创建人")]
    [SugarColumn(ColumnDescription = "创建人", IsOnlyIgnoreUpdate = true, DefaultValue = "0")]
    public virtual long CreateBy { get; set; }

    /// <summary>
    /// 修改者
    /// </summary>
    [Display(Name = "修改者"), DisplayName("修改者")]
    [SugarColumn(ColumnDescription = "修改者", DefaultValue = "0")]
    public virtual long ModifyBy { get; set; }

    /// <summary>
    /// 创建时间
    /// </summary>
    [Display(Name = "创建时间"), DisplayName("创建时间")]
    [SugarColumn(ColumnDescription = "创建时间", IsOnlyIgnoreUpdate = true, DefaultValue = "1753-01-01 00:00:00")]
    public virtual DateTime CreateTime { get; set; } = DateTime.Now;

    /// <summary>
    /// 修改时间
    /// </summary>
    [Display(Name = "修改时间"), DisplayName("修改时间")]
    [SugarColumn(ColumnDescription = "修改时间", DefaultValue = "1753-01-01 00:00:00")]
    public virtual DateTime ModifyTime { get; set; } = DateTime.Now;
}
