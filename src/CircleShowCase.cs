/*
 * Runs a skin shop carousel. Skins are laid out on a horizontal circle around this object, with
 * the selected skin alone at the front and the rest spread over the back half. The arrow buttons
 * start a rotation that Update advances over several frames. When the rotation ends, the front
 * index moves on by one and the panel under the skin is reloaded. That panel is one of three:
 * selected, select button, or buy panel. The buy and select handlers change the static currency
 * balances and the skin data, save both and redraw the panel and the balance text.
 */
using UnityEngine;
using UnityEngine.UI;
using SimpleJSON;

public class CircleShowCase : MonoBehaviour
{
    public Button17Script button17Script;
    public SkinsData skinsData;
    public GameObject[] skin;
    public GameObject buyPanel;
    public GameObject selectedPanel;
    public Button selectButton;
    public float radius;
    public float speedOfMovement;
    public GameObject notLightBulbs, notDiamonds, notCrystals, notSavedAya;
    public Text coinCurrencyText, diamondCurrencyText, crystalCurrencyText, crystalsCurrencyText;
    public GameObject crystals;
    /// <summary>
    /// Angle between neighbouring back slots, π/(count-2). It stays zero for two or fewer skins.
    /// </summary>
    private float subDivision;
    /// <summary>
    /// Slot in skin of the skin at the front. After CorrectSkinIndexes this equals the skin's
    /// SkinParameters.index.
    /// </summary>
    private int indexOfFrontOne;
    private bool moveToRight, moveToLeft;
    /// <summary>
    /// Rotation progress. It grows by speedOfMovement per second and the move ends once it passes
    /// 1.
    /// </summary>
    private float tFromLearp;
    private int auxIndexer;
    // Start is called before the first frame update
    void Start()
    {
        Screen.sleepTimeout = SleepTimeout.NeverSleep;
        // Must run before anything else uses skin, because indexOfFrontOne is also used as the
        // skin id in skinsData.
        CorrectSkinIndexes();
        indexOfFrontOne = 0;
        // The front position is angle -π/2 on the circle, the point nearest the viewer along -z.
        skin[0].transform.position = transform.position + new Vector3(0, 0, -radius);
        if(skin.Length == 2) {
            skin[1].transform.position = transform.position + new Vector3(0, 0, radius);
        }
        if(skin.Length > 2) {
            // With 5 skins the angle step is π/3, so skins 1 to 4 sit at 0°, 60°, 120° and 180°,
            // filling the back half from +x round to -x.
            subDivision = Mathf.PI / (skin.Length - 2);
            for(int i = 1; i < skin.Length; i++) {
                skin[i].transform.position = transform.position + new Vector3(radius * Mathf.Cos((i - 1) * subDivision), 0, radius * Mathf.Sin((i - 1) * subDivision));
            }
        }
        LoadPanelUnderneathSkin();
        coinCurrencyText.text = CurrencyData.Coins.ToString();
        diamondCurrencyText.text = CurrencyData.Diamonds.ToString();
        if(OptionsData.isAyaRescued == true) {
            crystals.SetActive(true);
            crystalsCurrencyText.text = CurrencyData.Crystals.ToString();
        }
    }

    // Update is called once per frame
    void Update()
    {
        if(moveToRight == true) {
            MoveToRight();
        }
        else if(moveToLeft == true) {
            MoveToLeft();
        }
    }
    /// <summary>
    /// Ignored while a left rotation is running, so only one direction animates at a time.
    /// </summary>
    public void RightButton() {
        if(moveToLeft == false) {
            moveToRight = true;
            buyPanel.gameObject.SetActive(false);
        }
    }
    public void LeftButton() {
        if(moveToRight == false) {
            moveToLeft = true;
            buyPanel.gameObject.SetActive(false);
        }
    }
    void MoveToRight() {
        if(buyPanel.activeInHierarchy == true) {
            buyPanel.gameObject.SetActive(false);
        }
        if(selectedPanel.activeInHierarchy == true) {
            selectedPanel.gameObject.SetActive(false);
        }
        if(selectButton.gameObject.activeInHierarchy == true) {
            selectButton.gameObject.SetActive(false);
        }
        // Mathf.Lerp clamps t to 0..1, so overshoot on the last frame still lands exactly on the
        // target angles.
        tFromLearp += speedOfMovement * Time.deltaTime;
        if(skin.Length == 2) {
            // With two skins they swap places: the front one swings from 3π/2 to π/2 and the other
            // from π/2 back to -π/2.
            skin[indexOfFrontOne].transform.position = transform.position + new Vector3(radius * Mathf.Cos(Mathf.Lerp(3 * Mathf.PI / 2, Mathf.PI / 2, tFromLearp)), 0, radius * Mathf.Sin(Mathf.Lerp(3 * Mathf.PI / 2, Mathf.PI / 2, tFromLearp)));
            skin[NextIndexerOf(indexOfFrontOne)].transform.position = transform.position + new Vector3(radius * Mathf.Cos(Mathf.Lerp(Mathf.PI / 2, - Mathf.PI / 2, tFromLearp)), 0, radius * Mathf.Sin(Mathf.Lerp(Mathf.PI / 2, - Mathf.PI / 2, tFromLearp)));
        }
        if(skin.Length > 2) {
            // The front skin moves to angle π, the slot of the last back skin, and the next skin
            // comes from angle 0 round to the front.
            skin[indexOfFrontOne].transform.position = transform.position + new Vector3(radius * Mathf.Cos(Mathf.Lerp(3 * Mathf.PI / 2, Mathf.PI, tFromLearp)), 0, radius * Mathf.Sin(Mathf.Lerp(3 * Mathf.PI / 2, Mathf.PI, tFromLearp)));
            skin[NextIndexerOf(indexOfFrontOne)].transform.position = transform.position + new Vector3(radius * Mathf.Cos(Mathf.Lerp(0, - Mathf.PI / 2, tFromLearp)), 0, radius * Mathf.Sin(Mathf.Lerp(0, - Mathf.PI / 2, tFromLearp)));
            for(int i = 0; i < skin.Length; i++) {
                auxIndexer = AddIndexerOf(i, indexOfFrontOne);
                if(auxIndexer != indexOfFrontOne && auxIndexer != NextIndexerOf(indexOfFrontOne)) {
                    // i is the position relative to the front, and a skin at relative position k
                    // sits at angle (k-1)*subDivision. The start angle π-(n-1-k)·subDivision
                    // equals that, and the end angle is one step lower, so every other back skin
                    // shifts one slot toward angle 0.
                    skin[auxIndexer].transform.position = transform.position + new Vector3(radius * Mathf.Cos(Mathf.Lerp(Mathf.PI - (skin.Length - 1 - i) * subDivision, Mathf.PI - (skin.Length - i) * subDivision, tFromLearp)), 0, radius * Mathf.Sin(Mathf.Lerp(Mathf.PI - (skin.Length - 1 - i) * subDivision, Mathf.PI - (skin.Length - i) * subDivision, tFromLearp)));
                }
            }
        }
        
        // Only after the angles are final does the front index advance and the panel reload for
        // the new front skin.
        if(tFromLearp > 1) {
            moveToRight = false;
            indexOfFrontOne = NextIndexerOf(indexOfFrontOne);
            tFromLearp = 0;
            LoadPanelUnderneathSkin();
        }
    }
    void MoveToLeft() {
        if(buyPanel.activeInHierarchy == true) {
            buyPanel.gameObject.SetActive(false);
        }
        if(selectedPanel.activeInHierarchy == true) {
            selectedPanel.gameObject.SetActive(false);
        }
        if(selectButton.gameObject.activeInHierarchy == true) {
            selectButton.gameObject.SetActive(false);
        }
        tFromLearp += speedOfMovement * Time.deltaTime;
        if(skin.Length == 2) {
            skin[indexOfFrontOne].transform.position = transform.position + new Vector3(radius * Mathf.Cos(Mathf.Lerp(- Mathf.PI / 2, Mathf.PI / 2, tFromLearp)), 0, radius * Mathf.Sin(Mathf.Lerp(- Mathf.PI / 2, Mathf.PI / 2, tFromLearp)));
            skin[PreviousIndexerOf(indexOfFrontOne)].transform.position = transform.position + new Vector3(radius * Mathf.Cos(Mathf.Lerp(Mathf.PI / 2, 3 * Mathf.PI / 2, tFromLearp)), 0, radius * Mathf.Sin(Mathf.Lerp(Mathf.PI / 2, 3 * Mathf.PI / 2, tFromLearp)));
        }
        if(skin.Length > 2) {
            // Mirrors the right move: the front skin goes to angle 0, and the previous skin comes
            // from -π, which is the same point as π, to the front.
            skin[indexOfFrontOne].transform.position = transform.position + new Vector3(radius * Mathf.Cos(Mathf.Lerp(- Mathf.PI / 2, 0, tFromLearp)), 0, radius * Mathf.Sin(Mathf.Lerp(- Mathf.PI / 2, 0, tFromLearp)));
            skin[PreviousIndexerOf(indexOfFrontOne)].transform.position = transform.position + new Vector3(radius * Mathf.Cos(Mathf.Lerp(- Mathf.PI, - Mathf.PI / 2, tFromLearp)), 0, radius * Mathf.Sin(Mathf.Lerp(- Mathf.PI, - Mathf.PI / 2, tFromLearp)));
            for(int i = 0; i < skin.Length; i++) {
                auxIndexer = AddIndexerOf(i, indexOfFrontOne);
                if(auxIndexer != indexOfFrontOne && auxIndexer != PreviousIndexerOf(indexOfFrontOne)) {
                    // Each other skin moves from (k-1)*subDivision to k*subDivision, one slot
                    // toward angle π.
                    skin[auxIndexer].transform.position = transform.position + new Vector3(radius * Mathf.Cos(Mathf.Lerp(Mathf.PI - (skin.Length - 1 - i) * subDivision, Mathf.PI - (skin.Length - 2 - i) * subDivision, tFromLearp)), 0, radius * Mathf.Sin(Mathf.Lerp(Mathf.PI - (skin.Length - 1 - i) * subDivision, Mathf.PI - (skin.Length - 2 - i) * subDivision, tFromLearp)));
                }
            }
        }
        
        if(tFromLearp > 1) {
            moveToLeft = false;
            indexOfFrontOne = PreviousIndexerOf(indexOfFrontOne);
            tFromLearp = 0;
            LoadPanelUnderneathSkin();
        }
    }
    /// <summary>
    /// Wraps past the end: with 4 skins, NextIndexerOf(3) is 0 and PreviousIndexerOf(0) is 3.
    /// </summary>
    int NextIndexerOf(int index) {
        int aux;
        aux = index + 1;
        if(aux > skin.Length - 1) {
            aux -= skin.Length;
        }
        return aux;
    }
    int PreviousIndexerOf(int index) {
        int aux;
        aux = index - 1;
        if(aux < 0) {
            aux += skin.Length;
        }
        return aux;
    }
    /// <summary>
    /// A single subtraction is enough here because callers pass values below skin.Length, so the
    /// sum stays under twice the length.
    /// </summary>
    int AddIndexerOf(int index, int add) {
        int aux;
        aux = index + add;
        if(aux > skin.Length - 1) {
            aux -= skin.Length;
        }
        return aux;
    }
    void LoadPanelUnderneathSkin() {
        // The selected panel is shown only when a complete set is active and its hood index is the
        // front skin.
        if(skinsData.isCompleteSet == true && skinsData.activeSkinHoodIndex == indexOfFrontOne) {
            if(buyPanel.activeInHierarchy == true) {
                buyPanel.gameObject.SetActive(false);
            }
            if(selectButton.gameObject.activeInHierarchy == true) {
                selectButton.gameObject.SetActive(false);
            }
            selectedPanel.gameObject.SetActive(true);
            return;
        }
        // An owned skin that is not active offers the select button.
        if(skinsData.hasSkin(indexOfFrontOne) == true) {
            if(buyPanel.activeInHierarchy == true) {
                buyPanel.gameObject.SetActive(false);
            }
            if(selectedPanel.activeInHierarchy == true) {
                selectedPanel.gameObject.SetActive(false);
            }
            selectButton.gameObject.SetActive(true);
        }
        else {
            // An unowned skin fills the buy button with its price, currency type and index before
            // the panel is shown.
            SkinParameters skinParameters = skin[indexOfFrontOne].GetComponent<SkinParameters>();
            button17Script.LoadButton(skinParameters.price, skinParameters.type, indexOfFrontOne);
            buyPanel.gameObject.SetActive(true);
        }
    }
    public void Button17() {
        SkinParameters skinParameters = skin[indexOfFrontOne].GetComponent<SkinParameters>();
        if(skinParameters.type == 0) {//coin
            // Coins are deducted only when the balance covers the price. Then the purchase and the
            // balances are saved and the panel switches to the select button.
            if(CurrencyData.Coins >= skinParameters.price) {
                CurrencyData.Coins -= skinParameters.price;
                skinsData.buySkin(indexOfFrontOne);
                skinsData.Save();
                CurrencyData.Save();
                LoadPanelUnderneathSkin();
                coinCurrencyText.text = CurrencyData.Coins.ToString();
            }
            else {
                // Turning the message off and on again re-enables it even if it is already
                // showing.
                if(notLightBulbs.activeInHierarchy == true) {
                    notLightBulbs.SetActive(false);
                }
                notLightBulbs.SetActive(true);
            }
        }
        else if(skinParameters.type == 1) {//diamond
            if(CurrencyData.Diamonds >= skinParameters.price) {
                CurrencyData.Diamonds -= skinParameters.price;
                skinsData.buySkin(indexOfFrontOne);
                skinsData.Save();
                CurrencyData.Save();
                LoadPanelUnderneathSkin();
                diamondCurrencyText.text = CurrencyData.Diamonds.ToString();
            }
            else {
                if(notDiamonds.activeInHierarchy == true) {
                    notDiamonds.SetActive(false);
                }
                notDiamonds.SetActive(true);
            }
        }
        else if(skinParameters.type == 2) {//crystal
            // Crystal skins can't be bought until OptionsData.isAyaRescued is true, matching
            // Start, which only shows the crystal balance then.
            if(OptionsData.isAyaRescued == false) {
                notSavedAya.gameObject.SetActive(true);
            }
            else {
                if(CurrencyData.Crystals >= skinParameters.price) {
                    CurrencyData.Crystals -= skinParameters.price;
                    skinsData.buySkin(indexOfFrontOne);
                    skinsData.Save();
                    CurrencyData.Save();
                    LoadPanelUnderneathSkin();
                    crystalsCurrencyText.text = CurrencyData.Crystals.ToString();
                }
                else {
                    if(notCrystals.activeInHierarchy == true) {
                        notCrystals.SetActive(false);
                    }
                    notCrystals.SetActive(true);
                }
            }
        }
    }
    public void Button18() {
        // Equips the front skin as both hood and legs and marks a complete set, which
        // LoadPanelUnderneathSkin then shows as selected.
        skinsData.activeSkinHoodIndex = indexOfFrontOne;
        skinsData.activeSkinLegsIndex = indexOfFrontOne;
        skinsData.isCompleteSet = true;
        skinsData.Save();
        LoadPanelUnderneathSkin();
    }
    void CorrectSkinIndexes() {
        // Reorders skin so that slot k holds the skin whose SkinParameters.index is k. The indices
        // must be distinct and run from 0 to Length-1. An index out of range throws, and a
        // duplicate index leaves a slot empty.
        GameObject[] correctlyIndexedSkin = new GameObject[skin.Length];
        for(int i = 0; i < correctlyIndexedSkin.Length; i++) {
            correctlyIndexedSkin[skin[i].GetComponent<SkinParameters>().index] = skin[i];
        }
        skin = correctlyIndexedSkin;
    }
}
