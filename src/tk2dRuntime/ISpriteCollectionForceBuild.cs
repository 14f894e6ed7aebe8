/*
 * Contract for objects that report whether they use a given sprite collection and expose a
 * parameterless ForceBuild.
 */
namespace tk2dRuntime
{
	public interface ISpriteCollectionForceBuild
	{
		bool UsesSpriteCollection(tk2dSpriteCollectionData spriteCollection);
		void ForceBuild();
	}
}
