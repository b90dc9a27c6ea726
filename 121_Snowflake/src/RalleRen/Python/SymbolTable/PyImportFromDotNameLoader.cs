/*
 * Supplies the shared import loader with the parts of a `from .pkg import x` statement: the dotted
 * name as the from name, the imported names as targets, and the dot-derived prefix.
 */
using System.ComponentModel.Composition;
using Snowflake.SnowConvert.Python.AST;

namespace Snowflake.SnowConvert.Python.SymbolTable
{
    [Export("SymbolLoader", typeof(Zenletia.Common.Tools.Composition.IExtensibleAstDelegate))]
    public class PyImportFromDotNameLoader : PyImportFromBaseLoader<PyImportFromDotName>
    {
        protected override string GetFromName(PyImportFromDotName node, IPyLoaderContext ctx)
        {
            // The base loader counts the leading dots separately to set how many scopes out the
            // import resolves.
            return node.DottedName.GetName();
        }

        protected override string[] GetTargetNames(PyImportFromDotName node, IPyLoaderContext ctx)
        {
            return node.ImportFromTargets.GetNames();
        }

        protected override string GetRelativePrefixNames(PyImportFromDotName node, IPyLoaderContext ctx)
        {
            return PyImportFromLoaderUtils.GetPrefixNamesByDotOrEllipsis(node.DotOrEllipsis, ctx);
        }
    }
}
