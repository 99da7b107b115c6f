/*
 * Exercises the game's scenes end to end through the Play helpers. Fresh or Saved loads a scene,
 * and Run feeds it scripted steps such as "tap X", "wait N", "key K" or "rotate X deg", or calls a
 * delegate. Run returns the text logged meanwhile, which the assertions search for sounds, scene
 * loads, URLs and store events. Get and Find reach objects by name or slash path, so each test
 * inspects component state between steps. Some tests change shared statics (reachability,
 * PlayerPrefs, Inventory.counter, UnityPurchasing.pays, Input.held) before or during a run, so
 * later steps see the changed value.
 */
using System.Linq;
using TouchScript.Gestures;
using UnityEngine;
using UnityEngine.Purchasing;
using Xunit;
using static Play;

/// <summary>
/// One test for each feature of the game, through the example's scenes.
/// </summary>
public class FeatureTests
{
    [Fact]
    public void AdBannerFollowsTheConnection()
    {
        // With the connection on, a banner appears after about two seconds. Layout values then
        // read 1.1 times their offline size: the Shape point and the token label are 110 online
        // and 100 offline.
        Fresh("Level 1", online: true);
        string online = Run("wait 2.1");
        Assert.Contains("banner defaultBanner shown", online);
        // The main camera gives up the bottom tenth of the screen: y starts at 0.1 and the height
        // shrinks to 0.9, leaving room for the banner camera.
        Assert.Equal(new Rect(0, 0.1f, 1, 0.9f), Get<Camera>("Main Camera").rect);
        Assert.True(Get<Camera>("Banner Camera").enabled);
        Assert.Equal(110, Get<PolygonCollider2D>("Shape").points[1].x, 3);
        Assert.Equal(110, Get<UILabel>("Shop/Tokens").width);
        Assert.Equal(110, Get<UITexture>("Main Slot").width);
        Assert.Equal(110, Get<Item>("Inventory/Item").sizeInMain.x, 3);
        Assert.Equal(22, Get<TweenPosition>("Key Glow").to.x, 3);
        Assert.Equal(110, Find("Presented").transform.localPosition.x, 3);
        Assert.Equal(1.1f, Find("Thumb").transform.localScale.x, 3);
        Assert.Equal(110, Find("Effect 3Mg").transform.localPosition.x, 3);

        // Dropping reachability must remove the banner within the 20-second wait and restore every
        // scaled value to its base.
        Application.internetReachability = NetworkReachability.NotReachable;
        Assert.Contains("banner defaultBanner removed", Run("wait 20"));
        Assert.Equal(new Rect(0, 0, 1, 1), Get<Camera>("Main Camera").rect);
        Assert.False(Get<Camera>("Banner Camera").enabled);
        Assert.Equal(100, Get<PolygonCollider2D>("Shape").points[1].x, 3);
        Assert.Equal(100, Get<UILabel>("Shop/Tokens").width);

        // Reconnecting brings the banner back and reapplies the 1.1 scale, so the scaling can be
        // applied more than once without the sizes drifting.
        Application.internetReachability = NetworkReachability.ReachableViaLocalAreaNetwork;
        Assert.Contains("banner defaultBanner shown", Run("wait 20"));
        Assert.Equal(110, Get<UILabel>("Shop/Tokens").width);
    }

    [Fact]
    public void InterstitialOnSceneChange()
    {
        Fresh("Level 1", online: true);
        // Leaving the level must first take down the banner and only then show the interstitial.
        // The order is checked by comparing where each line appears in the log.
        string leaving = Run("wait 2.1", "load Main Menu");
        Assert.True(leaving.IndexOf("banner defaultBanner removed") < leaving.IndexOf("interstitial shown"));
        Assert.Contains("banner defaultBanner removed", leaving);
    }

    [Fact]
    public void BackButtonFadesInAndOut()
    {
        // The Back button starts hidden. Its collider is disabled for the whole 0.4-second fade,
        // so a tap during the fade does nothing.
        Fresh("Level 1");
        BoxCollider2D collider = Get<BoxCollider2D>("Back");
        Assert.False(Find("Back").activeSelf);
        Assert.Equal(120, collider.size.x, 3);
        Run("tap Lock Button");
        Assert.True(Find("Back").activeSelf);
        Assert.False(collider.enabled);
        Run("wait 0.4");
        Assert.True(collider.enabled);
        Assert.Equal(1f, Get<UISprite>("Back").alpha);
        Assert.Equal(new Color(1, 1, 1, 1), Get<UIButton>("Back").defaultColor);
        Run("tap Back");
        Assert.False(collider.enabled);
        Assert.True(Find("Back").activeSelf);
        Run("wait 0.4");
        Assert.False(Find("Back").activeSelf);
        // Tapping the lock 0.1 seconds into the fade-out must cancel it and fade back in to full
        // alpha, rather than leaving Back hidden or half faded.
        Run("tap Lock Button", "wait 0.4", "tap Back", "wait 0.1", "tap Lock Button", "wait 0.4");
        Assert.True(Find("Back").activeSelf);
        Assert.Equal(1f, Get<UISprite>("Back").alpha);
    }

    [Fact]
    public void NumberLockOpensOnItsCombination()
    {
        Fresh("Level 1");
        Run("tap Lock Button", "wait 0.4");
        Assert.Equal(1f, Get<UITexture>("Number Lock").alpha);
        // Each digit tap plays one button sound. Tapping Digit 2 once moves its texture to
        // "StandartDigits/2".
        string taps = Run("tap Number Lock/Digit 1", "tap Number Lock/Digit 2", "tap Number Lock/Digit 2");
        Assert.Equal(3, Count(taps, "Sound numbersAndButtons"));
        Assert.Equal("StandartDigits/2", Get<UITexture>("Number Lock/Digit 2").mainTexture.name);
        // Three taps on Digit 3 complete the combination. The lock then logs success, plays the
        // opening sound and swaps the door texture to its open image.
        string solved = Run("tap Number Lock/Digit 3", "tap Number Lock/Digit 3", "tap Number Lock/Digit 3");
        Assert.Contains("Number Lock solved!", solved);
        Assert.Contains("Sound doorAndLocksOpening", solved);
        Assert.Equal("Door/Open", Get<UITexture>("Door").mainTexture.name);
        // Closing fades the lock to alpha 0 and disables its digit colliders, so hidden digits
        // can't be tapped.
        Run("tap Number Lock/Close", "wait 0.4");
        Assert.Equal(0f, Get<UITexture>("Number Lock").alpha);
        Assert.False(Get<Collider2D>("Number Lock/Digit 1").enabled);
    }

    [Fact]
    public void ColoredBoxDigitsOpenTheBox()
    {
        Fresh("Level 1");
        // Box digits use "value-digit" texture names: one tap on Digit 2 gives "BoxDigits/1-2".
        Run("tap Box Button", "wait 0.4", "tap Box Lock/Digit 2");
        Assert.Equal("BoxDigits/1-2", Get<UITexture>("Box Lock/Digit 2").mainTexture.name);
        Assert.Contains("Box Lock solved!", Run("tap Box Lock/Digit 1", "tap Box Lock/Digit 1"));
        Assert.Equal("Box/Open", Get<UITexture>("Box").mainTexture.name);
    }

    [Fact]
    public void ColorPuzzleSolvesOnTargetStates()
    {
        Fresh("Level 1");
        // A single tap moves Button 0 to state 2, shown as "Colors/2-0", and starts its alpha
        // tween.
        Run("tap Button 0");
        Assert.Equal(2, Get<ColoredPuzzleButton>("Button 0").state);
        Assert.Equal("Colors/2-0", Get<UITexture>("Button 0").mainTexture.name);
        Assert.True(Get<TweenAlpha>("Button 0").enabled);
        // Two taps on Button 1 reach the target states. The puzzle then locks Button 0's collider
        // and starts the first star's fade.
        Run("tap Button 1", "tap Button 1");
        Assert.False(Get<Collider2D>("Button 0").enabled);
        Assert.True(Get<TweenAlpha>("Stars/Star 1").enabled);
    }

    [Fact]
    public void EbonyKeysSolveOnTheirPattern()
    {
        Fresh("Level 1");
        // A pressed ebony key fades to half alpha over 0.4 seconds.
        Run("tap Ebonys/0", "wait 0.4");
        Assert.Equal(0.5f, Get<UITexture>("Ebonys/0").alpha, 3);
        // The pattern 0, 2, 4, 5 solves the keys and enables the drawer's collider.
        Assert.Contains("Ebonys solved", Run("tap Ebonys/2", "tap Ebonys/4", "tap Ebonys/5"));
        Assert.True(Get<Collider2D>("Drawer").enabled);
        Run("tap Powder");
        // After the powder is tapped, key 5 shows the texture named "Ebonys/Powdered/6".
        Assert.Equal("Ebonys/Powdered/6", Get<UITexture>("Ebonys/5").mainTexture.name);
    }

    [Fact]
    public void PinPadRejectsAWrongCodeAndRearms()
    {
        Fresh("Level 1");
        // Pin pad colliders are 0.75 wide in local units.
        Assert.Equal(0.75f, Get<BoxCollider2D>("PINPuzzle/7").size.x, 3);
        // Each pin tap plays the terminal sound and lights one star, so three taps light Star 3.
        string taps = Run("tap PINPuzzle/1", "tap PINPuzzle/1", "tap PINPuzzle/1");
        Assert.Equal(3, Count(taps, "Sound terminal"));
        Assert.True(Get<UITexture>("PINPuzzle/Star 3").enabled);
        // A fourth wrong digit disables the pad and starts the Wrong fade. After 0.4 seconds the
        // stars clear and the keys accept input again.
        Run("tap PINPuzzle/9");
        Assert.False(Get<Collider2D>("PINPuzzle/1").enabled);
        Assert.True(Get<TweenAlpha>("Wrong").enabled);
        Run("wait 0.4");
        Assert.False(Get<UITexture>("PINPuzzle/Star 1").enabled);
        Assert.True(Get<Collider2D>("PINPuzzle/1").enabled);
        // The code 1, 2, 3, 4 finishes level 1 and writes 1 to LastCompletedLevel.
        Run("tap PINPuzzle/1", "tap PINPuzzle/2", "tap PINPuzzle/3", "tap PINPuzzle/4");
        Assert.Equal(1, PlayerPrefs.GetInt("LastCompletedLevel"));
    }

    [Fact]
    public void CommonFunctionsActOnTheirArgument()
    {
        Fresh("Level 1");
        CommonFunctions functions = Get<CommonFunctions>("UI Root");
        UITexture door = Get<UITexture>("Door");
        // CommonFunctions toggles whatever component, collider or object it is passed.
        functions.DisableComponent(door);
        Assert.False(door.enabled);
        functions.EnableComponent(door);
        Assert.True(door.enabled);
        Collider2D shape = Get<Collider2D>("Shape");
        functions.DisableCollider2D(shape);
        Assert.False(shape.enabled);
        functions.EnableCollider2D(shape);
        Assert.True(shape.enabled);
        // Null arguments must not throw. Nothing is asserted; the test only has to get past these
        // calls.
        functions.EnableCollider2D(null);
        functions.DisableCollider2D(null);
        functions.EnableCollider(null);
        Collider box = Find("Drawer").GetComponent<Collider>();
        functions.EnableCollider(box);
        Assert.True(box.enabled);
        functions.DisableCollider(box);
        Assert.False(box.enabled);
        functions.DeactivateGameObject(Find("Door"));
        Assert.False(Find("Door").activeSelf);
        functions.ActivateGameObject(Find("Door"));
        Assert.True(Find("Door").activeSelf);
        functions.SetTexture(door, Resources.Load<Texture>("A"));
        // SwitchTexture gives Box the door's current texture, which SetTexture has just set to
        // "A".
        functions.SwitchTexture(Get<UITexture>("Box"), door);
        Assert.Equal("A", Get<UITexture>("Box").mainTexture.name);
        Assert.Contains("Door", Run(() => functions.NameToLog(Find("Door"))));
        // Destruction is deferred, so the 0.05-second wait lets it take effect before the checks.
        // Find throws ArgumentException once Box no longer exists.
        functions.DestroyComponent(door);
        functions.DestroyGameObject(Find("Box"));
        Run("wait 0.05");
        Assert.Null(Find("Door").GetComponent<UITexture>());
        Assert.Throws<System.ArgumentException>(() => Find("Box"));
    }

    [Fact]
    public void LevelLabelLoadsItsLevel()
    {
        Fresh("Main Menu");
        // On the main menu, Play and then the level label load the Level 1 scene.
        Assert.Contains("Scene Level 1 loaded", Run("tap Play", "tap Level"));
    }

    [Fact]
    public void CassettePlaysThenItsButtonComesBack()
    {
        Fresh("Level 1");
        // Tapping the cassette plays its animation and disables the cassette collider until the
        // animation ends.
        Assert.Contains("Animation Cassette Animation plays", Run("tap Cassette"));
        Assert.True(Find("Cassette Animation").activeSelf);
        Assert.False(Get<Collider2D>("Cassette").enabled);
        // The animation object is still active at 6.4 seconds and gone by 6.9. At that point the
        // collider is back on and the cassette is fully opaque.
        Run("wait 6.4");
        Assert.True(Find("Cassette Animation").activeSelf);
        Run("wait 0.5");
        Assert.False(Find("Cassette Animation").activeSelf);
        Assert.True(Get<Collider2D>("Cassette").enabled);
        Assert.Equal(1f, Get<UITexture>("Cassette").alpha, 3);
    }

    [Fact]
    public void LinksOpenTheirPages()
    {
        Fresh("Main Menu");
        // Four taps but only three URLs, because the Play tap opens nothing. Facebook opens an
        // https page, More Games a market search and Remove Ads a market details page.
        string links = Run("tap Play", "tap Facebook", "tap More Games", "tap Remove Ads");
        Assert.Equal(3, Count(links, "Open URL "));
        Assert.Contains("Open URL https://", links);
        Assert.Contains("Open URL market://search?", links);
        Assert.Contains("Open URL market://details?", links);
    }

    [Fact]
    public void ShopMadeFromThePrefabWorks()
    {
        Fresh("Level 1");
        // Shop Maker builds a shop from the prefab. The clone sits under UI Root at z -2 and owns
        // its own status window.
        Run("tap Shop Maker", "wait 0.1");
        Shop made = Get<Shop>("UI Root/Shop(Clone)");
        Assert.Equal(Find("UI Root").transform, made.transform.parent);
        Assert.Equal(-2, made.transform.localPosition.z);
        Assert.Equal(made.transform, made.statusWindow.transform.parent);
        // Touching the clone opens only its own status window; the scene's original shop stays
        // closed.
        TapGesture.Touch(made.gameObject);
        Assert.True(made.statusWindow.activeSelf);
        Assert.False(Get<Shop>("UI Root/Shop").statusWindow.activeSelf);
    }

    [Fact]
    public void ExitLeavesTheLevelForTheOffice()
    {
        Fresh("Level 1");
        // Exit plays the button sound and hides the shop, the key collider, an effect and the
        // menu. It then starts the Loader fade.
        string exit = Run("tap Save And Exit/Exit");
        Assert.Contains("Sound numbersAndButtons", exit);
        Assert.False(Find("UI Root/Shop").activeSelf);
        Assert.False(Get<Collider2D>("Items/Key").enabled);
        Assert.False(Find("Effect 2Mg").activeSelf);
        Assert.False(Find("Save And Exit").activeSelf);
        Assert.True(Get<TweenAlpha>("Loader").enabled);
        // The main menu loads within 0.6 seconds and opens straight to the Office location.
        Assert.Contains("Scene Main Menu loaded", Run("wait 0.6"));
        Assert.True(Find("Office").activeSelf);
    }

    [Fact]
    public void ConsoleLabelGainsTheLine()
    {
        Fresh("Main Menu");
        // WriteLine appends the text plus a newline to the Console label.
        Console.Instance.WriteLine("hello");
        Assert.Equal("hello\n", Get<UILabel>("Console").text);
    }

    [Fact]
    public void FpsCounterShowsTheAverage()
    {
        Fresh("Main Menu");
        // After half a second the FPS label shows the average with two decimals.
        Run("wait 0.5");
        Assert.Equal("20.00", Get<UILabel>("FPS").text);
    }

    [Fact]
    public void MainSlotRaisesTheInventory()
    {
        Fresh("Level 1");
        // Tapping the main slot resets Inventory.counter from 3 to 0 and slides the inventory to y
        // -300.
        Inventory.counter = 3;
        Run("tap Main Slot", "wait 0.4");
        Assert.Equal(0, Inventory.counter);
        Assert.Equal(-300, Find("Inventory").transform.localPosition.y, 3);
        // The inventory is put back at zero by hand so the next taps start from a known place.
        // With Slot Off the main slot no longer moves it.
        Find("Inventory").transform.localPosition = Vector3.zero;
        Run("tap Slot Off", "tap Main Slot", "wait 0.4");
        Assert.Equal(0, Find("Inventory").transform.localPosition.y, 3);
        // After Slot On and a half-second wait, the main slot moves the inventory again.
        Run("tap Slot On", "wait 0.5", "tap Main Slot", "wait 0.4");
        Assert.Equal(-300, Find("Inventory").transform.localPosition.y, 3);
    }

    [Fact]
    public void MapShowsReachedLevelsAndSalutesTheNewOne()
    {
        // These PlayerPrefs are the saved state Saved loads the menu with: level 1 completed and a
        // salute pending.
        PlayerPrefs.DeleteAll();
        PlayerPrefs.SetInt("LastCompletedLevel", 1);
        PlayerPrefs.SetString("SaluteOnNewLevel", "True");
        Saved("Main Menu");
        // Completing level 1 unlocks Photo2 and pin "2g", but not Photo3. The firework plays at x
        // 100, and the salute flag is reset to "False" so it plays only once.
        Assert.Contains("Particles Firework play", Run("tap Play"));
        Assert.True(Get<UISprite>("Photo2").enabled);
        Assert.True(Get<Collider2D>("Photo2").enabled);
        Assert.False(Get<UISprite>("Photo3").enabled);
        Assert.Equal("2g", Get<UISprite>("Pin2").spriteName);
        Assert.True(Get<TweenAlpha>("Photo2").enabled);
        Assert.Equal(100, Find("Firework").transform.localPosition.x, 3);
        Assert.Equal("False", PlayerPrefs.GetString("SaluteOnNewLevel"));
        // Tapping an unlocked photo loads it into the frame.
        Run("tap Photo2");
        Assert.Equal("Polaroids/Photo2", Get<UITexture>("Frame").mainTexture.name);
    }

    [Fact]
    public void FinishingTheLevelSavesProgressAndReturnsToTheMap()
    {
        Fresh("Level 1");
        // Solving the pin pad hides the shop, saves LastCompletedLevel 1 and sets the salute flag.
        // The map then opens on the Office with Photo2 unlocked.
        Run("tap PINPuzzle/1", "tap PINPuzzle/2", "tap PINPuzzle/3", "tap PINPuzzle/4");
        Assert.False(Find("UI Root/Shop").activeSelf);
        Assert.Equal(1, PlayerPrefs.GetInt("LastCompletedLevel"));
        Assert.Equal("True", PlayerPrefs.GetString("SaluteOnNewLevel"));
        Assert.Contains("Scene Main Menu loaded", Run("wait 0.6"));
        Assert.True(Find("Office").activeSelf);
        Assert.True(Get<UISprite>("Photo2").enabled);
    }

    [Fact]
    public void TokenPacksAreSoldOnlyWhenPaid()
    {
        Fresh("Level 1");
        Run("tap UI Root/Shop", "wait 0.4", "tap Status/Plus", "wait 0.4");
        // Unpaid purchases fail, so the balance stays at the starting 20.
        string unpaid = Run("tap Offers/100");
        Assert.Contains("OnPurchaseFailed", unpaid);
        Assert.Equal(20, Get<Shop>("UI Root/Shop").Tokens);
        // With payments on, the 60 and 400 packs add to 20 + 60 + 400 = 480. Both the Tokens
        // property and the label show it, and each sale plays one purchase sound.
        UnityPurchasing.pays = true;
        string paid = Run("tap Offers/60", "tap Offers/400");
        Assert.Equal(480, Get<Shop>("UI Root/Shop").Tokens);
        Assert.Equal("480", Get<UILabel>("Shop/Tokens").text);
        Assert.Equal(2, Count(paid, "Sound purchase"));
        // The store's failed-initialisation callback is called directly, and its log is expected
        // to contain "Store: initialised".
        Assert.Contains("Store: initialised", Run(() => Get<Purchaser>("Purchaser").OnInitializeFailed(InitializationFailureReason.AppNotKnown)));
    }

    [Fact]
    public void RateUsDialog()
    {
        Fresh("Main Menu");
        // Escape opens the rate dialog. While it is open, the dialog disables Play and enables its
        // own Cancel button.
        Run("key Escape", "wait 0.4");
        Assert.True(Find("Dialog").activeSelf);
        Assert.False(Get<Collider2D>("Play").enabled);
        Assert.True(Get<Collider2D>("Cancel").enabled);
        // Cancel fades the dialog to 0 and swaps the colliders back. Backspace opens the dialog
        // again.
        Run("tap Cancel", "wait 0.4");
        Assert.Equal(0f, Get<UITexture>("Rate Us").alpha);
        Assert.True(Get<Collider2D>("Play").enabled);
        Assert.False(Get<Collider2D>("Cancel").enabled);
        Run("key Backspace", "wait 0.4");
        // Rate opens the market details page without "_adfree" in the URL, and records "True"
        // under Rated.
        string rate = Run("tap Rate");
        Assert.Contains("Open URL market://details?id=", rate);
        Assert.DoesNotContain("_adfree", rate);
        Assert.Equal("True", PlayerPrefs.GetString("Rated"));
        Assert.Contains("Application quits", Run("tap Exit"));
    }

    [Fact]
    public void RatioFixerScalesByTheFactor()
    {
        // RatioFixer scales each axis by its own factor, here x by 0.5 and y by 2.
        Fresh("Level 1");
        RatioFixer fixer = RatioFixer.Instance;
        Vector2 factor = new Vector2(0.5f, 2f);
        BoxCollider2D box = Get<BoxCollider2D>("Lock Button");
        box.size = new Vector2(100, 10);
        // With the last argument false only the width scales: 100 × 0.5 = 50, while the height
        // stays 10.
        fixer.Adjust(box, factor, false);
        Assert.Equal(new Vector2(50, 10), box.size);
        PolygonCollider2D shape = Get<PolygonCollider2D>("Shape");
        fixer.Adjust(shape, factor);
        Assert.Equal(new Vector2(50, 200), shape.points[2]);
        Assert.Equal(new Vector2(5, 0), shape.offset);
        // A position of (10, 10, 3) becomes (5, 20, 3). Only x and y scale; z is kept.
        Find("Door").transform.position = new Vector3(10, 10, 3);
        fixer.Adjust(Find("Door").transform, factor);
        Assert.Equal(new Vector3(5, 20, 3), Find("Door").transform.position);
        UITexture door = Get<UITexture>("Door");
        fixer.Adjust(door, factor);
        Assert.Equal(50, door.width);
        Assert.Equal(200, door.height);
    }

    [Fact]
    public void SaveAndExitMenuSlidesAndLeaves()
    {
        Fresh("Level 1");
        // The first menu tap slides Save And Exit to y 300 and the second back to 400. Main Menu
        // then loads that scene within 0.6 seconds.
        Assert.Contains("Sound numbersAndButtons", Run("tap Save And Exit/Menu", "wait 0.4"));
        Assert.Equal(300, Find("Save And Exit").transform.localPosition.y, 3);
        Run("tap Save And Exit/Menu", "wait 0.4");
        Assert.Equal(400, Find("Save And Exit").transform.localPosition.y, 3);
        Assert.Contains("Scene Main Menu loaded", Run("tap Save And Exit/Main Menu", "wait 0.6"));
    }

    [Fact]
    public void ShopWindowsOpenAndClose()
    {
        Fresh("Level 1");
        // The shop starts with 20 tokens. Opening it shows Status and enables a Blocker collider
        // behind it.
        Assert.Equal("20", Get<UILabel>("Shop/Tokens").text);
        Run("tap UI Root/Shop", "wait 0.4");
        Assert.True(Find("Shop/Status").activeSelf);
        Assert.True(Get<Collider2D>("Shop/Blocker").enabled);
        Run("tap Status/Plus", "wait 0.4");
        Assert.False(Find("Shop/Status").activeSelf);
        Assert.True(Find("Shop/Offers").activeSelf);
        // After the Offers window closes, the shop's own collider stays off for another 0.2
        // seconds, so a quick tap can't reopen it.
        Run("tap Offers/Close", "wait 0.4");
        Assert.False(Find("Shop/Offers").activeSelf);
        Assert.False(Get<Collider2D>("UI Root/Shop").enabled);
        Run("wait 0.2");
        Assert.True(Get<Collider2D>("UI Root/Shop").enabled);
        Run("tap UI Root/Shop", "wait 0.4", "tap Status/Close", "wait 0.4");
        Assert.False(Find("Shop/Status").activeSelf);
    }

    [Fact]
    public void HintTakesTenTokensAndMarksAnItem()
    {
        Fresh("Level 1");
        Run("tap UI Root/Shop", "wait 0.4");
        // A hint costs 10 of the 20 tokens and places Hint at the same x as either Key or Knife.
        Assert.Contains("Sound hintUsed", Run("tap Use Hint"));
        Assert.Equal(10, Get<Shop>("UI Root/Shop").Tokens);
        Assert.True(Find("Hint").activeSelf);
        Assert.Contains(new[] { "Key", "Knife" }, name => Find(name).transform.position.x == Find("Hint").transform.position.x);
    }

    [Fact]
    public void SoundButtonTogglesTheSounds()
    {
        Fresh("Main Menu");
        // Turning sound off saves 0 in PlayerPrefs, mutes the background source and switches the
        // icon.
        Run("tap Play", "tap Sound");
        Assert.False(SoundsManager.Instance.SoundsActive);
        Assert.Equal(0, PlayerPrefs.GetInt("SoundsActive"));
        Assert.True(Get<AudioSource>("backGound").mute);
        Assert.Equal("Sound/Off", Get<UITexture>("Sound").mainTexture.name);
        // Turning sound back on must not log the background sound again. Three Style taps end on
        // "Style/1".
        Assert.DoesNotContain("Sound backGound", Run("tap Sound"));
        Assert.Equal("Sound/On", Get<UITexture>("Sound").mainTexture.name);
        Run("tap Style", "tap Style", "tap Style");
        Assert.Equal("Style/1", Get<UITexture>("Style").mainTexture.name);
    }

    [Fact]
    public void SoundsPlayOnlyWhenOn()
    {
        PlayerPrefs.DeleteAll();
        PlayerPrefs.SetString("SaluteOnNewLevel", "True");
        Saved("Main Menu");
        // The salute plays the background music and at least two pops within 1.5 seconds.
        string salute = Run("tap Play", "wait 1.5");
        Assert.Contains("Sound backGound", salute);
        Assert.True(Count(salute, "Sound pop") >= 2);
        Assert.Contains("Sound hintUsed", Run(SoundsManager.Instance.HintUsed));
        // With sounds off, HintUsed logs nothing at all.
        SoundsManager.Instance.SoundsActive = false;
        Assert.Equal("", Run(SoundsManager.Instance.HintUsed));

        Fresh("Level 1");
        // One minute in Level 1 plays the random siren exactly 11 times.
        string level = Run("wait 60");
        Assert.Equal(11, Count(level, "Sound randomSiren"));
    }

    [Fact]
    public void CameraPixelRectLoggedWhileSpaceHeld()
    {
        Fresh("Main Menu");
        // While Space is held, AdjustPolygonCollider logs the camera's pixel rect. Clearing the
        // held keys keeps later tests from seeing Space, and with nothing held it logs nothing.
        Input.held.Add(KeyCode.Space);
        Assert.Contains("(0, 0, 1024, 768)", Run(SoundsManager.AdjustPolygonCollider));
        Input.held.Clear();
        Assert.Equal("", Run(SoundsManager.AdjustPolygonCollider));
    }

    [Fact]
    public void StarsPlayWithTheirSounds()
    {
        Fresh("Level 1");
        // PlayStars starts the fades of the first three stars only.
        Run(Get<Stars>("Stars").PlayStars);
        Assert.True(Get<TweenAlpha>("Stars/Star 3").enabled);
        Assert.False(Get<TweenAlpha>("Stars/Star 4").enabled);
        // The first star sound falls between 0.95 and 1.05 seconds. A second one comes within the
        // next 0.4 seconds.
        Assert.DoesNotContain("Sound star", Run("wait 0.95"));
        Assert.Equal(1, Count(Run("wait 0.1"), "Sound star"));
        Assert.Equal(2, Count(Run("wait 0.4"), "Sound star"));
    }

    [Fact]
    public void SavedToOfficeOpensTheOffice()
    {
        PlayerPrefs.DeleteAll();
        // With ToOffice set, the menu opens directly on the Office with its sounds. Start Menu and
        // Logo stay hidden, and the Office becomes the current location.
        PlayerPrefs.SetString("ToOffice", "True");
        Saved("Main Menu");
        Assert.True(Find("Office").activeSelf);
        Assert.True(Find("Sounds").activeSelf);
        Assert.False(Find("Start Menu").activeSelf);
        Assert.False(Find("Logo").activeSelf);
        Assert.Same(Get<Location>("Office"), Get<LocationsManager>("Locations").currentLocation);
    }

    [Fact]
    public void BoardTurnsWithTheGesture()
    {
        Fresh("Checkers");
        // Two 90-degree turns make 180 degrees about z. That quaternion is z = sin 90° = 1 and w =
        // cos 90° = 0.
        Run("rotate Board 90", "rotate Board 90");
        Quaternion rotation = Find("Board").transform.localRotation;
        Assert.Equal(1f, rotation.z, 3);
        Assert.Equal(0f, rotation.w, 3);
    }
}
