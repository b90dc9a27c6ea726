/*
 * Supplies the shared import loader with the parts of a plain `import a.b` statement: the imported
 * names as targets, with no from name and no relative prefix.
 */
using System.ComponentModel.Composition;
using Snowflake.SnowConvert.Python.AST;

namespace Snowflake.SnowConvert.Python.SymbolTable
{
    [Export("SymbolLoader", typeof(Zenletia.Common.Tools.Composition.IExtensibleAstDelegate))]
    public class PyImportNameLoader : PyImportFromBaseLoader<PyImportName>
    {
        protected override string GetFromName(PyImportName node, IPyLoaderContext ctx)
        {
            return null;
        }

        protected override string[] GetTargetNames(PyImportName node, IPyLoaderContext ctx)
        {
            return node.GetNames();
        }

        protected override string GetRelativePrefixNames(PyImportName node, IPyLoaderContext ctx)
        {
            // Plain imports have no leading dots, so there is no relative prefix to return.
            return null;
        }
    }
}
