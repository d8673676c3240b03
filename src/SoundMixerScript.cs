/*
 * On Start, sets the assigned AudioSource volume from saved options, using the first flag that is
 * set; the wind type takes the music level.
 */
using UnityEngine;


public class SoundMixerScript : MonoBehaviour
{
    public bool windType;
    public bool enviromentType;
    public bool UIType;
    public AudioSource audioToMix;

    void Start()
    {
        if (windType)
        {
            audioToMix.volume = OptionsData.musicSoundLevel;
        }
        else if (enviromentType)
        {
            audioToMix.volume = OptionsData.enviromentSoundLevel;
        }
        else if (UIType)
        {
            audioToMix.volume = OptionsData.UISoundLevel;
        }
    }
}
