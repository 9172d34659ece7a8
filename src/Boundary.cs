/*
 * Serializable pair of 2D corners, min and max, editable in Unity's Inspector.
 */
using UnityEngine;

[System.Serializable]
public class Boundary {
	public Vector2 min;
	public Vector2 max;
}
