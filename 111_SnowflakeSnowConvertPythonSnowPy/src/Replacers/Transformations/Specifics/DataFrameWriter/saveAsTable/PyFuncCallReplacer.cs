/*
 * Rewrites the arguments of `DataFrameWriter.saveAsTable` calls. The call is matched by resolving
 * its symbol against the nearest enclosing `PyPrimary`. The matched node is then copied with an
 * argument list rebuilt by `PyArgsResolver.Resolve` followed by
 * `ArgFuncCallReplacer.CreatePyArgsExprs`. The function name is left unchanged.
 */
using Zenletia.Common.AST;
using Snowflake.SnowConvert.Python.AST;
using Snowflake.SnowConvert.PythonSnow.PythonToSnow.Utils;
using Snowflake.SnowConvert.SparkCommon.Assessment.SmaContext;
using Snowflake.SnowConvert.SparkCommon.Assessment.Utils;
using Composition = System.ComponentModel.Composition;

using Zenletia.Common.Tools.Composition;

namespace Snowflake.SnowConvert.PythonSnow.PythonToSnow.Replacers.Transformations.Specifics.DataFrameWriter.saveAsTable;

using PyFuncCall = Snowflake.SnowConvert.Python.AST.PyFuncCall;


[Composition.Export("Spark->Snowpark", typeof(IExtensibleAstDelegate))]
public class PyFuncCallReplacer : PyReplacerBase<PyFuncCall, PyFuncCall>
{
    public override int Priority => 40;

    private const string SaveAsTableFunctionFullName = "pyspark.sql.readwriter.DataFrameWriter.saveAsTable";

    public override bool ShouldTransform(PyFuncCall node, IPySclReplacerContext ctx)
    {
        // This requires at least one `PyPrimary` among the parents, because `First` throws when
        // there is none.
        var parent = ctx.Parents.OfType<PyPrimary>().First();
        // If the symbol doesn't resolve, the `?.` chain gives null and `?? false` turns that into
        // a non-match.
        return ctx.PySymbolResolver.GetSymbolWithParent( node, parent)?.FullName.Equals(SaveAsTableFunctionFullName) ?? false;
    }

    public override bool Transform(PyFuncCall node, IPySclReplacerContext ctx, PyFuncCall originalNode, out PyFuncCall result)
    {
        // The resolved arguments are converted back into argument expressions, and `Copy` replaces
        // only the arguments of the call.
        var argumentsResolution = PyArgsResolver.Resolve(node);
        var pyArguments = ArgFuncCallReplacer.CreatePyArgsExprs(argumentsResolution);
        result = node.Copy(arguments: pyArguments);
        return true;
    }
}
