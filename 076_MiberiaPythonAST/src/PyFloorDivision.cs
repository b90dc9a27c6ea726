using System;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;

using Zenletia.Common.AST;
using Zenletia.Common.Tools;
using Zenletia.Common.Serialization;

namespace Miberia.Python.AST
{
    #region Floor Division

    /// <summary>
    /// Floor-division node: Left, Operator and Right are its three children, and every normal
    /// constructor path rejects a null in any of them.
    /// </summary>
    public class PyFloorDivision : PyBinaryOperation
	{
		#region Constants

		/// <summary>
		/// The name of this node within the abstract syntax tree.
		/// </summary>
        public new const string NodeName = "FloorDivision";

		/// <summary>
		/// Singleton Factory for the PyFloorDivision.
		/// </summary>
		static NodeFactory factory = null;

		/// <summary>
		/// Identifies this node type's serializer. Data saved under this key can only be read back
		/// while this value and the child order in WriteChildren stay the same.
		/// </summary>
		private const long uniqueKey = 637145035734060978L;
		#endregion

		/// <summary>Gets the operator of this node.</summary>
		public PyOperator FDiv { get { return base.Operator; } }

		#region Constructors

		/// <summary>
		/// Creates a new instance of PyFloorDivision.
		/// </summary>
        /*x_semanticPropertyComment: PyExpr:
   Plain description: »left side of the division« and Ast Paths: »@/Left« */
		/*x_semanticPropertyComment: base:
   Plain description: »Division simbol« and Ast Paths: »@/Operator« */
		/*x_semanticPropertyComment: PyExpr:
   Plain description: »right side of the division« and Ast Paths: »@/Right« */
		[ExcludeFromCodeCoverage]
		internal PyFloorDivision(PyExpr left, PyOperator @operator, PyExpr right)
			: this(MemberValidation(left, @operator, right) ? left : null, @operator, right, 0)
        { /* Empty body */ }

		/// <summary>
		/// Ensures that the values set for each children are valid values.
		/// </summary>
		/// <exception cref="System.ArgumentNullException">
		/// If any of the parameter values is <c>null</c>.
		/// </exception>
		/*x_semanticPropertyComment: PyExpr:
   Plain description: »left side of the division« and Ast Paths: »@/Left« */
		/*x_semanticPropertyComment: base:
   Plain description: »Division simbol« and Ast Paths: »@/Operator« */
		/*x_semanticPropertyComment: PyExpr:
   Plain description: »right side of the division« and Ast Paths: »@/Right« */
        [ExcludeFromCodeCoverage]
        private static bool MemberValidation(PyExpr left, PyOperator @operator, PyExpr right)
		{
			// Children are checked in the order Left, Operator, Right, so when several are null
			// the exception names only the first of them.
			string nullParamName =
				left == null ? "Left" :
				@operator == null ? "Operator" :
				right == null ? "Right" : null;

			// Throwing here stops construction before the base constructor runs, so no half-built
			// node is ever created.
			if (nullParamName != null)
				throw new ArgumentNullException(nullParamName, "PyFloorDivision must not contain null members.");
			// Only reached when all three children are non-null. Callers use the result in a
			// ternary that then always passes the original left through.
			return true;
		}

		/*x_semanticPropertyComment: PyExpr:
   Plain description: »left side of the division« and Ast Paths: »@/Left« */
		/*x_semanticPropertyComment: base:
   Plain description: »Division simbol« and Ast Paths: »@/Operator« */
		/*x_semanticPropertyComment: PyExpr:
   Plain description: »right side of the division« and Ast Paths: »@/Right« */
		[ExcludeFromCodeCoverage]
        protected PyFloorDivision(PyExpr left, PyOperator @operator, PyExpr right, int __filler)
            : base(left, @operator, right, 0)
        { /* Empty body */ }

		/// <summary>
		/// Creates a new instance of PyFloorDivision.
		/// </summary>
		[ExcludeFromCodeCoverage]
        internal PyFloorDivision(PyExpr left, PyOperator @operator, PyExpr right, ref LocationInfo locationInfo)
            : this(ref locationInfo, MemberValidation(left, @operator, right) ? left : null, @operator, right)
		{ /* Empty body */ }

		/*x_semanticPropertyComment: PyExpr:
   Plain description: »left side of the division« and Ast Paths: »@/Left« */
		/*x_semanticPropertyComment: base:
   Plain description: »Division simbol« and Ast Paths: »@/Operator« */
		/*x_semanticPropertyComment: PyExpr:
   Plain description: »right side of the division« and Ast Paths: »@/Right« */
		[ExcludeFromCodeCoverage]
        protected PyFloorDivision(ref LocationInfo locationInfo, PyExpr left, PyOperator @operator, PyExpr right)
            : base(ref locationInfo, left, @operator, right)
		{ /* Empty body */ }

		/// <summary>
		/// Creates a new instance of PyFloorDivision at the given location.
		/// </summary>
		[ExcludeFromCodeCoverage]
        protected PyFloorDivision(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError) { }

		/// <summary>
		/// Error node made from raw text. It skips MemberValidation, so its children may be
		/// missing.
		/// </summary>
		[ExcludeFromCodeCoverage]
        protected internal PyFloorDivision(Sequence<PlainAtom> text) : base(text) { }

		/// <summary>
		/// Error node for a location: the base is called with isError set to true and no children.
		/// </summary>
		[ExcludeFromCodeCoverage]
        protected internal PyFloorDivision(ref LocationInfo locationInfo) : base(ref locationInfo, true) { }

		/// <summary>
		/// Creates a new instance of PyFloorDivision from a plain atom.
		/// </summary>
		/// <param name="node">
		/// Plain atom node.
		/// </param>
		[ExcludeFromCodeCoverage]
        protected PyFloorDivision(PlainAtom node) : base(node) { }

        #endregion

		/// <summary>Gets the ast type of the node.</summary>
        [ExcludeFromCodeCoverage]
        protected override int AstType { get { return PyConstants.FloorDivision; } }

		/// <summary>Returns the slot for a given index.</summary>
		/// <param name="index">Index of the slot to return.</param>
		/// <param name="slot">Slot object representing the memory address of the requested node.</param>
		/// <returns>An integer indicating the slot state.</returns>
		/*x_semanticPropertyComment: PyExpr:
   Plain description: »left side of the division« and Ast Paths: »@/Left« */
		/*x_semanticPropertyComment: base.Operator:
   Plain description: »Division simbol« and Ast Paths: »@/Operator« */
		/*x_semanticPropertyComment: PyExpr:
   Plain description: »right side of the division« and Ast Paths: »@/Right« */
        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
		{
			// The slot order here (Left, Operator, Right) must match SlotCount and the order the
			// serializer writes the children in.
			switch (index)
			{
                // Index 0 is the left operand.
                case 0: return slot.Fill(this.Left);
				// Index 1 is the operator.
				case 1: return slot.Fill(this.Operator);
				// Index 2 is the right operand.
				case 2: return slot.Fill(this.Right);
			}

			// Any index outside 0 to 2 is rejected. SlotCount is 3, so valid indexes are 0, 1 and
			// 2.
			throw new ArgumentException("Index out of bounds");
		}

		/// <summary>Gets the number of slots required to represent this particular node instance.</summary>
        [ExcludeFromCodeCoverage]
        protected override int SlotCount { get { return 3; } }

		/// <summary>Gets the singleton Factory for the PyFloorDivision type.</summary>
        [ExcludeFromCodeCoverage]
        public static Factory<PyFloorDivision, Builder> Factory
        {
            // The factory is created on first access and reused after that.
            get { return factory ?? (factory = new NodeFactory()); }
        }

        /*x_semanticPropertyComment: PyExpr:
   Plain description: »left side of the division« and Ast Paths: »@/Left« */
		/*x_semanticPropertyComment: PyExpr:
   Plain description: »right side of the division« and Ast Paths: »@/Right« */
		[ExcludeFromCodeCoverage]
		protected override PyBinaryOperation CopyBinaryOperation(PyExpr left, PyExpr right, ICopyTrackerTokenSource trackerTokenSource)
		{
			// Lets generic binary-operation code copy this node while keeping its concrete type.
			return this.Copy(left, right, trackerTokenSource);
		}

		/// <summary>
		/// Returns a deep copy of this node.
		/// </summary>
		/*x_semanticPropertyComment: PyExpr:
   Plain description: »left side of the division« and Ast Paths: »@/Left« */
		/*x_semanticPropertyComment: PyExpr:
   Plain description: »right side of the division« and Ast Paths: »@/Right« */
		[ExcludeFromCodeCoverage]
		public PyFloorDivision Copy(PyExpr left = null, PyExpr right = null, ICopyTrackerTokenSource trackerTokenSource = null)
		{
			// A null argument keeps the current child, so Copy cannot clear a child. The operator
			// is always taken from this node. For example, Copy(newLeft) keeps this.Operator and
			// this.Right.
			var result = PyEmit.Instance.CreateFloorDivision(left ?? this.Left, this.Operator, right ?? this.Right);
			// Records the link between this node and its copy, using the optional token source.
			this.TrackCopy(result, trackerTokenSource);
			// The result is a new node. This node is left unchanged.
			return result;
		}

		/// <summary>Replace implementation.</summary>
		/// <param name="ctx">Replacer context.</param>
		/// <returns>A compound node that represents the replaced node.</returns>
        [ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx) =>
			PyEmit.Instance.CreateFloorDivision(ctx.Apply(this.Left),ctx.Apply(this.Operator),ctx.Apply(this.Right));

		#region NodeFactory
		/// <summary>
		/// Supplies error nodes and builders for this type through the shared Factory property.
		/// </summary>
		[ExcludeFromCodeCoverage]
        private class NodeFactory : Factory<PyFloorDivision, Builder>
        {
            /// <summary>
            /// Error node for a location, with no children.
            /// </summary>
            protected override PyFloorDivision CreateErrorNode(ref LocationInfo location)
            {
                // Goes through the constructor that passes isError = true.
                return new PyFloorDivision(ref location);
            }
            /// <summary>
            /// Error node built from raw text.
            /// </summary>
            protected override PyFloorDivision CreateErrorNode(Sequence<PlainAtom> text)
            {
                // Goes through the text constructor, which does no child validation.
                return new PyFloorDivision(text);
            }
            #region Builder Factory Method
            /// <summary>
            /// The builder starts from the given node's children.
            /// </summary>
            public override Builder CreateBuilder(PyFloorDivision node)
            {
                // A null node gives an empty builder with no origin.
                return new Builder(node);
            }
            #endregion
        }
        #endregion

		#region Serialization Support
		#region Serializer
		/// <summary>
		/// PyFloorDivision serializer delegate.
		/// </summary>
		[ExcludeFromCodeCoverage]
        [Export(typeof(ISerializerDelegate))]
        internal class Serializer : CompoundSerializer<PyFloorDivision>
		{
			/// <summary>
			/// Overrides <see cref="Compound.CompoundSerializer{TCompound}.Key"/> property.
			/// </summary>
            public override long Key { get { return uniqueKey; } }

			/// <summary>
			/// Overrides <see cref="Compound.CompoundSerializer{TCompound}.WriteChildren"/> method.
			/// </summary>
            protected override void WriteChildren(PyFloorDivision node, SerializerContext ctx)
			{
				// The children are written in slot order. CreateObject must read them back in
				// exactly this order.
				ctx.Write(node.Left);
				// The operator is written between the two operands.
				ctx.Write(node.Operator);
				// The right operand is written last.
				ctx.Write(node.Right);
			}

			/// <summary>
			/// Overrides <see cref="Compound.CompoundSerializer{TCompound}.CreateObject"/> method.
			/// </summary>
            protected override PyFloorDivision CreateObject(SerializerContext ctx)
            {
                // C# evaluates arguments left to right, so the three reads match the write order:
                // Left, Operator, Right. The filler constructor skips MemberValidation.
                PyFloorDivision node = new PyFloorDivision((PyExpr)ctx.Read(), (PyOperator)ctx.Read(), (PyExpr)ctx.Read(),
                    0);
                // The node is returned as read, with no null check.
                return node;
            }
		}
		#endregion
		#endregion

		#region Builder
		/// <summary>
		/// Builder class for PyFloorDivision.
		/// </summary>
		[ExcludeFromCodeCoverage]
		public class Builder : CompoundBuilder<PyFloorDivision>
        {
            #region Members
            /// <summary>
            /// Left operand member. It stays unset until a value or builder is supplied.
            /// </summary>
            private Member<PyExpr> left;
            /// <summary>
            /// Right operand member. The operator is not stored in the builder.
            /// </summary>
            private Member<PyExpr> right;
            #endregion

			#region Constructors
			/// <summary>Creates a new Builder instance of PyFloorDivision.</summary>
			/// <param name="origin">Origin used to clone the builder, if <c>null</c> a new builder instance will be initialized.
			/// </param>
			public Builder(PyFloorDivision origin = null) : base(origin)
            {
                // With no origin, both members stay unset and BuildImpl will report them as
                // missing.
                if (origin != null)
                {
                    // Starts from the origin's current children.
                    left.Value = origin.Left;
                    // Copies the right operand as well. The operator comes from Origin at build
                    // time.
                    right.Value = origin.Right;
                }
            }
            #endregion

            /// <summary>Gets the node type identifier.</summary>
            public override int TypeId { get { return PyConstants.FloorDivision; } }

			#region Child Left
        	/// <summary>Left builder member.</summary>
        	public PyExpr Left
            {
                // Returns the stored value of the member.
                get { return left.Value; }
                set
                {
                    // Null is rejected here, so a child can only be left unset, never set to null.
                    left.SetValue(value ?? throw new ArgumentNullException("value", "Left value can't be null."), this);
                }
            }

            /// <summary>
            /// Gets the <c>Left</c> node builder.
            /// </summary>
        	/// <typeparam name="TNode">Type of the node.</typeparam>
        	/// <typeparam name="TBuilder">Type of the builder.</typeparam>
            /// <param name="factory">Builder factory.</param>
            /// <returns>Builder instance representing a AST node.</returns>
            public TBuilder GetLeftBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
				where TNode : PyExpr
				where TBuilder : BaseBuilder, IAstBuilder<TNode>
			{
				// Gets or creates a child builder bound to the left member.
				return GetBuilder(factory, ref left);
			}

			/// <summary>
			/// Sets <c>Left</c> node builder.
			/// </summary>
			/// <typeparam name="TNode">Type of the node.</typeparam>
			/// <param name="builder">Builder instance.</param>
			public void SetLeftBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : PyExpr
			{
				// Hands the left child over to a builder, which produces its value at build time.
				left.SetBuilder(builder, this);
			}

			/// <summary>
			/// Gets the <c>Left</c> slot.
			/// </summary>
			/// <returns>Node builder member isntance.</returns>
			public MemberProxy<PyExpr> GetLeftSlot()
			{
				// The proxy refers to the field by reference, so writes through it reach this
				// builder.
				return CreateMemberProxy(this, p => ref p.left);
			}
			#endregion
			#region Child Right
			/// <summary>Right builder member.</summary>
			public PyExpr Right
            {
                // Returns the stored value of the member.
                get { return right.Value; }
                set
                {
                    // Null is rejected just as for Left.
                    right.SetValue(value ?? throw new ArgumentNullException("value", "Right value can't be null."), this);
                }
            }

            /// <summary>
            /// Gets the <c>Right</c> node builder.
            /// </summary>
        	/// <typeparam name="TNode">Type of the node.</typeparam>
        	/// <typeparam name="TBuilder">Type of the builder.</typeparam>
            /// <param name="factory">Builder factory.</param>
            /// <returns>Builder instance representing a AST node.</returns>
            public TBuilder GetRightBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
				where TNode : PyExpr
				where TBuilder : BaseBuilder, IAstBuilder<TNode>
			{
				// Gets or creates a child builder bound to the right member.
				return GetBuilder(factory, ref right);
			}

			/// <summary>
			/// Sets <c>Right</c> node builder.
			/// </summary>
			/// <typeparam name="TNode">Type of the node.</typeparam>
			/// <param name="builder">Builder instance.</param>
			public void SetRightBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : PyExpr
			{
				// Hands the right child over to a builder, which produces its value at build time.
				right.SetBuilder(builder, this);
			}

			/// <summary>
			/// Gets the <c>Right</c> slot.
			/// </summary>
			/// <returns>Node builder member isntance.</returns>
			public MemberProxy<PyExpr> GetRightSlot()
			{
				// The proxy refers to the right field by reference.
				return CreateMemberProxy(this, p => ref p.right);
			}
			#endregion
			#region BuildImpl
			/// <summary>Implementation of builder pattern.</summary>
			/// <returns>New instance or updated origin.</returns>
            protected override PyFloorDivision BuildImpl()
            {
                // When editing an existing node, Copy keeps the origin's operator and tracks the
                // copy with this builder's token.
                if (Origin != null)
                    return Origin.Copy(left.GetValue(), right.GetValue(), CopyTrackerToken);

                // A new node is built without an operator argument, and any comments in the
                // builder are attached.
                try
                {
                    // A missing child surfaces as an ArgumentNullException from the emitter.
                    return PyEmit.Instance.FloorDivision(
                        left.GetValue(),right.GetValue(),
                        Comments);
                }
                catch (ArgumentNullException e)
                {
                    // The null-argument error is turned into the builder's missing-member error.
                    throw GetMissingMemberException(e);
                }
            }
			#endregion
		}
		#endregion
	}
    #endregion
}
