/*
 * Models a clause of two keywords, Segment and Creation, followed by an immediate-or-deferred
 * keyword, as an immutable syntax-tree node. The public constructors null-check all three members,
 * and slot access, Replace and serialization use them in that order. The nested Builder exposes
 * only the third keyword. It builds either a copy of an origin node or a fresh node from OraEmit,
 * adding the builder's comments.
 */
using System;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using Miberia.AnsiSql.AST;

namespace Miberia.Ora.Sql.Ast
{
    /// <summary>
    /// Use this node to create a <see cref="OraDeferredSegmentCreation"/> tree node. 
    /// </summary>
    public class OraDeferredSegmentCreation : OraClause
    {
        /// <summary>
        /// Validation runs inside the chained-call argument because no statement can come before
        /// the this(...) call. The conditional yields segment whenever MemberValidation returns
        /// instead of throwing.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal OraDeferredSegmentCreation(OraKeyword segment, OraKeyword creation, OraImmediateOrDeferredKeyword immediateOrDeffered)
            : this(MemberValidation(segment, creation, immediateOrDeffered) ? segment : null, creation, immediateOrDeffered, 0)
        {
        }

        /// <summary>
        /// The first null member is the one reported, checked in the order Segment, Creation,
        /// ImmediateOrDeffered.
        /// </summary>
        [ExcludeFromCodeCoverage]
        private static bool MemberValidation(OraKeyword segment, OraKeyword creation, OraImmediateOrDeferredKeyword immediateOrDeffered)
        {
             if (segment == null) throw new ArgumentNullException("Segment", "OraDeferredSegmentCreation must not contain null members.");
             if (creation == null) throw new ArgumentNullException("Creation", "OraDeferredSegmentCreation must not contain null members.");
             if (immediateOrDeffered == null) throw new ArgumentNullException("ImmediateOrDeffered", "OraDeferredSegmentCreation must not contain null members.");
            return true;
        }

        /// <summary>
        /// The int argument only separates this signature from the validating one. The members are
        /// stored unchecked, which is the path CreateObject in the serializer takes.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected OraDeferredSegmentCreation(OraKeyword segment, OraKeyword creation, OraImmediateOrDeferredKeyword immediateOrDeffered, int __filler)
            : base(0)
        {
                Segment = segment;
                Creation = creation;
                ImmediateOrDeffered = immediateOrDeffered;
        }

        [ExcludeFromCodeCoverage]
        internal OraDeferredSegmentCreation(OraKeyword segment, OraKeyword creation, OraImmediateOrDeferredKeyword immediateOrDeffered, ref LocationInfo locationInfo)
            : this(ref locationInfo, MemberValidation(segment, creation, immediateOrDeffered) ? segment : null, creation, immediateOrDeffered)
        {
        }

        [ExcludeFromCodeCoverage]
        protected OraDeferredSegmentCreation(ref LocationInfo locationInfo, OraKeyword segment, OraKeyword creation, OraImmediateOrDeferredKeyword immediateOrDeffered)
            : base(ref locationInfo, false)
        {
                Segment = segment;
                Creation = creation;
                ImmediateOrDeffered = immediateOrDeffered;
        }

        /// <summary>
        /// The error and text constructors leave all three members null.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected OraDeferredSegmentCreation(ref LocationInfo locationInfo, bool isError)
            : base(ref locationInfo, isError)
        {
        }

        [ExcludeFromCodeCoverage]
        protected internal OraDeferredSegmentCreation(Sequence<PlainAtom> text)
            : base(text)
        {
        }

        [ExcludeFromCodeCoverage]
        protected internal OraDeferredSegmentCreation(ref LocationInfo locationInfo)
            : base(ref locationInfo, true)
        {
        }

        [ExcludeFromCodeCoverage]
        protected OraDeferredSegmentCreation(PlainAtom node)
            : base(node)
        {
        }

        [ExcludeFromCodeCoverage]
        protected override int AstType
        {
            get { return OraConstants.DeferredSegmentCreation; }
        }

        /// <summary>
        /// Indices 0 to 2 return Segment, Creation and ImmediateOrDeffered, matching SlotCount. Any
        /// other index throws ArgumentException.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            switch (index)
            {
                case 0:
                    return slot.Fill(Segment);
                case 1:
                    return slot.Fill(Creation);
                case 2:
                    return slot.Fill(ImmediateOrDeffered);
                default:
                    throw new System.ArgumentException("Index out of bounds");
            }
        }

        [ExcludeFromCodeCoverage]
        protected override int SlotCount
        {
            get { return 3; }
        }

        [ExcludeFromCodeCoverage]
        public static Factory<OraDeferredSegmentCreation, Builder> Factory
        {
            get { return factory ?? (factory = new NodeFactory()); }
        }

        /// <summary>
        /// A null argument keeps the current ImmediateOrDeffered. Segment and Creation are reused
        /// from this node.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public OraDeferredSegmentCreation Copy(OraImmediateOrDeferredKeyword immediateOrDeffered = null, ICopyTrackerTokenSource trackerTokenSource = null)
        {
            var resultNode = OraEmit.Instance.CreateDeferredSegmentCreation(Segment, Creation, immediateOrDeffered == null ? ImmediateOrDeffered : immediateOrDeffered);
            TrackCopy(resultNode, trackerTokenSource);

            return resultNode;
        }

        /// <summary>
        /// Each child is mapped through the context in slot order, and a new clause is built from
        /// the results.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx)
        {
            return OraEmit.Instance.CreateDeferredSegmentCreation(ctx.Apply(Segment), ctx.Apply(Creation), ctx.Apply(ImmediateOrDeffered));
        }

        [ExcludeFromCodeCoverage]
        private class NodeFactory : Factory<OraDeferredSegmentCreation, Builder>
        {
            protected override OraDeferredSegmentCreation CreateErrorNode(ref LocationInfo location)
            {
                return new OraDeferredSegmentCreation(ref location);
            }

            protected override OraDeferredSegmentCreation CreateErrorNode(Sequence<PlainAtom> text)
            {
                return new OraDeferredSegmentCreation(text);
            }

            public override Builder CreateBuilder(OraDeferredSegmentCreation node)
            {
                return new OraDeferredSegmentCreation.Builder(node);
            }
        }

        public const string NodeName = "DeferredSegmentCreation";

        /// <summary>
        /// WriteChildren writes Segment, Creation and ImmediateOrDeffered, and CreateObject reads
        /// them back in the same left-to-right order, casting each to its declared type.
        /// </summary>
        [ExcludeFromCodeCoverage]
        [Export(typeof (ISerializerDelegate))]
        internal class Serializer : CompoundSerializer<OraDeferredSegmentCreation>
        {
            public override long Key 
            { 
                get { return OraDeferredSegmentCreation.uniqueKey; } 
            }

            protected override void WriteChildren(OraDeferredSegmentCreation node, SerializerContext ctx)
            {
                ctx.Write(node.Segment);
                ctx.Write(node.Creation);
                ctx.Write(node.ImmediateOrDeffered);
            }

            protected override OraDeferredSegmentCreation CreateObject(SerializerContext ctx)
            {
                return new OraDeferredSegmentCreation((OraKeyword)ctx.Read(), (OraKeyword)ctx.Read(), (OraImmediateOrDeferredKeyword)ctx.Read(), 0);
            }
        }

        private static NodeFactory factory;

        private const long uniqueKey = 639276723778362873;

        public readonly OraKeyword Segment;

        public readonly OraKeyword Creation;

        public readonly OraImmediateOrDeferredKeyword ImmediateOrDeffered;

        [ExcludeFromCodeCoverage]
        public class Builder : CompoundBuilder<OraDeferredSegmentCreation>
        {
            /// <summary>
            /// The field is assigned directly rather than through the property, so a fresh builder
            /// from an origin is not marked modified.
            /// </summary>
            public Builder(OraDeferredSegmentCreation origin = null) : base(origin)
            {
                if (origin != null)
                {
                    this.immediateOrDeffered = origin.ImmediateOrDeffered;
                }
            }

            public override int TypeId
            {
                get { return OraConstants.DeferredSegmentCreation; }
            }

            public OraImmediateOrDeferredKeyword ImmediateOrDeffered
            {
                get
                {
                    return this.immediateOrDeffered;
                }

                // Null is accepted only when an origin exists. BuildImpl passes the field to
                // Origin.Copy, where null means keep the origin's keyword. For example, a builder
                // on an origin set to null builds a copy with the original keyword.
                set
                {
                    if (Origin == null && value == null)
                    {
                        throw new System.ArgumentNullException("value", "ImmediateOrDeffered value can't be null.");
                    }
                    this.immediateOrDeffered = value;
                    SetModified();
                }
            }

            /// <summary>
            /// Without an origin, a never-set field reaches the emitter as null. Any
            /// ArgumentNullException raised there is rethrown as the missing-member exception.
            /// </summary>
            protected override OraDeferredSegmentCreation BuildImpl()
            {
                if (Origin != null)
                {
                    return Origin.Copy(immediateOrDeffered, CopyTrackerToken);
                }
            
                try
                {
                    return OraEmit.Instance.DeferredSegmentCreation(immediateOrDeffered, Comments);
                }
                catch (System.ArgumentNullException ex)
                {
                    throw GetMissingMemberException(ex);
                }
            }

            /// <summary>
            /// This is a plain field, unlike the Member used in other builders, so there is no
            /// child builder for this keyword.
            /// </summary>
            private OraImmediateOrDeferredKeyword immediateOrDeffered;
        }
   }
}
