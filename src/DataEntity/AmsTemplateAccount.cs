using SqlSugar;
using System;
using System.ComponentModel;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using RenneVik.Attributes;

namespace RenneVik.PushMessage.DataEntity;

/// <summary>
/// AmsTemplateAccount数据模型实体类
/// </summary>
[Description("AmsTemplateAccount数据模型实体类")]
[DisplayName("AmsTemplateAccount数据模型实体类")]
[SugarTable("AmsTemplateAccount", "AmsTemplateAccount表")]
[Table("AmsTemplateAccount")]
[SysTable]
[Serializable]
public class AmsTemplateAccount : IDataEntity, INotes, ICreateBy, ICreateTime, IProjectId, IOwnerId
{
    /// <summary>
    /// Id
    /// </summary>
    [Display(Name = "Id"), DisplayName("Id")]
    [SugarColumn(ColumnDescription = "Id", IsPrimaryKey = true)]
    [Key, Required]
    public virtual long Id { get; set; }

    /// <summary>
    /// 模板 Id
    /// </summary>
    [Display(Name = "模板 Id"), DisplayName("模板 Id")]
    [SugarColumn(ColumnDescription = "模板 Id", DefaultValue = "0")]
    public virtual long TemplateId { get; set; }

    /// <summary>
    /// 模板Code
    /// </summary>
    [Display(Name = "模板Code"), DisplayName("模板Code")]
    [SugarColumn(ColumnDescription = "模板Code", Length = 96, DefaultValue = "")]
    [MaxLength(96)]
    public virtual string TemplateCode { get; set; }

    /// <summary>
    /// 模板名称
    /// </summary>
    [Display(Name = "模板名称"), DisplayName("模板名称")]
    [SugarColumn(ColumnDescription = "模板名称", Length = 192, DefaultValue = "")]
    [MaxLength(192)]
    public virtual string TemplateName { get; set; }

    /// <summary>
    /// 备注
    /// </summary>
    [Display(Name = "备注"), DisplayName("备注")]
    [SugarColumn(ColumnDescription = "备注", Length = 6144, DefaultValue = "")]
    [MaxLength(6144)]
    public virtual string Notes { get; set; }

    /// <summary>
    /// 企业 Id
    /// </summary>
    [Display(Name = "企业 Id"), DisplayName("企业 Id")]
    [SugarColumn(ColumnDescription = "企业 Id", DefaultValue = "0")]
    public virtual long OwnerId { get; set; }

    /// <summary>
    /// 项目 Id
    /// </summary>
    [Display(Name = "项目 Id"), DisplayName("项目 Id")]
    [SugarColumn(ColumnDescription = "项目 Id", DefaultValue = "0")]
    public virtual long ProjectId { get; set; }

    /// <summary>
    /// 创建人
    /// </summary>
    [Display(Name = "创建人"), DisplayName("创建人")]
    [SugarColumn(ColumnDescription = "创建人", IsOnlyIgnoreUpdate = true, DefaultValue = "0")]
    public virtual long CreateBy { get; set; }

    /// <summary>
    /// 创建时间
    /// </summary>
    [Display(Name = "创建时间"), DisplayName("创建时间")]
    [SugarColumn(ColumnDescription = "创建时间", IsOnlyIgnoreUpdate = true, DefaultValue = "1753-01-01 00:00:00")]
    public virtual DateTime CreateTime { get; set; } = DateTime.Now;
}
