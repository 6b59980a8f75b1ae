/*
 * Plays the running game through the static Game helpers and checks its moment-to-moment rules:
 * distance, score and platforms ahead, swipes and tilt, corners, obstacles and the chasing ape,
 * coins filling the ability bar, power-ups, the tutorial and the growth of the spawning pools.
 * Most tests place a pooled piece against the player with PutOnPlayer or award a coin by tag with
 * Coin, then wait in game time with Until or Wait for the state to change. AutoTurn is set to
 * false where a corner must be turned by a swipe, and Start seeds the saved state a run begins
 * from.
 */
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine;
using Xunit;
using static Game;

/// <summary>Jobs 2 to 6: the run, steering, hazards, coins and the ability bar, power-ups.</summary>
public class RunTests
{
    /// <summary>
    /// The coins from the spawning pool that are active in the hierarchy, that is, the ones laid on
    /// the track right now.
    /// </summary>
    static IEnumerable<GameObject> LaidCoins => SpawningController.Instance.poolOfCoins.Where(c => c.activeInHierarchy);

    [Fact]
    public void PlayLeadsToARunThatGainsDistanceAndScoreWithPlatformsSpawnedAhead()
    {
        Start();
        Assert.Equal(PLAYER_MOVEMENT.NONE, Movement);
        Play();
        Wait(3f);
        Assert.True(Running);
        Assert.True(UI.distanceRun > 10f);
        Assert.True(UI.score > 0);
        Assert.Equal(UI.score.ToString(), UI.scoreInGame.text);
        Assert.True(GameController.SEGMENT_COUNTER > 0);
        // A platform counts as ahead when its end lies more than 5 m along the player's forward:
        // the dot product projects the offset onto forward, so an end 20 m ahead gives 20 and one
        // behind gives a negative value.
        Vector3 position = Player.transform.position, forward = Player.transform.forward;
        Assert.Contains(Host.FindAll<PlatformScript>(), p => p.gameObject.activeInHierarchy && !p.starter
            && Vector3.Dot(p.endOfPlatformPosition[0].position - position, forward) > 5f);
    }

    [Fact]
    public void TheScreenNamesTheObstacleAndTheCornerAheadAndASwipeThereTurns()
    {
        Start();
        PlayAndRecover();
        AutoTurn = false;
        Transform player = Player.transform;
        GameObject obstacle = Piece(SpawningController.Instance.poolOfSimpleJumpObstacles, "Jump");
        obstacle.SetActive(true);
        // Placed 5 m straight ahead and facing the way the player faces, the obstacle is read by
        // the track text as a jump across all lanes; it is turned off again before the player
        // reaches it.
        obstacle.transform.position = player.position + player.forward * 5f;
        obstacle.transform.rotation = player.rotation;
        Assert.Contains("jump (all lanes) 5.0 m", Commands.Track());
        obstacle.SetActive(false);
        Assert.True(Until(() => Commands.Track().Contains(", turn now"), 30f), "no corner ahead");
        Vector3 forward = player.forward;
        Do(Commands.Track().StartsWith("track: corner left") ? "swipe left" : "swipe right");
        Wait(1f);
        Assert.True(Running);
        // A turn of about 90 degrees leaves the new forward nearly perpendicular to the old one;
        // the band of 0.1 either side allows roughly 6 degrees of error.
        Assert.InRange(Vector3.Dot(player.forward, forward), -0.1f, 0.1f);
    }

    [Fact]
    public void ALongRunRisesInSpeedAndDifficultyChangesThemeAndShowsRecordAndMilestoneBanners()
    {
        // A head start keeps the player safe (invulnerable, turning by himself) for the whole run.
        Start("HeadStartAvailable", 1, "BestDistance", 40f);
        Play();
        Assert.Equal(PLAYER_MOVEMENT.SPRINTING, Movement);
        // With a best distance of 40 m the record banner shows within 6 s; the themes seen are
        // collected while waiting for the 250 m banner, after which the next banner is due at 500.
        Assert.True(Until(() => UI.distanceInDistanceBar.text == Text(168, 0), 6f), "no record banner");
        var themes = new HashSet<PlatformTheme>();
        Assert.True(Until(() => { themes.Add(GameController.CURRENT_PLATFORM_THEME); return UI.distanceInDistanceBar.text == "250 m"; }, 30f), "no 250 m banner");
        Assert.Equal(500, UI.distanceAfterShowDistanceBar);
        Assert.True(Player.translateKoeficient > 1.18f);
        Assert.True(Until(() => GameController.GAME_DIFFICULTY > 0, 30f), "the difficulty stays");
        Assert.True(themes.Count > 1, "the theme never changes");
    }

    [Fact]
    public void EnteringATunnelDarkensTheScenesMaterials()
    {
        Start();
        PlayAndRecover();
        // Only the first scene material is watched; its red channel falling below 0.3 within 2 s
        // counts as darkened.
        Material material = SpawningController.Instance.materialsInScene[0];
        PutOnPlayer(SpawningController.Instance.tunelStarterSpawned, "TunelIn");
        Assert.True(Until(() => material.color.r < 0.3f, 2f), "the tunnel stays lit");
    }

    [Fact]
    public void SwipesJumpSlideAndStumbleToASideLaneAndTiltPicksTheLane()
    {
        Start();
        PlayAndRecover();
        Do("swipe up");
        Assert.True(Until(() => Player.playerState == PLAYER_STATE.JUMPING, 1f));
        Assert.True(Until(() => Player.playerState == PLAYER_STATE.NONE, 3f));
        Do("swipe down");
        Assert.True(Until(() => Player.playerState == PLAYER_STATE.SLIDING, 1f));
        Assert.True(Until(() => Player.playerState == PLAYER_STATE.NONE, 3f));
        Do("tilt 0.2");
        Assert.Equal(2, GameController.PLAYER_POSITION_ON_LINE);
        Do("tilt -0.1");
        Assert.Equal(-1, GameController.PLAYER_POSITION_ON_LINE);
        Do("tilt 0");
        Do("swipe left");
        // Tilts of 0.2 and -0.1 set the lane value to 2 and -1; after a zero tilt the left swipe
        // trips the player and shows the ape, landing on -4 on wooden track and -2 elsewhere.
        Assert.Equal(PLAYER_MOVEMENT.TRIPPED, Movement);
        Assert.Equal(GameController.IS_ON_WOODEN ? -4 : -2, GameController.PLAYER_POSITION_ON_LINE);
        Assert.True(Player.kingKong.activeSelf);
    }

    [Fact]
    public void TheSwipeRecogniserFiresOnLengthOrOnTimeoutByTheLongerAxis()
    {
        Start();
        var swipes = new List<SWIPE>();
        // The handler is added to a static delegate, so every swipe the recogniser reports during
        // this test lands in the list.
        SwipeController.FINGER_SWIPE_DELEGATE += s => swipes.Add(s);
        SwipeController recogniser = Host.FindAll<SwipeController>()[0];
        float height = Screen.height;
        Vector3 middle = new Vector3(Screen.width / 2f, height / 2f);

        // Past the minimal length: at once.
        Host.SetMouse(middle, true);
        Host.Frame();
        // Mouse y grows upwards on screen, so a drag of 15 % of the height downwards within one
        // frame is past the minimal length and reported as DOWN at once.
        Host.SetMouse(middle + new Vector3(0f, -0.15f * height), true);
        Host.Frame();
        Assert.Equal(new[] { SWIPE.DOWN }, swipes);

        // A tap or a short drag held past the duration: none.
        Host.SetMouse(middle, false);
        Host.Frame();
        Host.SetMouse(middle, true);
        Host.Run(0.3f);
        // A plain press held 0.3 s, then a drag of 3 % by 1 % of the height held 0.3 s more, is
        // too short to report, so the list keeps its one swipe.
        Host.SetMouse(middle + new Vector3(0.03f * height, 0.01f * height), true);
        Host.Run(0.3f);
        Assert.Single(swipes);
        Host.SetMouse(middle, false);
        Host.Frame();

        // Read on the duration instead of the length: when it is over, by the longer axis.
        typeof(SwipeController).GetField("recognizeOnMinimalLength", BindingFlags.Instance | BindingFlags.NonPublic).SetValue(recogniser, false);
        recogniser.durationOfSwipe = 0.2f;
        Host.SetMouse(middle, true);
        Host.Frame();
        Host.SetMouse(middle + new Vector3(0.03f * height, 0.01f * height), true);
        Host.Run(0.3f);
        Assert.Equal(new[] { SWIPE.DOWN, SWIPE.RIGHT }, swipes);
    }

    [Fact]
    public void TheTutorialTakesTheFirstRunStageByStageAndEndsShowingTheObjectives()
    {
        Start("Tutorial", 1);
        Assert.True(UI.tutorialOn && UI.tutorialObject.activeSelf);
        Play();
        Assert.True(Until(() => UI.tutorialStage == 1, 5f));
        Assert.Equal(Text(1, 0), UI.tutorialText.text);
        Assert.True(Until(() => UI.tutorialStage == 2, 5f));
        Assert.Equal(Text(180, 0), UI.tutorialText.text);
        // The tutorial may take up to 120 s of game time; it ends at stage 16 with the objectives
        // window on screen.
        Assert.True(Until(() => !UI.tutorialOn, 120f), "the tutorial does not end at stage " + UI.tutorialStage);
        Assert.Equal(16, UI.tutorialStage);
        Assert.Equal(Text(7, 0), UI.tutorialText2.text);
        Assert.Contains(Host.Screen(), line => line.StartsWith("Objectives window title"));
        Do("focus off");
        ReloadPrefs();
        Assert.Equal(0, PlayerPrefs.GetInt("Tutorial"));
    }

    [Fact]
    public void ACornerTurnedGoesOnAMissedOneFallsAndAWrongTurnIsMarked()
    {
        // The tutorial's first piece is always a right corner, and a fall starts it again.
        Start("Tutorial", 1);
        AutoTurn = false;
        Play();
        Assert.True(Until(() => Player.isInRotatePos, 15f), "no corner");
        Do("swipe right");
        Assert.True(Until(() => !Player.isInRotatePos, 3f));
        // Turned right: the orientation follows and no missed-turn flag is set.
        Assert.Equal(PLAYER_ORIENTATION.RIGHT, Player.playerOrientation);
        Assert.False(Player.diedAfterDidntRotate);
        Kill();

        Assert.True(Until(() => Running && Player.playerOrientation == PLAYER_ORIENTATION.FORWARD, 3f));
        Assert.True(Until(() => Player.isInRotatePos, 15f), "no corner");
        // Back running and facing forward, the next corner passes with no swipe: the missed-turn
        // flag is set, the orientation stays forward and the player falls, with the tutorial's
        // fall text.
        Assert.True(Until(() => !Player.isInRotatePos, 3f));
        Assert.True(Player.diedAfterDidntRotate);
        Assert.Equal(PLAYER_ORIENTATION.FORWARD, Player.playerOrientation);
        Assert.True(Until(() => Movement == PLAYER_MOVEMENT.DEAD, 5f), "no fall");
        Assert.Equal(Text(9, 0), UI.tutorialText.text);

        Assert.True(Until(() => Running, 3f));
        Assert.True(Until(() => Player.isInRotatePos, 15f), "no corner");
        // At the third right corner a left swipe turns the player left and also sets the flag for
        // a half turn on revive.
        Do("swipe left");
        Assert.True(Until(() => !Player.isInRotatePos, 3f));
        Assert.Equal(PLAYER_ORIENTATION.LEFT, Player.playerOrientation);
        Assert.True(Player.diedAfterDidntRotate && Player.rotate180degreesOnRevive);
    }

    [Fact]
    public void ALeftCornerTurnedLeadsOnToTheNextPiece()
    {
        Start();
        Play();
        // A left corner shows as rotateleftOnRevive set at the turning position; nothing swipes
        // here, yet within 3 s the orientation is LEFT, and 3 s later the player must still be
        // running.
        Assert.True(Until(() => Player.isInRotatePos && Player.rotateleftOnRevive, 60f), "no left corner");
        Assert.True(Until(() => Player.playerOrientation == PLAYER_ORIENTATION.LEFT, 3f));
        Wait(3f);
        Assert.True(Running, "the player fell after the left corner");
    }

    [Fact]
    public void AJumpObstacleIsSurvivedBySwipingUpAndKillsWithoutASwipe()
    {
        Start();
        Play();
        Do("swipe up");
        Assert.True(Until(() => Player.playerState == PLAYER_STATE.JUMPING, 1f));
        GameObject obstacle = PutOnPlayer(Piece(SpawningController.Instance.poolOfSimpleJumpObstacles, "Jump"), "Jump");
        Wait(0.1f);
        Assert.NotEqual(PLAYER_MOVEMENT.DEAD, Movement);
        obstacle.SetActive(false);
        Assert.True(Until(() => Player.playerState == PLAYER_STATE.NONE, 3f));
        Kill();
        ReviveWindow();
    }

    [Fact]
    public void SlidingPassesUnderBombsKillSpikesRiseAndTripFlamesBurnToDeath()
    {
        Start("TotalCoins", 10000);
        SpawningController spawning = SpawningController.Instance;
        Play();
        Do("swipe down");
        Assert.True(Until(() => Player.playerState == PLAYER_STATE.SLIDING, 1f));
        PutOnPlayer(Piece(spawning.poolOfSimpleSlideObstacles, "Slide"), "Slide");
        Wait(0.1f);
        Assert.NotEqual(PLAYER_MOVEMENT.DEAD, Movement);
        Assert.True(Until(() => Player.playerState == PLAYER_STATE.NONE, 2f));

        // The bomb is the first trip obstacle named with Bomberman; its explosion must kill within
        // 1 s, and the 10000 coins pay the revive.
        PutOnPlayer(spawning.poolOfSimpleTripObstacles.First(o => o.name.Contains("Bomberman")), "Explosion");
        Assert.True(Until(() => Movement == PLAYER_MOVEMENT.DEAD, 1f), "the bomb does not kill");
        Revive();

        Assert.True(Until(() => Movement == PLAYER_MOVEMENT.RUNNING, 5f));
        GameObject spikes = PutOnPlayer(Piece(spawning.poolOfSimpleSpikeObstacles, "SpikeTrigger"), "SpikeTrigger");
        Wait(0.1f);
        // Entering the spike trigger raises the spikes through the SpikeIn animator flag; the
        // stumble part then trips the player.
        Assert.True(spikes.GetComponent<SpikeTrigger>().anim.GetBool("SpikeIn"));
        PutOnPlayer(spikes, "Stumble");
        Assert.True(Until(() => Movement == PLAYER_MOVEMENT.TRIPPED, 1f), "the spikes do not trip");

        PutOnPlayer(Piece(spawning.poolOfSimpleJumpObstacles, "Flames"), "Flames");
        Assert.True(Until(() => Movement == PLAYER_MOVEMENT.BURNED, 1f), "the flames do not burn");
        // The stumble's recovery leaves him burned until the burn kills.
        Assert.True(Until(() => Movement != PLAYER_MOVEMENT.BURNED, 2f));
        Assert.Equal(PLAYER_MOVEMENT.DEAD, Movement);
    }

    [Fact]
    public void StumblingAgainWhileTheApeChasesLetsItCatchThePlayer()
    {
        Start();
        Play();
        // With no head start seeded, the run opens with the player tripped and the ape shown, so a
        // swipe right at once is a second stumble that lets the ape kill.
        Assert.Equal(PLAYER_MOVEMENT.TRIPPED, Movement);
        Assert.True(Player.kingKong.activeSelf);
        Do("swipe right");
        Assert.True(Player.kingkongKillPlayer);
        Assert.True(Until(() => Movement == PLAYER_MOVEMENT.DEAD, 3f), "the ape does not catch him");
    }

    [Fact]
    public void CoinsCountByTierAndAFullBarFiresTheIdolAbility()
    {
        Start();
        Play();
        int coins = UI.coinsCollected;
        // Each coin fills the bar by its value once it lands there: bronze 1, silver 2, gold 3.
        Transform mask = CoinBarController.Instance.uiMask;
        // Fill awards one coin and returns how far the bar mask rose, measured only after every
        // flying bar coin has landed.
        float Fill(string tag)
        {
            float y = mask.localPosition.y;
            Coin(tag);
            Assert.True(Until(() => CoinBarController.Instance.poolOfCoins.All(c => !c.activeSelf), 3f), "the coin does not land");
            return mask.localPosition.y - y;
        }
        float bronze = Fill("BronzeCoin");
        Assert.True(bronze > 0f);
        // Silver and gold rise two and three times as far as bronze, to four decimals, and the
        // three coins add 1 + 2 + 3 = 6.
        Assert.Equal(2 * bronze, Fill("SilverCoin"), 4);
        Assert.Equal(3 * bronze, Fill("GoldCoin"), 4);
        Assert.Equal(coins + 6, UI.coinsCollected);
        Assert.Equal(UI.coinsCollected.ToString(), UI.coinsInGame.text);
        Assert.True(Until(() => { Coin("BronzeCoin"); return Goals.abilitiesUsed > 0; }, 15f), "the bar never fills");
        // The idol flies from the bar to the player and pays 50.
        GameObject idol = CoinBarController.Instance.idolForMovingFromBarToPlayer;
        Assert.True(idol.activeSelf);
        coins = UI.coinsCollected;
        Assert.True(Until(() => !idol.activeSelf, 2f));
        Assert.True(UI.coinsCollected >= coins + 50);
        Assert.False(CoinBarController.Instance.IsBarFull());
    }

    [Fact]
    public void TheMagnetOutfitsAbilityDrainsTheBarAndImmortalityRevivesWithoutTheWindow()
    {
        Start("AndyTexture", 2, "TotalCoins", 0);
        Assert.Equal(PlayerAbility.Magnet, GameController.PLAYER_ABILITY);
        Play();
        Assert.True(Until(() => { Coin("BronzeCoin"); return GameController.PLAYER_ABILITY_ACTIVE; }, 15f), "the bar never fills");
        Assert.True(Player.magnetParticle.gameObject.activeSelf);
        // Coins taken meanwhile still fill it, so it drains slowly.
        Assert.True(Until(() => !GameController.PLAYER_ABILITY_ACTIVE, 40f), "the bar does not drain");
        Assert.True(Running);
        Assert.False(Player.magnetParticle.gameObject.activeSelf);

        // A second Start within the same test begins again with outfit 4, whose ability brings the
        // player back from a death within 2 s without the revive window.
        Start("AndyTexture", 4);
        Play();
        Assert.True(Until(() => { Coin("BronzeCoin"); return GameController.PLAYER_ABILITY_ACTIVE; }, 15f), "the bar never fills");
        Kill();
        Assert.True(Until(() => Running, 2f), "no revive");
        Assert.False(UI.reviveScreen.activeSelf);
    }

    [Fact]
    public void CoinTiersFollowTheCoinsUpgradeAndTheDistance()
    {
        Start("CoinsUpgrade", 5, "HeadStartAvailable", 1);
        Play();
        Assert.True(Until(() => LaidCoins.Any(), 10f), "no coins laid");
        Assert.All(LaidCoins, c => Assert.Equal("BronzeCoin", c.tag));
        UI.distanceRun = 2100f; // as if that far had been run

        // With the coins upgrade at 5 and a head start the first coins are all bronze; gold must
        // appear within 15 s of the jump to 2100 m, then silver.
        Assert.True(Until(() => LaidCoins.Any(c => c.tag == "GoldCoin"), 15f), "no gold coins past 2000 m");
        Assert.True(Until(() => LaidCoins.Any(c => c.tag == "SilverCoin"), 15f), "no silver coins past 1000 m");
    }

    [Fact]
    public void PowerUpsMagnetTakesCoinsWithItsBonusInvulnerabilityProtectsAndTheIdolPays()
    {
        Start("MagnetUpgrade", 3, "IdolUpgrade", 1);
        Play();
        SpawningController spawning = SpawningController.Instance;
        // Still on the starter, where no coins lie: only these count.
        PutOnPlayer(spawning.magnetSpawned, "Magnet");
        Assert.True(Until(() => PlayerController.MAGNET_ON, 1f));
        Assert.True(Player.magnetParticle.gameObject.activeSelf);
        int coins = UI.coinsCollected;
        Coin("GoldCoin");
        Wait(0.1f);
        // With this magnet upgrade the gold coin's 3 count twice, giving 6, and the idol then adds
        // 100 more.
        Assert.Equal(coins + 3 * 2, UI.coinsCollected);

        PutOnPlayer(spawning.idolSpawned, "Idol");
        Assert.True(Until(() => UI.coinsCollected == coins + 6 + 100, 1f));

        PutOnPlayer(spawning.invulnerabilitySpawned, "Invulnerability");
        Assert.True(Until(() => Movement == PLAYER_MOVEMENT.SPRINTING, 1f));
        // Under invulnerability the player sprints, and a jump obstacle placed on him leaves him
        // sprinting 0.2 s later.
        PutOnPlayer(Piece(spawning.poolOfSimpleJumpObstacles, "Jump"), "Jump");
        Wait(0.2f);
        Assert.Equal(PLAYER_MOVEMENT.SPRINTING, Movement);
    }

    [Fact]
    public void PoolsGrowWhenNoPieceIsFree()
    {
        Start();
        SpawningController spawning = SpawningController.Instance;
        int coins = spawning.poolOfCoins.Count;
        // The loop asks for one coin more than the pool holds, e.g. 31 calls for a pool of 30, so
        // exactly one new coin is added.
        for (int i = 0; i <= coins; i++)
            spawning.GetFreeCoin();
        Assert.Equal(coins + 1, spawning.poolOfCoins.Count);

        spawning.poolOfSimpleTripObstacles.ForEach(o => o.SetActive(true));
        int trips = spawning.poolOfSimpleTripObstacles.Count;
        Assert.False(spawning.GetSimpleTripObstacle().activeSelf);
        Assert.Equal(trips + 1, spawning.poolOfSimpleTripObstacles.Count);

        // A new pattern for a left corner is mirrored like the corner.
        spawning.poolOfTempleRight.ForEach(o => o.SetActive(true));
        // Every right temple pattern is busy, so a new one is made, and for -1 its x scale is -1.
        Assert.Equal(-1f, spawning.GetPatternForTempleRight(-1f).transform.localScale.x);
    }

    [Fact]
    public void APlatformRecycledBeforeItsPatternIsPlacedPlacesOneWhenReused()
    {
        Start();
        GameObject road = SpawningController.Instance.poolOfSimpleRoads.First(o => !o.activeSelf);
        // The road is turned on, off and on again at once; within 1 s it must still get a pattern.
        road.SetActive(true);
        road.SetActive(false);
        road.SetActive(true);
        Assert.True(Until(() => road.GetComponent<PlatformScript>().patternAttached != null, 1f), "no pattern on the reused platform");
    }
}
