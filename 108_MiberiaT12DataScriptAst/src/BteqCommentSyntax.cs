/*
 * Defines the comment node types for the T12Data script tree. TdsTextComment is the abstract base
 * for text-defined comments: it exposes their content as separate lines and gives them a check
 * that keeps any one line free of line breaks. TdsWhitespace is a concrete comment node holding
 * only whitespace text. Its nested serializer is registered through MEF export, so the
 * serialization framework can discover it and rebuild instances from stored data.
 */
#pragma warning disable 1591
namespace Miberia.T12Data.Script.Ast
{
    using System;
    using System.Collections.Generic;
    using System.ComponentModel.Composition;
    using System.Diagnostics.CodeAnalysis;

    using Zenletia.Common.AST;
    using Zenletia.Common.Serialization;
    using Zenletia.Common.Tools;
    using Zenletia.Common.Visitor;

    using Miberia.T12Data.Sql.Ast;
    using Miberia.Assessment.AssessmentMode.Attributes;


    using static Miberia.T12Data.Script.Ast.TdsConstants;

    /// <summary>
    /// Custom comment node that is defined with text
    /// </summary>
    public abstract class TdsTextComment : CustomComment, ITdsComment
    {
        // New line characters are not allowed inside a single Text node
        static readonly char[] InvalidChars = new char[] { '\r', '\n' };
        static readonly Zenletia.Common.Nil InitToken = TdsLanguageServices.InitToken;

        /// <summary>
        /// Each entry is one line of the comment; entries are expected to have passed CheckLine, so
        /// none contains a line break.
        /// </summary>
        public abstract IEnumerable<string> Lines { get; }

        protected TdsTextComment() { }

        protected TdsTextComment(string spaces, ref LocationInfo loc)
            : base(spaces, ref loc)
        {
        }

        /// <summary>
        /// Throws ArgumentException if either '\r' or '\n' appears anywhere in text; for example
        /// "a\nb" fails and "ab" passes.
        /// </summary>
        internal static void CheckLine(string text)
        {
            if (text.LastIndexOfAny(InvalidChars) >= 0)
                throw new ArgumentException("No new line characters allowed");
        }
    }

    /// <summary>
    /// Comment node that is defined by whitespace tokens only
    /// </summary>
    public class TdsWhitespace : CustomComment, ITdsComment
    {
        static readonly Zenletia.Common.Nil InitToken = TdsLanguageServices.InitToken;
        /// <summary>
        /// Fetched once per type when the class is initialized and then returned by NodeIndex for
        /// every instance.
        /// </summary>
        static readonly int nodeIndex = Zenletia.Common.AST.Atom.GetNodeIndex();

        /// <summary>
        /// Private parameterless constructor used only by the nested serializer's CreateObject.
        /// </summary>
        TdsWhitespace() { }

        internal TdsWhitespace(
                string spaces
                , ref LocationInfo loc)
            : base(spaces, ref loc) { }

        /// <summary>
        /// Structural equality: true only for another TdsWhitespace whose Text is equal by string
        /// ==; a null or a different comment type gives false.
        /// </summary>
        public override bool SEquals(IAst other)
        {
            var otherTextComment = other as TdsWhitespace;
            return otherTextComment != null
                && otherTextComment.Text == this.Text;
        }

        [ExcludeFromCodeCoverage]
        protected override int AstType { get { return TdsConstants.Whitespace; } }

        [ExcludeFromCodeCoverage]
        protected override int NodeIndex { get { return nodeIndex; } }

        /// <summary>
        /// Exported as ISerializerDelegate so that MEF composition picks it up; Key must stay
        /// unique among serializers and unchanged, or stored data can no longer be matched to this
        /// type.
        /// </summary>
        [Export(typeof(ISerializerDelegate))]
        private class Serializer : CustomComment.Serializer<TdsWhitespace>
        {
            const long uniqueKey = 639276723739527553;
            public override long Key { get { return uniqueKey; } }

            protected override TdsWhitespace CreateObject(SerializerContext ctx)
            {
                return new TdsWhitespace();
            }
        }
    }
}
