// Stand-in for the Unity player: the scenes a host registers (what Unity's scene files would hold),
// the start (every [RuntimeInitializeOnLoadMethod], then the first scene), the frame loop on the
// simulated clock (paced to the wall clock when RealTime is set, as a device plays), and a text
// screen with typed commands: look, click NAME, wait SECONDS, key KEYCODE, quit.
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text;
using UnityEngine.UI;

namespace UnityEngine
{
    public static class Player
    {
        private class Scene
        {
            public Action Build;
            public IDictionary<string, int> Lengths;
        }

        private static readonly Dictionary<string, Scene> scenes = new Dictionary<string, Scene>();
        private static readonly Stopwatch wall = new Stopwatch();

        /// <summary>Pace frames to the wall clock (30 a second), as the game runs on a device.</summary>
        public static bool RealTime { get; set; }

        /// <summary>A scene: how to build its objects, and the array/List lengths by "Type.field".</summary>
        public static void RegisterScene(string name, Action build, IDictionary<string, int> lengths = null)
        {
            scenes[name] = new Scene { Build = build, Lengths = lengths ?? new Dictionary<string, int>() };
        }

        internal static bool HasScene(string name) => scenes.ContainsKey(name);

        internal static void LoadSceneNow(string name)
        {
            Engine.ClearScene();
            Scene scene = scenes[name];
            Layout.Lengths = scene.Lengths;
            Engine.Safe(scene.Build);
        }

        /// <summary>Runs the game's [RuntimeInitializeOnLoadMethod]s, then loads the first scene.</summary>
        public static void Start(Assembly game, string firstScene)
        {
            foreach (MethodInfo m in game.GetTypes()
                         .SelectMany(t => t.GetMethods(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                         .Where(m => m.IsDefined(typeof(RuntimeInitializeOnLoadMethodAttribute), false)))
                Engine.Safe(() => m.Invoke(null, null));
            LoadSceneNow(firstScene);
            wall.Restart();
        }

        public static void Step(int frames = 1)
        {
            for (int i = 0; i < frames && !Engine.Quitting; i++)
            {
                Engine.Frame();
                if (RealTime)
                {
                    double ahead = Engine.Now - wall.Elapsed.TotalSeconds;
                    if (ahead > 0) System.Threading.Thread.Sleep(TimeSpan.FromSeconds(ahead));
                }
            }
        }

        public static void Wait(float seconds) => Step(Math.Max(1, (int)Math.Ceiling(seconds / Engine.DeltaTime - 1e-6)));

        public static void Key(KeyCode key)
        {
            Input.Press(key);
            Step();
        }

        /// <summary>Plays typed commands, one a line, until quit or the end of input.</summary>
        public static void Run(TextReader input, TextWriter output)
        {
            string line;
            while (!Engine.Quitting && (line = input.ReadLine()) != null)
            {
                if (line.Trim().Length == 0) continue;
                output.WriteLine("> " + line.Trim());
                output.Write(Execute(line));
                output.Flush();
            }
            Application.Quit();
        }

        /// <summary>One command; every command is followed by at least one frame.</summary>
        public static string Execute(string line)
        {
            string[] parts = line.Trim().Split(new[] { ' ' }, 2);
            string arg = parts.Length > 1 ? parts[1].Trim() : "";
            switch (parts[0])
            {
                case "look":
                    Step();
                    return Look();
                case "click":
                    string result = Click(arg);
                    Step();
                    return result;
                case "wait":
                    Wait(float.Parse(arg, CultureInfo.InvariantCulture));
                    return "";
                case "key":
                    Key((KeyCode)Enum.Parse(typeof(KeyCode), arg, true));
                    return "";
                case "quit":
                    Application.Quit();
                    return "";
                default:
                    Step();
                    return $"unknown command: {parts[0]} (look, click NAME, wait SECONDS, key KEYCODE, quit)\n";
            }
        }

        private static bool Visible(GameObject go)
        {
            if (!go.activeInHierarchy) return false;
            for (Transform t = go.transform; t != null; t = t.parent)
                if (t.gameObject.components.OfType<CanvasGroup>().Any(g => g.alpha <= 0)) return false;
            return true;
        }

        private static bool Interactable(Button b)
        {
            if (!b.interactable || !b.enabled) return false;
            for (Transform t = b.transform; t != null; t = t.parent)
                if (t.gameObject.components.OfType<CanvasGroup>().Any(g => !g.interactable)) return false;
            return true;
        }

        /// <summary>The name shown for a node: siblings of one name get [k].</summary>
        private static string Segment(Transform t)
        {
            List<Transform> siblings = t.parent == null
                ? Engine.Roots.Select(r => r.transform).ToList()
                : t.parent.children;
            List<Transform> same = siblings.Where(s => s.name == t.name).ToList();
            return same.Count > 1 ? $"{t.name}[{same.IndexOf(t)}]" : t.name;
        }

        private static string PathOf(Transform t, Transform above = null)
        {
            var parts = new List<string>();
            for (; t != null && t != above; t = t.parent) parts.Insert(0, Segment(t));
            return string.Join("/", parts);
        }

        private static bool Shown(GameObject go) =>
            go.components.Any(c => c is Text || c is Image || c is Button);

        /// <summary>A leaf with no component stands for art whose kind the code doesn't name (a red dot).</summary>
        private static bool BareLeaf(GameObject go) => go.transform.childCount == 0 && go.components.Count == 1;

        /// <summary>
        /// Every visible object with a Text, an Image or a Button (and every bare leaf: art of an unnamed
        /// kind), as an indented tree of paths.
        /// </summary>
        public static string Look()
        {
            var sb = new StringBuilder();
            foreach (GameObject root in Engine.Roots.ToList())
                LookAt(root.transform, null, 0, sb);
            return sb.ToString();
        }

        private static void LookAt(Transform t, Transform printedAbove, int depth, StringBuilder sb)
        {
            GameObject go = t.gameObject;
            if (!Visible(go)) return;
            if (Shown(go) || BareLeaf(go))
            {
                sb.Append(new string(' ', depth * 2)).Append(PathOf(t, printedAbove));
                foreach (Component c in go.components)
                {
                    if (c is Button b) sb.Append(Interactable(b) ? " [button]" : " [button, disabled]");
                    else if (c is Image img)
                    {
                        sb.Append(" image=").Append(img.sprite != null ? img.sprite.name : "none");
                        if (Math.Abs(img.fillAmount - 1) > 1e-4) sb.Append(" fill=").Append(img.fillAmount.ToString("0.00", CultureInfo.InvariantCulture));
                    }
                    else if (c is Text txt) sb.Append(" \"").Append((txt.text ?? "").Replace("\n", "\\n")).Append('"');
                }
                sb.Append('\n');
                printedAbove = t;
                depth++;
            }
            foreach (Transform child in t.children.ToList()) LookAt(child, printedAbove, depth, sb);
        }

        /// <summary>Clicks the visible, interactable button whose path ends with NAME (the topmost one).</summary>
        public static string Click(string name)
        {
            Button hit = null;
            foreach (GameObject root in Engine.Roots.ToList())
                foreach (GameObject go in root.SelfAndDescendants())
                {
                    Button b = go.components.OfType<Button>().FirstOrDefault();
                    if (b == null || !Visible(go) || !Interactable(b)) continue;
                    string path = PathOf(go.transform);
                    if (path == name || path.EndsWith("/" + name)) hit = b;
                }
            if (hit == null) return $"no visible, interactable button ends with {name}\n";
            string clicked = PathOf(hit.transform);
            hit.onClick.Invoke();
            return $"clicked {clicked}\n";
        }
    }
}

namespace UnityEngine.SceneManagement
{
    public static class SceneManager
    {
        /// <summary>The scene is built at the end of this frame, after the current one's objects go.</summary>
        public static void LoadScene(string sceneName) => LoadSceneAsync(sceneName);

        public static AsyncOperation LoadSceneAsync(string sceneName)
        {
            var op = new AsyncOperation();
            if (!Player.HasScene(sceneName))
            {
                Debug.LogError($"Scene '{sceneName}' couldn't be loaded because it has not been added to the build settings");
                return op;
            }
            Engine.PendingSceneLoad = () =>
            {
                Player.LoadSceneNow(sceneName);
                op.isDone = true;
            };
            return op;
        }
    }
}
