/*
 * Flies the same homing pattern at the object tagged Player, with two differences from the guided
 * missile. Its lifetime is 10 seconds except in scene index 0, where no timed removal is
 * scheduled, and steering locks only within 1 unit of the aim point. Fire sets the target after
 * fuseDelay, FixedUpdate steers while both a target and a rigidbody exist, and a hit on the
 * Player-tagged object plays the blast sound, spawns the explosion and removes the missile.
 */
using System;
using System.Collections;
using UnityEngine;

[Serializable]
public class MissilePrefab_Script : MonoBehaviour {
    public float missileVelocity;
    public float turn;
    public float fuseDelay;
    public ParticleSystem smokePrefab;
    public AudioClip missileClip;
    public AudioClip explosionClip;
    public GameObject explosion_Prefab;
    private Rigidbody homingMissile;
    private Transform target;
    private string targetTag;
    private Vector3 targetPos;

    public MissilePrefab_Script() {
        missileVelocity=100;
        turn=20;
    }

    public virtual void  Start() {
        homingMissile=transform.rigidbody;
        targetTag="Player";
        StartCoroutine(Fire());
        // In the first scene of the build the missile lives until it hits the player.
        if (Application.loadedLevel == 0) return;
        Invoke("DestroyObject", 10);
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
        homingMissile.velocity=transform.forward * missileVelocity;
        Quaternion rotationToTarget=Quaternion.LookRotation(targetPos - transform.position);
        homingMissile.MoveRotation(Quaternion.RotateTowards(transform.rotation, rotationToTarget, turn));
        Vector3 diff=targetPos - transform.position;
        // A sqrMagnitude of 1 means 1 unit, so the missile keeps turning almost until impact; for
        // example, 0.8 units away gives 0.64, which sets turn to 0.
        if (diff.sqrMagnitude <= 1) turn=0;
    }

    public virtual void  OnCollisionEnter(Collision collision) {
        if (collision.gameObject.tag == targetTag) {
            if (Application.loadedLevel != 0) {
                SmoothFollow SmoothFollowScript=(SmoothFollow)GameObject.Find("main_Camera").GetComponent("SmoothFollow");
            }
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
