/*
 * Parallel sprite arrays for each body part, read and reordered by ChangeSkin.
 */
using UnityEngine;

public class SkinHolderScript : MonoBehaviour {

    public Sprite[] hoods;
    public Sprite[] arm_Rs;
    public Sprite[] arm_Ls;
    public Sprite[] leg_Rs;
    public Sprite[] leg_Ls;
}
