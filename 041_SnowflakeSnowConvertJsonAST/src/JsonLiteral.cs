/*
 * Literal nodes carry both raw text and a LiteralKind, and LiteralValue is the struct that builds
 * that pair from C# values. Conversions chain: a string, long or double becomes a LiteralValue,
 * and JsonEmit.Instance.Literal turns that into a JsonLiteral node. For strings the text is quoted
 * and escaped at the LiteralValue step, so the node's text already has its printed form.
 */
using System;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;
using System.Globalization;
using System.Text;

using Zenletia.Common;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;

namespace Snowflake.SnowConvert.Json.AST
{

    /// <summary>
    /// Represents all the literal values allowed in the Json specification. 
    /// </summary>
    /// 
    public class JsonLiteral : JsonAtom, IAtomWithKind<LiteralKind>, IUnfixedAtom
    {

        private ushort kind;

        private const long uniqueKey = 638309937926051410L;

        #region Virtuals

        [ExcludeFromCodeCoverage]
        protected override int AstType => JsonConstants.Literal;

        #endregion

        [ExcludeFromCodeCoverage]
        protected override int NodeIndex => nodeIndex;

        /// <summary>
        /// Stores the value exactly as passed, without the quoting and escaping that the
        /// LiteralValue string conversion applies.
        /// </summary>
        internal JsonLiteral(string value, LiteralKind kind, ref AtomMetadata md) :
            base(value, (int)kind, ref md)
        { }

        internal JsonLiteral(LiteralValue value, ref EmitMetadata md) :
            base(value.Text, (int)value.Kind, ref md)
        { }

        // To be used by the Serializer
        protected JsonLiteral() { }

        public static implicit operator JsonLiteral(LiteralValue value) =>
            JsonEmit.Instance.Literal(value);

        /// <summary>
        /// Goes through LiteralValue, so the string hi becomes a String literal whose text is hi
        /// wrapped in double quotes.
        /// </summary>
        public static implicit operator JsonLiteral(string value) => (LiteralValue)value;

        /// <summary>
        /// For example, 42 becomes a Number literal whose text is 42.
        /// </summary>
        public static implicit operator JsonLiteral(long value) => (LiteralValue)value;

        public static implicit operator JsonLiteral(double value) => (LiteralValue)value;

        [ExcludeFromCodeCoverage]
        public LiteralKind Kind { 
            get => (LiteralKind)kind;
        }

        [ExcludeFromCodeCoverage]
        protected override int IntKind => kind;

        [ExcludeFromCodeCoverage]
        protected override string SetKind(int value, bool getText)
        {
            // Returns null even when getText is true, because a literal's kind alone cannot
            // produce its text.
            kind = (ushort)value;
            return null;
        }

        [ExcludeFromCodeCoverage]
        public override bool SEquals(IAst other)
        {
            // Both kind and text must match, so the Number literal 1 and the String literal "1"
            // are not equal.
            return other is JsonLiteral jnode && jnode.kind == kind && jnode.Text == this.Text;
        }

        private static readonly int nodeIndex = Atom.GetNodeIndex();

        [Export(typeof(ISerializerDelegate))]
        protected class Serializer : Atom.Serializer<JsonLiteral>, ISerializerDelegate, IWellKnownDelegate
        {
            protected override JsonLiteral CreateObject(SerializerContext ctx) => new JsonLiteral();

            public override long Key => uniqueKey;
        }

    }

    /// <summary>
    /// Immutable text-and-kind pair whose constructor is private, so values come only from the
    /// implicit conversions below.
    /// </summary>
    public struct LiteralValue
    {
        public readonly string Text;
        public readonly LiteralKind Kind;

        private LiteralValue(string text, LiteralKind kind) => (Text, Kind) = (text, kind);

        /// <summary>
        /// The int, long, decimal and double conversions format with the invariant culture and all
        /// yield kind Number.
        /// </summary>
        public static implicit operator LiteralValue(int value) =>
            new LiteralValue(value.ToString(CultureInfo.InvariantCulture), LiteralKind.Number);

        public static implicit operator LiteralValue(uint value) =>
            new LiteralValue(value.ToString(), LiteralKind.Number);

        public static implicit operator LiteralValue(long value) =>
            new LiteralValue(value.ToString(CultureInfo.InvariantCulture), LiteralKind.Number);

        public static implicit operator LiteralValue(ulong value) =>
            new LiteralValue(value.ToString(), LiteralKind.Number);

        public static implicit operator LiteralValue(decimal value) =>
            new LiteralValue(value.ToString(CultureInfo.InvariantCulture), LiteralKind.Number);

        /// <summary>
        /// Uses the invariant culture's ToString, so 1.5 always comes out as "1.5".
        /// </summary>
        public static implicit operator LiteralValue(double value) =>
            new LiteralValue(value.ToString(CultureInfo.InvariantCulture), LiteralKind.Number);

        /// <summary>
        /// Wraps the value in double quotes, escaping characters as JSON requires;
        /// a null value throws.
        /// </summary>
        public static implicit operator LiteralValue(string value)
        {
            // Capacity covers the input plus two quotes; escape sequences can grow the builder
            // beyond it.
            var text = AppendEscaped(new StringBuilder(value.Length + 2)
                .Append('"'), value)
                .Append('"')
                .ToString();
            return new LiteralValue(text, LiteralKind.String);
        }

        private static StringBuilder AppendEscaped(StringBuilder sb, string value)
        {
            foreach (var c in value)
            {
                switch (c)
                {
                    case '"': sb.Append("\\\""); break;
                    case '\\': sb.Append("\\\\"); break;
                    case '\n': sb.Append("\\n"); break;
                    case '\r': sb.Append("\\r"); break;
                    case '\t': sb.Append("\\t"); break;
                    case '\b': sb.Append("\\b"); break;
                    case '\f': sb.Append("\\f"); break;
                    default:
                        if (c < ' ')
                            sb.Append("\\u").Append(((int)c).ToString("x4", CultureInfo.InvariantCulture));
                        else
                            sb.Append(c);
                        break;
                }
            }
            // Returning the builder lets the caller chain the closing quote.
            return sb;
        }
    }
}
