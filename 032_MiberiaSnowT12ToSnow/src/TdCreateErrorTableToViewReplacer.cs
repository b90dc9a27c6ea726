/*
 * Rewrites an error-table creation as CREATE OR REPLACE VIEW. The view selects from an error-table
 * function over the data table. IsApplicable only admits nodes that have a data table name and at
 * least one view column in their decorations. NewNode then builds the descriptor columns, appends
 * the fixed ETC columns, and wraps the select in the view statement.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.Composition;
using Zenletia.Common.AST;
using Zenletia.Common.Tools.Composition;
using Miberia.AnsiSql.AST;
using Miberia.Snow.Assessment;
using Miberia.Snow.Common;
using Miberia.Snow.Issues;
using Miberia.T12Data.SymbolTable;
using Miberia.T12Data.Sql.Ast;
using static Miberia.Snow.Common.BaseReplaceAstDelegate<
    Miberia.T12Data.Sql.Ast.TdCreateErrorTable,
    Miberia.AnsiSql.AST.ISqlStatement,
    Miberia.Snow.T12ToSnow.T12ToSnowReplacerContext
>;
namespace Miberia.Snow.T12ToSnow
{
    [Export("T12->SqlSnow", typeof(IExtensibleAstDelegate))]
    public class TdCreateErrorTableToViewReplacer :
        TdBaseTopLevelReplaceAstDelegate<
            TdCreateErrorTable,
            ISqlStatement
        >
    {
        /// <summary>
        /// All three conditions must hold: the node is not an error node, it names a data table,
        /// and the decoration lookup returns a non-null, non-empty column list.
        /// </summary>
        protected override bool IsApplicable(TdCreateErrorTable node, T12ToSnowReplacerContext ctx)
        {
            return !node.IsError &&
                   node.DataTableName != null &&
                   TdDecorations.GetErrorTableViewColumns(node, ctx.ItemInstance)?.Count > 0;
        }

        protected override ISqlStatement NewNode(TdCreateErrorTable node, T12ToSnowReplacerContext ctx)
        {
            // Decorations are looked up on the original node first, when it is this node type, and
            // on the current node second.
            var descriptor = ctx.OriginalNode as TdCreateErrorTable ?? node;
            var viewColumns = TdDecorations.GetErrorTableViewColumns(descriptor, ctx.ItemInstance)
                              ?? TdDecorations.GetErrorTableViewColumns(node, ctx.ItemInstance);
            // If neither lookup finds columns, the statement is returned unconverted.
            if (viewColumns == null)
            {
                return node;
            }

            var columns = new List<SqlExpr>();

            // Top-level columns of the ERRORTABLE descriptor.
            foreach (var viewColumn in viewColumns)
            {
                // Each descriptor column becomes its built payload expression, aliased by the
                // column's name, in descriptor order.
                columns.Add(Sql.ExprAlias(
                    TdErrorTableViewPayload.Build(viewColumn),
                    BuildAlias(viewColumn.Name)));
            }

            // Fixed source contract that Teradata always exposes regardless of the descriptor.
            foreach (var etcColumn in TdErrorTableDetector.EtcColumns)
            {
                // The ETC columns follow the descriptor columns, in the order the detector lists
                // them.
                columns.Add(BuildEtcColumn(etcColumn, descriptor, ctx));
            }

            // SELECT ... FROM the error table data function
            var fromPart = Sql.FromClause(
                true,
                new SqlFromElement[]
                {
                    Snow.Common.ErrorTableSelectUtils.BuildErrorTableFunction(
                        node.DataTableName.GetName(NameFormat.DotSeparate),
                        null)
                });

            var query = Sql.ViewQueryExpression(
                Sql.Select(Sql.SelectBody(null, columns, new SqlSelectBodyClause[] { fromPart })));

            // CREATE OR REPLACE VIEW <error table> AS SELECT ...
            var viewSpecs = new List<ISqlViewSpecification>();
            base.ObjectTaggingProvider.AddObjectTagCommentAsDdlOption(viewSpecs, ctx);
            // An explicit error table name is used when present; otherwise a default name is
            // derived from the data table name.
            var viewName = node.ErrorTableName.Value ?? TdErrorTableNames.BuildDefaultName(node.DataTableName);
            return Sql.CreateView(Sql.CreateViewStart(Sequence.Create<SqlStartOption>(Sql.OrReplace())), viewName, viewSpecs, true, query);
        }
        
        private static SqlAsClause BuildAlias(string columnName) =>
            Sql.AsClause(Sql.SimpleName(Sql.Ident(columnName)));

        /// <summary>
        /// An ETC column with a top-level field mapping selects that field under the ETC name. Any
        /// other ETC column becomes NULL with an issue comment.
        /// </summary>
        private SqlExprAlias BuildEtcColumn(
            string etcColumn,
            TdCreateErrorTable locationNode,
            T12ToSnowReplacerContext ctx)
        {
            if (TdErrorTableDetector.EtcColumnToTopLevelField.TryGetValue(etcColumn, out var topLevelField))
            {
                var column = Sql.ExprAlias(
                    Sql.SingleNameExpr(topLevelField),
                    BuildAlias(etcColumn));
                // The comparison ignores case. Only ETC_ErrorCode gets an extra comment warning
                // that its values may differ; other mapped columns are returned bare.
                if (!string.Equals(etcColumn, "ETC_ErrorCode", StringComparison.OrdinalIgnoreCase))
                {
                    return column;
                }

                var errorCodeComment = EwiProcessor.ProcessEWI(
                    locationNode,
                    ctx,
                    IssueName.ErrorTable_ErrorCodeMayDiffer,
                    etcColumn);
                return Snow.Common.NodeCommentsUtils.ApplyBlockCommentToSqlNodeRight(column, errorCodeComment);
            }

            // Not derivable from descriptor decorations: emit NULL with an explanatory comment.
            var full = Sql.ExprAlias(
                Sql.LiteralExpr(SqlLiteral.Null),
                BuildAlias(etcColumn));
            // The comment names the ETC column that could not be derived from the decorations.
            var comment = EwiProcessor.ProcessEWI(
                locationNode,
                ctx,
                IssueName.ErrorTable_FromDecorationsNoCheckpointColumns,
                etcColumn);
            return Snow.Common.NodeCommentsUtils.ApplyBlockCommentToSqlNodeRight(full, comment);
        }
    }
}
