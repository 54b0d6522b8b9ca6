using System.IO;
using Xunit;

public class StartTests
{
    [Fact]
    public void StartShowsMainAndQuitSavesTheGame()
    {
        var folder = Game.Start();
        Assert.Equal(WindowType.Main, UIManager.CurrentWindowType);
        Game.Module<StateModel>().Diamond.Value = 42;
        Host.Quit();
        Assert.True(File.Exists(Path.Combine(folder, "save.json")));

        Game.Start(folder);
        Assert.Equal(42, Game.Module<StateModel>().Diamond.Value);
    }
}
