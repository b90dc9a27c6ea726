/*
 * Builds the Databricks JSON pieces that hold implicit imports. A caller asks for an object by
 * language name; that object wraps a one-item members list holding a single "command" member. The
 * member's value is made by parsing an embedded Python or Scala source asset and wrapping the
 * parsed tree in a Dbx element. Both language members are parsed on the first request and cached
 * in static fields for later calls.
 */
using System.IO;
using System.Reflection;
using System.Linq;
using System.Collections.Generic;
using Zenletia.Common.AST;
using Snowflake.SnowConvert.Json.AST;
using Snowflake.SnowConvert.Python.AST;
using Snowflake.SnowConvert.Scala.AST;
using Zenletia.Common.Tools.Parser;
using System.Threading;
using FluentAssertions;
using Snowflake.SnowConvert.Python.Parser;
using Snowflake.SnowConvert.Scala.Parser;
using Zenletia.Parsers.Coco.Buffers;

namespace Snowflake.SnowConvert.Databricks.AST
{
    public static class DatabricksEmitter
    {
        private const string PythonLanguage = "Python";
        private const string ScalaLanguage = "Scala";
        /// <summary>
        /// The string holds the double quote characters as part of its value, not just the word
        /// command.
        /// </summary>
        private const string CommandKey = "\"command\"";
        /// <summary>
        /// Built lazily by ImplicitImportsMember and reused afterwards; null here means the member
        /// has not been built yet.
        /// </summary>
        private static JsonMember pythonImplicitMember;
        private static JsonMember scalaImplicitMember;
        private static readonly JsonEmit Json = JsonEmit.Instance;
        private static readonly DbxEmit Dbx = DbxEmit.Instance;

        public static JsonArray CreateJsonArray(Sequence<JsonElement, JsonComma> jsonSequence)
        {
            JsonElements jsonElements = Json.Elements(jsonSequence);
            return Json.Array(jsonElements);
        }

        public static JsonObject ImplicitImportsObject(string language)
        {
            JsonMembers jsonMembers = ImplicitImportsMembers(language);
            return Json.Object(jsonMembers);
        }

        private static JsonMembers ImplicitImportsMembers(string language)
        {
            JsonMember jsonMember = ImplicitImportsMember(language);
            // Exactly one member goes into the list, so the resulting object has a single
            // "command" key.
            var jsonMemberList = new List<JsonMember> { jsonMember };
            var jsonMembersSequence = Sequence.Create<JsonMember, JsonComma>(jsonMemberList);
            return Json.Members(jsonMembersSequence);
        }

        private static JsonMember ImplicitImportsMember(string language)
        {
            // Both cached members are built on the first call, whatever language was asked for. A
            // Python request therefore also parses the Scala asset, and a parse error in either
            // asset surfaces here.
            pythonImplicitMember ??= Json.Member(CommandKey, PythonImplicitImportsElement());
            scalaImplicitMember ??= Json.Member(CommandKey, ScalaImplicitImportsElement());
            // Matching is exact and case sensitive: "Python" and "Scala" pass, while "python" or
            // any other text falls to null and the exception below.
            var jsonMember = language switch
            {
                PythonLanguage => pythonImplicitMember,
                ScalaLanguage => scalaImplicitMember,
                _ => null
            };
            if (jsonMember is null)
            {
                throw new System.NotSupportedException($"The language '{language}' is not supported at ImplicitImportsMember method.");
            }
            return jsonMember;
        }

        private static DbxPythonImplicitImportsElement PythonImplicitImportsElement()
        {
            var pythonUnit = PythonParser.Parse(ReadEmbeddedFile("Assets.ImplicitImports.py"), "Test").Root as PyProgram;
            return Dbx.PythonImplicitImportsElement(pythonUnit);
        }

        private static DbxScalaImplicitImportsElement ScalaImplicitImportsElement()
        {
            var scalaCode = ReadEmbeddedFile("Assets.ImplicitImports.scala");
            var scalaUnit = (new ScalaParser(null).Parse(string.Empty, new StringBuffer(scalaCode), CancellationToken.None).Root as SclUnit);
            return Dbx.ScalaImplicitImportsElement(scalaUnit);
        }

        private static string ReadEmbeddedFile(string resourceName)
        {
            var thisExe = Assembly.GetExecutingAssembly();
            var fileList = thisExe.GetManifestResourceNames();
            // Picks the one manifest resource whose name ends with the given suffix; Single throws
            // if no name or more than one name matches.
            var singleScript = fileList
                .Single(str => str.EndsWith(resourceName));
            singleScript.Should().NotBeNull($"The resource path {singleScript} does not exist. It should be something like {fileList.FirstOrDefault()}.");
            using (var file = thisExe.GetManifestResourceStream(singleScript))
            using (var streamReader = new StreamReader(file))
            {
                return streamReader.ReadToEnd();
            }
        }
    }
}
