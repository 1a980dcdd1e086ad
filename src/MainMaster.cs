using UnityEngine;

public class MainMaster : MonoBehaviour {

    // Use this for initialization
    void Start()
    {

    }

    /// <summary>
    /// Called by other panels through SendMessage("CloseSelf", panel), which is how they close
    /// themselves.
    /// </summary>
    public void CloseSelf(GameObject Object)
    {
        Object.SetActive(false);
    }

}
