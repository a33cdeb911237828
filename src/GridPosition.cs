/// <summary>
/// 拖动的目标格子（line 为 x，row 为 y）和方向
/// </summary>
public struct GridPosition
{
    public int line;
    public int row;
    public direction dir;
}
