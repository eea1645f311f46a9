// Stand-in for the game engine's components and assets (UnityEngine): camera, animator, audio,
// sprites, textures and WWW. Plain fields, no drawing and no sound; WWW downloads for real.
using System;
using System.Net.Http;
using System.Threading.Tasks;

namespace UnityEngine
{
    public class Camera : Behaviour
    {
        public float orthographicSize;

        /// <summary>The camera tagged "MainCamera" in the loaded scene.</summary>
        public static Camera main
        {
            get
            {
                foreach (GameObject go in Engine.objects)
                    if (go.tag == "MainCamera" && go.activeInHierarchy && go.GetComponent<Camera>() != null) return go.GetComponent<Camera>();
                return null;
            }
        }
    }

    /// <summary>Records the state it was told to play.</summary>
    public class Animator : Behaviour
    {
        public float speed = 1;
        public string state;
        public void Play(string stateName) { state = stateName; }
    }

    public class AudioSource : Behaviour
    {
        public void Play() { }
    }

    public class AudioListener : Behaviour
    {
    }

    public class SpriteRenderer : Component
    {
        public Sprite sprite;
    }

    public class Texture2D : Object
    {
        public int width, height;
        internal byte[] bytes = new byte[0];
        public Texture2D(int width, int height) { this.width = width; this.height = height; }
    }

    /// <summary>A sprite is art with a size: 100 pixels to the unit, no pixels drawn.</summary>
    public class Sprite : Object
    {
        public Bounds bounds;
        public Texture2D texture;

        public static Sprite Create(Texture2D texture, Rect rect, Vector2 pivot)
        {
            return new Sprite { texture = texture, bounds = new Bounds { size = new Vector3(rect.width / 100, rect.height / 100, 0) } };
        }
    }

    /// <summary>Downloads its URL in the background; a coroutine that yields it waits until it is done.</summary>
    public class WWW : IDisposable
    {
        static readonly HttpClient client = new HttpClient { Timeout = TimeSpan.FromSeconds(10) };
        readonly Task<byte[]> download;

        public WWW(string url) { download = client.GetByteArrayAsync(url); }

        // Frames run in simulated time, so the download takes no frames: the loop waits for it.
        internal bool isDone
        {
            get
            {
                try { download.Wait(); } catch (AggregateException) { }
                return true;
            }
        }

        public Texture2D texture
        {
            get { return new Texture2D(0, 0) { bytes = download.IsCompletedSuccessfully ? download.Result : new byte[0] }; }
        }

        /// <summary>Null when the download succeeded, else why it failed.</summary>
        public string error { get { return download.IsCompletedSuccessfully ? null : download.Exception.InnerException.Message; } }

        // Nothing native is held here.
        public void Dispose() { }
    }
}
