using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;

using Snowflake.SnowConvert.SsisExpr.AST;

namespace Snowflake.SnowConvert.EtlToDbt.Variables;

/// <summary>
/// Plain data holder for one migrated variable; which copies exist per name is decided by KeyShape,
/// ScopeHierarchy and ConfigOuterKey together.
/// </summary>
[DebuggerDisplay("Var: {Name}")]
public class EtlVariableDefinition
{
  public string Id { get; set; } = string.Empty;
  public string Name { get; set; } = string.Empty;
  public string Namespace { get; set; } = string.Empty;

  public string DataType { get; set; } = string.Empty;
  public string? SourceDataType { get; set; }
  public object? Value { get; set; }

  /// <summary>
  /// True when <see cref="Value"/> originated from an authored quoted string
  /// literal in the source. Drives double-quote rendering at the project-var
  /// path AST so a value like "123" round-trips with quotes preserved; numeric
  /// and other non-string values keep the existing single-quote rendering.
  /// </summary>
  public bool RenderValueDoubleQuoted { get; init; } = false;

  public string? Expression { get; set; }
  public bool HasExpression => !string.IsNullOrEmpty(Expression);
  public bool IsProjectVariable { get; set; }
  public bool IsParameter { get; set; }
  public bool IsPersistent { get; set; }
  public string? AggregationFunction { get; set; }
  public string Scope { get; set; } = string.Empty;
  /// <summary>
  /// Defaults to an empty string rather than null, so a null here means a caller set it explicitly.
  /// </summary>
  public string? OrchestratorScope { get; init; } = string.Empty;

  /// <summary>
  /// Full AST of <see cref="Scope"/> aligned with the rest of the discovered
  /// chain (<see cref="Namespace"/>, <see cref="Name"/>) by position. The
  /// innermost element matches <see cref="Scope"/>; the outermost is the
  /// orchestrator / class name. Empty only for the canonical-only global
  /// uplift, where <see cref="Scope"/> is unknown and the consumer must fall
  /// back to the flat <see cref="ConstantReference"/> form.
  /// </summary>
  public IEnumerable<string> ScopeHierarchy { get; set; } = Array.Empty<string>();

  /// <summary>
  /// Lookup-key shape. <c>Global</c> is the canonical declaration (singleton
  /// per name in value.json — authoritative when omitted-scope references
  /// resolve to it via hoisting). <c>Scoped</c> is any per-pipeline /
  /// per-adapter copy. Consumers that only reach scoped copies by their
  /// flat <see cref="ConstantReference"/> overwrite the canonical lookup and
  /// route through one based on iteration order; keying on this field keeps
  /// all three shapes simultaneously routable.
  /// </summary>
  public EtlVariableKeyShape KeyShape { get; init; }

  /// <summary>
  /// Orchestrator PackageId this entry was uplifted from, for Scoped
  /// entries only. Lets consumers reconstruct the orchestrator-prefixed
  /// lookup key the SSIS pipeline emitter uses
  /// (<c>{orchestratorId}_{scope}_{namespace}_{name}</c>) when a container
  /// between the variable's scope and the orchestrator shifts the chain
  /// meaning. Null for Global entries (root-level uplift) and pre-2015
  /// SSIS where no orchestrator is discovered.
  /// </summary>
  public string? ConfigOuterKey { get; init; }

  /// <summary>
  /// The canonical, unique, flat textual identifier for this variable, used as both a
  /// generated C# identifier and a dictionary lookup key everywhere consumers need to
  /// address a variable by name. Preserves the ETL source case (not lower-cased) and
  /// always ends with <see cref="Name"/>. Spaces are replaced with underscores.
  /// Char determinism: callers that need a fully collision-free identifier must first
  /// run adapter-param scoping (<c>Qualify</c> in <c>SsisVariableNameResolver</c>),
  /// which embeds the adapter GUID into the namespace.
  /// </summary>
  public string ConstantReference
  {
    get
    {
      // Example: hierarchy [Pkg, Loop], Namespace User, Name "Row Count" under the default key
      // shape gives Pkg_Loop_User_Row_Count.
      var parts = new List<string>();

      // ScopeHierarchy is aligned with Namespace and Name by position: the
      // first element is the orchestrator / class name, the last the
      // innermost scope (matching Scope), and Namespace sits between them
      // when present. For the default key shape the hierarchy is prepended,
      // followed by Namespace and Name, to yield the flat lookup key.
      if ((KeyShape == default(EtlVariableKeyShape)) && ScopeHierarchy.Any())
      {
        // Only the default key shape prepends the hierarchy; any other shape yields just
        // Namespace_Name, so those entries share one key across scopes.
        parts.AddRange(ScopeHierarchy);
      }

      // An empty Namespace is skipped rather than joined, so no leading or doubled underscore
      // appears.
      if (!string.IsNullOrEmpty(Namespace))
      {
        parts.Add(Namespace);
      }

      parts.Add(Name);

      // Spaces are replaced after joining, so spaces inside hierarchy elements and the namespace
      // become underscores too.
      return string.Join('_', parts).Replace(' ', '_');
    }
  }

  /// <summary>
  /// The variable's scope rendered as a dot-joined AST path (<c>Loop.Task</c>),
  /// used in log/debug messages. Orchestrator-rooted consumers (the stored-proc
  /// type resolver) join the orchestrator name in afterwards. Falls back to the
  /// raw <see cref="Scope"/>, then a literal <c>unknown</c> marker, so messages
  /// never render blank or as a bare <c>Global</c>.
  /// </summary>
  public string FullScope
  {
    get
    {
      // The hierarchy wins over Scope even when Scope is set, so both must agree for log messages
      // to match.
      if (ScopeHierarchy.Any())
      {
        return string.Join(".", ScopeHierarchy);
      }
      // Scope defaults to an empty string, so an unset or null Scope renders as "unknown".
      return string.IsNullOrEmpty(Scope) ? "unknown" : Scope;
    }
  }

  /// <summary>
  /// True when the variable is materialized as a read-only emitted member —
  /// an SSIS ReadOnlyVariables entry emitted as a <c>static readonly
  /// StorageVariable</c> on the task class. Plain SSIS constants are
  /// <c>IsReadOnly == false</c> (mutable within their scope).
  /// </summary>
  public bool IsReadOnly { get; set; }

  /// <summary>
  /// True when this entry's namespace is a project var (emitted as
  /// <c>_constant_namespace = "..."</c>). Gates COALESCE inlining of the
  /// namespace's <c>{ns}_{name}</c> variables — project vars win over
  /// per-pipeline / value.json so each child gets its own namespace data.
  /// </summary>
  public static bool IsNamespacedProjectVariable(EtlVariableDefinition v)
      => v.IsProjectVariable && !string.IsNullOrEmpty(v.Namespace);

  /// <summary>
  /// True when this scoped variable IS the scope-mapping target for its
  /// (Scope, Name) key — i.e. IntroduceImplicitConstants promoted it as
  /// the phantom container-boundary variable. Equivalent to <c>ConstantReference ==
  /// scope_name</c>. The direct EmbeddedOps template emit call looks up
  /// expressions under the canonical scope_name key; converting that
  /// reference to var_local_name would drop the expression lookup.
  /// </summary>
  public static bool IsScopedMappingVariable(EtlVariableDefinition variable, string scope)
      => string.Equals(
          variable.ConstantReference,
          scope + "_" + variable.Name,
          StringComparison.Ordinal);
}
