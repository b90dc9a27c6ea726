/*
 * Represents a statement node holding a tenacity keyword and an hours literal, and supplies what
 * is needed to create, inspect, serialize, copy and rebuild it. The internal constructors check
 * both members for null before chaining to protected constructors that only assign fields.
 * Deserialization and error-node creation reach the protected constructors directly. GetSlot and
 * SlotCount expose the two children in a fixed order, and the serializer writes and reads them in
 * that same order. Both fields are readonly, so Copy, Replace and the nested Builder each produce
 * a new node through TdsEmit.Instance instead of changing this one.
 */
namespace Miberia.T12Data.Script.Ast {
    using System;
    using Zenletia.Common.AST;
    using Zenletia.Common.Serialization;
    using System.Collections.Immutable;
    using System.Runtime.CompilerServices;

    public class TdsCommonTenacity : TdsStat {
        
        /// <summary>Name of the node (<c>CommonTenacity</c>).</summary>
        public new const string NodeName = "CommonTenacity";
        
        /// <summary>
        /// Set by the validating constructors, which require it. It is slot 0, the first value
        /// serialized, and Copy always carries it over unchanged.
        /// </summary>
        public readonly TdsKeyword Tenacity;
        
        /// <summary>
        /// Slot 1, and the only member that Copy and the Builder can replace.
        /// </summary>
        public readonly TdsLiteralExpr Hours;
        
        /// <summary>
        /// MemberValidation runs inside the chaining call, so an exception is thrown before any
        /// field is assigned. The ternary only lets the check run in an initializer; when it
        /// returns, tenacity is passed through unchanged.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        internal TdsCommonTenacity(TdsKeyword tenacity, TdsLiteralExpr hours) :
                this(MemberValidation(tenacity, hours)? tenacity : null, hours, 0) {
        }
        
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        private static bool MemberValidation(TdsKeyword tenacity, TdsLiteralExpr hours) {
            // Tenacity is checked before Hours, so when both are null the exception names
            // Tenacity.
            var nullMember = tenacity == null ? "Tenacity" : hours == null ? "Hours" : null;
            if (nullMember != null) throw new System.ArgumentNullException(nullMember, "TdsCommonTenacity must not contain null members.");
            return true;
        }
        
        /// <summary>
        /// Assigns without any validation. The int parameter only gives this overload a signature
        /// distinct from the internal one. The serializer's CreateObject uses this constructor, so
        /// deserialized nodes skip the null check.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected TdsCommonTenacity(TdsKeyword tenacity, TdsLiteralExpr hours, int __filler) : base(0) {
            this.Tenacity = tenacity;
            this.Hours = hours;
        }
        
        /// <summary>
        /// Applies the same null check as the plain internal constructor, but also records the
        /// source location and marks the node as not an error.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        internal TdsCommonTenacity(TdsKeyword tenacity, TdsLiteralExpr hours, ref LocationInfo locationInfo) :
                this(ref locationInfo, MemberValidation(tenacity, hours)? tenacity : null, hours) {
        }
        
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected TdsCommonTenacity(ref LocationInfo locationInfo, TdsKeyword tenacity, TdsLiteralExpr hours) : 
                base(ref locationInfo, false) {
            this.Tenacity = tenacity;
            this.Hours = hours;
        }
        
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected TdsCommonTenacity(ref LocationInfo locationInfo, bool isError) : 
                base(ref locationInfo, isError) {
        }
        
        /// <summary>
        /// Builds an error node from raw text. Tenacity and Hours stay null, so code reading them
        /// must allow for that on error nodes.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected internal TdsCommonTenacity(Sequence<PlainAtom> text) : 
                base(text) {
        }
        
        /// <summary>
        /// Builds an error node at a location: it passes isError true and leaves both members null.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected internal TdsCommonTenacity(ref LocationInfo locationInfo) : 
                base(ref locationInfo, true) {
        }

        /// <summary>
        /// Default constructor for cloning.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected TdsCommonTenacity(PlainAtom node) : 
                base(node) {
        }
        
        #region Node Implementation details

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected override int AstType { get { return TdsConstants.CommonTenacity; } }

        /// <summary>
        /// Maps index 0 to Tenacity and index 1 to Hours. Any other index, including a negative
        /// one, throws, which matches SlotCount of 2.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot) {
            switch(index) {
                case 0: return slot.Fill(Tenacity);
                case 1: return slot.Fill(Hours);
            }
            throw new System.ArgumentException("Index out of bounds");
        }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected override int SlotCount { get { return 2; } }
        
        #endregion

        /// <summary>
        /// Class <c>TdsCommonTenacity</c> node factory.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        private class NodeFactory : Factory<TdsCommonTenacity, Builder> {
            /// <summary>
            /// Error nodes come only from the location and text constructors, and both leave the
            /// members null.
            /// </summary>
            protected override TdsCommonTenacity CreateErrorNode(ref LocationInfo location) => new TdsCommonTenacity(ref location);
            protected override TdsCommonTenacity CreateErrorNode(Sequence<PlainAtom> text) => new TdsCommonTenacity(text);
            public override Builder CreateBuilder(TdsCommonTenacity node) => new Builder(node);
        }

        // ReSharper disable once MemberHidesStaticFromOuterClass
        private static NodeFactory factory;
        /// <summary>
        /// Creates the factory on first access and reuses it afterwards.
        /// </summary>
        public new static Factory<TdsCommonTenacity, Builder> Factory => factory ?? (factory = new  NodeFactory());
        
        /// <summary>Unique identifier of the <c>TdsCommonTenacity</c> class.</summary>
        private const long uniqueKey = 639276723738865743L;

        /// <summary>
        /// Class <c>TdsCommonTenacity</c> serializer.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        [System.ComponentModel.Composition.Export(typeof(ISerializerDelegate))]
        internal class Serializer : CompoundSerializer<TdsCommonTenacity> {
            public override long Key => uniqueKey;
            /// <summary>
            /// Writes Tenacity and then Hours. CreateObject must read in the same order, because it
            /// casts the first value read to TdsKeyword and the second to TdsLiteralExpr.
            /// </summary>
            protected override void WriteChildren(TdsCommonTenacity node, SerializerContext ctx) {
                ctx.Write(node.Tenacity);
                ctx.Write(node.Hours);
            }
             protected override TdsCommonTenacity CreateObject(SerializerContext ctx) => new TdsCommonTenacity((TdsKeyword)ctx.Read(), (TdsLiteralExpr)ctx.Read(), 0);
        }
        
        /// <summary>
        /// Gets a copy of the current instance of <c>TdsCommonTenacity</c>.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public TdsCommonTenacity Copy(
                TdsLiteralExpr hours = null,
                Zenletia.Common.Tools.ICopyTrackerTokenSource trackerTokenSource = null) {
            // Tenacity is always taken from this node. A null hours argument keeps the current
            // Hours, so calling Copy() with no arguments duplicates the node.
            var newInstance = TdsEmit.Instance.CreateCommonTenacity(
                Tenacity,
                hours ?? Hours);
            TrackCopy(newInstance, trackerTokenSource);
            return newInstance;
        }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected override Compound Replace(Zenletia.Common.Tools.ReplacerContext ctx) {
            // Runs each child through the replacer context, so both slots can be substituted,
            // unlike Copy, which cannot change Tenacity.
            return TdsEmit.Instance.CreateCommonTenacity(
                ctx.Apply(Tenacity),
                ctx.Apply(Hours));
        }

        /// <summary>
        /// Class <c>TdsCommonTenacity</c> builder.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public class Builder : CompoundBuilder<TdsCommonTenacity> {
            #region Member variables
            /// <summary>
            /// Only Hours is held here. Tenacity has no builder member, so a node built without an
            /// origin receives no Tenacity from this builder.
            /// </summary>
            private Member<TdsLiteralExpr> hours;
            #endregion

            #region Constructors
            /// <summary>
            /// Seeds Hours from the origin, so a builder that is never changed rebuilds with the
            /// same Hours.
            /// </summary>
            public Builder(TdsCommonTenacity origin = null) : base(origin) {
                if (origin != null) {
                    hours.Value = origin.Hours;
                }
            }
            #endregion

            #region Properties
            public override int TypeId => TdsConstants.CommonTenacity;

            public TdsLiteralExpr Hours {
                get { return hours.Value; }
                set {
                    // Null is rejected when it is assigned, not later at build time.
                    hours.SetValue(value ?? throw new System.ArgumentNullException("value", "Hours value can't be null."), this);
                }
            }
            #endregion

            #region Builders and slots access
            /// <summary>
            /// Passes the field by reference so that GetBuilder can update the member stored in
            /// this builder.
            /// </summary>
            public TBuilder GetHoursBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode : TdsLiteralExpr where TBuilder : BaseBuilder, IAstBuilder<TNode> =>
                    GetBuilder(factory, ref hours);

            public void SetHoursBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : TdsLiteralExpr => hours.SetBuilder(builder, this);

            public MemberProxy<TdsLiteralExpr> GetHoursSlot() =>
                    CreateMemberProxy(this, b => ref b.hours);

            #endregion

            /// <summary>
            /// With an origin, the node is built through Origin.Copy, so Tenacity comes from the
            /// origin, and so does Hours when GetValue yields null, because of the null fallback in
            /// Copy. Without an origin, the builder calls TdsEmit.Instance.CommonTenacity with
            /// Hours and the collected Comments.
            /// </summary>
            protected override TdsCommonTenacity BuildImpl() {
                if (Origin != null) {
                    return Origin.Copy(
                            hours.GetValue(),
                            CopyTrackerToken);
                }
                else {
                    try {
                        return TdsEmit.Instance.CommonTenacity(
                                hours.GetValue(),
                              Comments                          );
                    } catch(System.ArgumentNullException ex) {
                        // Any ArgumentNullException raised while creating the node is rethrown as
                        // the builder's missing-member error.
                        throw GetMissingMemberException(ex);
                    }
                }
            }
        }
    }
}
