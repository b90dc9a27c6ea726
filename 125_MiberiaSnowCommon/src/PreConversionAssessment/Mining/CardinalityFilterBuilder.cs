using System;
using System.Collections.Generic;
using System.Linq;
using Miberia.AnsiSql.AST;
using Miberia.AnsiSql.SymbolTable.Interfaces;
using Miberia.Snow.Assessment.Testbed;
using Snowflake.SnowConvert.Testbed.Contracts;

namespace Miberia.Snow.Common.PreConversionAssessment.Mining;

/// <summary>
/// Builds the decomposed filter AST for processing-branch predicates.
/// </summary>
public static class CardinalityFilterBuilder
{
    /// <summary>The grammar's aggregate identifier for a cardinality set.</summary>
    public const string CountAggregate = "count";

    private const string CountName = "COUNT";
    private static readonly SplicedVariableReader Splices = new();

    private static readonly IReadOnlyDictionary<string, string> RecognizedAggregates =
        new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase) { [CountName] = CountAggregate };

    /// <summary>
    /// Decomposes a WHERE predicate in one pass: pretty-printed templates with `{N}`
    /// holes and the ordered operand references. Defers `${VAR}` placeholders (splice
    /// or escape) and any column the symbol table cannot resolve. With
    /// <para><paramref name="resolveQualifiedNames"/> = true</para> the operands resolve
    /// by their qualified dotted names (`table.column`) instead of bare column names,
    /// disambiguating references once several tables share a column name.
    /// </summary>
    public static PredicateNode BuildFilter(SqlExpr? where, PreConversionAssessmentContext ctx,
        string viaVariable, string source, out IReadOnlyList<ResolvedColumnRef> columns,
        bool resolveQualifiedNames = false)
    {
        // The list is handed out before the null check so callers always get a non-null, possibly
        // empty, read-set; a null WHERE yields a null predicate.
        var collected = new List<ResolvedColumnRef>();
        columns = collected;
        if (where is null) return null;

        // Empty when the printer cannot render a node.
        var printedWhole = NodePrinter.PrettyPrint(where, itemInstance: null,
            locator: ctx.CurrentFileLocator) ?? string.Empty;

        // Deduplicates operands case-insensitively so a column referenced twice, as in a.x > 1 or
        // A.X < 5, is listed once in the read-set but still fills each hole.
        var seen = new HashSet<string>(StringComparer.OrdinalIgnoreCase);

        return where.DecomposePredicate(printedWhole, resolveColumn: (bareName, qualifiedName) =>
        {
            // Bare names collide when two joined tables share a column, so qualified lookup is
            // opt-in for multi-table sources.
            var lookupName = resolveQualifiedNames ? qualifiedName : bareName;
            var symbol = ctx.SymbolResolver.GetSymbol<IColumnSymbol>(lookupName);
            // Returning null leaves the reference unresolved, so the decomposer defers it instead
            // of inventing an operand.
            if (symbol is null) return null;

            var table = MiningResolution.GetQualifiedDeclaringTableName(symbol);
            if (string.IsNullOrEmpty(table)) return null;

            var column = MiningResolution.GetDeclaringColumnName(symbol, ctx.SymbolResolver);
            // The operand key is table.column, for example orders.id, and the same string drives
            // deduplication here and in Combine.
            var operand = table + "." + column;
            if (seen.Add(operand))
            {
                var classified = MiningResolution.ClassifyType(symbol.Type, ctx.Mappings);
                var category = classified.Category;
                collected.Add(ResolvedColumnRef.FromCategory(column, table, symbol.Type?.ToString(),
                    viaVariable, source, category, classified.Precision, classified.Scale));
            }
            return operand;
        }, ctx.Mappings.LikePatternSyntax, readSplicedLiteral: Splices.Read).Root;
    }

    /// <summary>
    /// Decomposes a WHERE predicate by a caller-supplied ordered operand list, bypassing
    /// per-reference symbol resolution: the enclosing cursor already names every value hole,
    /// so the condition decomposes against that list instead of each column reference
    /// resolving through the symbol table.
    /// </summary>
    public static PredicateNode BuildFilterFromNames(SqlExpr? where, IReadOnlyList<ISqlName> operandNames,
        PreConversionAssessmentContext ctx, string viaVariable, string source, out IReadOnlyList<ResolvedColumnRef> columns)
    {
        var collected = new List<ResolvedColumnRef>();
        var seen = new HashSet<string>(StringComparer.OrdinalIgnoreCase);
        foreach (var operandName in operandNames)
        {
            // Names the symbol table cannot find are skipped rather than failing, so the read-set
            // may be shorter than the operand list.
            var symbol = ctx.SymbolResolver.GetSymbol<IColumnSymbol>(operandName);
            if (symbol is null) continue;
            // A column reached through a view resolves to its base table and column.
            string table;
            string column;
            if (MiningResolution.TryResolveViewColumn(symbol, out var viewTable, out var viewColumn))
            {
                table = viewTable;
                column = viewColumn;
            }
            else
            {
                table = MiningResolution.GetQualifiedDeclaringTableName(symbol);
                column = MiningResolution.GetDeclaringColumnName(symbol, ctx.SymbolResolver);
            }
            // The empty-table check comes before deduplication so an unresolved column never
            // claims a key.
            if (string.IsNullOrEmpty(table)) continue;
            if (!seen.Add(table + "." + column)) continue;
            var classified = MiningResolution.ClassifyType(symbol.Type, ctx.Mappings);
            var category = classified.Category;
            collected.Add(ResolvedColumnRef.FromCategory(column, table, symbol.Type?.ToString(),
                viaVariable, source, category, classified.Precision, classified.Scale));
        }
        // Unlike BuildFilter, the read-set is filled before the predicate is built, because the
        // factory decomposes against this list.
        columns = collected;

        // Unlike BuildFilter, a null WHERE is not checked here; the caller must supply a
        // condition.
        var printedWhole = NodePrinter.PrettyPrint(where!, itemInstance: null,
            locator: ctx.CurrentFileLocator) ?? string.Empty;
        return BranchPredicateFactory.Build(where, printedWhole, collected, ctx.Mappings.LikePatternSyntax);
    }

    /// <summary>
    /// Resolves a projection aggregate to the grammar's cardinality aggregate identifier.
    /// </summary>
    public static bool TryResolveAggregate(SqlExpr expression, out string? aggregate)
    {
        aggregate = null;
        var name = expression switch
        {
            SqlFunctionExpr function => function.GetNodeName(),
            SqlGeneralSetFunctionAnsi setFunction => setFunction.ComputationalOperation?.Text,
            _ => null,
        };
        // Only COUNT is recognized, case-insensitively; any other function or set function leaves
        // aggregate null and returns false.
        return name is not null && RecognizedAggregates.TryGetValue(name, out aggregate);
    }

    /// <summary>
    /// Resolves a covering aggregate SELECT's single source: a real base table, or a
    /// declared temporary table chased to its defining query, folding the defining
    /// WHERE under the covering query's with the temp's columns added to the read-set.
    /// Returns false when the source chases to neither.
    /// </summary>
    public static bool ResolveCountedSet(SqlSelectBody body, MiningObjectRecord record, PreConversionAssessmentContext ctx,
        string viaVariable, string source,
        out string? baseTable, out PredicateNode? filter, out IReadOnlyList<ResolvedColumnRef> columns)
    {
        baseTable = null;
        filter = null;
        columns = [];
        // Only a single-table FROM qualifies; joins and derived sources are rejected before any
        // resolution.
        if (body.FromClause?.SingleTableSource is not ISqlSingleTableReference tableReference)
            return false;

        var sourceSymbol = ctx.SymbolResolver.GetSymbol<IDdlSymbol>(tableReference.GetBaseTableName());
        if (sourceSymbol is null) return false;
        var sourceName = MiningResolution.GetQualifiedName(sourceSymbol);
        if (string.IsNullOrEmpty(sourceName)) return false;

        // The covering filter is built before the temp lookup because both outcomes use it.
        var coveringFilter = BuildFilter(body.WhereClause?.Condition, ctx, viaVariable, source, out var coveringColumns);

        // A recorded defining query takes precedence; the temporary-table check below only rejects
        // temps with no such record.
        var temp = record.TempDefiningQueries.FirstOrDefault(temp =>
            string.Equals(temp.TempTable, sourceName, StringComparison.OrdinalIgnoreCase));
        if (temp is not null)
        {
            baseTable = temp.BaseTable;
            // The temp's defining filter goes on the left, so the tree reads defining conditions
            // first.
            filter = CombineAnd(temp.Filter, coveringFilter);
            columns = Combine(temp.FilterColumns, coveringColumns);
            return true;
        }

        // An unrecorded temp table cannot be chased to a base table, so reporting it as one would
        // be wrong.
        if (ctx.SymbolResolver.IsTemporaryTable(tableReference.GetBaseTableName().GetName(NameFormat.Normalized)))
            return false;

        baseTable = sourceName;
        filter = coveringFilter;
        columns = coveringColumns;
        return true;
    }

    /// <summary>Ands a temp's defining-query filter under the covering query's.</summary>
    private static PredicateNode? CombineAnd(PredicateNode? left, PredicateNode? right)
    {
        // Either side may be absent; an AND node is built only when both exist, and two nulls give
        // null.
        if (left is null) return right;
        if (right is null) return left;
        return PredicateNode.Connective("and", new[] { left, right });
    }

    /// <summary>Temp filter columns first, then the covering query's, without duplicates by table.column.</summary>
    private static IReadOnlyList<ResolvedColumnRef> Combine(
        IReadOnlyList<ResolvedColumnRef> first, IReadOnlyList<ResolvedColumnRef> second)
    {
        // An empty side returns the other list unchanged without deduplicating it.
        if (second is null || second.Count == 0) return first;
        if (first is null || first.Count == 0) return second;
        var seen = new HashSet<string>(StringComparer.OrdinalIgnoreCase);
        var combined = new List<ResolvedColumnRef>();
        foreach (var column in first)
            if (seen.Add(column.Table + "." + column.Column)) combined.Add(column);
        foreach (var column in second)
            if (seen.Add(column.Table + "." + column.Column)) combined.Add(column);
        return combined;
    }
}
