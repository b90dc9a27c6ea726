/*
 * Records one use of a variable, with flags for its input, output and return roles, and finds a
 * use by name with an optional namespace filter.
 */
using System.Collections.Generic;
using System.Linq;

namespace Snowflake.SnowConvert.EtlToDbt.Variables;

public class EtlVariableReference
{
  public EtlVariableDefinition? ReferencedVariable { get; set; }
  public bool IsInput { get; set; }
  public bool IsOutput { get; set; }
  public bool IsReturn { get; set; }
  public string? ReferenceContext { get; set; }
}

public static class EtlVariableReferenceExtensions
{
  public static EtlVariableReference? FindByNameAndNamespace(
      this IEnumerable<EtlVariableReference> references,
      string variableName,
      string? variableNamespace = null)
  {
    // A null or empty namespace matches any namespace. ReferencedVariable is dereferenced without
    // a check, so every reference passed in needs one set.
    return references.FirstOrDefault(r =>
        string.Equals(r.ReferencedVariable!.Name, variableName, System.StringComparison.OrdinalIgnoreCase) &&
        (string.IsNullOrEmpty(variableNamespace) || string.Equals(r.ReferencedVariable.Namespace, variableNamespace, System.StringComparison.OrdinalIgnoreCase)));
  }
}
