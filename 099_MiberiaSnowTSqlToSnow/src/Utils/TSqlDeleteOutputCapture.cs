using System;
using System.Collections.Generic;
using System.Linq;
using System.ComponentModel.Composition;
using Zenletia.Common.AST;
using Miberia.AnsiSql.AST;
using Miberia.SnowFlake.Sql.Ast;
using Miberia.Snow.Assessment;
using Miberia.Transact.SymbolTable;
using Miberia.Transact.Sql.Ast;

namespace Miberia.Snow.TSqlToSnow.Utils
{
    /// <summary>
    /// Rewrites a Transact-SQL DELETE statement that carries an OUTPUT clause into a Snowflake
    /// INSERT ... SELECT statement that captures the same output rows.
    /// 
    /// Snowflake has no OUTPUT clause, so the construct is re-emitted as:
    ///   INSERT INTO &lt;output_table&gt; (cols) SELECT &lt;output_expressions&gt; FROM &lt;target_table&gt; WHERE &lt;filter&gt;
    /// 
    /// The row source is only emitted for deletes whose filter can be re-evaluated as a
    /// non-modifying SELECT query. Subqueries, function calls, system variables and
    /// CURRENT_TIMESTAMP in the filter remain reported output conversion errors.
    /// </summary>
    [Export(typeof(ITSqlDeleteOutputCapture))]
    public class TSqlDeleteOutputCapture : ITSqlDeleteOutputCapture
    {
        // T-SQL "@@" prefixed reserved names (ROWCOUNT, ERROR, IDENTITY, ...) are Microsoft-specific
        // system variables; Snowflake has no equivalent, so a filter over one must not be re-emitted
        // as a Snowflake query.
        private const string SystemVariablePrefix = "@@";

        private static readonly IdentifierNameComparer NameComparer = new(TSqlSymbolKeyFactory.Instance);

        private readonly ITSqlTableNameConverter tableNameConverter;
        private readonly TSqlToSnowNameTransformer nameTransformer;
        private readonly SqlEmit sql = SqlEmit.Instance;

        [ImportingConstructor]
        public TSqlDeleteOutputCapture(
            ITSqlTableNameConverter tableNameConverter,
            TSqlToSnowNameTransformer nameTransformer)
        {
            this.tableNameConverter = tableNameConverter;
            this.nameTransformer = nameTransformer;
        }

        public bool IsRewritable(TSqlDelete node, TSqlToSnowContext ctx)
        {
            // TOP limits which rows go, and a FROM adds joined rows. Neither can be restated as a
            // plain SELECT over the target, so both stay unsupported.
            if (node == null ||
                !node.OutputClause.HasValue ||
                node.TopClause.HasValue ||
                node.FromClause.HasValue ||
                !node.TableName.HasValue)
                return false;

            var outputClause = node.OutputClause.Value;
            var intoTarget = TSqlOutputClauseReader.ReadIntoTarget(outputClause);
            if (intoTarget == null)
                return false;

            // An empty OUTPUT list would give a SELECT with no columns. One INSERTED or unreadable
            // item makes the whole clause unsupported, not partly captured.
            if (!outputClause.ColumnList.Any() ||
                !outputClause.ColumnList.All(item => ReadCapturedItem(item) != null))
                return false;

            // Capturing into the table being deleted from would let the INSERT add rows the DELETE
            // then removes, so this case is left reported.
            if (NameComparer.Equals(intoTarget.Table.GetName(NameFormat.Create3Part),
                node.TableName.Value.GetName(NameFormat.Create3Part)))
                return false;

            // A full-row OUTPUT INTO relies on one declared column per value. Positional extra
            // values have no destination column to bind, so this stays reported as unsupported.
            if (intoTarget.Columns.Count == 0 &&
                !TSqlOutputClauseReader.TakesEveryValueByPosition(
                    intoTarget.Table, outputClause.ColumnList.Count, ctx))
                return false;

            // The SELECT re-runs the filter before the DELETE, so both must pick the same rows. A
            // delete with no WHERE is left reported rather than captured.
            return node.Where.HasValue && IsRepeatablePredicate(node.Where.Value.Condition);
        }

        public SqlInsertStatement BuildCapture(TSqlDelete pristine, SfDelete convertedDelete, TSqlToSnowContext ctx)
        {
            var intoTarget = pristine.OutputClause.HasValue
                ? TSqlOutputClauseReader.ReadIntoTarget(pristine.OutputClause.Value)
                : null;
            // Checked again here because the converted statement can differ from the pristine one.
            // Null tells the caller no capture was built; a USING join or anything other than one
            // plain target table cannot be re-read as one row source.
            if (intoTarget == null ||
                convertedDelete.SfUsing.HasValue ||
                convertedDelete.From.Tables.Count != 1 ||
                convertedDelete.From.Tables.First is not SqlTableOrQueryFactor convertedTarget ||
                convertedTarget.TableOrQuery == null)
                return null;

            var outputExpressions = new List<SqlExpr>();
            // Every item was accepted by IsRewritable, but any other kind still gives null rather
            // than a partial column list.
            foreach (var item in pristine.OutputClause.Value.ColumnList)
            {
                var captured = ReadCapturedItem(item);
                switch (captured)
                {
                    case TSqlSingleNameExpr name:
                        outputExpressions.Add(nameTransformer.Transform(name));
                        break;
                    case SqlLiteralExpr literal:
                        outputExpressions.Add(literal);
                        break;
                    default:
                        return null;
                }
            }

            // The FROM reuses the converted target table, so the SELECT reads the same Snowflake
            // table the DELETE will hit.
            var clauses = new List<SqlSelectBodyClause>
            {
                sql.FromClause(true,
                    Sequence.Create<SqlFromElement, SqlComma>(
                        sql.TableOrQueryFactor(convertedTarget.TableOrQuery)),
                    default(Comments))
            };

            // The WHERE comes from the converted delete, so both statements filter with the same
            // Snowflake text.
            if (convertedDelete.Where.HasValue)
                clauses.Add(convertedDelete.Where.Value);

            // Left null when OUTPUT INTO named no columns, so values bind by position.
            // IsRewritable allowed this only when every value has a column to go to.
            SqlInsertColumnList columnList = null;
            if (intoTarget.Columns.Count > 0)
            {
                var sfColumns = intoTarget.Columns
                    .Select(column => nameTransformer.Transform(column).ToNameExpr());
                columnList = sql.InsertColumnList(
                    Sequence.Create<SqlExpr, SqlComma>(sfColumns.ToList<SqlExpr>()), default(Comments));
            }

            // The output table is converted with the same rules as other table names, so the
            // INSERT targets the name the rest of the script uses.
            var outputTable = tableNameConverter.Convert(intoTarget.Table, ctx, false);
            var selectQuery = sql.Select(
                sql.SelectBody(
                    null,
                    Sequence.Create<SqlExpr, SqlComma>(outputExpressions),
                    Sequence.Create<SqlSelectBodyClause>(clauses)),
                null,
                null,
                null,
                default(Comments));

            return sql.InsertStatement(
                sql.InsertStartKeyword(default(Comments)),
                sql.InsertIntoBody(
                    sql.InsertionTargetName(outputTable),
                    true,
                    sql.InsertValuesSubQuery(
                        selectQuery,
                        columnList,
                        null,
                        null),
                    default(Comments)));
        }

        /// <summary>
        /// Reads an OUTPUT clause item as a value Snowflake can observe in the pre-delete row
        /// source, or null for an INSERTED column, which is unreadable there.
        /// </summary>
        private static SqlExpr ReadCapturedItem(SqlExpr item)
        {
            // A DELETED column or literal holds the row's value before deletion, so the SELECT,
            // run first, yields the same value.
            var output = TSqlOutputClauseReader.ReadItem(item);
            return output == null || output.Kind == TSqlOutputItemKind.InsertedColumn
                ? null
                : output.Value;
        }

        private static bool IsRepeatablePredicate(SqlExpr condition)
        {
            // Every node under the filter must pass, the root included. A null condition gives
            // false, so a delete without a usable filter is never rewritten.
            return condition?.DescendentCompounds().All(IsRepeatablePredicateNode) == true;
        }

        private static bool IsRepeatablePredicateNode(Compound node)
        {
            // Allow-list: any node kind not listed (subquery, function call, unrecognised
            // construct) fails the whole filter. A "@@" name is rejected because Snowflake cannot
            // evaluate it, and CURRENT_TIMESTAMP because the SELECT and the DELETE could see
            // different times.
            return node switch
            {
                TSqlAtName atName => !atName.GetName(NameFormat.Create3Part).StartsWith(SystemVariablePrefix, StringComparison.Ordinal),
                TSqlAtNameExpr atNameExpr => !atNameExpr.GetName(NameFormat.Create3Part).StartsWith(SystemVariablePrefix, StringComparison.Ordinal),
                TSqlSingleNameExpr singleName => !singleName.GetName(NameFormat.Create3Part).Equals(
                    "CURRENT_TIMESTAMP", StringComparison.OrdinalIgnoreCase),
                TSqlQualifiedNameExpr or SqlSingleNameExpr or SqlQualifiedNameExpr or SqlSimpleName or SqlDotName => true,
                SqlLiteralExpr or SqlNLiteralExpr or SqlSign or SqlParenthesizedExpr or SqlBinaryOperation => true,
                SqlNot or SqlNegate or SqlPositive or SqlBitwiseNot or SqlBetweenPredicate or SqlBetweenPredicatePart2 or SqlInPredicate or SqlInValueList or SqlEscapeSpecifier or SqlNullPredicate or SqlNullPredicateOption or TSqlIs => true,
                _ => false,
            };
        }
    }
}
