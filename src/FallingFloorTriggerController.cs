/*
 * Detects the player on the falling-floor trigger and starts the parent FallingFloorController
 * sequence. While the parent's fallingFloorTriggerUseAble flag is false, it ignores further
 * entries and disables any NavMeshAgent standing in the trigger.
 */
using UnityEngine;

public class FallingFloorTriggerController : MonoBehaviour
{
    FallingFloorController fallingFloorController;

    public bool playerEnterIs;

    float timer;

    // Start is called before the first frame update
    void Start()
    {
        // fallingTimer is copied once here, so later changes on the parent do not alter the
        // re-enable delay.
        timer = transform.parent.gameObject.GetComponent<FallingFloorController>().fallingTimer;
        fallingFloorController = transform.parent.GetComponent<FallingFloorController>();
    }

    void OnTriggerEnter(Collider other)
    {
        if(fallingFloorController.fallingFloorTriggerUseAble == true)
        {
            if (other.gameObject.CompareTag("PLAYER"))
            {     
                // Disabling the collider stops further enter events during the sequence;
                // RestartTrigger turns it back on after timer seconds, but entries stay ignored
                // while the parent flag is false.
                GetComponent<Collider>().enabled = false;

                playerEnterIs = true;

                fallingFloorController.FallingStart();

                fallingFloorController.fallingFloorTriggerUseAble = false;

                Invoke("RestartTrigger", timer);
            }
        }
    }

    void OnTriggerStay(Collider other)
    {
        if (fallingFloorController.fallingFloorTriggerUseAble == false)
        {
            UnityEngine.AI.NavMeshAgent agent = other.gameObject.GetComponent<UnityEngine.AI.NavMeshAgent>();
            if (agent != null) agent.enabled = false;
        }
    }

    void RestartTrigger()
    {
        GetComponent<Collider>().enabled = true;
    }

    void OnTriggerExit(Collider other)
    {
        if(other.gameObject.CompareTag("PLAYER"))
        {
            
        }
    }
}
