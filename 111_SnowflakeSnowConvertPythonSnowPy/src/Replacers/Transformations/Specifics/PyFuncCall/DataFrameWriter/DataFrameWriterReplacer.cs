/*
 * Rewrites PySpark DataFrameWriter csv, json and parquet calls for Snowpark and flags the parts
 * that cannot be carried over. ShouldTransform resolves the called symbol and compares its full
 * name with the three names, ignoring case. Transform resolves the symbol again and picks an
 * argument builder by that name. It copies the call with the new arguments and attaches a warning
 * for each condition the builder reported: a list passed to partitionBy, and an overwrite setting.
 */
using Snowflake.SnowConvert.Python.AST;
using Snowflake.SnowConvert.PythonSnow.Assessment.IssueResources;
using Snowflake.SnowConvert.PythonSnow.PythonToSnow.Utils;
using Snowflake.SnowConvert.SparkCommon.Assessment;
using Snowflake.SnowConvert.Python.SymbolTable;
using System;
using Snowflake.SnowConvert.SparkCommon.Assessment.SmaContext;

namespace Snowflake.SnowConvert.PythonSnow.PythonToSnow.Replacers.Transformations.Specifics.PyFuncCall.DataFrameWriter;

using PyFuncCall = Snowflake.SnowConvert.Python.AST.PyFuncCall;

/// <summary>
/// Converts the computation the <a href="https://spark.apache.org/docs/latest/api/python/reference/pyspark.sql/api/pyspark.sql.DataFrameWriter.csv.html">
/// pyspark.sql.DataFrameWriter.csv</a>, <a href="https://spark.apache.org/docs/latest/api/python/reference/pyspark.sql/api/pyspark.sql.DataFrameWriter.json.html">
/// pyspark.sql.DataFrameWriter.json</a> and <a href="https://spark.apache.org/docs/latest/api/python/reference/pyspark.sql/api/pyspark.sql.DataFrameWriter.parquet.html">
/// pyspark.sql.DataFrameWriter.parquet</a> methods into Snowflake
/// </summary>
public static class DataFrameWriterReplacer
{
    /// <summary>
    /// Fully qualified symbol names. Detection compares against them, and they are also the cases
    /// of the switch in Transform.
    /// </summary>
    private const string CsvFullname = "pyspark.sql.readwriter.DataFrameWriter.csv";
    private const string JsonFullname = "pyspark.sql.readwriter.DataFrameWriter.json";
    private const string ParquetFullname = "pyspark.sql.readwriter.DataFrameWriter.parquet";
    public static bool ShouldTransform(PyFuncCall node, IPySclReplacerContext ctx)
    {
        // An unresolved call cannot be identified, so it is never transformed.
        var functionSymbol = FuncCallHelper.GetFuncCallSymbol(node, ctx);
        if (functionSymbol is null)
        {
            return false;
        }
        var fullName = functionSymbol.FullName;
        // Case is ignored, so a symbol named with different capitalisation still matches.
        var isCsv = CsvFullname.Equals(fullName, StringComparison.OrdinalIgnoreCase);
        var isJson = JsonFullname.Equals(fullName, StringComparison.OrdinalIgnoreCase);
        var isParquet = ParquetFullname.Equals(fullName, StringComparison.OrdinalIgnoreCase);
        return isCsv || isJson || isParquet;
    }

    public static PyFuncCall Transform(PyFuncCall node, IPySclReplacerContext ctx, PyFuncCall originalNode)
    {
        // Starts from node, so the call is returned as received when no builder applies.
        var transformedNode = node;
        var functionSymbol = FuncCallHelper.GetFuncCallSymbol(node, ctx);
        // Both flags start false, so the null arm of the switch adds no warnings.
        var hasListPartitionBy = false;
        var hasOverwrite = false;

        // Csv and json share one builder. Only the parquet builder reports a list in partitionBy.
        // An unresolved symbol or an unmatched name yields null arguments.
        PyArguments arguments = functionSymbol?.FullName switch
        {
            CsvFullname or JsonFullname => FuncCallHelper.CreateArgumentsForCsvOrJson(node, out hasOverwrite),
            ParquetFullname => FuncCallHelper.CreateArgumentsForParquet(node, out hasListPartitionBy, out hasOverwrite),
            _ => null,
        };
        if (arguments is not null)
        {
            transformedNode = node.Copy(arguments: arguments);
        }
        // Warnings go on transformedNode, the copy that is returned, so they travel with the
        // rewritten call.
        if(hasListPartitionBy) {
            var listPartitionByIssue = ctx.EwiCatalog.GetIssue(SmaIssues.Python.ListInPartitionByIsNotSupported);
            FuncCallHelper.AddEwiMessage(transformedNode, ctx, listPartitionByIssue);
        }
        // This check is independent of the partitionBy check, so a parquet call can carry both
        // warnings.
        if (hasOverwrite)
        {
            var overwriteIssue = ctx.EwiCatalog.GetIssue(SmaIssues.Python.OverwriteVariableBool);
            FuncCallHelper.AddEwiMessage(transformedNode, ctx, overwriteIssue);
        }
        return transformedNode;
    }
}
