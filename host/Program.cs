// The one short example that does Unity's part for the game: it loads the scenes, runs frames (30 a
// second), passes a user's clicks, keys and tilt, and prints the game's log and what the screen shows.
// Start: dotnet run --project host [-- --desktop] [-- --prefs FILE]; --desktop plays as WindowsPlayer
// (keys move the ball). Commands from standard input, one a line:
//   wait SECONDS | click PATH | key NAME | hold NAME SECONDS | slide PATH VALUE | tilt X Y | show [PATH] | quit
// PATH is under the main camera ("UI Root/Camera"), or from a root when it starts with "/".
using System;
using System.Globalization;
using System.Text;
using UnityEngine;

public static class Host
{
    public const float FrameTime = 1f / 30;

    public static void Main(string[] args)
    {
        for (int i = 0; i < args.Length; i++)
        {
            if (args[i] == "--desktop") Application.platform = RuntimePlatform.WindowsPlayer;
            if (args[i] == "--prefs") PlayerPrefs.UseFile(args[++i]);
        }
        Engine.Start("Start");
        Wait(FrameTime);
        string line;
        while (!Application.quitRequested && (line = Console.ReadLine()) != null) Execute(line);
    }

    public static void Execute(string line)
    {
        string[] words = line.Trim().Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
        if (words.Length == 0) return;
        string rest = line.Trim().Substring(words[0].Length).Trim();
        switch (words[0])
        {
            case "wait":
                Wait(Number(words[1]));
                break;
            case "click":
                GameObject go = Find(rest);
                if (go == null || !go.activeInHierarchy) Console.WriteLine("nothing to click at " + rest);
                else
                {
                    go.SendMessage("OnClick");
                    Wait(FrameTime);
                }
                break;
            case "key":
            case "hold":
                KeyCode key = (KeyCode)Enum.Parse(typeof(KeyCode), words[1], true);
                Input.Press(key);
                Wait(words[0] == "key" ? FrameTime : Number(words[2]));
                Input.Release(key);
                break;
            case "slide":
                Find(words[1]).GetComponent<UISlider>().value = Number(words[2]);
                break;
            case "tilt":
                Input.acceleration = new Vector3(Number(words[1]), Number(words[2]), 0);
                break;
            case "show":
                Console.Write(Show(rest));
                break;
            case "quit":
                Application.Quit();
                break;
            default:
                Console.WriteLine("commands: wait SECONDS, click PATH, key NAME, hold NAME SECONDS, slide PATH VALUE, tilt X Y, show [PATH], quit");
                break;
        }
    }

    public static void Wait(float seconds)
    {
        for (int i = 0; i < Math.Max(1, Math.Round(seconds / FrameTime)) && !Application.quitRequested; i++) Engine.Frame(FrameTime);
    }

    static float Number(string text) { return float.Parse(text, CultureInfo.InvariantCulture); }

    public static GameObject Find(string path)
    {
        if (path.StartsWith("/")) return GameObject.Find(path);
        Transform t = path.Length == 0 ? Camera.main.transform : Camera.main.transform.FindChild(path);
        return t == null ? null : t.gameObject;
    }

    /// <summary>The active objects under PATH, with their label texts, sprite names and alphas.</summary>
    public static string Show(string path)
    {
        StringBuilder text = new StringBuilder();
        GameObject go = Find(path);
        if (go != null) Describe(go.transform, 0, text);
        foreach (string label in GUI.labels) text.AppendLine("GUI: " + label);
        return text.ToString();
    }

    /// <summary>A position in UI pixels: relative to its root ("UI Root", which scales them to world units).</summary>
    public static Vector3 UIPosition(Transform t)
    {
        Transform root = t;
        while (root.parent != null) root = root.parent;
        return root.InverseTransformPoint(t.position);
    }

    static void Describe(Transform t, int depth, StringBuilder text)
    {
        if (!t.gameObject.activeSelf) return;
        text.Append(' ', depth * 2).Append(t.name);
        UILabel label = t.GetComponent<UILabel>();
        UISprite sprite = t.GetComponent<UISprite>();
        UIWidget widget = t.GetComponent<UIWidget>();
        if (label != null && label.text != "") text.Append(" \"").Append(label.text).Append('"');
        if (sprite != null && sprite.spriteName != "") text.Append(" [").Append(sprite.spriteName).Append(']');
        Vector3 ui = UIPosition(t);
        if (t.localPosition != Vector3.zero) text.Append(" @").Append(ui.x.ToString("0", CultureInfo.InvariantCulture)).Append(',').Append(ui.y.ToString("0", CultureInfo.InvariantCulture));
        UISlider slider = t.GetComponent<UISlider>();
        if (slider != null) text.Append(" value ").Append(slider.value.ToString("0.##", CultureInfo.InvariantCulture));
        if (widget != null && widget.alpha < 1) text.Append(" alpha ").Append(widget.alpha.ToString("0.##", CultureInfo.InvariantCulture));
        text.AppendLine();
        for (int i = 0; i < t.childCount; i++) Describe(t.GetChild(i), depth + 1, text);
    }
}
