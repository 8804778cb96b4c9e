// Stand-in for FairyGUI's UIPackage, UIObjectFactory and FairyGUI.Utils.XML. A package is the file
// Resources/<path>.xml: <package id=".." name=".."> holding one <component id name extends size>
// per item, whose elements are its controllers (<controller name pages>), transitions
// (<transition name duration>) and children (<text>, <input>, <graph>, <image>, <loader>,
// <group>, <list defaultItem>, or <component src> for a component of this package by item id or of
// any package by "ui://" URL), each with name and optional xy, size, text, visible, and optionally
// a display gear (<gearDisplay controller pages>: shown only on those pages). A strings
// source (<string name="itemId-childName">) replaces child texts as objects are built.
using System;
using System.Collections.Generic;
using System.Xml.Linq;
using FairyGUI.Utils;
using UnityEngine;

namespace FairyGUI
{
    /// <summary>
    /// Every item here is a component; FairyGUI packages also hold images, fonts, sounds and other
    /// kinds of resources.
    /// </summary>
    internal class PackageItem
    {
        public UIPackage owner;
        public string id;
        public string name;
        public string extends;
        public float width;
        public float height;
        public XElement xml;

        public string url
        {
            get { return "ui://" + owner.id + id; }
        }
    }

    public class UIPackage
    {
        private static readonly Dictionary<string, UIPackage> _packages = new Dictionary<string, UIPackage>();
        private static Dictionary<string, string> _strings = new Dictionary<string, string>();

        private readonly Dictionary<string, PackageItem> _itemsById = new Dictionary<string, PackageItem>();
        private readonly Dictionary<string, PackageItem> _itemsByName = new Dictionary<string, PackageItem>();

        public string id { get; private set; }

        public string name { get; private set; }

        /// <summary>
        /// Reads an XML text asset from Resources, unlike FairyGUI, which loads the binary
        /// description file that its editor publishes.
        /// </summary>
        public static UIPackage AddPackage(string assetPath)
        {
            TextAsset asset = Resources.Load<TextAsset>(assetPath);
            if (asset == null)
            {
                throw new ArgumentException("package not found: " + assetPath);
            }
            XElement root = XElement.Parse(asset.text);
            string pkgName = (string)root.Attribute("name");
            UIPackage pkg;
            if (_packages.TryGetValue(pkgName, out pkg))
            {
                return pkg;
            }
            pkg = new UIPackage();
            pkg.id = (string)root.Attribute("id");
            pkg.name = pkgName;
            foreach (XElement element in root.Elements("component"))
            {
                PackageItem item = new PackageItem();
                item.owner = pkg;
                item.id = (string)element.Attribute("id");
                item.name = (string)element.Attribute("name");
                item.extends = (string)element.Attribute("extends") ?? "Component";
                item.xml = element;
                ReadPair(element, "size", out item.width, out item.height);
                pkg._itemsById.Add(item.id, item);
                pkg._itemsByName.Add(item.name, item);
            }
            _packages[pkg.name] = pkg;
            _packages[pkg.id] = pkg;
            return pkg;
        }

        public static UIPackage GetByName(string name)
        {
            UIPackage pkg;
            return _packages.TryGetValue(name, out pkg) ? pkg : null;
        }

        public static GObject CreateObject(string pkgName, string resName)
        {
            UIPackage pkg = GetByName(pkgName);
            PackageItem item;
            if (pkg == null || !pkg._itemsByName.TryGetValue(resName, out item))
            {
                Debug.LogError("UIPackage: no item " + pkgName + "/" + resName);
                return null;
            }
            return Create(item);
        }

        public static GObject CreateObjectFromURL(string url)
        {
            PackageItem item = GetItemByURL(url);
            if (item == null)
            {
                Debug.LogError("UIPackage: no item " + url);
                return null;
            }
            return Create(item);
        }

        /// <summary>
        /// Sets the translated texts used by objects built from now on.
        /// </summary>
        public static void SetStringsSource(XML source)
        {
            _strings = new Dictionary<string, string>();
            foreach (XElement element in source.element.Descendants("string"))
            {
                _strings[(string)element.Attribute("name")] = element.Value;
            }
        }

        private static PackageItem GetItemByURL(string url)
        {
            // "ui://" then the eight-letter package id, then the item id.
            UIPackage pkg = GetByName(url.Substring(5, 8));
            PackageItem item;
            return pkg != null && pkg._itemsById.TryGetValue(url.Substring(13), out item) ? item : null;
        }

        private static GObject Create(PackageItem item)
        {
            GObject obj = UIObjectFactory.NewObject(item);
            obj.packageItem = item;
            obj.name = item.name;
            ((GComponent)obj).ConstructFromResource();
            return obj;
        }

        internal GObject CreateChild(XElement element, PackageItem parentItem)
        {
            GObject child;
            switch (element.Name.LocalName)
            {
                case "text": child = new GTextField(); break;
                case "input": child = new GTextInput(); break;
                case "graph": child = new GGraph(); break;
                case "image": child = new GImage(); break;
                case "loader": child = new GLoader(); break;
                case "group": child = new GGroup(); break;
                case "list":
                    GList list = new GList();
                    list.defaultItem = (string)element.Attribute("defaultItem");
                    child = list;
                    break;
                case "component":
                    string src = (string)element.Attribute("src");
                    PackageItem srcItem = src.StartsWith("ui://") ? GetItemByURL(src) : _itemsById[src];
                    child = Create(srcItem);
                    break;
                default:
                    return null;
            }
            child.name = (string)element.Attribute("name");
            ReadPair(element, "xy", out child.x, out child.y);
            float width, height;
            if (ReadPair(element, "size", out width, out height))
            {
                child.SetSize(width, height);
            }
            child.visible = (string)element.Attribute("visible") != "false";
            // Only the display gear is read; FairyGUI objects can also carry other gears, such as
            // ones for position, size or look, and this stub ignores them.
            XElement gear = element.Element("gearDisplay");
            if (gear != null)
            {
                child.gearController = (string)gear.Attribute("controller");
                child.gearPages = ((string)gear.Attribute("pages")).Split(',');
            }
            string text = (string)element.Attribute("text");
            string translated;
            if (_strings.TryGetValue(parentItem.id + "-" + child.name, out translated))
            {
                text = translated;
            }
            if (text != null)
            {
                child.text = text;
            }
            return child;
        }

        private static bool ReadPair(XElement element, string attrName, out float first, out float second)
        {
            string value = (string)element.Attribute(attrName);
            first = second = 0;
            if (value == null)
            {
                return false;
            }
            string[] parts = value.Split(',');
            first = float.Parse(parts[0], System.Globalization.CultureInfo.InvariantCulture);
            second = float.Parse(parts[1], System.Globalization.CultureInfo.InvariantCulture);
            return true;
        }
    }

    public static class UIObjectFactory
    {
        private static readonly Dictionary<string, Type> _extensions = new Dictionary<string, Type>();

        public static void SetPackageItemExtension(string url, Type type)
        {
            _extensions[url] = type;
        }

        internal static GObject NewObject(PackageItem item)
        {
            Type type;
            if (_extensions.TryGetValue(item.url, out type))
            {
                return (GObject)Activator.CreateInstance(type);
            }
            switch (item.extends)
            {
                case "Button": return new GButton();
                case "ProgressBar": return new GProgressBar();
                case "List": return new GList();
                default: return new GComponent();
            }
        }
    }
}

namespace FairyGUI.Utils
{
    /// <summary>
    /// Only name and GetAttribute exist here; FairyGUI's XML class also offers typed attribute
    /// readers and access to child elements.
    /// </summary>
    public class XML
    {
        internal readonly XElement element;

        public XML(string text)
        {
            element = XElement.Parse(text);
        }

        internal XML(XElement element)
        {
            this.element = element;
        }

        public string name
        {
            get { return element.Name.LocalName; }
        }

        public string GetAttribute(string attrName)
        {
            return (string)element.Attribute(attrName);
        }
    }
}
