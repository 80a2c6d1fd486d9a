// Stand-in for UnityEngine (Unity engine): Camera, Canvas, RectTransformUtility and the one
// screen/world mapping, Renderer, ParticleSystem, AudioSource, 2D physics types (data only),
// AndroidJavaObject.
using System;

namespace UnityEngine
{
    // The one screen <-> world mapping used by Camera, RectTransformUtility and the event system.
    // World units are canvas pixels. The root UI canvas (the first root object with a Canvas)
    // stands for the screen: screen = rootCanvas.InverseTransformPoint(world).xy + (360, 640) and
    // world = rootCanvas.TransformPoint(screen - (360, 640)). UIManager leaves that canvas at the
    // origin with scale 1 and size 720x1280 (UGUIWHScaleCom only sets its sizeDelta to the screen
    // size), so this is screen = world.xy + (360, 640); without a canvas that is used directly.
    internal static class ScreenMap
    {
        static Transform RootCanvas()
        {
            foreach (Transform r in EngineLoop.roots)
            {
                if (r.m_GameObject.m_Active && r.m_GameObject.GetComponent(typeof(Canvas)) != null) return r;
            }
            return null;
        }

        internal static Vector2 ToScreen(Vector3 world)
        {
            Transform c = RootCanvas();
            Vector3 l = c == null ? world : c.InverseTransformPoint(world);
            return new Vector2(l.x + Screen.width / 2f, l.y + Screen.height / 2f);
        }

        internal static Vector3 ToWorld(Vector2 screen)
        {
            Transform c = RootCanvas();
            var l = new Vector3(screen.x - Screen.width / 2f, screen.y - Screen.height / 2f, 0);
            return c == null ? l : c.TransformPoint(l);
        }
    }

    public static partial class RectTransformUtility
    {
        // The screen point on the plane of rect (the camera is not needed: one mapping).
        public static bool ScreenPointToWorldPointInRectangle(RectTransform rect, Vector2 screenPoint, Camera cam, out Vector3 worldPoint)
        {
            worldPoint = ScreenMap.ToWorld(screenPoint);
            worldPoint.z = rect.position.z;
            return true;
        }

        public static bool ScreenPointToLocalPointInRectangle(RectTransform rect, Vector2 screenPoint, Camera cam, out Vector2 localPoint)
        {
            ScreenPointToWorldPointInRectangle(rect, screenPoint, cam, out Vector3 w);
            localPoint = rect.InverseTransformPoint(w);
            return true;
        }

        public static bool RectangleContainsScreenPoint(RectTransform rect, Vector2 screenPoint, Camera cam)
        {
            ScreenPointToLocalPointInRectangle(rect, screenPoint, cam, out Vector2 local);
            return rect.rect.Contains(local);
        }
    }

    public enum CameraClearFlags { Skybox = 1, SolidColor = 2 }

    public partial class Camera : Behaviour
    {
        public bool orthographic { get; set; }
        public float orthographicSize { get; set; } = 5;
        public int cullingMask { get; set; } = -1;
        public CameraClearFlags clearFlags { get; set; } = CameraClearFlags.Skybox;
        public Color backgroundColor { get; set; }
    }

    public enum RenderMode { ScreenSpaceCamera = 1 }

    public sealed partial class Canvas : Behaviour
    {
        public RenderMode renderMode { get; set; }
        public Camera worldCamera { get; set; }
        public float planeDistance { get; set; } = 100;
        public int sortingOrder { get; set; }
        public bool overrideSorting { get; set; }
    }

    public partial class Renderer : Component
    {
        public int sortingOrder { get; set; }
    }

    public partial class SkinnedMeshRenderer : Renderer { }

    // Not simulated: Play does nothing.
    public sealed partial class ParticleSystem : Component
    {
        public void Play() { }
    }

    // Nothing is heard: keeps what plays. A non-looping clip counts as playing until the next frame.
    public sealed partial class AudioSource : Behaviour
    {
        public AudioClip clip { get; set; }
        public bool loop { get; set; }
        public float volume { get; set; } = 1;
        [NonSerialized] bool m_Playing;
        [NonSerialized] int m_PlayFrame;

        public bool isPlaying => m_Playing && clip != null && (loop || Time.frameCount <= m_PlayFrame);
        public void Play() { m_Playing = true; m_PlayFrame = Time.frameCount; }
        public void Stop() { m_Playing = false; }
        public void PlayOneShot(AudioClip clip) { }
    }

    // 2D physics is not simulated; these are plain components.
    public partial class Collider2D : Behaviour { }
    public partial class Collision2D { }

    public partial class AndroidJavaObject { }
}
