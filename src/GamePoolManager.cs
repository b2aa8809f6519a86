/*
 * Creates a named car pool once in Awake and exposes it with the static Instance, so other scripts
 * can register car prefabs through addCarPrefab.
 */
using UnityEngine;

public class GamePoolManager : MonoBehaviour
{

	public static GamePoolManager Instance;
	private SpawnPool carPool;

	private void Start()
	{

	}

	public SpawnPool CarPool
	{
		get
		{
			return carPool;
		}
	}

	private void Awake()
	{

		Instance=this;
		carPool= PoolManager.Pools.Create("CarPool");
	
	}

	public void addCarPrefab(PrefabPool car)
	{
		carPool.CreatePrefabPool(car);
	}

}
