/*
 * Defines two immutable syntax-tree nodes in the AnsiSql AST: SqlArrayAgg, a parenthesised
 * expression with an optional SqlOrderBy, and SqlAsAllFieldColumnNameList, a keyword followed by a
 * column name list. Each node keeps its children in readonly fields and exposes them as numbered
 * slots in source order. The serializer writes the children in that same order, and Replace
 * rebuilds them in it too. The internal constructors first validate that required members are
 * non-null, then chain to protected constructors that assign the fields; other constructors create
 * error nodes from a location or raw text. A nested Builder holds mutable members and produces a
 * node either by copying an origin node through Copy or by calling SqlEmit, which also receives
 * the builder's comments.
 */
using System;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;

namespace Miberia.AnsiSql.AST;

/// <summary>
/// Expression node laid out as keyword, opening punctuator, inner expression, optional ordering,
/// closing punctuator; its Unary precedence is what the base class compares against neighbouring
/// expressions.
/// </summary>
public class SqlArrayAgg : SqlExpr
{
    public readonly SqlKeyword Array_Agg;
    public readonly SqlPunctuator Lpar;
    public readonly SqlExpr Expr;
    /// <summary>
    /// Wrapped in Option because the ordering may be absent; it is the only member MemberValidation
    /// does not check.
    /// </summary>
    public readonly Option<SqlOrderBy> OrderBy;
    public readonly SqlPunctuator Rpar;

    public const string NodeName = "ArrayAgg";

    protected internal override Precedence Precedence => Precedence.Unary;

        /// <summary>
        /// MemberValidation runs inside the argument list so it throws before any field is
        /// assigned; the trailing 0 only selects the non-validating protected overload.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal SqlArrayAgg(SqlKeyword array_Agg, SqlPunctuator lpar, SqlExpr expr, Option<SqlOrderBy> orderBy, SqlPunctuator rpar) : this(MemberValidation(array_Agg, lpar, expr, rpar) ? array_Agg : default, lpar, expr, orderBy, rpar, 0)
        {
        }

    /// <summary>
    /// Returns true or throws, so it can sit in a conditional expression within a constructor
    /// initializer.
    /// </summary>
    [ExcludeFromCodeCoverage]
    private static bool MemberValidation(SqlKeyword array_Agg, SqlPunctuator lpar, SqlExpr expr, SqlPunctuator rpar)
        {
            // Reports only the first null member in declaration order, e.g. with both lpar and
            // rpar null the exception names "Lpar". A null expr is reported under SqlExpr.NodeName
            // rather than "Expr".
            var __nullCheck = array_Agg == null ? "Array_Agg" : lpar == null ? "Lpar" : expr == null ? SqlExpr.NodeName : rpar == null ? "Rpar" : null;
            if (__nullCheck != null)
                throw new ArgumentNullException(__nullCheck, $"{nameof(SqlArrayAgg)} must not contain null members.");
            return true;
        }

        /// <summary>
        /// Assigns fields without validation; the serializer's CreateObject uses this overload when
        /// rebuilding a node from stored data.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected SqlArrayAgg(SqlKeyword array_Agg, SqlPunctuator lpar, SqlExpr expr, Option<SqlOrderBy> orderBy, SqlPunctuator rpar, int __filler) : base(0)
        {
            Array_Agg = array_Agg;
            Lpar = lpar;
            Expr = expr;
            OrderBy = orderBy;
            Rpar = rpar;
        }

        /// <summary>
        /// Same validation as the plain constructor, but the node also records the given source
        /// location.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal SqlArrayAgg(SqlKeyword array_Agg, SqlPunctuator lpar, SqlExpr expr, Option<SqlOrderBy> orderBy, SqlPunctuator rpar, ref LocationInfo locationInfo) : this(ref locationInfo, MemberValidation(array_Agg, lpar, expr, rpar) ? array_Agg : default, lpar, expr, orderBy, rpar)
        {
        }

        [ExcludeFromCodeCoverage]
        protected SqlArrayAgg(ref LocationInfo locationInfo, SqlKeyword array_Agg, SqlPunctuator lpar, SqlExpr expr, Option<SqlOrderBy> orderBy, SqlPunctuator rpar) : base(ref locationInfo, false)
        {
            Array_Agg = array_Agg;
            Lpar = lpar;
            Expr = expr;
            OrderBy = orderBy;
            Rpar = rpar;
        }

        /// <summary>
        /// Leaves every member field unassigned, so an error node built here has null children.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected SqlArrayAgg(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError)
        {
        }

        [ExcludeFromCodeCoverage]
        protected internal SqlArrayAgg(Sequence<PlainAtom> text) : base(text)
        {
        }

        /// <summary>
        /// Passes isError as true, so every node built this way is marked as an error node.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal SqlArrayAgg(ref LocationInfo locationInfo) : base(ref locationInfo, true)
        {
        }

        [ExcludeFromCodeCoverage]
        protected SqlArrayAgg(PlainAtom node) : base(node)
        {
        }

    [ExcludeFromCodeCoverage]
    protected override int AstType => SqlConstants.ArrayAgg;

    /// <summary>
    /// Slot indexes follow source order and must stay aligned with SlotCount and with the
    /// serializer's write order. Slot 3 delegates to the Option so an absent ordering is still
    /// filled through its own logic. Any index outside 0 to 4 throws.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected override int GetSlot(int index, ref Slot slot)
        {
            switch (index)
            {
                case 0:
                    return slot.Fill(Array_Agg);
                case 1:
                    return slot.Fill(Lpar);
                case 2:
                    return slot.Fill(Expr);
                case 3:
                    return OrderBy.Fill(ref slot);
                case 4:
                    return slot.Fill(Rpar);
                default:
                    throw new ArgumentException("Index out of bounds");
            }
        }

    [ExcludeFromCodeCoverage]
    protected override int SlotCount => 5;

    private static NodeFactory factory;
    /// <summary>
    /// The factory is created on first access and then reused.
    /// </summary>
    [ExcludeFromCodeCoverage]
    public static Factory<SqlArrayAgg, Builder> Factory => factory ?? (factory = new NodeFactory());

    /// <summary>
    /// Null arguments keep the node's current values, so Copy cannot clear Expr. The keyword and
    /// both punctuators are always taken from this node, and the copy is registered with the
    /// optional tracker source.
    /// </summary>
    [ExcludeFromCodeCoverage]
        public SqlArrayAgg Copy(SqlExpr expr = null, Option<SqlOrderBy>? orderBy = null, ICopyTrackerTokenSource trackerTokenSource = null)
        {
            var x = SqlEmit.Instance.CreateArrayAgg(Array_Agg, Lpar, expr ?? Expr, orderBy ?? OrderBy, Rpar);
            TrackCopy(x, trackerTokenSource);
            return x;
        }

    [ExcludeFromCodeCoverage]
    protected override Compound Replace(ReplacerContext ctx)
        {
            return SqlEmit.Instance.CreateArrayAgg(ctx.Apply(Array_Agg), ctx.Apply(Lpar), ctx.Apply(Expr), ctx.Apply(OrderBy), ctx.Apply(Rpar));
        }

    /// <summary>
    /// Supplies error placeholders from a location or raw text and creates builders seeded from an
    /// existing node.
    /// </summary>
    [ExcludeFromCodeCoverage]
    private class NodeFactory : Factory<SqlArrayAgg, Builder>
    {
        protected override SqlArrayAgg CreateErrorNode(ref LocationInfo location)
        {
            return new SqlArrayAgg(ref location);
        }

        protected override SqlArrayAgg CreateErrorNode(Sequence<PlainAtom> text)
        {
            return new SqlArrayAgg(text);
        }

        public override Builder CreateBuilder(SqlArrayAgg node)
        {
            return new Builder(node);
        }
    }

    /// <summary>
    /// Exported through MEF under ISerializerDelegate so it can be discovered by type, and
    /// identified by uniqueKey.
    /// </summary>
    [ExcludeFromCodeCoverage]
    [Export(typeof(ISerializerDelegate))]
    internal class Serializer : CompoundSerializer<SqlArrayAgg>
        {
            public override long Key => uniqueKey;

            /// <summary>
            /// The order of these writes is the contract for CreateObject, which reads the children
            /// back in exactly this sequence.
            /// </summary>
            protected override void WriteChildren(SqlArrayAgg node, SerializerContext ctx)
            {
                ctx.Write(node.Array_Agg);
                ctx.Write(node.Lpar);
                ctx.Write(node.Expr);
                node.OrderBy.Serialize(ctx);
                ctx.Write(node.Rpar);
            }

            protected override SqlArrayAgg CreateObject(SerializerContext ctx)
            {
                // The ordering is read with Option.Read, matching its Serialize call in
                // WriteChildren.
                return new SqlArrayAgg((SqlKeyword)ctx.Read(), (SqlPunctuator)ctx.Read(), (SqlExpr)ctx.Read(), Option<SqlOrderBy>.Read(ctx), (SqlPunctuator)ctx.Read(), 0);
            }
        }

    private const long uniqueKey = 639276723486207895L;

    /// <summary>
    /// Mutable counterpart of the node; only Expr and OrderBy are editable, while the keyword and
    /// punctuators come from the origin or from SqlEmit.
    /// </summary>
    [ExcludeFromCodeCoverage]
    public class Builder : CompoundBuilder<SqlArrayAgg>
    {
        public Builder(SqlArrayAgg origin = null) : base(origin)
        {
            if (origin != null)
            {
                expr.Value = origin.Expr;
                // Copies the ordering only when present, leaving the member empty otherwise.
                if (origin.OrderBy.HasValue) this.orderBy.Value = origin.OrderBy.Value;
            }
        }

        public override int TypeId => SqlConstants.ArrayAgg;
        private Member<SqlExpr> expr;
        public SqlExpr Expr
        {
            get => expr.Value;
            // Expr is required, so null is rejected here, while the OrderBy setter below accepts
            // null because the ordering is optional.
            set => expr.SetValue(value ?? throw new ArgumentNullException(nameof(value), $"{nameof(Expr)} value can't be null."), this);
        }

        /// <summary>
        /// Returns a child builder of the requested type for Expr, created through the given
        /// factory and stored in the member so later edits flow into this builder.
        /// </summary>
        public TBuilder GetExprBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode : SqlExpr where TBuilder : BaseBuilder, IAstBuilder<TNode> => ((BaseBuilder.IBaseBuilder)this).GetBuilder<SqlExpr, TNode, TBuilder>(factory, ref expr);
        public void SetExprBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : SqlExpr => expr.SetBuilder(builder, this);
        /// <summary>
        /// The proxy gives ref access to the member so callers can read or replace the slot in
        /// place.
        /// </summary>
        public MemberProxy<SqlExpr> GetExprSlot() => CreateMemberProxy(this, x => ref x.expr);

        private Member<SqlOrderBy> orderBy;
        public SqlOrderBy OrderBy
        {
            get => orderBy.Value;
            set => orderBy.SetValue(value, this);
        }

        public TBuilder GetOrderByBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode : SqlOrderBy where TBuilder : BaseBuilder, IAstBuilder<TNode> => ((BaseBuilder.IBaseBuilder)this).GetBuilder<SqlOrderBy, TNode, TBuilder>(factory, ref orderBy);
        public SqlOrderBy.Builder GetOrderByBuilder() => GetOrderByBuilder<SqlOrderBy, SqlOrderBy.Builder>(SqlOrderBy.Factory);
        public void SetOrderByBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : SqlOrderBy => orderBy.SetBuilder(builder, this);
        public MemberProxy<SqlOrderBy> GetOrderBySlot() => CreateMemberProxy(this, x => ref x.orderBy);

        /// <summary>
        /// Either path wraps the result in a new node and never mutates an existing one.
        /// </summary>
        protected override SqlArrayAgg BuildImpl()
        {
            // With an origin, a pending OrderBy builder takes precedence over the stored value; if
            // both are null, Option.New is given null and the copy is built from it.
            if (Origin != null) return Origin.Copy(expr.GetValue(), Option.New(orderBy.Builder?.Build() ?? orderBy.Value), CopyTrackerToken);
            try
            {
                // Without an origin, SqlEmit builds the node and attaches the builder's comments;
                // a null required member surfaces as ArgumentNullException and is rethrown as a
                // missing-member error.
                return SqlEmit.Instance.ArrayAgg(expr.GetValue(), orderBy.Builder?.Build() ?? orderBy.Value, Comments);
            }
            catch (ArgumentNullException ex)
            {
                throw GetMissingMemberException(ex);
            }
        }
    }
}

/// <summary>
/// Non-expression compound holding a keyword followed by a column name list, both required.
/// </summary>
public class SqlAsAllFieldColumnNameList : SqlCompound
{
    public readonly SqlKeyword Aas;
    public readonly SqlColumnNameList ColumnNameList;

    public const string NodeName = "AsAllFieldColumnNameList";

        [ExcludeFromCodeCoverage]
        internal SqlAsAllFieldColumnNameList(SqlKeyword aas, SqlColumnNameList columnNameList) : this(MemberValidation(aas, columnNameList) ? aas : default, columnNameList, 0)
        {
        }

    [ExcludeFromCodeCoverage]
    private static bool MemberValidation(SqlKeyword aas, SqlColumnNameList columnNameList)
        {
            // Checks Aas before ColumnNameList, so when both are null the exception names "Aas".
            var __nullCheck = aas == null ? "Aas" : columnNameList == null ? "ColumnNameList" : null;
            if (__nullCheck != null)
                throw new ArgumentNullException(__nullCheck, $"{nameof(SqlAsAllFieldColumnNameList)} must not contain null members.");
            return true;
        }

        /// <summary>
        /// Non-validating assignment path used by CreateObject during deserialization.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected SqlAsAllFieldColumnNameList(SqlKeyword aas, SqlColumnNameList columnNameList, int __filler) : base(0)
        {
            Aas = aas;
            ColumnNameList = columnNameList;
        }

        [ExcludeFromCodeCoverage]
        internal SqlAsAllFieldColumnNameList(SqlKeyword aas, SqlColumnNameList columnNameList, ref LocationInfo locationInfo) : this(ref locationInfo, MemberValidation(aas, columnNameList) ? aas : default, columnNameList)
        {
        }

        [ExcludeFromCodeCoverage]
        protected SqlAsAllFieldColumnNameList(ref LocationInfo locationInfo, SqlKeyword aas, SqlColumnNameList columnNameList) : base(ref locationInfo, false)
        {
            Aas = aas;
            ColumnNameList = columnNameList;
        }

        /// <summary>
        /// Leaves both children unassigned for error placeholders.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected SqlAsAllFieldColumnNameList(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError)
        {
        }

        [ExcludeFromCodeCoverage]
        protected internal SqlAsAllFieldColumnNameList(Sequence<PlainAtom> text) : base(text)
        {
        }

        [ExcludeFromCodeCoverage]
        protected internal SqlAsAllFieldColumnNameList(ref LocationInfo locationInfo) : base(ref locationInfo, true)
        {
        }

        [ExcludeFromCodeCoverage]
        protected SqlAsAllFieldColumnNameList(PlainAtom node) : base(node)
        {
        }

    [ExcludeFromCodeCoverage]
    protected override int AstType => SqlConstants.AsAllFieldColumnNameList;

    /// <summary>
    /// Two slots in source order, matching SlotCount and the serializer's write order.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected override int GetSlot(int index, ref Slot slot)
        {
            switch (index)
            {
                case 0:
                    return slot.Fill(Aas);
                case 1:
                    return slot.Fill(ColumnNameList);
                default:
                    throw new ArgumentException("Index out of bounds");
            }
        }

    [ExcludeFromCodeCoverage]
    protected override int SlotCount => 2;

    private static NodeFactory factory;
    [ExcludeFromCodeCoverage]
    public static Factory<SqlAsAllFieldColumnNameList, Builder> Factory => factory ?? (factory = new NodeFactory());

    /// <summary>
    /// A null argument keeps the current list; the keyword is always reused from this node.
    /// </summary>
    [ExcludeFromCodeCoverage]
        public SqlAsAllFieldColumnNameList Copy(SqlColumnNameList columnNameList = null, ICopyTrackerTokenSource trackerTokenSource = null)
        {
            var x = SqlEmit.Instance.CreateAsAllFieldColumnNameList(Aas, columnNameList ?? ColumnNameList);
            TrackCopy(x, trackerTokenSource);
            return x;
        }

    /// <summary>
    /// Applies the replacer to both children and returns a newly built node.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected override Compound Replace(ReplacerContext ctx)
        {
            return SqlEmit.Instance.CreateAsAllFieldColumnNameList(ctx.Apply(Aas), ctx.Apply(ColumnNameList));
        }

    [ExcludeFromCodeCoverage]
    private class NodeFactory : Factory<SqlAsAllFieldColumnNameList, Builder>
    {
        protected override SqlAsAllFieldColumnNameList CreateErrorNode(ref LocationInfo location)
        {
            return new SqlAsAllFieldColumnNameList(ref location);
        }

        protected override SqlAsAllFieldColumnNameList CreateErrorNode(Sequence<PlainAtom> text)
        {
            return new SqlAsAllFieldColumnNameList(text);
        }

        public override Builder CreateBuilder(SqlAsAllFieldColumnNameList node)
        {
            return new Builder(node);
        }
    }

    [ExcludeFromCodeCoverage]
    [Export(typeof(ISerializerDelegate))]
    internal class Serializer : CompoundSerializer<SqlAsAllFieldColumnNameList>
        {
            public override long Key => uniqueKey;

            /// <summary>
            /// The keyword is written before the list, and CreateObject reads them back in that
            /// order.
            /// </summary>
            protected override void WriteChildren(SqlAsAllFieldColumnNameList node, SerializerContext ctx)
            {
                ctx.Write(node.Aas);
                ctx.Write(node.ColumnNameList);
            }

            protected override SqlAsAllFieldColumnNameList CreateObject(SerializerContext ctx)
            {
                return new SqlAsAllFieldColumnNameList((SqlKeyword)ctx.Read(), (SqlColumnNameList)ctx.Read(), 0);
            }
        }

    private const long uniqueKey = 639276723486209006L;

    [ExcludeFromCodeCoverage]
    public class Builder : CompoundBuilder<SqlAsAllFieldColumnNameList>
    {
        /// <summary>
        /// Only the column name list is seeded from the origin; the keyword is carried over later
        /// through Copy.
        /// </summary>
        public Builder(SqlAsAllFieldColumnNameList origin = null) : base(origin)
        {
            if (origin != null)
            {
                this.columnNameList.Value = origin.ColumnNameList;
            }
        }

        public override int TypeId => SqlConstants.AsAllFieldColumnNameList;
        private Member<SqlColumnNameList> columnNameList;
        public SqlColumnNameList ColumnNameList
        {
            get => columnNameList.Value;
            // The list is required, so null is rejected immediately instead of failing later at
            // build time.
            set => columnNameList.SetValue(value ?? throw new ArgumentNullException(nameof(value), $"{nameof(ColumnNameList)} value can't be null."), this);
        }

        public TBuilder GetColumnNameListBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode : SqlColumnNameList where TBuilder : BaseBuilder, IAstBuilder<TNode> => ((BaseBuilder.IBaseBuilder)this).GetBuilder<SqlColumnNameList, TNode, TBuilder>(factory, ref columnNameList);
        public SqlColumnNameList.Builder GetColumnNameListBuilder() => GetColumnNameListBuilder<SqlColumnNameList, SqlColumnNameList.Builder>(SqlColumnNameList.Factory);
        public void SetColumnNameListBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : SqlColumnNameList => columnNameList.SetBuilder(builder, this);
        public MemberProxy<SqlColumnNameList> GetColumnNameListSlot() => CreateMemberProxy(this, x => ref x.columnNameList);

        /// <summary>
        /// A pending ColumnNameList builder takes precedence over the stored value on both paths.
        /// Without an origin, a missing list surfaces as ArgumentNullException and is rethrown as a
        /// missing-member error.
        /// </summary>
        protected override SqlAsAllFieldColumnNameList BuildImpl()
        {
            if (Origin != null) return Origin.Copy(columnNameList.Builder?.Build() ?? columnNameList.Value, CopyTrackerToken);
            try
            {
                return SqlEmit.Instance.AsAllFieldColumnNameList(columnNameList.Builder?.Build() ?? columnNameList.Value, Comments);
            }
            catch (ArgumentNullException ex)
            {
                throw GetMissingMemberException(ex);
            }
        }
    }
}
