/*
 * Groups a proxy slot with a list of slots and a list of CombineInstance entries.
 */
using UnityEngine;
using System.Collections.Generic;

namespace DragonBones
{
    public struct CombineMeshInfo
    {
        public UnitySlot proxySlot;
        public List<CombineInstance> combines;
        public List<UnitySlot> slots;
    }
}
