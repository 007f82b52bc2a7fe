// Stand-in for the Unity engine: cameras, renderers, colliders, the animator, the sound device and assets.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public class Camera : Component
    {
        public float orthographicSize = 5;
        public Rect rect = new Rect(0, 0, 1, 1);

        /// <summary>The camera tagged "MainCamera".</summary>
        public static Camera main => GameObject.FindGameObjectWithTag("MainCamera")?.GetComponent<Camera>();

        // Orthographic: the camera's centre sits at the middle of its viewport on the screen.
        float UnitsPerPixel => 2 * orthographicSize / (rect.height * Screen.height);
        Vector2 ViewportCentre => new Vector2((rect.x + rect.width / 2) * Screen.width, (rect.y + rect.height / 2) * Screen.height);

        public Vector3 ScreenToWorldPoint(Vector3 position)
        {
            Vector3 eye = transform.position;
            return new Vector3(eye.x + (position.x - ViewportCentre.x) * UnitsPerPixel, eye.y + (position.y - ViewportCentre.y) * UnitsPerPixel, eye.z + position.z);
        }

        public Vector3 WorldToScreenPoint(Vector3 position)
        {
            Vector3 eye = transform.position;
            return new Vector3(ViewportCentre.x + (position.x - eye.x) / UnitsPerPixel, ViewportCentre.y + (position.y - eye.y) / UnitsPerPixel, position.z - eye.z);
        }
    }

    public class Sprite : Object { }

    public class Texture2D : Object { }

    public class TextAsset : Object
    {
        public string text { get; internal set; }
    }

    public class SpriteRenderer : Component
    {
        public Sprite sprite;
        public Color color = Color.white;
    }

    public class TextMesh : Component
    {
        public string text;
    }

    public class Animator : Component
    {
        Dictionary<string, bool> flags;

        public void SetBool(string name, bool value) => (flags ??= new Dictionary<string, bool>())[name] = value;

        public bool GetBool(string name) => flags != null && flags.TryGetValue(name, out bool value) && value;
    }

    public class Collider2D : Component { }

    public class BoxCollider2D : Collider2D
    {
        public Vector2 size = new Vector2(1, 1);
    }

    public class PolygonCollider2D : Collider2D
    {
        public Vector2[] points = new Vector2[0];

        /// <summary>Whether the world point lies inside the polygon, whose points are relative to the object.</summary>
        public bool OverlapPoint(Vector2 point)
        {
            Vector3 origin = transform.position;
            float x = point.x - origin.x, y = point.y - origin.y;
            bool inside = false;
            for (int i = 0, j = points.Length - 1; i < points.Length; j = i++)
            {
                Vector2 a = points[i], b = points[j];
                if ((a.y > y) != (b.y > y) && x < (b.x - a.x) * (y - a.y) / (b.y - a.y) + a.x)
                    inside = !inside;
            }
            return inside;
        }
    }

    public class AudioClip : Object { }

    /// <summary>The sound device: prints what it plays and stops.</summary>
    public class AudioSource : Component
    {
        public AudioClip clip;
        public bool loop;
        public bool isPlaying { get; private set; }

        /// <summary>
        /// Play and Stop print a line to the console instead of sounding, and Stop prints only when
        /// something was playing.
        /// </summary>
        public void Play()
        {
            isPlaying = true;
            Console.WriteLine("sound: play " + clip?.name + (loop ? " (loop)" : ""));
        }

        public void Stop()
        {
            if (isPlaying)
                Console.WriteLine("sound: stop " + clip?.name);
            isPlaying = false;
        }

        public void PlayOneShot(AudioClip oneShot) => Console.WriteLine("sound: play " + oneShot?.name);
    }

    public static class LayerMask
    {
        /// <summary>
        /// Only Default and the layers declared through Engine.DeclareLayer are known here, so
        /// Unity's other built-in layers give -1.
        /// </summary>
        public static int NameToLayer(string layerName) => Engine.layers.TryGetValue(layerName, out int layer) ? layer : -1;
    }
}
