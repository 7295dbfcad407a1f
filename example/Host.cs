// The start: reads commands from standard input, one a line, and does the engine's part with
// them: it makes the objects of a scene, fills their inspector fields and runs the frames.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Text.RegularExpressions;
using UnityEngine;

public static class Host
{
    public static void Main()
    {
        // Reads until standard input ends, when ReadLine gives null; each line is a whole command.
        for (string line; (line = Console.ReadLine()) != null;) Run(line);
    }

    public static void Run(string line)
    {
        // A word is a run of non-space characters in which quoted stretches may hold spaces, and
        // the quotes are then dropped: scenes race "main menu" gives scenes, race and main menu,
        // and a="b c" gives a=b c.
        List<string> words = Regex.Matches(line, "(?:[^\\s\"]+|\"[^\"]*\")+").Select(m => m.Value.Replace("\"", "")).ToList();
        // A blank line or one of spaces is skipped without a message.
        if (words.Count == 0) return;
        try
        {
            switch (words[0])
            {
                case "scenes": Engine.Reset(words.Skip(1)); break;
                case "add": Add(words); break;
                // The span is unscaled seconds; Engine.RunFor runs as many frames as fit in it.
                case "wait": Engine.RunFor(Number(words[1])); break;
                case "key": Engine.Press(words[1]); break;
                case "click": Engine.Click(Number(words[1]), Number(words[2])); break;
                case "enter": Engine.Enter(string.Join(" ", words.Skip(1))); break;
                case "show": Show(); break;
                default: throw new FormatException("no such command");
            }
        }
        catch (Exception e)
        {
            // A missing argument or bad number lands here too, so one bad line is reported and the
            // loop reads on. The inner exception is shown when there is one, as when a message the
            // engine invokes by reflection throws.
            Console.WriteLine($"can't run \"{line}\": {(e.InnerException ?? e).Message}");
        }
    }

    /// <summary>add TYPE [to OBJECT] [at X Y Z] [yaw DEGREES] [FIELD=VALUE …]</summary>
    private static void Add(List<string> words)
    {
        // Only a Component type is found; an unknown name stops the command before anything is
        // made.
        Type type = Engine.FindType(words[1]) ?? throw new FormatException($"no component {words[1]}");
        // With no "to", the object is named after the type, so two "add" lines of one type share
        // one object.
        string objectName = type.Name;
        Vector3? at = null;
        float? yaw = null;
        var fields = new List<(System.Reflection.FieldInfo field, string value)>();
        for (int i = 2; i < words.Count; i++)
        {
            // Each keyword consumes the words after it with ++i; if they run out, indexing throws
            // and Run reports it.
            if (words[i] == "to") objectName = words[++i];
            else if (words[i] == "at") at = new Vector3(Number(words[++i]), Number(words[++i]), Number(words[++i]));
            else if (words[i] == "yaw") yaw = Number(words[++i]);
            else
            {
                string[] pair = words[i].Split('=', 2);
                if (pair.Length < 2) throw new FormatException($"not FIELD=VALUE: {words[i]}");
                fields.Add((type.GetField(pair[0]) ?? throw new FormatException($"no field {pair[0]}"), pair[1]));
            }
        }
        // The values are converted before the target is looked up, so a malformed number stops the
        // command before Find can make the object.
        var values = fields.Select(f => (f.field, value: Value(f.field.FieldType, f.value))).ToList();
        GameObject target = Find(objectName);
        if (at is Vector3 position) target.transform.position = position;
        if (yaw is float degrees) target.transform.rotation = new Quaternion { eulerAngles = new Vector3(0, degrees, 0) };
        // Every object has its Transform already: adding one only places the object.
        if (type == typeof(Transform)) return;
        // The fill runs after serializable fields get their default instances and before Awake, so
        // Awake already sees the inspector values.
        target.AddComponent(type, component => values.ForEach(v => v.field.SetValue(component, v.value)));
    }

    /// <summary>
    /// Converts a FIELD=VALUE text by the field's type: "1,2,3" becomes a Vector3, a name becomes
    /// the GameObject of that name (made if absent), any other engine object is a fresh one bearing
    /// the text as its name (pauseMenuFont=Arial gives a Font named Arial), and the rest goes
    /// through Convert.ChangeType.
    /// </summary>
    private static object Value(Type type, string text)
    {
        if (type == typeof(Vector3))
        {
            float[] n = text.Split(',').Select(Number).ToArray();
            return new Vector3(n[0], n[1], n[2]);
        }
        if (type == typeof(GameObject)) return Find(text);
        if (typeof(UnityEngine.Object).IsAssignableFrom(type))
        {
            var asset = (UnityEngine.Object)Activator.CreateInstance(type);
            asset.name = text;
            return asset;
        }
        return Convert.ChangeType(text, type, CultureInfo.InvariantCulture);
    }

    /// <summary>
    /// The first object with that name wins; the GameObject constructor registers a new one in
    /// Engine.Objects.
    /// </summary>
    private static GameObject Find(string name) => Engine.Objects.FirstOrDefault(o => o.name == name) ?? new GameObject(name);

    private static float Number(string text) => float.Parse(text, CultureInfo.InvariantCulture);

    private static void Show()
    {
        // A level outside the scene list shows as an empty name, since ElementAtOrDefault gives
        // null.
        Console.WriteLine($"scene \"{Engine.Scenes.ElementAtOrDefault(Application.loadedLevel)}\" ({Application.loadedLevel}), "
            + FormattableString.Invariant($"time scale {Time.timeScale}, volume {AudioListener.volume}, ")
            + $"cursor {(Screen.showCursor ? "shown" : "hidden")}, quality {QualitySettings.currentLevel}");
        foreach (string drawn in Engine.Drawn) Console.WriteLine("drew " + drawn);
        foreach (GameObject o in Engine.Objects)
        {
            foreach (GUIText text in o.GetComponents(typeof(GUIText))) Console.WriteLine($"text of {o.name}: \"{text.text}\"");
            foreach (MeshFilter filter in o.GetComponents(typeof(MeshFilter)))
            {
                Mesh mesh = filter.mesh;
                // Each vertex is scaled, turned by the yaw, then moved: vertex (1,0,0) with scale
                // 2, yaw 90 and position (0,0,5) becomes (2,0,0), then (0,0,-2), then (0,0,3).
                List<Vector3> world = mesh.vertices.Select(v => o.transform.position + o.transform.TransformDirection(
                    new Vector3(v.x * o.transform.localScale.x, v.y * o.transform.localScale.y, v.z * o.transform.localScale.z))).ToList();
                // Aggregate throws on an empty sequence, so a mesh without vertices prints no
                // corners.
                string corners = world.Count == 0 ? "" : $", from {Corner(world, Math.Min)} to {Corner(world, Math.Max)}";
                Console.WriteLine($"mesh of {o.name}: {mesh.vertices.Length} vertices, {mesh.triangles.Length / 3} triangles{corners}");
            }
        }
        Console.WriteLine("active: " + string.Join(", ", Engine.Objects.Where(o => o.activeSelf).Select(o => o.name)));
    }

    /// <summary>
    /// Folds each axis on its own, so the two calls give the opposite corners of the axis-aligned
    /// box: points (1,5,0) and (3,2,4) give (1,2,0) with Math.Min and (3,5,4) with Math.Max.
    /// </summary>
    private static Vector3 Corner(List<Vector3> points, Func<float, float, float> pick) =>
        new Vector3(points.Select(p => p.x).Aggregate(pick), points.Select(p => p.y).Aggregate(pick), points.Select(p => p.z).Aggregate(pick));
}
