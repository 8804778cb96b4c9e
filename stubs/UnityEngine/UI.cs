// Stand-in for UnityEngine.UI's Text, Image and Button, and UnityEngine.Sprite: plain components
// holding what the game sets on them.
namespace UnityEngine
{
    public class Sprite : Object
    {
    }
}

namespace UnityEngine.UI
{
    public class Text : Behaviour
    {
        public string text;
    }

    public class Image : Behaviour
    {
        public Sprite sprite;
        public bool preserveAspect;
    }

    public class Button : Behaviour
    {
    }
}
