/*
 * Two atlas kinds, TJ and CY, numbered zero and one by default.
 */
using System;
using BayatGames.SaveGamePro;
using UIFrame;
using UnityEngine;
using Object = UnityEngine.Object;

public enum AtlasType
{
    TJ,
    CY
}
