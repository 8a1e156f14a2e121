// Stand-in for the Unity engine: blank art, animation and sound placeholders, PlayerPrefs and
// Resources.Load from the Resources/ folder beside the program. Not the engine.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Reflection;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace UnityEngine
{
    public class Sprite : Object { }

    public class Texture : Object { }

    public class AudioClip : Object { }

    public class ScriptableObject : Object { }

    public class Material : Object
    {
        public Texture mainTexture;
    }

    public class TextAsset : Object
    {
        public string text { get; private set; }

        public TextAsset(string text)
        {
            this.text = text;
        }
    }

    public class Renderer : Component, IShown
    {
        private Material m_Material;

        public Material material
        {
            get { return m_Material ?? (m_Material = new Material()); }
            set { m_Material = value; }
        }

        public virtual string Shown()
        {
            return m_Material?.mainTexture == null ? null : "texture " + m_Material.mainTexture.name;
        }
    }

    public class SpriteRenderer : Renderer
    {
        public Sprite sprite;
        public string sortingLayerName = "Default";

        public override string Shown()
        {
            if (sprite == null)
            {
                return null;
            }
            return "sprite " + sprite.name + (sortingLayerName == "Default" ? "" : " [" + sortingLayerName + "]");
        }
    }

    /// <summary>
    /// A blank clip lasts one second.
    /// </summary>
    public class AnimationClip : Object
    {
        public float length = 1f;
    }

    public class Animation : Behaviour, IShown
    {
        private string m_Clip;
        private float m_Started;

        /// <summary>
        /// In this stub isPlaying is true for one second after Play whatever the clip, unlike
        /// Unity, which follows the clip's length and wrap mode.
        /// </summary>
        public bool isPlaying { get { return m_Clip != null && Time.time - m_Started < 1f; } }

        /// <summary>
        /// This stub accepts any name and returns true; Unity returns false when the clip cannot be
        /// played.
        /// </summary>
        public bool Play(string animation)
        {
            m_Clip = animation;
            m_Started = Time.time;
            return true;
        }

        public void Stop()
        {
            m_Clip = null;
        }

        public void Rewind()
        {
            m_Started = Time.time;
        }

        /// <summary>
        /// This stub returns a new blank one-second clip for any name; Unity returns null for a
        /// clip the Animation doesn't have.
        /// </summary>
        public AnimationClip GetClip(string name)
        {
            return new AnimationClip { name = name };
        }

        public string Shown()
        {
            return isPlaying ? "playing " + m_Clip : null;
        }
    }

    /// <summary>
    /// Prints what it plays.
    /// </summary>
    public class AudioSource : Behaviour
    {
        public float volume = 1f;
        public AudioClip clip;
        public bool loop;

        public void Play()
        {
            Console.WriteLine(string.Format(CultureInfo.InvariantCulture, "sound: {0} volume {1:0.##}{2}", clip?.name, volume, loop ? " loop" : ""));
        }

        public void Stop()
        {
            Console.WriteLine("sound: stop " + clip?.name);
        }

        public void PlayOneShot(AudioClip oneShot, float volumeScale)
        {
            Console.WriteLine(string.Format(CultureInfo.InvariantCulture, "sound: {0} volume {1:0.##}", oneShot.name, volume * volumeScale));
        }
    }

    /// <summary>
    /// Ints kept in PlayerPrefs.json in the working folder; Save writes it and the next start reads it.
    /// </summary>
    public static class PlayerPrefs
    {
        private const string FILE = "PlayerPrefs.json";
        private static Dictionary<string, int> s_Values;

        private static Dictionary<string, int> Values
        {
            get
            {
                if (s_Values == null)
                {
                    s_Values = File.Exists(FILE) ? JsonConvert.DeserializeObject<Dictionary<string, int>>(File.ReadAllText(FILE)) : new Dictionary<string, int>();
                }
                return s_Values;
            }
        }

        public static int GetInt(string key)
        {
            return GetInt(key, 0);
        }

        public static int GetInt(string key, int defaultValue)
        {
            int value;
            return Values.TryGetValue(key, out value) ? value : defaultValue;
        }

        /// <summary>
        /// Values stay in memory until Save; Unity also writes them when the application quits, and
        /// this stub never does.
        /// </summary>
        public static void SetInt(string key, int value)
        {
            Values[key] = value;
        }

        public static void Save()
        {
            File.WriteAllText(FILE, JsonConvert.SerializeObject(Values));
        }
    }

    /// <summary>
    /// Loads from the Resources/ folder beside the program: a .prefab file (JSON naming the
    /// components) gives a GameObject whose serialized fields hold blank placeholders, a .asset
    /// file gives a ScriptableObject, any other file a TextAsset.
    /// </summary>
    public static class Resources
    {
        private static Dictionary<string, Object> s_Loaded = new Dictionary<string, Object>();
        private static Dictionary<string, Type> s_Types = new Dictionary<string, Type>();

        public static T Load<T>(string path) where T : Object
        {
            Object asset;
            if (!s_Loaded.TryGetValue(path, out asset))
            {
                asset = LoadFile(path, typeof(T));
                s_Loaded[path] = asset;
            }
            return asset as T;
        }

        private static Object LoadFile(string path, Type type)
        {
            string root = Path.Combine(AppContext.BaseDirectory, "Resources");
            string file = Path.Combine(root, path);
            if (File.Exists(file + ".prefab"))
            {
                return LoadPrefab(Path.GetFileName(path), JObject.Parse(File.ReadAllText(file + ".prefab")));
            }
            if (File.Exists(file + ".asset"))
            {
                JsonSerializerSettings settings = new JsonSerializerSettings();
                settings.Converters.Add(new BlankAssetConverter());
                return (Object)JsonConvert.DeserializeObject(File.ReadAllText(file + ".asset"), type, settings);
            }
            string dir = Path.GetDirectoryName(file);
            if (Directory.Exists(dir))
            {
                foreach (string candidate in Directory.GetFiles(dir, Path.GetFileName(file) + ".*"))
                {
                    return new TextAsset(File.ReadAllText(candidate)) { name = Path.GetFileName(path) };
                }
            }
            return null;
        }

        private static GameObject LoadPrefab(string name, JObject data)
        {
            GameObject go = new GameObject(name, true);
            if (data["layer"] != null)
            {
                go.layer = LayerMask.NameToLayer((string)data["layer"]);
            }
            JObject sizes = data["sizes"] as JObject ?? new JObject();
            JObject sprites = data["sprites"] as JObject ?? new JObject();
            foreach (JToken component in data["components"] ?? new JArray())
            {
                Component made = go.AddComponent(FindType((string)component));
                Fill(made, go, "", sizes, sprites);
            }
            return go;
        }

        private static Type FindType(string name)
        {
            Type type;
            if (!s_Types.TryGetValue(name, out type))
            {
                foreach (Assembly assembly in AppDomain.CurrentDomain.GetAssemblies())
                {
                    type = type ?? Array.Find(assembly.GetTypes(), t => t.Name == name && typeof(Component).IsAssignableFrom(t));
                }
                s_Types[name] = type ?? throw new ArgumentException("no component " + name);
            }
            return type;
        }

        /// <summary>
        /// Every serialized field of the game's own classes that holds an object, a component, art,
        /// a [Serializable] class or an array or list of them gets a blank placeholder.
        /// </summary>
        private static void Fill(object target, GameObject owner, string prefix, JObject sizes, JObject sprites)
        {
            Type type = target.GetType();
            if (type.Assembly == typeof(Object).Assembly)
            {
                return;
            }
            for (Type t = type; t != null && t != typeof(MonoBehaviour) && t != typeof(object); t = t.BaseType)
            {
                foreach (FieldInfo field in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    if (!Engine.IsSerialized(field))
                    {
                        continue;
                    }
                    object value = Placeholder(field.FieldType, prefix + field.Name, owner, sizes, sprites);
                    if (value != null)
                    {
                        field.SetValue(target, value);
                    }
                }
            }
        }

        private static object Placeholder(Type type, string name, GameObject owner, JObject sizes, JObject sprites)
        {
            if (type == typeof(GameObject) || typeof(Component).IsAssignableFrom(type))
            {
                GameObject child = new GameObject(name, true);
                child.transform.SetParentQuiet(owner.transform);
                if (type == typeof(GameObject))
                {
                    return child;
                }
                if (type == typeof(Transform))
                {
                    return child.transform;
                }
                Component component = child.AddComponent(type);
                if (sprites[name] != null)
                {
                    Sprite sprite = new Sprite { name = (string)sprites[name] };
                    if (component is SpriteRenderer renderer)
                    {
                        renderer.sprite = sprite;
                    }
                    else if (component is UI.Image image)
                    {
                        image.sprite = sprite;
                    }
                }
                Fill(component, child, "", sizes, sprites);
                return component;
            }
            if (type == typeof(Sprite) || type == typeof(Texture) || type == typeof(AudioClip) || type == typeof(Material))
            {
                Object art = (Object)Activator.CreateInstance(type);
                art.name = name;
                return art;
            }
            Type element = type.IsArray ? type.GetElementType() : type.IsGenericType && type.GetGenericTypeDefinition() == typeof(List<>) ? type.GetGenericArguments()[0] : null;
            if (element != null)
            {
                // An array or list without an entry in sizes stays empty here, whereas a Unity
                // prefab keeps the lengths it was saved with.
                int size = sizes[name] == null ? 0 : (int)sizes[name];
                IList list = type.IsArray ? Array.CreateInstance(element, size) : (IList)Activator.CreateInstance(type);
                for (int i = 0; i < size; i++)
                {
                    object item = Placeholder(element, name + "[" + i + "]", owner, sizes, sprites);
                    if (type.IsArray)
                    {
                        list[i] = item;
                    }
                    else
                    {
                        list.Add(item);
                    }
                }
                return list;
            }
            if (type.IsClass && type.IsDefined(typeof(SerializableAttribute), false) && type != typeof(string) && !typeof(Delegate).IsAssignableFrom(type))
            {
                object item = Activator.CreateInstance(type, true);
                Fill(item, owner, name + ".", sizes, sprites);
                return item;
            }
            return null;
        }

        /// <summary>
        /// In an .asset file, art is named by a string and becomes a blank asset of that name.
        /// </summary>
        private class BlankAssetConverter : JsonConverter
        {
            public override bool CanConvert(Type objectType)
            {
                return objectType == typeof(Sprite) || objectType == typeof(AudioClip) || objectType == typeof(Texture);
            }

            public override object ReadJson(JsonReader reader, Type objectType, object existingValue, JsonSerializer serializer)
            {
                if (reader.TokenType == JsonToken.Null)
                {
                    return null;
                }
                Object art = (Object)Activator.CreateInstance(objectType);
                art.name = (string)reader.Value;
                return art;
            }

            public override void WriteJson(JsonWriter writer, object value, JsonSerializer serializer)
            {
                writer.WriteValue(((Object)value).name);
            }
        }
    }
}
