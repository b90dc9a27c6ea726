/*
 * Represents the JavaScript comma expression as a binary operation whose operator is a plain
 * JSOperator, also exposed as Comma. It follows the same layout as the assignment node: validating
 * internal constructors, three slots in Left, Operator, Right order, a lazily created factory,
 * copy and replace through JSEmit.Instance, and a serializer that writes and reads the children in
 * matching order. Unlike assignment, the operator cannot change: Copy reuses this node's operator,
 * and the Builder tracks only Left and Right.
 */
using Zenletia.Common.AST;
using Zenletia.Common.Tools;
using System;
using Zenletia.Common.Serialization;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;

namespace Zenletia.JavaScript.AST
{
	public class JSCommaExpr : JSBinaryOperation
	{
		public const string NodeName = "CommaExpr";
		private const long uniqueKey = 635931956084009958L;

		public JSOperator Comma { get { return this.Operator; } }

		public override Precedence Precedence { get { return Precedence.MultipleEvaluation; } }

		#region Constructors
		/// <summary>
		/// Validation runs in the constructor initializer and throws before the base stores
		/// anything. On success, left passes through unchanged to the filler constructor.
		/// </summary>
		[ExcludeFromCodeCoverage]
		internal JSCommaExpr (JSExpr left, JSOperator @operator, JSExpr right)
			: this(MemberValidation(left, @operator, right) ? left : null, @operator, right, 0) {}

		[ExcludeFromCodeCoverage]
		static private bool MemberValidation(JSExpr left, JSOperator @operator, JSExpr right)
		{
			// Names only the first null, checked Left, then Operator, then Right; with all three
			// null, the parameter name is "Left".
			string parameter = left == null ? "Left" : @operator == null ? "Operator" : right == null ? "Right" : null;
			if(parameter != null) throw new System.ArgumentNullException(parameter, "JSCommaExpr must not contain null members.");
			return true;
		}

		/// <summary>
		/// Has no null check; the serializer's CreateObject builds nodes through this overload.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected JSCommaExpr (JSExpr left, JSOperator @operator, JSExpr right, int __filler) : base (left, @operator, right, 0) {}
		[ExcludeFromCodeCoverage]
		internal JSCommaExpr ( JSExpr left, JSOperator @operator, JSExpr right, ref LocationInfo locationInfo ) : this (ref locationInfo, MemberValidation(left, @operator, right) ? left : null, @operator, right) {}
		[ExcludeFromCodeCoverage]
		protected JSCommaExpr ( ref LocationInfo locationInfo, JSExpr left, JSOperator @operator, JSExpr right ) : base ( ref locationInfo, left, @operator, right ) {}
		[ExcludeFromCodeCoverage]
		protected JSCommaExpr ( ref LocationInfo locationInfo, bool isError ) :  base ( ref locationInfo, isError ) {}
		[ExcludeFromCodeCoverage]
		protected internal JSCommaExpr ( Sequence<PlainAtom> text ) : base ( text ) {}
		/// <summary>
		/// Error-node constructor used by NodeFactory for a location; it passes isError true to the
		/// base.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected internal JSCommaExpr ( ref LocationInfo locationInfo ) : base ( ref locationInfo, true ) {}
		[ExcludeFromCodeCoverage]
		protected JSCommaExpr (PlainAtom node) : base (node) {}
		#endregion

		#region AST related overrides
		[ExcludeFromCodeCoverage]
		protected override int AstType { get { return JSConstants.CommaExpr; } }

		/// <summary>
		/// Index 0 is Left, 1 is Operator and 2 is Right, and anything else throws
		/// ArgumentException, so this switch and SlotCount of 3 must change together.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected override int GetSlot(int index, ref Slot slot)
		{
			switch(index)
			{
				case 0: return slot.Fill (Left);
				case 1: return slot.Fill (Operator);
        		case 2: return slot.Fill (Right);
				default: throw new ArgumentException("Index out of bounds");
			}
		}

		[ExcludeFromCodeCoverage]
    	protected override int SlotCount { get { return 3; } }
		#endregion
		
		#region Factory related overrides

        #region NodeFactory implementation
		[ExcludeFromCodeCoverage]
    	private class NodeFactory : Factory<JSCommaExpr, Builder>
		{
			protected override JSCommaExpr CreateErrorNode(ref LocationInfo location)
			{
				return new JSCommaExpr(ref location);
			}

			protected override JSCommaExpr CreateErrorNode(Sequence<PlainAtom> text)
			{
				return new JSCommaExpr(text);
			}

			public override Builder CreateBuilder(JSCommaExpr node)
			{
				return new Builder (node);
			}
		}
		#endregion

		static NodeFactory factory;
		[ExcludeFromCodeCoverage]
		public new static Factory<JSCommaExpr, Builder> Factory
		{
			// The factory is created on first access and reused after that.
			get { return factory ?? (factory = new NodeFactory ()); }
		}
		#endregion
		
		#region Copying

    	/// <summary>
    	/// Both base copy hooks route to the typed Copy below, so copying through either base type
    	/// yields a JSCommaExpr.
    	/// </summary>
    	[ExcludeFromCodeCoverage]
    	protected override JSBinaryOperation CopyBinaryOperation(JSExpr left, JSExpr right, ICopyTrackerTokenSource trackerTokenSource) => Copy(left, right, trackerTokenSource);
    	
    	[ExcludeFromCodeCoverage]
		protected override JSBinaryOperation<JSOperator> CopyBinaryOperationʾ1(JSExpr left, JSExpr right, ICopyTrackerTokenSource trackerTokenSource) => Copy(left, right, trackerTokenSource);

		[ExcludeFromCodeCoverage]
		public JSCommaExpr Copy(JSExpr left = null, JSExpr right = null, ICopyTrackerTokenSource trackerTokenSource = null)
		{
			// A null left or right keeps this node's child, and the operator is always this node's
			// own. The node from CreateCommaExpr goes through TrackCopy with the optional token
			// source before it is returned.
			var opNode = JSEmit.Instance.CreateCommaExpr(
				left ?? this.Left,
				this.Operator,
				right ?? this.Right);

			this.TrackCopy(opNode, trackerTokenSource);
			return opNode;
		}
		#endregion

		#region Replacement

		[ExcludeFromCodeCoverage]
		protected override Compound Replace(ReplacerContext ctx){ 
			// Each child passes through ctx.Apply in Left, Operator, Right order, and the results
			// form the replacement node.
			return JSEmit.Instance.CreateCommaExpr (
				ctx.Apply(this.Left),
				ctx.Apply(this.Operator),
				ctx.Apply(this.Right)
			);
		}
		#endregion
		

		#region Serialization Support
		[ExcludeFromCodeCoverage]
		[Export(typeof(ISerializerDelegate))]
		internal class Serializer : CompoundSerializer<JSCommaExpr>
		{
			public override long Key { get { return uniqueKey; } }

			protected override void WriteChildren(JSCommaExpr node, SerializerContext ctx)
			{
				ctx.Write (node.Left);
				ctx.Write (node.Operator);
				ctx.Write (node.Right);
         	}

			/// <summary>
			/// Reads the children in the order WriteChildren wrote them and casts each one; a child
			/// of the wrong type in the stream fails with InvalidCastException.
			/// </summary>
			protected override JSCommaExpr CreateObject(SerializerContext ctx)
			{
				JSCommaExpr node = new JSCommaExpr((JSExpr)ctx.Read (), (JSOperator)ctx.Read (), (JSExpr)ctx.Read (), 0);
				return node;
			}
		}
		#endregion

		#region Builder

		[ExcludeFromCodeCoverage]
		public new class Builder : CompoundBuilder<JSCommaExpr>
		{
			/// <summary>
			/// Only the two operands are tracked; this builder has no operator member.
			/// </summary>
			Member<JSExpr> left;
			Member<JSExpr> right;

			public Builder(JSCommaExpr origin = null) : base(origin)
			{
				if (origin != null)
				{
					left.Value = origin.Left;
					right.Value = origin.Right;
            	}	
			}

			public override int TypeId
			{
				get { return JSConstants.CommaExpr; }
			}

			public JSExpr Left {
                 get { return left.Value; }
                 set { left.SetValue( value ?? throw new ArgumentNullException ("value", "Left value can't be null."), this); }
			}

			public TBuilder GetLeftBuilder<TNode,TBuilder> (IBuilderFactory<TNode,TBuilder> factory) where TNode:JSExpr where TBuilder:BaseBuilder, IAstBuilder<TNode>
			{
                 return GetBuilder<JSExpr, TNode, TBuilder> (factory, ref left);
			}

			public void SetLeftBuilder<TNode> (IAstBuilder<TNode> builder) where TNode : JSExpr
			{
                 left.SetBuilder(builder, this);
			}

			/// <summary>
			/// The lambda returns the left field by ref, so writes through the proxy change this
			/// builder's member.
			/// </summary>
			public MemberProxy<JSExpr> GetLeftSlot () => CreateMemberProxy<Builder, JSExpr> (this, builder => ref builder.left);

			public JSExpr Right {
                 get { return right.Value; }
                 set { right.SetValue( value ?? throw new ArgumentNullException ("value", "Right value can't be null."), this); }
			}

			public TBuilder GetRightBuilder<TNode,TBuilder> (IBuilderFactory<TNode,TBuilder> factory) where TNode:JSExpr where TBuilder:BaseBuilder, IAstBuilder<TNode>
			{
                 return GetBuilder<JSExpr, TNode, TBuilder> (factory, ref right);
			}

			public void SetRightBuilder<TNode> (IAstBuilder<TNode> builder) where TNode : JSExpr
			{
                 right.SetBuilder(builder, this);
			}

			public MemberProxy<JSExpr> GetRightSlot () => CreateMemberProxy<Builder, JSExpr> (this, builder => ref builder.right);

			protected override JSCommaExpr BuildImpl()
			{
				// With an origin, the node is built by Origin.Copy with the current operands and
				// CopyTrackerToken, and a null operand falls back to the origin's own.
				if (Origin != null)
					return Origin.Copy(left.GetValue(), right.GetValue(), CopyTrackerToken);
				try
				{
					// A new node comes from JSEmit.Instance.CommaExpr with the builder's Comments.
					// Any ArgumentNullException it raises becomes the builder's missing-member
					// exception.
					return JSEmit.Instance.CommaExpr(left.GetValue(), right.GetValue(), Comments);
				}
				catch (ArgumentNullException e)
				{
					throw GetMissingMemberException(e);
                }
			}
		}
		#endregion
	}
}
