/*
 * Moves the INTO clause out of a set operation whose first member is a SELECT ... INTO. The set
 * operation, with INTO removed from that member, becomes a derived table aliased SELECT_INTO_SRC,
 * and an outer SELECT lists its column names and carries the original INTO. CustomIsApplicable and
 * NewNode both rely on TryGetHoistedInto to pick those names. It uses the first member's distinct
 * simple column names when it has them, and otherwise SELECT_INTO_COL_1, SELECT_INTO_COL_2 and so
 * on, which NewNode then assigns as aliases.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;
using System.Linq;
using Zenletia.Common.AST;
using Zenletia.Common.Tools.Composition;
using Miberia.AnsiSql.AST;
using Miberia.AnsiSql.SymbolTable.Interfaces;
using Miberia.Ora.Sql.Ast;
using Miberia.Snow.Common;

namespace Miberia.Snow.OraToSnow
{
    /// <summary>
    /// Hoists INTO targets out of parser-folded set operations before the generic set-operation replacer can
    /// rewrite the members and lose the clause context.
    /// </summary>
    [Export("Ora->Snow", typeof(IExtensibleAstDelegate))]
    public class OraToSSSelectIntoSetOperationReplacer : OraToSSSingleReplaceAstDelegate<SqlSetOperation, SqlSetQuery, OraToSnowContext>
    {
        private const string SubqueryAlias = "SELECT_INTO_SRC";
        private const string PositionalColumnAliasPrefix = "SELECT_INTO_COL_";

        public override PriorityLevel SCPriority => PriorityLevel.Normal;

        protected override bool CustomIsApplicable(SqlSetOperation node, OraToSnowContext context)
        {
            // Declines when the set query has ORDER BY, an offset or FETCH FIRST, when the INTO is
            // a bulk collect, or when OraCollectionHelper marks any INTO target to be commented.
            // The out values here are discarded and recomputed in NewNode.
            if (node is SqlSetQuery { OrderBy: { HasValue: false }, ResultOffset: { HasValue: false }, FetchFirstClause: { HasValue: false } }
                && node.Left is SqlSelect { SelectBody.IntoClause: { } into } left
                && into is not OraPlBulkCollectIntoClause
                && !into.Arguments.Any(argument =>
                    OraCollectionHelper.ShouldBeCommented(argument, context.SymbolResolver))
                && TryGetHoistedInto(
                    left,
                    out _,
                    out _,
                    out _))
            {
                return true;
            }
            return false;
        }

        protected override SqlSetQuery NewNode(SqlSetOperation node, OraToSnowContext ctx)
        {
            if (node.Left is not SqlSelect left
                || !TryGetHoistedInto(left, out var into, out var columnNames, out var aliasesByPosition))
            {
                return node;
            }

            var remainingClauses = left.SelectBody.SelectBodyClauses
                .Where(clause => clause is not SqlInto)
                .ToArray();
            var columns = left.SelectBody.Columns;
            // Each existing alias is stripped and replaced, so SELECT a + 1, b AS c becomes SELECT
            // a + 1 AS SELECT_INTO_COL_1, b AS SELECT_INTO_COL_2. Indexing columnNames works
            // because it holds one name per column.
            if (aliasesByPosition)
            {
                columns = Sequence.Create<SqlExpr, SqlComma>(
                    left.SelectBody.Columns
                        .Select((column, index) => Sql.ExprAlias(
                            UnaliasedExpression(column),
                            Sql.AsClause(Sql.SimpleName(columnNames[index]), true)))
                        .ToList());
            }
            var body = left.SelectBody.Copy(
                null,
                columns,
                Sequence.Create(remainingClauses),
                ctx);
            var source = node.Copy(left.Copy(body, null, null, null, ctx), null, null, null, null, ctx);
            var subQuery = Sql.SubQuery(source, true, true);
            var correlationName = Sql.AsCorrelationName(false, Sql.SimpleName(SubqueryAlias));
            var derivedTable = Sql.DerivedTableFactor(
                subQuery,
                TableFactorOptionEmitter.CreateSequence(correlationName));
            var from = Sql.FromClause(true, Sequence.Create<SqlFromElement, SqlComma>(derivedTable));
            var innerColumns = columnNames.Select<string, SqlExpr>(name => Sql.SingleNameExpr(name)).ToList();
            // Reading the names in column order keeps the n-th INTO target paired with the n-th
            // column of the set operation.
            var outerBody = Sql.SelectBody(
                null,
                Sequence.Create<SqlExpr, SqlComma>(innerColumns),
                Sequence.Create<SqlSelectBodyClause>(into, from));
            var outerSelect = Sql.Select(outerBody);
            ctx.CurrentItem.SourceBuilder.CopyDecorations(outerSelect, node);
            return outerSelect;
        }

        /// <summary>
        /// Rejects a first member with no INTO, a bulk collect INTO, no columns, a star column, or
        /// a column count unlike the number of INTO targets, since each target needs exactly one
        /// named column.
        /// </summary>
        private static bool TryGetHoistedInto(
            SqlSelect left,
            [NotNullWhen(true)] out SqlInto? into,
            out List<string> columnNames,
            out bool aliasesByPosition)
        {
            into = left.SelectBody.IntoClause;
            columnNames = new List<string>();
            aliasesByPosition = false;
            var columns = left.SelectBody.Columns.ToList();
            if (into is null
                || into is OraPlBulkCollectIntoClause
                || columns.Count == 0
                || columns.Count != into.Arguments.Count
                || columns.Any(column => column is ISqlSelectAllColumns { HasAsterisk: true }))
            {
                return false;
            }

            var exposedNames = columns
                .Select(ExposedColumnName)
                .ToList();
            // Exposed names are used only if each is nonempty and no two match under the Snowflake
            // identifier comparer. For example, t1.id and t2.id both expose id, so such a list
            // gets positional names.
            if (exposedNames.All(name => name is not null and not "")
                && exposedNames.Distinct(Miberia.Snow.Common.Utils.SnowflakeIdentifierComparer.Instance).Count() == exposedNames.Count)
            {
                columnNames = exposedNames.OfType<string>().ToList();
                return true;
            }

            aliasesByPosition = true;
            columnNames = columns
                .Select((_, index) => $"{PositionalColumnAliasPrefix}{index + 1}")
                .ToList();
            return true;
        }

        private static SqlExpr UnaliasedExpression(SqlExpr column)
            => column is SqlExprAliasBase aliased ? aliased.GetExpression() : column;

        private static string? ExposedColumnName(SqlExpr column)
        {
            // An alias wins over the expression's own name, and a qualified name exposes its last
            // part. Any other expression, such as a function call, exposes no name and forces
            // positional aliases.
            return column switch
            {
                SqlExprAliasBase aliased => aliased.GetAliasName(),
                ISqlSelectAllColumns { HasAsterisk: true } => null,
                SqlExprName name => name.Names.LastOrDefault(),
                _ => null,
            };
        }
    }
}
