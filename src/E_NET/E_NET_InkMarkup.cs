/*
 * Wraps a pointer to native data that is released through the standard Dispose pattern: Dispose()
 * calls Dispose(true), which calls Destroy, and then suppresses finalization.
 */
namespace E_NET
{
    public partial class E_NET_InkMarkup : System.IDisposable
    {
        unsafe E_NET_InkMarkup_Data* mData;

        public uint GetCount()
        {
            System.GC.KeepAlive(this);

            return 0;
        }
        /// <summary>
        /// Releases the document handle and frees the native data, once.
        /// </summary>
        private unsafe void Destroy()
        {
            if (mData != null)
            {
                Module1.FreeDocHandleSlot((msclr.DocHandleSlot*)mData);
                // The block is deleted as 32 bytes after its slot is freed, and nulling the field
                // afterward makes a repeated Dispose skip both calls.
                Module1.delete(mData, 32UL);
                mData = null;
            }
        }

        protected virtual void Dispose(bool disposing)
        {
            if (disposing)
            {
                Destroy();
            }
        }
        public void Dispose()
        {
            Dispose(true);
            System.GC.SuppressFinalize(this);
            System.GC.KeepAlive(this);
        }
    }
}
