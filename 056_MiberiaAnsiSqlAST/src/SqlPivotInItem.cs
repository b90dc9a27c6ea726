/*
 * Models one item inside a pivot IN list as a syntax node: a required expression, optionally
 * followed by an AS clause. The validating constructors throw if the expression is null, while the
 * alias may be absent and is stored as an Option. GetSlot exposes the expression at index 0 and
 * the alias at index 1, and the serializer writes and reads them in that order. The nested Builder
 * tracks both children as members that can hold a value or a nested builder. Its BuildImpl either
 * copies the origin node or emits a new one through SqlEmit.Instance.
 */
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using System;
using System.Diagnostics.CodeAnalysis;
namespace Miberia.AnsiSql.AST
{
    public class SqlPivotInItem : SqlCompound, ISqlPivotInItem
    {
        public readonly SqlExpr Expr;
        public readonly Option<SqlAsClause> Aas;
        public const string NodeName = "PivotInItem";
        [ExcludeFromCodeCoverage]
        public static Factory<SqlPivotInItem, Builder> Factory {get { return factory ?? (factory = new NodeFactory()); } }
        static NodeFactory factory;
        const long uniqueKey = 639276723486345949L;
        public bool ContainsAs()
        {
            // Reports whether an AS clause is attached to this item.
            return Aas.HasValue;
        }

        [ExcludeFromCodeCoverage]
        internal SqlPivotInItem(SqlExpr expr, Option<SqlAsClause> aas) : this(MemberValidation(expr) ? expr : default, aas, default(int))
        {
        }

        [ExcludeFromCodeCoverage]
        static bool MemberValidation(SqlExpr expr)
        {
            // Only Expr is required; an absent alias is legal, so Aas is never checked here.
            string nameOfMissingMember = expr is null ? "Expr" : default;
            if (nameOfMissingMember != null) throw new ArgumentNullException(nameOfMissingMember, "SqlPivotInItem must not contain null members.");
            return true;
        }

        [ExcludeFromCodeCoverage]
        protected SqlPivotInItem(SqlExpr expr, Option<SqlAsClause> aas, int __filler) : base(default(int))
        {
            this.Expr = expr;
            this.Aas = aas;
        }

        [ExcludeFromCodeCoverage]
        internal SqlPivotInItem(SqlExpr expr, Option<SqlAsClause> aas, ref LocationInfo locationInfo) : this(ref locationInfo, MemberValidation(expr) ? expr : default, aas)
        {
        }

        [ExcludeFromCodeCoverage]
        protected SqlPivotInItem(ref LocationInfo locationInfo, SqlExpr expr, Option<SqlAsClause> aas) : base(ref locationInfo, false)
        {
            this.Expr = expr;
            this.Aas = aas;
        }

        [ExcludeFromCodeCoverage]
        protected SqlPivotInItem(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError)
        {
        }

        [ExcludeFromCodeCoverage]
        protected internal SqlPivotInItem(Sequence<PlainAtom> text) : base(text)
        {
        }

        [ExcludeFromCodeCoverage]
        protected internal SqlPivotInItem(ref LocationInfo locationInfo) : base(ref locationInfo, true)
        {
        }

        [ExcludeFromCodeCoverage]
        protected SqlPivotInItem(PlainAtom node) : base(node)
        {
        }

        [ExcludeFromCodeCoverage]
        protected override int AstType
        {
            get
            {
                return SqlConstants.PivotInItem;
            }
        }

        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            // Index 0 is the expression and index 1 is the alias, filled through the Option.
            // SlotCount stays 2 even when no alias is present.
            switch (index)
            {
                case 0:
                    return slot.Fill(this.Expr);
                case 1:
                    return this.Aas.Fill(ref slot);
                default:
                    throw new ArgumentException("Index out of bounds");
            }
        }

        [ExcludeFromCodeCoverage]
        protected override int SlotCount
        {
            get
            {
                return 2;
            }
        }

        [ExcludeFromCodeCoverage]
        public SqlPivotInItem Copy(SqlExpr expr = null, Option<SqlAsClause>? aas = null, Zenletia.Common.Tools.ICopyTrackerTokenSource trackerTokenSource = null)
        {
            // Leaving expr as null keeps the current expression, and aas replaces the alias only
            // when it has a value; otherwise this node's alias is kept.
            SqlPivotInItem copy = SqlEmit.Instance.CreatePivotInItem(expr ?? this.Expr, aas.HasValue ? aas.Value : this.Aas);
            TrackCopy(copy, trackerTokenSource);
            return copy;
        }

        [ExcludeFromCodeCoverage]
        protected override Compound Replace(Zenletia.Common.Tools.ReplacerContext ctx)
        {
            // Applies the replacer to the expression and to the optional alias, then emits a fresh
            // item.
            return SqlEmit.Instance.CreatePivotInItem(ctx.Apply<SqlExpr>(this.Expr), ctx.Apply<SqlAsClause>(this.Aas));
        }

        [ExcludeFromCodeCoverage]
        class NodeFactory : Factory<SqlPivotInItem, Builder>
        {
            protected override SqlPivotInItem CreateErrorNode(ref LocationInfo location)
            {
                return new SqlPivotInItem(ref location);
            }

            protected override SqlPivotInItem CreateErrorNode(Sequence<PlainAtom> text)
            {
                return new SqlPivotInItem(text);
            }

            public override Builder CreateBuilder(SqlPivotInItem node)
            { return new Builder(node); }
        }

        [ExcludeFromCodeCoverage]
        [System.ComponentModel.Composition.Export(typeof(ISerializerDelegate))]
        internal class Serializer : CompoundSerializer<SqlPivotInItem>
        {
            public override long Key { get { return uniqueKey;}}
            protected override void WriteChildren(SqlPivotInItem node, SerializerContext ctx)
            {
                // This order must match CreateObject: the expression first, then the alias option.
                ctx.Write<SqlExpr>(node.Expr);
                node.Aas.Serialize(ctx);
            }

            protected override SqlPivotInItem CreateObject(SerializerContext ctx)
            {
                // Reads the expression and then uses Option<SqlAsClause>.Read to consume what
                // Serialize wrote for the alias. This keeps both reads in the written order.
                return new SqlPivotInItem((SqlExpr) ctx.Read(), Option<SqlAsClause>.Read(ctx), default(int));
            }
        }

        /// <summary>
        /// Provides convenient methods for creating and modifying nodes.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public class Builder : CompoundBuilder<SqlPivotInItem>
        {
            /// <summary>
            /// Each member can hold a plain value or a nested builder attached through the matching
            /// Set...Builder method.
            /// </summary>
            Member<SqlExpr> expr;
            Member<SqlAsClause> aas;
            public Builder(SqlPivotInItem origin = null) : base(origin) 
            {
                if(origin != null)
                {
                    this.expr.Value = origin.Expr;
                    // The alias member is filled only when the origin has one; otherwise it stays
                    // at its default.
                    if(origin.Aas.HasValue) this.aas.Value = origin.Aas.Value;
                }
            }

            public override int TypeId
            {
                get
                {
                    return SqlConstants.PivotInItem;
                }
            }

            public SqlExpr Expr
            {
                get { return this.expr.Value; }
                // Expr must never be null, and the throw expression rejects a null before SetValue
                // runs.
                set { this.expr.SetValue(value ?? throw new ArgumentNullException(nameof(value), $"{nameof(Expr)} value can't be null."), this); }
            }
            public TBuilder GetExprBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode : SqlExpr where TBuilder : BaseBuilder, IAstBuilder<TNode> { return ((IBaseBuilder) this).GetBuilder<SqlExpr,TNode,TBuilder>(factory, ref expr); }
            public void SetExprBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : SqlExpr { this.expr.SetBuilder(builder, this); }
            /// <summary>
            /// The static lambda returns a reference to the builder's own field, so the proxy reads
            /// and writes the member directly.
            /// </summary>
            public MemberProxy<SqlExpr> GetExprSlot() { return CreateMemberProxy(this, static (ref Builder builder) => ref builder.expr); }
            public SqlAsClause Aas
            {
                get { return this.aas.Value; }
                // Unlike the Expr setter, this one accepts null.
                set { this.aas.SetValue(value, this); }
            }
            public TBuilder GetAasBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode : SqlAsClause where TBuilder : BaseBuilder, IAstBuilder<TNode> { return ((IBaseBuilder) this).GetBuilder<SqlAsClause,TNode,TBuilder>(factory, ref aas); }
            public void SetAasBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : SqlAsClause { this.aas.SetBuilder(builder, this); }
            public MemberProxy<SqlAsClause> GetAasSlot() { return CreateMemberProxy(this, static (ref Builder builder) => ref builder.aas); }
            protected override SqlPivotInItem BuildImpl()
            {
                if (this.Origin !=  null)
                {
                    var origin = this.Origin;
                    // A nested alias builder takes precedence over the stored alias. Because an
                    // Option is always passed here, the copy takes its alias from this builder
                    // rather than keeping the origin's.
                    return origin.Copy(this.expr.GetValue(), Option.New(aas.Builder?.Build() ?? this.aas.Value), this.CopyTrackerToken);
                }

                try
                {
                    // Without an origin, the alias is passed as a plain value, which is null when
                    // none was set.
                    return SqlEmit.Instance.PivotInItem(this.expr.GetValue(), aas.Builder?.Build() ?? this.aas.Value);
                }
                catch (ArgumentNullException e)
                {
                    // Turns a null-argument failure from PivotInItem into the builder's
                    // missing-member exception.
                    throw this.GetMissingMemberException(e);
                }
            }
        }
    }
}
