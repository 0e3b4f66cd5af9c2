// Stand-in for NGUI (third-party Unity UI kit): UIButtonMessage, sends a message to a target when its object is tapped or pressed.
using UnityEngine;

public class UIButtonMessage : MonoBehaviour
{
    public enum Trigger
    {
        OnClick,
        OnPress,
    }

    /// <summary>
    /// The object the message goes to; its own object when null.
    /// </summary>
    public GameObject target;
    public string functionName;
    public Trigger trigger = Trigger.OnClick;

    void OnClick()
    {
        if (trigger == Trigger.OnClick) Send();
    }

    void OnPress(bool isPressed)
    {
        if (isPressed && trigger == Trigger.OnPress) Send();
    }

    void Send()
    {
        if (target == null) target = gameObject;
        target.SendMessage(functionName, gameObject, SendMessageOptions.DontRequireReceiver);
    }
}
