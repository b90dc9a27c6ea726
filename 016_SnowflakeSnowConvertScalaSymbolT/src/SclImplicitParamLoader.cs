/*
 * Sets a flag on the shared context while parameters inside an implicit parameter list are
 * visited. SclBaseParamLoader reads this flag to mark a parameter as implicit and optional. The
 * class-parameter variant sets it during the second pass, the other during the first, and each
 * clears it on exit.
 */
using Zenletia.Common.Tools.Composition;
using Snowflake.SnowConvert.Scala.AST;
using System.ComponentModel.Composition;

namespace Snowflake.SnowConvert.Scala.SymbolTable;

[Export("SymbolLoader", typeof(IExtensibleAstDelegate))]

public class SclImplicitClassParamsLoader : SclLoaderDelegate<SclImplicitClassParams>
{
    public override int Priority => 0;

    protected override void Visit2(SclImplicitClassParams node, ISclSymbolTableLoaderContext ctx)
    {
        ctx.IsCurrentParamImplicit = true;
    }

    protected override void ExitNode2(SclImplicitClassParams node, ISclSymbolTableLoaderContext ctx)
    {
        ctx.IsCurrentParamImplicit = false;
    }
}

[Export("SymbolLoader", typeof(IExtensibleAstDelegate))]
public class SclImplicitParamLoader : SclLoaderDelegate<SclImplicitParams>
{
    public override int Priority => 0;

    protected override void Visit1(SclImplicitParams node, ISclSymbolTableLoaderContext ctx)
    {
        ctx.IsCurrentParamImplicit = true;
    }

    protected override void ExitNode1(SclImplicitParams node, ISclSymbolTableLoaderContext ctx)
    {
        ctx.IsCurrentParamImplicit = false;
    }
}
