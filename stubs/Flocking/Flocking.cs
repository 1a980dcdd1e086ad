// Stand-in for the flocking asset (FlockController, LandingSpotController): plain holders of the
// orders given to the birds. No birds fly.
using System.Collections;
using UnityEngine;

/// <summary>A flock of birds; keeps whether its birds were destroyed.</summary>
public class FlockController : MonoBehaviour
{
    /// <summary>True once destroyBirds() was called (for tests).</summary>
    internal bool birdsDestroyed;

    public void destroyBirds()
    {
        birdsDestroyed = true;
    }
}

/// <summary>Landing spots for a flock; keeps whether the birds are landed.</summary>
public class LandingSpotController : MonoBehaviour
{
    /// <summary>True after LandAll or InstantLand, false after ScareAll (for tests).</summary>
    internal bool landed;

    /// <summary>How many orders were given (for tests).</summary>
    internal int orders;

    public void LandAll()
    {
        landed = true;
        orders++;
    }

    public void ScareAll()
    {
        landed = false;
        orders++;
    }

    /// <summary>Lands every bird at once after the given delay (a coroutine).</summary>
    public IEnumerator InstantLand(float delay)
    {
        yield return new WaitForSeconds(delay);
        landed = true;
        orders++;
    }
}
