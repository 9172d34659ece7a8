/*
 * Steers a short-lived rocket at the object tagged Player, like the missile scripts but without
 * ever locking its heading. Start caches the rigidbody, starts Fire and schedules removal after 2
 * seconds. Fire waits fuseDelay before setting the target, and FixedUpdate then holds the speed
 * along the nose while turning up to turn degrees per physics step for the whole flight. Hitting
 * the Player-tagged object plays the blast sound, spawns the explosion and removes the rocket.
 */
using System;
using System.Collections;
using UnityEngine;

[Serializable]
public class RocketPrefab_Script : MonoBehaviour {
    public float missileVelocity;
    public float turn;
    public float fuseDelay;
    public ParticleSystem smokePrefab;
    public AudioClip missileClip;
    public AudioClip explosionClip;
    public GameObject explosion_Prefab;
    private Rigidbody homingMissile;
    private Transform target;
    private Vector3 targetPos;
    private string targetTag;

    public RocketPrefab_Script() {
        missileVelocity=100;
        turn=20;
    }

    public virtual void  Start() {
        homingMissile=transform.rigidbody;
        targetTag="Player";
        StartCoroutine(Fire());
        // Homing only begins if fuseDelay is below 2 seconds; otherwise the rocket is removed
        // before it ever steers.
        Invoke("DestroyObject", 2);
    }

    public virtual IEnumerator Fire() {
        yield return new WaitForSeconds(fuseDelay);
        AudioSource.PlayClipAtPoint(missileClip, transform.position);
        target=GameObject.FindGameObjectWithTag(targetTag).transform;
    }

    public virtual void  FixedUpdate() {
        if (target == null || homingMissile == null) {
            return;
        }
        // Aims 2 units above the target's pivot.
        targetPos=new Vector3(target.position.x, target.position.y + 2, target.position.z);
        // Velocity is reset every physics step along the current nose direction at
        // missileVelocity.
        homingMissile.velocity=transform.forward * missileVelocity;
        Quaternion rotationToTarget=Quaternion.LookRotation(targetPos - transform.position);
        homingMissile.MoveRotation(Quaternion.RotateTowards(transform.rotation, rotationToTarget, turn));
    }

    public virtual void  OnCollisionEnter(Collision collision) {
        if (collision.gameObject.tag == targetTag) {
            AudioSource.PlayClipAtPoint(explosionClip, transform.position);
            Instantiate(explosion_Prefab, collision.collider.transform.position, transform.rotation);
            // Stops new smoke particles before the rocket is removed.
            smokePrefab.emissionRate=0;
            Destroy(gameObject);
        }
    }

    public virtual void  DestroyObject() {
        Destroy(gameObject);
    }
}
