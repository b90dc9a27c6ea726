/*
 * Represents a raw piece of template text as an atom whose content must not contain a backtick or
 * the two-character sequence that opens an interpolation. CreateFrom and the implicit string
 * conversion validate the text before asking JSEmit for the atom, and SEquals compares two atoms
 * by their text alone.
 */
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.JavaScript.AST;
using CA = System.ComponentModel.Composition;

namespace Zenletia.JavaScript.AST
{
    public class JSTemplateText : JSAtom, IUnfixedAtom
    {
        #region Inheritance

        protected override Atom.Flag Flags { get { return Atom.Flag.JSCodeFragment; } }

        #endregion Inheritance

        #region Constructors

        /// <summary>
        /// Parameterless constructor used only by the serializer's CreateObject.
        /// </summary>
        private JSTemplateText()
        {
        }

        internal
        JSTemplateText(string value, ref AtomMetadata md) : base(value, ref md)
        {
        }

        internal
        JSTemplateText(string value, ref EmitMetadata md) : base(value, ref md)
        {
        }

        #endregion Constructors

        #region Static members

        public static implicit operator JSTemplateText(string text)
        {
            return CreateFrom(text);
        }

        public static JSTemplateText CreateFrom(string text)
        {
            // Validation happens before the emitter is called, so rejected text never produces an
            // atom.
            ValidateText(text);
            return JSEmit.Instance.TemplateText(text, default(Comments));
        }

        public override bool SEquals(IAst other)
        {
            var txt = other as JSTemplateText;
            // Returns false for null or any non-template-text node; otherwise it compares only
            // Text, ignoring metadata.
            return txt != null && txt.Text == this.Text;
        }

        #endregion Static members

        #region Validations

        private static void ValidateText(string text)
        {
            // Text must not be null, since Length is read without a check; an empty string passes
            // because the loop never runs.
            var length = text.Length;

            for (int index = 0; index < length; index++)
            {
                if (text[index] == '`' || ValidateInterpolationStart(text, index))
                {
                    throw new System.ArgumentException(
                        string.Format("'{0}' is not a valid interpolation text", text));
                }
            }
        }

        private static bool ValidateInterpolationStart(string text, int index)
        {
            // The bound check keeps index + 1 in range: for "a$" the '$' at index 1 is last, so
            // the check stops there; for "a${b" indices 1 and 2 match and the text is rejected.
            return (index < text.Length -1)
                && text[index] == '$'
                && text[index + 1] == '{';
        }

        #endregion Validations

        [ExcludeFromCodeCoverage]
        protected override int AstType => JSConstants.TemplateText;

        [ExcludeFromCodeCoverage]
        protected override int NodeIndex => nodeIndex;

        /// <summary>
        /// Assigned once per type when the class is initialized and returned by NodeIndex.
        /// </summary>
        private static readonly int nodeIndex = Atom.GetNodeIndex();

        #region Serializer

        [CA::Export(typeof(ISerializerDelegate))]
        private class Serializer : Atom.Serializer<JSTemplateText>
        {
            protected override JSTemplateText CreateObject(SerializerContext ctx)
            {
                return new JSTemplateText();
            }

            public override long Key
            {
                get { return uniqueKey; }
            }
        }

        private const long uniqueKey = 637602156725274902L;

        #endregion Serializer
    }
}
