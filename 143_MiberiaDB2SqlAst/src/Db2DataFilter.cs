/*
 * Defines an immutable syntax-tree node that holds a Filter keyword, a Using keyword and an
 * expression, along with its factory, serializer and builder. Validating constructors reject null
 * members before the node is built. The serializer and the error-node paths use constructors that
 * skip that check. GetSlot, the serializer and Replace all visit the children in the same order:
 * Filter, Using, Expr. The nested Builder can only change Expr, and it rebuilds through Copy when
 * it started from an existing node or through Db2Emit.Instance.DataFilter otherwise.
 */
using System;
using Zenletia.Common.AST;
using Miberia.AnsiSql.AST;

namespace Miberia.DB2.Sql.Ast
{
    public class Db2DataFilter : Db2DataFilterOptions
    {
        public readonly SqlKeyword Filter;
        public readonly SqlKeyword Using;
        public readonly SqlExpr Expr;
        public const string NodeName = "DataFilter";
        /// <summary>
        /// Key this node type's Serializer reports to the serialization framework.
        /// </summary>
        const long uniqueKey = 639276723740704262L;
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        internal Db2DataFilter(SqlKeyword filter, SqlKeyword @using, SqlExpr expr)
            :
                this(MemberValidation(filter, @using, expr) ? filter : null, @using, expr, 0)
        { }
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        static bool MemberValidation(SqlKeyword filter, SqlKeyword @using, SqlExpr expr)
        {
            string nil =
                (filter == null)
                    ? "Filter"
                    : @using == null
                        ? "Using"
                        : expr == null
                            ? "Expr"
                            : null;
            if (nil != null)
            {
                throw new ArgumentNullException(
                    nil, "Db2DataFilter must not contain null members.");
            }
            return true;
        }
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected Db2DataFilter(SqlKeyword filter, SqlKeyword @using, SqlExpr expr, int __filler)
            :
            base(0)
        {
            Filter = filter;
            Using = @using;
            Expr = expr;
        }
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        internal Db2DataFilter(SqlKeyword filter, SqlKeyword @using, SqlExpr expr, ref Zenletia.Common.AST.LocationInfo locationInfo)
            :
                this(ref locationInfo, MemberValidation(filter, @using, expr) ? filter : null, @using, expr)
        { }
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected Db2DataFilter(ref LocationInfo locationInfo, SqlKeyword filter, SqlKeyword @using, SqlExpr expr)
            :
            base(ref locationInfo, false)
        {
            Filter = filter;
            Using = @using;
            Expr = expr;
        }
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected Db2DataFilter(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError) { }
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected internal Db2DataFilter(Sequence<PlainAtom> text) : base(text) { }
        /// <summary>
        /// Passes isError true and leaves all three members null. NodeFactory.CreateErrorNode uses
        /// it for location-based error nodes.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected internal Db2DataFilter(ref LocationInfo locationInfo) : base(ref locationInfo, true) { }
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected Db2DataFilter(PlainAtom node) : base(node) { }
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected override int AstType => Db2Constants.DataFilter;
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            switch (index)
            {
                case 0: return slot.Fill(Filter);
                case 1: return slot.Fill(Using);
                case 2: return slot.Fill(Expr);
            }
            throw new ArgumentException("Index out of bounds");
        }
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected override int SlotCount => 3;
        static NodeFactory factory;
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public static Factory<Db2DataFilter, Builder> Factory
        {
            get { return factory ?? (factory = new NodeFactory()); }
        }
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public Db2DataFilter Copy(SqlExpr expr = null, Zenletia.Common.Tools.ICopyTrackerTokenSource trackerTokenSource = null) {
            var result = Db2Emit.Instance.CreateDataFilter(Filter, Using, expr ?? Expr);
            TrackCopy(result, trackerTokenSource);
            return result;
        }
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected override Compound Replace(Zenletia.Common.Tools.ReplacerContext ctx) {
            return Db2Emit.Instance.CreateDataFilter(ctx.Apply(Filter), ctx.Apply(Using), ctx.Apply(Expr));
        }
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        class NodeFactory : Factory<Db2DataFilter, Builder>
        {
            protected override Db2DataFilter CreateErrorNode(ref LocationInfo location)
                => new Db2DataFilter(ref location);
            protected override Db2DataFilter CreateErrorNode(Sequence<PlainAtom> text) => new Db2DataFilter(text);
            public override Builder CreateBuilder(Db2DataFilter node) => new Builder(node);
        }
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        [System.ComponentModel.Composition.Export(typeof(Zenletia.Common.Serialization.ISerializerDelegate))]
        internal class Serializer : CompoundSerializer<Db2DataFilter>
        {
            public override long Key => uniqueKey;
            /// <summary>
            /// The write order must mirror the Read order in CreateObject, or each cast there would
            /// receive the wrong child.
            /// </summary>
            protected override void WriteChildren(Db2DataFilter node, Zenletia.Common.Serialization.SerializerContext ctx)
            {
                ctx.Write(node.Filter);
                ctx.Write(node.Using);
                ctx.Write(node.Expr);
            }

            protected override Db2DataFilter CreateObject(Zenletia.Common.Serialization.SerializerContext ctx)
            {
                // Goes through the unchecked constructor, so null children read from a stream do
                // not raise the ArgumentNullException that the validating constructors throw.
                return new Db2DataFilter(
                    (SqlKeyword)ctx.Read(),
                    (SqlKeyword)ctx.Read(),
                    (SqlExpr)ctx.Read(),
                    0);
            }
        }
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public class Builder : CompoundBuilder<Db2DataFilter>
        {
            /// <summary>
            /// Only Expr is held here. Filter and Using come from Origin when the builder copies a
            /// node.
            /// </summary>
            Member<SqlExpr> expr;
            public Builder(Db2DataFilter origin = null) : base(origin)
            {
                if (origin != null)
                {
                    expr.Value = origin.Expr;
                }
            }
            public override int TypeId => Db2Constants.DataFilter;
            public SqlExpr Expr
            {
                get => expr.Value;
                // Null is rejected even when the builder started from an existing node.
                set => expr.SetValue(value ?? throw new ArgumentNullException(
                       "value", "Expr value can't be null."), this);
            }
            public TBuilder GetExprBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
                where TNode : SqlExpr
                where TBuilder : BaseBuilder, IAstBuilder<TNode>
            {
                return GetBuilder(factory, ref expr);
            }
            public void SetExprBuilder<TNode>(IAstBuilder<TNode> builder)
                where TNode : SqlExpr
            {
                expr.SetBuilder(builder, this);
            }
            public MemberProxy<SqlExpr> GetExprSlot()
            {
                // Returns a proxy bound to the expr field by reference, so writes through it
                // change this builder's member.
                return CreateMemberProxy(this, builder => ref builder.expr);
            }
            protected override Db2DataFilter BuildImpl()
            {
                if (Origin != null)
                {
                    // Copy keeps the origin's Filter and Using and swaps in the current expr
                    // value.
                    return Origin.Copy(expr.GetValue(), base.CopyTrackerToken);
                }
                try
                {
                    // Without an origin, only expr and the collected Comments are passed. An
                    // ArgumentNullException from this call is rethrown as the builder's
                    // missing-member exception.
                    return Db2Emit.Instance.DataFilter(expr.GetValue(), Comments);
                }
                catch (ArgumentNullException e)
                {
                    throw GetMissingMemberException(e);
                }
            }
        }
    }
}
