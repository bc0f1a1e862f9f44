/*
 * Keeps a list of plane objects in spawn order, extends it every frame toward negative x, and
 * finds the plane nearest a given x. Start seeds the list from NPC-tagged objects plus lastestNPC.
 * Update, CreatePlane and DePlane then grow or shrink it.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;

public class TransferManager : MonoBehaviour {
	public Transform StartPoint;
	public GameObject[] transPlane;
	public int[] NPCList;
	public List<GameObject> cubeList;
	public static TransferManager _Instance;
	public GameObject lastestNPC;

	void Awake()
	{
		_Instance = this;
		NPCList = new int[100];
		for(int i=0; i<NPCList.Length; i++)
		{
			NPCList[i] = 0;
		}
		// Slots 10, 20 … 90 become 1, and the next loop sets 15, 25 … 95 to 2, so the two sets
		// never overlap.
		for(int i=10; i<NPCList.Length; i+=10)
		{
			NPCList[i] = 1;
		}
		for(int i=15; i<NPCList.Length; i+=10)
		{
			NPCList[i] = 2;
		}

	}

	// Use this for initialization
	void Start () {
		GameObject[] curPlane = GameObject.FindGameObjectsWithTag("NPC");
		foreach(GameObject plane in curPlane)
		{
			cubeList.Add(plane);
		}
		cubeList.Add (lastestNPC);
	}
	
	// Update is called once per frame
	void Update () {
		// Spawns one plane per frame, 2 units further along -x, while the newest is above -30. For
		// example, newest at -29 spawns -31, then stops.
		if(cubeList[cubeList.Count-1].transform.position.x > -30)
		{
			CreatePlane(cubeList[cubeList.Count-1].transform.position-new Vector3(2, 0, 0), 0);
		}
		
	}
	public int GetAroundPlaneIndex(float orgin)
	{
		int index = 0;
		float least = Mathf.Abs(orgin-cubeList[0].transform.position.x);
		float next = 0;
		// Strict comparison keeps the earliest index on ties. An empty list throws at cubeList[0].
		for(int i=1; i<cubeList.Count; i++)
		{
			next = Mathf.Abs(orgin-cubeList[i].transform.position.x);
			if(least > next)
			{
				least = next;
				index = i;
			}
			
		}
		return index;
	}

	public GameObject GetAroundPlane(Vector3 orgin)
	{
		GameObject temp = cubeList[0];
		float least = Mathf.Abs(orgin.x-cubeList[0].transform.position.x);
		float next = 0;
		for(int i=1; i<cubeList.Count; i++)
		{
			next = Mathf.Abs(orgin.x-cubeList[i].transform.position.x);
			if(least > next)
			{
				least = next;
				temp = cubeList[i];
			}
			
		}
		return temp;
	}

	public void CreatePlane(Vector3 position, int type)
	{
		GameObject go = Instantiate(transPlane[type], position, Quaternion.identity);
		cubeList.Add(go);
	}
	public void DePlane(GameObject plane)
	{
		cubeList.Remove(plane);
	}      
}
