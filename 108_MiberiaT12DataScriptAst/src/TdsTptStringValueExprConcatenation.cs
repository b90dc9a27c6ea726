/*
 * Represents one link in a chain of string value expressions: the operator in Concatenation, then
 * the TdsTptStringValueExpression that follows it. It nests with TdsTptStringValueExpression,
 * whose optional Concatenation points back here. Three operands a, b, c therefore chain as
 * Expr(a)+Concat(op, Expr(b)+Concat(op, Expr(c)+none)). Nodes are created through constructors
 * that reject null members, or through the Builder, Copy and Replace, which all go through
 * TdsEmit. The nested Serializer and GetSlot expose the two children in the same order: operator
 * first, then value expression.
 */
using System;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using Zenletia.Common.Visitor;

namespace Miberia.T12Data.Script.Ast
{
    public class TdsTptStringValueExprConcatenation : TdsCompound, ITptAst
    {
        /// <summary>
        /// Slot 0. The Builder has no member for the operator, so Copy, Replace and the
        /// constructors are the only places that set it.
        /// </summary>
        public readonly TdsOperator Concatenation;
        /// <summary>
        /// Slot 1: the expression after the operator, which may itself carry a further
        /// Concatenation.
        /// </summary>
        public readonly TdsTptStringValueExpression ValueExpression;

        #region NodeName
        public const string NodeName = "TptStringValueExprConcatenation";
        #endregion

        #region Generated code
        #region Node Factory
        private static NodeFactory factory;

        /// <summary>
        /// Returned as Serializer.Key, so serialized data can be matched back to this node's
        /// Serializer.
        /// </summary>
        private const long uniqueKey = 639276723739290264L;

        [ExcludeFromCodeCoverage]
        public static Factory<TdsTptStringValueExprConcatenation, TdsTptStringValueExprConcatenation.Builder> Factory => factory ?? (factory = new NodeFactory());

        [ExcludeFromCodeCoverage]
        private class NodeFactory : Factory<TdsTptStringValueExprConcatenation, TdsTptStringValueExprConcatenation.Builder>
        {
            /// <summary>
            /// Error nodes carry only a location and leave both members null.
            /// </summary>
            protected override TdsTptStringValueExprConcatenation CreateErrorNode(ref Zenletia.Common.AST.LocationInfo location)
            {
                return new TdsTptStringValueExprConcatenation(ref location);
            }

            /// <summary>
            /// The error node is built from raw text and leaves both members null.
            /// </summary>
            protected override TdsTptStringValueExprConcatenation CreateErrorNode(Zenletia.Common.AST.Sequence<PlainAtom> text)
            {
                return new TdsTptStringValueExprConcatenation(text);
            }

            public override TdsTptStringValueExprConcatenation.Builder CreateBuilder(TdsTptStringValueExprConcatenation node)
            {
                return new TdsTptStringValueExprConcatenation.Builder(node);
            }
        }
        #endregion

        #region Serializer

        /// <summary>
        /// The Export attribute lets MEF composition discover this class as an ISerializerDelegate.
        /// </summary>
        [Export(typeof(ISerializerDelegate))]
        [ExcludeFromCodeCoverage]
        internal class Serializer : CompoundSerializer<TdsTptStringValueExprConcatenation>
        {
            public override long Key => uniqueKey;

            /// <summary>
            /// The write order here must match the read order in CreateObject: operator first, then
            /// value expression.
            /// </summary>
            protected override void WriteChildren(TdsTptStringValueExprConcatenation node, SerializerContext ctx)
            {
                ctx.Write(node.Concatenation);
                ctx.Write(node.ValueExpression);
            }

            protected override TdsTptStringValueExprConcatenation CreateObject(SerializerContext ctx)
            {
                // Reads in the same order WriteChildren wrote. The trailing 0 selects the
                // constructor that skips MemberValidation, so no null check runs on deserialized
                // members.
                return new TdsTptStringValueExprConcatenation((TdsOperator)ctx.Read(), (TdsTptStringValueExpression)ctx.Read(), 0);
            }
        }

        #endregion Serializer

        #region Builder

        [ExcludeFromCodeCoverage]
        public class Builder : CompoundBuilder<TdsTptStringValueExprConcatenation>
        {
            /// <summary>
            /// The only tracked member. The operator is never held here, so a rebuilt node keeps
            /// its operator only through Origin.Copy.
            /// </summary>
            private BaseBuilder.Member<TdsTptStringValueExpression> valueExpression;     

            public Builder(TdsTptStringValueExprConcatenation origin = null)
                : base(origin)
            {
                if (origin != null)
                {
                    // Seeds the builder from an existing node so that only changed members need to
                    // be set.
                    this.valueExpression.Value = origin.ValueExpression;
                }
            }

            public override int TypeId => TdsConstants.TptStringValueExprConcatenation;

            public TdsTptStringValueExpression ValueExpression
            {
                get { return valueExpression.Value; }
                set
                {
                    // Null is rejected at once with ArgumentNullException, so a missing value
                    // expression cannot be assigned explicitly.
                    valueExpression.SetValue(value ?? throw new ArgumentNullException("value", "ValueExpression value can't be null."), this);
                }
            }

            public TBuilder GetValueExpressionBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
                where TNode : TdsTptStringValueExpression
                where TBuilder : BaseBuilder, IAstBuilder<TNode>
            {
                // Returns a child builder for the value expression, created through the given
                // factory and stored in the valueExpression member.
                return ((BaseBuilder.IBaseBuilder)this).GetBuilder<TdsTptStringValueExpression, TNode, TBuilder>(factory, ref valueExpression);
            }

            public void SetValueExpressionBuilder<TNode>(IAstBuilder<TNode> builder)
                where TNode : TdsTptStringValueExpression
            {
                valueExpression.SetBuilder(builder, this);
            }

            public MemberProxy<TdsTptStringValueExpression> GetValueExpressionSlot()
            {
                // The proxy reaches the member through a ref-returning lambda, so writes through
                // it change this builder's own field.
                return CreateMemberProxy(this, (TdsTptStringValueExprConcatenation.Builder builder) => ref builder.valueExpression);
            }

            protected override TdsTptStringValueExprConcatenation BuildImpl()
            {
                // When editing an existing node, Copy keeps Origin's operator and replaces only
                // the value expression.
                if (Origin != null)
                {
                    return Origin.Copy(valueExpression.GetValue(), CopyTrackerToken);
                }

                try
                {
                    // Only the value expression and Comments are handed to TdsEmit. A null value
                    // here surfaces as ArgumentNullException, which is turned into a
                    // missing-member error below.
                    return TdsEmit.Instance.TptStringValueExprConcatenation(valueExpression.GetValue(), Comments);
                }
                catch (ArgumentNullException e)
                {
                    throw GetMissingMemberException(e);
                }
            }
        }
        #endregion Builder
        #endregion

        #region Constructors

        [ExcludeFromCodeCoverage]
        internal TdsTptStringValueExprConcatenation(TdsOperator concatenation, TdsTptStringValueExpression valueExpression)
            : this(MemberValidation(concatenation, valueExpression) ? concatenation : null, valueExpression, 0) { }

        [ExcludeFromCodeCoverage]
        private static bool MemberValidation(TdsOperator concatenation, TdsTptStringValueExpression valueExpression)
        {
            // Members are checked in declaration order, so if both are null the exception names
            // "Concatenation".
            var nullMember = 
                concatenation == null ? "Concatenation" :
                valueExpression == null ? "ValueExpression" : null;

            if (nullMember != null)
            {
                throw new ArgumentNullException(nullMember, "TdsTptStringValueExprConcatenation must not contain null members.");
            }
            return true;
        }

        /// <summary>
        /// The int parameter only tells this overload apart from the validating one. It assigns the
        /// members without any check.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected TdsTptStringValueExprConcatenation(TdsOperator concatenation, TdsTptStringValueExpression valueExpression, int __filler)
            : base(0)
        {
            this.Concatenation = concatenation;
            this.ValueExpression = valueExpression;
        }

        [ExcludeFromCodeCoverage]
        internal TdsTptStringValueExprConcatenation(TdsOperator concatenation, TdsTptStringValueExpression valueExpression, ref LocationInfo locationInfo)
            : this(ref locationInfo, MemberValidation(concatenation, valueExpression) ? concatenation : null, valueExpression) { }

        /// <summary>
        /// Same as the validated path, but it also records a source location and marks the node as
        /// not an error.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected TdsTptStringValueExprConcatenation(ref LocationInfo locationInfo, TdsOperator concatenation, TdsTptStringValueExpression valueExpression)
            : base(ref locationInfo, false)
        {
            this.Concatenation = concatenation;
            this.ValueExpression = valueExpression;
        }

        [ExcludeFromCodeCoverage]
        protected TdsTptStringValueExprConcatenation(ref LocationInfo locationInfo, bool isError)
            : base(ref locationInfo, isError)
        { }

        [ExcludeFromCodeCoverage]
        protected internal TdsTptStringValueExprConcatenation(Zenletia.Common.AST.Sequence<PlainAtom> text)
            : base(text)
        { }

        /// <summary>
        /// Passing true marks the node as an error node. Its members stay null.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal TdsTptStringValueExprConcatenation(ref LocationInfo locationInfo) : base(ref locationInfo, true) { }

        [ExcludeFromCodeCoverage]
        protected TdsTptStringValueExprConcatenation(PlainAtom node) : base(node) { }
        #endregion

        [ExcludeFromCodeCoverage]
        protected override int AstType => TdsConstants.TptStringValueExprConcatenation;

        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Zenletia.Common.AST.Slot slot)
        {
            // Index 0 gives the operator and 1 the value expression. Any other index throws, in
            // line with SlotCount of 2.
            switch (index)
            {
                case 0:
                    return slot.Fill(Concatenation);
                case 1:
                    return slot.Fill(ValueExpression);
                default:
                    throw new ArgumentException("Index out of bounds");
            }
        }

        [ExcludeFromCodeCoverage]
        protected override int SlotCount => 2;

        #region Node-specific Copy methods
        
        /// <summary>
        /// A null valueExpression keeps the current one, so Copy cannot clear it. The operator is
        /// always carried over, and TrackCopy links the copy to its source through the token source
        /// when one is given.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public TdsTptStringValueExprConcatenation Copy(TdsTptStringValueExpression valueExpression = null, ICopyTrackerTokenSource trackerTokenSource = null)
        {
            var newNode = TdsEmit.Instance.CreateTptStringValueExprConcatenation(
                this.Concatenation,
                valueExpression ?? this.ValueExpression);
            TrackCopy(newNode, trackerTokenSource);
            return newNode;
        }

        [ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx)
        {
            // Applies the replacer to each child and builds a new node from the results. The
            // original node is left unchanged.
            return TdsEmit.Instance.CreateTptStringValueExprConcatenation(
                ctx.Apply(this.Concatenation),
                ctx.Apply(this.ValueExpression));
        }

        #endregion
    }
}
