/*
 * Models a greater-or-equal comparison as a syntax tree node with a left expression, an operator
 * and a right expression, exposed as slots 0, 1 and 2 in that order. Nodes built from members go
 * through validating constructors that reject any null member. The nested factory makes error
 * nodes from a location or from raw text, and it hands out builders. The Builder edits only the
 * two operands and produces a node either by copying its origin or through the shared emitter. The
 * Serializer writes the three children in slot order and reads them back in that same order.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using System.Collections.Immutable;
using Zenletia.Common.AST;
using Zenletia.Common.Tools;
using Zenletia.Common.Serialization;
using System.ComponentModel.Composition;

using System;


namespace Snowflake.SnowConvert.InfExpr.AST
{
    /// <summary>
    /// Compound with 3 members
    /// GreaterEqualThan := Left Operator Right
    /// </summary>
    public class InfExprGreaterEqualThan : InfExprBinaryOperation
    {
        public const string NodeName = "GreaterEqualThan";

        /// <summary>
        /// Returned as Key by the nested Serializer, and different from the constant used by the
        /// less-or-equal node.
        /// </summary>
        private const long uniqueKey = 639276723443514512;

        #region Factory
        /// <summary>
        /// Stays null until Factory is first read, then holds that one instance for later reads.
        /// </summary>
        static InfExprGreaterEqualThan.NodeFactory factory;
            
        [ExcludeFromCodeCoverage]
        public static Factory<InfExprGreaterEqualThan, Builder> Factory
        {
            get { return factory ?? (factory = new InfExprGreaterEqualThan.NodeFactory()); }
        }

        [ExcludeFromCodeCoverage]
        class NodeFactory : Zenletia.Common.AST.Factory<InfExprGreaterEqualThan, Builder>
        {
            /// <summary>
            /// Gives an error node at the location, through the constructor that passes true as the
            /// error flag.
            /// </summary>
            protected override InfExprGreaterEqualThan CreateErrorNode(ref LocationInfo location)
            {
                return new InfExprGreaterEqualThan(ref location);
            }

            /// <summary>
            /// Gives the error form of the node from raw text atoms instead of parsed members.
            /// </summary>
            protected override InfExprGreaterEqualThan CreateErrorNode(Sequence<PlainAtom> text)
            {
                return new InfExprGreaterEqualThan(text);
            }

            public override Builder CreateBuilder(InfExprGreaterEqualThan node)
            {
                return new InfExprGreaterEqualThan.Builder(node);
            }
        }
        #endregion Factory
        #region Constructor with validation

        /// <summary>
        /// MemberValidation runs inside the initializer because nothing can execute before the
        /// this(...) call. It either throws or returns true, so the conditional always forwards
        /// left unchanged.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal InfExprGreaterEqualThan(InfExprExpression left, InfExprOperator @operator, InfExprExpression right) : this((MemberValidation(left, @operator, right)) ? left:null, @operator, right, 0)
        {
        }

        [ExcludeFromCodeCoverage]
        private static bool MemberValidation(InfExprExpression left, InfExprOperator @operator, InfExprExpression right)
        {
    		string paramError = 
                (left==null)? "Left":
                (@operator==null)? "Operator":
                (right==null)? "Right":
                    null;
            if (paramError != null)
            {
                throw new ArgumentNullException(paramError, "InfExprGreaterEqualThan must not contain null members.");
            }
    
            return true;
        }
    
        /// <summary>
        /// The int parameter only gives this constructor its own signature. That lets the
        /// serializer create a node without MemberValidation, and lets the validating overload
        /// chain here after its check.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected InfExprGreaterEqualThan(InfExprExpression left, InfExprOperator @operator, InfExprExpression right, int __filler) : base(left, @operator, right, 0)
        {
        }
        #endregion Constructor with validation
        
        #region Error Constructors

        /// <summary>
        /// Runs the same null check as the three-argument constructor, and also records the source
        /// location.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal InfExprGreaterEqualThan(InfExprExpression left, InfExprOperator @operator, InfExprExpression right, ref LocationInfo locationInfo) : this(ref locationInfo, (MemberValidation(left, @operator, right)) ? left:null, @operator, right)
        {
        }

        [ExcludeFromCodeCoverage]
        protected InfExprGreaterEqualThan(ref LocationInfo locationInfo, InfExprExpression left, InfExprOperator @operator, InfExprExpression right) : base(ref locationInfo, left, @operator, right)
        {
        }

        [ExcludeFromCodeCoverage]
        protected InfExprGreaterEqualThan(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError)
        {
        }

        [ExcludeFromCodeCoverage]
        protected internal InfExprGreaterEqualThan(Sequence<PlainAtom> text) : base(text) 
        { 
        }

        #endregion Error Constructors

        #region Convenience Constructors
        /// <summary>
        /// Passes true, so the node is always an error node; the factory uses this for a location
        /// with no members.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal InfExprGreaterEqualThan(ref LocationInfo locationInfo) : base(ref locationInfo, true)
        {
        }

        [ExcludeFromCodeCoverage]
        protected InfExprGreaterEqualThan(PlainAtom node) : base(node)
        {
        }

        [ExcludeFromCodeCoverage]
        protected override int AstType => InfExprConstants.GreaterEqualThan;

        /// <summary>
        /// Index 0 gives Left, 1 gives Operator and 2 gives Right, matching SlotCount. Any other
        /// index, negatives included, throws ArgumentException.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
    	    switch (index)
            {
    			case 0: 
    					return slot.Fill(Left);
				case 1: 
					return slot.Fill(Operator);
                case 2: 
					return slot.Fill(Right);
                default:
                    throw new System.ArgumentException("Index out of bounds");
            }
        }
        #endregion Convenience Constructors

        #region Node properties
        [ExcludeFromCodeCoverage]
        protected override int SlotCount
        { 
            get
            {
                return 3;
            }
        }
        
        /// <summary>
        /// Both base copy hooks forward to Copy, so a copy made through the base type is still this
        /// node type and keeps this node's operator.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override InfExprBinaryOperation CopyBinaryOperation (InfExprExpression left, InfExprExpression right, ICopyTrackerTokenSource trackerTokenSource)
        {
            return Copy(left, right, trackerTokenSource);
        }
        
        [ExcludeFromCodeCoverage]
        protected override InfExprBinaryOperation<InfExprOperator> CopyBinaryOperationʾ1 (InfExprExpression left, InfExprExpression right, ICopyTrackerTokenSource trackerTokenSource)
        {
            return Copy(left, right, trackerTokenSource);
        }
        
        /// <summary>
        /// A null operand means keep the current one, so Copy(right: x) returns a node with the
        /// same Left and Operator and with Right set to x. The operator is never replaced here. The
        /// new node is passed to TrackCopy with the optional token source.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public InfExprGreaterEqualThan Copy (InfExprExpression left = null, InfExprExpression right = null, ICopyTrackerTokenSource trackerTokenSource = null)
        {
            var result = InfExprEmit.Instance.CreateGreaterEqualThan((left??this.Left), this.Operator, (right??this.Right));
            TrackCopy(result, trackerTokenSource);
            return result;
        }

        /// <summary>
        /// Unlike Copy, this passes all three children through the replacer context, the operator
        /// included.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx)
        {
            return InfExprEmit.Instance.CreateGreaterEqualThan(ctx.Apply(this.Left), ctx.Apply(this.Operator), ctx.Apply(this.Right));
        }
        #endregion Node properties

        #region Builder
        public InfExprOperator GreaterEqualThan
        { get { return this.Operator; } }

        [ExcludeFromCodeCoverage]
        public class Builder : CompoundBuilder<InfExprGreaterEqualThan>
        {
		    /// <summary>
		    /// Only the two operands are held; the builder has no member for the operator.
		    /// </summary>
		    Member<InfExprExpression> left;
		    Member<InfExprExpression> right;

            #region Constructors
            /// <summary>
            /// With an origin, both operands are seeded from it, so an operand that is not
            /// reassigned carries over into the build.
            /// </summary>
            public Builder(InfExprGreaterEqualThan origin = null)
                : base(origin)
            {
                if (origin != null)
                {		            
    		        left.Value = origin.Left;
    		        right.Value = origin.Right;
                }
            }

            #endregion Constructors

            #region Builder properties
            public override int TypeId { get { return InfExprConstants.GreaterEqualThan; } }

		    public InfExprExpression Left
		    {
		        get { return left.Value; }
		        // Null is rejected here, at assignment, not at build time.
		        set { left.SetValue(value ?? throw new ArgumentNullException(nameof(value), "Left value can't be null."), this); }
		    }

		    //Left builders helpers
		    public TBuilder GetLeftBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
		        where TNode : InfExprExpression
		        where TBuilder : BaseBuilder, IAstBuilder<TNode>
		    {
		        return this.GetBuilder<InfExprExpression, TNode, TBuilder>(factory, ref this.left);
		    }

		    public void SetLeftBuilder<TNode>(IAstBuilder<TNode> builder)
		        where TNode : InfExprExpression
		    {
		        left.SetBuilder(builder, this);
		    }

            public MemberProxy<InfExprExpression> GetLeftSlot()
            {
                // The proxy reaches the left member by reference, so writes through it change this
                // builder's own field.
                return CreateMemberProxy<Builder, InfExprExpression>(this, builder => ref builder.left);
            }
		    
		    public InfExprExpression Right
		    {
		        get { return right.Value; }
		        set { right.SetValue(value ?? throw new ArgumentNullException(nameof(value), "Right value can't be null."), this); }
		    }

		    //Right builders helpers
		    public TBuilder GetRightBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
		        where TNode : InfExprExpression
		        where TBuilder : BaseBuilder, IAstBuilder<TNode>
		    {
		        return this.GetBuilder<InfExprExpression, TNode, TBuilder>(factory, ref this.right);
		    }

		    public void SetRightBuilder<TNode>(IAstBuilder<TNode> builder)
		        where TNode : InfExprExpression
		    {
		        right.SetBuilder(builder, this);
		    }

            public MemberProxy<InfExprExpression> GetRightSlot()
            {
                return CreateMemberProxy<Builder, InfExprExpression>(this, builder => ref builder.right);
            }
		    
            #endregion

            #region Build methods
            /// <summary>
            /// With an origin, the result is a copy of it that keeps the origin's operator and
            /// takes the current operands. Without one, the emitter builds a new node from the
            /// operands and the builder's Comments. An ArgumentNullException for a missing operand
            /// is rethrown as the builder's missing-member exception.
            /// </summary>
            protected override InfExprGreaterEqualThan BuildImpl()
            {
                if (this.Origin != null)
                {
                    return Origin.Copy(left.GetValue(), right.GetValue(), CopyTrackerToken);
                }
                try
                {
                    return InfExprEmit.Instance.GreaterEqualThan(left.GetValue(), right.GetValue(), Comments);
                }
                catch (ArgumentNullException ex)
                {
                    throw this.GetMissingMemberException(ex);
                }
            }
            #endregion
        }
        #endregion Builder

        #region Serializer
        /// <summary>
        /// Serializer implementation for <see cref="InfExprGreaterEqualThan"/>.
        /// </summary>
        [ExcludeFromCodeCoverage]
        [Export(typeof(Zenletia.Common.Serialization.ISerializerDelegate))]
        internal class Serializer : CompoundSerializer<InfExprGreaterEqualThan>
        {
            public override long Key { get { return uniqueKey; } }

            protected override void WriteChildren(InfExprGreaterEqualThan node, SerializerContext ctx)
            {
                // Children are written in slot order, and CreateObject depends on that order when
                // it reads them back.
                ctx.Write(node.Left);
                ctx.Write(node.Operator);
                ctx.Write(node.Right);
            }

            protected override InfExprGreaterEqualThan CreateObject(SerializerContext ctx)
            {
                // C# evaluates arguments left to right, so the three reads return left, operator
                // and right in the order they were written. The trailing 0 selects the constructor
                // that skips MemberValidation.
                return new InfExprGreaterEqualThan((InfExprExpression)ctx.Read(),(InfExprOperator)ctx.Read(),(InfExprExpression)ctx.Read(),0 );
            }
        }
        #endregion Serializer
    }
}
