/*
 * Drives the menu scene, scene 0, by sending menu actions and setting UI controls. It then checks
 * the panels, the applied quality level, the saved preferences in EngineHost.Prefs and scene
 * loads. Load clears those preferences before each test.
 */
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using static Game;

public class MenuTests
{
    [Fact]
    public void StartAppliesTheSavedQualityLevel()
    {
        // A saved level of 2 is applied at start and shows in both the slider and its label.
        Load(0, ("QualitySetting", 2));
        Assert.Equal(2, QualitySettings.GetQualityLevel());
        Assert.Equal(2, Get<Slider>("QualitySlider").value);
        Assert.Equal("Current setting: Keter", Get<Text>("QualityText").text);
    }

    [Fact]
    public void OptionsAndAboutPanelsOpenAndClose()
    {
        Load(0);
        Run("send Menu OptionOn");
        Assert.True(Shown("Options"));
        Run("send Menu OptionOff");
        Assert.False(Shown("Options"));
        // AboutRoom 0 and 2 open the About panel, and 1 closes it.
        Run("send Menu AboutRoom 0");
        Assert.True(Shown("About"));
        Run("send Menu AboutRoom 2");
        Assert.True(Shown("About"));
        Run("send Menu AboutRoom 1");
        Assert.False(Shown("About"));
    }

    [Fact]
    public void QualityIsAppliedOnlyBySaveSettingsWhichSavesTheOthersToo()
    {
        Load(0);
        // Moving the slider only updates the label, and the level stays 0 until SaveSettings.
        Run("set QualitySlider 1");
        Assert.Equal("Current setting: Euclid", Get<Text>("QualityText").text);
        Assert.Equal(0, QualitySettings.GetQualityLevel());
        Get<Slider>("MouseSlider").value = 2.7f;
        Get<Toggle>("CosmeticsToggle").isOn = true;
        Run("send Menu SaveSettings");
        Assert.Equal(1, QualitySettings.GetQualityLevel());
        Assert.Equal(1, EngineHost.Prefs["QualitySetting"]);
        // A sensitivity of 2.7 is stored as the whole number 2, and the toggle is stored as 1.
        Assert.Equal(2, EngineHost.Prefs["MouseSens"]);
        Assert.Equal(1, EngineHost.Prefs["AddCosmetics"]);
    }

    [Fact]
    public void ChosenControlTypeIsShownInTheFacility()
    {
        Load(0);
        // Changing the dropdown saves ControlType at once, without SaveSettings.
        Run("set ControlDropdown 1");
        Assert.Equal(1, EngineHost.Prefs["ControlType"]);
        Run("send Menu LoadLev");
        Assert.True(Shown("ControlType1"));
        Assert.False(Shown("ControlType0"));
    }

    [Fact]
    public void UnsavedControlTypeIsTheFirstAndAnUnknownOneShowsNeither()
    {
        // With no saved type the first hint shows, and a saved 2 shows neither.
        Load(1);
        Assert.True(Shown("ControlType0"));
        Load(1, ("ControlType", 2));
        Assert.False(Shown("ControlType0"));
        Assert.False(Shown("ControlType1"));
    }

    [Fact]
    public void DiscordAndPatreonOpenTheirAddresses()
    {
        Load(0);
        // Each button prints an open command with its address.
        Assert.Contains("open https://discord.gg/ExampleInvite", Run("send Menu DiscordApp"));
        Assert.Contains("open https://www.patreon.com/galrario", Run("send Menu Patreon"));
    }

    [Fact]
    public void PlayShowsLoadingAndLoadsTheFacility()
    {
        Load(0);
        // One LoadLev call shows the loading screen, hides the canvas and loads scene 1 in the
        // same output, after which the player exists.
        string output = Run("send Menu LoadLev");
        Assert.Contains("shown Loading", output);
        Assert.Contains("hidden Canvas", output);
        Assert.Contains("scene 1 loaded", output);
        Assert.NotNull(GameObject.Find("Player"));
    }
}
