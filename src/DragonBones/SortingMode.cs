/*
 * Two sorting modes: by Z as value 0, or by order as value 1.
 */
namespace DragonBones
{
    public enum SortingMode
    {
        SortByZ = 0,
        SortByOrder = 1
    }
}
