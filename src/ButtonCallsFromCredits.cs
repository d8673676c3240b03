/*
 * Button11 loads the scene at build index 1.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class ButtonCallsFromCredits : MonoBehaviour
{

    public void Button11()
    {
        SceneManager.LoadScene(1);
    }
    
}
