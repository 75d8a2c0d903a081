/*
 * Draws an editor gizmo sphere of radius 1 at each child transform, including this object's own
 * transform.
 */
using UnityEngine;

[System.Serializable]
public class DrawWaypointGizmos_Script : MonoBehaviour
{
	
	 public virtual void OnDrawGizmos ()
	 
    {   
        Component[] Checkpoints= gameObject.GetComponentsInChildren(typeof(Transform));
        foreach(Component c in Checkpoints)
            Gizmos.DrawSphere ((c as Transform).position, 1);
    }
}
