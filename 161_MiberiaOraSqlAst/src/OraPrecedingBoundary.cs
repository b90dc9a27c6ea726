/*
 * Represents a window-frame boundary as an immutable syntax tree node with three members: a
 * preceding value, an And keyword and a separate end node of the abstract OraPrecedingBoundaryEnd
 * type. Its structure matches OraFollowingBoundary, except that the third member is a plain
 * compound node rather than a Choice. For that reason the nested Builder manages it through a
 * Member wrapper, which can be given either a node or a child builder. Slots, serialization, Copy
 * and Replace all use the order PrecedingValue, And, BoundaryEnd, and new nodes come from
 * OraEmit.Instance.
 */
#pragma warning disable 1591
using System.ComponentModel.Composition;
using System;
using Zenletia.Common.AST;
using Zenletia.Common.Tools;
using Zenletia.Common.Serialization;
using Miberia.AnsiSql.AST;

namespace Miberia.Ora.Sql.Ast
{
    public class OraPrecedingBoundary : OraCompound
    {
        /// <summary>
        /// Slot 0. The wrapped Value must be non-null when the node is built through the validating
        /// constructors.
        /// </summary>
        public readonly Choice<SqlUnboundedPreceding, SqlWindowFramePreceding> PrecedingValue;
        /// <summary>
        /// Slot 1. The Builder does not expose it, so copies keep the origin's keyword.
        /// </summary>
        public readonly SqlKeyword And;
        /// <summary>
        /// Slot 2. A single compound node whose concrete type derives from OraPrecedingBoundaryEnd.
        /// </summary>
        public readonly OraPrecedingBoundaryEnd BoundaryEnd;
        
        public const string NodeName = "PrecedingBoundary";


        /// <summary>
        /// Filled on the first read of Factory.
        /// </summary>
        private static NodeFactory factory;
        /// <summary>
        /// Returned as Serializer.Key to identify this node type to the serialization framework.
        /// </summary>
        private const long uniqueKey = 639276723780032348L;

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        private static bool MemberValidation(Choice<SqlUnboundedPreceding, SqlWindowFramePreceding> precedingValue, SqlKeyword and, OraPrecedingBoundaryEnd boundaryEnd)
        {
            // Reports only the first null member, in declaration order. For example, with
            // PrecedingValue set and both others null, the exception names "And". BoundaryEnd is a
            // reference, so it is tested directly rather than through a Value.
            string failed = precedingValue.Value == null ? "PrecedingValue" : and == null ? "And" : boundaryEnd == null ? "BoundaryEnd" : null;
            if(failed is not null) throw new ArgumentNullException(failed, "OraPrecedingBoundary must not contain null members.");
            // The constant true lets the chained constructors call this inside a ternary before
            // delegating.
            return true;
        }

        /// <summary>
        /// Validates, then delegates to the filler overload with base(0), which keeps no location.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        internal OraPrecedingBoundary(Choice<SqlUnboundedPreceding, SqlWindowFramePreceding> precedingValue, SqlKeyword and, OraPrecedingBoundaryEnd boundaryEnd) : this(MemberValidation(precedingValue, and, boundaryEnd) ? precedingValue : default, and, boundaryEnd, 0) { }

        /// <summary>
        /// Validates, then keeps the location and passes isError false.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        internal OraPrecedingBoundary(Choice<SqlUnboundedPreceding, SqlWindowFramePreceding> precedingValue, SqlKeyword and, OraPrecedingBoundaryEnd boundaryEnd, ref LocationInfo locationInfo) : this(ref locationInfo, MemberValidation(precedingValue, and, boundaryEnd) ? precedingValue : default, and, boundaryEnd) { }

        /// <summary>
        /// The int only tells this unchecked overload apart from the validating one.
        /// Serializer.CreateObject calls it, so no null check runs on deserialized members.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected OraPrecedingBoundary(Choice<SqlUnboundedPreceding, SqlWindowFramePreceding> precedingValue, SqlKeyword and, OraPrecedingBoundaryEnd boundaryEnd, int __filler) : base(0)
        {
            PrecedingValue = precedingValue;
            And = and;
            BoundaryEnd = boundaryEnd;
        }
        
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected OraPrecedingBoundary(ref LocationInfo locationInfo, Choice<SqlUnboundedPreceding, SqlWindowFramePreceding> precedingValue, SqlKeyword and, OraPrecedingBoundaryEnd boundaryEnd) : base(ref locationInfo, false)
        {
            PrecedingValue = precedingValue;
            And = and;
            BoundaryEnd = boundaryEnd;
        }

        /// <summary>
        /// Location constructor that leaves the error flag to the caller.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected OraPrecedingBoundary(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError)
        {
        }

        /// <summary>
        /// Error node made from raw text atoms, as NodeFactory requests.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected internal OraPrecedingBoundary(Sequence<global::Zenletia.Common.AST.PlainAtom> text) : base(text)
        {
        }

        /// <summary>
        /// Error node with only a location; isError is passed as true.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected internal OraPrecedingBoundary(ref LocationInfo locationInfo) : base(ref locationInfo, true)
        {
        }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected OraPrecedingBoundary(PlainAtom node) : base(node)
        {
        }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected override int AstType
        {
            get
            {
                return OraConstants.PrecedingBoundary;
            }
        }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            // Slot indices must stay aligned with SlotCount and with the serializer order. Any
            // index outside 0 to 2 throws ArgumentException.
            switch(index)
            {
                case 0: return PrecedingValue.Fill(ref slot);
                case 1: return slot.Fill((Atom)And);
                // BoundaryEnd is filled as a compound, unlike the Choice in slot 0, which fills
                // the slot itself.
                case 2: return slot.Fill((ICompound)BoundaryEnd);
                default: throw new ArgumentException("Index out of bounds");
            }
        }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected override int SlotCount
        {
            get
            {
                return 3;
            }
        }



        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public static global::Zenletia.Common.AST.Factory<OraPrecedingBoundary, Builder> Factory
        {
            get
            {
                // Created once and cached in the static field.
                return factory ?? (factory = new NodeFactory());
            }
        }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public OraPrecedingBoundary Copy(Choice<SqlUnboundedPreceding, SqlWindowFramePreceding> precedingValue = default,OraPrecedingBoundaryEnd boundaryEnd = null,global::Zenletia.Common.Tools.ICopyTrackerTokenSource trackerTokenSource = null)
        {
            // A Choice argument of Kind ChoiceKind.Null or a null boundaryEnd keeps the current
            // member, so callers pass only what changes. And is always carried over.
            OraPrecedingBoundary result = OraEmit.Instance.CreatePrecedingBoundary(precedingValue.Kind == ChoiceKind.Null ? PrecedingValue : precedingValue,And,boundaryEnd ?? BoundaryEnd);
            // Associates the result with this node through the optional token source.
            TrackCopy(result, trackerTokenSource);
            return result;
        }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx)
        {
            // Sends all three members, And included, through ctx and rebuilds the node from
            // whatever ctx returns.
            return OraEmit.Instance.CreatePrecedingBoundary(ctx.Apply<SqlUnboundedPreceding,SqlWindowFramePreceding>(PrecedingValue),ctx.Apply<SqlKeyword>(And),ctx.Apply<OraPrecedingBoundaryEnd>(BoundaryEnd));
        }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        class NodeFactory : global::Zenletia.Common.AST.Factory<OraPrecedingBoundary, Builder>
        {
            protected override OraPrecedingBoundary CreateErrorNode(ref LocationInfo location)
            {
                // Location-only error node.
                return new OraPrecedingBoundary(ref location);
            }

            protected override OraPrecedingBoundary CreateErrorNode(Sequence<global::Zenletia.Common.AST.PlainAtom> text)
            {
                return new OraPrecedingBoundary(text);
            }

            /// <summary>
            /// Returns a builder seeded from the node, which later copies it instead of creating a
            /// new node.
            /// </summary>
            public override Builder CreateBuilder(OraPrecedingBoundary node)
            {
                return new Builder(node);
            }
        }

        /// <summary>
        /// Registered through MEF under the ISerializerDelegate contract.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        [Export(typeof(ISerializerDelegate))]
        internal class Serializer : CompoundSerializer<OraPrecedingBoundary>
        {
            public override long Key
            {
                get { return uniqueKey; }
            }

            protected override void WriteChildren(OraPrecedingBoundary node, SerializerContext ctx)
            {
                // PrecedingValue serializes itself, while the two node members go through
                // ctx.Write. The order here must match CreateObject.
                node.PrecedingValue.Serialize(ctx);
                ctx.Write<SqlKeyword>(node.And);
                ctx.Write<OraPrecedingBoundaryEnd>(node.BoundaryEnd);
            }

            protected override OraPrecedingBoundary CreateObject(SerializerContext ctx)
            {                
                // Left-to-right argument evaluation reads the three members in the written order,
                // then uses the unvalidated filler constructor.
                return new OraPrecedingBoundary(Choice<SqlUnboundedPreceding, SqlWindowFramePreceding>.Read(ctx),(SqlKeyword)ctx.Read(),(OraPrecedingBoundaryEnd)ctx.Read(),0);
            }
        }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public class Builder : CompoundBuilder<OraPrecedingBoundary>
        {
            /// <summary>
            /// The Choice member keeps a plain value and an optional lazy builder, and BuildImpl
            /// prefers the builder.
            /// </summary>
            Choice<SqlUnboundedPreceding, SqlWindowFramePreceding> precedingValue;
            ChoiceBuilder<SqlUnboundedPreceding, SqlWindowFramePreceding> precedingValueBuilder;
            /// <summary>
            /// Wrapper that holds either the end node itself or a builder for it. It is set through
            /// SetValue or SetBuilder with this builder as owner, and BuildImpl reads it with
            /// GetValue.
            /// </summary>
            global::Zenletia.Common.AST.BaseBuilder.Member<OraPrecedingBoundaryEnd> boundaryEnd;
            
            public Builder(OraPrecedingBoundary origin = null) : base(origin)
            {
                if(origin != null) {
                    // Only the Choice and BoundaryEnd are copied. And stays with the origin and is
                    // reused by Copy.
                    precedingValue = origin.PrecedingValue; boundaryEnd.Value = origin.BoundaryEnd;
                }
            }

            public override int TypeId
            {
                get { return OraConstants.PrecedingBoundary; }
            }

            public global::Zenletia.Common.AST.ChoiceBuilder<SqlUnboundedPreceding, SqlWindowFramePreceding> PrecedingValueBuilder
            {
                // Lazily created from the current value. Its edits apply at BuildImpl.
                get { return precedingValueBuilder ?? (precedingValueBuilder = CreateChoiceBuilder<SqlUnboundedPreceding, SqlWindowFramePreceding>(precedingValue)); }
            }

            public global::Zenletia.Common.AST.Choice<SqlUnboundedPreceding, SqlWindowFramePreceding> PrecedingValue
            {
                get
                {
                    return this.precedingValue;
                }
                set
                {
                    // The null check applies only when the builder has no origin.
                    if(Origin == null && value.Value == null) throw new ArgumentNullException("value", "PrecedingValue value can't be null.");
                    this.precedingValue = value;
                    SetModified();
                    // Clears the choice builder so that the value just assigned is the one that
                    // gets built.
                    this.precedingValueBuilder = null;
                }
            }
            
            public OraPrecedingBoundaryEnd BoundaryEnd
            {
                get { return boundaryEnd.Value; }
                // Unlike PrecedingValue, null is rejected here even when the builder has an
                // origin.
                set { boundaryEnd.SetValue(value ?? throw new ArgumentNullException("value", "BoundaryEnd value can't be null."), this); }
            }

            public TBuilder GetBoundaryEndBuilder<TNode, TBuilder>(global::Zenletia.Common.AST.IBuilderFactory<TNode, TBuilder> factory) where TNode : OraPrecedingBoundaryEnd where TBuilder : global::Zenletia.Common.AST.BaseBuilder, global::Zenletia.Common.AST.IAstBuilder<TNode>
            {
                // Returns a typed child builder for BoundaryEnd, obtained through the given
                // factory and stored in the boundaryEnd member.
                return GetBuilder(factory, ref boundaryEnd);
            }

            public void SetBoundaryEndBuilder<TNode>(global::Zenletia.Common.AST.IAstBuilder<TNode> builder) where TNode : OraPrecedingBoundaryEnd
            {
                // Installs an existing child builder for BoundaryEnd, with this builder as owner.
                boundaryEnd.SetBuilder(builder, this);
            }

            public MemberProxy<OraPrecedingBoundaryEnd> GetBoundaryEndSlot()
            {
                // The static ref-returning lambda gives the proxy access to this builder's own
                // boundaryEnd field in place, so changes through the proxy land in the field
                // rather than in a copy.
                return CreateMemberProxy<OraPrecedingBoundary.Builder, OraPrecedingBoundaryEnd>(this, static builder => ref builder.boundaryEnd);
            }

            [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
            protected override OraPrecedingBoundary BuildImpl()
            {
                // With an origin the node is copied. Without one, a new node is created.
                if(Origin !=null)
                {
                    OraPrecedingBoundary origin = Origin;
                    // Builds the choice builder if there is one and stores the result back in the
                    // field.
                    var __precedingValue = precedingValueBuilder != null ? precedingValue = precedingValueBuilder.Build() : precedingValue;
                    // The origin's And is kept by Copy.
                    return origin.Copy(__precedingValue,boundaryEnd.GetValue(),CopyTrackerToken);
                }
                else
                {
                    try
                    {
                        // Without an origin, OraEmit receives the preceding value, the end node
                        // and the comments, but no And from here. An ArgumentNullException is
                        // turned into a missing-member exception.
                        return OraEmit.Instance.PrecedingBoundary(precedingValueBuilder != null ? precedingValue = precedingValueBuilder.Build() : precedingValue,boundaryEnd.GetValue(),Comments);
                    }
                    catch(ArgumentNullException ex) { throw GetMissingMemberException(ex); }
                }
            }


            
        }
#pragma warning restore 1591
    }
}
