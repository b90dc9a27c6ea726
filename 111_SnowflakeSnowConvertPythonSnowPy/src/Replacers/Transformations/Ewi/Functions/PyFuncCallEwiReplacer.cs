/*
 * Resolves the symbol of a Python function call for EWI handling, passing the enclosing primary
 * expression as its parent; it is exported only for "Spark->Snowpark".
 */
using System.ComponentModel.Composition;
using System.Linq;
using Zenletia.Common.Tools.Composition;
using Snowflake.SnowConvert.Python.AST;
using Snowflake.SnowConvert.Python.SymbolTable;
using Snowflake.SnowConvert.SparkCommon.Assessment.SmaContext;
using Snowflake.SnowConvert.SparkCommon.Contracts.Contexts;
namespace Snowflake.SnowConvert.PythonSnow.PythonToSnow.Replacers.Transformations.Ewi.Functions
{
    [Export("Spark->Snowpark", typeof(IExtensibleAstDelegate))]
    public class PyFuncCallEwiReplacer :
        EwiReplacerBase<PyFuncCall>
    {
        protected override IPySymbol GetSymbol<T>(T node, IPySclReplacerContext ctx)
        {
            // Takes the first PyPrimary in ctx.Parents, or null when there is none.
            var primaryParentNode = ctx.Parents.OfType<PyPrimary>().FirstOrDefault();
            return ctx.PySymbolResolver.GetSymbolWithParent(node as PyFuncCall, primaryParentNode);
        }
    }
}
