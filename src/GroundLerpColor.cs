/*
 * Fades every ground piece from color1 to color2 through static fields all pieces share; this
 * class only reads the colors and interpolate until a fade ends.
 */
using UnityEngine;

public class GroundLerpColor : MonoBehaviour {

    //var

    public static Color color1, color2;
    public static bool enableCheck = false;
    public static bool startLerp = false;
    public static float interpolate;

    SpriteRenderer spriteRenderer;

    private void Awake()
    {
        spriteRenderer = GetComponent<SpriteRenderer>();

    }

    // unity functions

    private void FixedUpdate()
    {
        if (startLerp)
        {
            spriteRenderer.color = Color.Lerp(color1, color2, interpolate);

            // The first piece to see interpolate reach 1 ends the fade for all of them: swapping
            // makes its final color the new color1 and sets up the next fade back.
            if (interpolate >= 1f)
            {
                startLerp = false;
                Color temp = color1;
                color1 = color2;
                color2 = temp;

                interpolate = 0f;
            }

        }
        // Pieces updated after the one that ended the lerp take its final color, now color1.
        else if (enableCheck && spriteRenderer.color != color1)
            spriteRenderer.color = color1;
    }

    private void OnEnable()
    {
        // A piece enabled outside a fade takes the current color1.
        if(enableCheck)
            if(!startLerp)
                if(spriteRenderer.color != color1)
                    spriteRenderer.color = color1;
    }

}
