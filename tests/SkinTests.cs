/*
 * Checks the Options skin screen from a save with 100 coins: previews cycled with Left and Right,
 * locked and default materials, prices, buying, selection and the chosen skin in the level. The
 * tests read the screen by whether objects named Skin, Buy or Price with a skin number exist.
 */
using TMPro;
using UnityEngine;
using Xunit;

public class SkinTests : Started
{
    /// <summary>
    /// Enough for skin 1 at 60 but not for skin 2.
    /// </summary>
    private const string Rich = "{\"coinAmount\":100,\"skinId\":0,\"levelId\":0,\"soundOff\":false,\"musicOff\":false,\"lastSpinTime\":0}";

    /// <summary>
    /// The material name tells a locked preview, SkinLocked, from an owned one, SpriteDefault.
    /// </summary>
    private static string Material(int skin) => Find("Preview" + skin).GetComponent<SpriteRenderer>().material.name;

    [Fact]
    public void ABoughtSkinIsSelectedShownAgainAndPlayed()
    {
        Start(Rich);
        Run("click Options");
        Assert.Equal("100", Text("TotalCoin"));
        Assert.Equal("SpriteDefault", Material(0));
        Assert.Null(Find("Buy0"));
        Assert.Null(Find("Skin1"));
        Run("click Right");
        Assert.Null(Find("Skin0"));
        Assert.Equal("SkinLocked", Material(1));
        Assert.Equal("60", Text("Price1"));
        Run("click Buy1");
        // Buying takes 60 of 100 and unlocks the preview at once.
        Assert.Equal("40", Text("TotalCoin"));
        Assert.Equal("SpriteDefault", Material(1));
        Assert.Null(Find("Buy1"));
        Assert.Equal(40, DataManager.Instance.playerData.CoinAmount);

        Run("click Back", "click Options");
        // Reopening Options starts on skin 1, so buying also selected it.
        Assert.NotNull(Find("Skin1"));
        Run("click Back", "click Play", "click Level1", "wait 2.5");
        Assert.Equal("Player1", SkinManager.Instance.GetCurrentSkinData().PrefabTemplate.name);
        Assert.NotNull(Find("Player1(Clone)"));
        // The level spawns the selected skin's prefab, and the camera follows that clone.
        Assert.Same(Find("Player1(Clone)").transform, Find("Camera").GetComponent<Cinemachine.CinemachineVirtualCamera>().Follow);
        Assert.Equal("Icon1", Find("Icon").GetComponent<UnityEngine.UI.Image>().sprite.name);
    }

    [Fact]
    public void TooFewCoinsBuyNothingAndBlinkTheTotalAndThePrice()
    {
        Start(Rich);
        Run("click Options", "click Left");
        Assert.NotNull(Find("Skin2"));
        Run("click Buy2", "wait 0.2", "click Buy2", "wait 0.5");
        Assert.Equal("100", Text("TotalCoin"));
        Assert.NotEqual(Color.white, Find("TotalCoin").GetComponent<TextMeshProUGUI>().color);
        Assert.NotEqual(Color.white, Find("Price2").GetComponent<TextMeshProUGUI>().color);
        Run("wait 0.9");
        // At 1.6 seconds after the first click the price is still tinted, and by 1.8 both texts
        // are white.
        Assert.NotEqual(Color.white, Find("Price2").GetComponent<TextMeshProUGUI>().color);
        Run("wait 0.2");
        Assert.Equal(Color.white, Find("TotalCoin").GetComponent<TextMeshProUGUI>().color);
        Assert.Equal(Color.white, Find("Price2").GetComponent<TextMeshProUGUI>().color);
        Assert.False(SkinUnlockManager.Instance.GetUnlockState(2));
        Assert.Equal(0, SkinManager.Instance.GetSkinId());
    }

    [Fact]
    public void PreviewsWrapAndALockedOneIsOnlyPreviewed()
    {
        Start(Rich);
        Run("click Options", "click Right", "click Right");
        Assert.NotNull(Find("Skin2"));
        Run("click Right");
        // A third Right wraps from skin 2 back to 0.
        Assert.NotNull(Find("Skin0"));
        Run("click Left", "click Left");
        Assert.NotNull(Find("Skin1"));
        // Previewing locked skins does not select them.
        Assert.Equal(0, SkinManager.Instance.GetSkinId());
        Run("click Back", "click Options");
        Assert.NotNull(Find("Skin0"));
        Assert.Null(Find("Skin1"));
    }
}
