/*
 * Fires an unguided shell in an arc at a point near the object tagged Allied and blasts everything
 * nearby on impact. Start picks the aim point, computes a launch velocity that reaches it in
 * TimeToTarget seconds under gravity, and applies it in one step. The shell is removed after 7
 * seconds if nothing removes it first. On its first collision it spawns an explosion, pushes every
 * rigidbody within 15 units and flags marine soldiers as destroyed.
 */
using System;
using UnityEngine;

[Serializable]
public class MissileProjectile : MonoBehaviour {
    public GameObject explosion_Prefab;
    private float TimeToTarget;
    private Vector3 targetPos;
    private Animator animator;
    private bool exploded;

    public MissileProjectile() {
        TimeToTarget=5;
    }

    public virtual void  Start() {
        targetPos=GameObject.FindGameObjectWithTag("Allied").transform.position;
        float Randomizer=UnityEngine.Random.Range(0.8f, 1.23f);
        // Scales the whole world position by 0.8 to 1.23, not an offset around the target; for
        // example, (10, 0, 20) × 1.1 gives (11, 0, 22).
        targetPos*=Randomizer;
        Vector3 velocity=calculateBestThrowSpeed(transform.position, targetPos, TimeToTarget);
        // VelocityChange ignores mass, so the shell starts at exactly the computed velocity.
        rigidbody.AddForce(velocity, ForceMode.VelocityChange);
        Invoke("DestroyObject", 7);
    }

    public virtual Vector3 calculateBestThrowSpeed(Vector3 origin, Vector3 target, float timeToTarget) {
        Vector3 toTarget=target - origin;
        Vector3 toTargetXZ=toTarget;
        //  to remove the Y component
        toTargetXZ.y=0;
        float y=toTarget.y;
        float xz=toTargetXZ.magnitude;
        // The vertical speed must cover the height difference and cancel the g·t²/2 drop over the
        // flight; for example, 5 units up in 5 s with g = 9.81 gives 1 + 24.525 = 25.525.
        float v0y=y / timeToTarget + 0.5f * Physics.gravity.magnitude * timeToTarget;
        // The horizontal speed stays constant: 50 units in 5 s gives 10.
        float v0xz=xz / timeToTarget;
        //  create result vector for calculated starting speeds
        Vector3 result=toTargetXZ.normalized;
        result*=v0xz;
        result.y=v0y;
        return result;
    }

    public virtual void  OnCollisionEnter(Collision collision) {
        foreach (ContactPoint contact in collision.contacts){
            // Only the first contact is used: one explosion and one blast.
            if (!exploded) {
                exploded=true;
                Instantiate(explosion_Prefab, contact.point, transform.rotation);
            }
            // Both removals are deferred to the end of the frame, so the blast below still runs.
            Destroy(gameObject);
            Destroy(this);
            float radius=15;
            float power=10000;
            Vector3 explosionPos=contact.point;
            Collider[] colliders=Physics.OverlapSphere(explosionPos, radius);
            foreach (Collider hit in colliders){
                // Colliders without a rigidbody are skipped.
                if (hit && hit.rigidbody){
                    if (hit.name.Equals("Marine_Troop_rifle") || hit.name.Equals("Marine_Troop_RocketGun")) {
                        SoldiersScript soldiersScript=hit.gameObject.GetComponent("SoldiersScript") as SoldiersScript;
                        // Marines inside the radius are flagged through their SoldiersScript
                        // before being thrown.
                        soldiersScript.Destroyed=true;
                    }
                    hit.rigidbody.constraints=RigidbodyConstraints.None;
                    // Clearing the constraints lets the force move and turn bodies that were
                    // locked; the upward modifier of 3 lifts them as they are pushed.
                    hit.rigidbody.AddExplosionForce(power, explosionPos, radius, 3.0f);
                }
            }
            break;
        }
    }

    public virtual void  DestroyObject() {
        Destroy(gameObject);
        Destroy(this);
    }
}
