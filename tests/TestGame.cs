using FairyGUI;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// The game as the host starts it, once per test run; Restart gives a new install.
/// </summary>
public static class TestGame
{
    private static bool _started;

    public static void Start()
    {
        if (_started)
        {
            return;
        }
        _started = true;
        PlayerPrefs.DeleteAll();
        GameHost.Start();
    }

    /// <summary>
    /// Clears the saved data, lets prepare save what an earlier install left, then loads the lobby
    /// scene again, whose start runs over that data.
    /// </summary>
    public static void Restart(System.Action prepare = null)
    {
        Start();
        WindowManager.CloseAllWindow();
        PlayerPrefs.DeleteAll();
        IAPCenter.inst.Init();
        if (prepare != null)
        {
            prepare();
        }
        SceneManager.LoadScene(LobbyUtils.LOBBY_SCENE);
        EngineLoop.Run(GameHost.SETTLE_SECONDS);
    }

    public static void Click(string name, int index = 0)
    {
        GObject target = GameHost.Find(name, index);
        Assert.NotNull(target);
        GameHost.Click(target);
        EngineLoop.Run(GameHost.SETTLE_SECONDS);
    }
}
