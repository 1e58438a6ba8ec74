/*
 * Declares a Connect contract whose is_sso_login flag is marshalled to native code as a one-byte
 * boolean.
 */
using System.Runtime.InteropServices;

namespace IEdw
{
    public interface IEdw_ConnectMgr
    {
        void Connect(string login, string password, string server, string context, string filter, [MarshalAs(UnmanagedType.U1)] bool is_sso_login);
    }
}
