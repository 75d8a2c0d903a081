// A stand-in for Unity's engine: time, input, screen, platform, log and saved preferences.
// The host sets the input for a frame.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public static class Time
	{
		public static float timeScale=1;
		public static float frameTime=0.02f;
		/// <summary>
		/// A fixed 0.02 s per frame scaled by timeScale; Unity measures the real frame.
		/// </summary>
		public static float deltaTime{get{return frameTime*timeScale;}}
	}

	public enum TouchPhase { Began, Moved, Stationary, Ended, Canceled }

	public enum KeyCode { Escape }

	public struct Touch
	{
		public TouchPhase phase;
		public Vector2 position;
	}

	public static class Input
	{
		public static Touch[] touches=new Touch[0];
		public static Dictionary<string,float> axes=new Dictionary<string,float>();
		public static HashSet<KeyCode> keysDown=new HashSet<KeyCode>();
		public static Vector3 acceleration;
		public static int touchCount{get{return touches.Length;}}

		public static Touch GetTouch(int index){return touches[index];}
		public static float GetAxis(string axisName){return axes.GetValueOrDefault(axisName);}
		public static bool GetKeyDown(KeyCode key){return keysDown.Contains(key);}
	}

	public static class Screen
	{
		public static int width=800;
	}

	public enum RuntimePlatform { LinuxPlayer, Android }

	public static class Application
	{
		public static RuntimePlatform platform=RuntimePlatform.LinuxPlayer;

		/// <summary>
		/// Only logs the name; Unity loads the scene.
		/// </summary>
		public static void LoadLevel(string name){
			Debug.Log("LoadLevel "+name);
		}
	}

	public static class Debug
	{
		public static void Log(object message){
			Console.WriteLine(message);
		}
	}

	// Kept in memory for the run.
	public static class PlayerPrefs
	{
		public static SortedDictionary<string,int> values=new SortedDictionary<string,int>();

		public static int GetInt(string key, int defaultValue=0){return values.GetValueOrDefault(key, defaultValue);}
		public static void SetInt(string key, int value){values[key]=value;}
	}
}
