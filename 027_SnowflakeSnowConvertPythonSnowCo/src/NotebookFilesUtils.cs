/*
 * Parses a notebook file into a JsonSource, choosing the Databricks or Jupyter parser by file
 * extension. ConvertNotebook then pretty-prints every descendant node of the requested type as
 * Python or Scala, one node per line. Parse throws for unknown extensions, and Print throws for
 * languages other than Python and Scala.
 */
using System.IO;
using System.Linq;
using System.Text;
using Zenletia.Common.AST;
using Snowflake.SnowConvert.Databricks.Parser;
using Snowflake.SnowConvert.Json.AST;
using Snowflake.SnowConvert.Jupyter.Parser;
using Snowflake.SnowConvert.SparkCommon.Assessment.Utils;
using Snowflake.SnowConvert.SparkCommon.Contracts;
using Snowflake.SnowConvert.SparkCommon.Utils;
using Language = Snowflake.SnowConvert.SparkCommon.Contracts.Language;

namespace Snowflake.SnowConvert.PythonSnow.Common
{
    public static class NotebookFilesUtils
    {
        public static string ConvertNotebook<TNode>(JsonSource source, Language language) where TNode : Compound
        {
            // A missing source, a missing root or any parse error yields an empty string rather
            // than partial output.
            if (source is null || source.Root is null || source.Errors.Any())
            {
                return string.Empty;
            }

            StringBuilder result = new();

            // Only nodes of type TNode are printed; all other compounds in the tree are skipped.
            foreach(TNode node in source.Root.DescendentCompounds().OfType<TNode>())
            {
                ICompound sourceNode = node;
                string text = Print(language, sourceNode);
                result.AppendLine(text);
            }

            // AppendLine uses the platform newline, so endings are normalized to "\n" to make the
            // output identical on every platform.
            return result.ToString().ReplaceLineEndings("\n");
        }

        public static JsonSource Parse(string filePath)
        {
            JsonSource jsonSource = null;
            var extension = Path.GetExtension(filePath);
            var fileText = FilesHelper.ReadAllText(filePath);

            // Extensions match exactly and case-sensitively, so ".py" or ".SQL" reach the default
            // branch and throw.
            switch (extension)
            {
                case ".python":
                case ".scala":
                case ".sql":
                    jsonSource = DatabricksParser.Parse(fileText, "Test");
                    break;
                case ".ipynb":
                    jsonSource = JupyterParser.Parse(fileText, "Test", "Test");
                    break;
                default:
                    throw new System.NotSupportedException($"The extension with value '{extension}' is not supported.");
            }

            return jsonSource;
        }

        private static string Print(Language language, ICompound sourceNode)
        {
            // SQL and any other language throw here, so ConvertNotebook can only be asked for
            // Python or Scala output.
            string result = language switch
            {
                Language.Python => PrettyPrintUtils.PyPrettyPrint(sourceNode),
                Language.Scala => PrettyPrintUtils.SclPrettyPrint(sourceNode),
                _ => throw new System.NotSupportedException($"The language with value '{language}' is not supported"),
            };
            return result;
        }
    }
}
