using UnityEngine;

/// <summary>
/// Same as the sliced version, for a plain tk2dSprite.
/// </summary>
public class AlphaSpriteController : MonoBehaviour
{

    public float alpha;

    private tk2dSprite sprite;
    private Color color;

    // Use this for initialization
    void Start()
    {
        sprite = GetComponent<tk2dSprite>();
        // Keeps the sprite's RGB from Start; later RGB changes to the sprite are overwritten once
        // alpha changes.
        color = new Color(sprite.color.r, sprite.color.g, sprite.color.b, alpha);
    }

    // Update is called once per frame
    void Update()
    {
        if (sprite.color.a != alpha)
        {
            color.a = alpha;
            sprite.color = color;
        }
    }
}
