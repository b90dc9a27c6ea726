/*
 * Defines two SQL syntax-tree nodes: a subquery with optional parentheses, and a WHERE clause.
 * Each node keeps its children in readonly fields, exposes them as numbered slots for generic
 * traversal, and checks for null members in its internal constructors. Each node is copied and
 * rebuilt through SqlEmit, written and read by a nested Serializer in a fixed child order, and
 * edited through a nested Builder that either copies its origin or emits a new node. The subquery
 * can also evaluate itself when it reduces to a single projected column whose expression builds a
 * string.
 */
using System;
using System.Collections.Generic;
using System.Collections;
using System.Collections.Immutable;
using System.Linq;
using System.Diagnostics.CodeAnalysis;
using System.ComponentModel.Composition;
using Zenletia.Common.AST;
using Zenletia.Common.Visitor;
using Zenletia.Common.Tools;
using Zenletia.Common.Serialization;

namespace Miberia.AnsiSql.AST
{
    using System;
    using Zenletia.Common.Visitor;
    using Zenletia.Common.Tools;
    using Zenletia.Common.AST;
    using Miberia.Assessment.AssessmentMode.Attributes;
    using System.ComponentModel.Composition;
    using Zenletia.Common.Serialization;

    /// <summary>
    /// Sql derived query
    /// </summary>
    public class SqlSubQuery : SqlExpr, ISqlQuery, ISqlDerivedTableItem
    {
        /// <summary>
        /// Optional parentheses. Copy and Builder handle them as present or absent flags, and
        /// recreate the standard punctuator when a flag is true.
        /// </summary>
        public readonly Option<SqlPunctuator> Lpar;
        public readonly ISqlQuery QueryExpression;
        public readonly Option<SqlPunctuator> Rpar;

        public const string NodeName = "SubQuery";

        /// <summary>
        /// Created on the first read of Factory and reused after that.
        /// </summary>
        private static NodeFactory factory;

        /// <summary>
        /// Identifies this node type to the serializer and is returned by Serializer.Key.
        /// </summary>
        private const long uniqueKey = 639276723486197593L;

        /// <inheritdoc/>
        protected internal override Precedence Precedence => Precedence.Assignment;

        /// <summary>
        /// Evaluates a string concatenation
        /// </summary>
        public IExpressionEvalResult Eval(IExpressionEvaluationContext context)
        {
            // Null when the subquery is not a plain single-column SELECT. The type pattern below
            // fails on null, so that case ends in Unresolvable.
            var expr = GetScalarProjection();
            // BuildsString runs only after the pattern match succeeds. A projection that is
            // evaluable but holds no string-producing node is therefore still unresolvable.
            if (expr is ISqlEvaluableExpression evaluableExpression && BuildsString(expr, context))
            {
                return evaluableExpression.Eval(context);
            }
            return context.Unresolvable();
        }

        /// <summary>
        /// Retrieve the scalar expression of the subquery
        /// </summary>
        public SqlExpr GetScalarProjection()
        {
            // Every listed part must be absent: ORDER BY, result offset, FETCH FIRST, start
            // options and any select body clause. Exactly one column is also required.
            // SqlWhereClause is a select body clause, so a subquery with a WHERE yields null.
            if (QueryExpression is SqlSelect select &&
                !select.OrderBy.HasValue &&
                !select.ResultOffset.HasValue &&
                !select.FetchFirstClause.HasValue &&
                select.SelectBody.StartOptions.Count == 0 &&
                select.SelectBody.SelectBodyClauses.Count == 0 &&
                select.SelectBody.Columns.Count == 1)
            {
                // The single column checked above.
                return select.SelectBody.Columns.First;
            }
            return null;
        }

        /// <summary>
        /// Depth-first search over an explicit stack that stops at the first string-producing node.
        /// Any node type not tested below ends its branch. For 1 + 'x' with the context flag set,
        /// both operands are pushed, 'x' is popped first and the method returns true. With the flag
        /// off, popping the plus ends the search and the method returns false.
        /// </summary>
        private static bool BuildsString(SqlExpr expression, IExpressionEvaluationContext context)
        {
            var toAnalyze = new Stack<SqlExpr>();
            toAnalyze.Push(expression);
            while(toAnalyze.Count > 0)
            {
                // The type tests look at the result of GetExpr, not at the node that was pushed.
                var expr = toAnalyze.Pop().GetExpr();
                if (expr is SqlConcatenation || expr is SqlNLiteralExpr)
                {
                    return true;
                }
                else if (expr is SqlLiteralExpr { Literal.Kind: LiteralKind.String or LiteralKind.NlString })
                {
                    // Only string and national-string literals count. Other literal kinds end
                    // their branch.
                    return true;
                }
                else if (expr is SqlPlus plusOperation && context.PlusWithStringLiteralBuildsString)
                {
                    // Plus is treated as string building only when the context allows it. Both
                    // operands are searched, and either one holding a string node is enough.
                    toAnalyze.Push(plusOperation.Left);
                    toAnalyze.Push(plusOperation.Right);
                }
            }
            // The stack ran out without finding a string-producing node.
            return false;
        }

        [ExcludeFromCodeCoverage]
        static bool MemberValidation(ISqlQuery queryExpression)
        {
            // Names the missing member in the exception. It returns true so it can sit inside the
            // expressions of constructor chaining.
            string missingMember =
            queryExpression == null ? "QueryExpression" : null;

            if (missingMember != null) {
                throw new ArgumentNullException(missingMember, "SqlSubQuery must not contain null members.");
            }
            return true;
        }

        /// <summary>
        /// Validation runs inside the conditional because only expressions can appear in a chained
        /// this(...) call. It either throws or returns true, so lpar is always the value passed on.
        /// The trailing 0 selects the filler overload.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal SqlSubQuery(Option<SqlPunctuator> lpar, ISqlQuery queryExpression, Option<SqlPunctuator> rpar) : this(MemberValidation(queryExpression) ? lpar : default, queryExpression, rpar, 0) { }

        /// <summary>
        /// Same validation, forwarding the location info to the located constructor.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal SqlSubQuery(Option<SqlPunctuator> lpar, ISqlQuery queryExpression, Option<SqlPunctuator> rpar, ref LocationInfo locationInfo) : this(ref locationInfo, MemberValidation(queryExpression) ? lpar : default, queryExpression, rpar) { }

        /// <summary>
        /// __filler only tells this overload apart from the others and is never read. No validation
        /// happens here, and Serializer.CreateObject also calls it.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected SqlSubQuery(Option<SqlPunctuator> lpar, ISqlQuery queryExpression, Option<SqlPunctuator> rpar, int __filler) : base(0)
        {
            Lpar = lpar;
            QueryExpression = queryExpression;
            Rpar = rpar;
        }

        [ExcludeFromCodeCoverage]
        protected SqlSubQuery(ref LocationInfo locationInfo, Option<SqlPunctuator> lpar, ISqlQuery queryExpression, Option<SqlPunctuator> rpar) : base(ref locationInfo, false)
        {
            Lpar = lpar;
            QueryExpression = queryExpression;
            Rpar = rpar;
        }

        /// <summary>
        /// This overload and the ones below leave the child fields unset. The LocationInfo and text
        /// overloads are the error nodes that NodeFactory creates.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected SqlSubQuery(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError) { }

        [ExcludeFromCodeCoverage]
        protected internal SqlSubQuery(Sequence<PlainAtom> text) : base(text) { }

        [ExcludeFromCodeCoverage]
        protected internal SqlSubQuery(ref LocationInfo locationInfo) : base(ref locationInfo, true) { }

        [ExcludeFromCodeCoverage]
        protected SqlSubQuery(PlainAtom node) : base(node) { }

        [ExcludeFromCodeCoverage]
        protected override int AstType => SqlConstants.SubQuery;

        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            // The slot order is Lpar, QueryExpression, Rpar. It matches SlotCount of 3 and the
            // serializer's write order.
            switch (index)
            {
                case 0:
                    return Lpar.Fill(ref slot);
                case 1:
                    // QueryExpression is typed as an interface, so it is cast to ICompound to fill
                    // the slot.
                    return slot.Fill((ICompound)QueryExpression);
                case 2:
                    return Rpar.Fill(ref slot);
                default:
                    throw new ArgumentException("Index out of bounds");
            }
        }

        [ExcludeFromCodeCoverage]
        protected override int SlotCount => 3;

        [ExcludeFromCodeCoverage]
        public static Factory<SqlSubQuery, Builder> Factory => factory ?? (factory = new NodeFactory());

        [ExcludeFromCodeCoverage]
        public SqlSubQuery Copy(bool? lpar = null, ISqlQuery queryExpression = null, bool? rpar = null, ICopyTrackerTokenSource trackerTokenSource = null)
        {
            // For each parenthesis, null keeps the current value, true forces the standard
            // punctuator and false removes it. For example, Copy(lpar: false) drops the left
            // parenthesis and keeps the right one as it is.
            var copy = SqlEmit.Instance.CreateSubQuery(
                lpar.HasValue ? (lpar.Value ? (Option<SqlPunctuator>)(SqlPunctuator)Punctuator.Lpar : Option.Empty) : Lpar,
                queryExpression ?? QueryExpression,
                rpar.HasValue ? (rpar.Value ? (Option<SqlPunctuator>)(SqlPunctuator)Punctuator.Rpar : Option.Empty) : Rpar);
            // Registers the copy with the optional tracker token source before returning it.
            TrackCopy(copy, trackerTokenSource);
            return copy;
        }

        [ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx)
        {
            // Rebuilds the node from each child after the replacer context has been applied to it.
            return SqlEmit.Instance.CreateSubQuery(ctx.Apply<SqlPunctuator>(Lpar), ctx.Apply<ISqlQuery>(QueryExpression), ctx.Apply<SqlPunctuator>(Rpar));
        }

        [ExcludeFromCodeCoverage]
        private class NodeFactory : Factory<SqlSubQuery, Builder>
        {
            protected override SqlSubQuery CreateErrorNode(ref LocationInfo location) => new SqlSubQuery(ref location);

            protected override SqlSubQuery CreateErrorNode(Sequence<PlainAtom> text) => new SqlSubQuery(text);

            public override Builder CreateBuilder(SqlSubQuery node) => new Builder(node);
        }

        [ExcludeFromCodeCoverage]
        [Export(typeof(ISerializerDelegate))]
        internal class Serializer : Compound.CompoundSerializer<SqlSubQuery>
        {
            public override long Key => uniqueKey;

            protected override void WriteChildren(SqlSubQuery node, SerializerContext ctx)
            {
                // Writes Lpar, then the query, then Rpar. CreateObject reads them back in this
                // same order.
                node.Lpar.Serialize(ctx);
                ctx.Write<ISqlQuery>(node.QueryExpression);
                node.Rpar.Serialize(ctx);
            }

            protected override SqlSubQuery CreateObject(SerializerContext ctx)
            {
                // The arguments are evaluated left to right, which matches the write order.
                return new SqlSubQuery(Option<SqlPunctuator>.Read(ctx), (ISqlQuery)ctx.Read(), Option<SqlPunctuator>.Read(ctx), 0);
            }
        }

        [ExcludeFromCodeCoverage]
        public class Builder : CompoundBuilder<SqlSubQuery>
        {
            /// <summary>
            /// Nullable flags. With an origin, null means keep the origin's parenthesis. Without
            /// one, they are passed directly to SqlEmit.SubQuery.
            /// </summary>
            private bool? lpar;
            private BaseBuilder.Member<ISqlQuery> queryExpression;
            private bool? rpar;

            public Builder(SqlSubQuery origin = null) : base(origin)
            {
                if (origin != null)
                {
                    // A flag is set only when the parenthesis exists. An absent one leaves the
                    // flag null, and Copy then keeps it absent.
                    if (origin.Lpar.HasValue)
                    {
                        lpar = origin.Lpar.HasValue;
                    }
                    queryExpression.Value = origin.QueryExpression;
                    if (origin.Rpar.HasValue)
                    {
                        rpar = origin.Rpar.HasValue;
                    }
                }
            }

            public override int TypeId => SqlConstants.SubQuery;

            public bool? Lpar
            {
                get => lpar;
                set
                {
                    lpar = value;
                    SetModified();
                }
            }

            public ISqlQuery QueryExpression
            {
                get => queryExpression.Value;
                // Null is rejected here, so a missing query can only come from a builder that was
                // never given one.
                set => queryExpression.SetValue(value ?? throw new ArgumentNullException(nameof(value), "QueryExpression value can't be null."), this);
            }

            public TBuilder GetQueryExpressionBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
                where TNode : class, ISqlQuery
                where TBuilder : BaseBuilder, IAstBuilder<TNode>
            {
                // Returns a child builder, made through the given factory, that is stored in the
                // queryExpression member.
                return ((BaseBuilder.IBaseBuilder)this).GetBuilder<ISqlQuery, TNode, TBuilder>(factory, ref queryExpression);
            }

            public void SetQueryExpressionBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : class, ISqlQuery
            {
                queryExpression.SetBuilder((IAstBuilder<ISqlQuery>)builder, this);
            }

            public MemberProxy<ISqlQuery> GetQueryExpressionSlot()
            {
                // The proxy reaches the field by ref, so edits through it change this builder's
                // member.
                return BaseBuilder.CreateMemberProxy<Builder, ISqlQuery>(this, builder => ref builder.queryExpression);
            }

            public bool? Rpar
            {
                get => rpar;
                set
                {
                    rpar = value;
                    SetModified();
                }
            }

            protected override SqlSubQuery BuildImpl()
            {
                if (Origin != null)
                {
                    // Copy keeps every origin value that the builder left as null.
                    return Origin.Copy(lpar, queryExpression.GetValue(), rpar, CopyTrackerToken);
                }
                try
                {
                    // Emits a new node with the collected comments. A missing member surfaces as
                    // ArgumentNullException, which is turned into the builder's missing-member
                    // exception.
                    return SqlEmit.Instance.SubQuery(queryExpression.GetValue(), lpar, rpar, Comments);
                }
                catch (ArgumentNullException e)
                {
                    throw GetMissingMemberException(e);
                }
            }
        }
    }
}

namespace Miberia.AnsiSql.AST
{
    using System;
    using Zenletia.Common.Visitor;
    using Zenletia.Common.Tools;
    using Zenletia.Common.AST;
    using Miberia.Assessment.AssessmentMode.Attributes;

    using SnowFlake.Common.Script.Ast;
    using ImmutableSet = System.Collections.Immutable.ImmutableHashSet<SnowFlake.Common.Script.Ast.RelationKind>;

    /// <summary>
    /// An sql where clause is used to represent a @WHERE simple_condition@expression@phrase
    /// </summary>
    [Category("Query", true, false)]
    [GrammarElement("WHERE", true, false)]
    public class SqlWhereClause : SqlSelectBodyClause, ISqlCreateIndexOption, IScriptLineageRelation, ISqlRollbackOption, ISqlJoinConditionSource, ISqlRowLocatorUseScope
    {
        /// <summary>
        /// WHERE keyword. Copy and the Builder always keep the origin's keyword.
        /// </summary>
        public readonly SqlKeyword Where;
        /// <summary>
        /// Filter expression, also returned as the join condition.
        /// </summary>
        public readonly SqlExpr Condition;

        public const string NodeName = "WhereClause";

        private static NodeFactory factory;

        /// <summary>
        /// Identifies this node type to the serializer and is returned by Serializer.Key.
        /// </summary>
        private const long uniqueKey = 639276723486198702L;

        /// <inheritdoc/>
        public RelationKind RelationKind => RelationKind.SelectWhere;

        /// <inheritdoc/>
        public ImmutableSet PrecededBy => ImmutableHashSet
            .Create<RelationKind>()
            .Add(RelationKind.SelectFrom)
            .Add(RelationKind.Delete);

        /// <inheritdoc/>
        public SqlExpr GetJoinCondition() => Condition;

        /// <inheritdoc/>
        public SqlJoinType GetDeclaredJoinType() => null;

        /// <summary>
        /// Validation checks Where before Condition and names the first null member. If both are
        /// null, the exception names "Where".
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal SqlWhereClause(SqlKeyword where, SqlExpr condition) : this(
        (MemberValidation(where, condition)) ? where : null, condition,
        0) { }

        [ExcludeFromCodeCoverage]
        static bool MemberValidation(SqlKeyword where, SqlExpr condition)
        {
            string missingMember =
            where == null ? "Where" :
            condition == null ? "Condition" :
            null;

            if (missingMember != null) {
                throw new ArgumentNullException(missingMember, "SqlWhereClause must not contain null members.");
            }
            return true;
        }

        /// <summary>
        /// Unvalidated field assignment, also used by Serializer.CreateObject.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected SqlWhereClause(SqlKeyword where, SqlExpr condition, int __filler) : base(0)
        {
            Where = where;
            Condition = condition;
        }

        [ExcludeFromCodeCoverage]
        internal SqlWhereClause(SqlKeyword where, SqlExpr condition, ref LocationInfo locationInfo) : this(
        ref locationInfo, (MemberValidation(where, condition)) ? where : null, condition) { }

        [ExcludeFromCodeCoverage]
        protected SqlWhereClause(ref LocationInfo locationInfo, SqlKeyword where, SqlExpr condition) : base(ref locationInfo, false)
        {
            Where = where;
            Condition = condition;
        }

        [ExcludeFromCodeCoverage]
        protected SqlWhereClause(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError) { }

        [ExcludeFromCodeCoverage]
        protected internal SqlWhereClause(Sequence<PlainAtom> text) : base(text) { }

        [ExcludeFromCodeCoverage]
        protected internal SqlWhereClause(ref LocationInfo locationInfo) : base(ref locationInfo, true) { }

        [ExcludeFromCodeCoverage]
        protected SqlWhereClause(PlainAtom node) : base(node) { }

        [ExcludeFromCodeCoverage]
        protected override int AstType => SqlConstants.WhereClause;

        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            // Slot 0 is the keyword as an atom and slot 1 is the condition, consistent with
            // SlotCount of 2.
            if (index == 0)
            {
                return slot.Fill((Atom)Where);
            }
            if (index == 1)
            {
                return slot.Fill((ICompound)Condition);
            }
            throw new ArgumentException("Index out of bounds");
        }

        [ExcludeFromCodeCoverage]
        protected override int SlotCount => 2;

        [ExcludeFromCodeCoverage]
        public static Factory<SqlWhereClause, Builder> Factory => factory ?? (factory = new NodeFactory());

        [ExcludeFromCodeCoverage]
        public SqlWhereClause Copy(SqlExpr condition = null, ICopyTrackerTokenSource trackerTokenSource = null)
        {
            // Only the condition can be replaced. The existing Where keyword is always reused.
            var copy = SqlEmit.Instance.CreateWhereClause(Where, condition ?? Condition);
            TrackCopy(copy, trackerTokenSource);
            return copy;
        }

        [ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx)
        {
            // Rebuilds the node from both children after the replacer context has been applied to
            // each.
            return SqlEmit.Instance.CreateWhereClause(ctx.Apply<SqlKeyword>(Where), ctx.Apply<SqlExpr>(Condition));
        }

        [ExcludeFromCodeCoverage]
        private class NodeFactory : Factory<SqlWhereClause, Builder>
        {
            protected override SqlWhereClause CreateErrorNode(ref LocationInfo location) => new SqlWhereClause(ref location);

            protected override SqlWhereClause CreateErrorNode(Sequence<PlainAtom> text) => new SqlWhereClause(text);

            public override Builder CreateBuilder(SqlWhereClause node) => new Builder(node);
        }

        [ExcludeFromCodeCoverage]
        [Export(typeof(ISerializerDelegate))]
        internal class Serializer : Compound.CompoundSerializer<SqlWhereClause>
        {
            public override long Key => uniqueKey;

            protected override void WriteChildren(SqlWhereClause node, SerializerContext ctx)
            {
                // Keyword first, then condition. CreateObject reads them in this same order.
                ctx.Write<SqlKeyword>(node.Where);
                ctx.Write<SqlExpr>(node.Condition);
            }

            protected override SqlWhereClause CreateObject(SerializerContext ctx)
            {
                return new SqlWhereClause((SqlKeyword)ctx.Read(), (SqlExpr)ctx.Read(), 0);
            }
        }

        [ExcludeFromCodeCoverage]
        public class Builder : CompoundBuilder<SqlWhereClause>
        {
            /// <summary>
            /// The builder has no member for the keyword, only for the condition.
            /// </summary>
            private BaseBuilder.Member<SqlExpr> condition;

            public Builder(SqlWhereClause origin = null) : base(origin)
            {
                if (origin != null)
                {
                    // Starting from the origin's condition lets BuildImpl's Copy keep it when the
                    // condition is not reassigned.
                    condition.Value = origin.Condition;
                }
            }

            public override int TypeId => SqlConstants.WhereClause;

            public SqlExpr Condition
            {
                get => condition.Value;
                set => condition.SetValue(value ?? throw new ArgumentNullException(nameof(value), "Condition value can't be null."), this);
            }

            public TBuilder GetConditionBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
                where TNode : SqlExpr
                where TBuilder : BaseBuilder, IAstBuilder<TNode>
            {
                return ((BaseBuilder.IBaseBuilder)this).GetBuilder<SqlExpr, TNode, TBuilder>(factory, ref condition);
            }

            public void SetConditionBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : SqlExpr
            {
                condition.SetBuilder((IAstBuilder<SqlExpr>)builder, this);
            }

            public MemberProxy<SqlExpr> GetConditionSlot()
            {
                return BaseBuilder.CreateMemberProxy<Builder, SqlExpr>(this, builder => ref builder.condition);
            }

            protected override SqlWhereClause BuildImpl()
            {
                if (Origin != null)
                {
                    // Copies the origin with the current condition value.
                    return Origin.Copy(condition.GetValue(), CopyTrackerToken);
                }
                try
                {
                    // A condition that was never set leads to an ArgumentNullException, which is
                    // turned into the builder's missing-member exception.
                    return SqlEmit.Instance.WhereClause(condition.GetValue(), Comments);
                }
                catch (ArgumentNullException e)
                {
                    throw GetMissingMemberException(e);
                }
            }
        }
    }
}
