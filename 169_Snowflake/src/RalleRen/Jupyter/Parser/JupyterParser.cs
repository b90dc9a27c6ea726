using Zenletia.Common.AST;
using Zenletia.Common.Store;
using Zenletia.Common.Tools.Parser;
using Zenletia.Parsers.Coco;
using Zenletia.Parsers.Coco.Buffers;
using Zenletia.Matchine;
using Zenletia.Matchine.Runtime;
using Zenletia.Matchine.Runtime.Collections;
using Zenletia.Matchine.Runtime.Matcher;
using Miberia.Common.IO;
using Newtonsoft.Json.Linq;
using Snowflake.SnowConvert.Json;
using Snowflake.SnowConvert.Json.AST;
using Snowflake.SnowConvert.Json.Parser;
using Snowflake.SnowConvert.Jupyter.AST;
using Snowflake.SnowConvert.Python.AST;
using Snowflake.SnowConvert.Python.Parser;
using Snowflake.SnowConvert.Scala.AST;
using Snowflake.SnowConvert.Scala.Parser;
using Snowflake.SnowConvert.SparkCommon.Utils;
using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;
using System.Threading;
using System.ComponentModel.Composition;
using Buffer = Zenletia.Parsers.Coco.Buffer;

namespace Snowflake.SnowConvert.Jupyter.Parser
{
    public partial class JupyterParser : JsonParser
    {
        private delegate IJson ParseNode(IEnumerable<Token> tokens);
        private const string NotebookLanguageJsonPath = "metadata.language_info.name";

        private readonly IScalaParserParams scalaParserParams;
        private readonly IPythonParserParams pythonParserParams;

        private Dictionary<Type, ParseNode> parseByType;
        private Language notebookLanguage;
        private int currentCellNum;

        private const string DoubleQuotes = "\"";
        private const char TrimChars = '"';
        private const string PercentageSymbol = "%";
        private const string DoublePercentageSymbol = "%%";
        private static readonly HashSet<string> unqualifiedMagicCommands = new ()
        {
            "%bash", "%capture", "%html", "%javascript", "%js", "%latex", "%markdown", "%perl",
            "%pypy", "%python", "%python2", "%python3", "%ruby", "%script", "%sh", "%svg",
            "%writefile", "alias", "alias_magic", "autoawait", "autocall", "automagic", "bookmark", "cd",
            "code_wrap", "colors", "conda", "config", "debug", "dhist", "dirs", "doctest_mode", "edit",
            "env", "gui", "history", "killbgscripts", "load", "load_ext", "loadpy", "logoff",
            "logon", "logstart", "logstate", "logstop", "lsmagic", "macro", "magic", "mamba",
            "matplotlib", "micromamba", "notebook", "page", "pastebin", "pdb", "pdef", "pdoc", "pfile",
            "pinfo", "pinfo2", "pip", "popd", "pprint", "precision", "prun",
            "psearch", "psource", "pushd", "pwd", "pycat", "pylab", "quickref", "recall",
            "rehashx", "reload_ext", "rerun", "reset", "reset_selective", "run", "save",
            "sc", "set_env", "sx", "system", "tb", "time", "timeit", "unalias", "unload_ext",
            "who", "who_ls", "whos", "xdel", "xmode"
        };

        /// <summary>
        /// An ExportedLoaderProvider Class for Jupyter Notebook files
        /// Maps the Jupyter parse to the ipynb extension.
        /// </summary>
        [ExcludeFromCodeCoverage]
        [Export(typeof(LoaderProvider))]
        public class Provider : LoaderProvider
        {
            protected override IEnumerable<string> SupportedExtensions
            {
                get
                {
                    yield return ".ipynb";
                }
            }

            protected override IRepoLoader CreateLoader(string itemName, LoaderHost host, FileSystem fileSystem)
            {
                return new JupyterParser();
            }
        }

        private static JsonSource SetNotebookType(JsonSource source)
        {
            if (source != null)
            {
                source.NotebookType = NotebookType.Jupyter;
            }

            return source;
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="JupyterParser" /> class.
        /// </summary>
        /// <param name="scalaParserParams">The scala parser params (Optional).</param>
        /// <param name="pythonParserParams">The python parser params (Optional).</param>
        public JupyterParser(IScalaParserParams scalaParserParams = null, IPythonParserParams pythonParserParams = null)
        {
            this.scalaParserParams = scalaParserParams;
            this.pythonParserParams = pythonParserParams;
            InitParseByType();
        }

        public JupyterParser() : base()
        {
            InitParseByType();
        }

        public JsonSource Parse(string fileName, Buffer code, CancellationToken cancellationToken)
        {
            GetNotebookLanguage(((StringBuffer)code).Source);
            return SetNotebookType(base.Parse(fileName, code, cancellationToken));
        }

        private JsonSource Parse(string fileName, string packageName, Buffer code, CancellationToken cancellationToken)
        {
            GetNotebookLanguage(((StringBuffer)code).Source);
            // Scala notebooks are parsed under the file name and other notebooks under the package
            // name. This is the name the resulting source carries.
            string notebookFileName = notebookLanguage == Language.Scala ? fileName : packageName;
            return SetNotebookType(base.Parse(notebookFileName, code, cancellationToken));
        }

        public override T Parse<T>(Buffer code, CancellationToken cancellationToken)
        {
            GetNotebookLanguage(((StringBuffer)code).Source);
            return base.Parse<T>(code, cancellationToken);
        }

        protected override JsonSource ParseSource()
        {
            try
            {
                // Parse errors are cleared before and after the parse so that errors from one
                // notebook never carry over into the next use of this parser.
                pendingParseErrors.Clear();
                currentCellNum = 0;

                // The language can only be detected when Filename points to an existing file.
                // Otherwise the value from the previous parse, or the initial one, is kept.
                if (System.IO.File.Exists(Filename))
                {
                    GetNotebookLanguage(System.IO.File.ReadAllText(Filename));
                }

                return SetNotebookType(base.ParseSource());
            }
            finally
            {
                pendingParseErrors.Clear();
            }
        }

        /// <summary>
        /// Parses the specified notebook code.
        /// </summary>
        /// <param name="code">The notebook code.</param>
        /// <param name="fileName">Name of the notebook file.</param>
        /// <param name="packageName">Name of the notebook package.</param>
        /// <returns>Json source object.</returns>
        public static JsonSource Parse(string code, string fileName = "Test", string packageName = "Test")
        {
            var jupyterParser = new JupyterParser();
            return SetNotebookType(jupyterParser.Parse(fileName, packageName, new StringBuffer(code), CancellationToken.None));
        }

        protected override Zenletia.Common.Tools.Parser.Scanner CreateScanner(Buffer buffer)
            => new Scanner(buffer);

        protected override Zenletia.Common.Tools.Parser.CommentsFilter CreateCommentsFilter(Zenletia.Common.Tools.Parser.Scanner scanner)
            => new CommentsFilter(this);

        protected override bool IsIdent(Token tk) => false;

        private void InitParseByType()
        {
            parseByType = new Dictionary<Type, ParseNode>
            {
                { typeof(JsonDocument), ParseDocument },
            };
        }

        /// <summary>
        /// Records the notebook-wide default language from metadata.language_info.name. When the
        /// JSON is unreadable, the path is missing or the name is not a Language member, the
        /// default stays Python. Every Parse entry point calls this before the base parse so that
        /// CreateObject sees the language.
        /// </summary>
        private void GetNotebookLanguage(string source)
        {
            var language = Language.Python;

            try
            {
                JObject jsonNotebook = JObject.Parse(source);
                JToken jsonToken = jsonNotebook.SelectToken(NotebookLanguageJsonPath);

                if (jsonToken != null)
                {
                    // When TryParse fails it sets language to the default enum value, not
                    // necessarily Python.
                    Enum.TryParse(jsonToken.ToObject<string>(), true, out language);
                }
            }
            catch (Newtonsoft.Json.JsonReaderException)
            {
                // Ignore because Json is set as Python by default
            }

            notebookLanguage = language;
        }

        protected override JsonObject CreateObject(Token lbrace, JsonMembers members, Token rbrace)
        {
            // Checks the raw token text, quotes included. That is why the literals compared here
            // are "\"code\"" and "\"markdown\"".
            string cellType = members?.Member
                .FirstOrDefault(m => m.String.Text.Equals("\"cell_type\"", StringComparison.OrdinalIgnoreCase))?.Element is JsonStringElement cellTypeElement
                ? cellTypeElement.String.Text : null;

            bool isCodeCell = cellType?.Equals("\"code\"", StringComparison.OrdinalIgnoreCase) ?? false;
            bool isMarkdownCell = cellType?.Equals("\"markdown\"", StringComparison.OrdinalIgnoreCase) ?? false;

            if (isCodeCell)
            {
                // The language is resolved before the cell counter is incremented. The counter
                // only feeds Scala error messages, which are produced while the source member is
                // parsed further down.
                Language cellLanguage = GetCellLanguage(members);

                // Code and markdown cells both advance the counter, so the number used in Scala
                // error text is the cell's position among those two cell types.
                currentCellNum++;

                List<JsonMember> sourceNodes = new();

                foreach (JsonMember jsonMember in members.Member)
                {
                    JsonMember jsonMemberCopy = jsonMember?.Copy();

                    if (jsonMember != null && String.Equals(jsonMember.String.Text, "\"source\"", StringComparison.OrdinalIgnoreCase))
                    {
                        // If language-aware conversion returns null (a parse failure or an
                        // unsupported language), the source is kept as text and prefixed with the
                        // parsing-error comment.
                        var jupyterElement = CreateJupyterElement(jsonMember.Element, cellLanguage) ?? CreateJupyterElementWithEwi(jsonMember.Element);
                        jsonMemberCopy = jsonMember.Copy(element: jupyterElement);
                    }

                    sourceNodes.Add(jsonMemberCopy);
                }

                members = members.Copy(Sequence.Create<JsonMember, JsonComma>(sourceNodes));
                // Rewraps the members as a code-cell node. Any other JSON object keeps its members
                // unchanged.
                members = Jupyter.CodeCell(members.Member);
            }

            else if (isMarkdownCell)
            {
                currentCellNum++;
                members = Jupyter.MarkdownCell(members.Member);
            }

            var result = ToJsonObject(
                ToAtom(lbrace, Json.AST.Punctuator.Lbrace),
                members,
                ToAtom(rbrace, Json.AST.Punctuator.Rbrace));

            return result;
        }


        private static JupyterEmit Jupyter => JupyterEmit.Instance;

        private static bool IsSinglePyStatError(Compound parsedSourceRoot)
        {
            return parsedSourceRoot is PyProgram pyProgram && pyProgram.Stats.Count == 1 && pyProgram.Stats[0] is PySimpleStat simpleStat && simpleStat.IsError;
        }        

        /// <summary>
        /// <para>Tries to get the language code inside the metadata.vscode section if any</para>
        /// <para>Ex:</para>
        /// <para>"metadata": {</para>
        /// <para>   "vscode": {</para>
        /// <para>      "languageId": "python"</para>
        /// <para>   },</para>
        /// <para>...</para>
        /// <para>}</para>
        /// </summary>
        /// <param name="members">list of members inside main notebook object</param>
        /// <param name="language">language of the notebook based on metadata.vscode</param>
        /// <returns>a boolean that determines if language was detected</returns>
        private static bool TryToGetVsCodeLanguage(JsonMembers members, out Language language)
        {
            language = Language.Python;

            if (!TryGetElementByKey(members, "metadata", out JsonObject metadataObject))
            {
                return false;
            }

            if (!TryGetElementByKey(metadataObject.Members.Value, "vscode", out JsonObject vsCodeObject))
            {
                return false;
            }

            if (!TryGetElementByKey(vsCodeObject.Members.Value, "languageId", out JsonStringElement languageString))
            {
                return false;
            }

            // The JSON token keeps its surrounding quotes, and they must be trimmed before the
            // enum lookup.
            return Enum.TryParse(languageString.String.Text.Trim(TrimChars), true, out language);
        }

        /// <summary>
        /// <para>Attempts to identify if a certain notebook code produced a python syntax tree reading the notebook code as "%language magic command" but with no "%" symbol and without using a closing quote.</para>
        /// <para>Ex:</para>
        /// <para>Source code as result:</para>
        /// <para>"python3 import pandas as pd\\n",\r\n"#write your code"</para>
        /// <para>Parsed code as a python syntax tree:</para>
        /// <para>root:PyProgram</para>
        /// <para>+ Stats:Sequence</para>
        /// <para>|--+ (0):PySimpleStat</para>
        /// <para>   |--+ SmallStats:Sequence</para>
        /// <para>      |--+ (0):PyStarExprs StarExprs:Sequence</para>
        /// <para>         |--+ (0):PyStarExprExpr Expr:Sequence</para>
        /// <para>            |--+ FExpr:PyFExprIf</para>
        /// <para>               |--+ FExpr:PyPrimaryAtomElem</para>
        /// <para>                  |--+ AtomElem:PyAtomName</para>
        /// <para>                     |--+ Name:Atom python3</para>
        /// <para>                  |--+ Tail:()</para>
        /// <para>                     ()</para>
        /// <para>			 |--+ PySpaces </para>
        /// <para>            |--+ PyWord </para>
        /// <para>				|--+ PyWordFragment </para>
        /// <para>                  |--+ PyAtom import</para>
        /// <para>					|--+ PyLNWS </para>
        /// <para>            +</para>
        /// <para>|--+ (0):PySimpleStat:</para>
        /// <para>   |--+ SmallStats:Sequence</para>
        /// <para>      |--+ (0):PyExprStats Exprs:Sequence (Error)</para>
        /// <para>         |--+ (0):PyExprStatExpr Expr:Sequence (Error)</para>
        /// <para>            |--+ Expr:PyExprUnknown (Error)</para>
        /// <para>               |--+ Expr:PyExprUnknown (Error)</para>
        /// <para>					|--+ PyLNWS</para>
        /// <para>                  |--+ PyWord</para>
        /// <para>                     |--+ PyWordFragment</para>
        /// <para>						|--+ PyAtom as</para>
        /// <para>							|--+ PyLNWS </para>
        /// <para>      +</para>
        /// <para>			|--+ PyWord </para>
        /// <para>				|--+ PyWordFragment </para>
        /// <para>					|--+ PyAtom pd</para>
        /// <para>					|--+ PyLNWS</para>
        /// </summary>
        /// <param name="parsedSourceRoot">parsed root of the python source coded</param>
        /// <returns>boolean indicating if parsing error occurred from a magic with no % symbol</returns>
        private static bool IsParsingErrorFromMagicWithNoPercent(Compound parsedSourceRoot)
        {
            // Matches exactly two statements: a bare name with no call tail, followed by an error
            // statement. The shape is tied to how the Python parser recovers from errors. If that
            // recovery changes, this check stops matching and such cells are treated as ordinary
            // Python.
            if (parsedSourceRoot is PyProgram program
                && program.Stats?.Count == 2
                && program.Stats[0] is PySimpleStat simpleStat
                && simpleStat.SmallStats?.Count == 1
                && simpleStat.SmallStats[0] is PyStarExprs starExprs
                && starExprs.StarExprs?.Count == 1
                && starExprs.StarExprs[0] is PyStarExprExpr starExprExpr
                && starExprExpr.Expr is PyFExprIf fExpr
                && fExpr.FExpr is PyPrimaryAtomElem primaryAtomElem
                && primaryAtomElem.AtomElem is PyAtomName atomName
                && primaryAtomElem.Tail?.Count == 0
                && program.Stats[1] is PySimpleStat errorSimpleStat
                && errorSimpleStat.IsError)
            {
                // Only names in the unqualified magic list count. Any other identifier followed by
                // an error keeps its normal error handling.
                return unqualifiedMagicCommands.Contains(atomName.Name.Text);
            }

            return false;
        }

        /// <summary>
        /// <para>Gets the language code of a json element, either from metadata.vscode, metadata.language or the current notebook language.</para>
        /// <para>Ex:</para>
        /// <para>"cell_type": "code",</para>
        /// <para>"execution_count": 4,</para>
        /// <para>"metadata": {&lt;- token source = metadata and token target = members</para>
        /// <para>   "vscode": {</para>
        /// <para>      "languageId": "python"</para>
        /// <para>   },</para>
        /// <para>...</para>
        /// <para>: }</para>
        /// </summary>
        /// <param name="members">json document members</param>
        /// <returns>the language code</returns>
        private Language GetCellLanguage(JsonMembers members)
        {
            // Precedence: metadata.vscode.languageId first, then metadata.language, then the
            // notebook default.
            var isVsCodeLanguage = TryToGetVsCodeLanguage(members, out var vsCodeLanguage);
            if (isVsCodeLanguage)
            {
                return vsCodeLanguage;
            }

            var isVnextLanguage = TryToGetVnextLanguage(members, out var vnextLanguage);
            return isVnextLanguage
                ? vnextLanguage
                : notebookLanguage;
        }

        /// <summary>
        /// <para>Gets the language of a notebook cell from metadata.language</para>
        /// <para>Ex:</para>
        /// <para>"cell_type": "code",</para>
        /// <para>"execution_count": 4,</para>
        /// <para>"metadata": {</para>
        /// <para>   "language": "python"</para>
        /// <para>...</para>
        /// <para>},</para>
        /// </summary>
        /// <param name="language">the cell language</param>
        /// <returns>a boolean indicating if language was detected</returns>
        private bool TryToGetVnextLanguage(JsonMembers members, out Language language)
        {
            language = Language.Python;

            if (!TryGetElementByKey(members, "metadata", out JsonObject metadataObject))
            {
                return false;
            }

            if (!TryGetElementByKey(metadataObject.Members.Value, "language", out JsonStringElement languageString))
            {
                return false;
            }

            return Enum.TryParse(languageString.String.Text.Trim(TrimChars), true, out language);
        }

        private JsonElement CreateJupyterElement(JsonElement jsonElementNode, Language cellLanguage)
        {
            switch (jsonElementNode)
            {
                case JsonArray jsonArray:
                    return ProcessJsonArray(jsonArray, cellLanguage);

                case JsonStringElement jsonString:
                    return ProcessJsonString(jsonString, jsonElementNode, cellLanguage);

                default:
                    return null;
            }
        }

        /// <summary>
        /// Processes a Json string but checks included magic commands.
        /// </summary>
        /// <param name="jsonString">the json string</param>
        /// <param name="jsonElementNode">the json element node</param>
        /// <param name="cellLanguage">the cell language code</param>
        /// <returns>a Jupyter element</returns>
        private JsonElement ProcessJsonString(JsonStringElement jsonString, JsonElement jsonElementNode, Language cellLanguage)
        {
            // A magic on its own string gets magic handling; any other text goes to the cell
            // language's parser.
            return !IsMagicElement(jsonString) ? CreateStandardJupyterElement(jsonElementNode, cellLanguage) : CreateMagicJupyterElement(jsonString);
        }

        /// <summary>
        /// Processes a json array but checks included magic commands in it.
        /// </summary>
        /// <param name="jsonArray">the json array</param>
        /// <returns>a Jupyter element</returns>
        private JsonElement ProcessJsonArray(JsonArray jsonArray, Language cellLanguage)
        {
            if (jsonArray.Elements.HasValue)
            {
                List<JsonElement> jupyterElementNodes = new();
                var jsonElements = jsonArray.Elements.Value.Element;
                for (var i = 0; i < jsonElements.Count; i++)
                {
                    // The cast assumes every entry of a source array is a JSON string, as the
                    // notebook format stores cell sources. Any other element type throws here.
                    var jsonStringElement = (JsonStringElement)jsonElements[i];
                    if (IsMagicElement(jsonStringElement))
                    {
                        // A language magic (%sql, %%sql, %python, %scala) makes the rest of the cell its code: the
                        // lines after it join its string (each carries its own encoded newline).
                        if (GetMagicCommandType(GetMagicCommandName(jsonStringElement)) is MagicCommandType.Python or MagicCommandType.Scala or MagicCommandType.Sql)
                        {
                            var magicText = RemoveQuotes(jsonStringElement);
                            while (i + 1 < jsonElements.Count && !IsMagicElement((JsonStringElement)jsonElements[i + 1]))
                            {
                                magicText += RemoveQuotes((JsonStringElement)jsonElements[++i]);
                            }

                            jsonStringElement = JsonEmit.Instance.StringElement($"\"{magicText}\"");
                        }

                        var jupyterMagicElement = CreateMagicJupyterElement(jsonStringElement);
                        // A single piece that fails makes the whole array return null. The caller
                        // then falls back to the EWI comment form for the entire source, instead
                        // of emitting a partly converted cell.
                        if (jupyterMagicElement is null) return null;
                        jupyterElementNodes.Add(jupyterMagicElement);
                    }
                    else
                    {
                        var jsonElementString = RemoveQuotes(jsonStringElement);
                        // Joins each run of non-magic lines into one string, so a statement that
                        // spans several JSON lines reaches the parser whole. The inner loop
                        // advances i, which means the outer loop never revisits the lines already
                        // merged. SQL lines are joined with a space so tokens from adjacent lines
                        // do not fuse. Python and Scala lines already carry their own encoded
                        // newline, so they are joined directly.
                        while (i + 1 < jsonElements.Count && !IsMagicElement((JsonStringElement)jsonElements[i + 1]))
                        {
                            var jsonStringElementToMake = (JsonStringElement)(jsonElements[++i]);
                            var textForArray = RemoveQuotes(jsonStringElementToMake);
                            jsonElementString += cellLanguage == Language.Sql ? $" {textForArray}" : textForArray;
                        }

                        var jsonElementNode = JsonEmit.Instance.StringElement($"\"{jsonElementString}\"");
                        var jupyterElement = CreateStandardJupyterElement(jsonElementNode, cellLanguage);
                        if (jupyterElement is null) return null;
                        jupyterElementNodes.Add(jupyterElement);
                    }
                }

                return JsonEmit.Instance.Array(jsonArray.Elements.Value.Copy(Sequence.Create<JsonElement, JsonComma>(jupyterElementNodes)));
            }

            return jsonArray;
        }

        /// <summary>
        /// Assumes the text starts and ends with a quote character. A string shorter than two
        /// characters throws.
        /// </summary>
        private string RemoveQuotes(JsonStringElement jsonStringElement) => jsonStringElement.String.Text.Substring(1, jsonStringElement.String.Text.Length - 2);

        private JupyterElement CreateMagicJupyterElement(JsonStringElement jsonStringElement)
        {
            var magicCommandName = GetMagicCommandName(jsonStringElement);
            var magicCommandType = GetMagicCommandType(magicCommandName);
            var magicCommandText = GetMagicCommandCode(jsonStringElement, magicCommandName, magicCommandType);
            // The prefix is read from the raw text, so a string that starts with an encoded
            // newline gives an empty prefix here and is treated as a non-single-percent SQL magic.
            var magicStart = GetMagicStart(jsonStringElement.String.Text.Trim(TrimChars)) ?? string.Empty;

            return magicCommandType switch
            {
                MagicCommandType.Python => CreateMagicStringPythonElement(magicCommandText),
                MagicCommandType.Scala => CreateMagicStringScalaElement(magicCommandText),
                MagicCommandType.Sql => CreateMagicSqlStringElement(magicCommandText, magicStart.Length == 1),
                MagicCommandType.Other => CreateMagicStringGeneralElement(magicCommandName, magicCommandText),
                _ => null,
            };
        }

        /// <summary>
        /// If the jsonElementNode it's a JsonStringElement/JsonArray then creates an JupyterElement depending on the language.
        /// Otherwise returns null.
        /// </summary>
        /// <param name="jsonElementNode">The json element node</param>
        /// <param name="cellLanguage">the language of a cell</param>
        /// <returns>The source element</returns>
        private JupyterElement CreateStandardJupyterElement(JsonElement jsonElementNode, Language cellLanguage)
        {
            return cellLanguage switch
            {
                Language.Sql => CreateSqlElement(jsonElementNode),
                Language.Python => CreatePythonElement(jsonElementNode),
                Language.Scala => CreateScalaElement(jsonElementNode),
                _ => null
            };
        }

        private JupyterElement CreateSqlElement(JsonElement jsonElementNode)
        {
            return jsonElementNode switch
            {
                JsonArray jsonArrayNode => CreateArraySqlElement(jsonArrayNode),
                JsonStringElement jsonStringElement => CreateStringSqlElement(jsonStringElement),
                _ => null
            };
        }

        /// <summary>
        /// Gets an array of sql statements represented by a string each.
        /// </summary>
        /// <param name="jsonArrayNode">the json array</param>
        /// <returns>a jupyter element</returns>
        private JupyterElement CreateArraySqlElement(JsonArray jsonArrayNode)
        {
            if (jsonArrayNode.Elements.HasValue)
            {
                var textFromJsonArray = GetJsonStringText(jsonArrayNode);
                var stringSqlElement = Jupyter.StringSqlElement($"\"{textFromJsonArray}\"");

                return Jupyter.ArraySqlElement(stringSqlElement);
            }

            return null;
        }

        private JupyterStringSqlElement CreateStringSqlElement(JsonStringElement jsonStringElement)
        {
            var jsonStringText = jsonStringElement.String?.Text;
            return Jupyter.StringSqlElement(jsonStringText);
        }

        private JupyterElement CreatePythonElement(JsonElement jsonElementNode)
        {
            return jsonElementNode switch
            {
                JsonArray jsonArrayNode => CreateArrayPythonElement(jsonArrayNode),
                JsonStringElement jsonStringElement => CreateStringPythonElement(jsonStringElement),
                _ => null
            };
        }

        private JupyterElement CreateScalaElement(JsonElement jsonElementNode) {
            return jsonElementNode switch
            {
                JsonArray jsonArrayNode => CreateArrayScalaElement(jsonArrayNode),
                JsonStringElement jsonStringElement => CreateStringScalaElement(jsonStringElement),
                _ => null
            };
        }

        /// <summary>
        /// Gets an array of python statements represented by a string each.
        /// </summary>
        /// <param name="jsonArrayNode">the json array</param>
        /// <returns>a jupyter element</returns>
        private JupyterArrayPythonElement CreateArrayPythonElement(JsonArray jsonArrayNode)
        {
            if (jsonArrayNode.Elements.HasValue)
            {
                var textFromJsonArray = GetJsonStringText(jsonArrayNode);

                // The joined lines are wrapped back into quotes because the string overload
                // decodes them as a JSON literal.
                var jupyterPythonString = CreateStringPythonElement($"\"{textFromJsonArray}\"");
                if (jupyterPythonString is null) return null;

                return Jupyter.ArrayPythonElement(jupyterPythonString);
            }

            return null;
        }

        /// <summary>
        /// Gets an array of scala statements represented by a string each.
        /// </summary>
        /// <param name="jsonArrayNode">the json array</param>
        /// <returns>a jupyter element</returns>
        private JupyterArrayScalaElement CreateArrayScalaElement(JsonArray jsonArrayNode) {
            if (jsonArrayNode.Elements.HasValue)
            {
                var textFromJsonArray = GetJsonStringText(jsonArrayNode);

                var jupyterScalaString = CreateStringScalaElement($"\"{textFromJsonArray}\"");
                if (jupyterScalaString is null) return null;

                return Jupyter.ArrayScalaElement(jupyterScalaString);
            }

            return null;
        }

        private JupyterStringPythonElement CreateStringPythonElement(JsonStringElement jsonStringElement)
        {
            var jsonStringText = jsonStringElement.String?.Text;
            return CreateStringPythonElement(jsonStringText);
        }

        private JupyterStringScalaElement CreateStringScalaElement(JsonStringElement jsonStringElement)
        {
            var jsonStringText = jsonStringElement.String?.Text;
            return CreateStringScalaElement(jsonStringText);
        }

        private JupyterStringPythonElement CreateStringPythonElement(string jsonStringText)
        {
            var pythonParsedSource = ParseJsonStringPythonCode(jsonStringText);

            // An error root rejects the cell. Errors in nodes below the root are kept and reported
            // instead.
            if (pythonParsedSource?.Root is null || pythonParsedSource.Root.IsError)
            {
                return null;
            }

            RegisterCellParsingErrors([.. pythonParsedSource.Errors]);

            var pyProgram = pythonParsedSource?.Root as PyProgram;
            return Jupyter.StringPythonElement(pyProgram);
        }

        private JupyterStringScalaElement CreateStringScalaElement(string jsonStringText)
        {
            var scalaParsedSource = ParseJsonStringScalaCode(jsonStringText);

            if (scalaParsedSource?.Root is null || scalaParsedSource.Root.IsError)
            {
                return null;
            }

            RegisterCellParsingErrors([.. scalaParsedSource.Errors]);

            var sclProgram = Scala.AST.SclEmit.Instance.Notebook(scalaParsedSource?.Root as SclUnit);
            return Jupyter.StringScalaElement(sclProgram);
        }

        public override JsonSource CreateSource(JsonDocument unit)
        {
            var result = base.CreateSource(unit);
            // Error nodes get comment decorations after the base source has been built.
            result = AddCommentDecorationsForErrorNodes(result);
            return result;
        }

        private JupyterMagicStringPythonElement CreateMagicStringPythonElement(string pythonSourceCode)
        {
            // Decode string to parse special characters i.e. /n -> \n
            pythonSourceCode = JsonUtils.JsonDecode(pythonSourceCode);

            var pythonParsedSource = ParsePythonSourceCode(pythonSourceCode);

            // Magic bodies are rejected on any error at all. This is stricter than plain cells,
            // which tolerate errors below the root.
            if (pythonParsedSource?.Root is null || pythonParsedSource.Errors.Any()) return null;

            var jupyterPythonKeyword = Jupyter.PythonKeyword();
            var pyProgram = pythonParsedSource?.Root as PyProgram;
            var pyCommand = Jupyter.MagicPythonCommand(jupyterPythonKeyword, pyProgram);

            return Jupyter.MagicStringPythonElement(pyCommand);
        }

        private JupyterMagicStringScalaElement CreateMagicStringScalaElement(string scalaSourceCode) {

            // Decode string to parse special characters i.e. /n -> \n
            scalaSourceCode = JsonUtils.JsonDecode(scalaSourceCode, isScala: true);

            var scalaParsedSource = ParseScalaSourceCode(scalaSourceCode);

            if (scalaParsedSource?.Root is null || scalaParsedSource.Errors.Any()) return null;

            var jupyterScalaKeyword = Jupyter.ScalaKeyword();
            var scalaProgram = scalaParsedSource?.Root as SclUnit;
            var scalaCommand = Jupyter.MagicScalaCommand(jupyterScalaKeyword, scalaProgram);

            return Jupyter.MagicStringScalaElement(scalaCommand);
        }

        private JupyterMagicStringSqlElement CreateMagicSqlStringElement(string sqlSourceCode, bool isSinglePercentage)
        {
            // A null code string means the magic could not be read, so the caller falls back to
            // the EWI form.
            if (sqlSourceCode is null) return null;

            var mainKeyword = Jupyter.SqlKeyword();
            var sqlJupyterCommand = Jupyter.MagicSqlCommand(isSinglePercentage, mainKeyword, sqlSourceCode);

            return Jupyter.MagicStringSqlElement(sqlJupyterCommand);
        }

        private JupyterMagicStringGeneralElement CreateMagicStringGeneralElement(string magicCommandName, string magicCommandText)
        {
            // Decode string to parse special characters i.e. /n -> \n
            magicCommandText = JsonUtils.JsonDecode(magicCommandText);

            var jupyterMagicId = Jupyter.MagicId(magicCommandName);
            // An empty argument text produces a magic command with no text node, rather than an
            // empty one.
            var jupyterText = magicCommandText != string.Empty ? Jupyter.Text(magicCommandText) : null;
            var jupyterMagicCommand = Jupyter.MagicCommand(jupyterMagicId, jupyterText);

            return Jupyter.MagicStringGeneralElement(jupyterMagicCommand);
        }

        /// <summary>
        /// <para>Gets an option python source node after parsing a json string.</para>
        /// <para>Background: Json strings when containing python code have a format like this:</para>
        /// <para>"print("this is a python string")\n",</para>
        /// <para>"print("<![CDATA[>]]>")\n"</para>
        /// <para>We unescape some of the special characters and call the python parser to parse the string.</para>
        /// </summary>
        /// <param name="jsonString">the json code</param>
        /// <returns>python source code</returns>
        private PySource ParseJsonStringPythonCode(string jsonString)
        {
            if (jsonString == null)
                return null;

            var unescapedJsonString = JsonUtils.JsonDecode(jsonString);

            return ParsePythonSourceCode(unescapedJsonString);
        }

        /// <summary>
        /// <para>Gets an option scala source node after parsing a json string.</para>
        /// <para>Background: Json strings when containing scala code have a format like this:</para>
        /// <para>"import spark.implicits._\n",</para>
        /// <para>"print("this is a scala string")\n",</para>
        /// <para>"print("<![CDATA[>]]>")\n"</para>
        /// <para>We unescape some of the special characters and call the scala parser to parse the string.</para>
        /// </summary>
        /// <param name="jsonString">the json code</param>
        /// <returns>scala source code</returns>
        private SclSource ParseJsonStringScalaCode(string jsonString)
        {
            if (jsonString == null)
                return null;

            var unescapedJsonString = JsonUtils.JsonDecode(jsonString, isScala: true);

            return ParseScalaSourceCode(unescapedJsonString);
        }

        private PySource ParsePythonSourceCode(string pythonSourceCode)
        {
            var pythonParser = new PythonParser(pythonParserParams);
            var parsedSourceTree = pythonParser.Parse(string.Empty, new StringBuffer(pythonSourceCode), CancellationToken.None);

            // A result with one erroneous statement is treated as a failed parse, and so is a line
            // such as "python3 import ..." that is really a magic missing its "%". Returning null
            // sends the cell to the EWI path, so code that only happens to parse is not converted.
            if (parsedSourceTree?.Root is null 
                || parsedSourceTree.Root?.IsError == true 
                || IsSinglePyStatError(parsedSourceTree.Root) 
                || IsParsingErrorFromMagicWithNoPercent(parsedSourceTree.Root))
            {
                return null;
            }

            // to load referenced nodes from location
            LoadLocationCellNodes(parsedSourceTree);

            return parsedSourceTree;
        }

        private SclSource ParseScalaSourceCode(string scalaSourceCode)
        {
            var scalaParser = new ScalaParser(GetParserParamsToUse());
            var parsedSourceTree = scalaParser.Parse(string.Empty, new StringBuffer(scalaSourceCode), CancellationToken.None);
            if (parsedSourceTree?.Root is null || parsedSourceTree.Root.IsError)
            {
                return null;
            }

            LoadLocationCellNodes(parsedSourceTree);

            return parsedSourceTree;
        }

        private IScalaParserParams GetParserParamsToUse()
        {
            var _scalaParserParams = scalaParserParams;
            if (_scalaParserParams != null)
            {
                // Error messages gain the current cell number, for example "{0} at cell 3!". When
                // no Scala params were supplied, null is passed on unchanged.
                _scalaParserParams = new WrapperForErrorMessageCustomization(scalaParserParams, "{0} at cell {1}!", currentCellNum);
            }

            return _scalaParserParams;
        }

        /// <summary>
        /// <para>Formats the text of a Json array into a text.</para>
        /// <para>Ex:</para>
        /// <para>["A" "B" "C"] => ABC</para>
        /// </summary>
        /// <param name="jsonArrayNode">the json array</param>
        /// <returns>a text</returns>
        private string GetJsonStringText(JsonArray jsonArrayNode)
            => jsonArrayNode.Elements.HasValue
                ? jsonArrayNode.Elements.Value.Element.Aggregate(string.Empty, GetJsonElementString)
                : string.Empty;

        /// <summary>
        /// Each piece is stripped of its surrounding quotes before being appended. Example:
        /// ["A","B"] gives AB. The pieces are joined without any separator.
        /// </summary>
        private string GetJsonElementString(string acc, JsonElement jsonElement) =>
            acc + $"{jsonElement switch
            {
                JsonStringElement jsonStringElement => jsonStringElement.String.Text,
                JupyterMagicStringSqlElement magicStringSqlElement => magicStringSqlElement.Command.Percentage.Text,
                JupyterMagicStringGeneralElement magicStringGeneralElement => magicStringGeneralElement.Command.Text.Value?.Text ?? string.Empty,
                _ => string.Empty
            }}".Trim(TrimChars);

        private string GetMagicCommandName(JsonStringElement jsonStringElement)
        {
            // Encoded line breaks (the literal two characters \n, \r or \r\n inside the JSON text)
            // are turned into spaces before the name is taken. That way "%%sql\n" gives the name
            // "sql" and not "sql\n".
            var replacedAtom = Regex.Replace(jsonStringElement.String.Text.Trim(TrimChars), "(\\\\r\\\\n|\\\\n|\\\\r)", " ").Trim();
            var magicStart = GetMagicStart(replacedAtom);
            if (magicStart is null)
            {
                return string.Empty;
            }

            // Replace removes every "%" or "%%" in the text, not just the leading one. The name is
            // the first space-separated word of what remains.
            var trimmed = replacedAtom.Replace(magicStart, string.Empty);
            var magicCommand = trimmed.Split(' ')?[0];

            return magicCommand;
        }

        /// <summary>
        /// "%%" is tested before "%" because every "%%" string also starts with "%". Reversing the
        /// order would classify cell magics as line magics.
        /// </summary>
        private string GetMagicStart(string element)
        {
            if (element.StartsWith(DoublePercentageSymbol))
            {
                return DoublePercentageSymbol;
            }
            else if (element.StartsWith(PercentageSymbol))
            {
                return PercentageSymbol;
            }

            return null;
        }

        /// <summary>
        /// Builds the argument text that follows the magic name. Every double quote is stripped
        /// first, so quote characters inside the command arguments are lost as well. Leading
        /// backslash and 'n' characters are skipped only to find the prefix, so a string that opens
        /// with an escaped newline still counts as a magic. Example: "%%sql select 1" gives "select
        /// 1" for SQL, and "\"select 1\"" (with the quotes) for every other type.
        /// </summary>
        private string GetMagicCommandCode(JsonStringElement jsonStringElement, string magicCommandName, MagicCommandType magicCommandType)
        {
            // Remove whitespaces and quotes of the code string
            var magicCommandCode = Regex.Replace(jsonStringElement.String.Text.Trim(), DoubleQuotes, string.Empty);
            var magicStart = GetMagicStart(magicCommandCode.TrimStart(new[] { '\\', 'n' }));

            var startIndex = magicStart is not null ? magicCommandCode.IndexOf(magicStart) : -1;
            if (startIndex < 0)
            {
                // No prefix was found, so the whole trimmed JSON text is returned with its quotes.
                // The EWI path relies on this to keep ordinary code cells intact.
                return jsonStringElement.String.Text.Trim();
            }

            var magicBaseLength = startIndex + magicStart.Length;
            var magicCommandLength = magicCommandCode.Length - magicBaseLength;
            var magicCommandWithArguments = magicCommandCode.Substring(magicBaseLength, magicCommandLength);

            // Only the first occurrence of the name is removed. If the name also appears earlier
            // in the text, that earlier occurrence is the one taken out, so the removal is
            // positional rather than anchored.
            var index = magicCommandWithArguments.IndexOf(magicCommandName);
            if (index >= 0)
            {
                magicCommandWithArguments = magicCommandWithArguments.Remove(index, magicCommandName.Length).Insert(index, string.Empty);
            }

            // The SQL text is passed on raw. Other types are re-quoted because their builders
            // treat the text as a JSON string literal and decode it first.
            return magicCommandType == MagicCommandType.Sql ? magicCommandWithArguments.Trim() : $"\"{magicCommandWithArguments.Trim()}\"";
        }

        private MagicCommandType GetMagicCommandType(string commandName)
        {
            if (string.IsNullOrEmpty(commandName))
            {
                return MagicCommandType.None;
            }

            // Command names that match a MagicCommandType member (case-insensitive) get a
            // dedicated type. Every other nonempty name becomes a general magic. An empty name
            // means no magic at all.
            if (!Enum.TryParse<MagicCommandType>(commandName, true, out var result))
            {
                result = MagicCommandType.Other;
            }

            return result;
        }

        private bool IsMagicElement(JsonStringElement jsonStringElement) => jsonStringElement != null && !string.IsNullOrEmpty(GetMagicCommandName(jsonStringElement));

        // Return the element without modifications for any case that isn't a json array / json string
        private JsonElement CreateJupyterElementWithEwi(JsonElement jsonElement) => jsonElement switch
        {
            JsonArray jsonArray => CreateJsonArrayWithEwi(jsonArray),
            JsonStringElement jsonString => CreateJsonStringElementWithEwi(jsonString),
            _ => jsonElement
        };

        /// <summary>
        /// <para>Creates a Json element array, but reading the magic commands with Ewi codes in case of existing.</para>
        /// </summary>
        private JsonArray CreateJsonArrayWithEwi(JsonArray jsonArray)
        {
            var jsonElement = "";
            JsonStringElement jsonStringNode, jsonEwiCreate;

            foreach (JsonElement element in jsonArray.Elements.Value.Element)
            {
                var jsonString = element as JsonStringElement;
                // Any non-string element becomes null here, and RemoveQuotes then throws.
                var textForArray = RemoveQuotes(jsonString);
                jsonElement += textForArray;
            }

            jsonStringNode = JsonEmit.Instance.StringElement($"\"{jsonElement}\"");

            jsonEwiCreate = CreateJsonStringElementWithEwi(jsonStringNode);

            // The whole array is collapsed into a single string element that holds the comment and
            // the joined code.
            return JsonEmit.Instance.Array(jsonArray.Elements.Value.Copy(Sequence.Create<JsonElement, JsonComma>(jsonEwiCreate)));
        }

        /// <summary>
        /// <para>Create a JsonStringElement but reade and format the text of magic commands to show them as a comments.
        /// This allows the conversion to continue even if we don't know how to parse some of them.</para>
        /// </summary>
        private JsonStringElement CreateJsonStringElementWithEwi(JsonStringElement jsonStringElement)
        {
            var magicCommandName = GetMagicCommandName(jsonStringElement);
            var magicCommandType = GetMagicCommandType(magicCommandName);
            var magicCommandText = JsonUtils.JsonDecode(GetMagicCommandCode(jsonStringElement, magicCommandName, magicCommandType));

            var commentMessage = GetParsingErrorMessage(magicCommandType);
            var commentToken = GetCommentToken(magicCommandType);
            var comment = CommentsHelper.CommentCode(commentMessage, commentToken) + Environment.NewLine + magicCommandText;

            if (!string.IsNullOrEmpty(magicCommandName))
            {
                // The magic name is restored with a single "%", even when the source used "%%".
                comment = $"{PercentageSymbol}{magicCommandName} {comment}";
            }

            // Re-encoded so the comment and code form a valid JSON string literal again.
            var commentJsonEncoded = JsonUtils.JsonEncode(comment, true);

            return JsonEmit.Instance.StringElement(commentJsonEncoded);
        }

        /// <summary>
        /// Only Python-like and Scala-like cases get a comment marker. SQL and general magics get
        /// null here and in the EWI code, and what CommentCode does with a null marker is not shown
        /// in this file.
        /// </summary>
        private string GetCommentToken(MagicCommandType magicCommandType) => magicCommandType switch
        {
            MagicCommandType.None when notebookLanguage == Language.Python => "#",
            MagicCommandType.None when notebookLanguage == Language.Scala => "//",
            MagicCommandType.Python => "#",
            MagicCommandType.Scala => "//",
            _ => null
        };

        private string GetParsingErrorEwiCode(MagicCommandType magicCommandType) => magicCommandType switch
        {
            MagicCommandType.None when notebookLanguage == Language.Python => "EWI: SPRKPY1001 => This code section has parsing errors.",
            MagicCommandType.None when notebookLanguage == Language.Scala => "EWI: SPRKSCL1001 => This code section has parsing errors.",
            MagicCommandType.Python => "EWI: SPRKPY1001 => This code section has parsing errors.",
            MagicCommandType.Scala => "EWI: SPRKSCL1001 => This code section has parsing errors.",
            _ => null
        };

        private string GetParsingErrorMessage(MagicCommandType magicCommandType)
        {
            var ewiCode = GetParsingErrorEwiCode(magicCommandType);

            StringBuilder stringBuilder = new();
            stringBuilder.AppendLine(ewiCode);
            stringBuilder.Append("This cell was not converted, so it is expected to still have references to the Spark API.");

            return stringBuilder.ToString();
        }
    }
}
