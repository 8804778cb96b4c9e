/*
 * Plays a one-shot coin animation with a sound when the window initialises. When the animation's
 * completion callback fires, it closes the window registered as ACHIEVEMENT_REWARD_MOVE, so
 * nothing else has to dismiss it.
 */
using FairyGUI;
using UI.Common;
using UnityEngine;

public class AchievementEffectWindow : WindowExtend
{
    private UIAchievementRewardMoveFrame _frmAchievementRewardMove;

    public AchievementEffectWindow() : base()
    {
    }

    protected override void OnInit()
    {
        base.OnInit();

        _frmAchievementRewardMove = this.contentPane as UIAchievementRewardMoveFrame;

        ShowEffect();

        SoundTool.inst.PlaySoundEffect("Sound/Common/coin_move");
    }

    private void ShowEffect()
    {
        _frmAchievementRewardMove.coin_anim.Play(OnPlayComplete);
    }

    private void OnPlayComplete()
    {
        WindowManager.Close(WindowId.ACHIEVEMENT_REWARD_MOVE);
    }

}
