using UnityEngine;

[System.Serializable]
public class PlayerCar_Script : UnityEngine.MonoBehaviour {

	public UnityEngine.WheelCollider FrontLeftWheel ;
	public UnityEngine.WheelCollider FrontRightWheel ;
	public float[] GearRatio ;
	public int CurrentGear = 0 ;
	public float EngineTorque = 600f ;
	public float MaxEngineRPM = 3000.0f ;
	public float MinEngineRPM = 1000.0f ;
	public float EngineRPM = 0.0f ;
	
	public string playername="X-Racers"; //name of player
	
	public UnityEngine.AudioClip startsound; //to initialize audio
	public UnityEngine.AudioClip collisionSound;
	public UnityEngine.AudioClip engineSound;
	public  static float nitrous; //static value that stores nitrous value
	public  static bool nitrousShow;
	
	public UnityEngine.GameObject CameraObject;
	public UnityEngine.Transform child;
	public SmoothFollow gocamScript;
	public UnityEngine.Transform child2;
	public bool go; //to start the partuicular object a go
	
	public int carSteer; //to store steering angle
	
	public PlayerCar_Script() {
		// Start replaces this with the saved preference.
		carSteer = pauseMenu.steer;
	}
	
    public virtual void Start()
	{	
		// GetInt returns 0 when the key is absent, so 0 falls back to a steer angle of 6.
		carSteer=PlayerPrefs.GetInt("pauseMenusteer");
		if(carSteer==0)
			carSteer=6;
			
		var yValue = -1.5f; //y-value, according to centre of mass of each vehicle, they will be gonna changed
		rigidbody.centerOfMass = new UnityEngine.Vector3( rigidbody.centerOfMass.x , yValue , rigidbody.centerOfMass.z );
		
	
	 	CameraObject = GameObject.Find("Main Camera"); //to get the camera script
		gocamScript = (SmoothFollow) CameraObject.GetComponent("SmoothFollow"); 
		audio.PlayOneShot(startsound); //start sound
		UnityEngine.Quaternion tempRot = transform.rotation;
		tempRot.z = 0;
		transform.rotation = tempRot;
	
		// If the flames are not found under the car, tagged scene objects are used; Update repeats
		// that lookup while child is null.
		child = transform.Find("NitrousBoost/Fire1"); //up the particle
		child2 = transform.Find("NitrousBoost/Fire2"); //down the particle
		if(child==null){
			child=GameObject.FindWithTag("nitro1").transform;
			child2=GameObject.FindWithTag("nitro2").transform;
		}
		nitrousOn();
	}
	
	public virtual void OnCollisionEnter(UnityEngine.Collision collision)
	{
		// Only impacts with a relative speed above 4 play the crash sound.
		if (collision.relativeVelocity.magnitude > 4) //only for high velocity
			audio.PlayOneShot(collisionSound); //play the crash sound
	}
	
	public virtual void OnCollisionExit()
	{
	}
    
	
	public virtual void Update()
	{	
		if(child==null){
			child=GameObject.FindWithTag("nitro1").transform;
			child2=GameObject.FindWithTag("nitro2").transform;
		}
		if(staticscript.goStatic==true)
		{						
			if(Mathf.Abs(Mathf.DeltaAngle(0,transform.eulerAngles.z))>55) //if the z angle goes above or below this value sets it to neutral
			{
				UnityEngine.Vector3 tempRot = transform.eulerAngles;
				tempRot.z = 0;
				transform.eulerAngles = tempRot;
			}
			rigidbody.drag = rigidbody.velocity.magnitude/250;
			EngineRPM = (FrontLeftWheel.rpm + FrontRightWheel.rpm) /2 * GearRatio[CurrentGear];
			ShiftGears();
			// At 1500 of 3000 rpm the pitch is 1.0; it is capped at 1.1.
			audio.pitch = Mathf.Abs( EngineRPM / MaxEngineRPM) + 0.5f ;
			if ( audio.pitch > 1.1f )
				audio.pitch = 1.1f ;
	        
	        	var throttle= Input.GetAxis("Vertical"); //vertical axes for accelerating
	        	// Any reverse input gives a fixed -0.2 of full torque.
	        	if(throttle<0)
				throttle=-0.2f; //a value is stored for locating reversing
	        	
	        	// Amounts are per frame: holding drains 0.03 and releasing refills 0.007, so 100
	        	// units last about 3334 frames of boost.
	        	if(Input.GetAxis("space") != 0) { //for nitrous space
	        		if(nitrous>0){
					nitrousShow=true; //show the particle
					nitrous-=0.03f; //to reduce the nitrous value
				}
			}
			else {
				nitrousShow=false; //hides the particle
				if(nitrous<=100)
					nitrous+=0.007f; //to increment the nitrous amount by this value
			}
			
			if(nitrous==0){ //when no nitrous, camera becomes normal
				SmoothFollow.goCam=false;
			}
			else            // when nitrous on and boost on, camera comes away 30 degree
				if(nitrousShow){
					SmoothFollow.goCam=true;
					// Boost gives 1.4 times full-throttle torque and narrows steering to 4 degrees
					// per unit of input.
					throttle=1.4f; //to increase the speed on pressing nitrous
					carSteer=4; //make the car more stable to turn slightly
				}
			else //when nitrous is present and button is released ,, comes back to the same camera
					SmoothFollow.goCam=false;
	        	
	        	FrontRightWheel.motorTorque = (EngineTorque / GearRatio[CurrentGear])*throttle;
	        	FrontLeftWheel.motorTorque = (EngineTorque / GearRatio[CurrentGear])*throttle;
			FrontLeftWheel.steerAngle = carSteer * Input.GetAxis("Horizontal");
			FrontRightWheel.steerAngle = carSteer * Input.GetAxis("Horizontal"); //steer according to steering angle
		}
		
		// Below 1 unit the flames turn off even while space is held; the emitters are synced every
		// frame, started or not.
		if(nitrous<1)
			nitrousShow=false; //if the nitrous hits below <1
		nitrousOn();
	}
	
	
	public virtual void ShiftGears()
	{
		int AppropriateGear;
		
	    if ( EngineRPM >= MaxEngineRPM ) {
			AppropriateGear = CurrentGear;
			
			for ( var i = 0; i < GearRatio.Length; i++ ) {
				if ( FrontLeftWheel.rpm * GearRatio[i] < MaxEngineRPM ) {
					AppropriateGear = i;
					break;
				}
			}
			
			CurrentGear = AppropriateGear;
		}
		
		if ( EngineRPM <= MinEngineRPM ) {
			AppropriateGear = CurrentGear;		
			for ( var j = GearRatio.Length-1; j >= 0; j-- ) {
				if ( FrontLeftWheel.rpm * GearRatio[j] > MinEngineRPM ) {
					AppropriateGear = j;
					break;
				}
			}
			
			CurrentGear = AppropriateGear;
		}
    }
    //for nitrous and partile use
	public virtual void nitrousIncrement()
	{
		// Adds 1 when under 100, or at any level while boost is off.
		if(nitrous<100 || !nitrousShow) //if its still below 100 or if he is not going to press nitrous
			nitrous+=1;
	}
	
	public virtual void nitrousOn()
	{ 
		if(child.particleEmitter!=null && child!=null) 
		{
			child.particleEmitter.emit=nitrousShow; //to set the emitter true or false
			child2.particleEmitter.emit=nitrousShow; //to set the emitter true or false
		}
	}

	public virtual void decSPeed()
	{
		var vel_x=rigidbody.velocity.x;
		var vel_z=rigidbody.velocity.z;
		// Above 150 on x or z the steering is set to 5, otherwise to pauseMenu.steer.
		if(Mathf.Max(Mathf.Abs(vel_x),Mathf.Abs(vel_z))<150)
			carSteer=pauseMenu.steer; //dec steering if low speed
		else
			carSteer=5; // inc the steering for higher speed
	}

}
