/*
 * Drives the running game through the shared GameTest helpers to check the overlay panels: clothes
 * on the fox, the wardrobe and coin shops, settings, language, reminders, sounds, the mini-game
 * round trip, the exit menu, room decorations and the debug panel. Each test sends text commands
 * to Run (open or close a path, call a method on the object at a path with arguments, wait
 * seconds, move the mouse, press a key, pause, quit). It then reads state back with Find, Get,
 * Text and PlayerPrefs. Printed returns only the output since its last call, so a call whose
 * result is dropped clears earlier output before a step whose sounds are checked.
 */
using System.Globalization;
using System.Linq;
using Spine.Unity;
using UnityEngine;
using UnityEngine.Purchasing;
using UnityEngine.UI;
using Xunit;

public class PanelJobTests : GameTest
{
    /// <summary>
    /// Gives the name of the attachment a Spine skeleton slot shows, or null when the slot is
    /// empty, which is what taking the glasses off must leave.
    /// </summary>
    private static string Attachment(string path, string slot) => Get<SkeletonAnimation>(path).skeleton.FindSlot(slot).Attachment?.Name;

    [Fact]
    public void Job12_TheFoxsLookFollowsStatsAndSavedClothes()
    {
        // The choice must be saved before Launch so that the fox starts out already wearing these
        // glasses.
        PlayerPrefs.SetString("glasses", "glasses_2");
        PlayerPrefs.Save();
        Launch();
        Assert.Equal("glasses_2", Attachment("Room/Fox/Skeleton", "glasses"));

        // Energy at 20 must switch the eyes attachment to its tired variant within half a second.
        ParameterManager.Energy = 20;
        Run("wait 0.5");
        Assert.Equal("eyes_tired", Attachment("Room/Fox/Skeleton", "eyes"));
        Printed();
        // After six seconds of low energy in all, the tired animation must be running and its
        // sound printed.
        Run("wait 5.5");
        Assert.Contains("animation_fox_tired", Get<SkeletonAnimation>("Room/Fox/Skeleton").state.ToString());
        Assert.Contains("♪ foksTiredSound0", Printed());
    }

    [Fact]
    public void Job13_WardrobeBuysWearsTakesOffAndSteps()
    {
        Run("open Canvas/Shop", "open Canvas/Shop/Wardrobe", "wait 0.1");
        Assert.True(Find("Canvas/Shop/Wardrobe/Buy").activeSelf);
        Assert.Equal("100", Text("Canvas/Shop/Wardrobe/Buy/Price"));

        // Buying at 100 from the starting 1000 coins leaves 900. The glasses are marked worn,
        // saved under the glasses key and shown on the skeleton, and TakeOff is offered.
        Run("Canvas/Shop/Wardrobe BuyButton");
        Assert.Equal(900, ParameterManager.Coins);
        Assert.True(Find("Canvas/Shop/Wardrobe/Glasses/glasses_1/Worn").activeSelf);
        Assert.Equal("glasses_1", PlayerPrefs.GetString("glasses"));
        Assert.Equal("glasses_1", Attachment("Room/Fox/Skeleton", "glasses"));
        Assert.True(Find("Canvas/Shop/Wardrobe/TakeOff").activeSelf);

        Run("Canvas/Shop/Wardrobe TakeOffButton");
        Assert.Null(Attachment("Room/Fox/Skeleton", "glasses"));

        // ChangeClothes steps, with the pointer at 900,500, to glasses that must still be opened,
        // so Open and its price show instead of Buy.
        Run("mouse 900 500", "Canvas/Shop/Wardrobe/Glasses ChangeClothes", "wait 1");
        Assert.True(Find("Canvas/Shop/Wardrobe/Open").activeSelf);
        Assert.Equal("100", Text("Canvas/Shop/Wardrobe/Open/Price"));
        // Opening costs another 100, so 900 becomes 800, and stores 2 under the item's own key.
        // After that the item offers Buy.
        Run("Canvas/Shop/Wardrobe OpenButton", "wait 0.04");
        Assert.Equal((800, 2), (ParameterManager.Coins, PlayerPrefs.GetInt("glasses_2")));
        Assert.True(Find("Canvas/Shop/Wardrobe/Buy").activeSelf);
    }

    [Fact]
    public void Job14_CoinShopPricesAndPurchases()
    {
        CultureInfo culture = CultureInfo.CurrentCulture;
        // The price text is formatted when the panel opens, so ru-RU is needed only around the
        // open. The finally block restores the culture even if Run throws, and the shown text
        // still reads in roubles.
        CultureInfo.CurrentCulture = new CultureInfo("ru-RU");
        try
        {
            Run("open Canvas/Shop", "open Canvas/Shop/Coins");
        }
        finally
        {
            CultureInfo.CurrentCulture = culture;
        }
        Assert.Equal("90 RUB", Text("Canvas/Shop/Coins/Pack_1000/Price"));
        Assert.Equal("-10%", Text("Canvas/Shop/Coins/Pack_1000/Sale"));
        // X2 stays hidden while the double game has not been bought.
        Assert.False(Find("Canvas/Shop/Coins/X2").activeSelf);

        // The first click does not pay, so coins stay at 1000. After LetPay(true) the same click
        // completes and adds the pack: 1000 + 1000 = 2000, with the collect sound.
        Run("Canvas/Shop/Coins/Pack_1000 onClick");
        Assert.Equal(1000, ParameterManager.Coins);
        StoreStandIn.LetPay(true);
        Run("Canvas/Shop/Coins/Pack_1000 onClick", "wait 0.1");
        Assert.Equal(2000, ParameterManager.Coins);
        Assert.Contains("♪ collectCoinsSound0", Printed());

        // Both one-off buys set flags on MiniGameManager. The ad offer hides at once, but X2 only
        // shows after the panel is closed and opened again.
        Run("Canvas/Shop/Coins/DisablingAdvertising onClick", "Canvas/Shop/Coins/DoubleGame onClick");
        Assert.True(MiniGameManager.disablingAdvertising && MiniGameManager.doubleGame);
        Assert.False(Find("Canvas/Shop/Coins/DisablingAdvertising").activeSelf);
        Run("close Canvas/Shop/Coins", "open Canvas/Shop/Coins");
        Assert.True(Find("Canvas/Shop/Coins/X2").activeSelf);
    }

    [Fact]
    public void Job15_SettingsToggleSoundMusicAndNotifications()
    {
        // Each Enable call toggles its setting. From the default on, one call each turns sound and
        // music off, greys the button, saves 0 and mutes the soundtrack.
        Run("Canvas/SettingsManager EnableSounds", "Canvas/SettingsManager EnableMusic");
        Assert.Equal(Color.grey, Get<Image>("Canvas/Settings/Sound").color);
        Assert.Equal(0, PlayerPrefs.GetInt("enableSound"));
        Assert.Equal(0f, Get<AudioSource>("ProjectManagers/SoundtrackScript").volume);

        // Pausing schedules reminders. Turning notifications off then clears every pending one and
        // drops the OneSignal subscription.
        Run("pause");
        Assert.NotEmpty(AndroidNotification.pending);
        Run("Canvas/SettingsManager EnableNotification");
        Assert.Empty(AndroidNotification.pending);
        Assert.False(OneSignal.subscribed);
    }

    [Fact]
    public void Job16_LanguageFromSystemThenTheFlagSwitchesIt()
    {
        CultureInfo culture = CultureInfo.CurrentUICulture;
        // Only the UI culture is set, and only around Launch, because the language is picked from
        // the system at startup. The Russian label and its spacing must outlast the restore.
        CultureInfo.CurrentUICulture = new CultureInfo("ru-RU");
        try
        {
            Launch();
        }
        finally
        {
            CultureInfo.CurrentUICulture = culture;
        }
        Run("open Canvas/Shop");
        Assert.Equal("Еда", Text("Canvas/Shop/Header/Label"));
        Assert.Equal(-140f, Get<HorizontalLayoutGroup>("Canvas/Shop/Header").spacing);

        // The flag switches to English. The label, the flag sprite, the saved languageId and the
        // id the notification code uses all change together, and the header spacing follows the
        // language.
        Run("Canvas/LanguageButton switchButton");
        Assert.Equal("Food", Text("Canvas/Shop/Header/Label"));
        Assert.Equal("flag_en_US", Get<Image>("Canvas/LanguageButton").sprite.name);
        Assert.Equal(1, PlayerPrefs.GetInt("languageId"));
        Assert.Equal(1, NotifyController.languageID);
        Assert.Equal(-100f, Get<HorizontalLayoutGroup>("Canvas/Shop/Header").spacing);
    }

    [Fact]
    public void Job17_PauseSchedulesRemindersAndAStartClearsThem()
    {
        // Reminder ids are a base per kind plus the language id. With languageID 1 the ids are
        // 101, 301, 401, 501, 601 and 701.
        int lang = NotifyController.languageID;
        Run("pause");
        Assert.Equal(new[] { 100, 300, 400, 500, 600, 700 }.Select(id => id + lang), AndroidNotification.pending.Keys.OrderBy(id => id));
        // Reminder 100 takes its title from entry 1 of the localized titles, and reminder 600
        // takes its text from entry 6.
        Assert.Equal(LanguageManager.textContainer.localNotificationTitles[1], AndroidNotification.pending[100 + lang].title);
        Assert.Equal(LanguageManager.textContainer.localNotificationTexts[6], AndroidNotification.pending[600 + lang].message);

        Run("quit");
        Printed();
        // A fresh start must cancel every reminder scheduled at pause and log each one, leaving
        // none pending.
        Launch();
        string start = Printed();
        Assert.All(new[] { 100, 300, 400, 500, 600, 700 }, id => Assert.Contains("notification " + (id + lang) + " cancelled", start));
        Assert.Empty(AndroidNotification.pending);
    }

    [Fact]
    public void Job18_SoundsPlayOnlyWithSoundOn()
    {
        Run("open Canvas/Shop", "Canvas/Shop/Food/Fruit/Apple Click");
        Assert.Contains("♪ buyingSound0", Printed());

        // With sound turned off the second apple still counts, making 2 in stock, but nothing with
        // a note sign is printed.
        Run("Canvas/SettingsManager EnableSounds", "Canvas/Shop/Food/Fruit/Apple Click");
        Assert.Equal(2, PlayerPrefs.GetInt("Apple"));
        Assert.DoesNotContain("♪", Printed());
    }

    [Fact]
    public void Job19_MiniGamesMenuGameScreenAndWayBack()
    {
        // Play swaps the room and settings button for the mini-game menu, and the menu shows the
        // 1000 coins.
        Run("Canvas/PlayButton ClickPlayRoomButton");
        Assert.True(Find("Canvas/MiniGames").activeSelf);
        Assert.False(Find("Room").activeSelf || Find("Canvas/SettingsButton").activeSelf);
        Assert.Equal("1000", Text("Canvas/MiniGames/coinCount"));

        Run("Canvas/MiniGames/FruitJumping LoadScene 1", "wait 0.1");
        Assert.Equal("1", Text("Game/level"));
        // With 40 round coins and doubleGame on, two SetDoubleCoins calls credit only once: 1000 +
        // 40 = 1040. The screen shows the doubled 80.
        ScoresObserver.coins = 40;
        MiniGameManager.doubleGame = true;
        Run("Game SetDoubleCoins", "Game SetDoubleCoins");
        Assert.Equal(1040, ParameterManager.Coins);
        Assert.Equal("80", Text("Game/coins"));
        // Experience filled during the game must bring up LevelUp on the menu after Back.
        ParameterManager.Experience = ParameterManager.MaxExperience;
        Run("wait 0.04");

        // Back returns to the menu, not the room, and resets the round coins to 0. Exactly one
        // MainSoundManager must remain after the scene comes back.
        Run("Game/Back onClick", "wait 0.1");
        Assert.True(Find("Canvas/MiniGames").activeSelf);
        Assert.False(Find("Room").activeSelf);
        Assert.True(Find("Canvas/LevelUp").activeSelf);
        Assert.Equal(0, ScoresObserver.coins);
        Assert.Single(Object.FindObjectsOfType<MainSoundManager>());
    }

    [Fact]
    public void Job19_TheRoomComesBackWholeAfterAMiniGame()
    {
        // After a full round trip the room must be back in its day state, and the settings and
        // debug panels must still respond.
        Run("Canvas/PlayButton ClickPlayRoomButton", "Canvas/MiniGames/FruitJumping LoadScene 1", "Game/Back onClick", "Canvas/MiniGames/Back onClick");
        Assert.True(Find("Room/Day").activeSelf && Find("Canvas/SleepButton").activeSelf);
        Assert.False(Find("Room/Night").activeSelf || Find("Canvas/WakeButton").activeSelf);

        Run("Canvas/SettingsManager EnableSounds");
        Assert.Equal(Color.grey, Get<Image>("Canvas/Settings/Sound").color);
        // The second toggle turns sound back on, so the tired sound caused by TestEnergy 80 over
        // ten seconds is printed.
        Run("Canvas/SettingsManager EnableSounds", "open Canvas/Debug", "Canvas/Debug TestEnergy 80", "wait 10");
        Assert.Contains("♪ foksTiredSound0", Printed());
    }

    [Fact]
    public void Job20_EscapeOpensTheExitMenuBackResumesExitQuits()
    {
        // Escape opens the exit menu, freezes time and hides the fox. ApplicationExitPause false
        // undoes all three, and ExitApplication sets EngineLoop.Quitting.
        Run("key Escape");
        Assert.True(Find("Canvas/ExitMenu").activeSelf);
        Assert.Equal(0f, Time.timeScale);
        Assert.False(Find("Room/Fox").activeSelf);
        Assert.Equal("Exit", Text("Canvas/ExitMenu/Title"));

        Run("Canvas ApplicationExitPause false");
        Assert.Equal(1f, Time.timeScale);
        Assert.True(Find("Room/Fox").activeSelf && !Find("Canvas/ExitMenu").activeSelf);

        Run("Canvas ExitApplication");
        Assert.True(EngineLoop.Quitting);
    }

    [Fact]
    public void Job21_CloudsDriftAndWrapBarIconsHideAndPulse()
    {
        Transform cloud = Find("Room/Cloud1").transform;
        // A cloud at -599 that drifts for 0.2 s wraps past the edge and must land between 590 and
        // 600.
        cloud.localPosition = new Vector3(-599f, 0f, 0f);
        Run("wait 0.2");
        Assert.InRange(cloud.localPosition.x, 590f, 600f);

        // The mood icon is fully transparent while the shop is open and opaque again once it
        // closes.
        Run("open Canvas/Shop");
        Assert.Equal(0f, Get<Image>("Canvas/Bar/MoodIcon").color.a);
        Run("close Canvas/Shop");
        Assert.True(Get<Image>("Canvas/Bar/MoodIcon").color.a >= 1f);

        // A rise in mood must set the icon animator's Increase flag within a couple of frames.
        ParameterManager.Mood += 5;
        Run("wait 0.02");
        Assert.True(Get<Animator>("Canvas/Bar/MoodIcon").GetBool("Increase"));

        // Tilting the room by 30 degrees must leave the fox's world z rotation at 0 to two
        // decimals.
        Find("Room").transform.localRotation = Quaternion.Euler(0f, 0f, 30f);
        Run("wait 0.02");
        Assert.Equal(0f, Find("Room/Fox").transform.rotation.eulerZ, 2);
    }

    [Fact]
    public void Job22_DebugPanelLowersStatsResetsClothesNotifiesCrashesShowsAds()
    {
        Run("open Canvas/Debug");
        // TestMood lowers mood by its argument and stops at zero: 30 - 50 ends at 0.
        ParameterManager.Mood = 30;
        Run("Canvas/Debug TestMood 50");
        Assert.Equal(0f, ParameterManager.Mood);

        PlayerPrefs.SetString("glasses", "glasses_1");
        // ResetAllClothes sets glasses to none and stores 3 under paws_6. MoodNotification
        // schedules reminder 100 with delay 10, and ShowInterst prints the interstitial ad line.
        Run("Canvas/Debug ResetAllClothes", "Canvas/Debug MoodNotification", "Canvas/Debug ShowInterst");
        Assert.Equal("none", PlayerPrefs.GetString("glasses"));
        Assert.Equal(3, PlayerPrefs.GetInt("paws_6"));
        Assert.Equal(10, AndroidNotification.pending[100 + NotifyController.languageID].delay);
        Assert.Contains("ad: interstitial", Printed());

        // The test crash is recorded in EngineLoop.Errors instead of failing the test, and the
        // list is cleared once it has been checked.
        Run("Canvas/Debug CrashMessage");
        Assert.Equal("Crashlytics test crash", Assert.Single(EngineLoop.Errors).Message);
        EngineLoop.Errors.Clear();
    }
}
