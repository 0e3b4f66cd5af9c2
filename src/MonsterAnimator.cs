using UnityEngine;

public abstract class MonsterAnimator : MonoBehaviour 
{
	/// <summary>
	/// Base for monster animators; subclasses override Start and Update.
	/// </summary>
	protected MonsterAnimator(){}

	// Use this for initialization
	public virtual void Start () 
	{
	}
	
	// Update is called once per frame
	public virtual void Update () 
	{
	}
}
