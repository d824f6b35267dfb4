/*
 * State identifiers; only NullStateID, fixed at zero, is declared here.
 */
using UnityEngine;

public enum StateID
{
    NullStateID = 0,
}
