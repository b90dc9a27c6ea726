/*
 * Extends the single-child postfix node with a second required child, Ascription, and repeats the
 * framework plumbing for two children. GetSlot, the Serializer and the Builder all put PostfixExpr
 * first and Ascription second. Copying keeps the existing children unless replacements are passed.
 * The inherited copy hook is redirected here, so copying through the base type still yields an
 * ascription node. Unlike the base Builder, this Builder copies its origin when it has one, so the
 * result is tracked as a copy.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;

namespace Snowflake.SnowConvert.Scala.AST
{
    public class SclExpr1PostfixAscription : SclExpr1PostfixExpr
    {
        public const string NodeName = "Expr1PostfixAscription";

        private static Factory109 factory;

        private const long uniqueKey = 637679103424394124L;

        /// <summary>
        /// The attribute names the inherited PostfixExpr member, consistent with Ascription
        /// following it in slots and serialization.
        /// </summary>
        [AfterAttribute("PostfixExpr")]
        public readonly SclAscription Ascription;

        [ExcludeFromCodeCoverage]
        protected override SclExpr1PostfixExpr CopyExpr1PostfixExpr(
            SclInfixExpr infixExpr,
            Option<SclIdent>? id,
            Zenletia.Common.Tools.ICopyTrackerTokenSource trackerTokenSource)
        {
            return Copy(null, null, trackerTokenSource);
        }

        [ExcludeFromCodeCoverage]
        public SclExpr1PostfixAscription Copy(SclPostfixExpr postfixExpr = null, SclAscription ascription = null, ICopyTrackerTokenSource trackerTokenSource = null)
        {
            SclExpr1PostfixAscription result = SclEmit.Instance.CreateExpr1PostfixAscription(
                postfixExpr ?? PostfixExpr,
                ascription ?? Ascription);
            TrackCopy(result, trackerTokenSource);
            return result;
        }

        [ExcludeFromCodeCoverage]
        private static bool MemberValidation(SclPostfixExpr postfixExpr, SclAscription ascription)
        {
            // PostfixExpr is checked first, so when both children are null the exception names
            // PostfixExpr.
            string? argName = postfixExpr == null
                ? "PostfixExpr"
                : ascription == null
                    ? "Ascription"
                    : null;
            if (argName != null)
            {
                throw new System.ArgumentNullException(argName, "SclExpr1PostfixAscription must not contain null members.");
            }
            return true;
        }

        [ExcludeFromCodeCoverage]
        internal SclExpr1PostfixAscription(SclPostfixExpr postfixExpr, SclAscription ascription)
            : this(MemberValidation(postfixExpr, ascription) ? postfixExpr : null, ascription, 0)
        {
        }

        [ExcludeFromCodeCoverage]
        protected SclExpr1PostfixAscription(SclPostfixExpr postfixExpr, SclAscription ascription, int __filler)
            : base(postfixExpr, 0)
        {
            this.Ascription = ascription;
        }

        [ExcludeFromCodeCoverage]
        internal SclExpr1PostfixAscription(SclPostfixExpr postfixExpr, SclAscription ascription, ref LocationInfo locationInfo)
            : this(ref locationInfo, MemberValidation(postfixExpr, ascription) ? postfixExpr : null, ascription)
        {
        }

        [ExcludeFromCodeCoverage]
        protected SclExpr1PostfixAscription(ref LocationInfo locationInfo, SclPostfixExpr postfixExpr, SclAscription ascription)
            : base(ref locationInfo, postfixExpr)
        {
            this.Ascription = ascription;
        }

        [ExcludeFromCodeCoverage]
        protected SclExpr1PostfixAscription(ref LocationInfo locationInfo, bool isError)
            : base(ref locationInfo, isError)
        {
        }
        [ExcludeFromCodeCoverage]
        protected internal SclExpr1PostfixAscription(Sequence<PlainAtom> text)
            : base(text)
        {
        }
        [ExcludeFromCodeCoverage]
        protected internal SclExpr1PostfixAscription(ref LocationInfo locationInfo)
            : base(ref locationInfo, true) { }
        [ExcludeFromCodeCoverage]
        protected SclExpr1PostfixAscription(PlainAtom node)
            : base(node)
        {
        }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected override int AstType { get { return SclConstants.Expr1PostfixAscription; } }
        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Zenletia.Common.AST.Slot slot)
        {
            if ((index == 0)) {
                return slot.Fill(this.PostfixExpr);
            }
            if ((index == 1))
            {
                return slot.Fill(this.Ascription);
            }
            throw new System.ArgumentException("Index out of bounds");
        }

        [ExcludeFromCodeCoverage]
        protected override int SlotCount { get { return 2; } }

        [ExcludeFromCodeCoverage]
        public static Factory<SclExpr1PostfixAscription, Builder> Factory
        {
            // Factory109 is built on first access and kept in this class's own static field,
            // separate from the base class's factory.
            get { return factory ?? (factory = new Factory109()); }
        }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        private class Factory109 : Factory<SclExpr1PostfixAscription, Builder>
        {
            protected override SclExpr1PostfixAscription CreateErrorNode(ref LocationInfo location)
                { return new SclExpr1PostfixAscription(ref location); }
            protected override SclExpr1PostfixAscription CreateErrorNode(Sequence<PlainAtom> text)
                { return new SclExpr1PostfixAscription(text); }
            public override Builder CreateBuilder(SclExpr1PostfixAscription node)
                { return new Builder(node); }
        }

        [ExcludeFromCodeCoverage]
        [System.ComponentModel.Composition.Export(typeof(ISerializerDelegate))]
        internal class Serializer : Zenletia.Common.AST.Compound.CompoundSerializer<SclExpr1PostfixAscription>
        {
            public override long Key { get { return uniqueKey; } }
            /// <summary>
            /// This order sets the stream layout, and CreateObject must read the children back in
            /// the same order.
            /// </summary>
            protected override void WriteChildren(SclExpr1PostfixAscription node, Zenletia.Common.Serialization.SerializerContext ctx)
            {
                ctx.Write<SclPostfixExpr>(node.PostfixExpr);
                ctx.Write<SclAscription>(node.Ascription);
            }

            protected override SclExpr1PostfixAscription CreateObject(Zenletia.Common.Serialization.SerializerContext ctx)
            {
                // C# evaluates arguments left to right, so the first Read supplies PostfixExpr and
                // the second supplies Ascription, matching WriteChildren.
                return new SclExpr1PostfixAscription(((SclPostfixExpr)(ctx.Read())), ((SclAscription)(ctx.Read())), 0);
            }
        }
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public class Builder : Zenletia.Common.AST.CompoundBuilder<SclExpr1PostfixAscription>
        {
            private Member<SclPostfixExpr> postfixExpr;
            private Member<SclAscription> ascription;

            /// <summary>
            /// Starting from an origin copies both of its children into the members, so unchanged
            /// members keep the origin's values.
            /// </summary>
            public Builder(SclExpr1PostfixAscription origin = null)
                : base(origin)
            {
                if ((origin != null))
                {
                    this.postfixExpr.Value = origin.PostfixExpr;
                    this.ascription.Value = origin.Ascription;
                }
            }

            public override int TypeId { get { return SclConstants.Expr1PostfixAscription; } }

            public SclPostfixExpr PostfixExpr
            {
                get
                {
                    return postfixExpr.Value;
                }
                set
                {
                    postfixExpr.SetValue(value ?? throw new System.ArgumentNullException(nameof(value), "PostfixExpr value can't be null."), this);
                }
            }

            public TBuilder GetPostfixExprBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
                where TNode: SclPostfixExpr
                where TBuilder: BaseBuilder, IAstBuilder<TNode>
                { return ((BaseBuilder.IBaseBuilder)this).GetBuilder(factory, ref postfixExpr); }
            [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
            public void SetPostfixExprBuilder<TNode>(IAstBuilder<TNode> builder)
                where TNode : SclPostfixExpr
                { postfixExpr.SetBuilder(builder, this); }
            public MemberProxy<SclPostfixExpr> GetPostfixExprSlot()
                { return CreateMemberProxy(this, __b => ref __b.postfixExpr); }

            public SclAscription Ascription
            {
                get
                {
                    return ascription.Value;
                }
                set
                {
                    // As with PostfixExpr, a null ascription is rejected on assignment.
                    ascription.SetValue(value ?? throw new System.ArgumentNullException(nameof(value), "Ascription value can't be null."), this);
                }
            }

            public TBuilder GetAscriptionBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
                where TNode: SclAscription
                where TBuilder: BaseBuilder, IAstBuilder<TNode>
                { return ((BaseBuilder.IBaseBuilder)this).GetBuilder(factory, ref ascription); }
            [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
            public void SetAscriptionBuilder<TNode>(IAstBuilder<TNode> builder)
                where TNode : SclAscription
                { ascription.SetBuilder(builder, this); }
            public MemberProxy<SclAscription> GetAscriptionSlot()
                { return CreateMemberProxy(this, __b => ref __b.ascription); }


            /// <summary>
            /// With an origin, the result is made through Copy using the builder's current members
            /// and CopyTrackerToken, and a null member value would fall back to the origin's child.
            /// Without an origin, a fresh node is emitted. The origin branch sits outside the try,
            /// so only the fresh path converts ArgumentNullException into a missing-member
            /// exception.
            /// </summary>
            protected override SclExpr1PostfixAscription BuildImpl()
            {
                if ((Origin != null))
                {
                    return Origin.Copy(this.postfixExpr.GetValue(), this.ascription.GetValue(), this.CopyTrackerToken);
                }
                try
                {
                    return SclEmit.Instance.Expr1PostfixAscription(this.postfixExpr.GetValue(), this.ascription.GetValue());
                }
                catch (ArgumentNullException exception)
                {
                    throw GetMissingMemberException(exception);
                }
            }
        }

        [ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx)
        {
            // Both children pass through ctx.Apply, PostfixExpr first by argument order, before a
            // new node is emitted.
            return SclEmit.Instance.CreateExpr1PostfixAscription(ctx.Apply<SclPostfixExpr>(this.PostfixExpr), ctx.Apply<SclAscription>(this.Ascription));
        }
    }
}
