/*
 * Exported SymbolLoader delegate that, in the Visit1 pass, records the type wrapped by an implicit
 * top-level statement's class parameter clause.
 */
using System.ComponentModel.Composition;
using System.Linq;
using Zenletia.Common.Tools.Composition;
using Snowflake.SnowConvert.Scala.AST;

namespace Snowflake.SnowConvert.Scala.SymbolTable.Loader.Parameters;

[Export("SymbolLoader", typeof(IExtensibleAstDelegate))]
public class SclClassParamClauseLoader : SclLoaderDelegate<SclClassParamClause>
{
    public override int Priority => 0;

    protected override void Visit1(SclClassParamClause node, ISclSymbolTableLoaderContext ctx)
    {
        if (ctx.IsCurrentTopStatImplicit && node.ClassParams.HasValue)
        {
            // Only a clause with exactly one parameter names a wrapped type; its symbol is stored
            // when it is a scope symbol, otherwise null is stored.
            if (node.ClassParams.Value.GetParamTypes().Length == 1)
            {
                var firstParam = node.ClassParams.Value.GetParamTypes().First();
                ctx.CurrentImplicitType = ctx.SymbolResolver.GetSymbol(firstParam) as ISclScopeSymbol;
            }
        }
    }
}
