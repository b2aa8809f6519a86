// Stand-in for the pool manager (PoolManager, SpawnPool, PrefabPool): Spawn reuses a despawned
// copy of the prefab or makes one, Despawn deactivates it, even as it wakes; a copy destroyed
// meanwhile is skipped.
using System.Collections.Generic;
using UnityEngine;

public static class PoolManager
{
    public static SpawnPools Pools = new SpawnPools();
}

public class SpawnPools
{
    public SpawnPool Create(string poolName) => new SpawnPool();
}

public class PrefabPool
{
    public Transform prefab;

    public PrefabPool(Transform prefab) { this.prefab = prefab; }
}

public class SpawnPool
{
    Dictionary<Transform, List<Transform>> despawned = new Dictionary<Transform, List<Transform>>();
    Dictionary<Transform, Transform> prefabOf = new Dictionary<Transform, Transform>();

    public void CreatePrefabPool(PrefabPool pool)
    {
        if (!despawned.ContainsKey(pool.prefab))
            despawned[pool.prefab] = new List<Transform>();
    }

    public Transform Spawn(Transform prefab, Vector3 position, Quaternion rotation)
    {
        CreatePrefabPool(new PrefabPool(prefab));
        List<Transform> waiting = despawned[prefab];
        waiting.RemoveAll(t => t == null);
        if (waiting.Count == 0)
        {
            Transform copy = (Transform)Object.Instantiate(prefab, position, rotation);
            prefabOf[copy] = prefab;
            if (!copy.gameObject.activeSelf)
                waiting.Add(copy);
            return copy;
        }
        Transform reused = waiting[0];
        waiting.RemoveAt(0);
        reused.position = position;
        reused.gameObject.SetActive(true);
        return reused;
    }

    // A copy already despawned is left; one despawned while Spawn makes it is kept by Spawn.
    public void Despawn(Transform instance)
    {
        if (!instance.gameObject.activeSelf)
            return;
        instance.gameObject.SetActive(false);
        if (prefabOf.TryGetValue(instance, out Transform prefab))
            despawned[prefab].Add(instance);
    }
}
