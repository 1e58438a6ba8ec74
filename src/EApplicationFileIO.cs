/*
 * Reserves an opaque 80-byte native C++ object layout; the declared long covers only its first
 * eight bytes.
 */
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

[NativeCppClass]
[StructLayout(LayoutKind.Sequential, Size = 80)]
struct EApplicationFileIO
{
    private long gnu;
}
