/*
 * Owns one native measure-document block of 8 bytes and releases it on Dispose(true). QuickCleanUp
 * runs on the block before it is deleted, and the pointer is then set to null so a repeat Dispose
 * skips both steps.
 */
using System;
using System.Runtime.InteropServices;

namespace E_NET
{
    public class E_NET_Measure_Doc : IDisposable
    {
        private unsafe E_NET_Measure_Doc_Data *mData;

        private unsafe void DisposeInternal()
        {
            if (mData != null)
            {
                // The cleanup call must come before delete, because after delete the pointer no
                // longer addresses a live block.
                Module1.QuickCleanUp((msclr.DocHandleSlot*)mData);
                Module1.delete((void*)mData, 8uL);
                mData = null;
            }

            GC.KeepAlive(this);
        }

        protected virtual void Dispose([MarshalAs(UnmanagedType.U1)] bool disposing)
        {
            if (disposing)
            {
                DisposeInternal();
            }
        }

        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
            GC.KeepAlive(this);
        }
    }
}
