/// <summary>
/// 奖励信息, kept in NetDataSave.rewardInfo.
/// </summary>
public class RewardGetResponce
{
}
