/*
 * Swaps a projectile's effects: enabling it shows the ball effect and hides the hit effect, and
 * hitAction reverses them.
 */
using UnityEngine;

public class SpiderBullet : MonoBehaviour
{
    [SerializeField]
    private GameObject ballParticle;
    [SerializeField]
    private GameObject hitParticle;

    public void OnEnable()
    {
        hitParticle.SetActive(false);
        ballParticle.SetActive(true);
    }

    public void hitAction()
    {
        ballParticle.SetActive(false);
        hitParticle.SetActive(true);
    }
}
