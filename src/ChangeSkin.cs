/*
 * Puts the saved hood and leg skins on the character's sprite renderers. Start copies the sprite
 * arrays from SkinHolderScript, reorders them with CorrectSkinIndexes, and then applies
 * SkinsData's active indexes, so those indexes address the reordered arrays.
 */
using UnityEngine;

public class ChangeSkin : MonoBehaviour {

    public SkinsData skinData;
    public SkinHolderScript skinHolder;

    //order made in skin holder, must respect that way in inventory scene script#####
    public Sprite[] hoods;//0
    public Sprite[] arm_Rs;//1
    public Sprite[] arm_Ls;//2
    public Sprite[] leg_Rs;//3
    public Sprite[] leg_Ls;//4

    public SpriteRenderer hood;
    public SpriteRenderer arm_R;
    public SpriteRenderer arm_L;
    public SpriteRenderer leg_R;
    public SpriteRenderer leg_L;

    public int[] realSkinIndexes;

    //--------Functs
    private void Start()
    {
        hoods = skinHolder.hoods;
        arm_Rs = skinHolder.arm_Rs;
        arm_Ls = skinHolder.arm_Ls;
        leg_Rs = skinHolder.leg_Rs;
        leg_Ls = skinHolder.leg_Ls;

        CorrectSkinIndexes();
        ChangeSkinSprites(skinData.activeSkinHoodIndex, skinData.activeSkinLegsIndex);

    }

    /// <summary>
    /// The hood index picks the hood and both arms; the legs index picks both legs.
    /// </summary>
    public void ChangeSkinSprites(int skinHoodIndex, int skinLegsIndex)
    {
        hood.sprite = hoods[skinHoodIndex];
        arm_R.sprite = arm_Rs[skinHoodIndex];
        arm_L.sprite = arm_Ls[skinHoodIndex];

        leg_R.sprite = leg_Rs[skinLegsIndex];
        leg_L.sprite = leg_Ls[skinLegsIndex];
    }

    public void CorrectSkinIndexes()
    {
        Sprite[] hoodsTemp = new Sprite[realSkinIndexes.Length];
        Sprite[] arm_RsTemp = new Sprite[realSkinIndexes.Length];
        Sprite[] arm_LsTemp = new Sprite[realSkinIndexes.Length];
        Sprite[] leg_RsTemp = new Sprite[realSkinIndexes.Length];
        Sprite[] leg_LsTemp = new Sprite[realSkinIndexes.Length];


        // Entry i moves to slot realSkinIndexes[i]: with {2, 0, 1}, hoods[0] goes to slot 2,
        // hoods[1] to slot 0 and hoods[2] to slot 1. A value outside 0..Length-1 throws; a
        // repeated value overwrites one slot and leaves another null.
        for (int i = 0; i < realSkinIndexes.Length; i++)
        {
            hoodsTemp[realSkinIndexes[i]] = hoods[i];
            arm_RsTemp[realSkinIndexes[i]] = arm_Rs[i];
            arm_LsTemp[realSkinIndexes[i]] = arm_Ls[i];
            leg_RsTemp[realSkinIndexes[i]] = leg_Rs[i];
            leg_LsTemp[realSkinIndexes[i]] = leg_Ls[i];
        }

        hoods = hoodsTemp;
        arm_Rs = arm_RsTemp;
        arm_Ls = arm_LsTemp;
        leg_Rs = leg_RsTemp;
        leg_Ls = leg_LsTemp;
    }

}
