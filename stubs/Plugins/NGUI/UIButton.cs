// Stand-in for NGUI (third-party Unity UI kit): UIButton, the clickable button component (taps reach it as messages).
using UnityEngine;

public class UIButton : MonoBehaviour
{
}
