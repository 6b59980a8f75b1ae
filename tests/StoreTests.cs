/*
 * Opens the store through Tap on named UIController handlers and checks purchases against the coin
 * total: upgrades with rising costs, the head start and resurrection used by the next run, outfits
 * and assets that set the player's ability, and weather choices. A refused purchase shows as its
 * cost text turning red with the coins unchanged, and saved choices are read after focus is
 * dropped and the prefs reloaded.
 */
using UnityEngine;
using Xunit;
using static Game;

/// <summary>Jobs 11 to 13: the store's upgrades, outfits and weather.</summary>
public class StoreTests
{
    [Fact]
    public void ABoughtUpgradeTakesItsCostAndRaisesItsLevel()
    {
        Start("TotalCoins", 1000);
        Tap("UIController.StoreOn");
        Assert.Equal("1000", UI.totalCoinsInStore.text);
        Assert.Equal("250", UI.idolUpgradeCost.text);
        Tap("UIController.UpgradeIdol");
        // The idol's first level costs 250, leaving 750; the next level is priced at 1000 and the
        // private level field, read through Field, is 1.
        Assert.Equal(750, UI.totalCoins);
        Assert.Equal("750", UI.totalCoinsInStore.text);
        Assert.Equal("1000", UI.idolUpgradeCost.text);
        Assert.Equal(Text(21, 0) + 150, UI.idolUpgradeText.text);
        Assert.Equal(1, Field<int>(UI, "_iLevelUpgradeOfIdol"));
    }

    [Fact]
    public void UpgradesCostMoreEachLevelStopAtFiveAndBlinkOnTooFewCoins()
    {
        // 18350 is the sum of the five magnet prices, 350 + 1500 + 3000 + 5500 + 8000, so after
        // all five exactly 100 remain.
        Start("TotalCoins", 18350 + 100);
        Tap("UIController.StoreOn");
        int count = SpawningController.Instance.availablePowerUps.Count;
        foreach (int cost in new[] { 350, 1500, 3000, 5500, 8000 })
        {
            int coins = UI.totalCoins;
            Assert.Equal(cost.ToString(), UI.magnetUpgradeCost.text);
            Tap("UIController.UpgradeMagnet");
            Assert.Equal(coins - cost, UI.totalCoins);
        }
        // The first level puts the magnet among the power-ups; the last completes an upgrade.
        Assert.Equal(count + 1, SpawningController.Instance.availablePowerUps.Count);
        Assert.Equal(3, UI.currentBonusToCoinValue);
        Assert.Equal(1, Goals.unlockedAbilities);
        // Past the fifth level the cost text is replaced and a further tap takes nothing.
        Assert.Equal(Text(45, 0), UI.magnetUpgradeCost.text);
        Tap("UIController.UpgradeMagnet");
        Assert.Equal(100, UI.totalCoins);

        // 100 is below the idol's 250, so the cost turns red, is back to another colour after 1 s
        // and the price stays.
        Tap("UIController.UpgradeIdol");
        Assert.Equal(100, UI.totalCoins);
        Assert.Equal(Color.red, UI.idolUpgradeCost.color);
        Wait(1f);
        Assert.NotEqual(Color.red, UI.idolUpgradeCost.color);
        Assert.Equal("250", UI.idolUpgradeCost.text);
    }

    [Fact]
    public void ABoughtHeadStartIsUsedAtTheNextRun()
    {
        Start("TotalCoins", 5000);
        Tap("UIController.StoreOn");
        Tap("UIController.BuyHeadstart");
        // The head start costs all 5000; the next Play starts sprinting and uses it up.
        Assert.Equal(0, UI.totalCoins);
        Assert.True(UI.headstartBoughtIcon.activeSelf);
        Tap("UIController.StoreOff");
        Play();
        Assert.Equal(PLAYER_MOVEMENT.SPRINTING, Movement);
        Assert.False(GameController.HEADSTART_AVAILABLE);
        Assert.False(UI.headstartBoughtIcon.activeSelf);
        Assert.Equal(1, Goals.headStartUse);
    }

    [Fact]
    public void ABoughtResurrectionRevivesAtTheNextDeathWithoutTheWindow()
    {
        Start("TotalCoins", 1600);
        Tap("UIController.StoreOn");
        Tap("UIController.BuyRessurection");
        // Resurrection costs 1500 of the 1600, and at the next death the player runs again within
        // 2 s without the revive window.
        Assert.Equal(100, UI.totalCoins);
        Assert.True(UI.ressurecionBoughtIcon.activeSelf);
        Tap("UIController.StoreOff");
        Play();
        Kill();
        Assert.True(Until(() => Running, 2f), "no revive");
        Assert.False(UI.reviveScreen.activeSelf);
        Assert.False(UI.ressurecionBoughtIcon.activeSelf);
    }

    [Fact]
    public void APreviewedSkinBoughtIsWornWithItsAbility()
    {
        Start("TotalCoins", 8000);
        Tap("UIController.StoreOn");
        Tap("UIController.SkinsMenu");
        Tap("UIController.NextSkin");
        Assert.True(UI.skinsBar.activeSelf);
        // The first skin after the current one costs 7500, leaving 500; on leaving the store its
        // CoinUpgrade ability is in force.
        Assert.Equal("7500", UI.skinCost.text);
        Tap("UIController.BuySkin");
        Assert.Equal(500, UI.totalCoins);
        Assert.False(UI.skinsBar.activeSelf);
        Assert.Equal(1, Goals.unlockedOutfits);
        Tap("UIController.StoreOff");
        Assert.Equal(PlayerAbility.CoinUpgrade, GameController.PLAYER_ABILITY);
        Assert.True(UI.coinUpgradeInUI.activeSelf);
    }

    [Fact]
    public void AnUnboughtPreviewIsDroppedAssetsAreBoughtAndTheManCanBeChosen()
    {
        Start("TotalCoins", 5000);
        Tap("UIController.StoreOn");
        Tap("UIController.SkinsMenu");
        Tap("UIController.NextSkin");
        Tap("UIController.NextSkin");
        // Previewing the second skin already sets the magnet ability, but the purchase is refused
        // at 5000, and after leaving the store the ability is Idol, not the previewed Magnet.
        Assert.Equal(PlayerAbility.Magnet, GameController.PLAYER_ABILITY);
        Tap("UIController.BuySkin");
        Assert.Equal(5000, UI.totalCoins);
        Assert.Equal(Color.red, UI.skinCost.color);

        Tap("UIController.NextAsset");
        Assert.Equal("5000", UI.assetCost.text);
        Tap("UIController.BuyAsset");
        Assert.Equal(0, UI.totalCoins);
        Assert.Equal(1, UI.CurrentAndyAsset);
        Tap("UIController.SelectManCharater");
        Assert.True(UI.andyCharacter.activeSelf);
        Assert.False(UI.laraCharacter.activeSelf);
        Assert.Equal(0, GameController.CURRENT_PLAYER);

        Tap("UIController.StoreOff");
        Assert.Equal(PlayerAbility.Idol, GameController.PLAYER_ABILITY);
        Assert.True(UI.andyAssets[0].activeSelf);
    }

    [Fact]
    public void NightWeatherIsBoughtAndSelectedDaySelectedAgainAndRainRefusedWithoutCoins()
    {
        Start("TotalCoins", 10000);
        Tap("UIController.StoreOn");
        Tap("UIController.WeatherMenu");
        Assert.Equal(Text(140, 0), UI.nightWeatherText.text);
        Tap("UIController.SelectNightWeather");
        // Night weather costs the full 10000; choosing it swaps the skybox for the night material
        // and dims the light to 0.4.
        Assert.Equal(0, UI.totalCoins);
        Assert.True(UI.nightWeaterActivated.activeSelf);
        Assert.False(UI.normalWeaterActivated.activeSelf);
        Assert.Same(UI.nightWeatherMaterial, RenderSettings.skybox);
        Assert.Equal(0.4f, UI.directionalLight.intensity);

        Tap("UIController.SelectRainyWeather");
        Assert.False(UI.rainyWeaterActivated.activeSelf);
        // The rain cost text is a TextMeshPro child of its cost object, red because no coins are
        // left.
        Assert.Equal(Color.red, UI.rainyCost.GetComponentInChildren<TMPro.TextMeshPro>().color);

        Tap("UIController.SelectNormalWeather");
        Assert.True(UI.normalWeaterActivated.activeSelf);
        // Once night is owned its cost is hidden and its button text changes.
        Assert.Equal(Text(162, 0), UI.nightWeatherText.text);
        Assert.False(UI.nightCost.activeSelf);
        Do("focus off");
        ReloadPrefs();
        Assert.Equal("2 1 0", PlayerPrefs.GetString("Weather"));
    }
}
