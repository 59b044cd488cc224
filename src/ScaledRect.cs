/*
 * Scales rects from an 800x480 layout to the screen: x 400 becomes 800 on a 1600-wide screen.
 */
using UnityEngine;

public class ScaledRect {

    public static Rect Get(float leftIn, float topIn, float widthIn, float heightIn)
    {
        float rx = (1.0f*Screen.width)/800;
        float ry = (1.0f*Screen.height)/480;

        return new Rect(rx * leftIn, ry * topIn, rx * widthIn, ry * heightIn);		
    }
}
