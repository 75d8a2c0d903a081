/*
 * Keeps a visible wheel model matched to its WheelCollider each frame. The wheel is placed where a
 * downward ray meets the ground, or at full suspension extension if nothing is hit. It is turned
 * by the collider's steering and a spin angle built up from its rpm. It spawns the slip prefab
 * wherever sideways slip exceeds 50.
 */
using UnityEngine;

[System.Serializable]
public class WheelAlignment_Script : MonoBehaviour
{
	
	
	public WheelCollider CorrespondingCollider ;
	 public GameObject SlipPrefab ;
	 private float RotationValue = 0.0f;
	

	 public virtual void Update (){
	       
		    RaycastHit Hit;
		    	Vector3 WheelPosition = CorrespondingCollider.transform.TransformPoint(CorrespondingCollider.center);
		 
		   if(Physics.Raycast(WheelPosition, -CorrespondingCollider.transform.up, out Hit, CorrespondingCollider.suspensionDistance + CorrespondingCollider.radius))
		   {
		       transform.position = Hit.point + (CorrespondingCollider.transform.up * CorrespondingCollider.radius);
		   }else{  

		       transform.position = WheelPosition - (CorrespondingCollider.transform.up * CorrespondingCollider.suspensionDistance);

		   }
		   transform.rotation = CorrespondingCollider.transform.rotation * Quaternion.Euler(RotationValue, CorrespondingCollider.steerAngle, 0);
		// rpm × 6 turns revolutions per minute into degrees per second (360 / 60), so 100 rpm
		// spins 600 degrees per second.
		RotationValue += CorrespondingCollider.rpm * 6 * Time.deltaTime;

		WheelHit CorrespondingGroundHit;
		CorrespondingCollider.GetGroundHit(out CorrespondingGroundHit);
		if (Mathf.Abs(CorrespondingGroundHit.sidewaysSlip) > 50 && SlipPrefab)
		    {
		        Instantiate(SlipPrefab, CorrespondingGroundHit.point, Quaternion.identity);
		    }
		}
}
