using System.ComponentModel.Composition;
using System.Linq;
using Zenletia.Common.AST;
using Zenletia.Common.Store;
using Zenletia.Common.Tools;
using Snowflake.SnowConvert.Python.AST;
using Snowflake.SnowConvert.Python.SymbolTable.Loader.Variable;

namespace Snowflake.SnowConvert.Python.SymbolTable
{
    public static class PyImportFromLoaderUtils
    {
        /// <summary>
        /// Returns null when there are no dots or when the dots reach beyond the stack. Otherwise
        /// it returns the name at that depth; in an __init__ source it goes one level deeper.
        /// </summary>
        internal static string GetPrefixNamesByDotOrEllipsis(Sequence<PyDotOrEllipsis> pyDotOrEllipsis, IPyLoaderContext ctx)
        {
            string targetScopeName = null;
            // This is for getting the last modules and relative imports
            var scopedPackageNames = ctx.SymbolStack.Select(x => x.Name).ToArray();

            if (pyDotOrEllipsis.Any())
            {
                // The sum of all the dots length
                int stepsOut = pyDotOrEllipsis.Sum(dot => dot.GetName().Length);
                if(stepsOut <= scopedPackageNames.Length)
                {
                    // We add 1 when the current module is an __init__ package
                    stepsOut = NamesHelper.IsInitModule(ctx.SymbolResolver.Source.Name) ? stepsOut + 1 : stepsOut;
                    // After the __init__ increment, stepsOut can equal the stack length, so it is
                    // checked against the length before indexing.
                    targetScopeName = stepsOut < scopedPackageNames.Length ? scopedPackageNames[stepsOut] : null;
                }
            }
            
            return targetScopeName;
        }
    }
}
