/// <summary>
/// 拖动方向；noneDirection 为默认值（斜向或没有移动），unknownDir 为拖出棋盘
/// </summary>
public enum direction
{
    noneDirection,
    rightDir,
    leftDir,
    upDir,
    downDir,
    unknownDir
}
