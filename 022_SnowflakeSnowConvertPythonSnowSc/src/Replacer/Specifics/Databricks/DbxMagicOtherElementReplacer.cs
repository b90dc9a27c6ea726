/*
 * Converts a Databricks "other" magic element into a Jupyter magic string element, but only while
 * the Jupyter conversion manager is active. Commands listed in DbxToJupyterHelper.ExcludedCommands
 * are rebuilt as the same magic command with their text unchanged. For any other command, the
 * helper splits the text into string values. GetCommentedMagicValues turns the values that contain
 * '%' into commented lines with a warning. The remaining values are kept, and all of them are
 * joined under a "python" magic. The replacer is exported for both the "Spark->Snowpark" and
 * "SnowparkConnect" contracts.
 */
using System.Collections.Generic;
using System.ComponentModel.Composition;
using System.Linq;
using System.Text.RegularExpressions;
using Zenletia.Common.Tools.Composition;
using Snowflake.SnowConvert.Databricks.AST;
using Snowflake.SnowConvert.Jupyter.AST;
using Snowflake.SnowConvert.Python.AST;
using Snowflake.SnowConvert.SparkCommon.Assessment.SmaContext;
using Snowflake.SnowConvert.SparkCommon.Contracts.Configuration;
using Snowflake.SnowConvert.SparkCommon.Tasks;
using Snowflake.SnowConvert.PythonSnow.Assessment.IssueResources;
using Zenletia.Common.AST;

namespace Snowflake.SnowConvert.PythonSnow.ScalaToSnow.Replacer.Specifics.Databricks
{
    [Export("Spark->Snowpark", typeof(IExtensibleAstDelegate))]
    [Export("SnowparkConnect", typeof(IExtensibleAstDelegate))]
    public class DbxMagicOtherElementReplacer : JsonReplacerBase<DbxMagicOtherElement, JupyterMagicStringElement>
    {
        protected override bool ShouldTransform(DbxMagicOtherElement node, IPySclReplacerContext ctx)
        {
           return EnableJupyterConversionManager.IsActive;
        }

        protected override bool Transform(DbxMagicOtherElement node, IPySclReplacerContext ctx, DbxMagicOtherElement originalNode, out JupyterMagicStringElement result)
        {
            var dbxMagicNode = node.Command;

            if (DbxToJupyterHelper.ExcludedCommands.Contains(dbxMagicNode.Name.Text))
            {
                // Same name and same text, so an excluded command passes through unconverted.
                var excludedCommandNode = GetMagicCommand(dbxMagicNode.Name.Text, dbxMagicNode.Text.Text);
                result = Jupyter.MagicStringGeneralElement(excludedCommandNode);
            }
            else
            {
                // ToArray runs the split once, because the values are enumerated more than once
                // below.
                var magicsValues = DbxToJupyterHelper.GetAllStringValues(dbxMagicNode.Name.Text, dbxMagicNode.Text.Text).ToArray();
                var commentedValues = GetCommentedMagicValues(magicsValues, ctx);
                // This uses the same '%' test as GetCommentedMagicValues, so every value lands in
                // exactly one of the two groups.
                var otherValues = magicsValues.Where(magic => !magic.Contains('%'));
                // All commented magic lines come first and plain lines after them, so the original
                // interleaving is lost. For example, values ["a", "%sh ls", "b"] give the warning
                // line, "# %sh ls", "a", "b".
                var kernelMagic = GetMagicCommand("python", string.Join("\n", commentedValues.Concat(otherValues)));
                
                result = Jupyter.MagicStringGeneralElement(kernelMagic);
            }

            return true;
        }

        
        /// <summary>
        /// Gets the magic values and generates commented input with warning message.
        /// </summary>
        /// <param name="stringValues">
        /// Values to look for magic commands in
        /// </param>
        private IEnumerable<string> GetCommentedMagicValues(IEnumerable<string> stringValues, IPySclReplacerContext ctx)
        {
            var magicsValues = stringValues.Where(magic => magic.Contains('%'));
            var resultCommentedMagic = new List<string>();

            foreach (var magicWithValue in magicsValues)
            {
                var match = Regex.Match(magicWithValue, @"%(\w+)");
                // Skips past the end of the match plus one for the separating character: for "%run ./x" the
                // match has 4 characters and the value is "./x".
                var start = match.Index + match.Length + 1;
                var value = start < magicWithValue.Length ? magicWithValue.Substring(start) : string.Empty;
                // A magic with no argument, such as "%run" alone, gets a single space as its text
                // instead of an empty one.
                value = value == string.Empty ? " " : value;

                // The name is the matched text after its last '%', so "%run" gives "run".
                var magic = GetMagicCommand(match.Value.Split("%").Last(), value);
                // The warning text is built from the rebuilt magic, using ctx and the
                // MagicCommandNotSupported issue.
                var messageWarning = DbxToJupyterHelper.GenerateEwiMessage(magic, ctx, SmaIssues.Dbx.MagicCommandNotSupported);

                // Each magic value produces two Python comment lines, first the warning and then
                // the command, so neither line runs in the resulting cell.
                resultCommentedMagic.Add($"# {messageWarning}");
                resultCommentedMagic.Add($"# {match.Value} {magic.Text.Value.Text}");
            }

            return resultCommentedMagic;
        }

        private JupyterMagicCommand GetMagicCommand(string magicName, string expr)
        {
            var jupyterText = Jupyter.Text(expr);
            return Jupyter.MagicCommand(magicName, jupyterText);
        }
    }
}
