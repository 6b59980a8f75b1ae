/*
 * Drives the opacity of a sibling tk2dSlicedSprite from the public alpha field, keeping the RGB
 * read once in Start and writing the color only when its alpha differs.
 */
using UnityEngine;

public class AlphaSlicedSpriteController : MonoBehaviour {

    public float alpha;

    private tk2dSlicedSprite sprite;
    private Color color;

	void Start () 
    {
        sprite = GetComponent<tk2dSlicedSprite>();
        color = new Color(sprite.color.r, sprite.color.g, sprite.color.b, alpha);
	}
	
	void Update () 
    {
        if (sprite.color.a != alpha)
        {
            color.a = alpha;
            sprite.color = color;
        }
	}
}
