/// <summary>
/// Four pet kinds, numbered zero to three in declaration order.
/// </summary>
public enum PetType
{
    monkey,
    pig,
    man,
    woman,
}
