/*
 * Maps one row per callee of a video call to the VideoRoomReceivers table. Each row repeats the
 * call's Id, room number and caller alongside the receiver, and adds an app-message Id, the call
 * state, and the start and end times. Properties are virtual wrappers over private fields with no
 * logic, so state changes and times are whatever the caller writes. Only CreateBy and CreateTime
 * are skipped on update; Status, StartTime and EndTime are written on both insert and update.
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
    ///    VideoRoomReceivers数据模型实体类
    /// </summary>  
    [Serializable]
    [Table("VideoRoomReceivers")]
    [SugarTable("VideoRoomReceivers", "VideoRoomReceivers表")]
    [SysTable]
    [DisplayName("VideoRoomReceivers数据模型实体类")]
    [Description("VideoRoomReceivers数据模型实体类")]
    public class VideoRoomReceivers : IDataEntity, ICreateBy, ICreateTime
    {
        #region 构造函数
        /// <summary>
        /// 构造函数
        /// </summary>
        public VideoRoomReceivers()
        {
        }
        #endregion
        #region 属性字段映射

        #region ID 主键Id数据模型字段映射
        #region 属性
        /// <summary>
        /// Primary key without an identity flag, so the assigned value is inserted. An unassigned
        /// object carries 0.
        /// </summary>
        private long _Id;
        #endregion
        #region 接口方法
        /// <summary>
		/// 主键Id
		/// </summary>
        [Key]
        [Required]
        [Display(Name = "主键Id")]
        [DisplayName("主键Id")]
        [SugarColumn(ColumnDescription = "主键Id", IsPrimaryKey = true)]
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
        #region VideoRoomId 视频通话Id数据模型字段映射
        #region 属性
        /// <summary>
        /// Id of the call this row belongs to, 0 until set.
        /// </summary>
        private long _VideoRoomId = 0;
        #endregion
        #region 接口方法
        /// <summary>
		/// 视频通话Id
		/// </summary>
        [Display(Name = "视频通话Id")]
        [DisplayName("视频通话Id")]
        [SugarColumn(ColumnDescription = "视频通话Id", DefaultValue = "0")]
        public virtual long VideoRoomId
        {
            get => _VideoRoomId;
            set
            {
                _VideoRoomId = value;
            }
        }
        #endregion
        #endregion
        #region RoomNum 视频通话房间号数据模型字段映射
        #region 属性
        /// <summary>
        /// Room number copied onto each receiver row as an int, 0 by default.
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
        /// Calling party's Id, repeated on every receiver row of the same call.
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
        #region ReceiverId 被叫方 Id数据模型字段映射
        #region 属性
        /// <summary>
        /// Id of the party this row is for. A call with three callees has three rows that differ
        /// here.
        /// </summary>
        private long _ReceiverId = 0;
        #endregion
        #region 接口方法
        /// <summary>
		/// 被叫方 Id
		/// </summary>
        [Display(Name = "被叫方 Id")]
        [DisplayName("被叫方 Id")]
        [SugarColumn(ColumnDescription = "被叫方 Id", DefaultValue = "0")]
        public virtual long ReceiverId
        {
            get => _ReceiverId;
            set
            {
                _ReceiverId = value;
            }
        }
        #endregion
        #endregion
        #region AmsId App消息Id数据模型字段映射
        #region 属性
        /// <summary>
        /// Id of the app message tied to this row, 0 when none has been set.
        /// </summary>
        private long _AmsId = 0;
        #endregion
        #region 接口方法
        /// <summary>
		/// App消息Id
		/// </summary>
        [Display(Name = "App消息Id")]
        [DisplayName("App消息Id")]
        [SugarColumn(ColumnDescription = "App消息Id", DefaultValue = "0")]
        public virtual long AmsId
        {
            get => _AmsId;
            set
            {
                _AmsId = value;
            }
        }
        #endregion
        #endregion
        #region CreateBy 创建人数据模型字段映射
        #region 属性
        /// <summary>
        /// Insert-only: IsOnlyIgnoreUpdate keeps it out of SqlSugar updates.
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
        #region Status 视频通话状态数据模型字段映射
        #region 属性
        /// <summary>
        /// New rows start at 1 (dialed); 2 means answered and 3 ended, per the column description.
        /// The setter takes any int without checking that the states advance in order.
        /// </summary>
        private int _Status = 1;
        #endregion
        #region 接口方法
        /// <summary>
		/// 视频通话状态
		/// </summary>
        [Display(Name = "视频通话状态")]
        [DisplayName("视频通话状态")]
        [SugarColumn(ColumnDescription = "视频通话状态（1：已拨出；2：已接听；3：已结束）", DefaultValue = "0")]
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
        #region StartTime 开始通话时间数据模型字段映射
        #region 属性
        /// <summary>
        /// Initialized to construction time, so a new row already has a start time before the call
        /// is answered. Unlike CreateTime, it is written on every update.
        /// </summary>
        private DateTime _StartTime = DateTime.Now;
        #endregion
        #region 接口方法
        /// <summary>
		/// 开始通话时间
		/// </summary>
        [Display(Name = "开始通话时间")]
        [DisplayName("开始通话时间")]
        [SugarColumn(ColumnDescription = "开始通话时间", DefaultValue = "1753-01-01 00:00:00")]
        public virtual DateTime StartTime
        {
            get => _StartTime;
            set
            {
                _StartTime = value;
            }
        }
        #endregion
        #endregion
        #region EndTime 通话结束时间数据模型字段映射
        #region 属性
        /// <summary>
        /// Also initialized at construction, so on a new object it is essentially the same instant
        /// as StartTime. A duration computed before a real end time is assigned comes out near
        /// zero.
        /// </summary>
        private DateTime _EndTime = DateTime.Now;
        #endregion
        #region 接口方法
        /// <summary>
		/// 通话结束时间
		/// </summary>
        [Display(Name = "通话结束时间")]
        [DisplayName("通话结束时间")]
        [SugarColumn(ColumnDescription = "通话结束时间", DefaultValue = "1753-01-01 00:00:00")]
        public virtual DateTime EndTime
        {
            get => _EndTime;
            set
            {
                _EndTime = value;
            }
        }
        #endregion
        #endregion
        #region CreateTime 创建时间数据模型字段映射
        #region 属性
        /// <summary>
        /// Local time at construction, written on insert and skipped on update.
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
