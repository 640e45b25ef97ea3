/*
 * Audit-field contracts. IAuditEntityBase holds the creator and updater names and times. Two
 * families add user ids, keyed either by a value type or by a string, and each has a variant with
 * an Id key.
 */
using System;

namespace LorvoVio.EntityBase
{
    public interface IAuditEntityBase : IEntity
    {
        /// <summary>创建者</summary>
        string CreatorName { get; set; }
        /// <summary>创建时间</summary>
        DateTime CreatedTime { get; set; }
        /// <summary>修改者</summary>
        string UpdaterName { get; set; }
        /// <summary>修改时间</summary>
        DateTime? UpdatedTime { get; set; }
    }
    /// <summary>
    /// The struct constraint lets UpdaterId be a Nullable value, which has a null state before any
    /// update; CreatorId has no null state.
    /// </summary>
    public interface IAuditEntity<TUserEntityKey>: IAuditEntityBase, IEntity where TUserEntityKey : struct
    {
        /// <summary>创建者</summary>
        TUserEntityKey CreatorId { get; set; }
        /// <summary>修改者</summary>
        TUserEntityKey? UpdaterId { get; set; }
    }
    public interface IAuditEntityWithIdKey<TKey, TUserEntityKey> : IAuditEntity<TUserEntityKey> where TUserEntityKey : struct
    {
        public TKey Id { get; set; }
    }
    public interface IAuditEntity : IAuditEntityBase, IEntity
    {
        /// <summary>创建者</summary>
        string CreatorId { get; set; }
        /// <summary>修改者</summary>
        string UpdaterId { get; set; }
    }
    public interface IAuditEntityWithIdKey<TKey> : IAuditEntity
    {
        public TKey Id { get; set; }
    }
}
