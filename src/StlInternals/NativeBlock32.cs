using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

namespace StlInternals
{
    /// <summary>
    /// Opaque 32-byte native block.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Size = 32)]
    [UnsafeValueType]
    [NativeCppClass]
    internal struct NativeBlock32
    {
        /// <summary>
        /// Only the first eight bytes are declared; the size attribute reserves the full 32 bytes,
        /// so native code sees a block of the expected size while managed code never reads past
        /// this word.
        /// </summary>
        private long mFirstWord;

        /// <summary>
        /// Copies the source block into the target block when the target exists.
        /// </summary>
        /// <param name="target">The block to assign to.</param>
        /// <param name="source">The block to copy from.</param>
        public static unsafe void Assign(NativeBlock32* target, NativeBlock32* source)
        {
            // A null target is ignored and nothing is copied; the source pointer is passed on
            // without any check of its own.
            if (target != null)
            {
                Module1.AssignNativeBlock32(target, source);
            }
        }
    }
}
