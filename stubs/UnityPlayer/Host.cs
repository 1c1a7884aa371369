// Stand-in for the Unity player: it creates the GameObject "Main" with the game's Main component, as the first
// scene would, runs frames, and carries out typed commands on the game's objects (click, type, drag, drop, send,
// wait, show, activate, quit).
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Text;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

namespace UnityPlayer
{
    public class Host
    {
        /// <summary>
        /// Every frame here lasts exactly 1/30 s of game time; in the Unity player the frame time
        /// varies with how long each frame takes.
        /// </summary>
        public const float FrameTime = 1f / 30f;

        /// <summary>Sets the data and persistent folders and creates Main; its Awake runs now, Start on the first frame.</summary>
        public static GameObject Start(string dataPath, string persistentPath)
        {
            Application.SetPaths(dataPath, persistentPath);
            GameObject main = new GameObject("Main");
            main.AddComponent<Cool.Main>();
            return main;
        }

        /// <summary>Runs frames for the given game time, paced in real time (the network is real).</summary>
        public static void Run(float seconds)
        {
            int frames = Math.Max(1, (int)Math.Round(seconds / FrameTime));
            var clock = System.Diagnostics.Stopwatch.StartNew();
            for (int i = 0; i < frames && !Application.isQuitting; ++i)
            {
                EngineLoop.Frame(FrameTime);
                int ahead = (int)((i + 1) * FrameTime * 1000 - clock.ElapsedMilliseconds);
                if (ahead > 0)
                    System.Threading.Thread.Sleep(ahead);
            }
        }

        /// <summary>The first active GameObject whose hierarchy path ends with path (or inactive one too, if asked).</summary>
        public static GameObject Find(string path, bool includeInactive = false)
        {
            string suffix = "/" + path.Trim('/');
            foreach (GameObject go in ActiveObjects(includeInactive))
                if (("/" + PathOf(go.transform)).EndsWith(suffix, StringComparison.Ordinal))
                    return go;
            return null;
        }

        static List<GameObject> ActiveObjects(bool includeInactive = false)
        {
            List<GameObject> all = new List<GameObject>();
            foreach (GameObject root in UnityEngine.SceneManagement.SceneManager.GetActiveScene().GetRootGameObjects())
                Collect(root.transform, all, includeInactive);
            foreach (Transform t in UnityEngine.Object.FindObjectsOfType<Transform>())
                if (t.parent == null && !all.Contains(t.gameObject))
                    Collect(t, all, includeInactive);
            return all;
        }

        static void Collect(Transform t, List<GameObject> into, bool includeInactive)
        {
            if (!t.gameObject.activeInHierarchy && !includeInactive)
                return;
            into.Add(t.gameObject);
            for (int i = 0; i < t.childCount; ++i)
                Collect(t.GetChild(i), into, includeInactive);
        }

        static string PathOf(Transform t)
        {
            return t.parent == null ? t.name : PathOf(t.parent) + "/" + t.name;
        }

        /// <summary>Carries out one command line; returns what it prints. wait runs the frames itself.</summary>
        public static string Execute(string line)
        {
            string[] words = line.Trim().Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
            if (words.Length == 0)
                return "";
            switch (words[0])
            {
                case "wait":
                    Run(float.Parse(words[1], CultureInfo.InvariantCulture));
                    return "";
                case "quit":
                    Application.Quit();
                    return "";
                case "show":
                    return Show(words.Length > 1 ? line.Trim().Substring(4).Trim() : null);
                case "activate":
                    GameObject hidden = words.Length > 1 ? Find(line.Trim().Substring(8).Trim(), true) : null;
                    if (hidden == null)
                        return "no object at " + (words.Length > 1 ? words[1] : "") + "\n";
                    hidden.SetActive(true);
                    return "";
            }
            if (words.Length < 2)
                return "usage: " + words[0] + " PATH ...";
            if (words[0] == "click")
                words = new[] { "click", line.Trim().Substring(5).Trim() };
            GameObject target = Find(words[1]);
            if (target == null)
                return "no active object at " + words[1];
            switch (words[0])
            {
                case "click":
                    Click(target);
                    return "";
                case "type":
                    InputField field = target.GetComponent<InputField>();
                    if (field == null)
                        return "no InputField at " + words[1];
                    int at = line.IndexOf(words[1], line.IndexOf("type", StringComparison.Ordinal) + 4, StringComparison.Ordinal) + words[1].Length + 1;
                    field.text = "";
                    field.ProcessTyping(at < line.Length ? line.Substring(at) : "");
                    return "";
                case "drag":
                    Drag(target, new Vector2(Number(words, 2), Number(words, 3)), null);
                    return "";
                case "drop":
                    GameObject to = words.Length > 2 ? Find(words[2]) : null;
                    if (to == null)
                        return "no active object at " + (words.Length > 2 ? words[2] : "");
                    Drag(target, (Vector2)(to.transform.position - target.transform.position), to);
                    return "";
                case "send":
                    if (words.Length < 3)
                        return "usage: send PATH METHOD [NUMBERS]";
                    target.SendMessage(words[2], Argument(words), SendMessageOptions.DontRequireReceiver);
                    return "";
            }
            return "unknown command " + words[0];
        }

        static float Number(string[] words, int index)
        {
            return words.Length > index ? float.Parse(words[index], CultureInfo.InvariantCulture) : 0f;
        }

        static object Argument(string[] words)
        {
            int n = words.Length - 3;
            if (n <= 0)
                return null;
            if (n == 1)
                return Number(words, 3);
            if (n == 2)
                return new Vector2(Number(words, 3), Number(words, 4));
            return new Vector3(Number(words, 3), Number(words, 4), Number(words, 5));
        }

        static PointerEventData Pointer(GameObject target)
        {
            Vector2 at = target.transform.position;
            return new PointerEventData(EventSystem.current)
            {
                button = PointerEventData.InputButton.Left,
                position = at,
                pressPosition = at,
                eligibleForClick = true,
                clickCount = 1,
                clickTime = Time.unscaledTime,
                pointerEnter = target,
                rawPointerPress = target,
                pointerCurrentRaycast = new RaycastResult { gameObject = target, screenPosition = at, worldPosition = target.transform.position },
            };
        }

        /// <summary>
        /// Sends down, up and click within one call and with no raycast, so an object that covers
        /// the target, or a target that is no raycast target, does not stop the click, unlike
        /// Unity's input module.
        /// </summary>
        static void Click(GameObject target)
        {
            PointerEventData data = Pointer(target);
            data.pointerPressRaycast = data.pointerCurrentRaycast;
            GameObject pressed = ExecuteEvents.ExecuteHierarchy(target, data, ExecuteEvents.pointerDownHandler);
            GameObject clickHandler = ExecuteEvents.GetEventHandler<IPointerClickHandler>(target);
            data.pointerPress = pressed ?? clickHandler;
            if (data.pointerPress != null)
                ExecuteEvents.Execute(data.pointerPress, data, ExecuteEvents.pointerUpHandler);
            // The click goes to the click handler even when the down handler was another object;
            // Unity's input module clicks only when the two are the same object and the press is
            // still eligible for a click.
            if (clickHandler != null)
                ExecuteEvents.Execute(clickHandler, data, ExecuteEvents.pointerClickHandler);
        }

        /// <summary>Press, drag by delta in steps over frames, release, drop on dropOn (if any), end the drag.</summary>
        static void Drag(GameObject target, Vector2 delta, GameObject dropOn)
        {
            const int steps = 5;
            PointerEventData data = Pointer(target);
            data.pointerPressRaycast = data.pointerCurrentRaycast;
            data.pointerPress = ExecuteEvents.ExecuteHierarchy(target, data, ExecuteEvents.pointerDownHandler);
            // Unity's input module takes only an IDragHandler as pointerDrag, with no fallback to
            // an IBeginDragHandler.
            data.pointerDrag = ExecuteEvents.GetEventHandler<IDragHandler>(target) ?? ExecuteEvents.GetEventHandler<IBeginDragHandler>(target);
            if (data.pointerDrag != null)
                ExecuteEvents.Execute(data.pointerDrag, data, ExecuteEvents.initializePotentialDrag);
            Run(FrameTime);
            // The drag begins after one frame whatever the distance; Unity's input module begins
            // it only once the pointer moves past the EventSystem's drag threshold.
            data.dragging = true;
            data.eligibleForClick = false;
            if (data.pointerDrag != null)
                ExecuteEvents.Execute(data.pointerDrag, data, ExecuteEvents.beginDragHandler);
            for (int i = 0; i < steps; ++i)
            {
                data.delta = delta / steps;
                data.position += data.delta;
                if (data.pointerDrag != null)
                    ExecuteEvents.Execute(data.pointerDrag, data, ExecuteEvents.dragHandler);
                Run(FrameTime);
            }
            if (data.pointerPress != null)
                ExecuteEvents.Execute(data.pointerPress, data, ExecuteEvents.pointerUpHandler);
            if (dropOn != null)
            {
                data.pointerCurrentRaycast = new RaycastResult { gameObject = dropOn, screenPosition = data.position, worldPosition = dropOn.transform.position };
                ExecuteEvents.ExecuteHierarchy(dropOn, data, ExecuteEvents.dropHandler);
            }
            if (data.pointerDrag != null)
                ExecuteEvents.Execute(data.pointerDrag, data, ExecuteEvents.endDragHandler);
            data.dragging = false;
        }

        /// <summary>The active objects under path (all roots if none), one a line, with what their texts say.</summary>
        public static string Show(string path)
        {
            StringBuilder sb = new StringBuilder();
            if (path != null)
            {
                GameObject go = Find(path);
                if (go == null)
                    return "no active object at " + path + "\n";
                Print(go.transform, 0, sb);
            }
            else
            {
                foreach (GameObject root in ActiveObjects())
                    if (root.transform.parent == null)
                        Print(root.transform, 0, sb);
            }
            return sb.ToString();
        }

        static void Print(Transform t, int depth, StringBuilder sb)
        {
            if (!t.gameObject.activeInHierarchy)
                return;
            sb.Append(' ', depth * 2).Append(t.name);
            if (t.parent == null && !(t is RectTransform))
            {
                sb.Append(" @ ").Append(t.position.ToString("F2"));
                Renderer[] renderers = t.GetComponentsInChildren<Renderer>();
                if (renderers.Length > 0 && System.Array.TrueForAll(renderers, r => !r.enabled))
                    sb.Append(" (hidden)");
            }
            Text text = t.GetComponent<Text>();
            if (text != null && text.enabled && text.text.Length > 0)
                sb.Append(" \"").Append(text.text.Replace("\n", "\\n")).Append('"');
            InputField field = t.GetComponent<InputField>();
            if (field != null)
                sb.Append(" [").Append(field.text).Append(']');
            Image image = t.GetComponent<Image>();
            if (image != null && image.sprite != null)
                sb.Append(" <").Append(image.sprite.name).Append('>');
            Animation animation = t.GetComponent<Animation>();
            if (animation != null && animation.isPlaying)
                sb.Append(" (playing ").Append(animation.playing).Append(')');
            Toggle toggle = t.GetComponent<Toggle>();
            if (toggle != null)
                sb.Append(toggle.isOn ? " (on)" : " (off)");
            sb.Append('\n');
            for (int i = 0; i < t.childCount; ++i)
                Print(t.GetChild(i), depth + 1, sb);
        }
    }
}
