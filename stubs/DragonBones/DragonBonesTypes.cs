// Stand-in for the DragonBones runtime types that the game's DragonBones fragment names
// (CombineMeshInfo, IAnimatable): types only, nothing calls them.
namespace DragonBones
{
    public class UnitySlot
    {
    }

    public class WorldClock
    {
    }
}
