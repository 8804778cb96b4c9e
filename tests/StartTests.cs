/*
 * Starts a fresh session and checks that the lobby is open with a visible fake banner spanning the
 * full width at the bottom of GRoot, and that the native-ad camera is the stage's main camera.
 */
using FairyGUI;
using UI.Common;
using Xunit;

public class StartTests
{
    [Fact]
    public void StartOpensLobbyWithFakeBannerAtBottom()
    {
        TestGame.Restart();

        Assert.True(WindowManager.Opened(WindowId.LOBBY));
        UIFakeBannerFrame banner = null;
        for (int i = 0; i < GRoot.inst.numChildren; i++)
        {
            // Keeps the first banner found among the root's children.
            banner = banner ?? GRoot.inst.GetChildAt(i) as UIFakeBannerFrame;
        }
        Assert.True(banner.visible);
        Assert.Equal(GRoot.inst.height, banner.y + banner.height);
        Assert.Equal(GRoot.inst.width, banner.width);
        Assert.Contains("GameRender", GameHost.Describe());
        Assert.NotNull(Ad.ADUtil.validCamera4NativeAd);
        Assert.Same(StageCamera.main, Ad.ADUtil.validCamera4NativeAd);
    }
}
