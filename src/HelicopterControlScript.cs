/*
 * Moves and turns its own transform directly, driven by two on-screen sliders and the Vertical
 * input axis. OnGUI writes HSliderValue and VSliderValue from the sliders, and FixedUpdate reads
 * them. Each step, FixedUpdate lifts the object when ground is within 30 units, shifts it along
 * world Z, and eases its rotation toward a target tilted by the sliders.
 */
using System;
using UnityEngine;

[Serializable]
public class HelicopterControlScript : MonoBehaviour {

   public GameObject main_Rotor_GameObject;
   public GameObject tail_Rotor_GameObject;
   public float max_Rotor_Force = 22241.107f;
   private float rotor_Velocity;
   private float rotor_Rotation;
   public float max_tail_Rotor_Force = 15000;
   public float max_Tail_Rotor_Velocity = 2200;
   private float tail_Rotor_Velocity;
   private float tail_Rotor_Rotation;
   [NonSerialized]
   public static float max_Rotor_Velocity = 7200;
   [NonSerialized]
   public static bool main_Rotor_Active = true;
   [NonSerialized]
   public static bool tail_Rotor_Active = true;
   public float forward_Rotor_Torque_Multiplier = 0.5f;
   public float sideways_Rotor_Torque_Multiplier = 0.5f;
   public int w = 0;
   public int h = 0;
   public float HSliderValue;
   public float VSliderValue;
   public Quaternion to;
   
   public virtual void Start () {
    w = Screen.width;
    h = Screen.height;
  }
  
  public virtual void FixedUpdate () {
    RaycastHit hit = default(RaycastHit);
     Physics.Raycast(this.transform.position - Vector3.up, -Vector3.up, out hit);
	  // If the ray hits nothing, hit.distance stays 0, so the lift also applies with no ground
	  // below. Lerp by deltaTime toward a point 5 units up rises 5·dt, which is 0.1 at a dt of
	  // 0.02.
	  if (!(hit.distance > 30)) this.transform.position = Vector3.Lerp(this.transform.position, this.transform.position + Vector3.up * 5, Time.deltaTime);
		if (Input.GetAxis("Vertical") != 0) {
      print("vertical");
      this.transform.position = Vector3.Slerp(this.transform.position, this.transform.position + Vector3.forward * Input.GetAxis("Vertical") * 15, Time.deltaTime);
    }
    // This moves along world Z, not the helicopter's facing; a slider value of 1 moves it −0.2 per
    // step at a dt of 0.02.
    this.transform.position = Vector3.Lerp(this.transform.position, this.transform.position + Vector3.forward * this.VSliderValue * -10, Time.deltaTime);
	  // The target is the current rotation's Euler angles turned by the slider terms, so sliders
	  // at zero hold the heading.
	  to = Quaternion.Euler(this.transform.rotation.eulerAngles.x + this.VSliderValue * -15, this.transform.rotation.eulerAngles.y + this.HSliderValue * -350, this.transform.rotation.eulerAngles.z + this.HSliderValue * -15);
	  // Each step covers only deltaTime·0.5 of the gap, so the turn eases in and never snaps.
	  this.transform.rotation = Quaternion.Lerp(this.transform.rotation, to, Time.deltaTime * 0.5f);
  }
  
  public virtual void Update () {
  }
  
  public virtual void OnGUI () {	
    // The rects use the screen size cached in Start, so both sliders span the middle 80% of their
    // screen edge.
    HSliderValue = GUI.HorizontalSlider (new Rect (w * 0.1f, h * 0.9f, w * 0.8f, h * 0.1f), HSliderValue, -1, 1);
    VSliderValue = GUI.VerticalSlider (new Rect (w * 0.9f, h * 0.1f, w * 0.1f, h * 0.8f), VSliderValue, -1, 1);
  }
}
