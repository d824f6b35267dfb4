using UnityEngine;

/// <summary>
/// The UI root: the canvas is laid out in world units, so a world position is its own UGUI position.
/// </summary>
public static class UIRoot
{
    public static Vector2 WorldToUGUI(Vector3 worldPosition)
    {
        return new Vector2(worldPosition.x, worldPosition.y);
    }
}
