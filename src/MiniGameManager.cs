/*
 * Keeps one persistent instance that loads purchase state at startup, and exposes static settings,
 * counters and localized text lists used across mini-games. Start keeps the first instance across
 * scene loads and destroys later ones before they touch any state. The kept instance resets the
 * mood counters, rebuilds the double-coins end time from PlayerPrefs and reads the ad-removal
 * flag. The static Change methods apply clamped gains to ParameterManager values.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class MiniGameManager : MonoBehaviour
{
    private static MiniGameManager miniGameInstance;

    /// <summary>
    /// Caps how many ball and caress mood gains count; each counter resets only when the kept
    /// instance's Start runs.
    /// </summary>
    public static int limitMoodIncreasing = 30;

    private static int ballCollisionCount;
    private static int caressPetCount;

    public static int saveCanvasNumber;

    public static bool doubleGame;
    public static DateTime endingDoubleGameData = new DateTime();

    public static bool disablingAdvertising;

    public static List<string> miniGameText = new List<string>();
    public static List<string> miniGameDescriptions = new List<string>();
    public static List<string> fruitJumpingText = new List<string>();
    public static List<string> exitMenuText = new List<string>();
    public static List<string> needMoneyMenu = new List<string>();

    public static bool gameRestarted = false;

    public static int fruitJumpingGames = 0;
    public static int colorJumpingGames = 0;
    public static int swingJumpingGames = 0;
    public static int snowHopperGames = 0;
    public static int zigZagGames = 0;
    public static int pipesAnimalsGames = 0;

    public static bool fruitJumpingInterstitial = false;
    public static bool colorJumpingInterstitial = false;
    public static bool swingJumpingInterstitial = false;
    public static bool snowHopperInterstitial = false;
    public static bool zigZagInterstitial = false;
    public static bool pipesAnimalsInterstitial = false;

    public static int enableSound;
    public static int enableMusic;
    public static int enableNotification;

    public static DateTime nextInterstitialDate = new DateTime();

    void Start()
    {
        if (miniGameInstance == null)
        {
            miniGameInstance = this;
            DontDestroyOnLoad(gameObject);
        }
        else
        {
            Destroy(gameObject);
            return;
        }

        ballCollisionCount = 0;
        caressPetCount = 0;

        // Components are stored as UTC by SaveEndingDoubleGameData and compared with UTC now. The
        // 1900 defaults give a past date, so with no saved purchase doubleGame is false.
        endingDoubleGameData = new DateTime(PlayerPrefs.GetInt("purchaseDoubleGameYear", 1900),
                                            PlayerPrefs.GetInt("purchaseDoubleGameMonth", 1),
                                            PlayerPrefs.GetInt("purchaseDoubleGameDay", 1),
                                            PlayerPrefs.GetInt("purchaseDoubleGameHour", 1),
                                            PlayerPrefs.GetInt("purchaseDoubleGameMinute", 1),
                                            PlayerPrefs.GetInt("purchaseDoubleGameSecond", 1));

        if (DateTime.Now.ToUniversalTime() < endingDoubleGameData)
        {
            doubleGame = true;
        }
        else
        {
            doubleGame = false;
        }

        // Writes an explicit 0 on first run so the key exists; the read below defaults to 0
        // anyway.
        if (!PlayerPrefs.HasKey("disablingAdvertising"))
        {
            PlayerPrefs.SetInt("disablingAdvertising", 0);
        }

        if (PlayerPrefs.GetInt("disablingAdvertising", 0) == 1)
        {
            disablingAdvertising = true;
        }
        else
        {
            disablingAdvertising = false;
        }
    }

    /// <summary>
    /// Negative amounts become 0 and the float is truncated to int, so 12.9 adds 12.
    /// </summary>
    public static void ChangeCommonCoins(float changeCount)
    {
        if (changeCount < 0)
        {
            changeCount = 0;
        }

        ParameterManager.Coins += (int)changeCount;
    }

    /// <summary>
    /// Each call also costs 5 energy, floored at 0: mood 98 plus 5 gives 100, and energy 3 gives 0.
    /// </summary>
    public static void ChangeCommonMoods(int changeCount)
    {
        if (changeCount < 0)
        {
            changeCount = 0;
        }

        ParameterManager.Mood += changeCount;

        if (ParameterManager.Mood > 100)
        {
            ParameterManager.Mood = 100;
        }

        if (ParameterManager.Energy >= 5)
        {
            ParameterManager.Energy -= 5;
        }
        else
        {
            ParameterManager.Energy = 0;
        }
    }

    /// <summary>
    /// With the default limit of 30, the 31st and later calls do nothing until the counter is
    /// reset.
    /// </summary>
    public static void BallChangeMood(int changeCount)
    {
        if (ballCollisionCount < limitMoodIncreasing)
        {
            ballCollisionCount++;
            if (changeCount < 0)
            {
                changeCount = 0;
            }

            ParameterManager.Mood += changeCount;

            if (ParameterManager.Mood > 100)
            {
                ParameterManager.Mood = 100;
            }
        }
    }

    /// <summary>
    /// Same capped pattern as BallChangeMood, with its own counter.
    /// </summary>
    public static void CaressPetChangeMood(int changeCount)
    {
        if (caressPetCount < limitMoodIncreasing)
        {
            caressPetCount++;

            if (changeCount < 0)
            {
                changeCount = 0;
            }

            ParameterManager.Mood += changeCount;

            if (ParameterManager.Mood > 100)
            {
                ParameterManager.Mood = 100;
            }
        }
    }

    public static void ChangeCommonExperience()
    {
        ParameterManager.IncreaseExperience();
    }

    public static void SaveEndingDoubleGameData()
    {
        // The double-coins period ends seven days from now in UTC, stored as six separate int keys
        // that Start reads back.
        DateTime time = System.DateTime.Now.ToUniversalTime().AddDays(7);

        PlayerPrefs.SetInt("purchaseDoubleGameYear", time.Year);
        PlayerPrefs.SetInt("purchaseDoubleGameMonth", time.Month);
        PlayerPrefs.SetInt("purchaseDoubleGameDay", time.Day);
        PlayerPrefs.SetInt("purchaseDoubleGameHour", time.Hour);
        PlayerPrefs.SetInt("purchaseDoubleGameMinute", time.Minute);
        PlayerPrefs.SetInt("purchaseDoubleGameSecond", time.Second);

        Debug.Log("save: " + time.ToString());
    }

    /// <summary>
    /// Only sets the saved key; the static flag is read from it in Start.
    /// </summary>
    public static void SaveDisablingAdvertising()
    {
        PlayerPrefs.SetInt("disablingAdvertising", 1);
    }
}
