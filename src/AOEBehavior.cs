using UnityEngine;

/// <summary>
/// Marks an area-damage projectile: its hit shakes the camera.
/// </summary>
public class AOEBehavior : MonoBehaviour
{
}
