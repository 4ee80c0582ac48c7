// Plain stand-in for Unity's MouseLook, which turns the camera with the mouse in the editor only:
// the game runs as on a phone, where it stays disabled.
using UnityEngine;

public class MouseLook : MonoBehaviour { }
