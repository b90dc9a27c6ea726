/*
 * Sets ExpressionRequiresColonBinding for the span of a Db2 VALUES clause. The flag is computed
 * when the clause is entered and reset to false after its children, so the nodes inside the clause
 * can read it.
 */
namespace Miberia.Snow.Db2ToSnow.Preprocess
{
    using global::Miberia.DB2.Sql.Ast;
    using global::Miberia.Snow.Common;
    using System.ComponentModel.Composition;

    [Export("PreProcessContract", typeof(Zenletia.Common.Tools.Composition.IExtensibleAstDelegate))]
    public class Db2ToSSValuesBinding : BaseSearchAstDelegate<Db2ValuesClause, Db2ToSnowPreProcessContext>
    {
        protected override void AfterChildren(Db2ValuesClause node, Db2ToSnowPreProcessContext ctx)
        {
            ctx.ExpressionRequiresColonBinding = false;

            base.AfterChildren(node, ctx);
        }

        protected override void EnterNodeLogic(Db2ValuesClause node, Db2ToSnowPreProcessContext ctx)
        {
            // True only when migrating to SnowScript, the code is embedded and the clause has an
            // INTO clause.
            ctx.ExpressionRequiresColonBinding = ctx?.ShouldMigrateToSnowScript == true && ctx.IsEmbedded &&
                node.IntoClause.HasValue;

            base.EnterNodeLogic(node, ctx);
        }
    }
}
