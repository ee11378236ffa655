// Stand-in for the sprite batcher's sprite (the batcher, a renderer, is not rebuilt here): the values
// it was made with and its size factors.
using UnityEngine;

public class Sprite
{
    public float Width;
    public float Height;
    public Vector2 LowerLeftUV;
    public Vector2 UVDimensions;
    public Vector3 Position;
    public bool Billboarded;
    public float SizeModifierX = 1f;
    public float SizeModifierY = 1f;

    public void SetSizeModifier(float x, float y)
    {
        SizeModifierX = x;
        SizeModifierY = y;
    }
}
