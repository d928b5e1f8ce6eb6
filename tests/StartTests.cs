/*
 * Checks that a first launch shows the default coins, level and satiety with no apples saved, and
 * that a purchase survives a relaunch.
 */
using UnityEngine;
using Xunit;

public class StartTests : GameTest
{
    [Fact]
    public void Job01_FirstRunSeedsDefaultsAndALaterRunReadsThemBack()
    {
        Assert.Equal("1000", Text("Canvas/Bar/CoinText"));
        Assert.Equal("1", Text("Canvas/Bar/LevelText"));
        Assert.Equal(0.55f, Get<UnityEngine.UI.Image>("Canvas/Bar/SatietyIcon").fillAmount, 2);
        Assert.Equal(0, PlayerPrefs.GetInt("Apple", -1));

        // Buying one apple takes 1000 coins to 985, and both values are read back after
        // relaunching.
        Run("open Canvas/Shop", "Canvas/Shop/Food/Fruit/Apple Click", "quit");
        Launch();
        Run("wait 0.1");

        Assert.Equal("985", Text("Canvas/Bar/CoinText"));
        Assert.Equal(1, PlayerPrefs.GetInt("Apple"));
    }
}
