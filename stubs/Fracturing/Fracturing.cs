// Stand-in for the fracturing asset (FracturedObject, FracturedChunk), with the game's own 8-argument
// Explode overload. Nothing breaks apart; the explosions asked for are kept.
using UnityEngine;

/// <summary>A breakable object; keeps the explosions asked of it.</summary>
public class FracturedObject : MonoBehaviour
{
    /// <summary>How many times Explode was called (for tests).</summary>
    internal int explodeCount;

    /// <summary>Where the last explosion came from (for tests).</summary>
    internal Vector3 lastExplosionPosition;

    /// <summary>The last explosion's force (for tests).</summary>
    internal float lastExplosionForce;

    /// <summary>The last explosion's radius (0 when none was given) (for tests).</summary>
    internal float lastExplosionRadius;

    /// <summary>The chunk that set off the last explosion, if any (for tests).</summary>
    internal FracturedChunk lastExplosionChunk;

    public void Explode(Vector3 position, float force)
    {
        Record(position, force, 0f, null);
    }

    public void Explode(Vector3 position, float force, float radius, bool playSound, bool instantiatePrefabs,
        bool alsoDetachSupported, bool checkStructureIntegrity, FracturedChunk chunk)
    {
        Record(position, force, radius, chunk);
    }

    void Record(Vector3 position, float force, float radius, FracturedChunk chunk)
    {
        explodeCount++;
        lastExplosionPosition = position;
        lastExplosionForce = force;
        lastExplosionRadius = radius;
        lastExplosionChunk = chunk;
    }
}

/// <summary>One piece of a breakable object.</summary>
public class FracturedChunk : MonoBehaviour
{
}
