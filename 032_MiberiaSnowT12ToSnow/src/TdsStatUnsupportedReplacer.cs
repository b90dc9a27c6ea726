/*
 * Selects script statements that parsed without error and are semicolon-terminated wrappers around
 * an IScriptStat. It hands them to the comment-out base replacer with the ScriptStatNotSupported
 * issue.
 */
using Zenletia.Common.AST;
using Zenletia.Common.Tools.Composition;
using Miberia.Snow.Common;
using Miberia.Snow.Issues;
using Miberia.T12Data.Script.Ast;
using SnowFlake.Common.Script.Ast;
using System.ComponentModel.Composition;

namespace Miberia.Snow.T12ToSnow
{
    [Export("T12->SqlSnow", typeof(IExtensibleAstDelegate))]
    public class TdsStatUnsupportedReplacer : BaseCommentOutEwiReplacer<TdsStat, T12ToSnowReplacerContext>
    {
        protected override bool IsApplicable(TdsStat node, T12ToSnowReplacerContext context)
        {
            // Error nodes, and any TdsStat that is not a TdsStatementSColon, are never selected.
            if(!node.IsError) 
            {
                if (node is TdsStatementSColon stmtSColon)
                    return stmtSColon.Statement is IScriptStat;
                return false;
            }
            return false;
        }

        protected override IssueName IssueToApply(TdsStat node, T12ToSnowReplacerContext ctx) => IssueName.ScriptStatNotSupported;
    }
}
