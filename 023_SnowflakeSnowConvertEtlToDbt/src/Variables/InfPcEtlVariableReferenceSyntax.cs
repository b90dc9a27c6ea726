/*
 * Parses InfPc variable references: the category is always empty and the name has its variable
 * prefix stripped. No reference counts as a project variable.
 */
using Snowflake.SnowConvert.EtlToDbt.Utils;

namespace Snowflake.SnowConvert.EtlToDbt.Variables;

public sealed class InfPcEtlVariableReferenceSyntax : IEtlVariableReferenceSyntax
{
  public (string? Category, string Name) Parse(string variableReference)
  {
    // Null or empty input yields an empty name without stripping.
    if (string.IsNullOrEmpty(variableReference))
    {
      return (string.Empty, variableReference ?? string.Empty);
    }

    return (string.Empty, InfPcNameUtilities.StripVariablePrefix(variableReference));
  }

  public bool IsProjectVariable(string variableReference) => false;
}
