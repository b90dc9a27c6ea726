/*
 * Models a pattern list as a required leading pattern plus an optional comma-separated tail, and
 * collects the names both parts bind. Only Pattern is null-checked; CommaPatterns is an Option and
 * may be absent. Construction, slot walking, copying, replacement and serialization follow the
 * same layout as SclPattern3. The Builder holds each member either as a direct value or as an
 * attached child builder.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;
using System.Linq;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;

namespace Snowflake.SnowConvert.Scala.AST
{
    public class SclPatternsPattern : SclPatterns
    {
        public readonly SclPattern Pattern;
        public readonly Option<SclCommaPatterns> CommaPatterns;
        public const string NodeName = "PatternsPattern";
        private static PatternsPatternFactory factory;
        private const long uniqueKey = 637655102438924824L;

        /// <summary>
        /// The tail's names are gathered first and the leading pattern's name is inserted at index
        /// 0, so Pattern "x" with a tail yielding ["y", "z"] gives ["x", "y", "z"], and with no
        /// tail just ["x"].
        /// </summary>
        public override string[] GetNames()
        {
            var names = CommaPatterns.HasValue ? CommaPatterns.Value.Patterns.GetNames().ToList() : new List<String>();
            names.Insert(0, Pattern.GetName());
            return [.. names];
        }

        /// <summary>
        /// Validation runs in the initializer because it must happen before chaining; when it
        /// returns, the conditional always passes pattern through.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal SclPatternsPattern(SclPattern pattern, Option<SclCommaPatterns> commaPatterns)
            : this(MemberValidation(pattern) ? pattern : null, commaPatterns, 0)
        {
        }

        /// <summary>
        /// Only Pattern is checked; an absent CommaPatterns is valid.
        /// </summary>
        [ExcludeFromCodeCoverage]
        private static bool MemberValidation(SclPattern pattern)
        {
            string missingMember = pattern is null ? "Pattern" : null;
            if (missingMember != null)
            {
                throw new ArgumentNullException(missingMember, "SclPatternsPattern must not contain null members.");
            }
            return true;
        }

        /// <summary>
        /// The int parameter only separates this unvalidated overload; the serializer's
        /// CreateObject uses it.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected SclPatternsPattern(SclPattern pattern, Option<SclCommaPatterns> commaPatterns, int __filler)
            : base(0)
        {
            Pattern = pattern;
            CommaPatterns = commaPatterns;
        }

        [ExcludeFromCodeCoverage]
        internal SclPatternsPattern(SclPattern pattern, Option<SclCommaPatterns> commaPatterns, ref LocationInfo locationInfo)
            : this(ref locationInfo, MemberValidation(pattern) ? pattern : null, commaPatterns)
        {
        }

        /// <summary>
        /// Reached from the internal located overload after its validation; the false flag marks
        /// the node as not an error.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected SclPatternsPattern(ref LocationInfo locationInfo, SclPattern pattern, Option<SclCommaPatterns> commaPatterns)
            : base(ref locationInfo, false)
        {
            Pattern = pattern;
            CommaPatterns = commaPatterns;
        }

        [ExcludeFromCodeCoverage]
        protected SclPatternsPattern(ref LocationInfo locationInfo, bool isError)
            : base(ref locationInfo, isError)
        {
        }

        [ExcludeFromCodeCoverage]
        protected internal SclPatternsPattern(Sequence<PlainAtom> text)
            : base(text)
        {
        }

        /// <summary>
        /// Error-node constructor used by the factory; like the text and PlainAtom overloads, it
        /// leaves Pattern null and CommaPatterns at its default.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal SclPatternsPattern(ref LocationInfo locationInfo)
            : base(ref locationInfo, true)
        {
        }

        [ExcludeFromCodeCoverage]
        protected SclPatternsPattern(PlainAtom node)
            : base(node)
        {
        }

        [ExcludeFromCodeCoverage]
        protected override int AstType => SclConstants.PatternsPattern;

        /// <summary>
        /// Slot 0 holds Pattern and slot 1 the optional tail, which the Option fills itself; other
        /// indices throw.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            if (index == 0)
            {
                return slot.Fill((ICompound)Pattern);
            }
            if (index == 1)
            {
                return CommaPatterns.Fill(ref slot);
            }
            throw new ArgumentException("Index out of bounds");
        }

        [ExcludeFromCodeCoverage]
        protected override int SlotCount => 2;

        [ExcludeFromCodeCoverage]
        public static Factory<SclPatternsPattern, Builder> Factory => factory ??= new PatternsPatternFactory();

        /// <summary>
        /// The nullable Option separates "not given" from "given empty": null keeps the current
        /// tail, while any supplied Option, even one without a value, replaces it; a null pattern
        /// keeps the current Pattern.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public SclPatternsPattern Copy(SclPattern pattern = null, Option<SclCommaPatterns>? commaPatterns = null, ICopyTrackerTokenSource trackerTokenSource = null)
        {
            SclPatternsPattern copy = SclEmit.Instance.CreatePatternsPattern(pattern ?? Pattern, commaPatterns.HasValue ? commaPatterns.Value : CommaPatterns);
            TrackCopy(copy, trackerTokenSource);
            return copy;
        }

        [ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx)
        {
            // Both children go through ctx.Apply, including the optional tail, and a fresh node is
            // created from the results.
            return SclEmit.Instance.CreatePatternsPattern(ctx.Apply<SclPattern>(Pattern), ctx.Apply<SclCommaPatterns>(CommaPatterns));
        }

        [ExcludeFromCodeCoverage]
        private class PatternsPatternFactory : Factory<SclPatternsPattern, Builder>
        {
            protected override SclPatternsPattern CreateErrorNode(ref LocationInfo location)
            {
                return new SclPatternsPattern(ref location);
            }

            protected override SclPatternsPattern CreateErrorNode(Sequence<PlainAtom> text)
            {
                return new SclPatternsPattern(text);
            }

            public override Builder CreateBuilder(SclPatternsPattern node)
            {
                return new Builder(node);
            }
        }

        [ExcludeFromCodeCoverage]
        [Export(typeof(ISerializerDelegate))]
        internal class Serializer : Compound.CompoundSerializer<SclPatternsPattern>
        {
            public override long Key => uniqueKey;

            /// <summary>
            /// Written Pattern first, then the Option; CreateObject must read them in the same
            /// order.
            /// </summary>
            protected override void WriteChildren(SclPatternsPattern node, SerializerContext ctx)
            {
                ctx.Write<SclPattern>(node.Pattern);
                node.CommaPatterns.Serialize(ctx);
            }

            protected override SclPatternsPattern CreateObject(SerializerContext ctx)
            {
                return new SclPatternsPattern((SclPattern)ctx.Read(), Option<SclCommaPatterns>.Read(ctx), 0);
            }
        }

        [ExcludeFromCodeCoverage]
        public class Builder : CompoundBuilder<SclPatternsPattern>
        {
            private BaseBuilder.Member<SclPattern> pattern;
            private BaseBuilder.Member<SclCommaPatterns> commaPatterns;

            /// <summary>
            /// From an origin, the tail is copied only when present, so an absent tail leaves the
            /// commaPatterns member unset.
            /// </summary>
            public Builder(SclPatternsPattern origin = null)
                : base(origin)
            {
                if (origin is not null)
                {
                    pattern.Value = origin.Pattern;
                    if (origin.CommaPatterns.HasValue)
                    {
                        commaPatterns.Value = origin.CommaPatterns.Value;
                    }
                }
            }

            public override int TypeId => SclConstants.PatternsPattern;

            public SclPattern Pattern
            {
                get => pattern.Value;
                // Null is refused because Pattern is required.
                set => pattern.SetValue(value ?? throw new ArgumentNullException(nameof(value), "Pattern value can't be null."), this);
            }

            public TBuilder GetPatternBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
                where TNode : SclPattern
                where TBuilder : BaseBuilder, IAstBuilder<TNode>
            {
                return ((BaseBuilder.IBaseBuilder)this).GetBuilder<SclPattern, TNode, TBuilder>(factory, ref pattern);
            }

            /// <summary>
            /// Shorthand that uses SclPattern.Factory for the child builder type.
            /// </summary>
            public SclPattern.Builder GetPatternBuilder()
            {
                return GetPatternBuilder<SclPattern, SclPattern.Builder>(SclPattern.Factory);
            }

            public void SetPatternBuilder<TNode>(IAstBuilder<TNode> builder)
                where TNode : SclPattern
            {
                pattern.SetBuilder((IAstBuilder<SclPattern>)builder, this);
            }

            public MemberProxy<SclPattern> GetPatternSlot()
            {
                // The lambda returns the pattern member by ref, letting the proxy read and write
                // it in place.
                return BaseBuilder.CreateMemberProxy<Builder, SclPattern>(this, builder => ref builder.pattern);
            }

            public SclCommaPatterns CommaPatterns
            {
                get => commaPatterns.Value;
                // Unlike the Pattern setter, this one has no null check, as the tail is optional.
                set => commaPatterns.SetValue(value, this);
            }

            public TBuilder GetCommaPatternsBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
                where TNode : SclCommaPatterns
                where TBuilder : BaseBuilder, IAstBuilder<TNode>
            {
                return ((BaseBuilder.IBaseBuilder)this).GetBuilder<SclCommaPatterns, TNode, TBuilder>(factory, ref commaPatterns);
            }

            public void SetCommaPatternsBuilder<TNode>(IAstBuilder<TNode> builder)
                where TNode : SclCommaPatterns
            {
                commaPatterns.SetBuilder((IAstBuilder<SclCommaPatterns>)builder, this);
            }

            public MemberProxy<SclCommaPatterns> GetCommaPatternsSlot()
            {
                return BaseBuilder.CreateMemberProxy<Builder, SclCommaPatterns>(this, builder => ref builder.commaPatterns);
            }

            /// <summary>
            /// Each member comes from its attached child builder when one exists, otherwise from
            /// its stored value.
            /// </summary>
            protected override SclPatternsPattern BuildImpl()
            {
                if (Origin is not null)
                {
                    // With an origin, edits go through Copy; the built tail is converted to an
                    // Option before passing, so it is always supplied and replaces the origin's
                    // tail instead of falling back to it.
                    return Origin.Copy(
                        ((IBuilder<SclPattern>)pattern.Builder)?.Build() ?? pattern.Value,
                        (Option<SclCommaPatterns>)(((IBuilder<SclCommaPatterns>)commaPatterns.Builder)?.Build() ?? commaPatterns.Value),
                        CopyTrackerToken);
                }
                try
                {
                    return SclEmit.Instance.PatternsPattern(
                        ((IBuilder<SclPattern>)pattern.Builder)?.Build() ?? pattern.Value,
                        ((IBuilder<SclCommaPatterns>)commaPatterns.Builder)?.Build() ?? commaPatterns.Value);
                }
                catch (ArgumentNullException exception)
                {
                    // Without an origin, an ArgumentNullException from construction is rethrown as
                    // the exception GetMissingMemberException returns.
                    throw GetMissingMemberException(exception);
                }
            }
        }
    }
}
