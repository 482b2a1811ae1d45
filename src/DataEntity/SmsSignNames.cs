/*
 * Maps an SMS signature record to the SmsSignNames table. It keeps the signature text, the owner
 * and project it belongs to, its review state and reason, and the code, message and request Id
 * returned with a request. Each property is a virtual wrapper over a private field with no logic,
 * so the review fields change only when a caller copies a result into them. CreateBy and
 * CreateTime are written on insert and skipped by SqlSugar updates, so they keep the values the
 * row was created with.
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
    ///    短信签名数据模型实体类
    /// </summary>  
    [Serializable]
    [Table("SmsSignNames")]
    [SugarTable("SmsSignNames", "短信签名表")]
    [SysTable]
    [DisplayName("短信签名数据模型实体类")]
    [Description("短信签名数据模型实体类")]
    public class SmsSignNames : IDataEntity, INotes, ICode, ICreateBy, ICreateTime, IProjectId, IOwnerId
    {
        #region 构造函数
        /// <summary>
        /// 构造函数
        /// </summary>
        public SmsSignNames()
        {
        }
        #endregion
        #region 属性字段映射

        #region ID 短信签名 Id数据模型字段映射
        #region 属性
        /// <summary>
        /// Primary key. The mapping sets no identity flag, so the value assigned here is the one
        /// inserted, and an unassigned object carries 0.
        /// </summary>
        private long _Id;
        #endregion
        #region 接口方法
        /// <summary>
		/// 短信签名 Id
		/// </summary>
        [Key]
        [Required]
        [Display(Name = "短信签名 Id")]
        [DisplayName("短信签名 Id")]
        [SugarColumn(ColumnDescription = "短信签名 Id", IsPrimaryKey = true)]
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
        #region OwnerId 企业 Id数据模型字段映射
        #region 属性
        /// <summary>
        /// Owner Id starts at 0 in both the field and the column default, so an unscoped row reads
        /// 0 rather than null.
        /// </summary>
        private long _OwnerId = 0;
        #endregion
        #region 接口方法
        /// <summary>
		/// 企业 Id
		/// </summary>
        [Display(Name = "企业 Id")]
        [DisplayName("企业 Id")]
        [SugarColumn(ColumnDescription = "企业 Id", DefaultValue = "0")]
        public virtual long OwnerId
        {
            get => _OwnerId;
            set
            {
                _OwnerId = value;
            }
        }
        #endregion
        #endregion
        #region ProjectId 项目 Id数据模型字段映射
        #region 属性
        /// <summary>
        /// Together with OwnerId this scopes the signature. Nothing in this class checks that the
        /// project belongs to the owner.
        /// </summary>
        private long _ProjectId = 0;
        #endregion
        #region 接口方法
        /// <summary>
		/// 项目 Id
		/// </summary>
        [Display(Name = "项目 Id")]
        [DisplayName("项目 Id")]
        [SugarColumn(ColumnDescription = "项目 Id", DefaultValue = "0")]
        public virtual long ProjectId
        {
            get => _ProjectId;
            set
            {
                _ProjectId = value;
            }
        }
        #endregion
        #endregion
        #region SignName 签名数据模型字段映射
        #region 属性
        /// <summary>
        /// Signature text, up to 96 characters. It is null on a new object until assigned.
        /// </summary>
        private string _SignName;
        #endregion
        #region 接口方法
        /// <summary>
		/// 签名
		/// </summary>
        [Display(Name = "签名")]
        [DisplayName("签名")]
        [SugarColumn(ColumnDescription = "签名", DefaultValue = "", Length = 96)]
        [MaxLength(96)]
        public virtual string SignName
        {
            get => _SignName;
            set
            {
                _SignName = value;
            }
        }
        #endregion
        #endregion
        #region Status 状态数据模型字段映射
        #region 属性
        /// <summary>
        /// 0 means pending review, 1 approved and 2 rejected. New objects start pending, and when
        /// the value is 2 the cause is expected in Reason. Values outside 0 to 2 are not rejected
        /// here.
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
        /// Per the column description, this holds the actual cause only when review failed. In the
        /// other two states it carries a "no remark" note instead.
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
        /// Status code of the request that produced this record. The description marks OK as
        /// success; any other string is stored unchanged.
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
        /// Text accompanying Code, up to 192 characters.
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
        /// Request Id returned with the request, kept as text up to 192 characters.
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
        /// Notes allow up to 6144 characters, the widest column in this table.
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
        /// IsOnlyIgnoreUpdate makes SqlSugar write this column on insert and leave it out of
        /// updates. Changing it on a loaded object and then updating does not change the row.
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
        /// Each new object is stamped with the local clock time at construction. Like CreateBy, it
        /// is excluded from updates, so the inserted value stays fixed.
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
