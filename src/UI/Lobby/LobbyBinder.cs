/*
 * Maps each Lobby package item URL to its class in UIObjectFactory, so CreateObject builds that
 * class for the item. It has to run before any of these items is created, or their CreateInstance
 * casts throw.
 */
using FairyGUI;

namespace UI.Lobby
{
    public class LobbyBinder
    {
        public static void BindAll()
        {
            UIObjectFactory.SetPackageItemExtension(UIGameModeFrame.URL, typeof(UIGameModeFrame));
            UIObjectFactory.SetPackageItemExtension(UIGameRender.URL, typeof(UIGameRender));
            UIObjectFactory.SetPackageItemExtension(UIGameStageFrame.URL, typeof(UIGameStageFrame));
            UIObjectFactory.SetPackageItemExtension(UILobbyFrame.URL, typeof(UILobbyFrame));
            UIObjectFactory.SetPackageItemExtension(UIModeRender.URL, typeof(UIModeRender));
            UIObjectFactory.SetPackageItemExtension(UIStageRender.URL, typeof(UIStageRender));
        }
    }
}
