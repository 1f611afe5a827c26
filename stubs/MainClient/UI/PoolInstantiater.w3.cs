// Stand-in for the main client's object pools: taking an object back, with or without a delay.
public static partial class PoolInstantiater {
    public static void UnSpawn(bool isPool, UnityEngine.GameObject go, float? delay = null, bool isDestroy = false) { UnSpawn(go); }
}
