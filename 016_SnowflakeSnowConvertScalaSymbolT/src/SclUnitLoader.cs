/*
 * Unwinds the scope state when a compilation unit is exited in any of the three passes. Each loop
 * runs count - 1 times and closes every scope above the first one. For example, a count of 3
 * closes two scopes and leaves one open. The first pass also empties the qualified-name stack and
 * pops one scope-symbol entry for each name it pops.
 */
using Zenletia.Common.Tools.Composition;
using Snowflake.SnowConvert.Scala.AST;
using Snowflake.SnowConvert.SparkCommon.Utils.Enums;
using System.ComponentModel.Composition;
using Snowflake.Common.SymbolTable.Interfaces;

namespace Snowflake.SnowConvert.Scala.SymbolTable;

[Export("SymbolLoader", typeof(IExtensibleAstDelegate))]

public class SclUnitLoader : SclLoaderDelegate<SclUnit>
{
    public override int Priority => 0;
    protected override bool IsScope => true;

    protected override void ExitNode1(SclUnit node, ISclSymbolTableLoaderContext ctx)
    {
        // The scope-symbol stack is popped in step with the qualified-name stack, so the two are
        // expected to hold the same number of entries.
        while (ctx.QualifiedNameStack.Count > 0)
        {
            ctx.QualifiedNameStack.Pop();
            ctx.ScopeSymbolStack.Pop();
        }

        var count = ctx.SymbolTableLoader.ScopeStackCount;
        for (var i = 1; i < count; i++)
        {
            MustCloseLoaderScope(ctx);
        }

        count = ctx.SymbolResolver.ScopeStackCount;
        for (var i = 1; i < count; i++)
        {
            MustCloseResolverScope(ctx);
        }
    }

    protected override void ExitNode2(SclUnit node, ISclSymbolTableLoaderContext ctx)
    {
        var count = ctx.SymbolTableLoader.ScopeStackCount;
        for (var i = 1; i < count; i++)
        {
            MustCloseLoaderScope(ctx);
        }

        count = ctx.SymbolResolver.ScopeStackCount;
        for (var i = 1; i < count; i++)
        {
            // In the second pass the two stacks are popped once per resolver scope closed, not
            // emptied, which relies on each opened resolver scope having pushed one entry onto
            // each stack.
            ctx.ScopeSymbolStack.Pop();
            ctx.QualifiedNameStack.Pop();
            this.MustCloseResolverScope(ctx);
        }
    }

    protected override void FinalExitNode(SclUnit node, ISclSymbolTableLoaderContext ctx)
    {
        var count = ctx.SymbolTableLoader.ScopeStackCount;
        for (var i = 1; i < count; i++)
        {
            MustCloseLoaderScope(ctx);
        }

        count = ctx.SymbolResolver.ScopeStackCount;
        for (var i = 1; i < count; i++)
        {
            this.MustCloseResolverScope(ctx);
        }
    }
}
