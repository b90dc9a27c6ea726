/*
 * Leaves DB2 CREATE TABLESPACE statements untranslated. The node is kept as is, tagged with a
 * Db2CreateTablespace issue, recorded on the item instance as an invalid top-level object, and
 * commented out in the output.
 */
using Zenletia.Common.Tools.Composition;
using Miberia.DB2.Sql.Ast;
using static Miberia.Snow.Common.Decorations;
using System.ComponentModel.Composition;

namespace Miberia.Snow.Db2ToSnow
{
    [Export("Db2->Snow", typeof(IExtensibleAstDelegate))]
    public class Db2CreateTablespaceReplacer
    : Db2TopLevelObjectReplaceAstDelegate<Db2CreateTablespace, Db2CreateTablespace>
    {
        protected override bool ReplaceTopLevel(Db2CreateTablespace node, Db2ToSnowContext ctx, out Db2CreateTablespace result)
        {
            // The source node itself is the result; no Snowflake node is built.
            result = node;

            EwiProcessor.AddEwiDecoration(
                   result,
                   ctx,
                   Issues.IssueName.Db2CreateTablespace);

            ctx.ItemInstance.SetInvalidTopLevelObject(result);

            // Comment the node in the source code
            Zenletia.Common.Tools.PrettyPrinter.PrettyPrinter.CommentOut(ctx.ItemInstance, result);

            return true;
        }
        protected override void InitTopLevelDependencies(Db2CreateTablespace node, Db2ToSnowContext ctx)
        {
            // Children are skipped, so nothing inside the tablespace definition is visited or
            // replaced.
            ctx.Visitor.SkipChildren();
        }
    }
}
