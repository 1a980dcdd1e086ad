using UnityEngine;

public class TestScript01 : MonoBehaviour
{
    public FracturedObject testdd;
    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        
    }
    public void OnTriggerEnter(Collider other)
    {
        // Explodes a FracturedObject from this object's position when one with the tag "NULL"
        // enters the trigger.
        if(other.tag == "NULL")
        {
            testdd = other.GetComponent<FracturedObject>();
            testdd.Explode(transform.position, 200);
            Debug.Log("폭발한다");
        }
    }
    void testGUI()
    {
        if(GUILayout.Button("test01"))
        {
            testdd.Explode(testdd.transform.position * 300, 200);
        }
    }
}
