/*
 * Represents a syntax-tree node made of a keyword in Rate and a literal in StatementRate. The
 * class can create the node, walk its two children, copy it, rewrite it, serialize it and edit
 * StatementRate through a builder. The internal constructors null-check both children through
 * MemberValidation; the serializer uses the protected filler constructor, which does not. Error
 * nodes come from the lazily created NodeFactory, built from a location or from raw text, and have
 * no children. Copy, Replace and Builder.BuildImpl emit their new nodes through TdsEmit.Instance.
 */
namespace Miberia.T12Data.Script.Ast
{
    using System.ComponentModel.Composition;
    using System.Diagnostics.CodeAnalysis;
    
    using Zenletia.Common.AST;
    using Zenletia.Common.Serialization;
    using Zenletia.Common.Visitor;
    using Zenletia.Common.Tools;
    using Miberia.Assessment.AssessmentMode;

    public class TdsTPumpRate
        : TdsCompound, ITPump
    {

        public readonly TdsKeyword Rate;

        public readonly TdsLiteral StatementRate;

        public const string NodeName = "TPumpRate";

        #region Factories

        private static NodeFactory factory;

        [ExcludeFromCodeCoverage]
        public static Zenletia.Common.AST.Factory<TdsTPumpRate, Builder> Factory
        {
            // Lazily creates the NodeFactory on first read and returns that cached instance after
            // that.
            get { return factory ?? (factory = new NodeFactory()); }
        }

        [ExcludeFromCodeCoverage]
        class NodeFactory
            : Zenletia.Common.AST.Factory<TdsTPumpRate, Builder>
        {

            /// <summary>
            /// The location-only constructor sets the base error flag to true, so the node is
            /// marked as an error and Rate and StatementRate stay null.
            /// </summary>
            protected override TdsTPumpRate CreateErrorNode(ref LocationInfo location)
            {
                return new TdsTPumpRate(ref location);
            }

            /// <summary>
            /// Error node built from the raw text sequence; both children are left null.
            /// </summary>
            protected override TdsTPumpRate CreateErrorNode(Sequence<PlainAtom> text)
            {
                return new TdsTPumpRate(text);
            }

            public override Builder CreateBuilder(TdsTPumpRate node)
            {
                return new Builder(node);
            }
        }
        #endregion


        #region Constructors

        /// <summary>
        /// MemberValidation either throws or returns true, so rate always passes through unchanged.
        /// The conditional only makes the null checks run before the chained constructor.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal TdsTPumpRate(
            TdsKeyword rate,
            TdsLiteral statementRate)
            : this(MemberValidation(rate, statementRate) ? rate : default(TdsKeyword),statementRate,0)
        {
        }

        [ExcludeFromCodeCoverage]
        private static bool MemberValidation(
            TdsKeyword rate,
            TdsLiteral statementRate)
        {
            // Rate is checked before StatementRate, so when both are null the exception names
            // Rate.
            var invalid = rate is null ? nameof(Rate) :
                          statementRate is null ? nameof(StatementRate) :
                          null;

            if (invalid != null)
                throw new System.ArgumentNullException(invalid, "TdsTPumpRate must not contain null members.");
            return true;
        }

        /// <summary>
        /// The int parameter is ignored and only separates this overload from the internal
        /// two-argument constructor. The members are not checked here.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected TdsTPumpRate(
            TdsKeyword rate,
            TdsLiteral statementRate,
            int __filler)
            : base(0)
        {
            this.Rate = rate;
            this.StatementRate = statementRate;
        }

        [ExcludeFromCodeCoverage]
        internal TdsTPumpRate(
            TdsKeyword rate,
            TdsLiteral statementRate,
            ref LocationInfo locationInfo)
            : this(
                ref locationInfo,
                MemberValidation(rate, statementRate) ? rate : default(TdsKeyword),
                statementRate)
        {
        }

        /// <summary>
        /// Same assignments as the filler constructor, plus the location and a false base error
        /// flag.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected TdsTPumpRate(
            ref LocationInfo locationInfo,
            TdsKeyword rate,
            TdsLiteral statementRate)
            : base(ref locationInfo, false)
        {
            this.Rate = rate;
            this.StatementRate = statementRate;
        }

        [ExcludeFromCodeCoverage]
        protected TdsTPumpRate(ref LocationInfo locationInfo, bool isError)
            : base(ref locationInfo, isError)
        {
        }

        [ExcludeFromCodeCoverage]
        protected internal TdsTPumpRate(Sequence<PlainAtom> text)
            : base(text)
        {
        }

        [ExcludeFromCodeCoverage]
        protected internal TdsTPumpRate(ref LocationInfo locationInfo)
            : base(ref locationInfo, true)
        {
        }

        [ExcludeFromCodeCoverage]
        protected TdsTPumpRate(PlainAtom node) : base(node) { }

        #endregion

        [ExcludeFromCodeCoverage]
        protected override int AstType { get { return TdsConstants.TPumpRate; } }

        [ExcludeFromCodeCoverage]
        protected override int GetSlot(
            int index,
            ref Slot slot)
        {
            // Index 0 maps to Rate and index 1 to StatementRate, as SlotCount of 2 says; any other
            // index throws ArgumentException.
            if (index == 0)
            {
                return slot.Fill(Rate);
            }
            if (index == 1)
            {
                return slot.Fill(StatementRate);
            }
            
            throw new System.ArgumentException("Index out of bounds");
        }
        
        [ExcludeFromCodeCoverage]
        protected override int SlotCount { get { return 2; } }

        /// <summary>
        /// Rate is always kept. A null statementRate means "keep the current StatementRate", so a
        /// copy can change that literal but never remove it. The result is registered with
        /// TrackCopy using the optional token source.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public TdsTPumpRate Copy(
            TdsLiteral statementRate = null,
            ICopyTrackerTokenSource trackerTokenSource = null)
        {
            var result = TdsEmit.Instance.CreateTPumpRate(
                this.Rate,
                statementRate is null ? this.StatementRate : statementRate);
            this.TrackCopy(result, trackerTokenSource);
            return result;
        }

        [ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx)
        {
            // Both children pass through ctx.Apply, and a new node is emitted from whatever the
            // context returns.
            return TdsEmit.Instance.CreateTPumpRate(
                ctx.Apply(Rate),
                ctx.Apply(StatementRate));
        }
        
        /// <summary>
        /// Returned as this node type's serializer Key.
        /// </summary>
        const long uniqueKey = 639276723739497124L;
        
        /// <summary>
        /// Exported through MEF as an ISerializerDelegate so the serialization layer can discover
        /// it.
        /// </summary>
        [ExcludeFromCodeCoverage]
        [Export(typeof(ISerializerDelegate))]
        internal class Serializer : CompoundSerializer<TdsTPumpRate>
        {
            public override long Key { get { return TdsTPumpRate.uniqueKey; } }

            protected override void WriteChildren(
                TdsTPumpRate node,
                SerializerContext ctx)
            {
                ctx.Write(node.Rate);
                ctx.Write(node.StatementRate);
            }

            /// <summary>
            /// Reads in the same order WriteChildren writes, Rate then StatementRate. If only one
            /// of the two orders changed, the casts would fail. The filler constructor accepts the
            /// values without a null check.
            /// </summary>
            protected override TdsTPumpRate CreateObject(SerializerContext ctx)
            {
                return new TdsTPumpRate(
                    (TdsKeyword)ctx.Read(),
                    (TdsLiteral)ctx.Read(),
                    0
                );
            }
        }
        
        /// <summary>
        /// Only StatementRate can be edited. The builder holds no keyword; with an origin, Copy
        /// keeps the origin's Rate.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public class Builder : CompoundBuilder<TdsTPumpRate>
        {
            public Builder(TdsTPumpRate origin = null)
                : base(origin)
            {
                if (!(origin is null))
                {
                    // Starts from the origin's literal, so building without a set reproduces the
                    // origin's StatementRate.
                    this.statementRate = origin.StatementRate;
                }
            }

            public override int TypeId { get { return TdsConstants.TPumpRate; } }


            TdsLiteral statementRate;

            public TdsLiteral StatementRate
            {
                get
                {
                    return statementRate;
                }
                set
                {
                    // Null is rejected only when there is no origin. With an origin, null is
                    // stored, and BuildImpl's Copy then falls back to the origin's StatementRate.
                    if (this.Origin is null)
                    {
                        if (value is null)
                        {
                            throw new System.ArgumentNullException(nameof(value), "StatementRate value can't be null.");
                        }
                    }
                    statementRate = value;
                    this.SetModified();
                }
            }

            protected override TdsTPumpRate BuildImpl()
            {
                // With an origin, building copies it, replacing StatementRate only when the
                // builder holds a non-null literal, and links the copy through CopyTrackerToken.
                if (!(this.Origin is null))
                {
                    return this.Origin.Copy(
                        statementRate: statementRate,
                        trackerTokenSource: this.CopyTrackerToken
                    );
                }
                // Without an origin, only the set StatementRate and the builder's comments are
                // passed on; no keyword is supplied here.
                try
                {
                    return TdsEmit.Instance.TPumpRate(
                        statementRate: statementRate,
                        comments: this.Comments
                    );
                }
                catch(System.ArgumentNullException ex)
                {
                    // Any ArgumentNullException from building is rethrown as the exception
                    // GetMissingMemberException produces.
                    throw this.GetMissingMemberException(ex);
                }
            }
        }

    }
}
