using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Pools copies of prefabs so tracks are reused instead of made anew. ObjectPoolExtensions
/// forwards to it.
/// </summary>
public static class ObjectPool
{
	private static Dictionary<Component, List<Component>> pooledObjects = new Dictionary<Component, List<Component>>();
	private static Dictionary<Component, Component> spawnedFrom = new Dictionary<Component, Component>();

	public static void CreatePool<T>(T prefab) where T : Component
	{
		if (!pooledObjects.ContainsKey(prefab))
		{
			pooledObjects[prefab] = new List<Component>();
		}
	}

	/// <summary>
	/// Takes a waiting copy of a pooled prefab, or instantiates one, then places and activates it.
	/// Copies destroyed meanwhile, as on a level load, are dropped.
	/// </summary>
	public static T Spawn<T>(T prefab, Vector3 position, Quaternion rotation) where T : Component
	{
		List<Component> list;
		T obj = null;
		if (pooledObjects.TryGetValue(prefab, out list))
		{
			list.RemoveAll(pooled => pooled == null);
			if (list.Count > 0)
			{
				obj = (T)list[0];
				list.RemoveAt(0);
			}
		}
		if (obj == null)
		{
			obj = (T)Object.Instantiate(prefab, position, rotation);
			spawnedFrom[obj] = prefab;
		}
		obj.transform.position = position;
		obj.transform.rotation = rotation;
		obj.gameObject.SetActive(true);
		return obj;
	}

	/// <summary>
	/// Deactivates a copy of a pooled prefab and keeps it for reuse; any other object is destroyed.
	/// </summary>
	public static void Recycle<T>(T obj) where T : Component
	{
		Component prefab;
		if (spawnedFrom.TryGetValue(obj, out prefab) && pooledObjects.ContainsKey(prefab))
		{
			obj.gameObject.SetActive(false);
			pooledObjects[prefab].Add(obj);
		}
		else
		{
			Object.Destroy(obj.gameObject);
		}
	}

	public static int Count<T>(T prefab) where T : Component
	{
		List<Component> list;
		return pooledObjects.TryGetValue(prefab, out list) ? list.Count : 0;
	}
}
