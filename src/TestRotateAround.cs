using UnityEngine;

public class TestRotateAround : MonoBehaviour
{
    public Transform vector;
    public Vector3 nomal;
    public Vector3 axis = Vector3.up;
    public float angle = 20;
    // Start is called before the first frame update
    void Start()
    {
       
    }

    // Update is called once per frame
    void Update()
    {
        // The target's world position is used as the pivot point.
        nomal = vector.position;
        // Rotates by angle degrees per second, independent of frame rate.
        transform.RotateAround(nomal,axis, angle * Time.deltaTime); 
    }
}
