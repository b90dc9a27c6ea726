/*
 * Models a binary comparison node with three children, left expression, operator and right
 * expression, and handles its creation, copying, replacement and serialization. Nodes come from
 * PyEmit, and Copy fills any omitted operand from the current node before recording the copy
 * through TrackCopy. The nested Serializer writes Left, Operator and Right and reads them back in
 * that same order. The nested Builder keeps only left and right as editable members, and
 * NodeFactory is created lazily to supply error nodes and builders.
 */
using System;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;

namespace Miberia.Python.AST
{
	public class PyGreaterThanOrEqual: PyBinaryOperation
	{
		public const string NodeName = "GreaterThanOrEqual";

		/// <summary>
		/// Hides a field of the same name in the base type; it stays null until Factory is first
		/// read.
		/// </summary>
		new
		private static NodeFactory factory;

		#region Members

		/// <summary>
		/// Reached only through Serializer.Key.
		/// </summary>
		private const long uniqueKey = 637145026303282721;

		/// <summary>
		/// Another name for the base Operator.
		/// </summary>
		public PyOperator GreaterOrEqual { get { return Operator; } }

		/// <summary>
		/// MemberValidation runs inside the this(...) argument list, so the null check happens
		/// before any base constructor. It either returns true or throws, so left is always passed
		/// on unchanged. The trailing 0 picks the protected overload rather than this one.
		/// </summary>
		[ExcludeFromCodeCoverage]
		internal PyGreaterThanOrEqual( PyExpr left, PyOperator @operator, PyExpr right )

			: this( MemberValidation( left, @operator, right ) ? left : null, @operator, right, 0 )
		{
		}

		[ExcludeFromCodeCoverage]
		private static bool MemberValidation( PyExpr left, PyOperator @operator, PyExpr right )
		{
			// The checks run in the order Left, Operator, Right, so if left and right are both
			// null the exception names "Left".
			string emptyMemberName =
				left == null ? "Left" :
				@operator == null ? "Operator" :
				right == null ? "Right" :
				null;

			if( emptyMemberName != null )
				throw new ArgumentNullException( emptyMemberName, "PyGreaterThanOrEqual must not contain null members." );

			return true;
		}

		/// <summary>
		/// The unused int only separates this signature from the validating one. It does no null
		/// check, and Serializer.CreateObject uses it, so deserialized children are not validated
		/// here.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected
		PyGreaterThanOrEqual( PyExpr left, PyOperator @operator, PyExpr right, int __filler )

			: base( left, @operator, right, 0 )
		{
		}

		/// <summary>
		/// Validates in the same way, then passes the location on to the ref-first overload.
		/// </summary>
		[ExcludeFromCodeCoverage]
		internal
		PyGreaterThanOrEqual( PyExpr left, PyOperator @operator, PyExpr right, ref LocationInfo locationInfo )

			: this( ref locationInfo, MemberValidation( left, @operator, right ) ? left : null, @operator, right )
		{
		}

		[ExcludeFromCodeCoverage]
		protected PyGreaterThanOrEqual( ref LocationInfo locationInfo, PyExpr left, PyOperator @operator, PyExpr right )
			: base( ref locationInfo, left, @operator, right )
		{
		}

		[ExcludeFromCodeCoverage]
		protected PyGreaterThanOrEqual( ref LocationInfo locationInfo, bool isError )
			: base( ref locationInfo, isError )
		{
		}

		/// <summary>
		/// Used by NodeFactory for error nodes built from text.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected internal PyGreaterThanOrEqual( Sequence<PlainAtom> text )
			: base( text )
		{
		}

		/// <summary>
		/// Always passes isError as true; NodeFactory uses it for location-based error nodes.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected internal PyGreaterThanOrEqual( ref LocationInfo locationInfo )
			: base( ref locationInfo, true )
		{
		}

		[ExcludeFromCodeCoverage]
		protected PyGreaterThanOrEqual( PlainAtom node )
			: base( node )
		{

		}

		#endregion
		[ExcludeFromCodeCoverage]
		protected override int AstType { get { return PyConstants.GreaterThanOrEqual; } }

		/// <summary>
		/// Index 0 is Left, 1 is Operator and 2 is Right, matching SlotCount. Any other index,
		/// including a negative one, throws.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected override int GetSlot( int index, ref Slot slot )
		{
			switch( index )
			{
				case 0: return slot.Fill( Left );
				case 1: return slot.Fill( Operator );
				case 2: return slot.Fill( Right );

				default:
					throw new ArgumentException( "Index out of bounds" );
			}
		}

		[ExcludeFromCodeCoverage]
		protected override int SlotCount { get { return 3; } }

		/// <summary>
		/// The NodeFactory is created on first read and cached in factory for later reads.
		/// </summary>
		[ExcludeFromCodeCoverage]
		public new static Factory<PyGreaterThanOrEqual, Builder> Factory { get { return factory ?? ( factory = new NodeFactory() ); } }

		[ExcludeFromCodeCoverage]
		protected override PyBinaryOperation CopyBinaryOperation( PyExpr left, PyExpr right, ICopyTrackerTokenSource trackerTokenSource ) { return Copy( left, right, trackerTokenSource ); }

		/// <summary>
		/// A null argument keeps the current operand. For example, Copy(right: x) gives Left, the
		/// same Operator, and x. The operator can never be swapped through this method.
		/// </summary>
		[ExcludeFromCodeCoverage]
		public PyGreaterThanOrEqual Copy( PyExpr left = null, PyExpr right = null, ICopyTrackerTokenSource trackerTokenSource = null )
		{
			PyGreaterThanOrEqual copy = PyEmit.Instance.CreateGreaterThanOrEqual( left ?? Left, Operator, right ?? Right );
			TrackCopy( copy, trackerTokenSource );
			return copy;
		}

		/// <summary>
		/// Unlike Copy, this passes the operator through ctx as well, so all three children can be
		/// replaced.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected override Compound Replace( ReplacerContext ctx )
			=> PyEmit.Instance.CreateGreaterThanOrEqual( ctx.Apply( Left ), ctx.Apply( Operator ), ctx.Apply( Right ) );

		[ExcludeFromCodeCoverage]
		private new class NodeFactory : Factory<PyGreaterThanOrEqual, Builder>
		{
			protected override PyGreaterThanOrEqual CreateErrorNode( ref LocationInfo location ) { return new PyGreaterThanOrEqual( ref location ); }

			protected override PyGreaterThanOrEqual CreateErrorNode( Sequence<PlainAtom> text ) { return new PyGreaterThanOrEqual( text ); }

			public override Builder CreateBuilder( PyGreaterThanOrEqual node )
			{
				return new Builder( node );
			}
		}

		[ExcludeFromCodeCoverage]
		[Export( typeof( ISerializerDelegate ) )]
		internal new class Serializer : CompoundSerializer<PyGreaterThanOrEqual>
		{
			public override long Key { get { return uniqueKey; } }

			/// <summary>
			/// CreateObject reads in this same order, so the two methods must change together.
			/// </summary>
			protected override void WriteChildren( PyGreaterThanOrEqual node, SerializerContext ctx )
			{
				ctx.Write( node.Left );
				ctx.Write( node.Operator );
				ctx.Write( node.Right );
			}

			protected override PyGreaterThanOrEqual CreateObject( SerializerContext ctx )
			{
				PyGreaterThanOrEqual node = new PyGreaterThanOrEqual
				(
					( PyExpr )ctx.Read(),
					( PyOperator )ctx.Read(),
					( PyExpr )ctx.Read(),
					0
				);
				return node;
			}
		}

		[ExcludeFromCodeCoverage]
		public class Builder : CompoundBuilder<PyGreaterThanOrEqual>
		{
			/// <summary>
			/// The builder has no operator member; BuildImpl gets the operator either from
			/// Origin.Copy or from PyEmit.
			/// </summary>
			Member<PyExpr> left;

			Member<PyExpr> right;

			/// <summary>
			/// A builder given an origin starts with that node's operands, so setting one side
			/// leaves the other as it was.
			/// </summary>
			public Builder( PyGreaterThanOrEqual origin = null ) : base( origin )
			{
				if( origin != null )
				{
					left.Value = origin.Left;
					right.Value = origin.Right;
				}
			}

			public override int TypeId { get { return PyConstants.GreaterThanOrEqual; } }

			#region Properties

			/// <exception cref="global::System.ArgumentNullException">The member is mandatory, but <paramref name="value"/> parameter is null.</exception>
			public PyExpr Left
			{
				get { return left.Value; }
				// A null is rejected when it is set, not later at build time.
				set { left.SetValue( value ?? throw new ArgumentNullException( "value", "Left value can't be null." ), this ); }
			}

			/// <inheritdoc/>
			public TBuilder GetLeftBuilder<TNode, TBuilder>( IBuilderFactory<TNode, TBuilder> factory ) where TBuilder : BaseBuilder, IAstBuilder<TNode> where TNode : PyExpr
				=> GetBuilder( factory, ref left );

			/// <inheritdoc/>
			public void SetLeftBuilder<TNode>( IAstBuilder<TNode> builder ) where TNode : PyExpr
				=> left.SetBuilder( builder, this );

			/// <inheritdoc/>
			public MemberProxy<PyExpr> GetLeftSlot() => CreateMemberProxy( this, static builder => ref builder.left );

			/// <exception cref="global::System.ArgumentNullException">The member is mandatory, but <paramref name="value"/> parameter is null.</exception>
			public PyExpr Right
			{
				get { return right.Value; }
				set { right.SetValue( value ?? throw new ArgumentNullException( "value", "Right value can't be null." ), this ); }
			}

			/// <inheritdoc/>
			public TBuilder GetRightBuilder<TNode, TBuilder>( IBuilderFactory<TNode, TBuilder> factory ) where TBuilder : BaseBuilder, IAstBuilder<TNode> where TNode : PyExpr
				=> GetBuilder( factory, ref right );

			/// <inheritdoc/>
			public void SetRightBuilder<TNode>( IAstBuilder<TNode> builder ) where TNode : PyExpr
				=> right.SetBuilder( builder, this );

			/// <inheritdoc/>
			public MemberProxy<PyExpr> GetRightSlot() => CreateMemberProxy( this, static builder => ref builder.right );
			#endregion

			protected override PyGreaterThanOrEqual BuildImpl()
			{
				// With an origin, the result is a tracked copy that keeps the origin's operator.
				if( Origin != null )
					return Origin.Copy( left.GetValue(), right.GetValue(), CopyTrackerToken );

				// Any ArgumentNullException from PyEmit, such as one for an unset member, is
				// rethrown as the builder's missing-member exception.
				try
				{
					return PyEmit.Instance.GreaterThanOrEqual( left.GetValue(), right.GetValue(), comments: Comments );
				}
				catch( ArgumentNullException e )
				{
					throw GetMissingMemberException( e );
				}
			}
		}
	}
}
