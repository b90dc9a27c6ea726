/*
 * Replaces a Databricks R magic cell with an empty Python program that carries one comment line:
 * the R-cells-not-supported issue message followed by the R source. ShouldTransform limits this
 * replacer to commands named exactly "r" while EnableJupyterConversionManager is active. Transform
 * then builds the program through TransformRCommand, which gets the message text from
 * GenerateEwiMessage.
 */
using System.ComponentModel.Composition;
using Zenletia.Common.Tools.Composition;
using Snowflake.SnowConvert.Databricks.AST;
using Snowflake.SnowConvert.Jupyter.AST;
using Snowflake.SnowConvert.Python.AST;
using Snowflake.SnowConvert.PythonSnow.Assessment.IssueResources;
using Snowflake.SnowConvert.PythonSnow.Common;
using Snowflake.SnowConvert.SparkCommon.Assessment.Extensions;
using Snowflake.SnowConvert.SparkCommon.Assessment.SmaContext;
using Snowflake.SnowConvert.SparkCommon.Contracts.Configuration;
using Snowflake.SnowConvert.SparkCommon.Contracts.Issue;
using Snowflake.SnowConvert.SparkCommon.Tasks;

namespace Snowflake.SnowConvert.PythonSnow.PythonToSnow.Replacers.Transformations.Databricks
{
    [Export("Spark->Snowpark", typeof(IExtensibleAstDelegate))]
    [Export("SnowparkConnect", typeof(IExtensibleAstDelegate))]
    public class DbxMagicRCommandReplacer : JsonReplacerBase<DbxMagicOtherElement, JupyterStringPythonElement>
    {
        /// <summary>
        /// DbxMagicRunCommandReplacer also uses 20 for the same node type; the two never both
        /// apply, because their ShouldTransform checks need different command names.
        /// </summary>
        public override int Priority => 20;

        public override bool ShouldTransform(DbxMagicOtherElement node, IPySclReplacerContext ctx)
        {
            // The comparison is ordinal and case-sensitive, so a command named "R" is not matched.
            return node.Command.Name.Text.Equals("r") && EnableJupyterConversionManager.IsActive;
        }

        public override bool Transform(DbxMagicOtherElement node, IPySclReplacerContext ctx, DbxMagicOtherElement originalNode, out JupyterStringPythonElement result)
        {
            var program = TransformRCommand(node, ctx);
            result = Jupyter.StringPythonElement(program);
            return true;
        }

        private PyProgram TransformRCommand(DbxMagicOtherElement node, IPySclReplacerContext ctx)
        {
            var issue = ctx.EwiCatalog.GetIssue(SmaIssues.Dbx.RCellsNotSupported);
            var ewiComment = GenerateEwiMessage(node, ctx, issue);
            var program = DbxToJupyterHelper.CreatePyProgramNode();
            // If the catalog has no such issue, the message is null, and C# concatenation treats
            // null as empty, so the comment becomes " " followed by the R text.
            return CommentUtils.AddCommentsToNode(
                CommentUtils.CommentLocation.NewLine,
                program,
                new[] { ewiComment + " " + node.Command.Text.Text }
            ) as PyProgram;
        }

        private string GenerateEwiMessage(DbxMagicOtherElement node, IPySclReplacerContext ctx, IIssue issue)
        {
            // Stays null when the issue is missing, and in that case nothing is registered.
            string ewiMessage = null;
            if (issue is not null)
            {
                int line = ctx.GetLineNumber(node);
                int column = ctx.GetColumnNumber(node);
                int cellIndex = ctx.CurrentNotebookCellId;
                // The node's full type name is recorded with the issue.
                var parseNodeType = node.GetType().ToString();

                // The string returned by the issue manager becomes the comment text; the cell id,
                // line and column place the issue inside the notebook.
                ewiMessage = ctx.IssueManager.RegisterIssue(
                  issue,
                  ctx.ProjectId,
                  ctx.FileId,
                  cellIndex,
                  line,
                  column,
                  parseNodeType,
                  node,
                  ctx.ShouldAddEwiToInventory
                );
            }
            return ewiMessage;
        }
    }
}
