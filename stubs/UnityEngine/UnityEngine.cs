// Stand-in for the Unity engine (UnityEngine.dll), which can't be had here: only the members that
// the scripts call, plus what the player in stubs/Player needs to run a scene.
using System.Collections.Generic;

namespace UnityEngine
{
    public struct Vector3
    {
        public float x, y, z;

        public Vector3(float x, float y, float z)
        {
            this.x = x; this.y = y; this.z = z;
        }
    }

    public struct Quaternion
    {
        public float x, y, z, w;

        public Quaternion(float x, float y, float z, float w)
        {
            this.x = x; this.y = y; this.z = z; this.w = w;
        }
    }

    // a blank placeholder: the one character the player draws for it
    public class Sprite
    {
        public char character;

        public Sprite(char character)
        {
            this.character = character;
        }
    }

    public class Transform
    {
        public Vector3 position, localScale = new Vector3(1f, 1f, 1f);
    }

    public class GameObject
    {
        // the objects made so far, in order, for the player
        public static List<GameObject> all = new List<GameObject>();
        public string name;
        public Transform transform = new Transform();
        public List<Component> components = new List<Component>();

        public GameObject(string name)
        {
            this.name = name;
            all.Add(this);
        }

        public T AddComponent<T>() where T : Component, new()
        {
            T component = new T();
            component.gameObject = this;
            components.Add(component);
            return component;
        }
    }

    public class Component
    {
        public GameObject gameObject;
        public Transform transform => gameObject.transform;
    }

    public class MonoBehaviour : Component
    {
    }

    public class SpriteRenderer : Component
    {
        public Sprite sprite;
    }

    public static class Random
    {
        private static System.Random random = new System.Random();

        // from min up to max, max left out
        public static int Range(int min, int max)
        {
            return random.Next(min, max);
        }
    }

    public static class Mathf
    {
        public static int Clamp(int value, int min, int max)
        {
            return System.Math.Clamp(value, min, max);
        }
    }

    public enum KeyCode { A, D, S, W, Space, LeftShift, Mouse0 }

    public static class Input
    {
        // the keys and mouse buttons down in this frame, set by the player
        public static HashSet<KeyCode> down = new HashSet<KeyCode>();
        // and those down in the frame before
        public static HashSet<KeyCode> before = new HashSet<KeyCode>();

        public static bool GetKey(KeyCode key)
        {
            return down.Contains(key);
        }

        // down in this frame and not in the one before
        public static bool GetKeyDown(KeyCode key)
        {
            return down.Contains(key) && !before.Contains(key);
        }

        public static bool GetMouseButtonDown(int button)
        {
            // Only button 0 can read as down here. The enum ends at Mouse0, so Mouse0 + 1 is never
            // in the set, where Unity reports the right button.
            return GetKeyDown(KeyCode.Mouse0 + button);
        }
    }
}
