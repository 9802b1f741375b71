// The host: it does the Unity player's part for this game and no more. It loads the first scene (or
// the one named), then runs frames and feeds input as the commands on standard input say, one a line.
using System;
using System.Globalization;
using System.IO;
using System.Linq;
using UnityEngine;

public static class Player
{
    public static void Main(string[] args)
    {
        // The first command-line argument, if given, names the scene to start in. No seed is
        // passed, so random numbers differ from run to run.
        Run(Console.In, Console.Out, args.Length > 0 ? args[0] : null, null);
    }

    // Each run starts from a fresh engine; a seed makes its random numbers repeat.
    public static void Run(TextReader input, TextWriter output, string scene, int? seed)
    {
        Engine.Reset(seed);
        Engine.output = output;
        // This has to be set before the lookup below, because FindIndex searches Engine.scenes.
        Engine.scenes = Scenes.All;
        Engine.loaded = name => output.WriteLine("loaded " + name);
        // With no scene name the run starts at index 0, the splash. A name must match exactly and
        // case-sensitively, as in "level-3". FindIndex gives -1 when nothing matches.
        int index = scene == null ? 0 : Array.FindIndex(Engine.scenes, s => s.name == scene);
        if (index < 0)
        {
            output.WriteLine("? no scene " + scene);
            return;
        }
        Engine.Load(index);
        string line;
        // The quit flag is checked before each read, so no line after the game quits is read. The
        // loop also ends at the end of input.
        while (!Engine.quit && (line = input.ReadLine()) != null)
        {
            // Runs of spaces count as one separator. A blank line gives no words and is skipped
            // without any message.
            var words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
            try
            {
                // Do returns false only when the first word is not a known command.
                if (words.Length > 0 && !Do(words, output)) output.WriteLine("? unknown command: " + line);
            }
            catch (Exception e) when (e is FormatException || e is IndexOutOfRangeException || e is ArgumentException)
            {
                // A missing argument (IndexOutOfRangeException on w[1]), a word that is not a
                // number (FormatException) or an unknown key name (ArgumentException from
                // Enum.Parse) is reported, and the loop goes on. Other exceptions are not caught
                // here.
                output.WriteLine("? cannot read: " + line);
            }
        }
        if (Engine.quit) output.WriteLine("quit");
    }

    /// <summary>
    /// The invariant culture makes "0.5" parse the same under any locale. "0,5" throws
    /// FormatException and is reported as unreadable.
    /// </summary>
    static float Number(string word) { return float.Parse(word, CultureInfo.InvariantCulture); }

    static bool Do(string[] w, TextWriter output)
    {
        GameObject a, b;
        switch (w[0])
        {
            case "wait":
                // Seconds become frames at 60 a second and are rounded: "wait 2" runs 120 frames,
                // and "wait 0.005" gives 0.3, which rounds to 0 frames.
                Frames((int)Math.Round(Number(w[1]) * 60));
                return true;
            case "click":
                // Two numbers are screen pixels. A single word names an object, clicked at its
                // screen point. Point returns null after printing why, and then nothing is
                // pressed.
                var at = w.Length == 3 ? new Vector3(Number(w[1]), Number(w[2])) : Point(w[1], output);
                if (at != null) Mouse(at.Value, at.Value);
                return true;
            case "swipe":
                // Four numbers swipe from (x1, y1) to (x2, y2). Otherwise the swipe goes from the
                // bottom middle of the screen to the named object.
                var to = w.Length == 5 ? new Vector3(Number(w[3]), Number(w[4])) : Point(w[1], output);
                if (to != null) Mouse(w.Length == 5 ? new Vector3(Number(w[1]), Number(w[2])) : new Vector3(Screen.width / 2, 0), to.Value);
                return true;
            case "key":
                // The match is case-insensitive, so "key space" and "key Space" both work.
                var key = Enum.Parse<KeyCode>(w[1], true);
                Input.Press(key);
                // The key is held down for exactly one frame. The second frame lets scripts see it
                // released.
                Frames(1);
                Input.Release(key);
                Frames(1);
                return true;
            case "touch":
                // The touch count lasts one frame and is then reset to zero, so later frames see
                // no touches.
                Input.touchCount = int.Parse(w[1]);
                Frames(1);
                Input.touchCount = 0;
                return true;
            case "hit":
                // If either name is not found, Find prints a message and nothing is sent. The
                // command still counts as known.
                if ((a = Find(w[1], output)) == null || (b = Find(w[2], output)) == null) return true;
                // The contact point is the midpoint between the two objects' positions.
                var point = (a.transform.position + b.transform.position) / 2;
                // Each side gets OnCollisionEnter with the other as its collision, a first and
                // then b.
                Touch(a, b, point);
                Touch(b, a, point);
                return true;
            case "gone":
                // DontRequireReceiver lets this be sent to objects that have no OnBecameInvisible
                // handler.
                if ((a = Find(w[1], output)) != null) Engine.Send(a, "OnBecameInvisible", null, SendMessageOptions.DontRequireReceiver);
                return true;
            case "show":
                // Only active objects inside some active camera's view are listed.
                var live = Engine.objects.Where(g => g.activeInHierarchy && SeenBy(g) != null).ToArray();
                output.WriteLine("scene " + Application.loadedLevelName);
                // The "?.enabled == true" test leaves out objects with no collider as well as
                // those whose collider is disabled.
                output.WriteLine("colliders: " + string.Join(", ", live.Where(g => g.GetComponent<Collider>()?.enabled == true).Select(g => g.name)));
                output.WriteLine("texts: " + string.Join(" | ", live.Select(g => g.GetComponent<TextMesh>()).Where(t => t != null).Select(t => t.name + " \"" + t.text + "\"")));
                output.WriteLine("prefs: " + string.Join(", ", PlayerPrefs.ints.Select(p => p.Key + "=" + p.Value)));
                return true;
            case "where":
                // With inactiveToo set, an object that is inactive now can still be located.
                if ((a = Find(w[1], output, true)) != null)
                    output.WriteLine(a.name + " at " + a.transform.position + " scale " + a.transform.localScale + (a.activeInHierarchy ? " active" : " inactive"));
                return true;
        }
        return false;
    }

    static void Frames(int count)
    {
        // This stops early once the game quits, so the rest of a wait is not run.
        for (int i = 0; i < count && !Engine.quit; i++) Engine.Step();
    }

    // A press on one frame and a release on the next.
    static void Mouse(Vector3 down, Vector3 up)
    {
        Input.mousePosition = down;
        Input.Press(KeyCode.Mouse0);
        Frames(1);
        Input.mousePosition = up;
        Input.Release(KeyCode.Mouse0);
        Frames(1);
    }

    static void Touch(GameObject self, GameObject other, Vector3 point)
    {
        // The collision is built as self sees it. Its collider is null if other has no Collider.
        var contact = new Collision { collider = other.GetComponent<Collider>(), gameObject = other, transform = other.transform, contacts = new[] { new ContactPoint { point = point } } };
        Engine.Send(self, "OnCollisionEnter", contact, SendMessageOptions.DontRequireReceiver);
    }

    static Camera SeenBy(GameObject g)
    {
        // The result is the first active, enabled camera in Engine.behaviours order whose view
        // holds the object. It is null when no camera sees it.
        return Engine.behaviours.OfType<Camera>().Where(c => c.isActiveAndEnabled).FirstOrDefault(c =>
        {
            var p = c.WorldToScreenPoint(g.transform.position);
            // z > 0 means the point is in front of the camera. The screen edges count as inside.
            return p.z > 0 && p.x >= 0 && p.x <= Screen.width && p.y >= 0 && p.y <= Screen.height;
        });
    }

    // The newest active object whose name starts with the given one, one on screen first; where
    // also finds inactive ones.
    static GameObject Find(string name, TextWriter output, bool inactiveToo = false)
    {
        // StartsWith is ordinal and case-sensitive, so "can" matches can1, can2 and can3, but
        // "Can" matches none of them.
        var found = Engine.objects.Where(g => g.name.StartsWith(name, StringComparison.Ordinal) && (inactiveToo || g.activeInHierarchy))
            .OrderByDescending(g => (g.activeInHierarchy, SeenBy(g) != null, g.serial)).FirstOrDefault();
        if (found == null) output.WriteLine("? no object " + name);
        return found;
    }

    static Vector3? Point(string name, TextWriter output)
    {
        var g = Find(name, output);
        var cam = g == null ? null : SeenBy(g);
        // When g is null, Find has already printed "no object", so only the off-screen case is
        // reported here.
        if (g != null && cam == null) output.WriteLine("? not on screen: " + name);
        if (cam == null) return null;
        var p = cam.WorldToScreenPoint(g.transform.position);
        // z is dropped so that the result can be used directly as Input.mousePosition.
        return new Vector3(p.x, p.y, 0);
    }
}
