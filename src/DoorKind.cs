/*
 * Two door kinds, dive and door, with dive as the default value.
 */
using UnityEngine;

enum DoorKind
{ 
    dive,door
}
