/*
 * Checks the start-up, pausing, quitting, the back key on each screen, the options, the daily
 * bonus and saving by driving the game with the Game helpers. Start gives each test a fresh
 * PlayerPrefs file and static state, Tap and Do send host commands, and Until and Wait advance
 * frames. Assertions read UIController fields, the lines Host.Screen reports as visible, and
 * PlayerPrefs read back from disk with ReloadPrefs, so a value only held in memory does not pass.
 */
using System;
using System.Globalization;
using System.Linq;
using UnityEngine;
using Xunit;
using static Game;

/// <summary>Jobs 1, 9, 14, 15 and 17: the start, pause and quit, the menus, the daily bonus, saving.</summary>
public class MenuTests
{
    /// <summary>
    /// The private screen index as the tests pin it: 0 for no window, 1 to 4, 8 and 12 for the
    /// menus opened in TheBackKeyClosesEachScreen, 5 for pause, 6 for the quit-to-menu question, 7
    /// for results, 9 for the quit-game question and 11 for the revive window.
    /// </summary>
    static int ScreenIndex => Field<int>(UI, "_iIndexOfScreen");
    /// <summary>
    /// The local clock in whole seconds counted from the epoch, on the same scale the tests write
    /// into DailyTimer and compare it with.
    /// </summary>
    static int Now => (int)(DateTime.Now - new DateTime(1970, 1, 1, 0, 0, 0, DateTimeKind.Utc)).TotalSeconds;
    static LanguageControllerScript Language => LanguageControllerScript.Instance;

    [Fact]
    public void TheStartLoadsTheMenuWithSavedProgressInTheDevicesLanguage()
    {
        // A French device culture with Language saved empty makes the game choose its language
        // from the device; column 2 of the texts is French.
        CultureInfo culture = CultureInfo.CurrentCulture, uiCulture = CultureInfo.CurrentUICulture;
        CultureInfo.CurrentCulture = CultureInfo.CurrentUICulture = new CultureInfo("fr-FR");
        try
        {
            Start("Language", "", "TotalCoins", 4321, "IdolUpgrade", 2);
        }
        finally
        {
            CultureInfo.CurrentCulture = culture;
            CultureInfo.CurrentUICulture = uiCulture;
        }
        Assert.Equal(4321, UI.totalCoins);
        // IdolUpgrade 2 gives a shown cost of 2500, while level 1 after one upgrade gives 1000
        // (see ASecondStartRestoresWhatTheFirstSaved).
        Assert.Equal("2500", UI.idolUpgradeCost.text);
        Assert.Equal(PLAYER_MOVEMENT.NONE, Movement);
        Assert.False(UI.scoreMenu.activeSelf);
        Assert.Equal(Text(152, 2), Language.optionsReference.text);
        Assert.Contains("Store button: " + Text(161, 2), Host.Screen());
    }

    [Fact]
    public void TheBackKeyPausesARunAndResumingCountsDownFromThree()
    {
        Start();
        Play();
        Do("key escape");
        Assert.True(UI.pauseMenu.activeSelf);
        Assert.Equal(0f, Time.timeScale);
        float distance = UI.distanceRun;
        // At timeScale 0 the frames still run but the run does not advance, so the distance must
        // stay equal.
        Wait(1f);
        Assert.Equal(distance, UI.distanceRun);
        Assert.Equal(UI.score.ToString(), UI.scoreInPause.text);
        Tap("UIController.PauseMenuOut");
        Assert.Equal("3", UI.countDownAfterResuming.text);
        // After 1.1 seconds the countdown has gone from 3 to 2, so it counts once per second.
        Wait(1.1f);
        Assert.Equal("2", UI.countDownAfterResuming.text);
        Assert.True(Until(() => Time.timeScale == 1f, 3f));
        Assert.False(UI.countDownAfterResuming.gameObject.activeSelf);
        Wait(0.5f);
        Assert.True(UI.distanceRun > distance);

        // Losing the focus pauses too.
        Do("focus off");
        Assert.True(UI.pauseMenu.activeSelf);
        Assert.Equal(0f, Time.timeScale);
    }

    [Fact]
    public void QuittingToTheMenuAsksFirstAndKeepsTheRecordAndQuittingTheGameAsksToo()
    {
        Start();
        Play();
        Wait(1f);
        Do("key escape");
        Tap("UIController.AreYouSureInMenu");
        // Escape from the quit-to-menu question closes the question and leaves index 0, the same
        // as no window.
        Assert.Equal(6, ScreenIndex);
        Do("key escape");
        Assert.Equal(0, ScreenIndex);
        Tap("UIController.AreYouSureInMenu");
        // The distance taken just before confirming is what must be saved as BestDistance, and the
        // value is read back from the file.
        float distance = UI.distanceRun;
        Tap("UIController.YesIAmSure");
        Assert.Equal(PLAYER_MOVEMENT.IDLE, Movement);
        Assert.Equal(0f, UI.distanceRun);
        Assert.Equal(1f, Time.timeScale);
        ReloadPrefs();
        Assert.Equal(distance, PlayerPrefs.GetFloat("BestDistance"));

        // Back on the main menu, escape opens the quit-game question (index 9), and QuitGame asks
        // the host to quit.
        Do("key escape");
        Assert.Equal(9, ScreenIndex);
        Tap("UIController.QuitGame");
        Assert.True(Host.QuitRequested);
    }

    [Fact]
    public void TheBackKeyClosesEachScreen()
    {
        Start("TotalCoins", 1000);
        // Each pair is a UIController handler and the screen index it must open; escape must
        // return to 0 every time.
        foreach (var (open, index) in new[] { ("OptionsOn", 1), ("AchievementsOn", 2), ("StatsOn", 3), ("InformationsOn", 4), ("StoreOn", 8), ("AboutOn", 12) })
        {
            Tap("UIController." + open);
            Assert.Equal(index, ScreenIndex);
            Do("key escape");
            Assert.Equal(0, ScreenIndex);
        }
        Do("key escape");
        Assert.Equal(9, ScreenIndex);
        // A second escape closes the quit question without quitting.
        Do("key escape");
        Assert.Equal(0, ScreenIndex);
        Assert.False(Host.QuitRequested);

        Play();
        Do("key escape");
        Assert.Equal(5, ScreenIndex);
        Do("key escape");
        Assert.Equal(0, ScreenIndex);
        // Resuming counts down first, so the test waits for timeScale 1 before Kill.
        Assert.True(Until(() => Time.timeScale == 1f, 4f));
        Kill();
        ReviveWindow();
        Assert.Equal(11, ScreenIndex);
        // Escape in the revive window declines the revive and shows the results (index 7).
        Do("key escape");
        Assert.True(UI.scoreMenu.activeSelf);
        Assert.Equal(7, ScreenIndex);
    }

    [Fact]
    public void TheMenusOpenAndTheOptionsSwitchTheTutorialTheLanguageAndTheVolumes()
    {
        Start();
        Tap("UIController.OptionsOn");
        Assert.True(UI.optionsMenu.activeSelf);
        Tap("RadioButtonScript.TutorialOn");
        Assert.True(UI.tutorialOn && UI.tutorialObject.activeSelf);
        Tap("RadioButtonScript.TutorialOff");
        Assert.False(UI.tutorialOn || UI.tutorialObject.activeSelf);
        Tap("LanguageControllerScript.NextLanguage");
        Assert.Equal(Text(152, 1), Language.optionsReference.text);
        Assert.Equal(Text(153, 1), Language.musicReference.text);

        // The music slider (the first) dragged to its left end mutes the music only.
        AudioControllerScript audio = AudioControllerScript.Instance;
        // Pressing the music slider, moving the mouse to the left edge at half the screen height
        // and releasing after one frame drags it to 0.
        Tap("SliderScript.SliderDown");
        Host.SetMouse(new Vector3(0f, Screen.height / 2f), true);
        Host.Frame();
        Tap("SliderScript.SliderUp");
        Assert.Equal(0f, audio.musicSlider.range);
        Assert.Equal(0f, audio.musicSource.volume);
        Assert.True(audio.effectsSource.volume > 0f);

        Tap("UIController.StatsOn");
        Assert.True(UI.statsMenu.activeSelf);
        Assert.Equal("0", UI.totalGamesInStats.text);
        // With no games played the stats show zero games and a multiplier of 1x, in German after
        // the language switch above.
        Assert.Equal(Text(142, 1) + "1x", UI.multiplierInStats.text);
        foreach (var (open, menu) in new[] { ("InformationsOn", UI.informationsMenu), ("AboutOn", UI.aboutMenu), ("AchievementsOn", UI.achievementsMenu) })
        {
            Tap("UIController." + open);
            Assert.True(menu.activeSelf);
            Assert.False(UI.statsMenu.activeSelf);
        }
    }

    [Fact]
    public void EachWindowLeavesTheScreenWhenItCloses()
    {
        Start();
        Assert.DoesNotContain(Host.Screen(), line => line.StartsWith("Score:"));
        Tap("UIController.StoreOn");
        Assert.Contains(Host.Screen(), line => line.StartsWith("Store title:"));
        Tap("UIController.StoreOff");
        Assert.DoesNotContain(Host.Screen(), line => line.StartsWith("Store title:"));
        PlayAndRecover();
        // During a run the first two visible lines are the coins and the score, and the store
        // button is gone.
        Assert.Equal(new[] { "Coins: " + UI.coinsCollected, "Score: " + UI.score }, Host.Screen().Take(2));
        Assert.DoesNotContain(Host.Screen(), line => line.StartsWith("Store button:"));
        Do("key escape");
        Assert.Contains("Pause title: " + Text(156, 0), Host.Screen());
        Tap("UIController.PauseMenuOut");
        Assert.DoesNotContain("Pause title: " + Text(156, 0), Host.Screen());
        Do("key escape");
        Tap("UIController.AreYouSureInMenu");
        Assert.Contains(Host.Screen(), line => line.StartsWith("Quit to menu:"));
        Tap("UIController.YesIAmSure");
        // After quitting to the menu, the only visible line is the store button, so every window
        // of the run has left the screen.
        Assert.Equal(new[] { "Store button: " + Text(161, 0) }, Host.Screen());
    }

    [Fact]
    public void TheSoundSliderDraggedHalfwaySetsTheEffectsVolumeOnly()
    {
        Start();
        Tap("UIController.OptionsOn");
        // The host's drag command moves the sound slider to half its range; the assertion allows
        // 0.49 to 0.51.
        Do("drag sound 0.5");
        AudioControllerScript audio = AudioControllerScript.Instance;
        Assert.InRange(audio.soundSlider.range, 0.49f, 0.51f);
        Assert.Equal(audio.soundSlider.range, audio.effectsSource.volume);
        Assert.Equal(1f, audio.musicSource.volume);
    }

    [Fact]
    public void TheLanguageWrapsBothWaysAndIsSavedOnQuit()
    {
        Start();
        // Going back from English (0) wraps to Italian (5), and going forward from Italian wraps
        // to English.
        Tap("LanguageControllerScript.PreviousLanguage");
        Assert.Equal(Text(152, 5), Language.optionsReference.text);
        Tap("LanguageControllerScript.NextLanguage");
        Assert.Equal(Text(152, 0), Language.optionsReference.text);
        Tap("LanguageControllerScript.PreviousLanguage");
        // Restart sends quit, which saves the language, and then reopens the same file.
        Restart();
        Assert.Equal(Text(152, 5), Language.optionsReference.text);
        Assert.Equal("Italian", PlayerPrefs.GetString("Language"));
    }

    [Fact]
    public void ADueDailyBonusOpensAndItsClaimAddsAThousandCoinsOnceAndSchedulesTheNext()
    {
        // DailyTimer a minute in the past makes the bonus due at start-up, so its window opens at
        // once.
        Start("FirstPlay", 1, "DailyTimer", Now - 60, "TotalCoins", 5);
        Assert.Contains("Daily bonus: " + Text(163, 0), Host.Screen());
        Assert.Equal(Text(166, 0), UI.claimText.text);
        // Two taps still add 1000 only once: 5 becomes 1005, not 2005.
        Tap("UIController.DailyOut");
        Tap("UIController.DailyOut");
        Assert.DoesNotContain("Daily bonus: " + Text(163, 0), Host.Screen());
        Assert.Equal(1005, UI.totalCoins);
        // Claiming logs a scheduled notification to the console, captured in Output.
        Assert.Contains("notification in", Output.ToString());
        ReloadPrefs();
        Assert.Equal(1005, PlayerPrefs.GetInt("TotalCoins"));
        // The next bonus is scheduled about 81700 to 81800 seconds ahead; the window absorbs the
        // seconds the test takes.
        Assert.InRange(PlayerPrefs.GetInt("DailyTimer"), Now + 81700, Now + 81800);
    }

    [Fact]
    public void TheDailyTimerStartsAtTheFirstStartWaitsWhilePendingAndCloseSchedulesTheNext()
    {
        // With no FirstPlay saved, the first start sets it to 1 and starts the timer about 1700 to
        // 1800 seconds ahead without showing the bonus.
        Start();
        Assert.Equal(1, PlayerPrefs.GetInt("FirstPlay"));
        Assert.InRange(PlayerPrefs.GetInt("DailyTimer"), Now + 1700, Now + 1800);
        Assert.DoesNotContain(Host.Screen(), line => line.StartsWith("Daily bonus:"));

        // Each Start opens a new file; a timer still in the future shows no window even after
        // three seconds of frames.
        Start("FirstPlay", 1, "DailyTimer", Now + 1000);
        Wait(3f);
        Assert.DoesNotContain(Host.Screen(), line => line.StartsWith("Daily bonus:"));

        Start("FirstPlay", 1, "DailyTimer", Now - 1);
        Assert.Equal(Text(163, 0), UI.dailyRewardText.text);
        // Closing instead of claiming gives no coins but still schedules the next bonus.
        Tap("UIController.CloseDaily");
        Assert.Equal(0, UI.totalCoins);
        ReloadPrefs();
        Assert.InRange(PlayerPrefs.GetInt("DailyTimer"), Now + 81700, Now + 81800);
    }

    [Fact]
    public void ASecondStartRestoresWhatTheFirstSaved()
    {
        Start("TotalCoins", 20000);
        Tap("UIController.StoreOn");
        Tap("UIController.UpgradeIdol");
        Tap("UIController.BuyRessurection");
        Tap("UIController.WeatherMenu");
        Tap("UIController.SelectNightWeather");
        Tap("UIController.SkinsMenu");
        Tap("UIController.NextSkin");
        Tap("UIController.BuySkin");
        Tap("UIController.SelectManCharater");
        Tap("UIController.StoreOff");
        Tap("RadioButtonScript.TutorialOn");
        Tap("LanguageControllerScript.NextLanguage");
        // The purchases bring 20000 coins down to 750, and that total must survive the restart.
        Assert.Equal(750, UI.totalCoins);
        Restart();
        Assert.Equal(750, UI.totalCoins);
        Assert.Equal("1000", UI.idolUpgradeCost.text);
        Assert.True(UI.ressurecionBoughtIcon.activeSelf);
        Assert.True(UI.nightWeaterActivated.activeSelf);
        Assert.Equal(PlayerAbility.CoinUpgrade, GameController.PLAYER_ABILITY);
        Assert.Equal(0, GameController.CURRENT_PLAYER);
        Assert.True(UI.andyCharacter.activeSelf);
        Assert.True(UI.tutorialOn);
        Assert.Equal(Text(152, 1), Language.optionsReference.text);
        // Buying the skin counts one unlocked outfit, which is restored with the rest.
        Assert.Equal(1, Goals.unlockedOutfits);
    }
}
