
namespace Snowflake.Etl.AST.Mining;

/// <summary>
/// Builds the composite keys used for port lookups.
/// </summary>
public static class EtlMiningKeys
{
    /// <summary>
    /// A control character keeps component and port names from merging into one key; e.g. "ab"+"c"
    /// and "a"+"bc" stay distinct unless a name holds it.
    /// </summary>
    private const string Separator = "\u0001";

    /// <summary>
    /// Forms one port-index key.
    /// </summary>
    /// <param name="componentName">Owning component name.</param>
    /// <param name="portName">Port name.</param>
    /// <returns>The component and port names joined by the separator.</returns>
    public static string Port(string componentName, string portName) =>
        componentName + Separator + portName;
}
