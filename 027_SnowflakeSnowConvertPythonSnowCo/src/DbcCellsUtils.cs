/*
 * Turns parsed Databricks and Jupyter notebook cell nodes into inventory records.
 * GetCommandInformation matches a JSON element by its concrete type and recovers three things: a
 * technology tag (a magic such as "%sql" or a bare language name), the cell text, and, for some
 * Scala cells, a parse-error message. It then builds a NotebookCell from them. GetItem turns such
 * a NotebookCell into a NotebookCellsInventoryItem, deriving support status, parsing result, size
 * and magic arguments. HasImplicitImports checks whether a JSON object starts with an
 * implicit-imports element.
 */
using System;
using System.IO;
using System.Linq;
using Zenletia.Common.AST;
using Snowflake.SnowConvert.Json.AST;
using Snowflake.SnowConvert.Jupyter.AST;
using Snowflake.SnowConvert.Python.AST;
using Snowflake.SnowConvert.PythonSnow.Assessment;
using Snowflake.SnowConvert.Scala.AST;
using Snowflake.SnowConvert.SparkCommon.Assessment;
using Snowflake.SnowConvert.SparkCommon.Assessment.AnalyzerModel;
using Snowflake.SnowConvert.SparkCommon.Assessment.Extensions;
using Snowflake.SnowConvert.SparkCommon.Assessment.SmaContext;
using Snowflake.SnowConvert.SparkCommon.Assessment.Utils;
using Snowflake.SnowConvert.SparkCommon.Contracts;
using Snowflake.SnowConvert.SparkCommon.Contracts.Assessment;
using Snowflake.SnowConvert.SparkCommon.Contracts.Contexts;
using Snowflake.SnowConvert.SparkCommon.Tasks;
using Snowflake.SnowConvert.Databricks.AST;

namespace Snowflake.SnowConvert.PythonSnow.Common
{
    public static class DbcCellsUtils
    {
        /// <summary>
        /// Reported by GetParsingResult; NotParsedMessage is also what SetScalaParsingResult
        /// returns when a whole Scala unit is flagged as an error.
        /// </summary>
        private const string ParsedMessage = "Successful";

        private const string NotParsedMessage = "Error";

        /// <summary>
        /// Prefixes the magic tags built in GetCommandInformation and marks a raw text cell as a
        /// magic in GetTextMagic.
        /// </summary>
        private const char PercentageSymbol = '%';

        private const char PointSymbol = '.';

        private const char SpaceSymbol = ' ';

        /// <summary>
        /// Both "%python" and "python" forms are listed because GetCommandInformation yields
        /// "%"-prefixed tags for magic cells and bare language names for plain cells. Matching is
        /// exact and case-sensitive, so "%SQL" counts as unsupported.
        /// </summary>
        private static readonly string[] SupportedMagics =
        [
            "%python", "%scala", "%md", "%sql", "python", "scala", "sql"
        ];

        /// <summary>
        /// For these tags GetMagicArguments returns an empty string instead of the cell text.
        /// </summary>
        private static readonly string[] HideArgumentsMagics =
        [
            "%python", "%scala", "%sql", "%md", "python", "scala", "sql"
        ];

        /// <summary>
        /// Adds R to the known tags. A tag outside this list is reported as "Other", while "%r"
        /// keeps its own name but is still unsupported.
        /// </summary>
        private static readonly string[] MagicsTypes = [.. SupportedMagics, "%r", "r"];

        /// <summary>
        /// Method to check if a jsonObject is a PythonImplicitImports custom element
        /// </summary>
        public static bool HasImplicitImports(JsonObject jsonObject)
        {
            // A JSON object without members cannot hold an implicit-imports element.
            if (!jsonObject.Members.HasValue)
            {
                return false;
            }

            var members = jsonObject.Members.Value.Member;

            // An empty member list is treated the same as no members.
            if (members.FirstOrDefault() == null)
            {
                return false;
            }

            // Only the first member is inspected; implicit imports further down are not detected.
            var firstMemeber = members.First.Element;

            return firstMemeber is DbxPythonImplicitImportsElement
                || firstMemeber is DbxScalaImplicitImportsElement;
        }

        /// <summary>
        /// Method that gets the NotebookCellsInventoryItem instance out of a NotebookCell.
        /// </summary>
        public static NotebookCellsInventoryItem GetItem(
            NotebookCell cellInformation,
            string fileId,
            string projectId,
            string sessionId,
            int cellId,
            string executionId)
        {
            // Support is decided purely by the technology tag; the cell content plays no part.
            var supportedStatus = SupportedMagics.Contains(cellInformation.Technology);
            var parsingResult = GetParsingResult(cellInformation, supportedStatus);

            // Line endings are normalized to CRLF before counting, so a cell has the same size
            // however it was stored; for example "a\nb" gives 4.
            var requiresSize =
                cellInformation.Content.ReplaceLineEndings("\r\n").Length;

            var arguments = GetMagicArguments(cellInformation.Content, cellInformation.Technology);

            // An unknown tag such as "%run" is inventoried under "Other", but its text still
            // reaches Arguments.
            var item = new NotebookCellsInventoryItem(
                MagicsTypes.Contains(cellInformation.Technology) ? cellInformation.Technology : "Other",
                projectId,
                fileId,
                1,
                sessionId,
                "1",
                executionId)
            {
                CellId = cellId,
                Arguments = arguments,
                LOC = cellInformation.Lines,
                Size = requiresSize,
                SupportedStatus = supportedStatus,
                ParsingResult = parsingResult
            };

            return item;
        }

        /// <summary>
        /// Method that gets the technology and parsing errors of the cell
        /// </summary>
        public static NotebookCell GetCommandInformation(JsonElement node, string fileId, IPySclCollectorContext ctx)
        {
            // A node matching no case keeps these defaults, so it yields an empty tag and content,
            // and GenerateDbxCell counts one line for it.
            var content = string.Empty;
            var element = string.Empty;
            var parsingError = string.Empty;
            var customLOC = 0;

            // For "nb.python" this gives "python". It becomes the tag for plain string cells that
            // do not begin with a "%" magic.
            var extension = Path.GetExtension(fileId).Trim(PointSymbol);

            switch (node)
            {
                // Raw string cells carry no parsed structure, so the tag is read from the text
                // itself or, failing that, from the file extension.
                case JsonStringElement jsonStringElement:
                    content = jsonStringElement.String.Text.RemoveStartAndFinalQuotes();
                    element = GetTextMagic(content, extension);
                    break;
                case DbxMagicPythonElement dbxMagicPythonElement:
                    var pythonUnit = dbxMagicPythonElement.Command.Unit;
                    // The tag is the command name with "%" prepended, so a command named "python"
                    // becomes "%python".
                    element = $"{PercentageSymbol}{dbxMagicPythonElement.Command.Name.Text}";
                    content = PrettyPrintUtils.PyPrettyPrint(pythonUnit);
                    break;
                case DbxMagicScalaElement dbxMagicScalaElement:
                    var scalaUnit = dbxMagicScalaElement.Command.Unit;
                    element = $"{PercentageSymbol}{dbxMagicScalaElement.Command.Name.Text}";
                    content = PrettyPrintUtils.SclPrettyPrint(scalaUnit);
                    // Only some Scala cases record a parse-error message. Python cases leave
                    // parsingError empty, so GetParsingResult falls back to searching the content
                    // for issue codes.
                    parsingError = SetScalaParsingResult(scalaUnit);
                    break;
                case DbxMagicOtherElement dbxMagicOtherElement:
                    element = $"{PercentageSymbol}{dbxMagicOtherElement.Command.Name.Text}";
                    content = dbxMagicOtherElement.Command.Text.Text.RemoveStartAndFinalQuotes();
                    break;
                case DbxPythonImplicitImportsElement dbxPythonImplicitImportsElement:
                    element = Language.Python.ToString().ToLower();
                    content = PrettyPrintUtils.PyPrettyPrint(dbxPythonImplicitImportsElement.Program);
                    break;
                case DbxScalaImplicitImportsElement dbxScalaImplicitImportsElement:
                    element = Language.Scala.ToString().ToLower();
                    content = PrettyPrintUtils.SclPrettyPrint(dbxScalaImplicitImportsElement.Unit);
                    parsingError = SetScalaParsingResult(dbxScalaImplicitImportsElement.Unit);
                    break;
                case DbxStringPythonElement dbxStringPythonElement:
                    element = Language.Python.ToString().ToLower();
                    content = PrettyPrintUtils.PyPrettyPrint(dbxStringPythonElement.Program);
                    break;
                case DbxStringScalaElement dbxStringScalaElement:
                    element = Language.Scala.ToString().ToLower();
                    content = PrettyPrintUtils.SclPrettyPrint(dbxStringScalaElement.Unit);
                    parsingError = SetScalaParsingResult(dbxStringScalaElement.Unit);
                    break;
                case DbxMagicSqlElement dbxMagicSqlElement:
                    // The SQL magic tag is always "%sql", whatever text the command name holds.
                    element = $"{PercentageSymbol}{Language.Sql.ToString().ToLower()}";
                    content = dbxMagicSqlElement.Command.Unit.Text;
                    content = content.RemoveStartAndFinalQuotes();
                    var parsedLine = ctx.GetLineNumber(dbxMagicSqlElement.Command);
                    customLOC = ctx.GetLastLineNumber(dbxMagicSqlElement.Command.Unit) - parsedLine + 1;
                    break;
                case DbxStringSqlElement dbxStringSqlElement:
                    element = Language.Sql.ToString().ToLower();
                    content = dbxStringSqlElement.Unit.Text;
                    content = content.RemoveStartAndFinalQuotes();
                    break;
                case JupyterArrayPythonElement jupyterArrayPythonElement:
                    element = Language.Python.ToString().ToLower();
                    content = PrettyPrintUtils.PyPrettyPrint(jupyterArrayPythonElement.StringPythonElement.Program);
                    break;
                case JupyterStringPythonElement jupyterStringPythonElement:
                    element = Language.Python.ToString().ToLower();
                    content = PrettyPrintUtils.PyPrettyPrint(jupyterStringPythonElement.Program);
                    break;
                case JupyterMagicStringPythonElement jupyterMagicStringPythonElement:
                    element = $"{PercentageSymbol}{jupyterMagicStringPythonElement.Command.Keyword.Text}";
                    content = PrettyPrintUtils.PyPrettyPrint(jupyterMagicStringPythonElement.Command.Program);
                    break;
                case JupyterMagicStringGeneralElement jupyterMagicStringGeneralElement:
                    element = $"{PercentageSymbol}{jupyterMagicStringGeneralElement.Command.MagicId.Text}";
                    content = DbxToJupyterHelper
                        .GetMagicExpressionText(jupyterMagicStringGeneralElement).RemoveStartAndFinalQuotes();
                    break;
                case JupyterMagicStringSqlElement jupyterMagicStringSqlElement:
                    element = $"{PercentageSymbol}{jupyterMagicStringSqlElement.Command.Keyword.Text}";
                    // The raw text is wrapped in quotes and JSON-decoded so that escape sequences
                    // such as \n become real characters.
                    content = JsonUtils.JsonDecode($"\"{jupyterMagicStringSqlElement.Command.Text.Text}\"");
                    break;
                case JupyterArrayScalaElement jupyterArrayScalaElement:
                    element = Language.Scala.ToString().ToLower();
                    content = PrettyPrintUtils.SclPrettyPrint(jupyterArrayScalaElement.StringScalaElement.Notebook.Unit);
                    break;
                case JupyterStringScalaElement jupyterStringScalaElement:
                    element = Language.Scala.ToString().ToLower();
                    content = PrettyPrintUtils.SclPrettyPrint(jupyterStringScalaElement.Notebook.Unit);
                    parsingError = SetScalaParsingResult(jupyterStringScalaElement.Notebook);
                    break;
                case JupyterMagicStringScalaElement jupyterMagicStringScalaElement:
                    element = $"{PercentageSymbol}{jupyterMagicStringScalaElement.Command.Keyword.Text}";
                    content = PrettyPrintUtils.SclPrettyPrint(jupyterMagicStringScalaElement.Command.Unit);
                    break;
            }

            // Leading and trailing newline characters are stripped before the lines are counted,
            // so blank edges do not inflate LOC.
            return GenerateDbxCell(element, content.Trim(Environment.NewLine.ToCharArray()), parsingError, customLOC);
        }

        /// <summary>
        /// Returns the first token of a cell that starts with "%", otherwise the fallback
        /// technology. For example, "%sql SELECT 1" gives "%sql", "%md\n# Title" gives "%md", and
        /// "print(1)" gives the fallback.
        /// </summary>
        private static string GetTextMagic(string content, string technology)
        {
            // Only spaces are trimmed, so a cell starting with a tab or a newline is not seen as a
            // magic.
            content = content.Trim(' ');
            if (!content.StartsWith(PercentageSymbol))
            {
                return technology;
            }

            //index of first space
            var firstSpaceIndex = content.IndexOf(SpaceSymbol);

            //index of the line break
            var lineBreakIndex = content.IndexOfAny(['\r', '\n']);

            // With no space, the token may run to the end of the text.
            if (firstSpaceIndex < 0)
            {
                firstSpaceIndex = content.Length;
            }

            if (lineBreakIndex < 0)
            {
                lineBreakIndex = content.Length;
            }

            //gets the index that will be used to cut the text
            var cutIndex = firstSpaceIndex > lineBreakIndex ? lineBreakIndex : firstSpaceIndex;

            //the text is cutted in the first space or line break
            var element = content.Substring(0, cutIndex);

            return element;
        }

        /// <summary>
        /// Method that generates a notebook cell instance from its content
        /// </summary>
        private static NotebookCell GenerateDbxCell
        (
            string element,
            string content,
            string parsingError,
            int customLOC = 0
        )
        {
            // customLOC is used only when it is positive. Otherwise the content is split on
            // Environment.NewLine, so text using the other line-ending style counts as a single
            // line.
            var reqLines = customLOC > 0 ? customLOC : content.Split(Environment.NewLine).Length;
            return new NotebookCell(element, content, reqLines, parsingError);
        }

        /// <summary>
        /// Method to get the parsing error of the NotebookCell instance
        /// </summary>
        private static string GetParsingResult(NotebookCell cellInformation, bool commandSupported)
        {
            // An explicit message, such as the Scala error count, takes priority over the content
            // checks below.
            if (!cellInformation.ParsingError.Equals(string.Empty))
            {
                return cellInformation.ParsingError;
            }

            var fileErrorCode = PythonSnow.Assessment.IssueResources
                .SclIssueResources.GetInstance()
                .FileWithParsingErrorsIssueCode;

            // A cell counts as failed if its text contains the issue code "SPRKPY1001" or the
            // Scala file-parse-error code, or if its tag is unsupported; a "%r" cell therefore
            // always reports Error.
            var singleFileParsingError = cellInformation.Content.Contains("SPRKPY1001")
                || cellInformation.Content.Contains(fileErrorCode) || !commandSupported;

            if (singleFileParsingError)
            {
                return NotParsedMessage;
            }

            return ParsedMessage;
        }

        private static string SetScalaParsingResult(SclUnit unit)
        {
            // A unit flagged as an error as a whole reports Error without counting its children.
            if (unit.IsError)
            {
                return NotParsedMessage;
            }

            return SetScalaParsingResult((Compound)unit);
        }

        private static string SetScalaParsingResult(Compound root)
        {
            // Three erroneous descendants give "Current code section has 3 parsing errors.". None
            // gives an empty string, which GetParsingResult reads as no explicit error.
            var errorCompoundsCount = root.DescendentCompounds().Count(x => x.IsError);
            return errorCompoundsCount > 0
                ? $"Current code section has {errorCompoundsCount} parsing errors."
                : string.Empty;
        }

        /// <summary>
        /// Method that returns the content of a cell if it is a not supported command
        /// </summary>
        private static string GetMagicArguments(string content, string cellInformationTechnology)
        {
            // Arguments are kept only for "%" magics outside HideArgumentsMagics. For "%run
            // ./other" the whole content, including the magic token, is returned with newlines
            // replaced by spaces.
            var indicatorToCheckWithoutParameters = !cellInformationTechnology.StartsWith(PercentageSymbol)
                || HideArgumentsMagics.Contains(cellInformationTechnology);

            return indicatorToCheckWithoutParameters
                ? string.Empty
                : content.Replace(Environment.NewLine, SpaceSymbol.ToString());
        }
    }
}
