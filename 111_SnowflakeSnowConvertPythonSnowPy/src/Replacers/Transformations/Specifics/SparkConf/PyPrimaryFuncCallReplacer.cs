/*
 * Rewrites any call whose resolved symbol name contains the SparkConf path into a session-builder
 * atom element. ShouldTransform looks up the call's symbol and gates Transform. Transform builds
 * the replacement, attaches an issue message naming the original symbol, and copies the connection
 * properties file into the output.
 */
using Zenletia.Common.Tools.Composition;
using Snowflake.SnowConvert.Python.AST;
using Snowflake.SnowConvert.Python.SymbolTable;
using Snowflake.SnowConvert.PythonSnow.Assessment;
using Snowflake.SnowConvert.PythonSnow.Assessment.IssueResources;
using Snowflake.SnowConvert.PythonSnow.PythonToSnow.Utils;
using Snowflake.SnowConvert.SparkCommon.Assessment.SmaContext;

namespace Snowflake.SnowConvert.PythonSnow.PythonToSnow.Replacers.Transformations.Specifics.SparkConf;

[PyProviderExport(PythonSnowConst.Spark_Snowpark_Provider)]
public class PyPrimaryFuncCallReplacer : PyReplacerBase<PyPrimaryFuncCall, PyPrimaryAtomElem>
{
    private const string SparkConf = "pyspark.conf.SparkConf";

    /// <inheritdoc/>
    public override int Priority => 30;

    /// <inheritdoc/>
    public override bool ShouldTransform(PyPrimaryFuncCall node, IPySclReplacerContext ctx)
    {
        var symbol = ctx.PySymbolResolver.GetSymbol(node);
        if (symbol is null)
        {
            return false;
        }

        // This is a substring match, not equality, so any full name that contains
        // "pyspark.conf.SparkConf" also qualifies. A call whose symbol cannot be resolved was
        // already rejected above.
        return symbol.FullName.Contains(SparkConf);
    }

    /// <inheritdoc/>
    public override bool Transform(PyPrimaryFuncCall node, IPySclReplacerContext ctx, PyPrimaryFuncCall originalNode, out PyPrimaryAtomElem result)
    {
        result = SessionBuilderHelper.CreatePyPrimaryAtomElem();
        GenerateSparkConfEWIMessage(originalNode, result, ctx);
        PyReplacerUtils.CopyConnectionPropertiesFile(ctx);

        return true;
    }

    private void GenerateSparkConfEWIMessage(PyPrimaryFuncCall originalNode, PyPrimaryAtomElem resultNode, IPySclReplacerContext ctx)
    {
        // The symbol comes from originalNode rather than from the rewritten node. The
        // null-conditional access lets an unresolved symbol pass a null name to the trimming
        // helper instead of throwing.
        var originalNodeSymbol = ctx.PySymbolResolver.GetSymbol(originalNode);
        var usageValues = new[] { NamesHelper.TrimStartSpecialErrorPackage(originalNodeSymbol?.FullName) };
        var issue = ctx.EwiCatalog.GetIssue(SmaIssues.Python.SparkConfigHasWorkaround);
        PyReplacerUtils.GenerateEwiMessage(resultNode, ctx, issue, usageValues);
    }
}
