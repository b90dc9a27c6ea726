/*
 * Parses a Databricks notebook stored as JSON and replaces each cell's code string with a parsed
 * Python, Scala or SQL tree inside the JSON tree. Before the JSON grammar runs, the notebook's
 * top-level "language" property is read into notebookLanguage. That value decides how cells
 * without a magic prefix are parsed and whether implicit imports are added. As the grammar builds
 * each member, CreateMember checks the key. A "commands" array gets an implicit-imports object in
 * front, and a "command" string is split into its magic prefix and body and sent to the matching
 * inner parser. A Python or Scala cell that cannot be converted stays a string, preceded by a
 * commented parsing-error message.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;
using System.Threading;
using Zenletia.Common.AST;
using Zenletia.Matchine.Runtime;
using Zenletia.Matchine.Runtime.Collections;
using Zenletia.Matchine.Runtime.FailTest.AnyTypeButStructMatch;
using Zenletia.Parsers.Coco;
using Zenletia.Parsers.Coco.Buffers;
using Snowflake.SnowConvert.Databricks.AST;
using Snowflake.SnowConvert.SparkCommon.Utils;
using Buffer = Zenletia.Parsers.Coco.Buffer;
using TokenTextStore = Zenletia.Common.Tools.Parser.TokenTextStore;
using Language = Snowflake.SnowConvert.Jupyter.Parser.Language;

namespace Snowflake.SnowConvert.Databricks.Parser
{
    /// <summary>
    /// Collects nothing: every token passes the filter, no comment is attached to a token or
    /// appended, and GetAllComments returns null rather than an empty array.
    /// </summary>
    public class CommentsFilter : Zenletia.Common.Tools.Parser.CommentsFilter
    {
        /// <summary>
        /// Created only through DatabricksParser.CreateCommentsFilter.
        /// </summary>
        internal CommentsFilter(DatabricksParser parser) : base(parser, false) { }

        public override Sequence<IComment>[] GetAllComments() => null;

        protected override bool FilterTokens(ref Token tk, Zenletia.Common.Tools.Parser.Scanner scanner) => true;

        protected override bool SetTokenComments(Token tk, bool isLast) => false;

        protected override void AppendComment(TokenTextStore store, IComment comment) { }
    }

    /// <summary>
    /// Instances hold mutable per-parse state (notebookLanguage, currentCellNum), which is written
    /// while the JSON members are being built.
    /// </summary>
    public class DatabricksParser : Json.Parser.JsonParser
    {
        private readonly Scala.Parser.IScalaParserParams scalaParserParams;
        private readonly Python.Parser.IPythonParserParams pythonParserParams;
        /// <summary>
        /// Must be set before the base grammar runs, because CreateMember reads it while each
        /// member is built.
        /// </summary>
        private Language notebookLanguage;
        /// <summary>
        /// Incremented once for every "command" string, including empty ones, so the number matches
        /// the cell's position in the notebook.
        /// </summary>
        private int currentCellNum;
        /// <summary>
        /// Line-comment markers placed in front of the parsing-error message, chosen by
        /// GetCommentToken.
        /// </summary>
        private const string PythonLineComment = "#";
        private const string ScalaLineComment = "//";

        /// <summary>
        /// Either argument may be null. With null Scala params, GetParserParamsToUse hands null to
        /// the Scala parser and the cell-number message wrapper is skipped.
        /// </summary>
        public DatabricksParser(
                Scala.Parser.IScalaParserParams scalaParserParams = null,
                Python.Parser.IPythonParserParams pyhonParserParams = null
            )
        {
            this.scalaParserParams = scalaParserParams;
            pythonParserParams = pyhonParserParams;
        }

        /// <summary>
        /// pythonParserParams stays null, so Python cells are parsed with null params.
        /// </summary>
        public DatabricksParser(Scala.Parser.IScalaParserParams scalaParserParams)
        {
            this.scalaParserParams = scalaParserParams;
        }

        public DatabricksParser() { }

        /// <summary>
        /// Shared emitter for every Dbx node this parser builds.
        /// </summary>
        private static readonly DbxEmit Dbx = DbxEmit.Instance;

        private delegate Json.AST.IJson ParseNode(IEnumerable<Token> tokens);

        /// <summary>
        /// Null-safe, so a failed parse that yields null passes through unchanged.
        /// </summary>
        private static Json.AST.JsonSource SetNotebookType(Json.AST.JsonSource source)
        {
            if (source != null)
            {
                source.NotebookType = Json.NotebookType.Databricks;
            }

            return source;
        }

        /// <summary>
        /// Uses a parser without Scala or Python params. The file name defaults to "Test".
        /// </summary>
        public static Json.AST.JsonSource Parse(string code, string fileName = "Test")
        {
            DatabricksParser parser = new DatabricksParser();
            var source = parser.Parse(fileName, new StringBuffer(code), default(CancellationToken));
            return SetNotebookType(source);
        }

        /// <summary>
        /// The buffer must be a StringBuffer, or the cast throws. The language is detected from the
        /// full text before base parsing so that member construction sees it.
        /// </summary>
        public override T Parse<T>(Buffer code, CancellationToken cancellationToken)
        {
            string codeText = ((StringBuffer)code).Source;
            GetNotebookLanguage(codeText);

            return base.Parse<T>(code, cancellationToken);
        }

        public Json.AST.JsonSource Parse(string fileName, Buffer code, CancellationToken cancellationToken)
        {
            string codeText = ((StringBuffer)code).Source;
            GetNotebookLanguage(codeText);

            var source = base.Parse(fileName, code, cancellationToken);
            return SetNotebookType(source);
        }

        /// <summary>
        /// Error nodes get comment decorations before the source is tagged as a Databricks
        /// notebook.
        /// </summary>
        public override Json.AST.JsonSource CreateSource(Json.AST.JsonDocument unit)
        {
            var source = base.CreateSource(unit);
            source = AddCommentDecorationsForErrorNodes(source);

            return SetNotebookType(source);
        }

        /// <summary>
        /// Resets the cell counter for this parse. When Filename names an existing file, the
        /// language is read again from disk and replaces any value taken from a buffer.
        /// </summary>
        protected override Json.AST.JsonSource ParseSource()
        {
            currentCellNum = 0;
            if (File.Exists(Filename))
                GetNotebookLanguage(File.ReadAllText(Filename));

            var source = base.ParseSource();
            return SetNotebookType(source);
        }

        protected override Zenletia.Common.Tools.Parser.Scanner CreateScanner(Buffer buffer)
        {
            return new Json.Parser.Scanner(buffer);
        }

        protected override Zenletia.Common.Tools.Parser.CommentsFilter CreateCommentsFilter(Zenletia.Common.Tools.Parser.Scanner scanner)
        {
            return new CommentsFilter(this);
        }

        /// <summary>
        /// No token is ever treated as an identifier.
        /// </summary>
        protected override bool IsIdent(Token tk)
        {
            return false;
        }

        /// <summary>
        /// Only the top-level "language" property is read. For example, {"language":"scala"} gives
        /// Scala, because the enum is parsed case-insensitively. Text that is not valid JSON leaves
        /// the Python default.
        /// </summary>
        private void GetNotebookLanguage(string source)
        {
            var language = Language.Python;
            try
            {
                var obj = Newtonsoft.Json.Linq.JObject.Parse(source);
                var token = obj.SelectToken("language");
                if (token != null)
                {
                    Enum.TryParse(token.ToObject<string>(), ignoreCase: true, out language);
                }
            }
            catch (Newtonsoft.Json.JsonReaderException)
            {
                // if the source is not valid JSON, python is assumed as default
            }

            notebookLanguage = language;
        }

        /// <summary>
        /// Both helpers may replace element, but they react to different keys ("commands" and
        /// "command"), so at most one of them changes a given member. The key token's value still
        /// includes its quotes.
        /// </summary>
        protected override Json.AST.JsonMember CreateMember(Token tokenString, Token colon, Json.AST.JsonElement element)
        {
            AddImplicitImport(tokenString, ref element);
            CreateDbcElement(tokenString, ref element);
            return ToJsonMember((Json.AST.JsonString)tokenString.val, ToAtom(colon, Json.AST.Punctuator.Colon), element);
        }

        /// <summary>
        /// Returns null when the Python parse reported any error, which makes CreateDbcElement fall
        /// back to the commented string.
        /// </summary>
        private DbxStringPythonElement CreateStringPythonElement(string jsonStringText)
        {
            var innerSource = ParseTextToPythonCode(jsonStringText);
            if (innerSource?.Root == null ||
                innerSource.Errors.Any())
                return null;

            var pythonProgram = innerSource.Root as Python.AST.PyProgram;
            return Dbx.StringPythonElement(pythonProgram);
        }

        /// <summary>
        /// Other magic commands are not parsed. The body, without its surrounding quotes, is kept
        /// as text.
        /// </summary>
        private DbxMagicOtherElement CreateMagicOtherElement(string name, string text)
        {
            var dbxText = GetDbxText(text);
            return Dbx.MagicOtherElement(Dbx.MagicCommand(Dbx.Name(name), dbxText));
        }

        /// <summary>
        /// Unlike Python, Scala parse errors do not reject the cell. Only a missing or error root
        /// gives null.
        /// </summary>
        private DbxMagicScalaElement CreateMagicScalaElement(string name, string text)
        {
            // handles when the commands are described in Scala
            var innerSource = ParseTextToScalaCode(text);
            if (innerSource?.Root == null)
                return null;

            var sclUnit = innerSource.Root as Scala.AST.SclUnit;
            return Dbx.MagicScalaElement(Dbx.MagicScalaCommand(Dbx.Name(name), sclUnit));
        }

        private DbxMagicPythonElement CreateMagicPythonElement(string name, string text)
        {
            var innerSource = ParseTextToPythonCode(text);
            if (innerSource?.Root == null ||
                innerSource.Errors.Any())
                return null;

            var pythonProgram = innerSource.Root as Python.AST.PyProgram;
            return Dbx.MagicPythonElement(Dbx.MagicPythonCommand(Dbx.Name(name), pythonProgram));
        }

        /// <summary>
        /// Only null text returns null, and the caller already rejects empty text, so SQL cells
        /// always get an element.
        /// </summary>
        private DbxMagicSqlElement CreateMagicSqlElement(string name, string text)
        {
            var dbxSafeSqlText = text;
            if (dbxSafeSqlText == null)
                return null;

            return Dbx.MagicSqlElement(Dbx.MagicSqlCommand(Dbx.Name(name), (DbxText)dbxSafeSqlText));
        }

        /// <summary>
        /// Returns the original element for empty cells and null when the inner parse fails.
        /// </summary>
        private Json.AST.JsonElement CreateDatabricksElement(Json.AST.JsonStringElement commandStringElement)
        {
            // The cell counter increases before parsing so Scala error messages report this cell's
            // number; it is reset at the start of each parse.
            currentCellNum++;
            GetCommandInfo(commandStringElement,
                out string commandType,
                out string commandText,
                out var commandEnumType,
                out string commandTypePrefix);

            // GetCommandText re-quotes the body, so a cell holding only "%sql" gives "\"\"" and is
            // left untouched.
            if (string.IsNullOrEmpty(commandText) || commandText == "\"\"")
                return commandStringElement;
            Json.AST.JsonElement jsonElement;
            switch (commandEnumType)
            {
                case CommandType.None: // Default language of the notebook
                    // A notebook language outside these three gives null, so the cell gets the
                    // commented fallback.
                    jsonElement = notebookLanguage switch
                    {
                        Language.Python => CreateStringPythonElement(commandText),
                        Language.Scala => CreateStringScalaElement(commandText),
                        Language.Sql => CreateStringSqlElement(commandText),
                        _ => null
                    };
                    break;
                case CommandType.Python:
                    jsonElement = CreateMagicPythonElement(commandType, commandText);
                    break;
                case CommandType.Scala:
                    jsonElement = CreateMagicScalaElement(commandType, commandText);
                    break;
                case CommandType.Sql:
                    jsonElement = CreateMagicSqlElement(commandType, commandText);
                    break;
                default: // All other cases would be Others
                    jsonElement = CreateMagicOtherElement(commandType, commandText);
                    break;
            }
            return jsonElement;
        }

        /// <summary>
        /// Parsing errors are recorded for this cell instead of rejecting it.
        /// </summary>
        private DbxStringScalaElement CreateStringScalaElement(string jsonStringText)
        {
            var innerSource = ParseTextToScalaCode(jsonStringText);
            if (innerSource?.Root == null)
                return null;

            // Copies the errors into a collection expression before registering them.
            RegisterCellParsingErrors([.. innerSource.Errors]);

            var sclUnit = innerSource.Root as Scala.AST.SclUnit;
            return Dbx.StringScalaElement(sclUnit);
        }

        /// <summary>
        /// SQL is not parsed. The raw quoted text is wrapped as it is.
        /// </summary>
        private DbxStringSqlElement CreateStringSqlElement(string jsonStringText)
        {
            var dbxTextSql = jsonStringText;
            return Dbx.StringSqlElement((DbxText)dbxTextSql);
        }

        /// <summary>
        /// JSON escapes are decoded before parsing. Any reported error gives null, and
        /// LoadLocationCellNodes runs only for accepted sources.
        /// </summary>
        private Python.AST.PySource ParseTextToPythonCode(string text)
        {
            if (text == null)
                return null;

            var pythonParser = new Python.Parser.PythonParser(pythonParserParams);
            string decodedText = Json.AST.JsonUtils.JsonDecode(text, false);
            var source = pythonParser.Parse(string.Empty, new StringBuffer(decodedText), CancellationToken.None);
            if (source?.Root == null ||
                source.Errors.Any())
                return null;

            LoadLocationCellNodes(source);
            return source;
        }

        private Scala.AST.SclSource ParseTextToScalaCode(string text)
        {
            if (text == null) return null;

            var scalaParser = new Scala.Parser.ScalaParser(GetParserParamsToUse());
            string decodedText = Json.AST.JsonUtils.JsonDecode(text, true);
            var source = scalaParser.Parse(string.Empty, new StringBuffer(decodedText), CancellationToken.None);
            // The source is rejected only when its root is missing or is an error node.
            var result = source.Root == null || source.Root.IsError ? null : source;
            // Runs even when result is null.
            LoadLocationCellNodes(source);
            return result;
        }

        /// <summary>
        /// Wraps non-null params so Scala error messages use the "{0} at cell {1}!" format with the
        /// current cell number, for example 3 in the third cell. Null params stay null.
        /// </summary>
        private Scala.Parser.IScalaParserParams GetParserParamsToUse()
        {
            var result = scalaParserParams;
            if (result != null)
                result = new Scala.Parser.WrapperForErrorMessageCustomization(
                                scalaParserParams,
                                "{0} at cell {1}!",
                                currentCellNum
                                );

            return result;
        }

        /// <summary>
        /// Example: the raw text "\"%sql\\nSELECT 1\"" loses its quotes and the escaped newline
        /// becomes a space, giving "%sql SELECT 1", and the method returns "sql". Text that does
        /// not start with '%' gives an empty name.
        /// </summary>
        private static string GetCommandTypeName(string cmdString)
        {
            string cmdSqlPart = cmdString.Trim();
            // The patterns match backslash sequences written literally in the JSON text, not real
            // line breaks.
            string cmdNamePart = Regex.Replace(Regex.Replace(cmdSqlPart, "\"", string.Empty), @"\\r\\n?|\\n", " ").Trim();

            if (cmdNamePart.StartsWith("%")) {
                // Removes every '%' in the text and then keeps the first space-separated word.
                string[] commandTypeSplit = cmdNamePart.Replace("%", string.Empty).Split(' ');
                return commandTypeSplit[0];
            }

            return string.Empty;
        }

        /// <summary>
        /// Example: "\"%sql SELECT 1\"" with the name "sql" gives "\"SELECT 1\"". When there is no
        /// name, the trimmed text is returned with its quotes.
        /// </summary>
        private static string GetCommandText(string cmdString, string cmdName)
        {
            string cmdText = cmdString.Trim();

            if (cmdName == string.Empty)
                return cmdText;

            // Strip leading and trailing quotes.
            string cmd = Json.AST.JsonUtils.RemoveStartAndFinalQuotes(cmdText);

            // Find the command identifier and strip it and all of its leading whitespace.
            int percentPos = cmd.IndexOf('%');

            if (percentPos >= 0)
            {
                int pos = percentPos + 1;
                int len = cmd.Length - pos;
                string sCmd = cmd.Substring(pos, len);
                // Finds the first occurrence of the name after the '%', which is normally at index
                // 0.
                int posCmd = sCmd.IndexOf(cmdName, StringComparison.InvariantCulture);

                if (posCmd >= 0)
                    sCmd = sCmd.Remove(posCmd, cmdName.Length).Insert(posCmd, string.Empty);

                // Restore the leading and trailing quotes.
                return "\"" + sCmd.Trim() + "\"";
            }

            // Without a '%', the trimmed original is returned unchanged.
            return cmdText;
        }

        private CommandType GetCommandType(string cmdName)
        {
            // Commandtype not given.
            if (string.IsNullOrEmpty(cmdName))
                return CommandType.None;

            // Commandtype given.
            if (!Enum.TryParse(cmdName, ignoreCase: true, out CommandType cmdType))
                cmdType = CommandType.Other;

            return cmdType;
        }

        private DbxText GetDbxText(string jsonStringText)
        {
            // Expects at least two characters and drops the first and last, which are the quotes
            // added by GetCommandText.
            string unquotedJsonText = jsonStringText.Substring(1, jsonStringText.Length - 2);
            return Dbx.Text(unquotedJsonText);
        }

        /// <summary>
        /// Fallback for cells whose conversion returned null. SQL cells come back unchanged. Other
        /// cells become a string holding the magic prefix, the commented error message, a newline
        /// and the decoded code. For example, a broken "%python x = (" keeps "%python" in front of
        /// "#"-commented error lines.
        /// </summary>
        private Json.AST.JsonElement CreateStringElementWithEwi(Json.AST.JsonStringElement commandStringElement)
        {
            GetCommandInfo(commandStringElement, out var ch, out var jsonCode,
                out CommandType commandType, out var head);

            // Decoded so the commented message and the code are re-encoded together as one JSON
            // string.
            var code = Json.AST.JsonUtils.JsonDecode(jsonCode!, false);

            if (commandType == CommandType.Sql ||
                (commandType == CommandType.None && notebookLanguage == Language.Sql))
                return commandStringElement;

            var ewi = GetParsingErrorMessage(commandType);
            var commentToken = GetCommentToken(commandType);
            var unsafeCode = CommentsHelper.CommentCode(ewi, commentToken) + Environment.NewLine + code;

            // Puts the magic prefix back so the cell keeps its original language marker.
            if (!string.IsNullOrEmpty(head))
                unsafeCode = head + " " + unsafeCode;

            var jsonSafeCode = Json.AST.JsonUtils.JsonEncode(unsafeCode, true);
            return Json.AST.JsonEmit.Instance.StringElement((Json.AST.JsonString)jsonSafeCode);
        }

        /// <summary>
        /// The prefix is built from the enum name, so every unrecognized magic name is written as
        /// "%other". Enum values not listed here throw.
        /// </summary>
        private string GetCommandTypeText(CommandType commandType)
        {
            var commandTypeText = string.Empty;
            switch (commandType)
            {
                case CommandType.Python:
                case CommandType.Scala:
                case CommandType.Sql:
                case CommandType.Other:
                    commandTypeText = $"%{commandType.ToString().ToLower()}";
                    break;
                case CommandType.None:
                    commandTypeText = string.Empty;
                    break;
                default:
                    throw new NotSupportedException($"CommandType with value '{commandType}' is not supported.");
            }

            return commandTypeText;
        }
        /// <summary>
        /// Gives null for SQL and Other, and for a default language that is neither Python nor
        /// Scala.
        /// </summary>
        private string GetCommentToken(CommandType commandType)
        {
            return commandType switch
            {
                CommandType.Scala => ScalaLineComment,
                CommandType.Python => PythonLineComment,
                CommandType.None when notebookLanguage == Language.Python => PythonLineComment,
                CommandType.None when notebookLanguage == Language.Scala => ScalaLineComment,
                _ => null
            };
        }
        /// <summary>
        /// A plain cell takes its error code from the notebook language. Other combinations give
        /// null.
        /// </summary>
        private string GetParsingErrorEwiCode(CommandType commandType)
        {
            switch (commandType)
            {
                case CommandType.None when notebookLanguage == Language.Python:
                case CommandType.Python:
                    return "EWI: SPRKPY1001 => This code section has parsing errors.";
                case CommandType.None when notebookLanguage == Language.Scala:
                case CommandType.Scala:
                    return "EWI: SPRKSCL1001 => This code section has parsing errors.";
                default:
                    return null;
            }
        }
        /// <summary>
        /// The name is extracted first, because the body, the type and the prefix text are all
        /// derived from it.
        /// </summary>
        private void GetCommandInfo(Json.AST.JsonStringElement commandStringElement,
            out string cmdName,
            out string cmdText,
            out CommandType cmdType,
            out string cmdTypeText)
        {
            var content = commandStringElement.String?.Text;
            cmdName = GetCommandTypeName(content);
            cmdText = GetCommandText(content, cmdName);
            cmdType = GetCommandType(cmdName);
            cmdTypeText = GetCommandTypeText(cmdType);
        }

        /// <summary>
        /// Produces the error-code line, a line break, then a fixed note. With a null code,
        /// AppendLine adds only the line break.
        /// </summary>
        private string GetParsingErrorMessage(CommandType commandType)
        {
            var ewiCode = GetParsingErrorEwiCode(commandType);
            var errorMessageBuilder = new StringBuilder();
            errorMessageBuilder.AppendLine(ewiCode);
            errorMessageBuilder.Append("This cell was not converted, so it is expected to still have references to the Spark API.");
            return errorMessageBuilder.ToString();
        }

        /// <summary>
        /// Only string values under the "command" key are converted, and other members pass
        /// through. On null the fallback replaces the element.
        /// </summary>
        private void CreateDbcElement(Token tokenString, ref Json.AST.JsonElement element)
        {
            if (element is Json.AST.JsonStringElement commandStringElement &&
                tokenString.val.Equals("\"command\""))
            {
                element = CreateDatabricksElement(commandStringElement) ?? CreateStringElementWithEwi(commandStringElement);
            }
        }

        /// <summary>
        /// Runs after the array's cells were already parsed, so the prepended imports object is
        /// never counted or converted as a cell.
        /// </summary>
        private void AddImplicitImport(Token tokenString, ref Json.AST.JsonElement element)
        {
            var isCommandsElement = tokenString.val.Equals("\"commands\"");
            var isNotSqlNotebook = !notebookLanguage.Equals(Language.Sql);
            if (isCommandsElement && isNotSqlNotebook) //adds implicit imports
            {
                // A value that is not an array is wrapped in a one-element array.
                var jsonArray = element as Json.AST.JsonArray ??
                    DatabricksEmitter.CreateJsonArray(Sequence.Create<Json.AST.JsonElement, Json.AST.JsonComma>(element));

                // The imports object is built from the language's enum name, for example "Python"
                // or "Scala".
                var implicitImportJsonObject = DatabricksEmitter.ImplicitImportsObject(notebookLanguage.ToString());
                var jsonElements = jsonArray.Elements;
                // An array without elements is left as it was.
                if (jsonElements.HasValue)
                {
                    var arrayWithImplicitImports = DatabricksEmitter.CreateJsonArray(Sequence.Create<Json.AST.JsonElement, Json.AST.JsonComma>(
                        jsonElements.Value.Element.Prepend(implicitImportJsonObject).ToList()
                        ));
                    element = arrayWithImplicitImports;
                }
            }
        }

        /// <summary>
        /// Matches the rule String COLON Element. On success it builds the member through
        /// CreateMember. On any mismatch the cursor is reset to where it started and null is
        /// returned.
        /// </summary>
        protected override Json.AST.JsonMember Member(in Fragment<Token> s)
        {
            var c = default(CursorForFragment<Token>);
            var startIndex = 0;
            Token sval_1 = null;
            Token sval_2 = null;
            Json.AST.JsonElement sval_3 = null;
            Json.AST.JsonElement sval_4 = null;
            if (s.MλAlloc(ref c))
            {
                startIndex = c.c.RootIndex;
                if (c.c.MoveNext())
                {
                    var stringMatched = c.c.Value != null &&
                        c.c.Value.MλMatch(Tokens._String, this, default(Zenletia.Matchine.Runtime.Matcher.RObjectType));
                    if (!stringMatched)
                        MλFailed(c.c.Value);
                    else
                    {
                        MλMatched(c.c.Value);
                        sval_1 = c.c.Value;
                        if (c.c.MoveNext())
                        {
                            var colonMatched = c.c.Value != null &&
                                c.c.Value.MλMatch(Tokens._COLON, this, default(Zenletia.Matchine.Runtime.Matcher.RObjectType));
                            if (!colonMatched)
                                MλFailed(c.c.Value);
                            else
                            {
                                MλMatched(c.c.Value);
                                sval_2 = c.c.Value;
                                // Saves the cursor so that a failed element parse can roll back to
                                // just after the colon.
                                c.c.Save();
                                var f = c.c.CreateFragment();
                                sval_3 = Element(ref f);
                                if (sval_3.MλIsFail())
                                {
                                    c.c.Rollback();
                                }
                                else
                                {
                                    // Syncs and commits the consumed tokens, then syncs the
                                    // parent, so that the enclosing rule continues after this
                                    // member.
                                    c.c.Sync();
                                    c.c.Commit();
                                    sval_4 = sval_3;
                                    c.c.SyncParent();
                                    return CreateMember(sval_1, sval_2, sval_4);
                                }
                            }
                        }
                    }
                }
            }
            // Every failed path ends here, returning the cursor to its starting index.
            c.c.Reset(startIndex);
            return null;
        }
    }
}
