/*
 * Represents a comma-separated list of SQL expressions as an AST node with a single slot. The
 * internal constructors reject a null sequence and then chain to protected constructors that store
 * it; other constructors build error nodes that have no list. Copy and Replace build new nodes
 * through PgEmit.Instance. The Serializer stores the sequence and reads it back through the
 * unchecked constructor. The Builder holds either a plain sequence or a lazily created sequence
 * builder, and the sequence builder wins when the node is built.
 */
#pragma warning disable 1591

namespace Miberia.Pg.Sql.Ast
{
    using System;
    using System.ComponentModel.Composition;
    using System.Diagnostics.CodeAnalysis;
    using Zenletia.Common.AST;
    using Zenletia.Common.Serialization;
    using Zenletia.Common.Tools;
    using Miberia.AnsiSql.AST;
    using AST = Zenletia.Common.AST;

    /// <summary>
    ///  Comma-separated list of output expressions.
    /// </summary>
    public class PgOutputExpression : PgCompound
    {
        /// <summary>
        /// The sequence holds the SqlComma separators between the expressions as well as the
        /// expressions themselves.
        /// </summary>
        public readonly Sequence<SqlExpr, SqlComma> OutputExpression;

        /// <summary>Node type name for the element.</summary>
        public const string NodeName = "OutputExpression";

        private static NodeFactory factory = null;

        private const long uniqueKey = 639276723732100669L;

        /// <summary>
        /// MemberValidation either returns true or throws, so the conditional always passes the
        /// sequence on; the 0 selects the unchecked __filler overload.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal PgOutputExpression(Sequence<SqlExpr, SqlComma> outputExpression)
            : this(MemberValidation(outputExpression) ? outputExpression : null, 0)
        {
        }

        [ExcludeFromCodeCoverage]
        private static bool MemberValidation(Sequence<SqlExpr, SqlComma> outputExpression)
        {
            // The error names NodeName as the parameter, which is the same text as the member's
            // name.
            string errorMember =
                outputExpression == null ? NodeName
                : null;
            if (errorMember != null)
                throw new ArgumentNullException(errorMember, "PgOutputExpression must not contain null members.");
            return true;
        }

        /// <summary>
        /// __filler only tells this signature apart from the others; no null check happens here.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected PgOutputExpression(Sequence<SqlExpr, SqlComma> outputExpression, int __filler)
            : base(0)
        {
            this.OutputExpression = outputExpression;
        }

        [ExcludeFromCodeCoverage]
        internal PgOutputExpression(Sequence<SqlExpr, SqlComma> outputExpression, ref LocationInfo locationInfo)
            : this(ref locationInfo, MemberValidation(outputExpression) ? outputExpression : null)
        {
        }

        [ExcludeFromCodeCoverage]
        protected PgOutputExpression(ref LocationInfo locationInfo, Sequence<SqlExpr, SqlComma> outputExpression)
            : base(ref locationInfo, false)
        {
            this.OutputExpression = outputExpression;
        }

        /// <summary>
        /// Error constructors leave OutputExpression unset, so it is null on such nodes.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected PgOutputExpression(ref LocationInfo locationInfo, bool isError)
            : base(ref locationInfo, isError)
        {
        }

        [ExcludeFromCodeCoverage]
        protected internal PgOutputExpression(Sequence<PlainAtom> text)
            : base(text)
        {
        }

        [ExcludeFromCodeCoverage]
        protected internal PgOutputExpression(ref LocationInfo locationInfo)
            : base(ref locationInfo, true)
        {
        }

        [ExcludeFromCodeCoverage]
        protected PgOutputExpression(PlainAtom node)
            : base ( node)
        {
        }

        [ExcludeFromCodeCoverage]
        protected override int AstType { get { return PgConstants.OutputExpression; } }

        /// <summary>
        /// Index 0 is the only valid slot; any other index throws, in line with SlotCount of 1.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            switch (index)
            {
                case 0:
                    return this.OutputExpression.Fill(ref slot);

            }
            throw new ArgumentException("Index out of bounds");
        }

        [ExcludeFromCodeCoverage]
        protected override int SlotCount { get { return 1; } }

        [ExcludeFromCodeCoverage]
        public static Factory<PgOutputExpression, Builder> Factory
        {
            get { return factory ?? (factory = new NodeFactory()); }
        }

        /// <summary>
        /// A null argument keeps the current sequence, so Copy cannot produce a node without a
        /// list.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public PgOutputExpression Copy(Sequence<SqlExpr, SqlComma> outputExpression = null, ICopyTrackerTokenSource trackerTokenSource = null)
        {
            PgOutputExpression copy = PgEmit.Instance.CreateOutputExpression(outputExpression ?? this.OutputExpression);
            this.TrackCopy(copy, trackerTokenSource);
            return copy;
        }

        /// <summary>
        /// Rebuilds the node from the replacer's result for the one sequence.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx)
        {
            return PgEmit.Instance.CreateOutputExpression(
                ctx.Apply(this.OutputExpression));
        }

        #region Version and revision control
        [ExcludeFromCodeCoverage]
        [Export(typeof(ISerializerDelegate))]
        internal class Serializer : CompoundSerializer<PgOutputExpression>
        {
            public override long Key { get { return uniqueKey; } }
            protected override void WriteChildren(PgOutputExpression node, SerializerContext ctx)
            {
                // Writes only the sequence; CreateObject reads one sequence back in the same
                // position.
                SequenceExt.Serialize(node.OutputExpression, ctx);
            }
            protected override PgOutputExpression CreateObject(SerializerContext ctx)
            {
                return new PgOutputExpression(
                    Sequence <SqlExpr, SqlComma>.Read(ctx), 0);
            }
        }
        #endregion

        [ExcludeFromCodeCoverage]
        private class NodeFactory : Factory<PgOutputExpression, Builder>
        {
            protected override PgOutputExpression CreateErrorNode(ref LocationInfo location)
            {
                return new PgOutputExpression(ref location);
            }

            protected override PgOutputExpression CreateErrorNode(Sequence<PlainAtom> text)
            {
                return new PgOutputExpression(text);
            }

            public override Builder CreateBuilder(PgOutputExpression node)
            {
                return new Builder(node);
            }
        }

        /// <summary>
        /// Fluent builder for <see cref="PgOutputExpression"/> nodes.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public class Builder : CompoundBuilder<PgOutputExpression>
        {
            /// <summary>
            /// Two representations of the same member: the plain sequence, and a builder that, once
            /// created, takes precedence at build time.
            /// </summary>
            Sequence<SqlExpr, SqlComma> outputExpression;
            SequenceBuilder<SqlExpr, SqlComma> outputExpressionBuilder;

            public Builder(PgOutputExpression origin = null)
                : base(origin)
            {
                if (origin != null)
                {
                    this.outputExpression = origin.OutputExpression;
                }
            }

            public override int TypeId { get { return PgConstants.OutputExpression; } }


            /// <summary>
            /// Created on first access and seeded from the current sequence. After that, edits made
            /// through it are what BuildImpl uses.
            /// </summary>
            public SequenceBuilder<SqlExpr, SqlComma> OutputExpressionBuilder
            {
                get
                {
                    return this.outputExpressionBuilder
                        ?? (this.outputExpressionBuilder = this.CreateSequenceBuilder(this.outputExpression));
                }
            }

            /// <summary>
            /// Setting a sequence drops any existing sequence builder, so the new value is used and
            /// edits still pending in the old builder are discarded.
            /// </summary>
            public Sequence<SqlExpr, SqlComma> OutputExpression
            {
                get { return this.outputExpression; }
                set
                {
                    this.outputExpression = value;
                    this.SetModified();
                    this.outputExpressionBuilder = null;
                }
            }

            /// <summary>
            /// The sequence builder's result is used when one exists; otherwise the plain sequence
            /// is used. With an origin, Copy keeps the origin's list if both are null. Without one,
            /// an ArgumentNullException from PgEmit becomes a missing-member exception.
            /// </summary>
            protected override PgOutputExpression BuildImpl()
            {
                if (this.Origin != null)
                {
                    // We copy the required members into the new node.
                    return this.Origin.Copy(
                        this.outputExpressionBuilder?.Build() ?? this.outputExpression,
                        this.CopyTrackerToken);
                }
                else
                {
                    try
                    {
                        return PgEmit.Instance.OutputExpression(
                        this.outputExpressionBuilder?.Build() ?? this.outputExpression);
                    }
                    catch (ArgumentNullException ex)
                    {
                        throw this.GetMissingMemberException(ex);
                    }
                }
            }
        }
    }
}

#pragma warning restore 1591
