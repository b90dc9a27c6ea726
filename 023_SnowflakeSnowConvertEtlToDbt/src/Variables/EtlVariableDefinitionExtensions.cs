/*
 * Filters and looks up EtlVariableDefinition collections. The helpers decide whether a project
 * variable is emitted and which data pipeline can see it, split scope matches by whether they
 * carry a ScopeHierarchy, and resolve a textual reference by namespace and name. Every name
 * comparison ignores case.
 */
using System.Collections.Generic;
using System.Linq;

using Snowflake.SnowConvert.EtlToDbt.Utils;
using Snowflake.SnowConvert.SsisExpr.AST;

namespace Snowflake.SnowConvert.EtlToDbt.Variables;

public static class EtlVariableDefinitionExtensions
{
  public static bool IsEmittedAsProjectVar(this EtlVariableDefinition variable)
      => variable.IsProjectVariable && variable.Value is not null;

  /// <summary>
  /// A project var with an empty ScopeHierarchy is visible to every pipeline. Otherwise only the
  /// pipeline named by its first, outermost element sees it: a hierarchy of Load then Loop is
  /// visible to "load" but not to "Extract".
  /// </summary>
  public static bool IsProjectVarVisibleTo(this EtlVariableDefinition variable, string dataPipelineName)
      => IsEmittedAsProjectVar(variable)
      && (!variable.ScopeHierarchy.Any()
          || string.Equals(variable.ScopeHierarchy.First(), dataPipelineName, System.StringComparison.OrdinalIgnoreCase));

  public static IEnumerable<EtlVariableDefinition> FindByScopeEmptyHierarchy(
      this IEnumerable<EtlVariableDefinition> variables, string scopeName)
      => variables.Where(v => string.Equals(v.Scope, scopeName, System.StringComparison.OrdinalIgnoreCase) && !v.ScopeHierarchy.Any());

  public static IEnumerable<EtlVariableDefinition> FindByScopeNonEmptyHierarchy(
      this IEnumerable<EtlVariableDefinition> variables, string scopeName)
      => variables.Where(v => string.Equals(v.Scope, scopeName, System.StringComparison.OrdinalIgnoreCase) && v.ScopeHierarchy.Any());

  public static EtlVariableDefinition? Find(
      this IEnumerable<EtlVariableDefinition> variables,
      SsisExprVariableAccess variableAccess)
      => variables.Find(variableAccess.Id.Text);

  /// <summary>
  /// Returns the first match in enumeration order, so any later duplicates are ignored. Returns
  /// null when nothing matches.
  /// </summary>
  public static EtlVariableDefinition? Find(
      this IEnumerable<EtlVariableDefinition> variables,
      string variableReference)
  {
    var (ns, name) = SsisVariableReferenceUtils.ParseVariableReference(variableReference);
    return variables.FirstOrDefault(varDef =>
        string.Equals(varDef.Namespace, ns, System.StringComparison.OrdinalIgnoreCase)
        && string.Equals(varDef.Name, name, System.StringComparison.OrdinalIgnoreCase));
  }
}
