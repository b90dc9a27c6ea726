/*
 * Loads symbols for val and var declarations and for val pattern definitions. In the first pass,
 * each non-empty declared name gets an untyped, instance-scoped symbol under the current qualified
 * name. In the second pass, one type is resolved for the whole declaration: from its written type,
 * or from its expression when none is written, or as an unresolved placeholder. That type goes to
 * each name whose type is still unresolved, while tuple destructurings take one element type per
 * name.
 */
using System.ComponentModel.Composition;
using Snowflake.SnowConvert.Scala.AST;

namespace Snowflake.SnowConvert.Scala.SymbolTable;

public abstract class SclBaseValVarLoader<T> : SclLoaderDelegate<T> where T : class, ISclDclDef
{
    public override int Priority => 0;

    protected override void Visit1(T node, ISclSymbolTableLoaderContext ctx)
    {
        //Get names
        var names = node.GetNames();

        //Create symbols
        foreach (var name in names)
        {
            if (!string.IsNullOrEmpty(name))
            {
                var sym = CreateSymbol(name,
                    ctx.CurrentQualifiedName + "." + name, ctx.CurrentLibraryName, ctx.CurrentPackageName, ctx.CurrentOrigin, null, SclScopeKind.Instance, ctx.CurrentAccessModifier);

                ctx.SymbolTableLoader.AddSymbol(sym);
            }
        }
    }

    protected override void Visit2(T node, ISclSymbolTableLoaderContext ctx)
    {
        //Resolve type
        var typeSym = ResolveType(node, ctx, true);

        if (typeSym is not null)
        {
            //Assign possible tuple types
            if (node.IsVarValTupleDcl() && typeSym.FullName.Contains("scala.Tuple"))
            {
                // Taken only when the declaration destructures and the resolved type's full name
                // contains scala.Tuple. Otherwise each name gets the whole resolved type.
                AssignTupleTypes(typeSym, node, ctx);
                return;
            }
            
            //Resolve types for symbols
            foreach (var name in node.GetNames())
            {
                if (ctx.SymbolResolver.GetSymbol(name) is ISclSymbolWithType sym
                    && SclSymbolResolver.IsUnresolvedType(sym.ResolveType(ctx.SymbolResolver)))
                {
                    sym.SetType(typeSym);
                }
            }
        }
    }

    public abstract bool IsVal { get; }

    private void AssignTupleTypes(ISclSymbol typeSymbol, T node, ISclSymbolTableLoaderContext ctx)
    {
        var typeScopeSymbol = (typeSymbol as ISclScopeSymbol)!;
        
        // i counts every name, including names already typed, so each name keeps its tuple
        // position. Example: val (a, b) = (1, "x") gives a the type of _1 and b the type of _2. A
        // missing member yields a placeholder named after the tuple type plus ._2.
        var i = 0;
        foreach (var name in node.GetNames())
        {
            if (ctx.SymbolResolver.GetSymbol(name) is ISclSymbolWithType sym
                && SclSymbolResolver.IsUnresolvedType(sym.ResolveType(ctx.SymbolResolver)))
            {
                sym.SetType(
                    (typeScopeSymbol.GetSymbol($"_{i+1}") as ISclSymbolWithType)?.ResolveType(ctx.SymbolResolver)??
                    GetUnresolvedSymbol($"{typeSymbol.FullName}._{i+1}", ctx, Enums.Origin.Source));
            }

            i += 1;
        }
    }
    
    private ISclTypeSymbol ResolveType(T node, ISclSymbolTableLoaderContext ctx, bool supportUndefined = false)
    {
        var typeName = node.GetTypeName();
        
        ISclTypeSymbol? res;
        if (typeName is null)
        {
            res = ctx.SymbolResolver.ResolveType(node.GetExpression());
        }
        else
        {
            res = ctx.SymbolResolver.GetSymbol(typeName) as ISclTypeSymbol;
        }
        
        if (supportUndefined && res is null)
        {
            res = GetUnresolvedSymbol(typeName, ctx, Enums.Origin.Source);
        }
        return res;
    }

    /// <summary>
    /// Vals store the type as its full-name string, while vars store the type symbol itself.
    /// </summary>
    private ISclSymbol CreateSymbol(string name, string fullQualifiedName, string libraryName, string packageName, SparkCommon.Utils.Enums.Origin origin, ISclTypeSymbol? type, SclScopeKind scopeKind, AccessModifier accessModifier)
    {
        return IsVal 
            ? new SclValSymbol(name, fullQualifiedName, libraryName, packageName, origin, type?.FullName, scopeKind, accessModifier)
            : new SclVarSymbol(name, fullQualifiedName, libraryName, packageName, origin, type, scopeKind, accessModifier);
    }
}

[Export("SymbolLoader", typeof(Zenletia.Common.Tools.Composition.IExtensibleAstDelegate))]
public class SclDclValDclLoader : SclBaseValVarLoader<SclDclValDcl>
{
    public override bool IsVal => true;
}

[Export("SymbolLoader", typeof(Zenletia.Common.Tools.Composition.IExtensibleAstDelegate))]
public class SclDclVarDclLoader : SclBaseValVarLoader<SclDclVarDcl>
{
    public override bool IsVal => false;
}

[Export("SymbolLoader", typeof(Zenletia.Common.Tools.Composition.IExtensibleAstDelegate))]
public class SclPatVarDefValLoader : SclBaseValVarLoader<SclPatVarDefVal>
{
    public override bool IsVal => true;
}
