/*
 * Flags the SQL argument of calls that resolve to SparkSession.sql so that its text is later
 * handled as embedded SQL, and leaves the call node itself unchanged. ShouldTransform picks the
 * calls by resolving their symbol. BeforeChildren marks the argument node and records whether it
 * is an interpolated string. Transform hands back the same node and reports success.
 */
using Snowflake.SnowConvert.SparkSnowCommon.Utils;
using Zenletia.Common.Tools.Composition;
using Snowflake.SnowConvert.PythonSnow.PythonToSnow.Replacers.Transformations;
using Snowflake.SnowConvert.SparkCommon.Contracts.Contexts;
using Snowflake.SnowConvert.SparkCommon.Assessment.Utils;
using Snowflake.SnowConvert.SparkCommon.Assessment.SmaContext;
using Snowflake.SnowConvert.Python.AST;
using Snowflake.SnowConvert.PythonSnow.Common.Visitors;
using System.ComponentModel.Composition;
using System.Linq;
using System.Collections.Generic;

namespace Snowflake.SnowConvert.PythonSnow.PythonToSnow.Replacers;

[Export("LiteralSql", typeof(IExtensibleAstDelegate))]
public class PyFuncCallReplacer : PyReplacerBase<PyFuncCall, PyFuncCall>
{
    /// <summary>
    /// Fully qualified names of the calls whose argument is treated as SQL; it holds exactly one
    /// entry.
    /// </summary>
    private HashSet<string> SqlEmbeddedFunctions = new()
    {
        "pyspark.sql.session.SparkSession.sql"
    };

    public override bool ShouldTransform(PyFuncCall node, IPySclReplacerContext ctx)
    {
        // The first PyPrimary in ctx.Parents, or null when there is none, is passed as context for
        // symbol resolution.
        var parentPyPrimary = ctx.Parents.OfType<PyPrimary>().FirstOrDefault();
        var symbol = ctx.PySymbolResolver.GetSymbolWithParent(node, parentPyPrimary);
        // An unresolved symbol gives a null name, and HashSet.Contains(null) is false here, so
        // such calls are skipped.
        var isSqlLiteralFunc = SqlEmbeddedFunctions.Contains(symbol?.FullName);
        return isSqlLiteralFunc;
    }

    protected override void BeforeChildren(PyFuncCall node, IPySclReplacerContext ctx)
    {
        var argumentNode = PySqlProcessor.GetArgumentNode(node);
        argumentNode.MarkSqlArgToProcess(ctx.ItemInstance);

        SqlEmbeddedHelper.MarkIfInterpolation(argumentNode, ctx);
    }

    public override bool Transform(PyFuncCall node, IPySclReplacerContext ctx, PyFuncCall originalNode, out PyFuncCall result)
    {
        // The node is returned as is, because the work of this replacer is done by the marks set
        // in BeforeChildren.
        result = node;
        return true;
    }
}
