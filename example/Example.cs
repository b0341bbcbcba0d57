// The host's part: the scene list, each scene's objects with their fields wired as the scene would
// set them, and a loop that reads one command a line, runs a frame and prints one state line.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Reflection;
using UnityEngine;

public static class Example
{
	/// <summary>
	/// Build sets this to the driving scene's jCar and resets it to null for every other scene, so
	/// a car command on a menu throws and Main reports it.
	/// </summary>
	public static jCar car;
	/// <summary>
	/// Build clears this first, matching Engine.Frame, which clears all objects before each build.
	/// </summary>
	static List<GameObject> ui = new List<GameObject> ();

	/// <summary>
	/// Prints the state after the first frame, then one line per input line until end of input or
	/// until Application.Quit sets the flag. A missing argument, bad number or absent car throws
	/// inside Run; if that happens before the frame loop, no frame runs for that command.
	/// </summary>
	public static void Main ()
	{
		Start ();
		Console.WriteLine (State ());
		string line;
		while (!Application.quit && (line = Console.ReadLine ()) != null) {
			try {
				Console.WriteLine (Run (line));
			}
			catch (Exception) {
				Console.WriteLine ("cannot run here: " + line);
			}
		}
	}

	public static void Start ()
	{
		// Engine.Start does not reset this static counter, so it is zeroed here to begin each run
		// with no ads.
		AdsManager.Instance.interstitials = 0;
		// Index 0 is mainmenu, 1 is levelMenu, and 2 to 11 are scene1 to scene10; Engine.Start
		// loads index 0 and builds it in its first frame.
		string[] scenes = new[] { "mainmenu", "levelMenu" }.Concat (Enumerable.Range (1, 10).Select (i => "scene" + i)).ToArray ();
		Engine.Start (scenes, Build);
	}

	// A panel or button, listed in the state line while active.
	static GameObject Ui (string name, bool active)
	{
		GameObject o = new GameObject (name);
		o.SetActive (active);
		ui.Add (o);
		return o;
	}

	static Transform Child (string name, Transform parent, float x, float y, float z)
	{
		GameObject o = new GameObject (name);
		o.transform.parent = parent;
		o.transform.localPosition = new Vector3 (x, y, z);
		return o.transform;
	}

	/// <summary>
	/// Engine.Frame calls this once it has cleared all objects for a load. levelMenu builds
	/// nothing, and mainmenu builds its menu and then returns at the scene check.
	/// </summary>
	static void Build (string scene)
	{
		ui.Clear ();
		car = null;
		if (scene == "mainmenu") {
			GameObject m = new GameObject ("mainmenu");
			m.AddComponent<AudioSource> ();
			mainmenu menu = m.AddComponent<mainmenu> ();
			menu.quitdialog = Ui ("quitdialog", false);
			menu.strtbtn = Ui ("strtbtn", true);
			menu.soundOn = Ui ("soundOn", true);
			menu.soundOff = Ui ("soundOff", false);
			menu.morebtn = Ui ("morebtn", true);
			menu.bubbleClick = new AudioClip ();
		}
		if (!scene.StartsWith ("scene"))
			return;
		GameObject steer = Ui ("steer", true);
		// Direction treats this position as the wheel's centre in screen pixels, so touches are
		// measured from (150, 150).
		steer.transform.position = new Vector3 (150, 150, 0);
		GameObject pausebtn = Ui ("pausebtn", true);
		GameObject gameover = Ui ("gameover", false);
		pause p = new GameObject ("pause").AddComponent<pause> ();
		p.pausepanel = Ui ("pausepanel", false);
		p.pauseButton = pausebtn;
		p.steeringg = steer;

		GameObject c = new GameObject ("car");
		c.transform.position = new Vector3 (0, 0, -1000);
		c.AddComponent<Rigidbody> ();
		c.AddComponent<AudioSource> ();
		car = c.AddComponent<jCar> ();
		// Engine.objects keeps creation order and Wheels scans it in that order, so colliders on
		// these children come back front right, front left, back right, back left.
		car.wheelFR = Child ("wheelFR", c.transform, 0.8f, 0, 1.3f);
		car.wheelFL = Child ("wheelFL", c.transform, -0.8f, 0, 1.3f);
		car.wheelBR = Child ("wheelBR", c.transform, 0.8f, 0, -1.3f);
		car.wheelBL = Child ("wheelBL", c.transform, -0.8f, 0, -1.3f);
		car.centerOfMassObject = Child ("centerOfMass", c.transform, 0, -0.3f, 0);
		car.direksiyon = steer.AddComponent<Direction> ();
		car.checkForActive = steer;
		finishScript f = c.AddComponent<finishScript> ();
		f.gamecomp = Ui ("gamecomp", false);
		f.steerr = steer;
		f.pausebtn = pausebtn;
		gameOver g = c.AddComponent<gameOver> ();
		g.gameover = gameover;
		g.steerr = steer;
		g.pausebtn = pausebtn;
		olta o = c.AddComponent<olta> ();
		o.gmeover = gameover;
		o.steerr = steer;
		o.pausebtn = pausebtn;
		vites v = new GameObject ("vites").AddComponent<vites> ();
		v.ileri = new Texture2D (50, 100);
		v.geri = new Texture2D (50, 100);
		v.car = car;
		v.vitesstyle = new GUIStyle ();
	}

	// The car's wheel colliders, front right, front left, back right, back left.
	public static WheelCollider[] Wheels ()
	{
		return Engine.objects.Select (o => o.GetComponent<WheelCollider> ()).Where (w => w != null).ToArray ();
	}

	static float F (string s)
	{
		// Invariant culture keeps the decimal separator a dot whatever the machine's locale; bad
		// text throws FormatException.
		return float.Parse (s, CultureInfo.InvariantCulture);
	}

	public static string Run (string line)
	{
		string[] a = line.Split (' ');
		int frames = 1;
		switch (a[0]) {
		case "esc": Engine.Press (KeyCode.Escape); break;
		case "touch": Engine.Touch (F (a[1]), F (a[2])); break;
		case "release": Engine.Release (); break;
		case "gas": car.speed = F (a[1]); break;
		case "brake": car.brakeButton = a[1] == "1"; break;
		case "wheels": foreach (WheelCollider w in Wheels ()) w.rpm = F (a[1]); break;
		case "velocity": car.rigidbody.velocity = new Vector3 (F (a[1]), F (a[2]), F (a[3])); break;
		case "flip": car.transform.up = new Vector3 (0, -1, 0); break;
		case "hit": Engine.Collide (car.gameObject, new GameObject (a[1])); break;
		// Seconds become frames of fixedDeltaTime: wait 1 gives 50 frames, wait 0.98 gives 49, and
		// wait 0 runs none.
		case "wait": frames = (int)Math.Round (F (a[1]) / Time.fixedDeltaTime); break;
		case "load": Application.LoadLevel (a[1]); break;
		default:
			// A button's OnClick: the public method of that name on a script in the scene.
			MonoBehaviour s = Engine.objects.SelectMany (o => o.components.OfType<MonoBehaviour> ())
				.FirstOrDefault (b => b.GetType ().GetMethod (a[0], BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly) != null);
			// The search takes the first match in object order and includes inactive objects;
			// DeclaredOnly keeps inherited members such as MonoBehaviour.Invoke from matching. A
			// method that needs parameters throws on the null argument list, which Main reports.
			if (s == null)
				return "unknown command: " + line;
			s.GetType ().GetMethod (a[0]).Invoke (s, null);
			break;
		}
		for (int i = 0; i < frames; i++)
			Engine.Frame ();
		return State ();
	}

	static string State ()
	{
		string s = string.Format (CultureInfo.InvariantCulture, "level={0} timeScale={1} volume={2} audioPaused={3} shown={4}", Application.loadedLevelName,
			Time.timeScale, AudioListener.volume, AudioListener.pause, string.Join (",", ui.Where (o => o.active).Select (o => o.name)));
		// w[0] is the front-right wheel, and the car part appears only in a scene with colliders.
		// Adding 0f to steerAngle turns a negative zero into positive zero, so it prints as 0.
		WheelCollider[] w = Wheels ();
		if (car != null && w.Length > 0)
			s += string.Format (CultureInfo.InvariantCulture, " gear={0} rpm={1:0} torque={2:0.#} brake={3:0} steer={4:0.#} speed={5:0.#} distance={6:0.#} engine={7}",
				car.CurrentGear, car.MotorRPM, w[0].motorTorque, w[0].brakeTorque, w[0].steerAngle + 0f, car.CurrentSpeed, car.TotalDistance, car.MotorRunning ? "on" : "off");
		return s + " ads=" + AdsManager.Instance.interstitials;
	}
}
