/// <summary>
/// 碰撞处理: each handler reads its own arguments (ids, the Collision) from args.
/// </summary>
public interface ICollide
{
	void Collide(params object[] args);
}
