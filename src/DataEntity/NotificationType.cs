/*
 * Describes one kind of notification in the NotificationType table: its display name, whether it
 * is pushed, its level, a link and a content template. Unlike the other entities here, it has no
 * owner, creator or timestamp columns.
 */
using System;
using System.ComponentModel;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using SqlSugar;
using RenneVik.Attributes;

namespace RenneVik.PushMessage.DataEntity;

/// <summary>
/// 通知类型数据模型实体类
/// </summary>
[Description("通知类型数据模型实体类")]
[DisplayName("通知类型数据模型实体类")]
[SugarTable("NotificationType", "通知类型表")]
[Table("NotificationType")]
[SysTable]
[Serializable]
public class NotificationType : IDataEntity, IBaseId, IName, INotes
{
    /// <summary>
    /// Per the column description, the Id puts a category in its first three digits and a
    /// subcategory in the last four. A value such as 1010023 therefore reads as category 101,
    /// subcategory 0023; nothing here checks the digit count.
    /// </summary>
    [Key]
    [Required]
    [Display(Name = "通知类型 Id")]
    [DisplayName("通知类型 Id")]
    [SugarColumn(ColumnDescription = "通知类型 Id（前三位，大分类，后四位细分类）", DefaultValue = "0", IsPrimaryKey = true)]
    public virtual long Id { get; set; }

    [Display(Name = "通知类型名称")]
    [DisplayName("通知类型名称")]
    [SugarColumn(ColumnDescription = "通知类型名称", DefaultValue = "", Length = 384)]
    [MaxLength(384)]
    public virtual string? Name { get; set; }

    /// <summary>
    /// IsPush has empty display names and an empty description, so any UI that reads these
    /// attributes shows a blank label.
    /// </summary>
    [Display(Name = "")]
    [DisplayName("")]
    [SugarColumn(ColumnDescription = "", DefaultValue = "0")]
    public virtual bool IsPush { get; set; }

    /// <summary>
    /// Link is bounded only by the column Length of 256. Without a MaxLength attribute, annotation
    /// validation does not check it before the database does.
    /// </summary>
    [Display(Name = "通知链接")]
    [DisplayName("通知链接")]
    [SugarColumn(ColumnDescription = "通知链接", DefaultValue = "", Length = 256)]
    public virtual string? Link { get; set; }

    /// <summary>
    /// The Level values 0, 1 and 2 are listed only in the column description; the int itself is
    /// unrestricted.
    /// </summary>
    [Display(Name = "通知等级")]
    [DisplayName("通知等级")]
    [SugarColumn(ColumnDescription = "通知等级（0：一般通知；1：提醒通知；2：预警通知）", DefaultValue = "0")]
    public virtual int Level { get; set; }

    [Display(Name = "通知内容模板")]
    [DisplayName("通知内容模板")]
    [SugarColumn(ColumnDescription = "通知内容模板", DefaultValue = "", Length = 6144)]
    [MaxLength(6144)]
    public virtual string? Template { get; set; }

    [Display(Name = "备注描述")]
    [DisplayName("备注描述")]
    [SugarColumn(ColumnDescription = "备注描述", DefaultValue = "", Length = 6144)]
    [MaxLength(6144)]
    public virtual string? Notes { get; set; }
}
