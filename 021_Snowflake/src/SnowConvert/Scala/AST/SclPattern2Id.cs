/*
 * Defines a pattern node made of a required SclIdent followed by an optional punctuator and an
 * optional SclPattern3, and reports the identifier's text as its single name. The validating
 * constructors and a builder with no origin refuse a null Id. At and Pattern3 are Option values
 * and may be empty. GetSlot, the serializer, Copy and Replace all handle the members in one order:
 * Id, At, Pattern3. The builder stores At as a nullable flag rather than a punctuator, and Copy
 * turns true into the At punctuator and false into an empty option.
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
    public class SclPattern2Id : SclPattern2
    {
        public readonly SclIdent Id;
        /// <summary>
        /// Copy and the builder can only set this to Punctuator.At or leave it empty.
        /// </summary>
        public readonly Option<SclPunctuator> At;
        public readonly Option<SclPattern3> Pattern3;

        public const string NodeName = "Pattern2Id";

        /// <summary>
        /// Relies on a non-null Id, which error nodes do not set.
        /// </summary>
        public override string GetName() => Id.Text;
        /// <summary>
        /// Always a one-element array that holds GetName's result.
        /// </summary>
        public override string[] GetNames() => new string[] { GetName() };

        [ExcludeFromCodeCoverage] internal SclPattern2Id(SclIdent id, Option<SclPunctuator> at, Option<SclPattern3> pattern3) : this(MemberValidation(id) ? id : null, at, pattern3, 0) { }
        /// <summary>
        /// Only Id is checked, because At and Pattern3 are Option values that may be empty.
        /// </summary>
        [ExcludeFromCodeCoverage] private static bool MemberValidation(SclIdent id) { var nullMemberName = id is null ? "Id" : null; if (nullMemberName != null) { throw new ArgumentNullException(nullMemberName, "SclPattern2Id must not contain null members."); } return true; }
        [ExcludeFromCodeCoverage] protected SclPattern2Id(SclIdent id, Option<SclPunctuator> at, Option<SclPattern3> pattern3, int __filler) : base(0) { Id = id; At = at; Pattern3 = pattern3; }
        [ExcludeFromCodeCoverage] internal SclPattern2Id(SclIdent id, Option<SclPunctuator> at, Option<SclPattern3> pattern3, ref LocationInfo locationInfo) : this(ref locationInfo, MemberValidation(id) ? id : null, at, pattern3) { }
        [ExcludeFromCodeCoverage] protected SclPattern2Id(ref LocationInfo locationInfo, SclIdent id, Option<SclPunctuator> at, Option<SclPattern3> pattern3) : base(ref locationInfo, false) { Id = id; At = at; Pattern3 = pattern3; }
        [ExcludeFromCodeCoverage] protected SclPattern2Id(ref LocationInfo locationInfo, Boolean isError) : base(ref locationInfo, isError) { }
        [ExcludeFromCodeCoverage] protected internal SclPattern2Id(Sequence<PlainAtom> text) : base(text) { }
        [ExcludeFromCodeCoverage] protected internal SclPattern2Id(ref LocationInfo locationInfo) : base(ref locationInfo, isError: true) { }
        [ExcludeFromCodeCoverage] protected SclPattern2Id(PlainAtom node) : base(node) { }
        [ExcludeFromCodeCoverage] protected override Int32 AstType => SclConstants.Pattern2Id;
        /// <summary>
        /// At and Pattern3 fill the slot through their Option wrappers rather than through
        /// slot.Fill directly.
        /// </summary>
        [ExcludeFromCodeCoverage] protected override Int32 GetSlot(Int32 index, ref Slot slot) => index switch
            {
                0 => slot.Fill(Id),
                1 => At.Fill(ref slot),
                2 => Pattern3.Fill(ref slot),
                _ => throw new ArgumentException("Index out of bounds"),
            };
        [ExcludeFromCodeCoverage] protected override Int32 SlotCount => 3;
        private static Factory137 factory;
        [ExcludeFromCodeCoverage] public static Factory<SclPattern2Id, Builder> Factory => factory ??= new Factory137();
        /// <summary>
        /// A null id keeps this.Id. The at argument has three states: null keeps this.At, true sets
        /// Punctuator.At and false clears it. For example, Copy(at: false) on a node that has a
        /// punctuator yields the same Id and Pattern3 with an empty At. A pattern3 argument without
        /// a value keeps this.Pattern3, while an empty Option passed as the value clears it.
        /// </summary>
        [ExcludeFromCodeCoverage] public SclPattern2Id Copy(SclIdent id = null, Boolean? at = null, Option<SclPattern3>? pattern3 = null, ICopyTrackerTokenSource trackerTokenSource = null)
        {
            // Both casts are needed so that the two branches of the inner conditional share the
            // type Option<SclPunctuator>.
            var copy = SclEmit.Instance.CreatePattern2Id((object)id == null ? this.Id : id, at.HasValue ? at.Value ? (Option<SclPunctuator>)(SclPunctuator)Punctuator.At : (Option<SclPunctuator>)Option.Empty : this.At, pattern3.HasValue ? pattern3.Value : this.Pattern3);
            TrackCopy(copy, trackerTokenSource);
            return copy;
        }
        [ExcludeFromCodeCoverage] protected override Compound Replace(ReplacerContext ctx) => SclEmit.Instance.CreatePattern2Id(ctx.Apply(this.Id), ctx.Apply(this.At), ctx.Apply(this.Pattern3));
        [ExcludeFromCodeCoverage]
        private class Factory137 : Factory<SclPattern2Id, Builder>
        {
            protected override SclPattern2Id CreateErrorNode(ref LocationInfo location) => new SclPattern2Id(ref location);
            protected override SclPattern2Id CreateErrorNode(Sequence<PlainAtom> text) => new SclPattern2Id(text);
            public override Builder CreateBuilder(SclPattern2Id node) => new Builder(node);
        }
        [ExcludeFromCodeCoverage]
        [Export(typeof(ISerializerDelegate))]
        internal class Serializer : CompoundSerializer<SclPattern2Id>
        {
            public override Int64 Key => uniqueKey;
            /// <summary>
            /// Identifies this serializer among the exported delegates, so it must stay distinct
            /// from the keys of the other node serializers.
            /// </summary>
            private const Int64 uniqueKey = 637667362646246564L;
            protected override void WriteChildren(SclPattern2Id node, SerializerContext ctx)
            {
                ctx.Write(node.Id);
                // Each Option writes itself, and CreateObject reads them back with Option<T>.Read
                // in the same order, after Id.
                node.At.Serialize(ctx);
                node.Pattern3.Serialize(ctx);
            }
            /// <summary>
            /// Goes through the unchecked constructor, so no null check runs on the Id read back.
            /// </summary>
            protected override SclPattern2Id CreateObject(SerializerContext ctx) => new SclPattern2Id((SclIdent)ctx.Read(), Option<SclPunctuator>.Read(ctx), Option<SclPattern3>.Read(ctx), 0);
        }
        [ExcludeFromCodeCoverage]
        public new class Builder : CompoundBuilder<SclPattern2Id>
        {
            public Builder(SclPattern2Id origin = null) : base(origin)
            {
                if (origin != null)
                {
                    this.id = origin.Id;
                    // The flag becomes true only when the origin has a punctuator. Otherwise it
                    // stays null, and Copy reads null as keeping the origin's empty At.
                    if (origin.At.HasValue)
                    {
                        this.at = origin.At.HasValue;
                    }
                    // Pattern3 is seeded only when the origin has one, so the member stays unset
                    // otherwise.
                    if (origin.Pattern3.HasValue)
                    {
                        this.pattern3.Value = origin.Pattern3.Value;
                    }
                }
            }
            public override System.Int32 TypeId => SclConstants.Pattern2Id;

            private SclIdent id;
            public SclIdent Id
            {
                get => this.id;
                set
                {
                    // Null is refused only without an origin. With an origin, a null Id reaches
                    // Copy, which keeps the origin's Id.
                    if (this.Origin == null && value == null) { throw new ArgumentNullException(nameof(value), "Id value can't be null."); }
                    this.id = value;
                    this.SetModified();
                }
            }
            /// <summary>
            /// With an origin, null means the origin's At is kept unchanged.
            /// </summary>
            private Boolean? at;
            public Boolean? At
            {
                get => this.at;
                set
                {
                    this.at = value;
                    this.SetModified();
                }
            }
            private Member<SclPattern3> pattern3;
            public SclPattern3 Pattern3
            {
                get => this.pattern3.Value;
                // No null check here, because Pattern3 is optional.
                set => this.pattern3.SetValue(value, this);
            }
            public TBuilder GetPattern3Builder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode : SclPattern3 where TBuilder : BaseBuilder, IAstBuilder<TNode> => ((IBaseBuilder)this).GetBuilder(factory, ref this.pattern3);
            /// <summary>
            /// Shortcut that uses SclPattern3's own factory for the nested builder.
            /// </summary>
            public SclPattern3.Builder GetPattern3Builder() => this.GetPattern3Builder(SclPattern3.Factory);
            public void SetPattern3Builder<TNode>(IAstBuilder<TNode> builder) where TNode : SclPattern3 => this.pattern3.SetBuilder(builder, this);
            public MemberProxy<SclPattern3> GetPattern3Slot() => CreateMemberProxy(this, builder => ref builder.pattern3);
            protected override SclPattern2Id BuildImpl()
            {
                if (this.Origin != null)
                {
                    // A pending nested Pattern3 builder is built first, and its result takes
                    // precedence over the stored value.
                    return this.Origin.Copy(this.id, this.at, this.pattern3.Builder?.Build() ?? this.pattern3.Value, this.CopyTrackerToken);
                }
                try
                {
                    // Only this fresh-node path passes the builder's Comments on to SclEmit.
                    return SclEmit.Instance.Pattern2Id(this.id, this.at, this.pattern3.Builder?.Build() ?? this.pattern3.Value, this.Comments);
                }
                catch (ArgumentNullException e) { throw this.GetMissingMemberException(e); }
            }
        }
    }
}
