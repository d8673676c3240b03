/*
 * Edits sound levels and language on an options panel. OnEnable copies OptionsData into the
 * sliders and dropdown, and Save copies them back and persists them. Defaults resets OptionsData,
 * picks a language from the system setting, and refreshes the controls before saving.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class OptionsScript : MonoBehaviour
{
    public Slider windVolume;
    public Slider enviromentVolume;
    public Slider userInterfaceVolume;
    public Dropdown language;
    /// <summary>
    /// Confirmation text that is hidden at Start and shown after either save; nothing in this class
    /// hides it again.
    /// </summary>
    public Text aviso;

    void Start()
    {
        aviso.gameObject.SetActive(false);
    }

    private void OnEnable()
    {
        SetValues();
    }

    public void Button29() // Save
    {
        OptionsData.musicSoundLevel = windVolume.value;
        OptionsData.enviromentSoundLevel = enviromentVolume.value;
        OptionsData.UISoundLevel = userInterfaceVolume.value;

        // Dropdown index 0 maps to locale true and every other index maps to false, mirroring
        // SetValues.
        if (language.value == 0)
        {
            OptionsData.locale = true;
        }
        else
        {
            OptionsData.locale = false;
        }

        OptionsData.Save();
        aviso.gameObject.SetActive(true);
    }

    public void Button30() // Defaults
    {
        OptionsData.SetDefaults();

        // A Portuguese system language gives locale true, which SetValues then shows as dropdown
        // index 0.
        if (Application.systemLanguage == SystemLanguage.Portuguese)
        {
            OptionsData.locale = true;
        }
        else
        {
            OptionsData.locale = false;
        }

        SetValues();
        OptionsData.Save();
        aviso.gameObject.SetActive(true);
    }


    private void SetValues()
    {
        windVolume.value = OptionsData.musicSoundLevel;
        enviromentVolume.value = OptionsData.enviromentSoundLevel;
        userInterfaceVolume.value = OptionsData.UISoundLevel;

        if (OptionsData.locale)
        {
            language.value = 0;
        }
        else
        {
            language.value = 1;
        }
    }
}
