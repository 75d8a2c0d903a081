/*
 * Drives the player car with a race clock and speed readout, touch or keyboard throttle, tilt or
 * keyboard steering, automatic gear choice and engine pitch. Nothing moves until
 * startsetting.is_game_start is true; until then the rigidbody is put to sleep each frame. Timer
 * and is_gameover are static so the result script can read the elapsed time and mark the race
 * finished. Settings come from PlayerPrefs: the chosen car, sound, tilt sensitivity and a
 * "simulation" mode in which the car accelerates by default and a left-half touch brakes.
 */
using UnityEngine;

[System.Serializable]
public class PlayerCa : MonoBehaviour
{
	public WheelCollider FrontLeftWheel;

 
	public WheelCollider FrontRightWheel;
 
	public GUITexture  gui_race;
	public GUITexture  gui_break;
	
	public Texture2D[] tex_race;
	public Texture2D[] tex_break;
	
	
  
	public float[] GearRatio;
	public int CurrentGear;
	
 
	public float EngineTorque = 600.0f;
	public float MaxEngineRPM = 3000.0f;
	public float MinEngineRPM = 1000.0f;
	private float EngineRPM = 0.0f;
	public Vector3 dir=Vector3.zero;
	int AccelerateVal=40;
	
	public float  value1;
	
	public GUIText  guit_Time ;
	public GUIText  guit_doller ;
	public GUIText  guit_speed ;
	public GUIText  guit_Tab ;
	int  seconds ;
	int  minutes ;
	
	
	/// <summary>
	/// Seconds since the race started, advanced only after the game has started; Start resets it.
	/// </summary>
	public static float Timer;
	private string str_time=string.Empty;
	private int Total_times=120;
	public int Total_timer=120;

	public Transform centreofmarks;
	public GameObject[] activecar;
	public static bool is_gameover;
	public GameObject window_Pause;

	public virtual void Start (){
		Timer=0;
		is_gameover=false;
		
		
		// Setting the centre of mass to y = -1.5 puts it below the body, so the car is less likely
		// to tip in turns.
		Vector3 centreOfMass=rigidbody.centerOfMass;
		centreOfMass.y = -1.5f ;
		rigidbody.centerOfMass = centreOfMass;
	// Integer arithmetic: a saved 50 gives 10 + 1000/100 = 20, a saved 0 gives 10 and a saved 100
	// gives 30.
	AccelerateVal=10+(20*PlayerPrefs.GetInt("accelrometer")/100);
		Debug.Log("acceleroatementer   = "+AccelerateVal);
		
		// The saved index picks which car model in activecar is shown, so it must lie within the
		// array.
		activecar[PlayerPrefs.GetInt("currentcar")].active=true;
		musciconoff();
		if(PlayerPrefs.GetInt("simulation")==1){
			value1=1.5f;
		}
		if(PlayerPrefs.GetInt("simulation")==1){
			gui_race.active=false;
		}
		
		
	}
	
	public virtual void stopengine(){
	
	 audio.Stop();
	
	}
	
	public virtual void musciconoff (){
		if(PlayerPrefs.GetInt("sound")==1){
			audio.Play();
		}else {audio.Stop();}
	}
	
	public virtual void Update (){
		
		if(startsetting.is_game_start==false){
			rigidbody.Sleep();
		}else{
		
		
		Timer += Time.deltaTime;
			// Counts down from Total_times: after 30.5 s, 120 - 30.5 truncates to 89.
			Total_timer =(int)(Total_times-Timer);
		// A Timer of 75.4 gives 15 seconds and 1 minute, shown as "01:15".
		seconds= (int)(Timer %60);
		minutes =(int)(Timer/60);
		
		str_time=string.Format("{0:00}:{1:00}", minutes, seconds);
		
		guit_Time.text="Time         : " +str_time;
		
		
		// Shows the floored velocity magnitude, which is in world units per second.
		guit_speed.text="Km/h        : " + Mathf.FloorToInt (rigidbody.velocity.magnitude);
		if(PlayerPrefs.GetInt("simulation")==0){
			if (Input.touchCount > 0 )
				{
					for(int i=0;i<Input.touches.Length;i++)
					{
					
						if (Input.touches[i].phase == TouchPhase.Moved||Input.touches[i].phase==TouchPhase.Stationary)
						{
							// Holding on the left half gives negative torque and the right half
							// positive; a touch exactly on the midline leaves value1 unchanged.
							if (Input.touches[i].position.x <Screen.width/2){
							value1=-1.5f;
							gui_race.texture=tex_race[0];
							gui_break.texture=tex_break[1];
							}else if(Input.touches[i].position.x >Screen.width/2){
							value1=1.5f;
							 gui_race.texture=tex_race[1];
							 gui_break.texture=tex_break[0];
							}
							
						}else{
						
						// Any other phase (Began, Ended, Canceled) leaves a near-zero throttle
						// rather than none.
						value1=0.005f;
						
						gui_race.texture=tex_race[0];
						gui_break.texture=tex_break[0];
						}
						// Torque is set once per touch, so with several touches the last one in
						// the list decides; e.g. 600 / ratio 2 * 1.5 = 450.
						FrontLeftWheel.motorTorque = EngineTorque / GearRatio[CurrentGear]*value1;
						FrontRightWheel.motorTorque = EngineTorque / GearRatio[CurrentGear]*value1;
					}
				}
				
				
			}else{
			if (Input.touchCount > 0 )
				{
					for(int j=0;j<Input.touches.Length;j++)
					{
					
						if (Input.touches[j].phase == TouchPhase.Moved||Input.touches[j].phase==TouchPhase.Stationary)
						{
						gui_race.active=false;
							if (Input.touches[j].position.x <Screen.width/2){
							value1=-1.5f;
							gui_break.texture=tex_break[1];
							} 
							
						}else{
						
						// In simulation mode a touch that is not held accelerates, holding on the
						// left brakes, and holding on the right keeps the previous value.
						value1=1.5f;
						
						gui_break.texture=tex_break[0];
						}
						FrontLeftWheel.motorTorque = EngineTorque / GearRatio[CurrentGear]*value1;
						FrontRightWheel.motorTorque = EngineTorque / GearRatio[CurrentGear]*value1;
					}
				}
			}
		
			// Drag grows with speed: at 50 units per second it is 0.2.
			rigidbody.drag = (rigidbody.velocity.magnitude /250);
			// The mean front-wheel rpm times the current gear ratio, so a higher ratio means more
			// engine rpm at the same wheel speed.
			EngineRPM = (FrontLeftWheel.rpm + FrontRightWheel.rpm) / 2 * (GearRatio[CurrentGear]) ;
 
			ShiftGears ();

			// Pitch runs from 1 at rest to a cap of 2 at MaxEngineRPM or above; 1500 of 3000 gives
			// 1.5.
			audio.pitch = Mathf.Abs(EngineRPM /MaxEngineRPM) + 1.0f;
 
			if (audio.pitch > 2.0f)
			audio.pitch = 2.0f ;
			
			// On platforms other than Android the keyboard axes replace the touch torque set
			// above, and steering is held to ±10 degrees.
			if(IsMobile()==false) { 
				FrontLeftWheel.motorTorque = EngineTorque / GearRatio[CurrentGear]*Input.GetAxis("Vertical");
	
				FrontRightWheel.motorTorque = EngineTorque / GearRatio[CurrentGear]*Input.GetAxis("Vertical");
		
				FrontLeftWheel.steerAngle=10*Input.GetAxis("Horizontal");
		

			FrontRightWheel.steerAngle=10*Input.GetAxis("Horizontal");		
		  }

		    if (IsMobile())
			{
				// The x tilt is scaled by AccelerateVal here and again below and by half the frame
				// time, so the steering angle varies with frame rate.
				dir.x = Input.acceleration.x * AccelerateVal * Time.deltaTime/2;
			FrontLeftWheel.steerAngle=AccelerateVal*dir.x;
			
			FrontRightWheel.steerAngle=AccelerateVal*dir.x;
			}
			
			// Escape shows the pause window and freezes time by setting timeScale to 0.
			if(Input.GetKeyDown(KeyCode.Escape)){
			window_Pause.active=true;
			Time.timeScale=0;
			}
		}
	}
	
	 /// <summary>
	 /// At or above the maximum rpm this picks the lowest gear that keeps the left wheel's rpm
	 /// times its ratio below the maximum. At or below the minimum it picks the highest gear that
	 /// stays above. If no gear fits, the current gear stays. Example: wheel at 1000 rpm, ratios
	 /// {4, 2, 1}, max 3000 gives 4000 for index 0 and 2000 for index 1, so gear 1 is chosen.
	 /// </summary>
	 public virtual void ShiftGears () {
	  
	 
	    if (EngineRPM >= MaxEngineRPM) {
	        int AppropriateGear = CurrentGear;
	 
	        for (int i = 0; i < GearRatio.Length; i ++)
	        {
	            if (FrontLeftWheel.rpm * GearRatio[i] < MaxEngineRPM) 
	            {
	                AppropriateGear = i;
	                break;
	            }
	        }

	      CurrentGear = AppropriateGear;
	    }


	    if (EngineRPM <= MinEngineRPM) {
	        int AppropriateGear = CurrentGear;

	        for (int j = GearRatio.Length-1; j >= 0; j --)
	        {
	            if (FrontLeftWheel.rpm * GearRatio[j] > MinEngineRPM) 
	            {
	                AppropriateGear= j;
	                break;
	            }
	        }
	   
	      CurrentGear = AppropriateGear;
	    }
	  }
	  
	   /// <summary>
	   /// Only Android counts as mobile; every other platform takes the keyboard and mouse
	   /// branches.
	   /// </summary>
	   public virtual bool IsMobile(){
	return Application.platform == RuntimePlatform.Android;
	}
}
