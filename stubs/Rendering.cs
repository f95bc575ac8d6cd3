// Stand-in for the Unity engine (not the engine itself): cameras, art, animation and sound, kept
// as plain state that the host's `show` can print; nothing is drawn or heard.
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class Camera : Behaviour
    {
        internal const float Width = 800, Height = 600, PixelsPerUnit = 100;

        public static Camera main => Engine.LiveObjects()
            .Where(g => g.activeInHierarchy && g.CompareTag("MainCamera"))
            .Select(g => g.GetComponent<Camera>()).FirstOrDefault(c => c != null && c.enabled);

        /// <summary>A plain projection: world units to pixels, the camera at the screen's middle.</summary>
        public Vector3 WorldToScreenPoint(Vector3 position)
        {
            var d = position - transform.position;
            return new Vector3(d.x * PixelsPerUnit + Width / 2, d.y * PixelsPerUnit + Height / 2, d.z);
        }
    }

    public class Texture2D : Object
    {
        public Texture2D(int width, int height)
        {
            this.width = width;
            this.height = height;
        }

        public int width { get; }
        public int height { get; }
    }

    public static class ScreenCapture
    {
        public static Texture2D CaptureScreenshotAsTexture() => new Texture2D((int)Camera.Width, (int)Camera.Height) { name = "Screenshot" };
    }

    public class Sprite : Object
    {
        internal Sprite() { }

        public static Sprite Create(Texture2D texture, Rect rect, Vector2 pivot) => new Sprite { name = texture.name };
    }

    public class SpriteRenderer : Component
    {
        public Sprite sprite;
        public Color color = Color.white;
    }

    public class Animator : Behaviour
    {
        private readonly Dictionary<string, bool> bools = new Dictionary<string, bool>();

        public void SetBool(string name, bool value) => bools[name] = value;
        public bool GetBool(string name) => bools.TryGetValue(name, out var value) && value;

        /// <summary>The flags that are on, for the host's `show`.</summary>
        public override string ToString() => string.Join(" ", bools.Where(p => p.Value).Select(p => p.Key));
    }

    public class AudioSource : Behaviour
    {
        public bool isPlaying { get; private set; }

        /// <summary>
        /// isPlaying stays true for good once Play is called, as there is no clip to end. Unity
        /// clears it when a clip that does not loop finishes.
        /// </summary>
        public void Play() => isPlaying = true;
    }
}

namespace UnityEngine.UI
{
    public class Image : MonoBehaviour
    {
        public Sprite sprite;
        public Color color = Color.white;
    }

    public class Button : MonoBehaviour
    {
        public ButtonClickedEvent onClick { get; } = new ButtonClickedEvent();

        public class ButtonClickedEvent
        {
            private readonly List<System.Action> listeners = new List<System.Action>();

            public void AddListener(System.Action call) => listeners.Add(call);
            public void Invoke() => listeners.ToList().ForEach(l => l());
        }
    }
}

namespace UnityEngine.EventSystems
{
    public class PointerEventData
    {
        public Vector2 delta { get; set; }
    }

    public interface IPointerDownHandler { void OnPointerDown(PointerEventData eventData); }
    public interface IDragHandler { void OnDrag(PointerEventData eventData); }
    public interface IPointerUpHandler { void OnPointerUp(PointerEventData eventData); }
}

namespace TMPro
{
    public class TMP_Text : UnityEngine.MonoBehaviour
    {
        public string text = "";
    }
}

namespace Unity.VisualScripting
{
    public static class UnityObjectUtility
    {
        public static UnityEngine.GameObject GameObject(this UnityEngine.Object uo) =>
            uo as UnityEngine.GameObject ?? (uo as UnityEngine.Component)?.gameObject;

        public static T GetComponent<T>(this UnityEngine.Object uo) => uo.GameObject().GetComponent<T>();
    }
}
