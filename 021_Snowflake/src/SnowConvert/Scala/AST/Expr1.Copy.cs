/*
 * Represents a Scala syntax-tree node with one required child, PostfixExpr, and gives the AST
 * framework what it needs to copy, index, serialize and build the node. Public constructors pass
 * the child through MemberValidation, which rejects null. The protected overloads that take
 * __filler or a location store the child without that check. Copy goes through the virtual
 * CopyExpr1PostfixExpr so a subclass can supply its own copy. The Builder and Replace both produce
 * new nodes through SclEmit.Instance and leave this one unchanged.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;

namespace Snowflake.SnowConvert.Scala.AST
{
    public class SclExpr1PostfixExpr : SclExpr1
    {
        public const string NodeName = "Expr1PostfixExpr";

        /// <summary>
        /// Cached Factory110 instance, created on the first read of the Factory property and reused
        /// afterwards.
        /// </summary>
        private static Factory110 factory;

        /// <summary>
        /// Key reported by the Serializer, distinct from the key SclExpr1PostfixAscription reports
        /// for its own type.
        /// </summary>
        private const long uniqueKey = 637641870460791990L;

        public readonly SclPostfixExpr PostfixExpr;

        [ExcludeFromCodeCoverage]
        public SclExpr1PostfixExpr Copy(SclInfixExpr infixExpr = null, Option<SclIdent>? id = null, ICopyTrackerTokenSource trackerTokenSource = null)
        {
            return this.CopyExpr1PostfixExpr(infixExpr, id, trackerTokenSource);
        }

        [ExcludeFromCodeCoverage]
        protected virtual SclExpr1PostfixExpr CopyExpr1PostfixExpr(SclInfixExpr infixExpr, Option<SclIdent>? id, ICopyTrackerTokenSource trackerTokenSource)
        {
            // The child is copied with infixExpr and id passed down, and the new node wraps that
            // copy; TrackCopy then records the result against trackerTokenSource.
            SclExpr1PostfixExpr result = SclEmit.Instance.CreateExpr1PostfixExpr(
                PostfixExpr.Copy(infixExpr, id, trackerTokenSource));
            TrackCopy(result, trackerTokenSource);
            return result;
        }

        [ExcludeFromCodeCoverage]
        private static bool MemberValidation(SclPostfixExpr postfixExpr)
        {
            string? argName = postfixExpr == null ? "PostfixExpr" : null;
            if (argName != null)
            {
                throw new System.ArgumentNullException(argName, "SclExpr1PostfixExpr must not contain null members.");
            }
            return true;
        }

        [ExcludeFromCodeCoverage]
        internal SclExpr1PostfixExpr(SclPostfixExpr postfixExpr)
            : this(MemberValidation(postfixExpr) ? postfixExpr : null, 0)
        {
        }

        [ExcludeFromCodeCoverage]
        protected SclExpr1PostfixExpr(SclPostfixExpr postfixExpr, int __filler)
            : base(0)
        {
            this.PostfixExpr = postfixExpr;
        }

        [ExcludeFromCodeCoverage]
        internal SclExpr1PostfixExpr(SclPostfixExpr postfixExpr, ref LocationInfo locationInfo)
            : this(ref locationInfo, MemberValidation(postfixExpr) ? postfixExpr : null)
        {
        }

        [ExcludeFromCodeCoverage]
        protected SclExpr1PostfixExpr(ref LocationInfo locationInfo, SclPostfixExpr postfixExpr)
            : base(ref locationInfo, false)
        {
            this.PostfixExpr = postfixExpr;
        }

        [ExcludeFromCodeCoverage]
        protected SclExpr1PostfixExpr(ref LocationInfo locationInfo, bool isError)
            : base(ref locationInfo, isError)
        {
        }
        [ExcludeFromCodeCoverage]
        protected internal SclExpr1PostfixExpr(Sequence<PlainAtom> text)
            : base(text)
        {
        }
        [ExcludeFromCodeCoverage]
        protected internal SclExpr1PostfixExpr(ref LocationInfo locationInfo)
            : base(ref locationInfo, true) { }
        [ExcludeFromCodeCoverage]
        protected SclExpr1PostfixExpr(PlainAtom node)
            : base(node)
        {
        }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected override int AstType { get { return SclConstants.Expr1PostfixExpr; } }
        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Zenletia.Common.AST.Slot slot)
        {
            if ((index == 0))
            {
                return slot.Fill(this.PostfixExpr);
            }
            throw new System.ArgumentException("Index out of bounds");
        }

        [ExcludeFromCodeCoverage]
        protected override int SlotCount { get { return 1; } }

        [ExcludeFromCodeCoverage]
        public static Factory<SclExpr1PostfixExpr, Builder> Factory
        {
            get { return factory ?? (factory = new Factory110()); }
        }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        private class Factory110 : Factory<SclExpr1PostfixExpr, Builder>
        {
            protected override SclExpr1PostfixExpr CreateErrorNode(ref LocationInfo location)
                { return new SclExpr1PostfixExpr(ref location); }
            protected override SclExpr1PostfixExpr CreateErrorNode(Sequence<PlainAtom> text)
                { return new SclExpr1PostfixExpr(text); }
            public override Builder CreateBuilder(SclExpr1PostfixExpr node)
                { return new Builder(node); }
        }

        [ExcludeFromCodeCoverage]
        [System.ComponentModel.Composition.Export(typeof(ISerializerDelegate))]
        internal class Serializer : Zenletia.Common.AST.Compound.CompoundSerializer<SclExpr1PostfixExpr>
        {
            public override long Key { get { return uniqueKey; } }
            protected override void WriteChildren(SclExpr1PostfixExpr node, Zenletia.Common.Serialization.SerializerContext ctx)
            {
                ctx.Write<SclPostfixExpr>(node.PostfixExpr);
            }

            protected override SclExpr1PostfixExpr CreateObject(Zenletia.Common.Serialization.SerializerContext ctx)
            {
                return new SclExpr1PostfixExpr(((SclPostfixExpr)(ctx.Read())), 0);
            }
        }
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public class Builder : Zenletia.Common.AST.CompoundBuilder<SclExpr1PostfixExpr>
        {
            private Member<SclPostfixExpr> postfixExpr;

            /// <summary>
            /// Seeds the member from origin when one is given, so a builder can start from an
            /// existing node.
            /// </summary>
            public Builder(SclExpr1PostfixExpr origin = null)
                : base(origin)
            {
                if ((origin != null))
                {
                    this.postfixExpr.Value = origin.PostfixExpr;
                }
            }

            public override int TypeId { get { return SclConstants.Expr1PostfixExpr; } }

            public SclPostfixExpr PostfixExpr
            {
                get
                {
                    return postfixExpr.Value;
                }
                set
                {
                    // A null child is rejected here on assignment rather than when the node is
                    // built.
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
            /// <summary>
            /// The lambda returns the builder's field by ref, so the proxy works on this builder's
            /// own member rather than a copy of it.
            /// </summary>
            public MemberProxy<SclPostfixExpr> GetPostfixExprSlot()
                { return CreateMemberProxy(this, __b => ref __b.postfixExpr); }

            protected override SclExpr1PostfixExpr BuildImpl()
            {
                // An ArgumentNullException raised while building is rethrown as the framework's
                // missing-member exception.
                try
                {
                    return SclEmit.Instance.Expr1PostfixExpr(this.postfixExpr.GetValue());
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
            return SclEmit.Instance.CreateExpr1PostfixExpr(ctx.Apply<SclPostfixExpr>(this.PostfixExpr));
        }
    }
}
