// The host's part: plays the level frame by frame from commands read on standard input, one a line.
using System;
using System.Globalization;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;

public class Host
{
    /// <summary>
    /// The level is built as the Host is constructed, before Main reads any command.
    /// </summary>
    public readonly Level level = new Level();

    static void Main()
    {
        // Invariant culture gives Status's numbers and the click argument's conversion a dot as
        // the decimal separator on every machine.
        CultureInfo.CurrentCulture = CultureInfo.InvariantCulture;
        var host = new Host();
        string line;
        // One status line is printed after each command, until input ends or the game asks to
        // quit.
        while (!Application.quitRequested && (line = Console.ReadLine()) != null)
        {
            host.Command(line);
            Console.WriteLine(host.Status());
        }
    }

    // "KEYS [FRAMES]" holds the keys (KeyCode names joined by commas), "FRAMES" waits,
    // "click COMPONENT METHOD [ARGUMENT]" calls a button's handler.
    public void Command(string line)
    {
        var words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        if (words.Length == 0)
            return;
        if (words[0] == "click")
        {
            // Takes the first object in scene order that has a component with this type name;
            // First throws if no object has one.
            var component = Engine.Objects.Select(o => o.GetComponent(words[1])).First(c => c != null);
            var method = component.GetType().GetMethod(words[2]);
            // A fourth word is converted to the method's first parameter type; without one, the
            // method is called with no arguments.
            method.Invoke(component, words.Length < 4 ? null : new[] { Convert.ChangeType(words[3], method.GetParameters()[0].ParameterType) });
            return;
        }
        // A number alone waits that many frames with no keys held; "D,Space 10" holds D and Space
        // for 10 frames, and keys without a count last one frame.
        bool wait = int.TryParse(words[0], out int frames);
        var keys = wait ? new KeyCode[0] : words[0].Split(',').Select(Enum.Parse<KeyCode>).ToArray();
        if (!wait)
            frames = words.Length > 1 ? int.Parse(words[1]) : 1;
        for (int i = 0; i < frames; i++)
            Engine.Frame(keys);
    }

    public string Status()
    {
        // Through the stub's == a destroyed spider compares equal to null, so it reads as gone.
        var enemigo = level.arana == null ? null : level.arana.GetComponent<Ohmyenemy>();
        return $"time {Time.time:F2} | active {level.follow.CurrentPlayer.name}"
            + $" | NENE {level.nene.transform.position} | Jacinta {level.jacinta.transform.position} | camera {level.camara.transform.position}"
            + $" | lanitas {Mov.lanitas} | mana {level.mana.mana:F1} | health {level.vida.vidaPlayer:F1} | spider {(enemigo == null ? "gone" : enemigo.enemigo_vida.ToString())}"
            + $" | see-through {Shown(level.efecto)} | bridge {Shown(level.puente)} | pause {Shown(level.menuPausa)}"
            + $" | timeScale {Time.timeScale} | scene {SceneManager.requested ?? "-"}";
    }

    static string Shown(GameObject item) => item.activeSelf ? "on" : "off";
}
