namespace Miberia.Snow.Common.ProceduralScope;

/// <summary>
/// Enum for the different procedural object kinds
/// </summary>
public enum ProceduralObjectKind
{
    /// <summary>
    /// Stored procedure
    /// </summary>
    Procedure,

    /// <summary>
    /// Function
    /// </summary>
    Function,

    /// <summary>
    /// Macro
    /// </summary>
    Macro,

    /// <summary>
    /// Table
    /// </summary>
    Table,

    /// <summary>
    /// Local variable
    /// </summary>
    LocalVariable,

    /// <summary>
    /// None
    /// </summary>
    None,

    /// <summary>
    /// Trigger (the Teradata converter asks whether it is inside one)
    /// </summary>
    Trigger,
}
