/*
 * Models a binary membership node made of a left expression, an operator and a right expression,
 * with construction, copying, replacement and serialization. The internal constructors reject any
 * null child, but the protected overload with the filler int, which the Serializer uses, skips
 * that check. Copy reuses the current operator along with any operand that is not supplied. The
 * Builder either copies from its origin node or asks PyEmit for a new node, turning a
 * null-argument failure into a missing-member exception.
 */
using System;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;

namespace Miberia.Python.AST
{
	public class PyIn: PyBinaryOperation
	{
		public const string NodeName = "In";

		/// <summary>
		/// Hides the base field of the same name and is filled lazily by Factory.
		/// </summary>
		new
		private static NodeFactory factory;

		#region Members

		/// <summary>
		/// Only the nested Serializer reads this, through Key.
		/// </summary>
		private const long uniqueKey = 636982784741674511;

		/// <summary>
		/// Another name for the base Operator.
		/// </summary>
		public PyOperator In { get { return Operator; } }

		/// <summary>
		/// The validation call sits in the argument list, so a null child throws before any base
		/// constructor runs. The 0 argument routes the call to the non-validating overload.
		/// </summary>
		[ExcludeFromCodeCoverage]
		internal PyIn( PyExpr left, PyOperator @operator, PyExpr right )

			: this( MemberValidation( left, @operator, right ) ? left : null, @operator, right, 0 )
		{
		}

		[ExcludeFromCodeCoverage]
		private static bool MemberValidation( PyExpr left, PyOperator @operator, PyExpr right )
		{
			// Left is checked first, then Operator, then Right, so only the first null child is
			// reported.
			string emptyMemberName =
				left == null ? "Left" :
				@operator == null ? "Operator" :
				right == null ? "Right" :
				null;

			if( emptyMemberName != null )
				throw new ArgumentNullException( emptyMemberName, "PyIn must not contain null members." );

			return true;
		}

		/// <summary>
		/// The filler parameter only separates this overload from the validating one.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected
		PyIn( PyExpr left, PyOperator @operator, PyExpr right, int __filler )

			: base( left, @operator, right, 0 )
		{
		}

		/// <summary>
		/// Validates the children, then forwards them together with the location.
		/// </summary>
		[ExcludeFromCodeCoverage]
		internal
		PyIn( PyExpr left, PyOperator @operator, PyExpr right, ref LocationInfo locationInfo )

			: this( ref locationInfo, MemberValidation( left, @operator, right ) ? left : null, @operator, right )
		{
		}

		[ExcludeFromCodeCoverage]
		protected PyIn( ref LocationInfo locationInfo, PyExpr left, PyOperator @operator, PyExpr right )
			: base( ref locationInfo, left, @operator, right )
		{
		}

		[ExcludeFromCodeCoverage]
		protected PyIn( ref LocationInfo locationInfo, bool isError )
			: base( ref locationInfo, isError )
		{
		}

		[ExcludeFromCodeCoverage]
		protected internal PyIn( Sequence<PlainAtom> text )
			: base( text )
		{
		}

		/// <summary>
		/// Always creates an error node; NodeFactory calls this for a location.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected internal PyIn( ref LocationInfo locationInfo )
			: base( ref locationInfo, true )
		{
		}

		[ExcludeFromCodeCoverage]
		protected PyIn( PlainAtom node )
			: base( node )
		{

		}

		#endregion
		[ExcludeFromCodeCoverage]
		protected override int AstType { get { return PyConstants.In; } }

		/// <summary>
		/// Slots 0, 1 and 2 are Left, Operator and Right; any other index throws ArgumentException.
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
		/// The NodeFactory is built on first access and the cached instance is reused afterwards.
		/// </summary>
		[ExcludeFromCodeCoverage]
		public new static Factory<PyIn, Builder> Factory { get { return factory ?? ( factory = new NodeFactory() ); } }

		[ExcludeFromCodeCoverage]
		protected override PyBinaryOperation CopyBinaryOperation( PyExpr left, PyExpr right, ICopyTrackerTokenSource trackerTokenSource ) { return Copy( left, right, trackerTokenSource ); }

		/// <summary>
		/// A null left or right falls back to this node's own operand; Copy() with no arguments
		/// duplicates the node and records it with TrackCopy.
		/// </summary>
		[ExcludeFromCodeCoverage]
		public PyIn Copy( PyExpr left = null, PyExpr right = null, ICopyTrackerTokenSource trackerTokenSource = null )
		{
			PyIn copy = PyEmit.Instance.CreateIn( left ?? Left, Operator, right ?? Right );
			TrackCopy( copy, trackerTokenSource );
			return copy;
		}

		/// <summary>
		/// Every child, including the operator, goes through ctx.Apply before a new node is
		/// created.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected override Compound Replace( ReplacerContext ctx )
			=> PyEmit.Instance.CreateIn( ctx.Apply( Left ), ctx.Apply( Operator ), ctx.Apply( Right ) );

		[ExcludeFromCodeCoverage]
		private new class NodeFactory : Factory<PyIn, Builder>
		{
			protected override PyIn CreateErrorNode( ref LocationInfo location ) { return new PyIn( ref location ); }

			protected override PyIn CreateErrorNode( Sequence<PlainAtom> text ) { return new PyIn( text ); }

			public override Builder CreateBuilder( PyIn node )
			{
				return new Builder( node );
			}
		}

		[ExcludeFromCodeCoverage]
		[Export( typeof( ISerializerDelegate ) )]
		internal new class Serializer : CompoundSerializer<PyIn>
		{
			public override long Key { get { return uniqueKey; } }

			/// <summary>
			/// The write order must match the read order in CreateObject.
			/// </summary>
			protected override void WriteChildren( PyIn node, SerializerContext ctx )
			{
				ctx.Write( node.Left );
				ctx.Write( node.Operator );
				ctx.Write( node.Right );
			}

			/// <summary>
			/// This uses the filler constructor, so the children read here are not null-checked by
			/// MemberValidation.
			/// </summary>
			protected override PyIn CreateObject( SerializerContext ctx )
			{
				PyIn node = new PyIn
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
		public class Builder : CompoundBuilder<PyIn>
		{
			/// <summary>
			/// Only the operands are editable; the builder holds no operator.
			/// </summary>
			Member<PyExpr> left;

			Member<PyExpr> right;

			/// <summary>
			/// Starting from an origin preloads both operands from it.
			/// </summary>
			public Builder( PyIn origin = null ) : base( origin )
			{
				if( origin != null )
				{
					left.Value = origin.Left;
					right.Value = origin.Right;
				}
			}

			public override int TypeId { get { return PyConstants.In; } }

			#region Properties

			/// <exception cref="global::System.ArgumentNullException">The member is mandatory, but <paramref name="value"/> parameter is null.</exception>
			public PyExpr Left
			{
				get { return left.Value; }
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

			/// <summary>
			/// The origin path copies the node, keeping its operator and passing CopyTrackerToken.
			/// Otherwise PyEmit builds a new node with Comments, and an ArgumentNullException
			/// becomes a missing-member error.
			/// </summary>
			protected override PyIn BuildImpl()
			{
				if( Origin != null )
					return Origin.Copy( left.GetValue(), right.GetValue(), CopyTrackerToken );

				try
				{
					return PyEmit.Instance.In( left.GetValue(), right.GetValue(), comments: Comments );
				}
				catch( ArgumentNullException e )
				{
					throw GetMissingMemberException( e );
				}
			}
		}
	}
}
