/*
 * Finds Transact cursor loops in a statement tree and attaches decorations so the loop is emitted
 * as a Snowflake scripting FOR loop. Scan walks each statement list depth-first and carries a
 * case-insensitive map of visible cursor declarations; a nested list copies the map and may shadow
 * entries in it. Each list first gathers its own declarations. ProcessStatementList then matches
 * WHILE loops of two shapes: a fetch-status condition after a priming FETCH, or WHILE 1 = 1 with a
 * FETCH and an exit guard at the top of the body. A cursor is claimed only when every FETCH of it
 * is one the lowering removes. Claiming records loop info, marks the cursor statements for
 * removal, proves fetch-status reads where it can, and binds positioned DML when key names exist.
 */
using Zenletia.Common.AST;
using Miberia.AnsiSql.AST;
using Miberia.Snow.Assessment;
using Miberia.Snow.Common;
using Miberia.Snow.TSqlToSnow.Utils;
using Miberia.Transact.Sql.Ast;
using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Linq;
namespace Miberia.Snow.TSqlToSnow;
/// <summary>
/// Recognizes the Transact cursor loop shape
///
///     OPEN cur
///     FETCH NEXT FROM cur INTO v...
///     WHILE @@FETCH_STATUS = 0
///     BEGIN
///         ... user statements ...
///         FETCH NEXT FROM cur INTO v...
///     END
///     CLOSE cur
///     DEALLOCATE cur
///
/// and decorates it so that it is emitted as a Snowflake scripting FOR loop
/// over the cursor's query. The OPEN, the pre-loop FETCH, the in-loop FETCH,
/// the CLOSE and the DEALLOCATE are marked for removal, and fetch status reads
/// whose value is provable are marked as such.
/// </summary>
public static class TSqlCursorForLoopScanner
{
  private const string CursorSuffix = "_cursor";

  /// <summary>
  /// Appended to form the record name; for example, emp_cursor becomes emp_rec and c1 becomes
  /// c1_rec.
  /// </summary>
  private const string RecordSuffix = "_rec";

  /// <summary>
  /// Literal text matched under a unary minus by IsNotPastEndGuard, so the guard is recognized only
  /// when written as a negation applied to this literal.
  /// </summary>
  private const string EndOfResultMagnitude = "1";

  /// <summary>
  /// Literal text matched under a unary minus by GetMissingRowTestReference, to find comparisons
  /// against -2.
  /// </summary>
  private const string MissingRowMagnitude = "2";
  
  /// <summary>
  /// Whether the migration binds positioned delete and update statements to
  /// their cursor, which is the case for Transact sources.
  /// </summary>
  public static bool BindsPositionedKeys(IMigrationDataService migrationDataService)
  {
    // The comparison is ordinal and ignores case, so TRANSACT also returns true. Any other source
    // language gives false, and Scan then allocates no key names.
    return string.Equals(migrationDataService.SourceLanguage,
      "Transact",
      StringComparison.OrdinalIgnoreCase);
  }

  /// <summary>
  /// Scans the statement tree for cursor loops that can be lowered to a FOR
  /// loop and decorates the statements involved.
  /// </summary>
  public static void Scan(
    IEnumerable<ISqlStatement> statements,
    TSqlPreProcessContext ctx,
    bool bindsPositionedKeys,
    TSqlDynamicCursorDeclarationRecognizer? dynamicCursors)
  {
    // The top-level map starts empty. Its keys are the cursors' target names, compared
    // case-insensitively.
    var visibleCursors = new Dictionary<string, CursorDeclarationScope>(StringComparer.OrdinalIgnoreCase);
    // Key names are allocated once for the enclosing routine and shared by every claimed loop in
    // the tree. A null allocator disables positioned DML binding in ClaimCursorPattern.
    TSqlCursorKeyNameAllocator? keyNames = bindsPositionedKeys
      ? TSqlCursorKeyNameAllocator.ForEnclosingRoutine(ctx)
      : null;
    ScanStatementList(statements.ToList(), visibleCursors, keyNames, dynamicCursors, ctx);
  }

  /// <summary>
  /// Handles one statement list. It sees the declarations of enclosing lists plus its own, claims
  /// the loops at this level, and then recurses into every nested list with the widened map.
  /// </summary>
  private static void ScanStatementList(
    List<ISqlStatement> statements,
    Dictionary<string, CursorDeclarationScope> enclosingCursors,
    TSqlCursorKeyNameAllocator? keyNames,
    TSqlDynamicCursorDeclarationRecognizer? dynamicCursors,
    TSqlPreProcessContext ctx)
  {
    // This is a copy, so declarations made in this list shadow outer ones for this list and its
    // descendants. They never leak to sibling or enclosing lists.
    Dictionary<string, CursorDeclarationScope> visibleCursors =
      new(enclosingCursors, StringComparer.OrdinalIgnoreCase);
    // Declarations are gathered before any loop is matched, so a cursor declared anywhere in this
    // list is visible to every loop in it.
    CollectCursorDeclarations(statements, visibleCursors, dynamicCursors, ctx.ItemInstance);

    // Loops at this level are decorated before any nested list is examined.
    ProcessStatementList(statements, visibleCursors, keyNames, ctx);

    foreach (ISqlStatement statement in statements)
    {
      // Nested lists are looked up on the unwrapped statement, so blocks and IFs held in a
      // TSqlStat are entered too. WHILE bodies are entered whether or not their loop was claimed.
      foreach (List<ISqlStatement> nested in GetNestedStatementLists(Unwrap(statement), ctx))
      {
        ScanStatementList(nested, visibleCursors, keyNames, dynamicCursors, ctx);
      }
    }
  }

  /// <summary>
  /// Yields, as new lists, the statement lists held directly by a block, a TRY/CATCH, an IF or a
  /// WHILE. Other statements yield nothing, so their contents are not scanned.
  /// </summary>
  private static IEnumerable<List<ISqlStatement>> GetNestedStatementLists(
    ISqlStatement statement,
    TSqlPreProcessContext ctx)
  {
    switch (statement)
    {
      case SqlCompoundStat block:
        TSqlDecorations.MarkCursorForLoopScanned(block, ctx.ItemInstance);
        // Each yielded list is a fresh copy. Declarations collected for it keep that same
        // instance, and the ReferenceEquals test in ResolveCursorPattern compares against it.
        yield return [.. block.Statements];
        yield break;
      case TSqlTryCatchStatement tryCatch:
        yield return [.. tryCatch.TryStatement];
        yield return [.. tryCatch.CatchStatement];
        yield break;
      // The THEN branch, each ELSE IF branch in order, and the ELSE are scanned as separate
      // scopes.
      case SqlBaseIf ifStatement:
        yield return [.. ifStatement.Statements];
        foreach (SqlElseIf branch in ifStatement.ElseIf)
        {
          yield return [.. branch.Statements];
        }
        if (ifStatement.Else.HasValue)
        {
          yield return [.. ifStatement.Else.Value.Statements];
        }
        yield break;
      case SqlWhile loop when loop.Body is not null:
        yield return [.. loop.Body.Statements];
        yield break;
      default:
        yield break;
    }
  }

  /// <summary>
  /// Returns the WHILE statement a statement holds, directly or wrapped in a
  /// <see cref="TSqlStat"/>.
  /// </summary>
  private static SqlWhile? GetWhileNode(ISqlStatement statement)
  {
    // Statement lists normally hold TSqlStat wrappers, so both the wrapped and the bare form are
    // accepted.
    if (statement is TSqlStat { Stat: SqlWhile loop })
    {
      return loop;
    }

    return statement as SqlWhile;
  }

  private static bool IsFetchStatusLoopCondition(SqlExpr condition) =>
    IsFetchSucceededGuard(condition) || IsNotPastEndGuard(condition);

  /// <summary>
  /// Works in two phases. First every WHILE in the list is resolved to a candidate; then only the
  /// candidates whose cursor loses all its FETCH statements to the lowering are claimed.
  /// </summary>
  private static void ProcessStatementList(
    List<ISqlStatement> statements,
    Dictionary<string, CursorDeclarationScope> visibleCursors,
    TSqlCursorKeyNameAllocator? keyNames,
    TSqlPreProcessContext ctx)
  {
    List<CursorForLoopCandidate> candidates = [];

    for (int index = 0; index < statements.Count; index++)
    {
      SqlWhile? whileNode = GetWhileNode(statements[index]);
      if (whileNode is not null)
      {
        CursorForLoopCandidate? candidate = null;

        if (IsFetchStatusLoopCondition(whileNode.Condition))
        {
          // A loop whose condition tests the fetch status must be preceded by a priming FETCH.
          candidate = ResolveCursorPattern(statements, index, whileNode, visibleCursors, ctx.ItemInstance);
        }
        else if (IsAlwaysTrueCondition(whileNode.Condition))
        {
          // WHILE 1 = 1 is accepted only when the FETCH and the exit guard sit at the top of its
          // body.
          candidate = ResolveExitGuardedCursorPattern(
            statements, index, whileNode, visibleCursors, ctx.ItemInstance);
        }

        if (candidate is not null)
        {
          candidates.Add(candidate);
        }
      }
    }

    // Decided over all candidates at once. A cursor read by two loops in this list is claimed only
    // if the FETCHes removed for both loops together cover every FETCH of it.
    HashSet<string> cursorsWithoutObserver =
      CursorsWhoseEveryFetchTheLoweringRemoves(candidates);

    foreach (CursorForLoopCandidate candidate in candidates)
    {
      if (cursorsWithoutObserver.Contains(candidate.CursorName))
      {
        // Each loop of a qualifying cursor is claimed; candidates of other cursors get no
        // decorations.
        ClaimCursorPattern(statements, candidate, keyNames, ctx);
      }
    }
  }

  /// <summary>
  /// Matches the priming-FETCH shape and builds a candidate only if every check below passes.
  /// </summary>
  private static CursorForLoopCandidate? ResolveCursorPattern(
    List<ISqlStatement> statements,
    int whileIndex,
    SqlWhile whileNode,
    Dictionary<string, CursorDeclarationScope> visibleCursors,
    IDecorable instance)
  {
    TSqlFetchStatement? fetch = FindPreLoopFetch(statements, whileIndex);
    // Only FETCH NEXT or FETCH FIRST can prime the loop; any other fetch direction rejects the
    // candidate.
    if (fetch is null || (!fetch.IsFetchNext() && !fetch.IsFetchFirst()))
    {
      return null;
    }

    // The candidate's cursor is the one this FETCH names. If the nearest FETCH reads another
    // cursor, FetchShapeSupportsForLoop later tests the loop body against that cursor.
    string cursorName = GetCursorNameFromFetch(fetch);
    string targetName = GetTargetName(fetch, cursorName, instance);
    // An empty name means the FETCH target is not a plain name. The declaration is looked up by
    // target name because CollectCursorDeclarations keys the map that way.
    if (string.IsNullOrEmpty(cursorName)
        || !visibleCursors.TryGetValue(targetName, out CursorDeclarationScope? declaration))
    {
      return null;
    }

    // FETCH FIRST is accepted only when the declaration has cursor properties and the forward-only
    // analysis admits them.
    if (fetch.IsFetchFirst() && !AdmitsFetchFirst(declaration.Cursor))
    {
      return null;
    }

    List<string> fetchIntoVars = GetFetchIntoVariables(fetch);
    TSqlCursorRecordFields? fields = declaration.Fields;
    // Each INTO variable must pair with one record field, so INTO @a, @b against a three-column
    // query is rejected. Queries that read rewritten catalog objects are rejected as well.
    if (fields is null
        || fetchIntoVars.Count != fields.Names.Count
        || CatalogRewriteWouldSplitTheRecord(fields))
    {
      return null;
    }

    // A cursor declared in this list needs no further check. One declared in an enclosing list
    // must be opened by the nearest OPEN before this loop.
    if (!ReferenceEquals(declaration.Statements, statements)
        && FindOpenOfCursor(statements, whileIndex, cursorName) is null)
    {
      return null;
    }

    if (!FetchShapeSupportsForLoop(statements, whileIndex, whileNode, cursorName, fetchIntoVars))
    {
      return null;
    }

    return new CursorForLoopCandidate(
      statements,
      whileIndex,
      whileNode,
      cursorName,
      targetName,
      fetchIntoVars,
      declaration,
      fields,
      ExitGuard: null);
  }

  private static bool AdmitsFetchFirst(SqlCursorDeclare cursor) =>
    cursor.CursorProperties.HasValue
    && TSqlForwardOnlyCursorAnalysis.DeclarationAdmitsFetchFirst(cursor.CursorProperties.Value);

  /// <summary>
  /// Recognizes the loop shape <c>WHILE 1 = 1 BEGIN FETCH NEXT ...; IF
  /// @@FETCH_STATUS &lt;&gt; 0 BREAK; ... END</c> directly after the OPEN of the
  /// cursor.
  /// </summary>
  private static CursorForLoopCandidate? ResolveExitGuardedCursorPattern(
    List<ISqlStatement> statements,
    int whileIndex,
    SqlWhile whileNode,
    Dictionary<string, CursorDeclarationScope> visibleCursors,
    IDecorable instance)
  {
    // The body needs at least two statements, for the FETCH and the guard. The loop cannot be
    // first in the list because its predecessor must be the OPEN.
    Sequence<ISqlStatement>? body = whileNode.Body?.Statements;
    if (body is null || body.Count < 2 || whileIndex == 0)
    {
      return null;
    }

    // The body must open with FETCH NEXT followed by IF @@FETCH_STATUS <> 0 BREAK; any other order
    // rejects the loop.
    if (Unwrap(body.First) is not TSqlFetchStatement fetch
        || !fetch.IsFetchNext()
        || Unwrap(body[1]) is not SqlBaseIf exitGuard
        || !IsFetchFailedExitGuard(exitGuard))
    {
      return null;
    }

    string cursorName = GetCursorNameFromFetch(fetch);
    string targetName = GetTargetName(fetch, cursorName, instance);

    // The OPEN must be the statement right before the loop, so no pre-loop FETCH can exist. The
    // top FETCH must also be the only FETCH of the cursor anywhere in the loop, nested statements
    // included.
    if (string.IsNullOrEmpty(cursorName)
        || Unwrap(statements[whileIndex - 1]) is not TSqlOpen open
        || !IsSameCursor(GetCursorName(open.CursorName), cursorName)
        || FetchesOfCursor(whileNode.Descendants(), cursorName).Count() != 1
        || !visibleCursors.TryGetValue(targetName, out CursorDeclarationScope? declaration))
    {
      return null;
    }

    List<string> fetchIntoVars = GetFetchIntoVariables(fetch);
    TSqlCursorRecordFields? fields = declaration.Fields;
    // Unlike the priming shape, this shape also requires the record field names to be plain or
    // supplied as projection aliases.
    if (fields is null || fetchIntoVars.Count == 0 || fetchIntoVars.Count != fields.Names.Count
        || !HasPlainRecordFieldNames(fields))
    {
      return null;
    }

    return new CursorForLoopCandidate(
      statements,
      whileIndex,
      whileNode,
      cursorName,
      targetName,
      fetchIntoVars,
      declaration,
      fields,
      exitGuard);
  }

  /// <summary>
  /// Queries that trigger a catalog rewrite are rejected first. If projection aliases exist they
  /// supply the names; otherwise each select column must be acceptable on its own.
  /// </summary>
  private static bool HasPlainRecordFieldNames(TSqlCursorRecordFields fields)
  {
    if (CatalogRewriteWouldSplitTheRecord(fields))
    {
      return false;
    }

    if (fields.ProjectionAliases is not null)
    {
      return true;
    }

    return fields.SelectBody.Columns.All(IsAcceptableRecordColumn);
  }

  /// <summary>
  /// A column is acceptable when it is aliased or when its name is a plain
  /// identifier.
  /// </summary>
  private static bool IsAcceptableRecordColumn(SqlExpr column) =>
    column is SqlExprAlias
    || IsPlainRecordFieldName(NameManipulationUtils.GetExpressionName(column, NameFormat.Value))
    || column is TSqlQualifiedNameExpr { Right: SqlExprName member }
      && IsPlainRecordFieldName(member.GetName(NameFormat.Plain));

  /// <summary>
  /// Whether the cursor's query reads catalog objects that a later rewrite
  /// replaces, which would change the record's fields.
  /// </summary>
  private static bool CatalogRewriteWouldSplitTheRecord(TSqlCursorRecordFields fields) =>
    ReadsSyscolumns(fields.SelectBody) || ReadsRewrittenCatalog(fields.SelectBody);

  /// <summary>
  /// Each table or query factor's name, in value format, is looked up in RewrittenCatalogNames;
  /// factors without a name are skipped.
  /// </summary>
  private static bool ReadsRewrittenCatalog(SqlSelectBody selectBody) =>
    selectBody.Descendants()
      .OfType<SqlTableOrQueryFactor>()
      .Any(factor =>
      {
        string? name = factor.GetName()?.GetName(NameFormat.Value);
        return !string.IsNullOrEmpty(name) && RewrittenCatalogNames.Contains(name);
      });

  /// <summary>
  /// Same search as ReadsRewrittenCatalog, but with the plain name format and the syscolumns set.
  /// </summary>
  private static bool ReadsSyscolumns(SqlSelectBody selectBody) =>
    selectBody.Descendants()
      .OfType<SqlTableOrQueryFactor>()
      .Any(factor =>
      {
        string? name = factor.GetName()?.GetName(NameFormat.Plain);
        return !string.IsNullOrEmpty(name) && SyscolumnsObjectNames.Contains(name);
      });

  /// <summary>
  /// Accepts an identifier made of letters, digits and underscores that does not start with a
  /// digit. order_id and _x pass; 2nd, "first name", a$b and the empty string fail.
  /// </summary>
  private static bool IsPlainRecordFieldName(string columnName) =>
    columnName.Length > 0
    && (char.IsLetter(columnName[0]) || columnName[0] == '_')
    && columnName.All(character => char.IsLetterOrDigit(character) || character == '_');

  /// <summary>
  /// Matches the condition <c>1 = 1</c>.
  /// </summary>
  private static bool IsAlwaysTrueCondition(SqlExpr condition) =>
    Unparenthesize(condition) is SqlEql equal &&
    !equal.Alias.HasValue &&
    IsLiteralText(equal.Left, "1") &&
    IsLiteralText(equal.Right, "1");

  /// <summary>
  /// Finds the first statement after the loop that is not a CLOSE or DEALLOCATE of the cursor and
  /// returns its IF condition or SET value. Any other statement kind ends the search with null.
  /// </summary>
  private static SqlExpr? GetTrailingExpression(List<ISqlStatement> statements, int whileIndex, string cursorName)
  {
    for (int index = whileIndex + 1; index < statements.Count; index++)
    {
      switch (Unwrap(statements[index]))
      {
        case TSqlClose close when IsSameCursor(GetClosedCursorName(close), cursorName):
        case TSqlDeallocate deallocate when IsSameCursor(GetCursorName(deallocate.CursorName), cursorName):
          continue;
        default:
          return GetLeadingExpression(statements[index]);
      }
    }

    return null;
  }

  /// <summary>
  /// Whether the loop can only be left at the end of the result: its body
  /// holds no GOTO and no BREAK other than the exit guard's.
  /// </summary>
  private static bool LeavesOnlyAtEndOfResult(
    CursorForLoopCandidate candidate)
  {
    // In the exit-guarded shape, the guard's BREAK is the one allowed exit. When there is no
    // guard, every BREAK disqualifies the loop.
    ISqlStatement? exitGuardBreak = null;
    if (candidate.ExitGuard is { } exitGuard)
    {
      exitGuardBreak = Unwrap(exitGuard.Statements.First);
    }

    // Descendants reaches into nested statements, so a BREAK inside an inner loop also counts, as
    // does any GOTO.
    return !candidate.WhileNode.Body.Descendants()
      .Any(node => node switch
      {
        SqlGoto => true,
        SqlFlowInterruptionStatement { Action.Kind: Miberia.AnsiSql.AST.Keyword.Break } interruption
          => !ReferenceEquals(interruption, exitGuardBreak),
        _ => false,
      });
  }

  /// <summary>
  /// Matches <c>@@FETCH_STATUS = 0</c> in either operand order.
  /// </summary>
  private static bool IsFetchSucceededGuard(SqlExpr condition) =>
    Unparenthesize(condition) is SqlEql equal &&
    !equal.Alias.HasValue &&
    (IsFetchStatusReference(equal.Left) && IsLiteralText(equal.Right, "0")
     || IsLiteralText(equal.Left, "0") && IsFetchStatusReference(equal.Right));

  /// <summary>
  /// Matches <c>@@FETCH_STATUS &lt;&gt; -1</c> in either operand order.
  /// </summary>
  private static bool IsNotPastEndGuard(SqlExpr condition) =>
    Unparenthesize(condition) is SqlComparisonOperation comparison &&
    comparison is SqlDifferent or SqlNotEq &&
    !comparison.Alias.HasValue &&
    (IsFetchStatusReference(comparison.Left) && IsNegatedLiteral(comparison.Right, EndOfResultMagnitude)
     || IsNegatedLiteral(comparison.Left, EndOfResultMagnitude) && IsFetchStatusReference(comparison.Right));

  /// <summary>
  /// Matches <c>IF @@FETCH_STATUS &lt;&gt; 0 BREAK</c> with no other branches.
  /// </summary>
  private static bool IsFetchFailedExitGuard(SqlBaseIf ifStatement)
  {
    // Only a bare IF holding a single statement qualifies; ELSE IF or ELSE branches reject it.
    if (ifStatement.ElseIf.Count != 0 || ifStatement.Else.HasValue || ifStatement.Statements.Count != 1)
    {
      return false;
    }

    if (!IsUnlabeledFlowInterruption(ifStatement.Statements[0], Miberia.AnsiSql.AST.Keyword.Break))
    {
      return false;
    }

    if (Unparenthesize(ifStatement.ConditionalExpression) is not SqlComparisonOperation comparison
        || comparison is not (SqlDifferent or SqlNotEq)
        || comparison.Alias.HasValue)
    {
      return false;
    }

    // Accepts @@FETCH_STATUS <> 0 or != 0, in either order. A test with = 0, or a comparison with
    // any other literal, does not match.
    return IsFetchStatusReference(comparison.Left) && IsLiteralText(comparison.Right, "0")
      || IsLiteralText(comparison.Left, "0") && IsFetchStatusReference(comparison.Right);
  }

  private static bool IsUnlabeledFlowInterruption(ISqlStatement statement, Miberia.AnsiSql.AST.Keyword action) =>
    Unwrap(statement) is SqlFlowInterruptionStatement interruption
    && interruption.Action.Kind == action
    && !interruption.LabelName.HasValue
    && !interruption.Condition.HasValue;

  /// <summary>
  /// Applies all decorations for one claimed loop, each attached through ctx.ItemInstance.
  /// </summary>
  private static void ClaimCursorPattern(
    List<ISqlStatement> statements,
    CursorForLoopCandidate candidate,
    TSqlCursorKeyNameAllocator? keyNames,
    TSqlPreProcessContext ctx)
  {
    TSqlCursorRecordFields fields = candidate.Fields;
    // Only the statement directly after the loop counts. A CLOSE further down still leaves
    // SourceClosesCursorImmediatelyAfterLoop false.
    ISqlStatement? cursorTermination = FindImmediateCursorTermination(
      statements, candidate.WhileIndex, candidate.CursorName);

    // The record is named from the target name, so a target of emp_cursor gives emp_rec. The field
    // names come from the resolved query columns.
    CursorForLoopInfo info = new()
    {
      CursorName = candidate.TargetName,
      RecordName = DeriveRecordName(candidate.TargetName),
      FetchIntoVariables = candidate.FetchIntoVariables,
      SelectColumnNames = fields.Names,
      SourceClosesCursorImmediatelyAfterLoop = cursorTermination is not null,
    };

    TSqlDecorations.SetCursorForLoopInfo(candidate.WhileNode, ctx.ItemInstance, info);
    if (fields.SynthesizedAliases.Any(@alias => @alias.Length > 0))
    {
      TSqlDecorations.SetCursorRecordSynthesizedAliases(
        fields.SelectBody, ctx.ItemInstance, fields.SynthesizedAliases);
    }

    // Resolved projection aliases are attached to the cursor query; otherwise the query is marked
    // as projecting its own column names.
    if (fields.ProjectionAliases is not null)
    {
      TSqlDecorations.SetCursorForLoopProjectionAliases(
        fields.SelectBody, ctx.ItemInstance, fields.ProjectionAliases);
    }
    else
    {
      TSqlDecorations.MarkCursorRecordNamedProjection(fields.SelectBody, ctx.ItemInstance);
    }

    // Removal marks are set only here, after the cursor qualified in ProcessStatementList, so
    // rejected candidates leave the tree unmarked.
    MarkSiblingsForRemoval(statements, candidate.WhileIndex, candidate.CursorName, cursorTermination, ctx);
    // Every FETCH of the cursor in the loop is marked, including any before a CONTINUE that
    // FetchShapeSupportsForLoop admitted.
    MarkInLoopFetchForRemoval(candidate.WhileNode, candidate.CursorName, ctx);

    if (candidate.ExitGuard is { } exitGuard)
    {
      TSqlDecorations.MarkCursorForLoopRemove(exitGuard, ctx.ItemInstance);
    }

    MarkProvablyZeroFetchStatus(candidate, ctx);
    MarkTrailingEndOfResultFetchStatus(candidate, ctx);

    // Positioned DML binding happens only when Scan was called with bindsPositionedKeys set to
    // true.
    if (keyNames is not null)
    {
      TSqlPositionedDmlKeyBinder.Bind(candidate.WhileNode, candidate.CursorName, candidate.TargetName, candidate.Declaration.Cursor, fields, keyNames, ctx);
    }
  }

  /// <summary>
  /// Returns the cursor names, compared case-insensitively, whose every FETCH in the declaring list
  /// and its nested statements is among those the lowering of this list's candidates would remove.
  /// </summary>
  private static HashSet<string> CursorsWhoseEveryFetchTheLoweringRemoves(
    List<CursorForLoopCandidate> candidates)
  {
    HashSet<string> chargeable = new(StringComparer.OrdinalIgnoreCase);

    foreach (string cursorName in candidates.Select(candidate => candidate.CursorName).Distinct(StringComparer.OrdinalIgnoreCase))
    {
      // FETCHes are compared by reference, because two FETCH nodes with the same text are still
      // distinct statements.
      HashSet<object> removedFetches = new(ReferenceEqualityComparer.Instance);
      List<CursorForLoopCandidate> scopeCandidates = candidates
        .Where(candidate => IsSameCursor(candidate.CursorName, cursorName))
        .ToList();

      foreach (CursorForLoopCandidate candidate in scopeCandidates)
      {
        foreach (TSqlFetchStatement fetch in FetchesTheLoweringRemoves(candidate.Statements, candidate))
        {
          removedFetches.Add(fetch);
        }
      }

      // The declaring list is taken from the group's first candidate. A FETCH of the cursor
      // anywhere in that list, even outside every loop, keeps the cursor unclaimed.
      if (AllFetchesOfCursor(scopeCandidates[0].Declaration.Statements, cursorName)
        .All(fetch => removedFetches.Contains(fetch)))
      {
        chargeable.Add(cursorName);
      }
    }

    return chargeable;
  }

  /// <summary>
  /// Yields the pre-loop FETCHes back to the nearest OPEN and every FETCH of the cursor inside the
  /// loop. These are exactly the nodes MarkSiblingsForRemoval and MarkInLoopFetchForRemoval mark.
  /// </summary>
  private static IEnumerable<TSqlFetchStatement> FetchesTheLoweringRemoves(
    List<ISqlStatement> statements,
    CursorForLoopCandidate candidate)
  {
    foreach (TSqlFetchStatement fetch in PreLoopFetchesRemoved(
      statements, candidate.WhileIndex, candidate.CursorName))
    {
      yield return fetch;
    }

    foreach (TSqlFetchStatement fetch in FetchesOfCursor(
      candidate.WhileNode.Descendants(), candidate.CursorName))
    {
      yield return fetch;
    }
  }

  private static List<TSqlFetchStatement> AllFetchesOfCursor(
    List<ISqlStatement> statements,
    string cursorName)
  {
    List<TSqlFetchStatement> fetches = [];
    // A FETCH can be reached both directly and as a descendant, so visits are de-duplicated by
    // reference and each one is listed once.
    HashSet<object> visited = new(ReferenceEqualityComparer.Instance);

    foreach (ISqlStatement statement in statements)
    {
      if (Unwrap(statement) is TSqlFetchStatement directFetch
          && IsSameCursor(GetCursorNameFromFetch(directFetch), cursorName)
          && visited.Add(directFetch))
      {
        fetches.Add(directFetch);
      }

      if (statement is not ICompound compound)
      {
        continue;
      }

      foreach (TSqlFetchStatement fetch in FetchesOfCursor(compound.Descendants(), cursorName))
      {
        if (visited.Add(fetch))
        {
          fetches.Add(fetch);
        }
      }
    }

    return fetches;
  }

  /// <summary>
  /// The FETCH statements among the nodes that read the given cursor.
  /// </summary>
  private static IEnumerable<TSqlFetchStatement> FetchesOfCursor(
    IEnumerable<IAst> nodes,
    string cursorName) =>
    nodes.OfType<TSqlFetchStatement>()
      .Where(fetch => IsSameCursor(GetCursorNameFromFetch(fetch), cursorName));

  /// <summary>
  /// Marks the pre-loop FETCH statements, the OPEN, a CLOSE right after the
  /// loop and the first DEALLOCATE of the cursor for removal.
  /// </summary>
  private static void MarkSiblingsForRemoval(
    List<ISqlStatement> statements,
    int whileIndex,
    string cursorName,
    ISqlStatement? cursorTermination,
    TSqlPreProcessContext ctx)
  {
    // Every FETCH of the cursor between the nearest OPEN and the loop is marked, not only the
    // priming one.
    foreach (TSqlFetchStatement preLoopFetch in
             PreLoopFetchesRemoved(statements, whileIndex, cursorName))
    {
      TSqlDecorations.MarkCursorForLoopRemove(preLoopFetch, ctx.ItemInstance);
    }

    // The OPEN is removed only when it is the nearest OPEN before the loop and it opens this
    // cursor.
    TSqlOpen? open = FindOpenOfCursor(statements, whileIndex, cursorName);
    if (open is not null)
    {
      TSqlDecorations.MarkCursorForLoopRemove(open, ctx.ItemInstance);
    }

    if (cursorTermination is TSqlClose terminationClose)
    {
      TSqlDecorations.MarkCursorForLoopRemove(terminationClose, ctx.ItemInstance);
    }

    // Only the first DEALLOCATE of the cursor after the loop is marked. Later ones stay, as does
    // any CLOSE that is not right after the loop.
    for (int index = whileIndex + 1; index < statements.Count; index++)
    {
      if (Unwrap(statements[index]) is TSqlDeallocate deallocate
          && IsSameCursor(GetCursorName(deallocate.CursorName), cursorName))
      {
        TSqlDecorations.MarkCursorForLoopRemove(deallocate, ctx.ItemInstance);
        break;
      }
    }
  }

  /// <summary>
  /// Marks every FETCH of the cursor inside the loop for removal.
  /// </summary>
  private static void MarkInLoopFetchForRemoval(SqlWhile whileNode, string cursorName, TSqlPreProcessContext ctx)
  {
    foreach (TSqlFetchStatement fetch in
             FetchesOfCursor(whileNode.Descendants(), cursorName))
    {
      TSqlDecorations.MarkCursorForLoopRemove(fetch, ctx.ItemInstance);
    }
  }

  /// <summary>
  /// Marks the fetch status reads at the start of the loop body whose value
  /// is known to be zero there.
  /// </summary>
  private static void MarkProvablyZeroFetchStatus(CursorForLoopCandidate candidate, TSqlPreProcessContext ctx)
  {
    SqlWhile whileNode = candidate.WhileNode;
    // The two guards give different proofs. After = 0, every leading status read is zero. After <>
    // -1, only reads compared against -2 are marked.
    bool fetchSuccess = IsFetchSucceededGuard(whileNode.Condition);
    if (!fetchSuccess && !IsNotPastEndGuard(whileNode.Condition))
    {
      return;
    }

    Sequence<ISqlStatement>? body = whileNode.Body?.Statements;
    if (body is null || body.Count == 0)
    {
      return;
    }

    // Both lists are filled from the first body statement's IF condition or SET value: the first
    // with all status reads, the second with the reads inside comparisons with -2.
    List<TSqlAtNameExpr> leadingSuccessReads = [];
    List<TSqlAtNameExpr> leadingStatusTests = [];
    SqlExpr? leading = GetLeadingExpression(body.First);
    // False when the expression holds anything other than variables, literals, negated literals
    // and operators.
    bool leadingIsPreserving = leading is not null
      && TryCollectStatusPreservingReferences(leading, leadingSuccessReads, leadingStatusTests);

    // Under = 0 the success reads are taken. Under <> -1 the -2 tests are taken, and none at all
    // when rows may have been removed between the OPEN and the loop.
    List<TSqlAtNameExpr> proven = fetchSuccess ? leadingSuccessReads : (MayRemoveUnfetchedRows(candidate, ctx) ? [] : leadingStatusTests);
    // A non-preserving leading expression discards these proofs, but the branch tests below can
    // still add some.
    if (!leadingIsPreserving)
    {
      proven = [];
    }

    // Under the <> -1 guard, the tests that open the branches of a leading IF are added as well,
    // with the same removal condition.
    if (!fetchSuccess && Unwrap(body.First) is SqlBaseIf leadingBranch)
    {
      List<TSqlAtNameExpr> branchTests = [];
      CollectBranchOpeningMissingRowTests(leadingBranch, branchTests);
      if (branchTests.Count > 0 && !MayRemoveUnfetchedRows(candidate, ctx))
      {
        proven = [.. proven, .. branchTests];
      }
    }

    foreach (TSqlAtNameExpr reference in proven)
    {
      TSqlDecorations.MarkFetchStatusProvablyZero(reference, ctx.ItemInstance);
    }
  }

  /// <summary>
  /// Collects the missing-row tests that open the branches of an IF whose
  /// conditions do not change the fetch status.
  /// </summary>
  private static void CollectBranchOpeningMissingRowTests(
    SqlBaseIf ifStatement,
    List<TSqlAtNameExpr> found)
  {
    // If the IF's own condition could change the status, none of its branches are examined.
    if (!IsStatusPreservingCondition(ifStatement.ConditionalExpression))
    {
      return;
    }

    CollectOpeningMissingRowTests(ifStatement.Statements, found);

    foreach (SqlElseIf branch in ifStatement.ElseIf)
    {
      List<TSqlAtNameExpr> branchReferences = [];
      // The -2 tests in an ELSE IF condition count only if the whole condition is
      // status-preserving.
      if (TryCollectStatusPreservingReferences(branch.ConditionalExpression, [], branchReferences))
      {
        found.AddRange(branchReferences);
      }

      // An ELSE IF condition that fails the preserving check stops the walk, so its statements,
      // the later branches and the ELSE are skipped.
      if (!IsStatusPreservingCondition(branch.ConditionalExpression))
      {
        return;
      }

      CollectOpeningMissingRowTests(branch.Statements, found);
    }

    if (ifStatement.Else.HasValue)
    {
      CollectOpeningMissingRowTests(ifStatement.Else.Value.Statements, found);
    }
  }

  private static void CollectOpeningMissingRowTests(
    Sequence<ISqlStatement> statements,
    List<TSqlAtNameExpr> found)
  {
    if (statements.Count == 0)
    {
      return;
    }

    // Only the first statement is examined. A BEGIN block is entered; a nested IF contributes its
    // condition's tests and, when that condition preserves the status, its branches. Anything else
    // ends the walk.
    ISqlStatement first = Unwrap(statements.First);
    switch (first)
    {
      case SqlCompoundStat compound:
        CollectOpeningMissingRowTests(compound.Statements, found);
        break;
      case SqlBaseIf nextIf:
        List<TSqlAtNameExpr> nextCondition = [];
        if (TryCollectStatusPreservingReferences(nextIf.ConditionalExpression, [], nextCondition))
        {
          found.AddRange(nextCondition);
          CollectBranchOpeningMissingRowTests(nextIf, found);
        }
        break;
    }
  }

  /// <summary>
  /// Works like TryCollectStatusPreservingReferences but also accepts IS NULL tests, including
  /// inside comparisons and parentheses. The references it collects are discarded.
  /// </summary>
  private static bool IsStatusPreservingCondition(SqlExpr condition) =>
    condition switch
    {
      ISqlNullCheck nullCheck
        => IsStatusPreservingCondition(nullCheck.GetNullCheckOperand()),
      SqlParenthesizedExpr { Expr.Count: 1 } expression
        => IsStatusPreservingCondition(expression.Expr.First),
      SqlEvaluationOperation comparison
        => IsStatusPreservingCondition(comparison.Left) && IsStatusPreservingCondition(comparison.Right),
      _ => TryCollectStatusPreservingReferences(condition, [], []),
    };

  /// <summary>
  /// Marks the fetch status reads in the statement after the loop whose value
  /// is known to be the end-of-result status there.
  /// </summary>
  private static void MarkTrailingEndOfResultFetchStatus(CursorForLoopCandidate candidate, TSqlPreProcessContext ctx)
  {
    SqlWhile whileNode = candidate.WhileNode;
    if (candidate.ExitGuard is null
        && !IsFetchSucceededGuard(whileNode.Condition)
        && !IsNotPastEndGuard(whileNode.Condition))
    {
      return;
    }

    SqlExpr? trailing = GetTrailingExpression(candidate.Statements, candidate.WhileIndex, candidate.CursorName);
    List<TSqlAtNameExpr> trailingReads = [];
    // Nothing is marked when that statement has no IF condition or SET value, holds a
    // non-preserving part, or reads no fetch status.
    if (trailing is null
        || !TryCollectStatusPreservingReferences(trailing, trailingReads, [])
        || trailingReads.Count == 0)
    {
      return;
    }

    // Both proofs are needed: no BREAK or GOTO other than the exit guard's, and no possible
    // removal of unfetched rows.
    if (!LeavesOnlyAtEndOfResult(candidate) || MayRemoveUnfetchedRows(candidate, ctx))
    {
      return;
    }

    foreach (TSqlAtNameExpr reference in trailingReads)
    {
      TSqlDecorations.MarkFetchStatusProvablyEndOfResult(reference, ctx.ItemInstance);
    }
  }

  /// <summary>
  /// Whether the statements between the OPEN and the loop may remove rows
  /// the cursor has not fetched yet; true when no OPEN is found.
  /// </summary>
  private static bool MayRemoveUnfetchedRows(CursorForLoopCandidate candidate, TSqlPreProcessContext ctx)
  {
    // When no OPEN is found the result is true, so no proof that depends on it is made.
    int openIndex = FindOpenIndexOfCursor(candidate.Statements, candidate.WhileIndex, candidate.CursorName);
    // GetRange covers openIndex + 1 through whileIndex inclusive. With the OPEN at 3 and the loop
    // at 6, statements 4, 5 and 6 are passed, the loop itself included.
    return openIndex < 0 ||
           TSqlCursorRowRemovalAnalysis.MayRemoveUnfetchedRows(
      candidate.Statements.GetRange(openIndex + 1, candidate.WhileIndex - openIndex),
      candidate.Fields.SelectBody,
      ctx);
  }

  /// <summary>
  /// Strips single-expression parentheses repeatedly, so ((x)) yields x. A parenthesized list of
  /// several expressions is returned unchanged.
  /// </summary>
  private static SqlExpr Unparenthesize(SqlExpr expr)
  {
    while (expr is SqlParenthesizedExpr parenthesized && parenthesized.Expr.Count == 1)
    {
      expr = parenthesized.Expr.First;
    }

    return expr;
  }

  private static bool IsFetchStatusReference(SqlExpr expr) =>
    Unparenthesize(expr) is TSqlAtNameExpr atName && TSqlToSSAtNameBinding.IsFetchStatus(atName);

  /// <summary>
  /// Compares the exact token text, so 1 matches but 01 or 1.0 do not.
  /// </summary>
  private static bool IsLiteralText(SqlExpr expr, string text) =>
    Unparenthesize(expr) is SqlLiteralExpr literal
    && string.Equals(literal.Literal?.Text, text, StringComparison.Ordinal);

  /// <summary>
  /// Matches -1 as a negation of literal text 1, with parentheses allowed around the whole or the
  /// operand, as in (-(1)).
  /// </summary>
  private static bool IsNegatedLiteral(SqlExpr expr, string magnitude) =>
    Unparenthesize(expr) is SqlNegate negate
    && Unparenthesize(negate.Expr) is SqlLiteralExpr literal
    && string.Equals(literal.Literal?.Text, magnitude, StringComparison.Ordinal);

  /// <summary>
  /// The fetch status reference of a comparison against <c>-2</c>, if any.
  /// </summary>
  private static TSqlAtNameExpr? GetMissingRowTestReference(SqlEvaluationOperation evaluation)
  {
    if (evaluation is not SqlComparisonOperation comparison
        || comparison is not (SqlEql or SqlDifferent or SqlNotEq)
        || comparison.Alias.HasValue)
    {
      return null;
    }

    if (IsFetchStatusReference(comparison.Left) && IsNegatedLiteral(comparison.Right, MissingRowMagnitude))
    {
      return Unparenthesize(comparison.Left) as TSqlAtNameExpr;
    }

    if (IsNegatedLiteral(comparison.Left, MissingRowMagnitude) && IsFetchStatusReference(comparison.Right))
    {
      return Unparenthesize(comparison.Right) as TSqlAtNameExpr;
    }

    return null;
  }

  /// <summary>
  /// Returns the IF condition or SET value of a statement, unwrapping one TSqlStat layer. Any other
  /// statement, or a SET without a value, gives null.
  /// </summary>
  private static SqlExpr? GetLeadingExpression(ISqlStatement statement)
  {
    ISqlStatement inner = statement is TSqlStat stat ? stat.Stat : statement;

    if (inner is SqlBaseIf ifStatement)
    {
      return ifStatement.ConditionalExpression;
    }

    if (inner is TSqlSetLocalVariableStatement setStatement && setStatement.Expr.HasValue)
    {
      return setStatement.Expr.Value;
    }

    return null;
  }

  /// <summary>
  /// Collects the fetch status references of an expression made only of
  /// variables, literals and operators; false for any other expression.
  /// </summary>
  private static bool TryCollectStatusPreservingReferences(
    SqlExpr expr,
    List<TSqlAtNameExpr> references,
    List<TSqlAtNameExpr> missingRowTests)
  {
    // Recursive check in which each case either accepts a leaf or recurses into the operands. An
    // unsupported node makes the whole result false, but references already added stay in the
    // lists.
    switch (expr)
    {
      case TSqlAtNameExpr atName:
        if (TSqlToSSAtNameBinding.IsFetchStatus(atName))
        {
          references.Add(atName);
        }
        return true;
      case SqlLiteralExpr:
        return true;
      // A negation is accepted only directly over a literal, with no parentheses in between.
      case SqlNegate negate:
        return negate.Expr is SqlLiteralExpr;
      case SqlParenthesizedExpr { Expr.Count: 1 } parenthesized:
        return TryCollectStatusPreservingReferences(parenthesized.Expr.First, references, missingRowTests);
      // A comparison against -2 is recorded before its operands are walked, so its status read
      // also lands in references.
      case SqlEvaluationOperation evaluation:
        TSqlAtNameExpr? missingRowTest = GetMissingRowTestReference(evaluation);
        if (missingRowTest is not null)
        {
          missingRowTests.Add(missingRowTest);
        }
        return TryCollectStatusPreservingReferences(evaluation.Left, references, missingRowTests)
          && TryCollectStatusPreservingReferences(evaluation.Right, references, missingRowTests);
      // Any other node kind makes the expression non-preserving.
      default:
        return false;
    }
  }

  /// <summary>
  /// Adds this list's cursor declarations to the map under their target names, replacing entries
  /// inherited from enclosing lists.
  /// </summary>
  private static void CollectCursorDeclarations(
    List<ISqlStatement> statements,
    Dictionary<string, CursorDeclarationScope> visibleCursors,
    TSqlDynamicCursorDeclarationRecognizer? dynamicCursors,
    IDecorable instance)
  {
    // Within one list the first declaration of a name wins, and later duplicates are ignored.
    HashSet<string> declaredHere = new(StringComparer.OrdinalIgnoreCase);

    foreach (ISqlStatement statement in statements)
    {
      if (!TryGetDeclaredCursor(statement, dynamicCursors, out SqlCursorDeclare? cursor))
      {
        continue;
      }

      string name = cursor.CursorName?.GetName(NameFormat.Value)?.TrimStart('@') ?? string.Empty;
      name = GetTargetName(cursor, name, instance);
      if (!string.IsNullOrEmpty(name) && declaredHere.Add(name))
      {
        // Fields may resolve to null. Such a declaration stays visible, but every candidate that
        // uses it is rejected.
        visibleCursors[name] = new CursorDeclarationScope(statements, cursor, TSqlCursorRecordFieldNames.Resolve(cursor));
      }
    }
  }

  private static bool TryGetDeclaredCursor(
    ISqlStatement statement,
    TSqlDynamicCursorDeclarationRecognizer? dynamicCursors,
    [NotNullWhen(true)] out SqlCursorDeclare? cursor)
  {
    cursor = null;
    // Only statements wrapped in TSqlStat are considered: a DECLARE CURSOR, or an EXECUTE that the
    // dynamic recognizer admits when one is supplied.
    if (statement is TSqlStat stat)
    {
      switch (stat.Stat)
      {
        case SqlCursorDeclare declare:
          cursor = declare;
          return true;
        case SqlExecute execute when dynamicCursors is not null:
          return dynamicCursors.TryGetAdmittedDeclaration(execute, out cursor);
      }
    }

    return false;
  }

  private static TSqlFetchStatement? FindPreLoopFetch(List<ISqlStatement> statements, int whileIndex)
  {
    for (int index = whileIndex - 1; index >= 0; index--)
    {
      if (statements[index] is TSqlStat { Stat: TSqlFetchStatement fetch })
      {
        return fetch;
      }

      if (statements[index] is TSqlStat { Stat: TSqlOpen })
      {
        break;
      }
    }

    return null;
  }

  /// <summary>
  /// The leading @ of a cursor variable is trimmed so the name matches its declaration. A target
  /// that is not a plain name gives an empty string.
  /// </summary>
  private static string GetCursorNameFromFetch(TSqlFetchStatement fetch) =>
    fetch.FetchTarget is SqlFetchName target
      ? target.Name.GetName(NameFormat.Value).TrimStart('@')
      : string.Empty;

  private static List<string> GetFetchIntoVariables(TSqlFetchStatement fetch)
  {
    List<string> variables = [];
    SqlFetchStatement baseFetch = fetch;
    if (!baseFetch.Action.HasValue || baseFetch.Action.Value is not SqlFetchStatementInto into)
    {
      return variables;
    }

    foreach (SqlArgumentBase argumentBase in into.Into.Arguments)
    {
      if (argumentBase is SqlArgument argument)
      {
        string name = NameManipulationUtils.GetExpressionName(argument.Expr, NameFormat.Value)
          .TrimStart('@')
          .ToUpperInvariant();
        // Arguments whose name resolves to empty are dropped, which shortens the list that is
        // compared against the field count.
        if (!string.IsNullOrEmpty(name))
        {
          variables.Add(name);
        }
      }
    }

    return variables;
  }

  private static string DeriveRecordName(string cursorName)
  {
    if (cursorName.EndsWith(CursorSuffix, StringComparison.OrdinalIgnoreCase))
    {
      return cursorName.Substring(0, cursorName.Length - CursorSuffix.Length) + RecordSuffix;
    }

    return cursorName + RecordSuffix;
  }

  private static ISqlStatement? FindImmediateCursorTermination(
    List<ISqlStatement> statements,
    int whileIndex,
    string cursorName)
  {
    int next = whileIndex + 1;
    if (next >= statements.Count)
    {
      return null;
    }

    // Unwrapped so the returned statement is the CLOSE or DEALLOCATE node itself, which
    // MarkSiblingsForRemoval tests by type.
    ISqlStatement statement = Unwrap(statements[next]);
    bool terminates = statement switch
    {
      TSqlClose close => IsSameCursor(GetClosedCursorName(close), cursorName),
      TSqlDeallocate deallocate => IsSameCursor(GetCursorName(deallocate.CursorName), cursorName),
      _ => false,
    };

    return terminates ? statement : null;
  }

  private static ISqlStatement Unwrap(ISqlStatement statement) =>
    statement is TSqlStat stat ? stat.Stat : statement;

  private static string GetTargetName(ICompound statement, string sourceName, IDecorable instance) =>
    TSqlDecorations.GetCursorLifetimeName(statement, instance) ?? sourceName;

  private static bool IsSameCursor(string candidate, string cursorName) =>
    candidate.Equals(cursorName, StringComparison.OrdinalIgnoreCase);

  private static string GetClosedCursorName(TSqlClose close) =>
    close.Value is SqlCloseStatementName named
      ? GetCursorName(named.Name)
      : string.Empty;

  /// <summary>
  /// A null name gives an empty string, which never equals the non-empty cursor names that
  /// candidates carry.
  /// </summary>
  private static string GetCursorName(SqlName? name) =>
    name?.GetName(NameFormat.Value)?.TrimStart('@') ?? string.Empty;

  /// <summary>
  /// Whether the loop reads the cursor only through one pre-loop FETCH and a
  /// FETCH NEXT into the same variables as the last body statement (plus
  /// FETCH NEXT statements directly followed by CONTINUE).
  /// </summary>
  private static bool FetchShapeSupportsForLoop(
    List<ISqlStatement> statements,
    int whileIndex,
    SqlWhile whileNode,
    string cursorName,
    List<string> fetchIntoVars)
  {
    // A FETCH without INTO variables cannot feed the record, so it disqualifies the loop.
    if (fetchIntoVars.Count == 0)
    {
      return false;
    }

    // Here the backward walk also stops at an earlier fetch-status loop, so a FETCH belonging to a
    // previous loop of the same cursor is not counted. Exactly one FETCH must remain.
    if (PreLoopFetchesOfCursor(statements, whileIndex, cursorName, stopAtEarlierFetchStatusLoop: true).Count() != 1)
    {
      return false;
    }

    // The advancing FETCH must be the last body statement, a FETCH NEXT of the same cursor into
    // the same variables in the same order.
    if (GetLastBodyStatement(whileNode) is not TSqlFetchStatement advanceFetch
        || !advanceFetch.IsFetchNext()
        || !IsSameCursor(GetCursorNameFromFetch(advanceFetch), cursorName)
        || !TargetsSameVariables(fetchIntoVars, GetFetchIntoVariables(advanceFetch)))
    {
      return false;
    }

    HashSet<object> skipFetches = new(ReferenceEqualityComparer.Instance);
    // FETCH-then-CONTINUE pairs are allowed only under the = 0 guard; under <> -1 any extra FETCH
    // rejects the loop.
    if (IsFetchSucceededGuard(whileNode.Condition))
    {
      CollectFetchesFollowedByContinue(whileNode.Body.Statements, cursorName, skipFetches);
    }

    // Every other FETCH of the cursor in the loop, at any depth, must be one of those pairs and
    // must also be a FETCH NEXT into the same variables.
    return FetchesOfCursor(whileNode.Descendants(), cursorName)
      .All(fetch => ReferenceEquals(fetch, advanceFetch)
        || (skipFetches.Contains(fetch)
            && fetch.IsFetchNext()
            && TargetsSameVariables(fetchIntoVars, GetFetchIntoVariables(fetch))));
  }

  /// <summary>
  /// Walks statement lists through BEGIN blocks and IF branches, but not into nested loops or
  /// TRY/CATCH. It records each FETCH of the cursor that is directly followed by an unlabeled
  /// CONTINUE in the same list.
  /// </summary>
  private static void CollectFetchesFollowedByContinue(
    Sequence<ISqlStatement> statements,
    string cursorName,
    HashSet<object> found)
  {
    for (int index = 0; index < statements.Count; index++)
    {
      switch (Unwrap(statements[index]))
      {
        case TSqlFetchStatement fetch:
          // A FETCH that is last in its list has no follower and is never recorded.
          if (index + 1 < statements.Count
              && IsSameCursor(GetCursorNameFromFetch(fetch), cursorName)
              && IsUnlabeledFlowInterruption(statements[index + 1], Miberia.AnsiSql.AST.Keyword.Continue))
          {
            found.Add(fetch);
          }
          break;
        case SqlCompoundStat block:
          CollectFetchesFollowedByContinue(block.Statements, cursorName, found);
          break;
        case SqlBaseIf ifStatement:
          CollectFetchesFollowedByContinue(ifStatement.Statements, cursorName, found);
          foreach (SqlElseIf branch in ifStatement.ElseIf)
          {
            CollectFetchesFollowedByContinue(branch.Statements, cursorName, found);
          }
          if (ifStatement.Else.HasValue)
          {
            CollectFetchesFollowedByContinue(ifStatement.Else.Value.Statements, cursorName, found);
          }
          break;
      }
    }
  }

  private static ISqlStatement? GetLastBodyStatement(SqlWhile whileNode)
  {
    if (whileNode.Body?.Statements is null)
    {
      return null;
    }

    List<ISqlStatement> body = [.. whileNode.Body.Statements];
    if (body.Count == 0)
    {
      return null;
    }

    return Unwrap(body[body.Count - 1]);
  }

  /// <summary>
  /// Compares position by position and ignores case; the same names in a different order do not
  /// match.
  /// </summary>
  private static bool TargetsSameVariables(List<string> first, List<string> second)
  {
    if (first.Count != second.Count)
    {
      return false;
    }

    for (int index = 0; index < first.Count; index++)
    {
      if (!first[index].Equals(second[index], StringComparison.OrdinalIgnoreCase))
      {
        return false;
      }
    }

    return true;
  }

  /// <summary>
  /// Removal uses the walk without the loop stop: every FETCH of the cursor back to the nearest
  /// OPEN, even across an earlier loop.
  /// </summary>
  private static IEnumerable<TSqlFetchStatement> PreLoopFetchesRemoved(
    List<ISqlStatement> statements,
    int whileIndex,
    string cursorName) =>
    PreLoopFetchesOfCursor(statements, whileIndex, cursorName, stopAtEarlierFetchStatusLoop: false);

  /// <summary>
  /// Walks backward from the loop and yields the cursor's FETCHes nearest first. It stops at any
  /// OPEN and, when asked, at an earlier WHILE with a fetch-status condition; other statements are
  /// skipped.
  /// </summary>
  private static IEnumerable<TSqlFetchStatement> PreLoopFetchesOfCursor(
    List<ISqlStatement> statements,
    int whileIndex,
    string cursorName,
    bool stopAtEarlierFetchStatusLoop)
  {
    for (int index = whileIndex - 1; index >= 0; index--)
    {
      if (statements[index] is TSqlStat { Stat: TSqlFetchStatement fetch }
          && IsSameCursor(GetCursorNameFromFetch(fetch), cursorName))
      {
        yield return fetch;
        continue;
      }

      if (statements[index] is TSqlStat { Stat: TSqlOpen })
      {
        yield break;
      }

      SqlWhile? earlierLoop = GetWhileNode(statements[index]);
      if (stopAtEarlierFetchStatusLoop && earlierLoop is not null && IsFetchStatusLoopCondition(earlierLoop.Condition))
      {
        yield break;
      }
    }
  }

  /// <summary>
  /// The OPEN of the cursor that is the nearest OPEN before the loop, if any.
  /// </summary>
  private static TSqlOpen? FindOpenOfCursor(
    List<ISqlStatement> statements,
    int whileIndex,
    string cursorName)
  {
    int index = FindOpenIndexOfCursor(statements, whileIndex, cursorName);
    return index >= 0 && statements[index] is TSqlStat { Stat: TSqlOpen open }
      ? open
      : null;
  }

  /// <summary>
  /// The index of the nearest OPEN before the loop when it opens the cursor;
  /// -1 otherwise.
  /// </summary>
  private static int FindOpenIndexOfCursor(
    List<ISqlStatement> statements,
    int whileIndex,
    string cursorName)
  {
    for (int index = whileIndex - 1; index >= 0; index--)
    {
      if (statements[index] is TSqlStat { Stat: TSqlOpen open })
      {
        // The search stops at the nearest OPEN. With OPEN a; OPEN b; WHILE, looking for a returns
        // -1 because OPEN b is nearer.
        return IsSameCursor(GetCursorName(open.CursorName), cursorName)
          ? index
          : -1;
      }
    }

    return -1;
  }
  #region helpers

  /// <summary>
  /// Name comparer for Transact identifiers, built without a symbol table and shared by both
  /// catalog name sets.
  /// </summary>
  private static readonly IdentifierNameComparer TransactNames =
    IdentifierNameComparerFactory.Create(
      "Transact",
      symbolTableProvider: null);

  private static readonly HashSet<string> SyscolumnsObjectNames
    = new(TransactNames) { "syscolumns" };

  /// <summary>
  /// Catalog objects whose reads are rewritten by a later pass.
  /// </summary>
  private static readonly HashSet<string> RewrittenCatalogNames
    = new(TransactNames) { "SYS.TABLES", "SYS.COLUMNS", "sys.all_columns" };

  /// <summary>
  /// Describes one matched loop: the list and index where it sits, its source and target cursor
  /// names, the INTO variables, the declaration and its resolved fields, and the IF exit guard,
  /// which is null for the priming-FETCH shape.
  /// </summary>
  private sealed record CursorForLoopCandidate(
    List<ISqlStatement> Statements,
    int WhileIndex,
    SqlWhile WhileNode,
    string CursorName,
    string TargetName,
    List<string> FetchIntoVariables,
    CursorDeclarationScope Declaration,
    TSqlCursorRecordFields Fields,
    SqlBaseIf? ExitGuard);

  /// <summary>
  /// Holds a visible declaration with the list it was declared in. That list is compared by
  /// reference to tell local from enclosing declarations, and it is searched for all FETCHes of the
  /// cursor.
  /// </summary>
  private sealed record CursorDeclarationScope(
    List<ISqlStatement> Statements,
    SqlCursorDeclare Cursor,
    TSqlCursorRecordFields? Fields);
  #endregion
}
