/*
 * Removes the ".sparkContext" member access on a SparkSession by replacing the tail with
 * NullNodes.TailDotName. The access is recognized by resolving the tail's symbol against its
 * enclosing primary. The replacer is registered for both the Spark-to-Snowpark and the Snowpark
 * Connect providers.
 */
using System.Linq;
using Zenletia.Common.Tools.Composition;
using Snowflake.SnowConvert.Python.AST;
using Snowflake.SnowConvert.SparkCommon.Assessment;
using Snowflake.SnowConvert.SparkCommon.Assessment.Extensions;
using Snowflake.SnowConvert.SparkCommon.Assessment.SmaContext;

namespace Snowflake.SnowConvert.PythonSnow.PythonToSnow.Replacers.Transformations.Specifics.SparkContext;

[PyProviderExport(PythonSnowConst.Spark_Snowpark_Provider)]
[PyProviderExport(PythonSnowConst.SnowparkConnect_Provider)]
public class PyTailDotNameReplacer : PyReplacerBase<PyTailDotName, PyTailDotName>
{
    private const string SparkContextFullName = "pyspark.sql.session.SparkSession.sparkContext";

    /// <inheritdoc />
    public override int Priority => 30;

    /// <inheritdoc />
    public override bool ShouldTransform(PyTailDotName node, IPySclReplacerContext ctx)
    {
        // The tail's symbol only resolves with its parent expression, so the first PyPrimary in
        // the context's parent list is used. If there is none, null is passed as the parent.
        var parentNode = ctx
            .Parents
            .OfType<PyPrimary>()
            .FirstOrDefault();

        var symbol = ctx.PySymbolResolver.GetSymbolWithParent(node, parentNode);
        return SparkContextFullName.Equals(symbol?.FullName);
    }

    /// <inheritdoc />
    public override bool Transform(PyTailDotName node, IPySclReplacerContext ctx, PyTailDotName originalNode, out PyTailDotName result)
    {
        result = NullNodes.TailDotName;
        return true;
    }
}
