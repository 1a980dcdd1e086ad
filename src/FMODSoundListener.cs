/*
 * In every LateUpdate, moves this object to its parent's position while taking the main camera's
 * rotation, so it follows the body but faces where the camera looks.
 */
using UnityEngine;

public class FMODSoundListener : MonoBehaviour{
    [SerializeField] private Transform posTran = null;
    [SerializeField] private Transform rotTran = null;
    private Transform _transform = null;

    private void Start() {
        _transform = GetComponent<Transform>();

        // Start overwrites both serialized fields, so any values set in the inspector are
        // replaced.
        posTran = _transform.parent;
        rotTran = Camera.main.transform;
    }
    private void LateUpdate() {
        _transform.SetPositionAndRotation( posTran.position , rotTran.rotation);
    }
}
