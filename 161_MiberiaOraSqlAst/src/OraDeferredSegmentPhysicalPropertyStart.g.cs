using Zenletia.Common.AST;
using Miberia.AnsiSql.AST;

namespace Miberia.Ora.Sql.Ast
{
    using System.ComponentModel.Composition;
    using System.Diagnostics.CodeAnalysis;
    using System.Runtime.CompilerServices;
    using Zenletia.Common.Tools;
    using Zenletia.Common.Serialization;
    using Miberia.AnsiSql.AST;
    using Miberia.Assessment.AssessmentMode;
#pragma warning disable 1591 // ignore missing documentation warnings

    public class OraDeferredSegmentPhysicalPropertyStart : OraStartingPhysicalProperty
    {
        public readonly Option<OraDeferredSegmentCreation> DeferredSegment;

        public const string NodeName = "DeferredSegmentPhysicalPropertyStart";
        static NodeFactory factory;
        private const long uniqueKey = 639276723778713365L;

        [ExcludeFromCodeCoverage]
        private static bool MemberValidation()
        {
            string memberName = null;
            if (memberName != null)
            {
                throw new System.ArgumentNullException(memberName, $"{nameof(OraDeferredSegmentPhysicalPropertyStart)} must not contain null members.");
            }
            return true;
        }

        [ExcludeFromCodeCoverage]
        internal OraDeferredSegmentPhysicalPropertyStart(Option<OraDeferredSegmentCreation> deferredSegment) : this(MemberValidation() ? deferredSegment : default, 0) { }

        [ExcludeFromCodeCoverage]
        internal OraDeferredSegmentPhysicalPropertyStart(Option<OraDeferredSegmentCreation> deferredSegment, ref LocationInfo locationInfo) : this(ref locationInfo, MemberValidation() ? deferredSegment : default) { }

        [ExcludeFromCodeCoverage]
        protected OraDeferredSegmentPhysicalPropertyStart(Option<OraDeferredSegmentCreation> deferredSegment, int __filler) : base(0) 
        {
            this.DeferredSegment = deferredSegment;
        }

        [ExcludeFromCodeCoverage]
        protected OraDeferredSegmentPhysicalPropertyStart (ref LocationInfo locationInfo, Option<OraDeferredSegmentCreation> deferredSegment) : base(ref locationInfo, false)
        {
            this.DeferredSegment = deferredSegment;
        }

        [ExcludeFromCodeCoverage]
        protected OraDeferredSegmentPhysicalPropertyStart (ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError) { }

        [ExcludeFromCodeCoverage]
        protected internal OraDeferredSegmentPhysicalPropertyStart(Sequence<PlainAtom> text): base(text) {}

        [ExcludeFromCodeCoverage]
        protected internal OraDeferredSegmentPhysicalPropertyStart(ref LocationInfo locationInfo): base(ref locationInfo, true) {}

        [ExcludeFromCodeCoverage]
        protected OraDeferredSegmentPhysicalPropertyStart(PlainAtom node) : base(node) {}

        [ExcludeFromCodeCoverage]
        protected override int AstType { get { return OraConstants.DeferredSegmentPhysicalPropertyStart; } }

        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            if(index == 0)
                return this.DeferredSegment.Fill(ref slot);
            throw new System.ArgumentException("Index out of bounds");

        }

        [ExcludeFromCodeCoverage]
        protected override int SlotCount { get { return 1; } }

        [ExcludeFromCodeCoverage]
        public static Factory<OraDeferredSegmentPhysicalPropertyStart, Builder> Factory { get { return factory ?? ( factory = new NodeFactory() ); } }

        [ExcludeFromCodeCoverage]
        public OraDeferredSegmentPhysicalPropertyStart Copy(Option<OraDeferredSegmentCreation>? deferredSegment = null, ICopyTrackerTokenSource trackerTokenSource = null)
        {
            return this.CopyDeferredSegmentPhysicalPropertyStart(deferredSegment, trackerTokenSource);
        }

        [ExcludeFromCodeCoverage]
        protected virtual OraDeferredSegmentPhysicalPropertyStart CopyDeferredSegmentPhysicalPropertyStart(Option<OraDeferredSegmentCreation>? deferredSegment, ICopyTrackerTokenSource trackerTokenSource)
        {
            var copy = OraEmit.Instance.CreateDeferredSegmentPhysicalPropertyStart(deferredSegment.HasValue  ?  deferredSegment.Value  :  this.DeferredSegment);
            base.TrackCopy(copy, trackerTokenSource);
            return copy;
        }

        [ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx)
        {
            return OraEmit.Instance.CreateDeferredSegmentPhysicalPropertyStart(ctx.Apply<OraDeferredSegmentCreation>(this.DeferredSegment));
        }

        [ExcludeFromCodeCoverage]
        class NodeFactory : Factory<OraDeferredSegmentPhysicalPropertyStart, Builder>
        {
            protected override OraDeferredSegmentPhysicalPropertyStart CreateErrorNode(ref LocationInfo location)
            {
                return new OraDeferredSegmentPhysicalPropertyStart(ref location);
            }

            protected override OraDeferredSegmentPhysicalPropertyStart CreateErrorNode(Sequence<PlainAtom> text)
            {
                return new OraDeferredSegmentPhysicalPropertyStart(text);
            }

            public override Builder CreateBuilder(OraDeferredSegmentPhysicalPropertyStart node)
            {
                return new Builder(node);
            }        
        }

        
        [Export(typeof(ISerializerDelegate))]
        [ExcludeFromCodeCoverage]
        internal class Serializer : CompoundSerializer<OraDeferredSegmentPhysicalPropertyStart>
        {
            public override long Key { get { return uniqueKey; } }

            protected override void WriteChildren(OraDeferredSegmentPhysicalPropertyStart node, SerializerContext ctx)
            {
                node.DeferredSegment.Serialize(ctx);
            }

            protected override OraDeferredSegmentPhysicalPropertyStart CreateObject(SerializerContext ctx)
            {
                return new OraDeferredSegmentPhysicalPropertyStart(Option<OraDeferredSegmentCreation>.Read(ctx), 0);
            }
        }

        [ExcludeFromCodeCoverage]
        public class Builder : CompoundBuilder<OraDeferredSegmentPhysicalPropertyStart>
        {
            Member<OraDeferredSegmentCreation> deferredSegment;

            public Builder (OraDeferredSegmentPhysicalPropertyStart origin = null) : base(origin)
            {
                if((object)origin != null)
                {
                    if(origin.DeferredSegment.HasValue)
                        this.deferredSegment.Value = origin.DeferredSegment.Value;
                }
            }

            public override int TypeId { get { return OraConstants.DeferredSegmentPhysicalPropertyStart; } }

            public OraDeferredSegmentCreation DeferredSegment {
                get { return this.deferredSegment.Value; }
                set { this.deferredSegment.SetValue(value, this); }
            }

            public TBuilder GetDeferredSegmentBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode : OraDeferredSegmentCreation where TBuilder : BaseBuilder, IAstBuilder<TNode>
            {
                return base.GetBuilder(factory, ref this.deferredSegment);
            }

            public void SetDeferredSegmentBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : OraDeferredSegmentCreation
            {
                this.deferredSegment.SetBuilder(builder, this);
            }

            public MemberProxy<OraDeferredSegmentCreation> GetDeferredSegmentSlot()
            {
                return CreateMemberProxy<Builder, OraDeferredSegmentCreation>(this, static builder => ref builder.deferredSegment);
            }
            protected override OraDeferredSegmentPhysicalPropertyStart BuildImpl()
            {
                if(this.Origin != null)
                {
                    return this.Origin.Copy(Option.New<OraDeferredSegmentCreation>((this.deferredSegment.Builder?.Build() ?? this.deferredSegment.Value)), this.CopyTrackerToken);
                }

                try
                {
                    return OraEmit.Instance.DeferredSegmentPhysicalPropertyStart(this.deferredSegment.Builder?.Build() ?? this.deferredSegment.Value);
                }
                catch(System.ArgumentNullException ex)
                {
                    throw base.GetMissingMemberException(ex);
                }
            }
        }
    }

#pragma warning restore 1591
}
