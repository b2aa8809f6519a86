/*
 * Registers four car prefabs with the shared pool and then, while enabled, spawns traffic and fuel
 * pickups every 1.5 to 3 seconds. Each cycle, generateCar picks a car type and spawns it high
 * above the origin. generateFuel spawns a fuel car when fuel is at or under a threshold whose flag
 * is set. It clears that flag. Update sets the flag of the highest threshold that fuel is above
 * again, so a threshold gives another pickup after fuel climbs back over it.
 */
using UnityEngine;
using System.Collections;

public class CarGeneratorPool : MonoBehaviour {
	
	//Public Variables
	public Transform redCar;
	
	public Transform skyBlueCar;
	
	public Transform whiteCar;

	public Transform fuelCar;
	
	//Private Variables
	
	private string poolName="CarCollection";

	private bool down350;
	private bool down250;
	private bool down150;
	private bool down100;
	private bool down50;
	private bool down25;
	
	//Start First Call
	void Start () {
		
		PrefabPool redCarPool=new PrefabPool(redCar);
		PrefabPool skyBlueCarPool=new PrefabPool(skyBlueCar);
		PrefabPool whiteCarPool=new PrefabPool(whiteCar);
		PrefabPool fuelCarPool=new PrefabPool(fuelCar);
		
		GamePoolManager.Instance.addCarPrefab(redCarPool);
		GamePoolManager.Instance.addCarPrefab(skyBlueCarPool);
		GamePoolManager.Instance.addCarPrefab(whiteCarPool);
		GamePoolManager.Instance.addCarPrefab(fuelCarPool);

	}

	void Update()
	{
		if(GameManager.Instance.Fuel>350)
		{
			down350=true;
		}
		else if(GameManager.Instance.Fuel>250)
		{
			down250=true;
		}
		else if(GameManager.Instance.Fuel>150)
		{
			down150=true;
		}
		else if(GameManager.Instance.Fuel>100)
		{
			down100=true;
		}else if(GameManager.Instance.Fuel>50)
		{
			down50=true;
		}else if(GameManager.Instance.Fuel>25)
		{
			down25=true;
		}
	}

	IEnumerator generateCars()
	{
		yield return new WaitForSeconds(Random.Range(1.5f,3));
		
		// Each cycle restarts itself through a new coroutine, so every spawn gets a fresh random
		// delay.
		generateCar();

		generateFuel();
		
		//Recursion
		StartCoroutine(generateCars());
		
	}

	void OnEnable()
	{
		// All flags start set, so the first cycle can spawn fuel at once if fuel is already at or
		// under 350.
		down350=true;
		down250=true;
		down150=true;
		down100=true;
		down50=true;
		down25=true;
		StartCoroutine(generateCars());
	}
	
	void generateCar()
	{		
		// Traffic spawns only at or above the speed limit constant; fuel spawning in the same
		// cycle ignores speed.
		if(GameManager.Instance.CarSpeed>=Constants.CAR_GENERATE_SPEED_LIMIT)
		{
			Transform car=null;
			
			//To figure out where to spawn
			Vector3 carSpawnPoint=new Vector3(Random.Range(-6,6),Random.Range(-6,6),0.0f);
			
			carSpawnPoint.y+=19.2f;//Should change with screen resolution
			
			
			//To figure out the car to spawn
			int carChance=Random.Range(0,10);
			
			// The first cars, while the counter is at most 10, are white. After that, carChance 0
			// to 9 gives white for 0 to 4, sky blue for 5 to 6 and red for 7 to 9, which is 50, 20
			// and 30 percent.
			if(GameManager.Instance.CarCounter<=10)
			{
				car=GamePoolManager.Instance.CarPool.Spawn(whiteCar,carSpawnPoint,Quaternion.identity);
				car.tag="WhiteCar";
			}
			else if(carChance<5)
			{
				car=GamePoolManager.Instance.CarPool.Spawn(whiteCar,carSpawnPoint,Quaternion.identity);
				car.tag="WhiteCar";
			}
			else if(carChance<7)
			{
				car=GamePoolManager.Instance.CarPool.Spawn(skyBlueCar,carSpawnPoint,Quaternion.identity);
				car.tag="SkyBlueCar";
			}
			else if(carChance<10)
			{
				car=GamePoolManager.Instance.CarPool.Spawn(redCar,carSpawnPoint,Quaternion.identity);
				car.tag="RedCar";
			}
			
			GameManager.Instance.Cars.Add(car);
			GameManager.Instance.CarCounter++;
		}
	}//generateCar END

	void generateFuel()
	{
		Vector3 fuelSpawnPoint=new Vector3(Random.Range(-6,6),Random.Range(-6,6),0.0f);
		
		fuelSpawnPoint.y+=19.2f;

		//Fuel Generation
		if(GameManager.Instance.Fuel<=350.0f && down350)
		{
			down350=false;
			GamePoolManager.Instance.CarPool.Spawn(fuelCar,fuelSpawnPoint,Quaternion.identity);
		}
		else if(GameManager.Instance.Fuel<=250.0f && down250)
		{
			down250=false;
			GamePoolManager.Instance.CarPool.Spawn(fuelCar,fuelSpawnPoint,Quaternion.identity);
		}
		else if(GameManager.Instance.Fuel<=150.0f && down150)
		{
			down150=false;
			GamePoolManager.Instance.CarPool.Spawn(fuelCar,fuelSpawnPoint,Quaternion.identity);
		}
		else if(GameManager.Instance.Fuel<=100.0f && down100)
		{
			down100=false;
			GamePoolManager.Instance.CarPool.Spawn(fuelCar,fuelSpawnPoint,Quaternion.identity);
		}
		else if(GameManager.Instance.Fuel<=50.0f && down50)
		{
			down50=false;
			GamePoolManager.Instance.CarPool.Spawn(fuelCar,fuelSpawnPoint,Quaternion.identity);
		}
		else if(GameManager.Instance.Fuel<=25.0f && down25)
		{
			down25=false;
			GamePoolManager.Instance.CarPool.Spawn(fuelCar,fuelSpawnPoint,Quaternion.identity);
		}
		
	}//generateFuel END
	
}//ClASS END
