/*
 * Replaces each Db2UpdateTargetOnly node with an ordinary update target built from its name alone,
 * so no other part of that node reaches the output.
 */
namespace Miberia.Snow.Db2ToSnow
{
    using Zenletia.Common.AST;
    using global::Miberia.AnsiSql.AST;
    using global::Miberia.DB2.Sql.Ast;
    using global::Miberia.Snow.Common;
    using Miberia.Snow.Common;
    using System.ComponentModel.Composition;

    [Export("Db2->Snow", typeof(Zenletia.Common.Tools.Composition.IExtensibleAstDelegate))]
    public class Db2UpdateTargetOnlyReplacer : SingleReplaceAstDelegate<Db2UpdateTargetOnly, SqlUpdateTarget, Db2ToSnowContext>
    {
        protected override SqlUpdateTarget NewNode(Db2UpdateTargetOnly node, Db2ToSnowContext ctx)
        {
            return SqlEmit.Instance.UpdateTargetName(node.Name);
        }
    }
}
