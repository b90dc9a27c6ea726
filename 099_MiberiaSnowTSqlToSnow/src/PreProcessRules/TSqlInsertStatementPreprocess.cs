/*
 * Handles INSERT statements. It keeps ctx.IsInsideInsertStatement true between BeforeChildren and
 * AfterChildren, registers each insert with the named-constraint owners, and may mark dynamic SQL
 * usage. For INSERT ... EXEC it decides whether the statement must be emitted as a procedural
 * insert.
 */
using System.ComponentModel.Composition;
using Zenletia.Common.Tools.Composition;
using Miberia.AnsiSql.AST;
using Miberia.Snow.Common;
using Miberia.Transact.Sql.Ast;

namespace Miberia.Snow.TSqlToSnow.PreProcessRules
{
    [Export("PreProcessContract", typeof(IExtensibleAstDelegate))]
    public class TSqlInsertStatementPreprocess : BaseSearchAstDelegate<SqlInsertStatement, TSqlPreProcessContext>
    {
        private readonly ITSqlDynamicSqlUsagesHelper TSqlDynamicSqlUsagesHelper;

        [ImportingConstructor]
        public TSqlInsertStatementPreprocess(
            [Import(AllowDefault = true)]
            ITSqlDynamicSqlUsagesHelper tSqlDynamicSqlUsagesHelper)
        {
            TSqlDynamicSqlUsagesHelper = tSqlDynamicSqlUsagesHelper;
        }

        protected override void BeforeChildren(SqlInsertStatement node, TSqlPreProcessContext ctx)
        {
            ctx.IsInsideInsertStatement = true;
        }

        protected override void Visit(SqlInsertStatement node, TSqlPreProcessContext ctx)
        {
            // Runs for every INSERT, before the EXEC check returns early, so plain inserts are
            // registered too.
            ctx.NamedConstraintOwners.RegisterInsert(node, ctx);
            // The helper import allows a default, so this call is skipped when the composition does
            // not provide it.
            TSqlDynamicSqlUsagesHelper?.MarkDynamicSqlUsage(node, ctx);

            // Null unless the body is INSERT INTO ... EXEC.
            var insertIntoExecute = GetInsertIntoExecute(node);
            if (insertIntoExecute is null)
            {
                return;
            }

            if (ctx.IsInsideProceduralObject()
                && insertIntoExecute.Execute.ExecuteBody is TSqlExecuteSpExecSqlBody)
            {
                // Marked only inside a procedural object and only for a TSqlExecuteSpExecSqlBody
                // execute body.
                TSqlDecorations.MarkSpExecuteSqlNestedInInsertExec(insertIntoExecute.Execute, ctx.ItemInstance);
            }

            // Inside a procedural object the insert is always marked. At top level it needs
            // ShouldMigrateToSnowScript and either CanLowerTopLevelInsertExecute, or
            // NeedsAnonymousBlock with a TSqlExecuteSpExecSqlBody of more than two parameters.
            // Three parameters qualify and two do not, and null Parameters compares as false.
            if (ctx.IsInsideProceduralObject()
                || (ctx.ShouldMigrateToSnowScript
                    && (TSqlDecorations.CanLowerTopLevelInsertExecute(insertIntoExecute, ctx)
                        || (ctx.NeedsAnonymousBlock
                            && insertIntoExecute.Execute.ExecuteBody is TSqlExecuteSpExecSqlBody topLevelSpExecuteSql
                            && topLevelSpExecuteSql.Parameters?.Count > 2))))
            {
                TSqlDecorations.MarkAsProceduralInsertIntoExecute(node, ctx.ItemInstance);
            }
        }

        private static TSqlInsertIntoExecute? GetInsertIntoExecute(SqlInsertStatement node)
        {
            if (node.Body is TSqlInsertBodyStatement insertBody
                && insertBody.IntoBody is TSqlInsertIntoBodyStatement insertIntoBody
                && insertIntoBody.InsertBody.HasValue
                && insertIntoBody.InsertBody.Value is TSqlInsertIntoExecute insertIntoExecute)
            {
                return insertIntoExecute;
            }

            return null;
        }

        protected override void AfterChildren(SqlInsertStatement node, TSqlPreProcessContext ctx)
        {
            // Reset after children so later statements are not treated as inside an INSERT.
            ctx.IsInsideInsertStatement = false;
        }
    }
}
