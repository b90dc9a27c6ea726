/*
 * Adds a feature-not-supported EWI before a Snowflake Scripting FETCH ... BULK COLLECT when any of
 * its targets is not a simple name. The statement node itself is returned unchanged apart from
 * that decoration.
 */
using Zenletia.Common.AST;
using Zenletia.Common.Tools.Composition;
using Miberia.AnsiSql.AST;
using Miberia.Ora.Sql.Ast;
using Miberia.Snow.Assessment;
using Miberia.Snow.Common;
using Miberia.Snow.Issues;
using System.ComponentModel.Composition;

namespace Miberia.Snow.OraToSnow
{
    /// <summary>
    /// Reports BULK COLLECT INTO fetches whose targets are not all simple names.
    /// </summary>
    [Export("Ora->Snow", typeof(IExtensibleAstDelegate))]
    public class OraToSSFetchBulkCollectElementTargetReplacer
        : SingleReplaceAstDelegate<SqlFetchStatement, SqlFetchStatement, OraToSnowContext>
    {
        /// <summary>
        /// Text placed in the EWI to name the unsupported feature.
        /// </summary>
        private const string UnsupportedFunctionality = "RECORDS AND COLLECTIONS";

        public override PriorityLevel SCPriority => PriorityLevel.MoreThanVeryHigh;

        protected override void BeforeChildren(SqlFetchStatement node, OraToSnowContext ctx)
        {
            base.BeforeChildren(node, ctx);
            // Children are skipped, so nested nodes of a flagged fetch are not rewritten further.
            ctx.Visitor.SkipChildren();
        }

        protected override bool IsApplicable(SqlFetchStatement node, OraToSnowContext context)
        {
            // Non-bulk fetches, and bulk fetches whose targets are all simple names, are left to
            // other delegates.
            return context.IsSnowScriptTarget()
                && node.Action.Value is OraFetchBulkCollect bulkAction
                && !bulkAction.HasOnlyNamedTargets();
        }

        protected override SqlFetchStatement NewNode(SqlFetchStatement node, OraToSnowContext ctx)
        {
            EwiProcessor.AddEwiDecoration(
                    node,
                    ctx,
                    IssueName.FeatureNotSupported,
                    CommentPos.Before,
                    UnsupportedFunctionality);

            return node;
        }
    }
}
