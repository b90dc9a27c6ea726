/*
 * Represents a syntax tree node made of an Id identifier followed by an At punctuator, with
 * construction, slot, copy, rewrite, serialization and builder support. Constructors that take
 * members check that both are non-null, testing Id first, and then store them; error-node
 * constructors leave them null. GetSlot, WriteChildren and CreateObject all use the order Id then
 * At. The nested Builder edits only Id, and it produces a node either by copying an origin node or
 * by having SclEmit.Instance emit a new one.
 */
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;
using System.Collections.Immutable;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;

namespace Snowflake.SnowConvert.Scala.AST
{
    public class SclIdAt : SclCompound
    {
        public readonly SclIdent Id;
        public readonly SclPunctuator At;
        public new const string NodeName = "IdAt";

        static Factory<SclIdAt, Builder> factory = null;
        /// <summary>
        /// Serves as the serializer Key for this node type.
        /// </summary>
        const long uniqueKey = 637667362646266573L;

        /// <summary>
        /// The validation call inside the conditional either passes or throws, so id is always
        /// forwarded once the check succeeds.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal SclIdAt(SclIdent id, SclPunctuator at)
            : this(MemberValidation(id, at) ? id : null, at, 0)
        {
        }

        /// <summary>
        /// Id is checked before At, so (null, null) reports Id.
        /// </summary>
        [ExcludeFromCodeCoverage]
        static bool MemberValidation(SclIdent id, SclPunctuator at)
        {
            string nullParam = id == null ? "Id" : at == null ? "At" : null;
            if (nullParam != null)
                throw new System.ArgumentNullException(nullParam, "SclIdAt must not contain null members.");
            return true;
        }

        /// <summary>
        /// The int only sets this overload apart. Members are stored unchecked, and the serializer
        /// uses this path.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected SclIdAt(SclIdent id, SclPunctuator at, int __filler)
            : base(0)
        {
            Id = id;
            At = at;
        }

        [ExcludeFromCodeCoverage]
        internal SclIdAt(SclIdent id, SclPunctuator at, ref LocationInfo locationInfo)
            : this(ref locationInfo, MemberValidation(id, at) ? id : null, at)
        {
        }

        [ExcludeFromCodeCoverage]
        protected SclIdAt(ref LocationInfo locationInfo, SclIdent id, SclPunctuator at)
            : base(ref locationInfo, false)
        {
            Id = id;
            At = at;
        }

        /// <summary>
        /// Error-node path; Id and At stay null.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected SclIdAt(ref LocationInfo locationInfo, bool isError)
            : base(ref locationInfo, isError)
        {
        }

        [ExcludeFromCodeCoverage]
        protected internal SclIdAt(Sequence<PlainAtom> text)
            : base(text)
        {
        }

        [ExcludeFromCodeCoverage]
        protected internal SclIdAt(ref LocationInfo locationInfo)
            : base(ref locationInfo, true)
        {
        }

        [ExcludeFromCodeCoverage]
        protected SclIdAt(PlainAtom node)
            : base(node)
        {
        }

        [ExcludeFromCodeCoverage]
        protected override int AstType => SclConstants.IdAt;

        /// <summary>
        /// Index 0 is Id and index 1 is At; any other index throws.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            if (index == 0)
                return slot.Fill(Id);
            if (index == 1)
                return slot.Fill(At);
            throw new System.ArgumentException("Index out of bounds");
        }

        [ExcludeFromCodeCoverage]
        protected override int SlotCount => 2;

        [ExcludeFromCodeCoverage]
        public new static Factory<SclIdAt, Builder> Factory => factory ?? (factory = new Factory144());

        /// <summary>
        /// At is always kept, and a null id keeps the current Id. For example, Copy() yields a node
        /// with the same Id and At, registered through TrackCopy.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public SclIdAt Copy(SclIdent id = null, ICopyTrackerTokenSource trackerTokenSource = null)
        {
            SclIdAt copy = SclEmit.Instance.CreateIdAt(id ?? Id, At);
            TrackCopy(copy, trackerTokenSource);
            return copy;
        }

        /// <summary>
        /// The context rewrites both children, and the results form a new node.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx)
        {
            return SclEmit.Instance.CreateIdAt(ctx.Apply(Id), ctx.Apply(At));
        }

        [ExcludeFromCodeCoverage]
        class Factory144 : Factory<SclIdAt, Builder>
        {
            protected override SclIdAt CreateErrorNode(ref LocationInfo location)
            {
                return new SclIdAt(ref location);
            }

            protected override SclIdAt CreateErrorNode(Sequence<PlainAtom> text)
            {
                return new SclIdAt(text);
            }

            public override Builder CreateBuilder(SclIdAt node)
            {
                return new Builder(node);
            }
        }

        [ExcludeFromCodeCoverage]
        [Export(typeof(ISerializerDelegate))]
        internal class Serializer : CompoundSerializer<SclIdAt>
        {
            public override long Key => uniqueKey;

            protected override void WriteChildren(SclIdAt node, SerializerContext ctx)
            {
                ctx.Write(node.Id);
                ctx.Write(node.At);
            }

            protected override SclIdAt CreateObject(SerializerContext ctx)
            {
                // Arguments are evaluated left to right, so the reads match the Id-then-At write
                // order.
                return new SclIdAt((SclIdent)ctx.Read(), (SclPunctuator)ctx.Read(), 0);
            }
        }

        [ExcludeFromCodeCoverage]
        public new class Builder : CompoundBuilder<SclIdAt>
        {
            /// <summary>
            /// A plain field instead of a tracked member, so the Id setter marks the builder
            /// modified itself.
            /// </summary>
            SclIdent id;

            public Builder(SclIdAt origin = null)
                : base(origin)
            {
                if (origin != null)
                {
                    id = origin.Id;
                }
            }

            public override int TypeId => SclConstants.IdAt;

            public SclIdent Id
            {
                get
                {
                    return id;
                }

                set
                {
                    // Null is refused only when there is no origin. With an origin, a null id is
                    // accepted, and Copy in BuildImpl then falls back to the origin's Id.
                    if (Origin == null && value == null)
                        throw new System.ArgumentNullException(nameof(value), "Id value can't be null.");
                    id = value;
                    SetModified();
                }
            }

            protected override SclIdAt BuildImpl()
            {
                // Copying keeps the origin's At and applies copy tracking.
                if (Origin != null)
                    return Origin.Copy(id, CopyTrackerToken);
                try
                {
                    // Without an origin, the emitter receives the id and the collected Comments;
                    // At is not a builder member.
                    return SclEmit.Instance.IdAt(id, Comments);
                }
                catch (System.ArgumentNullException ex)
                {
                    // An ArgumentNullException from the emit call becomes the builder's
                    // missing-member exception.
                    throw GetMissingMemberException(ex);
                }
            }
        }
    }
}
