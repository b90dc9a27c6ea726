/*
 * Represents the organization form of a physical-property start as a syntax node. Its base type
 * carries an optional deferred-segment child, and it adds an OraKeyword and an organization body.
 * The validating constructors require the keyword and the body but accept an empty segment, which
 * they hand to the base. Children are exposed through three ordered slots, rebuilt by Copy and
 * Replace through OraEmit, and serialized as segment, keyword, body. The nested Builder keeps the
 * segment and body as members that can hold a value or a sub-builder.
 */
using Zenletia.Common.AST;
using Zenletia.Common.Tools;
using Zenletia.Common.Serialization;
using System.Diagnostics.CodeAnalysis;
using System;
using System.ComponentModel.Composition;

namespace Miberia.Ora.Sql.Ast
{
    [SuppressMessage("Microsoft.Maintainability", "CA1506:AvoidExcessiveClassCoupling")]
    [SuppressMessage("Microsoft.Maintainability", "CA1502:AvoidExcessiveComplexity")]
    [SuppressMessage("Microsoft.Naming", "CA1720:IdentifiersShouldNotContainTypeNames")]
    [SuppressMessage("Microsoft.Maintainability", "CA1506:AvoidExcessiveClassCoupling")]
    [SuppressMessage("Microsoft.Maintainability", "CA1502:AvoidExcessiveComplexity")]
    [SuppressMessage("Microsoft.Naming", "CA1720:IdentifiersShouldNotContainTypeNames")]
    [SuppressMessage("Microsoft.Naming", "CA1716:IdentifiersShouldNotMatchKeywords", MessageId = "Object")]
    [SuppressMessage("Microsoft.Reliability", "CA2002")]
    [SuppressMessage("Microsoft.Reliability", "CA2001")]
    [SuppressMessage("Microsoft.Naming", "CA1707:IdentifiersShouldNotContainUnderscores")]
    public class OraOrganizationPhysicalPropertyStart : OraDeferredSegmentPhysicalPropertyStart
    {
        /// <summary>
        /// Only the storing constructors set this. The builder has no member for it, and Copy
        /// always reuses the current keyword.
        /// </summary>
        public readonly OraKeyword Organization;
        public readonly OraPhysicalPropertyOrganizationBody OrganizationBody;

        public const string NodeName = "OrganizationPhysicalPropertyStart";

        #region Validations

        [ExcludeFromCodeCoverage]
        static bool MemberValidation(OraKeyword organization, OraPhysicalPropertyOrganizationBody organizationBody)
        {
            String errName = null;
            if (organization == null) errName = "Organization";
            else if (organizationBody == null) errName = "OrganizationBody";
            if (errName != null) throw new ArgumentNullException(errName, "OraOrganizationPhysicalPropertyStart must not contain null members.");
            return true;
        }

        #endregion

        #region Protected Constructors

        [ExcludeFromCodeCoverage]
        internal OraOrganizationPhysicalPropertyStart(Option<OraDeferredSegmentCreation> deferredSegment, OraKeyword organization, OraPhysicalPropertyOrganizationBody organizationBody) : this(MemberValidation(organization, organizationBody) ? deferredSegment : default, organization, organizationBody, 0) { }

        [ExcludeFromCodeCoverage]
        internal OraOrganizationPhysicalPropertyStart(Option<OraDeferredSegmentCreation> deferredSegment, OraKeyword organization, OraPhysicalPropertyOrganizationBody organizationBody, ref LocationInfo locationInfo) : this(ref locationInfo, MemberValidation(organization, organizationBody) ? deferredSegment : default, organization, organizationBody) { }

        [ExcludeFromCodeCoverage]
        protected OraOrganizationPhysicalPropertyStart(Option<OraDeferredSegmentCreation> deferredSegment, OraKeyword organization, OraPhysicalPropertyOrganizationBody organizationBody, int __filler)
            : base(deferredSegment, 0)
        {
            this.Organization = organization;
            this.OrganizationBody = organizationBody;
        }

        [ExcludeFromCodeCoverage]
        protected OraOrganizationPhysicalPropertyStart(ref LocationInfo locationInfo, Option<OraDeferredSegmentCreation> deferredSegment, OraKeyword organization, OraPhysicalPropertyOrganizationBody organizationBody)
            : base(ref locationInfo, deferredSegment)
        {
            this.Organization = organization;
            this.OrganizationBody = organizationBody;
        }

        [ExcludeFromCodeCoverage]
        protected OraOrganizationPhysicalPropertyStart(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError) { }

        [ExcludeFromCodeCoverage]
        protected internal OraOrganizationPhysicalPropertyStart(Sequence<PlainAtom> text) : base(text) { }

        [ExcludeFromCodeCoverage]
        protected internal OraOrganizationPhysicalPropertyStart(ref LocationInfo locationInfo) : base(ref locationInfo, true) { }

        [ExcludeFromCodeCoverage]
        protected OraOrganizationPhysicalPropertyStart(PlainAtom node) : base(node) { }

        #endregion

        #region Properties

        [ExcludeFromCodeCoverage]
        protected override int AstType { get { return OraConstants.OrganizationPhysicalPropertyStart; } }

        #endregion

        #region Slot
        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            switch (index)
            {
                // Slot 0 is the inherited optional segment, which fills the slot itself. Slots 1
                // and 2 follow in the same order the serializer uses.
                case 0: return DeferredSegment.Fill(ref slot);
                case 1: return slot.Fill(Organization);
                // The cast selects the ICompound overload of Fill for the body.
                case 2: return slot.Fill((ICompound)OrganizationBody);
                default: throw new ArgumentException("Index out of bounds");
            }
        }

        [ExcludeFromCodeCoverage]
        protected override int SlotCount { get { return 3; } }
        #endregion

        #region Node factory

        [ExcludeFromCodeCoverage]
        public static Factory<OraOrganizationPhysicalPropertyStart, Builder> Factory { get { return factory ?? (factory = new NodeFactory()); } }
        private static NodeFactory factory = null;

        class NodeFactory : Factory<OraOrganizationPhysicalPropertyStart, Builder>
        {
            protected override OraOrganizationPhysicalPropertyStart CreateErrorNode(ref LocationInfo location)
            {
                return new OraOrganizationPhysicalPropertyStart(ref location);
            }
            protected override OraOrganizationPhysicalPropertyStart CreateErrorNode(Sequence<PlainAtom> text)
            {
                return new OraOrganizationPhysicalPropertyStart(text);
            }
            public override Builder CreateBuilder(OraOrganizationPhysicalPropertyStart node)
            {
                return new Builder(node);
            }
        }
        #endregion

        #region Compound

        [ExcludeFromCodeCoverage]
        protected override OraDeferredSegmentPhysicalPropertyStart CopyDeferredSegmentPhysicalPropertyStart(Option<OraDeferredSegmentCreation>? deferredSegment, ICopyTrackerTokenSource trackerTokenSource)
        {
            return Copy(deferredSegment, null, trackerTokenSource);
        }

        [ExcludeFromCodeCoverage]
        public OraOrganizationPhysicalPropertyStart Copy(Option<OraDeferredSegmentCreation>? deferredSegment = default(Option<OraDeferredSegmentCreation>?), OraPhysicalPropertyOrganizationBody organizationBody = null, ICopyTrackerTokenSource trackerTokenSource = null)
        {
            // A null segment argument or a null body keeps the current member, and Organization is
            // always carried over. A non-null but empty Option does replace the segment. For
            // example, Copy(organizationBody: b) keeps the segment and keyword and swaps in b.
            OraOrganizationPhysicalPropertyStart newNode = OraEmit.Instance.CreateOrganizationPhysicalPropertyStart((deferredSegment ?? this.DeferredSegment), this.Organization, organizationBody ?? this.OrganizationBody);
            TrackCopy(newNode, trackerTokenSource);
            return newNode;
        }

        [ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx)
        {
            // All three children go through the replacer context before a new node is emitted.
            return OraEmit.Instance.CreateOrganizationPhysicalPropertyStart(ctx.Apply<OraDeferredSegmentCreation>(DeferredSegment), ctx.Apply<OraKeyword>(Organization), ctx.Apply<OraPhysicalPropertyOrganizationBody>(OrganizationBody));
        }
        #endregion

        #region Serializer

        [ExcludeFromCodeCoverage]
        [Export(typeof(ISerializerDelegate))]
        internal class Serializer : Compound.CompoundSerializer<OraOrganizationPhysicalPropertyStart>
        {
            /// <summary>
            /// Returned by Key to identify this serializer, and distinct from the other two
            /// constants in this document.
            /// </summary>
            private const long uniqueKey = 639276723778762950;
            public override long Key { get { return uniqueKey; } }

            protected override void WriteChildren(OraOrganizationPhysicalPropertyStart node, SerializerContext ctx)
            {
                // The optional segment writes itself first, so CreateObject must read it with
                // Option.Read before the two node reads.
                node.DeferredSegment.Serialize(ctx);
                ctx.Write(node.Organization);
                ctx.Write(node.OrganizationBody);
            }

            protected override OraOrganizationPhysicalPropertyStart CreateObject(SerializerContext ctx)
            {
                // The reads mirror the write order, and the node is built through the unvalidated
                // overload.
                return new OraOrganizationPhysicalPropertyStart(Option<OraDeferredSegmentCreation>.Read(ctx), (OraKeyword)ctx.Read(), (OraPhysicalPropertyOrganizationBody)ctx.Read(), 0);
            }
        }
        #endregion

        #region BuilderClass

        [ExcludeFromCodeCoverage]
        public class Builder : CompoundBuilder<OraOrganizationPhysicalPropertyStart>
        {
            /// <summary>
            /// Each member can hold either a value or a builder; there is no member for
            /// Organization.
            /// </summary>
            private BaseBuilder.Member<OraDeferredSegmentCreation> deferredSegment;
            private BaseBuilder.Member<OraPhysicalPropertyOrganizationBody> organizationBody;

            public Builder(OraOrganizationPhysicalPropertyStart origin = null)
                : base(origin)
            {
                if (origin != null)
                {
                    // If the origin's segment is empty, the member is left at its default instead
                    // of being given a value.
                    if (origin.DeferredSegment.HasValue) deferredSegment.Value = origin.DeferredSegment.Value;
                    organizationBody.Value = origin.OrganizationBody;
                }
            }

            public override int TypeId { get { return OraConstants.OrganizationPhysicalPropertyStart; } }

            public OraDeferredSegmentCreation DeferredSegment { get { return deferredSegment.Value; } set { deferredSegment.SetValue(value, this); } }
            /// <summary>
            /// The segment can be set as a value, given a builder, fetched as a typed sub-builder
            /// through a factory, or reached through a member proxy bound to the field by
            /// reference.
            /// </summary>
            public TBuilder GetDeferredSegmentBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode : OraDeferredSegmentCreation where TBuilder : BaseBuilder, IAstBuilder<TNode> { return GetBuilder(factory, ref deferredSegment); } public void SetDeferredSegmentBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : OraDeferredSegmentCreation { deferredSegment.SetBuilder(builder, this); } public MemberProxy<OraDeferredSegmentCreation> GetDeferredSegmentSlot() { return CreateMemberProxy(this, (b) => ref b.deferredSegment); }
            /// <summary>
            /// Unlike the segment setter, a null body is rejected whether or not there is an
            /// origin.
            /// </summary>
            public OraPhysicalPropertyOrganizationBody OrganizationBody { get { return organizationBody.Value; } set { organizationBody.SetValue(value ?? throw new ArgumentNullException("value", "OrganizationBody value can't be null."), this); } }
            public TBuilder GetOrganizationBodyBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode : OraPhysicalPropertyOrganizationBody where TBuilder : BaseBuilder, IAstBuilder<TNode> { return GetBuilder(factory, ref organizationBody); } public void SetOrganizationBodyBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : OraPhysicalPropertyOrganizationBody { organizationBody.SetBuilder(builder, this); } public MemberProxy<OraPhysicalPropertyOrganizationBody> GetOrganizationBodySlot() { return CreateMemberProxy(this, (b) => ref b.organizationBody); }
            protected override OraOrganizationPhysicalPropertyStart BuildImpl()
            {
                if (Origin != null)
                {
                    // With an origin, both members are resolved with GetValue and handed to Copy
                    // along with the tracker token, so Organization always comes from the origin.
                    return Origin.Copy(deferredSegment.GetValue(), organizationBody.GetValue(), CopyTrackerToken);
                }
                try
                {
                    // Without an origin, this call takes the body first, then the segment and
                    // Comments, which differs from the constructor order; the builder supplies no
                    // Organization.
                    return OraEmit.Instance.OrganizationPhysicalPropertyStart(organizationBody.GetValue(), deferredSegment.GetValue(), Comments);
                }
                catch (ArgumentNullException ex)
                {
                    // An ArgumentNullException from emission becomes the builder's missing-member
                    // exception.
                    throw GetMissingMemberException(ex);
                }
            }
        }
        #endregion
    }
}
