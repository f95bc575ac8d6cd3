using System;
using System.Globalization;
using System.Linq;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

/// <summary>
/// The host's part: loads scene 0, then runs typed commands, one a line, as frames with input.
/// </summary>
public static class Host
{
    public static void Start()
    {
        Engine.Reset();
        GameAssets.Register();
        Engine.LoadScene(0);
    }

    /// <summary>Runs one command line; false once the example ends.</summary>
    public static bool Execute(string line)
    {
        var words = line.Trim().Split(' ', StringSplitOptions.RemoveEmptyEntries);
        if (words.Length == 0 || words[0].StartsWith("#")) return true;
        Console.WriteLine("> " + line.Trim());
        switch (words[0])
        {
            case "wait" when words.Length == 2:
                Engine.Run(Number(words[1]));
                break;
            case "press" when words.Length == 2 && Enum.TryParse(words[1], out KeyCode pressed):
                Engine.KeysDown.Add(pressed);
                Engine.Step();
                Engine.KeysDown.Remove(pressed);
                Engine.Step();
                break;
            case "hold" when words.Length == 3 && Enum.TryParse(words[1], out KeyCode held):
                Engine.KeysDown.Add(held);
                Engine.Run(Number(words[2]));
                Engine.KeysDown.Remove(held);
                Engine.Step();
                break;
            case "click" when words.Length == 2:
                var button = GameObject.Find(words[1])?.GetComponent<Button>();
                if (button == null) Console.WriteLine("no active button " + words[1]);
                else Engine.Step(button.onClick.Invoke);
                break;
            case "drag" when words.Length == 4:
                var target = GameObject.Find(words[1]);
                if (target == null) Console.WriteLine("no active object " + words[1]);
                else Engine.Step(() => Drag(target, new Vector2(Number(words[2]), Number(words[3]))));
                break;
            case "show":
                Console.WriteLine("scene " + Engine.SceneNumber);
                foreach (var root in Engine.Roots.ToArray()) Show(root.transform, "");
                break;
            case "quit":
                return false;
            default:
                Console.WriteLine("unknown command: " + line.Trim());
                break;
        }
        return !Engine.QuitRequested;
    }

    private static float Number(string word) => float.Parse(word, CultureInfo.InvariantCulture);

    /// <summary>What the event system does: pointer down, one drag, pointer up.</summary>
    private static void Drag(GameObject target, Vector2 delta)
    {
        var data = new PointerEventData();
        target.GetComponent<IPointerDownHandler>()?.OnPointerDown(data);
        data.delta = delta;
        target.GetComponent<IDragHandler>()?.OnDrag(data);
        target.GetComponent<IPointerUpHandler>()?.OnPointerUp(data);
    }

    /// <summary>The renderer's stand-in: each active object with its position and what it shows.</summary>
    private static void Show(Transform t, string indent)
    {
        if (!t.gameObject.activeSelf) return;
        var parts = new System.Collections.Generic.List<string> { indent + t.name, t.position.ToString() };
        if (t.GetComponent<SpriteRenderer>() is SpriteRenderer sr) parts.Add($"sprite={sr.sprite?.name} {sr.color}");
        if (t.GetComponent<Image>() is Image image) parts.Add($"image={image.sprite?.name} {image.color}");
        if (t.GetComponent<TMPro.TMP_Text>() is TMPro.TMP_Text text) parts.Add($"text=\"{text.text}\"");
        if (t.GetComponent<Animator>() is Animator animator) parts.Add($"animator=[{animator}]");
        if (t.GetComponent<AudioSource>() is AudioSource audio && audio.isPlaying) parts.Add("playing");
        Console.WriteLine(string.Join(" ", parts));
        for (int i = 0; i < t.childCount; i++) Show(t.GetChild(i), indent + "  ");
    }
}
