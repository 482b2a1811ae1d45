/*
 * Holds one balance per owner and project pair in the Assets table, keyed by the same OwnerId and
 * ProjectId columns that AssetChangeLogs rows carry. The key_index index over OwnerId then
 * ProjectId is unique (its last argument is true), so the database keeps at most one row per pair.
 * Inserting a second row for the same pair fails, and an existing balance has to be updated in
 * place.
 */
using System;
using System.ComponentModel;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using SqlSugar;
using RenneVik.Attributes;

namespace RenneVik.PushMessage.DataEntity;

/// <summary>
/// 账户资产数据模型实体类
/// </summary>
[Description("账户资产数据模型实体类")]
[DisplayName("账户资产数据模型实体类")]
[SugarTable("Assets", "账户资产表")]
[Table("Assets")]
[SysTable]
[Serializable]
[SugarIndex("key_index", nameof(OwnerId), OrderByType.Asc, nameof(ProjectId), OrderByType.Asc, true)]
public class Assets : IDataEntity, IBaseId, INotes, ICreateBy, ICreateTime, IProjectId, IOwnerId
{
    /// <summary>
    /// Id is not an identity column, so it must be set before insert, separately from the owner and
    /// project pair that the unique index keys on.
    /// </summary>
    [Key]
    [Required]
    [Display(Name = "资产 Id")]
    [DisplayName("资产 Id")]
    [SugarColumn(ColumnDescription = "资产 Id", IsPrimaryKey = true)]
    public virtual long Id { get; set; }

    [Display(Name = "企业 Id")]
    [DisplayName("企业 Id")]
    [SugarColumn(ColumnDescription = "企业 Id", DefaultValue = "0")]
    public virtual long OwnerId { get; set; }

    [Display(Name = "项目 Id")]
    [DisplayName("项目 Id")]
    [SugarColumn(ColumnDescription = "项目 Id", DefaultValue = "0")]
    public virtual long ProjectId { get; set; }

    /// <summary>
    /// Balance is stored with four decimal places, and the class itself sets no lower bound, so a
    /// negative value is accepted here.
    /// </summary>
    [Display(Name = "余额")]
    [DisplayName("余额")]
    [SugarColumn(ColumnDescription = "余额", DefaultValue = "0.0000", DecimalDigits = 4)]
    public virtual decimal Balance { get; set; }

    [Display(Name = "备注描述")]
    [DisplayName("备注描述")]
    [SugarColumn(ColumnDescription = "备注描述", DefaultValue = "", Length = 6144)]
    [MaxLength(6144)]
    public virtual string? Notes { get; set; }

    [Display(Name = "创建人")]
    [DisplayName("创建人")]
    [SugarColumn(ColumnDescription = "创建人", DefaultValue = "0", IsOnlyIgnoreUpdate = true)]
    public virtual long CreateBy { get; set; }

    /// <summary>
    /// CreateTime is set from the local clock when the object is built and is excluded from
    /// updates, so it keeps its insert value.
    /// </summary>
    [Display(Name = "创建时间")]
    [DisplayName("创建时间")]
    [SugarColumn(ColumnDescription = "创建时间", DefaultValue = "1753-01-01 00:00:00", IsOnlyIgnoreUpdate = true)]
    public virtual DateTime CreateTime { get; set; } = DateTime.Now;
}
