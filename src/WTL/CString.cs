using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

namespace WTL
{
    /// <summary>
    /// Native string holder.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Size = 8)]
    [NativeCppClass]
    internal struct CString
    {
        /// <summary>
        /// The 8-byte size matches a single pointer-sized native field, the string's data pointer.
        /// </summary>
        private long mData;

        /// <summary>
        /// Releases the native string.
        /// </summary>
        /// <param name="target">The string to release.</param>
        public static unsafe void Release(CString* target)
        {
            // The caller must not use the string after this call, and must not release the same
            // string twice.
            Module1.DestroyCString(target);
        }
    }
}
