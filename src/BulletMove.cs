using UnityEngine;

/// <summary>
/// Moves a bullet forward at speed; a recycled bullet is put away (inactive) for reuse.
/// </summary>
public class BulletMove : MonoBehaviour
{
	public float speed;

	void Update()
	{
		transform.Translate(Vector3.forward * speed * Time.deltaTime);
	}

	//回收子弹
	public void RecyleObj()
	{
		gameObject.SetActive(false);
	}
}
