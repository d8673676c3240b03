/*
 * Runs a cutscene scene: the skip button appears only after the cutscene has been seen once, and
 * public methods load a scene, seek the music and play the owl or page-turn sound.
 * currentSceneIndex is set in the Inspector, not read from the loaded scene.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;
using UnityEngine.SceneManagement;

public class CutscenesScript : MonoBehaviour
{
    public Button skip;
    public int currentSceneIndex;
    public AudioSource audioSource;
    public AudioSource OwlNPage;
    public AudioClip owl;
    public AudioClip pageTurn;


    void Start()
    {
        // The skip check runs before the key is written, so the first viewing never shows it;
        // scene 5 uses IsFirstTimeCutscene1 and scene 6 uses IsFirstTimeCutscene2.
        if (currentSceneIndex == 5 && PlayerPrefs.GetInt("IsFirstTimeCutscene1") == 67)
        {
            skip.gameObject.SetActive(true);
        }
        else if (currentSceneIndex == 6 && PlayerPrefs.GetInt("IsFirstTimeCutscene2") == 67)
        {
            skip.gameObject.SetActive(true);
        }

        if (currentSceneIndex == 5 && PlayerPrefs.GetInt("IsFirstTimeCutscene1") != 67)
        {
            PlayerPrefs.SetInt("IsFirstTimeCutscene1", 67);
        } else
        if(currentSceneIndex == 6 && PlayerPrefs.GetInt("IsFirstTimeCutscene2") != 67)
        {
            PlayerPrefs.SetInt("IsFirstTimeCutscene2", 67);
        }
        
        
    }
    
    public void loadLevel(int index)
    {
        SceneManager.LoadScene(index);
    }

    public void setAudioTime(float time)
    {
        audioSource.time = time;
    }

    public void PlayOwlSound()
    {
        // Both sounds share OwlNPage, so one cuts off the other.
        OwlNPage.clip = owl;
        OwlNPage.Play();
    }

    public void PlayPageTurnSound()
    {
        OwlNPage.clip = pageTurn;
        OwlNPage.Play();
    }
}
