/*
 * xUnit tests that drive the game only through Example.Run's text commands and then read engine
 * statics: the loaded level, which named objects are active, Time.timeScale, AudioListener,
 * PlayerPrefs and the stub's ad count. The constructor restarts the engine, so each test begins at
 * the main menu with empty preferences. Level loads a scene and returns the car Build made, and
 * Shown asks GameObject.Find, which returns only objects active in the hierarchy.
 */
using System.Linq;
using UnityEngine;
using Xunit;

// The tests share the engine's static state.
[assembly: CollectionBehavior (DisableTestParallelization = true)]

public class GameTests
{
	/// <summary>
	/// xUnit builds a new instance for each test, so Example.Start runs before every one.
	/// </summary>
	public GameTests ()
	{
		Example.Start ();
	}

	static void Run (string line)
	{
		Example.Run (line);
	}

	static bool Shown (string name)
	{
		return GameObject.Find (name) != null;
	}

	/// <summary>
	/// The load runs one frame, in which Build makes the scene; for a menu scene the car returned
	/// is null.
	/// </summary>
	static jCar Level (string scene)
	{
		Run ("load " + scene);
		return Example.car;
	}

	static int Ads { get { return AdsManager.Instance.interstitials; } }

	[Fact]
	public void StartButtonLoadsLevelMenuWithClick ()
	{
		AudioSource audio = GameObject.Find ("mainmenu").GetComponent<AudioSource> ();
		Run ("start");
		Assert.Equal ("levelMenu", Application.loadedLevelName);
		Assert.NotNull (audio.lastOneShot);
	}

	[Fact]
	public void SoundOffIsSavedAndAppliedWhenTheMenuStartsAgain ()
	{
		// PlayerPrefs survive a level load, since only Engine.Start clears them, so the reloaded
		// menu shows the saved sound setting.
		Run ("soundOnButtonMethod");
		Assert.Equal (0, AudioListener.volume);
		Run ("load mainmenu");
		Assert.True (Shown ("soundOff"));
		Assert.False (Shown ("soundOn"));
		Run ("soundOffButtonMethod");
		Assert.Equal (1, AudioListener.volume);
		Assert.Equal ("on", PlayerPrefs.GetString ("isVolume"));
		Assert.True (Shown ("soundOn"));
		Assert.False (Shown ("soundOff"));
	}

	[Fact]
	public void EscapeTogglesQuitDialogNoClosesYesQuits ()
	{
		Run ("esc");
		Assert.True (Shown ("quitdialog"));
		Assert.False (Shown ("strtbtn") || Shown ("soundOn") || Shown ("morebtn"));
		Run ("esc");
		Assert.False (Shown ("quitdialog"));
		Run ("esc");
		Run ("no");
		Assert.False (Shown ("quitdialog"));
		Assert.True (Shown ("strtbtn") && Shown ("soundOn") && !Shown ("soundOff") && Shown ("morebtn"));
		Run ("esc");
		Assert.False (Application.quit);
		Run ("yes");
		Assert.True (Application.quit);
	}

	[Fact]
	public void MoreGamesOpensTheStorePage ()
	{
		Run ("moregames");
		Assert.StartsWith ("https://play.google.com/store/", Application.openedURL);
	}

	[Fact]
	public void GasDrivesFrontWheelsShiftsUpAndRunsTheEngineSound ()
	{
		jCar car = Level ("scene1");
		Run ("gas 1");
		WheelCollider[] w = Example.Wheels ();
		Assert.True (w[0].motorTorque > 0 && w[1].motorTorque > 0);
		Assert.Equal (0, w[2].motorTorque);
		Assert.False (car.MotorRunning);
		Run ("wheels 600");
		// gas 0 and wheels 0 run one frame each, then wait 1.4 is 70 frames and wait 4 is 200
		// more. The engine must still run about 1.4 s after the gas is off and be off within about
		// 5.4 s.
		Run ("wait 1");
		Assert.True (car.MotorRunning);
		Assert.Equal (2, car.CurrentGear);
		Run ("gas 0");
		Run ("wheels 0");
		Run ("wait 1.4");
		Assert.True (car.MotorRunning);
		Run ("wait 4");
		Assert.False (car.MotorRunning);
	}

	[Fact]
	public void NegativeGasInFirstGearReversesAndBrakeButtonBrakes ()
	{
		jCar car = Level ("scene1");
		Run ("gas -1");
		Assert.Equal (0, car.CurrentGear);
		Assert.True (Example.Wheels ()[0].motorTorque < 0);
		Assert.Equal (0, Example.Wheels ()[3].brakeTorque);
		Run ("brake 1");
		Assert.All (Example.Wheels (), w => Assert.Equal (car.brakeTorque, w.brakeTorque));
	}

	[Fact]
	public void TractorGetsFrontAndBackRadii ()
	{
		System.Action<string> build = Engine.build;
		// The wrapped builder sets the tractor fields inside the load frame, before that frame
		// calls the car's Start.
		Engine.build = scene => { build (scene); Example.car.isTractor = true; Example.car.BackWheelRadius = 2; };
		Level ("scene1");
		Assert.Equal (new[] { 1.5f, 1.5f, 2, 2 }, Example.Wheels ().Select (w => w.radius));
	}

	[Fact]
	public void DistanceCountsWheelTurnsInMetres ()
	{
		jCar car = Level ("scene1");
		Run ("wheels 600");
		Run ("wait 0.98");
		// The wheels line runs one frame and wait 0.98 rounds to 49, so the wheels turn at 600 rpm
		// for 50 frames of 0.02 s, one second. That is 10 turns, and 10 × 2π × 0.25 m ≈ 15.71 m
		// with the radius the expected value uses.
		Assert.Equal (600 / 60f * 2 * Mathf.PI * 0.25f, car.TotalDistance, 0.01f);
	}

	[Fact]
	public void QuarterTurnOfTheWheelSteersLeftAndReturnsWhenReleased ()
	{
		Level ("scene1");
		// With the centre at (150, 150), the first touch lands 50 pixels right, within radius 100,
		// so the wheel is grabbed at 0°. The move to (150, 200) is at 90°, turning it a quarter
		// counter-clockwise, half of maxAngle 180; the test expects -15 on the front wheels only.
		Run ("touch 200 150");
		Run ("touch 150 200");
		Run ("wait 0.02");
		WheelCollider[] w = Example.Wheels ();
		Assert.Equal (-15, w[0].steerAngle, 0.01f);
		Assert.Equal (-15, w[1].steerAngle, 0.01f);
		Assert.Equal (0, w[2].steerAngle);
		Run ("release");
		Run ("wait 1");
		Assert.Equal (0, w[0].steerAngle);
		// This touch is 250 pixels from the centre, beyond radius 100, so the wheel is not grabbed
		// and the drag turns nothing.
		Run ("touch 400 150");
		Run ("touch 150 400");
		Run ("wait 0.02");
		Assert.Equal (0, w[0].steerAngle);
	}

	[Fact]
	public void GearButtonFlipsGeriAndTextureAndGeriMakesTorqueNegative ()
	{
		jCar car = Level ("scene1");
		vites v = GameObject.Find ("vites").GetComponent<vites> ();
		Assert.Same (v.ileri, v.vitesstyle.normal.background);
		Run ("touch 850 400");
		Assert.True (car.geri);
		Assert.Same (v.geri, v.vitesstyle.normal.background);
		Run ("wait 0.1");
		Assert.True (Example.Wheels ()[0].motorTorque < 0);
		// Touches need a release between them, because Touch on a held pointer is a move and sets
		// no press for GUI.Button.
		Run ("release");
		Run ("touch 850 400");
		Assert.False (car.geri);
		Assert.Same (v.ileri, v.vitesstyle.normal.background);
	}

	[Fact]
	public void PastTheLineTheNextSceneIsUnlockedAndThePanelFollows ()
	{
		Level ("scene1").transform.position = new Vector3 (0, 0, -400);
		// wait 0.7 is 35 frames and wait 0.2 ten more; the next scene is unlocked before the panel
		// appears.
		Run ("wait 0.7");
		Assert.Equal (1, PlayerPrefs.GetInt ("sahne2"));
		Assert.False (Shown ("gamecomp"));
		Run ("wait 0.2");
		Assert.True (Shown ("gamecomp"));
		Assert.Equal (0, Time.timeScale);
		Assert.True (AudioListener.pause);
		Assert.False (Shown ("steer") || Shown ("pausebtn"));
		Assert.Equal (1, Ads);
		Run ("next2");
		Assert.Equal ("scene2", Application.loadedLevelName);
		Assert.Equal (1, Time.timeScale);
		Assert.False (AudioListener.pause);
	}

	[Fact]
	public void FinishLinesFollowEachScene ()
	{
		Level ("scene10").transform.position = new Vector3 (0, 0, 4999);
		Run ("wait 1");
		Assert.True (Shown ("gamecomp"));
		// scene10 is the last in the list, so its line shows the panel but sets no sahne key.
		Assert.All (Enumerable.Range (1, 11), i => Assert.Equal (0, PlayerPrefs.GetInt ("sahne" + i)));
		Run ("next10");
		Level ("scene3").transform.position = new Vector3 (0, 0, 5000);
		Run ("wait 0.02");
		Assert.Equal (0, PlayerPrefs.GetInt ("sahne4"));
		Example.car.transform.position = new Vector3 (-221, 0, -1000);
		Run ("wait 0.02");
		Assert.Equal (1, PlayerPrefs.GetInt ("sahne4"));
		Level ("scene8").transform.position = new Vector3 (0, 0, 441);
		Run ("wait 0.02");
		Assert.Equal (0, PlayerPrefs.GetInt ("sahne9"));
		Example.car.transform.position = new Vector3 (0, 229, 441);
		Run ("wait 0.02");
		Assert.Equal (1, PlayerPrefs.GetInt ("sahne9"));
	}

	[Fact]
	public void OnlyEngelEndsTheRunAndItsPanelRestartsOrLeaves ()
	{
		Level ("scene2");
		// A collision with an object of any other name leaves the run going.
		Run ("hit tree");
		Assert.False (Shown ("gameover"));
		Run ("hit engel");
		Assert.True (Shown ("gameover"));
		Assert.Equal (0, Time.timeScale);
		Assert.Equal (1, Ads);
		Run ("restrt");
		Assert.Equal ("scene2", Application.loadedLevelName);
		Assert.Equal (1, Time.timeScale);
		Assert.False (Shown ("gameover"));
		Run ("hit engel");
		Run ("menu");
		Assert.Equal ("mainmenu", Application.loadedLevelName);
		Assert.Equal (1, Time.timeScale);
	}

	[Fact]
	public void FlippedCarAsksOneAdAtOnceAndEndsHalfASecondLater ()
	{
		Level ("scene1");
		Run ("flip");
		Assert.Equal (1, Ads);
		// The ad is counted in the flip's own frame. The panel stays hidden through 20 frames and
		// appears within 10 more, still with one ad.
		Run ("wait 0.4");
		Assert.False (Shown ("gameover"));
		Run ("wait 0.2");
		Assert.True (Shown ("gameover"));
		Assert.Equal (0, Time.timeScale);
		Assert.Equal (1, Ads);
		Run ("restrt");
		Assert.False (AudioListener.pause || AudioListener.volume == 0);
	}

	[Fact]
	public void EscapeAndPauseButtonPauseAndThePanelButtonsWork ()
	{
		Level ("scene1");
		Run ("esc");
		Assert.Equal (0, Time.timeScale);
		Assert.True (Shown ("pausepanel"));
		Assert.False (Shown ("steer"));
		Assert.Equal (1, Ads);
		Run ("esc");
		Assert.Equal (1, Time.timeScale);
		Assert.False (Shown ("pausepanel"));
		Assert.True (Shown ("steer") && Shown ("pausebtn"));
		// The pause button's method is called by its name as written, and each opening of the
		// pause panel adds one ad.
		Run ("showPasuepanel");
		Assert.Equal (0, Time.timeScale);
		Assert.True (Shown ("pausepanel"));
		Assert.Equal (2, Ads);
		Run ("resumeButton");
		Assert.Equal (1, Time.timeScale);
		Assert.False (Shown ("pausepanel"));
		Run ("showPasuepanel");
		Run ("restartButton");
		Assert.Equal ("scene1", Application.loadedLevelName);
		Assert.Equal (1, Time.timeScale);
		Run ("showPasuepanel");
		Run ("manuButton");
		Assert.Equal ("mainmenu", Application.loadedLevelName);
		Assert.False (AudioListener.pause);
	}
}
