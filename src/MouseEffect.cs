/*
 * On each left mouse press, moves this object to the cursor and restarts one tween per child
 * sprite, each fading it to alpha 0 while sizing it to size, each starting interval seconds after
 * the one before. Awake builds the tweens once with AutoKill off so they can be restarted.
 */
using UnityEngine;
using Holoville.HOTween;

class MouseEffect : MonoBehaviour
{
    Transform trans;
    UISprite[] imgs;
    Tweener[] tweens;

    public float animTime = 1;
    public float interval = 0.2f;
    public int size = 80;

    public static MouseEffect instance;

    void Awake()
    {
        instance = this;
        trans = transform;
        imgs = trans.GetComponentsInChildren<UISprite>(true);
        tweens = new Tweener[imgs.Length];
        for (int i = 0; i < imgs.Length; i++)
        {
            tweens[i] = HOTween.To(
                imgs[i],
                animTime,
                new TweenParms().Prop("alpha", 0).Prop("width", size).Prop("height", size)
                    .Ease(EaseType.EaseOutCirc)
                    .AutoKill(false)
                    .Delay(i * interval)
                );
        }
    }

    void LateUpdate()
    {
        if (Input.GetMouseButtonDown(0))
        {
            Vector3 p = Input.mousePosition;
            // Normalizes to 0..1 and recentres: a click at the screen centre maps to local (0, 0),
            // one at the right edge to UIGlobal.Width / 2.
            p.x = p.x / Screen.width;
            p.y = p.y / Screen.height;
            p.x = (p.x - 0.5f) * UIGlobal.Width;
            p.y = (p.y - 0.5f) * UIGlobal.manualHeight;
            trans.localPosition = p;
            for (int i = 0; i < tweens.Length; i++)
            {
                tweens[i].Restart();
            }
        }
    }

}
