public class MailGetResponce
{
    public int id;
    //0 未读 1 已读
    public int status;
    //0 普通消息 其他为加好友
    public int tp;
}
