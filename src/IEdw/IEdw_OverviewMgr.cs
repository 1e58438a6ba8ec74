/*
 * Declares one parameterless call, with no result, that shows the overview.
 */
namespace IEdw
{
    public interface IEdw_OverviewMgr
    {
        void ShowOverView();
    }
}
