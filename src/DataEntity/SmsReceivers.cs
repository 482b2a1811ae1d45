/*
 * Maps one row per SMS recipient to the SmsReceivers table, using both SqlSugar attributes and
 * data-annotation attributes. Each row records which message went to which person and phone, the
 * text that was sent, how many billable messages it counted as, and the delivery outcome. Every
 * property is a virtual pass-through over a private field with no checks, so values are stored
 * exactly as set. Length limits come only from the MaxLength and column Length attributes.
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
    ///    短信接收者数据模型实体类
    /// </summary>  
    [Serializable]
    [Table("SmsReceivers")]
    [SugarTable("SmsReceivers", "短信接收者表")]
    [SysTable]
    [DisplayName("短信接收者数据模型实体类")]
    [Description("短信接收者数据模型实体类")]
    public class SmsReceivers : IDataEntity, IName
    {
        #region 构造函数
        /// <summary>
        /// 构造函数
        /// </summary>
        public SmsReceivers()
        {
        }
        #endregion
        #region 属性字段映射

        #region ID 接收 Id数据模型字段映射
        #region 属性
        /// <summary>
        /// Primary key. The mapping sets no identity flag, so the value assigned here is the one
        /// inserted. An object that was never assigned carries 0.
        /// </summary>
        private long _Id;
        #endregion
        #region 接口方法
        /// <summary>
		/// 接收 Id
		/// </summary>
        [Key]
        [Required]
        [Display(Name = "接收 Id")]
        [DisplayName("接收 Id")]
        [SugarColumn(ColumnDescription = "接收 Id", IsPrimaryKey = true)]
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
        #region SmsId 短信 Id数据模型字段映射
        #region 属性
        /// <summary>
        /// Id of the message this recipient belongs to. Both the field initializer and the column
        /// default start it at 0 until a message Id is set.
        /// </summary>
        private long _SmsId = 0;
        #endregion
        #region 接口方法
        /// <summary>
		/// 短信 Id
		/// </summary>
        [Display(Name = "短信 Id")]
        [DisplayName("短信 Id")]
        [SugarColumn(ColumnDescription = "短信 Id", DefaultValue = "0")]
        public virtual long SmsId
        {
            get => _SmsId;
            set
            {
                _SmsId = value;
            }
        }
        #endregion
        #endregion
        #region PersonnelId 接收人人员 Id数据模型字段映射
        #region 属性
        private long _PersonnelId = 0;
        #endregion
        #region 接口方法
        /// <summary>
		/// 接收人人员 Id
		/// </summary>
        [Display(Name = "接收人人员 Id")]
        [DisplayName("接收人人员 Id")]
        [SugarColumn(ColumnDescription = "接收人人员 Id", DefaultValue = "0")]
        public virtual long PersonnelId
        {
            get => _PersonnelId;
            set
            {
                _PersonnelId = value;
            }
        }
        #endregion
        #endregion
        #region Name 接收人姓名数据模型字段映射
        #region 属性
        /// <summary>
        /// Null on a new object until assigned, even though the column default is an empty string.
        /// Length and MaxLength both cap it at 96.
        /// </summary>
        private string _Name;
        #endregion
        #region 接口方法
        /// <summary>
		/// 接收人姓名
		/// </summary>
        [Display(Name = "接收人姓名")]
        [DisplayName("接收人姓名")]
        [SugarColumn(ColumnDescription = "接收人姓名", DefaultValue = "", Length = 96)]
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
        #region PhoneNum 接收人手机号数据模型字段映射
        #region 属性
        /// <summary>
        /// Phone number kept as text rather than a number, so leading zeros and prefixes survive.
        /// It is capped at 96 like Name.
        /// </summary>
        private string _PhoneNum;
        #endregion
        #region 接口方法
        /// <summary>
		/// 接收人手机号
		/// </summary>
        [Display(Name = "接收人手机号")]
        [DisplayName("接收人手机号")]
        [SugarColumn(ColumnDescription = "接收人手机号", DefaultValue = "", Length = 96)]
        [MaxLength(96)]
        public virtual string PhoneNum
        {
            get => _PhoneNum;
            set
            {
                _PhoneNum = value;
            }
        }
        #endregion
        #endregion
        #region Body 短信内容数据模型字段映射
        #region 属性
        /// <summary>
        /// Message text as sent, capped at 384 by both the column length and MaxLength.
        /// </summary>
        private string _Body;
        #endregion
        #region 接口方法
        /// <summary>
		/// 短信内容
		/// </summary>
        [Display(Name = "短信内容")]
        [DisplayName("短信内容")]
        [SugarColumn(ColumnDescription = "短信内容", DefaultValue = "", Length = 384)]
        [MaxLength(384)]
        public virtual string Body
        {
            get => _Body;
            set
            {
                _Body = value;
            }
        }
        #endregion
        #endregion
        #region Count 短信被视条数数据模型字段映射
        #region 属性
        /// <summary>
        /// Stored exactly as set; nothing here derives it from Body. Under the rule in the column
        /// description, a 70-character text counts as 1 message. A 134-character text is a long
        /// message counted in 67-character parts, which gives 2.
        /// </summary>
        private int _Count;
        #endregion
        #region 接口方法
        /// <summary>
		/// 短信被视条数
		/// </summary>
        [Display(Name = "短信被视条数")]
        [DisplayName("短信被视条数")]
        [SugarColumn(ColumnDescription = "短信被视条数（短信字数＝短信模版内容字数 + 签名字数；短信字数≤70个字数，按照70个字数一条短信计算；短信字数>70个字数，即为长短信，按照67个字数记为一条短信计算）", DefaultValue = "1")]
        public virtual int Count
        {
            get => _Count;
            set
            {
                _Count = value;
            }
        }
        #endregion
        #endregion
        #region Message 状态描述数据模型字段映射
        #region 属性
        /// <summary>
        /// Free-text status description, up to 384 characters, set independently of Status.
        /// </summary>
        private string _Message;
        #endregion
        #region 接口方法
        /// <summary>
		/// 状态描述
		/// </summary>
        [Display(Name = "状态描述")]
        [DisplayName("状态描述")]
        [SugarColumn(ColumnDescription = "状态描述", DefaultValue = "", Length = 384)]
        [MaxLength(384)]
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
        #region Status 发送状态数据模型字段映射
        #region 属性
        /// <summary>
        /// A new object starts at 1, which the column description lists as waiting for a receipt. 2
        /// records failure and 3 records success. The setter accepts any int without checking the
        /// range.
        /// </summary>
        private int _Status = 1;
        #endregion
        #region 接口方法
        /// <summary>
		/// 发送状态
		/// </summary>
        [Display(Name = "发送状态")]
        [DisplayName("发送状态")]
        [SugarColumn(ColumnDescription = "发送状态（1：等待回执；2：发送失败；3：发送成功）", DefaultValue = "0")]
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
        #endregion
    }
}
