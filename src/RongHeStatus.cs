/*
 * Drives the fusion status label: a hint naming the next color, tinted with that color, or a
 * success message that restarts the label's HOTween animations.
 */
using UnityEngine;
using Holoville.HOTween;
using System;

[Serializable]
public class RongHeStatus
{
    public UILabel lbStatus;
    HOTweenComponent successTween;
    public bool isVisible
    {
        set
        {
            lbStatus.cachedGameObject.SetActive(value);
        }
    }

    public void Init()
    {
        // Must run before HintSuccess for the animation to play; without a HOTweenComponent the
        // tween is skipped.
        successTween = lbStatus.GetComponent<HOTweenComponent>();
    }

    public ColorData nextColor { get; private set; }
    public void HintFor(int color)
    {
        // Input color 2 produces a hint about color 3, using that color's name and tint.
        int nColor = color + 1;
        nextColor = PJGlobal.instance.colorSearch[nColor];
        string colorName = nextColor.name;
        string colorValue = NGUIText.EncodeColor24(nextColor.value);
        lbStatus.text = string.Format("有几率获得[{0}]{1}配件[-]", colorValue, colorName);
    }

    public void HintSuccess()
    {
        lbStatus.text = "合成成功！";
        if (successTween != null)
        {
            var tweens = successTween.generatedTweeners;
            for (int i = 0; i < tweens.Count; i++)
            {
                tweens[i].Restart();
            }
        }
    }
}
