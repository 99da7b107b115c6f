using UnityEngine;
using Xunit;
using static Play;

/// <summary>
/// The rules, branches and error paths that the features rest on.
/// </summary>
public class RuleTests
{
    /// <summary>
    /// A digit that is tapped ten times must never report solved and must end back on its 0
    /// texture, so its ten states wrap around. Four taps on the colored button must give state 5,
    /// and a fifth tap must wrap it to the first color texture while its collider stays enabled.
    /// </summary>
    [Fact]
    public void PuzzlesWrapTheirStatesAndSolveOnlyOnTheirTargets()
    {
        Fresh("Level 1");
        Run("tap Lock Button", "wait 0.4");
        for (int i = 0; i < 10; i++)
        {
            Assert.DoesNotContain("solved", Run("tap Number Lock/Digit 1"));
        }
        Assert.Equal("StandartDigits/0", Get<UITexture>("Number Lock/Digit 1").mainTexture.name);

        Run("tap Button 0", "tap Button 0", "tap Button 0", "tap Button 0");
        Assert.Equal(5, Get<ColoredPuzzleButton>("Button 0").state);
        Run("tap Button 0");
        Assert.Equal("Colors/1-0", Get<UITexture>("Button 0").mainTexture.name);
        Assert.True(Get<Collider2D>("Button 0").enabled);

        // Two taps and a 0.7 second wait must return the piece to full alpha, so a second tap
        // undoes the first. A tap sequence that misses the target must not solve.
        Run("tap Ebonys/0", "tap Ebonys/0", "wait 0.7");
        Assert.Equal(1f, Get<UITexture>("Ebonys/0").alpha, 3);
        Assert.DoesNotContain("solved", Run("tap Ebonys/0", "tap Ebonys/1", "tap Ebonys/2", "tap Ebonys/4", "tap Ebonys/5"));
    }

    [Fact]
    public void WalletKeepsTheSavedValueAndRefusesANegativeTotal()
    {
        PlayerPrefs.DeleteAll();
        // The saved 50 must reach the label. Setting -1 must throw and leave the stored value at
        // 50.
        PlayerPrefs.SetInt("Tokens", 50);
        Saved("Level 1");
        Shop shop = Get<Shop>("UI Root/Shop");
        Assert.Equal("50", Get<UILabel>("Shop/Tokens").text);
        Assert.ThrowsAny<System.Exception>(() => shop.Tokens = -1);
        Assert.Equal(50, PlayerPrefs.GetInt("Tokens"));

        // The flag is set on the prefab before Shop Maker builds a shop from it, so the new shop
        // writes 20 tokens.
        Get<Shop>("Prefabs/Shop").resetTokens = true;
        Run("tap Shop Maker", "wait 0.1");
        Assert.Equal(20, PlayerPrefs.GetInt("Tokens"));
    }

    [Fact]
    public void HintNeedsTenTokensAndAnItemLeft()
    {
        PlayerPrefs.DeleteAll();
        // Five tokens is below the ten a hint costs, so the shop must offer Go To Shop, hide
        // Status and keep all 5 tokens.
        PlayerPrefs.SetInt("Tokens", 5);
        Saved("Level 1");
        Run("tap UI Root/Shop", "wait 0.4", "tap Use Hint", "wait 0.4");
        Assert.True(Find("Shop/Go To Shop").activeSelf);
        Assert.False(Find("Shop/Status").activeSelf);
        Assert.Equal(5, Get<Shop>("UI Root/Shop").Tokens);

        Fresh("Level 1");
        // After both items are taken, a hint must play no sound, keep the fresh 20 tokens and
        // leave Hint hidden.
        Run("tap Items/Key", "tap Items/Knife", "tap UI Root/Shop", "wait 0.4");
        Assert.DoesNotContain("Sound hintUsed", Run("tap Use Hint"));
        Assert.Equal(20, Get<Shop>("UI Root/Shop").Tokens);
        Assert.False(Find("Hint").activeSelf);
    }

    [Fact]
    public void MapTakesTheEditorValueOrAReset()
    {
        Fresh("Main Menu");
        MapMenu map = Get<MapMenu>("Office");
        // With useEditorValue set, the stored progress must become 2, which shows Photo3 and no
        // firework.
        map.useEditorValue = true;
        map.lastCompletedLevel = 2;
        Run("tap Play");
        Assert.Equal(2, PlayerPrefs.GetInt("LastCompletedLevel"));
        Assert.True(Get<UISprite>("Photo3").enabled);
        Assert.False(Find("Firework").activeSelf);

        // Reset must win over the 2 stored by the run above, giving 0 with only Photo1 shown.
        Saved("Main Menu");
        Get<MapMenu>("Office").reset = true;
        Run("tap Play");
        Assert.Equal(0, PlayerPrefs.GetInt("LastCompletedLevel"));
        Assert.True(Get<UISprite>("Photo1").enabled);
        Assert.False(Get<UISprite>("Photo2").enabled);
    }

    [Fact]
    public void FinishingAnOldLevelKeepsTheProgress()
    {
        PlayerPrefs.DeleteAll();
        // Finishing level 1 with 3 already stored must keep 3 and must not add the salute key.
        PlayerPrefs.SetInt("LastCompletedLevel", 3);
        Saved("Level 1");
        Run("tap PINPuzzle/1", "tap PINPuzzle/2", "tap PINPuzzle/3", "tap PINPuzzle/4");
        Assert.Equal(3, PlayerPrefs.GetInt("LastCompletedLevel"));
        Assert.False(PlayerPrefs.HasKey("SaluteOnNewLevel"));
    }

    [Fact]
    public void OfficeOpensOnlyOnTrue()
    {
        PlayerPrefs.DeleteAll();
        // Any string other than "True", including "False", must open on Start Menu.
        PlayerPrefs.SetString("ToOffice", "False");
        Saved("Main Menu");
        Assert.True(Find("Start Menu").activeSelf);
        Assert.False(Find("Office").activeSelf);
    }

    [Fact]
    public void RateUsDialogShowsOnceUntilCancelled()
    {
        Fresh("Main Menu");
        // A second Escape while the dialog is open must not hide it.
        Run("key Escape", "wait 0.4", "key Escape");
        Assert.Equal(1f, Get<UITexture>("Rate Us").alpha);
    }

    [Fact]
    public void SavedSoundSettingIsRestored()
    {
        PlayerPrefs.DeleteAll();
        // With the saved 0, Play must start no background sound. One tap on Sound must turn it
        // back on, and the second tap turns it off again for the level check below.
        PlayerPrefs.SetInt("SoundsActive", 0);
        Saved("Main Menu");
        Assert.DoesNotContain("Sound backGound", Run("tap Play"));
        Assert.True(Get<AudioSource>("backGound").mute);
        Assert.Equal("Sound/Off", Get<UITexture>("Sound").mainTexture.name);
        Assert.Contains("Sound backGound", Run("tap Sound"));
        Run("tap Sound");

        Saved("Level 1");
        Assert.DoesNotContain("Sound", Run("wait 11", "tap Save And Exit/Menu"));
    }

    [Fact]
    public void AdsStretchOnceOnlineAndShowAnInterstitialEachUnload()
    {
        Fresh("Level 1");
        // Offline, the shape must keep x = 100 after 2.1 seconds and the camera must still fill
        // the screen. Once online, the same point must grow by 10 to 110.
        Run("wait 2.1");
        Assert.Equal(100, Get<PolygonCollider2D>("Shape").points[1].x, 3);
        Assert.Equal(new Rect(0, 0, 1, 1), Get<Camera>("Main Camera").rect);

        Application.internetReachability = NetworkReachability.ReachableViaLocalAreaNetwork;
        Run("wait 40");
        Assert.Equal(110, Get<PolygonCollider2D>("Shape").points[1].x, 3);

        // Each scene load must show exactly one interstitial.
        Assert.Equal(1, Count(Run("load Main Menu"), "interstitial shown"));
        Assert.Equal(1, Count(Run("load Checkers"), "interstitial shown"));
    }
}
