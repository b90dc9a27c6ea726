// Written for this build from their callers (ExecuteSqlTaskVariableReferenceExtractor,
// OleDbSourceVariableReferenceExtractor, SsisParameterMarkerResolver, SingleRowResultBindingProcessor ...);
// the first commit does not hold them.
namespace Snowflake.SnowConvert.EtlToDbt.Variables;

/// <summary>A variable bound to a parameter of an SQL command (an Execute SQL task's or a source's).</summary>
public class EtlParameterBindingReference : EtlVariableReference
{
  public string ParameterName { get; set; } = string.Empty;
  public string? ParameterType { get; set; }
  public int ParameterSize { get; set; }
}

/// <summary>A variable that receives a column of an Execute SQL task's result set.</summary>
public class EtlResultBindingReference : EtlVariableReference
{
  public string ResultName { get; set; } = string.Empty;
  public string? VariableName { get; set; }
  public string? ResultDataType { get; set; }
}
