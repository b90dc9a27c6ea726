/*
 * Treats each name in a class's tail argument list as an inherited import, opening one
 * PyImportedSymbol per name on the loader context whose name is the name plus ".*". The first pass
 * creates these symbols. The second pass looks them up again under the same derived names,
 * refreshes their source full names and reopens them. Both passes close through the same exit
 * routine, which runs once per name, so the opens and closes have to stay paired.
 */
using System.ComponentModel.Composition;
using System.Linq;
using Zenletia.Common.Store;
using Snowflake.SnowConvert.Python.AST;
using Snowflake.SnowConvert.SparkCommon.Utils.Enums;

namespace Snowflake.SnowConvert.Python.SymbolTable.Loader.Variable;

[Export("SymbolLoader", typeof(Zenletia.Common.Tools.Composition.IExtensibleAstDelegate))]
public class PyTailArgumentsLoader : PyLoaderDelegate<PyTailArguments>
{
    protected override void Visit1(PyTailArguments node, IPyLoaderContext ctx)
    {
        if(ctx.CurrentSymbol is PyClassSymbol)
        {
            var names = node.GetNames();

            for (int i = 0; i < names.Length; i++)
            {
                var name = names[i];
                var symbolName = CreateInheritanceImportedName(name);

                // When a base name equals the current class's own name, as in class Foo(Foo), the
                // first imported symbol named Foo supplies its first source full name, which gets
                // ".*" appended; if there is none, "Foo.*" stays.
                if(ctx.CurrentSymbol.Name == name)
                {
                    var sourceFullName = ctx.SymbolResolver.GetSymbols().OfType<PyImportedSymbol>().FirstOrDefault(x => x.Name.Equals(name))?.SourceFullNames.FirstOrDefault();
                    symbolName = sourceFullName != null ? CreateInheritanceImportedName(sourceFullName) : symbolName;
                }

                // The new symbol's only source full name is its own ".*" name, and its full name
                // is that name prefixed with the current qualified name.
                var item = new PyImportedSymbol(
                    symbolName,
                    ctx.PrefixWithCurrentQualifiedName(symbolName),
                    ctx.CurrentPackageName,
                    ctx.CurrentOrigin,
                    new string [] { symbolName }
                );
                ctx.Open(item, IsScope);
            }
        }
    }
    /// <summary>
    /// Closes once per name, and only while the current symbol is an imported symbol; when the node
    /// opened nothing because the current symbol was not a class, the current symbol is not an
    /// imported symbol and nothing is closed.
    /// </summary>
    protected override void ExitNode1(PyTailArguments node, IPyLoaderContext ctx)
    {
        var count = node.GetNames().Length;
        for (var i = 0; i < count; i++)
        {
            if (ctx.CurrentSymbol is PyImportedSymbol)
            {
                ctx.Close(IsScope);
            }
        }
    }


    /// <summary>
    /// Derives names exactly as Visit1 does, so the resolver finds the symbols Visit1 registered,
    /// then updates their source full names before opening them.
    /// </summary>
    protected override void Visit2(PyTailArguments node, IPyLoaderContext ctx)
    {
        if (ctx.CurrentSymbol is PyClassSymbol)
        {
            foreach (var name in node.GetNames())
            {
                var symbolName = CreateInheritanceImportedName(name); 
                if(ctx.CurrentSymbol.Name == name)
                {
                    var sourceFullName = ctx.SymbolResolver.GetSymbols().OfType<PyImportedSymbol>().FirstOrDefault(x => x.Name.Equals(name))?.SourceFullNames.FirstOrDefault();
                    symbolName = sourceFullName != null ? CreateInheritanceImportedName(sourceFullName) : symbolName;
                }
                var currentSymbol = ctx.SymbolResolver.GetSymbolBase(symbolName) as PyImportedSymbol;
                ctx.UpdateSourceFullNames(currentSymbol);
                ctx.Open(currentSymbol, IsScope);
            }
        }
    }
    /// <summary>
    /// Uses the same closing logic as the first pass, so both passes pop the same number of
    /// symbols.
    /// </summary>
    protected override void ExitNode2(PyTailArguments node, IPyLoaderContext ctx)
    {
        ExitNode1(node, ctx);
    }

    /// <summary>
    /// For example, "Base" becomes "Base.*", which is used both as the symbol name and as its
    /// single source full name.
    /// </summary>
    private string CreateInheritanceImportedName(string name)
    {
        return name + ".*";
    }
}
