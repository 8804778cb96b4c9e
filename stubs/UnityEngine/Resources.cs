// Stand-in for UnityEngine.Resources and the assets it hands out (TextAsset, AudioClip, prefabs).
// Assets are plain files under Resources/ beside the build output, found by their path without the
// extension. A prefab is a small XML file: <GameObject name=".."> with nested GameObjects and
// <Component type=".." field="child name"/> entries, whose fields are set the way the editor's
// serialization would set them.
using System;
using System.IO;
using System.Reflection;
using System.Xml.Linq;

namespace UnityEngine
{
    public static class Resources
    {
        public static string RootPath
        {
            get { return Path.Combine(AppContext.BaseDirectory, "Resources"); }
        }

        public static T Load<T>(string path) where T : Object
        {
            return Load(path, typeof(T)) as T;
        }

        public static Object Load(string path)
        {
            return Load(path, typeof(Object));
        }

        private static Object Load(string path, Type type)
        {
            string dir = Path.Combine(RootPath, Path.GetDirectoryName(path) ?? string.Empty);
            if (!Directory.Exists(dir))
            {
                return null;
            }
            foreach (string file in Directory.GetFiles(dir, Path.GetFileName(path) + ".*"))
            {
                string assetName = Path.GetFileNameWithoutExtension(file);
                string ext = Path.GetExtension(file);
                Object asset;
                if (ext == ".prefab")
                {
                    string xml = File.ReadAllText(file);
                    GameObject prefab = BuildPrefab(XElement.Parse(xml), null);
                    // The loaded prefab lies outside every scene, and instances are built again from
                    // its file.
                    prefab.transform.root.gameObject.keepOnLoad = true;
                    prefab.SetActive(false);
                    prefab.prefabSource = () => BuildPrefab(XElement.Parse(xml), null);
                    asset = prefab;
                }
                else if (ext == ".wav" || ext == ".ogg" || ext == ".mp3")
                {
                    // The sound file is never read. Unlike a Unity AudioClip, this clip holds no
                    // samples or length, only the name set below.
                    asset = new AudioClip();
                }
                else
                {
                    // Every other file, images included, becomes a TextAsset here. Unity imports
                    // only text-type files as TextAsset.
                    asset = new TextAsset(File.ReadAllText(file));
                }
                asset.name = assetName;
                if (type.IsInstanceOfType(asset))
                {
                    return asset;
                }
            }
            return null;
        }

        private static GameObject BuildPrefab(XElement element, Transform parent)
        {
            GameObject go = new GameObject((string)element.Attribute("name"));
            go.transform.SetParent(parent);
            foreach (XElement child in element.Elements("GameObject"))
            {
                BuildPrefab(child, go.transform);
            }
            foreach (XElement compElement in element.Elements("Component"))
            {
                Type type = FindType((string)compElement.Attribute("type"));
                Component comp = go.AddComponent(type);
                foreach (XAttribute attr in compElement.Attributes())
                {
                    if (attr.Name == "type")
                    {
                        continue;
                    }
                    FieldInfo field = type.GetField(attr.Name.LocalName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
                    Transform target = FindChild(go.transform, attr.Value);
                    field.SetValue(comp, target.gameObject.GetComponent(field.FieldType));
                }
            }
            return go;
        }

        private static Transform FindChild(Transform parent, string childName)
        {
            foreach (Transform child in parent.children)
            {
                if (child.gameObject.name == childName)
                {
                    return child;
                }
                Transform found = FindChild(child, childName);
                if (found != null)
                {
                    return found;
                }
            }
            return null;
        }

        private static Type FindType(string typeName)
        {
            foreach (Assembly assembly in AppDomain.CurrentDomain.GetAssemblies())
            {
                Type type = assembly.GetType(typeName);
                if (type != null)
                {
                    return type;
                }
            }
            throw new TypeLoadException(typeName);
        }
    }

    public class TextAsset : Object
    {
        public string text { get; private set; }

        public TextAsset(string text)
        {
            this.text = text;
        }
    }

    public class AudioClip : Object
    {
    }

    public class AudioSource : Behaviour
    {
        public AudioClip clip;

        public bool isPlaying { get; private set; }

        /// <summary>
        /// No sound is played. Play only logs the clip's name, and isPlaying stays true until a
        /// later Play with no clip, whereas Unity clears it when playback ends.
        /// </summary>
        public void Play()
        {
            isPlaying = clip != null;
            Debug.Log("play sound " + (clip == null ? "none" : clip.name));
        }
    }
}
