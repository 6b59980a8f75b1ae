/*
 * Lets an implementer say whether it uses a given sprite collection and expose a forced build.
 */
using UnityEngine;
namespace tk2dRuntime
{
	public interface ISpriteCollectionForceBuild
	{
		bool UsesSpriteCollection(tk2dSpriteCollectionData spriteCollection);
		void ForceBuild();
	}
}
