/*
 * Names the interaction kinds, with None as the default zero value.
 */
using UnityEngine;

public enum InteractType
{
    None,
    OpenDoor,
	LookPhotoFrame,
	DiaLog,
}
