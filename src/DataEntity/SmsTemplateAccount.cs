/*
 * Maps a link row to the SmsTemplateAccount table. Each row pairs a template Id with a template
 * code (OutId) and a template name, scoped by owner and project, plus notes and creation audit
 * data. The properties are plain virtual accessors over private fields. Table and column shape
 * come from SqlSugar attributes and the data-annotation Table, Key and MaxLength attributes.
 * Nothing in this class checks that TemplateId or OutId refer to an existing template; whoever
 * writes the row supplies both.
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
    ///    短信模板账号对照数据模型实体类
    /// </summary>  
    [Serializable]
    [Table("SmsTemplateAccount")]
    [SugarTable("SmsTemplateAccount", "短信模板账号对照表")]
    [SysTable]
    [DisplayName("短信模板账号对照数据模型实体类")]
    [Description("短信模板账号对照数据模型实体类")]
    public class SmsTemplateAccount : IDataEntity, IName, INotes, ICreateBy, ICreateTime, IProjectId, IOwnerId
    {
        #region 构造函数
        /// <summary>
        /// 构造函数
        /// </summary>
        public SmsTemplateAccount()
        {
        }
        #endregion
        #region 属性字段映射

        #region ID 短信模板账户对照 Id数据模型字段映射
        #region 属性
        /// <summary>
        /// Primary key. No identity flag is set, so the assigned value is inserted as is, and an
        /// unassigned object carries 0.
        /// </summary>
        private long _Id;
        #endregion
        #region 接口方法
        /// <summary>
		/// 短信模板账户对照 Id
		/// </summary>
        [Key]
        [Required]
        [Display(Name = "短信模板账户对照 Id")]
        [DisplayName("短信模板账户对照 Id")]
        [SugarColumn(ColumnDescription = "短信模板账户对照 Id", IsPrimaryKey = true)]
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
        #region TemplateId 模板 Id数据模型字段映射
        #region 属性
        /// <summary>
        /// Template Id stored as a bare number, 0 until set. The class holds no navigation
        /// reference.
        /// </summary>
        private long _TemplateId = 0;
        #endregion
        #region 接口方法
        /// <summary>
		/// 模板 Id
		/// </summary>
        [Display(Name = "模板 Id")]
        [DisplayName("模板 Id")]
        [SugarColumn(ColumnDescription = "模板 Id", DefaultValue = "0")]
        public virtual long TemplateId
        {
            get => _TemplateId;
            set
            {
                _TemplateId = value;
            }
        }
        #endregion
        #endregion
        #region OutId 短信模板CODE数据模型字段映射
        #region 属性
        /// <summary>
        /// Template code as text, up to 96 characters. It is null on a new object even though the
        /// column default is empty.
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
        #region OwnerId 企业 Id数据模型字段映射
        #region 属性
        /// <summary>
        /// Owner and project both default to 0, in the field and in the column.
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
        /// Second half of the scope key. No rule here ties it to OwnerId.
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
        #region Name 模板名称数据模型字段映射
        #region 属性
        /// <summary>
        /// The column description limits the name to 1 to 30 characters, but the only declared
        /// limit is MaxLength(96).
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
        /// Written on insert only. SqlSugar leaves it out of updates because of IsOnlyIgnoreUpdate.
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
        /// Stamped with local time when the object is constructed and excluded from updates, so the
        /// inserted value persists.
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
