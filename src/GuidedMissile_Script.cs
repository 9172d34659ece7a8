/*
 * Steers a homing missile toward the object tagged Player. Start caches the rigidbody, launches
 * the Fire coroutine and schedules removal after 2 seconds. Fire waits fuseDelay, plays the launch
 * sound and only then sets the target, so FixedUpdate does nothing until it exists. A collision
 * with the Player-tagged object plays the blast sound, spawns the explosion and removes the
 * missile.
 */
using System;
using System.Collections;
using UnityEngine;

[Serializable]
public class GuidedMissile_Script : MonoBehaviour {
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

    public GuidedMissile_Script() {
        missileVelocity=100;
        turn=20;
    }

    public virtual void  Start() {
        homingMissile=transform.rigidbody;
        targetTag="Player";
        StartCoroutine(Fire());
        // Homing only starts if fuseDelay is under 2 seconds.
        Invoke("DestroyObject", 2);
    }

    public virtual IEnumerator Fire() {
        yield return new WaitForSeconds(fuseDelay);
        AudioSource.PlayClipAtPoint(missileClip, transform.position);
        // The target is looked up once, after the fuse delay.
        target=GameObject.FindGameObjectWithTag(targetTag).transform;
    }

    public virtual void  FixedUpdate() {
        if (target == null || homingMissile == null) {
            return;
        }
        // Aims 2 units above the target's pivot.
        targetPos=new Vector3(target.position.x, target.position.y + 2, target.position.z);
        // Velocity is reset every physics step along the current nose direction, so the missile
        // flies straight ahead at missileVelocity.
        homingMissile.velocity=transform.forward * missileVelocity;
        Quaternion rotationToTarget=Quaternion.LookRotation(targetPos - transform.position);
        // RotateTowards turns at most turn degrees per physics step, 20 by default.
        homingMissile.MoveRotation(Quaternion.RotateTowards(transform.rotation, rotationToTarget, turn));
        Vector3 diff=targetPos - transform.position;
        // A sqrMagnitude of 100 means 10 units: inside that range turn becomes 0 and the heading
        // stays locked for the rest of the flight.
        if (diff.sqrMagnitude <= 100) turn=0;
    }

    public virtual void  OnCollisionEnter(Collision collision) {
        if (collision.gameObject.tag == targetTag) {
            AudioSource.PlayClipAtPoint(explosionClip, transform.position);
            Instantiate(explosion_Prefab, collision.collider.transform.position, transform.rotation);
            // Stops new smoke particles before the missile is removed.
            smokePrefab.emissionRate=0;
            Destroy(gameObject);
        }
    }

    public virtual void  DestroyObject() {
        Destroy(gameObject);
    }
}
