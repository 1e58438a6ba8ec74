/*
 * Declares layout-view creation, dropping a view by ID at a double-precision point, and
 * view-selected notification.
 */
using System;

namespace IEdw
{
    public interface IEdw_LayoutMgr
    {
        void CreateLayoutView();
        void DropView(Int64 viewID, double viewPTX, double viewPTY);
        event ViewSelectedDelegate OnViewSelected;

        public delegate void ViewSelectedDelegate(Int64 view_id);
    }
}
