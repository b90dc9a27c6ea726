/*
 * Tracks the access modifier of each top-level template definition: pushed onto the context stack
 * in the first phase and popped on exit, so it is on top while the definition's children are
 * visited.
 */
using System.ComponentModel.Composition;
using Zenletia.Common.Tools.Composition;
using Snowflake.SnowConvert.Scala.AST;

namespace Snowflake.SnowConvert.Scala.SymbolTable;

[Export("SymbolLoader", typeof(IExtensibleAstDelegate))]
public class SclTopStatTmplDefLoader : SclLoaderDelegate<SclTopStatTmplDef>
{
    public override int Priority => 0; //! Ensure class is processed before any other instance.

    protected override void Visit1(SclTopStatTmplDef node, ISclSymbolTableLoaderContext ctx)
    {
        var modifier = ModifierHelper.GetAccessModifier(node.Modifiers);
        ctx.AccessModifierStack.Push(modifier);
    }

    protected override void ExitNode1(SclTopStatTmplDef node, ISclSymbolTableLoaderContext ctx)
    {
        ctx.AccessModifierStack.Pop();
    }
}
