/*
 * Replaces a top-level SELECT ... INTO with a create-table-as node built by
 * TSqlSelectIntoTransformer. IsApplicable skips a select whose parent is a set operation, subquery
 * or parenthesized select, and records whether PolyBase external objects call for target name
 * qualification. BeforeChildren records temporary-table details in the local context and clears
 * the shared identity flag on the context. NewNode builds the table and points the original
 * select's row-count reads at the new table. It then adds issue decorations and, when the identity
 * flag was raised in the meantime, moves it onto the parent.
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
    [Export("TSql->Snow", typeof(IExtensibleAstDelegate))]
    public class TSqlSelectIntoReplacer
        : TSqlTopLevelQueryReplaceAstDelegate<SqlSelect, ISqlStatement, CreateTableContextStruct>
    {
        public override PriorityLevel SCPriority => PriorityLevel.High;

        protected override void BeforeChildren(
            SqlSelect node,
            TSqlToSnowContext ctx,
            ref CreateTableContextStruct localCtx
        )
        {
            TSqlToSnowTransformationUtilities.CheckTemporaryTable(
                (ISqlName)((SqlArgument)node.SelectBody.IntoClause.Arguments.First).Expr,
                ref localCtx
            );
            // Setting to false as default for the inline to avoid sending the value from the last
            // select into, which could lead errors.
            ctx.ShouldAddIdentityFmd = false;
        }

        protected override bool IsApplicable(
            SqlSelect node,
            TSqlToSnowContext context,
            out CreateTableContextStruct localCtx
        )
        {
            localCtx = default(CreateTableContextStruct);

            if (TSqlSelectIntoTransformer.Instance.IsApplicable(node)
                && context.Parent is not SqlSetOperation and not SqlSubQuery and not TSqlParenthesizedSelect)
            {
                // This value is passed to Replace in NewNode as its name qualification argument.
                localCtx.UsesTargetNameQualification =
                    TSqlDecorations.ContainsPolyBaseExternalObject(context);

                return true;
            }

            return false;
        }

        protected override ISqlStatement NewNode(
            SqlSelect node,
            TSqlToSnowContext ctx,
            ref CreateTableContextStruct localCtx
        )
        {
            var name = (ISqlName)((SqlArgument)node.SelectBody.IntoClause.Arguments.First).Expr;
            TSqlToSnowTransformationUtilities.CheckTemporaryTable(name, ref localCtx);

            var transformer = TSqlSelectIntoTransformer.Instance;
            // Replace returns the rewritten query and, through tableName, the target name that the
            // CREATE TABLE uses.
            var query = transformer.Replace(node, ctx, out ISqlName tableName, localCtx.UsesTargetNameQualification);
            var createTable = transformer.CreateTableAs(tableName, query, localCtx.IsTemporal);

            if (ctx.OriginalNode is SqlSelect originalSelect)
            {
                var createdTableName = tableName.GetName();
                // Each row-count read recorded for the original select is given the created
                // table's full name, so it refers to the new table after the rewrite.
                foreach (var rowCountRead in TSqlRowCountAfterSelectIntoDecorations
                    .RowCountReads(originalSelect, ctx.ItemInstance))
                {
                    TSqlRowCountAfterSelectIntoDecorations.SetCreatedTableFullName(
                        rowCountRead,
                        ctx.ItemInstance,
                        createdTableName
                    );
                }
            }

            if (TSqlToSnowTransformationUtilities.IsGlobalTemporaryTable(name))
            {
                EwiProcessor.AddEwiDecoration(createTable, ctx, Issues.IssueName.GlobalTemporaryTable);
            }

            if (ctx.SessionTableScope.IsCreationMarked(name.Names.LastOrDefault()))
            {
                EwiProcessor.AddEwiDecoration(createTable, ctx, Issues.IssueName.SessionTableScopeQualification);
            }

            // BeforeChildren cleared this flag, so it is true here only if something set it after
            // that reset. Clearing it again before decorating keeps it from carrying over to the
            // next SELECT INTO.
            if (ctx.ShouldAddIdentityFmd)
            {
                ctx.ShouldAddIdentityFmd = false;
                EwiProcessor.AddEwiDecoration(
                    ctx.Parent,
                    ctx.OriginalNode,
                    ctx,
                    Issues.IssueName.SelectIntoIdentityFmd
                );
                TSqlDecorations.SetShouldAddIdentityFmd(ctx.Parent, ctx.ItemInstance);
            }

            return createTable;
        }
    }
}
