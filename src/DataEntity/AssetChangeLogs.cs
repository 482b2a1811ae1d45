/*
 * Records one change to an account's asset balance as a row of the AssetChangeLogs table. SqlSugar
 * attributes map the row to the database, and data-annotation attributes drive validation and
 * display. Each row carries the amount, the kind of change, the owner and project it belongs to,
 * and a serial number tying it to a payment or an SMS.
 */
using System;
using System.ComponentModel;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using SqlSugar;
using RenneVik.Attributes;

namespace RenneVik.PushMessage.DataEntity;

/// <summary>
/// 账户资产变更日志数据模型实体类
/// </summary>
[Description("账户资产变更日志数据模型实体类")]
[DisplayName("账户资产变更日志数据模型实体类")]
[SugarTable("AssetChangeLogs", "账户资产变更日志表")]
[Table("AssetChangeLogs")]
[SysTable]
[Serializable]
public class AssetChangeLogs : IDataEntity, IBaseId, INotes, ICreateBy, ICreateTime, IProjectId, IOwnerId
{
    /// <summary>
    /// Id is not marked IsIdentity, so the database does not generate the key and the caller must
    /// assign Id before inserting.
    /// </summary>
    [Key]
    [Required]
    [Display(Name = "日志 Id")]
    [DisplayName("日志 Id")]
    [SugarColumn(ColumnDescription = "日志 Id", IsPrimaryKey = true)]
    public virtual long Id { get; set; }

    [Display(Name = "企业 Id")]
    [DisplayName("企业 Id")]
    [SugarColumn(ColumnDescription = "企业 Id", DefaultValue = "0")]
    public virtual long OwnerId { get; set; }

    /// <summary>
    /// Amount is stored with four decimal places, and the class puts no restriction on its sign.
    /// </summary>
    [Display(Name = "金额")]
    [DisplayName("金额")]
    [SugarColumn(ColumnDescription = "金额", DefaultValue = "0.0000", DecimalDigits = 4)]
    public virtual decimal Amount { get; set; }

    [Display(Name = "项目 Id")]
    [DisplayName("项目 Id")]
    [SugarColumn(ColumnDescription = "项目 Id", DefaultValue = "0")]
    public virtual long ProjectId { get; set; }

    /// <summary>
    /// The ChangeType codes (10, 20, 21) are listed only in the column description and nothing here
    /// checks the value. A row left unset holds 0, which matches none of them.
    /// </summary>
    [Display(Name = "变更类型")]
    [DisplayName("变更类型")]
    [SugarColumn(ColumnDescription = "变更类型（10：充值；20：短信发送失败退款；21：发送短信）", DefaultValue = "0")]
    public virtual int ChangeType { get; set; }

    [Display(Name = "交易流水号")]
    [DisplayName("交易流水号")]
    [SugarColumn(ColumnDescription = "交易流水号（充值时为支付流水号；发短信时，为短信 Id 号）", DefaultValue = "", Length = 192)]
    [MaxLength(192)]
    public virtual string? TradeSerialNo { get; set; }

    [Display(Name = "备注描述")]
    [DisplayName("备注描述")]
    [SugarColumn(ColumnDescription = "备注描述", DefaultValue = "", Length = 6144)]
    [MaxLength(6144)]
    public virtual string? Notes { get; set; }

    /// <summary>
    /// IsOnlyIgnoreUpdate makes SqlSugar write CreateBy on insert but leave it out of updates, so
    /// the creator recorded at insert is kept.
    /// </summary>
    [Display(Name = "创建人")]
    [DisplayName("创建人")]
    [SugarColumn(ColumnDescription = "创建人", DefaultValue = "0", IsOnlyIgnoreUpdate = true)]
    public virtual long CreateBy { get; set; }

    /// <summary>
    /// A new object starts at 31 from the initializer, while a row inserted by SQL without this
    /// column gets the column default 0. Code that logs any other payment method must set this
    /// explicitly.
    /// </summary>
    [Display(Name = "充值支付方式")]
    [DisplayName("充值支付方式")]
    [SugarColumn(ColumnDescription = "充值支付方式（10：微信支付；11：微信转账；20：支付宝支付；21：支付宝转账；30：银联支付；31：现金）", DefaultValue = "0")]
    public virtual int PaymentMethod { get; set; } = 31;

    /// <summary>
    /// ChangeDate is set to the local date at midnight when the object is constructed. For example,
    /// an object built at 15:40 holds that day at 00:00.
    /// </summary>
    [Display(Name = "变更日期")]
    [DisplayName("变更日期")]
    [SugarColumn(ColumnDescription = "变更日期", DefaultValue = "1753-01-01")]
    public virtual DateTime ChangeDate { get; set; } = DateTime.Now.Date;

    /// <summary>
    /// CreateTime is taken from the local clock at construction, not at insert, and
    /// IsOnlyIgnoreUpdate keeps it out of later updates.
    /// </summary>
    [Display(Name = "创建时间")]
    [DisplayName("创建时间")]
    [SugarColumn(ColumnDescription = "创建时间", DefaultValue = "1753-01-01 00:00:00", IsOnlyIgnoreUpdate = true)]
    public virtual DateTime CreateTime { get; set; } = DateTime.Now;
}
