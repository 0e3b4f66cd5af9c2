/*
 * Component that removes itself at Start when no HUDRoot instance exists.
 */
using UnityEngine;

[AddComponentMenu("NGUI/Examples/Chat Participant")]
public class ChatParticipant : MonoBehaviour
{
	void Start ()
	{
		if (HUDRoot.Instance == null)
        {
            Destroy(this);
            return;
        }
	}
}
