/*
 * Represents a bracketed dimension expression, `[expr]`, as an immutable syntax-tree node that
 * keeps both bracket tokens around its inner expression. Construction validates that all three
 * children are present, unless the node comes from the serializer or is an error node. Generic
 * traversal sees the children as three ordered slots, and serialization writes and reads them in
 * that same order. Changes produce new nodes through `Copy`, `Replace` or the nested `Builder`,
 * all of which create them via `SqlEmit.Instance`.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using System.ComponentModel.Composition;

using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;

namespace Miberia.AnsiSql.AST
{
    /// <summary>
    /// Base class is `SqlCompound` rather than an expression type, so this node is a syntax part in
    /// its own right rather than a value-producing expression.
    /// </summary>
    public class SqlDimsExpr : SqlCompound
    {

        public readonly SqlPunctuator Lbracket;
        public readonly SqlExpr Expr;
        public readonly SqlPunctuator Rbracket;
        public const string NodeName = "DimsExpr";
        /// <summary>
        /// Created on the first read of `Factory` and then kept.
        /// </summary>
        static Factory<SqlDimsExpr, Builder> factory;
        /// <summary>
        /// Serialized type tag returned by `Serializer.Key`. Changing it breaks reading previously
        /// written data.
        /// </summary>
        const long uniqueKey = 639276723485722462L;

        /// <summary>
        /// Validation runs inside the constructor initializer, before the base constructor.
        /// `MemberValidation` throws on the first null member and otherwise returns true, so
        /// `lbracket` is passed unchanged.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal SqlDimsExpr(SqlPunctuator lbracket, SqlExpr expr, SqlPunctuator rbracket)
            : this(MemberValidation(lbracket, expr, rbracket) ? lbracket : default, expr, rbracket, 0)
        {
        }

        [ExcludeFromCodeCoverage]
        private static bool MemberValidation(SqlPunctuator lbracket, SqlExpr expr, SqlPunctuator rbracket)
        {
            // Checks run in bracket, expression, closing-bracket order, and only the first missing
            // name is reported.
            string message = lbracket == null ? nameof(Lbracket) : expr == null ? nameof(Expr) : rbracket == null ? nameof(Rbracket) : null;
            if (message != null)
            {
                throw new ArgumentNullException(message, "SqlDimsExpr must not contain null members.");
            }
            return true;
        }

        /// <summary>
        /// The filler argument separates this unvalidated overload from the internal one. The
        /// serializer depends on it.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected SqlDimsExpr(SqlPunctuator lbracket, SqlExpr expr, SqlPunctuator rbracket, int __filler) : base(0)
        {
            Lbracket = lbracket;
            Expr = expr;
            Rbracket = rbracket;
        }

        [ExcludeFromCodeCoverage]
        internal SqlDimsExpr(SqlPunctuator lbracket, SqlExpr expr, SqlPunctuator rbracket, ref LocationInfo locationInfo)
            : this(ref locationInfo, MemberValidation(lbracket, expr, rbracket) ? lbracket : default, expr, rbracket)
        {
        }

        /// <summary>
        /// Location-aware assignment path, which marks the node as not being an error.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected SqlDimsExpr(ref LocationInfo locationInfo, SqlPunctuator lbracket, SqlExpr expr, SqlPunctuator rbracket) : base(ref locationInfo, false)
        {
            Lbracket = lbracket;
            Expr = expr;
            Rbracket = rbracket;
        }

        /// <summary>
        /// Error nodes carry only location or raw text and leave all three fields null, so
        /// consumers of such nodes cannot rely on the children being present.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected SqlDimsExpr(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError)
        {
        }

        [ExcludeFromCodeCoverage]
        protected internal SqlDimsExpr(Sequence<PlainAtom> text) : base(text)
        {
        }

        [ExcludeFromCodeCoverage]
        protected internal SqlDimsExpr(ref LocationInfo locationInfo) : base(ref locationInfo, true)
        {
        }

        [ExcludeFromCodeCoverage]
        protected SqlDimsExpr(PlainAtom node) : base(node)
        {
        }

        [ExcludeFromCodeCoverage]
        protected override int AstType
        {
            get
            {
                return SqlConstants.DimsExpr;
            }
        }

        /// <summary>
        /// Slot 0 is the opening bracket, 1 the inner expression and 2 the closing bracket,
        /// matching `SlotCount`. Other indexes throw.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            switch (index)
            {
                case 0:
                    return slot.Fill(Lbracket);
                case 1:
                    return slot.Fill(Expr);
                case 2:
                    return slot.Fill(Rbracket);
                default:
                    throw new ArgumentException("Index out of bounds");
            }
        }

        [ExcludeFromCodeCoverage]
        protected override int SlotCount
        {
            get
            {
                return 3;
            }
        }

        [ExcludeFromCodeCoverage]
        public static Factory<SqlDimsExpr, Builder> Factory
        {
            get
            {
                return factory ?? (factory = new NodeFactory());
            }
        }

        /// <summary>
        /// Only the inner expression can change. Null keeps the current one, and both brackets are
        /// reused from this node.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public SqlDimsExpr Copy(SqlExpr expr = default, ICopyTrackerTokenSource trackerTokenSource = null)
        {
            SqlDimsExpr copy = SqlEmit.Instance.CreateDimsExpr(Lbracket, expr ?? Expr, Rbracket);
            TrackCopy(copy, trackerTokenSource);
            return copy;
        }

        /// <summary>
        /// Brackets also go through `ctx.Apply`, so a replacement can swap token nodes as well as
        /// the inner expression.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx)
        {
            return SqlEmit.Instance.CreateDimsExpr(ctx.Apply(Lbracket), ctx.Apply(Expr), ctx.Apply(Rbracket));
        }


        [ExcludeFromCodeCoverage]
        class NodeFactory : Factory<SqlDimsExpr, Builder>
        {
            protected override SqlDimsExpr CreateErrorNode(ref LocationInfo location)
            {
                return new SqlDimsExpr(ref location);
            }

            protected override SqlDimsExpr CreateErrorNode(Sequence<PlainAtom> text)
            {
                return new SqlDimsExpr(text);
            }

            public override SqlDimsExpr.Builder CreateBuilder(SqlDimsExpr node)
            {
                return new SqlDimsExpr.Builder(node);
            }
        }


        /// <summary>
        /// Exported via MEF as an `ISerializerDelegate` so the composition-based serializer can
        /// find it.
        /// </summary>
        [ExcludeFromCodeCoverage]
        [Export(typeof(ISerializerDelegate))]
        internal class Serializer : CompoundSerializer<SqlDimsExpr>
        {
            public override long Key
            {
                get
                {
                    return uniqueKey;
                }
            }

            /// <summary>
            /// The order written here must match the three reads in `CreateObject`.
            /// </summary>
            protected override void WriteChildren(SqlDimsExpr node, SerializerContext ctx)
            {
                ctx.Write(node.Lbracket);
                ctx.Write(node.Expr);
                ctx.Write(node.Rbracket);
            }

            protected override SqlDimsExpr CreateObject(SerializerContext ctx)
            {
                return new SqlDimsExpr((SqlPunctuator)ctx.Read(), (SqlExpr)ctx.Read(), (SqlPunctuator)ctx.Read(), 0);
            }
        }

        /// <summary>
        /// The builder tracks only the inner expression. Brackets come from the origin on copy, or
        /// from `SqlEmit` when building a new node.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public class Builder : CompoundBuilder<SqlDimsExpr>
        {
            BaseBuilder.Member<SqlExpr>     expr;

            public Builder(SqlDimsExpr origin = null) : base(origin)
            {
                if (origin != null)
                {
                    expr.Value = origin.Expr;
                }
            }

            public override int TypeId
            {
                get
                {
                    return SqlConstants.DimsExpr;
                }
            }

            public SqlExpr Expr
            {
                get
                {
                    return expr.Value;
                }
                set
                {
                    // Null is rejected right away, because the expression is the node's only
                    // required operand.
                    expr.SetValue(value ?? throw new ArgumentNullException(nameof(value), $"{nameof(Expr)} value can't be null."), this);
                }
            }

            public TBuilder GetExprBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode : SqlExpr where TBuilder : BaseBuilder, IAstBuilder<TNode>
            {
                return this.GetBuilder(factory, ref expr);
            }

            public void SetExprBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : SqlExpr
            {
                expr.SetBuilder(builder, this);
            }

            public MemberProxy<SqlExpr> GetExprSlot()
            {
                return CreateMemberProxy<Builder, SqlExpr>(this, builder => ref builder.expr);
            }

            /// <summary>
            /// A builder made from an existing node copies it and keeps its brackets. Otherwise a
            /// new node is emitted along with any collected comments.
            /// </summary>
            protected override SqlDimsExpr BuildImpl()
            {
                if (Origin != null)
                {
                    return Origin.Copy(expr.GetValue(), CopyTrackerToken);
                }
                else
                {
                    try
                    {
                        return SqlEmit.Instance.DimsExpr(expr.GetValue(), Comments);
                    }
                    catch (ArgumentNullException ex)
                    {
                        // A missing expression reaches here as `ArgumentNullException` from
                        // `SqlEmit` and is rethrown as the builder's missing-member error.
                        throw GetMissingMemberException(ex);
                    }
                }
            }

        }
    }
}
