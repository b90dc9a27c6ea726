/*
 * Matches `SparkSession.Builder.enableHiveSupport()` calls and replaces each one with a
 * `NullNodes` function-call node. `ShouldTransform` resolves the call's symbol in the context of
 * the nearest enclosing `PyPrimary`. It rejects the call when there is no such parent or the
 * symbol doesn't resolve. `Transform` ignores the call's arguments and only keeps whether it had
 * backslashes.
 */
using Snowflake.SnowConvert.Python.AST;
using Snowflake.SnowConvert.Python.SymbolTable;
using Snowflake.SnowConvert.SparkCommon.Assessment.SmaContext;
using Composition = System.ComponentModel.Composition;

using Zenletia.Common.Tools.Composition;

namespace Snowflake.SnowConvert.PythonSnow.PythonToSnow.Replacers.Transformations.Specifics.EnableHiveSupport
{
    using PyFuncCall = Snowflake.SnowConvert.Python.AST.PyFuncCall;

    [Composition.Export("Spark->Snowpark", typeof(IExtensibleAstDelegate))]
    public class PyFuncCallEnableHiveSupportReplacer : PyReplacerBase<PyFuncCall, PyFuncCall>
    {
        private const string EnableHiveSupportFullName = "pyspark.sql.session.SparkSession.Builder.enableHiveSupport";
        public override int Priority => 14;

        public override bool ShouldTransform(PyFuncCall node, IPySclReplacerContext ctx)
        {
            // `FirstOrDefault` is used here, so a call with no `PyPrimary` ancestor is simply not
            // matched rather than causing an exception.
            var parent = ctx.Parents.OfType<PyPrimary>().FirstOrDefault();

            if (parent is null) return false;

            var symbol = ctx.PySymbolResolver.GetSymbolWithParent(node, parent);

            if (symbol is null) return false;

            // The full-name comparison is exact and case-sensitive.
            return EnableHiveSupportFullName.Equals(symbol.FullName);
        }

        public override bool Transform(
            PyFuncCall node,
            IPySclReplacerContext ctx,
            PyFuncCall originalNode,
            out PyFuncCall result)
        {
            // This picks the backslashed `NullNodes` variant when the original call carried any
            // backslashes, and the plain one otherwise.
            var hasBackSlashes = node.BackSlashes.Any();
            result = hasBackSlashes
                ? NullNodes.BackSlashedFuncCall
                : NullNodes.FuncCall;
            return true;
        }
    }
}
