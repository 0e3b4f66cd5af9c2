using UnityEngine;

/// <summary>
/// Marks the Main object once the game has started (added by Main.StartGame).
/// </summary>
public class MainHead : MonoBehaviour
{
}
