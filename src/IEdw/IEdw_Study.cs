/*
 * Declares a study tree node with an ID, a parent ID, child IDs and a child count, a separate
 * HoopsID, and two image indices.
 */
using System;
using System.Collections.Generic;

namespace IEdw
{
    public interface IEdw_Study
    {
        /********** Properties ***********/
        Int64 ID { get; }
        List<Int64> ChildIDs { get; }
        string Name { get; }
        Int64 ParentID { get; }
        int ChildCount { get; }
        Int64 HoopsID { get; }
        int ImageID { get; }
        int SelectedImageID { get; }
    }
}
