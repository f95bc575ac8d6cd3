/*
 * Names the unit kinds; enemy templates and enemy data are keyed by these values.
 */
using UnityEngine;
using CommonFramework.Runtime;

public enum UnitType
{
    Player,
    Ant,
}
