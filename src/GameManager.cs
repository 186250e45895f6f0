/*
 * Runs a rotating-wheel level game. Start loads the saved level and sound setting from
 * PlayerPrefs, signs in to Google Play Games, reports the level as a leaderboard score and shows
 * the main menu. PlayButton turns the level into a rotation speed and a segment count, then calls
 * CreateLevel. CreateLevel spawns one Line per segment around the circle, gives each a distinct
 * random symbol, and fills the same number of shuffled bottom slots with those symbols and their
 * segment indices. Every frame, Update reads the Center's z rotation and stores the matching
 * segment index in Rank, using the AreaCount that PlayButton last set. Other scripts reach this
 * object through the static instance set in Awake.
 */
#pragma warning disable 1591

// ReSharper disable All
using System;
using System.Linq;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class GameManager : MonoBehaviour {

    /// <summary>
    /// Set in Awake. If more than one GameManager wakes, the last one replaces the earlier
    /// reference. Scripts that read it before any Awake has run see null.
    /// </summary>
    public static GameManager instance;
    public GameObject GameArea;
    public GameObject MainmenuArea;


    public Text LevelText;
    public Text LevelText2;
    /// <summary>
    /// CreateLevel appends each spawned segment's FilledImage in creation order. While the list
    /// starts empty, entry i belongs to the segment whose code is i.
    /// </summary>
    public List<Image> FilledAreas = new List<Image>();
    public Image SoundImage;
    public Transform BottomTextsTarget;
    public GameObject LevelUp;
    public GameObject FailedBackground;
    [HideInInspector]
    public int AreaCount = 5;
    public GameObject Line_Prefab;
    public Transform BottomTextsArea;
    public Transform Center;
    /// <summary>
    /// Filled from the PlayerPrefs key "Level" in Start. PlayButton uses it to choose the speed
    /// band and the digit offset, and Start reports it as the score.
    /// </summary>
    public int ThisLevel
        ;
    /// <summary>
    /// Width of one segment in degrees, set by CreateLevel as 360 divided by the segment count.
    /// </summary>
    private float _angle;
    /// <summary>
    /// Rewritten by Update every frame for the current AreaCount. Segment 0 covers angles from 0 up
    /// to one segment width, and higher angles count down from AreaCount-1.
    /// </summary>
    public int Rank;
    public Circle _Circle;
    /// <summary>
    /// CreateLevel draws AreaCount distinct entries from this pool. With 34 entries it covers the
    /// largest count of 14. If a count ever exceeded the number of distinct entries, the drawing
    /// loop would never end.
    /// </summary>
    private string[] Letters = new string[]
    {
        "a","b","c","d","e","f","g","h","i","j","k",
        "l","m","n","o","p","r","s","t","u","x",
        "w","y","z","1","2","3","4","5","6","7",
        "8","9","0"
    };

    /// <summary>
    /// Holds one "symbol*index" string per segment. CreateLevel shuffles the list and splits each
    /// entry on '*' to fill a bottom slot, so a symbol must never contain '*'.
    /// </summary>
    List<string> texts_codes = new List<string>();



    /// <summary>
    /// Unity runs every Awake in the scene before any Start, so instance is ready when other
    /// scripts reach their own Start.
    /// </summary>
    private void Awake()
    {
        instance = this;
        AndroidPlugin.Init();
    }

    void Start()
    {
		// GetInt returns 0 for a missing key. On the first launch without the "TestDel2" flag,
		// every saved preference is wiped once and the flag is set. Later launches skip the wipe.
		// The wipe also clears "Level" and "isMusic", so both fall back to their defaults below.
		if (PlayerPrefs.GetInt("TestDel2") == 0) 
		{
			PlayerPrefs.DeleteAll ();
			PlayerPrefs.SetInt ("TestDel2", 1);

		}
        // Requests a fixed 1080x1920 full-screen resolution.
        Screen.SetResolution(1080, 1920, true);
        // A stored 0 means no level has been saved yet, so play starts at level 1 and that value
        // is written back.
        if (PlayerPrefs.GetInt("Level") == 0)
        {
            PlayerPrefs.SetInt("Level", 1);
        }
        ThisLevel = PlayerPrefs.GetInt("Level");
        LevelText.text = "Level: "+ThisLevel.ToString();
        LevelText2.text = "Level: "+ ThisLevel.ToString();

		// This sign-in only logs its outcome. It runs before PlayGamesPlatform.Activate, so it
		// goes through whichever Social platform is active at that moment. The second Authenticate
		// call further down runs after activation.
		Social.localUser.Authenticate((bool success) => {
			if (success)
			{
				Debug.Log("JALTENIA:You've successfully logged in");
			}
			else
			{
				Debug.Log("JALTENIA:Login failed for some reason");
			}
		});
			
		// Builds a default Play Games configuration, turns on plugin logging and makes Play Games
		// the active Social platform. After this, Social calls and RankButton go through it.
		GooglePlayGames.BasicApi.PlayGamesClientConfiguration config = new GooglePlayGames.BasicApi.PlayGamesClientConfiguration.Builder()
			.Build();
		GooglePlayGames.PlayGamesPlatform.InitializeInstance (config);
		GooglePlayGames.PlayGamesPlatform.DebugLogEnabled = true;
		GooglePlayGames.PlayGamesPlatform.Activate ();


        // An "isMusic" value of 0, which is also the value for a missing key, means sound on: an
        // opaque icon and volume 0.4. Any other value means muted: icon alpha 130 and volume 0.
        // SoundButton switches between the same two states, so the two places must stay in step.
        if (PlayerPrefs.GetInt("isMusic") == 0)
        {
            SoundImage.color = new Color32(255, 255, 255, 255);
            BackgroundMusics.instance._audio.volume = 0.4f;
        }
        else
        {
            SoundImage.color = new Color32(255, 255, 255, 130);
            BackgroundMusics.instance._audio.volume = 0.0f;
        }
        // Shows the menu first. PlayButton swaps these two panels when a level starts.
        GameArea.SetActive(false);
        MainmenuArea.SetActive(true);

		// After a successful sign-in, ThisLevel is submitted as the leaderboard score. The result
		// of that submission is not acted on.
		Social.localUser.Authenticate((bool success) =>
		{
			if (success)
			{
				Debug.Log("JALTENIA:Login Sucess");
				Social.ReportScore(this.ThisLevel, "YOUR_LEADERBOARD_ID", (bool success2) =>
				{
					if (success2)
					{
					}
					else
					{
					}
				});
			}
			else
			{
				Debug.Log("JALTENIA:UnLogin Sucess");
			}
		});
    }
    /// <summary>
    /// Shows a native two-button alert. A reply equal to "No" or containing "no" in lower case
    /// cancels. Any other reply wipes every preference, including the saved level, and reloads the
    /// active scene so that Start runs again from scratch. Because "TestDel2" is also cleared, the
    /// next Start performs its one-time wipe again before setting the flag.
    /// </summary>
    public void ResetButton()
    {
        AndroidPlugin.instance.CreateAlert("Reset", "Are you sure reset levels?", 2, "No", "Yes", string.Empty, false, s =>
        {
            if (s == "No" || s.ToLower().Contains("no"))
            {
            }
            else
            {
                // Ok
                PlayerPrefs.DeleteAll();
                SceneManager.LoadScene(SceneManager.GetActiveScene().name);
            }
        });
    }
    /// <summary>
    /// Picks a base speed and segment count from the level band, 10 levels per band. It then adds
    /// an offset chosen by the first digit found, checking in the order 1..9 then 0. For example,
    /// level 27 has a base of 40 and contains "2", so the speed is 120+40=160. Level 7 has a base
    /// of 75 and contains "7", so the speed is -180+75=-105.
    /// </summary>
    public void PlayButton()
    {
        // Levels of 501 or more match no band, so speed stays 0 and AreaCount keeps whatever value
        // it already had.
        int speed = 0;
        // Each band covers ten levels ending in a multiple of ten (1-10, 11-20, and so on). The
        // segment count climbs from 3 to 14 by level 201 and stays at 14 from there on, while the
        // base speed keeps rising.
        if (ThisLevel < 11)
        {
            speed = 75;
            AreaCount = 3;
        }
        else if (ThisLevel < 21)
        {
            speed = 25;
            AreaCount = 4;
        }
        else if (ThisLevel < 31)
        {
            speed = 40;
            AreaCount = 5;
        }
        else if (ThisLevel < 41)
        {
            speed = 42;
            AreaCount = 6;
        }
        else if (ThisLevel < 51)
        {
            speed = 44;
            AreaCount = 7;
        }
        else if (ThisLevel < 61)
        {
            speed = 46;
            AreaCount = 8;
        }
        else if (ThisLevel < 71)
        {
            speed = 48;
            AreaCount = 9;
        }
        else if (ThisLevel < 81)
        {
            speed = 52;
            AreaCount = 9;
        }
        else if (ThisLevel < 91)
        {
            speed = 52;
            AreaCount = 10;
        }
        else if (ThisLevel < 101)
        {
            speed = 54;
            AreaCount = 11;
        }
        else if (ThisLevel < 111)
        {
            speed = 56;
            AreaCount = 11;
        }
        else if (ThisLevel < 121)
        {
            speed = 58;
            AreaCount = 11;
        }
        else if (ThisLevel < 131)
        {
            speed = 60;
            AreaCount = 12;
        }
        else if (ThisLevel < 141)
        {
            speed = 62;
            AreaCount = 12;
        }
        else if (ThisLevel < 151)
        {
            speed = 65;
            AreaCount = 12;
        }
        else if (ThisLevel < 161)
        {
            speed = 67;
            AreaCount = 13;
        }
        else if (ThisLevel < 171)
        {
            speed = 69;
            AreaCount = 13;
        }
        else if (ThisLevel < 181)
        {
            speed = 71;
            AreaCount = 13;
        }
        else if (ThisLevel < 191)
        {
            speed = 73;
            AreaCount = 13;
        }
        else if (ThisLevel < 201)
        {
            speed = 75;
            AreaCount = 13;
        }
        else if (ThisLevel < 211)
        {
            speed = 75;
            AreaCount = 14;
        }
        else if (ThisLevel < 221)
        {
            speed = 77;
            AreaCount = 14;
        }
        else if (ThisLevel < 231)
        {
            speed = 79;
            AreaCount = 14;
        }
        else if (ThisLevel < 241)
        {
            speed = 81;
            AreaCount = 14;
        }
        else if (ThisLevel < 251)
        {
            speed = 83;
            AreaCount = 14;
        }
        else if (ThisLevel < 261)
        {
            speed = 85;
            AreaCount = 14;
        }
        else if (ThisLevel < 271)
        {
            speed = 87;
            AreaCount = 14;
        }
        else if (ThisLevel < 281)
        {
            speed = 89;
            AreaCount = 14;
        }
        else if (ThisLevel < 291)
        {
            speed = 91;
            AreaCount = 14;
        }
        else if (ThisLevel < 301)
        {
            speed = 93;
            AreaCount = 14;
        }
        else if (ThisLevel < 311)
        {
            speed = 94;
            AreaCount = 14;
        }
        else if (ThisLevel < 321)
        {
            speed = 95;
            AreaCount = 14;
        }
        else if (ThisLevel < 331)
        {
            speed = 96;
            AreaCount = 14;
        }
        else if (ThisLevel < 341)
        {
            speed = 97;
            AreaCount = 14;
        }
        else if (ThisLevel < 351)
        {
            speed = 98;
            AreaCount = 14;
        }
        else if (ThisLevel < 361)
        {
            speed = 99;
            AreaCount = 14;
        }
        else if (ThisLevel < 371)
        {
            speed = 100;
            AreaCount = 14;
        }
        else if (ThisLevel < 381)
        {
            speed = 103;
            AreaCount = 14;
        }
        else if (ThisLevel < 391)
        {
            speed = 107;
            AreaCount = 14;
        }
        else if (ThisLevel < 401)
        {
            speed = 110;
            AreaCount = 14;
        }
        else if (ThisLevel < 411)
        {
            speed = 113;
            AreaCount = 14;
        }
        else if (ThisLevel < 421)
        {
            speed = 117;
            AreaCount = 14;
        }
        else if (ThisLevel < 431)
        {
            speed = 120;
            AreaCount = 14;
        }
        else if (ThisLevel < 441)
        {
            speed = 123;
            AreaCount = 14;
        }
        else if (ThisLevel < 451)
        {
            speed = 125;
            AreaCount = 14;
        }
        else if (ThisLevel < 461)
        {
            speed = 128;
            AreaCount = 14;
        }
        else if (ThisLevel < 471)
        {
            speed = 131;
            AreaCount = 14;
        }
        else if (ThisLevel < 481)
        {
            speed = 133;
            AreaCount = 14;
        }
        else if (ThisLevel < 491)
        {
            speed = 135;
            AreaCount = 14;
        }
        else if (ThisLevel < 501)
        {
            speed = 150;
            AreaCount = 14;
        }

        // Any positive level contains at least one digit, so exactly one branch runs and TwoWay is
        // always true. The offsets for 7 and 8 are negative, which makes those levels start
        // turning the other way. For example, level 88 has base 52, contains none of 1 to 7 but
        // does contain 8, so its speed is -200+52 = -148.
        if (ThisLevel.ToString().Contains("1"))
        {
            CreateLevel(AreaCount, Letters, 100 + speed, true);
        }
        else if (ThisLevel.ToString().Contains("2"))
        {
            CreateLevel(AreaCount, Letters, 120 + speed, true);
        }
        else if (ThisLevel.ToString().Contains("3"))
        {
            CreateLevel(AreaCount, Letters, 135+speed, true);
        }
        else if (ThisLevel.ToString().Contains("4"))
        {
            CreateLevel(AreaCount, Letters, 150+speed, true);
        }
        else if (ThisLevel.ToString().Contains("5"))
        {
            CreateLevel(AreaCount, Letters, 175 + speed, true);
        }
        else if (ThisLevel.ToString().Contains("6"))
        {
            CreateLevel(AreaCount, Letters, 200 + speed, true);
        }
        else if (ThisLevel.ToString().Contains("7"))
        {
            CreateLevel(AreaCount, Letters, -180 + speed, true);
        }
        else if (ThisLevel.ToString().Contains("8"))
        {
            CreateLevel(AreaCount, Letters, -200 + speed, true);
        }
        else if (ThisLevel.ToString().Contains("9"))
        {
            CreateLevel(AreaCount, Letters, 200 + speed, true);
        }
        else if (ThisLevel.ToString().Contains("0"))
        {
            CreateLevel(AreaCount, Letters, 225 + speed, true);
        }
        // The level is built before the game panel is shown. Afterwards, the tap counter is reset,
        // the circle is released and tapping is allowed for the new round.
        GameArea.SetActive(true);
        MainmenuArea.SetActive(false);
        TapArea.instance.TapCount = 0;
        Circle.instance.isStop = false;
        TapArea.instance.PermissionForTap = true; 
    }
    /// <summary>
    /// Application.Quit has no effect inside the editor, only in a built player.
    /// </summary>
    public void Close()
    {
        Application.Quit();
    }
    /// <summary>
    /// Opens a market: URI, which the Play Store app handles on Android devices.
    /// </summary>
    public void InfoButton()
    {
        Application.OpenURL("market://search?q=pub:Northwind Studio");
    }
	/// <summary>
	/// Calls through PlayGamesPlatform.Instance, so it depends on Activate having already run in
	/// Start.
	/// </summary>
	public void RankButton()
	{
		GooglePlayGames.PlayGamesPlatform.Instance.ShowLeaderboardUI("YOUR_LEADERBOARD_ID");

	}
    /// <summary>
    /// Flips "isMusic" between 0 (on, opaque icon, volume 0.4) and 1 (muted, alpha 130, volume 0).
    /// The new value is saved, so Start restores the same state on the next launch.
    /// </summary>
    public void SoundButton()
    {
		if (PlayerPrefs.GetInt ("isMusic") == 0) {
			PlayerPrefs.SetInt ("isMusic", 1);
			SoundImage.color = new Color32 (255, 255, 255, 130);
			BackgroundMusics.instance._audio.volume = 0.0f;
		} else {
			PlayerPrefs.SetInt ("isMusic", 0);
			SoundImage.color = new Color32 (255, 255, 255, 255);
			BackgroundMusics.instance._audio.volume = 0.4f;
		}

    }
    /// <summary>
    /// Hands the store page address to the Android plugin's text-share call.
    /// </summary>
    public void ShareButton()
    {
        string url = "https://play.google.com/store/apps/details?id=com.fenrotec.changable";
        AndroidPlugin.instance.ShareText(url);
    }

    public void RateButton()
    {
        Application.OpenURL("market://details?id=com.fenrotec.changable");
    }

    /// <summary>
    /// Runs each frame to convert the Center's rotation into Rank. With n segments of width 360/n,
    /// the result equals (n - floor(angle / width)) mod n. For example, with 5 segments and an
    /// angle of 150: 150/72 gives 2, and 5-2 = 3, which matches the 144-216 range. Each count block
    /// returns once it has finished, so only one table is consulted per frame.
    /// </summary>
    private void Update()
    {
        if (AreaCount > 1)
        {
           
                // Read once per frame so that all the comparisons below test the same value.
                float CenterAngel = GetAngle();
            // Three segments of 120 degrees each. For example, an angle of 200 falls in 120-240
            // and gives Rank 2.
            if (AreaCount == 3)
            {
                if (CenterAngel >= 0 && CenterAngel < 120)
                {
                    Rank = 0;
                }
                else if (CenterAngel >= 120 && CenterAngel < 240)
                {
                    Rank = 2;
                }
                else if (CenterAngel >= 240 && CenterAngel < 360)
                {
                    Rank = 1;
                }
                return;

            }
            if (AreaCount == 4)
            {
                if (CenterAngel >= 0 && CenterAngel < 90)
                {
                    Rank = 0;
                }
                else if (CenterAngel >= 90 && CenterAngel < 180)
                {
                    Rank = 3;
                }
                else if (CenterAngel >= 180 && CenterAngel < 270)
                {
                    Rank = 2;
                }
                else if (CenterAngel >= 270 && CenterAngel < 360)
                {
                    Rank = 1;
                }
                return;

            }
            if (AreaCount == 5)
            {
                if (CenterAngel >= 0 && CenterAngel < 72)
                {
                    Rank = 0;
                }
                else if (CenterAngel >= 72 && CenterAngel < 144)
                {
                    Rank = 4;
                }
                else if (CenterAngel >= 144 && CenterAngel < 216)
                {
                    Rank = 3;
                }
                else if (CenterAngel >= 216 && CenterAngel < 288)
                {
                    Rank = 2;
                }
                else if (CenterAngel >= 288 && CenterAngel < 360)
                {
                    Rank = 1;
                }
                return;

            }
            if (AreaCount == 6)
            {
                if (CenterAngel >= 0 && CenterAngel < 60)
                {
                    Rank = 0;
                }
                else if (CenterAngel >= 60 && CenterAngel < 120)
                {
                    Rank = 5;
                }
                else if (CenterAngel >= 120 && CenterAngel < 180)
                {
                    Rank = 4;
                }
                else if (CenterAngel >= 180 && CenterAngel < 240)
                {
                    Rank = 3;
                }
                else if (CenterAngel >= 240 && CenterAngel < 300)
                {
                    Rank = 2;
                }
                else if (CenterAngel >= 300 && CenterAngel < 360)
                {
                    Rank = 1;
                }
                return;

            }
            // Here the bounds are written as rounded multiples of 51.5, for example 103 and 154.5,
            // rather than the exact multiples of 360/7.
            if (AreaCount == 7)
            {
                if (CenterAngel >= 0 && CenterAngel < 51.5f)
                {
                    Rank = 0;
                }
                else if (CenterAngel >= 51.5f && CenterAngel < 103)
                {
                    Rank = 6;
                }
                else if (CenterAngel >= 103 && CenterAngel < 154.5f)
                {
                    Rank = 5;
                }
                else if (CenterAngel >= 154.5f && CenterAngel < 206)
                {
                    Rank = 4;
                }
                else if (CenterAngel >= 206 && CenterAngel < 257.5f)
                {
                    Rank = 3;
                }
                else if (CenterAngel >= 257.5f && CenterAngel < 309)
                {
                    Rank = 2;
                }
                else if (CenterAngel >= 309 && CenterAngel < 360)
                {
                    Rank = 1;
                }
                return;

            }
            if (AreaCount == 8)
            {
                if (CenterAngel >= 0 && CenterAngel < 45)
                {
                    Rank = 0;
                }
                else if (CenterAngel >= 45 && CenterAngel < 90)
                {
                    Rank = 7;
                }
                else if (CenterAngel >= 90 && CenterAngel < 135)
                {
                    Rank = 6;
                }
                else if (CenterAngel >= 135 && CenterAngel < 180)
                {
                    Rank = 5;
                }
                else if (CenterAngel >= 180 && CenterAngel < 225)
                {
                    Rank = 4;
                }
                else if (CenterAngel >= 225 && CenterAngel < 270)
                {
                    Rank = 3;
                }

                else if (CenterAngel >= 270 && CenterAngel < 315)
                {
                    Rank = 2;
                }
                else if (CenterAngel >= 315 && CenterAngel < 360)
                {
                    Rank = 1;
                }
                return;

            }
            if (AreaCount == 9)
            {
                if (CenterAngel >= 0 && CenterAngel < 40)
                {
                    Rank = 0;
                }
                else if (CenterAngel >= 40 && CenterAngel < 80)
                {
                    Rank = 8;
                }
                else if (CenterAngel >= 80 && CenterAngel < 120)
                {
                    Rank = 7;
                }
                else if (CenterAngel >= 120 && CenterAngel < 160)
                {
                    Rank = 6;
                }
                else if (CenterAngel >= 160 && CenterAngel < 200)
                {
                    Rank = 5;
                }
                else if (CenterAngel >= 200 && CenterAngel < 240)
                {
                    Rank = 4;
                }

                else if (CenterAngel >= 240 && CenterAngel < 280)
                {
                    Rank = 3;
                }
                else if (CenterAngel >= 280 && CenterAngel < 320)
                {
                    Rank = 2;
                }
                else if (CenterAngel >= 320 && CenterAngel < 360)
                {
                    Rank = 1;
                }
                return;

            }
            if (AreaCount == 10)
            {
                if (CenterAngel >= 0 && CenterAngel < 36)
                {
                    Rank = 0;
                }
                else if (CenterAngel >= 36 && CenterAngel < 72)
                {
                    Rank = 9;
                }
                else if (CenterAngel >= 72 && CenterAngel < 108)
                {
                    Rank = 8;
                }
                else if (CenterAngel >= 108 && CenterAngel < 144)
                {
                    Rank = 7;
                }
                else if (CenterAngel >= 144 && CenterAngel < 180)
                {
                    Rank = 6;
                }
                else if (CenterAngel >= 180 && CenterAngel < 216)
                {
                    Rank = 5;
                }

                else if (CenterAngel >= 216 && CenterAngel < 252)
                {
                    Rank = 4;
                }
                else if (CenterAngel >= 252 && CenterAngel < 288)
                {
                    Rank = 3;
                }
                else if (CenterAngel >= 288 && CenterAngel < 324)
                {
                    Rank = 2;
                }
                else if (CenterAngel >= 324 && CenterAngel < 360)
                {
                    Rank = 1;
                }
                return;

            }
            // Here the bounds are rounded multiples of 360/11, which is about 32.72.
            if (AreaCount == 11)
            {
                if (CenterAngel >= 0 && CenterAngel < 32.72f)
                {
                    Rank = 0;
                }
                else if (CenterAngel >= 32.72f && CenterAngel < 65.45f)
                {
                    Rank = 10;
                }
                else if (CenterAngel >= 65.45f && CenterAngel < 98.17f)
                {
                    Rank = 9;
                }
                else if (CenterAngel >= 98.17f && CenterAngel < 130.89f)
                {
                    Rank = 8;
                }
                else if (CenterAngel >= 130.89f && CenterAngel < 163.61f)
                {
                    Rank = 7;
                }
                else if (CenterAngel >= 163.61f && CenterAngel < 196.33f)
                {
                    Rank = 6;
                }

                else if (CenterAngel >= 196.33f && CenterAngel < 229.05f)
                {
                    Rank = 5;
                }
                else if (CenterAngel >= 229.05f && CenterAngel < 261.8f)
                {
                    Rank = 4;
                }
                else if (CenterAngel >= 261.8f && CenterAngel < 294.52f)
                {
                    Rank = 3;
                }
                else if (CenterAngel >= 294.52f && CenterAngel < 327.24f)
                {
                    Rank = 2;
                }
                else if (CenterAngel >= 327.24f && CenterAngel < 360)
                {
                    Rank = 1;
                }
                return;

            }
            if (AreaCount == 12)
            {
                if (CenterAngel >= 0 && CenterAngel < 30)
                {
                    Rank = 0;
                }
                else if (CenterAngel >= 30f && CenterAngel < 60f)
                {
                    Rank = 11;
                }
                else if (CenterAngel >= 60 && CenterAngel < 90)
                {
                    Rank = 10;
                }
                else if (CenterAngel >= 90 && CenterAngel < 120)
                {
                    Rank = 9;
                }
                else if (CenterAngel >= 120 && CenterAngel < 150)
                {
                    Rank = 8;
                }
                else if (CenterAngel >= 150 && CenterAngel < 180)
                {
                    Rank = 7;
                }
                else if (CenterAngel >= 180 && CenterAngel < 210)
                {
                    Rank = 6;
                }

                else if (CenterAngel >= 210 && CenterAngel < 240)
                {
                    Rank = 5;
                }
                else if (CenterAngel >= 240 && CenterAngel < 270)
                {
                    Rank = 4;
                }
                else if (CenterAngel >= 270 && CenterAngel < 300)
                {
                    Rank = 3;
                }
                else if (CenterAngel >= 300 && CenterAngel < 330)
                {
                    Rank = 2;
                }
                else if (CenterAngel >= 330 && CenterAngel < 360)
                {
                    Rank = 1;
                }
                return;

            }
            // Here the bounds are rounded multiples of 360/13, which is about 27.692. For example,
            // an angle of 100 lies in 83.076-110.768 and gives Rank 10.
            if (AreaCount == 13)
            {
                if (CenterAngel >= 0 && CenterAngel < 27.692f)
                {
                    Rank = 0;
                }
                else if (CenterAngel >= 27.692f && CenterAngel < 55.384f)
                {
                    Rank = 12;
                }
                else if (CenterAngel >= 55.384f && CenterAngel < 83.076f)
                {
                    Rank = 11;
                }
                else if (CenterAngel >= 83.076f && CenterAngel < 110.768f)
                {
                    Rank = 10;
                }
                else if (CenterAngel >= 110.768f && CenterAngel < 138.46f)
                {
                    Rank = 9;
                }
                else if (CenterAngel >= 138.46f && CenterAngel < 166.152f)
                {
                    Rank = 8;
                }
                else if (CenterAngel >= 166.152f && CenterAngel < 193.844f)
                {
                    Rank = 7;
                }
                else if (CenterAngel >= 193.844f && CenterAngel < 221.536f)
                {
                    Rank = 6;
                }

                else if (CenterAngel >= 221.536f && CenterAngel < 249.228f)
                {
                    Rank = 5;
                }
                else if (CenterAngel >= 249.228f && CenterAngel < 276.92f)
                {
                    Rank = 4;
                }
                else if (CenterAngel >= 276.92f && CenterAngel < 304.612f)
                {
                    Rank = 3;
                }
                else if (CenterAngel >= 304.612f && CenterAngel < 332.304f)
                {
                    Rank = 2;
                }
                else if (CenterAngel >= 332.304f && CenterAngel < 360)
                {
                    Rank = 1;
                }
                return;

            }
            // Here the bounds are rounded multiples of 360/14, which is about 25.714. Note that
            // the eighth bound is written as 179.998.
            if (AreaCount == 14)
            {
                if (CenterAngel >= 0 && CenterAngel < 25.714f)
                {
                    Rank = 0;
                }
                else if (CenterAngel >= 25.714f && CenterAngel < 51.428f)
                {
                    Rank = 13;
                }
                else if (CenterAngel >= 51.428f && CenterAngel < 77.142f)
                {
                    Rank = 12;
                }
                else if (CenterAngel >= 77.142f && CenterAngel < 102.856f)
                {
                    Rank = 11;
                }
                else if (CenterAngel >= 102.856f && CenterAngel < 128.57f)
                {
                    Rank = 10;
                }
                else if (CenterAngel >= 128.57f && CenterAngel < 154.284f)
                {
                    Rank = 9;
                }
                else if (CenterAngel >= 154.284f && CenterAngel < 179.998f)
                {
                    Rank = 8;
                }
                else if (CenterAngel >= 179.998f && CenterAngel < 205.712f)
                {
                    Rank = 7;
                }

                else if (CenterAngel >= 205.712f && CenterAngel < 231.426f)
                {
                    Rank = 6;
                }
                else if (CenterAngel >= 231.426f && CenterAngel < 257.14f)
                {
                    Rank = 5;
                }
                else if (CenterAngel >= 257.14f && CenterAngel < 282.854f)
                {
                    Rank = 4;
                }
                else if (CenterAngel >= 282.854f && CenterAngel < 308.568f)
                {
                    Rank = 3;
                }
                else if (CenterAngel >= 308.568f && CenterAngel < 334.282f)
                {
                    Rank = 2;
                }
                else if (CenterAngel >= 334.282f && CenterAngel < 360)
                {
                    Rank = 1;
                }
                return;

            }
        }
    }

    /// <summary>
    /// When the Center's z Euler angle lies between 0 and 360 inclusive, it is returned unchanged.
    /// Update relies on that range for its tables.
    /// </summary>
    private float GetAngle()
    {
        if (Center.rotation.eulerAngles.z >= 0)
        {
            if (Center.rotation.eulerAngles.z <= 360)
            {
                return Center.rotation.eulerAngles.z;
            }
        }
        if (Center.rotation.eulerAngles.z < 0)
        {
            if (Center.rotation.eulerAngles.z > -180)
            {
                return 180 + Mathf.Abs(Center.rotation.eulerAngles.z);
            }
        }
        return Center.rotation.eulerAngles.z;
    }

    /// <summary>
    /// Builds a wheel of _AreaCount segments turning at RotateSpeed. The steps are: pick distinct
    /// symbols, spawn and rotate one Line per segment, fill and shuffle the bottom slots, then
    /// remove the slots that are not needed. The method expects BottomTextsArea to contain fourteen
    /// slots, indexed 0 to 13.
    /// </summary>
    public void CreateLevel(int _AreaCount,string[] Letters,int RotateSpeed,bool TwoWay)
    {
        // For example, 5 segments give a width of 72 degrees, and 14 segments give about 25.714.
        _angle = 360f / _AreaCount;
        if (TwoWay)
        {
            // Schedules ReverseCircle every 4.5 seconds, starting 4.5 seconds from now. Because
            // the call is made by name, renaming ReverseCircle would silently stop the reversal.
            // Calling CreateLevel again adds a second repeating call alongside the first.
            InvokeRepeating("ReverseCircle", 4.5f, 4.5f);
           
        }

        

        // Draws by rejection: an index whose symbol has already been taken is redrawn until a free
        // one turns up. The result is _AreaCount distinct symbols, whose order gives the wheel
        // order.
        System.Random r = new System.Random();
        List<string> AreaTexts = new List<string>();
        for (int i = 0; i < _AreaCount; i++)
        {
            int random = r.Next(0,Letters.Length);
            while (AreaTexts.Contains(Letters[random]))
            {
                random = r.Next(0, Letters.Length);
            }
            AreaTexts.Add(Letters[random]);
        }

        

        for (int i = 0; i < _AreaCount; i++)
        {
            // Each copy first takes the prefab's parent, position, rotation and scale. Its
            // rotation is then overwritten with i times the segment width plus the layout offset.
            GameObject gO = Instantiate(Line_Prefab);
            EqualTransform(gO.transform,Line_Prefab.transform);
            
            // For example, with 4 segments the offset is 0, so the lines sit at 0, 90, 180 and 270
            // degrees.
            gO.transform.rotation = Quaternion.Euler(0, 0, i * _angle + GetExtraAngel(_AreaCount));
            // Turns the first child half a segment further. With 4 segments that is 45 degrees,
            // which places the child midway between two lines.
            gO.transform.GetChild(0).localRotation = Quaternion.Euler(0, 0,_angle/2);
            gO.GetComponent<Line>()._Letter.GetComponent<Text>().text = AreaTexts[i];
            // Every Line and the circle receive the same speed. The circle's value is simply
            // rewritten with the same number on each pass.
            gO.GetComponent<Line>().Speed = RotateSpeed;
            _Circle.Speed = RotateSpeed;
            // Looks the child up by the name "FilledImage", so that name must match the prefab's
            // hierarchy.
            FilledAreas.Add(gO.transform.FindChild("FilledImage").GetComponent<Image>());
            gO.SetActive(true);
          

            // The index after '*' is the segment's position around the wheel. Later it becomes the
            // Code of the bottom slot that shows the same symbol.
            texts_codes.Add(AreaTexts[i]+"*"+i);

        }

        System.Random rnd = new System.Random();
        // Sorting by random keys shuffles the pairs, so the bottom order differs from the wheel
        // order. Each bottom slot i then receives the symbol and the parsed index of the i-th
        // shuffled pair.
        texts_codes = texts_codes.OrderBy(x => rnd.Next()).ToList();
        for (int i = 0; i < texts_codes.Count; i++)
        {
            BottomTextsArea.GetChild(i).GetChild(0).GetComponent<Text>().text =  texts_codes[i].Split(new char[] { '*' })[0];
            BottomTextsArea.GetChild(i).GetComponent<Poss>().Code = int.Parse(texts_codes[i].Split(new char[] { '*' })[1]);


        }



        // Removes the slots from index _AreaCount up to 13, which leaves exactly one slot per
        // segment. The deletions run from index 13 downward, and Unity's Destroy only takes effect
        // at the end of the frame, so each GetChild index still points at the intended slot. With
        // 14 segments, no slot is removed.
        if (_AreaCount == 3)
        {
                Destroy(BottomTextsArea.GetChild(13).gameObject);
                Destroy(BottomTextsArea.GetChild(12).gameObject);
                Destroy(BottomTextsArea.GetChild(11).gameObject);
                Destroy(BottomTextsArea.GetChild(10).gameObject);
                Destroy(BottomTextsArea.GetChild(9).gameObject);
                Destroy(BottomTextsArea.GetChild(8).gameObject);
                Destroy(BottomTextsArea.GetChild(7).gameObject);
                Destroy(BottomTextsArea.GetChild(6).gameObject);
                Destroy(BottomTextsArea.GetChild(5).gameObject);
                Destroy(BottomTextsArea.GetChild(4).gameObject);
                Destroy(BottomTextsArea.GetChild(3).gameObject);


        }
        else if (_AreaCount == 4)
        {
            Destroy(BottomTextsArea.GetChild(13).gameObject);
            Destroy(BottomTextsArea.GetChild(12).gameObject);
            Destroy(BottomTextsArea.GetChild(11).gameObject);
            Destroy(BottomTextsArea.GetChild(10).gameObject);
            Destroy(BottomTextsArea.GetChild(9).gameObject);
            Destroy(BottomTextsArea.GetChild(8).gameObject);
            Destroy(BottomTextsArea.GetChild(7).gameObject);
            Destroy(BottomTextsArea.GetChild(6).gameObject);
            Destroy(BottomTextsArea.GetChild(5).gameObject);
            Destroy(BottomTextsArea.GetChild(4).gameObject);

        }
        else if (_AreaCount == 5)
        {
            Destroy(BottomTextsArea.GetChild(13).gameObject);
            Destroy(BottomTextsArea.GetChild(12).gameObject);
            Destroy(BottomTextsArea.GetChild(11).gameObject);
            Destroy(BottomTextsArea.GetChild(10).gameObject);
            Destroy(BottomTextsArea.GetChild(9).gameObject);
            Destroy(BottomTextsArea.GetChild(8).gameObject);
            Destroy(BottomTextsArea.GetChild(7).gameObject);
            Destroy(BottomTextsArea.GetChild(6).gameObject);
            Destroy(BottomTextsArea.GetChild(5).gameObject);
        }
        else if (_AreaCount == 6)
        {
            Destroy(BottomTextsArea.GetChild(13).gameObject);
            Destroy(BottomTextsArea.GetChild(12).gameObject);
            Destroy(BottomTextsArea.GetChild(11).gameObject);
            Destroy(BottomTextsArea.GetChild(10).gameObject);
            Destroy(BottomTextsArea.GetChild(9).gameObject);
            Destroy(BottomTextsArea.GetChild(8).gameObject);
            Destroy(BottomTextsArea.GetChild(7).gameObject);
            Destroy(BottomTextsArea.GetChild(6).gameObject);
        }
        else if (_AreaCount == 7)
        {
            Destroy(BottomTextsArea.GetChild(13).gameObject);
            Destroy(BottomTextsArea.GetChild(12).gameObject);
            Destroy(BottomTextsArea.GetChild(11).gameObject);
            Destroy(BottomTextsArea.GetChild(10).gameObject);
            Destroy(BottomTextsArea.GetChild(9).gameObject);
            Destroy(BottomTextsArea.GetChild(8).gameObject);
            Destroy(BottomTextsArea.GetChild(7).gameObject);
        }
        else if (_AreaCount == 8)
        {
            Destroy(BottomTextsArea.GetChild(13).gameObject);
            Destroy(BottomTextsArea.GetChild(12).gameObject);
            Destroy(BottomTextsArea.GetChild(11).gameObject);
            Destroy(BottomTextsArea.GetChild(10).gameObject);
            Destroy(BottomTextsArea.GetChild(9).gameObject);
            Destroy(BottomTextsArea.GetChild(8).gameObject);
        }
        else if (_AreaCount == 9)
        {
            Destroy(BottomTextsArea.GetChild(13).gameObject);
            Destroy(BottomTextsArea.GetChild(12).gameObject);
            Destroy(BottomTextsArea.GetChild(11).gameObject);
            Destroy(BottomTextsArea.GetChild(10).gameObject);
            Destroy(BottomTextsArea.GetChild(9).gameObject);
        }
        else if (_AreaCount == 10)
        {
            Destroy(BottomTextsArea.GetChild(13).gameObject);
            Destroy(BottomTextsArea.GetChild(12).gameObject);
            Destroy(BottomTextsArea.GetChild(11).gameObject);
            Destroy(BottomTextsArea.GetChild(10).gameObject);
        }
        else if (_AreaCount == 11)
        {
            Destroy(BottomTextsArea.GetChild(13).gameObject);
            Destroy(BottomTextsArea.GetChild(12).gameObject);
            Destroy(BottomTextsArea.GetChild(11).gameObject);
        }
        else if (_AreaCount == 12)
        {
            Destroy(BottomTextsArea.GetChild(13).gameObject);
            Destroy(BottomTextsArea.GetChild(12).gameObject);
        }
        else if (_AreaCount == 13)
        {
            Destroy(BottomTextsArea.GetChild(13).gameObject);
        }
        else if (_AreaCount == 14)
        {

        }

        




    }
    /// <summary>
    /// Only the circle's speed changes sign here. Each Line keeps the speed it received in
    /// CreateLevel. A speed of 0 is skipped because negating it would change nothing.
    /// </summary>
    public void ReverseCircle()
    { if (_Circle.Speed != 0)
        {
            _Circle.Speed = -_Circle.Speed;
        }
      
    }
    /// <summary>
    /// Adds a fixed rotation to the whole layout for each segment count. Counts of 12 and above,
    /// and any count not listed, get 60. For example, 5 segments with an offset of 20 place the
    /// lines at 20, 92, 164, 236 and 308 degrees.
    /// </summary>
    private float GetExtraAngel(int _count)
    {

        switch (_count)
        {
            case 3:
                return -30;
            case 4:
                return 0;
            case 5:
                return 20;
            case 6:
                return 30;
            case 7:
                return 40;
            case 8:
                return 45;
            case 9:
                return 50;
            case 10:
                return 55;
            case 11:
                return 57;

            default:
                return 60;
        }

    }
    /// <summary>
    /// Copies the parent, world position, rotation and local scale of the second argument onto the
    /// first. The parent is set first, so the scale that follows is applied relative to the new
    /// parent.
    /// </summary>
    public void EqualTransform(Transform From, Transform To)
    {
        From.SetParent(To.parent);
        From.transform.position = To.transform.position;
        From.transform.rotation = To.transform.rotation;
        From.transform.localScale = To.transform.localScale;
    }

}
