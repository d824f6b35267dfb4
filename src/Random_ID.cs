using System.Text;

public static class Random_ID
{
    /// <summary>
    /// A string of the given number of random digits (it may start with 0).
    /// </summary>
    public static string GetRandomID(int length)
    {
        StringBuilder id = new StringBuilder(length);
        for (int i = 0; i < length; i++)
        {
            id.Append(UnityEngine.Random.Range(0, 10));
        }
        return id.ToString();
    }
}
