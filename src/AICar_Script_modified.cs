using UnityEngine;

[System.Serializable]
public class AICar_Script_modified : UnityEngine.MonoBehaviour {

	public UnityEngine.WheelCollider FrontLeftWheel ;
	public UnityEngine.WheelCollider FrontRightWheel ;
	public float[] GearRatio ;
	public int CurrentGear = 0 ;
	public float EngineTorque = 600f ;
	public float MaxEngineRPM = 3000.0f ;
	public float MinEngineRPM = 1000.0f ;
	private float EngineRPM = 0.0f ;
	
	public UnityEngine.GameObject waypointContainer; //waypoint container
	private UnityScript.Lang.Array waypoints; //an array of child transforms
	public int waylength=0; // local length var initiated with 0
	
	public int currentWaypoint; //get the current waypoint
	private float selfDot; //for dot product
	private float lastdot; //for self car lastdotproduct
	public float playerDot; //for playerdot product
	private float playerlastdot; //playerdot lastdotproduct
	public UnityEngine.Vector3 playerPosition; //stores player position
	public int playerCheckPoint; // stores waypoint for player
	
	public int lap=1;
	private bool speedcheck=true; //if car speed>50 only then it works
	public int posi; //individual position
	private float inputSteer;
	private float inputTorque;	
	public bool RaceStarted;	
	
	public virtual void Start()
	{
		// Lowering the centre of mass to -1.5 makes the car less likely to tip in corners.
		float yValue = -1.5f; //y-value for lowering centre of mass
		UnityEngine.Vector3 tempv = rigidbody.centerOfMass;
		tempv.y = yValue;
		rigidbody.centerOfMass = tempv;
		UnityEngine.Quaternion tempr = transform.rotation;
		tempr.z = 0;
		transform.rotation = tempr;
		
		// Every car clears the start flag on Start, so nothing moves until RaceStarter.setgo sets
		// it again.
		staticscript.goStatic = false;
		GetWaypoints();
		rigidbody.freezeRotation=true;
	}
	
  
	public virtual void Update()
	{
		if(staticscript.goStatic==true)
		{
			rigidbody.freezeRotation=false;
			// Drag grows with speed: at 50 units per second drag is 0.2.
			rigidbody.drag = rigidbody.velocity.magnitude/250; //check high and low velocity
			// Average front wheel rpm times the current ratio, e.g. 300 rpm in a 4.0 gear gives
			// 1200.
			EngineRPM = (FrontLeftWheel.rpm + FrontRightWheel.rpm) /2 * GearRatio[CurrentGear]; //bring down the wheel rpm
			ShiftGears(); // to shift the gears
			// At 1500 of 3000 rpm the pitch is 1.5; it is capped at 2.
			audio.pitch = Mathf.Abs( EngineRPM / MaxEngineRPM) + 1.0f ;
			if(audio.pitch > 2f)
				audio.pitch = 2f ;
	        		// Dividing by the ratio gives less torque in higher-ratio gears, e.g. 600 / 4
	        		// = 150 at full input.
	        		FrontLeftWheel.motorTorque = (EngineTorque / GearRatio[CurrentGear])*inputTorque; //gets the amount of torque by(engine torque / current gear ratio)
	        		FrontRightWheel.motorTorque = (EngineTorque / GearRatio[CurrentGear])*inputTorque; //gets the amount of torque by(engine torque / current gear ratio)
	
			// inputSteer stays within -1..1, so the wheels turn at most 10 degrees.
			FrontLeftWheel.steerAngle = 10*inputSteer;
	        		FrontRightWheel.steerAngle = 10*inputSteer;
		
		} else {
			rigidbody.freezeRotation=true;
		}
	}
	
	
	/// <summary>
	/// Shifts up to the lowest index that keeps front-left rpm under the maximum, and down to the
	/// highest index above the minimum; if none fits the gear stays. GearRatio must not be empty.
	/// </summary>
	public virtual void ShiftGears()
	{
		int AppropriateGear;
		
	    	if ( EngineRPM >= MaxEngineRPM ) { //if enginerpm>max
			AppropriateGear = CurrentGear;
			
			for ( int i = 0; i < GearRatio.Length ; i++ ) {
				if ( FrontLeftWheel.rpm * GearRatio[i] < MaxEngineRPM ) { //if frontwheel rpm*gear<max
					AppropriateGear = i;
					break;
				}
			}
			
			CurrentGear = AppropriateGear; //current gear =appropriate gear
		}
		
		if ( EngineRPM <= MinEngineRPM ) { //for min engine rpm
			AppropriateGear = CurrentGear;		
			for ( int j = GearRatio.Length-1; j >= 0 ; j-- ) {
				if ( FrontLeftWheel.rpm * GearRatio[j] > MinEngineRPM ) {
					AppropriateGear = j;
					break;
				}
			}
			
			CurrentGear = AppropriateGear;
		}
    }
	
	public virtual void GetWaypoints() /* to get the waypoints */
	{
		// The result includes the container's own transform, which is skipped below.
		UnityEngine.Component[] transforms = waypointContainer.GetComponentsInChildren(typeof(UnityEngine.Transform));
		waypoints = new UnityScript.Lang.Array();
		foreach (UnityEngine.Transform t in transforms) {
			if(t != waypointContainer.transform) {
				// Waypoints are flattened to y = 0 and hidden, changing the shared scene objects
				// for every car using this container.
				UnityEngine.Vector3 tempPos = t.transform.position;
				tempPos.y = 0;
				t.transform.position = tempPos;
				t.gameObject.renderer.enabled=false; 
				waypoints[waypoints.length] = t;
			}
		}
		waylength=waypoints.length;
	}
	
	
	public virtual void NavigateTowardsWaypoint() /* to navigate to the current waypoint position */
	{
		UnityEngine.Vector3 localPos = transform.InverseTransformPoint(new UnityEngine.Vector3(((UnityEngine.Transform) waypoints[currentWaypoint]).position.x,transform.position.y,((UnityEngine.Transform) waypoints[currentWaypoint]).position.z));
		// inputSteer is the sine of the bearing to the waypoint; throttle is applied only within
		// about 30 degrees. At 20 degrees steer is 0.34 and torque 0.94 - 0.34 = 0.60.
		inputSteer = localPos.x / localPos.magnitude ;
		if(Mathf.Abs(inputSteer) < 0.5f)
			inputTorque = localPos.z/localPos.magnitude - Mathf.Abs(inputSteer);
		else
			inputTorque = 0;
			
		// Within 20 units the car targets the next waypoint; passing the last one wraps to 0 and
		// adds a lap.
		if( localPos.magnitude < 20) { //if the magnitude is <20
	        	currentWaypoint++;
	        	if(currentWaypoint >= waypoints.length){
				currentWaypoint= 0; //restarts the waypoint
				lap++;
			}
    		}
	}
	
	public virtual void FixedUpdate()
	{
		// Steering and torque inputs are computed even before the start flag is set; Update
		// applies them only once it is.
		NavigateTowardsWaypoint();
		
		/* doing a dot product with forward and the destination value
		 THIS IS IMPORTANT */
		var dotProduct = Vector3.Dot(rigidbody.transform.forward,((UnityEngine.Transform) waypoints[currentWaypoint]).transform.forward);
		if(dotProduct >0)
			print("Right orientation"); //when both forward are in same direction
		else
			print("Wrong orientation"); //when forward is opposite
		
		var vel_x=rigidbody.velocity.x; //to get x
		var vel_z=rigidbody.velocity.z; //to get z
		if(vel_x<0)
			vel_x=vel_x*(-1); //to change the end result to positive for short calculation
		if(vel_z<0)
			vel_z=vel_z*(-1); //to change the end result to positive for short calculation
		var vel=Mathf.Max(vel_x,vel_z); //to get the max value to get the effect of 2d
		// speedcheck starts true and nothing shown clears it, so the realignment below runs
		// whenever vel is under 5.
		if(vel>50)
			speedcheck=true;
		// however if the speed<5 and speedcheck is true, it will perform the self adjustment to face ahead
		if(vel<5 && speedcheck==true){ //to enable if the car stuck, its for front wheel drive
			var targetpos=((UnityEngine.Transform) waypoints[currentWaypoint]).position-transform.position;
			var rotDes=Quaternion.LookRotation(targetpos); //to rotate the angle of the car according to the angle of the target
			// A t of 260 clamps to 1, so the car turns straight to face the waypoint.
			transform.rotation = Quaternion.Slerp (transform.rotation, rotDes, 260);
			//to make the transform rotate smoothly according the the angle
			//Slerp - Spherically interpolates between x and y by t. The parameter t is clamped to the range [0, 1].
			
			var zAngle=Mathf.DeltaAngle(0,transform.eulerAngles.z); //get the z angle of the car. should be 0
			if(zAngle>10 || zAngle<-10)
			{
				UnityEngine.Vector3 tempRot = transform.eulerAngles;
				tempRot.z = 0;
				transform.eulerAngles = tempRot; //if the z lift, bring it down
			}
		}
	}
		
	//methods for sorting
	public virtual float playerGetDot()
	{
		try {
			// Projects the player's offset onto the segment to the next checkpoint, e.g. segment
			// (10,0,0) and offset (4,0,3) give 40. From the last checkpoint the segment runs to the
			// first.
			var waydis=((UnityEngine.Transform) waypoints[(playerCheckPoint+1)%waypoints.length]).position-((UnityEngine.Transform) waypoints[playerCheckPoint]).position;
			var playerwaydis=playerPosition-((UnityEngine.Transform) waypoints[playerCheckPoint]).position;
			playerDot=Vector3.Dot(playerwaydis,waydis);
		} catch(System.Exception) {
		}
		return Mathf.Round(playerDot); //returns integer value
      }
    
   
   	public virtual float getDot()
	{
		try {
			// Same measure for this car.
			var waydis=((UnityEngine.Transform) waypoints[(currentWaypoint+1)%waypoints.length]).position-((UnityEngine.Transform) waypoints[currentWaypoint]).position; //distf between the current waypoint and the next waypoint
			var selfDis=transform.position-((UnityEngine.Transform) waypoints[currentWaypoint]).position;
			selfDot=Vector3.Dot(selfDis,waydis);
		} catch(System.Exception) {
		}
		// Mathf.Round returns a float holding a whole number.
		return Mathf.Round(selfDot);
	}

}
