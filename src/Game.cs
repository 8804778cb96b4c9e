/*
 * Opens the confirm window with a message and its callback.
 */
using System;

public static class Game
{
    public static void ShowConfirmWindow(string text, Action callback)
    {
        WindowManager.Open(WindowId.CONFIRM, null, text, callback);
    }
}
