/*
 * Fills the level intro panel from a LevelNeed and starts the chosen level. Show sets sequence,
 * chapter sprite, race type, goal and suggested power, and for race levels rebuilds the drop icons
 * and shows raceRelatives; Continue sends race levels to the Ready screen and others to
 * StoryPlayer.
 */
using UnityEngine;

public class UILevelIntro : MonoBehaviour {
	const string SuggestFormat = "{0}(当前{1})";

	public UILabel lbRace;
	public UILabel lbBaseGoal;
	public UILabel lbSuggest;

	public GameObject prefabDrop;
	public ContainerHLayout layout;
	PersistPool<StarIcon> drops;

	public UILabel lbLevelSeq;
	public UISprite imgChapterSeq;

    // 挑战类型界面特有的

    public GameObject[] raceRelatives;
	
	// Unity函数
	void Awake(){
		drops = new PersistPool<StarIcon>(prefabDrop, layout.container.gameObject);
	}

    public void Show(LevelNeed data)
    {
        bool isRace = data.isRace;

        // E.g. chapter 1 level 5 shows 3; levels in other chapters show lvSeq unchanged.
        int seq = data.lvSeq;

        if ( data.chapterSeq == 1 ) { // 第一章节
            if (seq <= 2) {
                seq = 0; // 显示第0关
            }
            else {
                seq = seq - 2; // 此时，第三关对应第一关，以此类推
            }
        }

        lbLevelSeq.text = seq.ToString();
        // E.g. chapter 3 uses the sprite Di3Zhang.
        imgChapterSeq.spriteName = string.Format("Di{0}Zhang", data.chapterSeq);

		lbRace.text = data.raceType;
		lbBaseGoal.text = data.baseGoal;

		int zhanli = PlayerInfo.zhanLi;
		// E.g. suggest 5000 and zhanLi 4200 show "5000(当前4200)".
		lbSuggest.text = string.Format(SuggestFormat, data.suggest, zhanli);

        if (isRace) {
			// drops.OnDisable, the same call made when this component is disabled, runs before one
			// icon per drop item is generated.
			OnDisable();
			int len = data.dropItems.Count;
            for (int i = 0; i < len; i ++ ) {
                DropItem drop = data.dropItems[i];
                StarIcon item = drops.Generate(true);
                UIGlobal.SetPropFace(item.imgContent, drop.id);
                item.status.starLevel = drop.cup;
            }

        layout.Reposition();
        }

        for (int i = 0; i < raceRelatives.Length; i ++) {
            raceRelatives[i].SetActive(isRace);
        }
	}

	public void Continue()
    {
        if ( RaceLevel.Need.gk == null ) {
            UINotify.Show("请您先选中一个需要进入的关卡。");
            return;
        }

        // An inactive level is ignored without a message.
        if (!RaceLevel.Need.gk.active)
            return;

        bool isRace = RaceLevel.Need.isRace;
        if (isRace)
        {
            UIGame.gt = GameType.Normal;
            PeiJianPromote.isShowDrop = false;
            UIChange.instance.ChangeTo("Ready");
        }
        else
        {
            StoryPlayer.instance.Play();
        }
    }

	void OnDisable()
    {
		drops.OnDisable();
	}

	// 测试
	public void PlayVideo()
    {
		EventManager.TriggerEvent(EventKey.PlayGKVideo, false, RaceLevel.Need.id);
	}
}
