using Miberia.Assessment.AssessmentMode;
using Miberia.AnsiSql.AST;
using Miberia.Snow.Common;
using Miberia.Snow.Issues;
using Miberia.Transact.Sql.Ast;

using Zenletia.Common.Tools.Composition;
using System.ComponentModel.Composition;

namespace Miberia.Snow.TSqlToSnow
{
    /// <summary>
    /// REVERT is unsupported because Snowflake has no impersonation concept;
    /// the statement is kept and flagged with an EWI.
    /// </summary>
    [Export("Sy->Snow", typeof(IExtensibleAstDelegate))]
    [Export("TSql->Snow", typeof(IExtensibleAstDelegate))]
    public class TSqlRevertStatementReplacer
        : TSqlSingleReplaceAstDelegate<TSqlRevertStatement, TSqlRevertStatement, TSqlToSnowContext>
    {
        protected override TSqlRevertStatement NewNode(TSqlRevertStatement node, TSqlToSnowContext ctx)
        {
            // The original node is returned as it is, so the statement text survives unchanged and
            // only the EWI is added.
            var emit = node;

            // The original node is passed along with the context, so the EWI refers to the source
            // statement.
            EwiProcessor.AddEwiDecoration(emit, ctx.OriginalNode, ctx, IssueName.TSqlRevertNotApplicable);

            return emit;
        }
    }
}
