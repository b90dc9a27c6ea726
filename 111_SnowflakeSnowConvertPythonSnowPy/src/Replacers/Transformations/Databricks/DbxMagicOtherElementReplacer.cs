/*
 * Rewrites a Databricks magic cell that no narrower replacer takes into a Jupyter magic string.
 * Commands listed in ExcludedCommands keep their own name and text. Every other command is split
 * into string values. Values containing '%' become comment lines built by GetCommentedMagicValues,
 * and the remaining values are kept as they are. All of them are joined into one "python" magic.
 * GetMagicCommand builds each magic produced here.
 */
using IssueResources = Snowflake.SnowConvert.PythonSnow.Assessment.IssueResources;
using System.ComponentModel.Composition;
using System.Linq;
using System.Text.RegularExpressions;
using System.Collections.Generic;
using Zenletia.Common.Tools.Composition;
using Snowflake.SnowConvert.Jupyter.AST;
using Snowflake.SnowConvert.SparkCommon.Contracts.Assessment;
using Snowflake.SnowConvert.SparkCommon.Contracts.Configuration;
using static Snowflake.SnowConvert.SparkCommon.Tasks.DbxToJupyterHelper;
using static Snowflake.SnowConvert.PythonSnow.Assessment.IssueResources.SmaIssues;
using Snowflake.SnowConvert.SparkCommon.Assessment.SmaContext;
using Snowflake.SnowConvert.Databricks.AST;
using Snowflake.SnowConvert.Python.AST;

namespace Snowflake.SnowConvert.PythonSnow.PythonToSnow.Replacers.Transformations.Databricks
{
    [Export("Spark->Snowpark", typeof(IExtensibleAstDelegate))]
    [Export("SnowparkConnect", typeof(IExtensibleAstDelegate))]
    public class DbxMagicOtherElementReplacer : JsonReplacerBase<DbxMagicOtherElement, JupyterMagicStringElement>
    {
        public override bool Transform(DbxMagicOtherElement node, IPySclReplacerContext ctx, DbxMagicOtherElement originalNode, out JupyterMagicStringElement result)
        {
            var command = node.Command;
            // Excluded commands pass through with their name and text unchanged and raise no
            // issue.
            if (ExcludedCommands.Contains(command.Name.Text))
            {
                var sourceCode = GetMagicCommand(command.Name.Text, command.Text.Text);
                result = Jupyter.MagicStringGeneralElement(sourceCode);
                return true;
            }

            // The array is read twice below, once for the commented values and once for the kept
            // ones.
            var allMagicValues = GetAllStringValues(command.Name.Text, command.Text.Text).ToArray();

            var commentedMagicValues = GetCommentedMagicValues(allMagicValues, ctx);

            var convertedMagicValues = allMagicValues.Where(magic => !magic.Contains('%'));

            // All commented lines come before all kept lines, so order can change: ["x = 1", "%sh
            // ls"] becomes ["# <issue message>", "# %sh ls", "x = 1"].
            var finalValues = commentedMagicValues.Concat(convertedMagicValues);

            var unitString = string.Join("\n", finalValues);
            // The joined lines are always wrapped as a "python" magic, whatever the original
            // command name was.
            var magicCommand = GetMagicCommand("python", unitString);
            result = Jupyter.MagicStringGeneralElement(magicCommand);
            return true;
        }

        private IEnumerable<string> GetCommentedMagicValues(IEnumerable<string> stringValues, IPySclReplacerContext ctx)
        {
            var notSupportedMagicValues = stringValues.Where(magic => magic.Contains('%'));

            var magicComments = new List<string>();
            foreach (var magic in notSupportedMagicValues)
            {
                var match = Regex.Match(magic, @"%(\w+)");
                if (!match.Success)
                {
                    // A '%' with no word after it has no magic name; the line is kept as a comment.
                    magicComments.Add("# " + magic);
                    continue;
                }
                // Example: "%sh ls" gives the match "%sh" (length 3), and Substring(4) gives "ls".
                // The offset is counted from where the match starts in the line.
                var exprStart = match.Index + match.Length + 1;
                var magicExpr = magic.Length > exprStart ? magic.Substring(exprStart) : string.Empty;
                // A bare "%sh" gives exprStart 4 against a length of 3, so the expression is empty
                // and is set to one space before the command is rebuilt.
                if( magicExpr == string.Empty)
                {
                    magicExpr = " ";
                }

                // match.Value is "%" plus the word, so splitting on "%" and taking the last piece
                // drops the sign: "%sh" gives "sh".
                var sourceCode = GetMagicCommand(match.Value.Split("%").Last(), magicExpr);
                var ewiMessage = GenerateEwiMessage(sourceCode, ctx, Dbx.MagicCommandNotSupported);
                magicComments.Add("# " + ewiMessage);
                // The second comment line keeps the magic name and its expression, so the source
                // stays readable next to the issue message.
                magicComments.Add("# " + match.Value + " " + sourceCode.Text.Value.Text);
            }

            return magicComments;
        }
        
        /// <summary>
        /// Wraps the expression as Jupyter text under the given magic name.
        /// </summary>
        private JupyterMagicCommand GetMagicCommand(string magicName, string expr)
        {
            var unit = Jupyter.Text(expr);
            return Jupyter.MagicCommand(magicName, unit);
        }
    }
}
