/*
 * Flags the table-name form of the OPENXML WITH clause as not applicable. Each clause this
 * delegate receives is returned unchanged, carrying a NotApplicableClause decoration placed to its
 * right with ClauseName as the message argument. TSqlOpenXmlReplacer keeps the clause among the
 * carried options, so the flag stays visible in the output.
 */
#nullable enable
using System.ComponentModel.Composition;
using Zenletia.Common.AST;
using Zenletia.Common.Tools.Composition;
using Miberia.Snow.Common;
using Miberia.Snow.Assessment;
using Miberia.Snow.Issues;
using Miberia.Transact.Sql.Ast;

namespace Miberia.Snow.TSqlToSnow
{
    [Export("Sy->Snow", typeof(IExtensibleAstDelegate))]
    [Export("TSql->Snow", typeof(IExtensibleAstDelegate))]
    public class TSqlOpenXmlWithTableNameClauseReplacer :
        TSqlSingleReplaceAstDelegate<
            TSqlOpenXmlWithTableNameClause,
            TSqlOpenXmlWithTableNameClause,
            TSqlToSnowContext
        >
    {
        private const string ClauseName = "OPENXML WITH TABLE NAME"; // DocumentationURL: https://learn.microsoft.com/en-us/sql/t-sql/statements/openxml-transact-sql?view=sql-server-ver17#xmlcolpattern

        protected override TSqlOpenXmlWithTableNameClause NewNode(TSqlOpenXmlWithTableNameClause node, TSqlToSnowContext ctx)
        {
            EwiProcessor.AddEwiDecoration(node, ctx, IssueName.NotApplicableClause, CommentPos.Right, ClauseName);
            return node;
        }
    }
}
