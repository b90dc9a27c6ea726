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

    /// <summary>
    /// Package, its body and its specification, and a package's variable (the Oracle converter asks whether
    /// it is inside one); PackageSpec and PackageDefinition name the specification as its callers spell it.
    /// </summary>
    Package,
    PackageBody,
    PackageSpecification,
    PackageSpec = PackageSpecification,
    PackageDefinition = PackageSpecification,
    PackageVariable,
}
