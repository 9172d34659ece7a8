/*
 * Turns a scenery object into wreckage the first time one of the player's projectiles hits it.
 * Start caches a renderer and, for objects tagged target, the player's weapon script. On a
 * qualifying hit the collision handler hides the Arrow, retags and reports targets through SetTag,
 * darkens the materials through ChangeMatColor, sinks and tilts the object, and adds a reward to
 * AppLevelData.doller chosen by the object's name. The component then removes itself, so later
 * hits leave the wreck alone; bullet hits also spawn an explosion effect.
 */
using System;
using UnityEngine;

[Serializable]
public class DestroyObjects_Script : MonoBehaviour {
    /// <summary>
    /// Renderer whose materials are darkened on destruction; found in Start and read by
    /// ChangeMatColor.
    /// </summary>
    private Renderer mainRenderer;
    public GameObject explosion_Prefab;
    public Helicopter_Weapon_Script HelicopterWeaponScript;
    /// <summary>
    /// Set when the sink-and-tilt is applied, so each name branch moves the object at most once.
    /// </summary>
    private bool isRotated;
    public GameObject Arrow;

    public virtual void Start() {
        // GetComponentInChildren also checks this object itself, so a renderer on the object or on
        // a child is found; the renderer property is the fallback when none is returned.
        mainRenderer=(Renderer)gameObject.GetComponentInChildren(typeof(Renderer));
        if (!mainRenderer) mainRenderer=renderer;
        // Only target-tagged objects need the weapon script, since only they call SetTag; an
        // object tagged Player carrying Helicopter_Weapon_Script must exist when Start runs.
        if (gameObject.tag.Equals("target")) HelicopterWeaponScript=(Helicopter_Weapon_Script)GameObject.FindGameObjectWithTag("Player").GetComponent("Helicopter_Weapon_Script");
    }

    public virtual void  OnCollisionEnter(Collision collision) {
        // Projectiles are recognised by the names Unity gives instantiated prefab copies, so
        // renaming a prefab or spawning it another way stops its hits from counting.
        if (collision.gameObject.name.Equals("HomingMissilePrefab(Clone)") || collision.gameObject.name.Equals("RocketProjectile(Clone)") || collision.gameObject.name.Equals("Bullet(Clone)") || collision.gameObject.name.Equals("Bomb(Clone)")) {
            Arrow.SetActive(false);
            // Objects without the target tag are still wrecked and rewarded but never call the
            // weapon script.
            if (gameObject.tag.Equals("target")) SetTag();
            ChangeMatColor();
            // Each branch sinks the object 2 units along its local Y and tilts it; the reward is 5
            // for Barrel, BarrelM and Crate, 50 for Hangar, the tents, Oil_Tank, Radar_booth and
            // Sandbag, and 25 for the tanks, TG, Transport_Chopper and towers. Example: a Hangar
            // hit by a Bomb adds 50.
            if (gameObject.name.Equals("Barrel") && !isRotated) {
                isRotated=true;
                transform.Translate(0, -2, 0);
                transform.Rotate(10, 0, -13);
                AppLevelData.doller+=5;
            } else if (gameObject.name.Equals("BarrelM") && !isRotated) {
                isRotated=true;
                transform.Translate(0, -2, 0);
                transform.Rotate(10, 0, -13);
                AppLevelData.doller+=5;
            } else if (gameObject.name.Equals("Crate") && !isRotated) {
                isRotated=true;
                transform.Translate(0, -2, 0);
                transform.Rotate(10, 0, -13);
                AppLevelData.doller+=5;
            } else if (gameObject.name.Equals("Hangar") && !isRotated) {
                isRotated=true;
                transform.Translate(0, -2, 0);
                transform.Rotate(10, 0, -13);
                AppLevelData.doller+=50;
            } else if (gameObject.name.Equals("Large_Tent") && !isRotated) {
                isRotated=true;
                transform.Translate(0, -2, 0);
                transform.Rotate(10, 0, -13);
                AppLevelData.doller+=50;
            } else if (gameObject.name.Equals("Military_tent") && !isRotated) {
                isRotated=true;
                transform.Translate(0, -2, 0);
                transform.Rotate(10, 0, -13);
                AppLevelData.doller+=50;
            } else if (gameObject.name.Equals("Oil_Tank") && !isRotated) {
                isRotated=true;
                transform.Translate(0, -2, 0);
                transform.Rotate(10, 0, -13);
                AppLevelData.doller+=50;
            } else if (gameObject.name.Equals("Radar_booth") && !isRotated) {
                isRotated=true;
                transform.Translate(0, -2, 0);
                transform.Rotate(10, 0, -13);
                AppLevelData.doller+=50;
            } else if (gameObject.name.Equals("Sandbag") && !isRotated) {
                isRotated=true;
                transform.Translate(0, -2, 0);
                transform.Rotate(10, 0, -13);
                AppLevelData.doller+=50;
            } else if (gameObject.name.Equals("Tank_CV") && !isRotated) {
                isRotated=true;
                transform.Translate(0, -2, 0);
                transform.Rotate(10, 0, -13);
                AppLevelData.doller+=25;
            } else if (gameObject.name.Equals("Tank_ML") && !isRotated) {
                isRotated=true;
                transform.Translate(0, -2, 0);
                transform.Rotate(10, 0, -13);
                AppLevelData.doller+=25;
            } else if (gameObject.name.Equals("Tank_N1") && !isRotated) {
                isRotated=true;
                transform.Translate(0, -2, 0);
                transform.Rotate(10, 0, -13);
                AppLevelData.doller+=25;
            } else if (gameObject.name.Equals("Tank_APC") && !isRotated) {
                isRotated=true;
                transform.Translate(0, -2, 0);
                transform.Rotate(10, 0, -13);
                AppLevelData.doller+=25;
            } else if (gameObject.name.Equals("TG") && !isRotated) {
                isRotated=true;
                transform.Translate(0, -2, 0);
                transform.Rotate(10, 0, -13);
                AppLevelData.doller+=25;
            } else if (gameObject.name.Equals("Transport_Chopper") && !isRotated) {
                isRotated=true;
                transform.Translate(0, -2, 0);
                transform.Rotate(10, 0, -13);
                AppLevelData.doller+=25;
            } else if (gameObject.name.Equals("Watchtower") && !isRotated) {
                isRotated=true;
                // The two tall towers sink only 0.9 units and tilt the other way round Z, with a
                // small turn round Y.
                transform.Translate(0, -.9f, 0);
                transform.Rotate(10, 5, 13);
                AppLevelData.doller+=25;
            } else if (gameObject.name.Equals("Water_Tower") && !isRotated) {
                isRotated=true;
                transform.Translate(0, -.9f, 0);
                transform.Rotate(10, 5, 13);
                AppLevelData.doller+=25;
            } else if (gameObject.name.Equals("Wooden_Tower") && !isRotated) {
                isRotated=true;
                transform.Translate(0, -2, 0);
                transform.Rotate(10, 0, -13);
                AppLevelData.doller+=25;
            } else if (gameObject.name.Equals("Barrel")) AppLevelData.doller+=5;
            // Removes only this component, not the GameObject, so the wreck stays in the scene;
            // Unity defers the removal to the end of the frame, which is why the bullet check
            // below still runs.
            Destroy(this);
        }
        // Only bullets spawn the effect here, placed at the bullet's collider position with this
        // object's rotation.
        if (collision.gameObject.name.Equals("Bullet(Clone)")) Instantiate(explosion_Prefab, collision.collider.transform.position, transform.rotation);
    }

    public virtual void  ChangeMatColor() {
        // Reading materials gives this renderer its own material instances, so other objects
        // sharing the same materials keep their colours; each gets a dark grey main colour and a
        // black specular colour.
        foreach (Material mat in mainRenderer.materials){
            mat.SetColor("_Color",new Color(0.165f, 0.165f, 0.165f, 1));
            mat.SetColor("_SpecColor", new Color(0, 0, 0));
        }
    }

    public virtual void  SetTag() {
        // The tag changes before the weapon script is called, so the call already sees this object
        // as Finish.
        gameObject.tag="Finish";
        HelicopterWeaponScript.UpdateTargetObjects();
    }

    public virtual void  DestroyObject() {
        // Removes the whole GameObject, unlike the Destroy(this) in the collision handler, which
        // leaves the wreck.
        Destroy(gameObject);
    }
}
