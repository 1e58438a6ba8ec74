/*
 * Reserves an opaque 224-byte native C++ object layout, marked as an unsafe value type.
 */
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

[NativeCppClass]
[StructLayout(LayoutKind.Sequential, Size = 224), UnsafeValueType()]
struct EDocFile
{
    private long gri;
}
