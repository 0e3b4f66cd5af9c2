// Stand-in for NGUI (third-party Unity UI kit): UIProgressBar, a bar filled from 0 to 1; keeps its value.
using UnityEngine;

public class UIProgressBar : MonoBehaviour
{
    protected float mValue = 1f;

    public float value { get { return mValue; } set { mValue = Mathf.Clamp01(value); } }
}
