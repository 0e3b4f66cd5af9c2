public class PeiJianPromote
{
    //是否显示关卡掉落
    public static bool isShowDrop;
}
