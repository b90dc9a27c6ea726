/*
 * Turns each class constructor parameter into a property symbol in the first pass and assigns its
 * type in the second. A parameter written with var becomes a var symbol. One written with val, or
 * with no keyword, becomes a val symbol. The keyword also decides access: private when it is
 * absent and public otherwise. Symbols start without a type, and the second pass looks up the
 * declared type name, falling back to an unresolved type symbol.
 */
using Zenletia.Common.Tools.Composition;
using Snowflake.SnowConvert.Scala.AST;
using Snowflake.SnowConvert.SparkCommon.Utils.Enums;
using System.ComponentModel.Composition;
using Snowflake.Common.SymbolTable.Interfaces;

namespace Snowflake.SnowConvert.Scala.SymbolTable;

[Export("SymbolLoader", typeof(IExtensibleAstDelegate))]

public class SclClassParamLoader : SclLoaderDelegate<SclClassParam>
{
    public override int Priority => 0;

    protected override void Visit1(SclClassParam node, ISclSymbolTableLoaderContext ctx)
    {
        var name = node.GetName();
        var fullQualifiedName = ctx.CurrentQualifiedName + "." + name;
        var isVar = IsVar(node);
        var accessModifier = GetAccessModifier(node);
        // The type is passed as null here and is set only by Visit2.
        var symbol = CreatePropertySymbol(isVar, name, fullQualifiedName, null, accessModifier, ctx);
        ctx.SymbolTableLoader.AddSymbol(symbol);
    }
    protected override void Visit2(SclClassParam node, ISclSymbolTableLoaderContext ctx)
    {
        var symbol = ctx.SymbolResolver.GetSymbol(node.GetName(), true);
        // Only symbols whose type still resolves as unresolved are changed, so a type already
        // assigned is left alone.
        if (symbol is ISclSymbolWithType symbolWithType && SclSymbolResolver.IsUnresolvedType(symbolWithType.ResolveType(ctx.SymbolResolver)))
        {
            var typeName = node.GetTypeName();
            var typeSymbol = ctx.SymbolResolver.GetSymbol(typeName, true) as ISclTypeSymbol;
            if (typeSymbol is null)
            {
                typeSymbol = GetUnresolvedSymbol(typeName, ctx, Origin.Output);
            }
            symbolWithType.SetType(typeSymbol);
        }
    }

    private bool IsVar(SclClassParam node)
    {
        // Example: no keyword gives false, "var" gives true and "val" gives false; the comparison
        // is case-sensitive.
        var isVar = node.ValOrVar.Value is null? false : node.ValOrVar.Value.Text.Equals("var");
        return isVar;
    }

    private AccessModifier GetAccessModifier(SclClassParam node)
    {
        // Both val and var give Public, so only a bare parameter with no keyword is Private.
        var accessModifierValue = node.ValOrVar.Value is null ? AccessModifier.Private : AccessModifier.Public;
        return accessModifierValue;
    }

    private ISclSymbol CreatePropertySymbol(bool isVar, string name, string fullQualifiedName, ISclTypeSymbol typeSymbol, AccessModifier accessModifierValue, ISclSymbolTableLoaderContext ctx)
    => CreateVarOrValSymbol(isVar, name, fullQualifiedName,
            ctx.CurrentLibraryName, ctx.CurrentPackageName, ctx.CurrentOrigin,
            typeSymbol, SclScopeKind.Instance, accessModifierValue);

    /// <summary>
    /// A var symbol keeps the type symbol itself, while a val symbol stores only its full name, or
    /// null when no type is given, as in Visit1.
    /// </summary>
    private ISclSymbol CreateVarOrValSymbol(bool isVar, string name, string fullQualifiedName,
        string libraryName, string packageName, Origin origin, ISclTypeSymbol typeSymbol, SclScopeKind scopeKind, AccessModifier accessModifier)
        => isVar ? new SclVarSymbol(name, fullQualifiedName, libraryName, packageName, origin, typeSymbol, scopeKind, accessModifier) : new SclValSymbol(name, fullQualifiedName, libraryName, packageName, origin, typeSymbol?.FullName, scopeKind, accessModifier);

}
