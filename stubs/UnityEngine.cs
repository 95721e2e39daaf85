// Stand-in for the Unity engine: what the scripts in src/ call and the host reads back.
using System;
using System.Collections;
using System.Net;
using System.Text;
using Newtonsoft.Json;
using StbImageSharp;

namespace UnityEngine
{
    [AttributeUsage(AttributeTargets.Field, AllowMultiple = true)]
    public class HeaderAttribute : Attribute
    {
        public HeaderAttribute(string header)
        {
        }
    }

    public class MonoBehaviour
    {
        /// <summary>
        /// Runs the whole routine inside this call, stepping into yielded enumerators, and returns
        /// nothing. Unity instead resumes a coroutine once per frame and returns a Coroutine.
        /// </summary>
        public void StartCoroutine(IEnumerator routine)
        {
            while (routine.MoveNext())
            {
                if (routine.Current is IEnumerator inner)
                {
                    StartCoroutine(inner);
                }
            }
        }
    }

    public class ScriptableObject
    {
    }

    public class GameObject
    {
        public bool activeSelf { get; private set; } = true;

        public void SetActive(bool value)
        {
            activeSelf = value;
        }
    }

    public static class Debug
    {
        public static void Log(object message)
        {
            Console.WriteLine(message);
        }

        public static void LogWarning(object message)
        {
            Console.WriteLine("Warning: " + message);
        }
    }

    public class WWW
    {
        public string error;
        byte[] bytes;

        public WWW(string url)
        {
            try
            {
                // Downloads synchronously in the constructor, whereas Unity's WWW fetches in the
                // background.
                bytes = new WebClient().DownloadData(url);
            }
            catch (Exception e)
            {
                error = e.Message;
            }
        }

        public string text => Encoding.UTF8.GetString(bytes);

        public Texture2D texture
        {
            get
            {
                ImageResult image = ImageResult.FromMemory(bytes);
                // Only the decoded size is kept and the pixels are dropped, unlike Unity, whose
                // texture holds them.
                return new Texture2D(image.Width, image.Height);
            }
        }
    }

    public static class JsonUtility
    {
        public static T FromJson<T>(string json)
        {
            return JsonConvert.DeserializeObject<T>(json);
        }
    }

    public static class Random
    {
        static readonly System.Random generator = new System.Random();

        public static int Range(int minInclusive, int maxExclusive)
        {
            return generator.Next(minInclusive, maxExclusive);
        }
    }

    public class Texture2D
    {
        public int width;
        public int height;

        public Texture2D(int width, int height)
        {
            this.width = width;
            this.height = height;
        }
    }

    public class Sprite
    {
        public Texture2D texture { get; private set; }

        public static Sprite Create(Texture2D texture, Rect rect, Vector2 pivot)
        {
            return new Sprite { texture = texture };
        }
    }

    public struct Rect
    {
        public Rect(float x, float y, float width, float height)
        {
        }
    }

    public struct Vector2
    {
        public static Vector2 zero => default;
    }

    public record struct Color(float r, float g, float b, float a);

    public record struct Color32(byte r, byte g, byte b, byte a)
    {
        public static implicit operator Color(Color32 c)
        {
            return new Color(c.r / 255f, c.g / 255f, c.b / 255f, c.a / 255f);
        }
    }

    public static class Application
    {
        public static void OpenURL(string url)
        {
            Console.WriteLine("Application.OpenURL: " + url);
        }
    }
}

namespace UnityEngine.UI
{
    public class Image
    {
        public Sprite sprite;
        public Color color;
    }

    public class Text
    {
        public string text;
    }
}
