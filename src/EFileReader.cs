/*
 * Reserves an 8-byte native C++ object layout, exactly filled by its single long field.
 */
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

[NativeCppClass]
[StructLayout(LayoutKind.Sequential, Size = 8)]
struct EFileReader
{
    private long fpp;
}
