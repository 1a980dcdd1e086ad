/*
 * Holds a stage name object and a private method that deactivates it.
 */
using UnityEngine;

public class StageManager : MonoBehaviour {

    public GameObject StageName; //오브젝트

    private void TurnOff()
    {
        StageName.SetActive(false);
    }

}
