/*
 * Supplies the shared import loader with the parts of a `from . import x` statement: no from name,
 * the names after import as targets, and the package prefix reached by the leading dots.
 */
using System.ComponentModel.Composition;
using Zenletia.Common.AST;
using Zenletia.Common.Store;
using Zenletia.Common.Tools;
using Snowflake.SnowConvert.Python.AST;
using Snowflake.SnowConvert.Python.Parser;
using Snowflake.SnowConvert.Python.SymbolTable.Loader.Variable;

namespace Snowflake.SnowConvert.Python.SymbolTable
{
    [Export("SymbolLoader", typeof(Zenletia.Common.Tools.Composition.IExtensibleAstDelegate))]
    public class PyImportFromDotLoader : PyImportFromBaseLoader<PyImportFromDot>
    {
        protected override string GetFromName(PyImportFromDot node, IPyLoaderContext ctx)
        {
            // An empty from name makes the base loader take its prefix from GetRelativePrefixNames
            // when a target is "*".
            return string.Empty;
        }

        protected override string[] GetTargetNames(PyImportFromDot node, IPyLoaderContext ctx)
        {
            return node.ImportFromTargets.GetNames();
        }

        protected override string GetRelativePrefixNames(PyImportFromDot node, IPyLoaderContext ctx)
        {
            return PyImportFromLoaderUtils.GetPrefixNamesByDotOrEllipsis(node.DotOrEllipsis, ctx);
        }
    }
}
