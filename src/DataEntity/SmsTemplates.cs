/*
 * Maps an SMS template record to the SmsTemplates table. It holds the template code (OutId), name,
 * type, content, an MD5 string and the application remark. It also holds the review status and
 * reason, and the code, message and request Id returned with a request. All properties are virtual
 * accessors over private fields with no computation, so MD5, for example, is only what a caller
 * assigns and is not derived from Content here. Every string property declares the same limit
 * twice, as a SqlSugar column length and as MaxLength. CreateBy and CreateTime are set on insert
 * and ignored by SqlSugar on update.
 */
using Furion.DatabaseAccessor;
using SqlSugar;
using System;
using System.ComponentModel;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using RenneVik.Attributes;

namespace RenneVik.PushMessage.DataEntity
{
    /// <summary>
    ///    短信模板数据模型实体类
    /// </summary>  
    [Serializable]
    [Table("SmsTemplates")]
    [SugarTable("SmsTemplates", "短信模板表")]
    [SysTable]
    [DisplayName("短信模板数据模型实体类")]
    [Description("短信模板数据模型实体类")]
    public class SmsTemplates : IDataEntity, IName, INotes, ICode, ICreateBy, ICreateTime
    {
        #region 构造函数
        /// <summary>
        /// 构造函数
        /// </summary>
        public SmsTemplates()
        {
        }
        #endregion
        #region 属性字段映射

        #region ID 模板 Id数据模型字段映射
        #region 属性
        /// <summary>
        /// Primary key without an identity flag, so the caller supplies the value. An unassigned
        /// object carries 0.
        /// </summary>
        private long _Id;
        #endregion
        #region 接口方法
        /// <summary>
		/// 模板 Id
		/// </summary>
        [Key]
        [Required]
        [Display(Name = "模板 Id")]
        [DisplayName("模板 Id")]
        [SugarColumn(ColumnDescription = "模板 Id", IsPrimaryKey = true)]
        public virtual long Id
        {
            get => _Id;
            set
            {
                _Id = value;
            }
        }
        #endregion
        #endregion
        #region OutId 短信模板CODE数据模型字段映射
        #region 属性
        /// <summary>
        /// External template code, which the column description says can be used to query review
        /// status. It is null on a new object until assigned.
        /// </summary>
        private string _OutId;
        #endregion
        #region 接口方法
        /// <summary>
		/// 短信模板CODE
		/// </summary>
        [Display(Name = "短信模板CODE")]
        [DisplayName("短信模板CODE")]
        [SugarColumn(ColumnDescription = "短信模板CODE（您可以使用模板CODE通过API接口QuerySmsTemplate或在控制台查看模板申请状态和结果）", DefaultValue = "", Length = 96)]
        [MaxLength(96)]
        public virtual string OutId
        {
            get => _OutId;
            set
            {
                _OutId = value;
            }
        }
        #endregion
        #endregion
        #region Name 模板名称数据模型字段映射
        #region 属性
        /// <summary>
        /// The description allows 1 to 30 characters, while the only declared limit is 96, so a
        /// longer name still passes MaxLength.
        /// </summary>
        private string _Name;
        #endregion
        #region 接口方法
        /// <summary>
		/// 模板名称
		/// </summary>
        [Display(Name = "模板名称")]
        [DisplayName("模板名称")]
        [SugarColumn(ColumnDescription = "模板名称（长度为1~30个字符）", DefaultValue = "", Length = 96)]
        [MaxLength(96)]
        public virtual string Name
        {
            get => _Name;
            set
            {
                _Name = value;
            }
        }
        #endregion
        #endregion
        #region Type 短信类型数据模型字段映射
        #region 属性
        /// <summary>
        /// 0 means verification code, 1 notification, 2 promotion, and 3 international or Hong
        /// Kong, Macao and Taiwan messages. New templates start at 0, and values outside 0 to 3 are
        /// not rejected here.
        /// </summary>
        private int _Type = 0;
        #endregion
        #region 接口方法
        /// <summary>
		/// 短信类型
		/// </summary>
        [Display(Name = "短信类型")]
        [DisplayName("短信类型")]
        [SugarColumn(ColumnDescription = "短信类型（0：验证码；1：短信通知；2：推广短信；3：国际/港澳台消息）", DefaultValue = "0")]
        public virtual int Type
        {
            get => _Type;
            set
            {
                _Type = value;
            }
        }
        #endregion
        #endregion
        #region Content 模板内容数据模型字段映射
        #region 属性
        /// <summary>
        /// The column and MaxLength allow 1536, wider than the 1 to 500 characters named in the
        /// description. The narrower range is therefore not enforced by this class.
        /// </summary>
        private string _Content;
        #endregion
        #region 接口方法
        /// <summary>
		/// 模板内容
		/// </summary>
        [Display(Name = "模板内容")]
        [DisplayName("模板内容")]
        [SugarColumn(ColumnDescription = "模板内容（长度为1~500个字符）", DefaultValue = "", Length = 1536)]
        [MaxLength(1536)]
        public virtual string Content
        {
            get => _Content;
            set
            {
                _Content = value;
            }
        }
        #endregion
        #endregion
        #region MD5 模板 MD5数据模型字段映射
        #region 属性
        /// <summary>
        /// Stored as a plain string up to 96 characters. No hash is computed or compared in this
        /// class.
        /// </summary>
        private string _MD5;
        #endregion
        #region 接口方法
        /// <summary>
		/// 模板 MD5
		/// </summary>
        [Display(Name = "模板 MD5")]
        [DisplayName("模板 MD5")]
        [SugarColumn(ColumnDescription = "模板 MD5", DefaultValue = "", Length = 96)]
        [MaxLength(96)]
        public virtual string MD5
        {
            get => _MD5;
            set
            {
                _MD5 = value;
            }
        }
        #endregion
        #endregion
        #region Remark 短信模板申请说明数据模型字段映射
        #region 属性
        /// <summary>
        /// The description asks for 1 to 100 characters explaining the business use case. The
        /// column and MaxLength allow 384.
        /// </summary>
        private string _Remark;
        #endregion
        #region 接口方法
        /// <summary>
		/// 短信模板申请说明
		/// </summary>
        [Display(Name = "短信模板申请说明")]
        [DisplayName("短信模板申请说明")]
        [SugarColumn(ColumnDescription = "短信模板申请说明（请在申请说明中描述您的业务使用场景，长度为1~100个字符）", DefaultValue = "", Length = 384)]
        [MaxLength(384)]
        public virtual string Remark
        {
            get => _Remark;
            set
            {
                _Remark = value;
            }
        }
        #endregion
        #endregion
        #region Status 状态数据模型字段映射
        #region 属性
        /// <summary>
        /// 0 means pending review, 1 approved and 2 rejected. A new template starts pending, and
        /// the rejection cause goes in Reason.
        /// </summary>
        private int _Status = 0;
        #endregion
        #region 接口方法
        /// <summary>
		/// 状态
		/// </summary>
        [Display(Name = "状态")]
        [DisplayName("状态")]
        [SugarColumn(ColumnDescription = "状态（0：审核中；1：审核通过；2：审核失败，请在返回参数Reason中查看审核失败原因。）", DefaultValue = "0")]
        public virtual int Status
        {
            get => _Status;
            set
            {
                _Status = value;
            }
        }
        #endregion
        #endregion
        #region Reason 审核备注数据模型字段映射
        #region 属性
        /// <summary>
        /// Per the description, this carries a real cause only when review failed; otherwise it
        /// holds a "no remark" note.
        /// </summary>
        private string _Reason;
        #endregion
        #region 接口方法
        /// <summary>
		/// 审核备注
		/// </summary>
        [Display(Name = "审核备注")]
        [DisplayName("审核备注")]
        [SugarColumn(ColumnDescription = "审核备注（如果审核状态为审核通过或审核中，参数Reason显示为无审核备注；如果审核状态为审核未通过，参数Reason显示审核的具体原因。）", DefaultValue = "", Length = 192)]
        [MaxLength(192)]
        public virtual string Reason
        {
            get => _Reason;
            set
            {
                _Reason = value;
            }
        }
        #endregion
        #endregion
        #region Code 请求状态码数据模型字段映射
        #region 属性
        /// <summary>
        /// Request status code. OK marks success per the description, and any other value is kept
        /// as returned.
        /// </summary>
        private string _Code;
        #endregion
        #region 接口方法
        /// <summary>
		/// 请求状态码
		/// </summary>
        [Display(Name = "请求状态码")]
        [DisplayName("请求状态码")]
        [SugarColumn(ColumnDescription = "请求状态码（OK：代表请求成功；）", DefaultValue = "", Length = 192)]
        [MaxLength(192)]
        public virtual string Code
        {
            get => _Code;
            set
            {
                _Code = value;
            }
        }
        #endregion
        #endregion
        #region Message 状态码的描述数据模型字段映射
        #region 属性
        /// <summary>
        /// Description that accompanies Code, up to 192 characters.
        /// </summary>
        private string _Message;
        #endregion
        #region 接口方法
        /// <summary>
		/// 状态码的描述
		/// </summary>
        [Display(Name = "状态码的描述")]
        [DisplayName("状态码的描述")]
        [SugarColumn(ColumnDescription = "状态码的描述", DefaultValue = "", Length = 192)]
        [MaxLength(192)]
        public virtual string Message
        {
            get => _Message;
            set
            {
                _Message = value;
            }
        }
        #endregion
        #endregion
        #region RequestId 请求ID数据模型字段映射
        #region 属性
        /// <summary>
        /// Request Id kept as text, up to 192 characters.
        /// </summary>
        private string _RequestId;
        #endregion
        #region 接口方法
        /// <summary>
		/// 请求ID
		/// </summary>
        [Display(Name = "请求ID")]
        [DisplayName("请求ID")]
        [SugarColumn(ColumnDescription = "请求ID", DefaultValue = "", Length = 192)]
        [MaxLength(192)]
        public virtual string RequestId
        {
            get => _RequestId;
            set
            {
                _RequestId = value;
            }
        }
        #endregion
        #endregion
        #region Notes 备注描述数据模型字段映射
        #region 属性
        /// <summary>
        /// Notes, up to 6144 characters.
        /// </summary>
        private string _Notes;
        #endregion
        #region 接口方法
        /// <summary>
		/// 备注描述
		/// </summary>
        [Display(Name = "备注描述")]
        [DisplayName("备注描述")]
        [SugarColumn(ColumnDescription = "备注描述", DefaultValue = "", Length = 6144)]
        [MaxLength(6144)]
        public virtual string Notes
        {
            get => _Notes;
            set
            {
                _Notes = value;
            }
        }
        #endregion
        #endregion
        #region CreateBy 创建人数据模型字段映射
        #region 属性
        /// <summary>
        /// Insert-only column: IsOnlyIgnoreUpdate keeps it out of SqlSugar updates.
        /// </summary>
        private long _CreateBy = 0;
        #endregion
        #region 接口方法
        /// <summary>
		/// 创建人
		/// </summary>
        [Display(Name = "创建人")]
        [DisplayName("创建人")]
        [SugarColumn(ColumnDescription = "创建人", DefaultValue = "0", IsOnlyIgnoreUpdate = true)]
        public virtual long CreateBy
        {
            get => _CreateBy;
            set
            {
                _CreateBy = value;
            }
        }
        #endregion
        #endregion
        #region CreateTime 创建时间数据模型字段映射
        #region 属性
        /// <summary>
        /// Set to local time at construction. Because it is skipped on update, the time the row was
        /// inserted with is kept.
        /// </summary>
        private DateTime _CreateTime = DateTime.Now;
        #endregion
        #region 接口方法
        /// <summary>
		/// 创建时间
		/// </summary>
        [Display(Name = "创建时间")]
        [DisplayName("创建时间")]
        [SugarColumn(ColumnDescription = "创建时间", DefaultValue = "1753-01-01 00:00:00", IsOnlyIgnoreUpdate = true)]
        public virtual DateTime CreateTime
        {
            get => _CreateTime;
            set
            {
                _CreateTime = value;
            }
        }
        #endregion
        #endregion
        #endregion
    }
}
