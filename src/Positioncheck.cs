/*
 * Ranks the player during the race and builds the result table when the race ends. After the
 * start, each frame counts the enemies whose checkpoint total is at least the player's to give a
 * position. Once CarCheckpoint.currentLap reaches the chosen laps, it flags PlayerCa.is_gameover,
 * saves the player's time and calls setscore. setscore freezes time, fills five rows of names and
 * times around the player's place, and adds that place's prize to the saved money total.
 */
using UnityEngine;

[System.Serializable]
public class Positioncheck : MonoBehaviour
{
	
	
	
	public ckp_enemy[] enemy_check_points;
	
	public GUIText position_check;
	private int total_laps;	
	private int position_holder;
	/// <summary>
	/// Only the first four names can be picked, since the random picks in setscore range over 0 to
	/// 3.
	/// </summary>
	private string[] name_enemy={"Marten","Sameul","Anderson ","James","Thomeson"};
	public string[] name_player={"","","",""};
	
	public GUIText[] Text_name ;
	public GUIText[] Text_time ;
	/// <summary>
	/// Prize for each finishing place, first to fifth.
	/// </summary>
	private int[] doller={1000,800,500,300,200};
	
	public virtual void Start(){
	
	// The lap count chosen in the settings, 1 when it was never saved.
	PlayerPrefs.SetInt("total_laps",PlayerPrefs.GetInt("total_laps_1",1));
		total_laps=PlayerPrefs.GetInt("total_laps");
	
	
	}
	
	public virtual void Update (){
	if(startsetting.is_game_start==false){
			rigidbody.Sleep();
	}else{
		check_positon();
		// The race ends once the chosen laps are done: the player's time is saved and the results shown.
		if(CarCheckpoint.currentLap>=total_laps && PlayerCa.is_gameover==false){
			PlayerCa.is_gameover=true;
			PlayerPrefs.SetInt("timers_player",(int)PlayerCa.Timer);
			setscore();
		}
	}
	
	
	
	}
	
	public virtual void check_positon(){
		// Ties count against the player: an enemy with the same checkpoint total is placed ahead.
		position_holder=1;
		for (int i=0; i<enemy_check_points.Length; i++ ) {
			if(enemy_check_points[i].ch_points >= CarCheckpoint.ch_checkpoints){
					position_holder++;
			}
		}
		position_check.text=""+position_holder;
	
	}
	
	public virtual void setscore(){
	
		Time.timeScale=0;
		int count=0;
		
		
		// Four distinct enemy indexes from 0 to 3 in random order; each later slot is redrawn
		// until it differs from the slots before it.
		int[] rand1={Random.Range(0,4),Random.Range(0,4),Random.Range(0,4),Random.Range(0,4),0};
	while (rand1[0]==rand1[1])
        rand1[1] = Random.Range(0,4);

        while (rand1[2]==rand1[0] || rand1[2]==rand1[1])
        rand1[2]= Random.Range(0,4);

        while (rand1[3]==rand1[0] || rand1[3]==rand1[1] || rand1[3]==rand1[2])
        rand1[3]= Random.Range(0,4);

		
		string[] string_player={"","","","",""};
		
	    string[] string_time={"0","0","0","0","0"};
		
		
		int z=0;
		// Walks places 1 to 5, putting the player's name at position_holder and the shuffled
		// enemies in the other places; position_holder must lie between 1 and 5.
		for(int j=1;j<=5;j++){
		
					if(j!=position_holder){
						Debug.Log(name_enemy[rand1[count]]);
						Debug.Log("lenth =  "+string_player.Length);
						Debug.Log("rand1[p_enemy] =  "+rand1[count]);
						Debug.Log("p_enemy =  "+count);
						string_player[z]=name_enemy[rand1[count]];
						count++;
						z++;
						}else{
						Debug.Log(name_player[3]);
						string_player[z]=name_player[3];
						z++;
						}
		  }
				  
		
		
		
		
		
		int[] total_time=new int[7];
		
		
		
		
		// Only the player's row gets a prize label; the other rows keep "0".
		total_time[position_holder-1]=PlayerPrefs.GetInt("timers_player");
		string_time[position_holder-1]=doller[position_holder-1]+"$";
		
		int it_time=1;
		
		
		
		  // Cars ahead get earlier times that grow with distance. If the player is 3rd in 200 s,
		  // place 2 gets 200 minus 10 or 11, and place 1 gets 200 minus 15 to 17.
		  for(int u=position_holder;u>=1;u--){
		  		if(u!=position_holder)
		  	  	{
		  	  		total_time[u-1]=PlayerPrefs.GetInt("timers_player")- Random.Range(it_time*5,it_time*6);
		  	  	}
		  	  	it_time++;
		  }
		  
		  it_time=1;
		  
		 // Cars behind get later times: the next place adds 10 to 19 s, the one after 20 to 39 s,
		 // and so on.
		 for(int u=position_holder+1;u<=5;u++){
		  		if(u!=position_holder)
		  	  	{
		  	  		
		  	  		total_time[u-1]=PlayerPrefs.GetInt("timers_player")+ Random.Range(it_time*10,it_time*20);
		  	  	}
		  	  	 it_time++;
		  }
		  
		 // The prize is added to the stored money total, which carries across races.
		 int total_doller=PlayerPrefs.GetInt("total_doller");
		 total_doller=total_doller+doller[position_holder-1];
		PlayerPrefs.SetInt("total_doller",total_doller);
		
	
		  for(int l=0;l<5;l++){ 
		  	Text_name[l].text=(l+1)+" "+string_player[l];
		  	// Times are shown as mm:ss through integer division, so 135 becomes "02:15".
		  	Text_time[l].text=string.Format("{0:00}:{1:00}",total_time[l]/60,total_time[l]%60)+"    "+string_time[l];
		  	
		  }
		
	}
}
