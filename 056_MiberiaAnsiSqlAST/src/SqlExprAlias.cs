/*
 * Defines an AST node that pairs an SQL expression with an optional AS clause, and adds two name
 * and value helpers to SqlExpr. Nodes are built by the validating internal constructors, by the
 * Builder, or by the serializer, and they store the expression and alias in read-only fields. Copy
 * and Replace produce new nodes through SqlEmit instead of changing existing ones. The slot order
 * (expression at 0, alias at 1) matches the order in which the serializer writes and reads
 * children.
 */
using System;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;

namespace Miberia.AnsiSql.AST
{
    public partial class SqlExpr
    {
        /// <summary>
        /// With no text this is a plain type test. Otherwise the node's full name must equal the
        /// text, for example "T.a" matches "t.A" only when caseSensitive is false.
        /// </summary>
        public bool IsSingleNameExpr(string text = "", bool caseSensitive = true)
        {
            if (string.IsNullOrEmpty(text))
            {
                return this is SqlSingleNameExpr;
            }
            if (this is SqlSingleNameExpr singleName)
            {
                // Equals without a comparer is ordinal and case-sensitive; the other branch
                // compares ordinally but ignores case.
                return caseSensitive
                    ? singleName.GetName(NameFormat.Fullname).Equals(text)
                    : singleName.GetName(NameFormat.Fullname).Equals(text, StringComparison.OrdinalIgnoreCase);
            }
            return false;
        }
        /// <summary>
        /// Nodes that do not implement ISqlExpressionWithValue yield an empty string, not null.
        /// </summary>
        public string GetValue() => this is ISqlExpressionWithValue expr ? expr.GetValue() : string.Empty;

    }

    public class SqlExprAlias : SqlExprAliasBase
    {
        public readonly Option<SqlAsClause> Alias;
        public new const string NodeName = "ExprAlias";
        private static NodeFactory factory;
        /// <summary>
        /// Identifies this node type to the serializer through Serializer.Key, so it must stay
        /// unique and unchanged for previously serialized data to read back.
        /// </summary>
        private const long uniqueKey = 639276723485732119L;

        protected internal override Precedence Precedence => Precedence.Unary;

        /// <summary>
        /// Yields an empty string when the alias value is null, so callers never receive null.
        /// </summary>
        public override string GetAliasName()
            => Alias.Value?.Name.GetName(NameFormat.Fullname) ?? string.Empty;

        /// <summary>
        /// MemberValidation either throws or returns true, so the conditional always passes expr
        /// through; it exists to reject a null expression before the base constructor runs.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal SqlExprAlias(SqlExpr expr, Option<SqlAsClause> alias)
            : this(MemberValidation(expr) ? expr : null, alias, 0)
        {
        }

        [ExcludeFromCodeCoverage]
        private static bool MemberValidation(SqlExpr expr)
        {
            string missingMember = expr == null ? nameof(Expr) : null;
            if (missingMember != null)
            {
                // The parameter name reported is "Expr", the member that is missing, not the
                // constructor argument.
                throw new ArgumentNullException(missingMember, "SqlExprAlias must not contain null members.");
            }
            return true;
        }

        /// <summary>
        /// Assigns members without validation; the serializer and the public constructors funnel
        /// into it.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected SqlExprAlias(SqlExpr expr, Option<SqlAsClause> alias, int __filler) : base(expr, 0)
        {
            Alias = alias;
        }

        [ExcludeFromCodeCoverage]
        internal SqlExprAlias(SqlExpr expr, Option<SqlAsClause> alias, ref LocationInfo locationInfo)
            : this(ref locationInfo, MemberValidation(expr) ? expr : null, alias)
        {
        }

        /// <summary>
        /// Passes isError false to the base, unlike the error-node constructors below, which pass
        /// true and leave Expr and Alias unset.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected SqlExprAlias(ref LocationInfo locationInfo, SqlExpr expr, Option<SqlAsClause> alias)
            : base(ref locationInfo, expr)
        {
            Alias = alias;
        }

        [ExcludeFromCodeCoverage]
        protected SqlExprAlias(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError)
        {
        }

        [ExcludeFromCodeCoverage]
        protected internal SqlExprAlias(Sequence<PlainAtom> text) : base(text)
        {
        }

        [ExcludeFromCodeCoverage]
        protected internal SqlExprAlias(ref LocationInfo locationInfo) : base(ref locationInfo, true)
        {
        }

        [ExcludeFromCodeCoverage]
        protected SqlExprAlias(PlainAtom node) : base(node)
        {
        }

        [ExcludeFromCodeCoverage]
        protected override int AstType => SqlConstants.ExprAlias;

        /// <summary>
        /// Index 0 is the expression and index 1 the alias; any other index throws, which keeps
        /// this in step with SlotCount of 2.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            if (index == 0)
            {
                return slot.Fill(Expr);
            }
            if (index == 1)
            {
                return Alias.Fill(ref slot);
            }
            throw new ArgumentException("Index out of bounds");
        }

        [ExcludeFromCodeCoverage]
        protected override int SlotCount => 2;

        /// <summary>
        /// Created on first access and reused afterwards.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public static Factory<SqlExprAlias, Builder> Factory
            => factory ?? (factory = new NodeFactory());

        [ExcludeFromCodeCoverage]
        protected override SqlExprAliasBase CopyExprAliasBase(SqlExpr expr, ICopyTrackerTokenSource trackerTokenSource)
            => Copy(expr, null, trackerTokenSource);

        [ExcludeFromCodeCoverage]
        public SqlExprAlias Copy(SqlExpr expr = null, Option<SqlAsClause>? alias = default, ICopyTrackerTokenSource trackerTokenSource = null)
        {
            // Null arguments fall back to this node's own members, so Copy() with no arguments
            // duplicates the node.
            SqlExprAlias copy = SqlEmit.Instance.CreateExprAlias(expr ?? Expr, alias ?? Alias);
            // Records the copy against its source through the given tracker token source.
            TrackCopy(copy, trackerTokenSource);
            return copy;
        }

        [ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx)
            => SqlEmit.Instance.CreateExprAlias(ctx.Apply<SqlExpr>(Expr), ctx.Apply<SqlAsClause>(Alias));

        [ExcludeFromCodeCoverage]
        private class NodeFactory : Factory<SqlExprAlias, Builder>
        {
            protected override SqlExprAlias CreateErrorNode(ref LocationInfo location)
                => new SqlExprAlias(ref location);

            protected override SqlExprAlias CreateErrorNode(Sequence<PlainAtom> text)
                => new SqlExprAlias(text);

            public override Builder CreateBuilder(SqlExprAlias node)
                => new Builder(node);
        }

        [ExcludeFromCodeCoverage]
        [Export(typeof(ISerializerDelegate))]
        internal class Serializer : Compound.CompoundSerializer<SqlExprAlias>
        {
            public override long Key => uniqueKey;

            /// <summary>
            /// Write order must match CreateObject, which reads the expression first and then the
            /// alias.
            /// </summary>
            protected override void WriteChildren(SqlExprAlias node, SerializerContext ctx)
            {
                ctx.Write<SqlExpr>(node.Expr);
                node.Alias.Serialize(ctx);
            }

            protected override SqlExprAlias CreateObject(SerializerContext ctx)
                => new SqlExprAlias((SqlExpr)ctx.Read(), Option<SqlAsClause>.Read(ctx), 0);
        }

        [ExcludeFromCodeCoverage]
        public class Builder : CompoundBuilder<SqlExprAlias>
        {
            private BaseBuilder.Member<SqlExpr> expr;
            private BaseBuilder.Member<SqlAsClause> alias;

            public Builder(SqlExprAlias origin = null) : base(origin)
            {
                if (origin != null)
                {
                    expr.Value = origin.Expr;
                    // An alias that has no value leaves the builder's alias member unset.
                    if (origin.Alias.HasValue)
                    {
                        alias.Value = origin.Alias.Value;
                    }
                }
            }

            public override int TypeId => SqlConstants.ExprAlias;

            public SqlExpr Expr
            {
                get => expr.Value;
                // Null is rejected here because a node without an expression fails
                // MemberValidation; Alias, by contrast, accepts null.
                set => expr.SetValue(value ?? throw new ArgumentNullException(nameof(value), "Expr value can't be null."), this);
            }

            public TBuilder GetExprBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
                where TNode : SqlExpr
                where TBuilder : BaseBuilder, IAstBuilder<TNode>
                => ((BaseBuilder.IBaseBuilder)this).GetBuilder<SqlExpr, TNode, TBuilder>(factory, ref expr);

            public void SetExprBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : SqlExpr
                => expr.SetBuilder((IAstBuilder<SqlExpr>)builder, this);

            public MemberProxy<SqlExpr> GetExprSlot()
                => BaseBuilder.CreateMemberProxy<Builder, SqlExpr>(this, builder => ref builder.expr);

            public SqlAsClause Alias
            {
                get => alias.Value;
                set => alias.SetValue(value, this);
            }

            public TBuilder GetAliasBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
                where TNode : SqlAsClause
                where TBuilder : BaseBuilder, IAstBuilder<TNode>
                => ((BaseBuilder.IBaseBuilder)this).GetBuilder<SqlAsClause, TNode, TBuilder>(factory, ref alias);

            public void SetAliasBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : SqlAsClause
                => alias.SetBuilder((IAstBuilder<SqlAsClause>)builder, this);

            public MemberProxy<SqlAsClause> GetAliasSlot()
                => BaseBuilder.CreateMemberProxy<Builder, SqlAsClause>(this, builder => ref builder.alias);

            protected override SqlExprAlias BuildImpl()
            {
                // With an origin node the result is a tracked copy of it. A nested alias builder's
                // output takes priority over a directly set alias value.
                if (Origin != null)
                {
                    return Origin.Copy(
                        expr.GetValue(),
                        Option.New(((IBuilder<SqlAsClause>)alias.Builder)?.Build() ?? alias.Value),
                        CopyTrackerToken);
                }
                try
                {
                    return SqlEmit.Instance.ExprAlias(expr.GetValue(), ((IBuilder<SqlAsClause>)alias.Builder)?.Build() ?? alias.Value);
                }
                catch (ArgumentNullException exception)
                {
                    // A missing member reported by SqlEmit is rethrown as the builder's
                    // missing-member exception.
                    throw GetMissingMemberException(exception);
                }
            }
        }
    }
}
