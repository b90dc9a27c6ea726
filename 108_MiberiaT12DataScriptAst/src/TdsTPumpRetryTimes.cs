/*
 * Represents a syntax-tree node made of a keyword in RetryTimes and a literal count in Times. The
 * class can create the node, visit its two children by slot, copy it, rewrite it, serialize it and
 * edit Times through a builder. The internal constructors reject null children through
 * MemberValidation; the serializer's protected filler constructor does not check them. Error nodes
 * come from the lazily created NodeFactory and have no children. New nodes from Copy, Replace and
 * Builder.BuildImpl are all emitted through TdsEmit.Instance.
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

    public class TdsTPumpRetryTimes
        : TdsCompound, ITPump
    {

        public readonly TdsKeyword RetryTimes;

        public readonly TdsLiteral Times;

        public const string NodeName = "TPumpRetryTimes";

        #region Factories

        private static NodeFactory factory;

        [ExcludeFromCodeCoverage]
        public static Zenletia.Common.AST.Factory<TdsTPumpRetryTimes, Builder> Factory
        {
            // Creates the NodeFactory on first access and returns the same cached instance
            // afterwards.
            get { return factory ?? (factory = new NodeFactory()); }
        }

        [ExcludeFromCodeCoverage]
        class NodeFactory
            : Zenletia.Common.AST.Factory<TdsTPumpRetryTimes, Builder>
        {

            /// <summary>
            /// The location-only constructor flags the node as an error through the base, and
            /// RetryTimes and Times stay null.
            /// </summary>
            protected override TdsTPumpRetryTimes CreateErrorNode(ref LocationInfo location)
            {
                return new TdsTPumpRetryTimes(ref location);
            }

            /// <summary>
            /// Error node built from raw text; it has neither child.
            /// </summary>
            protected override TdsTPumpRetryTimes CreateErrorNode(Sequence<PlainAtom> text)
            {
                return new TdsTPumpRetryTimes(text);
            }

            public override Builder CreateBuilder(TdsTPumpRetryTimes node)
            {
                return new Builder(node);
            }
        }
        #endregion


        #region Constructors

        /// <summary>
        /// MemberValidation either throws or returns true, so retryTimes passes through unchanged
        /// after both members have been checked for null.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal TdsTPumpRetryTimes(
            TdsKeyword retryTimes,
            TdsLiteral times)
            : this(MemberValidation(retryTimes, times) ? retryTimes : default(TdsKeyword),times,0)
        {
        }

        [ExcludeFromCodeCoverage]
        private static bool MemberValidation(
            TdsKeyword retryTimes,
            TdsLiteral times)
        {
            // RetryTimes is checked first, so when both are null the exception names RetryTimes
            // rather than Times.
            var invalid = retryTimes is null ? nameof(RetryTimes) :
                          times is null ? nameof(Times) :
                          null;

            if (invalid != null)
                throw new System.ArgumentNullException(invalid, "TdsTPumpRetryTimes must not contain null members.");
            return true;
        }

        /// <summary>
        /// The int parameter is ignored and only separates this signature from the internal
        /// two-argument constructor. The values are assigned unchecked.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected TdsTPumpRetryTimes(
            TdsKeyword retryTimes,
            TdsLiteral times,
            int __filler)
            : base(0)
        {
            this.RetryTimes = retryTimes;
            this.Times = times;
        }

        [ExcludeFromCodeCoverage]
        internal TdsTPumpRetryTimes(
            TdsKeyword retryTimes,
            TdsLiteral times,
            ref LocationInfo locationInfo)
            : this(
                ref locationInfo,
                MemberValidation(retryTimes, times) ? retryTimes : default(TdsKeyword),
                times)
        {
        }

        /// <summary>
        /// Assigns the same fields as the filler constructor, and also records the location with a
        /// false base error flag.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected TdsTPumpRetryTimes(
            ref LocationInfo locationInfo,
            TdsKeyword retryTimes,
            TdsLiteral times)
            : base(ref locationInfo, false)
        {
            this.RetryTimes = retryTimes;
            this.Times = times;
        }

        [ExcludeFromCodeCoverage]
        protected TdsTPumpRetryTimes(ref LocationInfo locationInfo, bool isError)
            : base(ref locationInfo, isError)
        {
        }

        [ExcludeFromCodeCoverage]
        protected internal TdsTPumpRetryTimes(Sequence<PlainAtom> text)
            : base(text)
        {
        }

        [ExcludeFromCodeCoverage]
        protected internal TdsTPumpRetryTimes(ref LocationInfo locationInfo)
            : base(ref locationInfo, true)
        {
        }

        [ExcludeFromCodeCoverage]
        protected TdsTPumpRetryTimes(PlainAtom node) : base(node) { }

        #endregion

        [ExcludeFromCodeCoverage]
        protected override int AstType { get { return TdsConstants.TPumpRetryTimes; } }

        [ExcludeFromCodeCoverage]
        protected override int GetSlot(
            int index,
            ref Slot slot)
        {
            // Slot 0 is RetryTimes and slot 1 is Times, matching SlotCount of 2; any other index
            // throws ArgumentException.
            if (index == 0)
            {
                return slot.Fill(RetryTimes);
            }
            if (index == 1)
            {
                return slot.Fill(Times);
            }
            
            throw new System.ArgumentException("Index out of bounds");
        }
        
        [ExcludeFromCodeCoverage]
        protected override int SlotCount { get { return 2; } }

        /// <summary>
        /// RetryTimes is always carried over. A null times argument means "keep the current Times",
        /// so Copy can change the count but never clear it. The copy is then passed to TrackCopy
        /// with the optional token source.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public TdsTPumpRetryTimes Copy(
            TdsLiteral times = null,
            ICopyTrackerTokenSource trackerTokenSource = null)
        {
            var result = TdsEmit.Instance.CreateTPumpRetryTimes(
                this.RetryTimes,
                times is null ? this.Times : times);
            this.TrackCopy(result, trackerTokenSource);
            return result;
        }

        [ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx)
        {
            // Both children go through ctx.Apply first, so the new node holds the context's
            // results for each.
            return TdsEmit.Instance.CreateTPumpRetryTimes(
                ctx.Apply(RetryTimes),
                ctx.Apply(Times));
        }
        
        /// <summary>
        /// Returned as this node type's serializer Key.
        /// </summary>
        const long uniqueKey = 639276723739499044L;
        
        /// <summary>
        /// The Export attribute exposes this serializer to MEF as an ISerializerDelegate.
        /// </summary>
        [ExcludeFromCodeCoverage]
        [Export(typeof(ISerializerDelegate))]
        internal class Serializer : CompoundSerializer<TdsTPumpRetryTimes>
        {
            public override long Key { get { return TdsTPumpRetryTimes.uniqueKey; } }

            protected override void WriteChildren(
                TdsTPumpRetryTimes node,
                SerializerContext ctx)
            {
                ctx.Write(node.RetryTimes);
                ctx.Write(node.Times);
            }

            /// <summary>
            /// Reads RetryTimes then Times, the same order WriteChildren writes them. If only one
            /// of the two orders changed, the casts would fail. The filler constructor is used, so
            /// null values read back are accepted.
            /// </summary>
            protected override TdsTPumpRetryTimes CreateObject(SerializerContext ctx)
            {
                return new TdsTPumpRetryTimes(
                    (TdsKeyword)ctx.Read(),
                    (TdsLiteral)ctx.Read(),
                    0
                );
            }
        }
        
        /// <summary>
        /// Only Times can be edited. The builder keeps no keyword; with an origin, Copy reuses the
        /// origin's RetryTimes.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public class Builder : CompoundBuilder<TdsTPumpRetryTimes>
        {
            public Builder(TdsTPumpRetryTimes origin = null)
                : base(origin)
            {
                if (!(origin is null))
                {
                    // Starts from the origin's Times, so an untouched builder rebuilds the same
                    // count.
                    this.times = origin.Times;
                }
            }

            public override int TypeId { get { return TdsConstants.TPumpRetryTimes; } }


            TdsLiteral times;

            public TdsLiteral Times
            {
                get
                {
                    return times;
                }
                set
                {
                    // Null is refused only when there is no origin. With an origin, null is
                    // stored, and Copy in BuildImpl then keeps the origin's Times.
                    if (this.Origin is null)
                    {
                        if (value is null)
                        {
                            throw new System.ArgumentNullException(nameof(value), "Times value can't be null.");
                        }
                    }
                    times = value;
                    this.SetModified();
                }
            }

            protected override TdsTPumpRetryTimes BuildImpl()
            {
                // With an origin, building copies it, replacing Times only when the builder holds
                // a non-null literal, and links the copy to its source through CopyTrackerToken.
                if (!(this.Origin is null))
                {
                    return this.Origin.Copy(
                        times: times,
                        trackerTokenSource: this.CopyTrackerToken
                    );
                }
                // Without an origin, only the set Times and the builder's comments are passed on;
                // no keyword is supplied here.
                try
                {
                    return TdsEmit.Instance.TPumpRetryTimes(
                        times: times,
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
