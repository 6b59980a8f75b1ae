/*
 * Drives whole runs through the static Game helpers and checks what follows a death: the paid
 * revive and its countdown, the results with banked coins and saved records, the three goals of a
 * stage and the skip bought with coins. Each test calls Start with key and value pairs named like
 * the PlayerPrefs keys read back later, then plays, kills and opens the revive window or the
 * results. Conditions that need game time go through Until with a limit in seconds, and saved
 * values are read again after ReloadPrefs.
 */
using System;
using System.Linq;
using UnityEngine;
using Xunit;
using static Game;

/// <summary>Jobs 7, 8 and 10: revive, results, objectives.</summary>
public class ResultTests
{
    [Fact]
    public void PayingTheReviveRevivesAfterACountdown()
    {
        Start("TotalCoins", 1500);
        Play();
        Kill();
        ReviveWindow();
        Assert.Equal("1000", UI.reviveCostText.text);
        Assert.Equal(Text(179, 0), UI.reviveText.text);
        Tap("UIController.RevivePlayerCoins");
        Assert.Equal(500, UI.totalCoins);
        Assert.Equal(2, GameController.REVIVE_COUNT);
        Wait(0.5f);
        // Half a second in, the game is still frozen with 3 on the countdown; within 4 s time runs
        // again and the countdown is hidden.
        Assert.Equal(0f, Time.timeScale);
        Assert.Equal("3", UI.countDownAfterResuming.text);
        Assert.True(Until(() => Time.timeScale == 1f, 4f));
        Assert.False(UI.countDownAfterResuming.gameObject.activeSelf);
        Assert.Equal(PLAYER_MOVEMENT.SPRINTING, Movement);
        Assert.Equal(1, Goals.reviveUsed);
    }

    [Fact]
    public void TheRevivePriceRisesWithTheCountAndTheFifthIsTheLast()
    {
        // 15000 pays exactly the five rising prices, 1000 + 2000 + 3000 + 4000 + 5000, so the
        // account ends at 0 and a sixth death goes straight to the results.
        Start("TotalCoins", 15000);
        Play();
        for (int count = 1; count <= 5; count++)
        {
            Kill();
            ReviveWindow();
            Assert.Equal((1000 * count).ToString(), UI.reviveCostText.text);
            Revive();
        }
        Assert.Equal(0, UI.totalCoins);
        Kill();
        Assert.True(Until(() => UI.scoreMenu.activeSelf, 2f), "no results after the fifth revive");
        Assert.False(UI.reviveScreen.activeSelf);
    }

    [Fact]
    public void WithoutTheCoinsTheReviveIsRefused()
    {
        Start("TotalCoins", 999);
        Play();
        Kill();
        ReviveWindow();
        // 999 is one short of the first price of 1000, so the tap only turns the coin total red;
        // 0.2 s later the coins, the open window and the dead player are unchanged.
        Tap("UIController.RevivePlayerCoins");
        Assert.Equal(Color.red, UI.totalCoinsInRevive.color);
        Wait(0.2f);
        Assert.Equal(999, UI.totalCoins);
        Assert.True(UI.reviveScreen.activeSelf);
        Assert.Equal(PLAYER_MOVEMENT.DEAD, Movement);
    }

    [Fact]
    public void DecliningTheReviveTalliesTheResultsBanksTheCoinsAndRunsAgain()
    {
        Start("TotalCoins", 100);
        Play();
        Coin("GoldCoin");
        Coin("GoldCoin");
        Kill();
        float distance = UI.distanceRun;
        Results();
        // Two gold coins are worth 3 each, so 6 coins at 4 points: with 37.8 m run the score is 37
        // + 24 = 61.
        int score = (int)distance + 6 * 4;
        Assert.Equal(score.ToString(), UI.scoreInScore.text);
        Assert.Equal("6", UI.coinsInScore.text);
        // The distance is cut to hundredths, not rounded, before formatting: 37.856 m gives 3785 *
        // 0.01.
        Assert.Equal((int)(distance * 100f) * 0.01f + " m", UI.distanceInScore.text);
        // The 100 saved coins plus the run's 6 are banked, and with no earlier best the run's
        // score becomes the best.
        Assert.Equal(106, UI.totalCoins);
        Assert.Equal(score.ToString(), UI.bestScoreInScore.text);
        ReloadPrefs();
        Assert.Equal(106, PlayerPrefs.GetInt("TotalCoins"));
        Assert.Equal(score, PlayerPrefs.GetFloat("BestScore"));
        Assert.Equal(6, PlayerPrefs.GetInt("MostCoins"));

        Tap("UIController.RunAgain");
        Assert.True(Until(() => Running, 2f));
        Assert.Equal(0, UI.coinsCollected);
        Assert.True(UI.distanceRun < distance);
        Assert.Equal(2, Goals.numberOfGames);
    }

    [Fact]
    public void TheResultsScoreIsDistancePlusFourACoinTimesTheMultiplierWithTheAssetsBonus()
    {
        // Asset 5 adds 10 % to the coins and to the score of the run at the results.
        Start("MultiplierNEW", 3, "AndyAsset", 5, "AssetsCost", "0 5000 10000 15000 20000 0 50000");
        Play();
        for (int i = 0; i < 10; i++)
            Coin("GoldCoin");
        Assert.Equal(30, UI.coinsCollected);
        Kill();
        float distance = UI.distanceRun;
        Results();
        Assert.Equal("33", UI.coinsInScore.text);
        // The 30 coins plus a tenth show as 33; with 50.4 m at multiplier 3 the score is 151 + 30
        // * 4 * 3 = 511, and the tenth adds 51, giving 562.
        int score = (int)(distance * 3) + 30 * 4 * 3;
        Assert.Equal(score + (int)(score * 0.1f), UI.score);
    }

    [Fact]
    public void AGoalIsTrackedAndCompletedDuringARun()
    {
        // The first stage: run 500 m, collect 100 coins, score 1500.
        Start();
        Assert.Equal(new[] { ObjectiveType.RUN, ObjectiveType.COLLECT_COIN, ObjectiveType.SCORE }, Goals.currentObjectives.Select(o => o.currentObjective));
        Play();
        ObjectiveData coins = Goals.currentObjectives[1];
        Coin("GoldCoin");
        // A gold coin adds 3, so this goal counts coin value; the wait below adds a gold coin on
        // every check, and reaching 100 takes at least 33 more.
        Assert.Equal(3f, coins.current);
        Assert.True(Until(() => { Coin("GoldCoin"); return coins.isCompleted; }, 10f), "the coins goal is not completed");
        Assert.True(coins.current >= 100f);
        Assert.True(Goals.objectivesInPause[1].isCompleted && Goals.objectivesInObjectivesInGameWindow[1].isCompleted);
        Assert.False(Goals.currentObjectives[0].isCompleted || Goals.currentObjectives[2].isCompleted);
    }

    [Fact]
    public void AllThreeGoalsRaiseTheMultiplierAndBringTheNextStagesGoals()
    {
        // Goals one and three start completed and the second at 99, so one bronze coin worth 1
        // completes all three.
        Start("Objective1Completed", 1, "Objective3Completed", 1, "Objective2", 99f);
        Play();
        Coin("BronzeCoin");
        Assert.True(Goals.currentObjectives.All(o => o.isCompleted));
        Kill();
        Results();
        Assert.Equal(2, Goals.currentMultiplier);
        // The results still show x1 although the level is already 2.
        Assert.Equal("x1", UI.multiplierInScore.text);
        Tap("UIController.RunAgain");
        for (int i = 0; i < 3; i++)
            Assert.Equal(Goals.multiplierLevels[1].multiplierData[i].currentAchievement, Goals.currentObjectives[i].currentObjective);
        Assert.Equal(1f, Goals.currentObjectives[1].current);
        Assert.DoesNotContain(Goals.currentObjectives, o => o.isCompleted);
        ReloadPrefs();
        Assert.Equal(2, PlayerPrefs.GetInt("MultiplierNEW"));
    }

    [Fact]
    public void AGoalCanBeSkippedForCoinsAfterThreeTriesOnceADayAndNotWithoutCoins()
    {
        Start("TotalCoins", 4999);
        Play();
        for (int run = 1; run <= 4; run++)
        {
            // Only the fourth run takes a bronze coin, so its results bank 4999 + 1 = 5000, the
            // skip's price; the skip button shows from the third results on.
            if (run == 4)
                Coin("BronzeCoin");
            Kill();
            Results();
            Assert.Equal(run >= 3, Goals.currentObjectives[0].skipButton.activeSelf);
            if (run == 3)
            {
                // 4999 coins: the skip is refused, its cost blinks.
                Tap("ObjectivesController.SkipObjective1");
                Assert.False(UI.skipWindow.activeSelf);
                Assert.Equal(Color.red, UI.skipCostTexts[0].color);
            }
            if (run < 4)
                Tap("UIController.RunAgain");
        }
        Assert.Equal(5000, UI.totalCoins);
        Tap("ObjectivesController.SkipObjective1");
        Assert.True(UI.skipWindow.activeSelf && UI.skipForCoin.activeSelf);
        Tap("UIController.SkipObjective");
        Assert.Equal(0, UI.totalCoins);
        Assert.True(Goals.currentObjectives[0].isCompleted);
        Assert.False(UI.skipWindow.activeSelf);

        // The next results the same day offer no skip.
        Tap("UIController.RunAgain");
        Kill();
        Results();
        Assert.DoesNotContain(Goals.currentObjectives, o => o.skipButton.activeSelf);
        ReloadPrefs();
        Assert.Equal(DateTime.Now.DayOfYear, PlayerPrefs.GetInt("LastSkip"));
    }
}
