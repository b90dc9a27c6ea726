/*
 * Records EWI messages for dotted tail names, resolving each one together with an enclosing
 * primary expression, not on its own as the base does.
 */
using Zenletia.Common.Tools.Composition;
using Snowflake.SnowConvert.Python.AST;
using Snowflake.SnowConvert.Python.SymbolTable;
using Snowflake.SnowConvert.PythonSnow.PythonToSnow.Replacers.Transformations.Ewi.Variables;
using Snowflake.SnowConvert.SparkCommon.Assessment.SmaContext;
using System.ComponentModel.Composition;

namespace Snowflake.SnowConvert.PythonSnow.PythonToSnow.Replacers.Transformations.Ewi.Variables
{

    [Export("Spark->Snowpark", typeof(IExtensibleAstDelegate))]
    public class PyTailDotNameEwiReplacer : EwiReplacerBase<PyTailDotName>
    {
        protected override IPySymbol GetSymbol<T>(T node, IPySclReplacerContext ctx)
        {
            // The first PyPrimary in ctx.Parents is used; if there is none, null is passed as the
            // parent.
            var parent = ctx.Parents.OfType<PyPrimary>().FirstOrDefault();
            return ctx.PySymbolResolver.GetSymbolWithParent(node as PyTailDotName, parent);
        }
    }
}
