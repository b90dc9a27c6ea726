namespace Miberia.Snow.Assessment;

/// <summary>
/// Kinds of top level objects.
/// </summary>
public enum TopLevelType
{
    /// <summary>
    /// Unknown is the first member, so default(TopLevelType) is Unknown.
    /// </summary>
    Unknown,
    AlterExternalTable,
    AlterRoutine,
    AlterSession,
    AlterTable,
    Aggregate,
    AnalyzeTable,
    Bteq,
    Call,
    Database,
    DbLink,
    Delete,
    Drop,
    ExternalTable,
    FLoad,
    Function,
    /// <summary>
    /// Routines declared inside a package get their own kinds, apart from standalone Function and
    /// Procedure.
    /// </summary>
    FunctionInsidePackage,
    Go,
    Grant,
    Index,
    Insert,
    JoinIndex,
    Macro,
    MaterializedView,
    Merge,
    MLoad,
    Package,
    PBody,
    Procedure,
    ProcedureInsidePackage,
    Return,
    Revoke,
    Schema,
    Select,
    Sequence,
    Synonym,
    Table,
    Tablespace,
    Tpt,
    Tpump,
    Trigger,
    Truncate,
    Type,
    Unit,
    Update,
    View,
    WithCte,
    Constant,
    Cursor,
    Pragma,
    /// <summary>
    /// None is distinct from Unknown; the two values are not interchangeable.
    /// </summary>
    None,
    /// <summary>
    /// The struct context of a PIVOT's or UNPIVOT's target columns (187's struct literal replacer reads them).
    /// </summary>
    PivotColumnsInfo,
    UnpivotColumnsInfo,
}
