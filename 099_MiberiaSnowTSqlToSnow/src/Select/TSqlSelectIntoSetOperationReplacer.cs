/*
 * Replaces a set operation whose left operand is a SELECT ... INTO, bare or in parentheses, with a
 * create-table-as over the rebuilt set operation; it is exported for both the "Sy->Snow" and
 * "TSql->Snow" pipelines. CreateTableAs and GetLeftSelect are internal static so that the
 * parenthesized-select replacer can reuse them for the case IsApplicable here skips. NewNode
 * applies the same issue decorations as the single-select replacer.
 */
using System.ComponentModel.Composition;
using System.Linq;
using Zenletia.Common.AST;
using Zenletia.Common.Tools;
using Zenletia.Common.Tools.Composition;
using Miberia.Snow.Assessment;
using Miberia.Snow.Common;
using Miberia.Snow.TSqlToSnow.Tables;
using Miberia.AnsiSql.AST;
using Miberia.Snow.TSqlToSnow;
using Miberia.Transact.Sql.Ast;

namespace Miberia.Snow.TSqlToSnow.Select
{
    [Export("Sy->Snow", typeof(IExtensibleAstDelegate))]
    [Export("TSql->Snow", typeof(IExtensibleAstDelegate))]
    public class TSqlSelectIntoSetOperationReplacer
        : TSqlTopLevelQueryReplaceAstDelegate<SqlSetOperation, SqlCreateTable, CreateTableContextStruct>
    {
        protected override void BeforeChildren(
            SqlSetOperation node,
            TSqlToSnowContext ctx,
            ref CreateTableContextStruct localCtx
        )
        {
            TSqlToSnowTransformationUtilities.CheckTemporaryTable(
                (GetLeftSelect(node)?.SelectBody.IntoClause.Arguments.First as SqlArgument)
                    ?.Expr
                    as ISqlName,
                ref localCtx
            );
        }

        protected override bool IsApplicable(
            SqlSetOperation node,
            TSqlToSnowContext context,
            out CreateTableContextStruct localCtx
        )
        {
            localCtx = default(CreateTableContextStruct);
            // A set operation directly inside a parenthesized select is handled by
            // TSqlParenthesizedSelectIntoSetOperationReplacer instead.
            if (context.Parent is not TSqlParenthesizedSelect
                && GetLeftSelect(node) is { } select)
            {
                return TSqlSelectIntoTransformer.Instance.IsApplicable(select);
            }

            return false;
        }

        protected override SqlCreateTable NewNode(
            SqlSetOperation node,
            TSqlToSnowContext ctx,
            ref CreateTableContextStruct localCtx
        )
        {
            var createTable = CreateTableAs(node, ctx, ref localCtx);
            var name = (ISqlName)((SqlArgument)GetLeftSelect(node).SelectBody.IntoClause.Arguments.First).Expr;

            if (TSqlToSnowTransformationUtilities.IsGlobalTemporaryTable(name))
            {
                EwiProcessor.AddEwiDecoration(
                    createTable,
                    ctx,
                    Issues.IssueName.GlobalTemporaryTable
                );
            }

            if (ctx.SessionTableScope.IsCreationMarked(name.Names.LastOrDefault()))
            {
                EwiProcessor.AddEwiDecoration(
                    createTable,
                    ctx,
                    Issues.IssueName.SessionTableScopeQualification
                );
            }

            return createTable;
        }

        internal static SqlCreateTable CreateTableAs(
            SqlSetOperation node,
            TSqlToSnowContext ctx,
            ref CreateTableContextStruct localCtx
        )
        {
            var transformer = TSqlSelectIntoTransformer.Instance;
            var left = GetLeftSelect(node);
            // Only the left operand goes through Replace, and name qualification is always off
            // here, unlike in TSqlSelectIntoReplacer, which takes it from a PolyBase check.
            var query = transformer.Replace(left, ctx, out ISqlName tableName, usesTargetNameQualification: false);
            // The remaining parts are reused unchanged, with the replaced query as the new left
            // side.
            var setOperation = SqlEmit.Instance.SetOperation(query, node.Parts);
            return transformer.CreateTableAs(tableName, setOperation, localCtx.IsTemporal);
        }

        internal static SqlSelect GetLeftSelect(SqlSetOperation operation)
        {
            // For (SELECT ... INTO t FROM a) UNION SELECT ... FROM b this returns the inner
            // select. A nested set operation, or parentheses around anything other than a select,
            // gives null, so IsApplicable refuses the node.
            return operation.Left switch
            {
                TSqlParenthesizedSelect { SetQuery: SqlSelect select } => select,
                SqlSelect select => select,
                _ => null,
            };
        }
    }
}
