/*
 * Drives the main menu: the options and about panels, settings kept in PlayerPrefs, and starting
 * the game. Awake restores and applies the saved quality level. The slider handler only relabels,
 * and the toggle and dropdown handlers write preferences; Cosmetics reads AddCosmetics.
 * SaveSettings commits mouse sensitivity, cosmetics and quality together. LoadLev swaps the menu
 * for a loading text and loads scene 1 in the background.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class MainMenu : MonoBehaviour
{
    public GameObject optionsObj;
    public Slider qualitySlider;
    public Text qualityText;

    int qualityLevel;

    public GameObject loadinText;

    public GameObject wholeCanvas;

    public Dropdown ddControl;

    public GameObject aboutObj;

    public Slider mouseSens;

    public Toggle _toggle;

    void Awake()
    {      
        // On first run the default is qualityLevel's initial 0, the Safe level. Only levels 0 to 2
        // get a label. Other levels leave the text unchanged.
        qualityLevel = PlayerPrefs.GetInt("QualitySetting", qualityLevel);
        // The true argument also applies expensive changes such as anti-aliasing.
        QualitySettings.SetQualityLevel(qualityLevel, true);
        qualitySlider.value = qualityLevel;       

        switch (qualityLevel)
        {
            case 0:
                qualityText.text = "Current setting: Safe";
                break;

            case 1:
                qualityText.text = "Current setting: Euclid";
                break;

            case 2:
                qualityText.text = "Current setting: Keter";
                break;
        }
    }

    public void OptionOn()
    {
        optionsObj.SetActive(true);
    }

    public void OptionOff()
    {
        optionsObj.SetActive(false);
    }

    public void SaveSettings()
    {
        ChangedMouseSens();
        ChangedCE();
        // Casting truncates, so a slider at 1.7 saves level 1.
        qualityLevel = (int)qualitySlider.value;
        PlayerPrefs.SetInt("QualitySetting", (int)qualitySlider.value);
        QualitySettings.SetQualityLevel(qualityLevel, true);
    }

    /// <summary>
    /// Only relabels. The level itself is applied when SaveSettings runs.
    /// </summary>
    public void ChangedSlider()
    {
        switch ((int)qualitySlider.value)
        {
            case 0:
                qualityText.text = "Current setting: Safe";
                break;

            case 1:
                qualityText.text = "Current setting: Euclid";
                break;

            case 2:
                qualityText.text = "Current setting: Keter";
                break;
        }
    }

    public void ChangedMouseSens()
    {
        // Stored as a whole number, so a sensitivity of 2.9 becomes 2.
        PlayerPrefs.SetInt("MouseSens", (int)mouseSens.value);
    }

    /// <summary>
    /// Opens an external invite page in the browser.
    /// </summary>
    public void DiscordApp()
    {
        Application.OpenURL("https://discord.gg/ExampleInvite");
    }

    public void LoadLev()
    {
        loadinText.SetActive(true);
        wholeCanvas.SetActive(false);
        // Loading asynchronously lets the loading text show while scene 1 loads.
        SceneManager.LoadSceneAsync(1);
    }

    public void ChangedCE()
    {
        if (_toggle.isOn)
        {
            PlayerPrefs.SetInt("AddCosmetics", 1);
        }
        else
        {
            PlayerPrefs.SetInt("AddCosmetics", 0);
        }
    }

    public void ChangedControlType()
    {
        // Only values 0 and 1 are written. Any other dropdown entry leaves ControlType as it was.
        switch (ddControl.value)
        {
            case 0:
                PlayerPrefs.SetInt("ControlType", 0);
                break;

            case 1:
                PlayerPrefs.SetInt("ControlType", 1);
                break;
        }
    }

    /// <summary>
    /// Id 0 shows the about panel and 1 hides it. Other ids do nothing.
    /// </summary>
    public void AboutRoom(int id)
    {
        switch (id)
        {
            case 0:
                aboutObj.SetActive(true);
                break;

            case 1:
                aboutObj.SetActive(false);
                break;
        }
    }

    public void Patreon()
    {
        Application.OpenURL("https://www.patreon.com/galrario");
    }
}
