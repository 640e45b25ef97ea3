/*
 * Holds process-wide static settings that decide how entity timestamps are produced and formatted,
 * plus the column positions used by the entity base classes. NowForEntity and TodayForEntity read
 * EntityDateTimeKind and ResetEntityUTCDateTimeKindToLocal on every access, so a change to either
 * applies to the next read by any caller. The three format strings share _dayFmt: the day-time and
 * millisecond formats are derived from it unless they are set explicitly.
 */
using FreeSql;
using LorvoVio.Utils.Extensions.StringExtension;
using System;

namespace LorvoVio.EntityBase
{
	/// <summary>
	/// 实体工具类
	/// </summary>
	public sealed class EntityHelper
	{
		/// <summary>
		/// The private constructor blocks instances; every member is static.
		/// </summary>
		EntityHelper() { }

        /// <summary>
        /// 数据库为本地时间时，控制是否取时间为 <see cref="DateTime.Now"/>，<br/>
        /// <see langword="true"/> ：直接取 <see cref="DateTime.Now"/><br/>
        /// <see langword="false"/>：转UTC时间，再转本地时间<br/>
        /// 因跨国业务场景复杂，没特别需求的时候可以不用改，默认取 <see langword="false"/>
        /// </summary>
        public static bool ResetEntityUTCDateTimeKindToLocal { get; set; } = false;

        /// <summary>
        /// 实体日期时间的类型
        /// <br/><see cref="DateTimeKind.Local"/> 本地时区
        /// <br/><see cref="DateTimeKind.Utc"/> 全球世界时
        /// <br/><see cref="DateTimeKind.Unspecified"/> 未知时区
        /// </summary>
        public static DateTimeKind EntityDateTimeKind { get; set; } = DateTimeKind.Local;

        /// <summary>
		/// 根据实体日期时间 <see cref="EntityDateTimeKind"/> 值，<br/>
        /// 取当前实体世界的日期时间
        /// </summary>
        public static DateTime NowForEntity
        {
            get
            {
                // For Utc with the flag off the result is DateTime.UtcNow marked Utc; with the
                // flag on the same UTC clock reading is only relabelled Local, not shifted, so at
                // UTC+8 a call at 08:00 local yields 00:00 marked Local.
                if (EntityDateTimeKind == DateTimeKind.Utc)
                {
                    if (!ResetEntityUTCDateTimeKindToLocal)
                        return DateTime.UtcNow;
                    else
                        return DateTime.SpecifyKind(DateTime.UtcNow, DateTimeKind.Local);
                }

                // Local and Unspecified both take the local wall clock and stamp it with that
                // kind.
                return DateTime.SpecifyKind(DateTime.Now, EntityDateTimeKind);
            }
        }

        /// <summary>
        /// 根据实体日期时间 <see cref="EntityDateTimeKind"/> 值，<br/>
        /// 取当前实体世界的日期
        /// </summary>
        public static DateTime TodayForEntity
        {
            get
            {
                if (EntityDateTimeKind == DateTimeKind.Utc)
                {
                    if (!ResetEntityUTCDateTimeKindToLocal)
                        return DateTime.UtcNow.Date;
                    else
                        return DateTime.SpecifyKind(DateTime.UtcNow.Date, DateTimeKind.Local);
                }

                // Same branching as NowForEntity, applied to the date part only.
                return DateTime.SpecifyKind(DateTime.Today, EntityDateTimeKind);
            }
        }

        private static string _dayFmt = "yyyy-MM-dd";
        /// <summary>
        /// 用于 [DateTime.ToString] 的格式串参数，显示年月日
        /// </summary>
        public static string DateTimeFormatString_Day
        {
            get => _dayFmt;
            // Null or empty input restores the default day format, so the getter never hands out
            // an empty format.
            set => _dayFmt = value.IsNullOrEmpty() ? "yyyy-MM-dd" : value;
        }

        private static string? _dayTimeFmt = null;
        /// <summary>
        /// 用于 [DateTime.ToString] 的格式串参数，显示年月日时分秒
        /// </summary>
        public static string DateTimeFormatString_DayTime
        {
            // While no explicit value is set, the day format plus a time part is used, e.g. a day
            // format of dd/MM/yyyy gives dd/MM/yyyy HH:mm:ss; setting null or empty returns to
            // this derived form.
            get => !_dayTimeFmt.IsNullOrEmpty() ? _dayTimeFmt! : $"{_dayFmt} HH:mm:ss";
            set => _dayTimeFmt = value;
        }

        private static string? _dayTimeMSFmt = null;
        /// <summary>
        /// 用于 [DateTime.ToString] 的格式串参数，显示年月日时分秒毫秒
        /// </summary>
        public static string DateTimeFormatString_DayTimeIncludingMs
        {
            get => !_dayTimeMSFmt.IsNullOrEmpty() ? _dayTimeMSFmt! : $"{_dayFmt} HH:mm:ss.fff";
            set => _dayTimeMSFmt = value;
        }

        /// <summary>
        /// 实体基类列的位置（Column.Position），负数从表尾倒数
        /// </summary>
        public enum ColPositionConst
        {
            /// <summary>
            /// These values are used as Column Position by the base classes: Id sits first while
            /// the order and audit columns take negative slots.
            /// </summary>
            Id = 1,
            DisplayOrder = -17,
            CreatorId = -16,
            CreatedTime = -15,
            UpdaterId = -14,
            UpdatedTime = -13,
            DeleterId = -12,
            DeletedTime = -11,
        }

	}
}
