/*
 * Declares a 16-byte sequential struct holding one 64-bit field; Destroy passes the struct's
 * pointer to Module1.__ExceptionPtrDestroy.
 */
namespace StlInternals
{
	[System.Runtime.InteropServices.StructLayout(System.Runtime.InteropServices.LayoutKind.Sequential, Size = 16), System.Runtime.CompilerServices.NativeCppClass]
	unsafe struct exception_ptr
	{
		long mPointer;

		[System.Runtime.CompilerServices.SpecialName]
		public static unsafe void Destroy(exception_ptr* ptr)
		{
			Module1.__ExceptionPtrDestroy(ptr);
		}
	}
}
