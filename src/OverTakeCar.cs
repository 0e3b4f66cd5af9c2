/// <summary>
/// 超车计数: 每辆NPC只算一次, 撞车后连续超车数清零
/// </summary>
public class OverTakeCar
{
    public static int Count;
    public static int Combo;

    public static void TryOverTake(int pNpcId)
    {
        NPCObject tNpc = NPCManager.GetNpcObject(pNpcId);
        // Each NPC counts once: beOverTake stays set, so passing it again adds nothing.
        if (tNpc == null || tNpc.beOverTake)
        {
            return;
        }
        tNpc.beOverTake = true;
        Count++;
        Combo++;
    }

    public static void ResetOverTake()
    {
        // Count is kept; only the streak goes back to zero.
        Combo = 0;
    }
}
