/*
 * Entry point for DataFrameReader calls in the Spark to Snowpark conversion, exported through MEF
 * as an IExtensibleAstDelegate. ShouldTransform admits a call only when its symbol resolves to a
 * name in ReaderFunctionsFullNames. Transform then picks the replacer by that full name: format,
 * csv, json or parquet. For option calls it picks the matching OptionReplacer entry point by
 * ctx.ReadFormat.
 */
using System.ComponentModel.Composition;
using Zenletia.Common.Tools.Composition;
using Snowflake.SnowConvert.Python.AST;
using Snowflake.SnowConvert.Python.SymbolTable;
using Snowflake.SnowConvert.SparkCommon.Assessment.SmaContext;
using Snowflake.SnowConvert.PythonSnow.Assessment.IssueResources;
using Snowflake.SnowConvert.PythonSnow.PythonToSnow.Utils;
using Snowflake.SnowConvert.SparkCommon.Contracts.Replacer;

namespace Snowflake.SnowConvert.PythonSnow.PythonToSnow.Replacers.Transformations.Specifics.DataFrameReader
{
    using PyFuncCall = Snowflake.SnowConvert.Python.AST.PyFuncCall;

    [Export("Spark->Snowpark", typeof(IExtensibleAstDelegate))]
    public class PyFuncCallReaderReplacer : PyReplacerBase<PyFuncCall, PyFuncCall>
    {
        /// <summary>
        /// Priority 30 sets where this replacer stands among other replacers of PyFuncCall nodes.
        /// </summary>
        public override int Priority => 30;

        public override bool ShouldTransform(PyFuncCall node, IPySclReplacerContext ctx)
        {
            var symbol = node.GetFuncCallSymbol(ctx);
            return !(symbol is null) && FuncCallHelper.ReaderFunctionsFullNames.Contains(symbol.FullName);
        }

        public override bool Transform(PyFuncCall node, IPySclReplacerContext ctx, PyFuncCall originalNode,
            out PyFuncCall result)
        {
            // result starts as the incoming node. A reader function without its own branch, or an
            // option call under an unhandled format, therefore comes back unchanged.
            result = node;
            PyFuncCall resultNode;
            var symbol = node.GetFuncCallSymbol(ctx);

            // symbol?.FullName can be null here; Equals on the literal then returns false and no
            // branch runs.
            if ("pyspark.sql.readwriter.DataFrameReader.format".Equals(symbol?.FullName))
            {
                // Only the format replacer receives originalNode, which it uses for the EWI it may
                // attach.
                result = FormatReplacer.Transform(node, ctx, originalNode);
            }
            else if ("pyspark.sql.readwriter.DataFrameReader.csv".Equals(symbol?.FullName))
            {
                result = CsvReplacer.Transform(node, ctx);
            }
            else if ("pyspark.sql.readwriter.DataFrameReader.json".Equals(symbol?.FullName))
            {
                result = JsonReplacer.Transform(node, ctx);
            }
            else if ("pyspark.sql.readwriter.DataFrameReader.parquet".Equals(symbol?.FullName))
            {
                result = ParquetReplacer.Transform(node, ctx);
            }
            else if ("pyspark.sql.readwriter.DataFrameReader.option".Equals(symbol?.FullName))
            {
                resultNode = ctx.ReadFormat switch
                {
                    ReaderWriterFormat.Csv => OptionReplacer.CsvTransform(node, ctx),
                    ReaderWriterFormat.Json => OptionReplacer.JsonTransform(node, ctx),
                    ReaderWriterFormat.Parquet => OptionReplacer.ParquetTransform(node, ctx),
                    ReaderWriterFormat.Xml => OptionReplacer.XmlTransform(node, ctx),
                    ReaderWriterFormat.Jdbc => OptionReplacer.JdbcTransform(node, ctx),
                    _ => result
                };
                result = resultNode;
            }
            // True is returned on every path, even when result is the unchanged node.
            return true;
        }
    }
}
