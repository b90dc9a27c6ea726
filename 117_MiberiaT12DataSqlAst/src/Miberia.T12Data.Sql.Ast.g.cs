using System;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;
using System.Linq;
using Zenletia.Common;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using Zenletia.Common.Visitor;
using Miberia.AnsiSql.AST;
using Miberia.Assessment.AssessmentMode.Attributes;

namespace Miberia.T12Data.Sql.Ast
{
    /// <summary>
    /// RANGE_N(test_expr BETWEEN range_exp ...[, NO RANGE | UNKNOWN ...]) partition expression.
    /// </summary>
    [CategoryAttribute("Functions & Expressions")]
    [GrammarElement("RANGE_N")]
    public class TdRangeN :
        SqlExpr,
        IT12DataAst
    {
        public const string NodeName = "RangeN";
        private static readonly Nil InitToken = TdLanguageServices.InitToken;
        private static NodeFactory factory;
        public readonly TdKeyword Range_N;
        public readonly SqlPunctuator Lpar;
        public readonly SqlExpr TestExpr;
        public readonly SqlKeyword Between;
        /// <summary>
        /// A collection of partition range expressions, e.g., 'Value1 AND Value2 [EACH range_size]'.
        /// </summary>
        public readonly Sequence<TdRangeNExpression, SqlComma> Expression;
        public readonly Option<TdNoRangeUnknown> NoRangeUnknown;
        public readonly SqlPunctuator Rpar;

        protected override Precedence Precedence => Precedence.Primary;

        /// <summary>
        /// Public method to extract the boundary values of the range to create partitioning.
        /// </summary>
        public (PartitionBoundKind Kind, string LowValue, string HighValue, string IntervalText) GetStructuredBounds()
        {
            if (Expression.Count != 1)
            {
                return (PartitionBoundKind.None, null, null, null);
            }
            var andExpr = Expression.First.StartExpression.Value2 as SqlAnd;
            if (andExpr is not null)
            {
                if (andExpr.Left is SqlDateLiteral leftDate && andExpr.Right is SqlDateLiteral rightDate)
                {
                    return (PartitionBoundKind.Date, leftDate.GetLiteral(), rightDate.GetLiteral(), null);
                }
                if (andExpr.Left is SqlSignedNumericLiteral leftNumber && !leftNumber.Sign.HasValue
                    && andExpr.Right is SqlSignedNumericLiteral rightNumber && !rightNumber.Sign.HasValue)
                {
                    return (PartitionBoundKind.Numeric, leftNumber.GetValue(), rightNumber.GetValue(), PeriodText(Expression.First));
                }
            }
            return (PartitionBoundKind.None, null, null, null);
        }

        private static string PeriodText(TdRangeNExpression expression)
        {
            if (expression.EachRangeSize.HasValue && expression.EachRangeSize.Value.RangeSize is SqlSignedNumericLiteral period && !period.Sign.HasValue)
            {
                return period.GetValue();
            }
            return null;
        }

        [ExcludeFromCodeCoverage]
        internal TdRangeN(
            TdKeyword range_N,
            SqlPunctuator lpar,
            SqlExpr testExpr,
            SqlKeyword between,
            Sequence<TdRangeNExpression, SqlComma> expression,
            Option<TdNoRangeUnknown> noRangeUnknown,
            SqlPunctuator rpar
        ) : this(MemberValidation(range_N, lpar, testExpr, between, expression, rpar) ? range_N : default, lpar, testExpr, between, expression, noRangeUnknown, rpar, 0)
        {
        }

        [ExcludeFromCodeCoverage]
        private static bool MemberValidation(TdKeyword range_N, SqlPunctuator lpar, SqlExpr testExpr, SqlKeyword between, Sequence<TdRangeNExpression, SqlComma> expression, SqlPunctuator rpar)
        {
            string param = null;
            if (range_N is null) param = nameof(Range_N);
            else if (lpar is null) param = nameof(Lpar);
            else if (testExpr is null) param = nameof(TestExpr);
            else if (between is null) param = nameof(Between);
            else if (expression is null) param = nameof(Expression);
            else if (rpar is null) param = nameof(Rpar);
            if (param != null)
            {
                throw new ArgumentNullException(param, "TdRangeN must not contain null members.");
            }
            return true;
        }

        [ExcludeFromCodeCoverage]
        protected TdRangeN(
            TdKeyword range_N,
            SqlPunctuator lpar,
            SqlExpr testExpr,
            SqlKeyword between,
            Sequence<TdRangeNExpression, SqlComma> expression,
            Option<TdNoRangeUnknown> noRangeUnknown,
            SqlPunctuator rpar,
            int __filler
        ) : base(0)
        {
            _ = InitToken;

            this.Range_N = range_N;
            this.Lpar = lpar;
            this.TestExpr = testExpr;
            this.Between = between;
            this.Expression = expression;
            this.NoRangeUnknown = noRangeUnknown;
            this.Rpar = rpar;
        }

        [ExcludeFromCodeCoverage]
        internal TdRangeN(
            TdKeyword range_N,
            SqlPunctuator lpar,
            SqlExpr testExpr,
            SqlKeyword between,
            Sequence<TdRangeNExpression, SqlComma> expression,
            Option<TdNoRangeUnknown> noRangeUnknown,
            SqlPunctuator rpar,
            ref LocationInfo locationInfo
        ) : this(ref locationInfo, MemberValidation(range_N, lpar, testExpr, between, expression, rpar) ? range_N : default, lpar, testExpr, between, expression, noRangeUnknown, rpar)
        {
        }

        [ExcludeFromCodeCoverage]
        protected TdRangeN(
            ref LocationInfo locationInfo,
            TdKeyword range_N,
            SqlPunctuator lpar,
            SqlExpr testExpr,
            SqlKeyword between,
            Sequence<TdRangeNExpression, SqlComma> expression,
            Option<TdNoRangeUnknown> noRangeUnknown,
            SqlPunctuator rpar
        ) : base(ref locationInfo, false)
        {
            _ = InitToken;

            this.Range_N = range_N;
            this.Lpar = lpar;
            this.TestExpr = testExpr;
            this.Between = between;
            this.Expression = expression;
            this.NoRangeUnknown = noRangeUnknown;
            this.Rpar = rpar;
        }

        [ExcludeFromCodeCoverage]
        protected TdRangeN(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError)
        {
            _ = InitToken;
        }

        [ExcludeFromCodeCoverage]
        protected internal TdRangeN(Sequence<PlainAtom> text) : base(text)
        {
            _ = InitToken;
        }

        [ExcludeFromCodeCoverage]
        protected internal TdRangeN(ref LocationInfo locationInfo) : base(ref locationInfo, isError: true)
        {
            _ = InitToken;
        }

        [ExcludeFromCodeCoverage]
        protected TdRangeN(PlainAtom node) : base(node)
        {
            _ = InitToken;
        }

        [ExcludeFromCodeCoverage]
        protected override int AstType => TdConstants.RangeN;

        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            switch (index)
            {
                case 0:
                    return slot.Fill(this.Range_N);
                case 1:
                    return slot.Fill(this.Lpar);
                case 2:
                    return slot.Fill(this.TestExpr);
                case 3:
                    return slot.Fill(this.Between);
                case 4:
                    return this.Expression.Fill(ref slot);
                case 5:
                    return this.NoRangeUnknown.Fill(ref slot);
                case 6:
                    return slot.Fill(this.Rpar);
            }
            throw new ArgumentException("Index out of bounds");
        }

        [ExcludeFromCodeCoverage]
        protected override int SlotCount => 7;

        [ExcludeFromCodeCoverage]
        public static Factory<TdRangeN, Builder> Factory
            => factory ??= new NodeFactory();

        [ExcludeFromCodeCoverage]
        public TdRangeN Copy(
            SqlExpr testExpr = default,
            Sequence<TdRangeNExpression, SqlComma> expression = default,
            Option<TdNoRangeUnknown>? noRangeUnknown = default,
            ICopyTrackerTokenSource trackerTokenSource = default
        )
        {
            var copy = TdEmit.Instance.CreateRangeN(this.Range_N, this.Lpar, testExpr ?? this.TestExpr, this.Between, expression ?? this.Expression, noRangeUnknown.HasValue ? noRangeUnknown.Value : this.NoRangeUnknown, this.Rpar);
            this.TrackCopy(copy, trackerTokenSource);
            return copy;
        }

        [ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx)
        {
            return TdEmit.Instance.CreateRangeN(
                ctx.Apply(this.Range_N),
                ctx.Apply(this.Lpar),
                ctx.Apply(this.TestExpr),
                ctx.Apply(this.Between),
                ctx.Apply(this.Expression),
                ctx.Apply(this.NoRangeUnknown),
                ctx.Apply(this.Rpar)
            );
        }

        [ExcludeFromCodeCoverage]
        public override LanguageServices Services => TdLanguageServices.Instance;

        [ExcludeFromCodeCoverage]
        private class NodeFactory : Factory<TdRangeN, Builder>
        {
            protected override TdRangeN CreateErrorNode(ref LocationInfo location) => new TdRangeN(ref location);
            protected override TdRangeN CreateErrorNode(Sequence<PlainAtom> text) => new TdRangeN(text);
            public override Builder CreateBuilder(TdRangeN node) => new Builder(node);
        }

        [ExcludeFromCodeCoverage]
        [Export(typeof(Zenletia.Common.Serialization.ISerializerDelegate))]
        internal class Serializer : CompoundSerializer<TdRangeN>
        {
            public override long Key => TdRangeN.uniqueKey;

            protected override void WriteChildren(TdRangeN node, SerializerContext ctx)
            {
                ctx.Write(node.Range_N);
                ctx.Write(node.Lpar);
                ctx.Write(node.TestExpr);
                ctx.Write(node.Between);
                node.Expression.Serialize(ctx);
                node.NoRangeUnknown.Serialize(ctx);
                ctx.Write(node.Rpar);
            }

            protected override TdRangeN CreateObject(SerializerContext ctx)
            {
                return new TdRangeN(
                    (TdKeyword)ctx.Read(),
                    (SqlPunctuator)ctx.Read(),
                    (SqlExpr)ctx.Read(),
                    (SqlKeyword)ctx.Read(),
                    Sequence<TdRangeNExpression, SqlComma>.Read(ctx),
                    Option<TdNoRangeUnknown>.Read(ctx),
                    (SqlPunctuator)ctx.Read(),
                    0
                );
            }
        }

        private const long uniqueKey = 639276723623854980L;

        [ExcludeFromCodeCoverage]
        public class Builder : CompoundBuilder<TdRangeN>
        {
            private Member<SqlExpr> testExpr;
            private Sequence<TdRangeNExpression, SqlComma> expression;
            private SequenceBuilder<TdRangeNExpression, SqlComma> expressionBuilder;
            private Member<TdNoRangeUnknown> noRangeUnknown;

            public Builder(TdRangeN origin = null)
            : base(origin)
            {
                if (origin != null)
                {
                    this.testExpr.Value = origin.TestExpr;
                    this.expression = origin.Expression;
                    if (origin.NoRangeUnknown.HasValue)
                    {
                        this.noRangeUnknown.Value = origin.NoRangeUnknown.Value;
                    }
                }
            }

            public override int TypeId => TdConstants.RangeN;
            public SqlExpr TestExpr
            {
                set => this.testExpr.SetValue(value ?? throw new System.ArgumentNullException(nameof(value), "TestExpr value can't be null."), this);
                get => this.testExpr.Value;
            }
            public TBuilder GetTestExprBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode : SqlExpr where TBuilder : BaseBuilder, IAstBuilder<TNode>
            {
                return GetBuilder(factory, ref this.testExpr);
            }

            public void SetTestExprBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : SqlExpr
            {
                this.testExpr.SetBuilder(builder, this);
            }

            public MemberProxy<SqlExpr> GetTestExprSlot()
            {
                return CreateMemberProxy<Builder, SqlExpr>(this, static (builder) => ref builder.testExpr);
            }

            public SequenceBuilder<TdRangeNExpression, SqlComma> ExpressionBuilder
            {
                get => this.expressionBuilder ??= CreateSequenceBuilder<TdRangeNExpression, SqlComma>(this.expression);
            }

            public Sequence<TdRangeNExpression, SqlComma> Expression
            {
                set
                {
                    this.expression = value;
                    SetModified();
                    this.expressionBuilder = null;
                }
                get => this.expression;
            }

            public TdNoRangeUnknown NoRangeUnknown
            {
                set => this.noRangeUnknown.SetValue(value, this);
                get => this.noRangeUnknown.Value;
            }
            public TBuilder GetNoRangeUnknownBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode : TdNoRangeUnknown where TBuilder : BaseBuilder, IAstBuilder<TNode>
            {
                return GetBuilder(factory, ref this.noRangeUnknown);
            }

            public TdNoRangeUnknown.Builder GetNoRangeUnknownBuilder() => this.GetNoRangeUnknownBuilder(TdNoRangeUnknown.Factory);

            public void SetNoRangeUnknownBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : TdNoRangeUnknown
            {
                this.noRangeUnknown.SetBuilder(builder, this);
            }

            public MemberProxy<TdNoRangeUnknown> GetNoRangeUnknownSlot()
            {
                return CreateMemberProxy<Builder, TdNoRangeUnknown>(this, static (builder) => ref builder.noRangeUnknown);
            }

            protected override TdRangeN BuildImpl()
            {
                if (Origin != null)
                {
                    return Origin.Copy(this.testExpr.GetValue(), this.expressionBuilder?.Build() ?? this.expression, Option.New(this.noRangeUnknown.Builder?.Build() ?? this.noRangeUnknown.Value), CopyTrackerToken);
                }
                try
                {
                    return TdEmit.Instance.RangeN(this.testExpr.GetValue(), this.expressionBuilder?.Build() ?? this.expression, this.noRangeUnknown.Builder?.Build() ?? this.noRangeUnknown.Value, this.Comments);
                }
                catch (System.ArgumentNullException e)
                {
                    throw GetMissingMemberException(e);
                }
            }
        }
    }
}
