/*
 * Models the ELSE arm of an IF statement as a node that holds the else keyword and its statement
 * list. The internal constructors check both members for null, then pass them to protected
 * constructors that store them, and the other constructors build error nodes. GetSlot exposes the
 * keyword, then the statements, for generic traversal. Copy and Replace build new nodes through
 * SqlEmit. Builder collects edits to the statements and builds either a copy of its origin or a
 * fresh node. Serializer writes and reads the two members in the same order.
 */
namespace Miberia.AnsiSql.AST
{
    using System;
    using Zenletia.Common.AST;
    using Zenletia.Common.Serialization;
    using System.ComponentModel.Composition;
    using System.Diagnostics.CodeAnalysis;
    using Zenletia.Common.Tools;

    /// <summary>
    /// Acts both as the transition to the ELSE branch and as the scope that owns the statements in
    /// that branch.
    /// </summary>
    public class SqlElse : SqlCompound, ISqlBranchTransition, IScopeDefining
    {
        /// <summary>
        /// Holds the else keyword
        /// </summary>
        public readonly SqlKeyword Else;

        /// <summary>
        /// Holds the list of statements that must be executed if the expression of the statement that owns this value has false value
        /// </summary>
        public readonly Sequence<ISqlStatement> Statements;

        /// <summary>
        /// Returns the ELSE scope for every child, with no check on the child. SqlBaseIf returns
        /// null for an SqlElse child, so statements under ELSE are covered here and not as part of
        /// the IF-THEN scope.
        /// </summary>
        public (CoverageKind, ICompound)? GetScope(ICompound childBelow) => (CoverageKind.IF_ELSE, this);

        #region Node interface

        /// <summary>
        /// SqlElse - Node Name
        /// </summary>
        public const string NodeName = "Else";

        /// <summary>
        /// Validation runs inside the constructor initializer, so a null member throws before any
        /// field is assigned. When it returns, it has returned true, so the keyword is always
        /// passed on unchanged.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal SqlElse(SqlKeyword @else, Sequence<ISqlStatement> statements)
            : this(MemberValidation(@else, statements) ? @else : default,
                  statements,
                  0)
        {
        }

        [ExcludeFromCodeCoverage]
        static bool MemberValidation(SqlKeyword @else, Sequence<ISqlStatement> statements)
        {
            // Checks the keyword before the statements, so if both are null the exception names
            // the keyword.
            var nullMember = @else == null ? NodeName : statements == null ? nameof(Statements) : null;
            if (nullMember != null)
                throw new ArgumentNullException(nullMember, $"{nameof(SqlElse)} must not contain null members.");
            return true;
        }

        /// <summary>
        /// __filler only makes this overload distinct from the validating one. It skips validation,
        /// and the serializer relies on that when it rebuilds a node.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected SqlElse(SqlKeyword @else, Sequence<ISqlStatement> statements, int __filler) : base(0)
        {
            this.Else = @else;
            this.Statements = statements;
        }

        [ExcludeFromCodeCoverage]
        internal SqlElse(SqlKeyword @else, Sequence<ISqlStatement> statements, ref LocationInfo locationInfo) : this(ref locationInfo, MemberValidation(@else, statements) ? @else : default, statements)
        {
        }

        [ExcludeFromCodeCoverage]
        protected SqlElse(ref LocationInfo locationInfo, SqlKeyword @else, Sequence<ISqlStatement> statements) : base(ref locationInfo, false)
        {
            this.Else = @else;
            this.Statements = statements;
        }

        /// <summary>
        /// The isError flag is passed straight to the base, so a caller can build an error node
        /// that keeps its location.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected SqlElse(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError) 
        {
        }

        [ExcludeFromCodeCoverage]
        protected internal SqlElse(Sequence<PlainAtom> text) : base(text)
        {
        }

        /// <summary>
        /// Always marks the node as an error. The factory uses this for a failed parse at a known
        /// location.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal SqlElse(ref LocationInfo locationInfo) : base(ref locationInfo, true)
        {
        }

        [ExcludeFromCodeCoverage]
        protected SqlElse(PlainAtom node) : base(node)
        {
        }

        [ExcludeFromCodeCoverage]
        protected override int AstType => SqlConstants.Else;

        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            switch (index)
            {
                case 0: return slot.Fill(this.Else);
                case 1: return this.Statements.Fill(ref slot);
                default: throw new ArgumentException("Index out of bounds");
            }
        }

        [ExcludeFromCodeCoverage]
        protected override int SlotCount => 2;

        /// <summary>
        /// Creates the factory on first access and reuses it after that.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public static Factory<SqlElse, Builder> Factory => factory ?? (factory = new NodeFactory());
        static NodeFactory factory;

        [ExcludeFromCodeCoverage]
        sealed class NodeFactory : Factory<SqlElse, Builder>
        {
            protected override SqlElse CreateErrorNode(ref LocationInfo location) => new SqlElse(ref location);

            protected override SqlElse CreateErrorNode(Sequence<PlainAtom> text) => new SqlElse(text);

            public override Builder CreateBuilder(SqlElse node) => new Builder(node);
        }

        /// <summary>
        /// The else keyword always comes from this node. A null statements argument keeps the
        /// current list. TrackCopy records the link between the copy and this node.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public SqlElse Copy(Sequence<ISqlStatement> statements = default, ICopyTrackerTokenSource trackerTokenSource = default)
         {
            var copy = SqlEmit.Instance.CreateElse(this.Else, statements ?? this.Statements);
            this.TrackCopy(copy, trackerTokenSource);
            return copy;
        }

        [ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx)
         => SqlEmit.Instance.CreateElse(ctx.Apply(this.Else), ctx.Apply(this.Statements));

        [ExcludeFromCodeCoverage]
        public class Builder : CompoundBuilder<SqlElse>
        {
            Sequence<ISqlStatement> statements;
            SequenceBuilder<ISqlStatement> statementsBuilder;

            /// <summary>
            /// Only the statements are taken from the origin, because Copy reuses the origin's
            /// keyword when an origin exists.
            /// </summary>
            public Builder(SqlElse origin = null) : base(origin)
            {
                if (origin != null)
                {
                    this.statements = origin.Statements;
                }
            }

            public override int TypeId => SqlConstants.Else;

            /// <summary>
            /// Gets the builder for the member <see cref="Statements"/>.
            /// </summary>
            public SequenceBuilder<ISqlStatement> StatementsBuilder => this.statementsBuilder ?? (this.statementsBuilder = this.CreateSequenceBuilder(this.statements));

            /// <summary>
            /// Gets or sets the Statements
            /// </summary>
            public Sequence<ISqlStatement> Statements
            {
                get => this.statements;
                // Clearing the cached builder makes the next build use this sequence and not the
                // edits in an older builder.
                set
                {
                    this.statements = value;
                    this.SetModified();
                    this.statementsBuilder = null;
                }
            }

            /// <summary>
            /// A pending statements builder takes priority over the stored sequence. With an
            /// origin, the result is a tracked copy. Without one, a new node is emitted, and a
            /// null-member failure is rethrown as a missing-member error.
            /// </summary>
            protected override SqlElse BuildImpl()
            {
                if (this.Origin != null)
                    return this.Origin.Copy(this.statementsBuilder?.Build() ?? this.statements, trackerTokenSource: this.CopyTrackerToken);
                try
                {
                    return SqlEmit.Instance.Else(this.statementsBuilder?.Build() ?? this.statements, comments: this.Comments);
                }
                catch (ArgumentNullException ex)
                {
                    throw this.GetMissingMemberException(ex);
                }
            }
        }

        [ExcludeFromCodeCoverage]
        [Export(typeof(ISerializerDelegate))]
        internal class Serializer : CompoundSerializer<SqlElse>
        {
            public override long Key => uniqueKey;

            /// <summary>
            /// The write order must match the read order in CreateObject: keyword first, then
            /// statements.
            /// </summary>
            protected override void WriteChildren(SqlElse node, SerializerContext ctx)
            {
                ctx.Write(node.Else);
                node.Statements.Serialize(ctx);
            }

            protected override SqlElse CreateObject(SerializerContext ctx)
                => new SqlElse((SqlKeyword)ctx.Read(), Sequence<ISqlStatement>.Read(ctx), 0);
        }
        const long uniqueKey = 639276723485934581L;

        #endregion Node interface

    }
}
