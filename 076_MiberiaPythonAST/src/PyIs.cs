using System;
using System.Collections.Immutable;
using System.ComponentModel.Composition;

using Zenletia.Common.AST;
using Zenletia.Common.Tools;
using Zenletia.Common.Serialization;

namespace Miberia.Python.AST
{
	/// <summary>
	/// Identity-comparison node with three slots: Left, Operator and Right. Left and Right can be
	/// swapped through Copy or the Builder, but the Operator is always carried over from the
	/// existing node.
	/// </summary>
	public class PyIs : PyBinaryOperation
	{
		/// <summary>
		/// The node name.
		/// </summary>
		public const string NodeName = "Is";
		
		/// <summary>
		/// Gets Is member.
		/// </summary>
		public PyOperator Is { get { return Operator; } }
		
		/// <summary>
		/// Constructor for creating new nodes.
		/// </summary>
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		internal PyIs(PyExpr left, PyOperator @operator, PyExpr right)
			: this(MemberValidation(left, @operator, right) ? left : null, @operator, right, 0)
		{ }
		
		/// <summary>
		/// Member validation.
		/// </summary>
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		private static bool MemberValidation(PyExpr left, PyOperator @operator, PyExpr right)
		{
			// Null members are checked in slot order, so only the first null one is named. If Left
			// and Right are both null, the exception names "Left".
			string exceptionMessage = left == null ? "Left" : @operator == null ? "Operator" : right == null ? "Right" : null;
			if (exceptionMessage != null)
				throw new ArgumentNullException(exceptionMessage, "PyIs must not contain null members.");
		
			// Always true so the call can sit inside the ": this(...)" initializer, which lets
			// validation run before the base constructor is reached.
			return true;
		}
		
		/// <summary>
		/// Constructor for derived classes.
		/// </summary>
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected PyIs(PyExpr left, PyOperator @operator, PyExpr right, int __filler)
			: base(left, @operator, right, 0)
		{}
		
		/// <summary>
		/// Constructor for creating new error nodes.
		/// </summary>
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		internal PyIs(PyExpr left, PyOperator @operator, PyExpr right, ref LocationInfo locationInfo)
			: this(ref locationInfo, MemberValidation(left, @operator, right) ? left : null, @operator, right)
		{ }
		
		/// <summary>
		/// Constructor for error nodes.
		/// </summary>
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected PyIs(ref LocationInfo locationInfo, PyExpr left, PyOperator @operator, PyExpr right)
			: base(ref locationInfo, left, @operator, right)
		{ }
		
		/// <summary>
		/// Constructor for error nodes.
		/// </summary>
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected PyIs(ref LocationInfo locationInfo, bool isError)
			: base(ref locationInfo, isError)
		{}
		
		/// <summary>
		/// Constructor for derived classes.
		/// </summary>
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected internal PyIs(Sequence<PlainAtom> text)
			: base(text)
		{ }
		
		/// <summary>
		/// Constructor for creating new error nodes.
		/// </summary>
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected internal PyIs(ref LocationInfo locationInfo)
			: base(ref locationInfo, true)
		{}
		
		/// <summary>
		/// Constructor for derived classes.
		/// </summary>
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected PyIs(PlainAtom node)
			: base(node)
		{ }
		
		/// <summary>
		/// Implements <see cref="Zenletia.Common.AST.Compound.AstType"/>.
		/// </summary>
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected override int AstType { get { return PyConstants.Is; } }
		
		/// <summary>
		/// Implements <see cref="Zenletia.Common.AST.Compound.GetSlot"/>.
		/// </summary>
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected override int GetSlot(int index, ref Slot slot)
		{
			// The indexes must match SlotCount and the Serializer's write order: 0 is Left, 1 is
			// Operator, 2 is Right.
			switch (index)
			{
				case 0: return slot.Fill(Left); 
				case 1: return slot.Fill(Operator); 
				case 2: return slot.Fill(Right); 
			}
			// Any index outside 0 to 2 fails here instead of returning an empty slot.
			throw new ArgumentException("Index out of bounds");
		}
		
		/// <summary>
		/// Implements <see cref="Zenletia.Common.AST.Compound.SlotCount"/>.
		/// </summary>
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected override int SlotCount { get { return 3; } }
		
		/// <summary>
		/// The factory is created lazily on first access with no lock. Two threads racing here may
		/// each create a NodeFactory, and the last assignment is the one kept.
		/// </summary>
		private static NodeFactory factory;
		
		/// <summary>
		/// Provides access to the node factory.
		/// </summary>
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		public static new Factory<PyIs, Builder> Factory
		{
			get { return factory ?? (factory = new NodeFactory()); }
		}
		
		/// <summary>
		/// Node factory.
		/// </summary>
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		private class NodeFactory : Factory<PyIs, Builder>
		{
			/// <summary>
			/// Error nodes built from a location or from raw text skip MemberValidation, so their
			/// Left, Operator and Right may be null.
			/// </summary>
			protected override PyIs CreateErrorNode(ref LocationInfo location) { return new PyIs(ref location); }
			protected override PyIs CreateErrorNode(Sequence<PlainAtom> text) { return new PyIs(text); }
			public override Builder CreateBuilder(PyIs node) { return new Builder(node); }
		}

		/// <summary>
		/// Serializer.
		/// </summary>
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		[Export(typeof(ISerializerDelegate))]
		internal class Serializer : CompoundSerializer<PyIs>
		{
			/// <summary>
			/// This key identifies the node type in the stored tree format. Changing it breaks
			/// reading of trees that were already stored.
			/// </summary>
			public override long Key { get { return uniqueKey; } }
			
			/// <summary>
			/// Writes the members in slot order. CreateObject reads them back in the same order, so
			/// the two methods must change together.
			/// </summary>
			protected override void WriteChildren(PyIs node, SerializerContext ctx)
			{
				ctx.Write(node.Left);
				ctx.Write(node.Operator);
				ctx.Write(node.Right);
			}

			/// <summary>
			/// Uses the protected constructor that takes the filler argument, so a restored node is
			/// not checked for null members.
			/// </summary>
			protected override PyIs CreateObject(SerializerContext ctx)
			{
				var newNode = new PyIs(
					(PyExpr)ctx.Read(),
					(PyOperator)ctx.Read(),
					(PyExpr)ctx.Read(),
					0
				);
				return newNode;
			}
		}
		/// <summary>
		/// Must stay unique among all exported serializers, because Key is taken from this value.
		/// </summary>
		private const long uniqueKey = 636982704871297363;
		
		/// <summary>
		/// Implements <see cref="Zenletia.Common.AST.Compound.Copy"/>.
		/// </summary>
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected override PyBinaryOperation CopyBinaryOperation(PyExpr left, PyExpr right, ICopyTrackerTokenSource trackerTokenSource) => Copy(left, right, trackerTokenSource);
		/// <summary>
		/// A null left or right argument keeps the current member, so Copy cannot be used to clear
		/// a member. Operator is always taken from this node.
		/// </summary>
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		public PyIs Copy(
			PyExpr left = null, PyExpr right = null, ICopyTrackerTokenSource trackerTokenSource = null)
		{
			// Goes through PyEmit instead of calling a constructor directly, so the copy is
			// produced the same way as nodes created elsewhere.
			var copy = PyEmit.Instance.CreateIs(
				left ?? this.Left, this.Operator, right ?? this.Right);
			// Records the relationship between the copy and its source using the given token
			// source, which may be null.
			TrackCopy(copy, trackerTokenSource);
			return copy;
		}
		
		/// <summary>
		/// Applies the replacer to all three slots, including Operator, and builds a new node from
		/// the results.
		/// </summary>
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected override Compound Replace(ReplacerContext ctx) => PyEmit.Instance.CreateIs(
			ctx.Apply(this.Left),
			ctx.Apply(this.Operator),
			ctx.Apply(this.Right));
		
		/// <summary>
		/// Builder.
		/// </summary>
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		public class Builder : CompoundBuilder<PyIs>
		{
			/// <summary>
			/// Member buffers.
			/// </summary>
			private BaseBuilder.Member<PyExpr> left;
			/// <summary>
			/// Operator has no buffer here. Operator is never set through the Builder and is
			/// supplied when the node is built.
			/// </summary>
			private BaseBuilder.Member<PyExpr> right;
			
			/// <summary>
			/// With an origin, the builder starts from that node's members, and Build produces a
			/// copy of it.
			/// </summary>
			public Builder(PyIs origin = null)
				: base(origin)
			{
				if (origin != null)
				{
					this.left.Value = origin.Left;
					this.right.Value = origin.Right;
				}
			}
			
			/// <summary>
			/// Gets the expected type id.
			/// </summary>
			public override int TypeId { get { return PyConstants.Is; } }
			
			/// <summary>
			/// Gets or sets a Left value.
			/// </summary>
			public PyExpr Left
			{
				get { return this.left.Value; }
				// The setter rejects null, so a member can only be left unset, never explicitly
				// set to null.
				set { this.left.SetValue(value ?? throw new ArgumentNullException("value", "Left value can't be null."), this); }
			}
			
			/// <summary>
			/// Returns a builder for the Left value.
			/// </summary>
			/// <typeparam name="TNode">Node type.</typeparam>
			/// <typeparam name="TBuilder">Builder type.</typeparam>
			/// <param name="factory">The factory that matches TNode.</param>
			public TBuilder GetLeftBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
					where TNode : PyExpr
					where TBuilder : BaseBuilder, IAstBuilder<TNode>
				=> ((IBaseBuilder)this).GetBuilder(factory, ref this.left);
			
			/// <summary>
			/// Sets the node builder of the Left value.
			/// </summary>
			/// <typeparam name="TNode">Node type.</typeparam>
			/// <param name="builder">The builder.</param>
			public void SetLeftBuilder<TNode>(IAstBuilder<TNode> builder)
					where TNode : PyExpr
				=> this.left.SetBuilder(builder, this);
			
			/// <summary>
			/// Returns a member proxy to modify how Left member gets
			/// assigned on Build().
			/// </summary>
			public MemberProxy<PyExpr> GetLeftSlot() => CreateMemberProxy(this, m => ref m.left);
			
			/// <summary>
			/// Gets or sets a Right value.
			/// </summary>
			public PyExpr Right
			{
				get { return this.right.Value; }
				set { this.right.SetValue(value ?? throw new ArgumentNullException("value", "Right value can't be null."), this); }
			}
			
			/// <summary>
			/// Returns a builder for the Right value.
			/// </summary>
			/// <typeparam name="TNode">Node type.</typeparam>
			/// <typeparam name="TBuilder">Builder type.</typeparam>
			/// <param name="factory">The factory that matches TNode.</param>
			public TBuilder GetRightBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
					where TNode : PyExpr
					where TBuilder : BaseBuilder, IAstBuilder<TNode>
				=> ((IBaseBuilder)this).GetBuilder(factory, ref this.right);
			
			/// <summary>
			/// Sets the node builder of the Right value.
			/// </summary>
			/// <typeparam name="TNode">Node type.</typeparam>
			/// <param name="builder">The builder.</param>
			public void SetRightBuilder<TNode>(IAstBuilder<TNode> builder)
					where TNode : PyExpr
				=> this.right.SetBuilder(builder, this);
			
			/// <summary>
			/// Returns a member proxy to modify how Right member gets
			/// assigned on Build().
			/// </summary>
			public MemberProxy<PyExpr> GetRightSlot() => CreateMemberProxy(this, m => ref m.right);
			
			/// <summary>
			/// Implements <see cref="Zenletia.Common.AST.CompoundBuilder.BuildImpl"/>.
			/// </summary>
			[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
			protected override PyIs BuildImpl()
			{
				// With an origin, Build copies that node, which keeps its Operator. Members that
				// were not set then fall back to the origin through Copy's null handling.
				if (this.Origin != null)
					return this.Origin.Copy(
						left.GetValue(), right.GetValue(), this.CopyTrackerToken);
				// Without an origin, a member that was never set reaches PyEmit as null. The
				// resulting ArgumentNullException is rethrown as the builder's missing-member
				// exception.
				try
				{
					return PyEmit.Instance.Is(
						left.GetValue(), right.GetValue(), this.Comments);
				}
				catch (ArgumentNullException ex) { throw this.GetMissingMemberException(ex); }
			}
		}
	}
}
