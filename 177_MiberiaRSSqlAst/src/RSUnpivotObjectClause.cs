/*
 * Defines an immutable syntax-tree node for an UNPIVOT table factor: an optional keyword, a
 * required expression and AS clause, an optional attribute alias, and table-factor options held by
 * the base class. Nodes are made in three ways: by constructors that check for null members, by
 * the serializer, which writes the children and reads them back in one fixed order, or by the
 * nested Builder. The Builder collects edits and then either copies its origin or emits a fresh
 * node. Copy and Replace build through RSEmit instead of changing the readonly fields.
 */
namespace Miberia.RS.Sql.Ast
{
    using System;
    using Zenletia.Common.AST;
    using Miberia.Assessment.AssessmentMode.Attributes;
    using Miberia.AnsiSql.AST;
    using System.Diagnostics.CodeAnalysis;

    [GrammarElement("UNPIVOT")]
    [Category("Query")]
    public class RSUnpivotObjectClause : SqlTableFactor, IRSCompound
    {
        /// <summary>
        /// The First/After attributes chain the members as Unpivot, Expression, AsClause,
        /// AttributeAlias, which is the order GetSlot and the serializer also use, so keep all
        /// three consistent when adding or moving a member.
        /// </summary>
        [First]
        public readonly Option<SqlKeyword> Unpivot;
        [After("Unpivot")]
        public readonly SqlExpr Expression;
        [After("Expression")]
        public readonly SqlAsClause AsClause;
        [After("AsClause")]
        public readonly Option<RSAtAttributeAlias> AttributeAlias;

        public const string NodeName = "UnpivotObjectClause";

        /// <summary>
        /// Returned as the serializer Key, tagging serialized data as belonging to this node type.
        /// </summary>
        private const long uniqueKey = 639276723832936000L;

        /// <summary>
        /// Each constructor reads this field. Because the class has no static constructor, that
        /// read is what guarantees RSLanguageServices.InitToken has been evaluated before any node
        /// exists.
        /// </summary>
        static readonly Zenletia.Common.Nil InitToken = RSLanguageServices.InitToken;

        [ExcludeFromCodeCoverage]
        private static bool MemberValidation(SqlExpr expression, SqlAsClause asClause, Sequence<ISqlTableFactorOption> options)
        {
            // The nested conditional reports only the first null among expression, asClause and
            // options, in that order; with both expression and options null, the exception names
            // Expression.
            var nullName = null == expression ? nameof(Expression) :
                           null == asClause ? nameof(AsClause) :
                           null == options ? nameof(Options) : null;

            if (null != nullName)
                throw new ArgumentNullException(nullName, $"{nameof(RSUnpivotObjectClause)} must not contain null members.");

            // Returning true lets the check sit inside a constructor-chaining argument, where it
            // runs before the chained constructor and the base call.
            return true;
        }

        /// <summary>
        /// Validation runs first; because it either throws or returns true, unpivot is passed
        /// through unchanged. The trailing 0 selects the protected overload, whose parameter list
        /// otherwise matches this one.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal RSUnpivotObjectClause(Option<SqlKeyword> unpivot, SqlExpr expression, SqlAsClause asClause, Option<RSAtAttributeAlias> attributeAlias, Sequence<ISqlTableFactorOption> options) : this(MemberValidation(expression, asClause, options) ? unpivot : default, expression, asClause, attributeAlias, options, 0) { }

        /// <summary>
        /// Same validation as above, with arguments reordered so that the ref-first protected
        /// overload receives the location.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal RSUnpivotObjectClause(Option<SqlKeyword> unpivot, SqlExpr expression, SqlAsClause asClause, Option<RSAtAttributeAlias> attributeAlias, Sequence<ISqlTableFactorOption> options, ref LocationInfo locationInfo) : this(ref locationInfo, MemberValidation(expression, asClause, options) ? unpivot : default, expression, asClause, attributeAlias, options) { }

        /// <summary>
        /// Performs no null checks; __filler only separates this signature from the validating
        /// internal constructor.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected RSUnpivotObjectClause(
            Option<SqlKeyword> unpivot,
            SqlExpr expression,
            SqlAsClause asClause,
            Option<RSAtAttributeAlias> attributeAlias,
            Sequence<ISqlTableFactorOption> options,
            int __filler) :
            base(options, 0)
        {
            _ = InitToken;
            Unpivot = unpivot;
            Expression = expression;
            AsClause = asClause;
            AttributeAlias = attributeAlias;
        }

        [ExcludeFromCodeCoverage]
        protected RSUnpivotObjectClause(
            ref LocationInfo locationInfo,
            Option<SqlKeyword> unpivot,
            SqlExpr expression,
            SqlAsClause asClause,
            Option<RSAtAttributeAlias> attributeAlias,
            Sequence<ISqlTableFactorOption> options) :
            base(ref locationInfo, options)
        {
            _ = InitToken;
            Unpivot = unpivot;
            Expression = expression;
            AsClause = asClause;
            AttributeAlias = attributeAlias;
        }

        /// <summary>
        /// Leaves every member at its default, so Expression and AsClause are null on nodes built
        /// this way.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected RSUnpivotObjectClause(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError) { _ = InitToken; }

        /// <summary>
        /// Built from raw text atoms; members stay unset, as in the other error-style constructors.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal RSUnpivotObjectClause(Sequence<PlainAtom> text) : base(text) { _ = InitToken; }

        /// <summary>
        /// Same as the isError overload, with isError fixed to true.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal RSUnpivotObjectClause(ref LocationInfo locationInfo) : base(ref locationInfo, true) { _ = InitToken; }

        [ExcludeFromCodeCoverage]
        protected RSUnpivotObjectClause(PlainAtom node) : base(node) { _ = InitToken; }

        [ExcludeFromCodeCoverage]
        protected override int AstType => RSConstants.UnpivotObjectClause;

        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            switch (index)
            {
                case 0: return Unpivot.Fill(ref slot);
                case 1: return slot.Fill(Expression);
                case 2: return slot.Fill(AsClause);
                case 3: return AttributeAlias.Fill(ref slot);
                case 4: return Options.Fill(ref slot);
                default: throw new ArgumentException("Index out of bounds");
            }
        }
        [ExcludeFromCodeCoverage]
        protected override int SlotCount => 5;

        [ExcludeFromCodeCoverage]
        private class NodeFactory : Factory<RSUnpivotObjectClause, RSUnpivotObjectClause.Builder>
        {
            protected override RSUnpivotObjectClause CreateErrorNode(ref LocationInfo location) => new RSUnpivotObjectClause(ref location);
            protected override RSUnpivotObjectClause CreateErrorNode(Sequence<PlainAtom> text) => new RSUnpivotObjectClause(text);

            public override RSUnpivotObjectClause.Builder CreateBuilder(RSUnpivotObjectClause node)
                => new RSUnpivotObjectClause.Builder(node);
        }

        private static NodeFactory factory = null;

        [ExcludeFromCodeCoverage]
        public static Factory<RSUnpivotObjectClause, RSUnpivotObjectClause.Builder> Factory => 
            null != factory ? factory : ( factory = new RSUnpivotObjectClause.NodeFactory() );

        [ExcludeFromCodeCoverage]
        [System.ComponentModel.Composition.Export(typeof(Zenletia.Common.Serialization.ISerializerDelegate))]
        internal class Serializer : Zenletia.Common.AST.Compound.CompoundSerializer<RSUnpivotObjectClause>
        {
            public override long Key => uniqueKey;
            protected override void WriteChildren(RSUnpivotObjectClause node, Zenletia.Common.Serialization.SerializerContext ctx)
            {
                // Write order must match the read order in CreateObject: keyword, expression, AS
                // clause, alias, options.
                node.Unpivot.Serialize(ctx);
                ctx.Write(node.Expression);
                ctx.Write(node.AsClause);
                node.AttributeAlias.Serialize(ctx);
                node.Options.Serialize<ISqlTableFactorOption>(ctx);
            }

            /// <summary>
            /// Uses the non-validating constructor, so deserialized nodes skip the null checks.
            /// </summary>
            protected override RSUnpivotObjectClause CreateObject(Zenletia.Common.Serialization.SerializerContext ctx) => new RSUnpivotObjectClause(
                    Option<SqlKeyword>.Read(ctx), (SqlExpr)ctx.Read(), (SqlAsClause)ctx.Read(), Option<RSAtAttributeAlias>.Read(ctx), Sequence<ISqlTableFactorOption>.Read(ctx), 0);
        }

        [ExcludeFromCodeCoverage]
        protected override SqlTableFactor CopyTableFactor(Sequence<ISqlTableFactorOption> options, Zenletia.Common.Tools.ICopyTrackerTokenSource trackerTokenSource)
        {
            var options_Param = options;
            var trackerTokenSource_Param = trackerTokenSource;
            return Copy(unpivot: null, attributeAlias: null, options: options_Param, trackerTokenSource: trackerTokenSource_Param);
        }

        [ExcludeFromCodeCoverage]
        public RSUnpivotObjectClause Copy(bool? unpivot = null, SqlExpr expression = null, SqlAsClause asClause = null, Option<RSAtAttributeAlias>? attributeAlias = null, Sequence<ISqlTableFactorOption> options = null, Zenletia.Common.Tools.ICopyTrackerTokenSource trackerTokenSource = null)
        {
            var result = RSEmit.Instance.CreateUnpivotObjectClause(
    unpivot.HasValue ? unpivot.Value ? (SqlKeyword)AnsiSql.AST.Keyword.Unpivot : Option<SqlKeyword>.Empty : Unpivot,
    expression ?? Expression,
    asClause ?? AsClause,
    attributeAlias.HasValue ? attributeAlias.Value : AttributeAlias,
    options ?? Options
    );
            // Records the new node against the tracker token source so the copy can be linked to
            // this node.
            TrackCopy(result, trackerTokenSource);
            return result;
        }

        [ExcludeFromCodeCoverage]
        protected override Compound Replace(Zenletia.Common.Tools.ReplacerContext ctx) => RSEmit.Instance.CreateUnpivotObjectClause(
            ctx.Apply(Unpivot),
            ctx.Apply(Expression),
            ctx.Apply(AsClause),
            ctx.Apply(AttributeAlias),
            ctx.Apply(Options));

        [ExcludeFromCodeCoverage]
        public override LanguageServices Services => RSLanguageServices.Instance;

        [ExcludeFromCodeCoverage]
        public class Builder : CompoundBuilder<RSUnpivotObjectClause>
        {
            /// <summary>
            /// Seeds the builder from origin. The unpivot flag becomes true only when origin has
            /// the keyword and otherwise stays null, and the alias is copied only when present.
            /// </summary>
            public Builder(RSUnpivotObjectClause origin = null) : base(origin)
            {
                if (null != origin)
                {
                    if (origin.Unpivot.HasValue) this.unpivot = origin.Unpivot.HasValue;
                    this.expression.Value = origin.Expression;
                    this.asClause.Value = origin.AsClause;
                    if (origin.AttributeAlias.HasValue) this.attributeAlias.Value = origin.AttributeAlias.Value;
                    this.options = origin.Options;
                }
            }

            public override int TypeId => RSConstants.UnpivotObjectClause;

            /// <summary>
            /// Tri-state in the same sense as Copy: null keeps the origin's keyword, true adds it
            /// and false drops it. Setting it marks the builder modified.
            /// </summary>
            bool? unpivot = null;
            public bool? Unpivot
            {
                get => unpivot;
                set
                {
                    unpivot = value;
                    SetModified();
                }
            }

            BaseBuilder.Member<SqlExpr> expression = new();
            public SqlExpr Expression
            {
                get => expression.Value;
                // Expression is required, so null is rejected here rather than at build time.
                set => expression.SetValue(value ?? throw new System.ArgumentNullException("value", "Expression value can't be null."), this);
            }
            public TBuilder GetExpressionBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
                where TNode : SqlExpr where TBuilder : BaseBuilder, IAstBuilder<TNode>
                => GetBuilder(factory, ref this.expression);
            public void SetExpressionBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : SqlExpr => this.expression.SetBuilder(builder, this);
            public MemberProxy<SqlExpr> GetExpressionSlot() => CreateMemberProxy(this, static builder => ref builder.expression);

            BaseBuilder.Member<SqlAsClause> asClause = new();
            public SqlAsClause AsClause
            {
                get => asClause.Value;
                set => asClause.SetValue(value ?? throw new System.ArgumentNullException("value", "AsClause value can't be null."), this);
            }
            public TBuilder GetAsClauseBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
                where TNode : SqlAsClause where TBuilder : BaseBuilder, IAstBuilder<TNode>
                => GetBuilder(factory, ref this.asClause);
            public void SetAsClauseBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : SqlAsClause => this.asClause.SetBuilder(builder, this);
            public MemberProxy<SqlAsClause> GetAsClauseSlot() => CreateMemberProxy(this, static builder => ref builder.asClause);

            BaseBuilder.Member<RSAtAttributeAlias> attributeAlias = new();
            public RSAtAttributeAlias AttributeAlias
            {
                get => attributeAlias.Value;
                // Unlike Expression and AsClause, the alias is optional and accepts null.
                set => attributeAlias.SetValue(value, this);
            }
            public TBuilder GetAttributeAliasBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
                where TNode : RSAtAttributeAlias where TBuilder : BaseBuilder, IAstBuilder<TNode>
                => GetBuilder(factory, ref this.attributeAlias);
            public void SetAttributeAliasBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : RSAtAttributeAlias => this.attributeAlias.SetBuilder(builder, this);
            public MemberProxy<RSAtAttributeAlias> GetAttributeAliasSlot() => CreateMemberProxy(this, static builder => ref builder.attributeAlias);

            SequenceBuilder<ISqlTableFactorOption> optionsBuilder = null;
            /// <summary>
            /// Created lazily from the current options; once it exists, BuildImpl prefers its
            /// result over the options field.
            /// </summary>
            public SequenceBuilder<ISqlTableFactorOption> OptionsBuilder => optionsBuilder ??= CreateSequenceBuilder(options);
            Sequence<ISqlTableFactorOption> options = null;
            public Sequence<ISqlTableFactorOption> Options
            {
                get => options;
                set
                {
                    options = value;
                    SetModified();
                    // Discarding the builder makes BuildImpl use the newly assigned sequence
                    // instead of a builder seeded from the old one.
                    optionsBuilder = null;
                }
            }

            /// <summary>
            /// With an origin, building goes through Copy, so members left null keep the origin's
            /// values. Without one, a new node is emitted with the builder's Comments, taking
            /// expression and AS clause before the keyword flag.
            /// </summary>
            protected override RSUnpivotObjectClause BuildImpl()
            {
                if (this.Origin != null)
                    return this.Origin.Copy(unpivot,
                            expression.GetValue(),
                            asClause.GetValue(),
                            attributeAlias.Builder?.Build() ?? attributeAlias.Value,
                            optionsBuilder?.Build() ?? options,
                            CopyTrackerToken
                        );
                else
                {
                    try
                    {
                        return RSEmit.Instance.UnpivotObjectClause(
                        expression.GetValue(),
                        asClause.GetValue(),
                        unpivot,
                        attributeAlias.Builder?.Build() ?? attributeAlias.Value,
                        optionsBuilder?.Build() ?? options,
                        Comments);
                    }
                    catch (ArgumentNullException ane)
                    {
                        // A null-member failure during emission is rethrown as the exception
                        // produced by GetMissingMemberException.
                        throw GetMissingMemberException(ane);
                    }
                }
            }
        }
    }
}
