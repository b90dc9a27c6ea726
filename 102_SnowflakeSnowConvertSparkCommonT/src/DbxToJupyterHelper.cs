/*
 * Converts a Dbx notebook's JSON into a Jupyter nbformat 4 document, and provides helpers that
 * register issues and turn unsupported Scala cells into commented Python.
 * ConvertToJupyterIfNotJupyterExtension passes .ipynb files through unchanged; every other file
 * goes to ConvertStructureToJupyter. That method collects the command of each entry in the
 * "commands" arrays, ordered by "position". It wraps each command in a cell object, puts a
 * commented SQL configuration cell first, and adds notebook metadata and version numbers. Keys and
 * string values go to the Json builders as raw token text that already carries its double quotes,
 * which is why lookups compare against strings such as "\"commands\"".
 */
using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Globalization;
using System.IO;
using System.Linq;
using Zenletia.Common.AST;
using Zenletia.Common.Tools;
using Snowflake.SnowConvert.Json.AST;
using Snowflake.SnowConvert.Jupyter.AST;
using Snowflake.SnowConvert.PythonSnow.Assessment;
using Snowflake.SnowConvert.Python.AST;
using Snowflake.SnowConvert.Scala.AST;
using Snowflake.SnowConvert.Scala.Tools;
using Snowflake.SnowConvert.SparkCommon.Assessment.Extensions;
using Snowflake.SnowConvert.SparkSnowCommon.Utils;
using Snowflake.SnowConvert.SparkCommon.Contracts.Contexts;
using Snowflake.SnowConvert.SparkCommon.Contracts.Issue;
using Snowflake.SnowConvert.SparkCommon.Assessment.SmaContext;

namespace Snowflake.SnowConvert.SparkCommon.Tasks
{
    /// <summary>
    /// Class to convert the structure from Dbx notebook to the Jupyter structure
    /// In Dbx notebook, the code is stored as commands
    /// In Jupyter, all of the code should be separated by cells
    /// </summary>
    [ExcludeFromCodeCoverage]
    public static class DbxToJupyterHelper
    {
        /// <summary>
        /// Compared case-insensitively against a magic command's id, so a "%md" or "%MD" cell
        /// becomes a markdown cell instead of a code cell.
        /// </summary>
        private const string MarkdownMagicId = "md";
        /// <summary>
        /// The set uses the default case-sensitive string comparer, so lookups match only these
        /// exact lowercase ids and "MD" is not a member.
        /// </summary>
        public static readonly HashSet<string> ExcludedCommands = new()
        {
            "run", "r", "md",
        };

        /// <summary>
        /// Shared emitter instances used by every builder below to create JSON and Python nodes.
        /// </summary>
        static readonly JsonEmit Json = JsonEmit.Instance;
        static readonly PyEmit Py = PyEmit.Instance;

        /// <summary>
        /// Converts the structure from Dbx notebook to the Jupyter structure
        /// </summary>
        /// <param name="originalNode"></param>
        /// <returns></returns>
        public static JsonDocument ConvertStructureToJupyter(JsonDocument originalNode, string notebookLanguage = "python")
        {
            // Only an object root can hold a "commands" member. An array or scalar root is
            // returned as it is, without a new Document wrapper.
            if (originalNode.Element is not JsonObject jsonObjectDbxStructure)
            {
                return originalNode;
            }

            var dbxCodeCellsList = GetDbxCodeCellsList(jsonObjectDbxStructure);
            var jupyterCodeCellsList = GetJupyterCodeCellsList(dbxCodeCellsList, notebookLanguage);
            var cellsMember = GetJupyterCellsMember(jupyterCodeCellsList);
            // The language is wrapped in quotes here because string values are token text. For
            // example, "python" becomes "\"python\"" and is emitted as
            // metadata.language_info.name.
            var sqlMetadata = GetJupyterMetadataMember("\"" + notebookLanguage + "\"");
            // nbformat 4 with the keys its reader requires (a code cell's outputs and execution count below).
            var members = new List<JsonMember> { cellsMember, sqlMetadata, GetMemberNumberElement("\"nbformat\"", "4"), GetMemberNumberElement("\"nbformat_minor\"", "4") };

            // The result holds only cells, metadata and the format version. Every other top-level member of the source
            // object is dropped.
            var dbcJupyterNodeJsonObject = GetJsonObjectMembers(members);
            // Re-structuring will invalidate any location information
            // Thus, we need to redo the Document wrapper from scratch
            // so any further consumer gets a pristine instance they can, e.g.,
            // queue for deferred parsing
            return JsonEmit.Instance.Document(dbcJupyterNodeJsonObject);
        }

        /// <summary>
        /// Builds a Json object from the given list of members
        /// </summary>
        /// <param name="list"></param>
        /// <returns></returns>
        public static JsonObject GetJsonObjectMembers(List<JsonMember> list)
        {
            // The list is first wrapped in a members node, and that node becomes the object's
            // body; an empty list gives an object with no members.
            return Json.Object(Json.Members(list));
        }

        /// <summary>
        /// Both key and value must already include their quotes. For example, ("\"cell_type\"",
        /// "\"code\"") gives "cell_type": "code".
        /// </summary>
        public static JsonMember GetMemberStringElement(string key, string value)
        {
            return Json.Member(Json.String(key), Json.StringElement(Json.String(value)));
        }

        /// <summary>
        /// Creates a new list of members made of a position member set to 0
        /// followed by the first member of the old node
        /// </summary>
        /// <param name="node">Old node</param>
        /// <returns>The new list of members</returns>
        public static JsonMembers GetNewMembersList(JsonObject node)
        {
            // Only the first existing member is kept after the new position member, and First
            // throws InvalidOperationException when the object's member list is empty.
            var positionMember = GetMemberNumberElement("\"position\"", "0");
            var valueMember = new List<JsonMember> { positionMember, node.Members.Value.Member.First() };
            var members = valueMember;

            return node.Members.Value.Copy(members);
        }

        /// <summary>
        /// Replaces the escaped new lines of the magic command text
        /// </summary>
        /// <param name="element"></param>
        /// <returns></returns>
        public static string GetMagicExpressionText(this JupyterMagicStringGeneralElement element) =>
            element.Command.Text.HasValue ? element.Command.Text.Value.Text.Replace("\\n", "\n") : string.Empty;

        /// <summary>
        /// Validates if the notebook is already in Jupyter format, if not, it converts it to Jupyter
        /// </summary>
        /// <param name="node"></param>
        /// <returns></returns>
        public static JsonDocument ConvertToJupyterIfNotJupyterExtension(JsonDocument node, IPySclReplacerContext ctx)
        {
            // The extension check ignores case, so ".IPYNB" also passes through; a file with no
            // extension is converted using the context's notebook language.
            var extension = Path.GetExtension(ctx.FileId);
            return string.Equals(extension, ".ipynb", StringComparison.OrdinalIgnoreCase)
                ? node
                : ConvertStructureToJupyter(node, ctx.NotebookLanguage);
        }

        /// <summary>
        /// The program holds a single statement whose only part is an empty comment statement,
        /// which serves as the anchor that line comments attach to.
        /// </summary>
        public static PyProgram CreatePyProgramNode() =>
            Py.Program(new List<PyStat> { Py.SimpleStat(new List<PySmallStat> { Py.CommentStat() }) });

        public static PyProgram CreateCommentedScalaCellAsPython(SclUnit scalaUnit, SclUnit originalScalaUnit, IPySclReplacerContext ctx)
        {
            // The issue is registered against the original unit so its line and column refer to
            // the source, while the printed code comes from the possibly transformed unit.
            var ewiMessage = DbxToJupyterHelper.GenerateEwiMessage(originalScalaUnit, ctx, PythonSnow.Assessment.IssueResources.SmaIssues.Dbx.ScalaCellsNotSupported);
            string scalaCode = scalaUnit.Print();

            var program = CreatePyProgramNode();

            // If the catalog lacks the issue, the message is null and the first comment line is
            // just a single space.
            var comments = BuildScalaCodeComments(ewiMessage, scalaCode);

            return CommentsManager.ApplyToComments(program, above: lc => lc.AddRange(comments));
        }

        public static IEnumerable<string> GetAllStringValues(string name, string text)
        {
            // Splits on the escaped two-character sequence, not on real newlines. For example,
            // name "sql" and text "SELECT 1\\nFROM t" give "%sql SELECT 1" and "FROM t"; empty
            // text gives the single string "%sql ".
            var resultStrings = text.Split("\\n");
            var first = resultStrings.First().Insert(0, "%" + name + " ");
            resultStrings[0] = first;

            return resultStrings;
        }

        public static string GenerateEwiMessage(JupyterMagicCommand node, IPySclReplacerContext ctx, string issueNumber)
        {
            // Stays null when the catalog has no issue for the number, and nothing is registered
            // in that case.
            string ewiMsg = null;
            var issue = ctx.EwiCatalog.GetIssue(issueNumber);
            if (issue != null)
            {
                int line = ctx.GetLineNumber(node);
                int column = ctx.GetColumnNumber(node);
                // Magic-command issues are registered with cell id -1 rather than the context's
                // current cell id, and they add the magic id as a final argument.
                int notebookCellId = -1;
                var nodeType = node.GetType().ToString();

                ewiMsg = ctx.IssueManager.RegisterIssue(
                    issue,
                    ctx.ProjectId,
                    ctx.FileId,
                    notebookCellId,
                    line,
                    column,
                    nodeType,
                    node,
                    ctx.ShouldAddEwiToInventory,
                    node.MagicId.Text);
            }

            return ewiMsg;
        }

        public static string GenerateEwiMessage(IJsonCompound node, IPySclReplacerContext ctx, string issueNumber)
        {
            string ewiMsg = null;
            var issue = ctx.EwiCatalog.GetIssue(issueNumber);
            if (issue != null)
            {
                int line = ctx.GetLineNumber(node);
                int column = ctx.GetColumnNumber(node);
                // Unlike the magic-command and Scala overloads, JSON nodes record the context's
                // current notebook cell id.
                int notebookCellId = ctx.CurrentNotebookCellId;
                var nodeType = node.GetType().ToString();

                ewiMsg = ctx.IssueManager.RegisterIssue(
                    issue,
                    ctx.ProjectId,
                    ctx.FileId,
                    notebookCellId,
                    line,
                    column,
                    nodeType,
                    node,
                    ctx.ShouldAddEwiToInventory);
            }

            return ewiMsg;
        }

        public static string CreateCommentedSourceText(string sourceText, string ewiMessage)
        {
            // For message M and source S this yields "M S\\n#". The backslash-n is the escaped
            // form used in JSON source text, so the line after it begins as a comment.
            return ewiMessage + " " + sourceText + "\\n#";
        }

        #region private_methods

        private static JsonMember GetMemberNumberElement(string key, string value)
        {
            // The value is stored as number text verbatim, so callers pass digits such as "4" or
            // "0" without quotes.
            return Json.Member(Json.String(key), Json.NumberElement(value));
        }

        private static List<LineComment> BuildScalaCodeComments(string ewiMessage, string scalaCode)
        {
            var comments = new List<LineComment> { Py.LineComment(" " + ewiMessage) };

            // "\r\n" is listed first so a Windows line ending splits once instead of leaving an
            // empty piece between "\r" and "\n".
            foreach (var line in scalaCode.Split(new[] { "\r\n", "\r", "\n" }, StringSplitOptions.None))
            {
                // Blank and whitespace-only lines are dropped, so a five-line unit with one empty
                // line gives four code comments after the message.
                if (!string.IsNullOrWhiteSpace(line))
                {
                    // The leading space separates the comment marker from the Scala text.
                    comments.Add(Py.LineComment(" " + line));
                }
            }

            return comments;
        }

        private static string GenerateEwiMessage(SclUnit node, IPySclReplacerContext ctx, string issueNumber)
        {
            string ewiMsg = null;
            var issue = ctx.EwiCatalog.GetIssue(issueNumber);
            if (issue != null)
            {
                int line = ctx.GetLineNumber(node);
                int column = ctx.GetColumnNumber(node);
                // Scala units, like magic commands, are registered with cell id -1.
                int notebookCellId = -1;
                var nodeType = node.GetType().ToString();

                ewiMsg = ctx.IssueManager.RegisterIssue(
                    issue,
                    ctx.ProjectId,
                    ctx.FileId,
                    notebookCellId,
                    line,
                    column,
                    nodeType,
                    node,
                    ctx.ShouldAddEwiToInventory);
            }

            return ewiMsg;
        }

        /// <summary>
        /// Get a list of cells of Dbx Json structure
        /// </summary>
        /// <param name="jsonObject"></param>
        /// <returns>List of code cells of Dbx script</returns>
        private static IEnumerable<JsonElement> GetDbxCodeCellsList(JsonObject jsonObject)
        {
            var returnList = new List<JsonElement>();
            // A missing or empty member list gives an empty cell list, and the notebook then holds
            // only the configuration cell.
            if (jsonObject.Members is not { HasValue: true })
            {
                return returnList;
            }

            // Matches the quoted key exactly and case-sensitively. When several "commands" members
            // exist, each array is sorted separately and the results are concatenated in member
            // order.
            var commandMemberList = jsonObject.Members.Value.Member.Where(a => a.String.Text.Equals("\"commands\""))
                .ToList();
            if (!commandMemberList.Any())
            {
                return returnList;
            }

            foreach (var member in commandMemberList)
            {
                // Members whose value is not an array, or whose array has no elements, add no
                // cells.
                if ((member.Element is JsonArray { Elements.HasValue: true } jsonArray))
                {
                    var elementList = GetDbxCellInfo(jsonArray);
                    returnList.AddRange(elementList);
                }
            }

            return returnList;
        }

        /// <summary>
        /// Get a list of cells of Dbx Json Array structure
        /// </summary>
        /// <param name="element"></param>
        /// <returns>List with cells of script</returns>
        private static IEnumerable<JsonElement> GetDbxCellInfo(JsonArray element)
        {
            // Only object entries with members are read; array entries of any other kind are
            // skipped.
            var listOfElements = element.Elements.Value.Element.OfType<JsonObject>()
            .Where(jsonObject => jsonObject.Members.HasValue);
            var elementPositionTupleList = new List<(JsonElement, double)>();
            foreach (var member in listOfElements)
            {
                // An entry without a "command" member contributes a null element at its position.
                elementPositionTupleList.Add((GetDbxCellMember(member,"\"command\""), GetDbxCellPosition(member)));
            }

            // OrderBy is stable, so entries with equal positions keep array order, and missing
            // positions (-1) come before non-negative ones. For example, positions 2, none and 0.5
            // sort as none, 0.5, 2. The caller's AddRange enumerates the deferred query right
            // away.
            return elementPositionTupleList
                .OrderBy(cp => cp.Item2)
                .Select(cp => cp.Item1);
        }

        private static JsonElement GetDbxCellMember(JsonObject member, string memberName)
        {
            // Returns the value of the first member with the given quoted key, or null when no
            // member has it.
            return member.Members.Value.Member
                .FirstOrDefault(a => a.String.Text.Equals(memberName))?.Element;
        }

        /// <summary>
        /// Get position of each Json cell. If not available, return -1
        /// </summary>
        /// <param name="member"></param>
        /// <returns></returns>
        private static double GetDbxCellPosition(JsonObject member)
        {
            var positionMember = GetDbxCellMember(member, "\"position\"");
            // Invariant culture with the Float style parses "1.5" or "1e3" the same under any
            // locale. A position that is not a number element makes the cast throw
            // InvalidCastException.
            return positionMember == null ? -1 : double.Parse(((JsonNumberElement)positionMember).Number.Text, NumberStyles.Float, CultureInfo.InvariantCulture);
        }

        /// <summary>
        /// Convert to jupyter actual required structure to std jupyter notebook
        /// </summary>
        /// <param name="cellsCode"></param>
        /// <param name="notebookLanguage"></param>
        /// <returns></returns>
        private static List<JsonElement> GetJupyterCodeCellsList(IEnumerable<JsonElement> cellsCode, string notebookLanguage)
        {
            // The configuration cell always comes first, so the output has one more cell than
            // there are commands.
            var jupyterCellsCode = new List<JsonElement>()
            {
                CreateSqlConfigurationCell(),
            };

            foreach (var cellCode in cellsCode)
            {
                JsonElement newCellCode;
                JsonMember cellType;
                JsonMember codeLanguage;
                JsonMember[] outputMembers = [];

                // Markdown cells are recognised only on general magic elements; a command of any
                // other shape becomes a code cell.
                if (cellCode is JupyterMagicStringGeneralElement voidMagicWithOutputElement &&
                    string.Equals(voidMagicWithOutputElement.Command?.MagicId.Text, MarkdownMagicId, StringComparison.OrdinalIgnoreCase))
                {
                    cellType = GetJupyterCellTypeMember(isMarkdown: true);
                    codeLanguage = GetMemberStringElement("\"metadata\"", "{}");
                    var markdownExpressionText = voidMagicWithOutputElement.GetMagicExpressionText();
                    // The unescaped text is JSON-encoded again so it can be stored as the markdown
                    // cell's source string.
                    newCellCode = Json.StringElement(Json.String(JsonUtils.JsonEncode(markdownExpressionText)));
                }
                else
                {
                    cellType = GetJupyterCellTypeMember(isMarkdown: false);
                    codeLanguage = MetadataValue(cellCode, notebookLanguage);
                    newCellCode = cellCode;
                    // Only code cells get outputs and execution_count; nbformat 4 markdown cells
                    // take neither.
                    outputMembers = GetCodeCellOutputMembers();
                }

                // Each cell's members are emitted in the order cell_type, metadata, source, then
                // any output members.
                jupyterCellsCode.Add(GetJsonObjectMembers(
                    [
                        cellType,
                        codeLanguage,
                        Json.Member(@"""source""", newCellCode),
                        .. outputMembers,
                    ]));
            }

            return jupyterCellsCode;
        }

        private static JsonMember MetadataValue(JsonElement cellCode, string notebookLanguage)
        {
            // A Python string element takes precedence, then SQL magic, and only otherwise is the
            // notebook-wide language used.
            var language = notebookLanguage;
            if (cellCode is JupyterStringPythonElement)
            {
                language = "python";
            }
            else if (IsSqlMagic(cellCode))
            {
                language = "sql";
            }

            return
                Json.Member(Json.String(@"""metadata"""),
                    GetJsonObjectMembers(
                        new List<JsonMember>
                        {
                            GetMemberStringElement("\"language\"", $"\"{language}\"")
                        })
                );
        }

        private static bool IsSqlMagic(JsonElement cellCode)
        {
            // A SQL string element, a SQL magic element whose keyword is "sql", and a general
            // magic element whose id is "sql" all count as SQL, with keyword and id compared
            // regardless of case.
            if (cellCode is JupyterStringSqlElement)
            {
                return true;
            }
            if (cellCode is not JupyterMagicStringGeneralElement cell)
            {
                return cellCode is JupyterMagicStringSqlElement someSqlCell && string.Equals(someSqlCell.Command.Keyword.Text, "sql", StringComparison.OrdinalIgnoreCase);
            }
            return string.Equals(cell.Command.MagicId.Text, "sql", StringComparison.OrdinalIgnoreCase);
        }

        private static JsonMember GetJupyterCellTypeMember(bool isMarkdown)
        {
            // The values carry their own quotes so they are emitted as JSON strings.
            var cellTypeStr = isMarkdown ? @"""markdown""" : @"""code""";
            return GetMemberStringElement(@"""cell_type""", cellTypeStr);
        }

        /// <summary>
        /// Creates a SQL cell with the commented connection configuration statements
        /// </summary>
        /// <returns></returns>
        private static JsonElement CreateSqlConfigurationCell()
        {
            // The configuration cell is a code cell whose metadata language is fixed to SQL,
            // whatever the notebook language is.
            var cellTypeMember = GetJupyterCellTypeMember(false);
            var codeLanguage = GetMemberStringElement("\"language\"", "\"sql\"");
            var metadataObject = GetJsonObjectMembers(
                                [codeLanguage]
                         );
            var metadataMember = Json.Member(Json.String(@"""metadata"""), metadataObject);

            var cellCodeString = JsonUtils.JsonEncode(
                "-- To configure the connection in vNext notebook, uncomment the following code and update the values accordingly.\n" +
                "--     use role <ROLE>;\n" +
                "--     use database <DATABASE>;\n" +
                "--     USE SCHEMA <SCHEMA>;\n" +
                "--     USE WAREHOUSE <WAREHOUSE>;", true);

            var cellCode = Json.StringElement(Json.String(cellCodeString));

            // Like the converted code cells, it carries empty outputs and a null execution count.
            return
                GetJsonObjectMembers(
                    [
                        cellTypeMember,
                        metadataMember,
                        Json.Member(@"""source""", cellCode),
                        .. GetCodeCellOutputMembers(),
                    ]
                );
        }

        /// <summary>
        /// The members nbformat 4 requires of a code cell that has not run: no outputs and a null execution count.
        /// </summary>
        private static JsonMember[] GetCodeCellOutputMembers() =>
        [
            Json.Member(Json.String(@"""outputs"""), Json.Array()),
            Json.Member(Json.String(@"""execution_count"""), Json.NullElement()),
        ];

        private static JsonMember GetJupyterCellsMember(List<JsonElement> list)
        {
            // The list order, with the configuration cell first, becomes the notebook's cell
            // order.
            var jsonElementList = Json.Elements(list);
            var jsonArray = Json.Array(jsonElementList);

            return Json.Member(Json.String("\"cells\""), jsonArray);
        }

        /// <summary>
        /// Generates a new Jupyter Metadata Json member
        /// </summary>
        /// <param name="language">Language for the whole notebook</param>
        /// <returns></returns>
        private static JsonMember GetJupyterMetadataMember(string language)
        {
            // The caller has already quoted the language, so it is passed on unchanged as the name
            // value.
            var member = GetMemberStringElement("\"name\"", language);
            var members = new List<JsonMember>
            {
                member
            };

            var jsonObject = GetJsonObjectMembers(members);

            // The result nests as "metadata": { "language_info": { "name": ... } }.
            var languageInfoMembersList = new List<JsonMember>
            {
                Json.Member(Json.String("\"language_info\""), jsonObject),
            };

            var jsonObject2 = GetJsonObjectMembers(languageInfoMembersList);

            return Json.Member(Json.String("\"metadata\""), jsonObject2);
        }
        #endregion
    }
}
