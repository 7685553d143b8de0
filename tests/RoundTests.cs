/*
 * Drives whole rounds through the GameTest helpers, then checks the text Show prints, the static
 * game flags, store balances, stats and the list of analytics screens. Each test starts at the
 * menu or with Play, then feeds taps through Hit, Miss and Lose or named commands through Do. It
 * then asserts on the printed screen and on shared static state such as GlobalData and
 * ScoreManager. Waits passed to Do advance game time, so the order of commands and the wait
 * lengths decide which pop-up or screen is up when each assertion runs.
 */
using System.Linq;
using Soomla.Store;
using UnityEngine;
using UnityEngine.Advertisements;
using Xunit;

/// <summary>The jobs of a round: play, score, revive, replay, pause, levels and the tutorial.</summary>
public class RoundTests : GameTest
{
    [Fact]
    public void StartsAtTheMenuWithItsMusic()
    {
        var screen = Show();
        Assert.Contains("scene: GamePlay", screen);
        Assert.Contains("Play, WatchAd, Settings (SETTINGS), Cloud", screen);
        Assert.Contains("music: home", screen);
        // The last entry of the screens list is the most recently reported screen, so the menu
        // must be the latest one.
        Assert.Equal(AnalyticsService.MENU_SCENE, GoogleAnalyticsV3.instance.screens.Last());
    }

    [Fact]
    public void GapHitsScoreAStarPaysAndAMissEndsPlay()
    {
        Play();
        Assert.Contains("rings: 6 circles", Show());
        Hit();
        Hit();
        Hit();
        // After three hits the star balance is exactly 1 and the score text reads 3.
        Assert.Equal(1, IStore.GetBalance(IStoreIDS.VIRTUAL_CURRENCY));
        Assert.Contains("texts: 3", Show());
        // A miss stops play but offers a revival instead of ending the game at once.
        Miss();
        Assert.False(GlobalData.isInGamePlay);
        Assert.Contains("pop-up: RESUME / RESUME GAME? [Yes (YES), No (NO)]", Show());
    }

    [Fact]
    public void UnansweredRevivalOfferGoesToTheGameOverScreenAndRecordsTheGame()
    {
        Play();
        Hit();
        Hit();
        Miss();
        // Just over five seconds lets the offer lapse, and the game-over texts appear only after
        // two more seconds.
        Do("wait 5.1");
        Assert.DoesNotContain("pop-up", Show());
        Do("wait 2");
        Assert.Contains("texts: GAME OVER | 2 | BEST 2", Show());
        // Stats come back as strings: one game played, and total and best of 2 from the two hits.
        Assert.Equal(("1", "2", "2"), (Stat.GetTotalGamePlayed(), Stat.GetTotalScore(), Stat.GetBestScore()));
        Assert.Equal(AnalyticsService.GAME_OVER_SCENE, GoogleAnalyticsV3.instance.screens.Last());
    }

    [Fact]
    public void WatchedRevivalVideoResumesTheRoundOnce()
    {
        Play();
        Hit();
        Hit();
        Miss();
        // Do returns what was printed while its commands ran, so the ad log line is checked on the
        // call itself.
        Assert.Contains("[Ad] rewardedVideo ad shown: finished", Do("press Yes", "wait 0.5"));
        Assert.True(GlobalData.isInGamePlay);
        Assert.Contains("score: 2    rings: 6 circles", Show());
        Assert.Equal(AnalyticsService.REVIVIAL_SCENE, GoogleAnalyticsV3.instance.screens.Last());
        Hit();
        // The revival is spent, so this second miss skips the offer, and the revived round still
        // counts as a single game.
        Miss();
        Assert.DoesNotContain("pop-up", Show());
        Do("wait 2");
        Assert.Contains("texts: GAME OVER | 3 | BEST 3", Show());
        Assert.Equal("1", Stat.GetTotalGamePlayed());
    }

    [Fact]
    public void SkippedRevivalVideoSaysSoAndEndsTheGame()
    {
        Play();
        Hit();
        Miss();
        // Makes the next rewarded video report skipped rather than finished.
        Advertisement.SkipNextVideo();
        Assert.Contains("ad shown: skipped", Do("press Yes", "wait 2"));
        var screen = Show();
        Assert.Contains("pop-up: OOPS! / Video cancelled - No bonus life acquired", screen);
        Assert.Contains("GAME OVER | 1 | BEST 1", screen);
        Assert.False(GlobalData.isInGamePlay);
    }

    [Fact]
    public void ReplayStartsAFreshRound()
    {
        Play();
        Hit();
        Lose();
        Do("press Replay", "wait 1");
        Assert.True(GlobalData.isInGamePlay);
        Assert.Contains("texts: 0", Show());
        Assert.Equal(6, Manage.Instance.activeCircles.Count);
        Hit();
    }

    [Fact]
    public void Level2PlaysOnOctagons()
    {
        var menu = ContextMenu.Instance;
        Do("press Level2");
        // Choosing Level2 swaps the selected and deselected colours between the two level buttons.
        Assert.Equal((menu.deselectedColor, menu.selectedColor), (menu.level1Image.color, menu.level2Image.color));
        Play();
        Assert.Contains("rings: 6 octagons", Show());
        // An octagon ring has eight cells.
        Assert.Equal(8, Manage.Instance.firstCircle.cells.Length);
        Hit();
    }

    [Fact]
    public void TutorialShowsOnFirstPlayAndThroughHelp()
    {
        Do("press Play", "wait 1");
        Assert.Contains("TUTORIAL", Show());
        // Steps single frames, at most 600, until the tutorial pauses for its hand prompt, so the
        // test cannot hang if it never pauses.
        for (int i = 0; i < 600 && !Tutorial.doPause; i++) Engine.Frame();
        Assert.Contains("images: Hand", Show());
        Do("tap", "wait 0.3");
        // The tutorial tap empties one ring, six down to five, without adding to the score.
        Assert.Equal((0, 5), (ScoreManager.score, Manage.Instance.activeCircles.Count));
        Do("press HideTutorial", "wait 1");
        Assert.False(GlobalData.isInTutorial);
        Assert.DoesNotContain("TUTORIAL", Show());
        Lose();
        // Help reopens the tutorial after an ordinary game has ended.
        Do("press Help", "wait 1");
        Assert.True(GlobalData.isInTutorial);
        Assert.Contains("HideTutorial", Show());
    }

    [Fact]
    public void EscapeAndSuspendPauseUntilThePopUpCloses()
    {
        Play();
        foreach (var pause in new[] { "key Escape", "suspend" })
        {
            Do(pause);
            // The gap angle must hold still while paused and move again after OK, which shows
            // rotation stops and restarts.
            float gap = Shell.GapAngle().Value;
            Assert.Contains("pop-up: PAUSED", Do("wait 1", "show"));
            Assert.Equal(gap, Shell.GapAngle().Value);
            Do("press OK", "wait 0.5");
            Assert.False(GlobalData.isInPause);
            Assert.NotEqual(gap, Shell.GapAngle().Value);
        }
    }

    [Fact]
    public void RateIsAskedEveryFourthGameUntilRated()
    {
        Play();
        Lose();
        // No pop-up follows the first three game ends; only the fourth end asks for a rating.
        for (int game = 2; game <= 4; game++)
        {
            Assert.DoesNotContain("pop-up", Show());
            Do("press Replay", "wait 1");
            Lose();
        }
        Assert.Contains("pop-up: RATE / If you like the game, would you please leave a review?", Show());
        Assert.Contains("[URL] opens https://play.google.com/store/apps/details?id=", Do("press Rate"));
        Assert.DoesNotContain("pop-up", Show());
        // Once the player has rated, eight more checks all say no.
        for (int game = 0; game < 8; game++) Assert.False(RateApp.CheckForReviewApp());
    }
}
