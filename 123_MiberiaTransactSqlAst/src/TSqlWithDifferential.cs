/*
 * Represents a syntax-tree node made of two keyword tokens, a SqlKeyword held in With followed by
 * a TSqlKeyword held in Differential. The internal constructors run MemberValidation before
 * chaining to the protected ones that store both keywords, while the error constructors build
 * nodes that hold no keywords. GetSlot exposes the children in the fixed order With then
 * Differential, and the Serializer writes and reads them in that same order. Builder, Copy and
 * Replace all produce new nodes through TSqlEmit instead of calling constructors directly, and
 * NodeFactory supplies error nodes and builders.
 */
namespace Miberia.Transact.Sql.Ast
{
    using Zenletia.Common.AST;
    using Zenletia.Common.Serialization;
    using Zenletia.Common.Tools;
    using Miberia.AnsiSql.AST;
    using System;
    using System.ComponentModel.Composition;
    using System.Diagnostics.CodeAnalysis;

    /// <summary>
    /// Node defining: WithDifferential
    /// </summary>
    public class TSqlWithDifferential : TSqlCompound
    {
        /// <summary>
        /// With
        /// </summary>
        public readonly SqlKeyword With;

        /// <summary>
        /// Differential
        /// </summary>
        public readonly TSqlKeyword Differential;

        /// <summary>
        /// The name of the node type
        /// </summary>
        public const string NodeName = "WithDifferential";

        #region Construction

        /// <summary>
        /// Constructs a new <see cref="TSqlWithDifferential"/> instance.
        /// </summary>
        /// <param name="with">With</param>
        /// <param name="differential">Differential</param>
        [ExcludeFromCodeCoverage]
        internal TSqlWithDifferential(SqlKeyword with, TSqlKeyword differential)
            : this(MemberValidation(with, differential) ? with : null, differential, __filler: 0)
        {
        }

        /// <summary>
        /// Checks With before Differential, so when both are null the ArgumentNullException names
        /// "With". It returns true only so it can sit inside the conditional in the constructor
        /// initializers, which makes the check run before the chained constructor stores anything.
        /// </summary>
        [ExcludeFromCodeCoverage]
        private static bool MemberValidation(SqlKeyword with, TSqlKeyword differential)
        {
            string error = null;
            if (with == null)
                error = "With";
            else if (differential == null)
                error = "Differential";
            if (error != null)
            {
                throw new ArgumentNullException(error, "TSqlWithDifferential must not contain null members.");
            }
            return true;
        }

        /// <summary>
        /// Constructs a new <see cref="TSqlWithDifferential"/> instance.
        /// </summary>
        /// <param name="with">With</param>
        /// <param name="differential">Differential</param>
        [ExcludeFromCodeCoverage]
        protected TSqlWithDifferential(SqlKeyword with, TSqlKeyword differential, int __filler)
            : base(0)
        {
            // The fields are readonly, so these constructors are the only place they are set. This
            // protected path stores the values as given, and the Serializer calls it directly with
            // whatever it reads back.
            this.With = with;
            this.Differential = differential;
        }

        #endregion Construction

        #region LocatedConstruction

        /// <summary>
        /// Constructs a new <see cref="TSqlWithDifferential"/> instance.
        /// </summary>
        /// <param name="with">With</param>
        /// <param name="differential">Differential</param>
        [ExcludeFromCodeCoverage]
        internal TSqlWithDifferential(SqlKeyword with, TSqlKeyword differential, ref LocationInfo locationInfo)
            : this(ref locationInfo, MemberValidation(with, differential) ? with : null, differential)
        {
        }

        /// <summary>
        /// Constructs a new <see cref="TSqlWithDifferential"/> instance.
        /// </summary>
        /// <param name="with">With</param>
        /// <param name="differential">Differential</param>
        [ExcludeFromCodeCoverage]
        protected TSqlWithDifferential(ref LocationInfo locationInfo, SqlKeyword with, TSqlKeyword differential)
            : base(ref locationInfo, false)
        {
            // Passes false as the error flag, marking this as a normal located node rather than an
            // error node.
            this.With = with;
            this.Differential = differential;
        }

        #endregion LocatedConstruction

        #region Error constructors

        /// <summary>
        /// Error constructors leave With and Differential null, so code reading the slots of an
        /// error node can get null children.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected TSqlWithDifferential(ref LocationInfo locationInfo, bool isError)
            : base(ref locationInfo, isError)
        {
        }

        [ExcludeFromCodeCoverage]
        protected internal TSqlWithDifferential(Sequence<PlainAtom> text)
            : base(text)
        {
        }

        /// <summary>
        /// Same as the constructor above, but the error flag is always true. NodeFactory uses this
        /// one to build error nodes from a location.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal TSqlWithDifferential(ref LocationInfo locationInfo)
            : base(ref locationInfo, true)
        {
        }

        [ExcludeFromCodeCoverage]
        protected TSqlWithDifferential(PlainAtom node)
            : base(node)
        {
        }

        #endregion Error constructors

        #region AstNode implementation

        /// <summary>
        /// Uses the same constant that Builder.TypeId returns, so a builder and the nodes it builds
        /// report the same type id.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override int AstType
        {
            get
            {
                return TSqlConstants.WithDifferential;
            }
        }

        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            // Index 0 is With and index 1 is Differential. Any other index, including negative
            // ones, throws, so this mapping must stay in step with SlotCount, which is 2.
            if (index == 0)
                return slot.Fill(With);
            if (index == 1)
                return slot.Fill(Differential);
            throw new ArgumentException("Index out of bounds");
        }

        [ExcludeFromCodeCoverage]
        protected override int SlotCount
        {
            get { return 2; }
        }

        #endregion AstNode implementation

        #region Factory

        [ExcludeFromCodeCoverage]
        public class Builder : CompoundBuilder<TSqlWithDifferential>
        {
            /// <summary>
            /// Exposes no member setters because the node's only children are its two keywords, so
            /// origin is only handed to the base builder.
            /// </summary>
            public Builder(TSqlWithDifferential origin = null) : base(origin)
            { }

            public override int TypeId
            {
                get { return TSqlConstants.WithDifferential; }
            }

            /// <summary>
            /// With an origin node, builds a copy of it and passes CopyTrackerToken so text edits
            /// tracked on the origin carry over. Without an origin, asks TSqlEmit for a fresh node,
            /// supplying only the builder's comments. An ArgumentNullException raised there is
            /// turned into the base class's missing-member exception.
            /// </summary>
            protected override TSqlWithDifferential BuildImpl()
            {
                if (this.Origin != null)
                {
                    return this.Origin.Copy(CopyTrackerToken);
                }
                else
                {
                    try
                    {
                        return TSqlEmit.Instance.WithDifferential(comments: Comments);
                    }
                    catch (ArgumentNullException e)
                    {
                        throw GetMissingMemberException(e);
                    }
                }
            }
        }

        /// <summary>
        /// Gives the generic Factory base a way to create error nodes, either from a location or
        /// from raw text, and to open a Builder seeded with an existing node.
        /// </summary>
        [ExcludeFromCodeCoverage]
        private class NodeFactory : Factory<TSqlWithDifferential, Builder>
        {
            protected override TSqlWithDifferential CreateErrorNode(ref LocationInfo location)
            {
                return new TSqlWithDifferential(ref location);
            }

            protected override TSqlWithDifferential CreateErrorNode(Sequence<PlainAtom> text)
            {
                return new TSqlWithDifferential(text);
            }

            public override Builder CreateBuilder(TSqlWithDifferential node)
            {
                return new Builder(node);
            }
        }

        private static NodeFactory factory;

        [ExcludeFromCodeCoverage]
        public static Factory<TSqlWithDifferential, Builder> Factory
        {
            // Creates the factory on the first read of Factory and returns the same instance on
            // later reads.
            get { return factory ?? (factory = new NodeFactory()); }
        }

        #endregion

        #region Copy/Replace

        /// <summary>
        /// Creates a copy of this node.
        /// </summary>
        /// <param name="trackerTokenSource">
        /// If provided, changes applied to the string representation
        /// of this node before copying will be reflected in the result,
        /// Otherwise the text representation of the result node will
        /// be the sum of the text representation of its children tokens.
        /// </param>
        /// <returns>The node copy.</returns>
        [ExcludeFromCodeCoverage]
        public TSqlWithDifferential Copy(ICopyTrackerTokenSource trackerTokenSource = null)
        {
            // Passes this node's own With and Differential references to TSqlEmit. TrackCopy then
            // links the result to trackerTokenSource when one is given, which decides whether the
            // copy keeps the edited text or rebuilds text from its tokens.
            var result = TSqlEmit.Instance.CreateWithDifferential(
                With,
                Differential
            );
            TrackCopy(result, trackerTokenSource);
            return result;
        }

        /// <summary>
        /// Creates a copy of this node.
        /// </summary>
        /// <returns>The node copy.</returns>
        [ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx)
        {
            // Runs each keyword through ctx.Apply before building the new node, so any replacement
            // the context defines for either keyword appears in the result.
            return TSqlEmit.Instance.CreateWithDifferential(
                ctx.Apply(With),
                ctx.Apply(Differential)
            );
        }

        #endregion

        #region Serialization

        [Export(typeof(ISerializerDelegate))]
        [ExcludeFromCodeCoverage]
        internal class Serializer : CompoundSerializer<TSqlWithDifferential>
        {
            public override long Key
            {
                get { return uniqueKey; }
            }

            /// <summary>
            /// The write order must match the read order in CreateObject. C# evaluates arguments
            /// left to right, so there the first Read becomes With and the second becomes
            /// Differential.
            /// </summary>
            protected override void WriteChildren(TSqlWithDifferential node, SerializerContext ctx)
            {
                ctx.Write(node.With);
                ctx.Write(node.Differential);
            }

            protected override TSqlWithDifferential CreateObject(SerializerContext ctx)
            {
                return new TSqlWithDifferential((SqlKeyword)ctx.Read(), (TSqlKeyword)ctx.Read(), __filler: 0);
            }
        }

        const long uniqueKey = 639276723842096929;

        #endregion
    }
}
