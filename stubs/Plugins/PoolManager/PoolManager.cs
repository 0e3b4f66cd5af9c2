// Stand-in for PoolManager (third-party pooling kit, PathologicalGames): PoolManager, the pools of the scene by name.
namespace PathologicalGames
{
    public static class PoolManager
    {
        public static readonly SpawnPoolsDict Pools = new SpawnPoolsDict();
    }
}
