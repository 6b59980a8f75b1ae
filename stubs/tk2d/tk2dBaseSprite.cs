// Stands in for 2D Toolkit's tk2dBaseSprite: the shared part of its sprites, a colour and the id of
// the sprite shown from the collection.
using UnityEngine;

public class tk2dBaseSprite : MonoBehaviour
{
    public Color color = Color.white;
    public int spriteId;

    public void SetSprite(int newSpriteId)
    {
        spriteId = newSpriteId;
    }
}
