/*
 * Flies the player's helicopter with Rigidbody physics, and keeps active only the helicopter whose
 * name matches AppLevelData.PlayerHelicopter. Update reads the turn ratio, sets the main rotor
 * speed and works out the tail rotor value that balances the main rotor's yaw. FixedUpdate then
 * uses those values, the static moveForward and moveBackward flags, the tilt-based SliderInput and
 * the distance to CenterPosition. From them it sets drag, velocity, altitude, camera height and
 * the combined rotor torque. The static torqueApply is stepped up or down while a direction flag
 * is set, and becomes forward speed once both flags are clear.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class Helicopter_Script : MonoBehaviour {
	
	[System.NonSerialized]
	public static float max_Rotor_Velocity  =  7200;
	[System.NonSerialized]
	public static bool main_Rotor_Active   = true;
	[System.NonSerialized]
	public static bool tail_Rotor_Active = true;
	
	public GameObject main_Rotor_GameObject; 
	public GameObject tail_Rotor_GameObject;
	
	public float max_Rotor_Force = 22241.107f;
	public float rotor_Velocity;
	private float rotor_Rotation = 0;
	
	// For tail (left right) control
	public float max_tail_Rotor_Force = 15000.0f;
	public float max_Tail_Rotor_Velocity = 2200;
	private float tail_Rotor_Velocity;
	private float tail_Rotor_Rotation = 0;
	
	// Rotor torque multipliers for forward and sideways movement
	public float forward_Rotor_Torque_Multiplier = 0.5f;
	public float sideways_Rotor_Torque_Multiplier = 0.5f;
	
	
	public Camera mCamera;
	
	private Transform mTransform;
	
	public virtual void  Awake (){
		// Every helicopter object other than the selected one turns itself off here, so its Start
		// and update loops never run.
		if (AppLevelData.PlayerHelicopter != gameObject.name)gameObject.SetActive(false);
		mTransform = transform ;
	}

	float AccelerometerStartValue;
	public float SliderInput;
	public Transform CenterPosition;
	/// <summary>
	/// Radius of the flight zone around CenterPosition, compared as a squared distance: 3000*3000 =
	/// 9,000,000, which fits in an int.
	/// </summary>
	int range=3000;
	public Transform BlockingFence;
	/// <summary>
	/// These record which direction crossed the zone edge, so the opposite direction is still let
	/// through to fly back inside.
	/// </summary>
	bool ForwardBlock = false, BackwardBlock=false;

	ArrayList trackers = new ArrayList();
	Hashtable trackerLookup = new Hashtable();
	[System.NonSerialized]
	public static bool moveForward;
	[System.NonSerialized]
	public static bool moveBackward;
	public virtual void Start (){
		HorizontalTorqueMultiplier =15;
		AccelerometerStartValue=(Input.acceleration.y);
		torqueApply = 0;

	}
	float VerticalTorqueMultiplier=0;  
	float HorizontalTorqueMultiplier=0.6f;
	float Vertical_Input,Horizontal_Input;
	
	float MinimumHeight=20;
	float MaximumHeight=60;
	
	float MouseInputHorizontal;
	[System.NonSerialized]
	public static int torqueApply;
	public virtual void FixedUpdate (){
		// A reading of exactly 0 leaves SliderInput at its last value, so with no accelerometer
		// the Inspector value stays in use.
		if(Input.acceleration.y!=0)
		{
		SliderInput =  Input.acceleration.y;
		SliderInput -= AccelerometerStartValue;
		}
		Vector3 Distance = CenterPosition.position - mTransform.position;
		VerticalTorqueMultiplier=0;
		
		if(moveForward)
		{
			if(Distance.sqrMagnitude>range*range && !BackwardBlock)
			{
				ForwardBlock=true;
				rigidbody.drag=50;
				BlockingFence.renderer.enabled=true;
			}
			else
			{
				// This if covers only the BackwardBlock line; the ForwardBlock, drag and fence
				// resets run whenever this else branch is taken.
				if(Distance.sqrMagnitude<range*range)
					BackwardBlock=false;
					ForwardBlock=false;
					
					rigidbody.drag=0;
					BlockingFence.renderer.enabled=false;
			}
			Vertical_Input=1;
			if(torqueApply<40)
				torqueApply+=2;
			// Between heights 20 and 60, tilt moves the helicopter straight up or down toward a
			// point |SliderInput|+2 units away, by a fraction of one fixed step. For example,
			// SliderInput 0.3 with a 0.02 s step moves 2.3*0.02 = 0.046 units up.
			if(mTransform.position.y>= MinimumHeight)
				if(mTransform.position.y<= MaximumHeight)
					if(SliderInput<0 || SliderInput>0)
				{
						VerticalTorqueMultiplier= Mathf.Sign(SliderInput)*-0.5f;
		
						mTransform.position = Vector3.Lerp(mTransform.position,mTransform.position + Vector3.up* (Mathf.Abs(SliderInput)+2) * Mathf.Sign(SliderInput),Time.deltaTime);
					
				}
		}
		else if(moveBackward)
		{
			if(Distance.sqrMagnitude>range*range && !ForwardBlock)
			{
				BackwardBlock=true;
				rigidbody.drag=50;
				BlockingFence.renderer.enabled=true;
			}
			else
			{
				if(Distance.sqrMagnitude<range*range)
					ForwardBlock=false;
				BackwardBlock=false;
				
				rigidbody.drag=0;
				BlockingFence.renderer.enabled=false;
			}
			Vertical_Input=1;
			VerticalTorqueMultiplier=-SliderInput;
			if(torqueApply>-20)
				torqueApply-=2;
			if(mTransform.position.y>= MinimumHeight)
				if(mTransform.position.y<= MaximumHeight)
			if(SliderInput<0 || SliderInput>0)
						mTransform.position = Vector3.Lerp(mTransform.position,mTransform.position + Vector3.up* (Mathf.Abs(SliderInput)+2)*Mathf.Sign(SliderInput),Time.deltaTime);
		}
		else if(!moveBackward && !moveForward) {
			// With no flag set, leaving the zone sets ForwardBlock, so while out of range only
			// moveBackward clears the drag.
			if(Distance.sqrMagnitude>range*range )
			{
				ForwardBlock=true;
				rigidbody.drag=50;
				BlockingFence.renderer.enabled=true;
			}
			else
			{
				if(Distance.sqrMagnitude<range*range )
					BackwardBlock=false;
				ForwardBlock=false;
				
				rigidbody.drag=0;
				BlockingFence.renderer.enabled=false;
			}
			VerticalTorqueMultiplier=-1;
			Vertical_Input=1;
			// Only this branch writes velocity. It turns the built-up torqueApply into speed along
			// the local forward axis, for example 40 after a long forward press or -20 after a
			// backward one.
			rigidbody.velocity = mTransform.TransformDirection (Vector3.forward * torqueApply);
		}
		
		BlockingFence.transform.rotation=mCamera.transform.rotation;
		 // Reapplied each step, so physics cannot change height, pitch or roll. Altitude changes
		 // only through the direct position Lerps above.
		 rigidbody.constraints = RigidbodyConstraints.FreezePositionY | RigidbodyConstraints.FreezeRotationX | RigidbodyConstraints.FreezeRotationZ;
		
		// Each branch above sets Vertical_Input to 1, so this runs every step. At a 0.02 s step,
		// the factor deltaTime*10000 is 200, which Lerp clamps to 1, so the camera moves the full
		// -Vertical*0.6 units.
		if(Vertical_Input!=0)
			mCamera.transform.position=Vector3.Lerp(mCamera.transform.position,mCamera.transform.position+Vector3.up*-Input.GetAxis("Vertical")*0.6f,Time.deltaTime*10000);
		
		// Create total rotor torques
		Vector3 totalRotorTorques = Vector3.zero;
		// X follows VerticalTorqueMultiplier and Y carries the rotor's yaw. The sideways term is
		// multiplied by 0, so Z stays 0. When idle, x = 1*0.5*-1 = -0.5.
		Vector3 rotors = new Vector3(Vertical_Input * forward_Rotor_Torque_Multiplier*VerticalTorqueMultiplier, 1.0f, MouseInputHorizontal * sideways_Rotor_Torque_Multiplier*0);
		
		if(main_Rotor_Active == true)
		{
			totalRotorTorques += rotors * max_Rotor_Force * rotor_Velocity;
			
			RaycastHit hit = new RaycastHit();
			Physics.Raycast(mTransform.position-Vector3.up,-Vector3.up, out hit);
			if((hit.distance ) <= 100)
				rigidbody.AddRelativeForce(Vector3.up * max_Rotor_Force * rotor_Velocity);
			// Additional steering that rotates the helicopter towards a direction it is being moved to, based on up vector
			if(Vector3.Angle(Vector3.up, mTransform.up) < 80)
				mTransform.rotation = Quaternion.Slerp(mTransform.rotation, Quaternion.Euler(0,mTransform.rotation.eulerAngles.y,0), Time.deltaTime * rotor_Velocity * 2);
		}
		
		if(tail_Rotor_Active == true)
			totalRotorTorques -= Vector3.up * max_tail_Rotor_Force * tail_Rotor_Velocity;
		
		
		// Add relative torque so that it will rotate relative to it's own axis
		rigidbody.AddRelativeTorque(totalRotorTorques);
		main_Rotor_GameObject.transform.Rotate(new Vector3(0, 20, 0));
		
		if(tail_Rotor_GameObject)
			tail_Rotor_GameObject.transform.Rotate(new Vector3(20,0,0));
	}
	public virtual void Update (){
		MouseInputHorizontal = GamePlayGUI.turnRatio;
		if(main_Rotor_Active == true)
			main_Rotor_GameObject.transform.rotation = mTransform.rotation * Quaternion.Euler(0,rotor_Rotation,0);
		
		
		// 7200*0.5 = 3600 degrees per second, which is 60 degrees a frame at 60 frames per second.
		rotor_Rotation += max_Rotor_Velocity * rotor_Velocity * Time.deltaTime;
		tail_Rotor_Rotation += max_Tail_Rotor_Velocity * rotor_Velocity * Time.deltaTime;
		
		// Here we calculate the how strong thrust we need for up/down movement. We compare it to the mass of the gameobject
		// to determine how much thrust we need to lift the object off the ground. In this helicopter this calculation will
		// result in a constant value, but this can vary in different helicopters depending on the mass
		float equilibrium = rigidbody.mass * Mathf.Abs(Physics.gravity.y) / max_Rotor_Force;
		// Here we need to balance the total rotor torques with an opposite torque on the gameObject rigidbody
		// To do this, we calculate the force of the tail rotor
		float equilibriumTail = (max_Rotor_Force * rotor_Velocity) / max_tail_Rotor_Force;
		
		if(Input.GetAxis("Vertical2") != 0)
			rotor_Velocity += Input.GetAxis("Vertical2")*0.001f;
		else
			rotor_Velocity = Mathf.Lerp(rotor_Velocity, equilibrium, Time.deltaTime * Time.deltaTime*5);

		// rotor_Velocity leaves each frame as 0.5, and FixedUpdate's rotor torque, lift and
		// levelling speed all use that value.
		rotor_Velocity =0.5f;
		tail_Rotor_Velocity = equilibriumTail - (MouseInputHorizontal) * HorizontalTorqueMultiplier;
		
		
		if (rotor_Velocity > 1.0f)
			rotor_Velocity = 1.0f;
		else if (rotor_Velocity < 0)
			rotor_Velocity = 0;
	}
}
