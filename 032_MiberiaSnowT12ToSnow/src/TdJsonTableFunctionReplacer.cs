/*
 * Replaces a JSON_Table table operator with a derived table whose subquery reads the JSON column
 * through chained FLATTEN table functions. BeforeChildren inspects the ON subquery, expanding a
 * lone asterisk through the symbol table, and records in the local context whether its second
 * column can serve as the JSON source. NewNode then has CreateSelectStatement validate the row
 * path and that column, build a FROM clause from the path's [*] segments, and turn the colexpr
 * literal into select columns through the imported TdJsonTableColexpr. Those columns are spliced
 * in where the JSON column was. When validation records issues, the original node is returned
 * carrying the issue decorations instead.
 */
using Zenletia.Common.AST;
using Zenletia.Common.Tools.Composition;
using Miberia.AnsiSql.AST;
using Miberia.AnsiSql.SymbolTable;
using Miberia.AnsiSql.SymbolTable.Extensions;
using Miberia.AnsiSql.SymbolTable.Interfaces;
using Miberia.Common.SymbolTable.Interfaces;
using Miberia.Snow.Assessment;
using Miberia.Snow.Common;
using Miberia.Snow.Issues;
using Miberia.Snow.T12ToSnow.Json;
using Miberia.SnowFlake.Sql.Ast;
using Miberia.T12Data.Sql.Ast;
using Miberia.T12Data.SymbolTable;
using System;
using System.Collections.Generic;
using System.ComponentModel.Composition;
using System.Linq;

namespace Miberia.Snow.T12ToSnow
{
    /// <summary>
    /// Exported through MEF under the "T12-&gt;SqlSnow" contract as an IExtensibleAstDelegate, so
    /// composition discovers it rather than callers constructing it.
    /// </summary>
    [Export("T12->SqlSnow", typeof(IExtensibleAstDelegate))]
    public class TdJsonTableFunctionReplacer : TdSingleReplaceAstDelegate<TdTableOperator, SqlFromElement,
        T12ToSnowReplacerContext, TdJsonTableFunctionLocalContext>
    {
        /// <summary>
        /// Column of each FLATTEN output that the next FLATTEN in the chain reads, as in
        /// rowexpr_0.value.
        /// </summary>
        private const string VALUE = "value";
        /// <summary>
        /// Alias of the last FLATTEN in the chain; earlier ones get a numeric suffix, e.g.
        /// rowexpr_0.
        /// </summary>
        private const string ROWEXPR = "rowexpr";
        /// <summary>
        /// Prefix for aliases of created columns when the AS clause lists no column names; the
        /// column's index is appended, e.g. Column_2.
        /// </summary>
        private const string GENERICNAME = "Column_";
        private const string FLATTEN = "FLATTEN";
        private const string INPUT = "INPUT";
        /// <summary>
        /// Type name the type solver must report for the second select column to count as JSON by
        /// type alone.
        /// </summary>
        private const string JsonName = "Json";
        /// <summary>
        /// Converts the colexpr literal into select expressions; set once by the importing
        /// constructor.
        /// </summary>
        private readonly TdJsonTableColexpr TdJsonTableColexpr;

        /// <summary>
        /// AllowDefault = true lets composition succeed even when no TdJsonTableColexpr export
        /// exists, in which case the field receives null.
        /// </summary>
        [ImportingConstructor]
        internal TdJsonTableFunctionReplacer([Import(AllowDefault = true)] TdJsonTableColexpr tdJsonTableColexpr)
        {
            this.TdJsonTableColexpr = tdJsonTableColexpr;
        }

        /// <summary>
        /// Only the operator's name decides applicability, compared case-insensitively, so
        /// json_table also matches; the local context is created first so the out parameter is
        /// assigned on both paths.
        /// </summary>
        protected override bool IsApplicable(TdTableOperator node, T12ToSnowReplacerContext context,
            out TdJsonTableFunctionLocalContext localCtx)
        {
            localCtx = new TdJsonTableFunctionLocalContext();
            if (!node.Name.GetName().Equals("JSON_Table", StringComparison.OrdinalIgnoreCase))
            {
                return false;
            }

            return true;
        }

        /// <summary>
        /// Runs before the base call, so the validity flag and, for an expanded asterisk,
        /// MissingSemanticInformation are in the local context before NewNode reads them through
        /// ProcessErrorMessageList. Only these flags are kept; NewNode rebuilds the column list
        /// itself.
        /// </summary>
        protected override void BeforeChildren(TdTableOperator node, T12ToSnowReplacerContext ctx, ref TdJsonTableFunctionLocalContext localCtx)
        {
            var selectStatement = this.GetSelectStatement(node.TableOperatorOnClauseSequence.First.OnExpression.Expression);
            List<SqlExpr> selectColumnList = GetSelectColumnList(selectStatement, ctx, ref localCtx);
            var jsonColumnExpr = GetSecondColumn(selectColumnList);
            SetLocalContextIsValidSecondColumn(jsonColumnExpr, ctx, ref localCtx);
            base.BeforeChildren(node, ctx, ref localCtx);
        }

        /// <summary>
        /// Returns the node itself when CreateSelectStatement reports issues, so the decorated
        /// JSON_Table stays in the tree; otherwise returns a derived table over the rebuilt
        /// subquery, aliased with the operator's AS name.
        /// </summary>
        protected override SqlFromElement NewNode(TdTableOperator node, T12ToSnowReplacerContext ctx,
            ref TdJsonTableFunctionLocalContext localCtx)
        {
            SqlFromElement result = node;
            // The cast requires the correlation to be a TdAsClause and throws InvalidCastException
            // otherwise.
            var asClause = (TdAsClause)node.AsCorrelationName;
            var correlateNameList = GetCorrelationColumnNameList(asClause);
            // CreateSelectStatement returns true when issues were found, so the negation selects
            // the success path; it may also empty correlateNameList once the names have been
            // applied as column aliases inside the subquery.
            if (!CreateSelectStatement(node, result, ref correlateNameList, ctx, out SqlSelect selectStatement, ref localCtx))
            {
                var subQuerySfSelectJsonTable = Sql.SubQuery(selectStatement, true, true);
                var alias = new List<ISqlTableFactorOption>()
                {
                    Sql.AsCorrelationName(null, asClause.Name)
                };
                // Names remain only when they could not be placed as aliases in the select, as
                // when it holds a qualified asterisk; they then become the derived table's column
                // list, e.g. AS t(a, b, c).
                if (correlateNameList.Count > 0)
                {
                    alias.Add(Sql.ColumnNameList(Sequence.Create<SqlName, SqlComma>(correlateNameList)));
                }
                result = Sql.DerivedTableFactor(subQuerySfSelectJsonTable, alias);
            }
            return result;
        }
        /// <summary>
        /// Returns whether issues were recorded; the row path comes from the first expression of
        /// the first USING spec and the column definitions from the spec named colexpr, which
        /// First() requires to exist. On failure selectStatment stays the unmodified ON subquery.
        /// </summary>
        private bool CreateSelectStatement(TdTableOperator node, SqlFromElement result, ref List<SqlName> correlateNameList, T12ToSnowReplacerContext ctx, out SqlSelect selectStatment, ref TdJsonTableFunctionLocalContext localCtx)
        {
            selectStatment = GetSelectStatement(node.TableOperatorOnClauseSequence.First.OnExpression.Expression);
            List<SqlExpr> selectColumnList = GetSelectColumnList(selectStatment, ctx, ref localCtx);
            var jsonColumnExpression = GetSecondColumn(selectColumnList);
            var jsonPath = JsonTableFunctionUtils.GetJsonLiteral(node.UsingNameValues.Value.UsingSpecs.First.ExpressionList.First);
            // Issues are attached to result, which NewNode returns unchanged in that case.
            var issuesCollected = this.ProcessErrorMessageList(jsonPath, jsonColumnExpression, result, ctx, localCtx);

            if (!issuesCollected)
            {
                localCtx.JsonColumn = jsonColumnExpression;
                // removing $ before calling the convertion function
                jsonPath = jsonPath.Remove(0, 2);
                // Needs localCtx.JsonColumn set just above, because CreateFromClause starts its
                // FLATTEN chain from it.
                var fromClause = CreateFromClause(jsonPath, selectStatment, ref localCtx);
                var colexprExpression = JsonTableFunctionUtils.GetJsonLiteral(node.UsingNameValues.Value.UsingSpecs.Where(x => x.Name.GetName().Equals("colexpr", StringComparison.OrdinalIgnoreCase)).First().ExpressionList.First);
                var transformedJsonParseColumnList = this.TdJsonTableColexpr.TransformColexprArgumentoToExpressionList(localCtx.JsonColumn, colexprExpression, ctx, out List<Tuple<IssueName, string>> issues);
                var convertedSelectColumnSecuence = CreateSfSelectColumnSecuence(transformedJsonParseColumnList, ref correlateNameList, selectColumnList);

                // Conversion issues go on the new FROM clause rather than on result, since the
                // rewrite proceeds anyway.
                fromClause = (SqlFromClause)JsonTableFunctionUtils.AddCollectedEwisToNode(fromClause, ctx, issues);
                selectStatment = CopyJsonTableSelect(fromClause, convertedSelectColumnSecuence, selectStatment);
            }

            return issuesCollected;
        }

        /// <summary>
        /// Keeps every other clause of the input select, replacing only its column list and its
        /// FROM clause.
        /// </summary>
        private SqlSelect CopyJsonTableSelect(SqlFromClause fromClause, Sequence<SqlExpr, SqlComma> convertedSelectColumnSecuence, SqlSelect inputSelect)
        {
            var inputSelectBody = inputSelect.SelectBody;
            var selectClause = new SequenceBuilder<SqlSelectBodyClause>(inputSelectBody.SelectBodyClauses);

            // An INTO clause that comes first must stay ahead of FROM, so FROM belongs at index 1;
            // clauses [Into, From, Where] give position 1 and the From is replaced, while [Where]
            // gives 0 and FROM is inserted before it.
            var selectIndexPosition = selectClause.Count >= 1 && selectClause[0] is SqlInto ? 1 : 0;
            if (selectClause.Count > selectIndexPosition && selectClause[selectIndexPosition] is SqlFromClause)
            {
                selectClause[selectIndexPosition] = fromClause;
            }
            else
            {
                selectClause.Insert(selectIndexPosition, fromClause);
            }

            var selectBody = inputSelectBody.Copy(columns: convertedSelectColumnSecuence, selectBodyClauses: selectClause.Build());
            return inputSelect.Copy(selectBody: selectBody);
        }

        /// <summary>
        /// Both checks run even if the first fails, so one call can add both an unrecognized-path
        /// and a missing-semantic-information decoration; returns true if either was added.
        /// </summary>
        private bool ProcessErrorMessageList(string jsonPath, SqlExpr jsonColumn, SqlFromElement result, T12ToSnowReplacerContext ctx, TdJsonTableFunctionLocalContext localCtx)
        {
            var hasIssues = false;

            if (!JsonTableFunctionUtils.ValidateJsonPath(jsonPath, true))
            {
                this.EwiProcessor.AddEwiDecoration(result, ctx, IssueName.UnrecognizedJsonPath, default, jsonPath);
                hasIssues = true;
            }

            // A null column means the select had fewer than two columns; this check also ensures
            // MergeColumns can later remove index 1.
            if (jsonColumn == null || !localCtx.IsValidSecondColumn || localCtx.MissingSemanticInformation)
            {
                this.EwiProcessor.AddEwiDecoration(result, ctx, IssueName.JsonTableMissingSemanticInformation);
                hasIssues = true;
            }

            return hasIssues;
        }

        /// <summary>
        /// For rowexpr "a[*].b[*]" the list is ["a", ".b"], giving FLATTEN(INPUT =&gt; json:a) AS
        /// rowexpr_0 and then FLATTEN(INPUT =&gt; rowexpr_0.value:b) AS rowexpr. Tables already in
        /// the subquery's FROM come first, with the FLATTENs appended after them in path order.
        /// </summary>
        private SqlFromClause CreateFromClause(string rowexpr, SqlSelect selectStatement, ref TdJsonTableFunctionLocalContext localCtx)
        {
            var jsonRootList = this.GetJsonRootList(rowexpr);

            var fromClauseTableList = this.GetFromClauseTableList(selectStatement);
            // Each iteration reassigns this to the previous FLATTEN's value column, so every level
            // flattens the array produced by the one before.
            SqlExpr currentColumnToFlatten = localCtx.JsonColumn;

            for (int i = 0; i < jsonRootList.Count; i++)
            {
                // The last segment always gets the plain alias, so a single-segment path yields
                // just rowexpr.
                string asName = i == jsonRootList.Count - 1 ? ROWEXPR : $"{ROWEXPR}_{i}";
                // TrimStart removes the dot left after a [*], as in ".b".
                var tableFunction = this.CreateTableFunction(jsonRootList[i].TrimStart('.'), currentColumnToFlatten, asName);

                currentColumnToFlatten = Sql.QualifiedNameExpr(Sql.SingleNameExpr(asName), Sql.SingleNameExpr(VALUE));
                fromClauseTableList.Add(tableFunction);
            }

            return Sql.FromClause(true, Sequence.Create<SqlFromElement, SqlComma>(fromClauseTableList));
        }

        /// <summary>
        /// An empty root passes the column itself as INPUT; otherwise the root is applied to the
        /// column as a semi-structured access. The FLATTEN call is wrapped in parentheses and used
        /// as a table function with the given alias.
        /// </summary>
        private SqlFromElement CreateTableFunction(string jsonRoot, SqlExpr jsonColumn, string asName)
        {
            var asCorrelationExpr = Sql.AsCorrelationName(null, Sql.SimpleName(Sql.Ident(asName)));
            var input = jsonColumn;
            if (!string.IsNullOrEmpty(jsonRoot))
            {
                input = Sf.SemiStructuredAccessExpression(jsonColumn, Sql.SimpleName(Sql.Ident(jsonRoot)));
            }

            var argumentList = Sql.ArgumentList(new List<SqlArgumentBase>() { Sql.Argument(Sql.NamedArgument(Sql.SimpleName(Sql.Ident(INPUT)), input)) });

            List<SqlExpr> listExpre = new List<SqlExpr>
            {
                Sql.FunctionExpr(Sql.SingleNameExpr(Sql.Ident(FLATTEN)), argumentList),
            };
            var flatenTable = Sql.ParenthesizedExpr(Sequence.Create<SqlExpr, SqlComma>(listExpre));
            return Sql.TableFunctionFactor(flatenTable, TableFactorOptionEmitter.CreateSequence(asCorrelationExpr));
        }
        
        /// <summary>
        /// Created columns replace the JSON column at position 1. Without AS column names they get
        /// generic aliases; with names and no qualified asterisk each merged column is aliased by
        /// position; with a qualified asterisk the names are trimmed and left for NewNode's column
        /// list. Null created columns stay until the end so indexes line up, then are dropped.
        /// </summary>
        private Sequence<SqlExpr, SqlComma> CreateSfSelectColumnSecuence(List<SqlExpr> jsonColumunList, ref List<SqlName> correlateNameList, List<SqlExpr> selectColumnList)
        {
            var hasCorrelateNames = correlateNameList.Count >= 1;
            if (!hasCorrelateNames)
            {
                this.CorrelateCreateColumnsWithGenericNames(ref jsonColumunList);
            }

            var mergedColumnsList = this.MergeColumns(selectColumnList, jsonColumunList);
            if (hasCorrelateNames)
            {
                // Checks selectColumnList after MergeColumns has already removed its second entry.
                if (!this.CheckIfColumnsListContainsAsteriskColumn(selectColumnList))
                {
                    this.CorrelateColumns(ref mergedColumnsList, ref correlateNameList);
                }
                else
                {
                    this.RemoveUnusedCorrelateNames(ref correlateNameList, jsonColumunList);
                }
            }

            return Sequence.Create<SqlExpr, SqlComma>(TdToSnowTransformationUtilities.RemoveNullValues(mergedColumnsList));
        }

        /// <summary>
        /// Only a qualified asterisk such as t.* counts here.
        /// </summary>
        private bool CheckIfColumnsListContainsAsteriskColumn(List<SqlExpr> selectColumnList)
        {
            foreach (var column in selectColumnList)
            {
                if (column is SqlQualifiedAsterisk)
                {
                    return true;
                }
            }

            return false;
        }
        /// <summary>
        /// The index counts null entries too, so [a, null, c] becomes a AS Column_0, null, c AS
        /// Column_2.
        /// </summary>
        private void CorrelateCreateColumnsWithGenericNames(ref List<SqlExpr> createColumns)
        {
            for (int i = 0; i < createColumns.Count; i++)
            {
                if (createColumns[i] != null)
                {
                    createColumns[i] = Sql.ExprAlias(createColumns[i], Sql.AsClause(Sql.SimpleName(Sql.Ident(GENERICNAME + i.ToString()))));
                }
            }
        }

        /// <summary>
        /// Trims only when there are created columns and fewer of them than names; every other case
        /// clears the list, so no column list is emitted. Example: names [v, x, y, z] and created
        /// [p, null, r]; i = 1 is null, so the name at index 2 (y) goes, leaving [v, x, z].
        /// </summary>
        private void RemoveUnusedCorrelateNames(ref List<SqlName> correlateNameList, List<SqlExpr> jsonColumunList)
        {
            if (jsonColumunList.Count > 0 && jsonColumunList.Count < correlateNameList.Count)
            {
                //start for from the last position to the first, because once an element has been removed of the list, the process will include the element in te position n + 1 wich is not a part of the process;
                for (int i = jsonColumunList.Count - 1; i >= 0; i--)
                {
                    if (jsonColumunList[i] == null)
                    {
                        // the +1 is added assuming that the  vaue column is always present in the list
                        correlateNameList.RemoveAt(i + 1);
                    }
                }
            }
            else
            {
                correlateNameList.Clear();
            }
        }

        /// <summary>
        /// Aliases are applied only when the merged list and the names have equal length, replacing
        /// any existing alias; [id, p, q] with names [a, b, c] gives id AS a, p AS b, q AS c. The
        /// list is cleared in every case, so NewNode adds no column list and mismatched names are
        /// dropped.
        /// </summary>
        private void CorrelateColumns(ref List<SqlExpr> mergedColumnsList, ref List<SqlName> correlateNameList)
        {
            if (mergedColumnsList.Count == correlateNameList.Count)
            {
                for (int i = 0; i < mergedColumnsList.Count; i++)
                {
                    var item = mergedColumnsList[i];
                    if (item != null)
                    {
                        var exprToReplace = item;
                        mergedColumnsList[i] = Sql.ExprAlias(RemoveRenameOfColumn(exprToReplace), Sql.AsClause(correlateNameList[i]));
                    }
                }
            }

            correlateNameList.Clear();
        }

        /// <summary>
        /// Mutates selectColumnList by removing its second entry, the JSON column; [id, json, name]
        /// with created [p, q] gives [id, p, q, name]. Needs at least two columns, which
        /// ProcessErrorMessageList ensures by flagging a null JSON column.
        /// </summary>
        private List<SqlExpr> MergeColumns(List<SqlExpr> selectColumnList, List<SqlExpr> createdColumns)
        {
            List<SqlExpr> converteSelectColumnSecuence = new List<SqlExpr>();
            selectColumnList.RemoveAt(1);

            foreach (SqlExpr column in selectColumnList)
            {
                converteSelectColumnSecuence.Add(column);
            }

            converteSelectColumnSecuence.InsertRange(1, createdColumns);
            return converteSelectColumnSecuence;
        }

        /// <summary>
        /// Strips one level of alias so the bare expression is used, both for re-aliasing and as
        /// the JSON column.
        /// </summary>
        private SqlExpr RemoveRenameOfColumn(SqlExpr column)
        {
            if (column is SqlExprAlias columnWithNameChanged)
            {
                column = columnWithNameChanged.Expr;
            }

            return column;
        }
        /// <summary>
        /// ToList gives a new list, so appending FLATTEN tables leaves the original FROM sequence
        /// as it was.
        /// </summary>
        private List<SqlFromElement> GetFromClauseTableList(SqlSelect selectStatement)
        {
            return selectStatement.SelectBody.FromClause?.Tables.ToList() ?? new List<SqlFromElement>();
        }

        /// <summary>
        /// The JSON input is taken from the subquery's second select column; null when it has fewer
        /// than two.
        /// </summary>
        private SqlExpr GetSecondColumn(List<SqlExpr> selectColumnList)
        {
            if (selectColumnList.Count >= 2)
                return this.RemoveRenameOfColumn(selectColumnList[1]);

            return null;
        }

        /// <summary>
        /// A single or qualified name is accepted even without a resolved type; any other
        /// expression must resolve to a type named Json.
        /// </summary>
        private void SetLocalContextIsValidSecondColumn(SqlExpr jsonColumnExpr, T12ToSnowReplacerContext ctx, ref TdJsonTableFunctionLocalContext localCtx)
        {
            var type = TdTypeSolver.Instance.GetType(jsonColumnExpr, key => ctx.SymbolResolver.GetSymbol(key));
            var result = type?.Name == JsonName || (jsonColumnExpr is SqlSingleNameExpr || jsonColumnExpr is SqlQualifiedNameExpr);
            localCtx.IsValidSecondColumn = result;
        }

        /// <summary>
        /// Empty list when the AS clause has no column name list.
        /// </summary>
        private List<SqlName> GetCorrelationColumnNameList(TdAsClause asClause)
        {
            List<SqlName> columnNamesList = new List<SqlName>();
            if (asClause.ColumnNameList.HasValue)
            {
                var result = asClause.ColumnNameList.Value;
                if (result != null)
                {
                    columnNamesList = result.ColumnNames.ToList();
                }
            }

            return columnNamesList;
        }

        /// <summary>
        /// A lone asterisk is replaced by the column names of each FROM table from the symbol
        /// table, so position 1 refers to a real column; any other column list is copied as
        /// written.
        /// </summary>
        private List<SqlExpr> GetSelectColumnList(SqlSelect selectStatement, T12ToSnowReplacerContext context, ref TdJsonTableFunctionLocalContext localContext)
        {
            var selectColumns = selectStatement.SelectBody.Columns;
            if (selectColumns.Count == 1 && selectColumns.First is ISqlSelectAllColumns asteriks && asteriks.HasAsterisk)
            {
                var fromTabels = selectStatement.SelectBody.FromClause.Tables;
                return GetColumnList(fromTabels, context, ref localContext);
            }
            return selectColumns.ToList();
        }

        /// <summary>
        /// Both casts throw InvalidCastException unless the ON expression is a subquery whose query
        /// is a select.
        /// </summary>
        private SqlSelect GetSelectStatement(SqlExpr expr)
        {
            var subQuery = (SqlSubQuery)expr;
            return (SqlSelect)subQuery.QueryExpression;
        }

        /// <summary>
        /// Splitting on "[*]" leaves an empty last element when the path ends with [*], and that
        /// element is removed; "items[*]" gives ["items"], while "a.b" gives ["a.b"].
        /// </summary>
        private List<string> GetJsonRootList(string jsonPath)
        {
            List<string> element = new List<string>(jsonPath.Split(new string[] { "[*]" }, StringSplitOptions.None));
            if (string.IsNullOrEmpty(element[element.Count - 1])) // remove  last because is generated by the [*] and we dont neen it
            {
                element.RemoveAt(element.Count - 1);
            }

            return element;
        }

        /// <summary>
        /// Stops at the first table without a table symbol and sets MissingSemanticInformation,
        /// which later makes ProcessErrorMessageList flag the node; columns gathered before that
        /// point are still returned.
        /// </summary>
        private List<SqlExpr> GetColumnList(IEnumerable<SqlFromElement> fromElements, T12ToSnowReplacerContext context, ref TdJsonTableFunctionLocalContext localContext)
        {
            List<SqlExpr> columnNames = new List<SqlExpr>();
            foreach (var fromElement in fromElements)
            {
                var hasSymbol = this.TryGetColumnNamesFromSymbol(fromElement, context, ref columnNames);
                if (!hasSymbol)
                {
                    localContext.MissingSemanticInformation = true;
                    break;
                }
            }

            return columnNames;
        }
        
        /// <summary>
        /// Adds only ColumnSymbol members, in symbol order, as single-name expressions; returns
        /// false when no table symbol is found for the element's name.
        /// </summary>
        private bool TryGetColumnNamesFromSymbol(SqlFromElement fromElement, T12ToSnowReplacerContext context, ref List<SqlExpr> columnNames)
        {
            var currentTable = (fromElement as SqlTableOrQueryFactor)?.TableOrQuery.GetName();
            var symbol = context.SymbolResolver.GetSymbol<ITableSymbol>(currentTable);

            if (symbol == null)
            {
                return false;
            }

            foreach (var s in symbol.Symbols)
            {
                if (s is ColumnSymbol columnSymbol)
                {
                    columnNames.Add(Sql.SingleNameExpr(columnSymbol.Name));
                }
            }

            return true;
        }
    }

}
