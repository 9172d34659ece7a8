/*
 * Flies an enemy helicopter round a loop of four waypoints and wrecks it once it has taken enough
 * hits. Update switches the target when the helicopter comes within 2 units of a waypoint, then
 * turns and moves toward it. OnCollisionEnter counts projectile hits and calls Dismantle, which
 * retags the helicopter, notifies the player's weapon script, hands the rigidbody to physics,
 * darkens its materials and starts a spin. Four seconds later StopAnim removes this component and
 * stops the Fly animation.
 */
using System;
using UnityEngine;

[Serializable]
public class EnemyHeliAI : MonoBehaviour {
    private Transform mTransform;
    public GameObject Pos1;
    public GameObject Pos2;
    public GameObject Pos3;
    public GameObject Pos4;
    public Transform Target;
    public GameObject ExplosionPrefab;
    /// <summary>
    /// Shared by rocket and bullet hits, so mixed hits add up toward either threshold.
    /// </summary>
    public int CollisionsCount;
    private Helicopter_Weapon_Script HelicopterWeaponScript;
    /// <summary>
    /// Set by Dismantle; makes Update spin the wreck.
    /// </summary>
    private bool Hit;

    public virtual void Awake() {
        mTransform=transform;
    }

    public virtual void  Start() {
        Target=Pos1.transform;
        Vector3 centerOfMass=rigidbody.centerOfMass;
        // Moves the centre of mass to local z = -2, which changes how the body tips once Dismantle
        // hands it to physics.
        centerOfMass.z=-2;
        rigidbody.centerOfMass=centerOfMass;
        HelicopterWeaponScript=(Helicopter_Weapon_Script)GameObject.FindGameObjectWithTag("Player").GetComponent("Helicopter_Weapon_Script");
    }

    public virtual void  Update() {
        // Waypoints are checked in the order Pos1 to Pos4, so the loop runs 1→2→3→4→1 and only the
        // waypoint just reached changes the target.
        if (Vector3.Distance(mTransform.position, Pos1.transform.position) < 2) Target=Pos2.transform; else if (Vector3.Distance(mTransform.position, Pos2.transform.position) < 2) Target=Pos3.transform; else if (Vector3.Distance(mTransform.position, Pos3.transform.position) < 2) Target=Pos4.transform; else if (Vector3.Distance(mTransform.position, Pos4.transform.position) < 2) Target=Pos1.transform;
        var rotation = Quaternion.LookRotation(Target.position - mTransform.position, Vector3.up);
        // Slerp with factor deltaTime × 1.5 eases the heading toward the target instead of
        // snapping; MoveTowards then caps travel at 10.5 units per second.
        mTransform.rotation=Quaternion.Slerp(mTransform.rotation, rotation, Time.deltaTime * 1.5f);
        mTransform.position=Vector3.MoveTowards(mTransform.position, Target.position, Time.deltaTime * 10.5f);
        // After Dismantle the helicopter also yaws 3 degrees per frame, so the spin speed follows
        // the frame rate.
        if (Hit) mTransform.Rotate(new Vector3(0, 3, 0));
    }

    public virtual void  OnCollisionEnter(Collision collision) {
        switch (collision.gameObject.name) {
        case "HomingMissilePrefab(Clone)":
        case "Bomb(Clone)":
            Dismantle();
            break;
        case "RocketProjectile(Clone)":
            // Example: 5 bullet hits and then one rocket give a count of 6, which meets the rocket
            // threshold and dismantles.
            CollisionsCount++;
            if (CollisionsCount >= 6) Dismantle();
            break;
        case "Bullet(Clone)":
            CollisionsCount++;
            if (CollisionsCount >= 20) Dismantle();
            break;
}
    }

    public virtual void  Dismantle() {
        Hit=true;
        ExplosionPrefab.SetActive(true);
        gameObject.tag="Finish";
        HelicopterWeaponScript.UpdateTargetObjects();
        // StopAnim runs 4 seconds later, ending the movement and the Fly animation.
        Invoke("StopAnim", 4);
        // A non-kinematic body with no constraints lets gravity and collisions bring the wreck
        // down.
        rigidbody.isKinematic=false;
        rigidbody.constraints=RigidbodyConstraints.None;
        foreach (Material mat in renderer.materials){
            mat.SetColor("_Color",new Color(0.165f, 0.165f, 0.165f, 1));
            mat.SetColor("_SpecColor", new Color(0, 0, 0));
        }
    }

    public virtual void  StopAnim() {
        // Unity removes this component at the end of the frame, so the animation call after it
        // still runs.
        Destroy(this);
        animation.Stop("Fly");
    }

    public virtual void  DestroyGameObject() {
        Destroy(gameObject);
    }
}
