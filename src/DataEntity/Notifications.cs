/*
 * Stores one in-site notification in the Notifications table, addressed through a chain of scope
 * ids: owner, project, participating company, team and person. Each row also holds the title and
 * body, the content variables, and the read and closed state. The non-unique composite index
 * key_index covers OwnerId, ProjectId, CorpId, TeamId, PersonnelId, SendDate, Type and IsReaded in
 * that order. Filters that start from OwnerId and move rightward can seek on it, while a filter
 * that skips OwnerId gains little from it.
 */
using System;
using System.ComponentModel;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using SqlSugar;
using RenneVik.Attributes;

namespace RenneVik.PushMessage.DataEntity;

/// <summary>
/// 站内通知数据模型实体类
/// </summary>
[Description("站内通知数据模型实体类")]
[DisplayName("站内通知数据模型实体类")]
[SugarTable("Notifications", "站内通知表")]
[Table("Notifications")]
[SysTable]
[Serializable]
[SugarIndex("key_index", nameof(OwnerId), OrderByType.Asc, nameof(ProjectId), OrderByType.Asc, nameof(CorpId), OrderByType.Asc, nameof(TeamId), OrderByType.Asc, nameof(PersonnelId), OrderByType.Asc, nameof(SendDate), OrderByType.Asc, nameof(Type), OrderByType.Asc, nameof(IsReaded), OrderByType.Asc, false)]
public class Notifications : IDataEntity, IBaseId, INotes, ICreateBy, ICreateTime, ITeamId, ICorpId, IProjectId, IOwnerId
{
    [Key]
    [Required]
    [Display(Name = "通知 Id")]
    [DisplayName("通知 Id")]
    [SugarColumn(ColumnDescription = "通知 Id", IsPrimaryKey = true)]
    public virtual long Id { get; set; }

    [Display(Name = "通知标题")]
    [DisplayName("通知标题")]
    [SugarColumn(ColumnDescription = "通知标题", DefaultValue = "", Length = 768)]
    [MaxLength(768)]
    public virtual string? Title { get; set; }

    [Display(Name = "通知内容")]
    [DisplayName("通知内容")]
    [SugarColumn(ColumnDescription = "通知内容", DefaultValue = "", Length = 6144)]
    [MaxLength(6144)]
    public virtual string? Body { get; set; }

    /// <summary>
    /// Params is stored alongside Body as its own column, with the same 6144-character limit.
    /// </summary>
    [Display(Name = "通知内容变量")]
    [DisplayName("通知内容变量")]
    [SugarColumn(ColumnDescription = "通知内容变量", DefaultValue = "", Length = 6144)]
    [MaxLength(6144)]
    public virtual string? Params { get; set; }

    [Display(Name = "通知链接")]
    [DisplayName("通知链接")]
    [SugarColumn(ColumnDescription = "通知链接", DefaultValue = "", Length = 768)]
    [MaxLength(768)]
    public virtual string? Link { get; set; }

    [Display(Name = "通知等级")]
    [DisplayName("通知等级")]
    [SugarColumn(ColumnDescription = "通知等级（0：一般通知；1：提醒通知；2：预警通知）", DefaultValue = "0")]
    public virtual int Level { get; set; }

    /// <summary>
    /// Type is the seventh column of key_index, after SendDate, and defaults to 0 in the column.
    /// </summary>
    [Display(Name = "通知类型")]
    [DisplayName("通知类型")]
    [SugarColumn(ColumnDescription = "通知类型", DefaultValue = "0")]
    public virtual int Type { get; set; }

    /// <summary>
    /// SendDate has no initializer, so an unset object holds DateTime.MinValue. The column default
    /// applies only when an SQL insert omits the column.
    /// </summary>
    [Display(Name = "发送日期")]
    [DisplayName("发送日期")]
    [SugarColumn(ColumnDescription = "发送日期", DefaultValue = "1753-01-01")]
    public virtual DateTime SendDate { get; set; }

    /// <summary>
    /// IsClosed, CloseBy and ClosedTime are independent fields. Nothing in the class changes the
    /// other two when IsClosed changes, so the caller sets all three together.
    /// </summary>
    [Display(Name = "是否已关闭预/报警")]
    [DisplayName("是否已关闭预/报警")]
    [SugarColumn(ColumnDescription = "是否已关闭预/报警", DefaultValue = "0")]
    public virtual bool IsClosed { get; set; }

    [Display(Name = "关闭人")]
    [DisplayName("关闭人")]
    [SugarColumn(ColumnDescription = "关闭人", DefaultValue = "0")]
    public virtual long CloseBy { get; set; }

    [Display(Name = "关闭时间")]
    [DisplayName("关闭时间")]
    [SugarColumn(ColumnDescription = "关闭时间", DefaultValue = "1753-01-01 00:00:00")]
    public virtual DateTime ClosedTime { get; set; }

    /// <summary>
    /// Each scope id, from OwnerId down to PersonnelId, defaults to 0 in the column, and a new
    /// object also holds 0 until it is set.
    /// </summary>
    [Display(Name = "企业 Id")]
    [DisplayName("企业 Id")]
    [SugarColumn(ColumnDescription = "企业 Id", DefaultValue = "0")]
    public virtual long OwnerId { get; set; }

    [Display(Name = "项目 Id")]
    [DisplayName("项目 Id")]
    [SugarColumn(ColumnDescription = "项目 Id", DefaultValue = "0")]
    public virtual long ProjectId { get; set; }

    [Display(Name = "参建公司 Id")]
    [DisplayName("参建公司 Id")]
    [SugarColumn(ColumnDescription = "参建公司 Id", DefaultValue = "0")]
    public virtual long CorpId { get; set; }

    [Display(Name = "班组 Id")]
    [DisplayName("班组 Id")]
    [SugarColumn(ColumnDescription = "班组 Id", DefaultValue = "0")]
    public virtual long TeamId { get; set; }

    [Display(Name = "人员 Id")]
    [DisplayName("人员 Id")]
    [SugarColumn(ColumnDescription = "人员 Id", DefaultValue = "0")]
    public virtual long PersonnelId { get; set; }

    /// <summary>
    /// IsReaded is the last column of key_index, so a filter on it benefits from the index only
    /// together with the columns before it.
    /// </summary>
    [Display(Name = "是否已查阅")]
    [DisplayName("是否已查阅")]
    [SugarColumn(ColumnDescription = "是否已查阅", DefaultValue = "0")]
    public virtual bool IsReaded { get; set; }

    [Display(Name = "备注描述")]
    [DisplayName("备注描述")]
    [SugarColumn(ColumnDescription = "备注描述", DefaultValue = "", Length = 6144)]
    [MaxLength(6144)]
    public virtual string? Notes { get; set; }

    /// <summary>
    /// CreateBy is written on insert only, because IsOnlyIgnoreUpdate removes it from SqlSugar
    /// updates.
    /// </summary>
    [Display(Name = "创建人")]
    [DisplayName("创建人")]
    [SugarColumn(ColumnDescription = "创建人", DefaultValue = "0", IsOnlyIgnoreUpdate = true)]
    public virtual long CreateBy { get; set; }

    /// <summary>
    /// CreateTime has no initializer, so a new object holds DateTime.MinValue unless it is set
    /// before insert; after insert, updates leave it alone.
    /// </summary>
    [Display(Name = "创建时间")]
    [DisplayName("创建时间")]
    [SugarColumn(ColumnDescription = "创建时间", DefaultValue = "1753-01-01 00:00:00", IsOnlyIgnoreUpdate = true)]
    public virtual DateTime CreateTime { get; set; }
}
