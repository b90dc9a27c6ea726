namespace Miberia.Python.AST
{
    using System;
    using System.Collections.Immutable;
    using System.ComponentModel.Composition;
    using System.Diagnostics.CodeAnalysis;
    using System.Linq;
    using Zenletia.Common.AST;
    using Zenletia.Common.Serialization;
    using Zenletia.Common.Tools;
    using Zenletia.Common.Visitor;


    /// <summary>
    /// left: x|y
    /// </summary>
    public class PyDistinct : PyBinaryOperation
    {
        /// <summary>
        /// Node name: "Distinct"
        /// </summary>
        public const string NodeName = "Distinct";

        /// <summary>
        /// Error nodes from this factory hold only a location or raw text, with no Left, Operator
        /// or Right.
        /// </summary>
        class NodeFactory : Factory<PyDistinct, Builder>
        {
            protected override PyDistinct CreateErrorNode(ref LocationInfo location)
            {
                return new PyDistinct(ref location);
            }

            protected override PyDistinct CreateErrorNode(Sequence<PlainAtom> text)
            {
                return new PyDistinct(text);
            }

            public override Builder CreateBuilder(PyDistinct node)
            {
                return new Builder(node);
            }
        }

        static Factory<PyDistinct, Builder> factory = null;
        /// <summary>
        /// The constant is used as Serializer.Key. It must be unique across serializers and must
        /// not change once data exists.
        /// </summary>
        private const long uniqueKey = 636625024530349243;

        /// <summary>
        /// This is an alias for the inherited Operator under the node's own name.
        /// </summary>
        public PyOperator Distinct => Operator;

        /// <summary>
        /// If this constructor throws exceptions, please use builder interface and set this fields.
        /// &gt; __Left__: In PyDistinct, this property must not be empty.
        /// &gt; __Operator__: In PyDistinct, this property must not be empty.
        /// &gt; __Right__: In PyDistinct, this property must not be empty.
        /// </summary>
        /// <exception cref="ArgumentNullException">please use builder interface if you get ArgumentNullException</exception>
        [ExcludeFromCodeCoverage]
        internal PyDistinct(
            PyExpr left,
            PyOperator @operator,
            PyExpr right) :
            this((MemberValidation(left, @operator, right)? left: null),
           @operator,
            right,
           0)
        { }

        /// <summary>
        /// Returns true or throws. The bool result allows the check to sit inside the constructor
        /// initializer, before chaining to the base.
        /// </summary>
        [ExcludeFromCodeCoverage]
        private static bool MemberValidation(
            PyExpr left,
            PyOperator @operator,
            PyExpr right)
        {
            // Checks run in member order, so only the first null member is reported; for example,
            // with Operator and Right both null the exception names "Operator".
            var msg = null == left ? "Left" : null == @operator ? "Operator" : null == right ? "Right" : null;
            if (null != msg)
                throw new ArgumentNullException(msg, "PyDistinct must not contain null members.");
            return true;
        }

        /// <summary>
        /// The unused int only separates this signature from the validating three-argument
        /// constructor, and this path skips the null check.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected PyDistinct(
            PyExpr left,
            PyOperator @operator,
            PyExpr right,
            int /* Dummy parameter to get unique signature */ __filler)
            : base(left, @operator, right, 0)
        { }

        /// <summary>
        /// This applies the same validation as the three-argument form and also stores a source
        /// location.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal PyDistinct(
            PyExpr left,
            PyOperator @operator,
            PyExpr right,
            ref LocationInfo locationInfo)
            : this(
                  ref locationInfo, (MemberValidation(left, @operator, right) ? left : null),
                  @operator,
                  right)
        { }

        [ExcludeFromCodeCoverage]
        protected PyDistinct(
            ref LocationInfo locationInfo,
            PyExpr left,
            PyOperator @operator,
            PyExpr right)
            : base(ref locationInfo, left, @operator, right)
        { }

        [ExcludeFromCodeCoverage]
        protected PyDistinct(
            ref LocationInfo locationInfo,
            bool isError)
            : base(ref locationInfo, isError)
        { }
        
		/// <summary>
        /// Error recovery constructor. Used by ast error algorithm.
        /// </summary>
        /// <param name="text">Text atoms</param>
        [ExcludeFromCodeCoverage]
        protected internal PyDistinct(Sequence<PlainAtom> text): base(text) 
		{
			
		}

		/// <summary>
		/// Error recovery constructor.
		/// </summary>
		[ExcludeFromCodeCoverage]
        protected internal PyDistinct(ref LocationInfo locationInfo): base(ref locationInfo, true)
        {

        }

        
        /// <summary>
        /// For internal shape-invalid node creation.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected PyDistinct(PlainAtom node) : base(node) { }

        [ExcludeFromCodeCoverage]
        protected override int AstType => 
				PyConstants.Distinct;
		

        /// <summary>
        /// Left: LHS [`PyExpr`](.#PyExpr) non nullable: direct member
        /// Operator: Operator [`PyOperator`](.#PyOperator) non nullable: direct member
        /// Right: RHS [`PyExpr`](.#PyExpr) non nullable: direct member
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            // Indexes 0, 1 and 2 map to Left, Operator, Right, and SlotCount must stay equal to
            // the number of cases.
            switch (index)
            {
                case 0: return slot.Fill(Left);
										case 1: return slot.Fill(Operator);
										case 2: return slot.Fill(Right);
                default: throw new ArgumentException("Index out of bounds");
            }
        }

        /// <summary>
        /// This must equal the number of cases handled in GetSlot.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override int SlotCount => 3;

        /// <summary>
        /// The factory is built lazily on first access. Racing first calls may each create one, and
        /// the last write is kept.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public static Factory<PyDistinct, Builder> Factory =>
            factory ?? (factory = new NodeFactory());

        /// <summary>
        /// This lets the base type copy any binary operation with new operands while keeping the
        /// PyDistinct type.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override PyBinaryOperation CopyBinaryOperation(
            PyExpr left,
            PyExpr right,
            ICopyTrackerTokenSource trackerTokenSource)
            => Copy(left, right, trackerTokenSource);

        [ExcludeFromCodeCoverage]
        public PyDistinct Copy(
            PyExpr left = null,
            PyExpr right = null,
            ICopyTrackerTokenSource trackerTokenSource = null)
        {
            // Only Left and Right can be replaced; Operator is always kept from this node. A null
            // argument keeps the existing child rather than clearing it.
            var node = PyEmit.Instance.CreateDistinct(
                left ?? this.Left, this.Operator, right ?? this.Right);
            TrackCopy(node, trackerTokenSource);
            return node;
        }

        /// <summary>
        /// All three children, Operator included, pass through the replacer context. The result is
        /// a new node created through PyEmit.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override Compound Replace(
            ReplacerContext ctx)
            => PyEmit.Instance.CreateDistinct(
                          ctx.Apply<PyExpr>(this.Left),
                                                  ctx.Apply<PyOperator>(this.Operator),
                                                  ctx.Apply<PyExpr>(this.Right));
        
        /// <summary>
        /// Node serializer.
        /// </summary>
        [ExcludeFromCodeCoverage]
        [Export(typeof(ISerializerDelegate))]
        internal class Serializer : CompoundSerializer<PyDistinct>
        {
            /// <summary>
            /// The key tags this node type in serialized data. Altering it leaves previously saved
            /// PyDistinct data unreadable as this type.
            /// </summary>
            public override long Key => uniqueKey;
            
            protected override void WriteChildren(
                PyDistinct node,
                SerializerContext ctx)
            {
                // Write order is Left, Operator, Right. CreateObject depends on this order, so any
                // change must be made in both methods.
                ctx.Write(node.Left);
                                ctx.Write(node.Operator);
                                ctx.Write(node.Right);
            }

            protected override PyDistinct CreateObject(
                SerializerContext ctx)
            {
                // Reads must mirror WriteChildren's order exactly, as the stream holds no member
                // names. The trailing 0 selects the constructor that bypasses MemberValidation.
                var node = new PyDistinct(
                                        (PyExpr)ctx.Read(),
                                        (PyOperator)ctx.Read(),
                                        (PyExpr)ctx.Read(), 0);
                                return node;
            }
        }
        
        /// <summary>
        /// PyDistinct builder.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public class Builder : CompoundBuilder<PyDistinct>
        {
			/// <summary>
        	/// Create this nodes string. This is equivalent to grammar `Distinct`.
        	/// Please call Build() method to create this node.<br/>
        	/// The following code can be used to build this object:<br/>
			///
        	/// code:
			/// 
			/// 	var node = new PyDistinct.Builder() 		// Create builder
			/// 	{
			/// 		Left = x,										// Set Left LHS, PyExpr, non nullable
			/// 		Right = x,										// Set Right RHS, PyExpr, non nullable
			/// 	}
			/// 	.Build();												// Build PyDistinct
			/// </summary>
            public Builder(
                PyDistinct origin = null): base(origin)
            {
                                // Only Left and Right are seeded from the origin. The Operator is
                                // not held by the builder and is reused from the origin when
                                // building.
                                if (null != origin)
								{
																			left.Value = origin.Left;
																			right.Value = origin.Right;
				}
            }

			public override int TypeId => PyConstants.Distinct;
						#region Left Property and Util Methods
            Member<PyExpr> left;

            public PyExpr Left
            {
                get { return left.Value; }
                set 
				{
					// Null is rejected at assignment, so an unset member can only come from never
					// assigning it, which is reported by Build.
					left.SetValue(value ?? throw new ArgumentNullException("value", "Left value can't be null."), this);
				}
            }

            /// <summary>
            /// Get member `Left` builder, the node will be created if it doesn't exist.
            /// Link:
            /// [`PyExpr`](.#PyExpr)
            /// </summary>
            /// <typeparam name="TNode">Member type</typeparam>
            /// <typeparam name="TBuilder">Builder of member type TNode </typeparam>
            public TBuilder GetLeftBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode : PyExpr where TBuilder : BaseBuilder, IAstBuilder<TNode>
				 => ((IBaseBuilder)this).GetBuilder<PyExpr, TNode, TBuilder>(factory, ref left);

			/// <summary>
            /// Set member `Left` builder.
            /// </summary>
            public void SetLeftBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : PyExpr
				 => left.SetBuilder((IAstBuilder<PyExpr>) builder, this);

			/// <summary>
			/// Creates indirect Left access, e.g. `PyDistinct.Left`.
			/// The result proxy falls into unspecified value exception, if the destination storage was not initialized.
			/// </summary>
			public MemberProxy<PyExpr> GetLeftSlot()
				 => CreateMemberProxy(this, m => ref m.left);
				        #endregion

                        #region Right Property and Util Methods
            Member<PyExpr> right;

            public PyExpr Right
            {
                get { return right.Value; }
                set 
				{
					// Same rule as Left: null is refused at assignment.
					right.SetValue(value ?? throw new ArgumentNullException("value", "Right value can't be null."), this);
				}
            }

            /// <summary>
            /// Get member `Right` builder, the node will be created if it doesn't exist.
            /// Link:
            /// [`PyExpr`](.#PyExpr)
            /// </summary>
            /// <typeparam name="TNode">Member type</typeparam>
            /// <typeparam name="TBuilder">Builder of member type TNode </typeparam>
            public TBuilder GetRightBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode : PyExpr where TBuilder : BaseBuilder, IAstBuilder<TNode>
				 => ((IBaseBuilder)this).GetBuilder<PyExpr, TNode, TBuilder>(factory, ref right);

			/// <summary>
            /// Set member `Right` builder.
            /// </summary>
            public void SetRightBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : PyExpr
				 => right.SetBuilder((IAstBuilder<PyExpr>) builder, this);

			/// <summary>
			/// Creates indirect Right access, e.g. `PyDistinct.Right`.
			/// The result proxy falls into unspecified value exception, if the destination storage was not initialized.
			/// </summary>
			public MemberProxy<PyExpr> GetRightSlot()
				 => CreateMemberProxy(this, m => ref m.right);
				        #endregion
            
            protected override PyDistinct BuildImpl()
            {
				// A builder made from an existing node goes through Copy, keeping the origin's
				// Operator and tracking the copy. Comments are only used when building a fresh
				// node.
				if (null != this.Origin)
                    return Origin.Copy(
                              left: left.GetValue(),
                                                right: right.GetValue(), 
												trackerTokenSource: this.CopyTrackerToken);
                else
				try
				{
					// A missing Left or Right surfaces as ArgumentNullException here. It is
					// rethrown as the builder's missing-member exception so the unset field is
					// named.
					return PyEmit.Instance.Distinct(
										left.GetValue(),
																	            right.GetValue(),
																	            Comments);
				}
				catch (ArgumentNullException e)
				{
					throw GetMissingMemberException(e);
				}
            }
        }
    }
}
