/*
 * Flies an enemy helicopter along a one-way route that branches at random, then hovers and fires
 * at the player. It heads from Pos1 to Pos2 and picks Pos31 or Pos32 on reaching Pos2. On arriving
 * at the chosen one it aims for Pos4 and switches to firing mode, in which Update stops moving it
 * and FireBullet spawns a bullet aimed at the player about once a second. Hits are counted and
 * handled by Dismantle as in the looping helicopter, with StopAnim removing the component four
 * seconds after destruction.
 */
using System;
using UnityEngine;

[Serializable]
public class EnemyHeliAI_TG : MonoBehaviour {
    private Transform mTransform;
    public GameObject Pos1;
    public GameObject Pos2;
    public GameObject Pos31;
    public GameObject Pos32;
    public GameObject Pos4;
    public Transform Target;
    public GameObject ExplosionPrefab;
    public int CollisionsCount;
    private Helicopter_Weapon_Script HelicopterWeaponScript;
    private bool Hit;
    /// <summary>
    /// Once true, Update stops steering and moving the helicopter and fires instead.
    /// </summary>
    public bool Responsivefire;
    public GameObject BulletPrefab;
    private Transform PlayerTransform;
    public GameObject RocketLauncher;
    /// <summary>
    /// Seconds since the last shot; it grows from Start onward, so the first shot can come as soon
    /// as firing mode begins.
    /// </summary>
    private float Delay;
    /// <summary>
    /// Ensures the random branch is chosen only once while the helicopter is near Pos2.
    /// </summary>
    private bool positionCheck;

    public virtual void Awake() {
        mTransform=transform;
    }

    public virtual void  Start() {
        Responsivefire=false;
        positionCheck=false;
        Target=Pos1.transform;
        Vector3 centerOfMass=rigidbody.centerOfMass;
        centerOfMass.z=-2;
        rigidbody.centerOfMass=centerOfMass;
        HelicopterWeaponScript=(Helicopter_Weapon_Script)GameObject.FindGameObjectWithTag("Player").GetComponent("Helicopter_Weapon_Script");
        PlayerTransform=GameObject.FindGameObjectWithTag("Player").transform;
    }

    public virtual void  Update() {
        Delay+=Time.deltaTime;
        if (Vector3.Distance(mTransform.position, Pos1.transform.position) < 2) Target=Pos2.transform; else if (Vector3.Distance(mTransform.position, Pos2.transform.position) < 2) {
            if (!positionCheck) {
                positionCheck=true;
                // RandomPosition returns 1 or 2, so exactly one of the two branch waypoints is
                // chosen.
                int index=RandomPosition();
                if (index == 1) Target=Pos31.transform; else if (index == 2) Target=Pos32.transform;
            }
        } else if (Vector3.Distance(mTransform.position, Target.position) < 2) {
            // Reached when the helicopter is near its current target but not near Pos1 or Pos2,
            // that is, at the chosen branch waypoint.
            Target=Pos4.transform;
            Responsivefire=true;
        }
        print(Target);
        if (!Responsivefire) {
            var rotation = Quaternion.LookRotation(Target.position - mTransform.position, Vector3.up);
            mTransform.rotation=Quaternion.Slerp(mTransform.rotation, rotation, Time.deltaTime * 1.5f);
            // Moves at up to 25.5 units per second toward the target.
            mTransform.position=Vector3.MoveTowards(mTransform.position, Target.position, Time.deltaTime * 25.5f);
        } else if (Responsivefire && Delay >= 1) {
            // Resetting Delay to zero spaces shots at least one second apart.
            Delay=0;
            FireBullet();
        }
        if (Hit) mTransform.Rotate(new Vector3(0, 3, 0));
    }

    public virtual void  OnCollisionEnter(Collision collision) {
        switch (collision.gameObject.name) {
        case "HomingMissilePrefab(Clone)":
        case "Bomb(Clone)":
            Dismantle();
            break;
        case "RocketProjectile(Clone)":
            // Rocket and bullet hits share CollisionsCount: the thresholds are 6 for rockets and
            // 20 for bullets.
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
        rigidbody.isKinematic=false;
        rigidbody.constraints=RigidbodyConstraints.None;
        foreach (Material mat in renderer.materials){
            mat.SetColor("_Color",new Color(0.165f, 0.165f, 0.165f, 1));
            mat.SetColor("_SpecColor", new Color(0, 0, 0));
        }
    }

    public virtual void  FireBullet() {
        // The aim is taken from the helicopter's own position, but the bullet spawns at
        // RocketLauncher's position.
        var rotation = Quaternion.LookRotation(PlayerTransform.position - mTransform.position, Vector3.up);
        Instantiate(BulletPrefab, RocketLauncher.transform.position, rotation);
    }

    public virtual void  StopAnim() {
        Destroy(this);
        animation.Stop("Fly");
    }

    public virtual void  DestroyGameObject() {
        Destroy(gameObject);
    }

    public virtual int RandomPosition() {
        // The integer overload excludes the upper bound, so Range(1, 3) yields 1 or 2 with equal
        // chance.
        return UnityEngine.Random.Range(1, 3);
    }
}
