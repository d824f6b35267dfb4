/// <summary>
/// Five popup kinds, numbered zero to four in declaration order.
/// </summary>
public enum OpenType
{
    gethbCoinPop,
    gethbFillPop,
    awardPaperPop,
    getPetMoneyPop,
    getFillPop,
}
