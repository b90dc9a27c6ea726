namespace Snowflake.SnowConvert.EtlToDbt.Utils;

/// <summary>
/// Resolved schema qualifier for target table names.
/// </summary>
public readonly record struct InfPcTargetSchemaPrefix(
    string? Database,
    string? Schema,
    string? MappingVariableName,
    string? SessionParameterName,
    string? OverQualifiedPrefix = null)
{
    /// <summary>
    /// Default leaves every part null, meaning no qualifier is applied.
    /// </summary>
    public static InfPcTargetSchemaPrefix None => default;
}

/// <summary>
/// One mapping-variable token occurrence inside a target-table name, given by its offset,
/// length and variable name.
/// </summary>
public readonly record struct VariableTokenMatch(int Index, int Length, string VariableName);
