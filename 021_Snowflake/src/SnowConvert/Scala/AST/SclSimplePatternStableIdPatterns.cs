/*
 * Represents a Scala pattern of the form StableId ( [Patterns] ): a stable identifier, an opening
 * punctuator, an optional list of sub-patterns and a closing punctuator. The validating
 * constructors require the identifier and both punctuators, while Patterns may be absent through
 * Option. GetSlot, the Serializer and Replace all walk the four children in the same fixed order:
 * identifier, left punctuator, patterns, right punctuator. The Builder tracks only the identifier
 * and the patterns. Copy always reuses the existing punctuators, and a fresh build gets its
 * punctuators from SclEmit together with the builder's Comments.
 */
namespace Snowflake.SnowConvert.Scala.AST
{
    using System.ComponentModel.Composition;
    using System.Diagnostics.CodeAnalysis;
    using Zenletia.Common.AST;
    using Zenletia.Common.Serialization;
    using Zenletia.Common.Tools;

    /// <remarks>
    /// BNF:
    /// StableIdPattern = StableId
    ///                 | StableId `(` [Patterns] `)`
    ///                 | StableId `@` [Pattern3]        -- Not implemented
    ///                 | VarId `@` [Pattern3]           -- Not implemented
    ///                 | `-` integerLiteral             -- Not implemented
    ///                 | `-` floatingPointLiteral       -- Not implemented
    ///                 | floatingPointLiteral		 -- Not implemented
    ///                 | BooleanLiteral                -- Not implemented
    ///                 | StringLiteral					 -- Not implemented
    /// </remarks>
    public class SclSimplePatternStableIdPatterns : SclSimplePattern
    {
        /// <summary>
        /// Required child, slot 0. It stays null on error-node constructors.
        /// </summary>
        public readonly SclStableId StableId;

        /// <summary>
        /// Opening punctuator, slot 1. It is never changed by Copy or by the Builder.
        /// </summary>
        public readonly SclPunctuator Lpar;

        /// <summary>
        /// Optional sub-patterns, slot 2. It may hold no value even on a valid node;
        /// MemberValidation does not check it.
        /// </summary>
        public readonly Option<SclPatterns> Patterns;

        /// <summary>
        /// Closing punctuator, slot 3. Like Lpar, it is carried over unchanged by Copy.
        /// </summary>
        public readonly SclPunctuator Rpar;

        public const string NodeName = "SimplePatternStableIdPatterns";
        /// <summary>
        /// Validation runs first in the initializer, so a null identifier or punctuator throws
        /// before any field is assigned. The ternary always forwards stableId, since validation
        /// returns true or throws.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal SclSimplePatternStableIdPatterns(SclStableId stableId, SclPunctuator lpar, Option<SclPatterns> patterns, SclPunctuator rpar)
            : this(MemberValidation(stableId, lpar, rpar)? stableId : default, lpar, patterns, rpar, 0)
        {
        }

        /// <summary>
        /// Checks the members in the order StableId, Lpar, Rpar and reports only the first null
        /// one. For example, if both lpar and rpar are null, the exception names Lpar.
        /// </summary>
        [ExcludeFromCodeCoverage]
        static bool MemberValidation(SclStableId stableId, SclPunctuator lpar, SclPunctuator rpar)
        {
            string nullMemberName =
                stableId == null? nameof(StableId) :
                lpar == null? nameof(Lpar) :
                rpar == null? nameof(Rpar) :
                null;

            if (nullMemberName != null)
                throw new System.ArgumentNullException(nullMemberName, "SclSimplePatternStableIdPatterns must not contain null members.");
            return true;
        }

        /// <summary>
        /// The int parameter only tells this overload apart from the validating one. No null checks
        /// happen, which the serializer depends on to rebuild nodes exactly.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected SclSimplePatternStableIdPatterns(SclStableId stableId, SclPunctuator lpar, Option<SclPatterns> patterns, SclPunctuator rpar, int __filler)
            : base(0)
        {
            this.StableId = stableId;
            this.Lpar = lpar;
            this.Patterns = patterns;
            this.Rpar = rpar;
        }

        /// <summary>
        /// Validating constructor that also records the source location.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal SclSimplePatternStableIdPatterns(SclStableId stableId, SclPunctuator lpar, Option<SclPatterns> patterns, SclPunctuator rpar, ref LocationInfo locationInfo)
            : this(ref locationInfo, MemberValidation(stableId, lpar, rpar)? stableId : default, lpar, patterns, rpar)
        {
        }

        /// <summary>
        /// Passes false for the base error flag: a normal node with a location and all four
        /// children assigned.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected SclSimplePatternStableIdPatterns(ref LocationInfo locationInfo, SclStableId stableId, SclPunctuator lpar, Option<SclPatterns> patterns, SclPunctuator rpar)
            : base(ref locationInfo, false)
        {
            this.StableId = stableId;
            this.Lpar = lpar;
            this.Patterns = patterns;
            this.Rpar = rpar;
        }

        /// <summary>
        /// Lets a derived type choose the error flag itself; all four children stay unset.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected SclSimplePatternStableIdPatterns(ref LocationInfo locationInfo, bool isError)
            : base(ref locationInfo, isError)
        {
        }

        /// <summary>
        /// Error node built from raw text; all children stay null or default.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal SclSimplePatternStableIdPatterns(Sequence<PlainAtom> text) : base(text)
        {
        }

        /// <summary>
        /// Error node at a location with the error flag set to true.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal SclSimplePatternStableIdPatterns(ref LocationInfo locationInfo)
            : base(ref locationInfo, true)
        {
        }

        [ExcludeFromCodeCoverage]
        protected SclSimplePatternStableIdPatterns(PlainAtom node) : base(node)
        {
        }

        [ExcludeFromCodeCoverage]
        protected override int AstType => SclConstants.SimplePatternStableIdPatterns;

        /// <summary>
        /// Option fills slot 2 itself, which lets it handle the case with no patterns. Any index
        /// outside 0 to 3 throws ArgumentException.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            switch (index)
            {
                case 0: return slot.Fill(this.StableId);
                case 1: return slot.Fill(this.Lpar);
                case 2: return this.Patterns.Fill(ref slot);
                case 3: return slot.Fill(this.Rpar);
                default: throw new System.ArgumentException("Index out of bounds");
            }
        }

        /// <summary>
        /// Four slots, matching cases 0 to 3 in GetSlot.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override int SlotCount => 4;

        /// <summary>
        /// Cached after the first read of Factory.
        /// </summary>
        static Factory<SclSimplePatternStableIdPatterns, Builder> factory;

        [ExcludeFromCodeCoverage]
        public static new Factory<SclSimplePatternStableIdPatterns, Builder> Factory
        {
            get
            {
                return factory != null ? factory : (factory = new Factory150());
            }
        }

        /// <summary>
        /// Connects the shared factory machinery to the error constructors and the Builder for this
        /// node type.
        /// </summary>
        [ExcludeFromCodeCoverage]
        class Factory150: Factory<SclSimplePatternStableIdPatterns, Builder>
        {
            protected override SclSimplePatternStableIdPatterns CreateErrorNode(ref LocationInfo location)
            {
                return new SclSimplePatternStableIdPatterns(ref location);
            }
            protected override SclSimplePatternStableIdPatterns CreateErrorNode(Sequence<PlainAtom> text)
            {
                return new SclSimplePatternStableIdPatterns(text);
            }
            public override Builder CreateBuilder(SclSimplePatternStableIdPatterns node)
            {
                return new Builder(node);
            }
        }

        /// <summary>
        /// patterns is a nullable Option, so leaving it out (null) keeps the current Patterns,
        /// while passing an Option with no value can clear them. Lpar and Rpar always come from
        /// this node.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public SclSimplePatternStableIdPatterns Copy(
            SclStableId stableId = default,
            Option<SclPatterns>? patterns = default,
            ICopyTrackerTokenSource trackerTokenSource = null)
        {
            var clone = SclEmit.Instance.CreateSimplePatternStableIdPatterns(
                stableId ?? this.StableId,
                this.Lpar,
                patterns ?? this.Patterns,
                this.Rpar);
            this.TrackCopy(clone, trackerTokenSource);
            return clone;
        }

        [ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx)
        {
            // Each of the four children goes through the replacer context in slot order, so a
            // replacement can target the punctuators too, unlike Copy.
            return SclEmit.Instance.CreateSimplePatternStableIdPatterns(
                ctx.Apply(this.StableId),
                ctx.Apply(this.Lpar),
                ctx.Apply(this.Patterns),
                ctx.Apply(this.Rpar));
        }

        const long uniqueKey = 637655102439004549L;

        [Export(typeof(ISerializerDelegate))]
        [ExcludeFromCodeCoverage]
        internal class Serializer : Compound.CompoundSerializer<SclSimplePatternStableIdPatterns>
        {
            public override long Key => uniqueKey;

            /// <summary>
            /// Write order is StableId, Lpar, Patterns, Rpar. Patterns are written through Option
            /// so that an absent value round-trips.
            /// </summary>
            protected override void WriteChildren(
                SclSimplePatternStableIdPatterns node,
                SerializerContext ctx)
            {
                ctx.Write(node.StableId);
                ctx.Write(node.Lpar);
                node.Patterns.Serialize(ctx);
                ctx.Write(node.Rpar);
            }

            protected override SclSimplePatternStableIdPatterns
                CreateObject(SerializerContext ctx)
            {
                // C# evaluates arguments left to right, so the four reads follow the write order.
                // Swapping any argument would mismatch the stream.
                return new SclSimplePatternStableIdPatterns((SclStableId)ctx.Read(), (SclPunctuator)ctx.Read(), Option<SclPatterns>.Read(ctx), (SclPunctuator)ctx.Read(), 0);
            }
        }

        [ExcludeFromCodeCoverage]
        public new class Builder: CompoundBuilder<SclSimplePatternStableIdPatterns>
        {
            [ExcludeFromCodeCoverage]
            public Builder(SclSimplePatternStableIdPatterns origin = default): base(origin)
            {
                if (origin != null)
                {
                    this.stableId.Value = origin.StableId;
                    if (origin.Patterns.HasValue)
                        this.patterns.Value = origin.Patterns.Value;
                }
            }


            Member<SclStableId> stableId;

            /// <summary>
            /// No null check in its setter below, unlike StableId, because the child is optional.
            /// </summary>
            Member<SclPatterns> patterns;

            [ExcludeFromCodeCoverage]
            public override int TypeId => SclConstants.SimplePatternStableIdPatterns;

            [ExcludeFromCodeCoverage]
            public SclStableId StableId
            {
                get { return this.stableId.Value; }
                set { this.stableId.SetValue(value ?? throw new System.ArgumentNullException("value", nameof(StableId) + " value can't be null."), this); }
            }

            [ExcludeFromCodeCoverage]
            public TBuilder GetStableIdBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
                where TNode: SclStableId
                where TBuilder: BaseBuilder, IAstBuilder<TNode>
            {
                return this.GetBuilder(factory, ref this.stableId);
            }

            [ExcludeFromCodeCoverage]
            public SclStableId.Builder GetStableIdBuilder()
            {
                return this.GetStableIdBuilder<SclStableId, SclStableId.Builder>(SclStableId.Factory);
            }

            [ExcludeFromCodeCoverage]
            public void SetStableIdBuilder<TNode>(IAstBuilder<TNode> builder)
                where TNode: SclStableId
            {
                this.stableId.SetBuilder(builder, this);
            }

            [ExcludeFromCodeCoverage]
            public MemberProxy<SclStableId> GetStableIdSlot()
            {
                return BaseBuilder.CreateMemberProxy<Builder, SclStableId>(this, builder => ref builder.stableId);
            }

            [ExcludeFromCodeCoverage]
            public SclPatterns Patterns
            {
                get { return this.patterns.Value; }
                // Accepts null, which leaves the patterns unset.
                set { this.patterns.SetValue(value, this); }
            }

            [ExcludeFromCodeCoverage]
            public TBuilder GetPatternsBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
                where TNode: SclPatterns
                where TBuilder: BaseBuilder, IAstBuilder<TNode>
            {
                return this.GetBuilder(factory, ref this.patterns);
            }

            [ExcludeFromCodeCoverage]
            public void SetPatternsBuilder<TNode>(IAstBuilder<TNode> builder)
                where TNode: SclPatterns
            {
                this.patterns.SetBuilder(builder, this);
            }

            [ExcludeFromCodeCoverage]
            public MemberProxy<SclPatterns> GetPatternsSlot()
            {
                // Gives a by-ref proxy over the patterns member, in the same way as
                // GetStableIdSlot.
                return BaseBuilder.CreateMemberProxy<Builder, SclPatterns>(this, builder => ref builder.patterns);
            }

            [ExcludeFromCodeCoverage]
            protected override SclSimplePatternStableIdPatterns BuildImpl()
            {
                // The origin path routes through Copy and keeps the origin's punctuators. For
                // patterns, a nested builder's output is preferred over the stored value.
                if (this.Origin != null)
                    return this.Origin.Copy(this.stableId.Builder?.Build() ?? this.stableId.Value, this.patterns.Builder?.Build() ?? this.patterns.Value, CopyTrackerToken);
                try
                {
                    // This path passes the builder's Comments to SclEmit, which the origin path
                    // does not. A missing required member surfaces as ArgumentNullException and is
                    // rethrown as the builder's missing-member exception.
                    return SclEmit.Instance.SimplePatternStableIdPatterns(this.stableId.Builder?.Build() ?? this.stableId.Value, this.patterns.Builder?.Build() ?? this.patterns.Value, this.Comments);
                }
                catch (System.ArgumentNullException e)
                {
                    throw this.GetMissingMemberException(e);
                }
            }
        }
    }
}
