using UnityEngine;
using Holoville.HOTween;

namespace Nightmare
{
    /// <summary>
    /// Restarts the HOTween tweens under the object each time it is shown.
    /// </summary>
    public class RestartTween : MonoBehaviour
    {
        void OnEnable()
        {
            HOTweenComponent[] comps = GetComponentsInChildren<HOTweenComponent>();
            for (int i = 0; i < comps.Length; i++)
            {
                var tweens = comps[i].generatedTweeners;
                for (int j = 0; j < tweens.Count; j++)
                {
                    tweens[j].Restart();
                }
            }
        }
    }
}
