/*
 * A next or back arrow button for the car shop, used by touch on Android and by mouse elsewhere.
 * All arrows share the static portion_no index, so either arrow moves the one shown car and stores
 * it as "finalcar". If that car is unlocked under shop_type plus the index, it is also stored as
 * "currentcar". The lock, buy, play and price objects and both arrows are shown or hidden to
 * match, and Escape on a Next arrow on Android returns to the main menu.
 */
using UnityEngine;

[System.Serializable]
public class arrow_cars : MonoBehaviour
{
	
	
	
	
	public Texture2D normal_texture;
	public Texture2D selectr_texture;
	public AudioClip btn_sound;
	public Arrow btn=Arrow.Next;
	
	/// <summary>
	/// Shared by every arrow instance; Start resets it to 0, so browsing begins at the first car.
	/// </summary>
	public static int portion_no=0;

		public GameObject lock_g;
		public GameObject buy_g;
		public GameObject play_g;
	public GUITexture gui_price;
	public GUITexture gui_cars;
	public Texture2D[] tex_price;
	public Texture2D[] tex_cars;
	
	public string shop_type;
	
	public int  current_car;
	private int abc;
	
	public GUITexture gui_next;
	
	public GUITexture gui_back;
	
	public static int total_level_unlock=10;
	
	
	public virtual void Start(){
		portion_no=0;
		
		gui_back.active=false;
		// Car 0 is always marked as owned, so the first car can always be played.
		PlayerPrefs.SetInt(shop_type+0,1);
		
		PlayerPrefs.SetInt("is_car_buyed"+0,1);
		PlayerPrefs.SetInt("finalcar",portion_no);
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
						// A press highlights the button and plays the click; the action runs only
						// when a touch ends over the button.
						if(guiTexture.HitTest(touch.position))
						{
							guiTexture.texture=selectr_texture;
							play_btn_sound();
							
						}
					}
	
					if(touch.phase==TouchPhase.Ended)
						{  
						if(guiTexture.HitTest(touch.position))
						{
							
							ActionUp();
						
						}
							// Every ended touch restores the normal texture, wherever it ended.
							guiTexture.texture=normal_texture;
						}  
				}
			}
		
		if(btn==Arrow.Next)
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
		if(IsMobile()==false)
		{
		ActionUp();
		}
	}
	
	public virtual void ActionUp()
	{
		switch(btn)
		{
				case Arrow.Next:
				// Held at the last car: with 4 car textures the index stops at 3.
				if(portion_no<tex_cars.Length-1)
				{
				portion_no+=1;
				}
				
		
				break;
				
				case Arrow.Back:
							if(portion_no>0)
							{
							portion_no-=1;
							}
				
				break;
		
			}
	
		PlayerPrefs.SetInt("finalcar",portion_no);
				Debug.Log("finalcar   ="+PlayerPrefs.GetInt("finalcar"));
			
		
		// The key is shop_type with the index appended; only a stored 1 counts as unlocked, and a
		// missing key reads as 0.
		if(PlayerPrefs.GetInt(shop_type+portion_no)==1)
			{
				PlayerPrefs.SetInt("currentcar",portion_no);
				lock_g.active=false;
				
				
				
			
					gui_price.active=false;
					buy_g.active=false;
					play_g.active=true;
				
			}
				else
				{
				play_g.active=false;
				lock_g.active=true;
				
					
				
					gui_price.active=true;
					buy_g.active=true;
				
				
				}
				// tex_price needs at least as many entries as tex_cars.
				gui_cars.texture=tex_cars[portion_no];
				gui_price.texture=tex_price[portion_no];
				
				// Back is hidden on the first car and Next on the last; with a single car, index 0
				// matches first, so Next stays visible.
				if(portion_no==0)
				{
				gui_next.active=true;
				gui_back.active=false;
				}else if(portion_no==tex_cars.Length-1)
				{
				gui_next.active=false;
				gui_back.active=true;
				}
				else
				{
				gui_next.active=true;
				gui_back.active=true;
				}
		
		}	
		
		public virtual bool IsMobile(){
				return Application.platform == RuntimePlatform.Android;
			}
		
}
