/*
 * Immutable format attribute node with two children, a Format keyword and a QuotedString literal.
 * The internal constructors validate both children and then chain to protected constructors that
 * store the fields; the serializer uses the filler constructor, which skips validation. Slots 0
 * and 1 expose Format and then QuotedString to tree code, and Replace rebuilds both through the
 * replacer context. Copy keeps Format and optionally substitutes the string. NodeFactory supplies
 * error nodes and builders, and the exported Serializer writes and reads the two children in the
 * same order.
 */
namespace Miberia.T12Data.Sql.Ast
{
    using Miberia.AnsiSql.AST;
    using System;
    using System.ComponentModel.Composition;
    using Zenletia.Common.AST;
    using System.Diagnostics.CodeAnalysis;
    using Zenletia.Common.Tools;
    using Zenletia.Common.Serialization;

    public partial class TdFormatDataTypeAttribute : TdDataTypeAttribute, ISqlColumnFormatOption
    {
        public readonly SqlKeyword Format;
        public readonly SqlLiteral QuotedString;

        public const string NodeName = "FormatDataTypeAttribute";

        private static NodeFactory factory;

        /// <summary>
        /// Returned as the serializer's Key to tag this node kind in serialized data.
        /// </summary>
        private const long uniqueKey = 639276723623549604L;

        [ExcludeFromCodeCoverage]
        internal TdFormatDataTypeAttribute(
          SqlKeyword format,
          SqlLiteral quotedString) :
              this(MemberValidation(format, quotedString)
                  ? format
                  : null, quotedString,
              0)
        {
        }

        [ExcludeFromCodeCoverage]
        private static bool MemberValidation(SqlKeyword format, SqlLiteral quotedString)
        {
            // The first null member is the one reported. With both members null, the exception
            // names "Format" and the null string goes unmentioned.
            var message =
                format == null
                    ? "Format"
                    : quotedString == null
                        ? "QuotedString"
                        : null;

            if (message != null)
            {
                throw new System.ArgumentNullException(message,
                    "TdFormatDataTypeAttribute must not contain null members.");
            }

            return true;
        }

        /// <summary>
        /// The filler argument only sets this overload apart; it assigns both fields with no null
        /// check.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected TdFormatDataTypeAttribute(
            SqlKeyword format,
            SqlLiteral quotedString,
            int __filler) : base(0)
        {
            Format = format;
            QuotedString = quotedString;
        }

        [ExcludeFromCodeCoverage]
        internal TdFormatDataTypeAttribute(
            SqlKeyword format,
            SqlLiteral quotedString,
                ref Zenletia.Common.AST.LocationInfo locationInfo) :
                    this(ref locationInfo,
                        MemberValidation(format, quotedString)
                            ? format
                            : null, quotedString)
        {
        }

        [ExcludeFromCodeCoverage]
        protected TdFormatDataTypeAttribute(
            ref LocationInfo locationInfo,
            SqlKeyword format,
            SqlLiteral quotedString) :
                                base(locationInfo: ref locationInfo, false)

        {
            Format = format;
            QuotedString = quotedString;
        }

        [ExcludeFromCodeCoverage]
        protected TdFormatDataTypeAttribute(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError)
        {
        }

        [ExcludeFromCodeCoverage]
        protected internal TdFormatDataTypeAttribute(Sequence<PlainAtom> text) : base(text)
        {
        }

        /// <summary>
        /// The error-node form for a location: true is passed as the error flag and both fields
        /// stay null.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal TdFormatDataTypeAttribute(
            ref LocationInfo locationInfo) :
                base(locationInfo: ref locationInfo, true)
        {
        }

        [ExcludeFromCodeCoverage]
        protected TdFormatDataTypeAttribute(
            PlainAtom node) :
                base(node: node)
        {
        }

        [ExcludeFromCodeCoverage]
        protected override int AstType => TdConstants.FormatDataTypeAttribute;

        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            // The slot order, Format then QuotedString, must agree with SlotCount of 2; any other
            // index throws.
            if (index == 0)
            {
                return slot.Fill(this.Format);
            }

            if (index == 1)
            {
                return slot.Fill(this.QuotedString);
            }

            throw new ArgumentException("Index out of bounds");
        }

        [ExcludeFromCodeCoverage]
        protected override int SlotCount => 2;

        [ExcludeFromCodeCoverage]
        public static Factory<TdFormatDataTypeAttribute, TdFormatDataTypeAttribute.Builder> Factory =>
            factory ?? (factory = new NodeFactory());

        [ExcludeFromCodeCoverage]
        public TdFormatDataTypeAttribute Copy(
                SqlLiteral quotedString = null,
                ICopyTrackerTokenSource trackerTokenSource = null)
        {
            // Format is always carried over. A null string argument keeps the current one, so Copy
            // cannot clear the literal. TrackCopy links the copy to this node through the token
            // source.
            var node = TdEmit.Instance.CreateFormatDataTypeAttribute(
this.Format, quotedString != null ? quotedString : this.QuotedString
);
            this.TrackCopy(node, trackerTokenSource);
            return node;
        }

        [ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx)
        {
            // Each child goes through the replacer context separately, and a new node is always
            // emitted from the results.
            return TdEmit.Instance.CreateFormatDataTypeAttribute(
                ctx.Apply(Format),
                ctx.Apply(QuotedString));
        }

        [ExcludeFromCodeCoverage]
        private sealed class NodeFactory : Factory<TdFormatDataTypeAttribute, TdFormatDataTypeAttribute.Builder>
        {
            /// <summary>
            /// Error nodes come either from a location alone or from raw text, and neither has
            /// Format or QuotedString set.
            /// </summary>
            protected override TdFormatDataTypeAttribute CreateErrorNode(
                ref LocationInfo location) => new TdFormatDataTypeAttribute(ref location);

            protected override TdFormatDataTypeAttribute CreateErrorNode(
                Sequence<PlainAtom> text) => new TdFormatDataTypeAttribute(text);

            public override Builder CreateBuilder(TdFormatDataTypeAttribute node) => new Builder(node);
        }


        [ExcludeFromCodeCoverage]
        [Export(typeof(ISerializerDelegate))]
        internal class Serializer : CompoundSerializer<TdFormatDataTypeAttribute>
        {
            public override long Key => uniqueKey;

            protected override void WriteChildren(TdFormatDataTypeAttribute node, SerializerContext ctx)
            {
                // The write order must match CreateObject below, where the named arguments are
                // evaluated in the order written: Format is read first, then QuotedString.
                ctx.Write(node.Format);
                ctx.Write(node.QuotedString);
            }

            protected override TdFormatDataTypeAttribute CreateObject(SerializerContext ctx)
            {
                return new TdFormatDataTypeAttribute(
                    format: (SqlKeyword)ctx.Read(),
                    quotedString: (SqlLiteral)ctx.Read(),
                    __filler: 0);
            }
        }
    }
}
