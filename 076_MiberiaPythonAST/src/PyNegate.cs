/*
 * Represents a unary minus expression as an AST node with two children, an operator atom and an
 * operand expression, both held by the PyUnaryOperation base. Nodes are made by the validating
 * internal constructors, by PyEmit.Instance from Copy, Replace and the nested Builder, or by the
 * nested Serializer, which reads the children back in the order WriteChildren wrote them.
 * NodeFactory gives the generic Factory machinery its error nodes and builders. AstType, GetSlot
 * and SlotCount expose the node kind and its two children to code that walks trees generically.
 */
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using System;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;


namespace Miberia.Python.AST
{
    public class PyNegate : PyUnaryOperation
    {
        static NodeFactory factory;

        ///<summary> Factory capable of constructing <see cref="PyNegate"/> instances </summary>
        [ExcludeFromCodeCoverage]
        public static Factory<PyNegate, PyNegate.Builder> Factory
        {
            // The factory is created on first access and the same instance is returned afterwards.
            get { return factory ?? ( factory = new NodeFactory() ); }
        }

        [ExcludeFromCodeCoverage]
        private class NodeFactory: Factory<PyNegate, PyNegate.Builder>
        {
            /// <summary>
            /// An error node comes from either a location alone or the raw text atoms that failed
            /// to form this node.
            /// </summary>
            protected override PyNegate CreateErrorNode( ref LocationInfo location ) { return new PyNegate( ref location ); }

            protected override PyNegate CreateErrorNode( Sequence<PlainAtom> text )
            {
                return new PyNegate( text );
            }

            public override PyNegate.Builder CreateBuilder( PyNegate node )
            {
                return new PyNegate.Builder( node );
            }
        }

        public const string NodeName = "Negate";

        ///<summary> Constructor class </summary>
        [ExcludeFromCodeCoverage]
        internal PyNegate( PyOperator @operator, PyExpr expr )
            : this( MemberValidation( @operator, expr ) ? @operator : null, expr, __filler: default )
        {
        }

        #region Members

        /// <summary>
        /// Returned as the nested serializer's Key, so the stored form of this node is tied to this
        /// constant.
        /// </summary>
        private const long uniqueKey = 636634460793906263L;

        /// <summary>
        /// Another name for the inherited Operator, used for this node's minus sign.
        /// </summary>
        public PyOperator Minus { get { return Operator; } }

        #endregion

        #region Constructors/Factories

        /// <summary>
        /// Either throws or returns true, so the callers' conditional always passes the operator on
        /// unchanged; it only serves to run the check before the base constructor. Operator is
        /// checked first, so if both are null the exception names "Operator", and a null operand
        /// alone is reported under PyExpr.NodeName.
        /// </summary>
        [ExcludeFromCodeCoverage]
        private static bool MemberValidation( PyOperator @operator, PyExpr expr )
        {
            var nullMember 
                = @operator == null ? "Operator" 
                : expr == null ? PyExpr.NodeName
                : null;

            if( nullMember != null )
                throw new ArgumentNullException( nullMember, "PyNegate must not contain null members." );

            return true;
        }

        // filler paramenter for differentiate constructor overload
        [ExcludeFromCodeCoverage]
        protected PyNegate( PyOperator @operator, PyExpr expr, int __filler )
            : base( @operator, expr, 0 )
        {
        }

        #endregion

        #region AST Implementation

        /// <summary>
        /// Validating constructor that also records the source location, forwarding to the
        /// protected overload that takes the location first.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal PyNegate( PyOperator @operator, PyExpr expr, ref LocationInfo locationInfo )
            : this( ref locationInfo, MemberValidation( @operator, expr ) ? @operator : null, expr )
        {
        }

        [ExcludeFromCodeCoverage]
        protected PyNegate( ref LocationInfo locationInfo, PyOperator @operator, PyExpr expr )
            : base( ref locationInfo, @operator, expr )
        {
        }

        [ExcludeFromCodeCoverage]
        protected PyNegate( ref LocationInfo locationInfo, bool isError )
            : base( ref locationInfo, isError )
        {
        }

        [ExcludeFromCodeCoverage]
        protected internal PyNegate( Sequence<PlainAtom> text )
            : base( text )
        {
        }

        /// <summary>
        /// Passes isError as true, so a node built from a location alone is an error node;
        /// NodeFactory uses this for CreateErrorNode.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal PyNegate( ref LocationInfo locationInfo )
            : base( ref locationInfo, true )
        {
        }

        [ExcludeFromCodeCoverage]
        protected PyNegate( PlainAtom node )
            : base( node )
        {
        }

        [ExcludeFromCodeCoverage]
        protected override int AstType { get { return PyConstants.Negate; } }

        /// <summary>
        /// Index 0 is the operator and 1 the operand; this numbering must agree with SlotCount, and
        /// any other index throws ArgumentException.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override int GetSlot( int index, ref Slot slot )
        {
            if( index == 0 )
                return slot.Fill( Operator );
            else if( index == 1 )
                return slot.Fill( Expr );
            else
                throw new ArgumentException( "Index out of bounds" );
        }

        [ExcludeFromCodeCoverage]
        protected override int SlotCount { get { return 2; } }

        #endregion

        #region Copy/Replace

        /// <summary>
        /// Shallow copy a <see cref="PyNegate"/> instance
        /// </summary>
        ///
        [ExcludeFromCodeCoverage]
        protected override PyUnaryOperation CopyUnaryOperation( PyExpr expr, ICopyTrackerTokenSource trackerTokenSource )
            => Copy( expr, trackerTokenSource );

        /// <summary>
        /// Copy constructor.
        /// </summary>
        /// <param name="expr">Optional expr argument.</param>
        /// <param name="trackerTokenSource">Optional tracker token source</param>
        ///
        [ExcludeFromCodeCoverage]
        public PyNegate Copy( PyExpr expr = null, ICopyTrackerTokenSource trackerTokenSource = null )
        {
            // The operator always comes from this node, while the operand is replaced only when a
            // non-null expr is passed, so null means keep the current operand.
            var res = PyEmit.Instance.CreateNegate( Operator, expr ?? this.Expr );
            // The new node and the optional token source are handed to TrackCopy before returning.
            TrackCopy( res, trackerTokenSource );
            return res;
        }

        /// <summary>
        /// Builds a new node from the context's result for each child instead of changing this one.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override Compound Replace( ReplacerContext ctx )
            => PyEmit.Instance.CreateNegate( ctx.Apply( Operator ), ctx.Apply( Expr ) );

        #endregion

        #region Serialization

        [ExcludeFromCodeCoverage]
        [Export( typeof( ISerializerDelegate ) )]
        internal class Serializer: CompoundSerializer<PyNegate>
        {
            public override long Key { get { return uniqueKey; } }

            protected override void WriteChildren( PyNegate node, SerializerContext ctx )
            {
                // Operator is written first, then the operand; CreateObject reads them in the same
                // order, so both methods must change together.
                ctx.Write( node.Operator );
                ctx.Write(node.Expr);
            }

            protected override PyNegate CreateObject( SerializerContext ctx )
            {
                // Uses the filler constructor, which skips MemberValidation, so deserialized
                // children reach the base without the null check.
                var res = new PyNegate
                (
                    (PyOperator)ctx.Read(),
                    (PyExpr)ctx.Read(),
                    0
                );
                return res;
            }
        }

        #endregion

        #region Builder

        [ExcludeFromCodeCoverage]
        public new class Builder : CompoundBuilder<PyNegate>
        {
            public Builder( PyNegate origin = null )
                : base( origin )
            {
                // When editing an existing node the operand is preloaded from it; the builder
                // holds no operator, and the origin's one is kept through Copy.
                if( origin != null )
                {
                    expr.Value = origin.Expr;
                }
            }

            public override int TypeId => PyConstants.Negate;

            /// <summary>
            /// Holds the operand either as a plain value or as a nested builder attached by
            /// SetExprBuilder or GetExprBuilder.
            /// </summary>
            Member<PyExpr> expr;
            public PyExpr Expr
            {
                get { return expr.Value; }
                // Null is rejected here, so this setter cannot clear the operand.
                set { expr.SetValue( value ?? throw new ArgumentNullException("value",  "Expr value can't be null."), this ); }
            }

            public TBuilder GetExprBuilder<TNode, TBuilder>( IBuilderFactory<TNode, TBuilder> factory )
                where TNode: PyExpr
                where TBuilder: BaseBuilder, IAstBuilder<TNode>
            {
                return GetBuilder<PyExpr, TNode, TBuilder>( factory, ref expr );
            }

            public void SetExprBuilder<TNode>( IAstBuilder<TNode> builder ) where TNode: PyExpr
            {
                expr.SetBuilder( builder, this );
            }

            /// <summary>
            /// The static lambda returns a reference to the field, so the proxy reads and writes
            /// this builder's own member rather than a copy.
            /// </summary>
            public MemberProxy<PyExpr> GetExprSlot()
                => CreateMemberProxy<Builder, PyExpr>( this, static builder => ref builder.expr );

            protected override PyNegate BuildImpl()
            {
                // With an origin the result is a copy that keeps the origin's operator; this path
                // is outside the try, so its exceptions are not converted.
                if( Origin != null )
                    return Origin.Copy( expr.GetValue(), CopyTrackerToken );
                try
                {
                     // Without an origin no operator is passed; the node comes from
                     // PyEmit.Instance.Negate with the operand and the builder's comments, and an
                     // ArgumentNullException from it is rethrown as the exception from
                     // GetMissingMemberException.
                     return PyEmit.Instance.Negate( expr.GetValue(), Comments );
                }
                catch( ArgumentNullException e )
                {
                    throw GetMissingMemberException( e );
                }
            }
        }
        #endregion
    }
}
