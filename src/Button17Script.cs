/*
 * Fills a shop button: it writes the price as text and shows exactly one of three currency sprites
 * chosen by type, hiding the other two.
 */
using UnityEngine;
using UnityEngine.UI;

public class Button17Script : MonoBehaviour
{
    public Text priceText;
    public SpriteRenderer[] typeSprites;


    public void LoadButton(int price, int type, int skinIndex)
    {
        priceText.text = price.ToString();

        // Types 0, 1 and 2 map to typeSprites indices 0, 1 and 2, so the array needs at least
        // three entries; any other type leaves the sprites as they were.
        if (type == 0) // coins
        {
            typeSprites[0].gameObject.SetActive(true);
            typeSprites[1].gameObject.SetActive(false);
            typeSprites[2].gameObject.SetActive(false);
            return;
        }
        if (type == 1) // diamonds
        {
            typeSprites[0].gameObject.SetActive(false);
            typeSprites[1].gameObject.SetActive(true);
            typeSprites[2].gameObject.SetActive(false);
            return;
        }
        if (type == 2) // skins
        {
            typeSprites[0].gameObject.SetActive(false);
            typeSprites[1].gameObject.SetActive(false);
            typeSprites[2].gameObject.SetActive(true);
            return;
        }
    }
}
