/*
 * Models the AGGREGATE start option as a syntax node whose only child is one keyword. The internal
 * constructors check that the keyword is not null and then chain to protected constructors that
 * store it. Other protected constructors build error nodes that leave the keyword unset. Copy,
 * Replace and the builder get new nodes from BQEmit.Instance. The nested serializer writes the
 * keyword and reads it back, and the nested factory makes error nodes and builders.
 */
using System;
using System.Linq;
using Miberia.AnsiSql.AST;
using Zenletia.Common;
using Zenletia.Common.AST;
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common.Serialization;
using System.ComponentModel.Composition;
using Zenletia.Common.Tools;
using ICopyTrackerTokenSource = Zenletia.Common.Tools.ICopyTrackerTokenSource;

namespace Miberia.BQ.Sql.Ast
{
    using Miberia.Assessment.AssessmentMode.Model;

    public partial class BQAggregateStartOption : SqlStartOption, Miberia.AnsiSql.AST.IPartialGrammarElement
    {
        public const string NodeName = "AggregateStartOption";
        /// <summary>
        /// Filled from BQLanguageServices.InitToken in the static constructor. Each instance
        /// constructor reads it with a discard so that this type's static initialization has run
        /// before any node exists.
        /// </summary>
        private readonly static Nil InitToken;
        /// <summary>
        /// Created on the first read of Factory and reused after that.
        /// </summary>
        private static BQAggregateStartOption.NodeFactory factory;
        /// <summary>
        /// Returned by Serializer.Key, so it tags the serialized records of this node type.
        /// </summary>
        private const long uniqueKey = 639276723730023886L;

        static BQAggregateStartOption()
        {
            InitToken = BQLanguageServices.InitToken;
        }

        /// <summary>
        /// Gives the same grammar text whatever the context holds.
        /// </summary>
        public string GetPartialGrammarElement(IElementsContext context)
        {
            return "AGGREGATE";
        }

        /// <summary>
        /// Internal constructor. Checks the node for non null members.
        /// </summary>
        /// <param name="aggregate">The AGGREGATE keyword.</param>
        /// <exception cref="ArgumentNullException">If node contains members which are null.</exception>
        [ExcludeFromCodeCoverage]
        internal BQAggregateStartOption(BQKeyword aggregate)
            : this(MemberValidation(aggregate) ? aggregate : null, 0)
        {
        }

        /// <summary>
        /// Checks the node for non null members.
        /// </summary>
        /// <param name="aggregate">The AGGREGATE keyword.</param>
        /// <exception cref="ArgumentNullException">If node contains members which are null.</exception>
        [ExcludeFromCodeCoverage]
        private static bool MemberValidation(BQKeyword aggregate)
        {
            // Picks the name of the first null member. With a single member, only a null aggregate
            // yields "Aggregate", and that name goes into the exception.
            string paramName =
                aggregate == null ? "Aggregate" :
                null;

            if (paramName != null)
            {
                throw new ArgumentNullException(
                    paramName,
                    "BQAggregateStartOption must not contain null members.");
            }

            // Returning true lets the check sit inside the ternary of a constructor initializer,
            // so it runs before the chained constructor stores anything.
            return true;
        }

        /// <summary>
        /// This constructor does no null check. The unused __filler parameter keeps it apart from
        /// the internal overload that also takes one BQKeyword, and the serializer calls it with 0.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected BQAggregateStartOption(BQKeyword aggregate, int __filler)
            : base(0)
        {
            _ = BQAggregateStartOption.InitToken;
            this.Aggregate = aggregate;
        }

        /// <summary>
        /// Internal constructor. Checks the node for non null members.
        /// </summary>
        /// <param name="aggregate">The AGGREGATE keyword.</param>
        /// <param name="locationInfo">Node Location info.</param>
        /// <exception cref="ArgumentNullException">If node contains members which are null.</exception>
        [ExcludeFromCodeCoverage]
        internal BQAggregateStartOption(BQKeyword aggregate, ref LocationInfo locationInfo)
            : this(ref locationInfo, MemberValidation(aggregate) ? aggregate : null)
        {
        }

        /// <summary>
        /// Protected constructor.
        /// </summary>
        /// <param name="locationInfo">Node Location info.</param>
        /// <param name="aggregate">The AGGREGATE keyword.</param>
        [ExcludeFromCodeCoverage]
        protected BQAggregateStartOption(ref LocationInfo locationInfo, BQKeyword aggregate)
            : base(ref locationInfo, false)
        {
            _ = BQAggregateStartOption.InitToken;
            this.Aggregate = aggregate;
        }

        /// <summary>
        /// Error-node constructor. Aggregate stays null here.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected BQAggregateStartOption(ref LocationInfo locationInfo, bool isError)
            : base(ref locationInfo, isError)
        {
            _ = BQAggregateStartOption.InitToken;
        }

        /// <summary>
        /// Error node built from raw text, which NodeFactory uses. Aggregate stays null.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal BQAggregateStartOption(Sequence<PlainAtom> text)
            : base(text)
        {
            _ = BQAggregateStartOption.InitToken;
        }

        /// <summary>
        /// Location-only error node, which NodeFactory uses. It passes isError as true to the base.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal BQAggregateStartOption(ref LocationInfo locationInfo)
            : base(ref locationInfo, true)
        {
            _ = BQAggregateStartOption.InitToken;
        }

        [ExcludeFromCodeCoverage]
        protected BQAggregateStartOption(PlainAtom node)
            : base(node)
        {
            _ = BQAggregateStartOption.InitToken;
        }

        /// <summary>
        /// The node's only child. It is null on nodes made by the error constructors.
        /// </summary>
        public readonly BQKeyword Aggregate;

        [ExcludeFromCodeCoverage]
        protected override int AstType
        {
            get { return BQConstants.AggregateStartOption; }
        }

        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            // Index 0 is the only valid slot, which matches SlotCount of 1. Any other index throws
            // ArgumentException.
            switch (index)
            {
                case 0:
                    return slot.Fill(this.Aggregate);
                default:
                    throw new ArgumentException("Index out of bounds");
            }
        }

        [ExcludeFromCodeCoverage]
        protected override int SlotCount
        {
            get { return 1; }
        }

        [ExcludeFromCodeCoverage]
        public new static Factory<BQAggregateStartOption, BQAggregateStartOption.Builder> Factory
        {

            get { return BQAggregateStartOption.factory ?? (BQAggregateStartOption.factory = new BQAggregateStartOption.NodeFactory()); }
        }

        /// <summary>
        /// Creates a copy of this node.
        /// </summary>
        /// <returns>A new instance of this node.</returns>
        [ExcludeFromCodeCoverage]
        public BQAggregateStartOption Copy(ICopyTrackerTokenSource trackerTokenSource = null)
        {
            // The copy reuses the same keyword instance. TrackCopy then links the new node to this
            // one through the given token source.
            var newNode = BQEmit.Instance.CreateAggregateStartOption(
                Aggregate
            );
            TrackCopy(newNode, trackerTokenSource);
            return newNode;
        }

        [ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx)
        {
            // Passes the keyword through the replacer context, so a substituted keyword ends up in
            // a new node built by BQEmit.
            return BQEmit.Instance.CreateAggregateStartOption(
                ctx.Apply(this.Aggregate));
        }

        [ExcludeFromCodeCoverage]
        public override LanguageServices Services
        {
            get { return BQLanguageServices.Instance; }
        }

        [ExcludeFromCodeCoverage]
        private class NodeFactory : Factory<BQAggregateStartOption, BQAggregateStartOption.Builder>
        {
            protected override BQAggregateStartOption CreateErrorNode(ref LocationInfo location)
            {
                return new BQAggregateStartOption(ref location);
            }

            protected override BQAggregateStartOption CreateErrorNode(Sequence<PlainAtom> text)
            {
                return new BQAggregateStartOption(text);
            }

            public override BQAggregateStartOption.Builder CreateBuilder(BQAggregateStartOption node)
            {
                return new BQAggregateStartOption.Builder(node);
            }
        }

        [ExcludeFromCodeCoverage]
        [Export(typeof(Zenletia.Common.Serialization.ISerializerDelegate))]
        internal class Serializer : CompoundSerializer<BQAggregateStartOption>
        {
            public override long Key
            {
                get { return BQAggregateStartOption.uniqueKey; }
            }

            protected override void WriteChildren(BQAggregateStartOption node, SerializerContext ctx)
            {
                // Writes the only child. CreateObject reads it back in the same position.
                ctx.Write(node.Aggregate);
            }

            protected override BQAggregateStartOption CreateObject(SerializerContext ctx)
            {
                // Rebuilds the node through the unchecked constructor, so a null keyword read from
                // the stream is not rejected here.
                return new BQAggregateStartOption (
                    (BQKeyword)ctx.Read(),
                    0
                );
            }
        }

        [ExcludeFromCodeCoverage]
        public partial class Builder : CompoundBuilder<BQAggregateStartOption>
        {
            /// <summary>
            /// No member fields are needed because the node has no settable children beyond its
            /// keyword.
            /// </summary>
            public Builder(BQAggregateStartOption origin = null)
                :  base(origin)
            {
            }

            public override int TypeId
            {
                get { return BQConstants.AggregateStartOption; }
            }

            [ExcludeFromCodeCoverage]
            protected override BQAggregateStartOption BuildImpl()
            {
                // When an origin exists, the result is a tracked copy of it carrying this
                // builder's CopyTrackerToken.
                if (this.Origin != null)
                {
                    return this.Origin.Copy(
                        this.CopyTrackerToken);
                }
                try
                {
                    // Without an origin, BQEmit creates a fresh node that carries the comments
                    // collected on the builder. An ArgumentNullException from that call is turned
                    // into the builder's missing-member exception.
                    return BQEmit.Instance.AggregateStartOption(
                        this.Comments
                    );
                }
                catch (ArgumentNullException ex)
                {
                    throw this.GetMissingMemberException(ex);
                }
            }
        }
    }
}
