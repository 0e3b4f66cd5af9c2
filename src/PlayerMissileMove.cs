using UnityEngine;

/// <summary>
/// Moves the player's missile forward at speed; it is destroyed when it hits.
/// </summary>
public class PlayerMissileMove : MonoBehaviour
{
	public float speed;

	void Update()
	{
		transform.Translate(Vector3.forward * speed * Time.deltaTime);
	}

	public void OnKill()
	{
		Destroy(gameObject);
	}
}
