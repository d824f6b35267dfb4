/// <summary>
/// Event ids broadcast as ints; 201 and up, apart from Const's 101-104.
/// </summary>
public enum EventEnum
{
    PetAmountAndIsGet = 201,//宠物金额与领取状态
}
