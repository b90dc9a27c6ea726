/*
 * Marks each psql command option as an unsupported psql command and comments it out in the output,
 * for the Pg and Nz conversions, while keeping the node in the tree.
 */
using Miberia.Snow.Common;
using Miberia.Pg.Sql.Ast;
using System.ComponentModel.Composition;
using Zenletia.Common.Tools.Composition;
using Miberia.Snow.Common.Replacers;
using Zenletia.Common.Tools.PrettyPrinter;
using Zenletia.Common.AST;
using Miberia.Pg.Script.Ast;
using Miberia.Snow.Issues;


namespace Miberia.Snow.PgToSnow
{
    /// <summary>
    /// Comments out all PgsCommandOption nodes and adds an EWI to them
    /// </summary>
    [Export("Pg->Snow", typeof(IExtensibleAstDelegate))]
    [Export("Nz->Snow", typeof(IExtensibleAstDelegate))]
    public class PgCommandOptionsReplacer : TopLevelUnitReplaceAstDelegate<PgsCommandOption, PgsCommandOption, PgToSnowContext>
    {
        protected override PgsCommandOption NewNode(PgsCommandOption node, PgToSnowContext ctx)
        {
            EwiProcessor.AddEwiDecoration(node, ctx, IssueName.UnsupportedPsqlCommand);
            PrettyPrinter.CommentOut(ctx.ItemInstance, node);
            // Returns the same instance, so the option stays where it was, decorated and commented
            // out, rather than being replaced or dropped.
            return node;
        }
    }
}
