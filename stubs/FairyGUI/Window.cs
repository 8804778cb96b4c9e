// Stand-in for FairyGUI's Window and GRoot. The root is a plain 720x1280 component (the screen
// size over UIContentScaler.scaleFactor); a shown window is a child of the root, or of the
// component it was added to, and OnInit runs once, the first time it shows.
using UnityEngine;

namespace FairyGUI
{
    public class Window : GComponent
    {
        private GComponent _contentPane;
        private bool _inited;

        public bool modal;

        public GComponent contentPane
        {
            get { return _contentPane; }
            set
            {
                if (_contentPane != null)
                {
                    RemoveChild(_contentPane);
                }
                _contentPane = value;
                if (_contentPane != null)
                {
                    AddChild(_contentPane);
                    SetSize(_contentPane.width, _contentPane.height);
                }
            }
        }

        public bool isShowing
        {
            get { return parent != null; }
        }

        public void Show()
        {
            if (parent == null)
            {
                GRoot.inst.ShowWindow(this);
            }
            if (!_inited)
            {
                _inited = true;
                OnInit();
            }
            OnShown();
        }

        public void Hide()
        {
            if (isShowing)
            {
                RemoveFromParent();
                OnHide();
            }
        }

        protected virtual void OnInit()
        {
        }

        protected virtual void OnShown()
        {
        }

        protected virtual void OnHide()
        {
        }
    }

    public class GRoot : GComponent
    {
        private static GRoot _inst;

        public static GRoot inst
        {
            get
            {
                if (_inst == null)
                {
                    _inst = new GRoot();
                    _inst.name = "GRoot";
                    _inst.SetSize(Screen.width / UIContentScaler.scaleFactor, Screen.height / UIContentScaler.scaleFactor);
                    StageCamera.CheckMainCamera();
                }
                return _inst;
            }
        }

        public void ShowWindow(Window win)
        {
            AddChild(win);
        }
    }
}
