// Stands in for 2D Toolkit's tk2dSpriteCollectionData: the sprite collection asset, named only in
// tk2dRuntime.ISpriteCollectionForceBuild.
public class tk2dSpriteCollectionData : UnityEngine.Object
{
}
