/*
 * Moves the issue comments pending for a function definition's statement onto the converted
 * definition as leading comments. The statement is found from originalNode. Its comments are
 * flushed from the IssueManager and attached to the transformed node.
 */
using Zenletia.Common.AST;
using Snowflake.SnowConvert.Python.AST;
using Snowflake.SnowConvert.PythonSnow.Common;
using Snowflake.SnowConvert.SparkCommon.Assessment.SmaContext;
using System.ComponentModel.Composition;
using Zenletia.Common.Tools.Composition;

namespace Snowflake.SnowConvert.PythonSnow.PythonToSnow.Replacers.Scopes
{
    /// <summary>
    /// Transform function definitions
    /// </summary>
    [Export("Spark->Snowpark", typeof(IExtensibleAstDelegate))]
    [Export("SnowparkConnect", typeof(IExtensibleAstDelegate))]
    public class PyFunDefReplacer : PyReplacerScopeBase<PyFuncDef, PyFuncDef>
    {
        public override bool Transform(PyFuncDef node, IPySclReplacerContext ctx, PyFuncDef originalNode, out PyFuncDef result)
        {
            var stat = ctx.GetCurrentStatement(originalNode);
            var issueComments = ctx.IssueManager.FlushIssueComments(stat);
            // The as cast gives null if AddCommentsToNode returns something other than a
            // PyFuncDef, yet true is still returned.
            result = CommentUtils.AddCommentsToNode(CommentUtils.CommentLocation.Leading, node, issueComments) as PyFuncDef;
            return true;
        }
    }
}
