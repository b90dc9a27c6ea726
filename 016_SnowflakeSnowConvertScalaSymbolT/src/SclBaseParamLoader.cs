/*
 * Records a parameter symbol for each matching node in the first pass and fills in its type in the
 * second. The first pass keeps the type name as written in the source on the symbol but sets no
 * type. The second pass looks that name up and, when nothing is found, uses an unresolved type
 * symbol in its place. Subclasses choose the node kind and supply IsClassParam.
 */
using Zenletia.Common.Tools.Composition;
using Snowflake.SnowConvert.Scala.AST;
using Snowflake.SnowConvert.SparkCommon.Utils.Enums;
using System.ComponentModel.Composition;

namespace Snowflake.SnowConvert.Scala.SymbolTable;

[Export("SymbolLoader", typeof(IExtensibleAstDelegate))]

public abstract class SclBaseParamLoader<T> : SclLoaderDelegate<T> where T: class, ISclParam
{
    public override int Priority => 0;

    protected override void Visit1(T node, ISclSymbolTableLoaderContext ctx)
    {
        var name = node.GetName();
        // A parameter counts as optional when the node says so or when it sits inside an implicit
        // parameter list, which the implicit-parameter loaders flag on the shared context.
        var param = new SclParamSymbol(name, ctx.CurrentQualifiedName + "." + name,
            ctx.CurrentLibraryName, ctx.CurrentPackageName, ctx.CurrentOrigin, null,
            ctx.IsCurrentParamImplicit, this.IsClassParam, node.IsOptional || ctx.IsCurrentParamImplicit, node.HasAsterisk);
        param.TypeFullNameFromAST = node.GetTypeName();

        ctx.SymbolTableLoader.AddSymbol(param);
    }

    protected override void Visit2(T node, ISclSymbolTableLoaderContext ctx)
    {
        //resolve it is a type 
        var name = node.GetName();
        var symbol = ctx.SymbolResolver.GetSymbol(name, true);
        // Only a parameter whose type is still unresolved is touched, so a type that is already
        // set is kept.
        if (symbol is SclParamSymbol scParam && SclSymbolResolver.IsUnresolvedType(scParam.Type))
        {
            var typeName = node.GetTypeName();
            var typeSymbolFound = ctx.SymbolResolver.GetSymbol(typeName, true) as ISclTypeSymbol;
            if (typeSymbolFound is null)
            {
                typeSymbolFound = GetUnresolvedSymbol(typeName, ctx, Origin.Output);
            }
            scParam.Type = typeSymbolFound;
        }
    }

    protected abstract bool IsClassParam { get; }
}
