/*
 * Each test drives the game as a player would, with typed commands through the base class's Do:
 * press a button, wait some seconds, tap, drag, send a key, or show the screen. It then checks the
 * printed screen or service output, and sometimes game state such as the star balance, purchases
 * or Engine.quit. Every test starts from a fresh launch with its own data folder. Two tests call
 * Launch again on that same folder to check that a setting survives a restart. The tests that need
 * finished rounds build them from the base class's Play, Hit and Lose helpers.
 */
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>The jobs of the menus, pages, offers and the store.</summary>
public class PageTests : GameTest
{
    [Fact]
    public void SubMenusOpenAndGoBackAndBackAtHomeQuits()
    {
        // The wait lets the menu transition finish before show lists the buttons.
        Assert.Contains("buttons: Level1, Level2, Back, WatchAd, FX, Language (LANGUAGE), Restore", Do("wait 1", "press Settings", "wait 1", "show"));
        Assert.Contains("Play, WatchAd, Settings", Do("press Back", "wait 1", "show"));
        Assert.Contains("Back, WatchAd, Achievements, Leaderboard, LogOut", Do("press Cloud", "wait 1", "show"));
        Assert.Contains("Play, WatchAd, Settings", Do("key Escape", "wait 1", "show"));
        // The first Escape, pressed inside a sub-menu, only goes back to the home menu; only a
        // second Escape, pressed at home, quits.
        Assert.False(Engine.quit);
        Do("key Escape");
        Assert.True(Engine.quit);
    }

    [Fact]
    public void CloudServiceSignsInShowsScoresAndLogsOut()
    {
        Play();
        Hit();
        Hit();
        Lose();
        // Two hits and then a loss give a best score of 2, which the leaderboard reports after
        // sign-in.
        Assert.Contains("[Play Games] signed in\n[Play Games] leaderboard YOUR_LEADERBOARD_BEST_SCORES_ID: your best 2", Do("press Cloud", "wait 1", "press Leaderboard"));
        Assert.Contains("[Play Games] achievements unlocked: none", Do("press Achievements"));
        Assert.Contains("[Play Games] signed out", Do("press LogOut"));
    }

    [Fact]
    public void FXSettingIsKeptAfterARestart()
    {
        Do("wait 1", "press Settings", "wait 1", "press FX");
        Assert.Contains("music: off", Show());
        Launch();
        Assert.Contains("music: off", Show());
        // With FX off, the FX button is dimmed to a red of .4, checked to three decimals.
        Assert.Equal(.4f, ContextMenu.Instance.UIFX.color.r, 3);
        Do("press Play");
        // Nothing is played once, because sound stays off after the restart.
        Assert.Null(SoundManager.Instance.soundSource.lastPlayedOnce);
    }

    [Fact]
    public void StatsPageShowsTwoRounds()
    {
        Play();
        Hit();
        Hit();
        Lose();
        Do("press Replay", "wait 1");
        Hit();
        Lose();
        var page = Do("press Stats", "wait 1.5", "show");
        // Rounds of 2 and 1 points give a best of 2, 2 games, a total of 3 and an average of 3 / 2
        // = 1.5. Only the fixed start of the time spent is matched.
        Assert.Contains("texts: STATS | Best Score | 2 | GAME PLAYED | 2 | TOTAL SCORE | 3 | AVERAGE | 1.5 | TIME SPENT | 0:00:", page);
        Assert.Contains("scene: GamePlay", Do("press Back", "wait 1.5", "show"));
    }

    [Fact]
    public void LanguageChangeIsKeptAfterARestart()
    {
        Assert.Contains("English (English), French (French), Spanish (Spanish), Back", Do("wait 1", "press Settings", "wait 1", "press Language", "wait 1.5", "show"));
        // The French choice takes effect at once, and the language page's own title switches.
        Assert.Contains("texts: LANGUE", Do("press French", "show"));
        Assert.Contains("scene: GamePlay", Do("key Escape", "wait 1.5", "show"));
        Launch();
        // After a relaunch, the home button's label is still in French, read back from saved
        // settings.
        Assert.Contains("Settings (RÉGLAGES)", Show());
    }

    [Fact]
    public void MoreGamesSnapsToTheDraggedGameAndOpensItsLink()
    {
        Assert.Contains("dots: (*) ( ) ( )", Do("wait 1", "press MoreGames", "wait 1.5", "show"));
        // A drag of 350 to the left moves the marker to the second dot.
        Assert.Contains("dots: ( ) (*) ( )", Do("drag -350", "wait 1", "show"));
        var panel = (RectTransform)((ScrollRectSnap)UnityEngine.Object.FindObjectOfType(typeof(ScrollRectSnap))).parent.transform;
        // The snap settles the panel on the second game's stop at -300, not where the drag left
        // it, checked to whole pixels.
        Assert.Equal(-300, panel.anchoredPosition.x, 0);
        Assert.Contains("[URL] opens https://www.games-studio.example/games/color-snake", Do("tap"));
        Assert.Contains(AnalyticsService.MORE_GAME_SCENE, GoogleAnalyticsV3.instance.screens);
    }

    [Fact]
    public void CharactersAreBoughtWithStarsAndSelected()
    {
        Do("wait 1", "press WatchAd", "press Facebook", "press Like", "press Characters", "wait 1.5");
        // The ad's +80 and the Like reward are spent nowhere yet; Character1 is owned and selected
        // from the start.
        Assert.Contains("Character1 (selected), Character2 (100, locked)", Show());
        Do("press Character5");
        // The first press buys Character5 but leaves the selection unchanged, so the label shows
        // no "(selected)".
        Assert.Contains("Character5, Character6 (100, locked)", Show());
        // With the ad's 80 and a price of 100, a balance of 60 means the Like paid 80.
        Assert.Equal(60, IStore.GetBalance(IStoreIDS.VIRTUAL_CURRENCY));
        // A second press on an owned character selects it.
        Assert.Contains("Character1, Character2 (100, locked), Character3 (100, locked), Character4 (100, locked), Character5 (selected)", Do("press Character5", "show"));
        // 60 stars cannot cover Character6's price of 100, so the purchase fails with a pop-up and
        // nothing is bought.
        Assert.Contains("pop-up: OOPS! / There was a problem during purchase! Please try again.", Do("press Character6", "show"));
        Assert.False(IStore.IsPurchased("Character6"));
    }

    [Fact]
    public void HundredStarsOfferARandomCharacter()
    {
        Assert.Contains("texts: +80", Do("wait 1", "press WatchAd", "show"));
        // The ad offer disappears after one use, and 80 stars are not enough for the unlock offer.
        Assert.DoesNotContain("WatchAd", Show());
        Assert.DoesNotContain("UnlockCharacter", Show());
        Assert.Contains("UnlockCharacter", Do("press Facebook", "press Like", "show"));
        Assert.Contains("texts: +80 | NEW!", Do("press UnlockCharacter", "show"));
        Assert.Equal(60, IStore.GetBalance(IStoreIDS.VIRTUAL_CURRENCY));
        // Character1 to Character29 are counted: the starting Character1 plus the one unlocked at
        // random make two.
        Assert.Equal(2, Enumerable.Range(1, 29).Count(i => IStore.IsPurchased("Character" + i)));
    }

    [Fact]
    public void FacebookOffersPayOnceEach()
    {
        var sent = Do("wait 1", "press Facebook", "press Like", "press Facebook", "press ShareFB", "press Facebook", "press Invite");
        Assert.Contains("[URL] opens https://www.facebook.com/", sent);
        Assert.Contains("[Facebook] shares https://fb.me/YOUR_APP_LINK_ID", sent);
        Assert.Contains("[Facebook] sends an invite to https://fb.me/YOUR_APP_LINK_ID", sent);
        // Three Facebook offers bring the balance to 240.
        Assert.Equal(240, IStore.GetBalance(IStoreIDS.VIRTUAL_CURRENCY));
        Assert.Contains("[OK (OK), Like (done), ShareFB (done), Invite (done)]", Do("press Facebook", "show"));
        Do("press Invite");
        // A second Invite, after all three offers show done, pays nothing more.
        Assert.Equal(240, IStore.GetBalance(IStoreIDS.VIRTUAL_CURRENCY));
    }

    [Fact]
    public void RemovingAdsIsNotPaidAndRestoreFindsNothing()
    {
        // The product id is BUILD_ID and REMOVE_AD joined. The billing service reports the
        // purchase as not paid and cancelled.
        Assert.Contains("[Billing] " + IStoreIDS.BUILD_ID + IStoreIDS.REMOVE_AD + " for 0.99: not paid, purchase cancelled", Do("wait 1", "press RemoveAd"));
        Assert.Contains("pop-up: OOPS! / There was a problem during purchase! Please try again.", Show());
        // The failed purchase leaves the RemoveAd button on offer after the pop-up is closed.
        Assert.Contains("RemoveAd", Do("press OK", "show"));
        Assert.Contains("[Billing] restore: no purchases on record", Do("press Settings", "wait 1", "press Restore"));
        Assert.Contains("pop-up: CONGRATULATION! / Restored all items!", Show());
        // A restore that finds no purchases still reports success, yet grants nothing.
        Assert.False(IStore.IsPurchased(IStoreIDS.REMOVE_AD));
    }

    [Fact]
    public void ShareSendsAScreenshot()
    {
        // The screenshot size is the fixed 720 by 1280 screen.
        Assert.Contains("[Share] screenshot 720x1280 \"Look at my score!\": So much FUN!!!", Do("wait 1", "press Share"));
    }

    [Fact]
    public void EscapeGoesBackFromAPage()
    {
        Assert.Contains("scene: Purchase", Do("wait 1", "press Characters", "wait 1.5", "show"));
        // Escape on a page returns to the game scene, as a Back button would.
        Assert.Contains("scene: GamePlay", Do("key Escape", "wait 1.5", "show"));
    }
}
