/*
 * Rewrites `DataFrame.persist(...)` calls as `cache_result` with an empty `Option<PyArguments>` in
 * place of the original arguments. For example, the storage-level argument in `df.persist(level)`
 * is discarded. The call is matched by resolving its symbol against the nearest enclosing
 * `PyPrimary`.
 */
using Zenletia.Common.AST;
using Snowflake.SnowConvert.Python.AST;
using Snowflake.SnowConvert.SparkCommon.Assessment.SmaContext;
using Composition = System.ComponentModel.Composition;

using Zenletia.Common.Tools.Composition;

namespace Snowflake.SnowConvert.PythonSnow.PythonToSnow.Replacers.Transformations.Specifics.Persist;

using PyFuncCall = Snowflake.SnowConvert.Python.AST.PyFuncCall;


[Composition.Export("Spark->Snowpark", typeof(IExtensibleAstDelegate))]
public class PyFuncCallReplacer : PyReplacerBase<PyFuncCall, PyFuncCall>
{
    public override int Priority => 60;

    private const string PersistFunctionFullName = "pyspark.sql.dataframe.DataFrame.persist";

    /// <summary>
    /// An unresolved symbol makes the `?.` chain return null, which `?? false` turns into a
    /// non-match.
    /// </summary>
    public override bool ShouldTransform(PyFuncCall node, IPySclReplacerContext ctx) =>
       ctx.PySymbolResolver.GetSymbolWithParent(node, ctx.Parents.OfType<PyPrimary>().FirstOrDefault())?.FullName.Equals(PersistFunctionFullName) ?? false;


    public override bool Transform(PyFuncCall node, IPySclReplacerContext ctx, PyFuncCall originalNode, out PyFuncCall result)
    {
        var cacheResultArgument = "cache_result";

        // The copy is built from `originalNode`, renaming the function and replacing its arguments
        // with an empty `Option`.
        result = originalNode.Copy(
            PyEmit.Instance.Name(cacheResultArgument),
            arguments: new Option<PyArguments>()
        );

        return true;
    }
}
