/*
 * Declares one parameterless call that shows the options.
 */
namespace IEdw
{
    public interface IEdw_OptionsMgr
    {
        void ShowOptions();
    }
}
