using UnityEngine;
using UnityEngine.UI;

public class TranslateImage : MonoBehaviour
{
    Image image_;
    public Sprite imageBR, imageUS;
    // Start is called before the first frame update
    void Start()
    {
        image_ = gameObject.GetComponent<Image>();
        // A true locale uses the BR sprite, false uses the US sprite.
        if(OptionsData.locale == true) {
            image_.sprite = imageBR;
        }
        else {
            image_.sprite = imageUS;
        }
    }
}
