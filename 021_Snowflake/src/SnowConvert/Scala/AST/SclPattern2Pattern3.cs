/*
 * Wraps one required SclPattern3 as an SclPattern2 and forwards both name lookups to the wrapped
 * pattern. The validating constructors and the builder's setter check the member for null. Error
 * constructors leave it null, and the serializer's reader skips the check. Copy and Replace both
 * rebuild through SclEmit. Copy forwards its arguments to the inner SclPattern3.Copy and wraps the
 * result, while Replace wraps whatever the replacer returns for the child. The builder emits a new
 * node on every call, even when it was seeded from an origin.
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
    public class SclPattern2Pattern3 : SclPattern2
    {
        public readonly SclPattern3 Pattern3;

        public const string NodeName = "Pattern2Pattern3";

        /// <summary>
        /// Forwards to the wrapped pattern, which an error node does not have.
        /// </summary>
        public override string GetName() => Pattern3.GetName();
        public override string[] GetNames() => Pattern3.GetNames();

        /// <summary>
        /// Validation runs as an argument of the chained call, so a null pattern3 throws before the
        /// base constructor runs.
        /// </summary>
        [ExcludeFromCodeCoverage] internal SclPattern2Pattern3(SclPattern3 pattern3) : this(MemberValidation(pattern3) ? pattern3 : null, 0) { }
        [ExcludeFromCodeCoverage] private static bool MemberValidation(SclPattern3 pattern3) { var nullMemberName = pattern3 is null ? "Pattern3" : null; if (nullMemberName != null) { throw new ArgumentNullException(nullMemberName, "SclPattern2Pattern3 must not contain null members."); } return true; }
        /// <summary>
        /// The int parameter only makes this unchecked overload distinct from the validating one,
        /// and the serializer calls it with 0.
        /// </summary>
        [ExcludeFromCodeCoverage] protected SclPattern2Pattern3(SclPattern3 pattern3, int __filler) : base(0) { Pattern3 = pattern3; }
        [ExcludeFromCodeCoverage] internal SclPattern2Pattern3(SclPattern3 pattern3, ref LocationInfo locationInfo) : this(ref locationInfo, MemberValidation(pattern3) ? pattern3 : null) { }
        [ExcludeFromCodeCoverage] protected SclPattern2Pattern3(ref LocationInfo locationInfo, SclPattern3 pattern3) : base(ref locationInfo, false) { Pattern3 = pattern3; }
        [ExcludeFromCodeCoverage] protected SclPattern2Pattern3(ref LocationInfo locationInfo, Boolean isError) : base(ref locationInfo, isError) { }
        [ExcludeFromCodeCoverage] protected internal SclPattern2Pattern3(Sequence<PlainAtom> text) : base(text) { }
        [ExcludeFromCodeCoverage] protected internal SclPattern2Pattern3(ref LocationInfo locationInfo) : base(ref locationInfo, isError: true) { }
        [ExcludeFromCodeCoverage] protected SclPattern2Pattern3(PlainAtom node) : base(node) { }
        [ExcludeFromCodeCoverage] protected override Int32 AstType => SclConstants.Pattern2Pattern3;
        /// <summary>
        /// The only valid index is 0. Any other index throws, matching a SlotCount of 1.
        /// </summary>
        [ExcludeFromCodeCoverage] protected override Int32 GetSlot(Int32 index, ref Slot slot) => index switch
            {
                0 => slot.Fill(Pattern3),
                _ => throw new ArgumentException("Index out of bounds"),
            };
        [ExcludeFromCodeCoverage] protected override Int32 SlotCount => 1;
        private static Factory138 factory;
        [ExcludeFromCodeCoverage] public static Factory<SclPattern2Pattern3, Builder> Factory => factory ??= new Factory138();
        /// <summary>
        /// The parameters belong to SclPattern3.Copy and are passed straight through with the same
        /// token source, so the inner copy and this wrapper are each tracked. For example,
        /// Copy(simplePattern: p) asks the inner pattern to copy itself with p and wraps that
        /// result in a new node.
        /// </summary>
        [ExcludeFromCodeCoverage] public SclPattern2Pattern3 Copy(SclSimplePattern simplePattern = null, Sequence<SclIdSimplePattern> simplePatternSeq = null, ICopyTrackerTokenSource trackerTokenSource = null)
        {
            var copy = SclEmit.Instance.CreatePattern2Pattern3(this.Pattern3.Copy(simplePattern, simplePatternSeq, trackerTokenSource));
            TrackCopy(copy, trackerTokenSource);
            return copy;
        }
        /// <summary>
        /// Rebuilds the wrapper around whatever the replacer context returns for the single child.
        /// </summary>
        [ExcludeFromCodeCoverage] protected override Compound Replace(ReplacerContext ctx) => SclEmit.Instance.CreatePattern2Pattern3(ctx.Apply(this.Pattern3));
        [ExcludeFromCodeCoverage]
        private class Factory138 : Factory<SclPattern2Pattern3, Builder>
        {
            protected override SclPattern2Pattern3 CreateErrorNode(ref LocationInfo location) => new SclPattern2Pattern3(ref location);
            protected override SclPattern2Pattern3 CreateErrorNode(Sequence<PlainAtom> text) => new SclPattern2Pattern3(text);
            public override Builder CreateBuilder(SclPattern2Pattern3 node) => new Builder(node);
        }
        [ExcludeFromCodeCoverage]
        [Export(typeof(ISerializerDelegate))]
        internal class Serializer : CompoundSerializer<SclPattern2Pattern3>
        {
            public override Int64 Key => uniqueKey;
            /// <summary>
            /// Identifies this serializer among the exported delegates, so it must stay distinct
            /// from the other node serializers' keys.
            /// </summary>
            private const Int64 uniqueKey = 637654067895654371L;
            protected override void WriteChildren(SclPattern2Pattern3 node, SerializerContext ctx)
            {
                ctx.Write(node.Pattern3);
            }
            /// <summary>
            /// Reads the single child written by WriteChildren and passes it to the unchecked
            /// constructor, with no null check.
            /// </summary>
            protected override SclPattern2Pattern3 CreateObject(SerializerContext ctx) => new SclPattern2Pattern3((SclPattern3)ctx.Read(), 0);
        }
        [ExcludeFromCodeCoverage]
        public new class Builder : CompoundBuilder<SclPattern2Pattern3>
        {
            /// <summary>
            /// The member is seeded from the origin, but BuildImpl never consults Origin, so the
            /// result is a new node rather than one made through Copy.
            /// </summary>
            public Builder(SclPattern2Pattern3 origin = null) : base(origin)
            {
                if (origin != null)
                {
                    this.pattern3.Value = origin.Pattern3;
                }
            }
            public override System.Int32 TypeId => SclConstants.Pattern2Pattern3;
            private Member<SclPattern3> pattern3;
            public SclPattern3 Pattern3
            {
                get => this.pattern3.Value;
                // Null is always refused, whether or not the builder has an origin.
                set => this.pattern3.SetValue(value ?? throw new ArgumentNullException(nameof(value), "Pattern3 value can't be null."), this);
            }
            /// <summary>
            /// Hands out a nested builder for Pattern3, created with the given factory and held in
            /// this builder's member slot.
            /// </summary>
            public TBuilder GetPattern3Builder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode : SclPattern3 where TBuilder : BaseBuilder, IAstBuilder<TNode> => ((IBaseBuilder)this).GetBuilder(factory, ref this.pattern3);
            public SclPattern3.Builder GetPattern3Builder() => this.GetPattern3Builder(SclPattern3.Factory);
            public void SetPattern3Builder<TNode>(IAstBuilder<TNode> builder) where TNode : SclPattern3 => this.pattern3.SetBuilder(builder, this);
            public MemberProxy<SclPattern3> GetPattern3Slot() => CreateMemberProxy(this, builder => ref builder.pattern3);
            /// <summary>
            /// Emits through SclEmit on every call. An ArgumentNullException raised there is
            /// rethrown as this builder's missing-member exception.
            /// </summary>
            protected override SclPattern2Pattern3 BuildImpl()
            {
                try
                {
                    return SclEmit.Instance.Pattern2Pattern3(this.pattern3.GetValue()) ;
                }
                catch (ArgumentNullException e) { throw this.GetMissingMemberException(e); }
            }
        }
    }
}
