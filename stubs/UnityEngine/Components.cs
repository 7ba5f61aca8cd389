// Stands in for the Unity engine: the components and assets the game's scripts use. Nothing is drawn
// or played: what a player would see or hear that no Text shows is printed on the console.
using System;
using System.Linq;

namespace UnityEngine
{
    public class SerializeField : Attribute
    {
    }

    public class Sprite : Object
    {
    }

    public class AudioClip : Object
    {
    }

    public class Camera : Component
    {
        public static Camera main => Object.FindObjectsOfType<Camera>().FirstOrDefault();
    }

    public class SpriteRenderer : Component
    {
        public Sprite sprite;
    }

    public class Animator : Component
    {
        public void SetTrigger(string name) => Console.WriteLine($"{gameObject.name}: {name}");
    }

    public class AudioSource : Component
    {
        public void PlayOneShot(AudioClip clip) => Console.WriteLine($"{gameObject.name} plays {clip.name}");
    }
}

namespace UnityEngine.UI
{
    public class Text : Component
    {
        public string text;
    }

    public class Image : Component
    {
        public Sprite sprite;
        public Color color = new Color(1, 1, 1);
    }

    public class Button : Component
    {
    }
}
