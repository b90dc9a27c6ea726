/*
 * Ties Databricks notebook sources into the JSON source model and turns a parsed notebook tree
 * back into text. PrintNode walks the tree recursively and emits the JSON punctuation itself. It
 * hands embedded Scala and Python code to their own printers, and most of that output is
 * JSON-encoded before being appended. DbxSource and DbxSourceInstance create each other, giving a
 * path between the stored source and its editable builder form. DbxUtils holds the shared steps
 * for printing an AST into a string with four-space indentation.
 */
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Store;
using Zenletia.Common.Tools;
using Zenletia.Common.Tools.PrettyPrinter;
using Snowflake.SnowConvert.Databricks.Tools.PrettyPrinter;
using Snowflake.SnowConvert.Json.AST;
using Snowflake.SnowConvert.Python.Tools.PrettyPrinter;
using Snowflake.SnowConvert.Scala.Tools.PrettyPrinter;
using System;
using System.IO;
using System.Collections.Generic;
using System.ComponentModel.Composition;
using System.Text;
using System.Linq;
using System.Diagnostics.CodeAnalysis;
using System.Collections.Immutable;
using static System.Collections.Immutable.ImmutableInterlocked;

namespace Snowflake.SnowConvert.Databricks.AST
{
    public class DbxSource : JsonSource
    {
        internal DbxSource(in AstSourceMetadata md, Compound program) : base(in md, program) { }
        internal DbxSource(DbxSourceInstance builder) : base(builder) { }
        private DbxSource() : base() { }

        /// <summary>
        /// Reported as the language of this source, and DbxSourceInstance returns the same value.
        /// </summary>
        public override string Language => "Dbx";

        public override LanguageServices Services => DbxLanguageServices.Instance;

        /// <summary>
        /// Gives the same result as calling PrintNode on the document root.
        /// </summary>
        public static string CustomPrettyPrint(JsonDocument root, IDecorated decorated) => PrintNode(root, decorated);

        /// <summary>
        /// Builds the text case by case, and a node type with no matching case adds nothing, giving
        /// an empty string. The decorated argument matters only to the Scala printer and is
        /// otherwise just passed along.
        /// </summary>
        public static string PrintNode(IJson node, IDecorated decorated = null)
        {
            StringBuilder result = new StringBuilder();

            switch (node)
            {
                // Token nodes contribute their text unchanged.
                case JsonKeyword json: result.Append(json.Text); break;
                case JsonPunctuator json: result.Append(json.Text); break;
                case DbxPunctuator json: result.Append(json.Text); break;
                case DbxName json: result.Append(json.Text); break;
                case DbxText json: result.Append(json.Text); break;
                case JsonNumber json: result.Append(json.Text); break;
                case JsonString json: result.Append(json.Text); break;
                case JsonLiteral json: result.Append(json.Text); break;
                // An array pads its contents with single spaces, so one holding true and null
                // prints as "[ true, null ]", while one without elements prints as "[]". Objects
                // follow the same pattern with braces.
                case JsonArray jsonArray:
                    result.Append("[");
                    if (jsonArray.Elements.HasValue)
                    {
                        result.Append(" ").Append(PrintNode(jsonArray.Elements.Value, decorated)).Append(" ");
                    }
                    result.Append("]");
                    break;
                case JsonObject jsonObject:
                    result.Append("{");
                    if (jsonObject.Members.HasValue)
                    {
                        result.Append(" ").Append(PrintNode(jsonObject.Members.Value, decorated)).Append(" ");
                    }
                    result.Append("}");
                    break;
                // Elements, and later members, are each printed recursively and joined with a
                // comma and a space.
                case JsonElements json:
                    IEnumerable<string> jsonElements = json.Element.Select(e => PrintNode(e, decorated));
                    result.Append(string.Join(", ", jsonElements));
                    break;
                case JsonTrueElement: result.Append("true"); break;
                case JsonFalseElement: result.Append("false"); break;
                case JsonNullElement: result.Append("null"); break;
                case JsonNumberElement element: result.Append(PrintNode(element.Number, decorated)); break;
                case JsonStringElement element: result.Append(PrintNode(element.String, decorated)); break;
                case DbxMagicOtherElement element:
                    {
                        // Its tokens are joined as the notebook wrote them ("%md\n# Notes"); the spaced
                        // printer put a space between each of them.
                        result.Append(element.Quote1.Text).Append(element.Command.Percentage.Text).Append(element.Command.Name.Text)
                            .Append(element.Command.Text.Text).Append(element.Quote2.Text);
                        break;
                    }
                // Embedded Scala is printed first, then passed through JsonEncode with the flag
                // set to true before being appended. The Python magic element below does the same.
                case DbxMagicScalaElement magicScalaElement:
                    {
                        string command = JsonUtils.JsonEncode(PrintNode(magicScalaElement.Command, decorated), true);
                        result.Append(command);
                        break;
                    }
                case DbxMagicSqlElement magicSqlElement:
                    {
                        // The SQL magic cell goes through WrapSourceWithQuotes rather than
                        // JsonEncode, unlike the Scala and Python cells.
                        string command = JsonUtils.WrapSourceWithQuotes(PrintNode(magicSqlElement.Command, decorated));
                        result.Append(command);
                        break;
                    }
                case DbxMagicPythonElement magicPythonElement:
                    {
                        string command = JsonUtils.JsonEncode(PrintNode(magicPythonElement.Command, decorated), true);
                        result.Append(command);
                        break;
                    }
                // Implicit Scala strings and imports are printed straight from their Unit with the
                // Scala printer, with no percentage or name prefix.
                case DbxStringScalaElement scalaImplicitStringElement:
                    {
                        string stringScala = JsonUtils.JsonEncode(DbxUtils.ScalaPrint(scalaImplicitStringElement.Unit, decorated), true);
                        result.Append(stringScala);
                        break;
                    }
                case DbxScalaImplicitImportsElement scalaImplicitImportsElement:
                    {
                        string imports = JsonUtils.JsonEncode(DbxUtils.ScalaPrint(scalaImplicitImportsElement.Unit, decorated), true);
                        result.Append(imports);
                        break;
                    }
                case DbxStringSqlElement sqlImplicitStringElement:
                    {
                        // The SQL string element is copied as its raw text with no encoding.
                        string stringSql = sqlImplicitStringElement.Unit.Text;
                        result.Append(stringSql);
                        break;
                    }
                case DbxMagicCommand json:
                    {
                        DbxText commandText = json.Text;
                        result.Append(commandText);
                        break;
                    }
                // The prefix joins the percentage and the name with no gap, and one space comes
                // before the printed unit. With texts "%" and "scala", the line begins "%scala ".
                case DbxMagicScalaCommand magicScalaCommand:
                    {
                        string command = magicScalaCommand.Percentage.Text + magicScalaCommand.Name.Text;
                        string unit = DbxUtils.ScalaPrint(magicScalaCommand.Unit, decorated);
                        string commandWithNewLine = $"{command} {unit}";
                        result.Append(commandWithNewLine);
                        break;
                    }
                case DbxMagicPythonCommand magicPythonCommand:
                    {
                        string command = magicPythonCommand.Percentage.Text + magicPythonCommand.Name.Text;
                        // Python magic commands are printed with the Python printer here.
                        string unit = DbxUtils.PythonPrint(magicPythonCommand.Unit);
                        string commandWithNewLine = $"{command} {unit}";
                        result.Append(commandWithNewLine);
                        break;
                    }
                case DbxMagicSqlCommand magicSqlCommand:
                    {
                        string command = magicSqlCommand.Percentage.Text + magicSqlCommand.Name.Text;
                        // The unit's stored text passes through RemoveStartAndFinalQuotes and is
                        // placed after the prefix as it is, without going through any printer.
                        string unit = JsonUtils.RemoveStartAndFinalQuotes(magicSqlCommand.Unit.Text);
                        string commandWithNewLine = $"{command} {unit}";
                        result.Append(commandWithNewLine);
                        break;
                    }
                // A document prints its single root element. A member prints as its key, then ":
                // ", then its value.
                case JsonDocument element:
                    result.Append(PrintNode(element.Element, decorated));
                    break;
                case JsonMember element:
                    result.Append(PrintNode(element.String, decorated)).Append(": ").Append(PrintNode(element.Element, decorated));
                    break;
                case JsonMembers element:
                    IEnumerable<string> jsonMembers = element.Member.Select(e => PrintNode(e, decorated));
                    result.Append(string.Join(", ", jsonMembers));
                    break;
                // Python strings and imports print their Program with the Python printer, then
                // apply RemoveFirstNewLine and JsonEncode, in that order.
                case DbxStringPythonElement pythonStringElement:
                    string stringPython = JsonUtils.JsonEncode(JsonUtils.RemoveFirstNewLine((DbxUtils.PythonPrint(pythonStringElement.Program))), true);
                    result.Append(stringPython);
                    break;
                case DbxPythonImplicitImportsElement pythonImplicitImportsElement:
                    string pythonImports = JsonUtils.JsonEncode(JsonUtils.RemoveFirstNewLine((DbxUtils.PythonPrint(pythonImplicitImportsElement.Program))), true);
                    result.Append(pythonImports);
                    break;
            }

            return result.ToString();
        }

        /// <summary>
        /// Pairs with DbxSourceInstance.CreateSource, which builds a DbxSource back from the
        /// builder.
        /// </summary>
        protected override RepositoryItemBuilder CreateBuilder() => new DbxSourceInstance(this);

        [Export(typeof(ISerializerDelegate))]
        protected class Serializer : AstSource.Serializer<DbxSource>
        {
            /// <summary>
            /// Starts from the private empty constructor. The two Impl overrides add nothing, so
            /// only what the base serializer handles is stored.
            /// </summary>
            protected override DbxSource CreateObject(SerializerContext ctx) => new DbxSource();

            protected override void DeserializeSourceImpl(DbxSource node, SerializerContext ctx) { }

            protected override void SerializeSourceImpl(DbxSource node, SerializerContext ctx) { }

            public override long Key => uniqueKey;
        }
        /// <summary>
        /// Key under which this source's serializer delegate is registered.
        /// </summary>
        private const long uniqueKey = 638309937992767060;
    }

    /// <summary>
    /// Builder form of DbxSource, turned back into a source through CreateSource.
    /// </summary>
    public class DbxSourceInstance : JsonSourceInstance
    {
        public DbxSourceInstance(DbxSource source) : base(source) { }

        public override string Language => "Dbx";

        protected override AstSource CreateSource() => new DbxSource(this);
    }

    public static class DbxUtils
    {
        /// <summary>
        /// Writes the tree into a StringWriter with spaced options, a four-space indent and a
        /// four-space continuation indent, then returns the collected text. The two methods below
        /// follow the same steps with other printers.
        /// </summary>
        public static string PythonPrint(ICompound ast)
        {
            var writer = new StringWriter();
            var printerOptions = PrettyPrinterOptions.Spaced(numIndentSpaces: 4, numContinuationIndentSpaces: 4);
            PyPrettyPrinter.Instance.Print(ast, writer, printerOptions);
            writer.Close();
            var tempString = writer.ToString();
            return tempString;
        }

        public static string DatabricksPrint(ICompound ast)
        {
            var writer = new StringWriter();
            var printerOptions = PrettyPrinterOptions.Spaced(numIndentSpaces: 4, numContinuationIndentSpaces: 4);
            DbxPrettyPrinter.Instance.Print(ast, writer, printerOptions);
            writer.Close();
            var tempString = writer.ToString();
            return tempString;
        }

        /// <summary>
        /// Unlike the other two methods, this one passes decorated through to its printer.
        /// </summary>
        public static string ScalaPrint(ICompound ast, IDecorated decorated)
        {
            var writer = new StringWriter();
            var printerOptions = PrettyPrinterOptions.Spaced(numIndentSpaces: 4, numContinuationIndentSpaces: 4);
            SclPrettyPrinter.Instance.Print(ast, writer, printerOptions, decorated);
            writer.Close();
            var tempString = writer.ToString();
            return tempString;
        }
    }
}
