/*
 * Empty MonoBehaviour base for bag items such as BagWeapon and BagMaterial.
 */
using UnityEngine;

public class BagHandle : MonoBehaviour
{
}
