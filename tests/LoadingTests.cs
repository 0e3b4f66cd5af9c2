using UnityEngine;
using Xunit;

public class LoadingTests
{
    [Fact]
    public void LoadingChainReachesStartGame()
    {
        global::Main main = GameRun.StartGame();
        Assert.Equal(1f, LoadProgress.Progress);
        Assert.NotNull(CsvTable<Audio>.GetRow(101));
        Assert.NotNull(main.GetComponent<MainHead>());
        Assert.NotNull(global::Main.machine);
    }
}
