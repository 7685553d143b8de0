// The game's five scenes, built in code the way their scene files would lay them out, with the
// references set as the inspector would. Sprites and sounds are blank placeholders. UI positions are
// screen pixels (720 x 1280); the world camera shows 20 units top to bottom.
using System.IO;
using System.Linq;
using Notification;
using UnityEngine;
using UnityEngine.UI;

public static class Scenes
{
    /// <summary>A ring's cells lie at radius 0.5 of the ring's scale.</summary>
    const float RING_RADIUS = .5f;
    /// <summary>The shot cell's root is scaled 4.5 (CircleCell.OnDisable), its child by fireDist: a shot at fireDist s lands at radius 0.5 s, on the ring of scale s.</summary>
    const float SHOT_REACH = RING_RADIUS / 4.5f;
    /// <summary>A shot touches what lies within 0.2 s of where it lands.</summary>
    const float SHOT_SIZE = .2f / 4.5f;

    static readonly Color Grey = new Color(.6f, .6f, .6f), Dark = new Color(.1f, .1f, .1f);

    /// <summary>
    /// Binds each scene name to the method that builds it; Engine.LoadScene then calls the matching
    /// method when that scene is loaded.
    /// </summary>
    public static void Register()
    {
        Engine.RegisterScene(CONSTANT.SCENE_GAME_PLAY, GamePlay);
        Engine.RegisterScene(CONSTANT.SCENE_STAT, Stats);
        Engine.RegisterScene(CONSTANT.SCENE_LANGUAGE, Language);
        Engine.RegisterScene(CONSTANT.SCENE_MORE_GAMES, MoreGames);
        Engine.RegisterScene(CONSTANT.SCENE_PURCHASE, Purchase);
    }

    /// <summary>The root every scene holds; copies after the first destroy themselves in Awake.</summary>
    static void Persistent()
    {
        // Every scene builder calls this first, so each scene carries a full copy of the
        // navigation, sound, store, analytics and fading services.
        var root = Node("Navigation", null);
        var navigation = root.AddComponent<Navigation>();
        navigation.loadingPanel = Picture("LoadingPanel", root.transform, 360, 640, 720, 1280, Color.black);
        // As a non-raycast image, the full-screen black panel is left out of Shell.Show's image
        // list.
        navigation.loadingPanel.raycastTarget = false;
        root.AddComponent<Localize>();
        var sound = root.AddComponent<SoundManager>();
        // Two AudioSources sit on the same object: the first is used for sound effects and the
        // second for music, which Shell.Show reports.
        sound.soundSource = root.AddComponent<AudioSource>();
        sound.musicSource = root.AddComponent<AudioSource>();
        sound.buttonClickSound = Clip("buttonClick");
        sound.homeSound = Clip("home");
        sound.starCollect = Clip("starCollect");
        sound.shootingSound = Clip("shooting");
        sound.celebrate = Clip("celebrate");
        root.AddComponent<AdScheme>();
        root.AddComponent<IStoreEvents>();
        root.AddComponent<GoogleAnalyticsV3>();
        root.AddComponent<FPSHandler>();
        // A 1x1 blank texture is enough for Fading to have something to draw.
        root.AddComponent<Fading>().fadeOutTexture = new Texture2D(1, 1);
    }

    static void GamePlay()
    {
        Persistent();
        var camera = Node("Main Camera", null).AddComponent<Camera>();
        // The camera stands 10 units back from the play plane; an orthographic size of 10 is half
        // the view height.
        camera.transform.localPosition = new Vector3(0, 0, -10);
        camera.orthographicSize = 10;

        var game = Node("GameManager", null);
        var manage = game.AddComponent<Manage>();
        game.AddComponent<Difficulty>();
        game.AddComponent<Control>();
        game.AddComponent<ObjectPool>();
        var colors = game.AddComponent<ColorBank>();
        // Each palette turns 0xRRGGBB values into colours through Palette; the four level palettes
        // have five colours each and the blink palette has three.
        colors.colors1 = Palette(0x1B2631, 0xE74C3C, 0xF1C40F, 0x2ECC71, 0x3498DB);
        colors.colors2 = Palette(0x2C1E3F, 0xFF6F91, 0xFFC75F, 0x00C9A7, 0x845EC2);
        colors.colors3 = Palette(0x0B3C49, 0xF18F01, 0xC73E1D, 0x99C24D, 0xEDE6E3);
        colors.colors4 = Palette(0x222222, 0x06D6A0, 0xEF476F, 0xFFD166, 0x118AB2);
        colors.blinkColors = Palette(0xFF0000, 0xFFFFFF, 0x000000);

        manage.coreCamera = camera;
        manage.parentCircles = Node("Circles", null);
        manage.parentCircleCell = Node("CircleCells", null);
        manage.mainCenterSprite = SpriteNode("CenterSprite", null, 0, 0, .6f);
        manage.parentCircleCellSprite = SpriteNode("CenterCellSprite", null, 0, 0, .4f);
        manage.shadowRay = Node("ShadowRay", null);
        // The shadow ray starts at zero scale. Its collision sprite is placed and sized as the
        // shot cell's sprite is under its child, so scaling the ray the same way puts the marker
        // where a shot lands.
        manage.shadowRay.transform.localScale = PV.VECTOR_0;
        manage.rayCollisionSprite = SpriteNode("RayCollision", manage.shadowRay.transform, 0, SHOT_REACH, SHOT_SIZE);
        manage.starParticle = Node("StarParticle", null).AddComponent<ParticleSystem>();
        manage.level1CellSprite = Blank(.2f, "level1Cell");
        manage.level2CellSprite = Blank(.2f, "level2Cell");
        // Rings of 6 and 8 cells; see Ring for where the cells sit.
        manage.circlePrefab = Ring("Circle", 6);
        manage.octagonPrefab = Ring("Octagon", 8);
        manage.circleCellPrefab = ShotCell();

        var canvas = Canvas();
        var buttons = AddButtons(canvas);
        var menu = canvas.AddComponent<ContextMenu>();
        var incentive = canvas.AddComponent<IncentiveService>();
        var score = canvas.AddComponent<ScoreManager>();
        // The character grid is built in GamePlay as well, under a full-screen node that starts
        // inactive.
        var characters = Ui("Characters", canvas.transform, 0, 0, 720, 1280);
        Characters(characters.transform, canvas.AddComponent<PurchaseManager>());
        characters.SetActive(false);

        menu.menuParent = Ui("Menu", canvas.transform, 0, 0, 720, 1280);
        menu.logo = Picture("Logo", menu.menuParent.transform, 0, 480, 500, 160, Color.white).gameObject;

        menu.commonButton = Ui("Common", canvas.transform, 0, 0, 720, 1280);
        var common = menu.commonButton.transform;
        menu.level1 = ButtonNode("Level1", common, -110, 250, null);
        menu.level2 = ButtonNode("Level2", common, 110, 250, null);
        // The click handlers are set after both nodes exist, because each lambda passes its own
        // button to PlayLevel.
        menu.level1.GetComponent<Button>().onClick = () => buttons.PlayLevel(menu.level1);
        menu.level2.GetComponent<Button>().onClick = () => buttons.PlayLevel(menu.level2);
        menu.level1Image = menu.level1.GetComponent<Image>();
        menu.level2Image = menu.level2.GetComponent<Image>();
        menu.selectedColor = Color.white;
        menu.deselectedColor = Grey;
        // Play and Back share the centre spot. Back starts at zero scale and inactive, so Press
        // and Show only find Play until something brings Back in.
        menu.playButton = Press("Play", common, 0, 0, buttons, buttons.Play);
        menu.back = Press("Back", common, 0, 0, buttons, buttons.Back);
        menu.back.transform.localScale = PV.VECTOR_0;
        menu.back.SetActive(false);
        menu.lastMainButton = menu.playButton;
        menu.nextMainButton = menu.back;
        // The ad, free-star and success items share the left slot at (-200, 130), and the
        // character offer and its celebration share the right slot at (200, 130). All six start
        // hidden, so only what the game turns on appears.
        incentive.watchAdButton = ButtonNode("WatchAd", common, -200, 130, buttons.WatchAd);
        incentive.freeOfferButton = ButtonNode("FreeStars", common, -200, 130, buttons.GetFreeBonus);
        incentive.success = Label("Success", common, -200, 130, "OK").gameObject;
        incentive.success80 = Label("Success80", common, -200, 130, "+80").gameObject;
        incentive.characterOfferButton = ButtonNode("UnlockCharacter", common, 200, 130, buttons.UnlockCharacter);
        incentive.characterUnlockCelebrationButton = Picture("NewCharacter", common, 200, 130, 120, 120, Color.white).gameObject;
        incentive.itemImage = Picture("Character", incentive.characterUnlockCelebrationButton.transform, 0, 0, 80, 80, Color.white);
        Label("New", incentive.characterUnlockCelebrationButton.transform, 0, -70, "NEW!");
        foreach (var offer in new[] { incentive.watchAdButton, incentive.freeOfferButton, incentive.success, incentive.success80, incentive.characterOfferButton, incentive.characterUnlockCelebrationButton })
            offer.SetActive(false);
        incentive.starParticle = Node("OfferStars", null).AddComponent<ParticleSystem>();
        incentive.starParticleForCharacter = Node("CharacterStars", null).AddComponent<ParticleSystem>();

        // The home row is 260 px tall at y -420 from the canvas centre; its buttons sit in two
        // rows at y +60 and -60, 140 px apart from x -280 to 280.
        var home = Ui("HomeButtons", canvas.transform, 0, -420, 720, 260);
        home.AddComponent<UIButtons>();
        MenuButton("Settings", home.transform, -280, 60, buttons, buttons.Settings, "settings");
        MenuButton("Cloud", home.transform, -140, 60, buttons, buttons.ShowCloudService, null);
        MenuButton("Stats", home.transform, 0, 60, buttons, buttons.Stats, "stats");
        MenuButton("MoreGames", home.transform, 140, 60, buttons, buttons.MoreGames, "more_games");
        // buttons.Purchase is called with no arguments, so it is wrapped to fit the Action<Image>
        // that Press expects.
        MenuButton("Characters", home.transform, 280, 60, buttons, (Image i) => buttons.Purchase(), "purchase");
        menu.removeAdButton = MenuButton("RemoveAd", home.transform, -280, -60, buttons, buttons.RemoveAd, null);
        // The NoAds panel takes the RemoveAd slot and starts hidden.
        menu.emptyPanelForAdRemove = Picture("NoAds", home.transform, -280, -60, 110, 110, Grey).gameObject;
        menu.emptyPanelForAdRemove.SetActive(false);
        MenuButton("Share", home.transform, -140, -60, buttons, buttons.Share, null);
        MenuButton("Facebook", home.transform, 0, -60, buttons, buttons.OpenFacebookPopUp, null);
        MenuButton("Help", home.transform, 140, -60, buttons, buttons.Help, "tutorial");
        // All three menu fields refer to the same HomeButtons object.
        menu.homeButtonsParent = menu.menuButtonParent = menu.currentCommonButtonParent = home;

        menu.cloudServiceParent = Ui("CloudButtons", canvas.transform, 0, -420, 720, 260);
        menu.cloudServiceParent.AddComponent<UIButtons>();
        MenuButton("Achievements", menu.cloudServiceParent.transform, -150, 0, buttons, buttons.Achievement, null);
        MenuButton("Leaderboard", menu.cloudServiceParent.transform, 0, 0, buttons, buttons.Leaderboard, null);
        MenuButton("LogOut", menu.cloudServiceParent.transform, 150, 0, buttons, buttons.LogOut, null);
        menu.cloudServiceParent.SetActive(false);

        menu.settingsParent = Ui("SettingsButtons", canvas.transform, 0, -420, 720, 260);
        menu.settingsParent.AddComponent<UIButtons>();
        // UIFX holds the FX button's icon image, not the button itself.
        menu.UIFX = MenuButton("FX", menu.settingsParent.transform, -150, 0, buttons, buttons.FX, null).GetComponent<UIContent>().icon;
        MenuButton("Language", menu.settingsParent.transform, 0, 0, buttons, buttons.Language, "language");
        MenuButton("Restore", menu.settingsParent.transform, 150, 0, buttons, buttons.Restore, null);
        menu.settingsParent.SetActive(false);

        menu.gameOverParent = Ui("GameOver", canvas.transform, 0, 0, 720, 1280);
        // The dark panel and Replay start at zero scale, so Visible treats them as hidden.
        menu.gameOverImagePanel = Picture("Panel", menu.gameOverParent.transform, 0, 0, 100, 100, Dark).gameObject;
        menu.gameOverImagePanel.transform.localScale = PV.VECTOR_0;
        menu.gameOverReplay = Press("Replay", menu.gameOverParent.transform, 0, 0, buttons, buttons.Replay);
        menu.gameOverReplay.transform.localScale = PV.VECTOR_0;
        // The label sits at local y 900 inside a zero-size holder at the canvas centre, so its
        // world y is 640 + 900 = 1540, above the 1280-pixel screen and off it for Visible. The
        // score holder works the same way at 640 - 220 + 900 = 1320.
        menu.gameOverLabel = Label("game_over", Ui("GameOverLabel", menu.gameOverParent.transform, 0, 0, 0, 0).transform, 0, 900, null).gameObject;
        menu.gameOverScoreLabel = Ui("GameOverScore", Ui("GameOverScoreHolder", menu.gameOverParent.transform, 0, -220, 0, 0).transform, 0, 900, 400, 140);
        score.gameOverScoreText = Label("FinalScore", menu.gameOverScoreLabel.transform, 0, 30, "");
        score.bestScoreText = Label("BestScore", menu.gameOverScoreLabel.transform, 0, -30, "");
        menu.gameOverParent.SetActive(false);

        menu.gamePlayParent = Ui("GamePlay", canvas.transform, 0, 0, 720, 1280);
        // The score text starts at "0" and inactive.
        score.scoreText = Label("Score", menu.gamePlayParent.transform, 0, 520, "0");
        score.scoreText.gameObject.SetActive(false);

        var tutorialUI = Ui("TutorialUI", canvas.transform, 0, 0, 720, 1280);
        // The Tutorial component lives on its own root node outside the canvas, and only its UI
        // parts go under TutorialUI.
        var tutorial = Node("Tutorial", null).AddComponent<Tutorial>();
        tutorial.UITutorialParent = tutorialUI;
        tutorial.UILabel = Label("tutorial", Ui("TutorialLabel", tutorialUI.transform, 0, 300, 0, 0).transform, 0, 900, null).gameObject;
        tutorial.UIButton = ButtonNode("HideTutorial", Ui("TutorialButton", tutorialUI.transform, 0, -200, 0, 0).transform, 0, 900, buttons.HideTutorial);
        tutorial.UIHand = Picture("Hand", tutorialUI.transform, 0, -100, 100, 100, Color.white).gameObject;
        tutorial.UIHand.SetActive(false);
        tutorial.tutorialCell = Node("TutorialCell", tutorial.transform);
        // Where the first ring's gaps pass; it lines up with one within about 0.4 units each way.
        tutorial.tutorialCellSprite = SpriteNode("TutorialCellSprite", tutorial.tutorialCell.transform, 0, 2.8f * RING_RADIUS, .8f);
        // The marker sprite, the tutorial UI and the tutorial node all start hidden or inactive;
        // the tutorial node is handed to Manage as a GameObject.
        tutorial.tutorialCellSprite.enabled = false;
        tutorialUI.SetActive(false);
        tutorial.gameObject.SetActive(false);
        manage.tutorial = tutorial.gameObject;

        // GamePlay passes its IncentiveService, so the pop-up's three Facebook buttons are also
        // stored on it.
        PopUp(canvas.transform, buttons, incentive);
    }

    static void Stats()
    {
        Persistent();
        var canvas = Canvas();
        var buttons = AddButtons(canvas);
        var page = canvas.AddComponent<StatPage>();
        Label("stats", canvas.transform, 0, 500, null);
        var values = new Text[5];
        string[] keys = { "best_score", "game_played", "total_score", "avg", "time_spent" };
        // Rows are 120 px apart from y 300: "avg" (i = 3) sits at y -60 and "time_spent" at -180.
        // Each key gets a localized caption on the left and an empty value text on the right,
        // named key + "Value".
        for (int i = 0; i < keys.Length; i++)
        {
            Label(keys[i], canvas.transform, -150, 300 - 120 * i, null);
            values[i] = Label(keys[i] + "Value", canvas.transform, 150, 300 - 120 * i, "");
        }
        // The value texts go to StatPage in the order of keys, so reordering keys changes which
        // field each row feeds.
        page.UIBestScore = values[0];
        page.UIGamePlayed = values[1];
        page.UITotalScore = values[2];
        page.UIAvg = values[3];
        page.UITimeSpent = values[4];
        Press("Back", canvas.transform, 0, -500, buttons, buttons.Back);
    }

    /// <summary>A button for each language shipped in Resources/Languages.</summary>
    static void Language()
    {
        Persistent();
        var canvas = Canvas();
        var buttons = AddButtons(canvas);
        var page = canvas.AddComponent<LanguagePage>();
        page.pressedColor = Color.white;
        page.normalColor = Grey;
        page.languageTitle = Label("language", canvas.transform, 0, 500, null);
        var list = Ui("Languages", canvas.transform, 0, 0, 720, 800);
        page.parent = list;
        var scroll = list.AddComponent<ScrollRect>();
        // The list itself is the scroll content, so Shell's drag moves every language row at once.
        scroll.content = (RectTransform)list.transform;
        scroll.onBeginDrag = page.StartDragging;
        scroll.onEndDrag = page.EndDragging;
        // The file names found next to the executable, without extensions and sorted, become the
        // language names; if the folder is missing, Directory.GetFiles throws.
        var languages = Directory.GetFiles(Path.Combine(System.AppContext.BaseDirectory, "Resources", "Languages")).Select(Path.GetFileNameWithoutExtension).OrderBy(n => n).ToArray();
        for (int i = 0; i < languages.Length; i++)
        {
            // Rows are 150 px apart from y 250, so the third language sits at y -50 and the
            // seventh at -650.
            var item = Ui(languages[i], list.transform, 0, 250 - 150 * i, 500, 120);
            item.tag = "UIMenuParent";
            Picture("BG", item.transform, 0, 0, 500, 120, Grey);
            Picture("Icon", item.transform, -200, 0, 80, 80, Color.white).gameObject.tag = CONSTANT.TAG_MENU_UI;
            Label("Name", item.transform, 0, 0, languages[i]);
            // Each row is a Button whose click passes the row itself to ChangeLanguage; the lambda
            // captures this loop's item, not a shared variable.
            item.AddComponent<Button>().onClick = () => page.ChangeLanguage(item);
        }
        Press("Back", canvas.transform, 0, -500, buttons, buttons.Back);
    }

    static void MoreGames()
    {
        Persistent();
        var canvas = Canvas();
        var buttons = AddButtons(canvas);
        Label("more_games", canvas.transform, 0, 500, null);
        var view = Ui("Games", canvas.transform, 0, 0, 720, 600);
        var snap = view.AddComponent<ScrollRectSnap>();
        snap.parent = Ui("Content", view.transform, 0, 0, 720, 600);
        snap.padding = new Vector2(300, 0);
        snap.paginationParent = Ui("Dots", canvas.transform, 0, -380, 300, 40);
        // The dot template has no parent and is turned into a prefab. Its child must be named
        // "Image", because Shell.Show reads that child's alpha for each pagination dot.
        var dot = Ui("Dot", null, 0, 0, 30, 30);
        Picture("Image", dot.transform, 0, 0, 20, 20, Color.white);
        snap.dot = Engine.Prefab(dot);
        var scroll = view.AddComponent<ScrollRect>();
        // Dragging moves Content, the node that ScrollRectSnap also holds as its parent.
        scroll.content = (RectTransform)snap.parent.transform;
        scroll.onBeginDrag = snap.StartDragging;
        scroll.onEndDrag = snap.EndDragging;

        var page = canvas.AddComponent<MoreGamesPage>();
        page.scrollRectSnap = snap;
        // The game cell template is tagged MoreGamesCell, carries a GamesCell and has an empty
        // Name label 170 px below its centre.
        var cell = Picture("GamesCell", null, 0, 0, 260, 400, Color.white).gameObject;
        cell.tag = "MoreGamesCell";
        cell.AddComponent<GamesCell>();
        Label("Name", cell.transform, 0, -170, "");
        page.gamesCell = Engine.Prefab(cell);
        Press("Back", canvas.transform, 0, -500, buttons, buttons.Back);
    }

    static void Purchase()
    {
        Persistent();
        var canvas = Canvas();
        var buttons = AddButtons(canvas);
        Label("purchase", canvas.transform, 0, 580, null);
        // The grid goes straight on the canvas here, whereas in GamePlay it sits under a hidden
        // Characters node.
        Characters(canvas.transform, canvas.AddComponent<PurchaseManager>());
        Press("Restore", canvas.transform, -150, -500, buttons, buttons.Restore);
        Press("Back", canvas.transform, 150, -500, buttons, buttons.Back);
        // Null incentive: this scene's Facebook buttons are not handed to any IncentiveService.
        PopUp(canvas.transform, buttons, null);
    }

    /// <summary>Character1..29 in a grid, each showing its price and lock until owned.</summary>
    static void Characters(Transform parent, PurchaseManager manager)
    {
        manager.selectedColor = Color.white;
        manager.normalColor = Grey;
        manager.balance = Label("Stars", parent, 0, 500, "");
        manager.characters = new PlayerInfo[29];
        for (int i = 0; i < 29; i++)
        {
            // Five columns 120 px apart and rows 130 px apart: i = 7 lands in column 2, row 1, at
            // (0, 250), and the last, i = 28, at (120, -270).
            var item = ButtonNode("Character" + (i + 1), parent, -240 + 120 * (i % 5), 380 - 130 * (i / 5), null);
            var info = manager.characters[i] = item.AddComponent<PlayerInfo>();
            info.bg = item.GetComponent<Image>();
            info.characterImage = Picture("Face", item.transform, 0, 10, 70, 70, Color.white);
            info.characterImage.sprite = Blank(1, "character" + (i + 1));
            // Every character shows the same price, IStoreCredits.CHARACTER_PRICE.
            info.price = Label("Price", item.transform, 0, -45, IStoreCredits.CHARACTER_PRICE.ToString()).gameObject;
            info.locker = Picture("Locker", item.transform, 35, 35, 30, 30, Dark).gameObject;
            // Clicking a character calls its PlayerInfo.Select; the button image doubles as the
            // background that Describe compares with the selected colour.
            item.GetComponent<Button>().onClick = info.Select;
        }
    }

    /// <summary>Notify's pop-up with the buttons of each kind, and its progress bar.</summary>
    static void PopUp(Transform canvas, Buttons buttons, IncentiveService incentive)
    {
        var notify = Ui("Notify", canvas, 0, 0, 0, 0).AddComponent<Notify>();
        // The pop-up must stay named "PopUp" with children "Title" and "Message", since Shell.Show
        // finds it and its lines by those names.
        notify.popUp = Picture("PopUp", notify.transform, 0, 0, 620, 720, Dark).gameObject;
        var popUp = notify.popUp.transform;
        notify.title = Label("Title", popUp, 0, 250, "");
        notify.message = Label("Message", popUp, 0, 120, "");
        // OK closes the pop-up through the static Notify.ClosePopUp; the Yes, No and Rate groups
        // below share one spot in the panel.
        notify.ok = ButtonNode("OK", popUp, 0, -270, Notify.ClosePopUp);
        Label("ok", notify.ok.transform, 0, 0, null);
        notify.facebook = Ui("FacebookButtons", popUp, 0, -80, 600, 120);
        var like = FacebookButton("Like", notify.facebook.transform, -180, buttons.Like);
        var share = FacebookButton("ShareFB", notify.facebook.transform, 0, buttons.ShareOnFacebook);
        var invite = FacebookButton("Invite", notify.facebook.transform, 180, buttons.InviteOnFacebook);
        if (incentive != null)
        {
            incentive.likeButton = like;
            incentive.shareButton = share;
            incentive.inviteButton = invite;
        }
        notify.revival = Ui("RevivalButtons", popUp, 0, -120, 600, 300);
        // Yes calls notify.Revive and No closes the pop-up; each button gets a localized caption
        // keyed by its lower-case name.
        Label("yes", ButtonNode("Yes", notify.revival.transform, -130, 0, notify.Revive).transform, 0, 0, null);
        Label("no", ButtonNode("No", notify.revival.transform, 130, 0, Notify.ClosePopUp).transform, 0, 0, null);
        var countdown = Ui("Countdown", notify.revival.transform, 0, -120, 400, 30);
        // Revival's full image is a 400 x 30 white bar under the Yes and No buttons.
        countdown.AddComponent<Revival>().full = Picture("Full", countdown.transform, 0, 0, 400, 30, Color.white);
        notify.rate = Ui("RateButtons", popUp, 0, -120, 600, 120);
        var rate = Press("Rate", notify.rate.transform, 0, 0, buttons, buttons.Rate);
        // ClosePopUp is added after the Rate handler that Press set, so a click rates first and
        // then closes the pop-up.
        rate.GetComponent<Button>().onClick += Notify.ClosePopUp;
        Label("rate", rate.transform, 0, 0, null);
        // Both the pop-up and the progress bar start hidden.
        notify.popUp.SetActive(false);
        notify.progressBar = Picture("ProgressBar", notify.transform, 0, 0, 400, 40, Color.white).gameObject;
        notify.progressBar.SetActive(false);
    }

    static GameObject FacebookButton(string name, Transform parent, float x, System.Action click)
    {
        var button = ButtonNode(name, parent, x, 0, click);
        // The child is named "Image", so Shell.Show leaves it out of its image list.
        Picture("Image", button.transform, 0, 0, 80, 80, Color.white);
        return button;
    }

    /// <summary>A ring prefab: cells tagged CircleCell round a scaled child, each with CellCollider, CellSprite and Star.</summary>
    static GameObject Ring(string name, int cellCount)
    {
        var ring = Node(name, null);
        var circle = ring.AddComponent<Circle>();
        circle.child = Node("Child", ring.transform);
        circle.screenOverFlowChecker = SpriteNode("OverFlowChecker", circle.child.transform, 0, 0, 2 * RING_RADIUS);
        circle.screenOverFlowChecker.enabled = false;
        for (int i = 0; i < cellCount; i++)
        {
            // Cell i sits at 360·i/n degrees on radius 0.5 and is turned to face outward. With 8
            // cells, cell 1 is at 45°, at about (0.354, 0.354).
            float angle = 360f * i / cellCount, radians = angle * Mathf.Deg2Rad;
            var cell = Node("Cell" + i, circle.child.transform, RING_RADIUS * (float)System.Math.Cos(radians), RING_RADIUS * (float)System.Math.Sin(radians));
            cell.tag = CONSTANT.TAG_CIRCLE_CELL;
            cell.transform.localRotation = Quaternion.Euler(0, 0, angle);
            // The cell sprite is 3.2·0.5/n units wide: about 0.267 for 6 cells and 0.2 for 8.
            var sprite = SpriteNode("CellSprite", cell.transform, 0, 0, 3.2f * RING_RADIUS / cellCount);
            var star = SpriteNode("Star", cell.transform, 0, 0, .1f).gameObject;
            star.AddComponent<Star>();
            // The collider is a 0.1-unit sprite with rendering turned off, linked to its ring,
            // cell sprite and star through CellCollider.
            var collider = SpriteNode("CellCollider", cell.transform, 0, 0, .1f);
            collider.enabled = false;
            var cellCollider = collider.gameObject.AddComponent<CellCollider>();
            cellCollider.circle = circle;
            cellCollider.sprite = collider;
            cellCollider.cellSprite = sprite.gameObject;
            cellCollider.star = star;
        }
        // The ring is deactivated before it becomes a prefab.
        ring.SetActive(false);
        return Engine.Prefab(ring);
    }

    static GameObject ShotCell()
    {
        var root = Node("CircleCell", null);
        root.transform.localScale = PV.VECTOR_4_P5;
        var cell = root.AddComponent<CircleCell>();
        root.AddComponent<Rigidbody2D>();
        cell.child = Node("Child", root.transform);
        // The sprite and the collider sit at the same offset and size, so the collider's position,
        // which GapAngle reads, is where the visible shot is drawn.
        cell.spriteRenderer = SpriteNode("CellSprite", cell.child.transform, 0, SHOT_REACH, SHOT_SIZE);
        cell.cellSprite = cell.spriteRenderer.gameObject;
        cell.spriteCollider = SpriteNode("Collider", cell.child.transform, 0, SHOT_REACH, SHOT_SIZE);
        cell.spriteCollider.enabled = false;
        root.SetActive(false);
        return Engine.Prefab(root);
    }

    /// <summary>
    /// The canvas is centred at (360, 640), so its children's local coordinates are offsets from
    /// the screen centre.
    /// </summary>
    static GameObject Canvas() => Ui("Canvas", null, 360, 640, 720, 1280);

    static Buttons AddButtons(GameObject canvas)
    {
        var buttons = canvas.AddComponent<Buttons>();
        buttons.selectedColor = Grey;
        return buttons;
    }

    static GameObject Node(string name, Transform parent, float x = 0, float y = 0)
    {
        var go = new GameObject(name);
        // The parent is set without keeping world position, so x and y are local; a null parent
        // makes the node a root.
        go.transform.SetParent(parent, false);
        go.transform.localPosition = new Vector3(x, y, 0);
        return go;
    }

    static GameObject Ui(string name, Transform parent, float x, float y, float width, float height)
    {
        var go = Node(name, parent, x, y);
        // Only nodes made here get a RectTransform, so only they can pass Shell's Visible check.
        go.AddComponent<RectTransform>().sizeDelta = new Vector2(width, height);
        return go;
    }

    static Image Picture(string name, Transform parent, float x, float y, float width, float height, Color color)
    {
        var image = Ui(name, parent, x, y, width, height).AddComponent<Image>();
        image.color = color;
        return image;
    }

    /// <summary>A text; given no text, it is localized with its name as the key.</summary>
    static Text Label(string name, Transform parent, float x, float y, string text)
    {
        // Labels are 300 x 60 and never raycast targets.
        var label = Ui(name, parent, x, y, 300, 60).AddComponent<Text>();
        label.raycastTarget = false;
        // Null means a localization key, while "" gives a plain empty text that is filled in
        // later, such as the score fields.
        if (text == null) label.gameObject.AddComponent<UILocalization>();
        else label.text = text;
        return label;
    }

    static GameObject ButtonNode(string name, Transform parent, float x, float y, System.Action click)
    {
        // A 110 x 110 white image with a Button; the click may be null, and then the caller sets
        // it afterwards.
        var image = Picture(name, parent, x, y, 110, 110, Color.white);
        image.gameObject.AddComponent<Button>().onClick = click;
        return image.gameObject;
    }

    /// <summary>A button wired as the scene's event triggers do: press and release highlight it through Buttons, and a click calls the handler with its image.</summary>
    static GameObject Press(string name, Transform parent, float x, float y, Buttons buttons, System.Action<Image> click)
    {
        var go = ButtonNode(name, parent, x, y, null);
        var image = go.GetComponent<Image>();
        var button = go.GetComponent<Button>();
        // Each handler captures this button's own image, which is what Buttons uses to highlight
        // it and what the click handler receives.
        button.onPointerDown = () => buttons.ButtonPressedEntered(image);
        button.onPointerUp = () => buttons.ButtonPressedExited(image);
        button.onClick = () => click(image);
        return go;
    }

    /// <summary>A menu button tagged UIMenu, its image the background and a child "Icon", as UIContent says.</summary>
    static GameObject MenuButton(string name, Transform parent, float x, float y, Buttons buttons, System.Action<Image> click, string labelKey)
    {
        var go = Press(name, parent, x, y, buttons, click);
        go.tag = CONSTANT.TAG_MENU_UI;
        var content = go.AddComponent<UIContent>();
        content.bg = go.GetComponent<Image>();
        content.icon = Picture("Icon", go.transform, 0, 10, 60, 60, Color.white);
        // With a null key the button gets no caption.
        if (labelKey != null) Label(labelKey, go.transform, 0, -45, null);
        return go;
    }

    static SpriteRenderer SpriteNode(string name, Transform parent, float x, float y, float size)
    {
        var renderer = Node(name, parent, x, y).AddComponent<SpriteRenderer>();
        // The sprite takes the node's name, which is the name Shell reports for images.
        renderer.sprite = Blank(size, name);
        return renderer;
    }

    /// <summary>A blank sprite of the given size in world units.</summary>
    static Sprite Blank(float size, string name)
    {
        // 100 / size pixels per unit make the 100-pixel texture span size units; for example, size
        // 0.2 gives 500 pixels per unit, so the sprite is 0.2 units wide.
        var sprite = Sprite.Create(new Texture2D(100, 100), new Rect(0, 0, 100, 100), new Vector2(.5f, .5f), 100 / size);
        sprite.name = name;
        return sprite;
    }

    /// <summary>
    /// One second of silent mono audio at 44100 Hz.
    /// </summary>
    static AudioClip Clip(string name) => AudioClip.Create(name, 44100, 1, 44100, false);

    /// <summary>
    /// Splits each int into bits 16–23, 8–15 and 0–7 as red, green and blue; for example, 0x102030
    /// gives 16, 32, 48.
    /// </summary>
    static Color[] Palette(params int[] rgb) => rgb.Select(c => Colors.RGB(c >> 16 & 255, c >> 8 & 255, c & 255)).ToArray();
}
