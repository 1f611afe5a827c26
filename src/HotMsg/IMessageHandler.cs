namespace HotMsg
{
    /// <summary>
    /// A handler of server messages: Register binds its callbacks to their message ids through
    /// MsgHandler, UnRigester removes the same callbacks.
    /// </summary>
    public interface IMessageHandler
    {
        void Register();
        void UnRigester();
    }
}
