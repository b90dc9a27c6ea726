/*
 * Represents a string value expression: a required Expr optionally followed by a
 * TdsTptStringValueExprConcatenation, which holds an operator and the next
 * TdsTptStringValueExpression. Following Concatenation links walks the rest of the chain until one
 * has no value. Nodes come from validating constructors, from the Builder, or from Copy and
 * Replace through TdsEmit. Only Expr is null-checked; an absent Concatenation is carried as an
 * empty Option. The Serializer, GetSlot and the Builder handle the members in the same order:
 * Expr, then Concatenation.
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
    public class TdsTptStringValueExpression : TdsTptValueExpression
    {
        /// <summary>
        /// Slot 0 and the only member MemberValidation requires.
        /// </summary>
        public readonly TdsExpr Expr;
        /// <summary>
        /// Slot 1. An Option without a value marks the end of a concatenation chain.
        /// </summary>
        public readonly Option<TdsTptStringValueExprConcatenation> Concatenation;

        #region NodeName
        public const string NodeName = "TptStringValueExpression";
        #endregion

        #region Generated code
        #region Node Factory
        private static NodeFactory factory;

        /// <summary>
        /// Returned as Serializer.Key, so serialized data can be matched back to this node's
        /// Serializer.
        /// </summary>
        private const long uniqueKey = 639276723739292514L;

        [ExcludeFromCodeCoverage]
        public static Factory<TdsTptStringValueExpression, TdsTptStringValueExpression.Builder> Factory => factory ?? (factory = new NodeFactory());

        [ExcludeFromCodeCoverage]
        private class NodeFactory : Factory<TdsTptStringValueExpression, TdsTptStringValueExpression.Builder>
        {
            /// <summary>
            /// Error nodes carry only a location and leave Expr null.
            /// </summary>
            protected override TdsTptStringValueExpression CreateErrorNode(ref Zenletia.Common.AST.LocationInfo location)
            {
                return new TdsTptStringValueExpression(ref location);
            }

            protected override TdsTptStringValueExpression CreateErrorNode(Zenletia.Common.AST.Sequence<PlainAtom> text)
            {
                return new TdsTptStringValueExpression(text);
            }

            public override TdsTptStringValueExpression.Builder CreateBuilder(TdsTptStringValueExpression node)
            {
                return new TdsTptStringValueExpression.Builder(node);
            }
        }
        #endregion

        #region Serializer

        /// <summary>
        /// The Export attribute lets MEF composition discover this class as an ISerializerDelegate.
        /// </summary>
        [Export(typeof(ISerializerDelegate))]
        [ExcludeFromCodeCoverage]
        internal class Serializer : CompoundSerializer<TdsTptStringValueExpression>
        {
            public override long Key => uniqueKey;

            protected override void WriteChildren(TdsTptStringValueExpression node, SerializerContext ctx)
            {
                ctx.Write(node.Expr);
                // The Option serializes itself, which lets an absent Concatenation be stored.
                // Option.Read in CreateObject must read it back in this same position.
                node.Concatenation.Serialize(ctx);
            }

            protected override TdsTptStringValueExpression CreateObject(SerializerContext ctx)
            {
                // The trailing 0 selects the constructor that skips MemberValidation, so a
                // deserialized node is not checked for a null Expr.
                return new TdsTptStringValueExpression((TdsExpr)ctx.Read(), Zenletia.Common.AST.Option<TdsTptStringValueExprConcatenation>.Read(ctx), 0);
            }
        }

        #endregion Serializer

        #region Builder

        [ExcludeFromCodeCoverage]
        public class Builder : CompoundBuilder<TdsTptStringValueExpression>
        {
            private BaseBuilder.Member<TdsExpr> expr;     
            private BaseBuilder.Member<TdsTptStringValueExprConcatenation> concatenation;     

            public Builder(TdsTptStringValueExpression origin = null)
                : base(origin)
            {
                if (origin != null)
                {
                    this.expr.Value = origin.Expr;
                    // An empty Concatenation leaves the builder member unset, and a later build
                    // sees null.
                    if (origin.Concatenation.HasValue)
                        this.concatenation.Value = origin.Concatenation.Value;
                }
            }

            public override int TypeId => TdsConstants.TptStringValueExpression;

            public TdsExpr Expr
            {
                get { return expr.Value; }
                set
                {
                    // Null is rejected with ArgumentNullException, since Expr is required.
                    expr.SetValue(value ?? throw new ArgumentNullException("value", "Expr value can't be null."), this);
                }
            }

            public TBuilder GetExprBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
                where TNode : TdsExpr
                where TBuilder : BaseBuilder, IAstBuilder<TNode>
            {
                // Returns a child builder for Expr, created through the given factory and stored
                // in the expr member.
                return ((BaseBuilder.IBaseBuilder)this).GetBuilder<TdsExpr, TNode, TBuilder>(factory, ref expr);
            }

            public void SetExprBuilder<TNode>(IAstBuilder<TNode> builder)
                where TNode : TdsExpr
            {
                expr.SetBuilder(builder, this);
            }

            public MemberProxy<TdsExpr> GetExprSlot()
            {
                // The proxy reaches the member through a ref-returning lambda, so writes through
                // it change this builder's own field.
                return CreateMemberProxy(this, (TdsTptStringValueExpression.Builder builder) => ref builder.expr);
            }

            public TdsTptStringValueExprConcatenation Concatenation
            {
                get { return concatenation.Value; }
                // Unlike Expr, null is accepted here, so assigning null drops the concatenation.
                set { concatenation.SetValue(value, this); }
            }

            public TBuilder GetConcatenationBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
                where TNode : TdsTptStringValueExprConcatenation
                where TBuilder : BaseBuilder, IAstBuilder<TNode>
            {
                // Returns a child builder for the concatenation. BuildImpl builds it and uses the
                // result in place of the stored value.
                return ((BaseBuilder.IBaseBuilder)this).GetBuilder<TdsTptStringValueExprConcatenation, TNode, TBuilder>(factory, ref concatenation);
            }

            public void SetConcatenationBuilder<TNode>(IAstBuilder<TNode> builder)
                where TNode : TdsTptStringValueExprConcatenation
            {
                concatenation.SetBuilder(builder, this);
            }

            public MemberProxy<TdsTptStringValueExprConcatenation> GetConcatenationSlot()
            {
                return CreateMemberProxy(this, (TdsTptStringValueExpression.Builder builder) => ref builder.concatenation);
            }

            protected override TdsTptStringValueExpression BuildImpl()
            {
                if (Origin != null)
                {
                    // Option.New always produces a non-null Option?, so Copy takes the builder's
                    // concatenation even when it is null, and never falls back to Origin's. A
                    // child builder, when present, wins over the stored value.
                    return Origin.Copy(expr.GetValue(), Option.New(concatenation.Builder?.Build() ?? concatenation.Value), CopyTrackerToken);
                }

                try
                {
                    // A null concatenation is passed on as is. A missing Expr raises
                    // ArgumentNullException, which is turned into a missing-member error below.
                    return TdsEmit.Instance.TptStringValueExpression(expr.GetValue(), concatenation.Builder?.Build() ?? concatenation.Value);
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
        internal TdsTptStringValueExpression(TdsExpr expr, Zenletia.Common.AST.Option<TdsTptStringValueExprConcatenation> concatenation)
            : this(MemberValidation(expr) ? expr : null, concatenation, 0) { }

        [ExcludeFromCodeCoverage]
        private static bool MemberValidation(TdsExpr expr)
        {
            var nullMember = 
                expr == null ? TdsExpr.NodeName : null;

            if (nullMember != null)
            {
                throw new ArgumentNullException(nullMember, "TdsTptStringValueExpression must not contain null members.");
            }
            return true;
        }

        /// <summary>
        /// The int parameter only distinguishes this unvalidated overload. The Serializer depends
        /// on it.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected TdsTptStringValueExpression(TdsExpr expr, Zenletia.Common.AST.Option<TdsTptStringValueExprConcatenation> concatenation, int __filler)
            : base(0)
        {
            this.Expr = expr;
            this.Concatenation = concatenation;
        }

        [ExcludeFromCodeCoverage]
        internal TdsTptStringValueExpression(TdsExpr expr, Zenletia.Common.AST.Option<TdsTptStringValueExprConcatenation> concatenation, ref LocationInfo locationInfo)
            : this(ref locationInfo, MemberValidation(expr) ? expr : null, concatenation) { }

        /// <summary>
        /// Assigns the members after recording the location and marking the node as not an error.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected TdsTptStringValueExpression(ref LocationInfo locationInfo, TdsExpr expr, Zenletia.Common.AST.Option<TdsTptStringValueExprConcatenation> concatenation)
            : base(ref locationInfo, false)
        {
            this.Expr = expr;
            this.Concatenation = concatenation;
        }

        [ExcludeFromCodeCoverage]
        protected TdsTptStringValueExpression(ref LocationInfo locationInfo, bool isError)
            : base(ref locationInfo, isError)
        { }

        [ExcludeFromCodeCoverage]
        protected internal TdsTptStringValueExpression(Zenletia.Common.AST.Sequence<PlainAtom> text)
            : base(text)
        { }

        /// <summary>
        /// Passing true marks the node as an error node with no members set.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal TdsTptStringValueExpression(ref LocationInfo locationInfo) : base(ref locationInfo, true) { }

        [ExcludeFromCodeCoverage]
        protected TdsTptStringValueExpression(PlainAtom node) : base(node) { }
        #endregion

        [ExcludeFromCodeCoverage]
        protected override int AstType => TdsConstants.TptStringValueExpression;

        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Zenletia.Common.AST.Slot slot)
        {
            // Index 0 gives Expr. Index 1 lets the Option fill the slot, so an absent
            // concatenation is handled by Option.Fill. Any other index throws.
            switch (index)
            {
                case 0:
                    return slot.Fill(Expr);
                case 1:
                    return Concatenation.Fill(ref slot);
                default:
                    throw new ArgumentException("Index out of bounds");
            }
        }

        [ExcludeFromCodeCoverage]
        protected override int SlotCount => 2;

        #region Node-specific Copy methods
        
        /// <summary>
        /// Because concatenation is a nullable Option, null keeps the current link, while an
        /// explicit empty Option removes it. A null expr keeps the current Expr.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public TdsTptStringValueExpression Copy(TdsExpr expr = null, Option<TdsTptStringValueExprConcatenation>? concatenation = null, ICopyTrackerTokenSource trackerTokenSource = null)
        {
            var newNode = TdsEmit.Instance.CreateTptStringValueExpression(
                expr ?? this.Expr,
                concatenation ?? this.Concatenation);
            TrackCopy(newNode, trackerTokenSource);
            return newNode;
        }

        [ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx)
        {
            // Both children go through the replacer, the Option as a whole, and the result is
            // rebuilt as a new node.
            return TdsEmit.Instance.CreateTptStringValueExpression(
                ctx.Apply(this.Expr),
                ctx.Apply(this.Concatenation));
        }

        #endregion
    }
}
