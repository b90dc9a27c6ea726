namespace Miberia.Snow.Constants;

/// <summary>
/// Specifies how hybrid tables are generated in the Snowflake output.
/// </summary>
public enum HybridTableConversionMode
{
    /// <summary>
    /// Standard, Hybrid, Selective and Auto describe how broadly hybrid tables are applied; the
    /// order fixes their numeric values.
    /// </summary>
    Standard,
    Hybrid,
    Selective,
    Auto,
    // Member of another version of this enum that 033's parameter validation names (hybrid tables
    // created through a procedure call), appended by E3.
    ProceduralCall,
    // Hybrid tables whose constraints are ignored; Netezza's NzOrganizeOnReplacer then drops ORGANIZE ON.
    IgnoreConstraints
}
