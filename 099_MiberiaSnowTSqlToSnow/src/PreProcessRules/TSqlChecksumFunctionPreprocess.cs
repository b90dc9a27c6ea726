/*
 * Decides how each CHECKSUM or BINARY_CHECKSUM call can be carried over, and records that plan as
 * a decoration on the call node for the current item instance. The visitor class tracks nested
 * checksum calls on the context's stack. It either adds each call to the innermost open scope or
 * analyzes it at once with empty facts. The analyzer first builds facts for a SELECT: the columns
 * that * would expand to, and column symbols inferred from table value constructors. It then
 * classifies each argument or wildcard column and stores a plan of Unchanged, FilteredExplicit,
 * FilteredWildcard, UnchangedSourceScalarAggregate or Unsupported. Unsupported is written first,
 * so any early return leaves that plan in place.
 */
using Zenletia.Common.AST;
using Zenletia.Common.Tools;
using Zenletia.Common.Tools.Composition;
using Miberia.AnsiSql.AST;
using Miberia.AnsiSql.SymbolTable;
using Miberia.AnsiSql.SymbolTable.Interfaces;
using Miberia.Common.SymbolTable;
using Miberia.Common.SymbolTable.Interfaces;
using Miberia.Snow.Common;
using Miberia.Snow.TSqlToSnow.Functions;
using Miberia.Transact.Sql.Ast;
using Miberia.Transact.SymbolTable;
using System;
using System.Collections.Generic;
using System.Collections.Immutable;
using System.ComponentModel.Composition;
using System.Linq;

namespace Miberia.Snow.TSqlToSnow.PreProcessRules;

/// <summary>
/// Static helper that does the analysis. Plans are stored through TSqlDecorations keyed by the
/// function node and ctx.ItemInstance, so results for different item instances do not overwrite
/// each other.
/// </summary>
internal static class TSqlChecksumFunctionAnalyzer
{
    /// <summary>
    /// Builds the FROM facts once, then analyzes every given checksum call against them, so all
    /// calls in one SELECT share the same column and symbol facts.
    /// </summary>
    internal static void Analyze(
        SqlSelect select,
        IEnumerable<SqlFunctionExpr> functions,
        TSqlPreProcessContext ctx)
    {
        // The facts' lists may be partly filled when some table could not be resolved; later code
        // relies only on the HasWildcardColumns and HasInferredSymbols flags.
        var facts = CreateSelectFacts(select, ctx);
        foreach (var function in functions)
            Analyze(function, facts, ctx);
    }

    internal static void Analyze(
        SqlFunctionExpr function,
        TSqlChecksumSelectFacts facts,
        TSqlPreProcessContext ctx)
    {
        // Writes the pessimistic plan first, so every early return below leaves the call marked
        // Unsupported.
        TSqlDecorations.SetChecksumArgumentPlan(
            function,
            ctx.ItemInstance,
            TSqlChecksumArgumentPlan.Unsupported);

        var arguments = function.ArgumentList.Arguments;
        // A call with no arguments keeps the Unsupported plan.
        if (!arguments.Any())
            return;

        // Only a lone unqualified * goes down the wildcard path; for example CHECKSUM(*) is
        // expanded from the facts.
        if (arguments.Count == 1
            && TSqlChecksumFunctionSupport.IsUnqualifiedAsterisk(arguments.First))
        {
            AnalyzeWildcard(function, facts, ctx);
            return;
        }

        // A * mixed with other arguments, such as CHECKSUM(*, a), is left Unsupported.
        if (arguments.Any(
                TSqlChecksumFunctionSupport.IsUnqualifiedAsterisk))
            return;

        AnalyzeExplicitArguments(function, facts, ctx);
    }

    /// <summary>
    /// Classifies each explicit argument and keeps the indexes of those that count toward the
    /// checksum. Any argument that is not a plain SqlArgument, is Unsupported, or is
    /// binary-only-ignored inside plain CHECKSUM makes the whole call Unsupported.
    /// </summary>
    private static void AnalyzeExplicitArguments(
        SqlFunctionExpr function,
        TSqlChecksumSelectFacts facts,
        TSqlPreProcessContext ctx)
    {
        var retained = new List<int>();
        var arguments = function.ArgumentList.Arguments;
        var isBinary = TSqlChecksumFunctionSupport.IsBinaryChecksum(function);
        // An argument whose type cannot be resolved is assumed comparable for CHECKSUM with any
        // number of arguments, but for BINARY_CHECKSUM only when it is the sole argument.
        var canTreatUnresolvedAsComparable = !isBinary || arguments.Count == 1;
        for (var index = 0; index < arguments.Count; index++)
        {
            // Leaving here keeps the Unsupported plan written by the caller.
            if (arguments[index] is not SqlArgument argument)
                return;

            var type = ResolveArgumentType(argument.Expr, facts, ctx);
            var kind = TSqlChecksumFunctionSupport.ClassifyType(type);
            if (type is null && canTreatUnresolvedAsComparable)
                kind = TSqlChecksumArgumentKind.Comparable;

            if (kind == TSqlChecksumArgumentKind.Unsupported)
                return;
            if (kind == TSqlChecksumArgumentKind.IgnoredByBinaryChecksum
                && !isBinary)
                return;

            // BINARY_CHECKSUM ignores non-comparable expressions.
            if (kind != TSqlChecksumArgumentKind.IgnoredByBinaryChecksum)
                retained.Add(index);
        }

        // If BINARY_CHECKSUM would drop every argument, nothing is left to hash, so the call stays
        // Unsupported.
        if (!retained.Any())
            return;

        // The check uses whether the pre-processing context listed this call as having subquery
        // arguments.
        var scalarKind =
            TSqlChecksumFunctionSupport.ClassifyScalarAggregateArgument(
                function,
                ctx.ChecksumFunctionsWithSubqueryArguments.Contains(function));
        // A subquery argument that the support code classes as target-identical keeps the call
        // unchanged, whatever the retained indexes are.
        if (scalarKind
            == TSqlChecksumScalarAggregateKind.TargetIdentical)
        {
            TSqlDecorations.SetChecksumArgumentPlan(
                function,
                ctx.ItemInstance,
                TSqlChecksumArgumentPlan.UnchangedSourceScalarAggregate);
            return;
        }

        // Any other subquery classification is left Unsupported; the argument-filtering plans
        // below apply only to calls with no subquery argument.
        if (scalarKind != TSqlChecksumScalarAggregateKind.NoSubqueryArgument)
            return;

        // Nothing was filtered out, so the call needs no rewrite.
        if (retained.Count == arguments.Count)
        {
            TSqlDecorations.SetChecksumArgumentPlan(
                function,
                ctx.ItemInstance,
                TSqlChecksumArgumentPlan.Unchanged);
            return;
        }

        // Worked case: BINARY_CHECKSUM(a, b, c) with only b classed IgnoredByBinaryChecksum gives
        // retained = [0, 2]. That list is stored and the plan becomes FilteredExplicit.
        TSqlDecorations.SetChecksumRetainedArgumentIndexes(
            function,
            ctx.ItemInstance,
            retained);
        TSqlDecorations.SetChecksumArgumentPlan(
            function,
            ctx.ItemInstance,
            TSqlChecksumArgumentPlan.FilteredExplicit);
    }

    /// <summary>
    /// Checks the columns that * expands to. BINARY_CHECKSUM may drop ignored columns only by name,
    /// so each dropped column needs a name that is the same in the target, and the names must not
    /// be ambiguous.
    /// </summary>
    private static void AnalyzeWildcard(
        SqlFunctionExpr function,
        TSqlChecksumSelectFacts facts,
        TSqlPreProcessContext ctx)
    {
        // Without fully known FROM columns, for example when one table could not be resolved, *
        // stays Unsupported.
        if (!facts.HasWildcardColumns)
            return;

        var excluded = new List<string>();
        var isBinary = TSqlChecksumFunctionSupport.IsBinaryChecksum(function);
        foreach (var column in facts.WildcardColumns)
        {
            if (column.Kind == TSqlChecksumArgumentKind.Unsupported)
                return;
            if (column.Kind == TSqlChecksumArgumentKind.IgnoredByBinaryChecksum)
            {
                // Plain CHECKSUM cannot skip such a column. A dropped column without a
                // target-identical name could not be named in an exclusion list.
                if (!isBinary || !column.HasTargetIdenticalName)
                    return;

                excluded.Add(column.Name);
            }
        }

        // Excluding every column would leave nothing to hash. An ambiguous excluded name, as the
        // support check decides, could drop the wrong column. Both cases stay Unsupported.
        if (excluded.Count == facts.WildcardColumns.Count
            || TSqlChecksumFunctionSupport.HasAmbiguousExcludedName(
                facts.WildcardColumns,
                excluded))
            return;

        if (!excluded.Any())
        {
            TSqlDecorations.SetChecksumArgumentPlan(
                function,
                ctx.ItemInstance,
                TSqlChecksumArgumentPlan.Unchanged);
            return;
        }

        // The excluded names are stored next to the plan for the rewrite step to read.
        TSqlDecorations.SetChecksumExcludedColumns(
            function,
            ctx.ItemInstance,
            excluded);
        TSqlDecorations.SetChecksumArgumentPlan(
            function,
            ctx.ItemInstance,
            TSqlChecksumArgumentPlan.FilteredWildcard);
    }

    /// <summary>
    /// Collects the columns that * would expand to and the inferred symbols from table value
    /// constructors. Two flags track whether each kind of fact stayed complete across every table.
    /// Any ordinary table reference makes the inferred symbols incomplete, because only table value
    /// constructors supply them.
    /// </summary>
    private static TSqlChecksumSelectFacts CreateSelectFacts(
        SqlSelect select,
        TSqlPreProcessContext ctx)
    {
        var facts = new TSqlChecksumSelectFacts();
        var from = select.SelectBody.FromClause;
        // With no usable FROM, the facts stay empty and both flags false, so a wildcard call stays
        // Unsupported.
        if (from is null || from.IsError || !from.Tables.Any())
            return facts;

        var wildcardColumnsKnown = true;
        var inferredSymbolsKnown = true;
        foreach (var table in from.Tables)
        {
            switch (table)
            {
                // A bare VALUES table uses its own alias and column list options.
                case TSqlTableValueConstructorTableFactor tableValueConstructor:
                    AddTableValueConstructorFacts(
                        tableValueConstructor,
                        tableValueConstructor,
                        ctx,
                        facts,
                        out var tableValueColumnsKnown,
                        out var tableValueSymbolsKnown);
                    wildcardColumnsKnown &= tableValueColumnsKnown;
                    inferredSymbolsKnown &= tableValueSymbolsKnown;
                    break;

                case SqlParenthesizedJoinedTable parenthesized:
                    // For a parenthesized VALUES table, the alias and column list are read from
                    // the outer parenthesized node. Those are passed as optionSource, while the
                    // rows come from the innermost constructor.
                    if (GetInnermostTableReference(parenthesized.Element)
                        is TSqlTableValueConstructorTableFactor
                            parenthesizedTableValueConstructor)
                    {
                        AddTableValueConstructorFacts(
                            parenthesizedTableValueConstructor,
                            parenthesized,
                            ctx,
                            facts,
                            out var parenthesizedColumnsKnown,
                            out var parenthesizedSymbolsKnown);
                        wildcardColumnsKnown &= parenthesizedColumnsKnown;
                        inferredSymbolsKnown &= parenthesizedSymbolsKnown;
                        break;
                    }

                    inferredSymbolsKnown = false;
                    // A parenthesized join that is not a VALUES table is treated like any other
                    // table reference.
                    if (table is not ISqlTableReference tableReference
                        || !TryAddTableReferenceColumns(
                            tableReference,
                            ctx,
                            facts.WildcardColumns))
                    {
                        wildcardColumnsKnown = false;
                    }
                    break;

                default:
                    inferredSymbolsKnown = false;
                    // Columns from earlier tables stay in the list even when this table fails; the
                    // false flag is what marks the list incomplete.
                    if (table is not ISqlTableReference simpleTableReference
                        || !TryAddTableReferenceColumns(
                            simpleTableReference,
                            ctx,
                            facts.WildcardColumns))
                    {
                        wildcardColumnsKnown = false;
                    }
                    break;
            }
        }

        // Both flags need complete facts and at least one entry; an empty list counts as unknown.
        facts.HasWildcardColumns = wildcardColumnsKnown
            && facts.WildcardColumns.Any();
        facts.HasInferredSymbols = inferredSymbolsKnown
            && facts.InferredSymbols.Any();
        return facts;
    }

    /// <summary>
    /// Builds wildcard columns from a VALUES table, and where possible column symbols under both
    /// the bare name and alias.name. Both out flags start false, and every early return leaves them
    /// false. Only a full pass sets them.
    /// </summary>
    private static void AddTableValueConstructorFacts(
        TSqlTableValueConstructorTableFactor tableValueConstructor,
        SqlTableFactor optionSource,
        TSqlPreProcessContext ctx,
        TSqlChecksumSelectFacts facts,
        out bool wildcardColumnsKnown,
        out bool inferredSymbolsKnown)
    {
        wildcardColumnsKnown = false;
        inferredSymbolsKnown = false;

        var rows = tableValueConstructor
            .TableValueConstructor
            .ExpressionList;
        // Column count comes from the first row. An empty constructor or empty first row gives no
        // facts.
        if (!rows.Any() || !rows.First.Expr.Any())
            return;

        var columnCount = rows.First.Expr.Count;
        var columnNames = optionSource
            .GetOption<SqlColumnNameList>()
            ?.ColumnNames;
        // A column list whose length differs from the row width makes the table unusable.
        if (columnNames is not null && columnNames.Count != columnCount)
            return;

        var correlationName = optionSource
            .GetOption<SqlAsCorrelationName>()
            ?.CorrelationName.Value?.GetName(NameFormat.Ansi);
        // Symbols can be inferred only when both a column list and an alias are present, because
        // keys are built from both.
        var inferredSymbols = columnNames is not null
            && !string.IsNullOrEmpty(correlationName);
        var columns = new List<TSqlChecksumWildcardColumn>();

        // Each column gets one kind shared by all rows. For example, VALUES (1,'a'),(2,'b') AS
        // v(id, tag) yields columns id and tag, and symbols id, v.id, tag and v.tag if every row
        // agrees on each type.
        for (var index = 0; index < columnCount; index++)
        {
            TSqlChecksumArgumentKind? commonKind = null;
            SqlSymbolType? commonType = null;
            foreach (SqlParenthesizedExpr row in rows)
            {
                // A ragged row stops the whole table. Symbols already added to facts stay there,
                // but the false out flag marks them unusable.
                if (row.Expr.Count != columnCount)
                    return;

                var type = TSqlTypeSolver.Instance.GetType(
                    row.Expr[index],
                    key => ctx.SymbolResolver.GetSymbol(key));
                var kind = TSqlChecksumFunctionSupport.ClassifyType(type);
                // The kind must be supported and match the earlier rows; a mismatch would make the
                // column's checksum behavior unclear.
                if (kind == TSqlChecksumArgumentKind.Unsupported
                    || (commonKind.HasValue && commonKind.Value != kind))
                    return;

                // commonType holds the previous row's type, so any change between rows turns off
                // symbol inference without rejecting the column.
                if (commonType is not null
                    && !commonType.Equals(type))
                    inferredSymbols = false;

                commonKind = kind;
                commonType = type;
            }

            // Without a column list the name stays empty, and the column cannot be excluded by
            // name in the wildcard path.
            var name = string.Empty;
            if (columnNames is not null)
                name = columnNames[index].GetName(NameFormat.Ansi);

            columns.Add(new TSqlChecksumWildcardColumn(
                name,
                commonKind!.Value,
                TSqlChecksumFunctionSupport.IsTargetUnquotedColumnIdentifier(name)));

            // Once inference fails for one column, later columns skip adding symbols, but their
            // wildcard facts are still collected.
            if (!inferredSymbols)
                continue;

            // A null key or duplicate name makes TryAddColumnSymbol return false, which turns
            // inference off for the rest of the table.
            inferredSymbols = !string.IsNullOrEmpty(name)
                && commonType is not null
                && TryAddColumnSymbol(
                    name,
                    name,
                    commonType,
                    facts.InferredSymbols)
                && TryAddColumnSymbol(
                    correlationName + "." + name,
                    name,
                    commonType,
                    facts.InferredSymbols);
        }

        facts.WildcardColumns.AddRange(columns);
        wildcardColumnsKnown = true;
        inferredSymbolsKnown = inferredSymbols;
    }

    /// <summary>
    /// Adds one wildcard column per column symbol of a resolved table reference, looked up by its
    /// alias or else its name. Returns false when no name, symbol or columns are found, which marks
    /// the wildcard facts incomplete.
    /// </summary>
    private static bool TryAddTableReferenceColumns(
        ISqlTableReference tableReference,
        TSqlPreProcessContext ctx,
        ICollection<TSqlChecksumWildcardColumn> columns)
    {
        var correlationName = tableReference.GetTableAlias()?.GetName(NameFormat.Ansi)
            ?? tableReference.GetName()?.GetName(NameFormat.Ansi);
        if (string.IsNullOrEmpty(correlationName))
            return false;

        var referenceSymbol = ctx.SymbolResolver
            .GetSymbol<ITableReferenceSymbol>(correlationName);
        var symbolColumns = referenceSymbol?.TableReference?.Symbols
            .OfType<IColumnSymbol>()
            .ToList();
        if (symbolColumns is null || !symbolColumns.Any())
            return false;

        foreach (var column in symbolColumns)
        {
            var outputName = column.Name;
            var targetName = column.ColumnTargetName;
            // An empty target name falls back to the output name.
            if (string.IsNullOrEmpty(targetName))
                targetName = outputName;

            columns.Add(new TSqlChecksumWildcardColumn(
                targetName,
                TSqlChecksumFunctionSupport.ClassifyType(column.Type),
                TSqlChecksumFunctionSupport.IsTargetUnquotedColumnIdentifier(outputName)
                    && string.Equals(
                        outputName,
                        targetName,
                        StringComparison.OrdinalIgnoreCase)));
        }

        return true;
    }

    /// <summary>
    /// Resolves an argument's type through the type solver, with the resolver below supplying
    /// symbols. A subquery argument uses symbols from its own derived tables in place of the
    /// SELECT's inferred symbols.
    /// </summary>
    private static SqlSymbolType? ResolveArgumentType(
        SqlExpr argument,
        TSqlChecksumSelectFacts facts,
        TSqlPreProcessContext ctx)
    {
        var hasInferredSymbols = facts.HasInferredSymbols;
        var inferredSymbols = facts.InferredSymbols;
        if (argument is SqlSubQuery subQuery)
            hasInferredSymbols = TryGetDerivedTableSymbols(
                subQuery,
                ctx,
                out inferredSymbols);

        return TSqlTypeSolver.Instance.GetType(
            argument,
            key => ResolveArgumentSymbol(
                key,
                ctx,
                hasInferredSymbols,
                inferredSymbols));
    }

    /// <summary>
    /// Returns the resolver's symbol unless an inferred symbol exists for the key. The inferred one
    /// is used only when the resolver has none, or has a lazy column whose type is Unsupported.
    /// </summary>
    private static ISymbol? ResolveArgumentSymbol(
        ISymbolKey key,
        TSqlPreProcessContext ctx,
        bool hasInferredSymbols,
        IReadOnlyDictionary<ISymbolKey, ISymbol> inferredSymbols)
    {
        var explicitSymbol = ctx.SymbolResolver.GetSymbol(key);
        if (!hasInferredSymbols || !inferredSymbols.TryGetValue(
                key,
                out var inferredSymbol))
            return explicitSymbol;

        return explicitSymbol is null
            || (explicitSymbol is ILazyColumn column
                && TSqlChecksumFunctionSupport.ClassifyType(column.Type)
                    == TSqlChecksumArgumentKind.Unsupported)
            ? inferredSymbol
            : explicitSymbol;
    }

    /// <summary>
    /// Builds symbols for the derived tables in a subquery's FROM. Every table must be a derived
    /// SELECT that yields symbols, otherwise the result is false. Partial entries may remain in the
    /// dictionary, but the false result marks them unusable.
    /// </summary>
    private static bool TryGetDerivedTableSymbols(
        SqlSubQuery subQuery,
        TSqlPreProcessContext ctx,
        out Dictionary<ISymbolKey, ISymbol> symbols)
    {
        symbols = new Dictionary<ISymbolKey, ISymbol>();
        if (subQuery.QueryExpression is not SqlSelect select
            || select.SelectBody.FromClause is not { } from
            || from.IsError
            || !from.Tables.Any())
            return false;

        foreach (var table in from.Tables)
        {
            if (table is not SqlDerivedTableFactor derivedTable
                || derivedTable.DerivedTable is not SqlSubQuery
                {
                    QueryExpression: SqlSelect derivedSelect
                }
                || !TryAddDerivedTableSymbols(
                    derivedTable,
                    derivedSelect,
                    ctx,
                    symbols))
                return false;
        }

        return symbols.Any();
    }

    /// <summary>
    /// Adds a name symbol and an alias.name symbol for each output column of a derived SELECT. Any
    /// column without a name, with an unknown or unsupported type, or with a duplicate name fails
    /// the whole table.
    /// </summary>
    private static bool TryAddDerivedTableSymbols(
        SqlDerivedTableFactor derivedTable,
        SqlSelect derivedSelect,
        TSqlPreProcessContext ctx,
        IDictionary<ISymbolKey, ISymbol> symbols)
    {
        var correlationName = derivedTable.GetName()?.GetName(NameFormat.Ansi);
        var columns = derivedSelect.SelectBody.Columns;
        var derivedColumnNames = derivedTable
            .GetOption<SqlColumnNameList>()?.ColumnNames;
        // The && binds tighter than ||, so a column list is rejected only when it exists and its
        // length differs from the select list.
        if (string.IsNullOrEmpty(correlationName)
            || !columns.Any()
            || derivedColumnNames is not null
            && derivedColumnNames.Count != columns.Count)
            return false;

        for (var index = 0; index < columns.Count; index++)
        {
            var selectColumn = columns[index];
            var outputName = string.Empty;
            var expression = selectColumn;
            // An aliased select item supplies both the output name and the inner expression to
            // type.
            if (selectColumn is ISqlColumnAlias aliased)
            {
                outputName = aliased.GetAliasName();
                expression = aliased.GetExpression();
            }

            // A derived column list overrides any item alias, as in (SELECT x AS a) AS d(b), where
            // the column is named b.
            if (derivedColumnNames is not null)
                outputName = derivedColumnNames[index].GetName(NameFormat.Ansi);

            var type = TSqlTypeSolver.Instance.GetType(
                expression,
                key => ctx.SymbolResolver.GetSymbol(key));
            if (string.IsNullOrEmpty(outputName)
                || type is null
                || TSqlChecksumFunctionSupport.ClassifyType(type)
                    == TSqlChecksumArgumentKind.Unsupported
                || !TryAddColumnSymbol(
                    outputName,
                    outputName,
                    type,
                    symbols)
                || !TryAddColumnSymbol(
                    correlationName + "." + outputName,
                    outputName,
                    type,
                    symbols))
                return false;
        }

        return true;
    }

    /// <summary>
    /// Adds one column symbol under keyName. It returns false and does not overwrite when the key
    /// cannot be created or already exists, so callers can detect duplicate column names.
    /// </summary>
    private static bool TryAddColumnSymbol(
        string keyName,
        string columnName,
        SqlSymbolType type,
        IDictionary<ISymbolKey, ISymbol> symbols)
    {
        var key = TSqlSymbolKeyFactory.Instance.CreateKey(
            keyName);
        if (key is null || symbols.ContainsKey(key))
            return false;

        symbols.Add(
            key,
            new ColumnSymbol(
                key,
                columnName,
                type,
                ImmutableHashSet<string>.Empty,
                columnName));
        return true;
    }

    /// <summary>
    /// Strips any number of nested parentheses around a joined table.
    /// </summary>
    private static SqlTableReference GetInnermostTableReference(
        SqlTableReference tableReference)
    {
        while (tableReference is SqlParenthesizedJoinedTable parenthesized)
            tableReference = parenthesized.Element;

        return tableReference;
    }
}

/// <summary>
/// Exported through MEF under the pre-process contract. It visits every function expression and
/// acts only on checksum calls.
/// </summary>
[Export("PreProcessContract", typeof(IExtensibleAstDelegate))]
public sealed class TSqlChecksumFunctionPreprocess
    : BaseSearchAstDelegate<SqlFunctionExpr, TSqlPreProcessContext>
{
    /// <summary>
    /// Pushes each checksum call on entry. ExitNode pops it using the same test, so the stack stays
    /// balanced.
    /// </summary>
    protected override void EnterNodeLogic(
        SqlFunctionExpr node,
        TSqlPreProcessContext ctx)
    {
        if (TSqlChecksumFunctionSupport.IsChecksumFunction(node))
            ctx.ActiveChecksumFunctions.Push(node);
    }

    protected override void Visit(
        SqlFunctionExpr node,
        TSqlPreProcessContext ctx)
    {
        if (!TSqlChecksumFunctionSupport.IsChecksumFunction(node))
            return;

        // Inside an open checksum scope, the call is added to the innermost scope instead of being
        // analyzed here.
        if (ctx.ChecksumFunctionScopes.Any())
        {
            ctx.ChecksumFunctionScopes.Peek().Add(node);
            return;
        }

        // With no open scope, the call is analyzed against empty facts. A * argument then stays
        // Unsupported, and no inferred symbols are used.
        TSqlChecksumFunctionAnalyzer.Analyze(
            node,
            new TSqlChecksumSelectFacts(),
            ctx);
    }

    protected override void ExitNode(
        SqlFunctionExpr node,
        TSqlPreProcessContext ctx)
    {
        if (TSqlChecksumFunctionSupport.IsChecksumFunction(node))
            ctx.ActiveChecksumFunctions.Pop();
    }
}

/// <summary>
/// Shared results of CreateSelectFacts. The flags are kept apart from the collections because the
/// collections can be partly filled when the facts are incomplete.
/// </summary>
public sealed class TSqlChecksumSelectFacts
{
    public List<TSqlChecksumWildcardColumn> WildcardColumns { get; } = new();
    public bool HasWildcardColumns { get; set; }
    public Dictionary<ISymbolKey, ISymbol> InferredSymbols { get; } = new();
    public bool HasInferredSymbols { get; set; }
}
