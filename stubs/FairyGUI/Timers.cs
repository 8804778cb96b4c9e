// Stand-in for FairyGUI's Timers, StageCamera and UIContentScaler, and the enums the game names
// (RelationType, FitScreen). Timers are ticked once a frame by a hidden stage object, so they run
// only as the host or a test runs frames.
using System.Collections.Generic;
using UnityEngine;

namespace FairyGUI
{
    public delegate void TimerCallback(object param);

    public class Timers
    {
        private class Item
        {
            public float interval;
            public int repeat;
            public float elapsed;
            public object param;
        }

        private static Timers _inst;
        private readonly Dictionary<TimerCallback, Item> _items = new Dictionary<TimerCallback, Item>();

        public static Timers inst
        {
            get
            {
                if (_inst == null)
                {
                    _inst = new Timers();
                    GameObject stage = new GameObject("Stage");
                    Object.DontDestroyOnLoad(stage);
                    stage.AddComponent<StageEngine>();
                }
                return _inst;
            }
        }

        /// <summary>
        /// Calls back every interval seconds, repeat times (0 repeats for ever). Adding a callback
        /// that is already there restarts it with the new values.
        /// </summary>
        public void Add(float interval, int repeat, TimerCallback callback, object callbackParam = null)
        {
            Item item = new Item();
            item.interval = interval;
            item.repeat = repeat;
            item.param = callbackParam;
            _items[callback] = item;
        }

        public bool Exists(TimerCallback callback)
        {
            return _items.ContainsKey(callback);
        }

        public void Remove(TimerCallback callback)
        {
            _items.Remove(callback);
        }

        internal void Update(float deltaTime)
        {
            foreach (KeyValuePair<TimerCallback, Item> pair in new List<KeyValuePair<TimerCallback, Item>>(_items))
            {
                Item item = pair.Value;
                Item current;
                if (!_items.TryGetValue(pair.Key, out current) || current != item)
                {
                    continue;
                }
                item.elapsed += deltaTime;
                if (item.elapsed + 0.0001f < item.interval)
                {
                    continue;
                }
                item.elapsed -= item.interval;
                if (item.repeat > 0 && --item.repeat == 0)
                {
                    _items.Remove(pair.Key);
                }
                pair.Key(item.param);
            }
        }
    }

    internal class StageEngine : MonoBehaviour
    {
        private void Update()
        {
            Timers.inst.Update(Time.deltaTime);
        }
    }

    public class StageCamera : MonoBehaviour
    {
        public static Camera main;

        /// <summary>
        /// Makes the stage camera, kept across scenes, when there is none yet.
        /// </summary>
        public static void CheckMainCamera()
        {
            if (main == null)
            {
                GameObject cameraObject = new GameObject("Stage Camera");
                Object.DontDestroyOnLoad(cameraObject);
                cameraObject.AddComponent<StageCamera>();
                main = cameraObject.AddComponent<Camera>();
            }
        }
    }

    public static class UIContentScaler
    {
        public static float scaleFactor = 1;
    }

    public enum RelationType
    {
        Left_Left,
        Right_Right,
        Top_Top,
        Bottom_Bottom,
        Center_Center,
        Middle_Middle,
        Width,
        Height,
        Size
    }

    public enum FitScreen
    {
        None,
        FullScreen
    }
}
