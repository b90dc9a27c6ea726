/*
 * Decides whether an Oracle PIVOT with several aggregates fits a narrow shape, and if so records
 * on the pivot node its grouping columns, its output column names and which aggregates are
 * COUNT(*). It first works out the column names of the pivot's source. These come from a nested
 * pivot's own output, a subquery's select list, a CTE's column list or query, or the symbol table,
 * and the rule gives up on any source it cannot name plainly. The pivot must then have one FOR
 * column, literal IN items and supported aggregates over input columns. Whenever a check fails,
 * Visit records nothing for the node.
 */
using Zenletia.Common.AST;
using Zenletia.Common.Tools;
using Zenletia.Common.Tools.Composition;
using Zenletia.JavaScript.AST;
using Miberia.AnsiSql.AST;
using Miberia.AnsiSql.SymbolTable;
using Miberia.AnsiSql.SymbolTable.Interfaces;
using Miberia.Common.SymbolTable.Interfaces;
using Miberia.Ora.Sql.Ast;
using LiteralKind = Miberia.AnsiSql.AST.LiteralKind;
using Miberia.Snow.Common;
using Miberia.Snow.OraToSnow;
using System.ComponentModel.Composition;

namespace Miberia.Snow.OraToSnow.PreProcessRules
{
    [Export("PreProcessContract", typeof(IExtensibleAstDelegate))]
    public class OraPivotMultiAggregatePreProcess : BaseSearchAstDelegate<SqlPivotUnpivotTableReference, OraPreprocessContext>
    {
        /// <summary>
        /// Aggregates accepted by TryAnalyzeAggregate, matched case-insensitively; any other
        /// function name makes the whole pivot be skipped.
        /// </summary>
        private static readonly HashSet<string> SupportedAggregateFunctions =
            new HashSet<string>(StringComparer.OrdinalIgnoreCase) {
                "AVG",
                "COUNT",
                "MAX",
                "MIN",
                "SUM"
            };
        /// <summary>
        /// Single-aggregate pivots and UNPIVOT nodes never reach Visit; only a PIVOT whose
        /// aggregate list has two or more entries does.
        /// </summary>
        protected override bool IsApplicable(SqlPivotUnpivotTableReference node, OraPreprocessContext ctx)
        {
            return node.PivotUnpivot is SqlPivotOperation pivot
                && pivot.AggregateFunctionList is not null
                && pivot.AggregateFunctionList.Count > 1;
        }

        protected override void Visit(SqlPivotUnpivotTableReference node, OraPreprocessContext ctx)
        {
            // Each stage must succeed in turn: the source's column names are needed to split them
            // into consumed and grouping columns, so a source that cannot be named stops the rule
            // here.
            if (node.PivotUnpivot is not SqlPivotOperation pivot
                || !TryGetInputColumns(node.TableReference, ctx, out var inputColumns)
                || !TryAnalyzePivot(pivot, inputColumns, out var groupingColumns, out var outputAliases, out var countStarFlags, out _))
            {
                return;
            }

            // The decorations are keyed by node and ctx.ItemInstance, and Visit writes all three
            // or none of them.
            OraDecorations.SetPivotMultiAggregateGroupingColumns(node, ctx.ItemInstance, groupingColumns);
            OraDecorations.SetPivotMultiAggregateOutputAliases(node, ctx.ItemInstance, outputAliases);
            OraDecorations.SetPivotMultiAggregateCountStarFlags(node, ctx.ItemInstance, countStarFlags);
        }

        /// <summary>
        /// The first case whose guard succeeds wins; a source that matches no case yields an empty
        /// list and false.
        /// </summary>
        private static bool TryGetInputColumns(
            SqlTableReference tableReference,
            OraPreprocessContext ctx,
            out List<string> columns)
        {
            switch (tableReference)
            {
                // A pivot fed by another pivot sees that inner pivot's output, found by analysing
                // it recursively: its grouping columns followed by its generated aliases.
                case SqlPivotUnpivotTableReference nestedPivot
                    when nestedPivot.PivotUnpivot is SqlPivotOperation nestedOperation
                        && TryGetInputColumns(nestedPivot.TableReference, ctx, out var nestedInputColumns)
                        && TryAnalyzePivot(nestedOperation, nestedInputColumns, out _, out _, out _, out var nestedOutputColumns):
                    columns = nestedOutputColumns;
                    return true;

                // A derived table carrying a column name list is skipped; otherwise its names come
                // from the subquery's select list.
                case SqlDerivedTableFactor derived
                    when derived.DerivedTable is SqlSubQuery subquery
                        && !derived.HasOptionType<SqlColumnNameList>()
                        && TryGetQueryColumns(subquery.QueryExpression, out var derivedColumns):
                    columns = derivedColumns;
                    return true;

                case ISqlSingleTableReference singleTable when TryGetNamedTableColumns(singleTable, ctx, out var namedTableColumns):
                    columns = namedTableColumns;
                    return true;
            }

            columns = new List<string>();
            return false;
        }

        /// <summary>
        /// Reads columns for a table or CTE named by an unqualified name; a quoted or dotted name
        /// is refused outright.
        /// </summary>
        private static bool TryGetNamedTableColumns(
            ISqlSingleTableReference tableReference,
            OraPreprocessContext ctx,
            out List<string> columns)
        {
            var qualifiedName = tableReference.GetBaseTableName().GetName(NameFormat.AST);
            var rawName = tableReference.GetBaseTableName().GetName(NameFormat.Name);
            if (!IsPlainIdentifier(rawName))
            {
                columns = new List<string>();
                return false;
            }

            // A CTE in scope takes precedence over a catalog table of the same name.
            if (TryGetCteColumns(rawName, ctx, out columns, out var cteWasFound))
            {
                return HasUnambiguousPlainColumns(columns);
            }

            // A CTE that matched but whose columns could not be listed must not fall through to
            // the symbol table, which could return a different table's columns.
            if (cteWasFound)
            {
                return false;
            }

            // Tries the AST-form name first and then the bare name; a missing resolver gives null
            // and so false.
            var table = ctx.SymbolResolver?.GetSymbol<ITableReferenceSymbol>(qualifiedName)
                ?? ctx.SymbolResolver?.GetSymbol<ITableReferenceSymbol>(rawName);
            if (table is null)
            {
                columns = new List<string>();
                return false;
            }

            // Catalog column names are accepted only if every one is plain and no two differ only
            // by case.
            columns = table.Symbols.OfType<IColumnSymbol>()
                .Select(column => column.Name)
                .ToList();
            return HasUnambiguousPlainColumns(columns);
        }

        /// <summary>
        /// Walks outward through the parent nodes and uses the first WITH clause that defines a CTE
        /// of this name, compared case-insensitively. cteWasFound tells the caller that a match
        /// existed even when false is returned.
        /// </summary>
        private static bool TryGetCteColumns(
            string tableName,
            OraPreprocessContext ctx,
            out List<string> columns,
            out bool cteWasFound)
        {
            cteWasFound = false;
            foreach (var parent in ctx.GetParents())
            {
                if (parent is not SqlWithCte withCte)
                {
                    continue;
                }

                foreach (var commonTable in withCte.CTEs.OfType<SqlCommonTableExpression>())
                {
                    if (!string.Equals(commonTable.QueryName.GetName(NameFormat.Name), tableName, StringComparison.OrdinalIgnoreCase))
                    {
                        continue;
                    }

                    cteWasFound = true;
                    // An explicit CTE column list overrides the names in the CTE's query.
                    if (commonTable.WithColumnNameList.HasValue)
                    {
                        columns = commonTable.WithColumnNameList.Value.ColumnNames
                            .Select(column => column.GetName(NameFormat.Name))
                            .ToList();
                        return true;
                    }

                    if (TryGetQueryColumns(commonTable.Query, out columns))
                    {
                        return true;
                    }

                    // The search stops at the first matching CTE even on failure, so an outer CTE
                    // with the same name is never consulted.
                    columns = new List<string>();
                    return false;
                }
            }

            columns = new List<string>();
            return false;
        }

        /// <summary>
        /// A set operation takes its column names from its left branch, so SELECT a, b ... UNION
        /// SELECT c, d yields a and b.
        /// </summary>
        private static bool TryGetQueryColumns(ICompound query, out List<string> columns)
        {
            switch (query)
            {
                case SqlSelect select:
                    return TryGetSelectColumns(select.SelectBody, out columns);

                case SqlSetOperation setOperation when setOperation.Left is not null:
                    return TryGetQueryColumns(setOperation.Left, out columns);

                case SqlWithCte withCte when withCte.Statement is not null:
                    return TryGetQueryColumns(withCte.Statement, out columns);
            }

            columns = new List<string>();
            return false;
        }

        /// <summary>
        /// Every select item must be an aliased expression or a bare column name; a single unnamed
        /// expression or a star makes the whole list unusable.
        /// </summary>
        private static bool TryGetSelectColumns(SqlSelectBody selectBody, out List<string> columns)
        {
            columns = new List<string>();
            foreach (var column in selectBody.Columns)
            {
                string? outputName = column switch
                {
                    SqlExprAlias alias when alias.Alias.HasValue => alias.Alias.Value.Name.GetName(NameFormat.Name),
                    SqlSingleNameExpr singleName => singleName.GetName(NameFormat.Name),
                    _ => null
                };
                // IsPlainIdentifier treats null as not plain but accepts "*", hence the separate
                // star check.
                if (!IsPlainIdentifier(outputName) || outputName == "*")
                {
                    columns = new List<string>();
                    return false;
                }

                columns.Add(outputName);
            }

            return HasUnambiguousPlainColumns(columns);
        }

        /// <summary>
        /// The lists are meaningful only when true is returned; on a false return they may be
        /// partly filled, and callers ignore them.
        /// </summary>
        private static bool TryAnalyzePivot(
            SqlPivotOperation pivot,
            List<string> inputColumns,
            out List<string> groupingColumns,
            out List<string> outputAliases,
            out List<bool> countStarFlags,
            out List<string> outputColumns)
        {
            groupingColumns = new List<string>();
            outputAliases = new List<string>();
            countStarFlags = new List<bool>();
            outputColumns = new List<string>();
            // Any of these shapes is refused: no aggregates, a WithAggregateFunctionList, a
            // multi-column FOR, a FOR column absent from the input, a subquery or non-literal IN
            // list, a derived column list, a quoted or dotted pivot alias, or an XML pivot.
            if (pivot.AggregateFunctionList.Count == 0
                || pivot.WithAggregateFunctionList.HasValue
                || pivot.For.Columns is not SqlPivotSingleColumn pivotColumn
                || !TryFindInputColumn(pivotColumn.Column.GetName(NameFormat.Name), inputColumns, out var pivotColumnName)
                || !TryGetInItems(pivot, out var inItems)
                || pivot.DerivedColumnList.HasValue
                || (pivot.AsDerivedTableName.HasValue && GetPlainAlias(pivot.AsDerivedTableName) is null)
                || (pivot is OraPivotOperation oraPivot && oraPivot.Xml.HasValue))
            {
                return false;
            }

            // Consumed columns are the FOR column plus every column an aggregate reads; none of
            // them appears in the pivot output.
            var consumedColumns = new HashSet<string>(StringComparer.OrdinalIgnoreCase) { pivotColumnName };
            foreach (var aggregate in pivot.AggregateFunctionList)
            {
                if (!TryAnalyzeAggregate(aggregate, inputColumns, out var referencedColumns, out var countStar))
                {
                    return false;
                }

                consumedColumns.UnionWith(referencedColumns);
                // One flag per aggregate, in the aggregate list's order.
                countStarFlags.Add(countStar);
            }

            // Every input column that is not consumed becomes an implicit grouping column, kept in
            // input order. Example: inputs dept, job, sal with FOR job and SUM(sal) leave dept as
            // the only grouping column.
            groupingColumns = inputColumns.Where(column => !consumedColumns.Contains(column)).ToList();
            // Aliases are produced IN-item-major: IN (1 AS a, 2 AS b) with aggregates aliased s
            // and c gives a_s, a_c, b_s, b_c.
            foreach (var inItem in inItems)
            {
                foreach (var aggregate in pivot.AggregateFunctionList)
                {
                    if (!TryGetOutputAlias(inItem, aggregate, out var outputAlias))
                    {
                        return false;
                    }

                    outputAliases.Add(outputAlias);
                }
            }

            outputColumns.AddRange(groupingColumns);
            outputColumns.AddRange(outputAliases);
            // Fails when any output name repeats another, compared case-insensitively. For
            // example, two aggregates without aliases under the same IN alias both produce that IN
            // alias.
            return outputAliases.Count > 0 && HasUnambiguousOutputColumns(outputColumns);
        }

        /// <summary>
        /// Only an explicit IN list qualifies, not a subquery, and every entry must be a literal;
        /// an empty list fails.
        /// </summary>
        private static bool TryGetInItems(SqlPivotOperation pivot, out List<SqlPivotInItem> inItems)
        {
            inItems = new List<SqlPivotInItem>();
            var itemsOrSubquery = pivot.For.InClause.ItemsOrSubquery;
            if (!itemsOrSubquery.HasValue1)
            {
                return false;
            }

            foreach (var item in itemsOrSubquery.Value1.Items)
            {
                if (item is not SqlPivotInItem pivotItem || pivotItem.Expr is not SqlLiteralExpr)
                {
                    inItems = new List<SqlPivotInItem>();
                    return false;
                }

                inItems.Add(pivotItem);
            }

            return inItems.Count > 0;
        }

        /// <summary>
        /// Accepts a supported aggregate whose argument is either * (COUNT only) or an expression
        /// over known input columns.
        /// </summary>
        private static bool TryAnalyzeAggregate(
            SqlAggregateExpressionAs aggregate,
            List<string> inputColumns,
            out HashSet<string> referencedColumns,
            out bool countStar)
        {
            referencedColumns = new HashSet<string>(StringComparer.OrdinalIgnoreCase);
            countStar = false;
            if (!TryGetAggregateFunctionAndArgument(aggregate, out var functionName, out var argument)
                || !SupportedAggregateFunctions.Contains(functionName))
            {
                return false;
            }

            // SUM(*) and the like are refused here: both countStar and the result are true only
            // for COUNT(*).
            if (IsAsterisk(argument))
            {
                countStar = string.Equals(functionName, "COUNT", StringComparison.OrdinalIgnoreCase);
                return countStar;
            }

            return TryCollectReferencedColumns(argument, inputColumns, referencedColumns);
        }

        /// <summary>
        /// The aggregate is either a plain function call (Value1) or a general set function
        /// (Value2). The name comes from the node name or from the keyword or operation text.
        /// </summary>
        private static bool TryGetAggregateFunctionAndArgument(
            SqlAggregateExpressionAs aggregate,
            out string functionName,
            out SqlExpr argument)
        {
            if (aggregate.Function.HasValue1)
            {
                var function = aggregate.Function.Value1;
                // Composite function syntax, or any argument count other than one, is refused;
                // argument is still assigned because out parameters must be.
                if (function is SqlCompositeFunction || function.ArgumentList.Arguments.Count != 1
                    || !TryGetFunctionArgument(function.ArgumentList.Arguments[0], out argument))
                {
                    functionName = string.Empty;
                    argument = function.Name;
                    return false;
                }

                functionName = function.GetNodeName();
                return true;
            }

            var generalFunction = aggregate.Function.Value2;
            switch (generalFunction)
            {
                // An Oracle set function with an OVER clause is analytic rather than a grouping
                // aggregate, so it is refused.
                case OraGeneralSetFunction oraFunction when oraFunction.OverAnalyticClause.HasValue:
                    functionName = string.Empty;
                    argument = generalFunction.ValueExpression;
                    return false;

                case OraGeneralSetFunction oraFunction:
                    functionName = oraFunction.Keyword.Text;
                    break;

                case SqlGeneralSetFunctionAnsi ansiFunction:
                    functionName = ansiFunction.ComputationalOperation.Text;
                    break;

                // An unrecognised kind leaves the name empty, which makes the method return false.
                default:
                    functionName = string.Empty;
                    break;
            }

            argument = generalFunction.ValueExpression;
            return !string.IsNullOrEmpty(functionName);
        }

        /// <summary>
        /// Unwraps a plain argument, or one prefixed by a single set quantifier such as DISTINCT
        /// with nothing after it.
        /// </summary>
        private static bool TryGetFunctionArgument(SqlArgumentBase argumentBase, out SqlExpr argument)
        {
            if (argumentBase is SqlArgument plainArgument)
            {
                argument = plainArgument.Expr;
                return true;
            }

            if (argumentBase is SqlCompositeArgument composite
                && composite.PreArguments?.Count == 1
                && composite.PostArguments?.Count == 0
                && composite.Argument.HasValue
                && composite.PreArguments.First is SqlSetQuantifier
                && composite.Argument.Value is SqlArgument quantifiedArgument)
            {
                argument = quantifiedArgument.Expr;
                return true;
            }

            // On failure the out value is a bare * name, which the only caller overwrites.
            argument = SqlEmit.Instance.SingleNameExpr((SqlIdent)"*");
            return false;
        }

        /// <summary>
        /// Allowed arguments are input columns, literals, divisions of allowed parts and
        /// single-item parentheses, e.g. (sal / 12). Each matched column is recorded with the
        /// input's spelling, and anything else, including null or an unknown name, gives false.
        /// </summary>
        private static bool TryCollectReferencedColumns(
            SqlExpr? expression,
            List<string> inputColumns,
            HashSet<string> referencedColumns)
        {
            switch (expression)
            {
                case SqlSingleNameExpr name:
                    if (!TryFindInputColumn(name.GetName(NameFormat.Name), inputColumns, out var referencedColumn))
                    {
                        break;
                    }

                    referencedColumns.Add(referencedColumn);
                    return true;

                case SqlDiv division:
                    return TryCollectReferencedColumns(division.Left, inputColumns, referencedColumns)
                        && TryCollectReferencedColumns(division.Right, inputColumns, referencedColumns);

                case SqlParenthesizedExpr { Expr.Count: 1 } parenthesized:
                    return TryCollectReferencedColumns(parenthesized.Expr.First, inputColumns, referencedColumns);

                case SqlLiteralExpr:
                    return true;
            }

            return false;
        }

        /// <summary>
        /// Builds one output column name for an IN item and aggregate pair; a quoted or dotted
        /// alias on either side fails.
        /// </summary>
        private static bool TryGetOutputAlias(
            SqlPivotInItem inItem,
            SqlAggregateExpressionAs aggregate,
            out string alias)
        {
            var inAlias = GetPlainAlias(inItem.Aas);
            var aggregateAlias = GetPlainAlias(aggregate.Aas);
            if (inItem.Aas.HasValue && inAlias is null
                || aggregate.Aas.HasValue && aggregateAlias is null)
            {
                alias = string.Empty;
                return false;
            }

            // With an IN alias the name is that alias, or that alias joined to the aggregate
            // alias: IN (10 AS d10) with SUM(sal) AS total gives d10_total.
            if (inAlias is not null)
            {
                alias = aggregateAlias is null ? inAlias : inAlias + "_" + aggregateAlias;
                return true;
            }

            // Without an IN alias, both an aggregate alias and a number or string literal are
            // required.
            if (aggregateAlias is null || inItem.Expr is not SqlLiteralExpr literal
                || literal.Literal?.Kind is not (LiteralKind.NumberLiteral or LiteralKind.String or LiteralKind.NlString))
            {
                alias = string.Empty;
                return false;
            }

            // The literal text and upper-cased aggregate alias are joined and wrapped in double
            // quotes, with inner quotes doubled; literal 10 and alias total give "10_TOTAL".
            var unquotedIdentifier = (literal.Literal.Text + "_" + aggregateAlias.ToUpperInvariant())
                .Replace("\"", "\"\"");
            alias = "\"" + unquotedIdentifier + "\"";
            return true;
        }

        /// <summary>
        /// Returns the alias text only when it is present and plain; callers tell an absent alias
        /// from an unusable one by checking HasValue.
        /// </summary>
        private static string? GetPlainAlias(Option<SqlAsClause> asClause)
        {
            if (!asClause.HasValue)
            {
                return null;
            }

            var alias = asClause.Value.Name.GetName(NameFormat.Name);
            return IsPlainIdentifier(alias) ? alias : null;
        }

        /// <summary>
        /// A case-insensitive match that returns the input list's own spelling, so the recorded
        /// names follow the source; no match gives an empty string and false.
        /// </summary>
        private static bool TryFindInputColumn(
            string candidate,
            List<string> inputColumns,
            out string inputColumn)
        {
            inputColumn = inputColumns.FirstOrDefault(column => string.Equals(column, candidate, StringComparison.OrdinalIgnoreCase)) ?? string.Empty;
            return !string.IsNullOrEmpty(inputColumn);
        }

        /// <summary>
        /// A column list must be non-empty and plain, with no case-insensitive duplicates.
        /// </summary>
        private static bool HasUnambiguousPlainColumns(List<string> columns)
        {
            return columns.Count > 0
                && columns.All(IsPlainIdentifier)
                && columns.Distinct(StringComparer.OrdinalIgnoreCase).Count() == columns.Count;
        }

        /// <summary>
        /// No plainness check here, since generated aliases may be quoted.
        /// </summary>
        private static bool HasUnambiguousOutputColumns(List<string> columns)
        {
            return columns.Distinct(StringComparer.OrdinalIgnoreCase).Count() == columns.Count;
        }

        /// <summary>
        /// Plain means non-empty, not starting with a double quote and free of dots; null counts as
        /// not plain.
        /// </summary>
        private static bool IsPlainIdentifier(string name)
        {
            return !string.IsNullOrEmpty(name) && !name.StartsWith("\"", StringComparison.Ordinal) && !name.Contains(".", StringComparison.Ordinal);
        }

        private static bool IsAsterisk(SqlExpr expression)
        {
            return expression is SqlSingleNameExpr name
                && string.Equals(name.GetName(NameFormat.Name), "*", StringComparison.Ordinal);
        }
    }
}
