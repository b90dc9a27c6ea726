/*
 * Rewrites a Databricks "run <notebook>" cell as a Jupyter "run" magic that points at the notebook
 * name with ".ipynb" added. It applies only to commands named exactly "run" while
 * EnableJupyterConversionManager is active. TransformMagicRun cleans the argument, strips one kind
 * of surrounding quotes, and rebuilds the file name.
 */
using System.ComponentModel.Composition;
using Zenletia.Common.Tools.Composition;
using Snowflake.SnowConvert.Databricks.AST;
using Snowflake.SnowConvert.Jupyter.AST;
using Snowflake.SnowConvert.SparkCommon.Contracts.Configuration;
using Snowflake.SnowConvert.SparkCommon.Assessment.SmaContext;

namespace Snowflake.SnowConvert.PythonSnow.PythonToSnow.Replacers.Transformations.Databricks
{
    [Export("Spark->Snowpark", typeof(IExtensibleAstDelegate))]
    [Export("SnowparkConnect", typeof(IExtensibleAstDelegate))]
    public class DbxMagicRunCommandReplacer : JsonReplacerBase<DbxMagicOtherElement, JupyterMagicStringElement>
    {
        /// <summary>
        /// Shares 20 with DbxMagicRCommandReplacer for the same node type; their name checks never
        /// both pass.
        /// </summary>
        public override int Priority => 20;

        public override bool ShouldTransform(DbxMagicOtherElement node, IPySclReplacerContext ctx)
        {
            return node.Command.Name.Text.Equals("run") && EnableJupyterConversionManager.IsActive;
        }

        public override bool Transform(DbxMagicOtherElement node, IPySclReplacerContext ctx, DbxMagicOtherElement originalNode, out JupyterMagicStringElement result)
        {
            var magicCommand = TransformMagicRun(node);
            result = Jupyter.MagicStringGeneralElement(magicCommand);
            return true;
        }

        private JupyterMagicCommand TransformMagicRun(DbxMagicOtherElement node)
        {
            // The patterns are literal backslash sequences left in the text (the two characters
            // '\' and 'n'), not real line breaks; Trim then removes real whitespace at both ends.
            var notebookName = node.Command.Text.Text
                .Replace("\\r\\n", string.Empty)
                .Replace("\\n", string.Empty)
                .Replace("\\r", string.Empty)
                .Trim();

            // The quote checks alone are satisfied by one character, so the length check keeps a
            // lone "\"" out of the Substring below.
            bool simpleQuotes = notebookName.Length >= 2 && notebookName.StartsWith("\"") && notebookName.EndsWith("\"");
            // Escaped quotes such as \"nb\" need two two-character markers, hence at least 4
            // characters; such text does not begin with '"', so simpleQuotes is false for it.
            bool doubleQuotes = notebookName.Length >= 4 && notebookName.StartsWith("\\\"") && notebookName.EndsWith("\\\"");

            string fileNameExpr;
            JupyterText expr;
            // Examples: "nb" in quotes gives "nb.ipynb" in quotes; \"nb\" also gives "nb.ipynb"
            // with plain quotes; ./nb without quotes gives ./nb.ipynb with no quotes added.
            if (simpleQuotes)
            {
                var notebookWithoutQuotes = notebookName.Substring(1, notebookName.Length-2);
                fileNameExpr = "\"" + notebookWithoutQuotes + ".ipynb\"";
            }
            else if (doubleQuotes)
            {
                var notebookWithoutQuotes = notebookName.Substring(2, notebookName.Length-4);
                fileNameExpr = "\"" + notebookWithoutQuotes + ".ipynb\"";
            }
            else
            {
                fileNameExpr = notebookName + ".ipynb";
            }
            expr = Jupyter.Text(fileNameExpr);

            var magicCommand = Jupyter.MagicCommand("run", expr);
            return magicCommand;
        }
    }
}
