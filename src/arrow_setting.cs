/*
 * A settings arrow that, depending on btn, steps the lap count between 1 and 5 or the difficulty
 * between 0 and 2, shows the new value and saves it at once under "total_laps_1" or "difficulty".
 * The counters are static, so every arrow instance acts on the same values, and Start reloads them
 * from PlayerPrefs. Touch only highlights the button and plays the click. The step itself runs on
 * mouse-up, which has no platform check.
 */
using UnityEngine;

[System.Serializable]
public class arrow_setting : MonoBehaviour
{
	
	public Texture2D normal_texture;
	public Texture2D selectr_texture;
	public AudioClip btn_sound;
	public Arrow_setting btn=Arrow_setting.next_laps;
	
	public static int no_laps;
	
	public static int no_difficulty=0;
	
	private int total_laps;
	private string[] string_difficulty={"Normal","Medium","Difficult"};
	private int abc;
	 public GUIText text_laps;
	
	 public GUIText text_difficulty;
	
	public virtual void Start(){
	
	
	// Defaults to 1 lap when nothing is saved; Positioncheck reads the same key when a race
	// starts.
	no_laps=PlayerPrefs.GetInt("total_laps_1",1);
	
	
	// A missing key reads as 0, which is "Normal"; the stored value must be 0 to 2 to index the
	// names.
	no_difficulty=PlayerPrefs.GetInt("difficulty");
	
	text_difficulty.text=""+string_difficulty[no_difficulty];
	
	
	text_laps.text=""+no_laps;
	
	
	}
	
		
	public virtual void play_btn_sound(){
		if(PlayerPrefs.GetInt("sound")==1){
			audio.PlayOneShot(btn_sound);
		}
	}
	 public virtual void Update () {
		  
	   		if(Input.touchCount>0)
			{
				for(int i=0;i<Input.touchCount;i++)
				{ 
						Touch touch = Input.GetTouch(i);
						
			
					if(touch.phase==TouchPhase.Began)
					{  
						if(guiTexture.HitTest(touch.position))
						{
							guiTexture.texture=selectr_texture;
							play_btn_sound();
							
						}
					}
	
					if(touch.phase==TouchPhase.Ended)
						{  
							// An ended touch only resets the texture here and triggers no step.
							guiTexture.texture=normal_texture;
						}  
				}
			}
		
		if(btn==Arrow_setting.next_laps)
		{
			if(IsMobile()==true)
			{
				if(Input.GetKeyDown(KeyCode.Escape))
					{
						Application.LoadLevel("mainmenu");
					}
			}
		}
		}
	
	
	public virtual void OnMouseEnter()
	{
		if(IsMobile()==false)
		{
			guiTexture.texture=selectr_texture;
		}
	}
	
	public virtual void OnMouseExit()
	{
		if(IsMobile()==false)
		{
		guiTexture.texture=normal_texture;
		}
	}
	
	public virtual void OnMouseUp()
	{
		
		ActionUp();
		
	}
	
	public virtual void ActionUp()
	{
		switch(btn)
		{
				case Arrow_setting.next_laps:
					// At most 5 laps; pressing at 5 saves 5 again.
					if(no_laps<5)
					{
						no_laps+=1;
					}
					text_laps.text=""+no_laps;
					PlayerPrefs.SetInt("total_laps_1",no_laps);
				
				break;
				
				case Arrow_setting.back_laps:
						if(no_laps>1)
						{
						no_laps-=1;
						}
					
					text_laps.text=""+no_laps;
					PlayerPrefs.SetInt("total_laps_1",no_laps);
				
				break;
					
				case Arrow_setting.next_difficulty:
					
					// The difficulty stays within the three names, so "Difficult" is the top step.
					if(no_difficulty<2)
					{
						no_difficulty+=1;
					}
					text_difficulty.text=""+string_difficulty[no_difficulty];
					PlayerPrefs.SetInt("difficulty",no_difficulty);
				
				break;
				
				case Arrow_setting.back_difficulty:
						if(no_difficulty>0)
						{
						no_difficulty-=1;
						}
					text_difficulty.text=""+string_difficulty[no_difficulty];	
					PlayerPrefs.SetInt("difficulty",no_difficulty);
				
				break;
							
			}
		
		}
		
		
		public virtual bool IsMobile(){
		return Application.platform == RuntimePlatform.Android;
	}
}
