/*
 * Represents a Python binary expression made of a left operand, an operator, a right operand, and
 * two optional backslash punctuators, one before the operator and one after it. The five members
 * also form five child slots in that fixed order, and serialization writes them in the same order.
 * The Builder does not store the backslashes and operator as nodes. It keeps them as nullable
 * bools and a BinaryOperator value. BuildImpl either passes these to Copy on the origin node,
 * where they are turned back into punctuator and operator nodes, or creates a new node through
 * PyEmit.Instance.BinaryExpr. Copy and Replace always create new nodes and never change this one.
 */
using System;
using System.Collections.Immutable;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;

namespace Snowflake.SnowConvert.Python.AST {
    public class PyBinaryExpr : PyFExpr {
		public readonly PyFExpr LeftExpr;
		public readonly Option<PyPunctuator> BackSlash1;
		public readonly PyBinaryOperator Operator;
		public readonly Option<PyPunctuator> BackSlash2;
		public readonly PyFExpr RightExpr;
        public const string NodeName = "BinaryExpr";
        public override string GetName()
        {
            // The three names are joined with no separator, so parts named "x", "op" and "y" give
            // "xopy".
            return  LeftExpr.GetName() + Operator.GetName() + RightExpr.GetName();
        }

        #region Construction

        [ExcludeFromCodeCoverage]
        internal PyBinaryExpr(PyFExpr leftExpr, Option<PyPunctuator> backSlash1, PyBinaryOperator @operator, Option<PyPunctuator> backSlash2, PyFExpr rightExpr)
            : this(MemberValidation(leftExpr, @operator, rightExpr)? leftExpr : default, backSlash1, @operator, backSlash2, rightExpr, 0)
        {
        }

        [ExcludeFromCodeCoverage]
        private static bool MemberValidation(PyFExpr leftExpr, PyBinaryOperator @operator, PyFExpr rightExpr)
        {
            // The first null in the order LeftExpr, Operator, RightExpr is reported. For example,
            // if both Operator and RightExpr are null, the exception names "Operator".
            var argName = leftExpr == null ? "LeftExpr" : @operator == null ? "Operator" : rightExpr == null ? "RightExpr" : null;
            if (argName != null) {
                throw new ArgumentNullException(argName, "PyBinaryExpr must not contain null members.");
            }
            return true;
        }

        [ExcludeFromCodeCoverage]
        protected PyBinaryExpr(PyFExpr leftExpr, Option<PyPunctuator> backSlash1, PyBinaryOperator @operator, Option<PyPunctuator> backSlash2, PyFExpr rightExpr, int __filler)
			: base(0)
		{
			LeftExpr = leftExpr;
			BackSlash1 = backSlash1;
			Operator = @operator;
			BackSlash2 = backSlash2;
			RightExpr = rightExpr;
        }

        [ExcludeFromCodeCoverage]
        internal PyBinaryExpr(PyFExpr leftExpr, Option<PyPunctuator> backSlash1, PyBinaryOperator @operator, Option<PyPunctuator> backSlash2, PyFExpr rightExpr, ref LocationInfo locationInfo)
            : this(ref locationInfo, MemberValidation(leftExpr, @operator, rightExpr)? leftExpr : default, backSlash1, @operator, backSlash2, rightExpr)
        {
        }

        [ExcludeFromCodeCoverage]
        protected PyBinaryExpr(ref LocationInfo locationInfo, PyFExpr leftExpr, Option<PyPunctuator> backSlash1, PyBinaryOperator @operator, Option<PyPunctuator> backSlash2, PyFExpr rightExpr)
			: base(ref locationInfo, false)
		{
			LeftExpr = leftExpr;
			BackSlash1 = backSlash1;
			Operator = @operator;
			BackSlash2 = backSlash2;
			RightExpr = rightExpr;
        }

        [ExcludeFromCodeCoverage]
        protected PyBinaryExpr(ref LocationInfo locationInfo, bool isError)
            : base(ref locationInfo, isError)
        {
        }

        [ExcludeFromCodeCoverage]
        protected internal PyBinaryExpr(Sequence<PlainAtom> text)
            : base(text)
        {
        }

        [ExcludeFromCodeCoverage]
        protected internal PyBinaryExpr(ref LocationInfo locationInfo)
            : base(ref locationInfo, true)
        {
        }

        [ExcludeFromCodeCoverage]
        protected PyBinaryExpr(PlainAtom node)
            : base(node)
        {
        }

        #endregion Construction

		#region Slots
        [ExcludeFromCodeCoverage]
        protected override int AstType => PyConstants.BinaryExpr;

        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            switch (index) {
                // Slot indices follow source order: left, backslash, operator, backslash, right.
                // SlotCount must stay equal to the number of cases.
                case 0: return slot.Fill(LeftExpr);
                // The Option fills the slot itself, which covers the case where the backslash is
                // absent.
                case 1: return BackSlash1.Fill(ref slot);
                case 2: return slot.Fill(Operator);
                case 3: return BackSlash2.Fill(ref slot);
                case 4: return slot.Fill(RightExpr);
                default: throw new ArgumentException("Index out of bounds");
            }
        }

        [ExcludeFromCodeCoverage]
        protected override int SlotCount
        {
            get
            {
                return 5;
            }
        }
        #endregion Slots

        #region Factory

        [ExcludeFromCodeCoverage]
        private class Factory358 : Factory<PyBinaryExpr, Builder>
        {
            protected override PyBinaryExpr CreateErrorNode(ref LocationInfo location)
            {
                return new PyBinaryExpr(ref location);
            }

            protected override PyBinaryExpr CreateErrorNode(Sequence<PlainAtom> text)
            {
                return new PyBinaryExpr(text);
            }

            public override Builder CreateBuilder(PyBinaryExpr node)
            {
                return new Builder(node);
            }
        }

        private static Factory358 factory;

        [ExcludeFromCodeCoverage]
        public static Factory<PyBinaryExpr, Builder> Factory
        {
            // The factory is created on first access and reused after that.
            get { return factory ?? (factory = new Factory358()); }
        }

        #endregion Factory

        #region Copy, Collect and Replace methods

        /// <summary>
        /// Copies the PyBinaryExpr instance optionally replacing a member.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public PyBinaryExpr Copy(PyFExpr leftExpr = null, bool? backSlash1 = null, BinaryOperator? @operator = null, bool? backSlash2 = null, PyFExpr rightExpr = null, ICopyTrackerTokenSource trackerTokenSource = null)
        {
            // A null argument keeps the current member. For a backslash, true inserts
            // Punctuator.BackSlash and false gives an empty Option. An operator value produces a
            // new operator node through PyEmit.Instance.BinaryOperator. For example,
            // Copy(backSlash1: false) on a node with a backslash before the operator returns the
            // same expression without that backslash.
            var node = PyEmit.Instance.CreateBinaryExpr(leftExpr ?? LeftExpr, backSlash1.HasValue ? (backSlash1.Value ? (Option<PyPunctuator>)(PyPunctuator)Punctuator.BackSlash : Option.Empty) : BackSlash1, !@operator.HasValue ? Operator : PyEmit.Instance.BinaryOperator(@operator.Value), backSlash2.HasValue ? (backSlash2.Value ? (Option<PyPunctuator>)(PyPunctuator)Punctuator.BackSlash : Option.Empty) : BackSlash2, rightExpr ?? RightExpr);
            TrackCopy(node, trackerTokenSource);
            return node;
        }

        [ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx)
        {
            // All five members, including the two Options, pass through the replacer context, and
            // a new expression is built from the results.
            return PyEmit.Instance.CreateBinaryExpr(
                ctx.Apply(LeftExpr),
                ctx.Apply(BackSlash1),
                ctx.Apply(Operator),
                ctx.Apply(BackSlash2),
                ctx.Apply(RightExpr)
                );
        }

        #endregion Copy, Collect and Replace methods

        #region Serialization

        /// <summary>
        /// Identifies this node type in serialized data. The nested Serializer returns the same
        /// constant, so reading and writing agree on the type.
        /// </summary>
        private const long uniqueKey = 638309936253224960L;
        [ExcludeFromCodeCoverage]
        public long Key { get { return uniqueKey; } }

        [ExcludeFromCodeCoverage]
        [Export(typeof(ISerializerDelegate))]
        internal class Serializer : CompoundSerializer<PyBinaryExpr>
        {
            public override long Key { get { return PyBinaryExpr.uniqueKey; } }

            protected override void WriteChildren(PyBinaryExpr node, SerializerContext ctx)
            {
                ctx.Write(node.LeftExpr);
                // Options serialize through their own method. CreateObject reads them back with
                // Option<PyPunctuator>.Read at the matching positions.
                node.BackSlash1.Serialize(ctx);
                ctx.Write(node.Operator);
                node.BackSlash2.Serialize(ctx);
                ctx.Write(node.RightExpr);
            }

            protected override PyBinaryExpr CreateObject(SerializerContext ctx)
            {
                // The read order must match WriteChildren exactly. The filler constructor skips
                // null validation.
                return new PyBinaryExpr(
                    (PyFExpr)ctx.Read(),
                    Option<PyPunctuator>.Read(ctx),
                    (PyBinaryOperator)ctx.Read(),
                    Option<PyPunctuator>.Read(ctx),
                    (PyFExpr)ctx.Read(),
                    0
                );
            }
        }
        #endregion Serialization

        #region Builder

        [ExcludeFromCodeCoverage]
        public class Builder : CompoundBuilder<PyBinaryExpr>
        {

            private Member<PyFExpr> leftExpr;
            /// <summary>
            /// Null means the backslash is unspecified, which makes Copy keep the origin's
            /// backslash. True adds one and false removes one.
            /// </summary>
            private bool? backSlash1;
            /// <summary>
            /// The operator is held as a BinaryOperator value rather than a node. A node is created
            /// from it only at build time.
            /// </summary>
            private BinaryOperator @operator;
            private bool? backSlash2;
            private Member<PyFExpr> rightExpr;

            public Builder(PyBinaryExpr origin = null)
                : base(origin)
			{
                if (origin != null) {
                    this.leftExpr.Value = origin.LeftExpr;
                    if (origin.BackSlash1.HasValue) {
                        // This runs only when the origin has a backslash, so the stored value is
                        // always true. Otherwise the field stays null, which Copy reads as "keep".
                        this.backSlash1 = new bool?(origin.BackSlash1.HasValue);
                    }
                    // The operator node's Kind is cast to the BinaryOperator value.
                    this.@operator = (BinaryOperator)origin.Operator.Kind;
                    if (origin.BackSlash2.HasValue) {
                        this.backSlash2 = new bool?(origin.BackSlash2.HasValue);
                    }
                    this.rightExpr.Value = origin.RightExpr;
                }
            }

            public override int TypeId { get { return PyConstants.BinaryExpr; } }

            public PyFExpr LeftExpr { get { return leftExpr.Value; }
                set
                { this.leftExpr.SetValue( value ?? throw new ArgumentNullException("value", "LeftExpr value can't be null."), this); } 
            }

            public TBuilder GetLeftExprBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
                where TNode : PyFExpr
                where TBuilder : BaseBuilder, IAstBuilder<TNode>
            {
                return ((IBaseBuilder)this).GetBuilder(factory, ref leftExpr);
            }
            public void SetLeftExprBuilder<TNode>(IAstBuilder<TNode> builder)
                where TNode : PyFExpr
            {
                leftExpr.SetBuilder(builder, this);
            }

            public MemberProxy<PyFExpr> GetLeftExprSlot() {
                return CreateMemberProxy(this, (Builder builder) => ref builder.leftExpr);
            }

            /// <summary>
            /// Unlike the node setters, this accepts null, meaning "leave as in origin" when
            /// building by copy.
            /// </summary>
            public bool? BackSlash1 { get { return backSlash1; }
                set
                { this.backSlash1 = value;
            // The backslash fields are plain values, not Member slots, so the setter marks the
            // builder modified explicitly.
            SetModified();} 
            }

            public BinaryOperator Operator { get { return @operator; }
                set
                { var origin = Origin; this.@operator = value;
            SetModified();} 
            }

            public bool? BackSlash2 { get { return backSlash2; }
                set
                { this.backSlash2 = value;
            SetModified();} 
            }

            public PyFExpr RightExpr { get { return rightExpr.Value; }
                set
                { this.rightExpr.SetValue( value ?? throw new ArgumentNullException("value", "RightExpr value can't be null."), this); } 
            }

            public TBuilder GetRightExprBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
                where TNode : PyFExpr
                where TBuilder : BaseBuilder, IAstBuilder<TNode>
            {
                return ((IBaseBuilder)this).GetBuilder(factory, ref rightExpr);
            }
            public void SetRightExprBuilder<TNode>(IAstBuilder<TNode> builder)
                where TNode : PyFExpr
            {
                rightExpr.SetBuilder(builder, this);
            }

            public MemberProxy<PyFExpr> GetRightExprSlot() {
                return CreateMemberProxy(this, (Builder builder) => ref builder.rightExpr);
            }

            protected override PyBinaryExpr BuildImpl()
            {
                // When the builder was seeded from a node, it builds by copying that node and
                // passing its own state as overrides. The operator always reaches Copy as a value,
                // so the operator node is always recreated.
                var origin = this.Origin;
                if (origin != null) {
                    return origin.Copy(
                        leftExpr.GetValue(),
                        this.backSlash1,
                        this.@operator,
                        this.backSlash2,
                        rightExpr.GetValue(),
                        this.CopyTrackerToken
                        );
                }

                try
                {
                    // Without an origin the expression is created from scratch. The backslash
                    // flags stay nullable and the builder's Comments are passed along.
                    return PyEmit.Instance.BinaryExpr(
                        leftExpr.GetValue(),
                        @operator,
                        rightExpr.GetValue(),
                        backSlash1,
                        backSlash2,
                        Comments
                        );
                }
                catch (ArgumentNullException e)
                {
                    // A null argument raised during creation is converted into this builder's
                    // missing-member exception.
                    throw GetMissingMemberException(e);
                }
            }
        }

        #endregion Builder
    }
}
