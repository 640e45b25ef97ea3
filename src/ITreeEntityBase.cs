/*
 * Marks tree-shaped entities and gives them default methods that walk the Parent and Childs links
 * without enumerating the whole tree.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace LorvoVio.EntityBase
{
    /// <summary>
    /// 树化实体标记接口
    /// </summary>
    public interface ITreeEntityBase
    {
    }

    /// <summary>
    /// 树化实体基类，可用于标记树化实体和提供树化实体的常用操作。
    /// <br/>【注意故意不设计成IEnumerable，防止如用于 Serilize 等的枚举的传染性性能损耗】
    /// </summary>
    public interface ITreeEntityBase<TSelf> : ITreeEntityBase, IEntity
    {
        /// <summary>
        /// 获取或设置 当前节点的父节点
        /// </summary>
        TSelf? Parent { get; set; }

        /// <summary>
        /// 获取或设置 当前节点子节点集合
        /// </summary>
        List<TSelf>? Childs { get; set; }


        #region Instance Methods

        /// <summary>
        /// 获取当前节点的顶层节点
        /// </summary>
        public TSelf? GetTopMostParent()
        {
            // A root node returns default, not itself; otherwise the loop climbs Parent links
            // until it reaches a node that has none.
            if (this.Parent is null) return default;
            TSelf node = this.Parent;
            while (node is ITreeEntityBase<TSelf> current && current.Parent is not null)
            {
                node = current.Parent;
            }
            return node;
        }

        /// <summary>
        /// 获取当前节点的最后层级的最后一个子节点（递归查找）
        /// </summary>
        public TSelf? GetBottomMostLastChild()
        {
            // Follows the last child at each level: if this node has children [B, C] and C has [D,
            // E], the result is E; a node without children returns default.
            if (this.Childs is null || this.Childs.Count <= 0) return default;
            TSelf node = this.Childs[^1];
            while (node is ITreeEntityBase<TSelf> current && current.Childs is not null && current.Childs.Count > 0)
            {
                node = current.Childs[^1];
            }
            return node;
        }
        #endregion

    }
}
