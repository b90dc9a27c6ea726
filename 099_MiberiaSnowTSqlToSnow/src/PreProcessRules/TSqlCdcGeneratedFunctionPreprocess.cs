using System;
using System.Collections.Generic;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;
using System.Linq;
using Zenletia.Common.AST;
using Zenletia.Common.Tools.Composition;
using Miberia.AnsiSql.AST;
using Miberia.Snow.Assessment;
using Miberia.Snow.Common;
using Miberia.Snow.Issues;
using Miberia.Transact.SymbolTable;

namespace Miberia.Snow.TSqlToSnow.PreProcessRules
{
  /// <summary>
  /// On an <c>SqlCreateFunction</c> whose name matches the CDC naming family,
  /// walk the body and record two pieces of evidence:
  /// <list type="number">
  ///   <item><description>Whether the body actually calls a <c>cdc.fn_cdc_*</c>
  ///     system function — gate the decoration on this so generic
  ///     helper functions in a CDC-keyed schema do not get mis-tagged.</description></item>
  ///   <item><description>The capture instance used — from the instance
  ///     embedded in the name of the enumeration function the body reads, or,
  ///     failing that, from the first <c>fn_cdc_get_min_lsn('&lt;instance&gt;')</c>
  ///     call.</description></item>
  /// </list>
  /// The outer <c>SqlCreateFunction</c> is stamped through
  /// <see cref="TSqlCdcGeneratedFunctionDecorations"/> with the per-item
  /// instance for downstream passes.
  /// </summary>
  [Export("PreProcessContract", typeof(IExtensibleAstDelegate))]
  public class TSqlCdcGeneratedFunctionPreprocess :
    BaseSearchAstDelegate<SqlCreateFunction, TSqlPreProcessContext>
  {
    /// <summary>
    /// Schema names are compared with the T-SQL identifier rules rather than plain string equality.
    /// </summary>
    private static readonly IdentifierNameComparer NameComparer =
      new IdentifierNameComparer(TSqlSymbolKeyFactory.Instance);

    /// <summary>
    /// Functions that start enumerating CDC changes. The suffix is the
    /// capture instance.
    /// </summary>
    private static readonly string[] EnumerationFunctionPrefixes =
      new[] { "fn_cdc_get_all_changes_", "fn_cdc_get_net_changes_" };

    /// <summary>
    /// The wrappers generated around those enumerations. Only the prefix
    /// counts as evidence; the suffix is not interpreted.
    /// </summary>
    private static readonly string[] WrapperFunctionPrefixes =
      new[] { "fn_all_changes_", "fn_net_changes_" };

    private const string CdcSchemaName = "cdc";
    private const string SysCdcFunctionPrefix = "fn_cdc_";
    private const string GetMinLsnFunctionName = "fn_cdc_get_min_lsn";
    private const string ChangeTableSuffix = "_CT";
    private const int QualifiedNameMinimumSegmentCount = 2;

    protected override bool IsApplicable(SqlCreateFunction node, TSqlPreProcessContext ctx)
    {
      if (!node.Body.HasValue)
      {
        return false;
      }

      // Wrapper names need no cdc schema, while enumeration names must be in it; a function with
      // no body has nothing to inspect and is never decorated.
      return IsEnumerationFunctionName(node.SchemaQualifiedRoutineName, out _)
        || TryGetSuffix(GetObjectName(node.SchemaQualifiedRoutineName), WrapperFunctionPrefixes, out _);
    }

    protected override void EnterNodeLogic(SqlCreateFunction node, TSqlPreProcessContext ctx)
    {
      var body = CollectBodyEvidence(node.Body.Value);
      if (!body.CallsSysCdcFunction)
      {
        // Without a call to a CDC system function this is an ordinary user
        // function that merely shares the naming family.
        return;
      }

      // The enumeration function's name and a change table read in its body must agree before the
      // instance is trusted; a body that reads no matching cdc.<X>_CT leaves the node undecorated
      // even though it calls a CDC system function.
      var isEnumerationFunction = IsEnumerationFunctionName(node.SchemaQualifiedRoutineName, out var nameInstance);
      string? instance;
      if (isEnumerationFunction)
      {
        // The enumeration function's name carries the capture instance; accept
        // it only when the body reads the matching change table.
        instance = body.ChangeTableStems
          .FirstOrDefault(stem => stem.Equals(nameInstance!, StringComparison.OrdinalIgnoreCase));
      }
      else
      {
        // A wrapper reads the enumeration function, whose name embeds the
        // instance; otherwise fall back to the get_min_lsn argument.
        instance = body.EnumeratedInstance ?? body.MinLsnInstance;
      }

      // No decoration when no instance could be resolved, so downstream passes see only functions
      // with a usable capture instance.
      if (!string.IsNullOrEmpty(instance))
      {
        // The decoration is keyed by the item instance, so the same node can carry separate
        // results per conversion item.
        TSqlCdcGeneratedFunctionDecorations.SetCdcCaptureInstance(node, ctx.ItemInstance, instance);
      }
    }

    /// <summary>
    /// Walks the body once, recording (a) whether <paramref name="body"/>
    /// calls a <c>cdc.fn_cdc_*</c> system function, (b) the first
    /// <c>fn_cdc_get_min_lsn('&lt;instance&gt;')</c> argument observed,
    /// (c) the first reference to a <c>cdc.fn_cdc_get_(all|net)_changes_&lt;X&gt;</c>
    /// enumeration function, which names the instance for the wrappers, and
    /// (d) the stems of the <c>cdc.&lt;X&gt;_CT</c> change tables read.
    /// </summary>
    private static BodyEvidence CollectBodyEvidence(ICompound body)
    {
      var evidence = new BodyEvidence();
      // A single walk gathers all evidence; order matters only for the first-wins fields.
      foreach (var compound in body.DescendentCompounds(false))
      {
        switch (compound)
        {
          case SqlFunctionExpr call when call.GetName() is { } callName:
            RecordCall(call, callName, evidence);
            break;

          // `SELECT … FROM cdc.fn_cdc_*` — keep parity with the scalar shape.
          case SqlTableValuedFunctionCall { Name: { } tvfName }:
            RecordEnumerationRead(tvfName, evidence);
            break;

          case SqlTableOrQueryFactor { TableOrQuery: { } tableRef } when IsInCdcSchema(tableRef):
            var refName = GetObjectName(tableRef);
            // The stem must be non-empty: a table named just "_CT" is skipped. For
            // cdc.dbo_Orders_CT the stem is "dbo_Orders".
            if (refName != null
                && refName.Length > ChangeTableSuffix.Length
                && refName.EndsWith(ChangeTableSuffix, StringComparison.OrdinalIgnoreCase))
            {
              evidence.ChangeTableStems.Add(
                refName.Substring(0, refName.Length - ChangeTableSuffix.Length));
            }
            break;
        }
      }

      return evidence;
    }

    private static void RecordCall(SqlFunctionExpr call, ISqlName callName, BodyEvidence evidence)
    {
      var objectName = GetObjectName(callName);
      if (objectName == null)
      {
        return;
      }

      // Only calls that spell out the schema count here, so an unqualified fn_cdc_get_min_lsn
      // neither sets the gate nor supplies an instance; it still falls through to the enumeration
      // check below.
      if (TSqlSystemCatalogObject.HasExplicitSysSchema(callName)
          && objectName.StartsWith(SysCdcFunctionPrefix, StringComparison.OrdinalIgnoreCase))
      {
        evidence.CallsSysCdcFunction = true;
        if (objectName.Equals(GetMinLsnFunctionName, StringComparison.OrdinalIgnoreCase))
        {
          var argument = call.GetArgumentAt<SqlArgument>(0);
          var literalValue = ReadStringLiteral(argument?.Expr);
          if (literalValue != null)
          {
            // Only the first literal argument is kept; later get_min_lsn calls with other
            // instances are ignored.
            evidence.MinLsnInstance ??= literalValue;
          }
        }

        // A fn_cdc_* system call is never also treated as an enumeration read, since the
        // enumeration prefixes begin with fn_cdc_get_ and would otherwise match twice.
        return;
      }

      RecordEnumerationRead(callName, evidence);
    }

    private static void RecordEnumerationRead(ISqlName functionName, BodyEvidence evidence)
    {
      if (IsEnumerationFunctionName(functionName, out var instance))
      {
        // The first enumeration reference wins, so a wrapper reading two instances is stamped with
        // whichever occurs first in the walk.
        evidence.EnumeratedInstance ??= instance;
      }
    }

    /// <summary>
    /// Reads a plain or unicode string literal argument. Returns
    /// <c>null</c> if the argument is not a literal or the literal value
    /// is empty — both are signals we cannot use to identify a capture
    /// instance.
    /// </summary>
    private static string? ReadStringLiteral(SqlExpr? expression)
    {
      switch (expression)
      {
        case SqlNLiteralExpr nLiteralExpr:
          return NonEmpty(nLiteralExpr.GetLiteral());

        // The parser gives a quoted instance name the string kind (it has no token or date string kinds).
        case SqlLiteralExpr literalExpr when literalExpr.Literal is { } lit
                                          && lit.Kind == LiteralKind.StringLiteral:
          return NonEmpty(literalExpr.GetLiteral());

        default:
          return null;
      }
    }

    private static bool IsEnumerationFunctionName(ISqlName name, [NotNullWhen(true)] out string? captureInstance)
    {
      captureInstance = null;
      return IsInCdcSchema(name)
        && TryGetSuffix(GetObjectName(name), EnumerationFunctionPrefixes, out captureInstance);
    }

    /// <summary>
    /// The captured suffix of an object name that starts with one of the
    /// (case-insensitively matched) <paramref name="prefixes"/>.
    /// </summary>
    private static bool TryGetSuffix(string? objectName, string[] prefixes, [NotNullWhen(true)] out string? suffix)
    {
      suffix = null;
      if (objectName == null)
      {
        return false;
      }

      var prefix = prefixes.FirstOrDefault(candidate =>
        objectName.StartsWith(candidate, StringComparison.OrdinalIgnoreCase));
      // A name equal to a prefix has an empty suffix and is rejected. For
      // "fn_cdc_get_all_changes_dbo_Orders" the suffix is "dbo_Orders".
      if (prefix == null || objectName.Length == prefix.Length)
      {
        return false;
      }

      suffix = objectName.Substring(prefix.Length);
      return true;
    }

    private static bool IsInCdcSchema(ISqlName name)
    {
      var names = name.Names.ToList();
      // The schema is the second-to-last part, so both cdc.f and db.cdc.f qualify; a one-part name
      // never does.
      return names.Count >= QualifiedNameMinimumSegmentCount
        && NameComparer.Equals(names[names.Count - 2], CdcSchemaName);
    }

    /// <summary>
    /// The object part of a qualified name, with identifier delimiters removed.
    /// </summary>
    private static string? GetObjectName(ISqlName name)
    {
      var lastPart = name.Names.LastOrDefault();
      if (lastPart == null)
      {
        return null;
      }

      // Delimiters are stripped before matching, so [cdc].[fn_cdc_get_min_lsn] compares like the
      // bare form; an empty part yields null.
      return NonEmpty(CommonUtils.StripIdentifierDelimiters(lastPart));
    }

    private static string? NonEmpty(string? value)
    {
      return string.IsNullOrEmpty(value) ? null : value;
    }

    private sealed class BodyEvidence
    {
      public bool CallsSysCdcFunction { get; set; }

      public string? EnumeratedInstance { get; set; }

      public string? MinLsnInstance { get; set; }

      public List<string> ChangeTableStems { get; } = new List<string>();
    }
  }
}
