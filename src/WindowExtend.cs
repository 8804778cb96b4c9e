using FairyGUI;

/// <summary>
/// Base of the game's windows: the content comes from the window's registry entry in
/// WindowManager, and closing goes through WindowManager.
/// </summary>
public class WindowExtend : Window
{
    /// <summary>
    /// FullScreen sizes the window and its content to the root.
    /// </summary>
    public FitScreen fitType = FitScreen.None;

    internal WindowId windowId;

    protected override void OnInit()
    {
        base.OnInit();
        contentPane = WindowManager.CreateContentPane(windowId);
        if (fitType == FitScreen.FullScreen)
        {
            SetSize(root.width, root.height);
            contentPane.SetSize(root.width, root.height);
        }
    }

    public void Close()
    {
        WindowManager.Close(this);
    }

    protected virtual void OnCloseBtnClick(EventContext context)
    {
        Close();
    }
}
