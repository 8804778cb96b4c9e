/*
 * Queues work from any thread and runs it on Unity's main thread. Enqueue adds each item to a
 * static queue under a lock, and Update, which Unity calls on the main thread, drains the queue
 * under the same lock, starting each item as a coroutine on this component. Instance throws until
 * an Awake has registered an object.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Provides a permanent and accessible loop of code to allow queueing actions on the main thread.
/// </summary>
public class UnityMainThreadDispatcher : MonoBehaviour
{
    private static readonly Queue<Action> _executionQueue = new Queue<Action>();

    private static UnityMainThreadDispatcher _instance = null;

    void Awake()
    {
        if (_instance == null)
        {
            _instance = this;
            // The first instance to wake becomes the shared one and survives scene loads; later
            // instances are not registered.
            DontDestroyOnLoad(gameObject);
        }
    }

    public void Update()
    {
        lock (_executionQueue)
        {
            while (_executionQueue.Count > 0)
            {
                _executionQueue.Dequeue().Invoke();
            }
        }
    }

    public void Enqueue(IEnumerator action)
    {
        lock (_executionQueue)
        {
            _executionQueue.Enqueue(() => {
                this.StartCoroutine(action);
            });
        }
    }

    public void Enqueue(Action action)
    {
        // Wrapping the action as a coroutine means it runs inside Update's StartCoroutine call,
        // before its first yield.
        Enqueue(ActionWrapper(action));
    }

    IEnumerator ActionWrapper(Action a)
    {
        a();
        yield return null;
    }

    public static bool Exists()
    {
        return _instance != null;
    }

    public static UnityMainThreadDispatcher Instance()
    {
        if (!Exists())
        {
            throw new Exception("UnityMainThreadDispatcher could not find the UnityMainThreadDispatcher object. Please ensure you have added the MainThreadExecutor Prefab to your scene.");
        }
        return _instance;
    }
}
