// Stand-in for HOTween (third-party tween library): HOTweenComponent, the component holding the tweens made with HOTween's editor.
using System.Collections.Generic;
using UnityEngine;

namespace Holoville.HOTween
{
    public class HOTweenComponent : MonoBehaviour
    {
        // No editor data comes with the stand-in, so the list holds only the tweens code puts in it.
        public List<Tweener> generatedTweeners = new List<Tweener>();
    }
}
