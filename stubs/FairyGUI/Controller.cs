// Stand-in for FairyGUI's Controller and Transition. A controller holds its page names from the
// view and, as its page changes, shows only the children whose display gear names that page; a
// transition has the duration the view gives and ends by frames, through Timers.
using System;
using System.Collections.Generic;
using System.Xml.Linq;

namespace FairyGUI
{
    public class Controller
    {
        private readonly List<string> _pageNames = new List<string>();
        private int _selectedIndex;

        public string name { get; private set; }

        public GComponent parent { get; private set; }

        internal Controller(GComponent owner, XElement xml)
        {
            parent = owner;
            name = (string)xml.Attribute("name");
            _pageNames.AddRange(((string)xml.Attribute("pages")).Split(','));
        }

        public int pageCount
        {
            get { return _pageNames.Count; }
        }

        public int selectedIndex
        {
            get { return _selectedIndex; }
            set
            {
                if (value < 0 || value >= _pageNames.Count)
                {
                    throw new ArgumentOutOfRangeException("value", "controller " + name + " has no page " + value);
                }
                _selectedIndex = value;
                ApplyGears();
            }
        }

        public string selectedPage
        {
            get { return _pageNames[_selectedIndex]; }
            set { SetSelectedPage(value); }
        }

        public void SetSelectedIndex(int value)
        {
            selectedIndex = value;
        }

        public void SetSelectedPage(string pageName)
        {
            int index = _pageNames.IndexOf(pageName);
            if (index < 0)
            {
                throw new ArgumentException("controller " + name + " has no page " + pageName);
            }
            selectedIndex = index;
        }

        /// <summary>
        /// Shows the owner's children that this controller's display gear ties to the current page
        /// and hides the others it ties.
        /// </summary>
        internal void ApplyGears()
        {
            for (int i = 0; i < parent.numChildren; i++)
            {
                GObject child = parent.GetChildAt(i);
                if (child.gearController == name)
                {
                    child.visible = Array.IndexOf(child.gearPages, selectedPage) >= 0;
                }
            }
        }
    }

    public delegate void PlayCompleteCallback();

    public class Transition
    {
        private PlayCompleteCallback _onComplete;

        public string name { get; private set; }

        public float duration { get; private set; }

        public bool playing { get; private set; }

        public GComponent owner { get; private set; }

        internal Transition(GComponent owner, XElement xml)
        {
            this.owner = owner;
            name = (string)xml.Attribute("name");
            duration = (float?)xml.Attribute("duration") ?? 0;
        }

        public void Play()
        {
            Play(1, 0, null);
        }

        public void Play(PlayCompleteCallback onComplete)
        {
            Play(1, 0, onComplete);
        }

        /// <summary>
        /// Plays times times after delay seconds; times 0 or less plays until Stop.
        /// </summary>
        public void Play(int times, float delay, PlayCompleteCallback onComplete)
        {
            _onComplete = onComplete;
            playing = true;
            if (times > 0)
            {
                Timers.inst.Add(delay + duration * times, 1, OnEnd);
            }
            else
            {
                Timers.inst.Remove(OnEnd);
            }
        }

        public void Stop()
        {
            Timers.inst.Remove(OnEnd);
            playing = false;
            _onComplete = null;
        }

        private void OnEnd(object param)
        {
            playing = false;
            PlayCompleteCallback callback = _onComplete;
            _onComplete = null;
            if (callback != null)
            {
                callback();
            }
        }
    }
}
