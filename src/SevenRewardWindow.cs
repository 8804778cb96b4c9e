using UI.Common;

/// <summary>
/// The seven-day reward: confirming claims the day's coins through the coin reward window.
/// </summary>
public class SevenRewardWindow : AskWindow
{
    public SevenRewardWindow() : base()
    {
        onConfirm.Add(OnConfirm);
    }

    protected override void OnInit()
    {
        base.OnInit();
        SevenRewardTool tool = SevenRewardTool.inst;
        (this.contentPane as UIAskWindow).txtContent.text = string.Format(GameText.SEVEN_REWARD_TIP, tool.rewardDays + 1, tool.rewardCoin);
    }

    private void OnConfirm()
    {
        int coin = SevenRewardTool.inst.ClaimReward();
        if (coin > 0)
        {
            WindowManager.Open(WindowId.COIN_ACHIEVE, null, coin, ObtainType.OT_SEVEN_REWARD);
        }
    }
}
