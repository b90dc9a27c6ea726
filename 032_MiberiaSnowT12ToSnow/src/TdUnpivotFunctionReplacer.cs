/*
 * Replaces a table operator named TD_UNPIVOT with a derived table whose SELECT reads from a chain
 * of UNPIVOT clauses, one per value column. IsApplicable parses the operator's USING specs into a
 * TdUnpivotLocalContext. That context is passed by reference through the builders and carries the
 * column groups, aliases, generated names and an unpivot counter. NewNode picks a builder by the
 * shape of the first ON expression, a table name or a subquery. Each builder creates the unpivots
 * before the WHERE clause, because the counter that WHERE depends on is filled only then.
 * Operators whose specs cannot be read are kept and tagged with an unsupported-function issue
 * instead.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.Composition;
using System.Linq;
using Zenletia.Common.AST;
using Zenletia.Common.Tools;
using Zenletia.Common.Tools.Composition;
using Miberia.AnsiSql.AST;
using Miberia.AnsiSql.SymbolTable;
using Miberia.AnsiSql.SymbolTable.Extensions;
using Miberia.Common.SymbolTable;
using Miberia.Snow.Assessment;
using Miberia.Snow.Common;
using Miberia.Snow.Issues;
using Miberia.SnowFlake.Sql.Ast;
using Miberia.T12Data.Sql.Ast;

namespace Miberia.Snow.T12ToSnow
{
    /// <summary>
    /// Exported under the "T12-&gt;SqlSnow" contract name with the IExtensibleAstDelegate type, so
    /// MEF imports of that contract receive an instance.
    /// </summary>
    [Export("T12->SqlSnow", typeof(IExtensibleAstDelegate))]
    public class TdUnpivotFunctionReplacer
        : TdSingleReplaceAstDelegate<TdTableOperator, SqlFromElement, T12ToSnowReplacerContext, TdUnpivotLocalContext>
    {
        /// <summary>
        /// Extra text attached to the issues raised for INCLUDE_NULLS and for operators left
        /// unconverted.
        /// </summary>
        const string INCLUDE_NULLS = "INCLUDE NULLS";
        const string UNPIVOT_FUNCTION = "UNPIVOT FUNCTION";

        /// <summary>
        /// USING spec names read by TryInitializeLocalContext and matched ignoring case;
        /// UNPIVOT_COLUMN, COLUMN_LIST and VALUE_COLUMNS are required, COLUMN_ALIAS_LIST is
        /// optional.
        /// </summary>
        const string UNPIVOT_COLUMN_SPEC = "UNPIVOT_COLUMN";
        const string COLUMN_LIST_SPEC = "COLUMN_LIST";
        const string COLUMN_ALIAS_LIST_SPEC = "COLUMN_ALIAS_LIST";
        const string VALUE_COLUMNS_SPEC = "VALUE_COLUMNS";
        /// <summary>
        /// Compared, ignoring case and after stripping single quotes, with the INCLUDE_NULLS spec
        /// value.
        /// </summary>
        const string YES_VALUE = "Yes";

        protected override void BeforeChildren(TdTableOperator node, T12ToSnowReplacerContext ctx, ref TdUnpivotLocalContext localCtx)
        {
            // The operator's subtree is not visited separately, because NewNode rebuilds the whole
            // operator from its ON clause and USING specs.
            ctx.Visitor.SkipChildren();
            base.BeforeChildren(node, ctx, ref localCtx);
        }

        protected override bool IsApplicable(TdTableOperator node, T12ToSnowReplacerContext context, out TdUnpivotLocalContext localCtx)
        {
            // Assigned first so that the out parameter is set on the early return for other
            // operator names.
            localCtx = default;

            // Only operators named TD_UNPIVOT, in any letter case, are handled; all others are
            // left to other delegates.
            if (!node.Name.GetName().Equals("TD_UNPIVOT",
                    StringComparison.OrdinalIgnoreCase))
            {
                return false;
            }

            // When the USING specs cannot be read, the context is reset and flagged rather than
            // rejected, so NewNode still runs and attaches an issue to the kept node.
            if (!TryInitializeLocalContext(node, out localCtx))
            {
                localCtx = default(TdUnpivotLocalContext);
                localCtx.LeaveUnchanged = true;
            }

            return true;
        }

        protected override SqlFromElement NewNode(TdTableOperator node, T12ToSnowReplacerContext ctx,
            ref TdUnpivotLocalContext localCtx)
        {
            // Set only when TryInitializeLocalContext failed; in that case the context holds no
            // column data and must not be used.
            if (localCtx.LeaveUnchanged)
            {
                return LeaveForReview(node, ctx);
            }

            SqlFromElement result;
            SqlSubQuery selectQuery;

            // Only the first ON clause is read, so at least one is expected to exist.
            SqlExpr onExpression = node.TableOperatorOnClauseSequence[0].OnExpression.Expression;

            // A plain table name is unpivoted directly, with its columns taken from the symbol
            // table.
            if (onExpression is ISqlName sqlFactor)
            {
                selectQuery = Sql.SubQuery(BuildSelectFromTableReference(sqlFactor, ref localCtx, ctx), true, true);
            }
            else
            {
                // Any ON expression that is not a name is handled as a subquery.
                var subQuery = (SqlSubQuery)onExpression;
                // Only a plain SELECT can be rebuilt here, because its select list and FROM clause
                // are read below; other query expressions are kept unchanged and flagged.
                if (subQuery.QueryExpression is not SqlSelect)
                {
                    return LeaveForReview(node, ctx);
                }

                selectQuery = Sql.SubQuery(
                    BuildSelectFromOnExpressionSelect(subQuery, ref localCtx, ctx), true, true);
            }

            // The derived table takes over the operator's correlation name, so outer references to
            // that alias still resolve.
            var asClause = Sql.AsCorrelationName(null, node.AsCorrelationName.Name);

            result = Sql.DerivedTableFactor(selectQuery,
                TableFactorOptionEmitter.CreateSequence(new ISqlTableFactorOption[] { asClause }));

            // Issues are attached only after the builders have run, because they set
            // SemanticInformationNotFound while reading columns.
            AddNecessaryIssues(ref result, node, ctx, localCtx.SemanticInformationNotFound);

            return result;
        }

        void AddNecessaryIssues(ref SqlFromElement result, TdTableOperator node,
              T12ToSnowReplacerContext context, bool semanticInformationNotFound)
        {
            // UsingNameValues has a value here, because the context was initialised successfully,
            // and that requires it.
            var usingNameValues = node.UsingNameValues;
            if (usingNameValues.Value.UsingSpecs.Any(x => x.Name.GetName() == "INCLUDE_NULLS"))
            {
                usingNameValues = node.UsingNameValues;
                // The spec name is matched here with exact case; its first expression is read as a
                // literal, so 'yes' or 'YES' triggers the issue.
                if (((SqlLiteralExpr)usingNameValues.Value.UsingSpecs.First(x => x.Name.GetName() == "INCLUDE_NULLS").ExpressionList.First.GetExpr()).Literal
                    .Text.Trim('\'').Equals(YES_VALUE, StringComparison.OrdinalIgnoreCase))
                {
                    EwiProcessor.AddEwiDecoration(result, context, IssueName.TdUnpivotWithNullsNotSupported, CommentPos.Above, INCLUDE_NULLS);
                }
            }

            // Set when a table's symbol or a FROM element's columns could not be resolved, so the
            // generated select list may be incomplete.
            if (semanticInformationNotFound)
            {
                EwiProcessor.AddEwiDecoration(result, context, IssueName.AssessmentMissingSkdDependency, CommentPos.Above);
            }
        }

        /// <summary>
        /// Appends the unpivot name column, or its alias mapping when aliases exist, and then every
        /// value column. For example, with unpivot column attr and value columns v1 and v2, this
        /// adds attr (or TRIM(...) AS attr), v1 and v2. Generated names such as attr1 are not
        /// projected.
        /// </summary>
        void AddUnpivotColumnsToColumnList(ref List<SqlExpr> columnList, TdUnpivotLocalContext localContext)
        {
            // The alias list is empty only when a COLUMN_ALIAS_LIST spec is present but has no
            // entries, because default aliases are built from the required column groups.
            if (localContext.UnpivotedColumnsAliases.Count > 0)
            {
                columnList.Add(GetAliasMappingFunction(localContext));
            }
            else
            {
                columnList.Add(Sql.SingleNameExpr(localContext.UnpivotColumnName));
            }


            foreach (var valueColumnName in localContext.ValueColumnsNames)
            {
                columnList.Add(Sql.SingleNameExpr(valueColumnName));
            }
        }

        /// <summary>
        /// Wraps the source in one UNPIVOT per value column, each applied to the result of the one
        /// before. The i-th unpivot takes the i-th name from every column group. For example,
        /// groups (a,b) and (c,d) with value columns v1 and v2 give UNPIVOT v1 over (a,c), then
        /// UNPIVOT v2 over (b,d).
        /// </summary>
        SqlFromElement AddUnpivotExpressions(SqlFromElement elementToAddUnpivot,
            ref TdUnpivotLocalContext localContext)
        {
            SqlFromElement result = elementToAddUnpivot;
            int index = 0;

            foreach (var valueColumn in localContext.ValueColumnsNames)
            {
                var buildExpressionColumns = GetColumnListNamesInPosition(index, localContext);

                // BuildUnpivotExpression also advances UnpivotColumnsCount and records the
                // generated name column, which BuildWhereClause later reads.
                result = BuildUnpivotExpression(result, valueColumn, buildExpressionColumns, ref localContext);

                index++;
            }

            return result;
        }

        SqlSelect BuildSelectFromOnExpressionSelect(SqlSubQuery selectQuery, ref TdUnpivotLocalContext localContext,
              T12ToSnowReplacerContext context)
        {
            // The unpivots must be built first, because UnpivotColumnsCount and
            // GeneratedColumnNames are filled here and are checked in the WHERE clause below.
            var elementToAddUnpivot = AddUnpivotExpressions(
                Sql.DerivedTableFactor(selectQuery), ref localContext);

            var selectStatement = (SqlSelect)selectQuery.QueryExpression;

            // Every name in every group is removed from the projected columns, since those columns
            // disappear into the unpivot.
            List<string> filteringList = GetAllUnpivotedColumnsNames(localContext);

            var selectExpressions = selectStatement.SelectBody.Columns;
            List<SqlExpr> columnsList;
            // A lone * cannot be filtered by name, so the columns are expanded from the
            // symbol-table entries of the inner SELECT's FROM tables.
            if (selectExpressions.Count == 1 && selectExpressions.First is SqlSingleNameExpr ssne &&
                ssne.Name.Text == "*")
            {
                // The inner select body is expected to be a TdSelectBody here, since only that
                // type exposes the FROM clause read for the expansion.
                var selectTable = ((TdSelectBody)selectStatement.SelectBody).FromClause;
                columnsList = FilterCurrentSelectExpressionList(selectTable.Tables,
                    filteringList,
                    context, ref localContext);

            }
            else
            {
                columnsList = FilterCurrentSelectExpressionList(selectExpressions,
                    filteringList);
            }
            
            AddUnpivotColumnsToColumnList(ref columnsList, localContext);

            var fromClause =
                Sql.FromClause(true, new List<SqlFromElement> { elementToAddUnpivot });

            // With a single unpivot each output row already belongs to exactly one group. With
            // several chained unpivots the rows form a cross product, so the WHERE clause keeps
            // only rows whose names come from the same group.
            var whereClause = localContext.UnpivotColumnsCount > 1 ? BuildWhereClause(localContext) : null;

            var selectBody =
                Sql.SelectBody(null, columnsList,
                    Sql.SelectBodySequence(fromClause, whereClause));

            return Sql.Select(selectBody);
        }

        /// <summary>
        /// Builds the same SELECT as for a subquery source, but the unpivot runs on the named table
        /// itself and the columns come only from that table's symbol.
        /// </summary>
        SqlSelect BuildSelectFromTableReference(ISqlName tableName, ref TdUnpivotLocalContext localContext,
             T12ToSnowReplacerContext context)
        {
            SqlFromElement tableFactor =
                Sql.TableOrQueryFactor(Sql.SimpleName(tableName.GetName()));

            List<SqlFromElement> unpivotElement =[AddUnpivotExpressions(tableFactor, ref localContext)];

            List<SqlExpr> columnsList = FilterTableColumns(tableName, 
                GetAllUnpivotedColumnsNames(localContext), context, ref localContext);
            AddUnpivotColumnsToColumnList(ref columnsList, localContext);

            var fromClause = Sql.FromClause(true, unpivotElement);
            var whereClause = localContext.UnpivotColumnsCount > 1 ? BuildWhereClause(localContext) : null;

            var selectBody = Sql.SelectBody(null, columnsList,
                Sql.SelectBodySequence(fromClause, whereClause));
            return Sql.Select(selectBody);
        }

        SfUnpivot BuildUnpivotExpression(SqlFromElement currentQuery, string valueColumnName, List<string> columnListNames,
            ref TdUnpivotLocalContext localContext)
        {
            List<SqlName> columnNames = new List<SqlName>();

            foreach (var columnListItem in columnListNames)
            {
                columnNames.Add(Sql.SimpleName(columnListItem));
            }

            // The first unpivot uses the requested name and later ones add the current count. For
            // example, attr gives attr, attr1 and attr2 for three value columns.
            string newColumnName = localContext.UnpivotColumnsCount != 0? localContext.UnpivotColumnName + localContext.UnpivotColumnsCount:  localContext.UnpivotColumnName;
            localContext.GeneratedColumnNames.Add(newColumnName);
            // Incremented after the name is built, so the count equals the number of unpivots
            // created so far.
            localContext.UnpivotColumnsCount++;

            return Sf.Unpivot(currentQuery, Sql.SimpleName(valueColumnName),
                Sql.SimpleName(newColumnName),
                Sql.ColumnNameList(columnNames));
        }

        /// <summary>
        /// Builds an OR of one AND group per column group, pairing each generated name column with
        /// that group's name at the same position. For example, groups (a,b) and (c,d) give (attr =
        /// 'A' AND attr1 = 'B') OR (attr = 'C' AND attr1 = 'D').
        /// </summary>
        SqlWhereClause BuildWhereClause(TdUnpivotLocalContext localContext)
        {
            SqlExpr whereClause = null;
            bool firstPhase = true;

            foreach (var columnGroup in localContext.ColumnListSplitValues)
            {
                SqlExpr columnGroupExpression = null;

                // Each group is indexed once per unpivot, so every group is expected to list one
                // name per value column.
                for (int index = 0; index < localContext.UnpivotColumnsCount; index++)
                {
                    var equal = Sql.Eql(
                        Sql.SingleNameExpr(localContext.GeneratedColumnNames[index]),
                        Sql.LiteralExpr(Sql.Literal($"{columnGroup[index].ToUpper()}")));

                    columnGroupExpression = index <= 0
                        ? equal
                        : Sql.And(columnGroupExpression, equal);
                }

                whereClause = firstPhase ? columnGroupExpression : Sql.Or(whereClause, columnGroupExpression);

                firstPhase = false;
            }

            return Sql.WhereClause(whereClause);
        }

        /// <summary>
        /// Keeps the inner SELECT's own expressions except unpivoted columns, so the outer query
        /// does not project columns that the unpivot consumed.
        /// </summary>
        List<SqlExpr> FilterCurrentSelectExpressionList(Sequence<SqlExpr, SqlComma> selectExpressions,
            List<string> columnsToRemove)
        {
            List<SqlExpr> result = new List<SqlExpr>();

            foreach (var expression in selectExpressions)
            {
                if (expression is SqlSingleNameExpr columnAst)
                {
                    // The comparison ignores case in the current culture, as FilterTableColumns
                    // below does.
                    if (columnsToRemove.Contains(columnAst.Name.Text,StringComparer.CurrentCultureIgnoreCase))
                    {
                        continue;
                    }

                    result.Add(columnAst);
                }
                else if (expression is SqlExprAlias columnWithAlias)
                {
                    // An aliased expression without an alias has no name that outer code could
                    // reference, so it is dropped.
                    if (columnWithAlias.Alias is not { HasValue: true })
                    {
                        continue;
                    }

                    if (columnsToRemove.Contains(columnWithAlias.Alias.Value.Name.GetName(),StringComparer.CurrentCultureIgnoreCase))
                    {
                        continue;
                    }

                    result.Add(columnWithAlias);
                    
                }
                else
                {
                    // Expressions other than plain names and aliased expressions are kept as they
                    // are, without a name check.
                    result.Add(expression);
                }
            }

            return result;
        }

        /// <summary>
        /// Expands * from the FROM elements. Only plain table references can be resolved through
        /// the symbol table; any other element adds no columns and marks semantic information as
        /// missing.
        /// </summary>
        List<SqlExpr> FilterCurrentSelectExpressionList(Sequence<SqlFromElement, SqlComma> fromElements,
            List<string> columnsToRemove, T12ToSnowReplacerContext context, ref TdUnpivotLocalContext localContext)
        {
            List<SqlExpr> result = new List<SqlExpr>();

            foreach (var element in fromElements)
            {
                if (element is SqlTableOrQueryFactor tableReference)
                {
                    result.AddRange(FilterTableColumns(tableReference.TableOrQuery,columnsToRemove, context, ref localContext));
                }
                else
                {
                    localContext.SemanticInformationNotFound = true;
                }
            }

            return result;
        }

        /// <summary>
        /// Resolves the table by its name text in the symbol table and returns its columns as name
        /// expressions, minus the unpivoted ones.
        /// </summary>
        List<SqlExpr> FilterTableColumns(ISqlName tableName, List<string> columnsToRemove,
        T12ToSnowReplacerContext context, ref TdUnpivotLocalContext localContext)
        {
            var result = new List<SqlExpr>();
            string tableNameText = tableName.GetName();
            SqlTableSymbol tableSymbol =
                SymbolUtils.GetSymbol<SqlTableSymbol>(context, tableNameText);

            // A table missing from the symbol table yields an empty list and sets the flag, so the
            // outer select then holds only the unpivot columns.
            var columnNames = GetTableColumnNames(tableSymbol, ref localContext);
            foreach (var columnName in columnNames)
            {
                if (!columnsToRemove.Contains(columnName, StringComparer.CurrentCultureIgnoreCase))
                {
                    result.Add(Sql.SingleNameExpr(columnName));
                }
            }

            return result;
        }

        /// <summary>
        /// Builds TRIM(GET_IGNORE_CASE(OBJECT_CONSTRUCT(...), attr), '"') AS attr, which maps each
        /// unpivoted name to its group's alias. For example, group (a,b) with alias a_b gives the
        /// pairs 'A','a_b','B','a_b'. This lets a name value in either letter case resolve to that
        /// alias.
        /// </summary>
        SqlExpr GetAliasMappingFunction(TdUnpivotLocalContext localContext)
        {
            List<SqlArgumentBase> groupArgumentsList = [];

            // Alias i is paired with column group i, so there should be no more aliases than
            // groups.
            for (int index = 0; index < localContext.UnpivotedColumnsAliases.Count; index++)
            {
                foreach (var columnValue in localContext.ColumnListSplitValues[index])
                {
                    groupArgumentsList.Add(Sql.Argument(Sql.LiteralExpr((SqlLiteral)columnValue.ToUpper())));
                    groupArgumentsList.Add(Sql.Argument(
                        Sql.LiteralExpr((SqlLiteral)localContext.UnpivotedColumnsAliases[index])));
                }

            }

            var objectConstructFunction = Sql.FunctionExpr(Sql.SingleNameExpr("OBJECT_CONSTRUCT"),
                Sql.ArgumentList(groupArgumentsList));

            List<SqlArgumentBase> getIgnoreCaseArgumentsList = new List<SqlArgumentBase>
            {
                Sql.Argument(objectConstructFunction),
                Sql.Argument(Sql.SingleNameExpr(localContext.UnpivotColumnName))
            };

            var getIgnoreCaseFunction = Sql.FunctionExpr(Sql.SingleNameExpr("GET_IGNORE_CASE"),
                Sql.ArgumentList(getIgnoreCaseArgumentsList));

            // Double-quote characters are stripped from the value returned by GET_IGNORE_CASE
            // before it is aliased.
            List<SqlArgumentBase> trimArgumentsList = new List<SqlArgumentBase>
            {
                Sql.Argument(getIgnoreCaseFunction),
                Sql.Argument(Sql.LiteralExpr((SqlLiteral)"\""))
            };

            var trimFunction = Sql.FunctionExpr(Sql.SingleNameExpr("TRIM"),
                Sql.ArgumentList(trimArgumentsList));

            // The mapped value replaces the name column under its original name, so the select
            // list keeps the same column name with or without aliases.
            var asClause = Sql.AsClause(Sql.SimpleName(localContext.UnpivotColumnName), true);

            return Sql.ExprAlias(trimFunction, asClause);
        }

        /// <summary>
        /// Flattens the groups into one list; duplicates are kept, which does not affect the
        /// Contains checks that use it.
        /// </summary>
        List<string> GetAllUnpivotedColumnsNames(TdUnpivotLocalContext localContext)
        {
            List<string> result = [];

            foreach (var group in localContext.ColumnListSplitValues)
            {
                result.AddRange(group);
            }

            return result;
        }

        /// <summary>
        /// Takes the entry at one position from each group. For example, position 1 over (a,b) and
        /// (c,d) gives [b, d].
        /// </summary>
        List<string> GetColumnListNamesInPosition(int position,
            TdUnpivotLocalContext localContext)
        {
            List<string> result = [];

            foreach (var group in localContext.ColumnListSplitValues)
            {
                result.Add(group[position]);
            }

            return result;
        }

        List<string> GetTableColumnNames(SqlTableSymbol tableSymbol, ref TdUnpivotLocalContext localContext)
        {
            List<string> result = [];

            if(tableSymbol == null)
            {
                localContext.SemanticInformationNotFound = true;
                return result;
            }

            // Only column symbols in the table's scope are listed, in the order they are
            // enumerated.
            foreach (var scopeSymbol in tableSymbol.Symbols)
            {
                if (scopeSymbol is ColumnSymbol columnSymbol)
                {
                    result.Add(columnSymbol.Name);
                }
            }

            return result;
        }

        /// <summary>
        /// Returns the original operator with an issue attached above it, so the output still shows
        /// where manual conversion is needed.
        /// </summary>
        SqlFromElement LeaveForReview(TdTableOperator node, T12ToSnowReplacerContext ctx)
        {
            SqlFromElement result = node;

            EwiProcessor.AddEwiDecoration(result, ctx, IssueName.UnsupportedFunction, CommentPos.Above,
                UNPIVOT_FUNCTION);

            return result;
        }

        bool TryInitializeLocalContext(TdTableOperator node, out TdUnpivotLocalContext localCtx)
        {
            localCtx = default;

            // Without a USING clause there are no specs to convert, so the operator is left for
            // review.
            if (node.UsingNameValues is not { HasValue: true })
            {
                return false;
            }

            var usingSpecs = node.UsingNameValues.Value.UsingSpecs;
            var unpivotColumnSpec = FindUsingSpec(usingSpecs, UNPIVOT_COLUMN_SPEC);
            var columnListSpec = FindUsingSpec(usingSpecs, COLUMN_LIST_SPEC);
            var valueColumnsSpec = FindUsingSpec(usingSpecs, VALUE_COLUMNS_SPEC);

            // All three required specs must exist and consist only of literals, each with at least
            // one entry.
            if (unpivotColumnSpec is null ||
                columnListSpec is null ||
                valueColumnsSpec is null ||
                !TryReadLiteralTexts(unpivotColumnSpec.ExpressionList, true, out var unpivotColumnNames) ||
                !TryReadLiteralTexts(columnListSpec.ExpressionList, true, out var columnGroups) ||
                !TryReadLiteralTexts(valueColumnsSpec.ExpressionList, true, out var valueColumnsNames))
            {
                return false;
            }

            var columnAliasListSpec = FindUsingSpec(usingSpecs, COLUMN_ALIAS_LIST_SPEC);
            // Each COLUMN_LIST literal becomes one group; for example, 'a, b' becomes [a, b].
            var columnListSplitValues = SplitColumnGroups(columnGroups);
            List<string> aliases;

            // Without an alias spec, each group is named by joining its columns with underscores.
            if (columnAliasListSpec is null)
            {
                aliases = BuildDefaultAliases(columnListSplitValues);
            }
            else if (!TryReadLiteralTexts(columnAliasListSpec.ExpressionList, false, out aliases))
            {
                return false;
            }

            localCtx.UnpivotColumnsCount = 0;
            // Only the first UNPIVOT_COLUMN literal is used; it also serves as the base for the
            // generated names.
            localCtx.UnpivotColumnName = unpivotColumnNames[0];
            localCtx.GeneratedColumnNames = [];
            localCtx.ColumnListSplitValues = columnListSplitValues;
            localCtx.UnpivotedColumnsAliases = aliases;
            localCtx.ValueColumnsNames = valueColumnsNames;
            localCtx.SemanticInformationNotFound = false;

            return true;
        }

        /// <summary>
        /// Returns the first spec whose name matches ignoring case; a null sequence, null specs and
        /// unnamed specs yield null or are skipped.
        /// </summary>
        static TdUsingSpec FindUsingSpec(Sequence<TdUsingSpec> usingSpecs, string specName)
        {
            if (usingSpecs is null)
            {
                return null;
            }

            foreach (var usingSpec in usingSpecs)
            {
                if (usingSpec?.Name is not null &&
                    usingSpec.Name.GetName().Equals(specName, StringComparison.OrdinalIgnoreCase))
                {
                    return usingSpec;
                }
            }

            return null;
        }

        /// <summary>
        /// Reads every expression as a literal, stripping leading and trailing single quotes. Any
        /// non-literal fails the read. A null list succeeds only when no entry is required. An
        /// empty list fails when at least one entry is required.
        /// </summary>
        static bool TryReadLiteralTexts(Sequence<SqlExpr, SqlComma> expressions,
            bool requireAtLeastOne, out List<string> texts)
        {
            texts = [];

            if (expressions is null)
            {
                return !requireAtLeastOne;
            }

            foreach (var expression in expressions)
            {
                if (expression?.GetExpr() is not SqlLiteralExpr literalExpression)
                {
                    return false;
                }

                texts.Add(literalExpression.Literal.Text.Trim('\''));
            }

            return !requireAtLeastOne || texts.Any();
        }

        static List<string[]> SplitColumnGroups(List<string> groups)
        {
            List<string[]> result = [];

            foreach (var group in groups)
            {
                // All spaces are removed before splitting on commas, so 'a , b' and 'a,b' both
                // give [a, b].
                string[] groupValues = group.Replace(" ", string.Empty).Split(',');
                result.Add(groupValues);
            }

            return result;
        }

        static List<string> BuildDefaultAliases(List<string[]> columnListSplitValues)
        {
            List<string> result = [];

            foreach (var columnValues in columnListSplitValues)
            {
                // For example, group [a, b] gives the alias a_b.
                result.Add(string.Join("_", columnValues));
            }

            return result;
        }
    }
}
