using System;
using System.Collections.Generic;
using System.Linq;
using Zenletia.Common.AST;
using Miberia.AnsiSql.AST;
using Miberia.Snow.Common;
using Miberia.Transact.Sql.Ast;

namespace Miberia.Snow.TSqlToSnow;

/// <summary>Shared helpers for T-SQL cursor open-time bind extraction.</summary>
public static class TSqlToSSCursorBindingUtils
{
  private static SqlEmit Sql => SqlEmit.Instance;
  public const string CursorBindPlaceholder = "?";

  /// <summary>The reason recorded on a cursor whose query changes the number of host variables while the placeholders are extracted.</summary>
  public const string UnbalancedPlaceholders = "CURSOR QUERY WHOSE CONVERSION DOES NOT PRESERVE ITS VARIABLE POSITIONS";

  /// <summary>Name of a cursor as a <see cref="TSqlCursorBindArgument"/> key.</summary>
  public static string GetCursorKey(ISqlName cursorName) =>
    cursorName?.GetName(NameFormat.Snowflake)?.TrimStart('@').ToSnowflakeIdentifier() ?? string.Empty;

  /// <summary>Key of the cursor named by a <c>CLOSE</c> statement.</summary>
  public static string GetCursorKey(TSqlClose node) => GetCursorKey(
    (node.Value as SqlCloseStatementName)?.Name);

  /// <summary>Cursor key of a <c>CLOSE</c> statement, preferring its decorated lifetime name.</summary>
  public static string GetCursorKey(TSqlClose node, IDecorable instance) =>
    GetCursorKey(node, (node.Value as SqlCloseStatementName)?.Name, instance);

  /// <summary>Cursor key of a statement, preferring its decorated lifetime name over the cursor name.</summary>
  public static string GetCursorKey(ICompound statement, ISqlName cursorName, IDecorable instance) =>
    TSqlDecorations.GetCursorLifetimeName(statement, instance)?.ToSnowflakeIdentifier() ?? GetCursorKey(cursorName);

  /// <summary>Allocates one <c>@BOUND_</c> variable per original variable, disambiguated against <paramref name="usedNames"/>.</summary>
  public static List<string> AllocateSnapshotVariableMappings(IEnumerable<string> variableNames, ISet<string> usedNames, Func<string, string> normalizeName)
  {
    var mappings = new List<string>();
    foreach (var originalVariable in variableNames)
    {
      // The leading '@' is dropped before prefixing, so "@id" becomes "@BOUND_id" and, on clash,
      // "@BOUND_id_1", "@BOUND_id_2" and so on.
      var baseName = "@BOUND_" + originalVariable.TrimStart('@');
      var candidateName = baseName;
      var counter = 1;
      // Add both tests and reserves the normalized name, so later cursors in the same set never
      // reuse it.
      while (!usedNames.Add(normalizeName(candidateName)))
        candidateName = $"{baseName}_{counter++}";
      // The result is a flat list of original then snapshot name pairs, which the declare replacer
      // reads two at a time.
      mappings.Add(originalVariable);
      mappings.Add(candidateName);
    }
    return mappings;
  }

  /// <summary>Registers a bind argument for a cursor and its placeholder expression.</summary>
  /// <param name="ctx">Context that owns the cursor binding registry.</param>
  /// <param name="owner">Node that owns the registered arguments.</param>
  /// <param name="cursorKey">Normalized cursor name.</param>
  /// <param name="argumentName">Name of the bound argument.</param>
  /// <param name="placeholder">Placeholder expression inserted in the open query.</param>
  public static void AddBindArgument(TSqlToSnowContext ctx, ICompound owner, string cursorKey,
    string argumentName, SqlExpr placeholder)
  {
    // Arguments staged under another owner for the same cursor key are discarded rather than
    // merged, so each owner starts a fresh list.
    if (!ctx.CursorBindArguments.TryGetValue(cursorKey, out var bindArguments) || !ReferenceEquals(bindArguments.FirstHost, owner))
    {
      bindArguments = (owner, []);
      ctx.CursorBindArguments[cursorKey] = bindArguments;
    }
    bindArguments.Args.Add(new TSqlCursorBindArgument(argumentName, placeholder));
  }

  /// <summary>Clears every staged bind argument.</summary>
  public static void ClearBindArguments(TSqlToSnowContext ctx)
  {
    ctx.CursorBindArguments.Clear();
  }

  /// <summary>Checks whether an open node has at least one bind argument.</summary>
  public static bool HasBindArguments(TSqlToSnowContext ctx, ICompound node, string cursorKey) =>
    TSqlDecorations.IsCursorBindAdmitted(node, ctx.ItemInstance) &&
      ctx.CursorBindArguments.TryGetValue(cursorKey, out var bindArguments) && bindArguments.Args.Count > 0;

  /// <summary>Builds the <c>USING</c> clause for an <c>OPEN</c> node when bind arguments are present.</summary>
  public static SqlUsing BuildUsing(TSqlToSnowContext ctx, TSqlOpen node)
  {
    // The key is taken from the cursor name only, not the lifetime name, so it must match the key
    // used when the arguments were staged.
    var cursorKey = GetCursorKey(node.CursorName);
    if (!HasBindArguments(ctx, node, cursorKey))
      return null;

    var bindArguments = new List<ISqlUsingItem>();
    foreach (var argument in ctx.CursorBindArguments[cursorKey].Args)
      bindArguments.Add(Sql.UsingItem(Sql.SingleNameExpr(argument.Name)));

    // The USING clause lists arguments in the order held after PlaceholdersMatchArguments has
    // reordered them.
    return Sql.Using(true, bindArguments, true);
  }

  /// <summary>Withdraws the binding of a cursor whose query changed its number of host variables while the placeholders were extracted.</summary>
  public static void WithdrawUnbalancedBinding(TSqlToSnowContext ctx, SqlCursorDeclare convertedDeclaration, ICompound originalCursor)
  {
    var cursorKey = GetCursorKey(convertedDeclaration.CursorName);
    if (convertedDeclaration.SetQueryOrName.HasValue &&
      !PlaceholdersMatchArguments(ctx, cursorKey, convertedDeclaration.SetQueryOrName.Value)) {
      TSqlDecorations.MarkCursorBindNotSupported(originalCursor, ctx.ItemInstance, UnbalancedPlaceholders);
      // Removing the arguments means BuildUsing later emits no USING clause for this cursor.
      ctx.CursorBindArguments.Remove(cursorKey);
    }
  }

  /// <summary>Checks that the converted query holds one placeholder per argument and reorders the arguments to follow their placeholders.</summary>
  private static bool PlaceholdersMatchArguments(TSqlToSnowContext ctx, string cursorKey, ICompound convertedQuery)
  {
    // With nothing staged there is nothing to check, so the query counts as balanced.
    if (!ctx.CursorBindArguments.TryGetValue(cursorKey, out var bindArguments) || bindArguments.Args.Count == 0)
      return true;

    var placeholders = bindArguments.Args.Select(argument => argument.Placeholder).ToList();
    // Placeholder expressions are matched by reference because equal-looking "?" nodes must still
    // map to their own argument.
    var tracked = new HashSet<object>(placeholders, ReferenceEqualityComparer.Instance);
    var encountered = new List<object>();
    foreach (var node in convertedQuery.Descendants(false))
    {
      // Untracked "?" names are also counted, so a stray placeholder makes the count differ and
      // fails the check.
      if (tracked.Contains(node) || IsPlaceholder(node))
        encountered.Add(node);
    }
    // A conversion that dropped or duplicated a placeholder changes the count, and then positional
    // binding would misalign.
    if (encountered.Count != placeholders.Count)
      return false;

    var argumentOf = bindArguments.Args.ToDictionary(argument => argument.Placeholder, ReferenceEqualityComparer.Instance);
    var ordered = new List<TSqlCursorBindArgument>();
    for (var i = 0; i < encountered.Count; i++)
    {
      // A counted node that is a plain "?" but not a tracked expression has no argument, so the
      // order cannot be trusted.
      if (!argumentOf.TryGetValue(encountered[i], out var argument))
        return false;
      ordered.Add(argument);
    }
    // The list is rewritten in place because the registry tuple holds this same list instance.
    bindArguments.Args.Clear();
    bindArguments.Args.AddRange(ordered);
    return true;
  }

  /// <summary>Checks whether a node is a <c>?</c> placeholder name.</summary>
  public static bool IsPlaceholder(object node) =>
    node is SqlSingleNameExpr name && "?".Equals(name.Name.Text, StringComparison.Ordinal);
}
