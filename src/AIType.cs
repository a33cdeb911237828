/// <summary>
/// 格子类型：怪物(红)、金币(黄)、玩家(蓝)；前三个的顺序即 Grid.img 的顺序
/// </summary>
public enum AIType
{
    monster,
    Gold,
    player,
    none
}
