/*
 * Rewrites an INSERT ... VALUES into an insert fed by a subquery when at least one row value is
 * decorated as an implicit conversion target to xml. Exactly those values are wrapped with
 * TSqlXmlValueEmit.ParseXml. XmlValuePositions records the matching (row, column) pairs, and
 * IsApplicable only asks whether that set is non-empty. NewNode recomputes the set from
 * ctx.OriginalNode, then applies it to the current node's rows through ProjectRow. Both nodes must
 * therefore keep the same row and column order.
 */
using Zenletia.Common.AST;
using Zenletia.Common.Tools.Composition;
using Miberia.AnsiSql.SymbolTable;
using Miberia.Snow.Common;
using Miberia.Snow.Constants;
using Miberia.Snow.Issues;
using Miberia.Transact.Sql.Ast;
using Miberia.Transact.SymbolTable;
using System;
using System.Collections.Generic;
using System.ComponentModel.Composition;
using AnsiAst = Miberia.AnsiSql.AST;
using AstUtils = Miberia.Snow.TSqlToSnow.Utils;

namespace Miberia.Snow.TSqlToSnow.Insert
{
    /// <summary>
    /// Converts the values of <c>INSERT ... VALUES</c> rows that are implicitly converted to an
    /// <c>xml</c> target, wrapping them with <see cref="AstUtils.TSqlXmlValueEmit"/>.
    /// </summary>
    [Export("Sy->Snow", typeof(IExtensibleAstDelegate))]
    [Export("TSql->Snow", typeof(IExtensibleAstDelegate))]
    public class TSqlInsertIntoValuesXmlColumnReplacer : TSqlSingleReplaceAstDelegate<TSqlInsertIntoValues, AnsiAst.SqlInsertValuesSubQuery, TSqlToSnowContext>
    {
        /// <summary>
        /// Set above the Medium priority that TSqlInsertIntoValuesReplacer uses for the same node
        /// type.
        /// </summary>
        public override PriorityLevel SCPriority => PriorityLevel.High;

        protected override bool IsApplicable(TSqlInsertIntoValues node, TSqlToSnowContext context)
        {
            return XmlValuePositions(node, context).Count > 0;
        }

        protected override AnsiAst.SqlInsertValuesSubQuery NewNode(TSqlInsertIntoValues node, TSqlToSnowContext ctx)
        {
            // If the original node is missing or of another type, the positions can't be computed.
            // An InconsistentConversionBehavior issue is attached to the node, and null is
            // returned instead of a rewritten node.
            if (ctx.OriginalNode is not TSqlInsertIntoValues originalNode)
            {
                EwiProcessor.AddEwiDecoration(node, ctx, IssueName.InconsistentConversionBehavior, CommentPos.Empty, NamingUtils.GetNodeTypeName(node));
                return null;
            }

            // Decorations are read from the original node, but the values that get wrapped come
            // from the current node passed to the emitter.
            var positions = XmlValuePositions(originalNode, ctx);
            return AstUtils.TSqlInsertValuesToSelectEmitter.Emit(node, (rowPosition, row) =>
                ProjectRow(rowPosition, row, positions));
        }

        private static HashSet<(int RowPosition, int ColumnPosition)> XmlValuePositions(TSqlInsertIntoValues node, TSqlToSnowContext context)
        {
            var positions = new HashSet<(int RowPosition, int ColumnPosition)>();
            var rowPosition = 0;

            foreach (var expression in node.RowList)
            {
                // A row that isn't parenthesized records nothing, but rowPosition still advances
                // below, so positions keep matching RowList indices. For example, with RowList
                // [(a, b), x, (c, d)] and c decorated as xml, the set is {(2, 0)}.
                if (expression is AnsiAst.SqlParenthesizedExpr row)
                {
                    for (var columnPosition = 0; columnPosition < row.Expr.Count; columnPosition++)
                    {
                        if (TSqlDecorations.IsXmlImplicitConversionTarget(row.Expr[columnPosition], context.ItemInstance))
                        {
                            positions.Add((rowPosition, columnPosition));
                        }
                    }
                }

                rowPosition++;
            }

            return positions;
        }

        /// <summary>
        /// Builds the value list for one row by wrapping each value whose (rowPosition,
        /// columnPosition) is in the set and keeping the rest. With positions {(1, 0)}, row 1 (x,
        /// y) becomes (ParseXml(x), y) and row 0 is unchanged. rowPosition is whatever the emitter
        /// passes, so it has to equal the RowList index used in XmlValuePositions.
        /// </summary>
        private static List<AnsiAst.SqlExpr> ProjectRow(int rowPosition, AnsiAst.SqlParenthesizedExpr row, HashSet<(int RowPosition, int ColumnPosition)> positions)
        {
            var values = new List<AnsiAst.SqlExpr>();
            for (var columnPosition = 0; columnPosition < row.Expr.Count; columnPosition++)
            {
                var value = row.Expr[columnPosition];
                values.Add(positions.Contains((rowPosition, columnPosition))
                    ? AstUtils.TSqlXmlValueEmit.ParseXml(value)
                    : value);
            }

            return values;
        }
    }
}
