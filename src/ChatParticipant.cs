using UnityEngine;

[AddComponentMenu("NGUI/Examples/Chat Participant")]
public class ChatParticipant : MonoBehaviour
{
	void Start ()
	{
		// Without a HUDRoot this component removes itself at startup.
		if (FindObjectOfType<HUDRoot>() == null)
        {
            Destroy(this);
            return;
        }
	}
}
