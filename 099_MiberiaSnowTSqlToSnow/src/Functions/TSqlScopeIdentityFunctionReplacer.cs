/*
 * Rewrites SCOPE_IDENTITY(), for both T-SQL and Sy input, into a query that reads the identity
 * value produced by the last INSERT the resolver can trace, but only inside a routine body and
 * only when the context asks for script migration. IsApplicable gates on the context flags and
 * then on ancestry. NewNode asks the insert resolver for the last identity insert and hands its
 * info to the read-query builder. When the resolver fails, NewNode keeps the call and flags it
 * with an issue chosen from the failure reason.
 */
using System.ComponentModel.Composition;
using Zenletia.Common.Tools.Composition;
using Miberia.AnsiSql.AST;
using Miberia.Snow.Issues;
using Miberia.Snow.TSqlToSnow.Utils;
using Miberia.Transact.Sql.Ast;

namespace Miberia.Snow.TSqlToSnow.Functions
{
    [Export("TSql->Snow", typeof(IExtensibleAstDelegate))]
    [Export("Sy->Snow", typeof(IExtensibleAstDelegate))]
    public class TSqlScopeIdentityFunctionReplacer
        : TSqlSingleReplaceAstDelegate<SqlFunctionExpr, SqlExpr, TSqlToSnowContext>
    {
        readonly ITSqlIdentityReadQueryBuilder identityReadQueryBuilder;
        private readonly ITSqlIdentityInsertResolver identityInsertResolver;

        [ImportingConstructor]
        public TSqlScopeIdentityFunctionReplacer(
            ITSqlIdentityReadQueryBuilder identityReadQueryBuilder,
            ITSqlIdentityInsertResolver identityInsertResolver)
        {
            this.identityReadQueryBuilder = identityReadQueryBuilder;
            this.identityInsertResolver = identityInsertResolver;
        }

        protected override object SelectionKey => "SCOPE_IDENTITY";

        protected override bool IsApplicable(SqlFunctionExpr node, TSqlToSnowContext context)
        {
            // The script-migration flag and the script-node position are checked before any parent
            // walk; if either fails, the call is left for other replacers.
            if (context.ShouldMigrateToSnowScript == false
                || context.IsInsideScriptNode() == false)
            {
                return false;
            }

            // Outside a procedure/function/trigger body the function is left unchanged.
            var parents = context.GetParents();
            // The context is passed through as state to the predicate; a non-null first match
            // means some ancestor is a TSqlRoutineBody, however deeply the call is nested.
            var inRoutineBody = parents.FirstOrDefault(
                context,
                (ctx, item) => item is TSqlRoutineBody) != null;
            if (inRoutineBody == false)
            {
                return false;
            }

            return true;
        }

        protected override SqlExpr NewNode(SqlFunctionExpr node, TSqlToSnowContext ctx)
        {
            // The resolution carries either Info, when an INSERT into a table with an identity
            // column was found, or a FailureReason explaining why not.
            var resolution = identityInsertResolver.ResolveLastIdentityInsert(ctx, true);
            if (resolution.Info == null)
            {
                // UnresolvableTable and NoIdentityColumn each get their own issue; every other
                // reason, including any added to the enum later, falls to the generic function
                // issue.
                var issueName = resolution.FailureReason switch
                {
                    TSqlIdentityRetrievalHelper.IdentityInsertFailureReason.UnresolvableTable =>
                        IssueName.SYBASE_IDENTITY_TABLE_REQUIRES_MANUAL_MIGRATION,
                    TSqlIdentityRetrievalHelper.IdentityInsertFailureReason.NoIdentityColumn =>
                        IssueName.SYBASE_IDENTITY_COLUMN_REQUIRES_MANUAL_MIGRATION,
                    _ => IssueName.SYBASE_IDENTITY_FUNCTION_REQUIRES_MANUAL_MIGRATION
                };

                // No resolvable INSERT precedes SCOPE_IDENTITY(); keep the original call and
                // flag it for manual migration.
                return EmitWarningAndKeepOriginal(node, ctx, issueName);
            }

            // Info is nullable, so Value is read only after the null check above has passed.
            return identityReadQueryBuilder.BuildAtStatementQuery(resolution.Info.Value, ctx);
        }

        private SqlExpr EmitWarningAndKeepOriginal(
            SqlFunctionExpr node,
            TSqlToSnowContext ctx,
            IssueName issueName)
        {
            // The warning is attached to the original node, and that same node is returned, so the
            // output still contains SCOPE_IDENTITY() with the issue above it.
            EwiProcessor.AddEwiDecoration(node, ctx, issueName, Zenletia.Common.AST.CommentPos.NodeTop);
            return node;
        }
    }
}
