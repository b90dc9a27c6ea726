
/*
 * Describes an SSIS source by where its rows come from: a schema and table, a literal SQL query, a
 * command built from an expression or read from a variable, or a table name read from a variable.
 * It also keeps parameter bindings and the connection manager id.
 */
namespace Snowflake.SnowConvert.EtlToDbt.Models;

public class SsisSourceTransformation : Transformation, ITransformationWithTableAccess
{
    public string? SchemaName { get; set; }
    public string? TableName { get; set; }
    public bool UseTableNameAsFileName { get; set; } = true;
    public string? SqlQuery { get; set; }
    public SsisSqlCommandExpression? SqlCommandExpression { get; set; }
    public Variables.EtlVariableReference? SqlCommandVariableReference { get; set; }
    public IReadOnlyList<Variables.EtlParameterBindingReference> ParameterBindings { get; set; } = [];
    public Variables.EtlVariableReference? TableNameVariableReference { get; set; }
    public string? AccessMode { get; set; }
    public string? ConnectionManagerId { get; set; }
    /// <summary>
    /// Only code inside this assembly can set it.
    /// </summary>
    public string? DatabaseName { get; internal set; }
}
