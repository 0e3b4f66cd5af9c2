/// <summary>
/// 玩家车的移动组件, 挂在玩家车的根节点上; 飞弹靠它认出玩家
/// </summary>
public class RoleMove : CarMove
{
}
