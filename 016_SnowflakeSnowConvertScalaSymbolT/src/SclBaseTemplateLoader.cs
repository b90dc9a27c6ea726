/*
 * Records what a class or trait template extends, in the second loading phase. Each listed name
 * that resolves to a scope symbol joins the current type's extended types and an inheritance
 * dependency entry keyed by the current scope's full name.
 */
using System.Collections.Generic;
using System.Linq;
using Snowflake.Common.SymbolTable.Interfaces;
using Snowflake.SnowConvert.Scala.AST;

namespace Snowflake.SnowConvert.Scala.SymbolTable;

public abstract class SclBaseTemplateLoader<T> : SclLoaderDelegate<T>
    where T : class, ISclTemplateOpt
{
    public override int Priority => 0; //! Ensure class is processed before any other instance.

    protected override void Visit2(T node, ISclSymbolTableLoaderContext ctx)
    {
        List<ISclScopeSymbol> extendTypes = [];
        foreach (string name in node.GetNames())
        {
            // Names that don't resolve to a scope symbol are dropped.
            if (ctx.SymbolResolver.GetSymbol(name, true) is SclScopeSymbol scopeSymbol)
            {
                extendTypes.Add(scopeSymbol);
                if (ctx.SymbolResolver.GetSymbol(ctx.CurrentScopeSymbol.Name, true) is SclTypeSymbol symbol)
                {
                    symbol.ExtendTypes.Add(scopeSymbol);
                }
            }
        }
        // A template that lists itself gets no entry.
        if (!extendTypes.Any(x => x.FullName.Equals(ctx.CurrentScopeSymbol.FullName)))
        {
            ctx.InheritanceDependencyDict[ctx.CurrentScopeSymbol.FullName] = new(ctx.CurrentScopeSymbol, extendTypes.ToArray());
        }
    }
}
