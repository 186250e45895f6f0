using System;
using System.Globalization;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

/// <summary>
/// The host's part: loads the scene "Main", turns typed commands into touches and runs the frames,
/// at 60 a second.
/// </summary>
public static class Host
{
    public const string Commands = "commands: play, tap, sound, reset, share, rate, info, rank, close, wait S";
    private const float FrameTime = 1f / 60;
    private static bool quit;

    static Host()
    {
        Application.quitting += () => quit = true;
    }

    public static void Start()
    {
        quit = false;
        SceneManager.AddScene("Main", MainScene.Build);
        SceneManager.LoadScene("Main");
        PlayerLoop.Frame(FrameTime);
    }

    /// <summary>
    /// Runs one command and then a frame, or for `wait S` S seconds of frames. False once the game
    /// has quit.
    /// </summary>
    public static bool Command(string line)
    {
        string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        GameManager manager = GameManager.instance;
        float seconds = FrameTime;
        switch (words.FirstOrDefault())
        {
            case "play": manager.PlayButton(); break;
            case "tap": TapArea.instance.Tap(); break;
            case "sound": manager.SoundButton(); break;
            case "reset": manager.ResetButton(); break;
            case "share": manager.ShareButton(); break;
            case "rate": manager.RateButton(); break;
            case "info": manager.InfoButton(); break;
            case "rank": manager.RankButton(); break;
            case "close": manager.Close(); break;
            case "wait" when words.Length == 2 && float.TryParse(words[1], NumberStyles.Float, CultureInfo.InvariantCulture, out seconds): break;
            default:
                Console.WriteLine(Commands);
                return true;
        }
        for (int i = 0; !quit && i < Math.Max(1, (int)Math.Round(seconds / FrameTime)); i++)
        {
            PlayerLoop.Frame(FrameTime);
        }
        return !quit;
    }

    /// <summary>
    /// What the screen shows: the panel, the level, the sound icon and volume, and in the game the
    /// wheel, the segments in order ([x] filled), the tiles as letter:code and the tap count.
    /// </summary>
    public static string Screen()
    {
        GameManager manager = GameManager.instance;
        bool inGame = manager.GameArea.activeSelf;
        string panel = manager.LevelUp.activeInHierarchy ? "level up" : manager.FailedBackground.activeInHierarchy ? "failed" : inGame ? "game" : "menu";
        string screen = string.Format(CultureInfo.InvariantCulture, "[{0}] {1} | sound icon {2}, volume {3}",
            panel, (inGame ? manager.LevelText2 : manager.LevelText).text, Math.Round(manager.SoundImage.color.a * 255), BackgroundMusics.instance._audio.volume);
        if (!inGame)
        {
            return screen;
        }
        var segments = Enumerable.Range(0, manager.Center.childCount).Select(i => manager.Center.GetChild(i)).Where(t => t.gameObject.activeSelf)
            .Select(t => (letter: t.GetComponent<Line>()._Letter.GetComponent<Text>().text, filled: t.FindChild("FilledImage").GetComponent<Image>().enabled));
        var tiles = Enumerable.Range(0, manager.BottomTextsArea.childCount).Select(i => manager.BottomTextsArea.GetChild(i))
            .Select(t => t.GetChild(0).GetComponent<Text>().text + ":" + t.GetComponent<Poss>().Code);
        return screen + string.Format(CultureInfo.InvariantCulture, "\n  wheel {0:0.0} deg, Rank {1} | segments {2} | tiles {3} | taps {4}",
            manager.Center.rotation.eulerAngles.z, manager.Rank, string.Join(" ", segments.Select(s => s.filled ? "[" + s.letter + "]" : s.letter)),
            string.Join(" ", tiles), TapArea.instance.TapCount);
    }
}
