/*
 * Declares one stamp call that takes a file name.
 */
namespace IEdw
{
    public interface IEdw_StampMgr
    {
                void OnStamp(string filename);
    }
}
