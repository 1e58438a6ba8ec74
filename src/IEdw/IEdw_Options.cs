/*
 * Declares option access keyed by strings. Current or default values are read as string, int or
 * float. Values are set through SetOption overloads chosen by the static type of the value
 * argument, and options are persisted with SaveToRegistry and LoadFromRegistry.
 */
namespace IEdw
{
    public interface IEdw_Options
    {
        string GetOptionStr(string o);
        int GetOptionInt(string iOption);
        float GetOptionFloat(string o);
        string GetDefaultOptionStr(string o);
        int GetDefaultOptionInt(string iOption);
        float GetDefaultOptionFloat(string o);
        void SetOption(string o, float value);
        void SetOption(string o, int value);
        void SetOption(string o, string value);
        void SaveToRegistry();
        void LoadFromRegistry();
        void SetAlwaysShowWarningWatermark(int show);

        eVideoMode VideoMode { get; set; }
    }
}
