// Stand-in for the main client's object pool: handing an object back, with the flags and delay callers pass.
using UnityEngine;

public static partial class PoolInstantiater
{
    /// <summary>Hands go back to the pool at once; no frame passes here, so a delay is not waited.</summary>
    public static void UnSpawn(bool recycle, GameObject go, float? delay = null, bool keepParent = true)
    {
        UnSpawn(go);
    }
}
