// Stand-in for SmoothFollow, Unity's standard camera script: the type alone, as no member of it is called.
using UnityEngine;

public class SmoothFollow : MonoBehaviour { }
