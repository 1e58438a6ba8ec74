/*
 * Wraps a native measure-view block. It offers five parameterless change events and reads the
 * selector's per-kind pick flags through GetFilter. Each event has its own delegate field; add and
 * remove run under a lock on the instance. Each event can be fired by a protected raise_ method or
 * by a public Raise_ twin with the same body, so code outside the class can also notify listeners.
 * GetFilter reads mData, so it belongs before Dispose, which destroys the native block once.
 */
using System;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

namespace E_NET
{
    /// <summary>
    /// The kinds of entity the measure selector can pick, in the order the native calls take
    /// them.
    /// </summary>
    public enum MeasureFilterType
    {
        /// <summary>
        /// The implicit values are Point 0, Edge 1, Face 2 and Hole 3. GetFilter passes them
        /// unchanged, so inserting or reordering members shifts the number each native call
        /// receives.
        /// </summary>
        MeasureFilterType_Point,
        MeasureFilterType_Edge,
        MeasureFilterType_Face,
        MeasureFilterType_Hole
    }

    public class E_NET_Measure_View : IDisposable
    {
        /// <summary>
        /// All five delegate types take no arguments and return nothing, so a listener learns only
        /// that a change happened, not what changed.
        /// </summary>
        public delegate void ActivationChanged();

        public delegate void ResultOptionsChanged();

        public delegate void ResultsChanged();

        public delegate void SelectionsChanged();

        public delegate void SelectorOptionsChanged();

        /// <summary>
        /// Freed through DestroyMeasureViewData in DisposeInternal and set to null afterwards, so a
        /// second Dispose passes nothing again.
        /// </summary>
        private unsafe E_NET_Measure_View_Data *mData;

        /// <summary>
        /// These are the backing fields for the events below. Null means no subscribers, and every
        /// raise method checks for that before invoking.
        /// </summary>
        private ActivationChanged mActivationChanged;

        private SelectorOptionsChanged mSelectorOptionsChanged;

        private SelectionsChanged mSelectionsChanged;

        private ResultOptionsChanged mResultOptionsChanged;

        private ResultsChanged mResultsChanged;

        private unsafe void DisposeInternal()
        {
            if (mData != null)
            {
                Module1.DestroyMeasureViewData(mData, 1u);
                mData = null;
            }

            // KeepAlive keeps this wrapper reachable until the native destroy call above has
            // returned.
            GC.KeepAlive(this);
        }

        public event ActivationChanged OnActivationChanged
        {
            // Synchronized locks on this instance, so two concurrent add or remove calls cannot
            // lose a handler in the read-combine-write on the field.
            [MethodImpl(MethodImplOptions.Synchronized)]
            add
            {
                // Combine returns a new multicast delegate and the field is replaced rather than
                // changed, so a raise already running keeps the snapshot it copied.
                mActivationChanged = (ActivationChanged)Delegate.Combine(mActivationChanged, value);
                GC.KeepAlive(this);
            }
            [MethodImpl(MethodImplOptions.Synchronized)]
            remove
            {
                // Removing a handler that was never added leaves the field as it was. Removing the
                // last handler sets the field back to null.
                mActivationChanged = (ActivationChanged)Delegate.Remove(mActivationChanged, value);
                GC.KeepAlive(this);
            }
        }

        [SpecialName]
        protected void raise_OnActivationChanged()
        {
            // The raise methods take no lock. Copying the field to a local first means a remove
            // that nulls the field between the check and the call cannot cause a null invocation.
            ActivationChanged onActivationChanged = mActivationChanged;
            if (onActivationChanged != null)
            {
                // Handlers run on the caller's thread in subscription order. An exception from one
                // handler skips the handlers after it.
                onActivationChanged();
            }
        }

        /// <summary>
        /// This public twin of raise_OnActivationChanged lets code outside the class fire the
        /// event; the body is identical.
        /// </summary>
        public void Raise_OnActivationChanged()
        {
            ActivationChanged onActivationChanged = mActivationChanged;
            if (onActivationChanged != null)
            {
                onActivationChanged();
            }
        }

        /// <summary>
        /// Same locked add and remove pattern as OnActivationChanged, over mSelectorOptionsChanged.
        /// </summary>
        public event SelectorOptionsChanged OnSelectorOptionsChanged
        {
            [MethodImpl(MethodImplOptions.Synchronized)]
            add
            {
                mSelectorOptionsChanged = (SelectorOptionsChanged)Delegate.Combine(mSelectorOptionsChanged, value);
                GC.KeepAlive(this);
            }
            [MethodImpl(MethodImplOptions.Synchronized)]
            remove
            {
                mSelectorOptionsChanged = (SelectorOptionsChanged)Delegate.Remove(mSelectorOptionsChanged, value);
                GC.KeepAlive(this);
            }
        }

        /// <summary>
        /// Copies the field to a local before the null check, for the same reason as
        /// raise_OnActivationChanged.
        /// </summary>
        [SpecialName]
        protected void raise_OnSelectorOptionsChanged()
        {
            SelectorOptionsChanged onSelectorOptionsChanged = mSelectorOptionsChanged;
            if (onSelectorOptionsChanged != null)
            {
                onSelectorOptionsChanged();
            }
        }

        /// <summary>
        /// Public twin of raise_OnSelectorOptionsChanged with the same body.
        /// </summary>
        public void Raise_OnSelectorOptionsChanged()
        {
            SelectorOptionsChanged onSelectorOptionsChanged = mSelectorOptionsChanged;
            if (onSelectorOptionsChanged != null)
            {
                onSelectorOptionsChanged();
            }
        }

        /// <summary>
        /// Same locked add and remove pattern, over mSelectionsChanged.
        /// </summary>
        public event SelectionsChanged OnSelectionsChanged
        {
            [MethodImpl(MethodImplOptions.Synchronized)]
            add
            {
                mSelectionsChanged = (SelectionsChanged)Delegate.Combine(mSelectionsChanged, value);
                GC.KeepAlive(this);
            }
            [MethodImpl(MethodImplOptions.Synchronized)]
            remove
            {
                mSelectionsChanged = (SelectionsChanged)Delegate.Remove(mSelectionsChanged, value);
                GC.KeepAlive(this);
            }
        }

        [SpecialName]
        protected void raise_OnSelectionsChanged()
        {
            SelectionsChanged onSelectionsChanged = mSelectionsChanged;
            if (onSelectionsChanged != null)
            {
                onSelectionsChanged();
            }
        }

        /// <summary>
        /// Public twin of raise_OnSelectionsChanged with the same body.
        /// </summary>
        public void Raise_OnSelectionsChanged()
        {
            SelectionsChanged onSelectionsChanged = mSelectionsChanged;
            if (onSelectionsChanged != null)
            {
                onSelectionsChanged();
            }
        }

        /// <summary>
        /// Same locked add and remove pattern, over mResultOptionsChanged.
        /// </summary>
        public event ResultOptionsChanged OnResultOptionsChanged
        {
            [MethodImpl(MethodImplOptions.Synchronized)]
            add
            {
                mResultOptionsChanged = (ResultOptionsChanged)Delegate.Combine(mResultOptionsChanged, value);
                GC.KeepAlive(this);
            }
            [MethodImpl(MethodImplOptions.Synchronized)]
            remove
            {
                mResultOptionsChanged = (ResultOptionsChanged)Delegate.Remove(mResultOptionsChanged, value);
                GC.KeepAlive(this);
            }
        }

        [SpecialName]
        protected void raise_OnResultOptionsChanged()
        {
            ResultOptionsChanged onResultOptionsChanged = mResultOptionsChanged;
            if (onResultOptionsChanged != null)
            {
                onResultOptionsChanged();
            }
        }

        /// <summary>
        /// Public twin of raise_OnResultOptionsChanged with the same body.
        /// </summary>
        public void Raise_OnResultOptionsChanged()
        {
            ResultOptionsChanged onResultOptionsChanged = mResultOptionsChanged;
            if (onResultOptionsChanged != null)
            {
                onResultOptionsChanged();
            }
        }

        /// <summary>
        /// Same locked add and remove pattern, over mResultsChanged.
        /// </summary>
        public event ResultsChanged OnResultsChanged
        {
            [MethodImpl(MethodImplOptions.Synchronized)]
            add
            {
                mResultsChanged = (ResultsChanged)Delegate.Combine(mResultsChanged, value);
                GC.KeepAlive(this);
            }
            [MethodImpl(MethodImplOptions.Synchronized)]
            remove
            {
                mResultsChanged = (ResultsChanged)Delegate.Remove(mResultsChanged, value);
                GC.KeepAlive(this);
            }
        }

        [SpecialName]
        protected void raise_OnResultsChanged()
        {
            ResultsChanged onResultsChanged = mResultsChanged;
            if (onResultsChanged != null)
            {
                onResultsChanged();
            }
        }

        /// <summary>
        /// Public twin of raise_OnResultsChanged with the same body.
        /// </summary>
        public void Raise_OnResultsChanged()
        {
            ResultsChanged onResultsChanged = mResultsChanged;
            if (onResultsChanged != null)
            {
                onResultsChanged();
            }
        }

        /// <summary>
        /// Whether the measure selector picks entities of the given kind.
        /// </summary>
        [return: MarshalAs(UnmanagedType.U1)]
        public unsafe bool GetFilter(MeasureFilterType filterType)
        {
            // The enum value goes to the native lookup as it stands, with no range check; an
            // undefined value such as 7 is passed on too.
            bool result = Module1.MeasureViewData_GetFilter(mData, filterType);
            GC.KeepAlive(this);
            return result;
        }

        /// <summary>
        /// Only the disposing path frees the native block. With false, nothing is released.
        /// </summary>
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
            // SuppressFinalize tells the runtime that a finalizer need not run for this object
            // once Dispose(true) has finished.
            GC.SuppressFinalize(this);
            GC.KeepAlive(this);
        }
    }
}
