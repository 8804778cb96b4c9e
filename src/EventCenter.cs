/*
 * Keeps a list of listeners for each key and calls them in turn when that key is sent. Adding,
 * removing and the copy a send takes all run under one lock on the dictionary, but the listeners
 * themselves run outside it.
 */
using System;
using System.Collections.Generic;

/// <summary>
/// Listeners per key, called in the order they were added. A listener removed or added while a
/// send runs takes effect from the next send.
/// </summary>
public class EventCenter<TKey>
{
    /// <summary>
    /// A key's list is made on its first add and is never taken out, so a key whose listeners were
    /// all removed keeps an empty list.
    /// </summary>
    private readonly Dictionary<TKey, List<Action<object>>> _dicListener = new Dictionary<TKey, List<Action<object>>>();

    public void AddListener(TKey key, Action<object> listener)
    {
        lock (_dicListener)
        {
            List<Action<object>> lstListener;
            if (!_dicListener.TryGetValue(key, out lstListener))
            {
                lstListener = new List<Action<object>>();
                _dicListener.Add(key, lstListener);
            }
            // A listener added twice is kept twice and is called twice on each send.
            lstListener.Add(listener);
        }
    }

    public void RemoveListener(TKey key, Action<object> listener)
    {
        lock (_dicListener)
        {
            List<Action<object>> lstListener;
            if (_dicListener.TryGetValue(key, out lstListener))
            {
                // List.Remove drops only the first match, so a listener added twice needs two
                // removes; an unknown key or listener changes nothing.
                lstListener.Remove(listener);
            }
        }
    }

    public void Send(TKey key, object param)
    {
        Action<object>[] arrListener;
        lock (_dicListener)
        {
            List<Action<object>> lstListener;
            if (!_dicListener.TryGetValue(key, out lstListener))
            {
                return;
            }
            // The copy is taken under the lock, so the listeners run after the lock is released
            // and can add or remove listeners themselves.
            arrListener = lstListener.ToArray();
        }
        foreach (Action<object> listener in arrListener)
        {
            listener(param);
        }
    }
}
