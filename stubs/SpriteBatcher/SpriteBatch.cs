// Stand-in for the sprite batcher, a renderer that is not rebuilt here: it draws nothing and keeps
// the sprites it is given.
using System.Collections.Generic;
using UnityEngine;

public class SpriteBatch : MonoBehaviour
{
    public Material material;
    public int allocBlockSize;
    public Quaternion cameraRotation;
    public readonly List<Sprite> Sprites = new List<Sprite>();

    public Sprite AddSprite(float width, float height, Vector2 lowerLeftUV, Vector2 uvDimensions, Vector3 position, bool billboarded)
    {
        Sprite sprite = new Sprite { Width = width, Height = height, LowerLeftUV = lowerLeftUV, UVDimensions = uvDimensions, Position = position, Billboarded = billboarded };
        Sprites.Add(sprite);
        return sprite;
    }
}
