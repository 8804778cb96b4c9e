using System;
using System.Collections.Generic;
using FairyGUI;

/// <summary>
/// Delayed and repeating calls of plain actions, run by FairyGUI's Timers as frames pass.
/// </summary>
public static class TimeManager
{
    private static readonly Dictionary<Action, List<TimerCallback>> _dicTimer = new Dictionary<Action, List<TimerCallback>>();

    /// <summary>
    /// Calls action after seconds, and every seconds after that when repeat is set. param is handed
    /// to the timer with the call.
    /// </summary>
    public static void Add(float seconds, Action action, bool repeat, object param)
    {
        List<TimerCallback> lstTimer;
        if (!_dicTimer.TryGetValue(action, out lstTimer))
        {
            lstTimer = new List<TimerCallback>();
            _dicTimer.Add(action, lstTimer);
        }
        TimerCallback timer = null;
        timer = (object obj) =>
        {
            if (!repeat)
            {
                Forget(action, timer);
            }
            action();
        };
        lstTimer.Add(timer);
        Timers.inst.Add(seconds, repeat ? 0 : 1, timer, param);
    }

    /// <summary>
    /// Removes every timer of action when all is set, else only the oldest one.
    /// </summary>
    public static void Remove(Action action, bool all)
    {
        List<TimerCallback> lstTimer;
        if (!_dicTimer.TryGetValue(action, out lstTimer))
        {
            return;
        }
        foreach (TimerCallback timer in lstTimer.ToArray())
        {
            Timers.inst.Remove(timer);
            Forget(action, timer);
            if (!all)
            {
                break;
            }
        }
    }

    private static void Forget(Action action, TimerCallback timer)
    {
        List<TimerCallback> lstTimer;
        if (_dicTimer.TryGetValue(action, out lstTimer))
        {
            lstTimer.Remove(timer);
            if (lstTimer.Count == 0)
            {
                _dicTimer.Remove(action);
            }
        }
    }
}

public static class TimeTool
{
    private static readonly DateTime UTC_START = new DateTime(1970, 1, 1, 0, 0, 0, DateTimeKind.Utc);

    public static bool IsSameDay(DateTime time1, DateTime time2)
    {
        return time1.Date == time2.Date;
    }

    /// <summary>
    /// Seconds since 1970-01-01 UTC.
    /// </summary>
    public static uint UtcSecond()
    {
        return (uint)(DateTime.UtcNow - UTC_START).TotalSeconds;
    }
}
