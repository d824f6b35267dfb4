/// <summary>
/// Random Chinese names for the made-up lottery winners.
/// </summary>
public static class RandomName
{
    static readonly string[] Surnames = { "王", "李", "张", "刘", "陈", "杨", "赵", "黄", "周", "吴", "徐", "孙", "马", "朱", "胡", "林" };
    static readonly string[] GivenChars = { "伟", "芳", "娜", "敏", "静", "丽", "强", "磊", "军", "洋", "勇", "艳", "杰", "娟", "涛", "明", "超", "秀", "霞", "平", "刚", "桂", "英", "华" };

    /// <summary>
    /// A surname and two given-name characters, e.g. "王明华".
    /// </summary>
    public static string GetName_3()
    {
        return Pick(Surnames) + Pick(GivenChars) + Pick(GivenChars);
    }

    static string Pick(string[] chars)
    {
        return chars[UnityEngine.Random.Range(0, chars.Length)];
    }
}
