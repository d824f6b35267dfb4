/*
 * Three sign-in kinds, Order, Skip and Month, numbered zero to two.
 */
namespace Tool.Utils.Sign
{
    public enum SignInType
    {
        Order,
        Skip,
        Month,
    }
}
