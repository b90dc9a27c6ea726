/*
 * Flags a Snowflake Scripting FETCH ... BULK COLLECT with a LIMIT into a single named target, when
 * the recorded BULK COLLECT targets mark that name as a repeated bounded fetch. In that case it
 * adds a feature-not-supported EWI before the statement.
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
    /// Reports LIMIT-bounded BULK COLLECT fetches into a named target that are recognized
    /// as repeated bounded fetches.
    /// </summary>
    [Export("Ora->Snow", typeof(IExtensibleAstDelegate))]
    public class OraToSSFetchBulkCollectLimitReplacer
        : SingleReplaceAstDelegate<SqlFetchStatement, SqlFetchStatement, OraToSnowContext>
    {
        private const string UnsupportedFunctionality = "RECORDS AND COLLECTIONS";

        public override PriorityLevel SCPriority => PriorityLevel.VeryLow;

        protected override bool IsApplicable(SqlFetchStatement node, OraToSnowContext context)
        {
            // Every condition must hold. A missing LIMIT, a target that is not a name, or a false
            // lookup leaves the statement alone, and comparing the null-conditional result with
            // true treats missing target data as false.
            return context.IsSnowScriptTarget()
                && node.Action.Value is OraFetchBulkCollect { NumericExpr: var limit } && limit.HasValue
                && node.FetchTarget is SqlFetchName targetName
                && context.BulkCollectIntoTargets?.IsRepeatedBoundedFetch(
                    targetName.Name.GetName(NameFormat.QuotedOrUpperCase)) == true;
        }

        protected override SqlFetchStatement NewNode(SqlFetchStatement node, OraToSnowContext ctx)
        {
            EwiProcessor.AddEwiDecoration(
                    node,
                    ctx,
                    IssueName.FeatureNotSupported,
                    CommentPos.Before,
                    UnsupportedFunctionality);

            // The same node is returned, so only the EWI decoration changes.
            return node;
        }
    }
}
