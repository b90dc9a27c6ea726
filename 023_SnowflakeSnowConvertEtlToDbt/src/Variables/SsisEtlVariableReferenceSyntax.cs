/*
 * Adapts the SSIS reference helpers to IEtlVariableReferenceSyntax, delegating both namespace/name
 * parsing and the project-variable check to SsisVariableReferenceUtils.
 */
using Snowflake.SnowConvert.EtlToDbt.Utils;

namespace Snowflake.SnowConvert.EtlToDbt.Variables;

public sealed class SsisEtlVariableReferenceSyntax : IEtlVariableReferenceSyntax
{
  public (string? Category, string Name) Parse(string variableReference)
      => SsisVariableReferenceUtils.ParseVariableReference(variableReference);

  public bool IsProjectVariable(string variableReference)
      => SsisVariableReferenceUtils.IsProjectVariable(variableReference);
}
