namespace IEdw
{
    /// <summary>
    /// Rendering modes read and written through IEdw_Options.VideoMode.
    /// </summary>
    public enum eVideoMode
    {
        SOFTWARERENDERER = 0,
        MULTITHREADEDGDI,
        MULTITHREADEDOPENGL,
        MULTITHREADEDOPENGLSTDSEMC,
        WEBGL
    }
}
