/*
 * Checks the fox room through the shared GameTest commands: stats ticking awake and asleep, saving
 * on pause, levelling up with its reward, buying food and potions, feeding and potions by drag,
 * petting, bathing, sleep across a restart and room switching. Collisions and drags are driven by
 * calling the handlers by name with a target path. The overlap (OnTriggerStay2D Room/Fox) must be
 * reported before the release (OnMouseUp) for the item to reach the fox. Skeleton reads the Spine
 * animation state as text so tests can search it for animation names.
 */
using System;
using System.IO;
using System.Linq;
using Spine.Unity;
using UnityEngine;
using Xunit;

public class RoomJobTests : GameTest
{
    private static string Skeleton => Get<SkeletonAnimation>("Room/Fox/Skeleton").state.ToString();

    [Fact]
    public void Job02_StatsChangeEveryHalfSecondAwakeAndAsleepAndPauseSavesThem()
    {
        // A tick's change of energy, satiety and mood, awake and asleep
        foreach (var (asleep, energy, satiety, mood) in new[] { (false, -0.0015f, -0.005f, -0.003f), (true, 0.01f, -0.002f, -0.001f) })
        {
            // Every stat is reset to 50 for each case so the deltas below start from the same
            // base.
            ParameterManager.Sleep = asleep;
            ParameterManager.Energy = ParameterManager.Satiety = ParameterManager.Mood = 50;
            Run("wait 1");
            // A second can hold one or two half-second ticks, so the tick count is worked out from
            // energy. Satiety and mood must move by the same count: asleep, 2 ticks give energy
            // 50.02 and satiety 50 - 0.004 = 49.996.
            float ticks = MathF.Round((ParameterManager.Energy - 50) / energy);
            Assert.InRange(ticks, 1, 2);
            Assert.Equal(50 + satiety * ticks, ParameterManager.Satiety, 4);
            Assert.Equal(50 + mood * ticks, ParameterManager.Mood, 4);
        }

        Run("pause");
        // Prefs lines are tab-separated, with the key first and the value third. After pause the
        // saved Satiety must match the live value to two decimals.
        string saved = File.ReadAllLines(Prefs).Single(l => l.StartsWith("Satiety\t")).Split('\t')[2];
        Assert.Equal(ParameterManager.Satiety, float.Parse(saved), 2);
    }

    [Fact]
    public void Job03_FullExperienceRaisesTheLevelAndOpensTheRewardPanel()
    {
        // Full experience raises the level to 2 and the next maximum becomes 80. LevelUp replaces
        // the bar, pays 50 coins and adds 1 or 2 random foods or potions, matching the number
        // shown.
        ParameterManager.Experience = ParameterManager.MaxExperience;
        Run("wait 0.1");

        Assert.Equal(2, ParameterManager.Level);
        Assert.Equal(80, ParameterManager.MaxExperience);
        Assert.True(Find("Canvas/LevelUp").activeSelf);
        Assert.False(Find("Canvas/Bar").activeSelf);
        Assert.Equal(1050, ParameterManager.Coins);
        int reward = int.Parse(Text("Canvas/LevelUp/Reward/Count"));
        Assert.InRange(reward, 1, 2);
        Assert.Equal(reward, Scenes.Foods.Concat(Scenes.Potions).Sum(item => PlayerPrefs.GetInt(item)));
        Assert.Contains("♪ newLevelSound0", Printed());

        Run("close Canvas/LevelUp");
        Assert.True(Find("Canvas/Bar").activeSelf);
        // Each open and close of LevelUp pays by level: 30 pays 200, while 31 already pays 300.
        foreach (var (level, pay) in new[] { (31, 300), (30, 200), (20, 100), (10, 50) })
        {
            ParameterManager.Level = level;
            int coins = ParameterManager.Coins;
            Run("open Canvas/LevelUp", "close Canvas/LevelUp");
            Assert.Equal(coins + pay, ParameterManager.Coins);
        }
    }

    [Fact]
    public void Job04_BuyingFoodTakesCoinsAddsStockAndRefusesLockedOrUnaffordable()
    {
        // The price comes from the game's food table. A buy also gives experience, stocks one
        // apple, updates the label, spawns one Icon clone and plays the buy sound.
        int price = ParameterManager.HasFoodToInt("Apple", "coins");
        Run("open Canvas/Shop", "Canvas/Shop/Food/Fruit/Apple onClick");

        Assert.Equal(1000 - price, ParameterManager.Coins);
        Assert.True(ParameterManager.Experience > 0);
        Assert.Equal(1, PlayerPrefs.GetInt("Apple"));
        Assert.Equal("You have: 1", Text("Canvas/Shop/Food/Fruit/Apple/Value"));
        Assert.Single(EngineLoop.Find("Canvas/Icon(Clone)", false));
        Assert.Contains("♪ buyingSound0", Printed());

        // Cake is locked until level 6, so clicking it at the start adds nothing.
        Assert.Equal("6 lvl", Text("Canvas/Shop/Food/Sweets/Cake/Lock/Level"));
        Run("Canvas/Shop/Food/Sweets/Cake Click");
        Assert.Equal(0, PlayerPrefs.GetInt("Cake"));

        // With 5 coins the apple can't be bought, and NeedMoney shows the shortfall, price minus
        // 5.
        ParameterManager.Coins = 5;
        Run("Canvas/Shop/Food/Fruit/Apple Click");
        Assert.True(Find("Canvas/NeedMoney").activeSelf);
        Assert.Equal((price - 5).ToString(), Text("Canvas/NeedMoney/howMuchNotEnaughUI"));
    }

    [Fact]
    public void Job05_BuyingAPotionTakesCoinsAndAddsStock()
    {
        int price = ParameterManager.HasPotion("HealthSmall", "coins");
        Run("open Canvas/Shop", "open Canvas/Shop/Potions", "Canvas/Shop/Potions/HealthSmall onClick");

        Assert.Equal(1000 - price, ParameterManager.Coins);
        Assert.Equal(1, PlayerPrefs.GetInt("HealthSmall"));
        Assert.Equal("You have: 1", Text("Canvas/Shop/Potions/HealthSmall/Value"));
        Assert.Contains("♪ buyingSound0", Printed());
    }

    [Fact]
    public void Job06_DraggingAFoodOntoTheFoxFeedsIt()
    {
        // Feeding shows the banana bought last first, with one in stock, and ChangeToNextFood
        // moves on to the apple.
        Run("open Canvas/Shop", "Canvas/Shop/Food/Fruit/Apple Click", "Canvas/Shop/Food/Fruit/Banana Click", "close Canvas/Shop", "open Canvas/Feeding");
        Assert.Equal(("Banana", "×1"), (Text("Canvas/Feeding/foodName"), Text("Canvas/Feeding/foodCount")));
        Run("Canvas/Feeding ChangeToNextFood");
        Assert.Equal("Apple", Text("Canvas/Feeding/foodName"));

        // The expected value is the current satiety plus the apple's satiety. The range below
        // allows a tick that may lower it meanwhile.
        float satiety = ParameterManager.Satiety + ParameterManager.HasFoodToInt("Apple", "satiety");
        Printed();
        // Dragging under the pointer must put the food at z 0.
        Run("mouse 100 200", "Canvas/Feeding/Apple OnMouseDrag");
        Assert.Equal(0f, Find("Canvas/Feeding/Apple").transform.position.z);
        Run("Canvas/Feeding/Apple OnTriggerStay2D Room/Fox", "Canvas/Feeding/Apple OnMouseUp");

        Assert.InRange(ParameterManager.Satiety, satiety - 0.01f, satiety);
        Assert.Equal(0, PlayerPrefs.GetInt("Apple"));
        Assert.Contains("animation_fox_chew", Skeleton);
        Assert.Contains("♪ foksChewSound0", Printed());
    }

    [Fact]
    public void Job07_APotionOnTheFoxGrowsExperience()
    {
        Run("open Canvas/Shop", "open Canvas/Shop/Potions", "Canvas/Shop/Potions/GrowthSmall Click", "close Canvas/Shop", "open Canvas/Potions");
        int experience = ParameterManager.Experience;
        Printed();
        // The overlap must come before the release for the potion to count as used on the fox and
        // leave the stock at 0.
        Run("Canvas/Potions/GrowthSmall OnTriggerStay2D Room/Fox", "Canvas/Potions/GrowthSmall OnMouseUp");

        // 30 % of the 0..30 range, plus 3 for any use at level 1
        Assert.Equal(experience + 9 + 3, ParameterManager.Experience);
        Assert.Equal(0, PlayerPrefs.GetInt("GrowthSmall"));
        Assert.Contains("♪ potionSound0", Printed());
    }

    [Fact]
    public void Job08_PettingPlaysTheTouchAndRaisesMood()
    {
        float mood = ParameterManager.Mood;
        Run("Room/Fox OnMouseDown");
        Assert.Contains("animation_fox_touching", Skeleton);
        Assert.Contains("♪ foksCaressSound0", Printed());

        // Holding the fox for three seconds must raise mood by about 2 to 3 points. Releasing it
        // ends the touch animation within 1.5 s.
        Run("wait 3");
        Assert.InRange(ParameterManager.Mood - mood, 1.9f, 3.1f);
        Run("Room/Fox OnMouseUp", "wait 1.5");
        Assert.DoesNotContain("animation_fox_touching", Skeleton);

        // A sleeping fox ignores petting and plays no caress sound.
        ParameterManager.Sleep = true;
        Run("Room/Fox OnMouseDown");
        Assert.DoesNotContain("foksCaressSound0", Printed());
    }

    [Fact]
    public void Job09_SoapMakesBubblesThatRaiseHygieneAndAWashGivesExperience()
    {
        Run("open Canvas/Bath", "Room/Fox OnTriggerEnter2D Canvas/Bath/Soap");
        Assert.Contains("animation_fox_touching", Skeleton);
        // Each timer step followed by an overlap makes bubbles, and the soaping sounds print as 1
        // then 0.
        Run("Canvas/Bath/Soap IncreaseTimer 1", "Canvas/Bath/Soap OnTriggerStay2D Room/Fox", "Canvas/Bath/Soap IncreaseTimer 1", "Canvas/Bath/Soap OnTriggerStay2D Room/Fox");
        var bubble = Get<SpriteRenderer>("Room/Bubble(Clone)");
        Assert.Matches("♪ soapingSound1\\r?\\n♪ soapingSound0", Printed());
        float alpha = bubble.color.a, hygiene = ParameterManager.Hygiene;
        // Soap touching a bubble fades it and raises hygiene.
        Run("Room/Bubble(Clone) OnTriggerStay2D Canvas/Bath/Soap");
        Assert.True(bubble.color.a < alpha && ParameterManager.Hygiene > hygiene);

        ParameterManager.Hygiene = 80;
        // Tipping the bucket and raising its sorting order plays the wash sound. Lowering it again
        // once hygiene is at 95 gives experience.
        Run("Canvas/Bath/Bucket BucketRotate -30", "Canvas/Bath/Bucket ChangeSortingOrder 2");
        Assert.Contains("♪ washingSound0", Printed());
        int experience = ParameterManager.Experience;
        ParameterManager.Hygiene = 95;
        Run("Canvas/Bath/Bucket ChangeSortingOrder 1");
        Assert.True(ParameterManager.Experience > experience);

        // Closing the bath removes every bubble clone, and reopening it resets the bucket's
        // rotation.
        Run("close Canvas/Bath");
        Assert.Empty(EngineLoop.Find("Room/Bubble(Clone)", true));
        Run("open Canvas/Bath");
        Assert.Equal(Quaternion.identity, Find("Canvas/Bath/Bucket").transform.localRotation);
    }

    [Fact]
    public void Job10_TheSleepButtonPutsTheFoxToSleepOverARestart()
    {
        Assert.False(Find("Room/Night").activeSelf);
        Run("Canvas/SleepButton onClick");
        Assert.True(ParameterManager.Sleep);
        Assert.True(Find("Room/Night").activeSelf);
        Assert.Contains("♪ sleepingSound0 (loop)", Printed());

        // Sleep is saved, so after a restart the fox is still asleep at night and energy rises.
        Run("quit");
        Launch();
        Assert.True(ParameterManager.Sleep);
        Assert.True(Find("Room/Night").activeSelf && !Find("Room/Day").activeSelf);
        ParameterManager.Energy = 50;
        Run("wait 1");
        Assert.True(ParameterManager.Energy > 50);
    }

    [Fact]
    public void Job11_ArrowsWrapThroughTheRoomsAndTheRoomIsKept()
    {
        // Select is lazy, so the taps run only when ToArray runs, one after another. Next goes 4,
        // 5 and then wraps to 1; back from 1 wraps to 5.
        var rooms = new[] { "NextRoom", "NextRoom", "NextRoom", "BackRoom" }.Select(tap =>
        {
            Run("Room " + tap, "wait 0.1");
            return PlayerPrefs.GetInt("lastRoom");
        });
        Assert.Equal(new[] { 4, 5, 1, 5 }, rooms.ToArray());

        // The chosen room is kept, so after a restart the Rooms animator is back at room 2.
        Run("Room ChangeRoom 2", "quit");
        Launch();
        Assert.Equal(2, Get<Animator>("Room/Rooms").GetInteger("NumberRoom"));
    }
}
