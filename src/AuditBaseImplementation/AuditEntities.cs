/*
 * Abstract base classes that carry audit fields for entities mapped through FreeSql column
 * attributes. Creator id and creation time are marked CanUpdate = false so updates do not write
 * them, and every mapped column takes its Position from EntityHelper.ColPositionConst, which fixes
 * where the audit and Id columns sit in the table. CreatedTime is set from
 * EntityHelper.NowForEntity when an instance is constructed, while UpdaterId and UpdatedTime start
 * out null. CreatorName and UpdaterName are IsIgnore columns that nothing here fills; the two
 * description properties join a name and a time formatted with
 * EntityHelper.DateTimeFormatString_DayTime as "name@time", and UpdatedDesc stays null until
 * UpdatedTime has a value. The generic pair takes a struct user key, so UpdaterId becomes a
 * nullable struct, and the non-generic pair uses string ids; the AutoIdKey classes add a long
 * identity primary key and print that key from ToString.
 */
using System;
using System.ComponentModel.DataAnnotations;
using FreeSql.DataAnnotations;
using LorvoVio.EntityBase;

namespace LorvoVio.EntityBase.AuditBaseImplementation
{
    /// <summary>
    /// 包含审计信息的基类-指定添加/修改记录的用户ID的数据类型。
    /// </summary>
    /// <typeparam name="TUserEntityKey"></typeparam>
    public abstract class AuditEntity<TUserEntityKey> : IAuditEntity<TUserEntityKey>, IAuditEntityBase
        where TUserEntityKey : struct
    {
        #region IAuditEntity<TUserEntityKey>
        /// <summary>
        /// 录入数据的用户ID（外键，一定要添加外键约束，否则所有关联表删除用户后，记录naviProperty为null）。
        /// </summary>
        [Column(CanUpdate = false, Position = (short)EntityHelper.ColPositionConst.CreatorId, IsNullable = false,
            StringLength = 36)]
        public virtual TUserEntityKey CreatorId { get; set; }

        /// <summary>
        /// 最后修改数据的用户ID。
        /// </summary>
        [Column(Position = (short)EntityHelper.ColPositionConst.UpdaterId,
            StringLength = 36)]
        public virtual TUserEntityKey? UpdaterId { get; set; }

        /// <summary>
        /// 最后修改数据的时间。
        /// </summary>
        [Column(Position = (short)EntityHelper.ColPositionConst.UpdatedTime)]
        [Display(Name = "修改时间")]
        [DataType(DataType.DateTime)]
        public virtual DateTime? UpdatedTime { get; set; }
        #endregion //IAuditEntity<TUserEntityKey>

        #region 辅助属性
        /// <summary>
        /// 录入数据的用户姓名。
        /// </summary>
        [Column(IsIgnore = true)]
        [Display(Name = "录入人")]
        public virtual string CreatorName { get; set; }

        /// <summary>
        /// 最后修改数据的用户姓名。
        /// </summary>
        [Column(IsIgnore = true)]
        [Display(Name = "修改人")]
        public virtual string UpdaterName { get; set; }

        /// <summary>
        /// 录入人和录入时间的组合描述。
        /// </summary>
        [Column(IsIgnore = true)]
        [Display(Name = "添加时间")]
        public virtual string CreatedDesc => $"{CreatorName}@{CreatedTime.ToString(EntityHelper.DateTimeFormatString_DayTime)}";

        /// <summary>
        /// 最后更新人和最后更新时间的组合描述。
        /// </summary>
        [Column(IsIgnore = true)]
        [Display(Name = "最后更新")]
        public virtual string UpdatedDesc => UpdatedTime.HasValue
            ? $"{UpdaterName}@{UpdatedTime.Value.ToString(EntityHelper.DateTimeFormatString_DayTime)}"
            : null;
        #endregion //辅助属性

        #region IAuditEntityBase
        /// <summary>
        /// 录入数据的时间。
        /// </summary>
        [Column(CanUpdate = false, Position = (short)EntityHelper.ColPositionConst.CreatedTime)]
        [Display(Name = "录入时间")]
        [DataType(DataType.DateTime)]
        public virtual DateTime CreatedTime { get; set; } = EntityHelper.NowForEntity;
        #endregion //IAuditEntityBase
    }

    /// <summary>
    /// 包含审计信息的基类。
    /// </summary>
    public abstract class AuditEntity : IAuditEntity
    {
        #region IAuditEntity<TUserEntityKey>
        /// <summary>
        /// 录入数据的用户ID（外键，一定要添加外键约束，否则所有关联表删除用户后，记录naviProperty为null）。
        /// </summary>
        [Column(CanUpdate = false, Position = (short)EntityHelper.ColPositionConst.CreatorId, IsNullable = false,
            StringLength = 36)]
        public virtual string CreatorId { get; set; }

        /// <summary>
        /// 最后修改数据的用户ID。
        /// </summary>
        [Column(Position = (short)EntityHelper.ColPositionConst.UpdaterId,
            StringLength = 36)]
        public virtual string UpdaterId { get; set; }

        /// <summary>
        /// 最后修改数据的时间。
        /// </summary>
        [Column(Position = (short)EntityHelper.ColPositionConst.UpdatedTime)]
        [Display(Name = "修改时间")]
        [DataType(DataType.DateTime)]
        public virtual DateTime? UpdatedTime { get; set; }
        #endregion //IAuditEntity<TUserEntityKey>

        #region 辅助属性
        /// <summary>
        /// 录入数据的用户姓名。
        /// </summary>
        [Column(IsIgnore = true)]
        [Display(Name = "录入人")]
        public virtual string CreatorName { get; set; }

        /// <summary>
        /// 最后修改数据的用户姓名。
        /// </summary>
        [Column(IsIgnore = true)]
        [Display(Name = "修改人")]
        public virtual string UpdaterName { get; set; }

        /// <summary>
        /// 录入人和录入时间的组合描述。
        /// </summary>
        [Column(IsIgnore = true)]
        [Display(Name = "添加时间")]
        public virtual string CreatedDesc => $"{CreatorName}@{CreatedTime.ToString(EntityHelper.DateTimeFormatString_DayTime)}";

        /// <summary>
        /// 最后更新人和最后更新时间的组合描述。
        /// </summary>
        [Column(IsIgnore = true)]
        [Display(Name = "最后更新")]
        public virtual string UpdatedDesc => UpdatedTime.HasValue
            ? $"{UpdaterName}@{UpdatedTime.Value.ToString(EntityHelper.DateTimeFormatString_DayTime)}"
            : null;
        #endregion //辅助属性

        #region IAuditEntityBase
        /// <summary>
        /// 录入数据的时间。
        /// </summary>
        [Column(CanUpdate = false, Position = (short)EntityHelper.ColPositionConst.CreatedTime)]
        [Display(Name = "录入时间")]
        [DataType(DataType.DateTime)]
        public virtual DateTime CreatedTime { get; set; } = EntityHelper.NowForEntity;
        #endregion //IAuditEntityBase
    }

    /// <summary>
    /// 基于自增ID、包含完整审计信息的基类-指定审计用户实体的ID键数据类型。
    /// </summary>
    /// <typeparam name="TUserEntityKey"></typeparam>
    public abstract class AuditEntityWithAutoIdKey<TUserEntityKey> : AuditEntity<TUserEntityKey>, IEntityWithAutoIdKey
        where TUserEntityKey : struct
    {
        /// <summary>
        /// 自增主键ID。
        /// </summary>
        [Column(IsPrimary = true, IsIdentity = true, Position = (short)EntityHelper.ColPositionConst.Id)]
        public virtual long Id { get; set; }

        /// <summary>
        /// 重写输出值为Id的值。
        /// </summary>
        /// <returns></returns>
        public override string ToString()
        {
            // Returns only the key as text, so an instance whose Id was never set prints "0", the
            // default of long; none of the audit fields appear in the result, and two entities
            // with the same Id give the same string.
            return this.Id.ToString();
        }
    }

    /// <summary>
    /// 基于自增ID、包含完整审计信息的基类。
    /// </summary>
    public abstract class AuditEntityWithAutoIdKey : AuditEntity, IEntityWithAutoIdKey
    {
        /// <summary>
        /// 自增主键ID。
        /// </summary>
        [Column(IsPrimary = true, IsIdentity = true, Position = (short)EntityHelper.ColPositionConst.Id)]
        public virtual long Id { get; set; }

        /// <summary>
        /// 重写输出值为Id的值。
        /// </summary>
        /// <returns></returns>
        public override string ToString()
        {
            // Same output as the generic variant: the string-keyed audit base changes only the
            // CreatorId and UpdaterId types, not how the Id is printed, so Id 42 gives "42" here
            // as well.
            return this.Id.ToString();
        }
    }
}
