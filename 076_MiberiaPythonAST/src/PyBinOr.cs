namespace Miberia.Python.AST
{
    using System;
    using System.Collections.Immutable;
    using System.ComponentModel.Composition;
    using System.Diagnostics.CodeAnalysis;
    using Zenletia.Common.AST;
    using Zenletia.Common.Serialization;
    using Zenletia.Common.Tools;
    using Zenletia.Common.Visitor;


    /// <summary>
    /// target: x | y
    /// </summary>
    public class PyBinOr : PyBinaryOperation
    {
        /// <summary>
        /// Node name: "BinOr"
        /// </summary>
        public const string NodeName = "BinOr";

        /// <summary>
        /// Error nodes built here carry only a location or raw text and hold no Left, Operator or
        /// Right.
        /// </summary>
        class NodeFactory : Factory<PyBinOr, Builder>
        {
            protected override PyBinOr CreateErrorNode(ref LocationInfo location)
            {
                return new PyBinOr(ref location);
            }

            protected override PyBinOr CreateErrorNode(Sequence<PlainAtom> text)
            {
                return new PyBinOr(text);
            }

            public override Builder CreateBuilder(PyBinOr node)
            {
                return new Builder(node);
            }
        }

        static Factory<PyBinOr, Builder> factory = null;
        /// <summary>
        /// The constant is returned as Serializer.Key. It must stay unique among serializers and
        /// stay fixed once data has been saved.
        /// </summary>
        private const long uniqueKey = 637805326470637917;

        /// <summary>
        /// This is an alias for the inherited Operator, so the operator can be reached by a name
        /// that fits the node.
        /// </summary>
        public PyOperator Or => Operator;

        /// <summary>
        /// If this constructor throws exceptions, please use builder interface and set this fields.
        /// &gt; __Left__: In PyBinOr, this property must not be empty.
        /// &gt; __Operator__: In PyBinOr, this property must not be empty.
        /// &gt; __Right__: In PyBinOr, this property must not be empty.
        /// </summary>
        /// <exception cref="ArgumentNullException">please use builder interface if you get ArgumentNullException</exception>
        [ExcludeFromCodeCoverage]
        internal PyBinOr(
            PyExpr left,
            PyOperator @operator,
            PyExpr right) :
            this((MemberValidation(left, @operator, right)? left: null),
           @operator,
            right,
           0)
        { }

        /// <summary>
        /// Returns true or throws. The bool result lets the check run inside a constructor
        /// initializer, before the base constructor is chained.
        /// </summary>
        [ExcludeFromCodeCoverage]
        private static bool MemberValidation(
            PyExpr left,
            PyOperator @operator,
            PyExpr right)
        {
            // Checks run in member order, so only the first null member is reported; for example,
            // with both Left and Right null the exception names "Left".
            var msg = null == left ? "Left" : null == @operator ? "Operator" : null == right ? "Right" : null;
            if (null != msg)
                throw new ArgumentNullException(msg, "PyBinOr must not contain null members.");
            return true;
        }

        /// <summary>
        /// The unused int only makes this signature distinct from the validating three-argument
        /// constructor. This path does no null check.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected PyBinOr(
            PyExpr left,
            PyOperator @operator,
            PyExpr right,
            int /* Dummy parameter to get unique signature */ __filler)
            : base(left, @operator, right, 0)
        { }

        /// <summary>
        /// Same validation as the public three-argument form, but it also records a source
        /// location.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal PyBinOr(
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
        protected PyBinOr(
            ref LocationInfo locationInfo,
            PyExpr left,
            PyOperator @operator,
            PyExpr right)
            : base(ref locationInfo, left, @operator, right)
        { }

        [ExcludeFromCodeCoverage]
        protected PyBinOr(
            ref LocationInfo locationInfo,
            bool isError)
            : base(ref locationInfo, isError)
        { }
        
		/// <summary>
        /// Error recovery constructor. Used by ast error algorithm.
        /// </summary>
        /// <param name="text">Text atoms</param>
        [ExcludeFromCodeCoverage]
        protected internal PyBinOr(Sequence<PlainAtom> text): base(text) 
		{
			
		}

		/// <summary>
		/// Error recovery constructor.
		/// </summary>
		[ExcludeFromCodeCoverage]
        protected internal PyBinOr(ref LocationInfo locationInfo): base(ref locationInfo, true)
        {

        }

        
        /// <summary>
        /// For internal shape-invalid node creation.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected PyBinOr(PlainAtom node) : base(node) { }

        [ExcludeFromCodeCoverage]
        protected override int AstType => 
				PyConstants.BinOr;
		

        /// <summary>
        /// Left: LHS [`PyExpr`](.#PyExpr) non nullable: direct member
        /// Operator: Operator [`PyOperator`](.#PyOperator) non nullable: direct member
        /// Right: RHS [`PyExpr`](.#PyExpr) non nullable: direct member
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            // Slot indexes 0, 1 and 2 follow the Left, Operator, Right order, and SlotCount must
            // match this switch.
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
        /// The factory is created lazily on first access. Concurrent first calls may each create
        /// one, and the last assignment wins.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public static Factory<PyBinOr, Builder> Factory =>
            factory ?? (factory = new NodeFactory());

        /// <summary>
        /// This lets the base type copy any binary operation with new operands while the concrete
        /// node type is kept.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override PyBinaryOperation CopyBinaryOperation(
            PyExpr left,
            PyExpr right,
            ICopyTrackerTokenSource trackerTokenSource)
            => Copy(left, right, trackerTokenSource);

        [ExcludeFromCodeCoverage]
        public PyBinOr Copy(
            PyExpr left = null,
            PyExpr right = null,
            ICopyTrackerTokenSource trackerTokenSource = null)
        {
            // Only Left and Right can be swapped; Operator is always taken from this node. A null
            // argument means "keep the current child", so a copy can never be used to clear a
            // child.
            var node = PyEmit.Instance.CreateBinOr(
                left ?? this.Left, this.Operator, right ?? this.Right);
            TrackCopy(node, trackerTokenSource);
            return node;
        }

        /// <summary>
        /// Every child, including Operator, goes through the replacer context. The rebuilt node is
        /// created through PyEmit rather than copied from this one.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override Compound Replace(
            ReplacerContext ctx)
            => PyEmit.Instance.CreateBinOr(
                          ctx.Apply<PyExpr>(this.Left),
                                                  ctx.Apply<PyOperator>(this.Operator),
                                                  ctx.Apply<PyExpr>(this.Right));
        
        /// <summary>
        /// Node serializer.
        /// </summary>
        [ExcludeFromCodeCoverage]
        [Export(typeof(ISerializerDelegate))]
        internal class Serializer : CompoundSerializer<PyBinOr>
        {
            /// <summary>
            /// The key identifies this node type in the serialized stream. Changing it stops data
            /// written under the old key from reloading as PyBinOr.
            /// </summary>
            public override long Key => uniqueKey;
            
            protected override void WriteChildren(
                PyBinOr node,
                SerializerContext ctx)
            {
                // Write order is Left, Operator, Right. CreateObject reads back in exactly this
                // order, so the two methods must change together.
                ctx.Write(node.Left);
                                ctx.Write(node.Operator);
                                ctx.Write(node.Right);
            }

            protected override PyBinOr CreateObject(
                SerializerContext ctx)
            {
                // The three Read calls must stay in the same order as the Write calls in
                // WriteChildren, because the stream carries no member names. The trailing 0 picks
                // the constructor that skips MemberValidation.
                var node = new PyBinOr(
                                        (PyExpr)ctx.Read(),
                                        (PyOperator)ctx.Read(),
                                        (PyExpr)ctx.Read(), 0);
                                return node;
            }
        }
        
        /// <summary>
        /// PyBinOr builder.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public class Builder : CompoundBuilder<PyBinOr>
        {
			/// <summary>
        	/// Create this nodes string. This is equivalent to grammar `BinOr`.
        	/// Please call Build() method to create this node.<br/>
        	/// The following code can be used to build this object:<br/>
			///
        	/// code:
			/// 
			/// 	var node = new PyBinOr.Builder() 		// Create builder
			/// 	{
			/// 		Left = x,										// Set Left LHS, PyExpr, non nullable
			/// 		Right = x,										// Set Right RHS, PyExpr, non nullable
			/// 	}
			/// 	.Build();												// Build PyBinOr
			/// </summary>
            public Builder(
                PyBinOr origin = null): base(origin)
            {
                                // Only Left and Right are loaded from the origin. The Operator is
                                // not a builder member and comes back from the origin in
                                // BuildImpl.
                                if (null != origin)
								{
																			left.Value = origin.Left;
																			right.Value = origin.Right;
				}
            }

			public override int TypeId => PyConstants.BinOr;
						#region Left Property and Util Methods
            Member<PyExpr> left;

            public PyExpr Left
            {
                get { return left.Value; }
                set 
				{
					// Null is rejected here so that an unset member is only possible by never
					// assigning it, and that case is reported at Build time.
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
			/// Creates indirect Left access, e.g. `PyBinOr.Left`.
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
			/// Creates indirect Right access, e.g. `PyBinOr.Right`.
			/// The result proxy falls into unspecified value exception, if the destination storage was not initialized.
			/// </summary>
			public MemberProxy<PyExpr> GetRightSlot()
				 => CreateMemberProxy(this, m => ref m.right);
				        #endregion
            
            protected override PyBinOr BuildImpl()
            {
				// A builder seeded from an existing node rebuilds through Copy. That keeps the
				// origin's Operator and records the copy through the tracker token. Comments are
				// only passed on the fresh-node path.
				if (null != this.Origin)
                    return Origin.Copy(
                              left: left.GetValue(),
                                                right: right.GetValue(), 
												trackerTokenSource: this.CopyTrackerToken);
                else
				try
				{
					// A missing Left or Right raises ArgumentNullException, which is turned into
					// the builder's missing-member exception so the caller learns which field was
					// never set.
					return PyEmit.Instance.BinOr(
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
