/*
 * Replaces a matched SqlCaseWhen node with a new SqlCaseWhen that SqlEmit builds from the
 * original's condition and expression. It is exported through MEF under the "T12->SqlSnow"
 * contract and runs at WORKAROUND priority.
 */
using System.ComponentModel.Composition;
using Zenletia.Common.Tools.Composition;
using Miberia.AnsiSql.AST;
using Miberia.Snow.Common;
using Miberia.Snow.T12ToSnow;

namespace Miberia.Snow.T12ToSnow
{
    [Export("T12->SqlSnow", typeof(IExtensibleAstDelegate))]
    public class CaseWhenWorkaround : TdSingleReplaceAstDelegate<SqlCaseWhen, SqlCaseWhen, T12ToSnowReplacerContext>
    {
        public override PriorityLevel SCPriority { get { return PriorityLevel.WORKAROUND; } }

        protected override SqlCaseWhen NewNode(SqlCaseWhen node, T12ToSnowReplacerContext ctx)
        {
            // Only Condition and Expr are passed to the emitter, so the new node is built from
            // these two parts alone.
            return SqlEmit.Instance.CaseWhen(node.Condition, node.Expr);
        }
    }
}
