/*
 * Replaces calls that resolve to PySpark's DataFrame.coalesce with a null function-call node
 * during Spark-to-Snowpark conversion. ShouldTransform resolves the call against its nearest
 * enclosing primary expression. Transform then chooses between the backslashed and the plain null
 * node.
 */
using System;
using System.ComponentModel.Composition;
using System.Linq;
using Zenletia.Common.Tools.Composition;
using Snowflake.SnowConvert.PythonSnow.Common.Visitors;
using Snowflake.SnowConvert.PythonSnow.PythonToSnow.Replacers.Transformations;
using Snowflake.SnowConvert.PythonSnow.PythonToSnow.Utils;
using Snowflake.SnowConvert.SparkCommon.Assessment.Utils;
using Snowflake.SnowConvert.SparkCommon.Assessment.SmaContext;
using Snowflake.SnowConvert.Python.AST;
using Snowflake.SnowConvert.Python.SymbolTable;

namespace Snowflake.SnowConvert.PythonSnow.PythonToSnow.Replacers.Transformations.Specifics.DataFrameCoalesce
{
    using PyFuncCall = Snowflake.SnowConvert.Python.AST.PyFuncCall;

    [Export("Spark->Snowpark", typeof(IExtensibleAstDelegate))]
    public class PyFuncCallReplacer : PyReplacerBase<PyFuncCall, PyFuncCall>
    {
        private const string CoalesceFunctionFullName = "pyspark.sql.dataframe.DataFrame.coalesce";
        public override int Priority => 14;

        public override bool ShouldTransform(PyFuncCall node, IPySclReplacerContext ctx)
        {
            // Resolving a method call such as df.coalesce(1) needs its receiver, so the first
            // PyPrimary among the parents is passed as context. If there is none, null is passed.
            var parentPrimary = ctx.Parents.OfType<PyPrimary>().FirstOrDefault();
            var funcCallSymbol = ctx.PySymbolResolver.GetSymbolWithParent(node, parentPrimary);
            // Calling Equals on the constant means an unresolved symbol (null) gives false instead
            // of throwing.
            return CoalesceFunctionFullName.Equals(funcCallSymbol?.FullName);
        }

        public override bool Transform(PyFuncCall node, IPySclReplacerContext ctx,
            PyFuncCall originalNode, out PyFuncCall result)
        {
            // When the original call carried backslash line continuations, the backslashed null
            // node is used to keep that variant. Transform reports success in both cases.
            var isBackSlashed = node.BackSlashes.Any();
            result = isBackSlashed ? NullNodes.BackSlashedFuncCall : NullNodes.FuncCall;
            return true;
        }
    }
}
