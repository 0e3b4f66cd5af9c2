/*
 * Shows one place where a piece drops (chapter, level and race) and raises jump with the chapter
 * and level when clicked, unless the place is locked.
 */
using System;
using UnityEngine;

public class DropEntry : MonoBehaviour
{
    /// <summary>
    /// Argument indices put chapter and level on the first line and the race, argument 1, on the
    /// second.
    /// </summary>
    const string Format = "第{0}章 第{2}关\n{1}";
    private UISprite img;
    public UILabel lbWhere;

    public event Action<int, int> jump;

    int chapter;
    int level;

    public GameObject locks;
    
    public void Show(DropPlace place,bool isUnlocked = true)
    {
        chapter = place.chapter;
        level = place.level;

        // The lock overlay's active state also serves as the locked flag that OnClick reads.
        locks.SetActive(!isUnlocked);

        lbWhere.text = string.Format(Format, chapter, place.race, level);
    }

    public void OnClick()
    {
        if (locks.activeSelf)
        {
            return;
        }
        if (jump != null)
        {
            jump(chapter, level);
        }
    }


}
