/*
 * When an object tagged PLAYER enters the trigger, it switches its own collider off. It then runs
 * the flock command chosen by type on the referenced controllers, followed by the optional action
 * event.
 */
using UnityEngine;

public class LandingTrigger : MonoBehaviour
{
    [SerializeField]
    [Tooltip("까마귀 조종하는 장치")]
    LandingSpotController landingCtrl;

    [SerializeField]
    [Tooltip("제거하는 장치")]
    FlockController flockCtrl;

    [SerializeField]
    [Tooltip("트리거의 종류")]
    LandingType type;

    [SerializeField]
    [Tooltip("실행시킬 액션 이벤트")]
    ActionEvent action;

    private void OnTriggerEnter(Collider other)
    {
        if (other.tag == "PLAYER")
        {
            // Disabling the collider makes the trigger fire once; it stays off unless something
            // else turns it back on.
            this.GetComponent<Collider>().enabled = false;
            switch (type)
            {
                case LandingType.LandAll:
                    landingCtrl.LandAll();
                    break;
                case LandingType.ScareAll:
                    landingCtrl.ScareAll();
                    break;
                case LandingType.InstantLand:
                    // InstantLand is a coroutine, so it runs on this component with a 0.1
                    // argument.
                    StartCoroutine(landingCtrl.InstantLand(0.1f));
                    break;
                case LandingType.destroyBirds:
                    if(flockCtrl != null)
                        flockCtrl.destroyBirds();
                    else
                        Debug.Log("버드 삭제 장치가 없음");
                    break;
                default:
                    break;
            }

            // The action runs for every type, including those that match no case.
            if (action != null) {
                action.action();
            }
        }
    }
}
