/*
 * Runs a one-spin prize wheel. The constructor loads the weighted prize table from
 * bundle/roulette, and OnInit binds the wheel, the lights and the spin button. A click plays the
 * wheel's transition once. When that transition ends, a prize is drawn by weight, the window
 * closes, and the coin reward window opens with that prize's coins. DrawPrize needs _arrPrize,
 * which is set only when the asynchronous load callback has run.
 */
using System;
using FairyGUI;
using LitJson;
using UI.Common;
using UnityEngine;

public class RoulettePrize
{
    public int coin;
    public int weight;
}

/// <summary>
/// The roulette: spinning plays the wheel, then pays a prize drawn by weight from bundle/roulette
/// through the coin reward window.
/// </summary>
public class RouletteWindow : WindowExtend
{
    private static readonly System.Random _random = new System.Random();

    private RoulettePrize[] _arrPrize;
    private UIFinishRoulettezhuanpan _zhuanpan;
    private UIFinishRoulettelight _light;
    private GButton _btnSpin;

    public RouletteWindow() : base()
    {
        this.modal = true;
        AssetManager.LoadTextAsset("bundle/roulette", (TextAsset textAsset) =>
        {
            _arrPrize = JsonMapper.ToObject<RoulettePrize[]>(textAsset.text);
        });
    }

    protected override void OnInit()
    {
        base.OnInit();
        _zhuanpan = (UIFinishRoulettezhuanpan)contentPane.GetChild("zhuanpan");
        _light = (UIFinishRoulettelight)contentPane.GetChild("light");
        _btnSpin = (GButton)contentPane.GetChild("btnSpin");

        // The lights run until the window closes.
        _light.t0.Play(0, 0, null);
        _btnSpin.onClick.Add(OnSpinClick);
    }

    private void OnSpinClick(EventContext context)
    {
        // A click is ignored while the wheel's transition is still playing.
        if (_zhuanpan.t0.playing)
        {
            return;
        }
        _btnSpin.enabled = false;
        // The prize is drawn only in OnSpinEnd, after the wheel's transition has finished.
        _zhuanpan.t0.Play(OnSpinEnd);
    }

    private void OnSpinEnd()
    {
        int coin = DrawPrize().coin;
        // This window closes before the reward window opens, so the two are never shown together.
        Close();
        WindowManager.Open(WindowId.COIN_ACHIEVE, null, coin, ObtainType.OT_ROULETTE);
    }

    /// <summary>
    /// Picks a prize by cumulative weight, so each prize wins with chance weight/total. With
    /// weights 5, 3 and 2, the total is 10 and Next returns 0 to 9. A draw of 6 gives 6-5=1, which
    /// is not below zero, then 1-3=-2, so the second prize wins. A prize of weight zero is never
    /// chosen. If the total is zero, Next(0) returns 0, no step goes below zero, and the throw is
    /// reached.
    /// </summary>
    private RoulettePrize DrawPrize()
    {
        int total = 0;
        foreach (RoulettePrize prize in _arrPrize)
        {
            total += prize.weight;
        }
        int draw = _random.Next(total);
        foreach (RoulettePrize prize in _arrPrize)
        {
            draw -= prize.weight;
            if (draw < 0)
            {
                return prize;
            }
        }
        throw new InvalidOperationException("roulette has no prize");
    }
}
