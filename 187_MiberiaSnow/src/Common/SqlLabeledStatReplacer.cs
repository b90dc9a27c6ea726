/*
 * Removes a statement's label and emits only the labeled inner statement. It also adds an
 * UnsupportedLabel EWI naming the label, unless the statement is a terminated loop. The check
 * looks at both the current node and the original node held by the context, so a match in either
 * one suppresses the warning.
 */
using Zenletia.Common.AST;
using Miberia.AnsiSql.AST;
using Miberia.SnowFlake.Sql.Ast;
using Miberia.Snow.AnsiToSnow.Utils;
using Miberia.Snow.Common;
using Miberia.Snow.Issues;
using Miberia.Snow.Assessment;
using System.ComponentModel.Composition;
using AST = Miberia.AnsiSql.AST;

namespace Miberia.Snow.Common
{
    [Export("BQ->Snow", typeof(IExtensibleAstDelegate))]
    [Export("Dbx->Snow", typeof(IExtensibleAstDelegate))]
    [Export("GP->Snow", typeof(IExtensibleAstDelegate))]
    [Export("Spark->Snow", typeof(IExtensibleAstDelegate))]
    [Export("Hv->Snow", typeof(IExtensibleAstDelegate))]
    [Export("Nz->Snow", typeof(IExtensibleAstDelegate))]
    [Export("Pg->Snow", typeof(IExtensibleAstDelegate))]
    [Export("RS->Snow", typeof(IExtensibleAstDelegate))]
    [Export("Vt->Snow", typeof(IExtensibleAstDelegate))]
    public class SqlLabeledStatReplacer : SingleReplaceAstDelegate<SqlLabeledStat, SqlStat, ToSnowContext>
    {
        public override PriorityLevel SCPriority => PriorityLevel.Medium;

        /// <summary>
        /// The second check covers the case where the current statement no longer qualifies but the
        /// original labeled statement did. Either match suppresses the EWI.
        /// </summary>
        protected override SqlStat NewNode(SqlLabeledStat node, ToSnowContext ctx)
        {
            var newNode = Sf.Stat(node.Statement, false);
            if (!SqlStatementUtils.IsTerminatedLoop(node.Statement)
                && !(ctx.OriginalNode is SqlLabeledStat os
                && SqlStatementUtils.IsTerminatedLoop(os.Statement)))
            {
                EwiProcessor.AddEwiDecoration(newNode, ctx, IssueName.UnsupportedLabel, default, FormatLabel(node.Label));
            }
            return newNode;
        }

        /// <summary>
        /// Rebuilds the label text for the EWI message in the form it was written. A colon label L1
        /// gives "L1:", and any other label kind gives "&lt;&lt;L1&gt;&gt;".
        /// </summary>
        private string FormatLabel(SqlBaseLabel node)
        {
            var output = node.LabelName.GetName(NameFormat.SimpleQualified);

            if (node is SqlLabelNameColon)
            {
                return output + ":";
            }

            return "<<" + output + ">>";
        }
    }
}
