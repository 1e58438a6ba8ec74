/*
 * Declares named MBV states much like explodes: MBVs lists the names, ModelBreakOrUnbreak toggles
 * one by bool, ResetMBV and CollapseAllMBVViews reset them, and OnMBVChanged reports a string and
 * an ID.
 */
using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;
namespace IEdw
{
    public interface IEdw_MBVMgr
    {
        bool HasMBVs { [return: MarshalAs(UnmanagedType.U1)] get; }
        List<string> MBVs { get; }

        void ModelBreakOrUnbreak(string mbvname, [MarshalAs(UnmanagedType.U1)] bool f_break);
        void ResetMBV(string mbvname);
        void CollapseAllMBVViews();
        event MBVRefreshUIDelegate OnMBVChanged;

        public delegate void MBVRefreshUIDelegate(string opt, Int64 id);
    }
}
