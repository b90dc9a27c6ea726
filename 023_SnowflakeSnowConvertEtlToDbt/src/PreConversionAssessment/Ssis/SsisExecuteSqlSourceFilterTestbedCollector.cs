using System.ComponentModel.Composition;
using System.Globalization;
using System.Text.RegularExpressions;
using Zenletia.Common.AST;
using Zenletia.Common.Tools.Composition;
using Miberia.AnsiSql.AST;
using Miberia.AnsiSql.SymbolTable;
using Miberia.Common.SymbolTable.Interfaces;
using Miberia.Snow.Assessment.Testbed;
using Miberia.Snow.Common;
using Snowflake.SnowConvert.Dtsx.AST;
using Snowflake.SnowConvert.EtlToDbt.DtsxSsis;
using Snowflake.SnowConvert.EtlToDbt.DtsxSsis.Enums;
using Snowflake.SnowConvert.EtlToDbt.PreConversionAssessment.Context;
using Snowflake.SnowConvert.EtlToDbt.PreConversionAssessment.Delegates;
using Snowflake.SnowConvert.EtlToDbt.PreConversionAssessment.Testbed;
using Snowflake.SnowConvert.Testbed.Contracts;
namespace Snowflake.SnowConvert.EtlToDbt.PreConversionAssessment.Ssis;

/// <summary>
/// Mines the source filters and join edges an Execute SQL task's command states, read through the
/// embedded-SQL parser, into the testbed mining store.
/// </summary>
/// <remarks>
/// A filter over a view result column is written back over the table beneath the view, or over the
/// one union arm that produces its operands. A command whose filter names no single table resolves
/// its operands through the joined-filter resolver.
/// </remarks>
[Export("EtlPreConversionAssessment", typeof(IExtensibleAstDelegate))]
public sealed class SsisExecuteSqlSourceFilterTestbedCollector
    : EtlPreConversionAssessmentDelegate<DtsxControlFlowExecutable, SsisPreConversionAssessmentContext>
{
    /// <summary>
    /// Variables of this data type are skipped when binding result columns.
    /// </summary>
    private const string ObjectDataType = "13";

    private static readonly Regex BareIdentifier = new(
        "^[A-Za-z_][A-Za-z0-9_]*$",
        RegexOptions.CultureInvariant);

    /// <summary>
    /// The empty table-source-to-database mapping.
    /// </summary>
    private static readonly IReadOnlyDictionary<string, string> NoAssociatedSources =
        new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);

    private readonly ITestbedMiningStore store;
    private readonly IEtlRunDateLookupExtractor runDateLookups;
    private readonly EtlSchemaFallbackResolver ddl;
    private readonly IEtlJoinedFilterOperandResolver joinedOperands;
    private readonly SsisExecuteSqlStatementReader statements = new();

    [ImportingConstructor]
    public SsisExecuteSqlSourceFilterTestbedCollector(
        [Import(AllowDefault = true)] ITestbedMiningStore? store,
        IEtlRunDateLookupExtractor runDateLookups,
        EtlSchemaFallbackResolver ddl,
        IEtlJoinedFilterOperandResolver joinedOperands)
    {
        this.store = store;
        this.runDateLookups = runDateLookups;
        this.ddl = ddl;
        this.joinedOperands = joinedOperands;
    }

    /// <inheritdoc/>
    protected override void Visit(DtsxControlFlowExecutable node, SsisPreConversionAssessmentContext ctx)
    {
        // Without a mining store or a SQL processor nothing is collected; the store import allows
        // a default, so it may be null.
        if (store == null || ctx.SqlProcessor == null)
        {
            return;
        }

        foreach (var sqlTask in node.ObjectData.OfType<DtsxSqlTaskData>())
        {
            var statement = statements.StatementOf(sqlTask, node, ctx);
            var database = SsisEmbeddedSqlEnumerator.ResolveImplicitScope(sqlTask.Connection.Value?.Value.AsString(), ctx.ConnectionCatalogs);
            var joined = EtlEmbeddedSqlReader.JoinedFilterFromSqlCommand(statement, ctx.EmbeddedSql);
            var record = store.GetOrAdd(ctx.ParentFilePath);
            var setColumns = SetColumns(sqlTask, node, statement, ctx);
            foreach (var (table, condition) in Filters(statement, setColumns, ctx))
            {
                var tableStatement = table == null
                    ? null
                    : EtlTableIdentity.QualifyWithDatabase(table, database);
                // With no single table and a joined filter present, operands are resolved through
                // the joined-filter resolver instead of the view or union paths.
                if (tableStatement == null && joined is not null)
                {
                    var resolved = joinedOperands.Resolve(condition, joined, database, Operand);
                    EtlSourceFilterPredicates.AddSourceFilter(record, condition, EtlJoinedFilterOperandResolver.DistinctColumns(resolved.Values), resolved);
                }
                else if (ThroughUnionArm(tableStatement, condition, database, ctx) is { } throughArm)
                {
                    EtlSourceFilterPredicates.AddSourceFilter(record, throughArm.Condition, EtlJoinedFilterOperandResolver.DistinctColumns(throughArm.Operands.Values), throughArm.Operands);
                    foreach (var edge in throughArm.Edges)
                    {
                        record.JoinEdges.Add(edge);
                    }
                }
                else
                {
                    var (filteredTable, filteredCondition) = ThroughView(tableStatement, condition, database, ctx);
                    var columns = EtlSourceFilterPredicates.ReferencedColumns(filteredCondition)
                        .Select(column => Operand(column, filteredTable)).ToList();
                    EtlSourceFilterPredicates.AddSourceFilter(record, filteredCondition, columns, null);
                }

                // Run-date prefilters are extracted from the original condition and table, not the
                // rewritten ones, and only when the filter names a table.
                if (tableStatement is not null)
                {
                    foreach (var prefilter in runDateLookups.Extract(condition, tableStatement, ctx.EmbeddedSqlKeyFactory.Mappings))
                    {
                        record.ConstantPredicates.Add(prefilter);
                    }
                }
            }

            // Joins are mined once per task after all its filters, and only when the command has a
            // joined filter.
            if (joined is not null)
            {
                MineJoins(statement, database, ctx, record);
            }
        }
    }

    /// <summary>
    /// The join edges the command's text states, mined once per command with the edge tables
    /// named as their artifacts.
    /// </summary>
    private void MineJoins(
        string statement,
        string? database,
        SsisPreConversionAssessmentContext ctx,
        MiningObjectRecord record)
    {
        var miner = new EtlEmbeddedSqlJoinMiner(ctx.EmbeddedSql, table => joinedOperands.ArtifactName(table, database));
        foreach (var edge in miner.Mine(statement, NoAssociatedSources))
        {
            record.JoinEdges.Add(edge);
        }
    }

    private static IEnumerable<(string? Table, SqlExpr Condition)> Filters(
        string statement,
        IReadOnlyList<string> setColumns,
        SsisPreConversionAssessmentContext ctx)
    {
        var filters = EtlEmbeddedSqlReader.SourceFiltersFromSqlCommand(statement, ctx.EmbeddedSql, ctx.EmbeddedSqlKeyFactory)
            .Select(filter => (filter.ReferenceTable, filter.Condition)).ToList();
        // The IS NOT NULL guarantee is added only when there are bound columns and at most one
        // filter; with several filters it is not clear which one it belongs to.
        if (setColumns.Count == 0 || filters.Count > 1)
        {
            return filters;
        }

        // The columns a single-row task binds into variables must hold values in the rows it reads.
        var updated = string.Join(" AND ", setColumns.Select(column => column + " IS NOT NULL"));
        // With no filter, the guarantee becomes the whole condition over the command's reference
        // table, if one can be found and the text parses.
        if (filters.Count == 0)
        {
            var referenceTable = EtlEmbeddedSqlReader.ReferenceTableFromSqlCommand(statement, ctx.EmbeddedSql, ctx.EmbeddedSqlKeyFactory);
            var fragment = referenceTable is null
                ? null
                : EtlEmbeddedSqlReader.ConditionFromPredicateFragment(updated, referenceTable, ctx.EmbeddedSql);
            return fragment is null ? filters : [(referenceTable, fragment)];
        }

        var (table, condition) = filters[0];
        // The existing condition is parenthesised so that an OR inside it does not bind looser
        // than the added AND.
        var fragment2 = EtlEmbeddedSqlReader.ConditionFromPredicateFragment(
            $"({NodePrinter.PrettyPrint(condition)?.Trim()}) AND {updated}",
            table,
            ctx.EmbeddedSql);
        // If the combined text does not parse, the original filters are returned unchanged.
        return fragment2 is null ? filters : [(table, fragment2)];
    }

    /// <summary>
    /// Rewrites a condition over a view result column as one over the table the view reads, so
    /// the rewrite is well formed SQL rather than a reference the view never declares. Only a
    /// condition whose columns the view declares qualifies; a single filter of the view's own is
    /// carried along with it.
    /// </summary>
    private (string? Table, SqlExpr Condition) ThroughView(
        string? table,
        SqlExpr condition,
        string? database,
        SsisPreConversionAssessmentContext ctx)
    {
        if (table == null
            || store == null
            || ddl.ResolveViewOverTable(table, database, ctx.EmbeddedSqlKeyFactory) is not { } view)
        {
            return (table, condition);
        }

        // Only the view's own key strings name one of its columns.
        var keyFactory = ctx.EmbeddedSqlKeyFactory;
        var declared = view.Columns.Select(column => EtlEmbeddedSqlReader.IdentifierKey(column, keyFactory))
            .ToHashSet(StringComparer.Ordinal);
        // Every referenced column must match a declared view column by its own name key; one
        // unknown column keeps the condition on the view.
        if (!EtlSourceFilterPredicates.ReferencedColumns(condition).All(column =>
                OwnNameKey(column, keyFactory) is { } key && declared.Contains(key)))
        {
            return (table, condition);
        }

        var ownFilters = store.TryGet(view.View, out var viewRecord)
            ? viewRecord.Branches.Where(branch => string.Equals(branch.ConstructKind, "WHERE_FILTER", StringComparison.Ordinal)).ToList()
            : [];

        // A view that carries a nullability guarantee or a constant filter is not reduced to its
        // base table unless its own filter can be stated along with the condition.
        var viewTeaches = viewRecord is not null
            && (!viewRecord.NullFilters.IsEmpty || !viewRecord.ConstantPredicates.IsEmpty);

        // With no filter of its own and no null or constant facts recorded, the view adds nothing,
        // so the condition moves straight to the base table.
        if (ownFilters.Count == 0 && !viewTeaches)
        {
            return (view.BaseTable, condition);
        }

        // The view's own filter can only be carried along when there is exactly one; with several,
        // or when the conjunction fails to parse against the base table, the condition stays on
        // the view.
        if (ownFilters.Count != 1 || EtlEmbeddedSqlReader.ConditionFromPredicateFragment(
                $"({NodePrinter.PrettyPrint(condition)?.Trim()}) AND ({ownFilters[0].PredicateText})",
                view.BaseTable,
                ctx.EmbeddedSql) is not { } rewritten)
        {
            return (table, condition);
        }

        return (view.BaseTable, rewritten);
    }

    /// <summary>
    /// Rewrites a condition over a UNION view's result columns against the arm that produces
    /// them: every operand reaches its value in that arm, and the arm's own filters are added as
    /// conjuncts.
    /// </summary>
    /// <remarks>
    /// Only a single arm the condition's constant comparisons leave standing qualifies. Every
    /// operand of the rewritten condition must resolve to one of the arm's columns, or the
    /// condition is not rewritten.
    /// </remarks>
    private UnionArmFilter? ThroughUnionArm(
        string? table,
        SqlExpr condition,
        string? database,
        SsisPreConversionAssessmentContext ctx)
    {
        // A view that already records null filters is never rewritten through an arm, and neither
        // is one with no recorded arms or no record in the store.
        if (table == null
            || store == null
            || ddl.ResolveViewOutput(table, database) is not { } view
            || !store.TryGet(view.View, out var record)
            || record.UnionArms.IsEmpty
            || !record.NullFilters.IsEmpty)
        {
            return null;
        }

        var keyFactory = ctx.EmbeddedSqlKeyFactory;
        var positions = new Dictionary<string, int>(StringComparer.Ordinal);
        foreach (var (column, index) in view.Columns.Select((column, index) => (column, index)))
        {
            // The view's own key string, not the operand's: an operand's own key string could
            // resolve a lookup's column of the same spelling and mistake that lookup for the view.
            if (EtlEmbeddedSqlReader.IdentifierKey(column, keyFactory) is { } key)
            {
                // TryAdd keeps the first position when two view columns share a key string.
                positions.TryAdd(key, index);
            }
        }

        var text = NodePrinter.PrettyPrint(condition)?.Trim() ?? string.Empty;
        var operands = new List<(string Text, int Index)>();
        foreach (var (name, emitted) in EtlBranchPredicate.ReferencedOperands(condition, text))
        {
            // An operand no view column declares leaves the condition unresolvable.
            if (OwnNameKey(name, keyFactory) is not { } ownKey || !positions.TryGetValue(ownKey, out var position))
            {
                return null;
            }
            operands.Add((emitted, position));
        }

        var required = RequiredValues(EtlBranchPredicate.DecomposeBare(condition, text), keyFactory);
        var arm = ProducingArm(record.UnionArms.ToList(), operands, positions, required);
        if (arm is null || !arm.ReadsBaseTablesOnly)
        {
            return null;
        }

        // Conjuncts are the view's WHERE_FILTER branches within the arm's line span, ordered by
        // line then branch id so the combined text is deterministic.
        var conjuncts = record.Branches
            .Where(branch => string.Equals(branch.ConstructKind, "WHERE_FILTER", StringComparison.Ordinal)
                && branch.Line >= arm.FirstLine && branch.Line <= arm.LastLine)
            .OrderBy(branch => branch.Line).ThenBy(branch => branch.BranchId).ToList();
        // When the arm records a WHERE line, a WHERE_FILTER branch on that exact line must be
        // among the conjuncts, because arm membership was decided against it.
        if (arm.WhereLine is { } whereLine && !conjuncts.Any(branch => branch.Line == whereLine))
        {
            return null; // the arm membership was established against its WHERE; without it, it is not
        }

        var armText = string.Concat(conjuncts.Select(branch => $" AND ({branch.PredicateText})"));
        if (EtlEmbeddedSqlReader.ConditionFromPredicateFragment($"({text})" + armText, null, ctx.EmbeddedSql) is not { } throughArm)
        {
            return null;
        }

        // One resolution per operand, over the arm's own columns: an operand whose text reaches
        // different arm columns through different conjuncts has no single provenance.
        var byWritten = new Dictionary<string, ResolvedColumnRef>(StringComparer.OrdinalIgnoreCase);
        foreach (var (emitted, position) in operands)
        {
            // An operand whose arm item has no column cannot be given a provenance, so the rewrite
            // is dropped.
            if (arm.Items[position].Column is not { } column)
            {
                return null;
            }
            byWritten[emitted] = Operand(column, arm.Items[position].Table);
        }

        // Conjuncts from the arm's WHERE may name the same written operand; if any of them
        // resolves it to a different column than an earlier resolution, the operand has no single
        // provenance and the rewrite is dropped.
        foreach (var (emitted, resolved) in conjuncts.SelectMany(WrittenOperands))
        {
            if (byWritten.TryGetValue(emitted, out var existing) && existing != resolved)
            {
                return null;
            }
            byWritten[emitted] = resolved;
        }

        var throughText = NodePrinter.PrettyPrint(throughArm)?.Trim() ?? string.Empty;
        // Every operand in the combined text must have a resolution, otherwise the arm's filter
        // refers to something the condition's own operands do not cover.
        if (EtlBranchPredicate.ReferencedOperands(throughArm, throughText).Any(operand => !byWritten.ContainsKey(operand.Written)))
        {
            return null; // a conjunct not composed from the condition's own operands, which nothing proves holds
        }

        // Only the arm's own edges cross the rewrite: edges between tables the arm reads.
        var tables = arm.Tables.ToHashSet(StringComparer.OrdinalIgnoreCase);
        var edges = record.JoinEdges.Where(edge => edge.LeftTable != null && tables.Contains(edge.LeftTable)
            && edge.RightTable != null && tables.Contains(edge.RightTable)).ToList();
        return new UnionArmFilter(throughArm, byWritten, edges);
    }

    /// <summary>
    /// The one recorded union arm that produces every operand from a table column and whose
    /// literal values the condition's required values admit. Two surviving arms, or an arm
    /// overlapping another, is ambiguous and proves nothing.
    /// </summary>
    private static ViewUnionArmRecord? ProducingArm(
        IReadOnlyList<ViewUnionArmRecord> arms,
        IReadOnlyList<(string Text, int Index)> operands,
        IReadOnlyDictionary<string, int> positions,
        IReadOnlyDictionary<string, IReadOnlySet<string>> required)
    {
        // Required values keyed by column key string are re-keyed by output position so they can
        // be checked against each arm's SELECT items at the same index; keys with no view column
        // are dropped.
        var requiredAt = required
            .Where(column => positions.ContainsKey(column.Key))
            .ToDictionary(column => positions[column.Key], column => column.Value);
        var producing = new List<ViewUnionArmRecord>();
        foreach (var arm in arms)
        {
            // An operand index past the arm's item count means the arms differ in shape, so the
            // whole search gives up rather than skipping the arm.
            if (operands.Any(operand => operand.Index >= arm.Items.Count))
            {
                return null; // a shape differing between arms speaks for none of them
            }
            var entries = operands.Select(operand => (operand.Index, Item: arm.Items[operand.Index])).ToList();
            // An arm is excluded only when its item at an operand's position is a literal that the
            // command's = or IN values do not contain; for example, with x IN ('A','B'), an arm
            // selecting 'C' for x is skipped.
            if (entries.Any(entry => entry.Item.Literal is { } literal
                && requiredAt.TryGetValue(entry.Index, out var values) && !values.Contains(literal)))
            {
                continue; // the command's filter excludes this arm
            }
            if (entries.Any(entry => entry.Item.Table == null || entry.Item.Column == null))
            {
                return null; // an operand the arm's SELECT list does not read from a table
            }
            producing.Add(arm);
        }

        // Only a single producing arm is accepted, and even that one is rejected when any other
        // recorded arm's line range overlaps it, since the two could not then be told apart.
        return producing is [{ } only] && !arms.Any(other => !ReferenceEquals(other, only)
            && other.FirstLine <= only.LastLine && other.LastLine >= only.FirstLine)
            ? only
            : null;
    }

    /// <summary>
    /// Constants the condition requires of its own columns, keyed by the column's key string:
    /// the top-level <c>=</c> and <c>IN</c> conjuncts over a single column with literal values.
    /// Any other conjunct - a range, an <c>OR</c>, a column comparison - claims nothing.
    /// </summary>
    private static IReadOnlyDictionary<string, IReadOnlySet<string>> RequiredValues(
        PredicateNode? predicate,
        SqlSymbolKeyFactory keyFactory)
    {
        var atoms = new List<PredicateNode>();
        // Only a single atom, or the atom children of a top-level AND, are examined; nested
        // structures claim nothing.
        if (predicate is { Kind: "atom" })
        {
            atoms.Add(predicate);
        }
        else if (predicate is { Kind: "and", Children: { } children })
        {
            atoms.AddRange(children.Where(child => child.Kind == "atom"));
        }

        var required = new Dictionary<string, IReadOnlySet<string>>(StringComparer.Ordinal);
        foreach (var atom in atoms)
        {
            // Only = and IN with literal values over exactly one column, with no parameter, count
            // as a requirement; a later conjunct on the same column replaces an earlier one.
            if (atom.Operator is not ("=" or "IN")
                || atom.Parameter != null
                || atom.Values is not { } values
                || atom.Columns is not { } columns
                || columns.ToList() is not [{ } column]
                || OwnNameKey(column, keyFactory) is not { } key)
            {
                continue;
            }
            required[key] = values.ToHashSet(StringComparer.OrdinalIgnoreCase);
        }

        return required;
    }

    /// <summary>
    /// The arm's own column behind each column operand written in the branch's predicate,
    /// matched by its qualified name against the branch's resolved columns.
    /// </summary>
    private static IEnumerable<(string Written, ResolvedColumnRef Resolved)> WrittenOperands(BranchRecord branch)
    {
        foreach (var value in AtomOperands(branch.Predicate))
        {
            // A column operand is kept only when its qualified name matches a resolved branch
            // column as table.column, ignoring case.
            if (value.Kind != "column" || value.Text is not { } written || value.Column is not { } qualified
                || branch.Columns.FirstOrDefault(candidate => candidate.Table != null
                    && string.Equals(candidate.Table + "." + candidate.Column, qualified, StringComparison.OrdinalIgnoreCase)) is not { } resolved)
            {
                continue;
            }

            yield return (written, resolved);
        }
    }

    private static IEnumerable<ValueNode> AtomOperands(PredicateNode? node)
    {
        if (node == null)
        {
            yield break;
        }

        foreach (var value in node.Operands ?? [])
        {
            yield return value;
        }

        foreach (var child in node.Children ?? [])
        {
            foreach (var value in AtomOperands(child))
            {
                yield return value;
            }
        }
    }

    private static string? OwnNameKey(string column, SqlSymbolKeyFactory keyFactory)
    {
        ISymbolKey key = keyFactory.CreateKey(column);
        // A qualified key is reduced to its last part, so t.Col and Col give the same key.
        if (key is IQualifiedSymbolKey qualified)
        {
            key = qualified.ChildKey;
        }

        // An empty or missing key counts as no key.
        return key?.Key is { Length: > 0 } name ? name : null;
    }

    private static string BareName(string column)
    {
        var separator = column.LastIndexOf('.');
        // For example, "dbo.T.Col" gives "Col".
        return separator < 0 ? column : column[(separator + 1)..];
    }

    /// <summary>
    /// The table columns a single-row task binds into non-object variables, quoted for reuse as
    /// names. Empty when the task does not return a single row, the package is unknown or the
    /// task binds nothing; a binding whose result is an expression rather than a table column is
    /// skipped.
    /// </summary>
    private static IReadOnlyList<string> SetColumns(
        DtsxSqlTaskData sqlTask,
        DtsxControlFlowExecutable node,
        string statement,
        SsisPreConversionAssessmentContext ctx)
    {
        // Only a single-row result set binds column values into variables, so other result types
        // contribute no columns.
        if (sqlTask.GetResultSetType() != SsisResultSetType.SingleRow
            || ctx.Package == null
            || !sqlTask.ResultBinding.Any())
        {
            return Array.Empty<string>();
        }

        var items = EtlEmbeddedSqlReader.SelectItemOriginsFromSqlCommand(statement, ctx.EmbeddedSql, ctx.EmbeddedSqlKeyFactory, false);
        var scopes = SsisEmbeddedSqlEnumerator.VariableScopes(node, ctx.ExecutableParents, ctx.Package);
        var columns = new List<string>();
        foreach (var binding in sqlTask.ResultBinding)
        {
            var variable = SsisEmbeddedSqlEnumerator.DeclaredVariable(binding.DtsVariableName.Value?.Value.AsString(), scopes);
            // The type comes from the variable's first value, falling back to the variable's own
            // type; object-typed or untyped variables are skipped.
            if ((variable?.VariableValue.FirstOrDefault()?.DataType.Value?.Value.AsString()
                    ?? variable?.DataType.Value?.Value.AsString()) is not { } type
                || string.IsNullOrEmpty(type) || type == ObjectDataType)
            {
                continue;
            }

            if (ItemBound(binding.ResultName.Value.AsString(), items) is not { IsExpression: false, BaseColumn: { Length: > 0 } baseColumn })
            {
                continue;
            }

            columns.Add(Quoted(baseColumn));
        }

        // Duplicates are removed case-insensitively, so two bindings of the same column add one
        // guarantee.
        return columns.Distinct(StringComparer.OrdinalIgnoreCase).ToList();
    }

    /// <summary>
    /// The select item a binding's result name refers to: by ordinal when the name is a number,
    /// otherwise by the item's output name.
    /// </summary>
    private static EtlEmbeddedSelectItem? ItemBound(string resultName, IReadOnlyList<EtlEmbeddedSelectItem> items)
    {
        // NumberStyles.None accepts only plain digits, so a sign or whitespace makes the name be
        // treated as an output name; ordinal 0 is the first item.
        if (int.TryParse(resultName, NumberStyles.None, CultureInfo.InvariantCulture, out var ordinal))
        {
            return ordinal < items.Count ? items[ordinal] : null;
        }

        return items.FirstOrDefault(item => string.Equals(item.OutputName, resultName, StringComparison.OrdinalIgnoreCase));
    }

    private static string Quoted(string column)
        => BareIdentifier.IsMatch(column) || column.StartsWith('[') ? column : $"[{column}]";

    /// <summary>
    /// A single-table operand: the column's bare name under the given table.
    /// </summary>
    private static ResolvedColumnRef Operand(string column, string? table)
        => new(BareName(column), table, null, null, null, false, false, false, false, false, false, false, null, null);

    /// <summary>
    /// One arm the task reads: the arm's own condition, the columns behind every operand the
    /// condition reaches, and the join edges between the arm's tables.
    /// </summary>
    private sealed record UnionArmFilter(
        SqlExpr Condition,
        IReadOnlyDictionary<string, ResolvedColumnRef> Operands,
        IReadOnlyList<JoinEdgeRecord> Edges);
}
