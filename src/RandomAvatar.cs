using UnityEngine;

/// <summary>
/// Avatars of the made-up lottery winners: sprites Resources/Avatar/1 to Avatar/10.
/// </summary>
public static class RandomAvatar
{
    const int AvatarCount = 10;

    public static int GetAvatarID()
    {
        return Random.Range(1, AvatarCount + 1);
    }

    public static Sprite GetAvatarOnID(int id)
    {
        return Resources.Load<Sprite>("Avatar/" + id);
    }
}
