namespace LorvoVio.Utils
{
    /// <summary>
    /// 移动方向
    /// </summary>
    public enum MovingDirection
    {
        /// <summary>向上（向列表开头）移动</summary>
        Up,
        /// <summary>向下（向列表末尾）移动</summary>
        Down,
    }
}
