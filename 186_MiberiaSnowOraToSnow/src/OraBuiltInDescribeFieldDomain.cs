namespace Miberia.Snow.OraToSnow;

/// <summary>
/// Identifies the scalar domain of a finite built-in diagnostic-describe field.
/// </summary>
public enum OraBuiltInDescribeFieldDomain
{
    /// <summary>
    /// The field is a Snowflake <c>NUMBER</c>.
    /// </summary>
    Number,
    /// <summary>
    /// The field is a Snowflake <c>VARCHAR</c>.
    /// </summary>
    Varchar,
    /// <summary>
    /// The field is an Oracle Boolean modeled as Snowflake <c>INT</c>.
    /// </summary>
    Boolean
}
