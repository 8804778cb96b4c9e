// Stand-in for FairyGUI's events (EventDispatcher, EventListener, EventContext): listeners hold
// callbacks of either shape and Call runs them in the order they were added.
using System.Collections.Generic;

namespace FairyGUI
{
    public delegate void EventCallback0();

    public delegate void EventCallback1(EventContext context);

    /// <summary>
    /// Holds only sender, type and data here; FairyGUI's EventContext also has members such as
    /// StopPropagation and PreventDefault.
    /// </summary>
    public class EventContext
    {
        public EventDispatcher sender { get; internal set; }

        public string type { get; internal set; }

        public object data;
    }

    /// <summary>
    /// Empty in this stub; FairyGUI's EventDispatcher carries the listener methods such as
    /// AddEventListener and DispatchEvent.
    /// </summary>
    public class EventDispatcher
    {
    }

    public class EventListener
    {
        private readonly EventDispatcher _owner;
        private readonly List<object> _callbacks = new List<object>();

        public string type { get; private set; }

        public EventListener(EventDispatcher owner, string type)
        {
            _owner = owner;
            this.type = type;
        }

        public bool isEmpty
        {
            get { return _callbacks.Count == 0; }
        }

        public void Add(EventCallback1 callback)
        {
            _callbacks.Add(callback);
        }

        public void Add(EventCallback0 callback)
        {
            _callbacks.Add(callback);
        }

        public void Remove(EventCallback1 callback)
        {
            _callbacks.Remove(callback);
        }

        public void Remove(EventCallback0 callback)
        {
            _callbacks.Remove(callback);
        }

        public void Clear()
        {
            _callbacks.Clear();
        }

        public void Call()
        {
            Call(null);
        }

        public void Call(object data)
        {
            EventContext context = new EventContext();
            context.sender = _owner;
            context.type = type;
            context.data = data;
            foreach (object callback in _callbacks.ToArray())
            {
                EventCallback1 callback1 = callback as EventCallback1;
                if (callback1 != null)
                {
                    callback1(context);
                }
                else
                {
                    ((EventCallback0)callback)();
                }
            }
        }
    }
}
