/*
 * Plays the story of the level in RaceLevel.Need: Play and PlayCgShowGk set isPlaying, enable the
 * guide UI, show or hide the dialogue background and hand EnterStory to UIChange.LoadAys;
 * EnterStory activates the first StoryId of the level's row. End hands LeaveStory to LoadAys only
 * while playing, and LeaveStory restores the peek UI unless IsEnterNextLevel is set.
 */
using UnityEngine;

public class StoryPlayer : MonoBehaviour
{
    public static StoryPlayer instance;

    bool isPlaying = false;
    bool isEnterNextLevel = false;

    public bool IsEnterNextLevel
    {
        get { return isEnterNextLevel; }
        set { isEnterNextLevel = value; }
    }

    void Awake()
    {
        instance = this;
    }

    public void Play()
    {
        isPlaying = true;
        UIChange.instance.SetGuideUIActive(true); // 防止导航的按钮在剧情播放阶段被点击。
        DialogueManager.Instance.ShowBg();
        UIChange.instance.LoadAys(EnterStory);
    }

    /// <summary>
    /// 播放过场大情，然后打开关卡界面
    /// </summary>
    public void PlayCgShowGk()
    {
        isPlaying = true;
        UIChange.instance.SetGuideUIActive(true); // 防止导航的按钮在剧情播放阶段被点击。
        DialogueManager.Instance.HideBg();
        UIChange.instance.LoadAys(EnterStory);
    }

    void EnterStory()
    {
        UIChange.instance.HidePeek();

        
        int id = RaceLevel.Need.id;
        int storyId = CsvTable<Level>.GetRow(id).StoryId[0];

        StoryManager.ActiveStory(storyId);
    }

    void LeaveStory()
    {
        if (!isEnterNextLevel) {
            UIChange.instance.ShowPeek();
        }
        isPlaying = false;
    }

    public void End()
    {
        if (isPlaying)
            UIChange.instance.LoadAys(LeaveStory);
        // Hides the background whether or not a story was playing.
        DialogueManager.Instance.HideBg();
    }
}
