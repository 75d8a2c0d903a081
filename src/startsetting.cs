/*
 * Counts down each frame and then sets a static start flag, which Start clears.
 */
using UnityEngine;

[System.Serializable]
public class startsetting : MonoBehaviour
{
	
	public static bool is_game_start;
	/// <summary>
	/// Seconds before the race starts.
	/// </summary>
	public float count_down=3.0f;
	
	public virtual void Start(){
		is_game_start=false;
	}
	
	public virtual void Update(){
		count_down-=Time.deltaTime;
		// Stays true as the countdown goes negative.
		if(count_down<=0){
			is_game_start=true;
		}
	}
}
