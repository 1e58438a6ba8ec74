/*
 * Declares one markup comment, identified by both an ID and a Key. Owner, title, description and a
 * date string are editable. ParentKey links it to its parent by key, while ChildIDs lists its
 * children by ID.
 */
using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;

namespace IEdw
{
    public interface IEdw_Markup
    {
        /********** Properties ***********/
        Int64 ID { get; }
        Int64 Key { get; }
        bool IsEmpty { [return: MarshalAs(UnmanagedType.U1)] get; }
        string Owner { get; set; }
        string Title { get; set; }
        string Description { get; set; }
        string DateTime { get; set; }
        Int64 ParentKey { get; }
        Int64 CommentNumber { get; }


        List<Int64> ChildIDs { get; }
    }
}
