// The example host: does the engine's part for the game's scripts. It lays out each scene (Scenes),
// runs its frames, and turns lines on standard input into what a player would cause.
using System;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;

public static class Host
{
    /// <summary>
    /// At 0.05 s a frame the game runs 20 frames a second, so "wait 1.1" runs 22 frames.
    /// </summary>
    const float frame = 0.05f;//seconds a frame
    static int shown;

    public static void Main()
    {
        Start();
        Run(Console.In);
    }

    public static void Start()
    {
        PlayerLoop.Reset();
        // -1 matches no level, so the first Frame lays out scene 0 although loadedLevel is already
        // 0.
        shown = -1;
        Frame();
    }

    public static void Run(TextReader input)
    {
        string line;
        while (!Application.quit && (line = input.ReadLine()) != null) Line(line);
    }

    public static GameObject Find(string name) => PlayerLoop.objects.FirstOrDefault(o => o.name == name);

    static float Number(string word) => float.Parse(word, CultureInfo.InvariantCulture);

    public static void Line(string line)
    {
        var words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        // A blank line runs no frame.
        if (words.Length == 0) return;
        if (words[0] == "wait")
        {
            // Seconds are rounded to whole frames: "wait 0.52" is 10.4, so 10 frames. The wait
            // stops early once the game quits.
            for (var n = Math.Round(Number(words[1]) / frame); n > 0 && !Application.quit; n--) Frame();
            return;
        }
        if (words[0] == "show")
        {
            foreach (var o in PlayerLoop.objects.Where(o => o.transform.parent == null).ToList()) Show(o.transform, "");
        }
        else if (words[0] == "slider")
        {
            var slider = Find(words[1]).GetComponent<Slider>();
            slider.value = Number(words[2]);
            // Setting value raises nothing here, so the host raises onValueChanged itself.
            slider.onValueChanged.Invoke();
        }
        else if (words[0] == "enter" || words[0] == "exit")//a collider tagged words[1] touches the drill
        {
            // A name with no object makes a new bare object with that name as its tag. It stays in
            // the scene and is found by later lines.
            var other = Find(words[1])?.GetComponent<Collider>() ?? new GameObject(words[1]) { tag = words[1] }.AddComponent<Collider>();
            Find("Drill").SendMessage(words[0] == "enter" ? "OnTriggerEnter" : "OnTriggerExit", other);
        }
        else//a click or other UI event: the public method of that name on the scene's scripts
        {
            // Only methods declared on the script's own class count. The first match in object
            // order wins. With no match nothing is called, but a frame still runs.
            var call = PlayerLoop.objects.SelectMany(o => o.components.OfType<MonoBehaviour>())
                .SelectMany(b => b.GetType().GetMethods(BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly).Select(m => (b, m)))
                .FirstOrDefault(c => c.m.Name == words[0] && c.m.GetParameters().Length == words.Length - 1);
            // Words are converted with the invariant culture, for example "true" to a bool and "1"
            // to an int.
            call.m?.Invoke(call.b, call.m.GetParameters().Select((p, i) => Convert.ChangeType(words[i + 1], p.ParameterType, CultureInfo.InvariantCulture)).ToArray());
        }
        Frame();
    }

    //Runs a frame, then lays out and starts the scene that the frame loaded
    static void Frame()
    {
        PlayerLoop.Frame(frame);
        // Each frame may load a scene. The loop lays out every newly loaded level and runs a frame
        // for its Awake and Start, and repeats if that frame loads another.
        while (shown != Application.loadedLevel && !Application.quit)
        {
            Scenes.LayOut(shown = Application.loadedLevel);
            Console.WriteLine("== scene " + shown);
            PlayerLoop.Frame(frame);
        }
    }

    static void Show(Transform t, string indent)
    {
        // An inactive object hides its whole subtree.
        if (!t.gameObject.activeSelf) return;
        Console.WriteLine(indent + t.gameObject.name + string.Concat(t.gameObject.components.Select(c => c switch
        {
            Text x => " text=" + x.text,
            Image x => " sprite=" + x.sprite?.name,
            Slider x => " value=" + x.value,
            LineRenderer x => " points=" + string.Join(" ", x.points),
            Transform x when x.localRotation.eulerAngles.x != 0 => " rotation=" + x.localRotation.eulerAngles,
            _ => ""
        })));
        for (int i = 0; i < t.childCount; i++) Show(t.GetChild(i), indent + "  ");
    }
}
