using SqlSugar;
using System;
using System.ComponentModel;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using RenneVik.Attributes;

namespace RenneVik.PushMessage.DataEntity;

/// <summary>
/// Ams数据模型实体类
/// </summary>
[Description("Ams数据模型实体类")]
[DisplayName("Ams数据模型实体类")]
[SugarTable("Ams", "Ams表")]
[Table("Ams")]
[SysTable]
[Serializable]
public class Ams : IDataEntity, INotes, ICode, ICreateBy, ICreateTime, IProjectId, IOwnerId
{
    /// <summary>
    /// 消息Id
    /// </summary>
    [Display(Name = "消息Id"), DisplayName("消息Id")]
    [SugarColumn(ColumnDescription = "消息Id", IsPrimaryKey = true)]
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
    /// 客户端类型
    /// </summary>
    [Display(Name = "客户端类型"), DisplayName("客户端类型")]
    [SugarColumn(ColumnDescription = "客户端类型", Length = 96, DefaultValue = "")]
    [MaxLength(96)]
    public virtual string ClientType { get; set; }

    /// <summary>
    /// 参数值
    /// </summary>
    [Display(Name = "参数值"), DisplayName("参数值")]
    [SugarColumn(ColumnDescription = "参数值", Length = 12288, DefaultValue = "")]
    [MaxLength(12288)]
    public virtual string Parameters { get; set; }

    /// <summary>
    /// 单价
    /// </summary>
    [Display(Name = "单价"), DisplayName("单价")]
    [SugarColumn(ColumnDescription = "单价", DecimalDigits = 4, DefaultValue = "0")]
    public virtual decimal Price { get; set; }

    /// <summary>
    /// 预付总价
    /// </summary>
    [Display(Name = "预付总价"), DisplayName("预付总价")]
    [SugarColumn(ColumnDescription = "预付总价", DecimalDigits = 4, DefaultValue = "0")]
    public virtual decimal BookPrice { get; set; }

    /// <summary>
    /// 成功总价
    /// </summary>
    [Display(Name = "成功总价"), DisplayName("成功总价")]
    [SugarColumn(ColumnDescription = "成功总价", DecimalDigits = 4, DefaultValue = "0")]
    public virtual decimal SuccessPrice { get; set; }

    /// <summary>
    /// 失败总价
    /// </summary>
    [Display(Name = "失败总价"), DisplayName("失败总价")]
    [SugarColumn(ColumnDescription = "失败总价", DecimalDigits = 4, DefaultValue = "0")]
    public virtual decimal FailedPrice { get; set; }

    /// <summary>
    /// 发送信息的总条数
    /// </summary>
    [Display(Name = "发送信息的总条数"), DisplayName("发送信息的总条数")]
    [SugarColumn(ColumnDescription = "发送信息的总条数", DefaultValue = "0")]
    public virtual int TotalCount { get; set; }

    /// <summary>
    /// 发送成功的信息条数
    /// </summary>
    [Display(Name = "发送成功的信息条数"), DisplayName("发送成功的信息条数")]
    [SugarColumn(ColumnDescription = "发送成功的信息条数", DefaultValue = "0")]
    public virtual int Success { get; set; }

    /// <summary>
    /// 发送失败的信息条数
    /// </summary>
    [Display(Name = "发送失败的信息条数"), DisplayName("发送失败的信息条数")]
    [SugarColumn(ColumnDescription = "发送失败的信息条数", DefaultValue = "0")]
    public virtual int Failed { get; set; }

    /// <summary>
    /// 发送回执
    /// </summary>
    [Display(Name = "发送回执"), DisplayName("发送回执")]
    [SugarColumn(ColumnDescription = "发送回执", Length = 12288, DefaultValue = "")]
    [MaxLength(12288)]
    public virtual string Response { get; set; }

    /// <summary>
    /// 请求状态码
    /// </summary>
    [Display(Name = "请求状态码"), DisplayName("请求状态码")]
    [SugarColumn(ColumnDescription = "请求状态码", Length = 192, DefaultValue = "")]
    [MaxLength(192)]
    public virtual string Code { get; set; }

    /// <summary>
    /// 状态码的描述
    /// </summary>
    [Display(Name = "状态码的描述"), DisplayName("状态码的描述")]
    [SugarColumn(ColumnDescription = "状态码的描述", Length = 192, DefaultValue = "")]
    [MaxLength(192)]
    public virtual string Message { get; set; }

    /// <summary>
    /// 请求ID
    /// </summary>
    [Display(Name = "请求ID"), DisplayName("请求ID")]
    [SugarColumn(ColumnDescription = "请求ID", Length = 96, DefaultValue = "")]
    [MaxLength(96)]
    public virtual string RequestId { get; set; }

    /// <summary>
    /// 备注
    /// </summary>
    [Display(Name = "备注"), DisplayName("备注")]
    [SugarColumn(ColumnDescription = "备注", Length = 12288, DefaultValue = "")]
    [MaxLength(12288)]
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
    /// 发送日期
    /// </summary>
    [Display(Name = "发送日期"), DisplayName("发送日期")]
    [SugarColumn(ColumnDescription = "发送日期", DefaultValue = "1753-01-01")]
    public virtual DateTime SendDate { get; set; } = DateTime.Now.Date;

    /// <summary>
    /// 创建时间
    /// </summary>
    [Display(Name = "创建时间"), DisplayName("创建时间")]
    [SugarColumn(ColumnDescription = "创建时间", IsOnlyIgnoreUpdate = true, DefaultValue = "1753-01-01 00:00:00")]
    public virtual DateTime CreateTime { get; set; } = DateTime.Now;
}
