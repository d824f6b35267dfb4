/*
 * Distinct power-of-two flags, so codes combine; Left with Top gives 5.
 */
namespace DragonBones
{
    internal enum OutCode
    {
        InSide = 0x0,
        Left = 0x1,
        Right = 0x2,
        Top = 0x4,
        Bottom = 0x8,
    }
}
