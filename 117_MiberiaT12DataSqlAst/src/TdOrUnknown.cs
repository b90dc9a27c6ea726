/*
 * Represents a syntax node made of two keywords, an Or keyword followed by an Unknown keyword, as
 * the other variant of TdOrUnknownCommaUnknown. Construction, slot access, copying, replacement,
 * serialization and building follow the same pattern as TdCommaUnknown. The validating
 * constructors reject null children before storing them, and the error constructors create
 * childless nodes. The nested NodeFactory, Serializer and Builder connect the node to factory
 * lookup, serialization and builder-based construction.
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
    public class TdOrUnknown : TdOrUnknownCommaUnknown
    {
        public readonly SqlKeyword Or;
        public readonly SqlKeyword Unknown;
        public new const string NodeName = "OrUnknown";

        private static NodeFactory factory;
        private const long uniqueKey = 639276723624221397;

        /// <summary>
        /// The validation call sits in the initializer so that it throws before any field is set.
        /// Because it returns true on success, the ternary always forwards or unchanged.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal TdOrUnknown(SqlKeyword or, SqlKeyword unknown) : this(MemberValidation(or, unknown) ? or : null, unknown, 0)
        {
        }

        /// <summary>
        /// Reports only the first null child found, testing Or before Unknown.
        /// </summary>
        [ExcludeFromCodeCoverage]
        private static bool MemberValidation(SqlKeyword or, SqlKeyword unknown)
        {
            var problematicMember = or == null ? "Or" : unknown == null ? "Unknown" : null;
            if (problematicMember != null)
            {
                throw new ArgumentNullException(problematicMember, "TdOrUnknown must not contain null members.");
            }
            return true;
        }

        /// <summary>
        /// The int parameter carries no value; it only gives this overload a signature distinct
        /// from the public two-argument constructor.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected TdOrUnknown(SqlKeyword or, SqlKeyword unknown, int __filler) : base(0)
        {
            this.Or = or;
            this.Unknown = unknown;
        }

        /// <summary>
        /// Same check as the plain validating constructor, but the location is passed to the base
        /// with the error flag set to false.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal TdOrUnknown(SqlKeyword or, SqlKeyword unknown, ref LocationInfo locationInfo) : this(ref locationInfo, MemberValidation(or, unknown) ? or : null, unknown)
        {
        }

        [ExcludeFromCodeCoverage]
        protected TdOrUnknown(ref LocationInfo locationInfo, SqlKeyword or, SqlKeyword unknown) : base(ref locationInfo, false)
        {
            this.Or = or;
            this.Unknown = unknown;
        }

        [ExcludeFromCodeCoverage]
        protected TdOrUnknown(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError)
        {
        }

        [ExcludeFromCodeCoverage]
        protected internal TdOrUnknown(Sequence<PlainAtom> text) : base(text)
        {
        }

        /// <summary>
        /// Creates an error node from a location, with Or and Unknown both left null.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal TdOrUnknown(ref LocationInfo locationInfo) : base(ref locationInfo, true)
        {
        }

        [ExcludeFromCodeCoverage]
        protected TdOrUnknown(PlainAtom node) : base(node)
        {
        }

        [ExcludeFromCodeCoverage]
        protected override int AstType => TdConstants.OrUnknown;

        /// <summary>
        /// Slot 0 is Or and slot 1 is Unknown, in the order of SlotCount's two slots. Other indices
        /// throw ArgumentException.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            if (index == 0)
            {
                return slot.Fill(Or);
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
        /// The assignment expression both caches a newly created NodeFactory and returns it; once
        /// the field is set, the cached instance is returned.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public new static Factory<TdOrUnknown, TdOrUnknown.Builder> Factory => factory = factory ?? new NodeFactory();

        /// <summary>
        /// The copy shares the original's child references, which are passed straight to TdEmit,
        /// and TrackCopy then links it to the original.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public new TdOrUnknown Copy(ICopyTrackerTokenSource trackerTokenSource = null)
        {
            var copy = TdEmit.Instance.CreateOrUnknown(this.Or, this.Unknown);
            this.TrackCopy(copy, trackerTokenSource);
            return copy;
        }

        /// <summary>
        /// Each child is mapped through ctx.Apply, Or first, and a new node is built from the
        /// results.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx) => TdEmit.Instance.CreateOrUnknown(ctx.Apply(this.Or), ctx.Apply(this.Unknown));

        [ExcludeFromCodeCoverage]
        private class NodeFactory : Factory<TdOrUnknown, TdOrUnknown.Builder>
        {
            protected override TdOrUnknown CreateErrorNode(ref LocationInfo location) => new TdOrUnknown(ref location);

            protected override TdOrUnknown CreateErrorNode(Sequence<PlainAtom> text) => new TdOrUnknown(text);

            public override TdOrUnknown.Builder CreateBuilder(TdOrUnknown node) => new TdOrUnknown.Builder(node);
        }

        [ExcludeFromCodeCoverage]
        [Export(typeof(ISerializerDelegate))]
        internal class Serializer : CompoundSerializer<TdOrUnknown>
        {
            /// <summary>
            /// The key links this serializer to TdOrUnknown; it differs from TdCommaUnknown's key.
            /// </summary>
            public override long Key => TdOrUnknown.uniqueKey;

            protected override void WriteChildren(TdOrUnknown node, SerializerContext ctx)
            {
                ctx.Write(node.Or);
                ctx.Write(node.Unknown);
            }

            protected override TdOrUnknown CreateObject(SerializerContext ctx)
            {
                // Reads must mirror WriteChildren, with Or first and then Unknown. Left-to-right
                // argument evaluation keeps that order, and the filler constructor skips null
                // validation.
                return new TdOrUnknown((SqlKeyword)ctx.Read(), (SqlKeyword)ctx.Read(), 0);
            }
        }

        [ExcludeFromCodeCoverage]
        public new class Builder : CompoundBuilder<TdOrUnknown>
        {
            public Builder(TdOrUnknown origin = null) : base(origin)
            {
            }

            public override int TypeId => TdConstants.OrUnknown;

            /// <summary>
            /// Copies Origin when one is set. Otherwise it builds from the comments through TdEmit
            /// and converts an ArgumentNullException for a missing member with
            /// GetMissingMemberException.
            /// </summary>
            protected override TdOrUnknown BuildImpl()
            {
                if (this.Origin != null)
                {
                    return this.Origin.Copy(this.CopyTrackerToken);
                }
                try
                {
                    return TdEmit.Instance.OrUnknown(this.Comments);
                }
                catch (ArgumentNullException e)
                {
                    throw GetMissingMemberException(e);
                }
            }
        }

    }
}
