// The host's part, as Unity would play it: load the scene, take the player's commands (clicks, taps,
// waiting, network, the ad button), run frames, and print what the screen shows.
using System.Globalization;
using System.Linq;
using System.Text;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Builds the scene once in its constructor, then turns each text command into an engine input or a
/// click and returns a text dump read from the live objects.
/// </summary>
public class Game
{
    /// <summary>
    /// Cached because Screen reads its music source and drains the one-shot lists of its two effect
    /// sources on every call.
    /// </summary>
    readonly AudioManager audio;

    public Game()
    {
        // Order matters: NewScene clears the previous objects and holds back Awake, Build creates
        // everything, Load wakes the active components, and one Step runs Start so UIBehaviour
        // announces its buttons before the first command.
        Engine.NewScene();
        Scene.Build();
        Engine.Load();
        Engine.Step();
        audio = GameObject.Find("GameController").GetComponent<AudioManager>();
    }

    /// <summary>Carries out one command and returns what the screen shows after it.</summary>
    public string Do(string command)
    {
        // Splitting into at most two parts keeps spaces inside the argument; "click
        // EndPanel/BackBtn" gives the command "click" and the argument "EndPanel/BackBtn".
        string[] words = command.Split(' ', 2);
        string argument = words.Length > 1 ? words[1].Trim() : "";
        switch (words[0])
        {
            case "click":
                var target = Shown(GameObject.Find("Canvas").transform, argument.Split('/'));
                // An unknown name steps no frame and only reports, with the unchanged screen.
                if (target == null) return "nothing shown is called " + argument + "\n" + Screen();
                Click(target);
                break;
            case "ad":
                // Goes through the click path, so the ad works only while AdBtn and its panel are
                // shown.
                return Do("click AdBtn");
            case "tap":
                // Any argument other than "left" taps the right side: on a screen 1000 wide, left
                // gives x 250 and right x 750, either side of PlayerController's 500 split.
                Engine.Tap(argument == "left" ? UnityEngine.Screen.width * 0.25f : UnityEngine.Screen.width * 0.75f, UnityEngine.Screen.height / 2f);
                // The tap stays queued only for this step, which clears input at its end.
                Engine.Step();
                break;
            case "wait":
                // Invariant culture makes "0.5" parse the same everywhere; a malformed number
                // throws FormatException.
                Engine.Run(float.Parse(argument, CultureInfo.InvariantCulture));
                break;
            case "online":
            case "offline":
                // No frame runs here; scripts see the new reachability on the next command that
                // steps.
                Application.internetReachability = words[0] == "online" ? NetworkReachability.ReachableViaLocalAreaNetwork : NetworkReachability.NotReachable;
                break;
            default:
                return "commands: click NAME, tap left, tap right, wait SECONDS, online, offline, ad\n" + Screen();
        }
        return Screen();
    }

    /// <summary>The shown object NAME, or PARENT/NAME where several shown objects share a name.</summary>
    static GameObject Shown(Transform root, string[] path)
    {
        // Depth-first over active children only, so nothing under a hidden parent matches, and the
        // first match in child order wins; with a path only its first and last parts count, the
        // first naming the direct parent, as in "Hero1/Price".
        foreach (Transform child in root)
        {
            if (!child.gameObject.activeSelf) continue;
            if (child.name == path[path.Length - 1] && (path.Length == 1 || root.name == path[0])) return child.gameObject;
            var found = Shown(child, path);
            if (found != null) return found;
        }
        return null;
    }

    static void Click(GameObject target)
    {
        var toggle = target.GetComponent<Toggle>();
        // A toggle flips its value; otherwise a Button's listeners run, and an object with neither
        // just gets the frame step.
        if (toggle != null) toggle.isOn = !toggle.isOn;
        else target.GetComponent<Button>()?.onClick.Invoke();
        Engine.Step();
    }

    public string Screen()
    {
        var text = new StringBuilder("screen:");
        foreach (Transform child in GameObject.Find("Canvas").transform) Show(child, text);
        var player = GameObject.Find("Player").transform;
        var hero = player.Cast<Transform>().FirstOrDefault(h => h.gameObject.activeSelf);
        text.Append("\nplayer: ").Append(hero == null ? "hidden" : hero.name).Append(" at ").Append(player.position);
        var camera = GameObject.Find("Main Camera");
        text.Append(F("\ncamera: x {0:F2}, speed {1:F2}", camera.transform.position.x, camera.GetComponent<CameraMove>().speed));
        text.Append("\nplatforms:");
        // Pooled blocks are inactive, so only blocks in play are listed, each with its Animator
        // state when that is a string.
        foreach (var ground in GameObject.Find("GroundSpawnManager").GetComponent<GroundSpawnManager>().spawnGroundList.Where(g => g.activeSelf))
            text.Append(F(" {0:0.##}", ground.transform.position.x)).Append(ground.GetComponent<Animator>().state is string state ? "(" + state + ")" : "");
        var background = GameObject.FindGameObjectWithTag(TagName.BackGround).GetComponent<ScrollingBackground>();
        // First throws InvalidOperationException if no background image is active.
        var bg = background.bgList.First(b => b.activeSelf);
        text.Append(F("\nbackground: {0} offset {1:F2}, mid {2:F2}, grass", bg.name, bg.GetComponent<Renderer>().material.mainTextureOffset.x, GameObject.Find("MidBG").transform.localPosition.x));
        foreach (Transform grass in GameObject.Find("Grass").transform) text.Append(F(" {0:0.##}", grass.position.x));
        var music = audio.bgAudioSource;
        text.Append("\nmusic: ").Append(music.isPlaying ? music.clip.name + (music.loop ? " (loop)" : " (once)") : "off");
        var sounds = audio.heroEffectAudioSource.playedOneShots.Concat(audio.sceneEffectAudioSource.playedOneShots).ToList();
        // Draining the lists makes each sound appear on one screen only.
        audio.heroEffectAudioSource.playedOneShots.Clear();
        audio.sceneEffectAudioSource.playedOneShots.Clear();
        text.Append("\nsounds: ").Append(string.Join(" ", sounds));
        return text.ToString();
    }

    /// <summary>A shown object with its text or image state, then its shown children in brackets.</summary>
    static void Show(Transform item, StringBuilder text)
    {
        if (!item.gameObject.activeSelf) return;
        text.Append(' ').Append(item.name);
        var label = item.GetComponent<Text>();
        if (label != null) text.Append("=\"").Append(label.text).Append('"');
        var image = item.GetComponent<Image>();
        if (image != null)
            text.Append(F("(fill {0:0.##}, color {1:0.##} {2:0.##} {3:0.##}, alpha {4:0.##})", image.fillAmount, image.color.r, image.color.g, image.color.b, image.color.a));
        // Brackets appear only when at least one child is shown.
        if (item.Cast<Transform>().Any(c => c.gameObject.activeSelf))
        {
            text.Append('[');
            foreach (Transform child in item) Show(child, text);
            text.Append(" ]");
        }
    }

    static string F(string format, params object[] values) => string.Format(CultureInfo.InvariantCulture, format, values);
}
