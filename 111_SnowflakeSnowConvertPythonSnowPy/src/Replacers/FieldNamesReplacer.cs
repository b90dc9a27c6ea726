/*
 * Turns a tail call that resolves to StructType.fieldNames into a plain attribute access with the
 * same name, and tags the result with a case-mismatch issue. The class is exported under
 * "Spark->Snowpark" as an IExtensibleAstDelegate so the replacer pipeline can discover it.
 */
using Zenletia.Common.Tools.Composition;
using Snowflake.SnowConvert.Python.AST;
using Snowflake.SnowConvert.Python.SymbolTable;
using Snowflake.SnowConvert.PythonSnow.Assessment.IssueResources;
using Snowflake.SnowConvert.PythonSnow.PythonToSnow.Utils;
using Snowflake.SnowConvert.SparkCommon.Assessment.SmaContext;
using System.ComponentModel.Composition;
using System.Linq;

namespace Snowflake.SnowConvert.PythonSnow.PythonToSnow.Replacers
{
    [Export("Spark->Snowpark", typeof(IExtensibleAstDelegate))]
    public class FieldNamesReplacer : PyReplacerBase<PyTailFuncCall, PyTailDotName>
    {
        private const string FieldNamesFullName = "pyspark.sql.types.StructType.fieldNames";

        public override bool ShouldTransform(PyTailFuncCall node, IPySclReplacerContext ctx)
        {
            // The nearest enclosing PyPrimary from ctx.Parents acts as the receiver for symbol
            // resolution; with none, null is passed.
            var parentNode = ctx.Parents.OfType<PyPrimary>().FirstOrDefault();
            var symbol = ctx.PySymbolResolver.GetSymbolWithParent(node, parentNode);
            return FieldNamesFullName.Equals(symbol?.FullName);
        }

        public override bool Transform(PyTailFuncCall node, IPySclReplacerContext ctx, PyTailFuncCall originalNode, out PyTailDotName result)
        {
            // Only the call's name is reused, so any arguments are dropped: x.fieldNames() becomes
            // x.fieldNames.
            var dotName = co.DotName(node.FuncCall.Name);
            var tailDotName = co.TailDotName(dotName);
            result = tailDotName;
            var ewi = ctx.EwiCatalog.GetIssue(SmaIssues.Python.FieldNamesCaseMismatchIssue);
            PyReplacerUtils.GenerateEwiMessage(tailDotName, ctx, ewi);
            return true;
        }
    }
}
