/*
 * Keeps the player's network-side saved state: ids, own score and rank entry, world and friend
 * rankings, per-friend assist counts, invited ids, mail, notices and ranking refresh timestamps.
 * The Set/Add methods store server replies by swapping in whole lists. The getters build filtered
 * or merged copies and splice the shared myRankInfo object into rank lists, so the player's own
 * entry appears in them. Notice storage dedupes by id, caps the list at 20, deletes cached images
 * of dropped notices, queues images to load and persists through Save.SaveData. A WebClient
 * subclass adds a settable request timeout.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using System.Net;
using System.IO;
using System.IO.Compression;

/// <summary>
/// Fields are public so the save system can serialize them; Init gives every list an empty instance
/// and myRankInfo a blank entry, while scoreInfo stays null until GetMyScoreInfo builds it.
/// </summary>
public class NetDataSave : SaveBase
{
    public long myId = 0;//玩家ID
    /// <summary>
    /// Rank held by myRankInfo just before SaveMyScoreInfo overwrote its score, so it can be
    /// compared with a later rank.
    /// </summary>
    public int lastRank;
    public int bId = 0;//bid
    /// <summary>
    /// Cleared whenever a new machine identifier is stored.
    /// </summary>
    public bool isBind = false;
    public ScorePostRequest scoreInfo; //上传成绩

    //奖励信息 
    public RewardGetResponce rewardInfo;
    //无限制排行榜 
    public List<RankGetResponce> unLimitRank;
    //无限制排行我的赛车 
    public List<int> unLimit_assisRunCount;
    //世界排行榜 
    public List<RankGetResponce> worldRank;
    // 朋友排行榜 
    public List<RankGetResponce> friendRank;
    /// <summary>
    /// One object shared with the rank lists: CheckContainsAndReplace and Check_friendrank_replace
    /// insert this same instance, so later edits through SaveMyScoreInfo show up in those lists.
    /// </summary>
    public RankGetResponce myRankInfo;
    //我的邮箱 
    public List<MailGetResponce> mailList;
    //系统公告
    public List<NoticeGetResponce> noticeList;

    //上次获取无限制排行的时间 
    public double unlimit_assisRun_ts = 0;
    //上次获取世界排行的时间 
    public double worldrank_ts = 0;
    public double friend_rank_ts = 0;
    //已经邀请的好友列表
    public List<int> inviteBid;

    public string machineIdentifier;

    public NetDataSave() : base() 
    {

    }
    override public void Init()
    {
        base.Init();
        worldRank = new List<RankGetResponce>();
        unLimitRank = new List<RankGetResponce>();
        unLimit_assisRunCount = new List<int>();
        mailList = new List<MailGetResponce>();
        noticeList = new List<NoticeGetResponce>();
        friendRank = new List<RankGetResponce>();
        inviteBid = new List<int>();
        myRankInfo = new RankGetResponce();
    }

    public void SetMyId(long id) 
    {
        myId = id;
        Debug.Log("idddddd" + myId);
    }
    /// <summary>
    /// Besides storing the id, this marks the login state as 1 in HttpUtility.
    /// </summary>
    public void Set_AiPai_bid(int id)
    {
        bId = id;
        Debug.LogError("绑定bid成功" + id);
        HttpUtility.Login_state = 1;
    }
    public int Get_AiPai_bid()
    {
        return bId;
    }


    /// <summary>
    /// 获取玩家ID号
    /// </summary>
    /// <returns></returns>
    public long GetMyId() 
    {
        return myId;
    }

    public string GetMachineIdentifier()
    {
        return machineIdentifier;
    }

    public void SetMachineIdentifier(string machineIdentifier)
    {
        this.machineIdentifier = machineIdentifier;
        isBind = false;
    }

    /// <summary>
    /// 保存玩家当前状态数据
    /// </summary>
    /// <param name="scoreInfo"></param>
    public void SaveMyScoreInfo(ScorePostRequest scoreInfo)
    {
        // lastRank is read before info and score are overwritten, so it keeps the previous rank;
        // the score is replaced even when the new one is lower.
        this.scoreInfo = scoreInfo;
        RankGetResponce info = GetMyRankInfo();
        lastRank = info.rank;
        info.info = scoreInfo.info;
        info.score = scoreInfo.score;
    }
    /// <summary>
    /// 获取玩家最高成绩
    /// </summary>
    /// <returns></returns>
    public int GetHighScore()
    {
        return this.GetMyRankInfo().score;
    }
    /// <summary>
    /// 检查邀请的Bid,如果重复 return true，如果不重复保存搭列表return fasle
    /// </summary>
    /// <param name="friendBid"></param>
    /// <returns></returns>
	public bool CheckInviteBid(int friendBid)
	{
		// Records the id on first sight; a second call with the same id finds it and returns true.
		if(!this.inviteBid.Contains(friendBid))
		{
			inviteBid.Add(friendBid);
			return false;
		}
		return true;
    }

    private void RemoveInviteBid(int bid)
    {
        if (inviteBid.Contains(bid))
        {
            inviteBid.Remove(bid);
        }
    }

    /// <summary>
    /// 获取玩家存储的 ScorePostRequest()数据
    /// </summary>
    /// <returns></returns>
    public ScorePostRequest GetMyScoreInfo() 
    {
        // Built lazily with score 0 and info set to the serialized current player status, so
        // callers never receive null.
        if (scoreInfo == null)
        {
            scoreInfo = new ScorePostRequest();
            scoreInfo.score = 0;
            scoreInfo.info = JsonManager.ObjectToString(PlayerInfo.GetCurStatus());
        }
        return scoreInfo;
    }
    /// <summary>
    /// 无限排行没有自己的类型信息
    /// </summary>
    /// <returns></returns>
    public List<RankGetResponce> GetUnLimitRank() 
    {
        // Get_friendrank appends the player's own entry, so this loop filters out uid == myId to
        // leave only other players.
        List<RankGetResponce> friendRank = this.Get_friendrank();
        List<RankGetResponce> unlimitRank = new List<RankGetResponce>();
        for (int i = 0; i < friendRank.Count; i++)
        {
            if (friendRank[i].uid == myId)
                continue;
            unlimitRank.Add(friendRank[i]);
        }
        return  unlimitRank;
    }
    /// <summary>
    /// Same list as GetUnLimitRank but keeping the player's own entry; the loop copies into a new
    /// list so the caller can change it freely.
    /// </summary>
    public List<RankGetResponce> GetUnLimitRankIncludeSelf()
    {
        List<RankGetResponce> friendRank = Get_friendrank();
        List<RankGetResponce> unlimitRank = new List<RankGetResponce>();
        for (int i = 0; i < friendRank.Count; i++)
        {
            unlimitRank.Add(friendRank[i]);
        }
        return unlimitRank;
    }
    /// <summary>
    /// 获取自己的排行榜信息
    /// </summary>
    /// <returns></returns>
    public RankGetResponce GetMyRankInfo()
    {
        // Lazily creates the entry and fills info from the current player status when empty, so
        // SaveMyScoreInfo and the rank merges always have an object to use.
        if(myRankInfo == null)
        {
            myRankInfo = new RankGetResponce();
        }
        if(myRankInfo.info == null)
        {
            myRankInfo.info = JsonManager.ObjectToString(PlayerInfo.GetCurStatus());
        }
        return myRankInfo;
    }

    /// <summary>
    /// 保存自己的排行榜信息
    /// </summary>
    /// <param name="myRank"></param>
    public void SetMyRankInfo(RankGetResponce myRank)
    {
        myRankInfo = myRank;
    }
    /// <summary>
    /// 保存世界榜的全局数据
    /// </summary>
    /// <param name="list"></param>
    public void AddWorldRank(List<RankGetResponce> list)
    {
        // Clear empties the previous list object before the field points at the new one, so
        // anything still holding the old list sees it empty.
        if (worldRank != null)
        {
            worldRank.Clear();
        }
        worldRank = list;
        Debug.Log(worldRank.Count+"————世界棒的个数");
    }
    /// <summary>
    /// 世界榜的排序信息
    /// </summary>
    /// <returns></returns>
    public List<RankGetResponce> GetWorldRank()
    {
        // The merge edits worldRank itself, so the stored list keeps the spliced own entry between
        // calls.
        CheckContainsAndReplace();
        return worldRank;
    }
    /// <summary>
    /// 检查是否存在数据如果不存在就加进去，存在就多比较一下使用最新的
    /// </summary>
    private void  CheckContainsAndReplace()
    {
        // hasOwnEntry is true when an own entry is there. Otherwise myRankInfo is
        // appended, the list is re-sorted and its last entry is dropped once it exceeds 50.
        bool hasOwnEntry = false;
        // The uid is set before the scan so an appended myRankInfo is recognized as the player's
        // entry on later calls.
        myRankInfo.uid = myId;
        for (int i = 0; i < worldRank.Count; i++)
        {
            hasOwnEntry |= worldRank[i].uid == myId;
            // A stored own entry is replaced only when the local score is at least as high, e.g.
            // local 900 over stored 850 replaces, local 800 keeps the server's 850.
            if (worldRank[i].uid == myId&&myRankInfo.score>=worldRank[i].score)
            {
                worldRank[i] = myRankInfo;
                RankGetResponce.SortByScore(worldRank);
            }
        }
        if (!hasOwnEntry)
        {
            worldRank.Add(myRankInfo);
            RankGetResponce.SortByScore(worldRank);
            if (worldRank.Count > 50)
            {
                worldRank.RemoveAt(worldRank.Count - 1);
            }
        }
    }

    /// <summary>
    /// 跟新好友排行榜数据
    /// </summary>
    /// <param name="list"></param>
    public void Set_friend_rank(List<RankGetResponce> list)
    {
        if (friendRank == null)
        {
            friendRank = new List<RankGetResponce>();
        }
        // The old list is emptied before the reference moves, so holders of it see it empty.
        friendRank.Clear();
        friendRank = list;
        Debug.Log(friendRank.Count+"————好友的个数");
        //重置无限排行的帮跑次数
        if (unLimit_assisRunCount != null)
        {
            unLimit_assisRunCount.Clear();
        }
        else
        {
            unLimit_assisRunCount = new List<int>();
        }
        // unLimit_assisRunCount is rebuilt parallel to list, one count of 1 per entry, so index i
        // matches friendRank[i]; Add_unlimit_assits_count relies on that alignment.
        for (int i = 0; i < list.Count; i++)
        {

            unLimit_assisRunCount.Add(1);
            //判断是否已经玩过，如果玩过就移除掉本地邀请列表中的Bid
            if (list[i].isPlay)
            {
                RemoveInviteBid(list[i].bid);
            }
        }
    }
    /// <summary>
    /// 获取好友排行榜数据&&没玩的好友 放在排行榜最后
    /// </summary>
    /// <returns></returns>
    public List<RankGetResponce> Get_friendrank()
    {
        List<RankGetResponce> playedFriend = new List<RankGetResponce>();
        List<RankGetResponce> notplayFriend = new List<RankGetResponce>();
        List<RankGetResponce> verifiedList = new List<RankGetResponce>();
        List<RankGetResponce> returnList = new List<RankGetResponce>();
        // Sorts entries into played (friend or not) and not-played friends, skipping the player's
        // own uid and entries that are neither friend nor played.
        for (int i = 0; i < friendRank.Count; i++)
        {
            if (friendRank[i].isFriend && friendRank[i].isPlay&& friendRank[i].uid != myId)
            {
                playedFriend.Add(friendRank[i]);
            }
            else if (friendRank[i].isPlay == false&& friendRank[i].isFriend && friendRank[i].uid != myId)
            {

                notplayFriend.Add(friendRank[i]);
            }
            else if (friendRank[i].isFriend == false && friendRank[i].isPlay && friendRank[i].uid != myId)
            {
                playedFriend.Add(friendRank[i]);
            }
        }
        // Because playedFriend already excludes myId, no entry matches there and myRankInfo is
        // appended, then the played list is sorted by score.
        Check_friendrank_replace(playedFriend);

        returnList.AddRange(playedFriend);
        returnList.AddRange(notplayFriend);

        // Only one trailing entry is removed, e.g. 21 entries become 20; not-played friends sit at
        // the end, so they go first.
        if (returnList.Count > 20)
        {
            returnList.RemoveAt(returnList.Count - 1);
        }
        return returnList;
    }

    /// <summary>
    /// 检查是否存在数据如果不存在就加进去，存在就多比较一下使用最新的
    /// </summary>
    private void Check_friendrank_replace(List<RankGetResponce> list)
    {
        bool replaced = false;
        // Same merge rule as CheckContainsAndReplace, except an entry that exists but scores
        // higher leaves replaced false, so myRankInfo is still appended.
        myRankInfo.uid = myId;
        for (int i = 0; i < list.Count; i++)
        {
            if (list[i].uid == myId && myRankInfo.score >= list[i].score)
            {
                list[i] = myRankInfo;
                RankGetResponce.SortByScore(list);
                replaced = true;
            }
        }
        if (!replaced)
        {
            list.Add(myRankInfo);
            RankGetResponce.SortByScore(list);
        }
    }

    /// <summary>
    /// 重置无限排行的
    /// </summary>
    public void Reset_unlimit_assistRuncount()
    {
        // Zeroes every count in place, keeping the list length aligned with friendRank.
        for (int i = 0; i < unLimit_assisRunCount.Count; i++)
        {
            unLimit_assisRunCount[i] = 0;
        }
    }
    /// <summary>
    /// Returns the first friendRank index whose uid matches, or -1 when none does.
    /// </summary>
    public int Get_friendRank_index(int id)
    {
        for (int i = 0; i < friendRank.Count; i++)
        {
            if (id == friendRank[i].uid)
            {
                return i;
            }
        }
        return -1;
    }
    /// <summary>
    /// 设置无限排行帮跑数量
    /// </summary>
    /// <param name="id"></param>
    public void Add_unlimit_assits_count(int id)
    {
        // Increments the count at every index whose uid matches; this assumes
        // unLimit_assisRunCount is at least as long as friendRank, as Set_friend_rank builds it.
        for (int i = 0; i < friendRank.Count; i++)
        {
            if (id == friendRank[i].uid)
            {
                unLimit_assisRunCount[i]++;
            }
        }
    }
    /// <summary>
    /// 检查上次是否到达下次更新无限排行的时间
    /// 存储时戳即可
    /// </summary>
    /// <param name="ts"></param>
    /// <returns></returns>
    public static bool Check_Rank_update(double ts)
    {
        // A stored stamp of 0 and one at least 86400 (24*60*60) old both return false; anything
        // newer returns true, e.g. ts = now - 3600 gives 3600 < 86400 and so true.
        if (ts == 0)
        {
            return false;
        }
        else
        {
            double oneDay = 24 * 60 * 60;
            double now = double.Parse(HttpUtility.GetTimeStamp(true));

            if (now - ts >= oneDay)
            {
                return false;
            }
            else
            {
                return true;
            }
        }
    }
    /// <summary>
    /// 更新无限排行的时间戳
    /// </summary>
    /// <param name="hour"></param>
    public void Set_unlimit_assisrun_ts(int hour = 0)
    {
        DateTime date = DateTime.Now;
        // Stamps today's date at the given hour with minutes and seconds zeroed; hour must be 0–23
        // or the DateTime constructor throws, e.g. hour 0 gives local midnight.
        DateTime curDate = new DateTime(date.Year, date.Month, date.Day, hour, 0, 0);
        unlimit_assisRun_ts = HttpUtility.GetTimeStamp(curDate);
    }
    /// <summary>
    /// 更新世界的时间戳
    /// </summary>
    /// <param name="hour"></param>
    public void Set_worldrank_ts(int hour = 0)
    {
        DateTime date = DateTime.Now;
        // Same midnight-based stamp as Set_unlimit_assisrun_ts, stored for the world ranking.
        DateTime curDate = new DateTime(date.Year, date.Month, date.Day, hour, 0, 0);
        worldrank_ts = HttpUtility.GetTimeStamp(curDate);
    }

    public double Get_friend_rank_ts()
    {
        return friend_rank_ts;
    }
    /// <summary>
    /// 修改好友排行时间戳
    /// </summary>
    /// <param name="hour"></param>
    public void Set_friend_rank_ts(int hour= 0)
    {
        DateTime date = DateTime.Now;
        // Same hour-of-today stamp, stored for the friend ranking.
        DateTime curDate = new DateTime(date.Year, date.Month, date.Day, hour, 0, 0);
        friend_rank_ts = HttpUtility.GetTimeStamp(curDate);
    }
    /// <summary>
    /// 获取上次世界排行的时间戳
    /// </summary>
    /// <returns></returns>
    public double Get_worldRank_ts()
    {
        return worldrank_ts;
    }
    /// <summary>
    /// 获取上次无限排行的时间戳
    /// </summary>
    /// <returns></returns>
    public double Get_assisRun_ts()
    {
        return unlimit_assisRun_ts;
    }

    /// <summary>
    /// 获取未读邮件列表
    /// </summary>
    public List<MailGetResponce> Get_mail_list()
    {
        List<MailGetResponce> temp = new List<MailGetResponce>();

        // Status 0 counts as unread; read mail (status 1) is left out.
        for (int i = 0; i < mailList.Count; i++)
        {
            if (mailList[i].status == 0)
            {
                temp.Add(mailList[i]);
            }
        }

        return temp;
    }
    /// <summary>
    /// 获取加好友之外的消息列表
    /// </summary>
    /// <returns></returns>
    public List<MailGetResponce> GetMailListWithoutAddFriend()
    {
        List<MailGetResponce> temp = new List<MailGetResponce>();

        for (int i = 0; i < mailList.Count; i++)
        {
            // Keeps unread mail whose tp is 0, skipping every other tp value.
            if (mailList[i].status == 0 && mailList[i].tp == 0)
            {
                temp.Add(mailList[i]);
            }
        }

        return temp;
    }
    //需要发送给服务器的消息 
    public List<MailPostRequest> Get_send_readed_mail()
    {
        List<MailPostRequest> temp = new List<MailPostRequest>();

        // Builds one request per read mail with status 1; call this before Clear_read_mail, which
        // drops those entries.
        for (int i = 0; i < mailList.Count; i++)
        {
            if (mailList[i].status == 1)
            {
                MailPostRequest mail = new MailPostRequest();
                mail.mid = mailList[i].id;
                mail.status = 1;
                temp.Add(mail);
            }
        }
        return temp;
    }

    /// <summary>
    /// 清除并发送过的邮件信息
    /// </summary>
    public void Clear_read_mail()
    {
        List<MailGetResponce> temp = new List<MailGetResponce>();
        // Keeps only status-0 mail, so mail already reported as read leaves local storage.
        for (int i = 0; i < mailList.Count; i++)
        {
            if (mailList[i].status == 0)
            {
                temp.Add(mailList[i]);
            }
        }
        mailList = temp;
    }
    /// <summary>
    /// 保存邮箱列表
    /// </summary>
    /// <param name="list"></param>
    public void Add_mail_list(List<MailGetResponce> list)
    {
        if (mailList == null)
        {
            mailList = new List<MailGetResponce>();
        }
        // Empties the previous list object before the field points at the new one.
        mailList.Clear();
        mailList = list;
    }
    /// <summary>
    /// 将邮箱的信息标记为已读
    /// </summary>
    /// <param name="id"></param>
    public void Change_mail_status(int id)
    {
        // Marks every entry with the matching id, not just the first.
        for (int i = 0; i < mailList.Count; i++)
        {
            if (mailList[i].id == id)
            {
                mailList[i].status = 1;
            }
        }
    }
    public void Change_notice_status(int id)
    {
        for (int i = 0; i < noticeList.Count; i++)
        {
            if (noticeList[i].id == id)
            {
                noticeList[i].status = 1;
            }
        }
    }
    /// <summary>
    /// 保存系统消息列表
    /// </summary>
    /// <param name="list"></param>
    public bool Add_notice_list(List<NoticeGetResponce> list,bool isDownload = true)
    {
        // Returns true only when at least one incoming id was not already stored.
        bool isNotice = false;
        if (noticeList == null)
        {
            noticeList = new List<NoticeGetResponce>();
        }
        //check list is null
        if (list != null && list.Count > 0)
        {
            // Each incoming notice is checked against all stored ids; an unseen id is appended and
            // the open-notice flag on Main is raised.
            for (int i = list.Count-1; i >= 0; i--)
            {
                //默认是true
                bool isNew = true;
                for (int c = noticeList.Count - 1; c >= 0; c--)
                {
                    if (noticeList[c].id == list[i].id)
                    {
                        // isNew stays true only when no stored notice has this id, so true
                        // means the notice is new.
                        isNew = false;
                    }
                }
                if (isNew)
                {
                    isNotice = true;
                    Main.Instance.isNeedToOpenNotice = true;
                    noticeList.Add(list[i]);
                }
            }
        }
        else
        {
            Debug.Log("list==================null");
            // Null or empty input returns before trimming, image queuing and saving.
            return isNotice;
        }

        ////检查并删除过期的公告文件
        if (noticeList.Count > 20)
        {
            // Removes the oldest notices, walking down from delCount-1 to 0 so removals do not
            // shift entries not yet visited, e.g. 23 notices give delCount 3 and indices 2, 1, 0
            // go.
            int delCount = noticeList.Count-20;
            for (int i = delCount-1; i >=0; i--)
            {
                if (noticeList[i].type == 2 || noticeList[i].type == 3)
                {
                    string NoticeImgName = "NoticeImg" + noticeList[i].id + ".png";
                    string strfileDataPath = UINotice.GetPathOfLocalFileForRealPath() + NoticeImgName;
                    // Image notices (type 2 or 3) also lose their cached png and dictionary entry;
                    // the entry is nulled before UnloadUnusedAssets so the texture is no longer
                    // referenced when unused assets are released.
                    File.Delete(strfileDataPath);
                    if (Main.Instance.NoticeImgDic.ContainsKey(NoticeImgName))
                    {
                        Main.Instance.NoticeImgDic[NoticeImgName] = null;
                        Resources.UnloadUnusedAssets();
                        Main.Instance.NoticeImgDic.Remove(NoticeImgName);
                    }
                }
                noticeList.Remove(noticeList[i]);
            }
        }
        //检查需要加载的图片大类表
        Main.Instance.NeedLoadNgrList.Clear();
        for (int i = 0; i < noticeList.Count; i++)
        {
            //大类公告通知|游戏外链
            if (noticeList[i].type == 3 || noticeList[i].type == 2)
            {
                string NoticeImgName = "NoticeImg" + noticeList[i].id + ".png";
                string strfileDataPath = UINotice.GetPathOfLocalFileForRealPath() + NoticeImgName;
                // Images already in the dictionary need no load.
                if (Main.Instance.NoticeImgDic.ContainsKey(NoticeImgName))
                {
                }
                else
                {
                    //先检查下公告大类图片是否已经缓存到本地了
                    if (File.Exists(strfileDataPath))
                    {
                        // A cached file is queued regardless of isDownload, so it is loaded from
                        // disk.
                        Main.Instance.NeedLoadNgrList.Add(noticeList[i]);
                    }
                    else
                    {
                        if (!String.IsNullOrEmpty(noticeList[i].picture))
                        {
                            // Images that still need downloading are queued only when isDownload
                            // is true; the pre-start-game caller passes false.
                            if (isDownload)
                            {
                                Main.Instance.NeedLoadNgrList.Add(noticeList[i]);
                            }
                        }
                        else
                        {
                            Debug.Log("Bad Imag Notice!");
                        }
                    }
                }
            }
        }

        // Persists the merged and trimmed list once all changes are made.
        Save.SaveData();
        return isNotice;
    }
    /// <summary>
    /// 获取系统消息列表
    /// </summary>
    /// <returns></returns>
    public List<NoticeGetResponce> Get_notice_list()
    {
        List<NoticeGetResponce> temp = new List<NoticeGetResponce>();
        // Shallow copy: callers can change the list without touching storage, but entries are
        // shared.
        for (int i = 0; i < noticeList.Count; i++)
        {
            temp.Add(noticeList[i]);
        }
        return temp;
    }

    //需要发送给服务器的消息 
    public List<NoticePostRequest> Get_send_readed_notice()
    {
        List<NoticePostRequest> temp = new List<NoticePostRequest>();
        // One status-1 request for every stored notice, whatever its own status.
        for (int i = 0; i < noticeList.Count; i++)
        {
            NoticePostRequest notice = new NoticePostRequest();
            notice.mid = noticeList[i].id;
            notice.status = 1;
            temp.Add(notice);
        }
        return temp;
    }

    /// <summary>
    /// 清除并发送过的公告信息
    /// </summary>
    public void Clear_read_notice()
    {
        List<NoticeGetResponce> temp = new List<NoticeGetResponce>();
        // Copies every notice into a new list, so all entries stay.
        for (int i = 0; i < noticeList.Count; i++)
        {
            temp.Add(noticeList[i]);
        }
        noticeList = temp;
    }

} 

/// <summary>
/// 使WebClient可以设置timeout属性。。。。
/// </summary>
public class WebClient_ : WebClient
{
    /// <summary>
    /// Milliseconds, the unit of WebRequest.Timeout; the default is 100 s until SetTimeOut changes
    /// it.
    /// </summary>
    private int m_TimeOut = 100000;

    /// <summary>
    /// WebClient builds each request through this override, so the current m_TimeOut is applied to
    /// every request made after it is set.
    /// </summary>
    protected override WebRequest GetWebRequest(Uri address)
    {
        WebRequest request = base.GetWebRequest(address);
        request.Timeout = m_TimeOut;
        return request;
    }

    /// <summary>
    /// time is in milliseconds as used by WebRequest.Timeout, so the default is 4 s. It applies to
    /// the requests this client makes from now on.
    /// </summary>
    public void SetTimeOut(Uri uri, int time = 4000)
    {
        m_TimeOut = time;
    }
}
