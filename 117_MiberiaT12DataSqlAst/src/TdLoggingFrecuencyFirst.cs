/*
 * Represents a logging-frequency variant that holds one keyword, First. Validated constructors
 * reject a null keyword, and error constructors leave First null. Generic traversal sees First as
 * slot 0, and Copy and Replace rebuild the node through TdEmit.Instance. A nested serializer,
 * exported as an ISerializerDelegate, writes and reads the keyword under a fixed key. The nested
 * Builder either copies an origin node or asks TdEmit for a new one.
 */
namespace Miberia.T12Data.Sql.Ast
{
    using System.Diagnostics.CodeAnalysis;
    using System;
    using Zenletia.Common.AST;
    using Zenletia.Common.Tools;
    using System.ComponentModel.Composition;
    using Zenletia.Common.Serialization;

    public class TdLoggingFrecuencyFirst : TdLoggingFrecuency
    {
        /// <summary>
        /// Only the two non-error constructors assign this field; the error constructors leave it
        /// null.
        /// </summary>
        public readonly global::Miberia.AnsiSql.AST.SqlKeyword First;
        public const string NodeName = "LoggingFrecuencyFirst";
        private static NodeFactory factory;
        private const long uniqueKey = 639276723623765921L;

        /// <summary>
        /// MemberValidation runs inside the constructor initializer, so a null keyword throws
        /// ArgumentNullException before the base constructor runs. On success the ternary always
        /// yields first.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal TdLoggingFrecuencyFirst(global::Miberia.AnsiSql.AST.SqlKeyword first) : this(MemberValidation(first) ? first : null, 0) { }

        /// <summary>
        /// Returns true or throws, never false; the exception's parameter name is "First".
        /// </summary>
        [ExcludeFromCodeCoverage]
        private static bool MemberValidation(global::Miberia.AnsiSql.AST.SqlKeyword first)
        {
            string missing = first is null ? "First" : null;
            if (missing != null)
            {
                throw new ArgumentNullException(missing, "TdLoggingFrecuencyFirst must not contain null members.");
            }
            return true;
        }

        /// <summary>
        /// Unvalidated form, reached after MemberValidation and from Serializer.CreateObject;
        /// __filler only tells the signatures apart.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected TdLoggingFrecuencyFirst(global::Miberia.AnsiSql.AST.SqlKeyword first, int __filler) : base(0)
        {
            First = first;
        }
        [ExcludeFromCodeCoverage]
        internal TdLoggingFrecuencyFirst(global::Miberia.AnsiSql.AST.SqlKeyword first, ref LocationInfo locationInfo) : this(ref locationInfo, MemberValidation(first) ? first : null) { }
        [ExcludeFromCodeCoverage]
        protected TdLoggingFrecuencyFirst(ref LocationInfo locationInfo, global::Miberia.AnsiSql.AST.SqlKeyword first) : base(ref locationInfo, false)
        {
            First = first;
        }
        [ExcludeFromCodeCoverage]
        protected TdLoggingFrecuencyFirst(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError) { }
        [ExcludeFromCodeCoverage]
        protected internal TdLoggingFrecuencyFirst(Sequence<PlainAtom> text) : base(text) { }
        /// <summary>
        /// Error form: isError is true and First stays null. NodeFactory uses it for location-based
        /// error nodes.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal TdLoggingFrecuencyFirst(ref LocationInfo locationInfo) : base(ref locationInfo, true) { }
        [ExcludeFromCodeCoverage]
        protected TdLoggingFrecuencyFirst(PlainAtom node) : base(node) { }

        [ExcludeFromCodeCoverage]
        protected override int AstType => TdConstants.LoggingFrecuencyFirst;

        /// <summary>
        /// Only index 0 is valid, which matches SlotCount of 1; any other index throws
        /// ArgumentException.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            if (index == 0)
            {
                return slot.Fill((Atom)First);
            }
            throw new ArgumentException("Index out of bounds");
        }

        [ExcludeFromCodeCoverage]
        protected override int SlotCount => 1;

        [ExcludeFromCodeCoverage]
        public static Zenletia.Common.AST.Factory<TdLoggingFrecuencyFirst, Builder> Factory => factory ??= new NodeFactory();

        [ExcludeFromCodeCoverage]
        public TdLoggingFrecuencyFirst Copy(ICopyTrackerTokenSource trackerTokenSource = null)
        {
            // Passes the same First reference to TdEmit.Instance, then TrackCopy records the copy
            // against the optional token source.
            TdLoggingFrecuencyFirst copy = TdEmit.Instance.CreateLoggingFrecuencyFirst(First);
            TrackCopy(copy, trackerTokenSource);
            return copy;
        }

        /// <summary>
        /// Builds a new node around whatever ctx.Apply yields for First, because the readonly field
        /// cannot be changed in place.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx)
        {
            return TdEmit.Instance.CreateLoggingFrecuencyFirst(ctx.Apply<global::Miberia.AnsiSql.AST.SqlKeyword>(First));
        }

        [ExcludeFromCodeCoverage]
        private class NodeFactory : Zenletia.Common.AST.Factory<TdLoggingFrecuencyFirst, Builder>
        {
            protected override TdLoggingFrecuencyFirst CreateErrorNode(ref LocationInfo location)
            {
                return new TdLoggingFrecuencyFirst(ref location);
            }
            protected override TdLoggingFrecuencyFirst CreateErrorNode(Sequence<PlainAtom> text)
            {
                return new TdLoggingFrecuencyFirst(text);
            }
            public override Builder CreateBuilder(TdLoggingFrecuencyFirst node)
            {
                return new Builder(node);
            }
        }

        [ExcludeFromCodeCoverage]
        [Export(typeof(ISerializerDelegate))]
        internal class Serializer : Compound.CompoundSerializer<TdLoggingFrecuencyFirst>
        {
            public override long Key => TdLoggingFrecuencyFirst.uniqueKey;
            /// <summary>
            /// The one write here pairs with the one ctx.Read in CreateObject, so the two must stay
            /// in the same order.
            /// </summary>
            protected override void WriteChildren(TdLoggingFrecuencyFirst node, SerializerContext ctx)
            {
                ctx.Write(node.First);
            }
            protected override TdLoggingFrecuencyFirst CreateObject(SerializerContext ctx)
            {
                // This goes through the filler constructor, so a null value read back is stored
                // without validation.
                return new TdLoggingFrecuencyFirst((global::Miberia.AnsiSql.AST.SqlKeyword)ctx.Read(),
                0);
            }
        }

        [ExcludeFromCodeCoverage]
        public class Builder : CompoundBuilder<TdLoggingFrecuencyFirst>
        {
            public Builder(TdLoggingFrecuencyFirst origin = null) : base(origin) { }

            public override int TypeId => TdConstants.LoggingFrecuencyFirst;

            protected override TdLoggingFrecuencyFirst BuildImpl()
            {
                // An origin node is copied with CopyTrackerToken. Otherwise
                // TdEmit.Instance.LoggingFrecuencyFirst builds the node from Comments, and any
                // ArgumentNullException it throws is rethrown through GetMissingMemberException.
                if (Origin is not null)
                {
                    return Origin.Copy(CopyTrackerToken);
                }
                try
                {
                    return TdEmit.Instance.LoggingFrecuencyFirst(Comments);
                }
                catch (ArgumentNullException e)
                {
                    throw GetMissingMemberException(e);
                }
            }
        }
    }
}
