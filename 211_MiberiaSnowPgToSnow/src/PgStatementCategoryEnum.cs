namespace Miberia.Snow.PgToSnow;

/// <summary>
/// Classifies a statement as data manipulation, data definition, or neither.
/// </summary>
public enum PgStatementCategoryEnum
{
    /// <summary>
    /// Data Manipulation language statements.
    /// </summary>
    DML,

    /// <summary>
    /// Data definition language statements.
    /// </summary>
    DDL,

    /// <summary>
    /// Unspecified or not defined statements, like invalid statements.
    /// </summary>
    Unspecified
}
