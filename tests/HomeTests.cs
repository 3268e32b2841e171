/*
 * Drives the home screen with "load" and "click" words and checks what each button leaves behind:
 * coin and level texts, the progress fill, toggle colours, PlayerPrefs keys, audio mixer levels,
 * skin sprites and materials, and which scene loads. Several tests reload scene 0 to prove a value
 * was saved rather than only shown.
 */
using Assets.Scripts.Commom;
using PaySdk;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

public class HomeTests : GameTest
{
    [Fact]
    public void BuyGoldAddsHundredSavedCoinsAndBuyNoAdsOnlyLogs()
    {
        // The coins are saved before "load 0" so the reloaded screen must read them: 40 shown,
        // then BuyGold gives 40 + 100 = 140 on screen and in prefs.
        PlayerPrefs.SetInt("coins", 40);
        Run("load 0");
        Assert.Equal("40", Text("Coins"));
        Run("click BuyGold click BuyNoAds");
        Assert.Equal("140", Text("Coins"));
        Assert.Equal(140, PlayerPrefs.GetInt("coins"));
        // BuyNoAds has no visible effect here beyond this log line.
        Assert.Contains("[GameManager] Bought No Ads.", Printed());
    }

    [Fact]
    public void ProgressBarShowsLevelAndWinsTowardTheNext()
    {
        PlayerPrefs.SetInt("playerLevel", 5);
        PlayerPrefs.SetInt("levelsCompleted", 2);
        Run("load 0");
        Assert.Equal("5", Text("Level"));
        Assert.Equal("6", Text("NextLevel"));
        // With 2 levels completed the fill is expected at 2/3 ≈ 0.6667, compared to 4 decimals.
        Assert.Equal(2f / 3, Find<Image>("ProgressFill").fillAmount, 4);
    }

    [Fact]
    public void TogglesSetColourMixerAndPrefsAndSurviveAReload()
    {
        // Each setting defaults to on (read with default 1), so one click of each turns it off:
        // gray images and all three prefs at 0.
        Run("click Music click Sound click Vibrate");
        Assert.Equal(Color.gray, Find<Image>("Music").color);
        Assert.Equal(Color.gray, Find<Image>("Vibrate").color);
        Assert.Equal(0, PlayerPrefs.GetInt("bl_SetBgm", 1) + PlayerPrefs.GetInt("bl_SetSounds", 1) + PlayerPrefs.GetInt("bl_SetVib", 1));
        Assert.Contains("sound: click", Printed());

        // The music level is forced back to 0 by hand, so the reload must restore -80 from the
        // saved prefs rather than keep the mixer's value.
        SoundManager.instance.mainMixer.SetFloat("Music Volume", 0);
        Run("load 1 load 0");
        SoundManager.instance.mainMixer.GetFloat("Music Volume", out float music);
        SoundManager.instance.mainMixer.GetFloat("SFX Volume", out float effects);
        Assert.Equal((-80f, -80f), (music, effects));
        Assert.Equal(Color.gray, Find<Image>("Sound").color);
        Assert.False(SoundManager.instance.bl_SetVib);

        // A second click on Music turns it back on: mixer at 0, green image, pref 1.
        Run("click Music");
        SoundManager.instance.mainMixer.GetFloat("Music Volume", out music);
        Assert.Equal(0f, music);
        Assert.Equal(Color.green, Find<Image>("Music").color);
        Assert.Equal(1, PlayerPrefs.GetInt("bl_SetBgm"));
    }

    [Fact]
    public void SkinShopBrowsesAllButAppliesAndSavesOnlyUnlockedSkins()
    {
        // On the first skin there is no left neighbour, and PrevSkin stays on Red instead of
        // wrapping.
        Assert.Null(GameObject.Find("SkinLeft"));
        Run("click PrevSkin");
        Assert.Equal("Red icon", Find<Image>("SkinCenter").sprite.name);

        Run("click NextSkin");
        // The second asset under Resources/Skins is the Blue skin that one NextSkin click selects.
        CharacterInfo blue = (CharacterInfo)Resources.LoadAll("Skins")[1];
        Assert.Equal(("Red icon", "Green icon"), (Find<Image>("SkinLeft").sprite.name, Find<Image>("SkinRight").sprite.name));
        Assert.Same(blue.skinMaterial, Find<Renderer>("Character").material);
        // The glow takes alpha 0.3 and its blue channel from the skin material's _ColorHigh
        // colour.
        Assert.Equal(0.3f, Find<SpriteRenderer>("Glow").color.a);
        Assert.Equal(blue.skinMaterial.GetColor("_ColorHigh").b, Find<SpriteRenderer>("Glow").color.b);

        Run("click NextSkin click NextSkin click NextSkin");
        Assert.Equal("Gold icon", Find<Image>("SkinCenter").sprite.name);
        Assert.Null(GameObject.Find("SkinRight"));
        // Gold is now shown with no right neighbour, yet the saved skin is still Blue at index 1.
        Assert.Equal(("Blue", 1), (PlayerPrefs.GetString("Skin Selected"), PlayerPrefs.GetInt("selectedSkin")));

        Run("load 0");
        // After a reload the character and the centre icon come back to the saved Blue skin, not
        // the last one browsed.
        Assert.Same(blue.skinMaterial, Find<Renderer>("Character").material);
        Assert.Equal("Blue icon", Find<Image>("SkinCenter").sprite.name);
    }

    [Fact]
    public void RewardedAdPaysAndUnlocksOnlyWhenTheSdkCompletes()
    {
        // With the SDK not completing, WatchAd prints "not completed", pays nothing and Mode2
        // stays hidden; the master volume is back at 0 afterwards.
        Run("click AddCoins click WatchAd click UnlockMode2");
        Assert.Contains("not completed", Printed());
        Assert.Equal(0, PlayerPrefs.GetInt("coins"));
        Assert.Null(GameObject.Find("Mode2"));
        SoundManager.instance.mainMixer.GetFloat("Master Volume", out float master);
        Assert.Equal(0f, master);

        // With _isAudit set even a completing ad pays nothing; the flag is cleared at once because
        // GameTest does not reset it for later tests.
        AndroidUtil._isAudit = true;
        PayService.Completes = true;
        Run("click WatchAd");
        AndroidUtil._isAudit = false;
        Assert.Equal(0, PlayerPrefs.GetInt("coins"));
        SoundManager.instance.mainMixer.GetFloat("Master Volume", out master);
        Assert.Equal(0f, master);

        Run("click WatchAd click UnlockMode2");
        // After these two clicks 30 coins are saved and shown, the coin panel is closed and Mode2
        // is marked unlocked.
        Assert.Equal((30, "30"), (PlayerPrefs.GetInt("coins"), Text("Coins")));
        Assert.Null(GameObject.Find("CoinPanel"));
        Assert.Equal(1, PlayerPrefs.GetInt("isUnLockMode2"));

        Run("load 0");
        Assert.NotNull(GameObject.Find("Mode2"));
        Assert.Null(GameObject.Find("UnlockMode2"));
    }

    [Fact]
    public void LevelButtonsLoadTheSavedLevelOfEachMode()
    {
        // The same saved level 17 sends Mode1 to build index 2 and Mode2 to index 16, while the
        // Level3 button loads index 3.
        PlayerPrefs.SetInt("playerLevel", 17);
        PlayerPrefs.SetInt("isUnLockMode2", 1);
        Run("load 0 click Mode1");
        Assert.Equal(2, SceneManager.GetActiveScene().buildIndex);
        Run("load 0 click Mode2");
        Assert.Equal(16, SceneManager.GetActiveScene().buildIndex);
        Run("load 0 click Level3");
        Assert.Equal(3, SceneManager.GetActiveScene().buildIndex);
    }
}
