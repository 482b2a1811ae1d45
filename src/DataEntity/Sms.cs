/*
 * Records one SMS send request in the Sms table: the owner and project, the signature and template
 * used, the parameter values, the prices and message counts, and the fields of the send response.
 * Prices and counts sit side by side as plain columns, and no code in the class derives one from
 * another. Whoever fills the row keeps BookPrice, SuccessPrice and FailedPrice consistent with
 * Price, TotalCount, Success and Failed. The response is held in BizId, Code, Message and
 * RequestId, with Code also exposed through ICode.
 */
using System;
using System.ComponentModel;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using SqlSugar;
using RenneVik.Attributes;

namespace RenneVik.PushMessage.DataEntity;

/// <summary>
/// 短信数据模型实体类
/// </summary>
[Description("短信数据模型实体类")]
[DisplayName("短信数据模型实体类")]
[SugarTable("Sms", "短信表")]
[Table("Sms")]
[SysTable]
[Serializable]
public class Sms : IDataEntity, IBaseId, INotes, ICode, ICreateBy, ICreateTime, IProjectId, IOwnerId
{
    /// <summary>
    /// Id is not an identity column, so the caller must set it before insert.
    /// </summary>
    [Key]
    [Required]
    [Display(Name = "短信 Id")]
    [DisplayName("短信 Id")]
    [SugarColumn(ColumnDescription = "短信 Id", IsPrimaryKey = true)]
    public virtual long Id { get; set; }

    [Display(Name = "企业 Id")]
    [DisplayName("企业 Id")]
    [SugarColumn(ColumnDescription = "企业 Id", DefaultValue = "0")]
    public virtual long OwnerId { get; set; }

    [Display(Name = "项目 Id")]
    [DisplayName("项目 Id")]
    [SugarColumn(ColumnDescription = "项目 Id", DefaultValue = "0")]
    public virtual long ProjectId { get; set; }

    [Display(Name = "签名")]
    [DisplayName("签名")]
    [SugarColumn(ColumnDescription = "签名", DefaultValue = "", Length = 96)]
    [MaxLength(96)]
    public virtual string? SignName { get; set; }

    /// <summary>
    /// TemplateId is a numeric key and TemplateOutId a separate string of up to 192 characters. The
    /// class stores both without checking that they agree.
    /// </summary>
    [Display(Name = "短信模板 Id")]
    [DisplayName("短信模板 Id")]
    [SugarColumn(ColumnDescription = "短信模板 Id", DefaultValue = "0")]
    public virtual long TemplateId { get; set; }

    [Display(Name = "短信外部模板 Id")]
    [DisplayName("短信外部模板 Id")]
    [SugarColumn(ColumnDescription = "短信外部模板 Id", DefaultValue = "", Length = 192)]
    [MaxLength(192)]
    public virtual string? TemplateOutId { get; set; }

    /// <summary>
    /// Per the column description, names and phone numbers are excluded from these values. The text
    /// is stored as given, up to 6144 characters.
    /// </summary>
    [Display(Name = "参数值")]
    [DisplayName("参数值")]
    [SugarColumn(ColumnDescription = "参数值（姓名、手机号除外）", DefaultValue = "", Length = 6144)]
    [MaxLength(6144)]
    public virtual string? Parameters { get; set; }

    /// <summary>
    /// Price is stored with four decimal places, as are the three totals that follow; for example,
    /// a unit price of 0.045 is held as 0.0450.
    /// </summary>
    [Display(Name = "单价")]
    [DisplayName("单价")]
    [SugarColumn(ColumnDescription = "单价", DefaultValue = "0.0000", DecimalDigits = 4)]
    public virtual decimal Price { get; set; }

    /// <summary>
    /// BookPrice, SuccessPrice and FailedPrice are independent columns that all start at 0, both in
    /// the database and on a new object.
    /// </summary>
    [Display(Name = "预付总价")]
    [DisplayName("预付总价")]
    [SugarColumn(ColumnDescription = "预付总价", DefaultValue = "0.0000", DecimalDigits = 4)]
    public virtual decimal BookPrice { get; set; }

    [Display(Name = "成功总价")]
    [DisplayName("成功总价")]
    [SugarColumn(ColumnDescription = "成功总价", DefaultValue = "0.0000", DecimalDigits = 4)]
    public virtual decimal SuccessPrice { get; set; }

    [Display(Name = "失败总价")]
    [DisplayName("失败总价")]
    [SugarColumn(ColumnDescription = "失败总价", DefaultValue = "0.0000", DecimalDigits = 4)]
    public virtual decimal FailedPrice { get; set; }

    /// <summary>
    /// The counts start at 0 and have no bounds. Nothing here keeps Success plus Failed equal to
    /// TotalCount; for example, 10, 7 and 2 would be stored unchanged.
    /// </summary>
    [Display(Name = "发送短信的总条数")]
    [DisplayName("发送短信的总条数")]
    [SugarColumn(ColumnDescription = "发送短信的总条数", DefaultValue = "0")]
    public virtual int TotalCount { get; set; }

    [Display(Name = "发送成功的短信条数")]
    [DisplayName("发送成功的短信条数")]
    [SugarColumn(ColumnDescription = "发送成功的短信条数", DefaultValue = "0")]
    public virtual int Success { get; set; }

    [Display(Name = "发送失败的短信条数")]
    [DisplayName("发送失败的短信条数")]
    [SugarColumn(ColumnDescription = "发送失败的短信条数", DefaultValue = "0")]
    public virtual int Failed { get; set; }

    [Display(Name = "发送回执ID")]
    [DisplayName("发送回执ID")]
    [SugarColumn(ColumnDescription = "发送回执ID", DefaultValue = "", Length = 192)]
    [MaxLength(192)]
    public virtual string? BizId { get; set; }

    /// <summary>
    /// Per its column description, the value OK means the request succeeded. Any other string is
    /// stored as received, up to 192 characters.
    /// </summary>
    [Display(Name = "请求状态码")]
    [DisplayName("请求状态码")]
    [SugarColumn(ColumnDescription = "请求状态码（OK：代表请求成功；）", DefaultValue = "", Length = 192)]
    [MaxLength(192)]
    public virtual string? Code { get; set; }

    [Display(Name = "状态码的描述")]
    [DisplayName("状态码的描述")]
    [SugarColumn(ColumnDescription = "状态码的描述", DefaultValue = "", Length = 192)]
    [MaxLength(192)]
    public virtual string? Message { get; set; }

    [Display(Name = "请求ID")]
    [DisplayName("请求ID")]
    [SugarColumn(ColumnDescription = "请求ID", DefaultValue = "", Length = 192)]
    [MaxLength(192)]
    public virtual string? RequestId { get; set; }

    [Display(Name = "备注描述")]
    [DisplayName("备注描述")]
    [SugarColumn(ColumnDescription = "备注描述", DefaultValue = "", Length = 6144)]
    [MaxLength(6144)]
    public virtual string? Notes { get; set; }

    /// <summary>
    /// CreateBy is written on insert only, because IsOnlyIgnoreUpdate removes it from updates.
    /// </summary>
    [Display(Name = "创建人")]
    [DisplayName("创建人")]
    [SugarColumn(ColumnDescription = "创建人", DefaultValue = "0", IsOnlyIgnoreUpdate = true)]
    public virtual long CreateBy { get; set; }

    /// <summary>
    /// SendDate is set to the local date at midnight when the object is built. An object created at
    /// 23:59 and inserted after midnight therefore carries the earlier day.
    /// </summary>
    [Display(Name = "发送日期")]
    [DisplayName("发送日期")]
    [SugarColumn(ColumnDescription = "发送日期", DefaultValue = "1753-01-01")]
    public virtual DateTime SendDate { get; set; } = DateTime.Now.Date;

    /// <summary>
    /// CreateTime is taken from the local clock at construction and excluded from updates by
    /// IsOnlyIgnoreUpdate, so it keeps the time the object was built.
    /// </summary>
    [Display(Name = "创建时间")]
    [DisplayName("创建时间")]
    [SugarColumn(ColumnDescription = "创建时间", DefaultValue = "1753-01-01 00:00:00", IsOnlyIgnoreUpdate = true)]
    public virtual DateTime CreateTime { get; set; } = DateTime.Now;
}
