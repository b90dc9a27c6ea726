/*
 * Loads type parameters in two phases. The first adds a symbol under the current qualified name
 * with its boundary kind and an empty bound list; the second looks it up by name and fills in its
 * bound types, using '_Unresolved' placeholders for names the resolver can't find.
 */
using System.ComponentModel.Composition;
using Zenletia.Common.Tools.Composition;
using Snowflake.SnowConvert.Scala.AST;

namespace Snowflake.SnowConvert.Scala.SymbolTable;

[Export("SymbolLoader", typeof(IExtensibleAstDelegate))]
public class SclTypeParamLoader : SclLoaderDelegate<SclTypeParam>
{
    public override int Priority => 0; //! Ensure class is processed before any other instance.

    protected override void Visit1(SclTypeParam node, ISclSymbolTableLoaderContext ctx)
    {
        string name = node.GetName();
        SclTypeParamSymbol typeSymbol = new SclTypeParamSymbol(
            name,
            ctx.CurrentQualifiedName + "." + name,
            ctx.CurrentLibraryName,
            ctx.CurrentPackageName,
            ctx.CurrentOrigin,
            GetBoundaryType(node),
            [],
            null
        );
        ctx.SymbolTableLoader.AddSymbol(typeSymbol);
    }

    /// <summary>
    /// Only runs when the name resolves to a type-parameter symbol; anything else is left
    /// untouched.
    /// </summary>
    protected override void Visit2(SclTypeParam node, ISclSymbolTableLoaderContext ctx)
    {
        var symbol = ctx.SymbolResolver.GetSymbol(node.GetName(), supportUnresolved: true) as SclTypeParamSymbol;
        if (symbol is not null)
        {
            // Clearing first keeps a repeated second phase from duplicating bounds.
            symbol.BoundaryTypes.Clear();
            var boundTypes = GetBoundTypes(node, ctx, supportUnresolved: true);
            foreach (var boundType in boundTypes)
            {
                symbol.BoundaryTypes.Add(boundType);
            }
        }
    }

    /// <summary>
    /// Only the first kind present is used, checked in the order upper, lower, view, context; a
    /// parameter with none yields an empty list.
    /// </summary>
    private IEnumerable<ISclSymbol> GetBoundTypes(
        SclTypeParam typeParam,
        ISclSymbolTableLoaderContext ctx,
        bool supportUnresolved = false
    )
    {
        List<ISclSymbol> symbols = [];
        if (!string.IsNullOrEmpty(typeParam.GetUpperBoundTypeName()))
        {
            symbols.Add(GetSymbol(typeParam.GetUpperBoundTypeName(), ctx, supportUnresolved));
        }
        else if (!string.IsNullOrEmpty(typeParam.GetLowerBoundTypesName()))
        {
            symbols.Add(GetSymbol(typeParam.GetLowerBoundTypesName(), ctx, supportUnresolved));
        }
        else if (typeParam.GetViewTypeNames() is { Length: > 0 })
        {
            symbols.AddRange(typeParam.GetViewTypeNames().Select(x => GetSymbol(x, ctx, supportUnresolved)));
        }
        else if (typeParam.GetContextTypeNames() is { Length: > 0 })
        {
            symbols.AddRange(typeParam.GetContextTypeNames().Select(x => GetSymbol(x, ctx, supportUnresolved)));
        }

        return symbols;
    }

    /// <summary>
    /// With supportUnresolved, a name the resolver can't find gets a placeholder from
    /// GetUnresolvedSymbol; without it, null is returned.
    /// </summary>
    private ISclSymbol GetSymbol(string name, ISclSymbolTableLoaderContext ctx, bool supportUnresolved = false)
    {
        var symbol = ctx.SymbolResolver.GetSymbol(name, supportUnresolved: true);
        if (supportUnresolved && symbol is null)
        {
            symbol = GetUnresolvedSymbol(name, ctx);
        }
        return symbol;
    }

    /// <summary>
    /// Follows the same order as GetBoundTypes, so the kind matches the bounds loaded later; with
    /// no bound it is UnBound.
    /// </summary>
    private SclTypeParamBoundary GetBoundaryType(SclTypeParam node)
    {
        if (!string.IsNullOrEmpty(node.GetUpperBoundTypeName()))
        {
            return SclTypeParamBoundary.UpperBound;
        }
        if (!string.IsNullOrEmpty(node.GetLowerBoundTypesName()))
        {
            return SclTypeParamBoundary.LowerBound;
        }
        if (node.GetViewTypeNames() is { Length: > 0 })
        {
            return SclTypeParamBoundary.ViewBound;
        }
        if (node.GetContextTypeNames() is { Length: > 0 })
        {
            return SclTypeParamBoundary.ViewBound;
        }
        return SclTypeParamBoundary.UnBound;
    }
}
