/*
 * Handles calls that resolve to Spark's DataFrameReader.format when the same expression chain also
 * calls load. For any format other than CSV, the format call is replaced with NullNodes.FuncCall.
 * For CSV the call is kept and an EWI is attached that reports the unsupported format argument. If
 * the enclosing PyPrimary's tail has no load call, the node is returned unchanged. Transform
 * returns true in every branch.
 */
using IssueResources = Snowflake.SnowConvert.PythonSnow.Assessment.IssueResources;
using System.ComponentModel.Composition;
using System.Linq;
using Snowflake.SnowConvert.Python.AST;
using static Snowflake.SnowConvert.PythonSnow.Assessment.IssueResources.SmaIssues;
using Snowflake.SnowConvert.PythonSnow.PythonToSnow.Utils;
using Snowflake.SnowConvert.PythonSnow.PythonToSnow.Replacers.Transformations;
using Snowflake.SnowConvert.SparkCommon.Assessment.SmaContext;
using Snowflake.SnowConvert.SparkCommon.Assessment.Utils;
using Zenletia.Common.Tools.Composition;
using Snowflake.SnowConvert.SparkCommon.Contracts.Replacer;
using System;

namespace Snowflake.SnowConvert.PythonSnow.PythonToSnow.Replacers.Transformations.Specifics.DataFrameReader.format;

using PyFuncCall = Snowflake.SnowConvert.Python.AST.PyFuncCall;

[Export("Hive->Snow", typeof(IExtensibleAstDelegate))]
[Export("SparkSql->Snow", typeof(IExtensibleAstDelegate))]
public class PyFuncCallReplacer : PyReplacerBase<PyFuncCall, PyFuncCall>
{
    const string SparkDataFrameFormatFullName = "pyspark.sql.readwriter.DataFrameReader.format";
    public override int Priority => 30;

    public override bool ShouldTransform(PyFuncCall node, IPySclReplacerContext ctx)
    {
        var symbol = FuncCallHelper.GetFuncCallSymbol(node, ctx);
        return SparkDataFrameFormatFullName.Equals(symbol?.FullName);
    }

    public override bool Transform(PyFuncCall node, IPySclReplacerContext ctx, PyFuncCall originalNode, out PyFuncCall result)
    {
        result = node;
        var callerParent = ctx.Parents.OfType<PyPrimary>().FirstOrDefault();
        // Only the first enclosing PyPrimary is searched, and load is matched by exact name among
        // its tail calls.
        var loadFunc = callerParent?.Tail.OfType<PyTailFuncCall>().FirstOrDefault(t => t.FuncCall.GetName().Equals("load"));
        if (loadFunc is not null)
        {
            if (ctx.ReadFormat != ReaderWriterFormat.CSV)
            {
                result = NullNodes.FuncCall;
            }
            else
            {
                GenerateFormatEWIMessage(originalNode, ctx);
            }
        }
        return true;
    }

    private void GenerateFormatEWIMessage(PyFuncCall formatNode, IPySclReplacerContext ctx)
    {
        var symbol = FuncCallHelper.GetFuncCallSymbol(formatNode, ctx);
        // The message takes two values: the symbol name with its special error package prefix
        // trimmed, and the first argument's literal wrapped in double quotes, so csv becomes
        // "csv".
        string[] ewiFormatMessage = { Python.SymbolTable.NamesHelper.TrimStartSpecialErrorPackage(symbol.FullName),
            "\"" + PyArgsResolver.GetArgLiteralValue(formatNode, 0) + "\""};
        PyReplacerUtils.GenerateEwiMessage(formatNode, ctx, ctx.EwiCatalog.GetIssue(IssueResources.SmaIssues.Python.FormatArgumentNotSupported), ewiFormatMessage);
    }
}
