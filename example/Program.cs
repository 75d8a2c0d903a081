// The start: a short host in Unity's place. It builds a scene in code from the game's scripts, calls
// Start on its active objects, then runs one command a line from standard input (see README).
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public class Program
{
	/// <summary>
	/// The first argument names the scene and the rest go to Load. With no argument, args[0] throws
	/// before any input is read, outside the try. The loop ends when ReadLine returns null at the
	/// end of the input.
	/// </summary>
	public static void Main(string[] args){
		Scene scene=Scene.Load(args[0], args.Skip(1).ToArray());
		string line;
		while((line=Console.ReadLine())!=null){
			try{
				scene.Run(line);
			}catch(Exception e){
				// SendMessage calls scripts through reflection, and Invoke wraps whatever a script
				// throws in a TargetInvocationException, so the inner message is the one that
				// explains it. A failing command is reported, and the loop goes on to the next
				// line.
				Console.WriteLine("error: "+(e.InnerException??e).Message);
			}
		}
	}
}

public class Scene
{
	/// <summary>
	/// Every object the scene builds, in creation order. Send, Find and Print walk this list, so
	/// that order decides whose Update runs first and the order of the printed lines.
	/// </summary>
	public List<GameObject> objects=new List<GameObject>();
	static Texture2D normal=Tex("button"), select=Tex("button_down");
	static AudioClip click=new AudioClip{name="click"};

	// KEY=VALUE goes into PlayerPrefs; android sets the platform.
	public static Scene Load(string name, params string[] args){
		// Engine state sits in static fields that outlive a scene, so each load resets prefs, time
		// scale, input and platform before applying its own arguments. The tests load many scenes
		// in one process.
		PlayerPrefs.values.Clear();
		Time.timeScale=1;
		Input.touches=new Touch[0];
		Input.keysDown.Clear();
		Input.axes.Clear();
		Input.acceleration=Vector3.zero;
		Application.platform=RuntimePlatform.LinuxPlayer;
		foreach(string a in args){
			// Only a split into exactly two parts counts as a pref: "total_laps_1=2" stores 2
			// under total_laps_1. A value that is not an integer throws FormatException, and
			// "a=b=c" or any word but android is ignored.
			string[] kv=a.Split('=');
			if(kv.Length==2) PlayerPrefs.SetInt(kv[0], int.Parse(kv[1]));
			else if(a=="android") Application.platform=RuntimePlatform.Android;
		}
		Scene s=name=="race"?Race():name=="cars"?Cars():name=="settings"?Settings():null;
		if(s==null) throw new ArgumentException("no scene "+name);
		// Start goes out only after prefs and platform are set, so scripts can read them there.
		// Objects created inactive, such as the car bodies and the pause window, get no Start.
		s.Send("Start");
		return s;
	}

	/// <summary>
	/// The player is added first, so in each frame its components update before every other
	/// object's. Its components run in the order added: body, sound, car, checkpoint, position.
	/// </summary>
	public static Scene Race(){
		Scene s=new Scene();
		GameObject player=s.Add("player");
		player.transform.position=new Vector3(0,0.5f,0);
		player.AddComponent<Rigidbody>();
		player.AddComponent<AudioSource>();
		PlayerCa car=player.AddComponent<PlayerCa>();
		CarCheckpoint checkpoint=player.AddComponent<CarCheckpoint>();
		Positioncheck position=player.AddComponent<Positioncheck>();
		// Only these two wheel colliders are children of the player, so Run's rpm and slip
		// commands reach exactly two wheels.
		car.FrontLeftWheel=s.Wheel("FrontLeftWheel", "wheelFL", player, -1);
		car.FrontRightWheel=s.Wheel("FrontRightWheel", "wheelFR", player, 1);
		car.GearRatio=new float[]{4, 3, 2, 1.5f, 1};
		car.tex_race=new Texture2D[]{Tex("race"), Tex("race_down")};
		car.tex_break=new Texture2D[]{Tex("break"), Tex("break_down")};
		car.gui_race=s.Add("gui_race").AddComponent<GUITexture>();
		car.gui_race.texture=car.tex_race[0];
		car.gui_break=s.Add("gui_break").AddComponent<GUITexture>();
		car.gui_break.texture=car.tex_break[0];
		car.guit_Time=s.Text("Time");
		car.guit_speed=s.Text("speed");
		car.guit_doller=s.Text("doller");
		car.guit_Tab=s.Text("Tab");
		// These start inactive and so get no Start or Update; the tests expect the car script to
		// show the one named by the currentcar pref.
		car.activecar=new GameObject[]{s.Add("car0", false), s.Add("car1", false), s.Add("car2", false)};
		car.window_Pause=s.Add("window_Pause", false);
		checkpoint.Wrong_direction=s.Add("Wrong_direction", false);
		GameObject points=s.Add("checkpoints");
		points.AddComponent<DrawWaypointGizmos_Script>();
		checkpoint.checkPoints=points.transform;
		// Checkpoints 1 to 4 sit at z 25, 50, 75 and 100 under a parent at the origin, so their
		// world and local positions agree.
		for(int i=1;i<=4;i++){
			GameObject p=s.Add("checkpoint"+i);
			p.transform.parent=points.transform;
			p.transform.position=new Vector3(0,0,25*i);
			p.AddComponent<Renderer>();
			p.AddComponent<Collider>();
			p.AddComponent<DrawWaypoints>();
		}
		position.enemy_check_points=new ckp_enemy[4];
		for(int i=0;i<4;i++) position.enemy_check_points[i]=s.Add("enemy"+(i+1)).AddComponent<ckp_enemy>();
		s.Add("gameover").AddComponent<Gameover>().enemy_check_points=position.enemy_check_points;
		s.Add("startsetting").AddComponent<startsetting>();
		GameObject music=s.Add("music");
		music.AddComponent<AudioSource>();
		music.AddComponent<Backmuc>();
		position.position_check=s.Text("position");
		position.Text_name=new GUIText[5];
		position.Text_time=new GUIText[5];
		for(int i=0;i<5;i++){
			position.Text_name[i]=s.Text("name"+(i+1));
			position.Text_time[i]=s.Text("time"+(i+1));
		}
		position.name_player[3]="Player";
		return s;
	}

	public static Scene Cars(){
		Scene s=new Scene();
		Texture2D[] cars={Tex("car0"), Tex("car1"), Tex("car2")}, prices={Tex("price0"), Tex("price1"), Tex("price2")};
		GameObject locked=s.Add("lock", false), buy=s.Add("buy", false), play=s.Add("play");
		GUITexture price=s.Add("price", false).AddComponent<GUITexture>(), picture=s.Add("car").AddComponent<GUITexture>();
		price.texture=prices[0];
		picture.texture=cars[0];
		// Next sits at x 600 and back at x 100. Only back is given a direction; next keeps the btn
		// the component starts with.
		arrow_cars next=s.Button("next", 600).AddComponent<arrow_cars>(), back=s.Button("back", 100).AddComponent<arrow_cars>();
		back.btn=Arrow.Back;
		// Both arrows share every target, including each other's GUITexture through gui_next and
		// gui_back, so either can hide or show the other at the ends of the list.
		foreach(arrow_cars a in new[]{next, back}){
			a.normal_texture=normal;
			a.selectr_texture=select;
			a.btn_sound=click;
			a.lock_g=locked;
			a.buy_g=buy;
			a.play_g=play;
			a.gui_price=price;
			a.gui_cars=picture;
			a.tex_price=prices;
			a.tex_cars=cars;
			a.shop_type="car";
			a.gui_next=next.guiTexture;
			a.gui_back=back.guiTexture;
		}
		return s;
	}

	public static Scene Settings(){
		Scene s=new Scene();
		GUIText laps=s.Text("laps"), difficulty=s.Text("difficulty");
		// One button per Arrow_setting value at x 100+150*index: next_laps at 100, back_laps at
		// 250, next_difficulty at 400, back_difficulty at 550.
		foreach(Arrow_setting btn in Enum.GetValues(typeof(Arrow_setting))){
			arrow_setting a=s.Button(btn.ToString(), 100+150*(int)btn).AddComponent<arrow_setting>();
			a.btn=btn;
			a.normal_texture=normal;
			a.selectr_texture=select;
			a.btn_sound=click;
			a.text_laps=laps;
			a.text_difficulty=difficulty;
		}
		return s;
	}

	static Texture2D Tex(string name){
		return new Texture2D{name=name};
	}

	GameObject Add(string name, bool active=true){
		GameObject g=new GameObject(name);
		g.active=active;
		objects.Add(g);
		return g;
	}

	GUIText Text(string name){
		return Add(name).AddComponent<GUIText>();
	}

	// A button 100 x 50 pixels wide at x, 20 pixels from the bottom of the screen.
	GameObject Button(string name, float x){
		// The AudioSource plays the button's click. With x 600, the inset covers x from 600 to 700
		// and y from 20 to 70, so a touch at (650, 40) hits it.
		GameObject g=Add(name);
		g.AddComponent<AudioSource>();
		GUITexture t=g.AddComponent<GUITexture>();
		t.texture=normal;
		t.pixelInset=new Rect(x, 20, 100, 50);
		return g;
	}

	// A front wheel's collider 1.5 ahead of the car's centre, and the visual wheel that follows it.
	WheelCollider Wheel(string name, string visual, GameObject car, float x){
		// The parent is set before the position, so the setter stores the offset from the car:
		// with the car at (0, 0.5, 0), the left wheel lands at (-1, 0.5, 1.5). The visual wheel is
		// a separate top-level object. Its skid prefab never joins objects, so it gets no messages
		// and is not printed.
		GameObject g=Add(name);
		g.transform.parent=car.transform;
		g.transform.position=car.transform.TransformPoint(new Vector3(x, 0, 1.5f));
		WheelCollider c=g.AddComponent<WheelCollider>();
		c.radius=0.4f;
		c.suspensionDistance=0.2f;
		WheelAlignment_Script w=Add(visual).AddComponent<WheelAlignment_Script>();
		w.CorrespondingCollider=c;
		w.SlipPrefab=new GameObject("skid");
		return c;
	}

	/// <summary>
	/// Returns null for an unknown name. The commands that take a name use the result directly, so
	/// a bad name ends in a NullReferenceException that Main reports.
	/// </summary>
	public GameObject Find(string name){
		return objects.FirstOrDefault(g=>g.name==name);
	}

	void Send(string method, object value=null){
		foreach(GameObject g in objects){
			if(g.active) g.SendMessage(method, value);
		}
	}

	// N frames: input held through them, a key down on the first only; then touches and keys clear.
	public void Frames(int n){
		for(int i=0;i<n;i++){
			Send("Update");
			Input.keysDown.Clear();
		}
		Input.touches=new Touch[0];
	}

	public void Run(string line){
		// Empty entries are dropped, so extra spaces do nothing and a blank line is ignored. A
		// missing argument throws IndexOutOfRangeException and a bad number throws
		// FormatException; Main reports both.
		string[] w=line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
		if(w.Length==0) return;
		GameObject player=Find("player");
		WheelCollider[] wheels=player==null?new WheelCollider[0]:player.GetComponentsInChildren(typeof(WheelCollider)).Cast<WheelCollider>().ToArray();
		switch(w[0]){
			case "frames": Frames(int.Parse(w[1])); Console.Write(Print()); break;
			// Touches are appended, so several touch lines before one frames command make a
			// multi-touch frame. The phase must match a TouchPhase name exactly, such as Began.
			case "touch": Input.touches=Input.touches.Append(new Touch{position=new Vector2(float.Parse(w[1]), float.Parse(w[2])), phase=Enum.Parse<TouchPhase>(w[3])}).ToArray(); break;
			case "key": Input.keysDown.Add(Enum.Parse<KeyCode>(w[1])); break;
			case "axis": Input.axes[w[1]]=float.Parse(w[2]); break;
			case "tilt": Input.acceleration=new Vector3(float.Parse(w[1]), 0, 0); break;
			case "hover": Mouse(w[1], "OnMouseEnter"); break;
			case "leave": Mouse(w[1], "OnMouseExit"); break;
			case "click": Mouse(w[1], "OnMouseUp"); break;
			case "rpm": foreach(WheelCollider c in wheels) c.rpm=float.Parse(w[1]); break;
			// The ground hit is put straight below each wheel at y 0, e.g. (-1, 0, 1.5) for the
			// left wheel of a car still at its start.
			case "slip": foreach(WheelCollider c in wheels) c.groundHit=new WheelHit{sidewaysSlip=float.Parse(w[1]), point=c.transform.position-new Vector3(0, c.transform.position.y, 0)}; break;
			case "speed": player.GetComponent<Rigidbody>().velocity=player.transform.rotation*new Vector3(0, 0, float.Parse(w[1])); break;
			case "move":
				player.transform.position=new Vector3(float.Parse(w[1]), float.Parse(w[2]), float.Parse(w[3]));
				player.transform.rotation=Quaternion.Euler(0, float.Parse(w[4]), 0);
				break;
			// "pass player 2" sends OnTriggerEnter with checkpoint2's Collider to the player's
			// scripts, even when the player is inactive.
			case "pass": Find(w[1]).SendMessage("OnTriggerEnter", Find("checkpoint"+w[2]).GetComponent<Collider>()); break;
			case "send": Find(w[1]).SendMessage(w[2]); break;
			case "gizmos": foreach(GameObject g in objects) g.SendMessage("OnDrawGizmos"); break;
			default: Console.WriteLine("unknown command: "+line); break;
		}
	}

	void Mouse(string name, string method){
		GameObject g=Find(name);
		if(g.active) g.SendMessage(method);
	}

	/// <summary>
	/// A GUIText line looks the same whether its object is shown or hidden; only texture lines
	/// carry the hidden mark.
	/// </summary>
	public string Print(){
		List<string> lines=new List<string>();
		foreach(GameObject g in objects){
			GUIText text=g.GetComponent<GUIText>();
			GUITexture texture=g.GetComponent<GUITexture>();
			if(text!=null) lines.Add(g.name+": "+text.text);
			if(texture!=null) lines.Add(g.name+": "+texture.texture.name+(g.active?"":" (hidden)"));
		}
		lines.Add("shown: "+string.Join(" ", objects.Where(g=>g.active && !g.GetComponent<GUIText>() && !g.GetComponent<GUITexture>()).Select(g=>g.name)));
		GameObject player=Find("player");
		// The car, sound, wheel and checkpoint lines need the race scene's player, music and wheel
		// objects, so the other scenes skip them.
		if(player!=null){
			PlayerCa car=player.GetComponent<PlayerCa>();
			lines.Add("torque: "+car.FrontLeftWheel.motorTorque+" "+car.FrontRightWheel.motorTorque+"  steer: "+car.FrontLeftWheel.steerAngle+" "+car.FrontRightWheel.steerAngle+"  gear: "+car.CurrentGear);
			lines.Add("engine: pitch "+car.audio.pitch+(car.audio.isPlaying?" playing":" stopped")+"  music: "+(Find("music").GetComponent<AudioSource>().isPlaying?"playing":"stopped"));
			lines.Add("body: drag "+car.rigidbody.drag+"  speed "+car.rigidbody.velocity.magnitude);
			lines.Add("wheels: "+Find("wheelFL").transform.position+" "+Find("wheelFR").transform.position);
			lines.Add("checkpoints: "+string.Join(" ", player.GetComponent<CarCheckpoint>().checkPointArray.Select(t=>t.renderer.material.color.a)));
			lines.Add("timeScale: "+Time.timeScale);
		}
		lines.Add("prefs: "+string.Join(" ", PlayerPrefs.values.Select(p=>p.Key+"="+p.Value)));
		return string.Join("\n", lines)+"\n\n";
	}
}
