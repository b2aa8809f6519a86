/*
 * Singleton holding a list of allocated track objects. The list is created in Awake, so
 * AllocatedTrackList is null before then.
 */
using UnityEngine;
using System.Collections.Generic;

public class Manager: MonoBehaviour {

	private static Manager instance;
	private List<GameObject>allocatedTrackList;

	void Awake()
	{
		allocatedTrackList = new List<GameObject>();
		instance = this;
	}

	public static Manager Instance {get{return instance;}}
	public List<GameObject> AllocatedTrackList{get{ return allocatedTrackList;}}
}
