/*
 * Maps a video call record to the VideoRooms table, holding its room number, caller, notes, owner
 * and project, plus creation audit data. Each property is a virtual pass-through over a private
 * field with no checks. VideoRoomReceivers rows repeat the room number and caller and point back
 * through their VideoRoomId; nothing in this class keeps those copies in step.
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
    ///    VideoRooms数据模型实体类
    /// </summary>  
    [Serializable]
    [Table("VideoRooms")]
    [SugarTable("VideoRooms", "VideoRooms表")]
    [SysTable]
    [DisplayName("VideoRooms数据模型实体类")]
    [Description("VideoRooms数据模型实体类")]
    public class VideoRooms : IDataEntity, INotes, ICreateBy, ICreateTime, IProjectId, IOwnerId
    {
        #region 构造函数
        /// <summary>
        /// 构造函数
        /// </summary>
        public VideoRooms()
        {
        }
        #endregion
        #region 属性字段映射

        #region ID 视频通话 Id数据模型字段映射
        #region 属性
        /// <summary>
        /// Primary key without an identity flag; receiver rows refer to this value through
        /// VideoRoomId. An unassigned object carries 0.
        /// </summary>
        private long _Id;
        #endregion
        #region 接口方法
        /// <summary>
		/// 视频通话 Id
		/// </summary>
        [Key]
        [Required]
        [Display(Name = "视频通话 Id")]
        [DisplayName("视频通话 Id")]
        [SugarColumn(ColumnDescription = "视频通话 Id", IsPrimaryKey = true)]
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
        #region RoomNum 视频通话房间号数据模型字段映射
        #region 属性
        /// <summary>
        /// Room number as an int, 0 until set. Nothing here makes it unique.
        /// </summary>
        private int _RoomNum = 0;
        #endregion
        #region 接口方法
        /// <summary>
		/// 视频通话房间号
		/// </summary>
        [Display(Name = "视频通话房间号")]
        [DisplayName("视频通话房间号")]
        [SugarColumn(ColumnDescription = "视频通话房间号", DefaultValue = "0")]
        public virtual int RoomNum
        {
            get => _RoomNum;
            set
            {
                _RoomNum = value;
            }
        }
        #endregion
        #endregion
        #region CallerId 呼叫方 Id数据模型字段映射
        #region 属性
        /// <summary>
        /// Id of the party who started the call, 0 until set.
        /// </summary>
        private long _CallerId = 0;
        #endregion
        #region 接口方法
        /// <summary>
		/// 呼叫方 Id
		/// </summary>
        [Display(Name = "呼叫方 Id")]
        [DisplayName("呼叫方 Id")]
        [SugarColumn(ColumnDescription = "呼叫方 Id", DefaultValue = "0")]
        public virtual long CallerId
        {
            get => _CallerId;
            set
            {
                _CallerId = value;
            }
        }
        #endregion
        #endregion
        #region Notes 备注数据模型字段映射
        #region 属性
        /// <summary>
        /// Notes, up to 6144 characters.
        /// </summary>
        private string _Notes;
        #endregion
        #region 接口方法
        /// <summary>
		/// 备注
		/// </summary>
        [Display(Name = "备注")]
        [DisplayName("备注")]
        [SugarColumn(ColumnDescription = "备注", DefaultValue = "", Length = 6144)]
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
        #region OwnerId 企业 Id数据模型字段映射
        #region 属性
        /// <summary>
        /// Owner Id, 0 in both the field and the column default when no owner is assigned.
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
        /// Project scope alongside OwnerId. No check links the two here.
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
        #region CreateBy 创建人数据模型字段映射
        #region 属性
        /// <summary>
        /// Insert-only: IsOnlyIgnoreUpdate excludes it from SqlSugar updates.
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
        /// Local time at construction. Because it is skipped on update, the value inserted with the
        /// row stays.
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
