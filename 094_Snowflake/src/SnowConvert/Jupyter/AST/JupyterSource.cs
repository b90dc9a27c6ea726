/*
 * Turns a Jupyter notebook syntax tree back into text and connects that source type to the builder
 * and serialization machinery. The tree is a JSON document whose strings may hold parsed Python,
 * Scala or SQL code and magic commands. PrintNode walks the tree recursively, matching each node's
 * runtime type and concatenating the text of its children; CustomPrettyPrint is only its entry
 * point for a whole document. Embedded Python and Scala programs go through the pretty-printers in
 * JupyterUtils and are then JSON-encoded to sit inside a notebook string. CreateBuilder pairs the
 * source with a JupyterSourceInstance, and the nested Serializer recreates it through the private
 * parameterless constructor.
 */
using System;
using System.ComponentModel.Composition;
using System.Linq;
using System.Text;
using Zenletia.Common;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Store;
using Snowflake.SnowConvert.Json.AST;

namespace Snowflake.SnowConvert.Jupyter.AST;

public class JupyterSource : JsonSource
{
    /// <summary>
    /// Returned by Serializer.Key as the identifier of this source type's serializer.
    /// </summary>
    const long uniqueKey = 638309937996488610L;

    internal JupyterSource(in AstSourceMetadata md, Compound program)
    : base(in md, program)
    {
    }

    internal JupyterSource(JupyterSourceInstance builder) : base(builder) { }

    /// <summary>
    /// Private and parameterless; Serializer.CreateObject uses it to make a blank instance.
    /// </summary>
    JupyterSource() { }

    /// <summary>
    /// JSON special requirements
    /// </summary>
    public static string CustomPrettyPrint(JsonDocument root, IDecorated decorated = null)
    {
        // Delegates straight to PrintNode; a document prints as its single root element.
        return PrintNode(root, decorated);
    }

    /// <summary>
    /// JSON special requirements: strategy pattern
    /// </summary>
    public static string PrintNode(IJson node, IDecorated decorated = null)
    {
        // Each call builds its own string and recurses into PrintNode for child nodes, so
        // recursion depth follows tree depth; a node whose type matches no case yields an empty
        // string.
        var sb = new StringBuilder();
        switch (node)
        {
            // Token-level nodes contribute their stored text unchanged.
            case JsonKeyword jkw:
                sb.Append(jkw.Text);
                break;
            case JsonPunctuator jp:
                sb.Append(jp.Text);
                break;
            case JupyterPunctuator jp:
                sb.Append(jp.Text);
                break;
            case JsonNumber jnum:
                sb.Append(jnum.Text);
                break;
            case JsonString js:
                sb.Append(js.Text);
                break;
            case JsonLiteral jl:
                sb.Append(jl.Text);
                break;
            case JsonArray ja:
                // Brackets get a space of padding only around non-empty content: an empty array
                // prints as [] and one holding 1 and 2 prints as [ 1, 2 ].
                sb.Append("[");
                if (ja.Elements.HasValue)
                    sb.Append(' ')
                        .Append(PrintNode(ja.Elements.Value, decorated))
                        .Append(' ');
                sb.Append("]");
                break;
            case JsonObject jo:
                // Same padding rule as arrays, so an object with one member prints as { "a": 1 }.
                sb.Append("{");
                if (jo.Members.HasValue)
                    sb.Append(' ')
                        .Append(PrintNode(jo.Members.Value, decorated))
                        .Append(' ');
                sb.Append("}");
                break;
            case JsonElements je:
                // Items are joined by a comma and a space; no line breaks are added here.
                sb.Append(string.Join(
                    ", ",
                    je.Element.Select(elem => PrintNode(elem, decorated))
                ));
                break;
            // Literal elements print fixed keyword text rather than any stored token.
            case JsonTrueElement _:
                sb.Append("true");
                break;
            case JsonFalseElement _:
                sb.Append("false");
                break;
            case JsonNullElement _:
                sb.Append("null");
                break;
            case JsonNumberElement jnume:
                sb.Append(PrintNode(jnume.Number, decorated));
                break;
            case JsonStringElement jse:
                sb.Append(PrintNode(jse.String, decorated));
                break;
            case JupyterMagicStringPythonElement jmsp:
                // The command is printed through PrintNode, and the result is passed to
                // JsonUtils.JsonEncode with shouldEscape true; the Scala and general variants
                // below do the same.
                var encodedPythonMagicCommand =
                    JsonUtils.JsonEncode(PrintNode(jmsp.Command, decorated), shouldEscape: true);
                sb.Append(encodedPythonMagicCommand);
                break;
            case JupyterMagicStringScalaElement jmss:
                var encodedScalaMagicCommand =
                    JsonUtils.JsonEncode(PrintNode(jmss.Command, decorated), shouldEscape: true);
                sb.Append(encodedScalaMagicCommand);
                break;
            case JupyterMagicStringSqlElement jmse:
                //Temporal workaround for notbook Json validation
                var encodedSqlMagicCommand =
                    JsonUtils.JsonEncode(PrintNode(jmse.Command, decorated), shouldEscape: false);
                sb.Append(encodedSqlMagicCommand);
                break;
            case JupyterMagicStringGeneralElement jmsg:
                var encodedMagicCommand =
                    JsonUtils.JsonEncode(PrintNode(jmsg.Command, decorated), shouldEscape: true);
                sb.Append(encodedMagicCommand);
                break;
            case JupyterMagicPythonCommand jmpc:
                // Builds the header from the percent token and keyword, then one space, then the
                // embedded program printed with indent and tab size 4 and no line-length limit.
                // This call passes null rather than the caller's decorated object.
                var magicPythonString = jmpc.Percentage.Text + jmpc.Keyword.Text;
                var pythonCompoundString = JupyterUtils.PrintPythonAst(jmpc.Program, 4, 4, false, Int32.MaxValue, null);
                var concatenatedPython = magicPythonString + " " + pythonCompoundString;
                sb.Append(concatenatedPython);
                break;
            case JupyterMagicScalaCommand jmsc:
                var magicScalaString = jmsc.Percentage.Text + jmsc.Keyword.Text;
                // Same layout as the Python command, using the Scala printer on jmsc.Unit.
                var scalaCompoundString = JupyterUtils.PrintScalaAst(jmsc.Unit, 4, 4, false, Int32.MaxValue, null);
                var concatenatedScala = magicScalaString + " " + scalaCompoundString;
                sb.Append(concatenatedScala);
                break;
            case JupyterMagicCommand jmg:
                var magicGeneralString = jmg.Percentage.Text + jmg.MagicId.Text;
                // The separating space is added only when argument text exists, so a command
                // without arguments ends right after its identifier.
                var arguments = jmg.Text.HasValue ? " " + jmg.Text.Value.Text : string.Empty;
                var concantenatedGeneral = magicGeneralString + arguments;
                sb.Append(concantenatedGeneral);
                break;
            case JupyterMagicSqlCommand jmsqlc:
                var sqlKeyword = jmsqlc.Percentage.Text + jmsqlc.Keyword.Text;
                // A percent token longer than one character puts a line break after the keyword.
                // With a two-character token such as %%, the result is keyword, newline, space,
                // text; with a single % it is keyword, space, text.
                var breaks = jmsqlc.Percentage.Text.Length > 1 ? Environment.NewLine : string.Empty;
                var text = jmsqlc.Text.Text;
                var concatenated = sqlKeyword + breaks + " " + text;
                sb.Append(concatenated);
                break;
            case JsonDocument jdoc:
                // A document prints as its root element alone.
                sb.Append(PrintNode(jdoc.Element, decorated));
                break;
            case JsonMember m:
                // A member prints as its key string, a colon and a space, then its value.
                sb.Append(PrintNode(m.String, decorated))
                    .Append(": ")
                    .Append(PrintNode(m.Element, decorated));
                break;
            case JsonMembers members:
                sb.Append(string.Join(", ",
                    members.Member.Select(m => PrintNode(m, decorated))));
                break;
            case JupyterArrayPythonElement jape:
                // The single encoded source string is wrapped in padded brackets, giving a
                // one-item array.
                sb.Append("[ ")
                    .Append(PrintNode(jape.StringPythonElement, decorated))
                    .Append(" ]");
                break;
            case JupyterStringPythonElement jspe:
                // The embedded program is printed with the caller's decorated object, stripped of
                // one leading line break, then JSON-encoded with escaping so it fits as one string
                // value.
                var powered = JupyterUtils.PrintPythonAst(jspe.Program, 4, 4, false, int.MaxValue, decorated);
                string escaped = JupyterUtils.RemoveBeginningNewlineString(powered);
                string strPython = JsonUtils.JsonEncode(escaped, shouldEscape: true);
                sb.Append(strPython);
                break;
            case JupyterArrayScalaElement jase:
                sb.Append("[ ").Append(PrintNode(jase.StringScalaElement, decorated)).Append(" ]");
                break;
            case JupyterStringScalaElement jsse:
                // Reuses the powered and escaped locals declared in the Python case: all switch
                // sections share one scope, and both are assigned here before being read.
                powered = JupyterUtils.PrintScalaAst(jsse.Notebook, 4, 4, false, int.MaxValue, decorated);
                escaped = JupyterUtils.RemoveBeginningNewlineString(powered);
                var strScala = JsonUtils.JsonEncode(escaped, shouldEscape: true);
                sb.Append(strScala);
                break;
            case JupyterStringSqlElement jsqle:
                // SQL cell text is appended exactly as stored, with no pretty-printing or encoding
                // step.
                sb.Append(jsqle.Text.Text);
                break;
            case JupyterArraySqlElement jase:
                sb.Append("[ ").Append(PrintNode(jase.StringSqlElement, decorated)).Append(" ]");
                break;
        }

        return sb.ToString();
    }

    /// <summary>
    /// Matches the language string reported by JupyterSourceInstance.
    /// </summary>
    public override string Language => "Jupyter";

    public override LanguageServices Services => JupyterLanguageServices.Instance;

    #region builders

    /// <summary>
    /// It initializes a new builder as a JupyterSourceInstance.
    /// </summary>
    /// <returns>An implementation of RepositoryItemBuilder</returns>
    protected override RepositoryItemBuilder CreateBuilder()
    {
        // The builder receives this source, and its CreateSource builds a new JupyterSource from
        // that builder.
        return new JupyterSourceInstance(this);
    }

    #endregion

    #region ISerializable Implementation

    /// <summary>
    /// Base Serializer for the ASTNodes Property
    /// </summary>
    [Export(typeof(ISerializerDelegate))]
    protected class Serializer : AstSource.Serializer<JupyterSource>, ISerializerDelegate
    {
        #region Abstract Members Implementation

        /// <summary>
        /// Returns a blank instance through the private constructor.
        /// </summary>
        protected override JupyterSource CreateObject(SerializerContext ctx)
        {
            return new JupyterSource();
        }

        /// <summary>
        /// Reads no Jupyter-specific data; JupyterSource declares no instance fields of its own.
        /// </summary>
        protected override void DeserializeSourceImpl(JupyterSource node, SerializerContext ctx)
        {
        }

        /// <summary>
        /// Likewise writes no Jupyter-specific data.
        /// </summary>
        protected override void SerializeSourceImpl(JupyterSource node, SerializerContext ctx)
        {
        }

        public override long Key
        {
            get { return uniqueKey; }
        }

        #endregion
    }

    #endregion
}
