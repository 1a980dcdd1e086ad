/*
 * Sets off a fracture explosion of the assigned fracturedObject when a collider carrying a
 * FracturedChunk enters this trigger. The explosion is centred on this object's position and uses
 * Force and InfluenceRadius.
 */
using UnityEngine;


public class ExplosionSourceSolid : MonoBehaviour 
{

	public float		InfluenceRadius = 1.0f;
	public float		Force = 1.0f;
	public bool			CheckStructureIntegrity;
	public float		MoveDuration = 2.0f;
	public bool			MoveManually = false;
	public Vector3		PosStart;
	public Vector3		PosEnd;

	public FracturedObject fracturedObject;

	private FracturedObject[]	m_aFracturedObjects;
	private float				m_fStartTime;



	// Use this for initialization
	void Start ()
	{
		m_aFracturedObjects = GameObject.FindObjectsOfType( typeof( FracturedObject ) ) as FracturedObject[];
	
		m_fStartTime = Time.time;
	}
	
    
	// Update is called once per frame
	void Update () 
	{
	}


    private void OnTriggerEnter(Collider other)
    {
        if(other.GetComponent<FracturedChunk>() != null)
        {
            Debug.Log("파크 나온다");
            // The entering chunk is passed as Explode's last argument, together with
            // CheckStructureIntegrity from the inspector.
            fracturedObject.Explode(transform.position, Force, InfluenceRadius, false, true, false, CheckStructureIntegrity,other.GetComponent<FracturedChunk>());
        }

    }
}
