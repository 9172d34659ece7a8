/*
 * Deactivates its object on wake unless the object's name matches the selected player helicopter.
 */
using System;
using UnityEngine;

[Serializable]
public class F16_Store_Script : MonoBehaviour {

	public virtual void Awake () {
		if (AppLevelData.PlayerHelicopter != gameObject.name) gameObject.SetActive(false);
    }
}
