// The start: does what Unity does for the game – loads the GamePlay scene, runs its frames – and
// reads typed commands, one per line, that stand for a player's fingers and eyes.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

public static class Program
{
    /// <summary>
    /// Reads one command per line until input ends, the player types "quit", or the game sets
    /// Engine.quit. Each line goes through Shell.Execute, which reports its own errors and leaves
    /// the loop running.
    /// </summary>
    public static void Main()
    {
        Shell.Start();
        Console.WriteLine("Commands: press NAME, tap [X Y], drag DX, wait S, key Escape, suspend, show, quit");
        string line;
        // Engine.quit is checked before each read, so a command that makes the game quit ends the
        // loop without waiting for another line.
        while (!Engine.quit && (line = Console.ReadLine()) != null)
        {
            // Redirected input is never shown on the console, so it is echoed here to keep the
            // transcript readable as command followed by output.
            if (Console.IsInputRedirected) Console.WriteLine("> " + line);
            // "quit" must be caught here, because Shell.Execute has no case for it and would print
            // "unknown command".
            if (line.Trim() == "quit") break;
            Shell.Execute(line);
        }
        if (Engine.quit) Console.WriteLine("(the game quit)");
    }
}

public static class Shell
{
    /// <summary>
    /// Scenes must be registered before Engine.LoadScene can find GamePlay by name; one frame then
    /// runs before any command is read.
    /// </summary>
    public static void Start()
    {
        Scenes.Register();
        Engine.LoadScene(CONSTANT.SCENE_GAME_PLAY);
        Engine.Frame();
    }

    public static void Execute(string line)
    {
        // Empty entries are removed, so "tap  10   20" still gives three words and a blank line
        // returns at once.
        var words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        if (words.Length == 0) return;
        try
        {
            switch (words[0])
            {
                // Each verb is matched together with its word count, so a known verb with the
                // wrong number of words, such as "tap 10", falls through to the default case.
                case "press" when words.Length == 2: Press(words[1]); break;
                // A bare "tap" aims at the middle of the screen, for example (360, 640) on a 720 x
                // 1280 screen.
                case "tap" when words.Length == 1: Tap(Screen.width / 2f, Screen.height / 2f); break;
                case "tap" when words.Length == 3: Tap(Number(words[1]), Number(words[2])); break;
                case "drag" when words.Length == 2: Drag(Number(words[1])); break;
                case "wait" when words.Length == 2: Engine.Run(Number(words[1])); break;
                // Escape is the only key accepted; "key Enter" is reported as an unknown command.
                case "key" when words.Length == 2 && words[1] == "Escape": Engine.KeyUp(KeyCode.Escape); break;
                case "suspend": Engine.Suspend(); break;
                case "show": Show(); break;
                default: Console.WriteLine("unknown command: " + line.Trim()); break;
            }
        }
        catch (FormatException)
        {
            Console.WriteLine("not a number: " + line.Trim());
        }
    }

    /// <summary>
    /// The invariant culture makes "1.5" read as one and a half whatever the machine's locale is.
    /// </summary>
    static float Number(string word) => float.Parse(word, CultureInfo.InvariantCulture);

    /// <summary>A finger on the button: pointer down, up, and a click if the button is enabled.</summary>
    static void Press(string name)
    {
        // Only visible objects that have a Button and the given name are considered; if several
        // match, the last one in Engine.Objects order is used.
        var go = Engine.Objects.LastOrDefault(o => o.name == name && o.GetComponent<Button>() != null && Visible(o));
        if (go == null)
        {
            Console.WriteLine("no button " + name + " on the screen");
            return;
        }
        var button = go.GetComponent<Button>();
        // Pointer down and up always fire, even on a disabled button, so its highlight still
        // reacts; the click itself is sent only when the button is enabled.
        button.onPointerDown?.Invoke();
        button.onPointerUp?.Invoke();
        if (button.enabled) button.onClick?.Invoke();
        Engine.Frame();
    }

    static void Tap(float x, float y)
    {
        // Down and up are sent at the same point, and this method runs no frame between or after
        // them.
        Engine.MouseDown(new Vector2(x, y));
        Engine.MouseUp(new Vector2(x, y));
    }

    static void Drag(float dx)
    {
        // Drags the first visible ScrollRect found in Engine.Objects; any others on the screen are
        // never reached.
        var scroll = Engine.Objects.Select(o => o.GetComponent<ScrollRect>()).FirstOrDefault(s => s != null && Visible(s.gameObject));
        if (scroll == null)
        {
            Console.WriteLine("nothing to drag here");
            return;
        }
        scroll.onBeginDrag?.Invoke();
        // The content moves dx pixels sideways between begin and end drag. A frame runs after each
        // step, so the end-drag handler sees content that has already been moved and laid out.
        scroll.content.anchoredPosition += new Vector2(dx, 0);
        Engine.Frame();
        scroll.onEndDrag?.Invoke();
        Engine.Frame();
    }

    /// <summary>Active, not zoomed away, and on the screen.</summary>
    static bool Visible(GameObject go)
    {
        // Only objects with a RectTransform count, so world sprites such as rings and cells are
        // never visible to Press, Drag or Show.
        if (!go.activeInHierarchy || !(go.transform is RectTransform)) return false;
        Vector3 s = go.transform.lossyScale, p = go.transform.position;
        // Objects shrunk to near zero, such as buttons scaled to PV.VECTOR_0, count as hidden. The
        // world position must fall inside the screen rectangle, from 0 to Screen.width and from 0
        // to Screen.height.
        return Math.Abs(s.x) > .05f && Math.Abs(s.y) > .05f && p.x >= 0 && p.x <= Screen.width && p.y >= 0 && p.y <= Screen.height;
    }

    static bool Under(GameObject go, Func<GameObject, bool> test)
    {
        // The search starts at the parent, so an object is never counted as inside itself; a
        // button is not "in a button".
        for (var t = go.transform.parent; t != null; t = t.parent)
            if (test(t.gameObject)) return true;
        return false;
    }

    /// <summary>
    /// Null graphics and those with alpha of 0.05 or less count as not shown, so texts and images
    /// that have faded out are left out.
    /// </summary>
    static bool Shown(Graphic g) => g != null && g.color.a > .05f;

    public static void Show()
    {
        Console.WriteLine("scene: " + Engine.scene);
        var visible = Engine.Objects.Where(Visible).ToList();
        var popUp = visible.FirstOrDefault(o => o.name == "PopUp");
        bool inPopUp(GameObject o) => Under(o, p => p.name == "PopUp");
        bool inButton(GameObject o) => Under(o, p => p.GetComponent<Button>() != null);
        // Texts that belong to buttons or to the pop-up are left out here, because Describe and
        // the pop-up line list them instead.
        var texts = visible.Where(o => !inButton(o) && !inPopUp(o)).Select(o => o.GetComponent<Text>()).Where(t => Shown(t) && t.text != "").Select(t => t.text);
        Console.WriteLine("texts: " + string.Join(" | ", texts));
        // Only visible raycast-target images that are not buttons and not inside buttons or the
        // pop-up are listed. Objects named "Image" or "Panel" are skipped, as are non-raycast
        // images such as the loading panel.
        var images = visible.Where(o => o != popUp && o.GetComponent<Button>() == null && !inButton(o) && !inPopUp(o) && o.GetComponent<Image>() is Image i && Shown(i) && i.raycastTarget && o.name != "Image" && o.name != "Panel");
        Console.WriteLine("images: " + string.Join(", ", images.Select(o => o.name)));
        Console.WriteLine("buttons: " + string.Join(", ", visible.Where(o => o.GetComponent<Button>() != null && !inPopUp(o)).Select(Describe)));
        if (popUp != null)
        {
            // The pop-up must have children named Title and Message with a Text each; empty lines
            // are dropped, so a title-only pop-up prints no separator.
            var lines = new[] { "Title", "Message" }.Select(n => popUp.transform.Find(n).GetComponent<Text>().text).Where(l => l != "");
            Console.WriteLine("pop-up: " + string.Join(" / ", lines) + " [" + string.Join(", ", visible.Where(o => inPopUp(o) && o.GetComponent<Button>() != null).Select(Describe)) + "]");
        }
        var snap = UnityEngine.Object.FindObjectOfType(typeof(ScrollRectSnap)) as ScrollRectSnap;
        if (snap != null)
            Console.WriteLine("dots: " + string.Join(" ", snap.paginationParent.transform.Cast<Transform>().Select(d => d.Find("Image").GetComponent<Image>().color.a > .9f ? "(*)" : "( )")));
        Console.WriteLine("stars: " + IStore.GetBalance(IStoreIDS.VIRTUAL_CURRENCY) + "    music: " + (SoundManager.Instance.musicSource.isPlaying ? SoundManager.Instance.musicSource.clip.name : "off"));
        if (GlobalData.isInGamePlay)
        {
            var manage = Manage.Instance;
            // Level 1 plays with circle rings; every other level is reported as octagons.
            var line = "score: " + ScoreManager.score + "    rings: " + manage.activeCircles.Count + " " + (GlobalData.currentLevel == 1 ? "circles" : "octagons");
            float? gap = GapAngle();
            if (gap != null)
            {
                // The speed is zero while the tutorial is paused. The gap is "closing" when gap
                // and speed have opposite signs; for example, gap +10 and speed -60 give a
                // negative product.
                float speed = Tutorial.doPause ? 0 : 2 * manage.firstCircle.CIRCLE_ROTATION_SPEED;
                // "+0.0;-0.0" always prints a sign, so 12.34 shows as "+12.3" and -3 as "-3.0".
                line += string.Format(CultureInfo.InvariantCulture, "    gap: {0:+0.0;-0.0}° ({1} at {2:0}°/s)", gap, gap * speed < 0 ? "closing" : "opening", Math.Abs(speed));
            }
            Console.WriteLine(line + (GlobalData.isInTutorial ? "    (tutorial)" : ""));
        }
    }

    static string Describe(GameObject go)
    {
        // Gathers the visible, non-empty texts at any depth under the button, then adds notes for
        // lock, selection and a disabled button.
        var notes = TextsBelow(go).Where(t => Visible(t.gameObject) && Shown(t) && t.text != "").Select(t => t.text).ToList();
        var info = go.GetComponent<PlayerInfo>();
        if (info != null)
        {
            if (info.locker.activeSelf) notes.Add("locked");
            // A character counts as selected when its background colour equals PurchaseManager's
            // selected colour.
            if (info.bg.color == PurchaseManager.Insatnce.selectedColor) notes.Add("selected");
        }
        if (!go.GetComponent<Button>().enabled) notes.Add("done");
        return notes.Count == 0 ? go.name : go.name + " (" + string.Join(", ", notes) + ")";
    }

    /// <summary>
    /// Depth first: each child's own Text, then everything under that child; children without a
    /// Text give null, which is filtered out.
    /// </summary>
    static IEnumerable<Text> TextsBelow(GameObject go) =>
        go.transform.Cast<Transform>().SelectMany(t => new[] { t.GetComponent<Text>() }.Concat(TextsBelow(t.gameObject))).Where(t => t != null);

    /// <summary>
    /// Degrees from where the shot cell would land to the front ring's nearest open gap; null when
    /// there is none.
    /// </summary>
    public static float? GapAngle()
    {
        var manage = Manage.Instance;
        // Returns null outside play: before the manager, the shot cell or the front ring exists.
        if (manage == null || manage.circleCell == null || manage.firstCircle == null) return null;
        Vector3 shot = manage.circleCell.spriteCollider.transform.position;
        float? best = null;
        foreach (var collider in manage.firstCircle.cellColliders)
        {
            // Only cells tagged as active cell colliders are gaps.
            if (collider.tag != CONSTANT.TAG_ACTIVE_CELL_COLLIDER) continue;
            Vector3 gap = collider.transform.position;
            // Wraps the angle difference into [-180, 180): a gap at 170° and a shot at -170° give
            // (340 + 540) % 360 - 180 = -20, not 340. Adding 540 keeps the operand positive before
            // the remainder is taken.
            float d = ((Mathf.Atan2(gap.y, gap.x) - Mathf.Atan2(shot.y, shot.x)) * Mathf.Rad2Deg + 540) % 360 - 180;
            // Keeps the signed gap of smallest size; on a tie, the first one found stays.
            if (best == null || Math.Abs(d) < Math.Abs(best.Value)) best = d;
        }
        return best;
    }
}
