/*
 * Rewrites ROLLBACK statements that the decorations mark as inside an explicit transaction. It
 * also builds dotted composite-column expressions. For a matching rollback, a TRANSACTION or TRAN
 * keyword is dropped together with its options. A rollback that follows a procedure-body BEGIN
 * TRANSACTION also gets an issue decoration on the node that is returned.
 */
using System.ComponentModel.Composition;
using Zenletia.Common.AST;
using Zenletia.Common.Tools.Composition;
using Miberia.AnsiSql.AST;
using Miberia.Snow.Common;
using Miberia.Snow.Constants;
using Miberia.Snow.Issues;
using Miberia.Snow.Assessment;
using Miberia.Snow.TSqlToSnow.Utils;
using System.Collections.Generic;

namespace Miberia.Snow.TSqlToSnow
{
    [Export("TSql->Snow", typeof(IExtensibleAstDelegate))]
    [Export("Sy->Snow", typeof(IExtensibleAstDelegate))]
    public class SqlRollbackReplacer : TSqlTopLevelObjectReplaceAstDelegate<SqlRollback, SqlRollback>
    {
        protected override bool IsApplicable(SqlRollback node, TSqlToSnowContext ctx) =>
            TSqlDecorations.IsInsideExplicitTransaction(node, ctx.ItemInstance);

        protected override SqlRollback NewNode(SqlRollback node, TSqlToSnowContext ctx)
        {
            // Starts from the unchanged node, so a rollback with any other keyword, or with none,
            // passes through as is and can still get the decoration below.
            var newNode = node;
            if (node.WorkOrTransaction is { HasValue: true } wordOrTransaction
                && wordOrTransaction.Value.Kind is Keyword.Transaction or Keyword.Tran)
            {
                newNode = node
                    .Copy(
                        workOrTransaction: Option.Empty,
                        options: default(Sequence<ISqlRollbackOption>),
                        ctx);
            }

            // The check uses the incoming node, while the issue is attached to whichever node is
            // returned, whether it was copied or not.
            if (TSqlDecorations.IsAfterProcedureBodyBeginTransaction(node, ctx.ItemInstance))
            {
                EwiProcessor.AddEwiDecoration(
                    newNode,
                    ctx,
                    Issues.IssueName.TransactionRollbackConvertedToBlockGrainRollback);
            }

            return newNode;
        }
    }

    /// <summary>
    /// Builds an expression that concatenates the given columns in order, separated by a
    /// <c>.</c> literal. An <paramref name="alias"/> qualifies every column
    /// (<c>alias.A</c>).
    /// </summary>
    internal static class SystemCatalogCompositeColumn
    {
        internal static SqlExpr Build(IReadOnlyList<string> columns, string alias)
        {
            // Local function, so the alias null check is written once for every column.
            SqlExpr Leaf(string column) => alias == null
                ? Sql.SingleNameExpr(column)
                : Sql.QualifiedNameExpr(Sql.SingleNameExpr(alias), Sql.SingleNameExpr(column));

            if (columns.Count == 0)
            {
                throw new System.ArgumentException("A composite column mapping must have at least one target column.", nameof(columns));
            }

            // The result is left-nested; for example, columns [A, B] with alias t give ((t.A ||
            // '.') || t.B), and a single column gives just t.A.
            SqlExpr expression = Leaf(columns[0]);
            for (var i = 1; i < columns.Count; i++)
            {
                expression = Sql.Concatenation(expression, Sql.LiteralExpr((SqlLiteral)"."));
                expression = Sql.Concatenation(expression, Leaf(columns[i]));
            }

            return expression;
        }

        private static readonly SqlEmit Sql = SqlEmit.Instance;
    }
}
