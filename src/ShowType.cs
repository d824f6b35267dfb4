/*
 * Two show kinds, openType1 as zero and openType2 as one.
 */
using UnityEngine;

public enum ShowType
{
    openType1,
    openType2,
}
