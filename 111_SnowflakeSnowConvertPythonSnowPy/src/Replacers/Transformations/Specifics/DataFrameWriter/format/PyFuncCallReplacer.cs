/*
 * Detects `format(...)` calls on a Spark DataFrameReader or DataFrameWriter whose first argument
 * names the HYPERTABLE format, and replaces the whole call with a `NullNodes` function-call node.
 * `ShouldTransform` resolves the call's symbol, checks its full name against both `format`
 * methods, and then checks the literal first argument. `Transform` does not look at the arguments
 * at all. It only chooses between the backslashed and plain `NullNodes` variant.
 */
using Snowflake.SnowConvert.Python.AST;
using Snowflake.SnowConvert.SparkCommon.Assessment.SmaContext;
using Snowflake.SnowConvert.SparkCommon.Assessment.Utils;
using Snowflake.SnowConvert.SparkCommon.Contracts.Replacer;
using Snowflake.SnowConvert.PythonSnow.PythonToSnow.Utils;
using Composition = System.ComponentModel.Composition;

using Zenletia.Common.Tools.Composition;

namespace Snowflake.SnowConvert.PythonSnow.PythonToSnow.Replacers.Transformations.Specifics.DataFrameWriter.format;

using PyFuncCall = Snowflake.SnowConvert.Python.AST.PyFuncCall;

[Composition.Export("Spark->Snowpark", typeof(IExtensibleAstDelegate))]
public class PyFuncCallReplacer : PyReplacerBase<PyFuncCall, PyFuncCall>
{
    public override int Priority => 30;

    private const string FormatWriterFullName = "pyspark.sql.readwriter.DataFrameWriter.format";
    private const string FormatReaderFullName = "pyspark.sql.readwriter.DataFrameReader.format";

    public override bool ShouldTransform(PyFuncCall node, IPySclReplacerContext ctx)
    {
        var symbol = FuncCallHelper.GetFuncCallSymbol(node, ctx);

        // Both checks compare against `symbol?.FullName`, so a call whose symbol doesn't resolve
        // gives null and fails both comparisons.
        var isReaderFormat = FormatReaderFullName.Equals(symbol?.FullName);
        var isWriterFormat = FormatWriterFullName.Equals(symbol?.FullName);

        if (!isReaderFormat && !isWriterFormat)
            return false;

        // Only a literal first argument is considered; `string.IsNullOrEmpty` below rejects calls
        // with no usable literal value.
        var formatValue = node.GetArgLiteralValue(0);

        if (string.IsNullOrEmpty(formatValue))
            return false;

        // The match is a case-insensitive substring test: "HyperTable" and "com.hypertable" both
        // pass, since their uppercase form contains "HYPERTABLE".
        return formatValue.ToUpper().Contains(ReaderWriterFormat.HYPERTABLE.ToString().ToUpper());
    }

    public override bool Transform(
        PyFuncCall node,
        IPySclReplacerContext ctx,
        PyFuncCall originalNode,
        out PyFuncCall result)
    {
        // The replacement keeps only one fact from the original call: whether it had backslashes.
        var hasBackSlashes = node.BackSlashes.Any();

        result = hasBackSlashes
            ? NullNodes.BackSlashedFuncCall
            : NullNodes.FuncCall;

        return true;
    }
}
