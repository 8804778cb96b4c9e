// Stand-in for FairyGUI's display objects (GObject, GComponent and the plain element types). No
// rendering: an object keeps its name, place, size, visibility, texts, controllers and
// transitions, and a component's children are built from its package view (see UIPackage.cs).
using System.Collections.Generic;
using System.Xml.Linq;
using FairyGUI.Utils;

namespace FairyGUI
{
    public class GObject : EventDispatcher
    {
        private EventListener _onClick;
        private int _sortingOrder;
        private readonly List<KeyValuePair<GObject, RelationType>> _relations = new List<KeyValuePair<GObject, RelationType>>();

        /// <summary>
        /// These are plain fields in this stub, so setting them changes nothing else; in FairyGUI,
        /// x, y, width, height, visible and alpha are properties whose setters update the display
        /// and the layout.
        /// </summary>
        public string name = string.Empty;
        public object data;
        public bool visible = true;
        public bool enabled = true;
        public float alpha = 1;
        public float x;
        public float y;
        public float width;
        public float height;

        internal PackageItem packageItem;

        // The display gear: shown only on these pages of the parent's controller of that name.
        internal string gearController;
        internal string[] gearPages;

        public GComponent parent { get; internal set; }

        public bool isDisposed { get; private set; }

        public GRoot root
        {
            get
            {
                GObject obj = this;
                while (obj.parent != null)
                {
                    obj = obj.parent;
                }
                return obj as GRoot ?? GRoot.inst;
            }
        }

        public EventListener onClick
        {
            get { return _onClick ?? (_onClick = new EventListener(this, "onClick")); }
        }

        public virtual string text { get; set; }

        public int sortingOrder
        {
            get { return _sortingOrder; }
            set
            {
                _sortingOrder = value;
                if (parent != null)
                {
                    parent.SortChildren();
                }
            }
        }

        public GComponent asCom
        {
            get { return this as GComponent; }
        }

        public IList<KeyValuePair<GObject, RelationType>> relations
        {
            get { return _relations; }
        }

        public void SetXY(float x, float y)
        {
            this.x = x;
            this.y = y;
        }

        public void SetSize(float width, float height)
        {
            this.width = width;
            this.height = height;
        }

        /// <summary>
        /// Only records the pair here; in FairyGUI a relation makes this object move or resize as
        /// its target does.
        /// </summary>
        public void AddRelation(GObject target, RelationType relationType)
        {
            _relations.Add(new KeyValuePair<GObject, RelationType>(target, relationType));
        }

        public void RemoveFromParent()
        {
            if (parent != null)
            {
                parent.RemoveChild(this);
            }
        }

        public virtual void Dispose()
        {
            if (isDisposed)
            {
                return;
            }
            isDisposed = true;
            RemoveFromParent();
            if (_onClick != null)
            {
                _onClick.Clear();
            }
        }
    }

    public class GComponent : GObject
    {
        private readonly List<GObject> _children = new List<GObject>();
        private readonly List<Controller> _controllers = new List<Controller>();
        private readonly List<Transition> _transitions = new List<Transition>();

        public int numChildren
        {
            get { return _children.Count; }
        }

        public List<Controller> Controllers
        {
            get { return _controllers; }
        }

        public GObject AddChild(GObject child)
        {
            int index = _children.Count;
            while (index > 0 && _children[index - 1].sortingOrder > child.sortingOrder)
            {
                index--;
            }
            return AddChildAt(child, index);
        }

        public GObject AddChildAt(GObject child, int index)
        {
            if (child.parent != null)
            {
                child.parent.RemoveChild(child);
            }
            child.parent = this;
            _children.Insert(index, child);
            return child;
        }

        public GObject RemoveChild(GObject child, bool dispose = false)
        {
            if (_children.Remove(child))
            {
                child.parent = null;
                if (dispose)
                {
                    child.Dispose();
                }
            }
            return child;
        }

        public GObject GetChild(string name)
        {
            foreach (GObject child in _children)
            {
                if (child.name == name)
                {
                    return child;
                }
            }
            return null;
        }

        public GObject GetChildAt(int index)
        {
            return _children[index];
        }

        public int GetChildIndex(GObject child)
        {
            return _children.IndexOf(child);
        }

        public Controller GetController(string name)
        {
            return _controllers.Find(ctrl => ctrl.name == name);
        }

        public Transition GetTransition(string name)
        {
            return _transitions.Find(trans => trans.name == name);
        }

        internal void SortChildren()
        {
            List<GObject> sorted = new List<GObject>(_children);
            _children.Clear();
            foreach (GObject child in sorted)
            {
                child.parent = null;
                AddChild(child);
            }
        }

        /// <summary>
        /// Builds this component from its package view: size, controllers, children and
        /// transitions, then hands the view to ConstructFromXML.
        /// </summary>
        public virtual void ConstructFromResource()
        {
            PackageItem item = packageItem;
            SetSize(item.width, item.height);
            foreach (XElement element in item.xml.Elements())
            {
                string elementName = element.Name.LocalName;
                if (elementName == "controller")
                {
                    _controllers.Add(new Controller(this, element));
                }
                else if (elementName == "transition")
                {
                    _transitions.Add(new Transition(this, element));
                }
                else
                {
                    GObject child = item.owner.CreateChild(element, item);
                    if (child != null)
                    {
                        AddChild(child);
                    }
                }
            }
            foreach (Controller ctrl in _controllers)
            {
                ctrl.ApplyGears();
            }
            ConstructFromXML(new XML(item.xml));
        }

        public virtual void ConstructFromXML(XML xml)
        {
        }

        public override void Dispose()
        {
            if (isDisposed)
            {
                return;
            }
            foreach (Transition transition in _transitions)
            {
                transition.Stop();
            }
            foreach (GObject child in _children.ToArray())
            {
                child.Dispose();
            }
            base.Dispose();
        }
    }

    public class GTextField : GObject
    {
    }

    public class GTextInput : GTextField
    {
    }

    public class GGraph : GObject
    {
    }

    public class GImage : GObject
    {
    }

    public class GGroup : GObject
    {
    }

    public class GLoader : GObject
    {
        /// <summary>
        /// A plain field here; in FairyGUI, setting url loads the content into the loader.
        /// </summary>
        public string url;
    }

    public class GButton : GComponent
    {
        private string _title;

        /// <summary>
        /// Kept in the view's "title" child when the button has one.
        /// </summary>
        public string title
        {
            get
            {
                GObject titleObj = GetChild("title");
                return titleObj != null ? titleObj.text : _title;
            }
            set
            {
                GObject titleObj = GetChild("title");
                if (titleObj != null)
                {
                    titleObj.text = value;
                }
                _title = value;
            }
        }

        public override string text
        {
            get { return title; }
            set { title = value; }
        }
    }

    public class GProgressBar : GComponent
    {
        /// <summary>
        /// Plain fields in this stub; FairyGUI's progress bar has properties that redraw the bar
        /// when set.
        /// </summary>
        public double max = 100;
        public double value;
    }

    public delegate void ListItemRenderer(int index, GObject item);

    public class GList : GComponent
    {
        private EventListener _onClickItem;

        public ListItemRenderer itemRenderer;
        public string defaultItem;
        /// <summary>
        /// A plain field here that selects nothing; FairyGUI's selectedIndex is a property that
        /// changes which item is selected.
        /// </summary>
        public int selectedIndex = -1;
        public bool isVirtual { get; private set; }

        /// <summary>
        /// The item last scrolled into view.
        /// </summary>
        public int scrollItemIndex { get; private set; }

        public EventListener onClickItem
        {
            get { return _onClickItem ?? (_onClickItem = new EventListener(this, "onClickItem")); }
        }

        /// <summary>
        /// Only sets the flag; numItems still creates one child per item. In FairyGUI, a virtual
        /// list creates only enough item objects to fill its view and reuses them as it scrolls.
        /// </summary>
        public void SetVirtual()
        {
            isVirtual = true;
        }

        /// <summary>
        /// Creates or removes items of defaultItem to match the count, then renders every item.
        /// </summary>
        public int numItems
        {
            get { return numChildren; }
            set
            {
                while (numChildren < value)
                {
                    AddChild(UIPackage.CreateObjectFromURL(defaultItem));
                }
                while (numChildren > value)
                {
                    RemoveChild(GetChildAt(numChildren - 1), true);
                }
                for (int i = 0; i < value; i++)
                {
                    if (itemRenderer != null)
                    {
                        itemRenderer(i, GetChildAt(i));
                    }
                }
            }
        }

        /// <summary>
        /// Only records the index, and ani is ignored; FairyGUI scrolls the list so that the item
        /// comes into view.
        /// </summary>
        public void ScrollToView(int index, bool ani = false)
        {
            if (index >= 0 && index < numChildren)
            {
                scrollItemIndex = index;
            }
        }
    }
}
