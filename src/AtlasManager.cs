/*
 * Loads sprite atlases from Resources into a cache keyed by AtlasType and hands out sprites by
 * name from them. Init preloads TJ and CY, and GetSprite only finds atlases that LoadAtlas has
 * already cached.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.U2D;

public class AtlasManager : CSingleton<AtlasManager>
{
    Dictionary<AtlasType, SpriteAtlas> spriteAtlasDic = new Dictionary<AtlasType, SpriteAtlas>();

    public void Init()
    {
        LoadAtlas(AtlasType.TJ);
        LoadAtlas(AtlasType.CY);
    }

    /// <summary>
    /// 加载某个类型的图集
    /// </summary>
    /// <param name="type"></param>
    public void LoadAtlas(AtlasType type)
    {
        // A type that is already cached is skipped, so calling this more than once does no work.
        if (spriteAtlasDic.ContainsKey(type))
        {
            return;
        }

        // The path is the folder plus the enum name, for example AtlasType.TJ gives "Qestion/TJ".
        SpriteAtlas atlas = Resources.Load<SpriteAtlas>("Qestion/" + type.ToString());
        // An atlas that fails to load is not cached, so a later GetSprite for that type logs an
        // error and returns null.
        if (atlas != null)
        {
            spriteAtlasDic.Add(type, atlas);
        }
    }

    #region Get
    public Sprite GetSprite(AtlasType type, string name)
    {
        Sprite sprite = null;
        // Returns null both when the atlas is not cached and when the atlas has no sprite with
        // this name, logging a different error for each case.
        if (spriteAtlasDic.ContainsKey(type))
        {
            sprite = spriteAtlasDic.TryGet(type).GetSprite(name);
            if (sprite == null)
            {
                Debug.LogError("没有找到这个精灵:" + name);
            }
        }
        else
        {
            Debug.LogError("没有找到这个精灵图集:" + type);
        }
        return sprite;
    }
    #endregion
}
