/*
 * Drives the game end to end through Host, the scene builder and the console, and checks both the
 * game's objects and the printed output. Each test starts from an empty prefs file and captures
 * standard output in its own writer. Each test then calls Host.Start to load a fresh scene before
 * any command. Host, GameManager, TapArea and the engine keep static state, so parallel runs are
 * turned off. Tests that need saved prefs set them before Host.Start, so the launch reads them.
 */
using System;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

// The game keeps statics, so the tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// One test a job of JOBS.md, each through the scene and the commands of the example.
/// </summary>
public class JobTests
{
    private readonly StringWriter output = new StringWriter();

    public JobTests()
    {
        // xunit builds a new instance for each test, so this wipes the prefs file left on disk by
        // the previous test.
        PlayerPrefs.DeleteAll();
        // Captured so tests can search for the printed dialog, share, score and leaderboard lines.
        Console.SetOut(output);
    }

    /// <summary>
    /// Read each time rather than cached, because every scene load builds a new GameManager and
    /// replaces the instance.
    /// </summary>
    private static GameManager Manager
    {
        get { return GameManager.instance; }
    }

    /// <summary>
    /// Only active children count, which skips the inactive template kept under Center.
    /// </summary>
    private static Line[] Segments()
    {
        return Enumerable.Range(0, Manager.Center.childCount).Select(i => Manager.Center.GetChild(i))
            .Where(t => t.gameObject.activeSelf).Select(t => t.GetComponent<Line>()).ToArray();
    }

    private static double IconAlpha()
    {
        // Rounds the alpha to a byte value, e.g. an alpha of 1 gives 255.
        return Math.Round(Manager.SoundImage.color.a * 255);
    }

    [Fact]
    public void Launch_WipesTheFirstSaveOnceAndShowsTheMenu()
    {
        // No TestDel2 is set here, and the launch shows level 1, so the first launch wipes this
        // save. After level 4 is set, the second Start keeps it. The other tests that need a saved
        // level set TestDel2 first.
        PlayerPrefs.SetInt("Level", 9);
        Host.Start();
        Assert.Equal("Level: 1", Manager.LevelText.text);
        Assert.Equal("Level: 1", Manager.LevelText2.text);
        Assert.Equal(255, IconAlpha());
        Assert.Equal(0.4f, BackgroundMusics.instance._audio.volume);
        Assert.True(Manager.MainmenuArea.activeSelf);
        Assert.False(Manager.GameArea.activeSelf);
        Assert.Contains("successfully logged in", output.ToString());
        Assert.Contains("score 1 reported to YOUR_LEADERBOARD_ID", output.ToString());

        PlayerPrefs.SetInt("Level", 4);
        Host.Start();
        Assert.Equal("Level: 4", Manager.LevelText.text);
    }

    [Fact]
    public void Play_BuildsTheWheelAndTheShuffledTiles()
    {
        Host.Start();
        Host.Command("play");
        Line[] segments = Segments();
        string[] letters = segments.Select(l => l._Letter.GetComponent<Text>().text).ToArray();
        Assert.Equal(3, letters.Distinct().Count());
        for (int i = 0; i < 3; i++)
        {
            // The three segments sit 120 degrees apart starting at 330: i = 0, 1, 2 give 330, 90
            // and 210, checked to 3 decimals.
            Assert.Equal((i * 120 + 330) % 360, segments[i].transform.localRotation.eulerAngles.z, 3);
            Assert.Same(segments[i].transform.FindChild("FilledImage").GetComponent<Image>(), Manager.FilledAreas[i]);
        }
        Assert.Equal(3, Manager.BottomTextsArea.childCount);
        int[] codes = Enumerable.Range(0, 3).Select(i => Manager.BottomTextsArea.GetChild(i).GetComponent<Poss>().Code).ToArray();
        // The codes are a shuffle of 0..2, and tile i shows the letter of segment codes[i].
        Assert.Equal(new[] { 0, 1, 2 }, codes.OrderBy(c => c));
        for (int i = 0; i < 3; i++)
        {
            Assert.Equal(letters[codes[i]], Manager.BottomTextsArea.GetChild(i).GetChild(0).GetComponent<Text>().text);
        }
        Assert.Equal(175, Manager._Circle.Speed);
        Assert.True(Manager.GameArea.activeSelf);
        Assert.False(Manager.MainmenuArea.activeSelf);
        Assert.Equal(0, TapArea.instance.TapCount);
        Assert.True(TapArea.instance.PermissionForTap);
    }

    [Theory]
    [InlineData(7, 3, -105)]
    [InlineData(27, 5, 160)]
    public void Play_TakesCountAndSpeedFromTheBandAndTheFirstDigit(int level, int count, float speed)
    {
        PlayerPrefs.SetInt("TestDel2", 1);
        PlayerPrefs.SetInt("Level", level);
        Host.Start();
        Host.Command("play");
        Assert.Equal(count, Segments().Length);
        Assert.Equal(count, Manager.BottomTextsArea.childCount);
        Assert.Equal(speed, Manager._Circle.Speed);
    }

    [Fact]
    public void Wheel_TurnsMapsItsAngleToRankAndReverses()
    {
        Host.Start();
        Host.Command("play");
        float before = Manager.Center.rotation.eulerAngles.z;
        Host.Command("wait 1");
        float after = Manager.Center.rotation.eulerAngles.z;
        // "wait 1" runs 60 frames of 1/60 s, so at a speed of 175 the wheel gains 175 degrees
        // modulo 360, to one decimal.
        Assert.Equal((before + 175) % 360, after, 1);
        // With three 120-degree segments, an angle of 100 gives (3 - 0) % 3 = 0 and an angle of
        // 250 gives (3 - 2) % 3 = 1.
        Assert.Equal((3 - (int)(after / 120)) % 3, Manager.Rank);
        Host.Command("wait 3.5");
        Assert.Equal(-175, Manager._Circle.Speed);
    }

    /// <summary>
    /// Lets frames pass until the wheel brings the segment under the pointer, or takes it away.
    /// </summary>
    private static void WaitUntil(Func<bool> done)
    {
        // "wait 0.01" rounds 0.01 × 60 = 0.6 up to one frame, so this waits at most 600 frames,
        // about 10 seconds.
        for (int i = 0; i < 600 && !done(); i++)
        {
            Host.Command("wait 0.01");
        }
    }

    [Fact]
    public void Round_AWinRaisesTheLevelAndAMissKeepsIt()
    {
        Host.Start();
        // A tap in the menu must not end a round, since taps are not yet permitted.
        Host.Command("tap");
        Assert.False(Manager.FailedBackground.activeSelf);
        Host.Command("play");
        for (int i = 0; i < 3; i++)
        {
            int code = Manager.BottomTextsArea.GetChild(i).GetComponent<Poss>().Code;
            WaitUntil(() => Manager.Rank == code);
            Host.Command("tap");
            Assert.True(Manager.FilledAreas[code].enabled);
        }
        Assert.True(Manager.LevelUp.activeSelf);
        Assert.True(Circle.instance.isStop);
        Assert.False(TapArea.instance.PermissionForTap);
        // Two seconds outlasts the 1.5 s Invoke delay, so the reload has run and the menu shows
        // the raised level.
        Host.Command("wait 2");
        Assert.Equal("Level: 2", Manager.LevelText.text);
        Assert.True(Manager.MainmenuArea.activeSelf);

        Host.Command("play");
        int first = Manager.BottomTextsArea.GetChild(0).GetComponent<Poss>().Code;
        // Waits for a segment other than the first tile's to reach the pointer, so the tap misses.
        WaitUntil(() => Manager.Rank != first);
        Host.Command("tap");
        Assert.True(Manager.FailedBackground.activeSelf);
        Assert.False(Manager.LevelUp.activeSelf);
        Assert.True(Circle.instance.isStop);
        Host.Command("wait 2");
        Assert.Equal("Level: 2", Manager.LevelText.text);
    }

    [Fact]
    public void Rank_WithFourteenSegmentsHasNoGapBeforeRankFive()
    {
        Host.Start();
        Manager.AreaCount = 14;
        // Center's parent has rotation 0, so its local angle becomes 231.45. That lies just past
        // nine widths of 360/14, about 25.714 degrees, which total about 231.43. One frame later
        // Rank must read 5.
        Manager.Center.rotation = Quaternion.Euler(0, 0, 231.45f);
        Host.Command("wait 0.01");
        Assert.Equal(5, Manager.Rank);
    }

    [Fact]
    public void Sound_TogglesAndSurvivesARestart()
    {
        Host.Start();
        Host.Command("sound");
        // 130 is the dimmed icon alpha, with the volume at 0. The second Start rebuilds the scene
        // and must restore both from prefs.
        Assert.Equal(130, IconAlpha());
        Assert.Equal(0, BackgroundMusics.instance._audio.volume);
        Host.Start();
        Assert.Equal(130, IconAlpha());
        Assert.Equal(0, BackgroundMusics.instance._audio.volume);
        Host.Command("sound");
        Assert.Equal(255, IconAlpha());
        Assert.Equal(0.4f, BackgroundMusics.instance._audio.volume);
    }

    [Fact]
    public void Reset_KeepsTheSaveOnNoAndWipesItOnYes()
    {
        PlayerPrefs.SetInt("TestDel2", 1);
        PlayerPrefs.SetInt("Level", 6);
        Host.Start();
        // The alert prints its buttons and reads the pressed one from standard input, so the
        // reader supplies the answer.
        Console.SetIn(new StringReader("No\n"));
        Host.Command("reset");
        Assert.Contains("Reset: Are you sure reset levels?", output.ToString());
        Assert.Equal(6, PlayerPrefs.GetInt("Level"));
        Console.SetIn(new StringReader("Yes\n"));
        Host.Command("reset");
        Assert.Equal("Level: 1", Manager.LevelText.text);
    }

    [Fact]
    public void Share_SendsTheStoreAddress()
    {
        Host.Start();
        Host.Command("share");
        Assert.Contains("share: https://play.google.com/store/apps/details?id=", output.ToString());
    }

    [Fact]
    public void RateAndInfo_OpenTheStoreAndThePublisherPages()
    {
        Host.Start();
        Host.Command("rate");
        Host.Command("info");
        Assert.Contains("open: market://details?id=", output.ToString());
        Assert.Contains("open: market://search?q=pub:", output.ToString());
    }

    [Fact]
    public void Rank_ShowsTheLeaderboardWithTheReportedLevel()
    {
        PlayerPrefs.SetInt("TestDel2", 1);
        PlayerPrefs.SetInt("Level", 400);
        Host.Start();
        Host.Command("rank");
        Assert.Contains("leaderboard YOUR_LEADERBOARD_ID: local player 400", output.ToString());
    }

    [Fact]
    public void Close_QuitsTheGame()
    {
        Host.Start();
        // Command returns false only once Host's quit flag is set. Only Application.quitting sets
        // it, and only Application.Quit raises that event, so close must end in Application.Quit.
        Assert.False(Host.Command("close"));
    }
}
