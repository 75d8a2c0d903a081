// A stand-in for Unity's engine: objects, components and transforms.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public class Object
	{
		public string name;

		public static implicit operator bool(Object o){
			return o!=null;
		}

		/// <summary>
		/// Copies only the original's own components, as shallow member copies, and not its
		/// children; Unity copies the whole hierarchy.
		/// </summary>
		public static Object Instantiate(Object original, Vector3 position, Quaternion rotation){
			GameObject g=(GameObject)original;
			GameObject copy=new GameObject(g.name+"(Clone)");
			copy.transform.position=position;
			copy.transform.rotation=rotation;
			foreach(Component c in g.components){
				if(!(c is Transform)){
					Component k=(Component)c.MemberwiseClone();
					k.gameObject=copy;
					copy.components.Add(k);
				}
			}
			Debug.Log("Instantiate "+copy.name+" at "+position);
			return copy;
		}
	}

	public class GameObject : Object
	{
		public bool active=true;
		public List<Component> components=new List<Component>();
		public Transform transform;

		public GameObject(string name){
			this.name=name;
			transform=AddComponent<Transform>();
		}

		public T AddComponent<T>() where T : Component, new(){
			T c=new T();
			c.gameObject=this;
			components.Add(c);
			return c;
		}

		public T GetComponent<T>() where T : Component{
			return components.OfType<T>().FirstOrDefault();
		}

		/// <summary>
		/// Includes inactive objects; Unity's overload that takes only a type skips them.
		/// </summary>
		public Component[] GetComponentsInChildren(Type type){
			List<Component> found=components.Where(type.IsInstanceOfType).ToList();
			foreach(Transform child in transform){
				found.AddRange(child.gameObject.GetComponentsInChildren(type));
			}
			return found.ToArray();
		}

		// Calls the method of that name on each component that has one, as Unity does.
		public void SendMessage(string methodName, object value=null){
			foreach(Component c in components.ToArray()){
				MethodInfo m=c.GetType().GetMethod(methodName, BindingFlags.Public|BindingFlags.NonPublic|BindingFlags.Instance);
				if(m!=null){
					m.Invoke(c, m.GetParameters().Length==0?null:new object[]{value});
				}
			}
		}
	}

	public class Component : Object
	{
		public GameObject gameObject;
		public Transform transform{get{return gameObject.transform;}}
		public bool active{get{return gameObject.active;} set{gameObject.active=value;}}
		public AudioSource audio{get{return gameObject.GetComponent<AudioSource>();}}
		public Rigidbody rigidbody{get{return gameObject.GetComponent<Rigidbody>();}}
		public Renderer renderer{get{return gameObject.GetComponent<Renderer>();}}
		public GUITexture guiTexture{get{return gameObject.GetComponent<GUITexture>();}}
	}

	public class MonoBehaviour : Component
	{
	}

	public class Transform : Component, IEnumerable
	{
		private Transform parentTransform;
		private List<Transform> children=new List<Transform>();
		public Vector3 localPosition;
		public Quaternion localRotation=Quaternion.identity;

		public Transform parent{
			get{return parentTransform;}
			// Keeps the child's local position, so its world position moves with the new parent;
			// Unity keeps the world position.
			set{
				if(parentTransform!=null) parentTransform.children.Remove(this);
				parentTransform=value;
				if(value!=null) value.children.Add(this);
			}
		}
		public Vector3 position{
			get{return parent==null?localPosition:parent.TransformPoint(localPosition);}
			set{localPosition=parent==null?value:parent.InverseTransformPoint(value);}
		}
		public Quaternion rotation{
			get{return parent==null?localRotation:parent.rotation*localRotation;}
			set{localRotation=parent==null?value:Quaternion.Inverse(parent.rotation)*value;}
		}
		public Vector3 up{get{return rotation*new Vector3(0,1,0);}}

		public Vector3 TransformPoint(Vector3 point){
			return position+rotation*point;
		}

		public Vector3 InverseTransformPoint(Vector3 point){
			return Quaternion.Inverse(rotation)*(point-position);
		}

		public IEnumerator GetEnumerator(){
			return children.GetEnumerator();
		}
	}
}
