/*
 * Serializable group of three bool flags: head, leftH and rightH.
 */
using UnityEngine;

[System.Serializable]
class isIKCheck
{
    public bool head;
    public bool leftH;
    public bool rightH;
}
