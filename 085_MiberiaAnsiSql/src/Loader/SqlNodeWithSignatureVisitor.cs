/*
 * Tracks state shared with the parameter loader while a node with a signature is visited. Entering
 * a procedure sets IsEmbeddedInProcedure, and leaving any signature node clears that flag and
 * resets the parameter counter.
 */
using System.ComponentModel.Composition;
using Zenletia.Common.Tools.Composition;
using Miberia.AnsiSql.AST;

namespace Miberia.AnsiSql.Loader;

[Export("FullSemanticAnalysis", typeof(IExtensibleAstDelegate))]
public class SqlNodeWithSignatureVisitor : SearchAstDelegate<ISqlNodeWithSignatureDefinition, SqlSymbolLoaderContext>
{
    public override int Priority => 0;

    protected override void EnterNode(ISqlNodeWithSignatureDefinition node, SqlSymbolLoaderContext ctx)
    {
        if (node is SqlCreateProcedure)
        {
            // Only procedures set the flag; other signature nodes leave it as it is.
            ctx.IsEmbeddedInProcedure = true;
        }

        base.EnterNode(node, ctx);
    }

    protected override void ExitNode(ISqlNodeWithSignatureDefinition node, SqlSymbolLoaderContext ctx)
    {
        // The flag is cleared for every signature node, not only for procedures.
        ctx.IsEmbeddedInProcedure = false;
        // Resetting here makes the next signature's parameters count again from zero.
        ctx.CurrentParameterIndex = 0;
        base.ExitNode(node, ctx);
    }
}
