using System;
using FairyGUI;
using UI.Common;

/// <summary>
/// Asks to unlock something for coins. Confirming spends the coins, unlocks and calls back; without
/// enough coins it says so and stays open. Cancel runs the back callback.
/// </summary>
public abstract class CoinUnlockWindow : AskWindow
{
    private Action _onUnlocked;
    private Action _onBack;

    protected CoinUnlockWindow(Action onUnlocked, Action onBack) : base()
    {
        _onUnlocked = onUnlocked;
        _onBack = onBack;
        onConfirm.Add(OnConfirm);
        onCancel.Add(OnCancel);
    }

    protected abstract int unlockCoin { get; }

    protected abstract string tip { get; }

    protected abstract void Unlock();

    protected override void OnInit()
    {
        base.OnInit();
        (this.contentPane as UIAskWindow).txtContent.text = tip;
    }

    protected override void OnConfirmClick(EventContext context)
    {
        if (!CharModel.inst.SpendGold(unlockCoin))
        {
            Game.ShowConfirmWindow(GameText.COIN_NOT_ENOUGH, null);
            return;
        }
        Unlock();
        base.OnConfirmClick(context);
    }

    private void OnConfirm()
    {
        if (_onUnlocked != null)
        {
            _onUnlocked();
        }
    }

    private void OnCancel()
    {
        if (_onBack != null)
        {
            _onBack();
        }
    }
}

/// <summary>
/// Unlocks a locked game for the coins its brief names.
/// </summary>
public class GameUnlockWindow : CoinUnlockWindow
{
    private GameBrief _brief;

    public GameUnlockWindow(GameName gameName, Action onUnlocked, Action onBack) : base(onUnlocked, onBack)
    {
        _brief = LobbyModel.inst.GetGameBrief(gameName);
    }

    protected override int unlockCoin
    {
        get { return _brief.unlockCoin; }
    }

    protected override string tip
    {
        get { return string.Format(GameText.GAME_UNLOCK_TIP, LobbyUtils.GetGameName(_brief.name), _brief.unlockCoin); }
    }

    protected override void Unlock()
    {
        LobbyModel.inst.SaveUnlockState(_brief.name, UnlockState.UNLOCK);
    }
}

/// <summary>
/// Unlocks every stage of a paid mode for the mode's coins, and counts it for the missions.
/// </summary>
public class GameModeUnlockWindow : CoinUnlockWindow
{
    private GameName _gameName;
    private LevelInfo _levelInfo;

    public GameModeUnlockWindow(GameName gameName, GameMode gameMode, Action onUnlocked, Action onBack) : base(onUnlocked, onBack)
    {
        _gameName = gameName;
        _levelInfo = LobbyModel.inst.GetLevelInfo(gameMode, gameName);
    }

    protected override int unlockCoin
    {
        get { return _levelInfo.unlockCoin; }
    }

    protected override string tip
    {
        get { return string.Format(GameText.MODE_UNLOCK_TIP, GameText.GameModeName(_levelInfo.mode), _levelInfo.unlockCoin); }
    }

    protected override void Unlock()
    {
        LobbyModel.inst.SetUnlockCount(_gameName, _levelInfo.mode, _levelInfo.stageNum);
        MissionManager.inst.AddCheckCount(MissionCheckType.UNLOCK_MODE, 1, (int)_gameName);
    }
}
