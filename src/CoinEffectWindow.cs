/*
 * Plays the coin-move animation with a sound on init. When the animation finishes it closes the
 * window registered as COIN_MOVE, the id that CoinAchieveWindow opens on disposal.
 */
using FairyGUI;
using UI.Common;
using UnityEngine;

public class CoinEffectWindow : WindowExtend
{
    private UICoinMoveFrame _frmCoinMove;

    public CoinEffectWindow() : base()
    {
    }

    protected override void OnInit()
    {
        base.OnInit();

        _frmCoinMove = this.contentPane as UICoinMoveFrame;

        ShowEffect();

        SoundTool.inst.PlaySoundEffect("Sound/Common/coin_move");
    }

    private void ShowEffect()
    {
        _frmCoinMove.coin_anim.Play(OnPlayCompleted);
    }

    private void OnPlayCompleted()
    {
        WindowManager.Close(WindowId.COIN_MOVE);
    }
}
