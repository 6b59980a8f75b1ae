using System;

/// <summary>
/// Tile flags. We're using the top 8 bits for this.
/// </summary>
[Flags]
public enum tk2dTileFlags
{
    /// <summary>
    /// No transformations are applied to this tile.
    /// </summary>
    None = 0x00000000,

    /// <summary>
    /// Flip X
    /// </summary>
    FlipX = 0x01000000,

    /// <summary>
    /// Flip Y
    /// </summary>
    FlipY = 0x02000000,

    /// <summary>
    /// Rotate 90 degrees
    /// </summary>
    Rot90 = 0x04000000
}
