/*
 * Represents a prefix factorial expression: an operator token followed by an operand, built on the
 * shared unary-operator base that holds Operator and Expr. Validating internal constructors,
 * error-node constructors, a cached NodeFactory, a Builder and a Serializer all produce the node.
 * GetSlot, Replace and the Serializer all visit the operator before the operand. Copying through
 * the base class is redirected to the typed Copy here, which rebuilds the node via VtEmit.
 */
#pragma warning disable 1591
#pragma warning disable 0114
#pragma warning disable 0108

namespace Miberia.Vt.Sql.Ast
{
    using System;
    using System.Collections.Immutable;
    using System.ComponentModel.Composition;
    using System.Diagnostics.CodeAnalysis;
    using Zenletia.Common;
    using Zenletia.Common.AST;
    using Zenletia.Common.Serialization;
    using Zenletia.Common.Tools;
    using Miberia.AnsiSql.AST;

    public class VtFactorialPrefixOperator :
        VtUnaryOperatorBase
    {
        [ExcludeFromCodeCoverage]
        internal VtFactorialPrefixOperator(VtOperator @operator, SqlExpr expr)
            : this(MemberValidation(@operator, expr) ? 
            @operator : null, expr, 0)
        {
        }

        [ExcludeFromCodeCoverage]
        private static bool MemberValidation(VtOperator @operator, SqlExpr expr)
        {
            // If both arguments are null, only Operator is named, since it is checked first.
            string invalidMemberName = null;

            if (@operator == null) 
                invalidMemberName = "Operator";
            else if (expr == null) 
                invalidMemberName = "Expr";

            if (invalidMemberName != null)
                throw new ArgumentNullException(invalidMemberName, "VtFactorialPrefixOperator must not contain null members.");
            // Returning true lets the check run inside constructor initializers.
            return true;
        }
        /// <summary>
        /// The new modifier hides the base type's NodeName with this node's own name.
        /// </summary>
        public new const string NodeName = "FactorialPrefixOperator";
        /// <summary>
        /// Serves as the Serializer's Key for this node type.
        /// </summary>
        private const long uniqueKey = 639276723730727626L;
        /// <summary>
        /// Exposes the inherited Operator under another name; it is not a separate stored field.
        /// </summary>
        public VtOperator DOUBLEEXCLAMATION => Operator;

        /// <summary>
        /// Skips validation; both the Serializer and the validating overload end here.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected VtFactorialPrefixOperator(VtOperator @operator, SqlExpr expr, int __filler)
            : base(@operator, expr, 0)
        {
        }

        /// <summary>
        /// Validates like the first constructor, and also passes the source location to the base.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal VtFactorialPrefixOperator(VtOperator @operator, SqlExpr expr, ref LocationInfo locationInfo)
            : this(ref locationInfo, MemberValidation(@operator, expr) ? 
            @operator : null, expr)
        {
        }

        [ExcludeFromCodeCoverage]
        protected VtFactorialPrefixOperator(ref LocationInfo locationInfo, VtOperator @operator, SqlExpr expr) : base(ref locationInfo, @operator, expr)
        {
        }

        /// <summary>
        /// On the error-node path, members are left unset and the base is told whether the node is
        /// an error.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected VtFactorialPrefixOperator(ref LocationInfo locationInfo, bool isError) :
            base(ref locationInfo, isError)
        {
        }

        [ExcludeFromCodeCoverage]
        protected internal VtFactorialPrefixOperator(Sequence<PlainAtom> text)
            : base(text)
        {
        }

        /// <summary>
        /// NodeFactory uses this for a location-only error node, which is always flagged as an
        /// error.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal VtFactorialPrefixOperator(ref LocationInfo locationInfo)
            : base(ref locationInfo, true)
        {
        }

        [ExcludeFromCodeCoverage]
        protected VtFactorialPrefixOperator(PlainAtom node)
            : base(node)
        {
        }

        [ExcludeFromCodeCoverage]
        protected override int AstType => VtConstants.FactorialPrefixOperator;

        /// <summary>
        /// Index 0 is the operator and index 1 the operand, mirroring source order; out-of-range
        /// indices throw ArgumentException.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            switch (index)
            {
                case 0: return slot.Fill(this.Operator);
                case 1: return slot.Fill(this.Expr);
                default: throw new ArgumentException("Index out of bounds");
            }
        }

        [ExcludeFromCodeCoverage]
        protected override int SlotCount => 2;

        private static Factory<VtFactorialPrefixOperator, Builder> factory;
        /// <summary>
        /// Created on first access and cached; new hides the base type's Factory.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public static new Factory<VtFactorialPrefixOperator, Builder> Factory => factory ?? (factory = new NodeFactory());

        [ExcludeFromCodeCoverage]
        private class NodeFactory : Factory<VtFactorialPrefixOperator, Builder>
        {
            protected override VtFactorialPrefixOperator CreateErrorNode(ref LocationInfo location)
            {
                return new VtFactorialPrefixOperator(ref location);
            }

            protected override VtFactorialPrefixOperator CreateErrorNode(Sequence<PlainAtom> text)
            {
                return new VtFactorialPrefixOperator(text);
            }

            public override Builder CreateBuilder(VtFactorialPrefixOperator node)
            {
                return new Builder(node);
            }
        }

        /// <summary>
        /// Lets code that holds only the unary base copy this node and still get a
        /// VtFactorialPrefixOperator back.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override VtUnaryOperatorBase CopyUnaryOperatorBase(SqlExpr expr, ICopyTrackerTokenSource trackerTokenSource)
        {
            return this.Copy(expr, trackerTokenSource);
        }

        /// <summary>
        /// A null expr keeps the current operand, and the operator is always taken from this node.
        /// For instance, Copy(newExpr) returns a node with the same Operator and newExpr, which
        /// TrackCopy links to this one.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public VtFactorialPrefixOperator Copy(SqlExpr expr = null, ICopyTrackerTokenSource trackerTokenSource = null)
        {
            var newNode = VtEmit.Instance.CreateFactorialPrefixOperator(this.Operator, expr ?? this.Expr);
            this.TrackCopy(newNode, trackerTokenSource);
            return newNode;
        }

        [ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx)
        {
            // Each child goes through the replacer in slot order before a new node is emitted.
            return VtEmit.Instance.CreateFactorialPrefixOperator(ctx.Apply<VtOperator>(this.Operator), ctx.Apply<SqlExpr>(this.Expr));
        }

        [ExcludeFromCodeCoverage]
        [Export(typeof(ISerializerDelegate))]
        internal class Serializer :
            CompoundSerializer<VtFactorialPrefixOperator>
        {
            public override long Key => uniqueKey;

            /// <summary>
            /// Operator is written before Expr, and CreateObject reads them back in that same
            /// order.
            /// </summary>
            protected override void WriteChildren(VtFactorialPrefixOperator node, SerializerContext ctx)
            {
                ctx.Write<VtOperator>(node.Operator);
                ctx.Write<SqlExpr>(node.Expr);
            }

            protected override VtFactorialPrefixOperator CreateObject(SerializerContext ctx)
            {
                // Because this uses the __filler overload, the children read back are stored
                // without a null check.
                return new VtFactorialPrefixOperator((VtOperator)ctx.Read(), (SqlExpr)ctx.Read(), 0);
            }
        }

        [ExcludeFromCodeCoverage]
        public new class Builder : CompoundBuilder<VtFactorialPrefixOperator>
        {
            /// <summary>
            /// Only the operand is held here. BuildImpl takes the operator from the origin when
            /// copying; otherwise it gives VtEmit just the operand and comments.
            /// </summary>
            private BaseBuilder.Member<SqlExpr> expr;

            public Builder(VtFactorialPrefixOperator origin = null) : base(origin)
            {
                if (origin != null)
                {
                    this.expr.Value = origin.Expr;
                }
            }

            public override int TypeId => VtConstants.FactorialPrefixOperator;

            public SqlExpr Expr
            {
                get => this.expr.Value;
                // Assigning null throws immediately instead of failing later in BuildImpl.
                set => this.expr.SetValue(value ?? 
                    throw new ArgumentNullException(nameof(value), "Expr value can't be null."), this);
            }

            public TBuilder GetExprBuilder<TNode,TBuilder>(IBuilderFactory<TNode,TBuilder> factory) 
                where TNode : SqlExpr
                where TBuilder : BaseBuilder, IAstBuilder<TNode>
            {
                return this.GetBuilder<SqlExpr,TNode,TBuilder>(factory, ref this.expr);
            }

            public void SetExprBuilder<TNode>(IAstBuilder<TNode> builder) 
                where TNode : SqlExpr
            {
                this.expr.SetBuilder(builder, this);
            }

            public MemberProxy<SqlExpr> GetExprSlot()
            {
                // The ref accessor lets the proxy work on the builder's own expr member.
                return CreateMemberProxy(this, new MemberAccessor<SqlExpr, Builder>(builder => ref builder.expr));
            }

            protected override VtFactorialPrefixOperator BuildImpl()
            {
                // A builder made from an existing node builds by copying it, so the operator stays
                // the origin's.
                if (this.Origin != null)
                {
                    return this.Origin.Copy(this.expr.GetValue(), this.CopyTrackerToken);
                }

                try
                {
                    return VtEmit.Instance.FactorialPrefixOperator(this.expr.GetValue(), this.Comments);
                }
                catch (ArgumentNullException ane)
                {
                    // An ArgumentNullException from emission is turned into the builder's
                    // missing-member exception.
                    throw GetMissingMemberException(ane);
                }
            }
        }
    }
}
#pragma warning restore 0108
#pragma warning restore 0114
#pragma warning restore 1591
