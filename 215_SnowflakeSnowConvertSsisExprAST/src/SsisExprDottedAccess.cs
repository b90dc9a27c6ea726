/*
 * Represents a two-part dotted reference such as `a.b` as an AST node with three ordered children:
 * Source, Dot and Member. Its simple and qualified names come from Member alone. Nodes are made by
 * validating constructors, by the serializer's unvalidated constructor, or by SsisExprEmit through
 * Copy, Replace and the nested Builder. The Builder edits only Source and Member, and Dot is
 * carried over from the origin node on rebuild. GetSlot and the serializer both use the order
 * Source, Dot, Member, and reading must follow that same order.
 */
namespace Snowflake.SnowConvert.SsisExpr.AST {
    using System.Diagnostics.CodeAnalysis;
    using System.ComponentModel.Composition;
    
    using Zenletia.Common.AST;
    using Zenletia.Common.Serialization;
    
    using T = SsisExprDottedAccess;
    using TChild = SsisExprCompound;
    using Snowflake.SnowConvert.Testbed.Contracts;
    public class SsisExprDottedAccess : SsisExprExpression, INamedOperand, IQualifiedNameOperand {
        public readonly SsisExprIdentifierAccess Source;
        public readonly SsisExprPunctuator Dot;
        public readonly SsisExprIdentifierAccess Member;
        public const string NodeName = "DottedAccess";
        /// <summary>
        /// Returns the Member's unbracketed name and ignores Source entirely; it is null on an
        /// error node where Member was never set.
        /// </summary>
        public string GetSimpleName() =>
            Member?.GetSimpleName();

        /// <summary>
        /// The qualified name equals the simple name, so for `a.b` both return the name of `b` and
        /// the Source part is not included.
        /// </summary>
        public string GetQualifiedName() =>
            GetSimpleName();

        /// <inheritdoc />
        public override Snowflake.SnowConvert.Testbed.Contracts.ValueNode Accept(Snowflake.SnowConvert.Testbed.Contracts.IValueExpressionVisitor visitor) =>
            visitor.Column(Member?.Id?.Text, RenderSource());
        
        // base constructors
        
        [ExcludeFromCodeCoverage]
        internal SsisExprDottedAccess(SsisExprIdentifierAccess source, SsisExprPunctuator dot, SsisExprIdentifierAccess member) :
            this((MemberValidation(source, dot, member)) ? (source) : null, dot, member, 0) { }
        
        /// <summary>
        /// Checks the children in the order Source, Dot, Member and throws ArgumentNullException
        /// naming the first null one. It never returns false, so the callers' conditional `? source
        /// : null` always passes source through; it only makes the check run before the constructor
        /// chain continues.
        /// </summary>
        [ExcludeFromCodeCoverage]
        private static bool MemberValidation(SsisExprIdentifierAccess source, SsisExprPunctuator dot, SsisExprIdentifierAccess member) {
            var missingName = source == null ? "Source" :
                dot == null ? "Dot" :
                member == null ? "Member" :
                null;
            if (missingName != null) { throw new System.ArgumentNullException(missingName, "SsisExprDottedAccess must not contain null members."); }
            
            return true;
        }
        
        /// <summary>
        /// This is the unvalidated constructor: the int argument is ignored and only selects this
        /// overload. The Serializer uses it, so deserialized nodes skip the null checks.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected SsisExprDottedAccess(SsisExprIdentifierAccess source, SsisExprPunctuator dot, SsisExprIdentifierAccess member, int __filler) :
             base(0) {
            this.Source = source; 
            this.Dot = dot; 
            this.Member = member; 
        }
        
        /// <summary>
        /// Validates the same way, then forwards to the location-aware constructor.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal SsisExprDottedAccess(SsisExprIdentifierAccess source, SsisExprPunctuator dot, SsisExprIdentifierAccess member, ref LocationInfo locationInfo) :
            this(ref locationInfo, (MemberValidation(source, dot, member)) ? (source) : null, dot, member) { }
        
        /// <summary>
        /// Stores the children with a source location; passing false to the base records this node
        /// as a non-error node.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected SsisExprDottedAccess(ref LocationInfo locationInfo, SsisExprIdentifierAccess source, SsisExprPunctuator dot, SsisExprIdentifierAccess member) :
             base(ref locationInfo, false) {
            this.Source = source; 
            this.Dot = dot; 
            this.Member = member; 
        }
        
        /// <summary>
        /// Location-only constructors leave Source, Dot and Member null, which GetSimpleName and
        /// Accept tolerate through null-conditional access.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected SsisExprDottedAccess(ref LocationInfo locationInfo, bool isError) :
             base(ref locationInfo, isError) { 
        }
        /// <summary>
        /// Builds a node from raw atom text without setting any children.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal SsisExprDottedAccess(Sequence<PlainAtom> text) :
             base(text) { 
        }
        // Error constructors
        [ExcludeFromCodeCoverage]
        protected internal SsisExprDottedAccess(ref LocationInfo locationInfo) :
             base(ref locationInfo, true) { }
        
        [ExcludeFromCodeCoverage]
        protected SsisExprDottedAccess(PlainAtom node) :
             base(node) { }
        
        [ExcludeFromCodeCoverage]
        protected override int AstType => SsisExprConstants.DottedAccess;
        
        /// <summary>
        /// Exposes the children by position: 0 is Source, 1 is Dot and 2 is Member, and any other
        /// index throws; SlotCount must stay 3 to match.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot) {
            switch (index)
            {
                case 0: return slot.Fill(Source);
                case 1: return slot.Fill(Dot);
                case 2: return slot.Fill(Member);
                default: throw new System.ArgumentException("Index out of bounds");
            }
        }
        
        [ExcludeFromCodeCoverage]
        protected override int SlotCount => 3;
        
        /// <summary>
        /// Created on first access to Factory and reused afterwards.
        /// </summary>
        private static NodeFactory factory;
        /// <summary>
        /// Returned as the nested Serializer's Key for this node type.
        /// </summary>
        private const long uniqueKey = 639276723397353184L;
        /// <summary>
        /// Produces error nodes from a location or from raw text, and produces builders seeded from
        /// an existing node.
        /// </summary>
        [ExcludeFromCodeCoverage]
        private class NodeFactory : Factory<T, Builder> {
            [ExcludeFromCodeCoverage]
            protected override T CreateErrorNode(ref LocationInfo location) {
                return new T(ref location);
            }
            
            [ExcludeFromCodeCoverage]
            protected override T CreateErrorNode(Sequence<PlainAtom> text) {
                return new T(text);
            }
            
            [ExcludeFromCodeCoverage]
            public override Builder CreateBuilder(T node) {
                return new Builder(node);
            }
        }
        [ExcludeFromCodeCoverage]
        public static Factory<T, Builder> Factory => factory ?? (factory = new NodeFactory());
        
        /// <summary>
        /// Exported through MEF as an ISerializerDelegate so a composition container can discover
        /// it.
        /// </summary>
        [ExcludeFromCodeCoverage]
        [Export(typeof(ISerializerDelegate))]
        internal class Serializer : CompoundSerializer<T> {
            public override long Key => uniqueKey;
            /// <summary>
            /// Writes Source, Dot and Member in that order; CreateObject reads three values back in
            /// the same order, so the two methods must change together.
            /// </summary>
            protected override void WriteChildren(T node, SerializerContext ctx) {
                ctx.Write<SsisExprIdentifierAccess>(node.Source);
                ctx.Write<SsisExprPunctuator>(node.Dot);
                ctx.Write<SsisExprIdentifierAccess>(node.Member);
            }
            
            protected override T CreateObject(SerializerContext ctx) {
                // C# evaluates arguments left to right, so the three Read calls map to Source, Dot
                // and Member; the unvalidated constructor accepts nulls here.
                return new T((SsisExprIdentifierAccess)ctx.Read(), (SsisExprPunctuator)ctx.Read(), (SsisExprIdentifierAccess)ctx.Read(), 0);
            }
        }
        
        /// <summary>
        /// A null argument keeps the current child, so Copy() alone clones the node with the same
        /// children and cannot clear a child; Dot is always reused. The new node comes from
        /// SsisExprEmit and is then registered with TrackCopy.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public T Copy(
        SsisExprIdentifierAccess source = null,
        SsisExprIdentifierAccess member = null,
        Zenletia.Common.Tools.ICopyTrackerTokenSource trackerTokenSource = null) {
            T node;
            node = Snowflake.SnowConvert.SsisExpr.AST.SsisExprEmit.Instance.CreateDottedAccess(source ?? Source, Dot, member ?? Member);
            TrackCopy(node, trackerTokenSource);
            return node;
        }
        
        /// <summary>
        /// Rebuilds the node from each child after the replacer context has been applied to it.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override Compound Replace(Zenletia.Common.Tools.ReplacerContext ctx) {
            return Snowflake.SnowConvert.SsisExpr.AST.SsisExprEmit.Instance.CreateDottedAccess(ctx.Apply(Source), ctx.Apply(Dot), ctx.Apply(Member));
        }
        
        [ExcludeFromCodeCoverage]
        public class Builder : CompoundBuilder<T> {
            private BaseBuilder.Member<SsisExprIdentifierAccess> source;
            private BaseBuilder.Member<SsisExprIdentifierAccess> member;
            public Builder(T origin = null) : base(origin) {
                if (origin != null) {
                    this.source.Value = origin.Source;
                    this.member.Value = origin.Member;
                }
            }
            
            public override int TypeId => SsisExprConstants.DottedAccess;
            public SsisExprIdentifierAccess Source {
                get => this.source.Value;
                set {
                    // Null is refused here; to keep a child unchanged, leave it unassigned.
                    var argValue = value ?? throw new System.ArgumentNullException(nameof(value), "Source value can't be null."); this.source.SetValue(argValue, this);
                }
            }
            /// <summary>
            /// Passes the source field by reference to GetBuilder with the given factory and
            /// returns the resulting builder.
            /// </summary>
            public TBuilder GetSourceBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode: SsisExprIdentifierAccess where TBuilder: BaseBuilder, IAstBuilder<TNode> {
                return GetBuilder(factory, ref source);
            }
            
            public void SetSourceBuilder<TNode>(IAstBuilder<TNode> builder) where TNode: SsisExprIdentifierAccess {
                source.SetBuilder(builder, this);
            }
            
            /// <summary>
            /// The lambda yields a reference to the source field, so the proxy works on the slot
            /// itself rather than on a copy of its value.
            /// </summary>
            public MemberProxy<SsisExprIdentifierAccess> GetSourceSlot() {
                return CreateMemberProxy(this, t => {
                    ref var v = ref t.source;
                    return ref v; });
            }
            
            // slot: SsisExprPunctuator Dot
            public SsisExprIdentifierAccess Member {
                get => this.member.Value;
                set {
                    var argValue = value ?? throw new System.ArgumentNullException(nameof(value), "Member value can't be null."); this.member.SetValue(argValue, this);
                }
            }
            public TBuilder GetMemberBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode: SsisExprIdentifierAccess where TBuilder: BaseBuilder, IAstBuilder<TNode> {
                return GetBuilder(factory, ref member);
            }
            
            public void SetMemberBuilder<TNode>(IAstBuilder<TNode> builder) where TNode: SsisExprIdentifierAccess {
                member.SetBuilder(builder, this);
            }
            
            public MemberProxy<SsisExprIdentifierAccess> GetMemberSlot() {
                return CreateMemberProxy(this, t => {
                    ref var v = ref t.member;
                    return ref v; });
            }
            
            /// <summary>
            /// With an origin, building goes through Copy, so a child whose value is null falls
            /// back to the origin's child and the origin's Dot is kept. Without an origin,
            /// SsisExprEmit.DottedAccess receives Source, Member and the builder's comments. An
            /// ArgumentNullException for a missing child becomes the builder's missing-member
            /// exception.
            /// </summary>
            protected override T BuildImpl() {
                if((object)this.Origin != null)
                    return this.Origin.Copy(
                        source: this.source.GetValue(),
                        member: this.member.GetValue(),
                        trackerTokenSource: this.CopyTrackerToken);
                try { return Snowflake.SnowConvert.SsisExpr.AST.SsisExprEmit.Instance.DottedAccess(this.source.GetValue(), this.member.GetValue(), this.Comments); }
                catch(System.ArgumentNullException e) { throw this.GetMissingMemberException(e); }
            }
        }
    }
}
