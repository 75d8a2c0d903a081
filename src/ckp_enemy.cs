using UnityEngine;

[System.Serializable]
public class ckp_enemy : MonoBehaviour
{
	
	/// <summary>
	/// The checkpoints this enemy car has passed.
	/// </summary>
	public int ch_points;
	
	public virtual void OnTriggerEnter(Collider other){
		ch_points++;
	}
}
