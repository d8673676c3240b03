using UnityEngine;
using UnityEngine.SceneManagement;

public class LevelLoader : MonoBehaviour
{
    public int sceneIndex;

    public void LoadLevel()
    {
        SceneManager.LoadScene(sceneIndex);
    }
}
