// Stand-in for the Unity engine: assets, the log, sound, the collider and the script attributes.
// Sound is a device: AudioSource prints what it would play.
using System;
using System.IO;

namespace UnityEngine
{
    public class Sprite : Object { }
    public class AudioClip : Object { }

    public static class Resources
    {
        /// <summary>The sprite whose file lies at Resources/&lt;path&gt;.png beside the program; null
        /// where there is none.</summary>
        public static T Load<T>(string path) where T : Object =>
            File.Exists(Path.Combine(AppContext.BaseDirectory, "Resources", path + ".png")) ? new Sprite { name = Path.GetFileName(path) } as T : null;
    }

    public static class Debug
    {
        public static void Log(object message) => Console.WriteLine(message);
    }

    public class AudioSource : Behaviour
    {
        public void PlayOneShot(AudioClip clip, float volumeScale) => Console.WriteLine("sound: " + clip.name + " at volume " + volumeScale);
    }

    public class BoxCollider2D : Behaviour
    {
        public Vector2 size;
    }

    public class SerializeField : Attribute { }
    public class HideInInspector : Attribute { }
    public class ExecuteInEditMode : Attribute { }

    public class RequireComponent : Attribute
    {
        public Type m_Type0;
        public RequireComponent(Type requiredComponent) { m_Type0 = requiredComponent; }
    }

    public class HeaderAttribute : Attribute
    {
        public HeaderAttribute(string header) { }
    }

    public class TooltipAttribute : Attribute
    {
        public TooltipAttribute(string tooltip) { }
    }

    public class MultilineAttribute : Attribute
    {
        public MultilineAttribute(int lines) { }
    }
}

namespace UnityEngine.EventSystems
{
    // GameLogic's using names this namespace; nothing in it is called.
    internal static class EventSystem { }
}
