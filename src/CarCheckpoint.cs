/*
 * Tracks the player's progress through an ordered ring of checkpoints and laps, keeping the counts
 * in static fields that other scripts read. Start copies the children of checkPoints into an array
 * in child order, fades them all and highlights the first. OnTriggerEnter accepts only the current
 * target and advances to the next. Update shows a warning object whenever the current target lies
 * behind the car.
 */
using UnityEngine;

[System.Serializable]
public class CarCheckpoint : MonoBehaviour
{
	
	public Transform[] checkPointArray;
	public Transform checkPoints;
	
	 /// <summary>
	 /// These are static, so every instance's Start resets the shared race state.
	 /// </summary>
	 public static int currentCheckpoint;
	 public static int currentLap;
	 public static Vector3 startPos;
	 /// <summary>
	 /// Total checkpoints passed across all laps, never reset at a lap's end; position ranking
	 /// compares it with the enemies' totals.
	 /// </summary>
	 public static int ch_checkpoints;
	public GameObject Wrong_direction;

	
	
	
	public virtual void Start(){
		
		// The first pass counts the children so the array can be sized, and the second fills it in
		// the same order.
		int number=0;
		foreach(Transform cp in checkPoints) {
			number++;
		}
		
		checkPointArray=new Transform[number];
		number =0;
		foreach(Transform cp in checkPoints) {
			checkPointArray[number]=cp;
	        number++;
		}
		
	
		
		ch_checkpoints=0;
		currentLap = 0;
		currentCheckpoint = 0;
		foreach(Transform i in checkPointArray)
		{
		Color color=i.renderer.material.color;
		color.a=0.2f;
		i.renderer.material.color=color;
		}
		// Assumes at least one child; with none, reading element 0 throws.
		Color firstColor=checkPointArray[0].renderer.material.color;
		firstColor.a=0.8f;
		checkPointArray[0].renderer.material.color=firstColor;
		
		
		startPos = transform.position;
		
	}
	
	
	public virtual void Update(){
	
		// The target's position in the car's local space; z > 0 means it lies ahead along the
		// car's forward axis.
		Vector3 relativeWaypointPosition = transform.InverseTransformPoint(checkPointArray[currentCheckpoint].position);
		  if (relativeWaypointPosition.z > 0)
		  {
		   Wrong_direction.active=false;
		  }
		 else
		 {
   		   Wrong_direction.active=true;
 		 }
	}
	
	/// <summary>
	/// Passing the target fades it, counts it and highlights the next one; after the last one a
	/// new lap starts at the first. Any other trigger changes nothing.
	/// </summary>
	public virtual void OnTriggerEnter(Collider other){
		if(other.transform!=checkPointArray[currentCheckpoint]){
			return;
		}
		Color color=checkPointArray[currentCheckpoint].renderer.material.color;
		color.a=0.2f;
		checkPointArray[currentCheckpoint].renderer.material.color=color;
		ch_checkpoints++;
		currentCheckpoint++;
		// With 4 checkpoints, passing index 3 makes the index 4, which wraps to 0 and adds a lap
		// before index 0 is highlighted.
		if(currentCheckpoint==checkPointArray.Length){
			currentCheckpoint=0;
			currentLap++;
		}
		color=checkPointArray[currentCheckpoint].renderer.material.color;
		color.a=0.8f;
		checkPointArray[currentCheckpoint].renderer.material.color=color;
	}


}
