/*
 * Defines a pattern node that pairs an SclIdent with an SclSimplePattern in read-only fields, plus
 * a lazily created factory, a serializer and a mutable builder. A node comes from one of three
 * sources: validating constructors that reject a null member, error constructors that leave both
 * members unset, or the serializer, which reads Id and then SimplePattern in the order
 * WriteChildren wrote them. Tree walkers reach the two members through GetSlot as slots 0 and 1.
 * Edits go through Builder or Copy. A builder seeded from an existing node ends in Copy, so
 * members it leaves null keep the origin's values, while a builder with no origin emits a new node
 * through SclEmit.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using System.ComponentModel.Composition;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using Snowflake.SnowConvert.Scala.AST;

namespace Snowflake.SnowConvert.Scala.AST
{
    public class SclIdSimplePattern : SclCompound
    {
        /// <summary>
        /// Slot 0. Only constructors set it, and error nodes built from a location or from text
        /// leave it null.
        /// </summary>
        public readonly SclIdent Id;
        public readonly SclSimplePattern SimplePattern;

        public const string NodeName = "IdSimplePattern";

        /// <summary>
        /// The check runs as an argument of the chained call, so a null member throws
        /// ArgumentNullException before any base constructor runs. MemberValidation either throws
        /// or returns true, so the conditional always passes id through.
        /// </summary>
        [ExcludeFromCodeCoverage] internal SclIdSimplePattern(SclIdent id, SclSimplePattern simplePattern) : this(MemberValidation(id, simplePattern) ? id : null, simplePattern, 0) { }
        /// <summary>
        /// Id is tested first, so when both members are null the exception names Id.
        /// </summary>
        [ExcludeFromCodeCoverage] private static bool MemberValidation(SclIdent id, SclSimplePattern simplePattern) { var nullMemberName = id is null ? "Id" : simplePattern is null ? "SimplePattern" : null; if (nullMemberName != null) { throw new ArgumentNullException(nullMemberName, "SclIdSimplePattern must not contain null members."); } return true; }
        /// <summary>
        /// The int parameter only gives this overload a signature distinct from the validating one,
        /// which takes the same member types. No null check happens here, and the serializer calls
        /// it with 0.
        /// </summary>
        [ExcludeFromCodeCoverage] protected SclIdSimplePattern(SclIdent id, SclSimplePattern simplePattern, int __filler) : base(0) { Id = id; SimplePattern = simplePattern; }
        [ExcludeFromCodeCoverage] internal SclIdSimplePattern(SclIdent id, SclSimplePattern simplePattern, ref LocationInfo locationInfo) : this(ref locationInfo, MemberValidation(id, simplePattern) ? id : null, simplePattern) { }
        [ExcludeFromCodeCoverage] protected SclIdSimplePattern(ref LocationInfo locationInfo, SclIdent id, SclSimplePattern simplePattern) : base(ref locationInfo, false) { Id = id; SimplePattern = simplePattern; }
        [ExcludeFromCodeCoverage] protected SclIdSimplePattern(ref LocationInfo locationInfo, Boolean isError) : base(ref locationInfo, isError) { }
        [ExcludeFromCodeCoverage] protected internal SclIdSimplePattern(Sequence<PlainAtom> text) : base(text) { }
        /// <summary>
        /// Error node: both members stay null and the base is flagged as an error.
        /// </summary>
        [ExcludeFromCodeCoverage] protected internal SclIdSimplePattern(ref LocationInfo locationInfo) : base(ref locationInfo, isError: true) { }
        [ExcludeFromCodeCoverage] protected SclIdSimplePattern(PlainAtom node) : base(node) { }
        [ExcludeFromCodeCoverage] protected override Int32 AstType => SclConstants.IdSimplePattern;
        /// <summary>
        /// Index 0 maps to Id and index 1 to SimplePattern. Any other index throws, so SlotCount
        /// must stay 2 while the switch has two cases.
        /// </summary>
        [ExcludeFromCodeCoverage] protected override Int32 GetSlot(Int32 index, ref Slot slot) => index switch
            {
                0 => slot.Fill(Id),
                1 => slot.Fill(SimplePattern),
                _ => throw new ArgumentException("Index out of bounds"),
            };
        [ExcludeFromCodeCoverage] protected override Int32 SlotCount => 2;
        private static Factory139 factory;
        /// <summary>
        /// The factory is created on first access and reused after that. Its CreateBuilder seeds a
        /// Builder from an existing node.
        /// </summary>
        [ExcludeFromCodeCoverage] public static Factory<SclIdSimplePattern, Builder> Factory => factory ??= new Factory139();
        /// <summary>
        /// A null argument keeps the current member. For example, Copy(simplePattern: p) yields a
        /// node with this.Id and p, and TrackCopy then records the copy with the optional token
        /// source.
        /// </summary>
        [ExcludeFromCodeCoverage] public SclIdSimplePattern Copy(SclIdent id = null, SclSimplePattern simplePattern = null, ICopyTrackerTokenSource trackerTokenSource = null)
        {
            // The cast to object makes this a reference comparison, so no overloaded == on
            // SclIdent takes part.
            var copy = SclEmit.Instance.CreateIdSimplePattern((object)id == null ? this.Id : id, simplePattern ?? this.SimplePattern);
            TrackCopy(copy, trackerTokenSource);
            return copy;
        }
        /// <summary>
        /// Builds a new node from what the replacer context returns for each child, Id first and
        /// then SimplePattern.
        /// </summary>
        [ExcludeFromCodeCoverage] protected override Compound Replace(ReplacerContext ctx) => SclEmit.Instance.CreateIdSimplePattern(ctx.Apply(this.Id), ctx.Apply(this.SimplePattern));
        [ExcludeFromCodeCoverage]
        private class Factory139 : Factory<SclIdSimplePattern, Builder>
        {
            protected override SclIdSimplePattern CreateErrorNode(ref LocationInfo location) => new SclIdSimplePattern(ref location);
            protected override SclIdSimplePattern CreateErrorNode(Sequence<PlainAtom> text) => new SclIdSimplePattern(text);
            public override Builder CreateBuilder(SclIdSimplePattern node) => new Builder(node);
        }
        [ExcludeFromCodeCoverage]
        [Export(typeof(ISerializerDelegate))]
        internal class Serializer : CompoundSerializer<SclIdSimplePattern>
        {
            public override Int64 Key => uniqueKey;
            /// <summary>
            /// Identifies this serializer among the exported delegates, so it must stay distinct
            /// from the keys of the other node serializers.
            /// </summary>
            private const Int64 uniqueKey = 637654077581085457L;
            /// <summary>
            /// The write order must mirror the reads in CreateObject: Id first, then SimplePattern.
            /// </summary>
            protected override void WriteChildren(SclIdSimplePattern node, SerializerContext ctx)
            {
                ctx.Write(node.Id);
                ctx.Write(node.SimplePattern);
            }
            /// <summary>
            /// Goes through the unchecked constructor, so no null check runs on the values read
            /// back.
            /// </summary>
            protected override SclIdSimplePattern CreateObject(SerializerContext ctx) => new SclIdSimplePattern((SclIdent)ctx.Read(), (SclSimplePattern)ctx.Read(), 0);
        }
        [ExcludeFromCodeCoverage]
        public new class Builder : CompoundBuilder<SclIdSimplePattern>
        {
            /// <summary>
            /// When an origin is given, both members are seeded from it, and BuildImpl later copies
            /// that origin instead of emitting a fresh node.
            /// </summary>
            public Builder(SclIdSimplePattern origin = null) : base(origin)
            {
                if (origin != null)
                {
                    this.id = origin.Id;
                    this.simplePattern.Value = origin.SimplePattern;
                }
            }
            public override System.Int32 TypeId => SclConstants.IdSimplePattern;

            private SclIdent id;
            public SclIdent Id
            {
                get => this.id;
                set
                {
                    // Null is refused only when the builder has no origin. With an origin, a null
                    // Id reaches Copy as null, and Copy keeps the origin's Id.
                    if (this.Origin == null && value == null) { throw new ArgumentNullException(nameof(value), "Id value can't be null."); }
                    this.id = value;
                    this.SetModified();
                }
            }
            private Member<SclSimplePattern> simplePattern;
            public SclSimplePattern SimplePattern
            {
                get => this.simplePattern.Value;
                // Unlike Id, null is refused here even when the builder has an origin.
                set => this.simplePattern.SetValue(value ?? throw new ArgumentNullException(nameof(value), "SimplePattern value can't be null."), this);
            }
            /// <summary>
            /// Hands out a nested builder for the SimplePattern member, created with the given
            /// factory and held in this builder's member slot.
            /// </summary>
            public TBuilder GetSimplePatternBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode : SclSimplePattern where TBuilder : BaseBuilder, IAstBuilder<TNode> => ((IBaseBuilder)this).GetBuilder(factory, ref this.simplePattern);
            public void SetSimplePatternBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : SclSimplePattern => this.simplePattern.SetBuilder(builder, this);
            public MemberProxy<SclSimplePattern> GetSimplePatternSlot() => CreateMemberProxy(this, builder => ref builder.simplePattern);
            /// <summary>
            /// Without an origin, an ArgumentNullException raised while emitting is rethrown as
            /// this builder's missing-member exception.
            /// </summary>
            protected override SclIdSimplePattern BuildImpl()
            {
                if (this.Origin != null)
                {
                    return this.Origin.Copy(this.id, this.simplePattern.GetValue(), this.CopyTrackerToken);
                }
                try
                {
                    return SclEmit.Instance.IdSimplePattern(this.id, this.simplePattern.GetValue()) ;
                }
                catch (ArgumentNullException e) { throw this.GetMissingMemberException(e); }
            }
        }
    }
}
