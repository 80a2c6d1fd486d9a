// Stand-in for UnityEngine (Unity engine): Resources.Load over <build output>/Resources in plain
// form (.prefab text views, .controller animator controllers, empty placeholder art/sound/font
// files, text assets) and the asset classes Sprite, Texture2D, AudioClip, Font, Material, TextAsset.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text;

namespace UnityEngine
{
    public sealed partial class Sprite : Object { }
    public sealed partial class Texture2D : Object { }
    public sealed partial class AudioClip : Object { }
    public sealed partial class Font : Object { }
    public sealed partial class AnimationClip : Object { }
    public sealed partial class AssetBundle : Object { }

    public sealed partial class TextAsset : Object
    {
        [NonSerialized] internal byte[] m_Bytes = new byte[0];
        public string text => new UTF8Encoding(false).GetString(m_Bytes).TrimStart('\uFEFF');
    }

    // Shader values kept in a dictionary; every property name is accepted.
    public partial class Material : Object
    {
        [NonSerialized] readonly Dictionary<string, Vector4> m_Values = new Dictionary<string, Vector4>();
        /// <summary>
        /// Unity's Material has no parameterless constructor, only ones taking a Shader or a
        /// Material to copy; here the only one is internal, and Resources.Load reaches it through
        /// Activator.
        /// </summary>
        internal Material() { }
        public void SetFloat(string name, float value) { m_Values[name] = new Vector4(value, 0, 0, 0); }
        public void SetVector(string name, Vector4 value) { m_Values[name] = value; }
    }

    public static partial class Resources
    {
        static readonly Dictionary<string, Object> cache = new Dictionary<string, Object>();
        // Kinds of asset a file extension gives, the main one first.
        static readonly Dictionary<string, Type[]> kinds = new Dictionary<string, Type[]>
        {
            [".prefab"] = new[] { typeof(GameObject) },
            [".controller"] = new[] { typeof(RuntimeAnimatorController) },
            [".png"] = new[] { typeof(Texture2D), typeof(Sprite) },
            [".jpg"] = new[] { typeof(Texture2D), typeof(Sprite) },
            [".mp3"] = new[] { typeof(AudioClip) },
            [".wav"] = new[] { typeof(AudioClip) },
            [".ogg"] = new[] { typeof(AudioClip) },
            [".ttf"] = new[] { typeof(Font) },
            [".mat"] = new[] { typeof(Material) },
            [".txt"] = new[] { typeof(TextAsset) },
            [".bytes"] = new[] { typeof(TextAsset) },
            [".json"] = new[] { typeof(TextAsset) },
        };

        /// <summary>
        /// Assets come from one Resources folder beside the running program, whereas Unity packs
        /// the contents of every Resources folder in the project into the build.
        /// </summary>
        internal static string Root => Path.Combine(AppContext.BaseDirectory, "Resources");

        public static T Load<T>(string path) where T : Object => Load(path, typeof(T)) as T;

        // The file (any extension, case-insensitive) whose kind fits the type; null if none.
        public static Object Load(string path, Type systemTypeInstance)
        {
            string dir = Root;
            string[] segs = path.Replace('\\', '/').Trim('/').Split('/');
            for (int i = 0; i < segs.Length - 1 && dir != null; i++)
            {
                dir = Directory.Exists(dir) ? Directory.GetDirectories(dir).FirstOrDefault(d => string.Equals(Path.GetFileName(d), segs[i], StringComparison.OrdinalIgnoreCase)) : null;
            }
            if (dir == null || !Directory.Exists(dir)) return null;
            foreach (string file in Directory.GetFiles(dir).OrderBy(f => f, StringComparer.Ordinal))
            {
                if (!string.Equals(Path.GetFileNameWithoutExtension(file), segs[segs.Length - 1], StringComparison.OrdinalIgnoreCase)) continue;
                if (!kinds.TryGetValue(Path.GetExtension(file).ToLowerInvariant(), out Type[] ts)) continue;
                // Any .png or .jpg can load as a Sprite here; in Unity, Load<Sprite> finds a
                // texture only if it was imported as a sprite, and gives null otherwise.
                Type kind = ts.FirstOrDefault(systemTypeInstance.IsAssignableFrom);
                if (kind == null) continue;
                string key = file + "|" + kind.Name;
                if (!cache.TryGetValue(key, out Object asset)) cache[key] = asset = Create(file, kind);
                return asset;
            }
            return null;
        }

        static Object Create(string file, Type kind)
        {
            string name = Path.GetFileNameWithoutExtension(file);
            if (kind == typeof(GameObject)) return PrefabLoader.Load(file, name);
            if (kind == typeof(RuntimeAnimatorController)) return RuntimeAnimatorController.Load(file, name);
            // Texture2D, Sprite, AudioClip, Font and Material assets made here carry only their
            // name and never read the file, unlike Unity, where they hold the imported pixels,
            // samples, glyphs or shader settings.
            var asset = (Object)Activator.CreateInstance(kind, true);
            asset.m_Name = name;
            if (asset is TextAsset ta) ta.m_Bytes = File.ReadAllBytes(file);
            return asset;
        }
    }

    // Reads the .prefab text format (see SPEC.md) into an inactive-in-store asset hierarchy: it is
    // not in the scene and its components get no messages; Instantiate makes the live copies.
    internal static class PrefabLoader
    {
        static Dictionary<string, Type> types;

        // A Component (or StateMachineBehaviour) class by simple name over all loaded assemblies.
        internal static Type FindType(string name)
        {
            if (types == null || !types.ContainsKey(name))
            {
                types = new Dictionary<string, Type>();
                foreach (Assembly a in AppDomain.CurrentDomain.GetAssemblies())
                {
                    Type[] all;
                    try { all = a.GetTypes(); }
                    catch (ReflectionTypeLoadException e) { all = e.Types; }
                    foreach (Type t in all)
                    {
                        if (t != null && !t.IsAbstract && !t.ContainsGenericParameters && (typeof(Component).IsAssignableFrom(t) || typeof(StateMachineBehaviour).IsAssignableFrom(t))) types.TryAdd(t.Name, t);
                    }
                }
            }
            return types.TryGetValue(name, out Type r) ? r : null;
        }

        internal static GameObject Load(string file, string name)
        {
            var root = new GameObject(name, true);
            var byPath = new Dictionary<string, GameObject> { ["."] = root };
            var sets = new List<(GameObject go, string comp, string member, string value)>();
            foreach (string line in File.ReadAllLines(file))
            {
                List<string> tok = Tokenize(line);
                if (tok.Count == 0) continue;
                GameObject go = At(tok[0], byPath);
                var rt = (RectTransform)go.m_Transform;
                foreach (string t in tok.Skip(1))
                {
                    int eq = t.IndexOf('=');
                    if (eq < 0)
                    {
                        Type ct = FindType(t);
                        if (ct == null) Debug.LogError("Prefab " + name + ": unknown component " + t);
                        else go.AddComponent(ct);
                        continue;
                    }
                    string key = t.Substring(0, eq), val = t.Substring(eq + 1);
                    int dot = key.IndexOf('.');
                    if (dot > 0) { sets.Add((go, key.Substring(0, dot), key.Substring(dot + 1), val)); continue; }
                    float[] f = key == "active" ? null : Floats(val);
                    switch (key)
                    {
                        case "active": go.m_Active = bool.Parse(val); break;
                        case "pos": rt.m_LocalPosition = new Vector3(f[0], f[1], f.Length > 2 ? f[2] : 0); break;
                        case "size": rt.m_SizeDelta = new Vector2(f[0], f[1]); break;
                        case "scale": rt.m_LocalScale = new Vector3(f[0], f.Length > 1 ? f[1] : f[0], f.Length > 2 ? f[2] : 1); break;
                        case "rot": rt.m_LocalRotation = Quaternion.Euler(0, 0, f[0]); break;
                        case "pivot": rt.m_Pivot = new Vector2(f[0], f[1]); break;
                        default: Debug.LogError("Prefab " + name + ": unknown setting " + t); break;
                    }
                }
            }
            foreach (var s in sets)
            {
                try { Set(s.go, s.comp, s.member, s.value, byPath); }
                catch (Exception e) { Debug.LogError("Prefab " + name + ": " + s.comp + "." + s.member + "=" + s.value + ": " + e.Message); }
            }
            return root;
        }

        // The object at a path below the root, created (with any missing parents) on first use.
        static GameObject At(string path, Dictionary<string, GameObject> byPath)
        {
            if (byPath.TryGetValue(path, out GameObject go)) return go;
            int slash = path.LastIndexOf('/');
            GameObject parent = At(slash < 0 ? "." : path.Substring(0, slash), byPath);
            go = new GameObject(path.Substring(slash + 1), true);
            go.m_Transform.Attach(parent.m_Transform);
            return byPath[path] = go;
        }

        static void Set(GameObject go, string comp, string member, string value, Dictionary<string, GameObject> byPath)
        {
            Component c = go.m_Components.FirstOrDefault(x => IsNamed(x.GetType(), comp));
            if (c == null) throw new Exception("no component " + comp + " on " + go.m_Name);
            for (Type t = c.GetType(); t != null; t = t.BaseType)
            {
                const BindingFlags all = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;
                FieldInfo f = t.GetField(member, all);
                if (f != null) { f.SetValue(c, Convert(value, f.FieldType, byPath)); return; }
                PropertyInfo p = t.GetProperty(member, all);
                if (p != null && p.CanWrite) { p.SetValue(c, Convert(value, p.PropertyType, byPath)); return; }
            }
            throw new Exception("no member " + member);
        }

        static bool IsNamed(Type t, string name)
        {
            for (; t != null; t = t.BaseType) if (t.Name == name) return true;
            return false;
        }

        internal static object Convert(string s, Type t, Dictionary<string, GameObject> byPath)
        {
            if (t == typeof(string)) return s;
            if (t == typeof(bool)) return bool.Parse(s);
            if (t.IsEnum) return Enum.Parse(t, s, true);
            if (t.IsPrimitive) return System.Convert.ChangeType(double.Parse(s, CultureInfo.InvariantCulture), t, CultureInfo.InvariantCulture);
            if (t == typeof(Vector2)) { float[] f = Floats(s); return new Vector2(f[0], f[1]); }
            if (t == typeof(Vector3)) { float[] f = Floats(s); return new Vector3(f[0], f[1], f.Length > 2 ? f[2] : 0); }
            if (t == typeof(Vector4)) { float[] f = Floats(s); return new Vector4(f[0], f[1], f.Length > 2 ? f[2] : 0, f.Length > 3 ? f[3] : 0); }
            if (t == typeof(Color)) { float[] f = Floats(s); return new Color(f[0], f[1], f[2], f.Length > 3 ? f[3] : 1); }
            if (t == typeof(GameObject)) return ByPath(s, byPath) ?? Resources.Load<GameObject>(s);
            if (typeof(Component).IsAssignableFrom(t)) return ByPath(s, byPath)?.GetComponent(t);
            if (typeof(Object).IsAssignableFrom(t)) return Resources.Load(s, t);
            if (t.IsArray)
            {
                string[] items = s.Split(';');
                Array a = Array.CreateInstance(t.GetElementType(), items.Length);
                for (int i = 0; i < items.Length; i++) a.SetValue(Convert(items[i], t.GetElementType(), byPath), i);
                return a;
            }
            if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>))
            {
                var list = (IList)Activator.CreateInstance(t);
                foreach (string item in s.Split(';')) list.Add(Convert(item, t.GetGenericArguments()[0], byPath));
                return list;
            }
            throw new Exception("cannot set a " + t.Name);
        }

        static GameObject ByPath(string p, Dictionary<string, GameObject> byPath)
        {
            if (byPath.TryGetValue(p, out GameObject go)) return go;
            return byPath["."].m_Transform.Find(p)?.m_GameObject;
        }

        static float[] Floats(string s) => s.Split(',').Select(x => float.Parse(x, CultureInfo.InvariantCulture)).ToArray();

        // Whitespace-separated; double quotes keep spaces (\" and \n inside); '#' starts a comment.
        internal static List<string> Tokenize(string line)
        {
            var list = new List<string>();
            var sb = new StringBuilder();
            bool inQuotes = false, any = false;
            for (int i = 0; i < line.Length; i++)
            {
                char ch = line[i];
                if (inQuotes)
                {
                    if (ch == '\\' && i + 1 < line.Length) { char n = line[++i]; sb.Append(n == 'n' ? '\n' : n); }
                    else if (ch == '"') inQuotes = false;
                    else sb.Append(ch);
                }
                else if (ch == '"') { inQuotes = true; any = true; }
                else if (char.IsWhiteSpace(ch)) { if (any) { list.Add(sb.ToString()); sb.Clear(); any = false; } }
                else if (ch == '#' && !any) break;
                else { sb.Append(ch); any = true; }
            }
            if (any) list.Add(sb.ToString());
            return list;
        }
    }
}
