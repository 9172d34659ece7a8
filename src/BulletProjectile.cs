/*
 * Launches a projectile on a ballistic arc toward the player's crosshair point and blasts nearby
 * rigidbodies when it hits. Start reads the target from the weapon script on the Player-tagged
 * object, picks a flight time, and applies the velocity from calculateBestThrowSpeed as an instant
 * velocity change. On collision, the first contact point becomes the center of an explosion that
 * frees and pushes each rigidbody within 10 units and flags the two named troop objects as
 * destroyed.
 */
using System;
using UnityEngine;

[Serializable]
public class BulletProjectile : MonoBehaviour {
   private float TimeToTarget = 0.4f;
   private Vector3 targetPos;
   private Animator animator;

	public virtual void Start () {
		var weaponScript = (Helicopter_Weapon_Script) GameObject.FindGameObjectWithTag("Player").GetComponent("Helicopter_Weapon_Script");
		targetPos = weaponScript.CrossHairTargetPos;
		// This compares squared distance, so 90000 is 300 units; a target 200 units away gets the
		// shorter 0.2 s flight.
		if ((targetPos - transform.position).sqrMagnitude < 90000) TimeToTarget = 0.2f;
		var velocity = calculateBestThrowSpeed(transform.position, targetPos, TimeToTarget);
		this.rigidbody.AddForce(velocity, ForceMode.VelocityChange);
   }

  public virtual Vector3 calculateBestThrowSpeed(Vector3 origin, Vector3 target, float timeToTarget) {
   Vector3 toTarget = target - origin;
   Vector3 toTargetXZ = toTarget;
   toTargetXZ.y = 0;
   float y = toTarget.y;
   float xz = toTargetXZ.magnitude;
   // This solves y = v0y·t − ½g·t² for v0y; with y = 0, t = 0.4 and g = 9.81, v0y = 1.962 upward.
   float v0y = y / timeToTarget + 0.5f * Physics.gravity.magnitude * timeToTarget;
   float v0xz = xz / timeToTarget;
   Vector3 result = toTargetXZ.normalized;
   result *= v0xz;
   result.y = v0y;
   return result;
  }
  
  public virtual void OnCollisionEnter(Collision collision) {
	   foreach (var contact in collision.contacts) {
        Destroy(gameObject);
		    Destroy(this);
		    var radius = 10.0f;
        var power = 1000.0f;
        var explosionPos = contact.point;
        var colliders = Physics.OverlapSphere(explosionPos, radius);
        foreach (var hit in colliders) {
         if (!hit || !hit.rigidbody) continue;
          if (hit.name.Equals("Marine_Troop_rifle") || hit.name.Equals("Marine_Troop_RocketGun")) {
            var soldiersScript = hit.gameObject.GetComponent("SoldiersScript") as SoldiersScript;
            soldiersScript.Destroyed = true;
          }
		      hit.rigidbody.constraints = RigidbodyConstraints.None;
          hit.rigidbody.AddExplosionForce(power, explosionPos, radius, 3.0f);
      }
        // The first contact alone blasts, once.
        break;
     }
  }
  
  public virtual void DestroyObject() {
    Destroy(gameObject);
    Destroy(this);
  }
}
