using UnityEngine;

/// <summary>
/// Carried by every bullet, missile and skill object: the damage it does on a hit.
/// </summary>
public class AmmunitionInfo : MonoBehaviour
{
	public int ammunitionData;	//伤害
}
