/*
 * Declares whether the segment browser is allowed or launched, each as a one-byte bool, plus a
 * launch call.
 */
using System.Runtime.InteropServices;
namespace IEdw
{
        public interface IEdw_SegmentBrowserMgr
        {
                [return: MarshalAs(UnmanagedType.U1)]
                bool IsAllowed();
                [return: MarshalAs(UnmanagedType.U1)]
                bool IsLaunched();
                void OnLaunch();
        }
}
