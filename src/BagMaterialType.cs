/*
 * Names the kinds of bag material, with None as the default zero value.
 */
using UnityEngine;
using CommonFramework.Runtime;

public enum BagMaterialType
{
    None,
    AntTissue,
}
