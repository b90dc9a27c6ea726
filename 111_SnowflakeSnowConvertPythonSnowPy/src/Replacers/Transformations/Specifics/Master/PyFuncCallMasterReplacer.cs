/*
 * Matches `SparkSession.Builder.master(...)` calls and replaces each one with a `NullNodes`
 * function-call node, whatever argument it was given. The symbol is resolved against the nearest
 * enclosing `PyPrimary`. A missing parent or an unresolved symbol makes the call a non-match.
 */
using Snowflake.SnowConvert.Python.AST;
using Snowflake.SnowConvert.Python.SymbolTable;
using Snowflake.SnowConvert.SparkCommon.Assessment.SmaContext;
using Composition = System.ComponentModel.Composition;

using Zenletia.Common.Tools.Composition;

namespace Snowflake.SnowConvert.PythonSnow.PythonToSnow.Replacers.Transformations.Specifics.Master;

using PyFuncCall = Snowflake.SnowConvert.Python.AST.PyFuncCall;

[Composition.Export("Spark->Snowpark", typeof(IExtensibleAstDelegate))]
public class PyFuncCallMasterReplacer : PyReplacerBase<PyFuncCall, PyFuncCall>
{
    private const string MasterFullName = "pyspark.sql.session.SparkSession.Builder.master";
    public override int Priority => 14;

    public override bool ShouldTransform(PyFuncCall node, IPySclReplacerContext ctx)
    {
        // `FirstOrDefault` means a call with no `PyPrimary` ancestor is skipped rather than
        // causing an exception.
        var parent = ctx.Parents.OfType<PyPrimary>().FirstOrDefault();

        if (parent is null) return false;

        var symbol = ctx.PySymbolResolver.GetSymbolWithParent(node, parent);

        if (symbol is null) return false;

        // The name comparison is exact and case-sensitive.
        return MasterFullName.Equals(symbol.FullName);
    }

    public override bool Transform(
        PyFuncCall node,
        IPySclReplacerContext ctx,
        PyFuncCall originalNode,
        out PyFuncCall result)
    {
        // The replacement differs only by whether the original call had backslashes.
        var hasBackSlashes = node.BackSlashes.Any();
        result = hasBackSlashes
            ? NullNodes.BackSlashedFuncCall
            : NullNodes.FuncCall;
        return true;
    }
}
