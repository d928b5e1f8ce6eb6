/*
 * Drives the running game end to end through the GameTest helpers. Run sends scripted commands
 * (open, close, wait, mouse, quit, pause, or an object path with a method and its arguments), and
 * Get, Find and Text read the scene back. PlayerPrefs and the static managers are set directly
 * before the commands that act on them. Restart quits, wipes the saved prefs, lets a callback
 * write values based on the current time, then relaunches under a chosen UI culture so first-run
 * logic sees them. The asserts rely on launch defaults such as 1000 coins and satiety 55.
 */
using System;
using System.Globalization;
using System.IO;
using System.Linq;
using Spine.Unity;
using UnityEngine;
using UnityEngine.Purchasing;
using Xunit;

/// <summary>The rules that the jobs rest on, a part a test.</summary>
public class RuleTests : GameTest
{
    /// <summary>
    /// Renders the fox skeleton's animation state as text, so a test can check by substring which
    /// animation was queued.
    /// </summary>
    private static string Tracks => Get<SkeletonAnimation>("Room/Fox/Skeleton").state.ToString();

    /// <summary>
    /// Reads the "Indicate" flag on the named bar icon's Animator, which the tests treat as that
    /// stat's warning flash.
    /// </summary>
    private static bool Flashed(string bar) => Get<Animator>("Canvas/Bar/" + bar).GetBool("Indicate");

    private void Restart(Action<DateTime> seed = null, string culture = null)
    {
        Run("quit");
        // Deleting the prefs file and reloading makes the relaunch a first run that sees only what
        // the seed callback writes.
        File.Delete(Prefs);
        PlayerPrefs.Reload();
        // The seed gets the moment before launch, so any times it saves are relative to now.
        seed?.Invoke(DateTime.Now);
        PlayerPrefs.Save();
        CultureInfo ui = CultureInfo.CurrentUICulture;
        // A null culture keeps the current one. The culture is swapped only around Launch, so
        // first-run detection reads it, and it is restored afterwards.
        CultureInfo.CurrentUICulture = new CultureInfo(culture ?? ui.Name);
        Launch();
        CultureInfo.CurrentUICulture = ui;
    }

    [Fact]
    public void ParameterManager_ClampsStatsChargesHealthForLowOnesAndLevelsUpAtTheThreshold()
    {
        // Out-of-range values are written straight to the stats, and a short wait lets the game
        // clamp them to 0..100.
        ParameterManager.Satiety = 150;
        ParameterManager.Mood = -5;
        // One point below the threshold keeps level 1 until the increment further down.
        ParameterManager.Experience = ParameterManager.MaxExperience - 1;
        Run("wait 0.04");
        Assert.Equal(100, ParameterManager.Satiety);
        Assert.Equal(0, ParameterManager.Mood);
        Assert.Equal(1, ParameterManager.Level);

        // Two ticks of 0.001 take health from 100 to 99.998. The range allows one to three ticks'
        // worth of timing slack.
        Run("wait 1");
        // Mood is the one stat under 30: 0.001 a tick, two ticks a second.
        Assert.InRange(ParameterManager.Health, 99.997f, 99.9995f);

        ParameterManager.Experience++;
        Run("wait 0.04");
        Assert.Equal(2, ParameterManager.Level);
        // At level 2 the experience bounds move to 30..80, and the new level is saved to prefs.
        Assert.Equal(30, ParameterManager.MinExperience);
        Assert.Equal(80, ParameterManager.MaxExperience);
        Assert.Equal(2, PlayerPrefs.GetInt("Level"));
    }

    [Fact]
    public void ParameterManager_CatchesUpTheTimeAwayFromAMinuteOn()
    {
        // An hour away is caught up, but 50 seconds is under the one-minute cutoff. For example,
        // 55 − 3600 × 0.005 = 37.
        foreach (int away in new[] { 3600, 50 })
        {
            Restart(now =>
            {
                foreach (string part in new[] { "Year", "Month", "Day", "Hour", "Minute", "Second" })
                {
                    // Each DateTime component is read by reflection using its property name and
                    // saved as an int under that same key.
                    PlayerPrefs.SetInt(part, (int)typeof(DateTime).GetProperty(part).GetValue(now.AddSeconds(-away)));
                }
            });
            // An hour awake at 0.005 satiety a second; under a minute, nothing.
            Assert.InRange(ParameterManager.Satiety, away > 60 ? 36.8f : 54.99f, away > 60 ? 37.2f : 55f);
        }
    }

    [Fact]
    public void NumberFood_EatsFourInARowRefusesTheFifthAndEatsOnTheThirdTry()
    {
        PlayerPrefs.SetInt("Apple", 10);
        PlayerPrefs.SetInt("Banana", 1);
        Run("open Canvas/Feeding");
        string[] feed = { "Canvas/Feeding/Apple OnTriggerStay2D Room/Fox", "Canvas/Feeding/Apple OnMouseUp" };
        // Four feeds in a row eat four apples, taking the stock from 10 to 6.
        for (int i = 0; i < 4; i++)
        {
            Run(feed);
        }
        Assert.Equal(6, PlayerPrefs.GetInt("Apple"));

        // The fifth feed is refused with the refuse animation, and so is the sixth. The seventh,
        // the third try, is eaten (6 to 5).
        Run(feed);
        Assert.Contains("animation_fox_refuse", Tracks);
        Run(feed);
        Assert.Equal(6, PlayerPrefs.GetInt("Apple"));
        Run(feed);
        Assert.Equal(5, PlayerPrefs.GetInt("Apple"));

        // After a banana is offered in between, the next apple is eaten at once (5 to 4).
        Run("Canvas/Feeding ChangeToNextFood", "Canvas/Feeding/Banana OnTriggerStay2D Room/Fox", "Canvas/Feeding/Banana OnMouseUp");
        Run(feed);
        Assert.Equal(4, PlayerPrefs.GetInt("Apple"));

        // Low mood makes the fox refuse food and flashes the mood icon.
        ParameterManager.Mood = 15;
        Run(feed);
        Assert.Equal(4, PlayerPrefs.GetInt("Apple"));
        Assert.True(Flashed("MoodIcon"));
    }

    /// <summary>With two items in stock the panel shows the first, pages forward and back, and wraps both ways.</summary>
    private static void PagesAndWraps(string panel, string kind, string first, string second)
    {
        // Stocks of 1 and 2, so the count label for the second item reads ×2.
        PlayerPrefs.SetInt(first, 1);
        PlayerPrefs.SetInt(second, 2);
        Run("open " + panel, "wait 0.04");
        Assert.True(Find(panel + "/" + first).activeSelf);
        Run($"{panel} ChangeToNext{kind}");
        Assert.True(Find(panel + "/" + second).activeSelf);
        Assert.Equal("×2", Text($"{panel}/{kind.ToLowerInvariant()}Count"));
        // Paging forward from the second item wraps to the first, and paging back from the first
        // wraps to the second, hiding the first.
        Run($"{panel} ChangeToNext{kind}");
        Assert.True(Find(panel + "/" + first).activeSelf);
        Run($"{panel} ChangeToBack{kind}");
        Assert.True(Find(panel + "/" + second).activeSelf);
        Assert.False(Find(panel + "/" + first).activeSelf);
    }

    [Fact]
    public void FoodObserver_WrapsAcrossCategoriesBothWaysAndShowsTheEmptyPlaceholder()
    {
        PagesAndWraps("Canvas/Feeding", "Food", "Bread", "WhiteChocolate");

        // With every stock at zero, the Empty placeholder shows and the name label is blank after
        // a frame.
        PlayerPrefs.SetInt("Bread", 0);
        PlayerPrefs.SetInt("WhiteChocolate", 0);
        Run("wait 0.04");
        Assert.True(Find("Canvas/Feeding/Empty").activeSelf);
        Assert.Equal("", Text("Canvas/Feeding/foodName"));
    }

    [Fact]
    public void PotionObserver_PagesThroughThePotionsInStockBothWaysAndWraps()
    {
        PagesAndWraps("Canvas/Potions", "Potion", "Baby", "SatietySmall");
    }

    [Fact]
    public void Clothes_ShowTheirFourSavedStatesAndPuttingOnDemotesTheWornItem()
    {
        // The item states read back below: 0 is worn, 1 is owned, 2 is open for sale and shows a
        // coin, 3 is locked and shows a lock. Level 5 is enough to unlock glasses_3 but not
        // glasses_4.
        ParameterManager.Level = 5;
        PlayerPrefs.SetString("glasses", "glasses_1");
        PlayerPrefs.SetInt("glasses_1", 0);
        PlayerPrefs.SetInt("glasses_2", 1);
        PlayerPrefs.SetInt("glasses_3", 3);
        PlayerPrefs.SetInt("glasses_4", 3);
        Run("open Canvas/Shop", "open Canvas/Shop/Wardrobe", "wait 0.1");
        string item = "Canvas/Shop/Wardrobe/Glasses/glasses_";
        Assert.True(Find(item + "1/Worn").activeSelf);
        Assert.True(Find("Canvas/Shop/Wardrobe/TakeOff").activeSelf);
        Assert.False(Find(item + "2/Coin").activeSelf || Find(item + "2/Lock").activeSelf);
        // glasses_3 opens at level 5: locked becomes opened, for sale.
        Assert.Equal(2, PlayerPrefs.GetInt("glasses_3"));
        Assert.True(Find(item + "3/Coin").activeSelf);
        Assert.True(Find(item + "4/Lock").activeSelf);
        // The lock label names the level that opens glasses_4.
        Assert.Equal("7 level", Text(item + "4/LevelOpen/Text"));

        // The mouse position decides which glasses ChangeClothes selects, here glasses_2. The wait
        // lets the selection settle before PutOnButton. The previously worn glasses_1 drops back
        // to owned.
        Run("mouse 900 500", "Canvas/Shop/Wardrobe/Glasses ChangeClothes", "wait 1", "Canvas/Shop/Wardrobe PutOnButton");
        Assert.Equal(0, PlayerPrefs.GetInt("glasses_2"));
        Assert.Equal(1, PlayerPrefs.GetInt("glasses_1"));
        Assert.False(Find(item + "1/Worn").activeSelf);
        Assert.Equal("glasses_2", Get<SkeletonAnimation>("Room/Fox/Skeleton").skeleton.FindSlot("glasses").Attachment.Name);
    }

    [Fact]
    public void Shortfall_OpensTheNeedMoneyMenuWithTheMissingCoinsAndTakesNothing()
    {
        // Coins set to exactly the apple price: the purchase goes through, leaves 0 coins and
        // opens no shortfall menu.
        ParameterManager.Coins = ParameterManager.HasFoodToInt("Apple", "coins");
        Run("open Canvas/Shop", "Canvas/Shop/Food/Fruit/Apple Click");
        Assert.Equal(0, ParameterManager.Coins);
        Assert.False(Find("Canvas/NeedMoney").activeSelf);

        // With 20 coins, buying the selected glasses shows a shortfall of 80, and neither the
        // coins nor the item's for-sale state change.
        ParameterManager.Coins = 20;
        Run("open Canvas/Shop/Wardrobe", "wait 0.1", "Canvas/Shop/Wardrobe BuyButton");
        Assert.True(Find("Canvas/NeedMoney").activeSelf);
        Assert.Equal("80", Text("Canvas/NeedMoney/howMuchNotEnaughUI"));
        Assert.Equal("Not enough coins", Text("Canvas/NeedMoney/goShopTextUI"));
        Assert.Equal(20, ParameterManager.Coins);
        Assert.Equal(2, PlayerPrefs.GetInt("glasses_1"));
    }

    [Fact]
    public void NotifyController_TimesRemindersFromTheStatsAndMovesTheNightTo0900()
    {
        // Low hygiene feeds into the reminder times worked out when the game pauses. Reminder 101
        // must be at least 25 × 333.333 ≈ 8333 s away and fall between 09:00 and 22:00, or within
        // 3 s of 09:00. Reminder 401 must not be scheduled.
        ParameterManager.Hygiene = 20;
        Run("pause");
        var mood = AndroidNotification.pending[101];
        DateTime at = DateTime.Now.AddSeconds(mood.delay);
        Assert.True(mood.delay >= (long)(25 * 333.333f) - 2 && (at.Hour >= 9 && at.Hour < 22 || Math.Abs((at - at.Date.AddHours(9)).TotalSeconds) < 3));
        Assert.False(AndroidNotification.pending.ContainsKey(401));

        DateTime tomorrow = DateTime.Today.AddDays(1);
        // Each case gives a due hour after midnight tomorrow and the hour it should be moved to.
        // 09:30 stays, 08:00 moves to 09:00, and 23:00 moves to 09:00 the next day (33 h).
        foreach (var (due, expected) in new[] { (9.5, 9.5), (8.0, 9.0), (23.0, 33.0) })
        {
            long timer = (long)(tomorrow.AddHours(due) - DateTime.Now).TotalSeconds;
            Run($"ProjectManagers/NotifyController CreateNotification 105 {timer} 1 1");
            Assert.InRange(AndroidNotification.pending[105].delay, (tomorrow.AddHours(expected) - DateTime.Now).TotalSeconds - 3, (tomorrow.AddHours(expected) - DateTime.Now).TotalSeconds + 1);
        }
    }

    [Fact]
    public void MiniGameManager_CapsMoodAndEnergyKeepsCoinsAndLimitsEachSession()
    {
        // Mood 80 + 50 caps at 100, energy ends at 0 rather than below it, and a negative coin
        // change leaves the 1000 coins untouched.
        ParameterManager.Mood = 80;
        ParameterManager.Energy = 3;
        MiniGameManager.ChangeCommonMoods(50);
        MiniGameManager.ChangeCommonCoins(-10);
        Assert.Equal(100, ParameterManager.Mood);
        Assert.Equal(0, ParameterManager.Energy);
        Assert.Equal(1000, ParameterManager.Coins);

        ParameterManager.Mood = 0;
        // Forty ball hits and 40 s of petting, starting from mood 0, together leave mood at
        // exactly 60.
        for (int i = 0; i < 40; i++)
        {
            MiniGameManager.BallChangeMood(1);
        }
        Run("Room/Fox OnMouseDown", "wait 40", "Room/Fox OnMouseUp");
        Assert.Equal(60, ParameterManager.Mood, 0);
    }

    [Fact]
    public void MiniGameManager_DoubleCoinsLastUntilTheSavedEnd()
    {
        // The saved end date is one day ahead of or behind the current UTC date, and double coins
        // must be on only in the first case.
        foreach (int days in new[] { 1, -1 })
        {
            Restart(now =>
            {
                DateTime end = now.ToUniversalTime().AddDays(days);
                PlayerPrefs.SetInt("purchaseDoubleGameYear", end.Year);
                PlayerPrefs.SetInt("purchaseDoubleGameMonth", end.Month);
                PlayerPrefs.SetInt("purchaseDoubleGameDay", end.Day);
            });
            Assert.Equal(days > 0, MiniGameManager.doubleGame);
        }
    }

    [Fact]
    public void Purchaser_PaysEachProductOnceTheStorePaysAndNothingWhenItDeclines()
    {
        // Before the store lets payments through, a pack click credits nothing. A PurchasePack
        // command with a product id finds no receiver and prints that.
        Run("open Canvas/Shop", "open Canvas/Shop/Coins", "Canvas/Shop/Coins/Pack_10000 onClick", "ProjectManagers/Purchaser PurchasePack ru.lordatec.foks.pack_500");
        Assert.Equal(1000, ParameterManager.Coins);
        Assert.Contains("no script on ProjectManagers/Purchaser takes PurchasePack", Printed());

        // Once payments are allowed, each product is clicked once.
        StoreStandIn.LetPay(true);
        foreach (string pack in new[] { "Pack_500", "Pack_1000", "Pack_4000", "Pack_10000", "DisablingAdvertising", "DoubleGame" })
        {
            Run($"Canvas/Shop/Coins/{pack} onClick");
        }
        // Every coin pack is credited exactly once. Ad removal is saved as 1, and double coins run
        // until seven days from now in UTC.
        Assert.Equal(1000 + 500 + 1000 + 4000 + 10000, ParameterManager.Coins);
        Assert.Equal(1, PlayerPrefs.GetInt("disablingAdvertising"));
        Assert.True(MiniGameManager.doubleGame);
        Assert.Equal(DateTime.UtcNow.AddDays(7).Day, PlayerPrefs.GetInt("purchaseDoubleGameDay"));
        // The ad-removal offer hides once it has been bought.
        Assert.False(Find("Canvas/Shop/Coins/DisablingAdvertising").activeSelf);
    }

    [Fact]
    public void LanguageManager_FirstRunPicksRussianOnUkrainianAndBelarusianSystemsElseEnglish()
    {
        // Each pair is a system culture and the language the first run should save, checked
        // through a localized settings label.
        foreach (var (culture, language) in new[] { ("uk-UA", "ru_RU"), ("be-BY", "ru_RU"), ("de-DE", "en_US") })
        {
            Restart(culture: culture);
            Assert.Equal(language, PlayerPrefs.GetString("Language"));
            Assert.Equal(language == "ru_RU" ? "Звук" : "Sound", Text("Canvas/Settings/Sound/Label"));
        }
    }

    [Fact]
    public void PlayRoomButton_RefusesATiredFoxAndAnIllOneUntilTheThirdTry()
    {
        // Low energy refuses play: the mini games stay closed, the energy icon flashes, and the
        // refuse animation plays.
        ParameterManager.Energy = 5;
        Run("Canvas/PlayButton ClickPlayRoomButton");
        Assert.False(Find("Canvas/MiniGames").activeSelf);
        Assert.True(Flashed("EnergyIcon"));
        Assert.Contains("animation_fox_refuse", Tracks);

        ParameterManager.Energy = 50;
        // With low health and hygiene, the first two taps are refused and flash health. The third
        // opens the mini games and hides the room.
        ParameterManager.Health = ParameterManager.Hygiene = 5;
        Run("Canvas/PlayButton ClickPlayRoomButton", "wait 0.1", "Canvas/PlayButton ClickPlayRoomButton");
        Assert.False(Find("Canvas/MiniGames").activeSelf);
        Assert.True(Flashed("HealthIcon"));
        Run("Canvas/PlayButton ClickPlayRoomButton");
        Assert.True(Find("Canvas/MiniGames").activeSelf);
        Assert.False(Find("Room").activeSelf);
    }

    [Fact]
    public void Slips_ScoreLinePotionHygieneBubbleLimitAndCount()
    {
        PlayerPrefs.SetInt("Baby", 1);
        Run("open Canvas/Potions", "wait 0.04", "Canvas/Potions/Baby OnTriggerStay2D Room/Fox", "Canvas/Potions/Baby OnMouseUp");
        // The potion adds its hygiene value to the starting 55.
        Assert.Equal(55 + ParameterManager.HasPotion("Baby", "hygiene"), ParameterManager.Hygiene, 1);

        Run("open Canvas/Bath");
        // Each of two rounds makes 35 soap strokes but gets only 30 bubbles. Closing and reopening
        // the bath resets the bubble counter.
        for (int round = 0; round < 2; round++)
        {
            for (int i = 0; i < 35; i++)
            {
                Run("Canvas/Bath/Soap IncreaseTimer 1", "Canvas/Bath/Soap OnTriggerStay2D Room/Fox");
            }
            Assert.Equal(30, EngineLoop.Find("Room/Bubble(Clone)", false).Count());
            Run("close Canvas/Bath", "open Canvas/Bath");
            Assert.Equal(0, BubblesMaker.bubblesCounter);
        }

        // The fruit-jumping scene's total score shows the current coins.
        Run("Canvas/PlayButton ClickPlayRoomButton", "Canvas/MiniGames/FruitJumping LoadScene 1", "wait 0.04");
        Assert.Equal("Total score: " + ParameterManager.Coins, Text("Game/TotalScore"));
        Assert.StartsWith("Total mood: ", Text("Game/TotalMood"));
    }
}
