// A stand-in for Unity's engine: vectors, rotations, colours and numbers.
using System;

namespace UnityEngine
{
	public struct Vector2
	{
		public float x, y;

		public Vector2(float x, float y){
			this.x=x;
			this.y=y;
		}
	}

	public struct Vector3
	{
		public float x, y, z;
		public static Vector3 zero{get{return new Vector3(0,0,0);}}
		public float magnitude{get{return (float)Math.Sqrt(x*x+y*y+z*z);}}

		public Vector3(float x, float y, float z){
			this.x=x;
			this.y=y;
			this.z=z;
		}

		public static Vector3 operator +(Vector3 a, Vector3 b){return new Vector3(a.x+b.x, a.y+b.y, a.z+b.z);}
		public static Vector3 operator -(Vector3 a, Vector3 b){return new Vector3(a.x-b.x, a.y-b.y, a.z-b.z);}
		public static Vector3 operator -(Vector3 a){return new Vector3(-a.x, -a.y, -a.z);}
		public static Vector3 operator *(Vector3 a, float d){return new Vector3(a.x*d, a.y*d, a.z*d);}
		public static Vector3 operator /(Vector3 a, float d){return new Vector3(a.x/d, a.y/d, a.z/d);}

		/// <summary>
		/// Up to two decimals with trailing zeros dropped, as in (0, 0, 100); Unity pads each part
		/// to a fixed count of decimals.
		/// </summary>
		public override string ToString(){
			return string.Format("({0:0.##}, {1:0.##}, {2:0.##})", x, y, z);
		}
	}

	public struct Quaternion
	{
		public float x, y, z, w;
		public static Quaternion identity{get{return new Quaternion(0,0,0,1);}}

		public Quaternion(float x, float y, float z, float w){
			this.x=x;
			this.y=y;
			this.z=z;
			this.w=w;
		}

		// Rotates about z, then x, then y, by degrees.
		public static Quaternion Euler(float x, float y, float z){
			return Axis(0,1,0,y)*Axis(1,0,0,x)*Axis(0,0,1,z);
		}

		private static Quaternion Axis(float ax, float ay, float az, float degrees){
			float half=degrees*Mathf.Deg2Rad/2, s=(float)Math.Sin(half);
			return new Quaternion(ax*s, ay*s, az*s, (float)Math.Cos(half));
		}

		public static Quaternion Inverse(Quaternion q){
			return new Quaternion(-q.x, -q.y, -q.z, q.w);
		}

		public static Quaternion operator *(Quaternion a, Quaternion b){
			return new Quaternion(a.w*b.x+a.x*b.w+a.y*b.z-a.z*b.y, a.w*b.y-a.x*b.z+a.y*b.w+a.z*b.x,
				a.w*b.z+a.x*b.y-a.y*b.x+a.z*b.w, a.w*b.w-a.x*b.x-a.y*b.y-a.z*b.z);
		}

		public static Vector3 operator *(Quaternion q, Vector3 v){
			Quaternion r=q*new Quaternion(v.x, v.y, v.z, 0)*Inverse(q);
			return new Vector3(r.x, r.y, r.z);
		}
	}

	public struct Color
	{
		public float r, g, b, a;
		public static Color yellow{get{return new Color(1,1,0,1);}}

		public Color(float r, float g, float b, float a){
			this.r=r;
			this.g=g;
			this.b=b;
			this.a=a;
		}

		/// <summary>
		/// Plain numbers, as in RGBA(1, 1, 0, 1); Unity prints each channel with three decimals.
		/// </summary>
		public override string ToString(){
			return string.Format("RGBA({0}, {1}, {2}, {3})", r, g, b, a);
		}
	}

	public struct Rect
	{
		public float x, y, width, height;

		public Rect(float x, float y, float width, float height){
			this.x=x;
			this.y=y;
			this.width=width;
			this.height=height;
		}

		public bool Contains(Vector2 point){
			return point.x>=x && point.x<x+width && point.y>=y && point.y<y+height;
		}
	}

	public static class Mathf
	{
		public const float Deg2Rad=(float)(Math.PI/180);

		public static float Abs(float f){return Math.Abs(f);}
		public static int FloorToInt(float f){return (int)Math.Floor(f);}
	}

	public static class Random
	{
		private static System.Random random=new System.Random();

		// The upper bound is excluded.
		public static int Range(int min, int max){
			return random.Next(min, max);
		}
	}
}
