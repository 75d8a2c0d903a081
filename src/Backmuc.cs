/*
 * Plays or stops the attached audio source, first from the saved "Music" setting at start and
 * afterwards through the two public switches.
 */
using UnityEngine;

[System.Serializable]
public class Backmuc : MonoBehaviour
{
	
	
	public virtual void  Start (){musciconoff();}
	
	public virtual void  Update (){
	}
	public virtual void  musciconoff (){
		// Only a stored 1 plays; a missing key reads as 0 and stops.
		if(PlayerPrefs.GetInt("Music")==1){
			audio.Play();
		}else {audio.Stop();}
	}
	
	public virtual void  musicon (){
	
	audio.Play();
	Debug.Log("sound   on");
	}
	public virtual void  musicoff (){
	audio.Stop();
	Debug.Log("sound   off");
	}
}
