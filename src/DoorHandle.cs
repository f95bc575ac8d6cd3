/*
 * Component that only stores a door number, defaulting to -1.
 */
using UnityEngine;

public class DoorHandle : MonoBehaviour
{
    public int DoorNumber = -1;
}
