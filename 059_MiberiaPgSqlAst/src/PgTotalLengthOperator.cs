/*
 * Defines the syntax-tree node for a PostgreSQL unary operator as a PgUnaryExpr with two children,
 * the operator and the operand expression, both stored in the base class. Construction validates
 * both children, except on the path used by deserialization. NodeFactory makes error nodes, and
 * the nested Builder edits only the operand. Copies are made through PgEmit.Instance.
 * CopyUnaryExpr routes the base class's Copy here, so a caller holding a PgUnaryExpr still gets
 * this concrete type.
 */
using System.Diagnostics.CodeAnalysis;
using System.ComponentModel.Composition;
using Zenletia.Common.AST;

using ZenletiaToken = Zenletia.Common.Tools.ICopyTrackerTokenSource;

using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using AST = Miberia.AnsiSql.AST;
using Miberia.AnsiSql.AST;

namespace Miberia.Pg.Sql.Ast
{
    /// <summary>The TotalLength operator. e.g. @-@</summary>
    public class PgTotalLengthOperator : PgUnaryExpr
    {
        /// <summary>Marks the Node type as `PgTotalLengthOperator`</summary>
        public new const string NodeName = "TotalLengthOperator";

        /// <summary>
        /// Returned as Serializer.Key to tag this node type in serialized data.
        /// </summary>
        private const long uniqueKey = 639276723732004872L;
    
        /// <summary>The specification for this operator's symbol.</summary>
        public PgOperator TotalLength
        {
            // TotalLength is another name for the base Operator field, not a separate child.
            get { return Operator; }
        }
    
        [ExcludeFromCodeCoverage]
        internal PgTotalLengthOperator(PgOperator @operator, AST.SqlExpr expr)
            : this(MemberValidation(@operator, expr) ? @operator : null, expr, 0)
        {
        }
    
        [ExcludeFromCodeCoverage]
        private static bool MemberValidation(PgOperator @operator, AST.SqlExpr expr)
        {
            // Operator is checked before Expr, so when both are null the exception's ParamName is
            // "Operator".
            var memberName = @operator == null ? "Operator" :
                            expr == null ? "Expr" :
                            null;
            if (memberName != null)
                throw new System.ArgumentNullException(
                    memberName,
                    string.Format(
                        "PgTotalLengthOperator must not contain null members.")
                );
    
            return true;
        }
    
        /// <summary>
        /// Hands both children to PgUnaryExpr without checking them; the serializer's CreateObject
        /// relies on this overload.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected PgTotalLengthOperator (PgOperator @operator, AST.SqlExpr expr, int __filler)
            : base(@operator, expr, 0)
        {
        }
    
        /// <summary>
        /// Validates like the plain internal constructor and also records a source location,
        /// passing false as the error flag.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal PgTotalLengthOperator(PgOperator @operator, AST.SqlExpr expr, ref LocationInfo locationInfo)
            : this(ref locationInfo, MemberValidation(@operator, expr) ? @operator : null, expr)
        {}
    
        [ExcludeFromCodeCoverage]
        protected PgTotalLengthOperator(ref LocationInfo locationInfo, PgOperator @operator, AST.SqlExpr expr)
            : base(ref locationInfo, @operator, expr)
        {}
    
        /// <summary>
        /// Passes the caller's error flag through and sets neither child.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected PgTotalLengthOperator(ref LocationInfo locationInfo, bool isError)
            : base(ref locationInfo, isError)
        {}
    
        /// <summary>
        /// Builds a node from raw text with no children; NodeFactory uses it for error nodes.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal PgTotalLengthOperator(Sequence<PlainAtom> text)
            : base(text)
        {}
    
        /// <summary>
        /// Used by NodeFactory for location-only error nodes; it always passes true as the error
        /// flag.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal PgTotalLengthOperator(ref LocationInfo locationInfo)
            : base(ref locationInfo, true)
        {}
    
        [ExcludeFromCodeCoverage]
        protected PgTotalLengthOperator(PlainAtom node)
            : base(node)
        {}
    
        [ExcludeFromCodeCoverage]
        protected override int AstType { get { return PgConstants.TotalLengthOperator; } }
    
        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            // Index 0 is the operator and index 1 the operand, matching SlotCount of 2. Any other
            // index throws ArgumentException.
            switch (index)
            {
                case 0: return slot.Fill(Operator);
                case 1: return slot.Fill(Expr);
                default: throw new System.ArgumentException("Index out of bounds");
            }
        }
    
        [ExcludeFromCodeCoverage]
        protected override int SlotCount { get { return 2; } }
    
        /// <summary>
        /// Created on the first read of Factory and reused after that.
        /// </summary>
        private static NodeFactory factory = null;
    
        [ExcludeFromCodeCoverage]
        public static new Factory<PgTotalLengthOperator, PgTotalLengthOperator.Builder> Factory
        {
            get { return factory ?? (factory = new NodeFactory()); }
        }

        /// <summary>
        /// Supplies error nodes, which have neither child set, and builders seeded from an existing
        /// node.
        /// </summary>
        [ExcludeFromCodeCoverage]
        class NodeFactory : Factory<PgTotalLengthOperator, PgTotalLengthOperator.Builder>
        {
            protected override PgTotalLengthOperator CreateErrorNode(ref LocationInfo location)
            {
                return new PgTotalLengthOperator(ref location);
            }
    
            protected override PgTotalLengthOperator CreateErrorNode(Sequence<PlainAtom> text)
            {
                return new PgTotalLengthOperator(text);
            }
    
            public override PgTotalLengthOperator.Builder CreateBuilder(PgTotalLengthOperator node)
            {
                return new PgTotalLengthOperator.Builder(node);
            }
        }

        [ExcludeFromCodeCoverage]
        protected override PgUnaryExpr CopyUnaryExpr(AST.SqlExpr expr, ZenletiaToken trackerTokenSource)
        {
            // Lets PgUnaryExpr.Copy, which only knows the base type, produce a
            // PgTotalLengthOperator.
            return Copy(expr, trackerTokenSource);
        }
    
        /// <summary>
        /// Creates a copy of this instance, replacing the given nodes as specified.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public new PgTotalLengthOperator Copy(AST.SqlExpr expr = null, ZenletiaToken trackerTokenSource = null)
        {
            // The operator is always kept, and a null expr keeps the current operand. The new
            // modifier hides the base Copy so direct callers get the concrete return type.
            var newNode = PgEmit.Instance.CreateTotalLengthOperator(Operator, expr ?? Expr);
            // Links the new node to this one through the optional token source.
            TrackCopy(newNode, trackerTokenSource);
            return newNode;
        }
    
        /// <summary>
        /// Exported through MEF as a serializer delegate.
        /// </summary>
        [ExcludeFromCodeCoverage]
        [Export(typeof(ISerializerDelegate))]
        internal class Serializer :
                Compound.CompoundSerializer<PgTotalLengthOperator>
        {
            public override long Key { get { return PgTotalLengthOperator.uniqueKey; } }
    
            protected override void WriteChildren(PgTotalLengthOperator node, SerializerContext ctx)
            {
                // CreateObject reads the two children back in this same order.
                ctx.Write(node.Operator);
                ctx.Write(node.Expr);
            }
    
            protected override PgTotalLengthOperator CreateObject(SerializerContext ctx)
            {
                // Uses the filler overload, so null children read from the stream are not rejected
                // here.
                return new PgTotalLengthOperator((PgOperator)ctx.Read(), (AST.SqlExpr)ctx.Read(), 0);
            }
        }
    
        [ExcludeFromCodeCoverage]
        protected override Compound Replace(Zenletia.Common.Tools.ReplacerContext ctx)
        {
            // Both children, the operator included, pass through the replacer context, so a
            // replacement may swap the operator as well as the operand.
            return PgEmit.Instance.CreateTotalLengthOperator(
                ctx.Apply<PgOperator>(Operator),
                ctx.Apply<AST.SqlExpr>(Expr)
            );
        }
    
    
        /// <summary>
        /// A helper class for building `PgTotalLengthOperator` Nodes.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public new class Builder : CompoundBuilder<PgTotalLengthOperator>
        {
            /// <summary>
            /// Only the operand can be edited. The operator is taken from the origin through Copy,
            /// and it is not passed at all when building without an origin.
            /// </summary>
            private Member<AST.SqlExpr> expr;
    
            public Builder(PgTotalLengthOperator origin = null)
                : base(origin)
            {
                // With an origin, the operand starts as the origin's, so a build with no edits
                // reproduces it.
                if (origin != null)
                {
                    expr.Value = origin.Expr;
                }
            }
    
            public override int TypeId { get { return PgConstants.TotalLengthOperator; } }
    
            /// <summary>
            /// Gets or sets the 'Expr' child.
            /// </summary>
            public new AST.SqlExpr Expr
            {
                get { return expr.Value; }
                // Null is rejected at assignment time rather than at build time.
                set { expr.SetValue(value ?? throw new System.ArgumentNullException(nameof(value), "Expr value can't be null."), this); }
            }
    
            /// <summary>
            /// Retrieves a new builder of nodes derived from `SqlExpr` for the 'Expr' child.
            /// </summary>
            /// <typeparam name="TNode">`SqlExpr`, or one of its derived nodes.</typeparam>
            /// <typeparam name="TBuilder">The corresponding builder for the given node type.</typeparam>
            /// <param name="factory">The factory used to create the corresponding builder.</param>
            public TBuilder GetExprBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
                where TNode : AST.SqlExpr
                where TBuilder : BaseBuilder, IAstBuilder<TNode>
            {
                return GetBuilder(factory, ref expr);
            }
    
            /// <summary>
            /// Gives a builder for `SqlExpr` to be used on the for the 'Expr' child. Setting the value to `null` unsets the builder.
            /// </summary>
            /// <typeparam name="TNode">`SqlExpr`, or one of its derived nodes.</typeparam>
            /// <param name="builder">The builder to use.</param>
            public void SetExprBuilder<TNode>(IAstBuilder<TNode> builder)
                where TNode : AST.SqlExpr
            {
                expr.SetBuilder(builder, this);
            }
    
            /// <summary>
            /// Gets access to the 'Expr' child.
            /// </summary>
            public MemberProxy<AST.SqlExpr> GetExprSlot()
            {
                // The proxy reaches the expr field by reference, so changes made through it act on
                // this builder's own member.
                return CreateMemberProxy(this, @this => ref @this.expr);
            }
    
            protected override PgTotalLengthOperator BuildImpl()
            {
                if (Origin != null)
                {
                    // Copy keeps the origin's operator and replaces only the operand.
                    return Origin.Copy(
                        expr.GetValue(),
                        CopyTrackerToken);
    
                }
                else
                {
                    try
                    {
                        // An ArgumentNullException from this call is rethrown as the exception
                        // that GetMissingMemberException builds from it.
                        return PgEmit.Instance.TotalLengthOperator(
                            expr.GetValue(),
                            Comments);
                    }
                    catch (System.ArgumentNullException ex)
                    {
                        throw GetMissingMemberException(ex);
                    }
                }
            }
        }
    }
}
