/*
 * Marks CREATE VIEW statements that have an OF type-name definition clause as unsupported. Like
 * Db2UnsupportedCreateTableReplacer, it keeps the node, tags it with DB2_CREATE_VIEW_OF_TYPE_NAME
 * and registers it as an invalid top-level object.
 */
using Zenletia.Common.Tools.Composition;
using Miberia.AnsiSql.AST;
using Miberia.DB2.Sql.Ast;
using Miberia.Snow.Assessment;
using Miberia.Snow.Common;
using Miberia.Snow.Issues;
using System.ComponentModel.Composition;

namespace Miberia.Snow.Db2ToSnow
{
    [Export("Db2->Snow", typeof(IExtensibleAstDelegate))]
    public class Db2UnsupportedCreateViewReplacer : Db2TopLevelObjectReplaceAstDelegate<SqlCreateView, SqlCreateView>
    {
        public override PriorityLevel SCPriority => PriorityLevel.Highest;

        protected override bool IsApplicable(SqlCreateView node, Db2ToSnowContext context)
        {
            // A null clause means an ordinary view, which this replacer leaves alone.
            return node.OfTypeViewDefinitionClause() != null;
        }

        protected override void InitTopLevelDependencies(SqlCreateView node, Db2ToSnowContext ctx)
        {
            // The view's children are not visited from here, so its body is not descended into.
            ctx.Visitor.SkipChildren();
        }

        protected override bool ReplaceTopLevel(SqlCreateView node, Db2ToSnowContext ctx, out SqlCreateView result)
        {
            result = node;
            EwiProcessor.AddEwiDecoration(result, ctx, IssueName.DB2_CREATE_VIEW_OF_TYPE_NAME);
            Common.Decorations.SetInvalidTopLevelObject(ctx.ItemInstance, result);
            return true;
        }
    }
}
