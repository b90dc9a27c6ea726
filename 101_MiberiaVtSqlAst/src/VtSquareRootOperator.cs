// Added: the first commit uses this node class (VtEmit.CreateSquareRootOperator, VtConstants.SquareRootOperator,
// the delegate provider and the matchers) but does not hold it; written from its callers, in the form of its
// sibling VtAbsoluteOperator.
using System;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;

using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;

using Miberia.AnsiSql.AST;

namespace Miberia.Vt.Sql.Ast
{
    /// <summary>
    /// Tree node for an square-root operator applied to one expression; the operator token and
    /// the operand are never null on nodes built through the validating constructors.
    /// </summary>
    public class VtSquareRootOperator : VtUnaryOperatorBase
    {
        /// <summary>
        /// Node-kind name of this class. VtUnaryOperatorBase declares its own NodeName, so code
        /// that reads the constant through the base type gets the base value.
        /// </summary>
        public const string NodeName = "SquareRootOperator";

        /// <summary>
        /// Backing cache for the Factory property. It is filled on the first read and then reused.
        /// </summary>
        private static NodeFactory factory;

        /// <summary>
        /// Tags VtSquareRootOperator records in saved trees; Serializer.Key returns it.
        /// </summary>
        private const long uniqueKey = 639276723798101001L;

        /// <summary>
        /// Returns the same token object as Operator, under the grammar's member name.
        /// </summary>
        public VtOperator SQUAREROOT => Operator;

        [ExcludeFromCodeCoverage]
        internal VtSquareRootOperator(VtOperator @operator, SqlExpr expr)
            : this(MemberValidation(@operator, expr) ? @operator : null, expr, 0)
        {
        }

        [ExcludeFromCodeCoverage]
        private static bool MemberValidation(VtOperator @operator, SqlExpr expr)
        {
            // Only the first null member is named, and a null operator is checked before a null
            // expression. With both null, the exception names "Operator".
            string memberName = @operator is null ? "Operator" : expr is null ? "Expr" : null;
            if (memberName != null)
            {
                throw new ArgumentNullException(memberName, "VtSquareRootOperator must not contain null members.");
            }
            return true;
        }

        /// <summary>
        /// Unchecked constructor. The int only separates its signature from the validating one; the
        /// serializer rebuilds nodes through it without the null check.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected VtSquareRootOperator(VtOperator @operator, SqlExpr expr, int __filler)
            : base(@operator, expr, 0)
        {
        }

        /// <summary>
        /// Runs the same null check, then keeps the given source location.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal VtSquareRootOperator(VtOperator @operator, SqlExpr expr, ref LocationInfo locationInfo)
            : this(ref locationInfo, MemberValidation(@operator, expr) ? @operator : null, expr)
        {
        }

        [ExcludeFromCodeCoverage]
        protected VtSquareRootOperator(ref LocationInfo locationInfo, VtOperator @operator, SqlExpr expr)
            : base(ref locationInfo, @operator, expr)
        {
        }

        /// <summary>
        /// Error-node constructor that passes the caller's flag on to the base.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected VtSquareRootOperator(ref LocationInfo locationInfo, bool isError)
            : base(ref locationInfo, isError)
        {
        }

        /// <summary>
        /// Error node built from raw token text; NodeFactory uses it.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal VtSquareRootOperator(Sequence<PlainAtom> text)
            : base(text)
        {
        }

        /// <summary>
        /// Error node at a location, always flagged as an error.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal VtSquareRootOperator(ref LocationInfo locationInfo)
            : base(ref locationInfo, true)
        {
        }

        [ExcludeFromCodeCoverage]
        protected VtSquareRootOperator(PlainAtom node)
            : base(node)
        {
        }

        [ExcludeFromCodeCoverage]
        protected override int AstType => VtConstants.SquareRootOperator;

        /// <summary>
        /// Children in source order: slot 0 is the operator token (as an atom) and slot 1 is the
        /// operand (as a compound). Any other index throws, which matches SlotCount of 2.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            if (index == 0)
            {
                return slot.Fill((Atom)Operator);
            }
            if (index == 1)
            {
                return slot.Fill((ICompound)Expr);
            }
            throw new ArgumentException("Index out of bounds");
        }

        [ExcludeFromCodeCoverage]
        protected override int SlotCount => 2;

        [ExcludeFromCodeCoverage]
        public static Factory<VtSquareRootOperator, Builder> Factory => factory ?? (factory = new NodeFactory());

        [ExcludeFromCodeCoverage]
        protected override VtUnaryOperatorBase CopyUnaryOperatorBase(SqlExpr expr, ICopyTrackerTokenSource trackerTokenSource)
        {
            return Copy(expr, trackerTokenSource);
        }

        /// <summary>
        /// A null expr keeps the current operand, and the operator token is always this node's own.
        /// The new node comes from VtEmit, not from a constructor.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public VtSquareRootOperator Copy(SqlExpr expr = null, ICopyTrackerTokenSource trackerTokenSource = null)
        {
            VtSquareRootOperator copy = VtEmit.Instance.CreateSquareRootOperator(Operator, expr ?? Expr);
            TrackCopy(copy, trackerTokenSource);
            return copy;
        }

        [ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx)
        {
            // Each member goes through the replacer context first, so replaced children end up in
            // the rebuilt node.
            return VtEmit.Instance.CreateSquareRootOperator(ctx.Apply<VtOperator>(Operator), ctx.Apply<SqlExpr>(Expr));
        }

        [ExcludeFromCodeCoverage]
        private class NodeFactory : Factory<VtSquareRootOperator, Builder>
        {
            protected override VtSquareRootOperator CreateErrorNode(ref LocationInfo location)
            {
                return new VtSquareRootOperator(ref location);
            }

            protected override VtSquareRootOperator CreateErrorNode(Sequence<PlainAtom> text)
            {
                return new VtSquareRootOperator(text);
            }

            public override Builder CreateBuilder(VtSquareRootOperator node)
            {
                return new Builder(node);
            }
        }

        /// <summary>
        /// The Export attribute lets composition find this class as a serializer delegate.
        /// </summary>
        [ExcludeFromCodeCoverage]
        [Export(typeof(ISerializerDelegate))]
        internal class Serializer : Compound.CompoundSerializer<VtSquareRootOperator>
        {
            public override long Key => uniqueKey;

            protected override void WriteChildren(VtSquareRootOperator node, SerializerContext ctx)
            {
                // CreateObject reads in this same order: operator first, then operand.
                ctx.Write<VtOperator>(node.Operator);
                ctx.Write<SqlExpr>(node.Expr);
            }

            protected override VtSquareRootOperator CreateObject(SerializerContext ctx)
            {
                // C# evaluates arguments left to right, so the two Read calls match the write
                // order. The unchecked constructor does not reject null values that are read back.
                return new VtSquareRootOperator((VtOperator)ctx.Read(), (SqlExpr)ctx.Read(), 0);
            }
        }

        [ExcludeFromCodeCoverage]
        public class Builder : CompoundBuilder<VtSquareRootOperator>
        {
            /// <summary>
            /// Only the operand is a builder member; the builder does not hold the operator token.
            /// </summary>
            private BaseBuilder.Member<SqlExpr> expr;

            public Builder(VtSquareRootOperator origin = null)
                : base(origin)
            {
                // Starting from a node seeds the operand, so an unchanged build reproduces that
                // node.
                if (origin is not null)
                {
                    expr.Value = origin.Expr;
                }
            }

            public override int TypeId => VtConstants.SquareRootOperator;

            public SqlExpr Expr
            {
                get => expr.Value;
                // Null is rejected when it is set, not later at build time.
                set => expr.SetValue(value ?? throw new ArgumentNullException("value", "Expr value can't be null."), this);
            }

            public TBuilder GetExprBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
                where TNode : SqlExpr
                where TBuilder : BaseBuilder, IAstBuilder<TNode>
            {
                return ((BaseBuilder.IBaseBuilder)this).GetBuilder<SqlExpr, TNode, TBuilder>(factory, ref expr);
            }

            public void SetExprBuilder<TNode>(IAstBuilder<TNode> builder)
                where TNode : SqlExpr
            {
                expr.SetBuilder((IAstBuilder<SqlExpr>)builder, this);
            }

            /// <summary>
            /// Proxy over the operand slot. The by-ref accessor makes writes through the proxy land
            /// in this builder's expr field.
            /// </summary>
            public MemberProxy<SqlExpr> GetExprSlot()
            {
                return BaseBuilder.CreateMemberProxy<Builder, SqlExpr>(
                    this,
                    new BaseBuilder.MemberAccessor<SqlExpr, Builder>(builder => ref builder.expr));
            }

            protected override VtSquareRootOperator BuildImpl()
            {
                // With an origin, the origin's operator token is kept and only the operand comes
                // from the builder.
                if (Origin is not null)
                {
                    return Origin.Copy(expr.GetValue(), CopyTrackerToken);
                }
                try
                {
                    // Without an origin, VtEmit receives only the operand and the builder's
                    // comments.
                    return VtEmit.Instance.SquareRootOperator(expr.GetValue(), Comments);
                }
                catch (ArgumentNullException exception)
                {
                    // A missing operand is raised as the framework's missing-member exception
                    // instead of the raw ArgumentNullException.
                    throw GetMissingMemberException(exception);
                }
            }
        }
    }
}
