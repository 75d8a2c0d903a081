/*
 * Marks this object's position in the editor with a yellow gizmo sphere of radius 1.
 */
using UnityEngine;

[System.Serializable]
public class DrawWaypoints : MonoBehaviour
{
	public virtual void OnDrawGizmos(){
        Gizmos.color = Color.yellow;
        Gizmos.DrawSphere (transform.position, 1.0f);
    }
}
