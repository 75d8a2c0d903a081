// A stand-in for Unity's engine: sound, body, looks, GUI, wheels, physics and gizmos.
// The host sets what the physics would report: a wheel's rpm and ground hit, a body's velocity.
namespace UnityEngine
{
	public class AudioClip : Object
	{
	}

	public class Texture2D : Object
	{
	}

	public class AudioSource : Component
	{
		public bool isPlaying;
		public float pitch=1;

		public void Play(){isPlaying=true;}
		public void Stop(){isPlaying=false;}
		/// <summary>
		/// Only logs the clip's name; Unity plays the sound.
		/// </summary>
		public void PlayOneShot(AudioClip clip){Debug.Log("PlayOneShot "+clip.name);}
	}

	public class Rigidbody : Component
	{
		public Vector3 centerOfMass, velocity;
		public float drag;

		public void Sleep(){velocity=Vector3.zero;}
	}

	public class Material
	{
		public Color color=new Color(1,1,1,1);
	}

	public class Renderer : Component
	{
		public Material material=new Material();
	}

	public class GUIText : Component
	{
		public string text="";
	}

	public class GUITexture : Component
	{
		public Texture2D texture;
		public Rect pixelInset;

		public bool HitTest(Vector2 screenPosition){return pixelInset.Contains(screenPosition);}
	}

	public class Collider : Component
	{
	}

	public struct WheelHit
	{
		public float sidewaysSlip;
		public Vector3 point;
	}

	public class WheelCollider : Collider
	{
		public Vector3 center;
		public float radius, suspensionDistance, motorTorque, steerAngle, rpm;
		public WheelHit groundHit;

		/// <summary>
		/// Always reports ground contact, returning the hit the host set; Unity returns false while
		/// the wheel is off the ground.
		/// </summary>
		public bool GetGroundHit(out WheelHit hit){
			hit=groundHit;
			return true;
		}
	}

	public struct RaycastHit
	{
		public Vector3 point;
	}

	public static class Physics
	{
		// The ground is the plane y = 0.
		public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo, float distance){
			Vector3 d=direction/direction.magnitude;
			float t=-origin.y/d.y;
			hitInfo=new RaycastHit{point=origin+d*t};
			return t>=0 && t<=distance;
		}
	}

	public static class Gizmos
	{
		public static Color color;

		public static void DrawSphere(Vector3 center, float radius){
			Debug.Log("sphere at "+center+" radius "+radius+" "+color);
		}
	}
}
