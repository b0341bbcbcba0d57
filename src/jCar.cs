using System;
using UnityEngine;

	public enum JWheelDrive
	{
		Front,
		Back,
		All
	}

	/// <summary>
	/// Car physics built on WheelColliders that are created at runtime, one per wheel transform.
	/// </summary>
	public class jCar : MonoBehaviour
	{
		public GameObject checkForActive; // car will not respond to inputs until this gameobject is active, car will default to active if none given
	
		private Vector3 ilkpozisyon;
		public bool geri;
		// a simple car physics implement
		public Transform wheelFR;
		public Transform wheelFL;
		public Transform wheelBR;
		public Transform wheelBL;
		public Direction direksiyon;
		private float totaldist;
		private float rpmtodist;
		public bool isTractor;
		
	
		public bool brakeButton;
		private class WheelData
		{
			public Transform transform;
			public GameObject go;
			public WheelCollider col;
			public Vector3 startPos;
			public float rotation;
			public float maxSteer;
			public bool motor;
		}
	
	
		/// <summary>
		/// Makes a child GameObject with a WheelCollider at the wheel's position. It throws if the
		/// wheel is unassigned, so all four wheel transforms must be set before Start.
		/// </summary>
		private WheelData SetWheelParams(Transform wheel, float maxSteer, bool motor)
		{
		
			if (wheel == null)
			{
				throw new Exception("wheel not connected to script!");
			}
		
			WheelData data = new WheelData();
		
			GameObject WCgo = new GameObject("WheelCollider");
		
			WCgo.transform.parent = transform;
		
			WCgo.transform.position = wheel.position;
		
			WheelCollider collider = (WheelCollider)WCgo.AddComponent(typeof(WheelCollider));
			collider.motorTorque = 0;
		
			data.transform = wheel;
			data.go = WCgo;
			data.col = collider;
			// This is the local position of the collider object. The visual wheel drops to this
			// height minus suspensionDistance when it has no ground hit.
			data.startPos = WCgo.transform.localPosition;
			data.maxSteer = maxSteer;
			data.motor = motor;
		
			return data;
		
		
		}

		public float CurrentSpeed
		{
			// Converts m/s to km/h, so 10 m/s reads as 36.
			get { return rigidbody.velocity.magnitude* 3.6f; }
		}
	
		public int CurrentGear
		{
			get { return currentGear; }
		}
		public float MotorRPM
		{
			get { return motorRPM; }
		}

		public bool MotorRunning
		{
			get { return audioSource.isPlaying; }
		}

		public float TotalDistance
		{
			get { return totaldist; }
		}

		void Start()
		{
			// Keeps the device screen from dimming while driving.
			Screen.sleepTimeout = SleepTimeout.NeverSleep;
		
			// set up wheel colliders
		
			wheels = new WheelData[4];
		
		
			bool isFrontDrive = (wheelDrive == JWheelDrive.Front || wheelDrive == JWheelDrive.All);
			bool isBackDrive = (wheelDrive == JWheelDrive.Back || wheelDrive == JWheelDrive.All);
		
			wheels[0] = SetWheelParams(wheelFR, maxSteerAngle, isFrontDrive);
			wheels[1] = SetWheelParams(wheelFL, maxSteerAngle, isFrontDrive);
			// Back wheels get a maxSteer of 0, so their steerAngle always stays 0.
			wheels[2] = SetWheelParams(wheelBR, 0.0f, isBackDrive);
			wheels[3] = SetWheelParams(wheelBL, 0.0f, isBackDrive);
		
		
			if (isTractor) {
				for (int i =0; i < 4;i++){
		
					WheelData wd = wheels [i];
		
					WheelCollider  col = wd.col;
		
					col.suspensionDistance = suspensionDistance;
					JointSpring spring = col.suspensionSpring;
					spring.spring = springs; 
					spring.damper = dampers; 
					col.suspensionSpring = spring;
		
					// Indices 2 and 3 are the back wheels, following the order set above.
					if (i >= 2)
											col.radius = BackWheelRadius;
					else
											col.radius = FrontWheelRadius;
		
					col.mass = wheelWeight;
		
					WheelFrictionCurve fwd = col.forwardFriction;
					fwd.asymptoteValue = 5000; 
					fwd.extremumSlip = 2.0f;
					fwd.asymptoteSlip = 20.0f;
					fwd.stiffness = fwdStiffness;
					col.forwardFriction = fwd;
		
					WheelFrictionCurve swy = col.sidewaysFriction;
		
					swy.asymptoteValue = 7500;
					swy.asymptoteSlip = 2.0f;

					swy.stiffness = swyStiffness;
					col.sidewaysFriction = swy;
		
				}
		
			}
		
		
			else {
		
				foreach (WheelData wd in wheels)
				{
										WheelCollider col = wd.col;
		
										col.suspensionDistance = suspensionDistance;
										JointSpring spring = col.suspensionSpring;
										spring.spring = springs;
										spring.damper = dampers;
										col.suspensionSpring = spring;
		
										col.radius = wheelRadius;
										col.mass = wheelWeight;
		
										WheelFrictionCurve fwd = col.forwardFriction;
										fwd.asymptoteValue = 5000;
										fwd.extremumSlip = 2.0f;
										fwd.asymptoteSlip = 20.0f;
										fwd.stiffness = fwdStiffness;
										col.forwardFriction = fwd;
		
										WheelFrictionCurve swy = col.sidewaysFriction;
										swy.asymptoteValue = 7500;
										swy.asymptoteSlip = 2.0f;
                                        swy.extremumValue = 9000000;

										swy.stiffness = swyStiffness;
										col.sidewaysFriction = swy;
				}	
		
		
			}
		
			// One turn of a driven wheel covers 2·pi·radius; rpm is turns a minute.
			rpmtodist = 2.0f * Mathf.PI * wheels[isFrontDrive ? 0 : 2].col.radius / 60.0f;

			rigidbody.centerOfMass += shiftCentre;
		
		
			audioSource = (AudioSource)GetComponent(typeof(AudioSource));
		
			if (audioSource == null)
			{
				Debug.Log ("No audio source, add one to the car with looping engine noise (but can be turned off");
			}

		}
		void Update()
		{
			// centerOfMassObject must be assigned. Every frame this replaces the centre of mass
			// set in Start, including shiftCentre.
			rigidbody.centerOfMass = centerOfMassObject.localPosition;

		}
		public void ShiftUp()
		{
		
		
			float time = Time.timeSinceLevelLoad;
		
			// Gear changes are blocked until shiftDelay has passed: 1 s after an up-shift and 0.1
			// s after a down-shift.
			if (time < shiftDelay)
			{
				return;
			}
		
			// Index 0 is reverse, with the negative ratio. The top gear is gears.Length - 1.
			if (currentGear < (gears.Length -1))
			{
				currentGear++;
				shiftDelay = time + 1.0f;
			
			}
		
		
		}

		public void ShiftDown()
		{
		
		
			float time = Time.timeSinceLevelLoad;
		
			if (time < shiftDelay)
			{
				return;
			}
		
			if (currentGear > 0)
			{
				currentGear--;
				shiftDelay = time + 0.1f;
			
			}
		
		}

		float wantedRPM = 0.0f;
		float motorRPM=0.0f;
		float killEngine=0.0f;
		bool brake=false;

		float shiftDelay=0.0f;

		public JWheelDrive wheelDrive = JWheelDrive.Front;
	
		private AudioSource audioSource;
	
		// inputs
	
		public float speed=0.0f;
	
		public Transform centerOfMassObject;
	
		public float suspensionDistance=0.2f;
		public float springs=1000.0f;
		public float dampers=2.0f;
	
		// rpm, to set lower, change torque and gear factors and efficiency table
		public float wheelRadius=0.25f;
		public float FrontWheelRadius=1.5f;
		public float BackWheelRadius=1.5f;
	
		public float torque=100.0f;
		public float brakeTorque=2000;
		public float wheelWeight=3.0f;
		public Vector3 shiftCentre=new Vector3(0.0f, 0.0f, 0.0f);
		public float maxSteerAngle=30.0f;
	
	
		public float shiftDownRPM=1500;
		public float shiftUpRPM=2500;
		public float idleRPM=500;
	
	
		public float fwdStiffness=0.1f;
		public float swyStiffness=0.1f;
	
	
		/// <summary>
		/// Index 0 is reverse and index 1 is first gear. currentGear starts at 1.
		/// </summary>
		public float[] gears = {-10.0f, 9.0f, 6.0f, 4.5f, 3.0f, 2.5f};
	
		public bool automatic=true;

	
		/// <summary>
		/// Each entry covers 250 rpm, so 22 entries span 0 to 5500. For example, 2000 rpm gives
		/// index 8, which is 1.0.
		/// </summary>
		private float[] efficiencyTable = {0.6f, 0.65f, 0.7f, 0.75f,0.8f,0.85f, 0.9f, 1.0f, 1.0f, 0.95f, 0.8f, 0.7f, 0.6f, 0.5f, 0.45f, 0.4f, 0.36f,0.33f,0.3f,0.2f,0.1f,0.05f}; 
		// efficiency over rpm (250 step)
	
		public float killEngineSoundTimeout=3.0f;
	
		private float efficiencyTableStep=250.0f;

		public int currentGear=1;

	
		private WheelData[] wheels;

		private void FixedUpdate()
		{

			float timeStep = Time.fixedDeltaTime;
		
			float angle=0.0f;
			float speed=0.0f;
		
		
			// The brake stays on unless checkForActive is null or active. In either of those
			// cases, input is read.
			brake = true;
		
			if (checkForActive == null || checkForActive.active)
			{
				angle=-direksiyon.GetAngle();
				speed = this.speed;
				brake = brakeButton;
			}
		
		
			// you can turn these shifts off, gears can be used to make motor quieter at slower speed
			if (automatic && currentGear == 1 &&  speed < 0)
			{
				// Automatic mode: negative input in first gear drops to reverse, and positive
				// input in reverse goes back to first. Otherwise it shifts on the rpm limits.
				ShiftDown();
			}
			else if (automatic && currentGear == 0 && speed > 0)
			{
				ShiftUp();
			}
			else if (automatic && motorRPM > shiftUpRPM && speed > 0)
			{
				ShiftUp();
			}
			else if (automatic && motorRPM < shiftDownRPM && currentGear > 1)
			{
				ShiftDown();
			}
		
		
			if (automatic && currentGear == 0)
			{
				// In reverse the input is negated, so wantedRPM stays positive while the negative
				// gear ratio makes torque negative.
				speed = -speed;
			}

			// In first gear, negative input brakes and clears the rpm target instead of reversing.
			if (currentGear == 1 && speed < 0.0f)
			{
				brake = true;
				speed = 0.0f;
				wantedRPM = 0.0f;
			}
					
			// Moves 10% of the way to the target each fixed step. With input 1 from rest, it goes
			// 550, then 1045, and so on toward 5500.
			wantedRPM = (5500.0f*speed)*0.1f + wantedRPM*0.9f; 
			
			
			float rpm = 0.0f;
			int motorizedWheels = 0;
			bool floorContact = false;
			// update rpm etc from wheel physics
			foreach (WheelData wd in wheels)
			{
		
				WheelHit hit;
				WheelCollider col = wd.col;
			
				if (wd.motor)
				{
					// Only driven wheels count toward engine rpm.
					rpm += col.rpm;
					motorizedWheels++;
				}
			
				// animation etc
			
				wd.rotation = Mathf.Repeat(wd.rotation + timeStep * col.rpm * 360.0f / 60.0f, 360.0f);
			
				wd.transform.localRotation =  Quaternion.Euler(wd.rotation, col.steerAngle, 0.0f);
				
				Vector3 currentPos = wd.transform.localPosition;
				if (col.GetGroundHit(out hit))
				{
					// raycast from origin (bottom of suspension?) down using wheel radius, if hit.distance>radius,
					// then the wheel must be contacting the surface, 
			
					currentPos.y -= Vector3.Dot(wd.transform.position - hit.point, transform.up)-col.radius;
					floorContact = floorContact || wd.motor;
				}
				else
				{
					currentPos.y = wd.startPos.y - suspensionDistance;
				}
		     
				wd.transform.localPosition = currentPos;
			}
		
		
			// With one driven wheel, the sum is already that wheel's rpm. With none, it stays 0.
			if (motorizedWheels > 1)
			{
				rpm = rpm / motorizedWheels;
			}
		
		
			totaldist += rpm * rpmtodist * timeStep;
		
		
			// Engine rpm eases 5% per step toward |wheel rpm × ratio|.
			motorRPM = 0.95f*motorRPM + 0.05f*Mathf.Abs(rpm* gears[currentGear]);
		
			// The cap keeps the table index in range: 5500 / 250 = 22, which is then clamped to
			// the last entry, 21.
			if (motorRPM > 5500.0f)
				 motorRPM = 5500.0f;
		
		
			int index = (int)(motorRPM/efficiencyTableStep);
		
			if (index >= efficiencyTable.Length)
				index = efficiencyTable.Length -1;
		
			if (index < 0)
				index = 0;
		
			// update torque according to efficiency in rpm time, simulate a slightly better efficiency in lower gears
			// this is the main reason for the 'lag' in power delivery, it takes time for the revs to build. clever bit.
		
			float newTorque = torque*(gears[currentGear]) * efficiencyTable[index];
		
		
			// update wheels
			foreach (WheelData wd in wheels)
			{
				WheelCollider col = wd.col;
				if (wd.motor)
				{
					// if we are braking (speed=0) then alter rpm to simulate engine revs
					// he 0.1 factors are to simulate a smooth rev, could be better to have a fake rpm thats is constantly updated, rpm/60 for turning revs
					if (Mathf.Abs(col.rpm) > Mathf.Abs(wantedRPM))
					{
						// too fast, power off
						col.motorTorque=0;
					}
					else
					{
						float current = col.motorTorque;
					
						// allow controlled reverse in reverse gear
						if (!geri)
							col.motorTorque = current*0.9f + newTorque*0.1f;
						if(geri)
							col.motorTorque = current*0.7f - newTorque*0.1f;
					}
				}
			
				col.brakeTorque = (brake ? brakeTorque : 0.0f);
				col.steerAngle=angle*wd.maxSteer;

			}
		
		
			// simple pitch to simulate engines, would be better to have a rev value and use graphs to control pitch and sounds
			// could also have seperate engine tickover/high revs sounds and cross fade tham for extra realism
		
			if (audioSource != null)
			{
			
				// Pitch is 1.0 at idleRPM and 3.5 at shiftUpRPM with the defaults, clamped to
				// 1–10. shiftUpRPM must differ from idleRPM.
				float pitch = Mathf.Clamp(1.0f + ((motorRPM-idleRPM)/(shiftUpRPM-idleRPM))*2.5f, 1.0f, 10.0f);
				audioSource.pitch = pitch;
				if (motorRPM > 100.0f)
				{
					if (!audioSource.isPlaying)
					{
						audioSource.Play();
					}
					// The sound stops only after motorRPM has stayed at or below 100 for
					// killEngineSoundTimeout seconds.
					killEngine = Time.time + killEngineSoundTimeout;
				}
				else if (audioSource.isPlaying && Time.time > killEngine)
				{
					audioSource.Stop();
				}
			}
		
		}
	
		public void OnGUI()
		{
		
		}
	
	
	}
