// Stand-in for the pool manager (PoolManager, SpawnPool, PrefabPool): Spawn reuses a despawned
// copy of the prefab or makes one, Despawn deactivates it; a copy destroyed meanwhile is skipped.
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
            return copy;
        }
        Transform reused = waiting[0];
        waiting.RemoveAt(0);
        reused.position = position;
        reused.gameObject.SetActive(true);
        return reused;
    }

    public void Despawn(Transform instance)
    {
        instance.gameObject.SetActive(false);
        despawned[prefabOf[instance]].Add(instance);
    }
}
