// The game's scenes, built in code as the scene files would hold them: objects, components,
// inspector values and the EventDelegate wiring of buttons and puzzles.
using System.Reflection;
using TouchScript.Examples.Checkers;
using TouchScript.Gestures;
using UnityEngine;

/// <summary>
/// Build runs inside Engine.Build, which holds the lifecycle while objects are made. Every field
/// and EventDelegate assigned here is in place before any Awake or OnEnable of the scene runs.
/// </summary>
public static class Scenes
{
    /// <summary>
    /// An unknown name only logs. SceneManager has already made that name the active scene, so the
    /// result is an empty scene.
    /// </summary>
    public static void Build(string scene)
    {
        switch (scene)
        {
            case "Main Menu":
                MainMenu();
                break;
            case "Level 1":
                Level1();
                break;
            case "Checkers":
                MainCamera();
                // AddComponent returns the gesture, and its gameObject leads back to Board's
                // object, so both components sit on the one "Board" object.
                Make("Board").AddComponent<PinnedTransformGesture>().gameObject.AddComponent<Board>();
                break;
            default:
                Debug.Log("No scene " + scene);
                break;
        }
    }

    /// <summary>
    /// The start menu and logo begin active, while the office and sounds begin inactive. Their
    /// behaviours get no Awake until Play activates them.
    /// </summary>
    private static void MainMenu()
    {
        MainCamera();
        GameObject common = Make("Common");
        CommonFunctions functions = common.AddComponent<CommonFunctions>();
        GameObject startMenu = Make("Start Menu");
        GameObject logo = Make("Logo");
        logo.AddComponent<UITexture>();
        GameObject office = Make("Office", null, false);
        office.AddComponent<Location>();
        GameObject sounds = Sounds(null, false);
        // Play's callbacks run in the order given: activate the office, activate the sounds, then
        // hide the start menu and the logo.
        Button(startMenu, "Play", () => functions.ActivateGameObject(office), () => functions.ActivateGameObject(sounds), () => functions.DeactivateGameObject(startMenu), () => functions.DeactivateGameObject(logo));

        MapMenu map = office.AddComponent<MapMenu>();
        map.photos = Make("Photos", office);
        map.pushpins = Make("Pushpins", office);
        // One particle system is shared by MapMenu and SoundsManager. With a burst of 30,
        // Program's decay empties it in 1.5 seconds once played.
        map.fireWork = Make("Firework", office, false).AddComponent<ParticleSystem>();
        map.fireWork.burst = 30;
        sounds.GetComponent<SoundsManager>().fireWork = map.fireWork;
        map.fireWorkLocations = new Transform[3];
        UITexture frame = Make("Frame", office).AddComponent<UITexture>();
        for (int i = 0; i < 3; i++)
        {
            UIButton photo = Button(map.photos, "Photo" + (i + 1));
            // Each photo starts with its collider and sprite disabled and a 0-to-1 fade that is
            // not yet running.
            photo.GetComponent<Collider2D>().enabled = false;
            photo.gameObject.AddComponent<UISprite>().enabled = false;
            Fade(photo.gameObject, 0f, 1f);
            // photo is declared inside the loop, so each lambda captures its own photo rather than
            // the last one.
            photo.onClick.Add(new EventDelegate(() => map.PutPicToFrame(frame, photo.gameObject)));
            // Pins get sprite names "1r", "2r" and "3r".
            Make("Pin" + (i + 1), map.pushpins).AddComponent<UISprite>().spriteName = (i + 1) + "r";
            map.fireWorkLocations[i] = Make("Spot" + (i + 1), office).transform;
            // The spots sit at x 0, 100 and 200, each at y 50.
            map.fireWorkLocations[i].localPosition = new Vector3(100 * i, 50);
        }
        UILabel level = Button(office, "Level").gameObject.AddComponent<UILabel>();
        // The label text starts as "1", and LoadLevel receives the label itself.
        level.text = "1";
        level.GetComponent<UIButton>().onClick.Add(new EventDelegate(() => functions.LoadLevel(level)));
        Button(office, "Facebook", functions.OnFacebookCliked);
        Button(office, "More Games", functions.OnMoreGamesClicked);
        Button(office, "Remove Ads", functions.OnRemoveAdsClicked);
        SoundButton soundButton = Button(office, "Sound").gameObject.AddComponent<SoundButton>();
        soundButton.showingTexture = soundButton.gameObject.AddComponent<UITexture>();
        // Resources.Load never fails here; each state is a blank texture named by its path, in
        // index order.
        soundButton.states = new[] { Resources.Load<Texture>("Sound/On"), Resources.Load<Texture>("Sound/Off") };
        StatesButton style = Button(office, "Style").gameObject.AddComponent<StatesButton>();
        style.showingTexture = style.gameObject.AddComponent<UITexture>();
        style.states = new[] { Resources.Load<Texture>("Style/1"), Resources.Load<Texture>("Style/2"), Resources.Load<Texture>("Style/3") };

        GameObject rate = Make("Rate Us");
        RateUs rateUs = rate.AddComponent<RateUs>();
        // The dialog's texture starts invisible. Its fade in is added before its fade out, so
        // GetComponents<TweenAlpha> returns them in that order.
        rate.AddComponent<UITexture>().alpha = 0f;
        Fade(rate, 0f, 1f);
        Fade(rate, 1f, 0f);
        rateUs.plsRateUs = Make("Dialog", rate, false);
        // The dialog's three buttons start with their colliders off.
        Button(rateUs.plsRateUs, "Rate", rateUs.RateUsClicked).GetComponent<Collider2D>().enabled = false;
        Button(rateUs.plsRateUs, "Cancel", rateUs.CancelClicked).GetComponent<Collider2D>().enabled = false;
        rateUs.Exit = Button(rateUs.plsRateUs, "Exit", rateUs.ExitClicked).gameObject;
        rateUs.Exit.GetComponent<Collider2D>().enabled = false;
        // GetComponentInChildren searches startMenu first and then its children, so this finds
        // Play's BoxCollider2D, the only collider under the start menu.
        rateUs.collidersToDisable = new[] { startMenu.GetComponentInChildren<Collider2D>(), level.GetComponent<Collider2D>(), soundButton.GetComponent<Collider2D>() };

        LocationsManager locations = Make("Locations").AddComponent<LocationsManager>();
        ToOffice toOffice = Make("To Office").AddComponent<ToOffice>();
        // ToOffice receives every object that Play switches, along with the locations manager.
        toOffice.startMenu = startMenu;
        toOffice.office = office;
        toOffice.soundsManager = sounds;
        toOffice.locationManager = locations;
        toOffice.logo = logo;
        Make("FPS").AddComponent<UILabel>().gameObject.AddComponent<FPS>();
        GameObject console = Make("Console");
        console.AddComponent<Console>().label = console.AddComponent<UILabel>();
    }

    private static void Level1()
    {
        GameObject mainCamera = MainCamera();
        AdvertismentManager ads = Make("Ads").AddComponent<AdvertismentManager>();
        ads.mainCamera = mainCamera.GetComponent<Camera>();
        // A second camera for banners is created disabled.
        ads.bannerCamera = Make("Banner Camera").AddComponent<Camera>();
        ads.bannerCamera.enabled = false;
        // These pairs are set as given: x 0 and y 0.1, with width 1 and height 0.9.
        ads.mainCameraXY = new Vector2(0f, 0.1f);
        ads.mainCameraWH = new Vector2(1f, 0.9f);
        Purchaser purchaser = Make("Purchaser").AddComponent<Purchaser>();

        GameObject root = Make("UI Root");
        root.AddComponent<RatioFixer>();
        CommonFunctions functions = root.AddComponent<CommonFunctions>();
        Sounds(root, true);
        Make("Locations", root).AddComponent<LocationsManager>().levelNumber = 1;
        GameObject loader = Make("Loader", root);
        // The loader starts invisible and fades in over 0.5 seconds, longer than the 0.3-second
        // default.
        loader.AddComponent<UITexture>().alpha = 0f;
        Fade(loader, 0f, 1f, 0.5f);
        loader.AddComponent<LevelLoader>();
        LevelFinisher finisher = Make("Finisher", root).AddComponent<LevelFinisher>();

        ItemLevelManager items = Make("Items", root).AddComponent<ItemLevelManager>();
        items.hintEffect = Make("Hint", items.gameObject, false);
        foreach (string name in new[] { "Key", "Knife" })
        {
            UIButton item = Button(items.gameObject, name);
            item.gameObject.AddComponent<ItemToFind>();
            // Clicking an item first deactivates it and then logs its name. item is captured per
            // iteration.
            item.onClick.Add(new EventDelegate(() => functions.DeactivateGameObject(item.gameObject)));
            item.onClick.Add(new EventDelegate(() => functions.NameToLog(item.gameObject)));
            GameObject glow = Make(name + " Glow", item.gameObject);
            // Each glow child starts at x 10, and its disabled tween runs from x 10 to x 20 once
            // enabled.
            glow.transform.localPosition = new Vector3(10, 0);
            TweenPosition tween = glow.AddComponent<TweenPosition>();
            tween.from = new Vector3(10, 0);
            tween.to = new Vector3(20, 0);
            tween.enabled = false;
        }

        Shop shop = Shop(root, purchaser);
        // The second shop sits under "Prefabs", a root that starts inactive, so its behaviours get
        // no Awake. Only that copy's object is handed to CreateShop.
        GameObject shopPrefab = Shop(Make("Prefabs", null, false), purchaser).gameObject;
        Button(root, "Shop Maker", () => functions.CreateShop(shopPrefab));
        string[] effectSprites = { "RotationEffect", "FlashingEffect", "QuestionSign" };
        for (int i = 0; i < 3; i++)
        {
            // The names come out as "Effect 1Mg" to "Effect 3Mg". Each gets the sprite at the same
            // index and sits at x 100.
            GameObject effect = Make("Effect " + (i + 1) + "Mg", root);
            effect.AddComponent<UISprite>().spriteName = effectSprites[i];
            effect.transform.localPosition = new Vector3(100, 0);
        }

        GameObject menu = Make("Save And Exit", root);
        SaveAndExit saveAndExit = menu.AddComponent<SaveAndExit>();
        // The slide in, from y 400 to 300, is added before the slide back, so it comes first among
        // the menu's TweenPosition components.
        Slide(menu, new Vector3(0, 400), new Vector3(0, 300));
        Slide(menu, new Vector3(0, 300), new Vector3(0, 400));
        Button(menu, "Menu", saveAndExit.OnButtonPressed);
        Button(menu, "Exit", functions.Exit);
        Button(menu, "Main Menu", saveAndExit.LoadMainMenu);

        // The number lock and its back button.
        BackButton back = Button(root, "Back").gameObject.AddComponent<BackButton>();
        // The back button gets a 160 by 80 collider that starts disabled, and a fully transparent
        // default colour. Its fade in is added before its fade out.
        back.GetComponent<BoxCollider2D>().size = new Vector2(160, 80);
        back.GetComponent<BoxCollider2D>().enabled = false;
        back.GetComponent<UIButton>().defaultColor = new Color(1, 1, 1, 0);
        back.gameObject.AddComponent<UISprite>();
        Fade(back.gameObject, 0f, 1f);
        Fade(back.gameObject, 1f, 0f);
        UITexture door = Make("Door", root).AddComponent<UITexture>();
        // The door lock takes "123", one digit object per character.
        NumbersPuzzle numberLock = Lock(root, "Number Lock", "StandartDigits", "123", new[] { "Digit 1", "Digit 2", "Digit 3" }, typeof(Digit));
        // The lock button opens the lock first and then shows the back button. The back button
        // below undoes both in the same order.
        UIButton lockButton = Button(root, "Lock Button", numberLock.Appear, () => back.SetActiveBackButton(true));
        back.GetComponent<UIButton>().onClick.Add(new EventDelegate(numberLock.Disappear));
        back.GetComponent<UIButton>().onClick.Add(new EventDelegate(() => back.SetActiveBackButton(false)));
        // Solving the lock sets the door to the open texture and then turns off the lock button's
        // collider.
        numberLock.onSolved.Add(new EventDelegate(() => functions.SetTexture(door, Resources.Load<Texture>("Door/Open"))));
        numberLock.onSolved.Add(new EventDelegate(() => functions.DisableCollider2D(lockButton.GetComponent<Collider2D>())));

        // The colored box lock.
        UITexture box = Make("Box", root).AddComponent<UITexture>();
        UITexture openBox = Make("Open Box", root, false).AddComponent<UITexture>();
        openBox.mainTexture = Resources.Load<Texture>("Box/Open");
        // The box lock takes "21" on two digits. ColoredBoxDigit must derive from Digit, or the
        // cast in Lock throws.
        NumbersPuzzle boxLock = Lock(root, "Box Lock", "BoxDigits", "21", new[] { "Digit 1", "Digit 2" }, typeof(ColoredBoxDigit));
        Button(root, "Box Button", boxLock.Appear);
        // Solving the box lock swaps the box texture for the open one and then destroys the lock
        // object itself.
        boxLock.onSolved.Add(new EventDelegate(() => functions.SwitchTexture(box, openBox)));
        boxLock.onSolved.Add(new EventDelegate(() => functions.DestroyGameObject(boxLock.gameObject)));

        // The color puzzle, whose solving plays the stars.
        Stars stars = Make("Stars", root).AddComponent<Stars>();
        // Delays in seconds for stars 1 to 6, set on the fade that Fade returns. Stars 1 and 2
        // start at once, and star 6 starts after 0.6 seconds.
        float[] starDelays = { 0f, 0f, 0.5f, 0.2f, 0.4f, 0.6f };
        for (int i = 0; i < 6; i++)
        {
            GameObject star = Make("Star " + (i + 1), stars.gameObject);
            star.AddComponent<UISprite>().alpha = 0f;
            Fade(star, 0f, 1f).delay = starDelays[i];
        }
        ColoredPuzzle colors = Make("Color Puzzle", root).AddComponent<ColoredPuzzle>();
        colors.picsPath = "Colors/";
        // One right state per button, by index: 2 for button 0 and 3 for button 1.
        colors.buttonsCurrectStates = new[] { 2, 3 };
        colors.buttons = new ColoredPuzzleButton[2];
        for (int i = 0; i < 2; i++)
        {
            colors.buttons[i] = Tappable(colors.gameObject, "Button " + i).AddComponent<ColoredPuzzleButton>();
            colors.buttons[i].index = i;
            colors.buttons[i].puzzle = colors;
            // Each colour button has a fade from half to full alpha, not yet running.
            Fade(colors.buttons[i].gameObject, 0.5f, 1f);
        }
        // Solving hides the colour puzzle first and then plays the stars.
        colors.onSolved.Add(new EventDelegate(colors.Disappear));
        colors.onSolved.Add(new EventDelegate(stars.PlayStars));

        // The ebony keys, which open the drawer.
        EbonysPuzzle ebonys = Make("Ebonys", root).AddComponent<EbonysPuzzle>();
        for (int i = 0; i < 6; i++)
        {
            // Six keys named "0" to "5". Each gets fades from 1 to 0.5 and back, and reports its
            // own area, captured per iteration, to Up.
            UIButton key = Button(ebonys.gameObject, i.ToString());
            InteractableArea area = Area(key.gameObject, 1f, 0.5f);
            key.onClick.Add(new EventDelegate(() => ebonys.Up(area)));
        }
        Button(root, "Powder", ebonys.MakeButtonsPowdered);
        UIButton drawer = Button(root, "Drawer");
        // The drawer starts with its 2D collider, a 3D BoxCollider and its texture all off.
        // Solving the ebonys turns on all three.
        drawer.GetComponent<Collider2D>().enabled = false;
        BoxCollider drawer3D = drawer.gameObject.AddComponent<BoxCollider>();
        drawer3D.enabled = false;
        UITexture drawerTexture = drawer.gameObject.AddComponent<UITexture>();
        drawerTexture.enabled = false;
        ebonys.onSolved.Add(new EventDelegate(() => functions.EnableCollider2D(drawer.GetComponent<Collider2D>())));
        ebonys.onSolved.Add(new EventDelegate(() => functions.EnableCollider(drawer3D)));
        ebonys.onSolved.Add(new EventDelegate(() => functions.EnableComponent(drawerTexture)));
        // Opening the drawer turns off the 3D collider and the texture and destroys the 2D
        // collider, so the drawer can be clicked only once.
        drawer.onClick.Add(new EventDelegate(() => functions.DisableCollider(drawer3D)));
        drawer.onClick.Add(new EventDelegate(() => functions.DisableComponent(drawerTexture)));
        drawer.onClick.Add(new EventDelegate(() => functions.DestroyComponent(drawer.GetComponent<Collider2D>())));

        // The PIN pad, the level's last puzzle.
        PINInput pin = Make("PINPuzzle", root).AddComponent<PINInput>();
        // Ten buttons named "0" to "9", with the combination "1234" and four star textures that
        // start disabled.
        pin.currectCombination = "1234";
        for (int i = 0; i < 10; i++)
        {
            Tappable(pin.gameObject, i.ToString()).AddComponent<PINInputButton>();
        }
        pin.stars = new UITexture[4];
        for (int i = 0; i < 4; i++)
        {
            pin.stars[i] = Make("Star " + (i + 1), pin.gameObject).AddComponent<UITexture>();
            pin.stars[i].enabled = false;
        }
        // Area with 0 and 1 adds the 0-to-1 fade first, so index 0 below is the fade in. When it
        // finishes, the stars are cleared, the puzzle is reactivated and FadeIn is called, in that
        // order.
        pin.wrongAnswer = Area(Make("Wrong", pin.gameObject), 0f, 1f);
        // The wrong-answer texture starts invisible.
        pin.wrongAnswer.GetComponent<UITexture>().alpha = 0f;
        pin.wrongAnswer.GetComponents<TweenAlpha>()[0].onFinished.Add(new EventDelegate(pin.ClearStars));
        pin.wrongAnswer.GetComponents<TweenAlpha>()[0].onFinished.Add(new EventDelegate(pin.ActivatePuzle));
        pin.wrongAnswer.GetComponents<TweenAlpha>()[0].onFinished.Add(new EventDelegate(pin.wrongAnswer.FadeIn));
        // Solving the PIN finishes the level.
        pin.onSolved.Add(new EventDelegate(finisher.FinishLevel));

        // The inventory.
        GameObject inventory = Make("Inventory", root);
        // The inventory has only a slide up, from y -400 to -300.
        Slide(inventory, new Vector3(0, -400), new Vector3(0, -300));
        MainSlot slot = Tappable(inventory, "Main Slot").AddComponent<MainSlot>();
        slot.inventory = inventory.AddComponent<Inventory>();
        Item item1 = Make("Item", inventory).AddComponent<Item>();
        // The single item is 100 by 100 in the main slot and 50 by 50 in the spares. Show prints
        // both sizes.
        item1.sizeInMain = new Vector2(100, 100);
        item1.sizeInSpairs = new Vector2(50, 50);
        Button(root, "Slot Off", slot.UnsubscribeOnce);
        Button(root, "Slot On", slot.SubscribeOnce);

        // The cassette.
        GameObject animation = Make("Cassette Animation", root, false);
        animation.AddComponent<UISpriteAnimation>();
        UIButton cassette = Button(root, "Cassette");
        InteractableArea cassetteArea = Area(cassette.gameObject, 1f, 0.5f);
        // Clicking the cassette fades its area, turns off its collider and then plays the
        // animation object, which starts inactive.
        cassette.onClick.Add(new EventDelegate(cassetteArea.FadeOut));
        cassette.onClick.Add(new EventDelegate(() => functions.DisableCollider2D(cassette.GetComponent<Collider2D>())));
        cassette.onClick.Add(new EventDelegate(() => functions.PlayCaseta(animation, cassette.gameObject)));

        // Pieces that the ad banner's stretch reaches.
        PolygonCollider2D shape = Make("Shape", root).AddComponent<PolygonCollider2D>();
        // A triangle offset by x 10. The points setter stores a copy as path 0.
        shape.points = new[] { new Vector2(0, 0), new Vector2(100, 0), new Vector2(100, 100) };
        shape.offset = new Vector2(10, 0);
        GameObject presenter = Make("Presenter", root);
        presenter.AddComponent<ItemPresenter>();
        Make("Presented", presenter).transform.localPosition = new Vector3(100, 0);
        GameObject slider = Make("Slider", root);
        slider.AddComponent<UISlider>();
        Make("Thumb", slider).AddComponent<UISprite>();
    }

    /// <summary>
    /// A shop with its three windows; the prefab is a second one under an inactive holder.
    /// </summary>
    private static Shop Shop(GameObject parent, Purchaser purchaser)
    {
        // The shop's own object is tappable, so it carries a texture, a collider and a TapGesture.
        GameObject shopObject = Tappable(parent, "Shop");
        Shop shop = shopObject.AddComponent<Shop>();
        shop.purchaser = purchaser;
        // The blocking collider starts disabled.
        shop.blockingCollider = Make("Blocker", shopObject).AddComponent<BoxCollider2D>();
        shop.blockingCollider.enabled = false;
        shop.tokensCountLabel = Make("Tokens", shopObject).AddComponent<UILabel>();
        shop.statusWindow = Window(shopObject, "Status");
        shop.plusButton = Button(shop.statusWindow, "Plus", shop.PlusKeyClicked);
        Button(shop.statusWindow, "Use Hint", shop.UseHintClicked);
        Button(shop.statusWindow, "Close", shop.CloseTapped);
        shop.goToShopWindow = Window(shopObject, "Go To Shop");
        shop.goToShopButton = Button(shop.goToShopWindow, "Go", shop.GoToShopClicked);
        Button(shop.goToShopWindow, "Close", shop.CloseTapped);
        shop.offersWindow = Window(shopObject, "Offers");
        // Offer objects are named by their amounts. Each fades from full to half alpha when
        // enabled.
        foreach (string offer in new[] { "20", "60", "100", "400" })
        {
            Fade(Tappable(shop.offersWindow, offer), 1f, 0.5f);
        }
        Button(shop.offersWindow, "Close", shop.CloseTapped);
        // The only effect is a "Sparkle" child at x 100.
        shop.effects = new[] { Make("Sparkle", shopObject) };
        shop.effects[0].transform.localPosition = new Vector3(100, 0);
        return shop;
    }

    /// <summary>
    /// Windows start inactive, with a fade in added before a fade out.
    /// </summary>
    private static GameObject Window(GameObject shop, string name)
    {
        GameObject window = Make(name, shop, false);
        window.AddComponent<UITexture>();
        Fade(window, 0f, 1f);
        Fade(window, 1f, 0f);
        return window;
    }

    /// <summary>
    /// digitType is passed in so one builder makes both kinds of lock. A type that is not a Digit
    /// throws InvalidCastException. The digits and the Close tap start with their colliders off
    /// until the lock appears.
    /// </summary>
    private static NumbersPuzzle Lock(GameObject parent, string name, string folder, string combination, string[] digitNames, System.Type digitType)
    {
        GameObject lockObject = Make(name, parent);
        lockObject.AddComponent<UITexture>().alpha = 0f;
        Fade(lockObject, 0f, 1f);
        Fade(lockObject, 1f, 0f);
        NumbersPuzzle puzzle = lockObject.AddComponent<NumbersPuzzle>();
        puzzle.currectCombination = combination;
        foreach (string digitName in digitNames)
        {
            Digit digit = (Digit)Tappable(lockObject, digitName).AddComponent(digitType);
            digit.digitsFolderName = folder;
            digit.puzzleButtonsAttachedTo = puzzle;
            digit.GetComponent<Collider2D>().enabled = false;
        }
        // closeButtonCollider holds Close's TapGesture, found on the tappable Close object.
        puzzle.closeButtonCollider = Tappable(lockObject, "Close").GetComponent<TapGesture>();
        puzzle.closeButtonCollider.GetComponent<Collider2D>().enabled = false;
        return puzzle;
    }

    /// <summary>
    /// Each sound is an AudioSource on a child named after the SoundsManager field it fills. The
    /// names must match the fields exactly, such as "backGound", or GetField returns null and
    /// SetValue throws.
    /// </summary>
    private static GameObject Sounds(GameObject parent, bool active)
    {
        GameObject sounds = Make("Sounds", parent, active);
        SoundsManager manager = sounds.AddComponent<SoundsManager>();
        // soundsActive is not public, so it is set by reflection. Because the lifecycle is held,
        // this happens before the manager's Awake.
        typeof(SoundsManager).GetField("soundsActive", BindingFlags.Instance | BindingFlags.NonPublic).SetValue(manager, true);
        foreach (string field in new[] { "backGound", "numbersAndButtons", "doorAndLocksOpening", "hintUsed", "randomSiren", "star", "purchase" })
        {
            typeof(SoundsManager).GetField(field).SetValue(manager, Make(field, sounds).AddComponent<AudioSource>());
        }
        manager.terminalSounds = new[] { Make("terminal 1", sounds).AddComponent<AudioSource>(), Make("terminal 2", sounds).AddComponent<AudioSource>() };
        manager.fireWorkSounds = new[] { Make("pop", sounds).AddComponent<AudioSource>() };
        return sounds;
    }

    /// <summary>
    /// The tag lets Camera.main find this camera. The 4:3 aspect makes pixelRect's full height 1024
    /// / (4/3) = 768.
    /// </summary>
    private static GameObject MainCamera()
    {
        GameObject camera = Make("Main Camera");
        camera.tag = "MainCamera";
        camera.AddComponent<Camera>().aspect = 4f / 3f;
        return camera;
    }

    /// <summary>
    /// Without a parent the object stays a scene root. Inside Engine.Build, SetActive and
    /// AddComponent wake nothing until the build ends.
    /// </summary>
    private static GameObject Make(string name, GameObject parent = null, bool active = true)
    {
        GameObject g = new GameObject(name);
        if (parent != null)
        {
            g.transform.parent = parent.transform;
        }
        g.SetActive(active);
        return g;
    }

    /// <summary>
    /// Every button has a BoxCollider2D and a UIButton. The callbacks are added to onClick in the
    /// order passed and run in that order.
    /// </summary>
    private static UIButton Button(GameObject parent, string name, params EventDelegate.Callback[] onClick)
    {
        GameObject g = Make(name, parent);
        g.AddComponent<BoxCollider2D>();
        UIButton button = g.AddComponent<UIButton>();
        foreach (EventDelegate.Callback callback in onClick)
        {
            button.onClick.Add(new EventDelegate(callback));
        }
        return button;
    }

    /// <summary>
    /// A tappable object gets a TapGesture and a collider but no UIButton, so it has no onClick
    /// list.
    /// </summary>
    private static GameObject Tappable(GameObject parent, string name)
    {
        GameObject g = Make(name, parent);
        g.AddComponent<UITexture>();
        g.AddComponent<BoxCollider2D>();
        g.AddComponent<TapGesture>();
        return g;
    }

    /// <summary>
    /// Two fades are added, shown to faded and then back. Callers reach them by index through
    /// GetComponents&lt;TweenAlpha&gt;.
    /// </summary>
    private static InteractableArea Area(GameObject g, float shown, float faded)
    {
        g.AddComponent<UITexture>();
        Fade(g, shown, faded);
        Fade(g, faded, shown);
        return g.AddComponent<InteractableArea>();
    }

    /// <summary>
    /// The fade is added disabled so it does not run until enabled. The default 0.3 seconds is 6
    /// frames at Program.Step.
    /// </summary>
    private static TweenAlpha Fade(GameObject g, float from, float to, float duration = 0.3f)
    {
        TweenAlpha fade = g.AddComponent<TweenAlpha>();
        fade.from = from;
        fade.to = to;
        fade.duration = duration;
        fade.enabled = false;
        return fade;
    }

    /// <summary>
    /// Like Fade, but it moves localPosition over a fixed 0.3 seconds.
    /// </summary>
    private static void Slide(GameObject g, Vector3 from, Vector3 to)
    {
        TweenPosition slide = g.AddComponent<TweenPosition>();
        slide.from = from;
        slide.to = to;
        slide.duration = 0.3f;
        slide.enabled = false;
    }
}
