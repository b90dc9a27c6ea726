using System.ComponentModel.Composition;
using Zenletia.Common.AST;
using Zenletia.Common.Tools.Composition;
using Snowflake.SnowConvert.Python.AST;
using Snowflake.SnowConvert.Python.SymbolTable;
using Snowflake.SnowConvert.PythonSnow.PythonToSnow.Replacers;
using Snowflake.SnowConvert.PythonSnow.PythonToSnow.Utils;
using Snowflake.SnowConvert.SparkCommon.Assessment.ConversionStatus;
using Snowflake.SnowConvert.SparkCommon.Assessment.Extensions;
using Snowflake.SnowConvert.SparkCommon.Assessment.SmaContext;
using Snowflake.SnowConvert.SparkCommon.Contracts.Contexts;
using Snowflake.SnowConvert.SparkCommon.Contracts.Issue;

namespace Snowflake.SnowConvert.PythonSnow.PythonToSnow.SnowparkConnect.Replacers;

/// <summary>
/// Default PySparkConnect EwiReplacer to process pyspark
/// class constructors imports and membertype access.
/// </summary>
public abstract class PySCDefaultEwiReplacer<TNode> : PyReplacerBase<TNode, TNode>
    where TNode : class, IPyCompound
{
    private const string PySparkPrefix = "pyspark.";

    // Higher priority to be executed before the FunCallReplacer. This allows us to know if
    // the current node has an EWI and generates the EWI in the original node.
    public override int Priority => 10;

    public override bool ShouldTransform(TNode node, IPySclReplacerContext ctx)
    {
        var symbol = GetSymbol(node, ctx);
        var conversionItem = ctx.GetConversionStatusItem(symbol);
        // Only symbols from the pyspark namespace that carry a catalog issue code get a warning;
        // anything else is left to later replacers.
        return conversionItem.ConversionNamesData.SourceFullName.StartsWith(PySparkPrefix)
               && !string.IsNullOrEmpty(conversionItem.ScosEwi);
    }

    public override bool Transform(
        TNode node,
        IPySclReplacerContext ctx,
        TNode originalNode,
        out TNode result
    )
    {
        var symbol = GetSymbol(node, ctx);
        var conversionItem = ctx.GetConversionStatusItem(symbol);
        // The issue code from the conversion status is looked up in the catalog, so it must exist
        // there.
        var scosEwiData = ctx.EwiCatalog.GetIssue(conversionItem.ScosEwi);
        // The warning is recorded with the full source name as its argument and the node is
        // returned unchanged; only the issue is added here.
        PyReplacerUtils.GenerateEwiMessage(node, ctx, scosEwiData, [conversionItem.ConversionNamesData.SourceFullName]);
        result = node;
        return true;
    }
}
