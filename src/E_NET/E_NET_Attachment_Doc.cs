/*
 * Holds a pointer to a native data block and exposes five attachment events: marked or unmarked
 * for delete, list changed, extraction started, and extraction completed with a return code. Each
 * event keeps its subscribers in a private multicast delegate field, and its add and remove
 * accessors are synchronized on the instance. Each event can be fired through a protected or a
 * public raise method; both read the field once and invoke it only if a handler is attached.
 * Disposing frees the native block once and nulls the pointer, so later releases do nothing.
 */
using System;
using System.Runtime.CompilerServices;
using System.Runtime.ExceptionServices;
using System.Runtime.InteropServices;
using System.Security.Permissions;

namespace E_NET
{
	public class E_NET_Attachment_Doc : IDisposable
	{
		public delegate void AttachmentUnMarkedForDelete(uint attachmentIndex);

		public delegate void ExtractionCompleted(uint attachmentIndex, int returnCode);

		public delegate void ExtractionStarted(uint attachmentIndex);

		public delegate void ListChanged();

		public delegate void MarkedForDelete(uint attachmentIndex);

		/// <summary>
		/// Each of these five fields holds the combined handler list for one event, and null means
		/// no subscribers. They change only through the synchronized add and remove accessors
		/// below.
		/// </summary>
		private E_NET_Attachment_Doc.MarkedForDelete mMarkedForDelete;

		private E_NET_Attachment_Doc.AttachmentUnMarkedForDelete mUnMarkedForDelete;

		private E_NET_Attachment_Doc.ListChanged mListChanged;

		private E_NET_Attachment_Doc.ExtractionStarted mExtractionStarted;

		private E_NET_Attachment_Doc.ExtractionCompleted mExtractionCompleted;

		/// <summary>
		/// Native block released by ReleaseData; null once released.
		/// </summary>
		private unsafe E_NET_Attachment_Doc_Data* mData;

		public event E_NET_Attachment_Doc.MarkedForDelete OnMarkedForDelete
		{
			// Synchronized locks on this instance, so two threads adding or removing at once
			// cannot lose a handler by racing on the read-combine-write of the field. Combine
			// returns a new delegate, so a list a raise method has already copied is not changed.
			[MethodImpl(MethodImplOptions.Synchronized)]
			add
			{
				mMarkedForDelete = (E_NET_Attachment_Doc.MarkedForDelete)Delegate.Combine(mMarkedForDelete, value);
				GC.KeepAlive(this);
			}
			[MethodImpl(MethodImplOptions.Synchronized)]
			remove
			{
				mMarkedForDelete = (E_NET_Attachment_Doc.MarkedForDelete)Delegate.Remove(mMarkedForDelete, value);
				GC.KeepAlive(this);
			}
		}

		[SpecialName]
		protected void raise_OnMarkedForDelete(uint attachmentIndex)
		{
			// Copying the field to a local first means that a handler removed on another thread
			// between the null check and the call cannot cause a NullReferenceException. A handler
			// removed after the copy still runs this one time.
			E_NET_Attachment_Doc.MarkedForDelete markedForDelete = mMarkedForDelete;
			if (markedForDelete != null)
			{
				markedForDelete(attachmentIndex);
			}
		}

		/// <summary>
		/// Public twin of raise_OnMarkedForDelete with the same body, so code outside the class can
		/// fire the event.
		/// </summary>
		public void Raise_OnMarkedForDelete(uint attachmentIndex)
		{
			E_NET_Attachment_Doc.MarkedForDelete markedForDelete = mMarkedForDelete;
			if (markedForDelete != null)
			{
				markedForDelete(attachmentIndex);
			}
		}

		public event E_NET_Attachment_Doc.AttachmentUnMarkedForDelete OnUnMarkedForDelete
		{
			[MethodImpl(MethodImplOptions.Synchronized)]
			add
			{
				mUnMarkedForDelete = (E_NET_Attachment_Doc.AttachmentUnMarkedForDelete)Delegate.Combine(mUnMarkedForDelete, value);
				GC.KeepAlive(this);
			}
			[MethodImpl(MethodImplOptions.Synchronized)]
			remove
			{
				mUnMarkedForDelete = (E_NET_Attachment_Doc.AttachmentUnMarkedForDelete)Delegate.Remove(mUnMarkedForDelete, value);
				GC.KeepAlive(this);
			}
		}

		[SpecialName]
		protected void raise_OnUnMarkedForDelete(uint attachmentIndex)
		{
			E_NET_Attachment_Doc.AttachmentUnMarkedForDelete attachmentUnMarkedForDelete = mUnMarkedForDelete;
			if (attachmentUnMarkedForDelete != null)
			{
				attachmentUnMarkedForDelete(attachmentIndex);
			}
		}

		/// <summary>
		/// Same pattern as Raise_OnMarkedForDelete: a single read of the field, then a call only if
		/// it is not null.
		/// </summary>
		public void Raise_OnUnMarkedForDelete(uint attachmentIndex)
		{
			E_NET_Attachment_Doc.AttachmentUnMarkedForDelete attachmentUnMarkedForDelete = mUnMarkedForDelete;
			if (attachmentUnMarkedForDelete != null)
			{
				attachmentUnMarkedForDelete(attachmentIndex);
			}
		}

		public event E_NET_Attachment_Doc.ListChanged OnListChanged
		{
			[MethodImpl(MethodImplOptions.Synchronized)]
			add
			{
				mListChanged = (E_NET_Attachment_Doc.ListChanged)Delegate.Combine(mListChanged, value);
				GC.KeepAlive(this);
			}
			[MethodImpl(MethodImplOptions.Synchronized)]
			remove
			{
				mListChanged = (E_NET_Attachment_Doc.ListChanged)Delegate.Remove(mListChanged, value);
				GC.KeepAlive(this);
			}
		}

		[SpecialName]
		protected void raise_OnListChanged()
		{
			E_NET_Attachment_Doc.ListChanged listChanged = mListChanged;
			if (listChanged != null)
			{
				listChanged();
			}
		}

		/// <summary>
		/// Takes no arguments; handlers only learn that the list changed, not which entry changed.
		/// </summary>
		public void Raise_OnListChanged()
		{
			E_NET_Attachment_Doc.ListChanged listChanged = mListChanged;
			if (listChanged != null)
			{
				listChanged();
			}
		}

		public event E_NET_Attachment_Doc.ExtractionStarted OnExtractionStarted
		{
			[MethodImpl(MethodImplOptions.Synchronized)]
			add
			{
				mExtractionStarted = (E_NET_Attachment_Doc.ExtractionStarted)Delegate.Combine(mExtractionStarted, value);
				GC.KeepAlive(this);
			}
			[MethodImpl(MethodImplOptions.Synchronized)]
			remove
			{
				mExtractionStarted = (E_NET_Attachment_Doc.ExtractionStarted)Delegate.Remove(mExtractionStarted, value);
				GC.KeepAlive(this);
			}
		}

		[SpecialName]
		protected void raise_OnExtractionStarted(uint attachmentIndex)
		{
			E_NET_Attachment_Doc.ExtractionStarted extractionStarted = mExtractionStarted;
			if (extractionStarted != null)
			{
				extractionStarted(attachmentIndex);
			}
		}

		public void Raise_OnExtractionStarted(uint attachmentIndex)
		{
			E_NET_Attachment_Doc.ExtractionStarted extractionStarted = mExtractionStarted;
			if (extractionStarted != null)
			{
				extractionStarted(attachmentIndex);
			}
		}

		public event E_NET_Attachment_Doc.ExtractionCompleted OnExtractionCompleted
		{
			[MethodImpl(MethodImplOptions.Synchronized)]
			add
			{
				mExtractionCompleted = (E_NET_Attachment_Doc.ExtractionCompleted)Delegate.Combine(mExtractionCompleted, value);
				GC.KeepAlive(this);
			}
			[MethodImpl(MethodImplOptions.Synchronized)]
			remove
			{
				mExtractionCompleted = (E_NET_Attachment_Doc.ExtractionCompleted)Delegate.Remove(mExtractionCompleted, value);
				GC.KeepAlive(this);
			}
		}

		[SpecialName]
		protected void raise_OnExtractionCompleted(uint attachmentIndex, int returnCode)
		{
			E_NET_Attachment_Doc.ExtractionCompleted extractionCompleted = mExtractionCompleted;
			if (extractionCompleted != null)
			{
				extractionCompleted(attachmentIndex, returnCode);
			}
		}

		/// <summary>
		/// returnCode is passed unchanged to every handler; its meaning is set by whoever raises
		/// the event.
		/// </summary>
		public void Raise_OnExtractionCompleted(uint attachmentIndex, int returnCode)
		{
			E_NET_Attachment_Doc.ExtractionCompleted extractionCompleted = mExtractionCompleted;
			if (extractionCompleted != null)
			{
				extractionCompleted(attachmentIndex, returnCode);
			}
		}

		/// <summary>
		/// After the first call mData is null, so a repeat call skips both the native release and
		/// the delete. KeepAlive keeps the object reachable until the pointer work is finished.
		/// </summary>
		private unsafe void ReleaseData()
		{
			if (mData != null)
			{
				// ReleaseAttachmentDocData is called on the block before delete frees its 88 bytes. This order must be
				// kept.
				Module1.ReleaseAttachmentDocData(mData);
				Module1.delete(mData, 88UL);
				mData = null;
			}
			GC.KeepAlive(this);
		}

		/// <summary>
		/// Only disposing == true frees the native block. With false nothing is released, so the
		/// block is freed only along the Dispose() path.
		/// </summary>
		protected virtual void Dispose([MarshalAs(UnmanagedType.U1)] bool disposing)
		{
			if (disposing)
			{
				ReleaseData();
			}
		}

		/// <summary>
		/// Frees the native block through Dispose(true), then tells the GC that no finalization is
		/// needed for this object because cleanup is done.
		/// </summary>
		public void Dispose()
		{
			Dispose(true);
			GC.SuppressFinalize(this);
			GC.KeepAlive(this);
		}
	}
}
