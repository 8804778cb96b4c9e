/*
 * Routes game-wide messages by MsgType through one static EventCenter, so code anywhere can add
 * listeners, remove them or send by type.
 */
using System;

public enum MsgType
{
    ENTER_GAME,
    AD_VIDEO_STATE_CHANGE,
    ANIMATION_PLAY_COMPLETE,
    SHOW_GAME_THEME_EFFECT,
    HIDE_GAME_THEME_EFFECT,
    IAP_UPDATE,
    NO_AD_UPDATE,
    LB_GAME_INFO_UPDATE,
    MISSION_CHECK_COUNT_UPDATE,
    MISSION_STAGE_UPDATE,
    ON_SPEC_GOODS_TRIGGER,
    PRELOAD_FINISH,
    PROCESS_PURCHASE,
    SHOW_GM_LOG
}

/// <summary>
/// Game-wide messages between models, windows and managers.
/// </summary>
public static class Message
{
    private static readonly EventCenter<MsgType> _center = new EventCenter<MsgType>();

    public static void AddListener(MsgType msgType, Action<object> listener)
    {
        _center.AddListener(msgType, listener);
    }

    public static void RemoveListener(MsgType msgType, Action<object> listener)
    {
        _center.RemoveListener(msgType, listener);
    }

    /// <summary>
    /// param defaults to null, and each listener casts it to what the message carries; for example,
    /// SHOW_GM_LOG sends a string.
    /// </summary>
    public static void Send(MsgType msgType, object param = null)
    {
        _center.Send(msgType, param);
    }
}
