/*
 * Logs the name of every object it collides with and deactivates LevelTurn and EnterTurn markers,
 * without the player state changes that CollideRoadObject makes for them.
 */
using UnityEngine;

public class CollisionTest : MonoBehaviour {

	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		
	}

     void OnCollisionEnter(Collision pCollision)
    {
        string tName = pCollision.gameObject.name;
        Debug.Log("pCollision.gameObject.name： " + pCollision.gameObject.name);
        if (tName.Equals("LevelTurn"))
        {
            pCollision.gameObject.SetActive(false);
        }
        else if (tName.Equals("EnterTurn"))
        {
            pCollision.gameObject.SetActive(false);
        }
    }
}
