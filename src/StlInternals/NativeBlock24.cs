using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

namespace StlInternals
{
    /// <summary>
    /// Opaque 24-byte native block.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Size = 24)]
    [NativeCppClass]
    internal struct NativeBlock24
    {
        /// <summary>
        /// Only the first eight bytes are declared; the size attribute pads the struct to the 24
        /// bytes native code expects.
        /// </summary>
        private long mFirstWord;

        /// <summary>
        /// Copies the source block into the target block when the target exists.
        /// </summary>
        /// <param name="target">The block to assign to.</param>
        /// <param name="source">The block to copy from.</param>
        public static unsafe void Assign(NativeBlock24* target, NativeBlock24* source)
        {
            // A null target is ignored and nothing is copied; the source is passed on as given.
            if (target != null)
            {
                Module1.AssignNativeBlock24(target, source);
            }
        }

        /// <summary>
        /// Destroys the native block.
        /// </summary>
        /// <param name="target">The block to destroy.</param>
        public static unsafe void Destroy(NativeBlock24* target)
        {
            // No null check is made here, so the caller must pass a block that still holds live
            // native state and must not destroy it twice.
            Module1.DestroyNativeBlock24(target);
        }
    }
}
