/*
 * Represents a syntax node made of a comma punctuator followed by a keyword, as one variant of
 * TdOrUnknownCommaUnknown. The validating constructors check both children and then chain to
 * protected constructors that only store them. The error constructors build nodes without children
 * from a location or from raw text. Traversal reads the two children through GetSlot, while Copy
 * and Replace rebuild the node through TdEmit, and the nested Serializer and Builder round-trip
 * it.
 */
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using Miberia.AnsiSql.AST;
using System;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;

namespace Miberia.T12Data.Sql.Ast
{
    public class TdCommaUnknown : TdOrUnknownCommaUnknown
    {
        public readonly SqlPunctuator Comma;
        public readonly SqlKeyword Unknown;
        public new const string NodeName = "CommaUnknown";

        private static NodeFactory factory;
        private const long uniqueKey = 639276723624222326;

        /// <summary>
        /// MemberValidation runs inside the constructor initializer because no statement can
        /// execute before the chained this(...) call. The ternary therefore always yields comma,
        /// since the method either returns true or throws.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal TdCommaUnknown(SqlPunctuator comma, SqlKeyword unknown) : this(MemberValidation(comma, unknown) ? comma : null, unknown, 0)
        {
        }

        /// <summary>
        /// Checks Comma before Unknown, so when both are null the exception names "Comma".
        /// </summary>
        [ExcludeFromCodeCoverage]
        private static bool MemberValidation(SqlPunctuator comma, SqlKeyword unknown)
        {
            var problematicMember = comma == null ? "Comma" : unknown == null ? "Unknown" : null;
            if (problematicMember != null)
            {
                throw new ArgumentNullException(problematicMember, "TdCommaUnknown must not contain null members.");
            }
            return true;
        }

        /// <summary>
        /// The unused int parameter only separates this overload from the validating two-argument
        /// one, which lets the serializer create nodes without validation.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected TdCommaUnknown(SqlPunctuator comma, SqlKeyword unknown, int __filler) : base(0)
        {
            this.Comma = comma;
            this.Unknown = unknown;
        }

        [ExcludeFromCodeCoverage]
        internal TdCommaUnknown(SqlPunctuator comma, SqlKeyword unknown, ref LocationInfo locationInfo) : this(ref locationInfo, MemberValidation(comma, unknown) ? comma : null, unknown)
        {
        }

        [ExcludeFromCodeCoverage]
        protected TdCommaUnknown(ref LocationInfo locationInfo, SqlPunctuator comma, SqlKeyword unknown) : base(ref locationInfo, false)
        {
            this.Comma = comma;
            this.Unknown = unknown;
        }

        [ExcludeFromCodeCoverage]
        protected TdCommaUnknown(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError)
        {
        }

        [ExcludeFromCodeCoverage]
        protected internal TdCommaUnknown(Sequence<PlainAtom> text) : base(text)
        {
        }

        /// <summary>
        /// NodeFactory uses this to make error nodes: it passes true as the base error flag and
        /// leaves both children null.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal TdCommaUnknown(ref LocationInfo locationInfo) : base(ref locationInfo, true)
        {
        }

        [ExcludeFromCodeCoverage]
        protected TdCommaUnknown(PlainAtom node) : base(node)
        {
        }

        [ExcludeFromCodeCoverage]
        protected override int AstType => TdConstants.CommaUnknown;

        /// <summary>
        /// Index 0 gives Comma and index 1 gives Unknown, which matches SlotCount of 2. Any other
        /// index, including a negative one, throws ArgumentException.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            if (index == 0)
            {
                return slot.Fill(Comma);
            }
            if (index == 1)
            {
                return slot.Fill(Unknown);
            }
            throw new ArgumentException("Index out of bounds");
        }

        [ExcludeFromCodeCoverage]
        protected override int SlotCount => 2;

        /// <summary>
        /// Creates the NodeFactory on first access and keeps it in the static field, so later
        /// accesses return that same instance.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public new static Factory<TdCommaUnknown, TdCommaUnknown.Builder> Factory => factory = factory ?? new NodeFactory();

        /// <summary>
        /// Builds a new node from the same child references through TdEmit, then registers it with
        /// TrackCopy using the optional token source.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public new TdCommaUnknown Copy(ICopyTrackerTokenSource trackerTokenSource = null)
        {
            var copy = TdEmit.Instance.CreateCommaUnknown(this.Comma, this.Unknown);
            this.TrackCopy(copy, trackerTokenSource);
            return copy;
        }

        /// <summary>
        /// Passes each child through the replacer context and builds a fresh node from the returned
        /// values.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx) => TdEmit.Instance.CreateCommaUnknown(ctx.Apply(this.Comma), ctx.Apply(this.Unknown));

        [ExcludeFromCodeCoverage]
        private class NodeFactory : Factory<TdCommaUnknown, TdCommaUnknown.Builder>
        {
            protected override TdCommaUnknown CreateErrorNode(ref LocationInfo location) => new TdCommaUnknown(ref location);

            protected override TdCommaUnknown CreateErrorNode(Sequence<PlainAtom> text) => new TdCommaUnknown(text);

            public override TdCommaUnknown.Builder CreateBuilder(TdCommaUnknown node) => new TdCommaUnknown.Builder(node);
        }

        [ExcludeFromCodeCoverage]
        [Export(typeof(ISerializerDelegate))]
        internal class Serializer : CompoundSerializer<TdCommaUnknown>
        {
            /// <summary>
            /// Returns this type's fixed uniqueKey as its serializer key; TdOrUnknown returns a
            /// different value.
            /// </summary>
            public override long Key => TdCommaUnknown.uniqueKey;

            protected override void WriteChildren(TdCommaUnknown node, SerializerContext ctx)
            {
                ctx.Write(node.Comma);
                ctx.Write(node.Unknown);
            }

            protected override TdCommaUnknown CreateObject(SerializerContext ctx)
            {
                // C# evaluates arguments left to right, so the first Read yields Comma, matching
                // the order in WriteChildren. The filler overload means children read back are not
                // checked for null.
                return new TdCommaUnknown((SqlPunctuator)ctx.Read(), (SqlKeyword)ctx.Read(), 0);
            }
        }

        [ExcludeFromCodeCoverage]
        public new class Builder : CompoundBuilder<TdCommaUnknown>
        {
            public Builder(TdCommaUnknown origin = null) : base(origin)
            {
            }

            public override int TypeId => TdConstants.CommaUnknown;

            /// <summary>
            /// With an Origin, the builder copies it and passes along its tracker token. Otherwise
            /// it builds through TdEmit from the collected comments, and any ArgumentNullException
            /// is rethrown as the exception from GetMissingMemberException.
            /// </summary>
            protected override TdCommaUnknown BuildImpl()
            {
                if (this.Origin != null)
                {
                    return this.Origin.Copy(this.CopyTrackerToken);
                }
                try
                {
                    return TdEmit.Instance.CommaUnknown(this.Comments);
                }
                catch (ArgumentNullException e)
                {
                    throw GetMissingMemberException(e);
                }
            }
        }

    }
}
