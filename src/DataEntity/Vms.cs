using SqlSugar;

using System;
using System.ComponentModel;
using System.ComponentModel.DataAnnotations;

using RenneVik.Attributes;
using RenneVik.Enums;

namespace RenneVik.PushMessage.DataEntity
{
    /// <summary>
    /// 语音通话表数据实体类
    /// </summary>
    [SqlSugar.SugarTable("Vms", "语音通话表")]
    [System.ComponentModel.DataAnnotations.Schema.Table("Vms")]
    [RenneVik.Attributes.SysTable]
    [System.Serializable]
    [Description("语音通话数据模型实体类")]
    [DisplayName("语音通话数据模型实体类")]
    public class Vms : IDataEntity
    {
        /// <summary>
        ///语音电话 Id
        /// </summary>
        [Key]
        [Required]
        [Display(Name = "语音电话 Id")]
        [DisplayName("语音电话 Id")]
        [SqlSugar.SugarColumn(ColumnDescription = "语音电话 Id", IsPrimaryKey = true)]
        public virtual long Id { get; set; }

        /// <summary>
        ///企业 Id
        /// </summary>
        [Display(Name = "企业 Id")]
        [DisplayName("企业 Id")]
        [SqlSugar.SugarColumn(ColumnDescription = "企业 Id", DefaultValue = "0")]
        public virtual long OwnerId { get; set; } = default;

        /// <summary>
        ///项目 Id
        /// </summary>
        [Display(Name = "项目 Id")]
        [DisplayName("项目 Id")]
        [SqlSugar.SugarColumn(ColumnDescription = "项目 Id", DefaultValue = "0")]
        public virtual long ProjectId { get; set; } = default;

        /// <summary>
        ///主叫号码
        /// </summary>
        [Display(Name = "主叫号码")]
        [DisplayName("主叫号码")]
        [SqlSugar.SugarColumn(ColumnDescription = "主叫号码", DefaultValue = "", Length = 192)]
        [MaxLength(192)]
        public virtual string Caller { get; set; } = default;

        /// <summary>
        ///被叫号码
        /// </summary>
        [Display(Name = "被叫号码")]
        [DisplayName("被叫号码")]
        [SqlSugar.SugarColumn(ColumnDescription = "被叫号码", DefaultValue = "", Length = 192)]
        [MaxLength(192)]
        public virtual string Callee { get; set; } = default;

        /// <summary>
        ///语音电话模板 Id
        /// </summary>
        [Display(Name = "语音电话模板 Id")]
        [DisplayName("语音电话模板 Id")]
        [SqlSugar.SugarColumn(ColumnDescription = "语音电话模板 Id", DefaultValue = "", Length = 192)]
        [MaxLength(192)]
        public virtual string TemplateId { get; set; } = default;

        /// <summary>
        ///参数值
        /// </summary>
        [Display(Name = "参数值")]
        [DisplayName("参数值")]
        [SqlSugar.SugarColumn(ColumnDescription = "参数值（姓名、手机号除外）", DefaultValue = "", Length = 6144)]
        [MaxLength(6144)]
        public virtual string Parameters { get; set; } = default;

        /// <summary>
        ///一通电话内语音通知内容的播放次数，取值范围为1~3。
        /// </summary>
        [Display(Name = "一通电话内语音通知内容的播放次数，取值范围为1~3。")]
        [DisplayName("一通电话内语音通知内容的播放次数，取值范围为1~3。")]
        [SqlSugar.SugarColumn(ColumnDescription = "一通电话内语音通知内容的播放次数，取值范围为1~3。", DefaultValue = "1")]
        public virtual int PlayTimes { get; set; }

        /// <summary>
        ///单价
        /// </summary>
        [Display(Name = "单价")]
        [DisplayName("单价")]
        [SqlSugar.SugarColumn(ColumnDescription = "单价", DefaultValue = "0.0000", DecimalDigits = 4)]
        public virtual decimal Price { get; set; } = default;

        /// <summary>
        ///总费用
        /// </summary>
        [Display(Name = "总费用")]
        [DisplayName("总费用")]
        [SqlSugar.SugarColumn(ColumnDescription = "总费用", DefaultValue = "0.0000", DecimalDigits = 4)]
        public virtual decimal TotlalPrice { get; set; } = default;

        /// <summary>
        ///通话时长，未接通为0
        /// </summary>
        [Display(Name = "通话时长，未接通为0")]
        [DisplayName("通话时长，未接通为0")]
        [SqlSugar.SugarColumn(ColumnDescription = "通话时长，未接通为0", DefaultValue = "0")]
        public virtual int Duration { get; set; } = default;

        /// <summary>
        ///通话的唯一回执ID
        /// </summary>
        [Display(Name = "通话的唯一回执ID")]
        [DisplayName("通话的唯一回执ID")]
        [SqlSugar.SugarColumn(ColumnDescription = "通话的唯一回执ID", DefaultValue = "", Length = 192)]
        [MaxLength(192)]
        public virtual string CallId { get; set; } = default;

        /// <summary>
        ///呼叫结果状态码
        /// </summary>
        [Display(Name = "呼叫结果状态码")]
        [DisplayName("呼叫结果状态码")]
        [SqlSugar.SugarColumn(ColumnDescription = "呼叫结果状态码(200100:呼叫结束；具体见：https://help.aliyun.com/document_detail/112804.html?spm=a2c4g.11186623.2.8.88f27975NAAuwk)", DefaultValue = "0")]
        public virtual int StatusCode { get; set; } = default;

        /// <summary>
        ///结果描述
        /// </summary>
        [Display(Name = "结果描述")]
        [DisplayName("结果描述")]
        [SqlSugar.SugarColumn(ColumnDescription = "结果描述", DefaultValue = "", Length = 384)]
        [MaxLength(384)]
        public virtual string StatusMessage { get; set; } = default;

        /// <summary>
        ///请求状态码
        /// </summary>
        [Display(Name = "请求状态码")]
        [DisplayName("请求状态码")]
        [SqlSugar.SugarColumn(ColumnDescription = "请求状态码（OK：代表请求成功；）", DefaultValue = "", Length = 192)]
        [MaxLength(192)]
        public virtual string Code { get; set; } = default;

        /// <summary>
        ///状态码的描述
        /// </summary>
        [Display(Name = "状态码的描述")]
        [DisplayName("状态码的描述")]
        [SqlSugar.SugarColumn(ColumnDescription = "状态码的描述", DefaultValue = "", Length = 192)]
        [MaxLength(192)]
        public virtual string Message { get; set; } = default;

        /// <summary>
        ///请求ID
        /// </summary>
        [Display(Name = "请求ID")]
        [DisplayName("请求ID")]
        [SqlSugar.SugarColumn(ColumnDescription = "请求ID", DefaultValue = "", Length = 192)]
        [MaxLength(192)]
        public virtual string RequestId { get; set; } = default;

        /// <summary>
        ///备注描述
        /// </summary>
        [Display(Name = "备注描述")]
        [DisplayName("备注描述")]
        [SqlSugar.SugarColumn(ColumnDescription = "备注描述", DefaultValue = "", Length = 6144)]
        [MaxLength(6144)]
        public virtual string Notes { get; set; } = default;

        /// <summary>
        ///创建人
        /// </summary>
        [Display(Name = "创建人")]
        [DisplayName("创建人")]
        [SqlSugar.SugarColumn(ColumnDescription = "创建人", DefaultValue = "0", IsOnlyIgnoreUpdate = true)]
        public virtual long CreateBy { get; set; } = default;

        /// <summary>
        ///呼叫开始时间
        /// </summary>
        [Display(Name = "呼叫开始时间")]
        [DisplayName("呼叫开始时间")]
        [SqlSugar.SugarColumn(ColumnDescription = "呼叫开始时间", DefaultValue = "1753-01-01 00:00:00")]
        public virtual DateTime StartDate { get; set; } = DateTime.Now;

        /// <summary>
        ///呼叫结束时间
        /// </summary>
        [Display(Name = "呼叫结束时间")]
        [DisplayName("呼叫结束时间")]
        [SqlSugar.SugarColumn(ColumnDescription = "呼叫结束时间", DefaultValue = "1753-01-01 00:00:00")]
        public virtual DateTime EndDate { get; set; } = DateTime.Now;

        /// <summary>
        ///拨打日期
        /// </summary>
        [Display(Name = "拨打日期")]
        [DisplayName("拨打日期")]
        [SqlSugar.SugarColumn(ColumnDescription = "拨打日期", DefaultValue = "1753-01-01")]
        public virtual DateTime SendDate { get; set; } = DateTime.Now.Date;

        /// <summary>
        ///创建时间
        /// </summary>
        [Display(Name = "创建时间")]
        [DisplayName("创建时间")]
        [SqlSugar.SugarColumn(ColumnDescription = "创建时间", DefaultValue = "1753-01-01 00:00:00", IsOnlyIgnoreUpdate = true)]
        public virtual DateTime CreateTime { get; set; } = DateTime.Now;
    }
}
