// Does Unity's part for the game's scripts: registers the scenes, runs frames at a fixed step and
// turns typed commands into taps, contacts and animation events.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using TMPro;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public static class Host
{
    /// <summary>
    /// Seconds per frame: in Frames, a wait of 1 gives Math.Round(1 / 0.05) = 20 frames and 0.12
    /// gives round(2.4) = 2.
    /// </summary>
    public const float Step = 0.05f;

    /// <summary>
    /// Register must come first: LoadScene(0) only records the index, the first frame builds
    /// scenes[0], and Frames then adds a frame so the new scene's scripts get Start.
    /// </summary>
    public static void Start()
    {
        Scenes.Register();
        SceneManager.LoadScene(0);
        Frames(0);
    }

    /// <summary>Runs one command and at least one frame; gives back what the host has to say.</summary>
    public static string Do(string line)
    {
        // Empty entries are dropped, so repeated spaces don't shift the words; a blank line
        // returns null before any frame runs.
        var words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        if (words.Length == 0) return null;
        // The second word names an object in the running scene, found even when inactive; null
        // when missing or when only one word was typed.
        var target = words.Length > 1 ? Engine.Named(words[1]) : null;
        float seconds = 0;
        string said = null;
        Ball ball = null;
        switch (words[0])
        {
            case "tap":
                var button = target?.GetComponent<Button>();
                // The first failing check gives the reply: no Button or no object, then an
                // inactive object or ancestor, then a non-interactable button; onClick runs only
                // when all pass.
                said = button == null ? "no button " + words[1]
                    : !target.activeInHierarchy ? words[1] + " is hidden"
                    : !button.interactable ? words[1] + " is locked"
                    : null;
                if (said == null) button.onClick?.Invoke();
                break;
            case "hold":
                ball = Engine.All<Ball>().FirstOrDefault(b => b.left?.gameObject == target || b.right?.gameObject == target);
                if (ball == null || !target.activeInHierarchy) return "no ball button " + words[1];
                // Left rolls with 29 and right with -29; rolling lasts through the frames for the
                // given seconds and StopRolling ends it after them.
                ball.StartRolling(ball.left.gameObject == target ? 29 : -29);
                // Invariant culture, so "1.5" is read the same whatever the machine's locale.
                seconds = float.Parse(words[2], CultureInfo.InvariantCulture);
                break;
            case "touch":
                var other = Engine.Named(words[2]);
                // Index 0 holds the target's collider and index 1 the other's; a missing or
                // inactive object, or one without a Collider2D, leaves null.
                var colliders = new[] { target, other }.Select(g => g != null && g.activeInHierarchy ? g.GetComponent<Collider2D>() : null).ToArray();
                if (colliders.Contains(null)) return "no active collider on both " + words[1] + " and " + words[2];
                // Crossed over: each side's scripts receive the other side's collider.
                Contact(target, colliders[1]);
                Contact(other, colliders[0]);
                break;
            case "event":
                if (target?.GetComponent<Animator>() == null || !target.activeInHierarchy) return "no active animator " + words[1];
                // Words from the fourth on become int arguments, and Send matches only methods
                // with that many parameters.
                var args = words.Skip(3).Select(w => (object)int.Parse(w)).ToArray();
                // Scripts without a matching method get null back; a method returning IEnumerator
                // is started as a coroutine on its own script.
                foreach (var script in target.GetComponents<MonoBehaviour>())
                    if (Engine.Send(script, words[2], args) is IEnumerator routine) script.StartCoroutine(routine);
                break;
            case "key":
                // Escape is added whatever the second word is, and is down for one frame only.
                Engine.keys.Add(KeyCode.Escape);
                break;
            case "wait":
                seconds = float.Parse(words[1], CultureInfo.InvariantCulture);
                break;
            case "show":
                said = target == null ? "no " + words[1] : Show(target);
                break;
            case "prefs":
                said = string.Join(Environment.NewLine, PlayerPrefs.saved.Select(p => p.Key + " = " + p.Value));
                break;
            default:
                return "commands: tap, hold, touch, event, key escape, wait, show, prefs";
        }
        // Each command reaching here runs at least one frame, even for zero seconds.
        Frames(seconds);
        ball?.StopRolling();
        return said;
    }

    /// <summary>Frames for that many seconds, at least one, and one more after each scene load.</summary>
    public static void Frames(float seconds)
    {
        // loaded keeps only the last counted frame's result; the while loop then adds frames while
        // each one ends in a load, so a new scene always gets the frame that starts its scripts.
        var loaded = false;
        // Example: seconds 0 gives 1 frame, 0.13 gives round(2.6) = 3.
        for (int i = 0; i < Math.Max(1, Math.Round(seconds / Step)); i++)
        {
            loaded = Engine.Frame(Step);
            // Clearing after each frame means a key from a command is held only in the first
            // frame.
            Engine.keys.Clear();
        }
        while (loaded) loaded = Engine.Frame(Step);
    }

    /// <summary>
    /// Scripts lacking OnTriggerEnter2D are passed over, since Send returns null for them.
    /// </summary>
    static void Contact(GameObject target, Collider2D other)
    {
        foreach (var script in target.GetComponents<MonoBehaviour>()) Engine.Send(script, "OnTriggerEnter2D", other);
    }

    static string Show(GameObject target)
    {
        // Name and state come first, then one entry per recognized component in the order they
        // were added; an Image with no sprite shows "sprite " and nothing after.
        var parts = new List<string> { target.name + (target.activeInHierarchy ? " active" : " hidden") };
        foreach (var part in target.GetComponents<Component>())
            switch (part)
            {
                case Text t: parts.Add("text " + t.text); break;
                case TextMesh t: parts.Add("text " + t.text); break;
                case TextMeshProUGUI t: parts.Add("text " + t.text); break;
                case Image i: parts.Add("sprite " + i.sprite?.name); break;
                case Button b: parts.Add(b.interactable ? "interactable" : "locked"); break;
                case Animator a: parts.Add("triggers " + string.Join(" ", a.triggers)); break;
            }
        return string.Join(", ", parts);
    }
}
