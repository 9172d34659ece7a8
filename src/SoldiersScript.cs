using System;
using UnityEngine;

/// <summary>
/// Marks a soldier; a blast sets Destroyed.
/// </summary>
[Serializable]
public class SoldiersScript : MonoBehaviour {
	public bool Destroyed;
}
