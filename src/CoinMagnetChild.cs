/*
 * When a coin's child trigger touches a collider tagged Magnet, it switches the parent coin's
 * magnet on.
 */
using UnityEngine;

public class CoinMagnetChild : MonoBehaviour {

    public CoinMagnetParent parent;

    //colision to magnet on

    private void OnTriggerEnter2D(Collider2D col)
    {
        if(col.tag == "Magnet")
        {
            parent.magnetOn = true;
        }
    }
}
