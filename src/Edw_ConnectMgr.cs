using System.Runtime.InteropServices;

unsafe class Edw_ConnectMgr : IEdw.IEdw_ConnectMgr, Edw_Subscriber
{
    public Edw_EventSubscriberManager mSubscriberManager;
    private EDocument* mDoc;

    public Edw_ConnectMgr(EDocument * doc)
    {
        mDoc = doc;
        // The subscriber manager is given this instance, so it must exist before being passed to
        // Module1.RegisterSubscriber.
        mSubscriberManager = new Edw_EventSubscriberManager(this);
        Module1.RegisterSubscriber(mSubscriberManager.SubscriberManager);
    }

    public virtual void Receive(Event * inEvent, int inAdministrateHandler)
    {
    }
    /// <summary>
    /// The U1 marshalling makes the flag cross as a single byte, matching the interface
    /// declaration.
    /// </summary>
    public virtual void Connect(string login, string password, string server, string context, string filter, [MarshalAs(UnmanagedType.U1)] bool is_sso_login)
    {
    }
}
