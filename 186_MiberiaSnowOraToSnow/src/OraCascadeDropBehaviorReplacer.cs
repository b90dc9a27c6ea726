/*
 * Replaces each Oracle drop-behavior node with a new SQL CASCADE drop behavior and is exported
 * under the "Ora->Snow" contract. It reports low priority through SCPriority.
 */
using Miberia.Ora.Sql.Ast;
using Miberia.Snow.Common;
using System.ComponentModel.Composition;
using Zenletia.Common.Tools.Composition;
using Miberia.AnsiSql.AST;
using Zenletia.Common.AST;
using Zenletia.Common.Tools.Transform;
using static Miberia.Snow.Common.BaseReplaceAstDelegate<Miberia.Ora.Sql.Ast.OraDropBehavior, Miberia.AnsiSql.AST.SqlCascadeDropBehavior, Miberia.Snow.OraToSnow.OraToSnowContext>;

namespace Miberia.Snow.OraToSnow
{
    [Export("Ora->Snow", typeof(IExtensibleAstDelegate))]
    public class OraCascadeDropBehaviorReplacer : SingleReplaceAstDelegate<OraDropBehavior, SqlCascadeDropBehavior, OraToSnowContext>
    {
        public override PriorityLevel SCPriority => PriorityLevel.Low;

        /// <summary>
        /// The input node and context are ignored, so every match yields the same CASCADE node.
        /// </summary>
        protected override SqlCascadeDropBehavior NewNode(OraDropBehavior node, OraToSnowContext ctx) => Sql.CascadeDropBehavior();
    }
}
