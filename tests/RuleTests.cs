/*
 * Checks the lower-level rules the rounds rely on: difficulty steps, ring hand-off, colour
 * picking, loading of localized text, free-star offers, ownership by balance, stats arithmetic,
 * pacing of full-screen ads and sprite geometry. Most tests call the game classes directly and
 * read their static fields. GameTest helpers are used only where a round or a launch is needed.
 * Two tests touch files under the run directory: one writes a CrLf language file and removes it in
 * a finally block, and the other deletes PlayerPrefs.json before relaunching.
 */
using System;
using System.IO;
using Soomla.Store;
using UnityEngine;
using Xunit;

/// <summary>The rules the jobs rest on.</summary>
public class RuleTests : GameTest
{
    [Fact]
    public void DifficultyStepsAtExactScoresAndResetKeepsTheLastValues()
    {
        ScoreManager.score = 11;
        Engine.Frame();
        // A score of 11 gives speed 160, zoom .33 and at most one empty cell.
        Assert.Equal((160f, .33f, 1), (Difficulty.CURRENT_CIRCLE_ROTATION_SPEED, Difficulty.CURRENT_ZOOM_SPEED, Difficulty.MAX_EMPTY_CELL));
        // Going back to 10 and then to 25 only raises the empty-cell limit to 2, while speed and
        // zoom keep their values.
        ScoreManager.score = 10;
        Engine.Frame();
        ScoreManager.score = 25;
        Engine.Frame();
        Assert.Equal((160f, .33f, 2), (Difficulty.CURRENT_CIRCLE_ROTATION_SPEED, Difficulty.CURRENT_ZOOM_SPEED, Difficulty.MAX_EMPTY_CELL));
        // Reset copies the current values into the LAST_ fields, then restores speed 150, zoom .2,
        // one empty cell and a last cell size of 2.
        Difficulty.Reset();
        Assert.Equal((160f, .33f, 2), (Difficulty.LAST_CIRCLE_ROTATION_SPEED, Difficulty.LAST_CURRENT_ZOOM_SPEED, Difficulty.LAST_MAX_EMPTY_CELL));
        Assert.Equal((150f, .2f, 1, 2f), (Difficulty.CURRENT_CIRCLE_ROTATION_SPEED, Difficulty.CURRENT_ZOOM_SPEED, Difficulty.MAX_EMPTY_CELL, Difficulty.LAST_CELL_SIZE));
    }

    [Fact]
    public void AnEmptiedRingGivesWayToTheNext()
    {
        Play();
        var manage = Manage.Instance;
        GameObject first = manage.activeCircles[0], second = manage.activeCircles[1];
        Hit();
        // One hit passes the active role to the second ring.
        Assert.Same(second, manage.activeCircle);
        Assert.Contains(manage.firstCircle.cellColliders, c => c.tag == CONSTANT.TAG_ACTIVE_CELL_COLLIDER);
        // The first ring's child is scaled to the fire distance, compared to one decimal place.
        Assert.Equal(manage.firstCircle.child.transform.localScale.x, CircleCell.fireDist.x, 1);
        Do("wait 0.2");
        // After 0.2 s the emptied ring is hidden but stays in the circles list.
        Assert.False(first.activeSelf);
        Assert.Contains(first, manage.circles);
    }

    [Fact]
    public void ColorBankNeverRepeatsAPaletteOrAColourInARow()
    {
        var bank = ColorBank.Instance;
        Color last = default;
        // Each of 200 rounds checks that SetColor yields a new palette object, and that the picked
        // colour differs from the previous pick and from the palette's first entry.
        for (int i = 0; i < 200; i++)
        {
            var palette = ColorBank.currentColors;
            bank.SetColor();
            Assert.NotSame(palette, ColorBank.currentColors);
            var color = bank.GetColor(ColorBank.currentColors);
            Assert.NotEqual(last, color);
            Assert.NotEqual(ColorBank.currentColors[0], color);
            last = color;
        }
    }

    [Fact]
    public void EveryLanguageHasEveryTextWhateverItsLineEndsAndValuesKeepTheirCommas()
    {
        foreach (var language in new[] { "French", "Spanish", "English" })
        {
            Localize.Instance.ChangeLanguage(language);
            // Every public field name of Messages serves as a text key and must resolve to a
            // non-empty string in each language.
            foreach (var field in typeof(Messages).GetFields())
                Assert.NotEqual("", Localize.Instance.GetTextValue(field.Name));
        }
        Assert.Equal("If you like the game, would you please leave a review?", Localize.Instance.GetTextValue("if_you_like_this_game"));
        // An unknown key yields the empty string rather than throwing.
        Assert.Equal("", Localize.Instance.GetTextValue("no_such_text"));
        Assert.Equal("LANGUAGE", Localize.Instance.GetTextWithVariableKey("language"));
        var languages = Path.Combine(AppContext.BaseDirectory, "Resources", "Languages");
        // Rewrites English.csv with CRLF line ends as a separate language, so the same lookups are
        // checked against Windows line ends.
        File.WriteAllText(Path.Combine(languages, "CrLf.csv"), File.ReadAllText(Path.Combine(languages, "English.csv")).Replace("\n", "\r\n"));
        try
        {
            Localize.Instance.ChangeLanguage("CrLf");
            Assert.Equal("LANGUAGE", Localize.Instance.GetTextValue("language"));
        }
        finally { File.Delete(Path.Combine(languages, "CrLf.csv")); }
    }

    [Fact]
    public void FreeStarsComeOnTheThirdCheckOnceAndDailyAfterSixHours()
    {
        // A first launch, stopped before its first frame: the video network is not up yet.
        File.Delete(Path.Combine(data, "PlayerPrefs.json"));
        // Deleting the prefs file and launching without running frames gives a first-launch state.
        Launch(run: false);
        var offers = IncentiveService.Instance;
        offers.CheckToShowOffer();
        offers.CheckToShowOffer();
        Assert.False(offers.freeOfferButton.activeSelf);
        // The third check is the first to show the button, and it shows the first-time offer.
        offers.CheckToShowOffer();
        Assert.Equal((true, IncentiveService.OFFERS.FIRST_TIME), (offers.freeOfferButton.activeSelf, offers.CURRENT_OFFER));
        offers.DoCelebration();
        Assert.Equal((80, true), (IStore.GetBalance(IStoreIDS.VIRTUAL_CURRENCY), offers.success80.activeSelf));
        offers.CheckToShowOffer();
        Assert.False(offers.freeOfferButton.activeSelf);
        // 5.9 hours since the stored time is still too soon, while exactly 6 is enough for the
        // daily offer.
        PlayerPrefs.SetString("DAILY_OFFER_TIME", Saved(DateTime.Now.AddHours(-5.9)));
        offers.CheckToShowOffer();
        Assert.False(offers.freeOfferButton.activeSelf);
        PlayerPrefs.SetString("DAILY_OFFER_TIME", Saved(DateTime.Now.AddHours(-6)));
        offers.CheckToShowOffer();
        Assert.Equal((true, IncentiveService.OFFERS.DAILY), (offers.freeOfferButton.activeSelf, offers.CURRENT_OFFER));
        offers.DoCelebration();
        offers.CheckToShowOffer();
        // The daily claim adds another 80, for 160, and the button hides again right after.
        Assert.Equal((160, false), (IStore.GetBalance(IStoreIDS.VIRTUAL_CURRENCY), offers.freeOfferButton.activeSelf));
    }

    /// <summary>
    /// Joins the time parts with underscores and no zero padding, so hour 9, minute 5, second 3
    /// ends in 9_5_3.
    /// </summary>
    static string Saved(DateTime t) => $"{t.Year}_{t.Month}_{t.Day}_{t.Hour}_{t.Minute}_{t.Second}";

    [Fact]
    public void OnlyABalanceOfExactlyOneCountsAsOwned()
    {
        // CHARACTER_1 counts as owned from the start, while stars do not.
        Assert.True(IStore.IsPurchased(IStoreIDS.CHARACTER_1));
        Assert.False(IStore.IsPurchased(IStoreIDS.VIRTUAL_CURRENCY));
        IStore.Give(IStoreIDS.VIRTUAL_CURRENCY, 1);
        Assert.True(IStore.IsPurchased(IStoreIDS.VIRTUAL_CURRENCY));
        IStore.Give(IStoreIDS.VIRTUAL_CURRENCY, 1);
        // A balance of 2 is not owned, because IsPurchased tests for exactly 1.
        Assert.False(IStore.IsPurchased(IStoreIDS.VIRTUAL_CURRENCY));
    }

    [Fact]
    public void StatsAverageAndTimeSpent()
    {
        // Before any game, the average prints with one decimal place and the time spent prints as
        // h:mm:ss.
        Assert.Equal(("0.0", "0:00:00"), (Stat.GetAVG(), Stat.GetTimeSpent()));
        // Record returns the best score so far: 3 after scoring 3, and still 3 after scoring 2.
        Assert.Equal(3, Stat.Record(3, 1.5f));
        Assert.Equal(3, Stat.Record(2, 3723.9f));
        // Two games total 5, so the average is 5 / 2 = 2.5; 1.5 + 3723.9 = 3725.4 seconds prints
        // as 1:02:05, dropping the fraction.
        Assert.Equal(("2", "5", "2.5", "1:02:05"), (Stat.GetTotalGamePlayed(), Stat.GetTotalScore(), Stat.GetAVG(), Stat.GetTimeSpent()));
    }

    [Fact]
    public void FullScreenAdsSkipTheFirstGameOverThenComeEveryThirdUntilAdsAreRemoved()
    {
        var ads = AdScheme.Instance;
        var shown = "";
        for (int game = 1; game <= 7; game++)
            shown += game + ":" + Printed(ads.ShowFullScreenAdIfAppropriate);
        // Ads print only on calls 4 and 7: none on the first game over, and then one every third
        // game.
        Assert.Equal("1:2:3:4:[Ad] video ad shown: finished\n5:6:7:[Ad] video ad shown: finished\n", shown);
        // Approving the next purchase lets the RemoveAd press succeed.
        Billing.ApproveNextPurchase();
        var screen = Do("wait 1", "press RemoveAd", "show");
        Assert.Contains("pop-up: CONGRATULATION! / Removed all ADS!!", screen);
        Assert.Contains("images: Logo, NoAds", screen);
        Assert.DoesNotContain("RemoveAd", screen);
        // With ads removed, no call prints anything.
        for (int game = 0; game < 6; game++)
            Assert.Equal("", Printed(ads.ShowFullScreenAdIfAppropriate));
    }

    [Fact]
    public void SpriteCollisionsAndAngles()
    {
        // With the pivot at the lower-left corner, big spans x 0 to 2, near spans .9 to 1.4 and
        // far spans 1.2 to 1.7.
        SpriteRenderer big = Square(0, 2), near = Square(.9f, .5f), far = Square(1.2f, .5f);
        // IsInCollision is one-sided: big against far is true, but far against big is false.
        Assert.Equal((true, false), (SpriteCollider.IsInCollision(big, far), SpriteCollider.IsInCollision(far, big)));
        Assert.Equal((true, false), (SpriteCollider.IsCollision(big, near), SpriteCollider.IsCollision(big, far)));
        // Near lies wholly inside big, while far sticks out past x 2, so only the looser checks in
        // the next line still accept it.
        Assert.Equal((true, false), (SpriteCollider.IsContains(big, near), SpriteCollider.IsContains(big, far)));
        Assert.Equal((true, true), (SpriteCollider.IsCollided(big, far), SpriteCollider.IsCircleInCollision(big, far)));
        // Shifting the square to 1.3 is enough for the circle test to fail.
        Assert.False(SpriteCollider.IsCircleInCollision(big, Square(1.3f, .5f)));
        // GetAngle is signed, and swapping the vectors flips -90 to 90.
        Assert.Equal(-90f, CMath.GetAngle(Vector3.right, Vector3.forward), 3);
        Assert.Equal(90f, CMath.GetAngle(Vector3.forward, Vector3.right), 3);
        Assert.Equal((25f, 1), (CMath.GetPercentage(4f), CMath.GetPercentage(7, 15)));
    }

    /// <summary>
    /// Builds a square sprite with sides of size world units at x, because 100 pixels at 100 / size
    /// pixels per unit span size units.
    /// </summary>
    static SpriteRenderer Square(float x, float size)
    {
        var square = new GameObject("Square").AddComponent<SpriteRenderer>();
        square.sprite = Sprite.Create(new Texture2D(100, 100), new Rect(0, 0, 100, 100), Vector2.zero, 100 / size);
        square.transform.position = new Vector3(x, 0, 0);
        return square;
    }
}
