// Stand-in for NGUI (third-party Unity UI kit): UIScrollView, the draggable content of a clipped UIPanel.
using UnityEngine;

public class UIScrollView : MonoBehaviour
{
}
