using Zenletia.Common.AST;

namespace Snowflake.SnowConvert.Jupyter.AST
{
    public class JupyterEmit: Emit
    {
        public JupyterMagicSqlCommand MagicSqlCommand(bool isSinglePercentage, JupyterSqlKeyword name, JupyterText sqlText, Comments comments = default)
        {
            // The flag picks the single or double percentage punctuator, and the caller's comments
            // attach to that punctuator because it comes first in the command.
            Punctuator punctuatorKind = isSinglePercentage ? Snowflake.SnowConvert.Jupyter.AST.Punctuator.Percentage : Snowflake.SnowConvert.Jupyter.AST.Punctuator.DoublePercentage;
            return new JupyterMagicSqlCommand(
                Instance.Punctuator(punctuatorKind, comments), 
                name, 
                sqlText);
        }

        
        /// <summary>
        /// Constructs a node of type ArrayPythonElement
        /// </summary>
        /// <param name="lBracket"> Mandatory. Abstract type: JupyterPunctuator. Possible types: JupyterPunctuator. </param>
        /// <param name="stringPythonElement"> Mandatory. Abstract type: StringPythonElement. Possible types: JupyterStringPythonElement. </param>
        /// <param name="rBracket"> Mandatory. Abstract type: JupyterPunctuator. Possible types: JupyterPunctuator. </param>
        /// <param name="comments"> non mandatory comments </param>
        /// <returns> An instance of ArrayPythonElement </returns>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public JupyterArrayPythonElement ArrayPythonElement(JupyterStringPythonElement stringPythonElement = default, Comments comments = default)
        {
            // The same comments object goes to both brackets, so any comments appear on the left
            // and on the right bracket alike.
            JupyterPunctuator lBracket = Instance.Punctuator(Snowflake.SnowConvert.Jupyter.AST.Punctuator.LBracket, comments);
            // A null element becomes an empty string element with default quotes, and that element
            // in turn falls back to an empty Python program.
            stringPythonElement ??= Instance.StringPythonElement(default, default);
            JupyterPunctuator rBracket = Instance.Punctuator(Snowflake.SnowConvert.Jupyter.AST.Punctuator.RBracket, comments);
            return this.CreateArrayPythonElement(lBracket, stringPythonElement, rBracket);
        }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        internal JupyterArrayPythonElement CreateArrayPythonElement(JupyterPunctuator lBracket, JupyterStringPythonElement stringPythonElement, JupyterPunctuator rBracket)
        {
            return new JupyterArrayPythonElement(lBracket, stringPythonElement, rBracket);
        }


        /// <summary>
        /// Constructs a node of type ArrayScalaElement
        /// </summary>
        /// <param name="lBracket"> Mandatory. Abstract type: JupyterPunctuator. Possible types: JupyterPunctuator. </param>
        /// <param name="stringScalaElement"> Mandatory. Abstract type: StringScalaElement. Possible types: JupyterStringScalaElement. </param>
        /// <param name="rBracket"> Mandatory. Abstract type: JupyterPunctuator. Possible types: JupyterPunctuator. </param>
        /// <param name="comments"> non mandatory comments </param>
        /// <returns> An instance of ArrayScalaElement </returns>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public JupyterArrayScalaElement ArrayScalaElement(JupyterStringScalaElement stringScalaElement = default, Comments comments = default)
        {
            // As with the Python array, the comments go to both brackets.
            JupyterPunctuator lBracket = Instance.Punctuator(Snowflake.SnowConvert.Jupyter.AST.Punctuator.LBracket, comments);
            // A null element becomes an empty Scala string element, which in turn falls back to an
            // empty Scala notebook.
            stringScalaElement ??= Instance.StringScalaElement(default, default);
            JupyterPunctuator rBracket = Instance.Punctuator(Snowflake.SnowConvert.Jupyter.AST.Punctuator.RBracket, comments);
            return this.CreateArrayScalaElement(lBracket, stringScalaElement, rBracket);
        }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        internal JupyterArrayScalaElement CreateArrayScalaElement(JupyterPunctuator lBracket, JupyterStringScalaElement stringScalaElement, JupyterPunctuator rBracket)
        {
            return new JupyterArrayScalaElement(lBracket, stringScalaElement, rBracket);
        }


        /// <summary>
        /// Constructs a node of type ArraySqlElement
        /// </summary>
        /// <param name="lBracket"> Mandatory. Abstract type: JupyterPunctuator. Possible types: JupyterPunctuator. </param>
        /// <param name="stringSqlElement"> Mandatory. Abstract type: JupyterStringSqlElement. Possible types: JupyterStringSqlElement. </param>
        /// <param name="rBracket"> Mandatory. Abstract type: JupyterPunctuator. Possible types: JupyterPunctuator. </param>
        /// <param name="comments"> non mandatory comments </param>
        /// <returns> An instance of ArraySqlElement </returns>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public JupyterArraySqlElement ArraySqlElement(JupyterStringSqlElement stringSqlElement, Comments comments = default)
        {
            // The SQL element has no default here. Whatever the caller passes, null included, goes
            // straight to the node constructor.
            JupyterPunctuator lBracket = Instance.Punctuator(Snowflake.SnowConvert.Jupyter.AST.Punctuator.LBracket, comments);
            JupyterPunctuator rBracket = Instance.Punctuator(Snowflake.SnowConvert.Jupyter.AST.Punctuator.RBracket, comments);
            return this.CreateArraySqlElement(lBracket, stringSqlElement, rBracket);
        }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        internal JupyterArraySqlElement CreateArraySqlElement(JupyterPunctuator lBracket, JupyterStringSqlElement stringSqlElement, JupyterPunctuator rBracket)
        {
            return new JupyterArraySqlElement(lBracket, stringSqlElement, rBracket);
        }


        /// <summary>
        /// Constructs a node of type MagicStringGeneralElement
        /// </summary>
        /// <param name="quote1"> Mandatory. Abstract type: JupyterPunctuator. Possible types: JupyterPunctuator. </param>
        /// <param name="command"> Mandatory. Abstract type: JupyterMagicCommand. Possible types: JupyterMagicCommand. </param>
        /// <param name="quote2"> Mandatory. Abstract type: JupyterPunctuator. Possible types: JupyterPunctuator. </param>
        /// <param name="comments"> non mandatory comments </param>
        /// <returns> An instance of MagicStringGeneralElement </returns>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public JupyterMagicStringGeneralElement MagicStringGeneralElement(JupyterMagicCommand command, Comments comments = default)
        {
            // Both quotes get the same comments object, so comments attach on both sides of the
            // wrapped command.
            JupyterPunctuator quote1 = Instance.Punctuator(Snowflake.SnowConvert.Jupyter.AST.Punctuator.Quote, comments);
            JupyterPunctuator quote2 = Instance.Punctuator(Snowflake.SnowConvert.Jupyter.AST.Punctuator.Quote, comments);
            return this.CreateMagicStringGeneralElement(quote1, command, quote2);
        }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        internal JupyterMagicStringGeneralElement CreateMagicStringGeneralElement(JupyterPunctuator quote1, JupyterMagicCommand command, JupyterPunctuator quote2)
        {
            return new JupyterMagicStringGeneralElement(quote1, command, quote2);
        }


        /// <summary>
        /// Constructs a node of type MagicStringPythonElement
        /// </summary>
        /// <param name="quote1"> Mandatory. Abstract type: JupyterPunctuator. Possible types: JupyterPunctuator. </param>
        /// <param name="command"> Mandatory. Abstract type: JupyterMagicPythonCommand. Possible types: JupyterMagicPythonCommand. </param>
        /// <param name="quote2"> Mandatory. Abstract type: JupyterPunctuator. Possible types: JupyterPunctuator. </param>
        /// <param name="comments"> non mandatory comments </param>
        /// <returns> An instance of MagicStringPythonElement </returns>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public JupyterMagicStringPythonElement MagicStringPythonElement(JupyterMagicPythonCommand command, Comments comments = default)
        {
            // Both quotes share the caller's comments. The Python command is passed through
            // without a null default.
            JupyterPunctuator quote1 = Instance.Punctuator(Snowflake.SnowConvert.Jupyter.AST.Punctuator.Quote, comments);
            JupyterPunctuator quote2 = Instance.Punctuator(Snowflake.SnowConvert.Jupyter.AST.Punctuator.Quote, comments);
            return this.CreateMagicStringPythonElement(quote1, command, quote2);
        }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        internal JupyterMagicStringPythonElement CreateMagicStringPythonElement(JupyterPunctuator quote1, JupyterMagicPythonCommand command, JupyterPunctuator quote2)
        {
            return new JupyterMagicStringPythonElement(quote1, command, quote2);
        }


        /// <summary>
        /// Constructs a node of type MagicStringScalaElement
        /// </summary>
        /// <param name="quote1"> Mandatory. Abstract type: JupyterPunctuator. Possible types: JupyterPunctuator. </param>
        /// <param name="command"> Mandatory. Abstract type: JupyterMagicScalaCommand. Possible types: JupyterMagicScalaCommand. </param>
        /// <param name="quote2"> Mandatory. Abstract type: JupyterPunctuator. Possible types: JupyterPunctuator. </param>
        /// <param name="comments"> non mandatory comments </param>
        /// <returns> An instance of MagicStringScalaElement </returns>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public JupyterMagicStringScalaElement MagicStringScalaElement(JupyterMagicScalaCommand command, Comments comments = default)
        {
            // Both quotes share the caller's comments. The Scala command is passed through without
            // a null default.
            JupyterPunctuator quote1 = Instance.Punctuator(Snowflake.SnowConvert.Jupyter.AST.Punctuator.Quote, comments);
            JupyterPunctuator quote2 = Instance.Punctuator(Snowflake.SnowConvert.Jupyter.AST.Punctuator.Quote, comments);
            return this.CreateMagicStringScalaElement(quote1, command, quote2);
        }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        internal JupyterMagicStringScalaElement CreateMagicStringScalaElement(JupyterPunctuator quote1, JupyterMagicScalaCommand command, JupyterPunctuator quote2)
        {
            return new JupyterMagicStringScalaElement(quote1, command, quote2);
        }


        /// <summary>
        /// Constructs a node of type MagicStringSqlElement
        /// </summary>
        /// <param name="quote1"> Mandatory. Abstract type: JupyterPunctuator. Possible types: JupyterPunctuator. </param>
        /// <param name="command"> Mandatory. Abstract type: JupyterMagicSqlCommand. Possible types: JupyterMagicSqlCommand. </param>
        /// <param name="quote2"> Mandatory. Abstract type: JupyterPunctuator. Possible types: JupyterPunctuator. </param>
        /// <param name="comments"> non mandatory comments </param>
        /// <returns> An instance of MagicStringSqlElement </returns>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public JupyterMagicStringSqlElement MagicStringSqlElement(JupyterMagicSqlCommand command, Comments comments = default)
        {
            // Both quotes share the caller's comments. The SQL command is passed through without a
            // null default.
            JupyterPunctuator quote1 = Instance.Punctuator(Snowflake.SnowConvert.Jupyter.AST.Punctuator.Quote, comments);
            JupyterPunctuator quote2 = Instance.Punctuator(Snowflake.SnowConvert.Jupyter.AST.Punctuator.Quote, comments);
            return this.CreateMagicStringSqlElement(quote1, command, quote2);
        }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        internal JupyterMagicStringSqlElement CreateMagicStringSqlElement(JupyterPunctuator quote1, JupyterMagicSqlCommand command, JupyterPunctuator quote2)
        {
            return new JupyterMagicStringSqlElement(quote1, command, quote2);
        }


        /// <summary>
        /// Constructs a node of type StringPythonElement
        /// </summary>
        /// <param name="quote1"> Mandatory. Abstract type: JupyterPunctuator. Possible types: JupyterPunctuator. </param>
        /// <param name="program"> Mandatory. Abstract type: PyProgram. Possible types: PyProgram. </param>
        /// <param name="quote2"> Mandatory. Abstract type: JupyterPunctuator. Possible types: JupyterPunctuator. </param>
        /// <param name="comments"> non mandatory comments </param>
        /// <returns> An instance of StringPythonElement </returns>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public JupyterStringPythonElement StringPythonElement(Snowflake.SnowConvert.Python.AST.PyProgram program = default, Comments comments = default)
        {
            JupyterPunctuator quote1 = Instance.Punctuator(Snowflake.SnowConvert.Jupyter.AST.Punctuator.Quote, comments);
            // A null program becomes an empty Python program built by the Python factory, so the
            // element always holds a program.
            program ??= Snowflake.SnowConvert.Python.AST.PyEmit.Instance.Program(default);
            JupyterPunctuator quote2 = Instance.Punctuator(Snowflake.SnowConvert.Jupyter.AST.Punctuator.Quote, comments);
            return this.CreateStringPythonElement(quote1, program, quote2);
        }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        internal JupyterStringPythonElement CreateStringPythonElement(JupyterPunctuator quote1, Snowflake.SnowConvert.Python.AST.PyProgram program, JupyterPunctuator quote2)
        {
            return new JupyterStringPythonElement(quote1, program, quote2);
        }


        /// <summary>
        /// Constructs a node of type StringScalaElement
        /// </summary>
        /// <param name="quote1"> Mandatory. Abstract type: JupyterPunctuator. Possible types: JupyterPunctuator. </param>
        /// <param name="notebook"> Mandatory. Abstract type: SclNotebook. Possible types: SclNotebook. </param>
        /// <param name="quote2"> Mandatory. Abstract type: JupyterPunctuator. Possible types: JupyterPunctuator. </param>
        /// <param name="comments"> non mandatory comments </param>
        /// <returns> An instance of StringScalaElement </returns>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public JupyterStringScalaElement StringScalaElement(Snowflake.SnowConvert.Scala.AST.SclNotebook notebook = default, Comments comments = default)
        {
            JupyterPunctuator quote1 = Instance.Punctuator(Snowflake.SnowConvert.Jupyter.AST.Punctuator.Quote, comments);
            // A null notebook becomes an empty Scala notebook built by the Scala factory.
            notebook ??= Snowflake.SnowConvert.Scala.AST.SclEmit.Instance.Notebook();
            JupyterPunctuator quote2 = Instance.Punctuator(Snowflake.SnowConvert.Jupyter.AST.Punctuator.Quote, comments);
            return this.CreateStringScalaElement(quote1, notebook, quote2);
        }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        internal JupyterStringScalaElement CreateStringScalaElement(JupyterPunctuator quote1, Snowflake.SnowConvert.Scala.AST.SclNotebook notebook, JupyterPunctuator quote2)
        {
            return new JupyterStringScalaElement(quote1, notebook, quote2);
        }


        /// <summary>
        /// Constructs a node of type StringSqlElement
        /// </summary>
        /// <param name="text"> Mandatory. Abstract type: JupyterText. Possible types: JupyterText. </param>
        /// <returns> An instance of StringSqlElement </returns>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public JupyterStringSqlElement StringSqlElement(JupyterText text)
        {
            // This node has no punctuators, so there are no comments to attach and the text is
            // forwarded as given.
            return this.CreateStringSqlElement(text);
        }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        internal JupyterStringSqlElement CreateStringSqlElement(JupyterText text)
        {
            return new JupyterStringSqlElement(text);
        }


        /// <summary>
        /// Constructs a node of type CodeCell
        /// </summary>
        /// <param name="member"> non mandatory sequence JsonMember. </param>
        /// <returns> An instance of CodeCell </returns>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public JupyterCodeCell CodeCell(Sequence<Snowflake.SnowConvert.Json.AST.JsonMember, Snowflake.SnowConvert.Json.AST.JsonComma> member = default)
        {
            // A null member sequence is turned into the shared empty sequence, so the internal
            // creator never sees null.
            return this.CreateCodeCell(member ?? Sequence<Snowflake.SnowConvert.Json.AST.JsonMember, Snowflake.SnowConvert.Json.AST.JsonComma>.Empty);
        }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        internal JupyterCodeCell CreateCodeCell(Sequence<Snowflake.SnowConvert.Json.AST.JsonMember, Snowflake.SnowConvert.Json.AST.JsonComma> member)
        {
            // An empty cell has no child to take a source position from, so it gets a fresh
            // default LocationInfo through the ref constructor.
            if (member.IsEmpty)
            {
                var loc = new Zenletia.Common.AST.LocationInfo();
                return new JupyterCodeCell(member, ref loc);
            }
            return new JupyterCodeCell(member);
        }


        /// <summary>
        /// Constructs a node of type MagicCommand
        /// </summary>
        /// <param name="percentage"> Mandatory. Abstract type: JupyterPunctuator. Possible types: JupyterPunctuator. </param>
        /// <param name="magicId"> Mandatory. Abstract type: JupyterMagicId. Possible types: JupyterMagicId. </param>
        /// <param name="text"> non mandatory Option JupyterText. </param>
        /// <param name="comments"> non mandatory comments </param>
        /// <returns> An instance of MagicCommand </returns>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public JupyterMagicCommand MagicCommand(JupyterMagicId magicId, JupyterText text = default, Comments comments = default)
        {
            // The leading percentage carries the caller's comments. A null text becomes an empty
            // Option, so the command is built without trailing text.
            JupyterPunctuator percentage = Instance.Punctuator(Snowflake.SnowConvert.Jupyter.AST.Punctuator.Percentage, comments);
            return this.CreateMagicCommand(percentage, magicId, text ?? Option<JupyterText>.Empty);
        }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        internal JupyterMagicCommand CreateMagicCommand(JupyterPunctuator percentage, JupyterMagicId magicId, Option<JupyterText> text)
        {
            return new JupyterMagicCommand(percentage, magicId, text);
        }


        /// <summary>
        /// Constructs a node of type MagicPythonCommand
        /// </summary>
        /// <param name="percentage"> Mandatory. Abstract type: JupyterPunctuator. Possible types: JupyterPunctuator. </param>
        /// <param name="keyword"> Mandatory. Abstract type: JupyterPythonKeyword. Possible types: JupyterPythonKeyword. </param>
        /// <param name="program"> Mandatory. Abstract type: PyProgram. Possible types: PyProgram. </param>
        /// <param name="comments"> non mandatory comments </param>
        /// <returns> An instance of MagicPythonCommand </returns>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public JupyterMagicPythonCommand MagicPythonCommand(JupyterPythonKeyword keyword, Snowflake.SnowConvert.Python.AST.PyProgram program = default, Comments comments = default)
        {
            // A null program falls back to an empty Python program, so the command always has a
            // body.
            JupyterPunctuator percentage = Instance.Punctuator(Snowflake.SnowConvert.Jupyter.AST.Punctuator.Percentage, comments);
            program ??= Snowflake.SnowConvert.Python.AST.PyEmit.Instance.Program(default);
            return this.CreateMagicPythonCommand(percentage, keyword, program);
        }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        internal JupyterMagicPythonCommand CreateMagicPythonCommand(JupyterPunctuator percentage, JupyterPythonKeyword keyword, Snowflake.SnowConvert.Python.AST.PyProgram program)
        {
            return new JupyterMagicPythonCommand(percentage, keyword, program);
        }


        /// <summary>
        /// Constructs a node of type MagicScalaCommand
        /// </summary>
        /// <param name="percentage"> Mandatory. Abstract type: JupyterPunctuator. Possible types: JupyterPunctuator. </param>
        /// <param name="keyword"> Mandatory. Abstract type: JupyterScalaKeyword. Possible types: JupyterScalaKeyword. </param>
        /// <param name="unit"> Mandatory. Abstract type: SclUnit. Possible types: SclUnit. </param>
        /// <param name="comments"> non mandatory comments </param>
        /// <returns> An instance of MagicScalaCommand </returns>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public JupyterMagicScalaCommand MagicScalaCommand(JupyterScalaKeyword keyword, Snowflake.SnowConvert.Scala.AST.SclUnit unit = default, Comments comments = default)
        {
            JupyterPunctuator percentage = Instance.Punctuator(Snowflake.SnowConvert.Jupyter.AST.Punctuator.Percentage, comments);
            // A null unit falls back to an empty Scala unit from the Scala factory.
            unit ??= Snowflake.SnowConvert.Scala.AST.SclEmit.Instance.Unit();
            return this.CreateMagicScalaCommand(percentage, keyword, unit);
        }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        internal JupyterMagicScalaCommand CreateMagicScalaCommand(JupyterPunctuator percentage, JupyterScalaKeyword keyword, Snowflake.SnowConvert.Scala.AST.SclUnit unit)
        {
            return new JupyterMagicScalaCommand(percentage, keyword, unit);
        }


        /// <summary>
        /// Constructs a node of type MagicSqlCommand
        /// </summary>
        /// <param name="percentage"> Mandatory. Abstract type: JupyterPunctuator. Possible types: JupyterPunctuator. </param>
        /// <param name="keyword"> Mandatory. Abstract type: JupyterSqlKeyword. Possible types: JupyterSqlKeyword. </param>
        /// <param name="text"> Mandatory. Abstract type: JupyterText. Possible types: JupyterText. </param>
        /// <param name="comments"> non mandatory comments </param>
        /// <returns> An instance of MagicSqlCommand </returns>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public JupyterMagicSqlCommand MagicSqlCommand(JupyterSqlKeyword keyword, JupyterText text, Comments comments = default)
        {
            // Unlike the overload at the top of this class, this one always uses the plain
            // percentage punctuator, whatever single or double form the source had.
            JupyterPunctuator percentage = Instance.Punctuator(Snowflake.SnowConvert.Jupyter.AST.Punctuator.Percentage, comments);
            return this.CreateMagicSqlCommand(percentage, keyword, text);
        }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        internal JupyterMagicSqlCommand CreateMagicSqlCommand(JupyterPunctuator percentage, JupyterSqlKeyword keyword, JupyterText text)
        {
            return new JupyterMagicSqlCommand(percentage, keyword, text);
        }


        /// <summary>
        /// Constructs a node of type MarkdownCell
        /// </summary>
        /// <param name="member"> non mandatory sequence JsonMember. </param>
        /// <returns> An instance of MarkdownCell </returns>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public JupyterMarkdownCell MarkdownCell(Sequence<Snowflake.SnowConvert.Json.AST.JsonMember, Snowflake.SnowConvert.Json.AST.JsonComma> member = default)
        {
            // A null member sequence is turned into the shared empty sequence before creation.
            return this.CreateMarkdownCell(member ?? Sequence<Snowflake.SnowConvert.Json.AST.JsonMember, Snowflake.SnowConvert.Json.AST.JsonComma>.Empty);
        }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        internal JupyterMarkdownCell CreateMarkdownCell(Sequence<Snowflake.SnowConvert.Json.AST.JsonMember, Snowflake.SnowConvert.Json.AST.JsonComma> member)
        {
            // An empty markdown cell has no child to take a position from, so it gets a default
            // LocationInfo, just as an empty code cell does.
            if (member.IsEmpty)
            {
                var loc = new Zenletia.Common.AST.LocationInfo();
                return new JupyterMarkdownCell(member, ref loc);
            }
            return new JupyterMarkdownCell(member);
        }


        /// <summary>
        /// Constructs a node of type Comments from a list of comments.
        /// </summary>
        /// <param name="above">comments above the node</param>
        /// <param name="left">comments to the left of the node</param>
        /// <param name="right">comments to the right of the node</param>
        /// <param name="below">comments below the node</param>
        /// <returns>An instance of Comments</returns>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public new Comments Comments(Zenletia.Common.AST.Sequence<Zenletia.Common.AST.IComment> above = null, Zenletia.Common.AST.Sequence<Zenletia.Common.AST.IComment> left = null, Zenletia.Common.AST.Sequence<Zenletia.Common.AST.IComment> right = null, Zenletia.Common.AST.Sequence<Zenletia.Common.AST.IComment> below = null)
        {
            // This hides the base factory method so that callers of this factory get Comments
            // built here. Null sides are passed on to Add unchanged.
            return new Comments().Add(above, left, right, below);
        }

        /// <summary>
        /// Constructs a node of type Comments
        /// </summary>
        /// <param name="atomText">Text of the node that is being declared</param>
        /// <param name="above">comments above the node</param>
        /// <param name="left">comments to the left of the node</param>
        /// <param name="right">comments to the right of the node</param>
        /// <param name="below">comments below the node</param>
        /// <returns>An instance of Comments</returns>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public new Comments Comments(string atomText, Zenletia.Common.AST.Sequence<Zenletia.Common.AST.IComment> above = null, Zenletia.Common.AST.Sequence<Zenletia.Common.AST.IComment> left = null, Zenletia.Common.AST.Sequence<Zenletia.Common.AST.IComment> right = null, Zenletia.Common.AST.Sequence<Zenletia.Common.AST.IComment> below = null)
        {
            // Same as the overload above, but the atom text is passed on as well.
            return new Comments().Add(atomText, above, left, right, below);
        }

        /// <summary>
        /// Constructs a node of type MagicId
        /// </summary>
        /// <param name="value"> Mandatory. LiteralValue. Node content. </param>
        /// <param name="comments"> non mandatory comments </param>
        /// <returns> An instance of MagicId </returns>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public JupyterMagicId MagicId(string value, Zenletia.Common.AST.Comments comments = default)
        {
            // The node takes its metadata by reference from the value CreateEmitMetadata returns.
            // The out copy is discarded.
            return new JupyterMagicId(value, ref Emit.CreateEmitMetadata(JupyterLanguageServices.Instance, comments, out Zenletia.Common.AST.EmitMetadata _));
        }


        /// <summary>
        /// Constructs a node of type Punctuator
        /// </summary>
        /// <param name="kind"> Mandatory. Punctuator. Node kind. </param>
        /// <param name="comments"> non mandatory comments </param>
        /// <returns> An instance of Punctuator </returns>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public JupyterPunctuator Punctuator(Punctuator kind, Zenletia.Common.AST.Comments comments = default)
        {
            // Every punctuator gets its own metadata built from the Jupyter language services and
            // the given comments.
            return new JupyterPunctuator(kind, ref Emit.CreateEmitMetadata(JupyterLanguageServices.Instance, comments, out Zenletia.Common.AST.EmitMetadata _));
        }


        /// <summary>
        /// Constructs a node of type PythonKeyword
        /// </summary>
        /// <param name="comments"> non mandatory comments </param>
        /// <returns> An instance of PythonKeyword </returns>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public JupyterPythonKeyword PythonKeyword(Zenletia.Common.AST.Comments comments = default)
        {
            return new JupyterPythonKeyword(ref Emit.CreateEmitMetadata(JupyterLanguageServices.Instance, comments, out Zenletia.Common.AST.EmitMetadata _));
        }


        /// <summary>
        /// Constructs a node of type ScalaKeyword
        /// </summary>
        /// <param name="comments"> non mandatory comments </param>
        /// <returns> An instance of ScalaKeyword </returns>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public JupyterScalaKeyword ScalaKeyword(Zenletia.Common.AST.Comments comments = default)
        {
            return new JupyterScalaKeyword(ref Emit.CreateEmitMetadata(JupyterLanguageServices.Instance, comments, out Zenletia.Common.AST.EmitMetadata _));
        }


        /// <summary>
        /// Constructs a node of type SqlKeyword
        /// </summary>
        /// <param name="comments"> non mandatory comments </param>
        /// <returns> An instance of SqlKeyword </returns>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public JupyterSqlKeyword SqlKeyword(Zenletia.Common.AST.Comments comments = default)
        {
            return new JupyterSqlKeyword(ref Emit.CreateEmitMetadata(JupyterLanguageServices.Instance, comments, out Zenletia.Common.AST.EmitMetadata _));
        }


        /// <summary>
        /// Constructs a node of type Text
        /// </summary>
        /// <param name="value"> Mandatory. LiteralValue. Node content. </param>
        /// <param name="comments"> non mandatory comments </param>
        /// <returns> An instance of Text </returns>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public JupyterText Text(string value, Zenletia.Common.AST.Comments comments = default)
        {
            return new JupyterText(value, ref Emit.CreateEmitMetadata(JupyterLanguageServices.Instance, comments, out Zenletia.Common.AST.EmitMetadata _));
        }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        private JupyterEmit()
        {
            // Building the singleton replaces the process-wide JsonComma separator factory. Any
            // JSON sequence built after this class is first touched gets commas from the JSON
            // factory.
            SeparatorFactory<Snowflake.SnowConvert.Json.AST.JsonComma>.NewSeparator = () => Snowflake.SnowConvert.Json.AST.JsonEmit.Instance.Comma(default);
        }

        /// <summary>
        /// This is the only instance, since the constructor is private. Its creation runs the
        /// separator registration above once.
        /// </summary>
        public static readonly JupyterEmit Instance = new JupyterEmit();
    }
}
