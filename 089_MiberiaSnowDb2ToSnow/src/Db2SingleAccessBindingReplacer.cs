/*
 * Turns a single-name expression into a host parameter name when all of these hold: the name is a
 * binding, it is not excluded from binding, the context is inside a procedural object, and
 * migration to Snowflake Scripting is on.
 */
using Zenletia.Common.Tools.Composition;
using Miberia.AnsiSql.AST;
using Miberia.Snow.Common;

using System.ComponentModel.Composition;

namespace Miberia.Snow.Db2ToSnow
{
    [Export("Db2->Snow", typeof(IExtensibleAstDelegate))]
    public class Db2SingleAccessBindingReplacer : SingleReplaceAstDelegate<SqlSingleNameExpr, SqlHostParameterName, Db2ToSnowContext>
    {
        public override PriorityLevel SCPriority => PriorityLevel.HigherBut1;//Enter operation priority
        protected override bool IsApplicable(SqlSingleNameExpr node, Db2ToSnowContext context)
        {
            var isParam = Db2BindingManager.Instance.IsBinding(node, context.ItemInstance) && !Db2BindingManager.Instance.MustNotBeBinded(node, context.ItemInstance);
            var consideredCondition = context is not null && context.IsInsideProceduralObject;
            return context.ShouldMigrateToSnowScript & consideredCondition & isParam;
        }

        protected override SqlHostParameterName NewNode(SqlSingleNameExpr node, Db2ToSnowContext ctx)
        {
            // Keeps the name in its delimited format before wrapping it as a host parameter.
            var name = node.GetName(NameFormat.DelimitedName);
            return Sql.HostParameterName(Sql.SingleNameExpr(name));
        }
    }
}
