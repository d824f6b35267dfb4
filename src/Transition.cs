/*
 * Transition identifiers; only NullTransition, fixed at zero, is declared here.
 */
using UnityEngine;

public enum Transition
{
    NullTransition = 0,
}
