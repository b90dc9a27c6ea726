/*
 * Represents a logical not expression as an AST node with an operator atom and an operand
 * expression, both held by the PyUnaryOperation base, and is laid out the same way as PyNegate.
 * Validating internal constructors check both children, while the nested Serializer rebuilds nodes
 * through the unvalidated filler constructor. Copy, Replace and the Builder create nodes through
 * PyEmit.Instance, and NodeFactory supplies error nodes and builders to the generic Factory.
 * AstType, GetSlot and SlotCount describe the node kind and its two children to code that walks
 * trees generically.
 */
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using System;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;


namespace Miberia.Python.AST
{
    public class PyNot : PyUnaryOperation
    {
        static NodeFactory factory;

        ///<summary> Factory capable of constructing <see cref="PyNot"/> instances </summary>
        [ExcludeFromCodeCoverage]
        public static Factory<PyNot, PyNot.Builder> Factory
        {
            // Lazily created on first access and then reused.
            get { return factory ?? ( factory = new NodeFactory() ); }
        }

        [ExcludeFromCodeCoverage]
        private class NodeFactory: Factory<PyNot, PyNot.Builder>
        {
            /// <summary>
            /// Error nodes are built from a location alone or from the raw text atoms.
            /// </summary>
            protected override PyNot CreateErrorNode( ref LocationInfo location ) { return new PyNot( ref location ); }

            protected override PyNot CreateErrorNode( Sequence<PlainAtom> text )
            {
                return new PyNot( text );
            }

            public override PyNot.Builder CreateBuilder( PyNot node )
            {
                return new PyNot.Builder( node );
            }
        }

        public const string NodeName = "Not";

        ///<summary> Constructor class </summary>
        [ExcludeFromCodeCoverage]
        internal PyNot( PyOperator @operator, PyExpr expr )
            : this( MemberValidation( @operator, expr ) ? @operator : null, expr, __filler: default )
        {
        }

        #region Members

        /// <summary>
        /// Serves as the nested serializer's Key, binding the stored form of this node to this
        /// value.
        /// </summary>
        private const long uniqueKey = 636981993591775708L;

        /// <summary>
        /// Another name for the inherited Operator, used for the not keyword.
        /// </summary>
        public PyOperator Not { get { return Operator; } }

        #endregion

        #region Constructors/Factories

        /// <summary>
        /// Throws on the first null member or returns true, so the conditional in the calling
        /// constructors never substitutes null. When both are null the operator is reported, named
        /// "Operator"; a null operand alone is reported under PyExpr.NodeName.
        /// </summary>
        [ExcludeFromCodeCoverage]
        private static bool MemberValidation( PyOperator @operator, PyExpr expr )
        {
            var nullMember 
                = @operator == null ? "Operator" 
                : expr == null ? PyExpr.NodeName
                : null;

            if( nullMember != null )
                throw new ArgumentNullException( nullMember, "PyNot must not contain null members." );

            return true;
        }

        // filler paramenter for differentiate constructor overload
        [ExcludeFromCodeCoverage]
        protected PyNot( PyOperator @operator, PyExpr expr, int __filler )
            : base( @operator, expr, 0 )
        {
        }

        #endregion

        #region AST Implementation

        /// <summary>
        /// Runs MemberValidation and then hands the location and children to the protected overload
        /// that takes the location first.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal PyNot( PyOperator @operator, PyExpr expr, ref LocationInfo locationInfo )
            : this( ref locationInfo, MemberValidation( @operator, expr ) ? @operator : null, expr )
        {
        }

        [ExcludeFromCodeCoverage]
        protected PyNot( ref LocationInfo locationInfo, PyOperator @operator, PyExpr expr )
            : base( ref locationInfo, @operator, expr )
        {
        }

        [ExcludeFromCodeCoverage]
        protected PyNot( ref LocationInfo locationInfo, bool isError )
            : base( ref locationInfo, isError )
        {
        }

        [ExcludeFromCodeCoverage]
        protected internal PyNot( Sequence<PlainAtom> text )
            : base( text )
        {
        }

        /// <summary>
        /// Sets isError to true, which makes a location-only node an error node; NodeFactory relies
        /// on this.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal PyNot( ref LocationInfo locationInfo )
            : base( ref locationInfo, true )
        {
        }

        [ExcludeFromCodeCoverage]
        protected PyNot( PlainAtom node )
            : base( node )
        {
        }

        [ExcludeFromCodeCoverage]
        protected override int AstType { get { return PyConstants.Not; } }

        [ExcludeFromCodeCoverage]
        protected override int GetSlot( int index, ref Slot slot )
        {
            // Slot 0 is the operator and slot 1 the operand, matching SlotCount of 2; other
            // indexes throw ArgumentException.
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
        /// Shallow copy a <see cref="PyNot"/> instance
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
        public PyNot Copy( PyExpr expr = null, ICopyTrackerTokenSource trackerTokenSource = null )
        {
            // Keeps this node's operator and swaps in expr only when it is not null, so passing
            // null keeps the current operand.
            var res = PyEmit.Instance.CreateNot( Operator, expr ?? this.Expr );
            // TrackCopy receives the new node together with the optional token source.
            TrackCopy( res, trackerTokenSource );
            return res;
        }

        /// <summary>
        /// Produces a fresh node from the context's result for each child rather than changing this
        /// one.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override Compound Replace( ReplacerContext ctx )
            => PyEmit.Instance.CreateNot( ctx.Apply( Operator ), ctx.Apply( Expr ) );

        #endregion

        #region Serialization

        [ExcludeFromCodeCoverage]
        [Export( typeof( ISerializerDelegate ) )]
        internal class Serializer: CompoundSerializer<PyNot>
        {
            public override long Key { get { return uniqueKey; } }

            protected override void WriteChildren( PyNot node, SerializerContext ctx )
            {
                // The write order, operator then operand, must match the read order in
                // CreateObject.
                ctx.Write( node.Operator );
                ctx.Write(node.Expr);
            }

            protected override PyNot CreateObject( SerializerContext ctx )
            {
                // The filler constructor used here bypasses MemberValidation, so deserialized
                // children are not checked for null.
                var res = new PyNot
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
        public new class Builder : CompoundBuilder<PyNot>
        {
            public Builder( PyNot origin = null )
                : base( origin )
            {
                // Editing an existing node preloads its operand; the operator is not held here and
                // is kept from the origin through Copy.
                if( origin != null )
                {
                    expr.Value = origin.Expr;
                }
            }

            public override int TypeId => PyConstants.Not;

            /// <summary>
            /// Stores the operand as a value or as a nested builder attached by SetExprBuilder or
            /// GetExprBuilder.
            /// </summary>
            Member<PyExpr> expr;
            public PyExpr Expr
            {
                get { return expr.Value; }
                // A null value throws, so this setter cannot clear the operand.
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
            /// Returning a reference to the field lets the proxy act on this builder's own member
            /// instead of a copy.
            /// </summary>
            public MemberProxy<PyExpr> GetExprSlot()
                => CreateMemberProxy<Builder, PyExpr>( this, static builder => ref builder.expr );

            protected override PyNot BuildImpl()
            {
                // An origin leads to a copy that keeps its operator; this call is outside the try,
                // so its exceptions pass through unconverted.
                if( Origin != null )
                    return Origin.Copy( expr.GetValue(), CopyTrackerToken );
                try
                {
                     // With no origin, PyEmit.Instance.Not gets only the operand and comments, and
                     // an ArgumentNullException from it is rethrown as the exception from
                     // GetMissingMemberException.
                     return PyEmit.Instance.Not( expr.GetValue(), Comments );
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
