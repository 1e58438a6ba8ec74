// Stand-in for the native viewer engine, which holds the state the wrapper reads and writes and
// draws nothing: the components of an assembly.

/// <summary>A component of the model.</summary>
internal partial class ComponentState
{
    public long Id { get; set; }
}

internal partial class Module1
{
    /// <summary>The component's ID in the model.</summary>
    internal static unsafe long ick(EScnComponent* component) => Engine.Of<ComponentState>(component).Id;
}
