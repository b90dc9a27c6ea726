/*
 * Represents a JavaScript assignment as a binary operation over a Left expression, a JSAsgOperator
 * and a Right expression. The internal constructors reject null members before the base stores
 * them, while the serializer and error-node paths use constructors that do not check. Copy,
 * Replace and the Builder create nodes through JSEmit.Instance. A Builder either edits an origin
 * and builds through Copy, or assembles a new node and turns a missing member into its
 * missing-member exception. Slots and serialized children both follow the order Left, Operator,
 * Right.
 */
using Zenletia.Common.AST;
using Zenletia.Common.Tools;
using Zenletia.Common.Serialization;
using Zenletia.Common.Visitor;
using System;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;

namespace Zenletia.JavaScript.AST
{
    /// <summary>
    /// Implement the Assign operation. Normaly the left expression 
    /// should be an L-Value but this is no validated by the AST.
    /// </summary>
    public class JSAssign : JSBinaryOperation<JSAsgOperator>
    {
        public const string NodeName = "Assign";
        private const long uniqueKey = 635931956083853761L;

        #region Constructors
        /// <summary>
        /// MemberValidation runs inside the constructor initializer, so a null member throws before
        /// the base constructor stores anything. It either throws or returns true, so left passes
        /// through unchanged.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal JSAssign (JSExpr left, JSAsgOperator @operator, JSExpr right)
			: this(MemberValidation(left, @operator, right) ? left : null, @operator, right, 0) {}

		[ExcludeFromCodeCoverage]
		static private bool MemberValidation(JSExpr left, JSAsgOperator @operator, JSExpr right)
		{
			// Checks Left, then Operator, then Right, and names only the first null: with a
			// non-null left and a null operator, the parameter name is "Operator" whatever right
			// holds.
			string parameter = left == null ? "Left" : @operator == null ? "Operator" : right == null ? "Right" : null;
			if(parameter != null) throw new System.ArgumentNullException(parameter, "JSAssign must not contain null members.");
			return true;
		}

		/// <summary>
		/// Does not run MemberValidation. The int argument is not read; it only keeps this
		/// signature apart from the internal three-argument constructor. The serializer builds
		/// nodes through it.
		/// </summary>
		[ExcludeFromCodeCoverage]
        protected JSAssign (JSExpr left, JSAsgOperator @operator, JSExpr right, int __filler) : base (left, @operator, right, 0) {}
        [ExcludeFromCodeCoverage]
        internal JSAssign ( JSExpr left, JSAsgOperator @operator, JSExpr right, ref LocationInfo locationInfo ) : this (ref locationInfo, MemberValidation(left, @operator, right) ? left : null, @operator, right) {}
        [ExcludeFromCodeCoverage]
        protected JSAssign ( ref LocationInfo locationInfo, JSExpr left, JSAsgOperator @operator, JSExpr right ) : base ( ref locationInfo, left, @operator, right ) {}
        [ExcludeFromCodeCoverage]
        protected JSAssign ( ref LocationInfo locationInfo, bool isError ) :  base ( ref locationInfo, isError ) {}
        [ExcludeFromCodeCoverage]
        protected internal JSAssign ( Sequence<PlainAtom> text ) : base ( text ) {}
        [ExcludeFromCodeCoverage]
        protected internal JSAssign ( ref LocationInfo locationInfo ) : base ( ref locationInfo, true ) {}
        [ExcludeFromCodeCoverage]
        protected JSAssign (PlainAtom node) : base (node) {}
        #endregion

       #region AST related overrides
        [ExcludeFromCodeCoverage]
        protected override int AstType { get { return JSConstants.Assign; } }

        /// <summary>
        /// Index 0 maps to Left, 1 to Operator and 2 to Right, and any other index throws, so this
        /// switch and SlotCount must change together.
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
        private class NodeFactory : Factory<JSAssign, Builder>
        {
            protected override JSAssign CreateErrorNode(ref LocationInfo location)
            {
                return new JSAssign(ref location);
            }

            protected override JSAssign CreateErrorNode(Sequence<PlainAtom> text)
            {
                return new JSAssign(text);
            }

            public override Builder CreateBuilder(JSAssign node)
            {
                return new Builder(node);
            }
        }
        #endregion

        static NodeFactory factory;
        [ExcludeFromCodeCoverage]
        public static new Factory<JSAssign, Builder> Factory
        {
            // The factory is created on first access and reused after that.
            get { return factory ?? (factory = new NodeFactory()); }
        }
        #endregion

        #region Copying

        /// <summary>
        /// Passes null for the operator, which makes Copy keep this node's operator, just as null
        /// left or right keeps the current child.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override JSBinaryOperation<JSAsgOperator> CopyBinaryOperationʾ1(JSExpr left, JSExpr right, ICopyTrackerTokenSource trackerTokenSource) => Copy(left, null, right, trackerTokenSource);

        [ExcludeFromCodeCoverage]
        public JSAssign Copy(JSExpr left = null, AsgOperator? @operator = null, JSExpr right = null, ICopyTrackerTokenSource trackerTokenSource = null)
        {
            // Each null argument keeps this node's member. A given operator kind becomes a new
            // operator node through JSEmit.Instance.AsgOperator. The node from CreateAssign is
            // passed to TrackCopy with the optional token source before it is returned.
            var opNode = JSEmit.Instance.CreateAssign(
                left     ?? this.Left,
                @operator.HasValue ? JSEmit.Instance.AsgOperator(@operator.Value) : this.Operator,
                right    ?? this.Right);

            this.TrackCopy(opNode, trackerTokenSource);
            return opNode;
        }
        #endregion

        #region Replacement

        [ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx) { 
             return JSEmit.Instance.CreateAssign(
                    ctx.Apply(this.Left),
                    ctx.Apply(this.Operator),
                    ctx.Apply(this.Right)
                    );
        }
        #endregion

        #region Serialization Support
        [ExcludeFromCodeCoverage]
        [Export(typeof(ISerializerDelegate))]
        internal class Serializer : CompoundSerializer<JSAssign>
        {
            public override long Key { get { return uniqueKey; } }

            /// <summary>
            /// This order must match the Read order in CreateObject.
            /// </summary>
            protected override void WriteChildren(JSAssign node, SerializerContext ctx)
            {
                ctx.Write(node.Left);
                ctx.Write(node.Operator);
                ctx.Write(node.Right);
            }

            protected override JSAssign CreateObject(SerializerContext ctx)
            {
                // Reads and casts the children in the order they were written and goes through the
                // filler constructor, so no null check happens here.
                JSAssign node = new JSAssign((JSExpr)ctx.Read (), (JSAsgOperator)ctx.Read (), (JSExpr)ctx.Read(), 0);
                return node;
            }
        }
        #endregion

        #region Builder

        [ExcludeFromCodeCoverage]
        public new class Builder : CompoundBuilder<JSAssign>
        {
            Member<JSExpr> left;
            /// <summary>
            /// The operator is kept as a nullable kind rather than a node, so BuildImpl can tell
            /// when it was never set on a new node.
            /// </summary>
            AsgOperator? @operator;
            Member<JSExpr> right;

            public Builder(JSAssign origin = null) : base(origin)
            {
                if(origin != null)
                {
                    left.Value = origin.Left;
                    // Stores only the origin operator's kind. Copy therefore receives a value and
                    // creates a fresh operator node through JSEmit.Instance.AsgOperator.
                    @operator = (AsgOperator)origin.Operator.Kind;
                    right.Value = origin.Right;
                }   
            }

            public override int TypeId
            {
                get { return JSConstants.Assign; }
            }

            public JSExpr Left {
                 get { return left.Value; }
                 set { left.SetValue(value ?? throw new ArgumentNullException ("value", "Left value can't be null."), this); }
            }

            public TBuilder GetLeftBuilder<TNode, TBuilder> (IBuilderFactory<TNode, TBuilder> factory) where TNode : JSExpr where TBuilder : BaseBuilder, IAstBuilder<TNode>
            {
                 return GetBuilder<JSExpr, TNode, TBuilder> (factory, ref left);
            }

            public void SetLeftBuilder<TNode> (IAstBuilder<TNode> builder) where TNode : JSExpr
            {
                 left.SetBuilder (builder, this);
            }

            /// <summary>
            /// The lambda returns the left field by ref, so writes made through the proxy change
            /// this builder's own member.
            /// </summary>
            public MemberProxy<JSExpr> GetLeftSlot () => CreateMemberProxy<Builder, JSExpr> (this, builder => ref builder.left);

            public AsgOperator Operator  {
                 get { return @operator.GetValueOrDefault(); }
                 set { if (Origin == null && value == null) throw new ArgumentNullException ("value", "Operator value can't be null."); @operator = value; SetModified(); }
            }

            public JSExpr Right {
                 get { return right.Value; }
                 set { right.SetValue(value ?? throw new ArgumentNullException ("value", "Right value can't be null."), this); }
            }

            public TBuilder GetRightBuilder<TNode, TBuilder> (IBuilderFactory<TNode, TBuilder> factory) where TNode : JSExpr where TBuilder : BaseBuilder, IAstBuilder<TNode>
            {
                 return GetBuilder<JSExpr, TNode, TBuilder> (factory, ref right);
            }

            public void SetRightBuilder<TNode> (IAstBuilder<TNode> builder) where TNode : JSExpr
            {
                 right.SetBuilder (builder, this);
            }

            public MemberProxy<JSExpr> GetRightSlot () => CreateMemberProxy<Builder, JSExpr> (this, builder => ref builder.right);

            protected override JSAssign BuildImpl()
            {
                // With an origin, the node is built by Origin.Copy using the current members and
                // CopyTrackerToken, and any null passed falls back to the origin's member.
                if (Origin != null)
                    return Origin.Copy(left.GetValue(), @operator, right.GetValue(), CopyTrackerToken);
                try
                {
                    // A new node needs an operator, and a missing one throws
                    // ArgumentNullException("Operator"). The catch below turns it, like any
                    // ArgumentNullException from JSEmit.Instance.Assign, into the builder's
                    // missing-member exception.
                    return JSEmit.Instance.Assign(left.GetValue(), @operator ?? throw new ArgumentNullException("Operator"), right.GetValue(), Comments);
                }
                catch (ArgumentNullException e)
                {
                    throw GetMissingMemberException(e);
                }
            }
        }
        #endregion

        public override Precedence Precedence { get { return Precedence.Assignment; } }
    }
}
