/*
 * Models a less-or-equal comparison as a syntax tree node holding a left expression, an operator
 * and a right expression in slots 0, 1 and 2. Construction from members checks that none is null.
 * Error nodes come from a location or from raw text through the nested factory, which also creates
 * builders. The Builder changes only the operands and builds by copying an origin or by calling
 * the shared emitter. The Serializer stores the children in slot order and rebuilds the node by
 * reading them in the same order.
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
    /// LessEqualThan := Left Operator Right
    /// </summary>
    public class InfExprLessEqualThan : InfExprBinaryOperation
    {
        public const string NodeName = "LessEqualThan";

        /// <summary>
        /// Serves as Key for the nested Serializer, and is distinct from the greater-or-equal
        /// node's constant.
        /// </summary>
        private const long uniqueKey = 639276723443516696;

        #region Factory
        /// <summary>
        /// Null until the first read of Factory, which creates the instance and keeps it for later
        /// reads.
        /// </summary>
        static InfExprLessEqualThan.NodeFactory factory;
            
        [ExcludeFromCodeCoverage]
        public static Factory<InfExprLessEqualThan, Builder> Factory
        {
            get { return factory ?? (factory = new InfExprLessEqualThan.NodeFactory()); }
        }

        [ExcludeFromCodeCoverage]
        class NodeFactory : Zenletia.Common.AST.Factory<InfExprLessEqualThan, Builder>
        {
            /// <summary>
            /// Returns a node whose error flag is set, because the location-only constructor passes
            /// true.
            /// </summary>
            protected override InfExprLessEqualThan CreateErrorNode(ref LocationInfo location)
            {
                return new InfExprLessEqualThan(ref location);
            }

            /// <summary>
            /// Builds the error form of the node directly from raw text atoms.
            /// </summary>
            protected override InfExprLessEqualThan CreateErrorNode(Sequence<PlainAtom> text)
            {
                return new InfExprLessEqualThan(text);
            }

            public override Builder CreateBuilder(InfExprLessEqualThan node)
            {
                return new InfExprLessEqualThan.Builder(node);
            }
        }
        #endregion Factory
        #region Constructor with validation

        /// <summary>
        /// The check runs in the initializer because no statement can precede the this(...) call.
        /// MemberValidation throws or returns true, so left always reaches the chained constructor
        /// as given.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal InfExprLessEqualThan(InfExprExpression left, InfExprOperator @operator, InfExprExpression right) : this((MemberValidation(left, @operator, right)) ? left:null, @operator, right, 0)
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
                throw new ArgumentNullException(paramError, "InfExprLessEqualThan must not contain null members.");
            }
    
            return true;
        }
    
        /// <summary>
        /// The int parameter only separates this signature from the validating one. The serializer
        /// reaches this constructor directly and skips validation.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected InfExprLessEqualThan(InfExprExpression left, InfExprOperator @operator, InfExprExpression right, int __filler) : base(left, @operator, right, 0)
        {
        }
        #endregion Constructor with validation
        
        #region Error Constructors

        /// <summary>
        /// Validates the members like the three-argument constructor, then also keeps the given
        /// source location.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal InfExprLessEqualThan(InfExprExpression left, InfExprOperator @operator, InfExprExpression right, ref LocationInfo locationInfo) : this(ref locationInfo, (MemberValidation(left, @operator, right)) ? left:null, @operator, right)
        {
        }

        [ExcludeFromCodeCoverage]
        protected InfExprLessEqualThan(ref LocationInfo locationInfo, InfExprExpression left, InfExprOperator @operator, InfExprExpression right) : base(ref locationInfo, left, @operator, right)
        {
        }

        [ExcludeFromCodeCoverage]
        protected InfExprLessEqualThan(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError)
        {
        }

        [ExcludeFromCodeCoverage]
        protected internal InfExprLessEqualThan(Sequence<PlainAtom> text) : base(text) 
        { 
        }

        #endregion Error Constructors

        #region Convenience Constructors
        /// <summary>
        /// Always sets the error flag; the factory calls this when only a location is known.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal InfExprLessEqualThan(ref LocationInfo locationInfo) : base(ref locationInfo, true)
        {
        }

        [ExcludeFromCodeCoverage]
        protected InfExprLessEqualThan(PlainAtom node) : base(node)
        {
        }

        [ExcludeFromCodeCoverage]
        protected override int AstType => InfExprConstants.LessEqualThan;

        /// <summary>
        /// Slots 0, 1 and 2 map to Left, Operator and Right, in line with SlotCount. Any other
        /// index throws ArgumentException.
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
        /// Both base copy hooks forward to Copy, so copying through the base type still yields a
        /// less-or-equal node with this node's operator.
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
        /// A null argument keeps the existing operand. For example, Copy(left: y) gives Left y with
        /// this node's Operator and Right. The operator always comes from this node. The result is
        /// passed to TrackCopy with the optional token source before it is returned.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public InfExprLessEqualThan Copy (InfExprExpression left = null, InfExprExpression right = null, ICopyTrackerTokenSource trackerTokenSource = null)
        {
            var result = InfExprEmit.Instance.CreateLessEqualThan((left??this.Left), this.Operator, (right??this.Right));
            TrackCopy(result, trackerTokenSource);
            return result;
        }

        /// <summary>
        /// Unlike Copy, the replacer context is applied to the operator as well as both operands.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx)
        {
            return InfExprEmit.Instance.CreateLessEqualThan(ctx.Apply(this.Left), ctx.Apply(this.Operator), ctx.Apply(this.Right));
        }
        #endregion Node properties

        #region Builder
        public InfExprOperator LessEqualThan
        { get { return this.Operator; } }

        [ExcludeFromCodeCoverage]
        public class Builder : CompoundBuilder<InfExprLessEqualThan>
        {
		    /// <summary>
		    /// Holds only the two operands; the builder cannot set the operator.
		    /// </summary>
		    Member<InfExprExpression> left;
		    Member<InfExprExpression> right;

            #region Constructors
            /// <summary>
            /// An origin seeds both operands, so any operand left unassigned keeps the origin's
            /// value.
            /// </summary>
            public Builder(InfExprLessEqualThan origin = null)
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
            public override int TypeId { get { return InfExprConstants.LessEqualThan; } }

		    public InfExprExpression Left
		    {
		        get { return left.Value; }
		        // Rejects null at assignment, not at build time.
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
                // The proxy refers to the left member by reference, so setting through it updates
                // this builder.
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
            /// With an origin, the node is copied with the current operands and keeps the origin's
            /// operator. Without one, the emitter builds a new node from the operands plus
            /// Comments. If an operand is missing, the emitter's ArgumentNullException is rethrown
            /// as the builder's missing-member exception.
            /// </summary>
            protected override InfExprLessEqualThan BuildImpl()
            {
                if (this.Origin != null)
                {
                    return Origin.Copy(left.GetValue(), right.GetValue(), CopyTrackerToken);
                }
                try
                {
                    return InfExprEmit.Instance.LessEqualThan(left.GetValue(), right.GetValue(), Comments);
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
        /// Serializer implementation for <see cref="InfExprLessEqualThan"/>.
        /// </summary>
        [ExcludeFromCodeCoverage]
        [Export(typeof(Zenletia.Common.Serialization.ISerializerDelegate))]
        internal class Serializer : CompoundSerializer<InfExprLessEqualThan>
        {
            public override long Key { get { return uniqueKey; } }

            protected override void WriteChildren(InfExprLessEqualThan node, SerializerContext ctx)
            {
                // Writes children in slot order, which the reads in CreateObject must follow.
                ctx.Write(node.Left);
                ctx.Write(node.Operator);
                ctx.Write(node.Right);
            }

            protected override InfExprLessEqualThan CreateObject(SerializerContext ctx)
            {
                // Arguments are evaluated left to right, so the three reads line up with the order
                // written. The 0 selects the constructor that skips MemberValidation.
                return new InfExprLessEqualThan((InfExprExpression)ctx.Read(),(InfExprOperator)ctx.Read(),(InfExprExpression)ctx.Read(),0 );
            }
        }
        #endregion Serializer
    }
}
