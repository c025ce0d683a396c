// Stand-in for Unity's standard asset CombineChildren: combining meshes is rendering, so it is empty.
using UnityEngine;

public class CombineChildren : MonoBehaviour { }
