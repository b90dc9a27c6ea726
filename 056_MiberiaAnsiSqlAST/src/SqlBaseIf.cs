namespace Miberia.AnsiSql.AST
{
    using System;
    using System.Collections.Generic;
    using Zenletia.Common.AST;
    using Zenletia.Common.Serialization;
    using System.ComponentModel.Composition;
    using Miberia.Assessment.AssessmentMode.Attributes;
    using System.Diagnostics.CodeAnalysis;
    using System.Linq;
    using Zenletia.Common.Tools;

    /// <example>
    /// IF EXISTS (SELECT * FROM tempdb.dbo.sysobjects WHERE ID = OBJECT_ID(N'[tempdb].[[dbo]].[[#employee_temp_table_C1]]') AND type in (N'U'))
    /// DROP TABLE [[#employee_temp_table_C1]]
    ///
    /// IF @Var1 > @Var2 PRINT '@Var1 > @Var2' ELSE PRINT '@Var1 is not > @Var2'
    /// </example>
    [CategoryAttribute("Statement - Control of Flow", true, false)]
    [GrammarElementAttribute("IF...ELSE", true, false)]
    public class SqlBaseIf : SqlStat, ISqlControlOfFlowStatement, IScopeDefining, ISqlBranchingStatement, ISqlTestedCondition
    {
        public string CodeUnitCategory => "FLOW CONTROL";

        public ElementKind GetElementKind() => ElementKind.If;

        /// <summary>
        /// Coverage scope for a child of this node: children that are ELSE IF or ELSE arms get
        /// null, so they define their own scope, while anything else, the condition or the THEN
        /// statements, is counted under IF_THEN of this node.
        /// </summary>
        public (CoverageKind, ICompound)? GetScope(ICompound childBelow)
        {
            return childBelow is SqlElseIf || childBelow is SqlElse ? null : (CoverageKind.IF_THEN, this);
        }

        /// <summary>
        /// Yields arms in source order: the IF arm first, then one per ELSE IF, then the ELSE arm
        /// last and only when present. With two ELSE IFs and an ELSE that gives four arms.
        /// </summary>
        public IEnumerable<SqlBranchArm> GetBranchArms()
        {
            // The tested expression is passed both as the arm's condition and as its
            // single-element list of conditions.
            yield return new SqlBranchArm(SqlBranchKind.IF, ConditionalExpression, new[] { ConditionalExpression });
            foreach (var elseIf in ElseIf)
            {
                yield return new SqlBranchArm(SqlBranchKind.ELSEIF, elseIf.ConditionalExpression, new[] { elseIf.ConditionalExpression });
            }
            if (Else.HasValue)
            {
                // The ELSE arm has no condition and an empty condition list; only this arm is
                // handed its statement node directly.
                yield return new SqlBranchArm(SqlBranchKind.ELSE, null, Array.Empty<SqlExpr>(), Else.Value);
            }
        }

        /// <summary>
        /// Holds the if keyword
        /// </summary>
        public readonly SqlKeyword If;

        /// <summary>
        /// Holds the condition expression that must be logically evaluated to resolve this statement
        /// </summary>
        public readonly SqlExpr ConditionalExpression;

        /// <summary>
        /// Holds the list of statements that must be executed if the conditional expression value is true
        /// </summary>
        public readonly Sequence<ISqlStatement> Statements;

        /// <summary>
        /// Holds the list of alternatives associated to the conditional expression
        /// </summary>
        public readonly Sequence<SqlElseIf> ElseIf;

        /// <summary>
        /// Holds the option statement that must be executed if the conditional expression value is false
        /// </summary>
        public readonly Option<SqlElse> Else;

        /// <summary>
        /// Tested Condition, which in this case is the <see cref="ConditionalExpression"/>
        /// </summary>
        /// <returns>The condition expression</returns>
        public SqlExpr GetTestedCondition() => this.ConditionalExpression;

        #region Node interface

        /// <summary>
        /// SqlBaseIf - Node Name
        /// </summary>
        public const string NodeName = "BaseIf";

        /// <summary>
        /// Public-facing constructor: validation runs inside the chained argument so a null member
        /// throws before any field is set; the trailing 0 only selects the non-validating overload.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal SqlBaseIf(SqlKeyword @if, SqlExpr conditionalExpression, Sequence<ISqlStatement> statements, Sequence<SqlElseIf> elseIf, Option<SqlElse> @else)
            : this(MemberValidation(@if, conditionalExpression, statements, elseIf) ? @if : default,
                  conditionalExpression,
                  statements,
                  elseIf,
                  @else,
                  0)
        {
        }

        [ExcludeFromCodeCoverage]
        static bool MemberValidation(SqlKeyword @if, SqlExpr conditionalExpression, Sequence<ISqlStatement> statements, Sequence<SqlElseIf> elseIf)
        {
            // Members are checked in declaration order, so only the first null one is named in the
            // exception. Else is not checked, as an empty Option is a valid absent ELSE.
            var nullMember = @if == null ? nameof(If) :
                    conditionalExpression == null ? nameof(ConditionalExpression) :
                statements == null ? nameof(Statements) : elseIf == null ? nameof(ElseIf) : null;
            if (nullMember != null)
                throw new ArgumentNullException(nullMember, $"{nameof(SqlBaseIf)} must not contain null members.");
            return true;
        }

        /// <summary>
        /// Non-validating constructor, used by the serializer when restoring from stored data; the
        /// int parameter exists only to tell it apart from the validating overload.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected SqlBaseIf(SqlKeyword @if, SqlExpr conditionalExpression, Sequence<ISqlStatement> statements, Sequence<SqlElseIf> elseIf, Option<SqlElse> @else, int __filler) : base(0)
        {
            this.If = @if;
            this.ConditionalExpression = conditionalExpression;
            this.Statements = statements;
            this.ElseIf = elseIf;
            this.Else = @else;
        }

        /// <summary>
        /// Same validation as above, but keeps the supplied source location instead of base(0).
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal SqlBaseIf(SqlKeyword @if, SqlExpr conditionalExpression, Sequence<ISqlStatement> statements, Sequence<SqlElseIf> elseIf, Option<SqlElse> @else, ref LocationInfo locationInfo) : this(ref locationInfo, MemberValidation(@if, conditionalExpression, statements, elseIf) ? @if : default, conditionalExpression, statements, elseIf, @else)
        {
        }

        [ExcludeFromCodeCoverage]
        protected SqlBaseIf(ref LocationInfo locationInfo, SqlKeyword @if, SqlExpr conditionalExpression, Sequence<ISqlStatement> statements, Sequence<SqlElseIf> elseIf, Option<SqlElse> @else) : base(ref locationInfo, false)
        {
            this.If = @if;
            this.ConditionalExpression = conditionalExpression;
            this.Statements = statements;
            this.ElseIf = elseIf;
            this.Else = @else;
        }

        /// <summary>
        /// Error-node constructors below leave every member unset; these back the factory's error
        /// nodes, so code reading an error node's members cannot assume non-null values.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected SqlBaseIf(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError)
        {
        }

        [ExcludeFromCodeCoverage]
        protected internal SqlBaseIf(Sequence<PlainAtom> text) : base(text)
        {
        }

        [ExcludeFromCodeCoverage]
        protected internal SqlBaseIf(ref LocationInfo locationInfo) : base(ref locationInfo, true)
        {
        }

        [ExcludeFromCodeCoverage]
        protected SqlBaseIf(PlainAtom node) : base(node)
        {
        }

        [ExcludeFromCodeCoverage]
        protected override int AstType => SqlConstants.BaseIf;

        /// <summary>
        /// Slot order must match SlotCount and the order in which Serializer writes and reads
        /// children; changing one without the others breaks tree walking or round-tripping.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            switch (index)
            {
                case 0: return slot.Fill(this.If);
                case 1: return slot.Fill(this.ConditionalExpression);
                case 2: return this.Statements.Fill(ref slot);
                case 3: return this.ElseIf.Fill(ref slot);
                case 4: return this.Else.Fill(ref slot);
                default: throw new ArgumentException("Index out of bounds");
            }
        }

        /// <summary>
        /// One slot each for If, ConditionalExpression, Statements, ElseIf and Else.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override int SlotCount => 5;

        /// <summary>
        /// Lazily created shared factory; without a lock two threads may each create one, and the
        /// last assignment wins.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public static Factory<SqlBaseIf, Builder> Factory => factory ?? (factory = new NodeFactory());
        static NodeFactory factory;

        [ExcludeFromCodeCoverage]
        sealed class NodeFactory : Factory<SqlBaseIf, Builder>
        {
            protected override SqlBaseIf CreateErrorNode(ref LocationInfo location) => new SqlBaseIf(ref location);

            protected override SqlBaseIf CreateErrorNode(Sequence<PlainAtom> text) => new SqlBaseIf(text);

            public override Builder CreateBuilder(SqlBaseIf node) => new Builder(node);
        }

        /// <summary>
        /// Any argument left at default keeps this node's value. Else is an Option? so that passing
        /// an empty Option removes the ELSE, while passing null keeps the current one.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public SqlBaseIf Copy(SqlExpr conditionalExpression = default, Sequence<ISqlStatement> statements = default, Sequence<SqlElseIf> elseIf = default, Option<SqlElse>? @else = default, ICopyTrackerTokenSource trackerTokenSource = default)
            => this.CopyBaseIf(conditionalExpression, statements, elseIf, @else, trackerTokenSource);

        [ExcludeFromCodeCoverage]
        protected virtual SqlBaseIf CopyBaseIf(SqlExpr conditionalExpression, Sequence<ISqlStatement> statements, Sequence<SqlElseIf> elseIf, Option<SqlElse>? @else, ICopyTrackerTokenSource trackerTokenSource)
        {
            // The If keyword is always carried over from this node; it cannot be replaced through
            // Copy.
            var copy = SqlEmit.Instance.CreateBaseIf(this.If, conditionalExpression ?? this.ConditionalExpression, statements ?? this.Statements, elseIf ?? this.ElseIf, @else.HasValue ? @else.Value : this.Else);
            this.TrackCopy(copy, trackerTokenSource);
            return copy;
        }

        /// <summary>
        /// Rebuilds with every member, including the keyword, run through the replacer context.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx)
         => SqlEmit.Instance.CreateBaseIf(ctx.Apply(this.If), ctx.Apply(this.ConditionalExpression), ctx.Apply(this.Statements), ctx.Apply(this.ElseIf), ctx.Apply(this.Else));

        [ExcludeFromCodeCoverage]
        public class Builder : CompoundBuilder<SqlBaseIf>
        {
            BaseBuilder.Member<SqlExpr> conditionalExpression;
            Sequence<ISqlStatement> statements;
            SequenceBuilder<ISqlStatement> statementsBuilder;
            Sequence<SqlElseIf> elseIf;
            SequenceBuilder<SqlElseIf> elseIfBuilder;
            BaseBuilder.Member<SqlElse> @else;

            /// <summary>
            /// Starting from an existing node, the builder seeds its fields from it; Else is seeded
            /// only when present, so an absent ELSE stays unset.
            /// </summary>
            public Builder(SqlBaseIf origin = null) : base(origin)
            {
                if (origin != null)
                {
                    this.conditionalExpression.Value = origin.ConditionalExpression;
                    this.statements = origin.Statements;
                    this.elseIf = origin.ElseIf;
                    if (origin.Else.HasValue)
                        this.@else.Value = origin.Else.Value;
                }
            }

            public override int TypeId => SqlConstants.BaseIf;

            /// <summary>
            /// Gets or sets the ConditionalExpression
            /// </summary>
            public SqlExpr ConditionalExpression { get => this.conditionalExpression.Value; set => this.conditionalExpression.SetValue(value ?? throw new ArgumentNullException(nameof(value), "ConditionalExpression value can't be null."), this); }

            /// <summary>
            /// Gets the builder of type <typeparamref name="TBuilder"/> associated with the value <see cref="ConditionalExpression"/>.
            /// This allows the incremental rebuild of the full named tree.
            /// </summary>
            /// <typeparam name="TNode">The type of the node of the <paramref name="factory"/>.</typeparam>
            /// <typeparam name="TBuilder">The type of the builder of the <paramref name="factory"/>.</typeparam>
            /// <param name="factory">The factory that knows how to build instances of type <typeparamref name="TBuilder"/>.</param>
            public TBuilder GetConditionalExpressionBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
                where TNode : SqlExpr
                where TBuilder : BaseBuilder, IAstBuilder<TNode>
                => this.GetBuilder(factory, ref this.conditionalExpression);

            /// <summary>
            /// Sets a builder of type <typeparamref name="TBuilder"/> associated with the value <see cref="ConditionalExpression"/>.
            /// This allows the incremental rebuild of the full named tree.
            /// </summary>
            /// <typeparam name="TNode">The type of the node of the <paramref name="builder"/>.</typeparam>
            /// <param name="builder">The builder that knows how to build instances of type <typeparamref name="TNode"/>.</param>
            public void SetConditionalExpressionBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : SqlExpr => this.conditionalExpression.SetBuilder(builder, this);

            /// <summary>
            /// Returns a <see cref="MemberProxy{T}"/> associated with the attribute <see cref="ConditionalExpression"/>. It can be indefinitely memorized and elements can be
            /// lazily added to the inner builder and its descendants. When the proxy is set as the current value of <see cref="ConditionalExpression"/> it will
            /// incrementally build the full tree from the node proxy that was used to create it up to the root node.
            /// </summary>
            public MemberProxy<SqlExpr> GetConditionalExpressionSlot() => CreateMemberProxy<Builder, SqlExpr>(this, b => ref b.conditionalExpression);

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
                set
                {
                    // Assigning a whole sequence drops any pending sequence builder, so earlier
                    // edits made through StatementsBuilder are discarded.
                    this.statements = value;
                    this.SetModified();
                    this.statementsBuilder = null;
                }
            }

            /// <summary>
            /// Gets the builder for the member <see cref="ElseIf"/>.
            /// </summary>
            public SequenceBuilder<SqlElseIf> ElseIfBuilder => this.elseIfBuilder ?? (this.elseIfBuilder = this.CreateSequenceBuilder(this.elseIf));

            /// <summary>
            /// Gets or sets the ElseIf
            /// </summary>
            public Sequence<SqlElseIf> ElseIf
            {
                get => this.elseIf;
                set
                {
                    // Same rule as Statements: a direct assignment drops pending ElseIfBuilder
                    // edits.
                    this.elseIf = value;
                    this.SetModified();
                    this.elseIfBuilder = null;
                }
            }

            /// <summary>
            /// Gets or sets the Else
            /// </summary>
            public SqlElse Else { get => this.@else.Value; set => this.@else.SetValue(value, this); }

            /// <summary>
            /// Gets the builder of type <typeparamref name="TBuilder"/> associated with the value <see cref="Else"/>.
            /// This allows the incremental rebuild of the full named tree.
            /// </summary>
            /// <typeparam name="TNode">The type of the node of the <paramref name="factory"/>.</typeparam>
            /// <typeparam name="TBuilder">The type of the builder of the <paramref name="factory"/>.</typeparam>
            /// <param name="factory">The factory that knows how to build instances of type <typeparamref name="TBuilder"/>.</param>
            public TBuilder GetElseBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
                where TNode : SqlElse
                where TBuilder : BaseBuilder, IAstBuilder<TNode>
                => this.GetBuilder(factory, ref this.@else);

            /// <summary>
            /// Gets the builder of type <typeparamref name="SqlElse"/> associated with the value <see cref="Else"/>.
            /// This allows the incremental rebuild of the full named tree.
            /// </summary>
            public SqlElse.Builder GetElseBuilder() => this.GetElseBuilder(SqlElse.Factory);

            /// <summary>
            /// Sets a builder of type <typeparamref name="TBuilder"/> associated with the value <see cref="Else"/>.
            /// This allows the incremental rebuild of the full named tree.
            /// </summary>
            /// <typeparam name="TNode">The type of the node of the <paramref name="builder"/>.</typeparam>
            /// <param name="builder">The builder that knows how to build instances of type <typeparamref name="TNode"/>.</param>
            public void SetElseBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : SqlElse => this.@else.SetBuilder(builder, this);

            /// <summary>
            /// Returns a <see cref="MemberProxy{T}"/> associated with the attribute <see cref="Else"/>. It can be indefinitely memorized and elements can be
            /// lazily added to the inner builder and its descendants. When the proxy is set as the current value of <see cref="Else"/> it will
            /// incrementally build the full tree from the node proxy that was used to create it up to the root node.
            /// </summary>
            public MemberProxy<SqlElse> GetElseSlot() => CreateMemberProxy<Builder, SqlElse>(this, b => ref b.@else);

            /// <summary>
            /// A pending sub-builder wins over the stored value for each member. With an origin,
            /// the result is a tracked copy that keeps the origin's keyword; without one, a new
            /// node is emitted.
            /// </summary>
            protected override SqlBaseIf BuildImpl()
            {
                if (this.Origin != null)
                    return this.Origin.Copy(this.conditionalExpression.GetValue(), this.statementsBuilder?.Build() ?? this.statements, this.elseIfBuilder?.Build() ?? this.elseIf, this.@else.Builder?.Build() ?? this.@else.Value, trackerTokenSource: this.CopyTrackerToken);
                try
                {
                    return SqlEmit.Instance.BaseIf(this.conditionalExpression.GetValue(), this.statementsBuilder?.Build() ?? this.statements, this.elseIfBuilder?.Build() ?? this.elseIf, this.@else.Builder?.Build() ?? this.@else.Value, comments: this.Comments);
                }
                catch (ArgumentNullException ex)
                {
                    // A null member reported by the emitter is rethrown as a missing-member error
                    // from this builder.
                    throw this.GetMissingMemberException(ex);
                }
            }
        }

        [ExcludeFromCodeCoverage]
        [Export(typeof(ISerializerDelegate))]
        internal class Serializer : CompoundSerializer<SqlBaseIf>
        {
            public override long Key => uniqueKey;

            /// <summary>
            /// Write order must match the read order in CreateObject and the slot order in GetSlot.
            /// </summary>
            protected override void WriteChildren(SqlBaseIf node, SerializerContext ctx)
            {
                ctx.Write(node.If);
                ctx.Write(node.ConditionalExpression);
                node.Statements.Serialize(ctx);
                node.ElseIf.Serialize(ctx);
                node.Else.Serialize(ctx);
            }

            /// <summary>
            /// Reads back in the order written and uses the non-validating constructor.
            /// </summary>
            protected override SqlBaseIf CreateObject(SerializerContext ctx)
                => new SqlBaseIf((SqlKeyword)ctx.Read(), (SqlExpr)ctx.Read(), Sequence<ISqlStatement>.Read(ctx), Sequence<SqlElseIf>.Read(ctx), Option<SqlElse>.Read(ctx), 0);
        }
        /// <summary>
        /// Identifies this node type in serialized data; changing it stops earlier serialized trees
        /// from being read.
        /// </summary>
        const long uniqueKey = 639276723485933458L;

        #endregion Node interface

    }
}
