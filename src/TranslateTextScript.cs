/*
 * On Start, shows BRText in this object's Text when the saved locale flag is true, and USText
 * otherwise.
 */
using UnityEngine;
using UnityEngine.UI;

public class TranslateTextScript : MonoBehaviour
{
    private Text text_;

    public string BRText;

    public string USText;

    void Start()
    {
        text_ = gameObject.GetComponent<Text>();

        if (OptionsData.locale)
        {
            text_.text = BRText;
        }
        else
        {
            text_.text = USText;
        }
    }

    

}
