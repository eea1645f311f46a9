// Stand-in for the game engine's UI components (UnityEngine.UI): plain fields, nothing drawn.
namespace UnityEngine.UI
{
    public class Text : Behaviour
    {
        public string text;
    }

    public class Image : Behaviour
    {
        public Sprite sprite;
        public Color color = Color.white;
    }

    public class Slider : Behaviour
    {
        public float value;
    }
}

// Stand-in for the blur image effect on the camera (UnityStandardAssets.ImageEffects): only enabled.
namespace UnityStandardAssets.ImageEffects
{
    public class Blur : UnityEngine.Behaviour
    {
    }
}
