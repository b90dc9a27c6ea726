/*
 * Implements the concrete single-identifier node, whose only child is an SsisExprIdent; naming and
 * visiting come from SsisExprIdentifierAccess. The validating constructors throw when Id is null,
 * while the serializer's constructor skips that check. Copy, Replace and the Builder all produce
 * new nodes through SsisExprEmit. The base class's Copy reaches this type's Copy through
 * CopyIdentifierAccess.
 */
namespace Snowflake.SnowConvert.SsisExpr.AST {
    using System.Diagnostics.CodeAnalysis;
    using System.ComponentModel.Composition;
    
    using Zenletia.Common.AST;
    using Zenletia.Common.Serialization;
    
    using T = SsisExprIdAccess;
    using TChild = SsisExprIdentifierAccess;
    using Snowflake.SnowConvert.Testbed.Contracts;
    public class SsisExprIdAccess : SsisExprIdentifierAccess {
        public const string NodeName = "IdAccess";
        // base constructors
        
        [ExcludeFromCodeCoverage]
        internal SsisExprIdAccess(SsisExprIdent id) :
            this((MemberValidation(id)) ? (id) : null, 0) { }
        
        /// <summary>
        /// Throws ArgumentNullException naming Id when it is null; otherwise returns true, so the
        /// calling constructor's conditional passes id on unchanged.
        /// </summary>
        [ExcludeFromCodeCoverage]
        private static bool MemberValidation(SsisExprIdent id) {
            var missingName = id == null ? "Id" :
                null;
            if (missingName != null) { throw new System.ArgumentNullException(missingName, "SsisExprIdAccess must not contain null members."); }
            
            return true;
        }
        
        /// <summary>
        /// This is the unvalidated path used by the Serializer; the int argument only selects this
        /// overload.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected SsisExprIdAccess(SsisExprIdent id, int __filler) :
             base(id, 0) {
        }
        
        /// <summary>
        /// Validates id first, then forwards to the location-aware constructor.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal SsisExprIdAccess(SsisExprIdent id, ref LocationInfo locationInfo) :
            this(ref locationInfo, (MemberValidation(id)) ? (id) : null) { }
        
        [ExcludeFromCodeCoverage]
        protected SsisExprIdAccess(ref LocationInfo locationInfo, SsisExprIdent id) :
             base(ref locationInfo, id) {
        }
        
        [ExcludeFromCodeCoverage]
        protected SsisExprIdAccess(ref LocationInfo locationInfo, bool isError) :
             base(ref locationInfo, isError) { 
        }
        [ExcludeFromCodeCoverage]
        protected internal SsisExprIdAccess(Sequence<PlainAtom> text) :
             base(text) { 
        }
        // Error constructors
        [ExcludeFromCodeCoverage]
        protected internal SsisExprIdAccess(ref LocationInfo locationInfo) :
             base(ref locationInfo, true) { }
        
        [ExcludeFromCodeCoverage]
        protected SsisExprIdAccess(PlainAtom node) :
             base(node) { }
        
        [ExcludeFromCodeCoverage]
        protected override int AstType => SsisExprConstants.IdAccess;
        
        /// <summary>
        /// Slot 0 is Id and any other index throws, which matches the SlotCount of 1.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot) {
            switch (index)
            {
                case 0: return slot.Fill(Id);
                default: throw new System.ArgumentException("Index out of bounds");
            }
        }
        
        [ExcludeFromCodeCoverage]
        protected override int SlotCount => 1;
        
        /// <summary>
        /// Built on first access to Factory and cached.
        /// </summary>
        private static NodeFactory factory;
        /// <summary>
        /// Returned as the nested Serializer's Key for this node type.
        /// </summary>
        private const long uniqueKey = 639276723397357997L;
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
        /// Writes the single Id child; CreateObject reads it back and must stay in step with
        /// WriteChildren.
        /// </summary>
        [ExcludeFromCodeCoverage]
        [Export(typeof(ISerializerDelegate))]
        internal class Serializer : CompoundSerializer<T> {
            public override long Key => uniqueKey;
            protected override void WriteChildren(T node, SerializerContext ctx) {
                ctx.Write<SsisExprIdent>(node.Id);
            }
            
            protected override T CreateObject(SerializerContext ctx) {
                return new T((SsisExprIdent)ctx.Read(), 0);
            }
        }
        
        /// <summary>
        /// Makes SsisExprIdentifierAccess.Copy return an SsisExprIdAccess even when it is called
        /// through a base-typed reference.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override SsisExprIdentifierAccess CopyIdentifierAccess(SsisExprIdent id, Zenletia.Common.Tools.ICopyTrackerTokenSource trackerTokenSource) => Copy(
        id, trackerTokenSource);
        
        /// <summary>
        /// A null id keeps the current Id; the new node is created by SsisExprEmit and registered
        /// with TrackCopy.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public T Copy(
        SsisExprIdent id = null,
        Zenletia.Common.Tools.ICopyTrackerTokenSource trackerTokenSource = null) {
            T node;
            node = Snowflake.SnowConvert.SsisExpr.AST.SsisExprEmit.Instance.CreateIdAccess(id ?? Id);
            TrackCopy(node, trackerTokenSource);
            return node;
        }
        
        /// <summary>
        /// Applies the replacer context to Id and creates a fresh node from the result.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override Compound Replace(Zenletia.Common.Tools.ReplacerContext ctx) {
            return Snowflake.SnowConvert.SsisExpr.AST.SsisExprEmit.Instance.CreateIdAccess(ctx.Apply(Id));
        }
        
        [ExcludeFromCodeCoverage]
        public class Builder : CompoundBuilder<T> {
            /// <summary>
            /// Holds the edited Id, or the origin's Id when the builder is seeded from one.
            /// </summary>
            private SsisExprIdent id;
            public Builder(T origin = null) : base(origin) {
                if (origin != null) {
                    this.id = origin.Id;
                }
            }
            
            public override int TypeId => SsisExprConstants.IdAccess;
            public SsisExprIdent Id {
                get => this.id;
                set {
                    // Null is allowed only when the builder has an origin, where it means keep the
                    // origin's Id at build time; every assignment marks the builder modified.
                    if((object)this.Origin == null && (object)value == null) throw new System.ArgumentNullException(nameof(value), "Id value can't be null.");
                    this.id = value;
                    SetModified();
                }
            }
            /// <summary>
            /// With an origin, the node is built by copying it. Without one, SsisExprEmit.IdAccess
            /// creates the node, and an ArgumentNullException for a null Id becomes the builder's
            /// missing-member exception.
            /// </summary>
            protected override T BuildImpl() {
                if((object)this.Origin != null)
                    return this.Origin.Copy(
                        id: this.id,
                        trackerTokenSource: this.CopyTrackerToken);
                try { return Snowflake.SnowConvert.SsisExpr.AST.SsisExprEmit.Instance.IdAccess(id); }
                catch(System.ArgumentNullException e) { throw this.GetMissingMemberException(e); }
            }
        }
    }
}
