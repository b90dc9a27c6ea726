/*
 * Flags calls that Decorations.IsUnsupportedSqlEmbeddedExpr, checked against ctx.ItemInstance,
 * reports as unsupported embedded SQL. It attaches the EmbeddedNotProcessed issue and leaves the
 * call itself unchanged.
 */
using IssueResources = Snowflake.SnowConvert.PythonSnow.Assessment.IssueResources;
using Snowflake.SnowConvert.Python.AST;
using Snowflake.SnowConvert.PythonSnow.PythonToSnow.Utils;
using Snowflake.SnowConvert.SparkCommon.Assessment.SmaContext;
using Snowflake.SnowConvert.SparkSnowCommon.Utils;

namespace Snowflake.SnowConvert.PythonSnow.PythonToSnow.Replacers.Transformations
{
    public static class SqlFunctionReplacer
    {
        public static bool ShouldTransform(PyFuncCall node, IPySclReplacerContext ctx)
        {
            return Decorations.IsUnsupportedSqlEmbeddedExpr(node, ctx.ItemInstance);
        }
        public static PyFuncCall Transform(PyFuncCall node, IPySclReplacerContext ctx, PyFuncCall originalNode)
        {
            var issue = ctx.EwiCatalog.GetIssue(PythonSnow.Assessment.IssueResources.SmaIssues.Python.EmbeddedNotProcessed);
            // The issue is attached to node rather than originalNode, and that same node is
            // returned as the result.
            FuncCallHelper.AddEwiMessage(node, ctx, issue);
            return node;
        }
    }
}
