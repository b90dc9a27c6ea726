/*
 * Represents a Snowflake SAMPLE clause as an immutable syntax tree node with eight ordered
 * children: the SAMPLE keyword, an optional sampling method, optional WITH, REPLACEMENT,
 * RANDOMIZED and ALLOCATION keywords, the required sample value and an optional seed. The internal
 * constructors check the two required members and then chain to protected constructors that only
 * assign fields, while the error and text constructors leave the fields unset. Nodes are never
 * mutated: Copy, Replace and the nested Builder all produce new nodes through SfEmit. The
 * Serializer writes the children in slot order and reads them back in that order through the
 * constructor that skips validation.
 */
using System;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using Zenletia.Common.AST;
using Miberia.AnsiSql.AST;

namespace Miberia.SnowFlake.Sql.Ast
{
    /// <summary>
    /// Sql Sample Clause AST
    /// </summary>
    public class SfSampleClause : SqlSelectBodyClause, ISqlSampleClause, ISqlTableFactorOption
    {
        public readonly SfKeyword Sample;
        /// <summary>
        /// Optional members are Option values rather than nullable references, so GetSlot and the
        /// serializer handle them through the Option's own Fill and Serialize calls instead of the
        /// node-based overloads used for Sample and SampleValue.
        /// </summary>
        public readonly Option<SqlBernoulliSystemKeyword> SamplingMethod;
        public readonly Option<SqlKeyword> With;
        public readonly Option<SfKeyword> Replacement;
        public readonly Option<SfKeyword> Randomized;
        public readonly Option<SfKeyword> Allocation;
        public readonly SfSampleSequence SampleValue;
        public readonly Option<SfSampleSeed> Seed;

        /// <summary>
        /// Gets the <see cref="INode.NodeName"/> of this <see cref="INode"/>, which represents
        /// the name of the <see cref="INode"/> as described in the EBNF grammar.
        /// </summary>
        public const string NodeName = ("SampleClause");

        /// <summary>
        /// MemberValidation runs inside the constructor initializer because no statement can run
        /// before it; it either throws or returns true, so the ternary always passes sample
        /// through. The trailing 0 selects the non-validating overload.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal SfSampleClause(SfKeyword sample, Option<SqlBernoulliSystemKeyword> samplingMethod, Option<SqlKeyword> with,
            Option<SfKeyword> replacement, Option<SfKeyword> randomized, Option<SfKeyword> allocation,
            SfSampleSequence sampleValue, Option<SfSampleSeed> seed)
            : this(MemberValidation(sample, sampleValue) ? sample : null, samplingMethod, with, replacement, randomized, allocation, sampleValue, seed, 0)
        {
        }

        [ExcludeFromCodeCoverage]
        private static bool MemberValidation(SfKeyword sample, SfSampleSequence sampleValue)
        {
            // Sample is checked first, so when both members are null the exception names "Sample".
            var p = sample == null ? "Sample" : sampleValue == null ? "SampleValue" : null;
            if (p != null)
            {
                throw new ArgumentNullException(p, "SfSampleClause must not contain null members.");
            }
            // The method returns true only so it can be called from an expression.
            return true;
        }

        /// <summary>
        /// The unused int parameter only gives this overload a signature distinct from the
        /// validating internal one. It performs no null checks, which is why the serializer's
        /// CreateObject can call it with whatever was read.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected SfSampleClause(SfKeyword sample, Option<SqlBernoulliSystemKeyword> samplingMethod, Option<SqlKeyword> with,
            Option<SfKeyword> replacement, Option<SfKeyword> randomized, Option<SfKeyword> allocation,
            SfSampleSequence sampleValue, Option<SfSampleSeed> seed, int __filler)
            : base(0)
        {
            // This discarded read touches the static InitToken field, and with it the static
            // constructor that pulls SfLanguageServices.InitToken, before any fields are assigned.
            _ = InitToken;
            this.Sample = sample;
            this.SamplingMethod = samplingMethod;
            this.With = with;
            this.Replacement = replacement;
            this.Randomized = randomized;
            this.Allocation = allocation;
            this.SampleValue = sampleValue;
            this.Seed = seed;
        }

        /// <summary>
        /// This is the location-carrying counterpart of the first internal constructor and uses the
        /// same validate-in-initializer pattern.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal SfSampleClause(SfKeyword sample, Option<SqlBernoulliSystemKeyword> samplingMethod, Option<SqlKeyword> with,
            Option<SfKeyword> replacement, Option<SfKeyword> randomized, Option<SfKeyword> allocation,
            SfSampleSequence sampleValue, Option<SfSampleSeed> seed, ref LocationInfo locationInfo)
            : this(ref locationInfo, MemberValidation(sample, sampleValue) ? sample : null, samplingMethod, with, replacement, randomized, allocation, sampleValue, seed)
        {
        }

        /// <summary>
        /// This passes false as the base error flag, in contrast to the location-only constructor,
        /// which passes true.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected SfSampleClause(ref LocationInfo locationInfo, SfKeyword sample, Option<SqlBernoulliSystemKeyword> samplingMethod,
            Option<SqlKeyword> with, Option<SfKeyword> replacement, Option<SfKeyword> randomized, Option<SfKeyword> allocation,
            SfSampleSequence sampleValue, Option<SfSampleSeed> seed)
            : base(ref locationInfo, false)
        {
            _ = InitToken;
            this.Sample = sample;
            this.SamplingMethod = samplingMethod;
            this.With = with;
            this.Replacement = replacement;
            this.Randomized = randomized;
            this.Allocation = allocation;
            this.SampleValue = sampleValue;
            this.Seed = seed;
        }

        /// <summary>
        /// This builds an error node in which every child field keeps its default value, so Sample
        /// and SampleValue stay null here.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected SfSampleClause(ref LocationInfo locationInfo, bool isError)
            : base(ref locationInfo, isError)
        {
            _ = InitToken;
        }

        /// <summary>
        /// The text-based error node; NodeFactory.CreateErrorNode(text) reaches it.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal SfSampleClause(Sequence<PlainAtom> text)
            : base(text)
        {
            _ = InitToken;
        }

        /// <summary>
        /// This always marks the node as an error and is the constructor that
        /// NodeFactory.CreateErrorNode(ref location) uses.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal SfSampleClause(ref LocationInfo locationInfo)
            : base(ref locationInfo, true)
        {
            _ = InitToken;
        }

        [ExcludeFromCodeCoverage]
        protected SfSampleClause(PlainAtom node)
            : base(node)
        {
            _ = InitToken;
        }

        [ExcludeFromCodeCoverage]
        protected override int AstType => SfConstants.SampleClause;

        /// <summary>
        /// Gets child node number <paramref name="index"/> into <paramref name="slot"/> and its position.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot) => index switch
        {
            0 => slot.Fill(this.Sample),
            1 => this.SamplingMethod.Fill(ref slot),
            2 => this.With.Fill(ref slot),
            3 => this.Replacement.Fill(ref slot),
            4 => this.Randomized.Fill(ref slot),
            5 => this.Allocation.Fill(ref slot),
            6 => slot.Fill(this.SampleValue),
            7 => this.Seed.Fill(ref slot),
            _ => throw new ArgumentException("Index out of bounds"),
        };

        /// <summary>
        /// This must agree with GetSlot, which handles indexes 0 through 7 and throws for any other
        /// index.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override int SlotCount => 8;

        /// <summary>
        /// The NodeFactory is created on first access and cached in the static factory field.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public static Factory<SfSampleClause, Builder> Factory => factory ?? (factory = new NodeFactory());

        /// <summary>
        /// A null argument keeps the current member. A bool argument of true inserts the standard
        /// keyword and false gives Option.Empty, so Copy(replacement: false) on a clause with
        /// REPLACEMENT drops only that keyword. Seed is a nullable Option, so passing Option.Empty
        /// removes the seed while null keeps it. Sample is always reused.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public SfSampleClause Copy(BernoulliSystemKeyword? samplingMethod = default, bool? with = default, bool? replacement = default, bool? randomized = default, bool? allocation = default, SfSampleSequence sampleValue = default, Option<SfSampleSeed>? seed = default, ICopyTrackerTokenSource trackerTokenSource = default)
        {
            var result = SfEmit.Instance.CreateSampleClause(this.Sample, samplingMethod.HasValue ? (SqlBernoulliSystemKeyword)samplingMethod.Value : this.SamplingMethod, with.HasValue ? (with.Value ? (Option<SqlKeyword>)(SqlKeyword)Miberia.AnsiSql.AST.Keyword.With : Option.Empty) : this.With, replacement.HasValue ? (replacement.Value ? (Option<SfKeyword>)Keyword.Replacement : Option.Empty) : this.Replacement, randomized.HasValue ? (randomized.Value ? (Option<SfKeyword>)Keyword.Randomized : Option.Empty) : this.Randomized, allocation.HasValue ? (allocation.Value ? (Option<SfKeyword>)Keyword.Allocation : Option.Empty) : this.Allocation, sampleValue ?? this.SampleValue, seed.HasValue ? seed.Value : this.Seed);
            // The new node is registered through TrackCopy with the supplied token source before
            // it is returned.
            TrackCopy(result, trackerTokenSource);
            return result;
        }

        [ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx)
        {
            // The context is applied to every child, including the required Sample and
            // SampleValue, and the results are passed to the same factory that Copy uses.
            return SfEmit.Instance.CreateSampleClause(ctx.Apply(this.Sample), ctx.Apply(this.SamplingMethod), ctx.Apply(this.With), ctx.Apply(this.Replacement), ctx.Apply(this.Randomized), ctx.Apply(this.Allocation), ctx.Apply(this.SampleValue), ctx.Apply(this.Seed));
        }

        [ExcludeFromCodeCoverage]
        public override LanguageServices Services => SfLanguageServices.Instance;

        #region Node Factory

        /// <summary>
        /// This supplies the error-node and builder creation hooks behind the static Factory
        /// property.
        /// </summary>
        [ExcludeFromCodeCoverage]
        private class NodeFactory : Factory<SfSampleClause, SfSampleClause.Builder>
        {
            protected override SfSampleClause CreateErrorNode(ref LocationInfo location)
            {
                return new SfSampleClause(ref location);
            }
            protected override SfSampleClause CreateErrorNode(Sequence<PlainAtom> text)
            {
                return new SfSampleClause(text);
            }
            public override SfSampleClause.Builder CreateBuilder(SfSampleClause node)
            {
                return new SfSampleClause.Builder(node);
            }
        }

        #endregion

        #region Builder

        /// <summary>
        /// Keyword members are held as nullable enum or bool values rather than tokens. When an
        /// origin exists, null flows into Copy, where it means "keep the origin's member".
        /// </summary>
        [ExcludeFromCodeCoverage]
        public class Builder : CompoundBuilder<SfSampleClause>
        {
            private BernoulliSystemKeyword? samplingMethod;
            private bool? with;
            private bool? replacement;
            private bool? randomized;
            private bool? allocation;
            private Member<SfSampleSequence> sampleValue;
            private Member<SfSampleSeed> seed;

            /// <summary>
            /// Only members that are present on the origin are recorded, and absent flags stay null
            /// rather than false. For example, an origin that has REPLACEMENT but no WITH gives
            /// replacement = true and with = null.
            /// </summary>
            public Builder(SfSampleClause origin = null)
                : base(origin)
            {
                if (origin != null)
                {
                    if (origin.SamplingMethod.HasValue)
                    {
                        // The keyword's Kind is cast to the BernoulliSystemKeyword enum, which
                        // Copy later casts back into a keyword.
                        this.samplingMethod = (BernoulliSystemKeyword)origin.SamplingMethod.Value.Kind;
                    }
                    if (origin.With.HasValue)
                    {
                        // Inside this branch HasValue is true, so the flag is set to true; the
                        // same holds for the three flags below.
                        this.with = origin.With.HasValue;
                    }
                    if (origin.Replacement.HasValue)
                    {
                        this.replacement = origin.Replacement.HasValue;
                    }
                    if (origin.Randomized.HasValue)
                    {
                        this.randomized = origin.Randomized.HasValue;
                    }
                    if (origin.Allocation.HasValue)
                    {
                        this.allocation = origin.Allocation.HasValue;
                    }
                    // SampleValue is copied unconditionally because the node always carries it.
                    this.sampleValue.Value = origin.SampleValue;
                    if (origin.Seed.HasValue)
                    {
                        this.seed.Value = origin.Seed.Value;
                    }
                }
            }

            public override int TypeId => SfConstants.SampleClause;

            /// <summary>
            /// Gets or sets the SamplingMethod
            /// </summary>
            public BernoulliSystemKeyword? SamplingMethod
            {
                get => this.samplingMethod;
                set
                {
                    this.samplingMethod = value;
                    // Every setter calls SetModified after storing, so even assigning the same
                    // value counts as a change; the other setters follow the same pattern.
                    SetModified();
                }
            }
            /// <summary>
            /// Gets or sets whether With is present
            /// </summary>
            public bool? With
            {
                get => this.with;
                set
                {
                    this.with = value;
                    SetModified();
                }
            }
            /// <summary>
            /// Gets or sets whether Replacement is present
            /// </summary>
            public bool? Replacement
            {
                get => this.replacement;
                set
                {
                    this.replacement = value;
                    SetModified();
                }
            }
            /// <summary>
            /// Gets or sets whether Randomized is present
            /// </summary>
            public bool? Randomized
            {
                get => this.randomized;
                set
                {
                    this.randomized = value;
                    SetModified();
                }
            }
            /// <summary>
            /// Gets or sets whether Allocation is present
            /// </summary>
            public bool? Allocation
            {
                get => this.allocation;
                set
                {
                    this.allocation = value;
                    SetModified();
                }
            }
            /// <summary>
            /// Gets the SampleValue
            /// </summary>
            public SfSampleSequence SampleValue
            {
                get => this.sampleValue.Value;
                // Unlike Seed, SampleValue rejects null, because a clause cannot be built without
                // it.
                set => this.sampleValue.SetValue(value ?? throw new ArgumentNullException("value", "SampleValue value can't be null."), this);
            }

            /// <summary>
            /// Gets the builder of the SampleValue
            /// </summary>
            public TBuilder GetSampleValueBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode : SfSampleSequence where TBuilder : BaseBuilder, IAstBuilder<TNode>
            {
                // The sub-builder is bound to the sampleValue member by reference, and BuildImpl
                // prefers its built result over any stored value.
                return ((IBaseBuilder)this).GetBuilder<SfSampleSequence, TNode, TBuilder>(factory, ref this.sampleValue);
            }

            /// <summary>
            /// Gets the builder of the SampleValue
            /// </summary>
            public SfSampleSequence.Builder GetSampleValueBuilder()
            {
                // This convenience overload uses the default SfSampleSequence factory.
                return GetSampleValueBuilder(SfSampleSequence.Factory);
            }

            /// <summary>
            /// Sets the builder of the SampleValue
            /// </summary>
            public void SetSampleValueBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : SfSampleSequence
            {
                this.sampleValue.SetBuilder(builder, this);
            }

            /// <summary>
            /// Gets the <see cref="MemberProxy{T}"/> corresponding to the SampleValue property.
            /// </summary>
            /// <returns> A <see cref="MemberProxy{T}"/> containing information about the SampleValue member. </returns>
            public MemberProxy<SfSampleSequence> GetSampleValueSlot()
            {
                // The static lambda returns a ref to the field, so the proxy reads and writes the
                // builder's own storage.
                return CreateMemberProxy<Builder, SfSampleSequence>(this, static builder => ref builder.sampleValue);
            }
            /// <summary>
            /// Gets or sets the Seed
            /// </summary>
            public SfSampleSeed Seed
            {
                get => this.seed.Value;
                // This accepts null, which leaves the builder without a seed.
                set => this.seed.SetValue(value, this);
            }

            /// <summary>
            /// Gets the builder of the Seed
            /// </summary>
            public TBuilder GetSeedBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode : SfSampleSeed where TBuilder : BaseBuilder, IAstBuilder<TNode>
            {
                return ((IBaseBuilder)this).GetBuilder<SfSampleSeed, TNode, TBuilder>(factory, ref this.seed);
            }

            /// <summary>
            /// Sets the builder of the Seed
            /// </summary>
            public void SetSeedBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : SfSampleSeed
            {
                this.seed.SetBuilder(builder, this);
            }

            /// <summary>
            /// Gets the <see cref="MemberProxy{T}"/> corresponding to the Seed property.
            /// </summary>
            /// <returns> A <see cref="MemberProxy{T}"/> containing information about the Seed member. </returns>
            public MemberProxy<SfSampleSeed> GetSeedSlot()
            {
                return CreateMemberProxy<Builder, SfSampleSeed>(this, static builder => ref builder.seed);
            }

            /// <summary>
            /// With an origin, the build goes through Copy; without one, a fresh clause is emitted.
            /// In both paths a member's sub-builder result takes precedence over its stored value.
            /// </summary>
            protected override SfSampleClause BuildImpl()
            {
                if (Origin != null)
                {
                    // Seed is always wrapped in a non-null Option, so Copy takes the builder's
                    // seed rather than its own. The constructor preloaded the origin's seed, so an
                    // untouched builder keeps it.
                    return Origin.Copy(
                        samplingMethod: samplingMethod,
                        with: with,
                        replacement: replacement,
                        randomized: randomized,
                        allocation: allocation,
                        sampleValue: sampleValue.Builder?.Build() ?? sampleValue.Value,
                        seed: Option.New(seed.Builder?.Build() ?? seed.Value),
                        trackerTokenSource: CopyTrackerToken
                    );
                }
                else
                {
                    // Builder comments are passed only on this fresh path.
                    try
                    {
                        return SfEmit.Instance.SampleClause(
                            samplingMethod: samplingMethod,
                            with: with,
                            replacement: replacement,
                            randomized: randomized,
                            allocation: allocation,
                            sampleValue: sampleValue.Builder?.Build() ?? sampleValue.Value,
                            seed: seed.Builder?.Build() ?? seed.Value,
                            comments: Comments
                        );
                    }
                    catch (ArgumentNullException argumentNullException)
                    {
                        // A null required member, such as a SampleValue that was never set,
                        // surfaces here and is rethrown as the builder's missing-member exception.
                        throw GetMissingMemberException(argumentNullException);
                    }
                }
            }
        }

        #endregion

        #region Serializer
        /// <summary>
        /// The Export attribute registers this serializer as an ISerializerDelegate for MEF
        /// composition.
        /// </summary>
        [ExcludeFromCodeCoverage]
        [Export(typeof(ISerializerDelegate))]
        internal class Serializer : CompoundSerializer<SfSampleClause>
        {
            public override long Key => SfSampleClause.uniqueKey;

            /// <summary>
            /// The write order must match both the read order in CreateObject and the slot order in
            /// GetSlot.
            /// </summary>
            protected override void WriteChildren(SfSampleClause node, SerializerContext ctx)
            {
                ctx.Write(node.Sample);
                node.SamplingMethod.Serialize(ctx);
                node.With.Serialize(ctx);
                node.Replacement.Serialize(ctx);
                node.Randomized.Serialize(ctx);
                node.Allocation.Serialize(ctx);
                ctx.Write(node.SampleValue);
                node.Seed.Serialize(ctx);
            }

            /// <summary>
            /// The filler-taking constructor is used here, so deserialized nodes bypass
            /// MemberValidation.
            /// </summary>
            protected override SfSampleClause CreateObject(SerializerContext ctx)
            {
                return new SfSampleClause((SfKeyword)ctx.Read(), Option<SqlBernoulliSystemKeyword>.Read(ctx), Option<SqlKeyword>.Read(ctx), Option<SfKeyword>.Read(ctx), Option<SfKeyword>.Read(ctx), Option<SfKeyword>.Read(ctx), (SfSampleSequence)ctx.Read(), Option<SfSampleSeed>.Read(ctx), 0);
            }
        }
        #endregion

        private static readonly Nil InitToken;

        private static NodeFactory factory;

        /// <summary>
        /// The serializer's Key returns this constant to identify the node type.
        /// </summary>
        private const long uniqueKey = 639276724022921962L;

        /// <summary>
        /// This assigns InitToken from SfLanguageServices, so the first use of this type also
        /// touches that class's static state.
        /// </summary>
        static SfSampleClause()
        {
            InitToken = SfLanguageServices.InitToken;
        }
    }
}
