/*
 * Pressing its button sets the level loader to scene index 1 and starts loading.
 */
using UnityEngine;

public class ButtonShopCanvas : MonoBehaviour
{
    public LevelLoader levelLoader;

    public void Button15()
    {
        levelLoader.sceneIndex = 1;
        levelLoader.LoadLevel();
    }
}
