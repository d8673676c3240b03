/*
 * Holds a skin's price, currency type (0 coins, 1 diamonds, 2 crystals) and carousel slot.
 */
using UnityEngine;

public class SkinParameters : MonoBehaviour
{
    public int price;
    public int type;
    public int index;
}
