/*
 * Represents a syntax tree node made of a comma punctuator followed by a patterns child, and
 * supplies its construction, copying, rewriting, serialization and builder support. Constructors
 * that take members reject nulls and then hand off to protected constructors that store the
 * fields, while error-node constructors leave both fields unset. Tree walkers read the children
 * through GetSlot in the fixed order Comma then Patterns, and the serializer writes and reads them
 * in that same order. Copy, Replace and the nested Builder each produce a new node through
 * SclEmit.Instance instead of changing this one, since both members are readonly.
 */
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;
using System.Collections.Immutable;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;

namespace Snowflake.SnowConvert.Scala.AST
{
    public class SclCommaPatterns : SclCompound
    {
        public readonly SclPunctuator Comma;
        public readonly SclPatterns Patterns;
        public new const string NodeName = "CommaPatterns";

        /// <summary>
        /// Created by the Factory property on first access and reused after that.
        /// </summary>
        static Factory<SclCommaPatterns, Builder> factory = null;
        /// <summary>
        /// Returned as the serializer Key, which ties serialized data to this node type.
        /// </summary>
        const long uniqueKey = 637655102438944757L;

        /// <summary>
        /// MemberValidation either returns true or throws, so the conditional always forwards
        /// comma. Its only job is to run the null check inside the constructor initializer, before
        /// the base constructor runs.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal SclCommaPatterns(SclPunctuator comma, SclPatterns patterns)
            : this(MemberValidation(comma, patterns) ? comma : null, patterns, 0)
        {
        }

        /// <summary>
        /// Comma is checked first, so the exception names only one member. For example, (null,
        /// patterns) and (null, null) both throw with parameter name Comma, and (comma, null)
        /// throws with Patterns.
        /// </summary>
        [ExcludeFromCodeCoverage]
        static bool MemberValidation(SclPunctuator comma, SclPatterns patterns)
        {
            string nullParam = comma == null ? "Comma" : patterns == null ? "Patterns" : null;
            if (nullParam != null)
                throw new System.ArgumentNullException(nullParam, "SclCommaPatterns must not contain null members.");
            return true;
        }

        /// <summary>
        /// The unused int only gives this overload a distinct signature. It stores the members
        /// without validation, and the serializer relies on that when it rebuilds a node.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected SclCommaPatterns(SclPunctuator comma, SclPatterns patterns, int __filler)
            : base(0)
        {
            Comma = comma;
            Patterns = patterns;
        }

        /// <summary>
        /// Runs the same validation as the two-argument constructor, but the node also keeps the
        /// given source location and is marked as not an error.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal SclCommaPatterns(SclPunctuator comma, SclPatterns patterns, ref LocationInfo locationInfo)
            : this(ref locationInfo, MemberValidation(comma, patterns) ? comma : null, patterns)
        {
        }

        [ExcludeFromCodeCoverage]
        protected SclCommaPatterns(ref LocationInfo locationInfo, SclPunctuator comma, SclPatterns patterns)
            : base(ref locationInfo, false)
        {
            Comma = comma;
            Patterns = patterns;
        }

        /// <summary>
        /// Leaves Comma and Patterns null, so code that reads an error node must allow for missing
        /// members.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected SclCommaPatterns(ref LocationInfo locationInfo, bool isError)
            : base(ref locationInfo, isError)
        {
        }

        [ExcludeFromCodeCoverage]
        protected internal SclCommaPatterns(Sequence<PlainAtom> text)
            : base(text)
        {
        }

        /// <summary>
        /// Error-node form used by Factory143 for a location. It passes true as the error flag.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal SclCommaPatterns(ref LocationInfo locationInfo)
            : base(ref locationInfo, true)
        {
        }

        [ExcludeFromCodeCoverage]
        protected SclCommaPatterns(PlainAtom node)
            : base(node)
        {
        }

        [ExcludeFromCodeCoverage]
        protected override int AstType => SclConstants.CommaPatterns;

        /// <summary>
        /// Index 0 yields Comma and index 1 yields Patterns, which matches the SlotCount of 2. Any
        /// other index throws, so callers must stay within 0 to SlotCount-1.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            if (index == 0)
                return slot.Fill(Comma);
            if (index == 1)
                return slot.Fill(Patterns);
            throw new System.ArgumentException("Index out of bounds");
        }

        [ExcludeFromCodeCoverage]
        protected override int SlotCount => 2;

        [ExcludeFromCodeCoverage]
        public new static Factory<SclCommaPatterns, Builder> Factory => factory ?? (factory = new Factory143());

        /// <summary>
        /// Comma always comes from this node. A null patterns argument keeps the current Patterns,
        /// so Copy cannot clear it. The new node is registered through TrackCopy with the optional
        /// token source.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public SclCommaPatterns Copy(SclPatterns patterns = null, ICopyTrackerTokenSource trackerTokenSource = null)
        {
            SclCommaPatterns copy = SclEmit.Instance.CreateCommaPatterns(Comma, patterns ?? Patterns);
            TrackCopy(copy, trackerTokenSource);
            return copy;
        }

        /// <summary>
        /// Applies the context to each child in slot order and builds a fresh node from the
        /// results, leaving this node unchanged.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx)
        {
            return SclEmit.Instance.CreateCommaPatterns(ctx.Apply(Comma), ctx.Apply(Patterns));
        }

        [ExcludeFromCodeCoverage]
        class Factory143 : Factory<SclCommaPatterns, Builder>
        {
            protected override SclCommaPatterns CreateErrorNode(ref LocationInfo location)
            {
                return new SclCommaPatterns(ref location);
            }

            protected override SclCommaPatterns CreateErrorNode(Sequence<PlainAtom> text)
            {
                return new SclCommaPatterns(text);
            }

            public override Builder CreateBuilder(SclCommaPatterns node)
            {
                return new Builder(node);
            }
        }

        /// <summary>
        /// The Export attribute lets composition discover this class as an ISerializerDelegate for
        /// this node type.
        /// </summary>
        [ExcludeFromCodeCoverage]
        [Export(typeof(ISerializerDelegate))]
        internal class Serializer : CompoundSerializer<SclCommaPatterns>
        {
            public override long Key => uniqueKey;

            protected override void WriteChildren(SclCommaPatterns node, SerializerContext ctx)
            {
                ctx.Write(node.Comma);
                ctx.Write(node.Patterns);
            }

            protected override SclCommaPatterns CreateObject(SerializerContext ctx)
            {
                // C# evaluates arguments left to right, so the two Read calls take Comma and then
                // Patterns, the order WriteChildren wrote them in.
                return new SclCommaPatterns((SclPunctuator)ctx.Read(), (SclPatterns)ctx.Read(), 0);
            }
        }

        /// <summary>
        /// Only Patterns can be edited here; the comma is not a builder member.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public new class Builder : CompoundBuilder<SclCommaPatterns>
        {
            BaseBuilder.Member<SclPatterns> patterns;

            public Builder(SclCommaPatterns origin = null)
                : base(origin)
            {
                if (origin != null)
                {
                    // Seeded from the origin, so an unchanged builder rebuilds with the same
                    // Patterns.
                    patterns.Value = origin.Patterns;
                }
            }

            public override int TypeId => SclConstants.CommaPatterns;

            public SclPatterns Patterns
            {
                get
                {
                    return patterns.Value;
                }

                set
                {
                    // Null is rejected as soon as it is assigned instead of at build time.
                    patterns.SetValue(value ?? throw new System.ArgumentNullException(nameof(value), "Patterns value can't be null."), this);
                }
            }

            public TBuilder GetPatternsBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
                    where TNode : SclPatterns
                    where TBuilder : BaseBuilder, IAstBuilder<TNode>
            {
                return ((BaseBuilder.IBaseBuilder)this).GetBuilder<SclPatterns, TNode, TBuilder>(factory, ref patterns);
            }

            public void SetPatternsBuilder<TNode>(IAstBuilder<TNode> builder)
                    where TNode : SclPatterns
                    => patterns.SetBuilder(builder, this);

            /// <summary>
            /// The proxy is bound to the patterns field by reference, so edits made through it
            /// change this builder's member.
            /// </summary>
            public MemberProxy<SclPatterns> GetPatternsSlot()
            {
                return CreateMemberProxy(this, (Builder builder) => ref builder.patterns);
            }

            protected override SclCommaPatterns BuildImpl()
            {
                // With an origin, the node is copied, which keeps the original Comma and records
                // copy tracking; only Patterns can differ.
                if (Origin != null)
                    return Origin.Copy(patterns.GetValue(), CopyTrackerToken);
                try
                {
                    // Without an origin, the emitter builds the node from Patterns and any
                    // collected Comments.
                    return SclEmit.Instance.CommaPatterns(patterns.GetValue(), Comments);
                }
                catch (System.ArgumentNullException ex)
                {
                    // An ArgumentNullException from building is rethrown as the builder's
                    // missing-member exception.
                    throw GetMissingMemberException(ex);
                }
            }
        }
    }
}
