// Stands in for 2D Toolkit's tk2dSlicedSprite: a nine-sliced sprite whose size is set in pixels
// (the game's bars grow by changing it).
using UnityEngine;

public class tk2dSlicedSprite : tk2dBaseSprite
{
    public Vector2 dimensions;
}
