/*
 * Runs a falling-floor sequence on this object's children: the trigger child calls FallingStart,
 * which schedules a shake and then a fall, after which the mesh is hidden. Start finds the
 * children by name, so FallingFloorTrigger, FallingFloorCollider, FallingFloorMesh and
 * FallingFloorObstacle must all exist; otherwise Find returns null and Start throws.
 */
using UnityEngine;

public class FallingFloorController : MonoBehaviour
{
    public GameObject player;
    public GameObject fallingFloorTrigger;
    public GameObject fallingFloorCollider;
    public GameObject fallingFloorMesh;
    public GameObject fallingFloorObstacle;
    public GameObject mouse;

    public FallingFloorTriggerController fallingFloorTriggerController;
    public Animator fallingFloorAnimation;

    public bool shakeIs;
    public bool fallingIs;
    public float shakeTimer;
    public float fallingTimer;

    public bool fallingFloorTriggerUseAble = true;

    // Start is called before the first frame update
    void Start()
    {
        player = GameObject.FindWithTag("PLAYER");

        fallingFloorTrigger = transform.Find("FallingFloorTrigger").gameObject;
        fallingFloorCollider = transform.Find("FallingFloorCollider").gameObject;
        fallingFloorMesh = transform.Find("FallingFloorMesh").gameObject;
        fallingFloorObstacle = transform.Find("FallingFloorObstacle").gameObject;

        fallingFloorTriggerController = fallingFloorTrigger.GetComponent<FallingFloorTriggerController>();
        fallingFloorAnimation = fallingFloorMesh.GetComponent<Animator>();

        fallingFloorTrigger.SetActive(true);
        fallingFloorCollider.SetActive(true);
        fallingFloorMesh.SetActive(true);
        fallingFloorObstacle.SetActive(false);
    }

    public void FallingStart()
    {
        // Both delays count from this call, so the shake comes before the fall only if shakeTimer
        // is less than fallingTimer; e.g. 1 and 3 shake at 1 s, fall at 3 s and hide the mesh at 4
        // s.
        Invoke("ShakeProcess", shakeTimer);
        Invoke("FallingProcess", fallingTimer);
    }

    public void ShakeProcess()
    {
        shakeIs = true;

        fallingFloorAnimation.SetBool("Shaking", true);
    }

    public void FallingProcess()
    {
        fallingIs = true;

        // The collider is removed in both branches; the obstacle is enabled only when the trigger
        // has not recorded the player entering.
        if (fallingFloorTriggerController.playerEnterIs == true)
        {
            fallingFloorCollider.SetActive(false);
        }
        else
        {
            fallingFloorCollider.SetActive(false);
            fallingFloorObstacle.SetActive(true);
        }

        fallingFloorAnimation.SetBool("Falling", true);

        Invoke("FallingFloorDestroy", 1f);        
    }

    public void FallingFloorDestroy()
    {        
        fallingFloorMesh.SetActive(false);
    }
}
