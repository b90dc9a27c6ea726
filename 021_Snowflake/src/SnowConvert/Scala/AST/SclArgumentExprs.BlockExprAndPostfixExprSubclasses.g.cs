#pragma warning disable 108, 168
namespace Snowflake.SnowConvert.Scala.AST
{
#nullable enable
    using System.Diagnostics.CodeAnalysis;

    /// <summary>
    /// This node is a call argument written as a single block expression. It has exactly one child,
    /// and that child must not be null.
    /// </summary>
    public class SclArgumentExprsBlockExpr : SclArgumentExprs
    {
        /// <summary>BlockExpr</summary>
        public readonly SclBlockExpr BlockExpr;

        public const string NodeName = "ArgumentExprsBlockExpr";
        [ExcludeFromCodeCoverage]
        internal SclArgumentExprsBlockExpr(SclBlockExpr blockExpr) : this(MemberValidation(blockExpr) ? blockExpr : default(SclBlockExpr)!, 0)
        {
        }

        [ExcludeFromCodeCoverage]
        private static bool MemberValidation(SclBlockExpr blockExpr)
        {
            var __nullMember = blockExpr is null ? nameof(BlockExpr) : default(string);
            if (__nullMember is not null)
            {
                throw new System.ArgumentNullException(__nullMember, "SclArgumentExprsBlockExpr must not contain null members.");
            }
            return true;
        }

        [ExcludeFromCodeCoverage]
        protected SclArgumentExprsBlockExpr(SclBlockExpr blockExpr, int __filler) : base(0)
        {
            this.BlockExpr = blockExpr;
        }

        [ExcludeFromCodeCoverage]
        internal SclArgumentExprsBlockExpr(SclBlockExpr blockExpr, ref Zenletia.Common.AST.LocationInfo locationInfo) : this(ref locationInfo, MemberValidation(blockExpr) ? blockExpr : default(SclBlockExpr)!)
        {
        }

        [ExcludeFromCodeCoverage]
        protected SclArgumentExprsBlockExpr(ref Zenletia.Common.AST.LocationInfo locationInfo, SclBlockExpr blockExpr) : base(ref locationInfo, false)
        {
            this.BlockExpr = blockExpr;
        }

        /// <summary>
        /// The constructors from here on create error nodes with no children, so the readonly
        /// fields stay null. Anything that reads members has to check for error nodes first.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected SclArgumentExprsBlockExpr(ref Zenletia.Common.AST.LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError)
        {
        }

        [ExcludeFromCodeCoverage]
        protected internal SclArgumentExprsBlockExpr(Zenletia.Common.AST.Sequence<Zenletia.Common.AST.PlainAtom> text) : base(text)
        {
        }

        [ExcludeFromCodeCoverage]
        protected internal SclArgumentExprsBlockExpr(ref Zenletia.Common.AST.LocationInfo locationInfo) : base(ref locationInfo, true)
        {
        }

        [ExcludeFromCodeCoverage]
        protected SclArgumentExprsBlockExpr(Zenletia.Common.AST.PlainAtom node) : base(node)
        {
        }

        [ExcludeFromCodeCoverage]
        protected override int AstType { get { return SclConstants.ArgumentExprsBlockExpr; } }

        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Zenletia.Common.AST.Slot slot)
        {
            switch (index)
            {
                case 0: return slot.Fill(this.BlockExpr);
                default: throw new System.ArgumentException("Index out of bounds");
            }
        }

        [ExcludeFromCodeCoverage]
        protected override int SlotCount { get { return 1; } }

        /// <summary>
        /// The factory is created lazily without a lock. Concurrent first access may build more
        /// than one instance, and the last one assigned is kept.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public static Zenletia.Common.AST.Factory<SclArgumentExprsBlockExpr, SclArgumentExprsBlockExpr.Builder> Factory { get { return factory ?? (factory = new Factory85()); } }

        [ExcludeFromCodeCoverage]
        private class Factory85
            :
            Zenletia.Common.AST.Factory<SclArgumentExprsBlockExpr, SclArgumentExprsBlockExpr.Builder>
        {
            protected override SclArgumentExprsBlockExpr CreateErrorNode(ref Zenletia.Common.AST.LocationInfo location)
            {
                return new SclArgumentExprsBlockExpr(ref location);
            }

            protected override SclArgumentExprsBlockExpr CreateErrorNode(Zenletia.Common.AST.Sequence<Zenletia.Common.AST.PlainAtom> text)
            {
                return new SclArgumentExprsBlockExpr(text);
            }

            public override SclArgumentExprsBlockExpr.Builder CreateBuilder(SclArgumentExprsBlockExpr node) { return new SclArgumentExprsBlockExpr.Builder(node); }
        }

        private static Factory85? factory = null;

        [ExcludeFromCodeCoverage]
        public SclArgumentExprsBlockExpr Copy(SclBlockExpr blockExpr = default(SclBlockExpr)!, Zenletia.Common.Tools.ICopyTrackerTokenSource? trackerTokenSource = null)
        {
            // Passing null keeps the current BlockExpr. Because of this, Copy has no way to clear
            // the member, which is required anyway.
            var result = SclEmit.Instance.CreateArgumentExprsBlockExpr(blockExpr ?? this.BlockExpr);
            TrackCopy(result, trackerTokenSource);
            return result;
        }

        [ExcludeFromCodeCoverage]
        protected override Zenletia.Common.AST.Compound Replace(Zenletia.Common.Tools.ReplacerContext ctx)
        {
            // The replacer is applied to the child and a fresh node is always emitted, even when
            // nothing was replaced.
            return SclEmit.Instance.CreateArgumentExprsBlockExpr(ctx.Apply(this.BlockExpr));
        }


        /// <summary>
        /// This serialization key must stay unique across node types and stable over time, or
        /// stored trees will fail to load.
        /// </summary>
        private const long uniqueKey = 637665979212750825L;


        [ExcludeFromCodeCoverage]
        [System.ComponentModel.Composition.Export(typeof(Zenletia.Common.Serialization.ISerializerDelegate))]
        internal class Serializer : Zenletia.Common.AST.Compound.CompoundSerializer<SclArgumentExprsBlockExpr>
        {
            public override long Key { get { return SclArgumentExprsBlockExpr.uniqueKey; } }

            protected override void WriteChildren(SclArgumentExprsBlockExpr node, Zenletia.Common.Serialization.SerializerContext ctx)
            {
                ctx.Write(node.BlockExpr);
            }

            protected override SclArgumentExprsBlockExpr CreateObject(Zenletia.Common.Serialization.SerializerContext ctx)
            {
                // The child is read back with the unchecked constructor, so a null in the stream
                // is not rejected here.
                return new SclArgumentExprsBlockExpr((SclBlockExpr)ctx.Read(), 0);
            }
        }


        [ExcludeFromCodeCoverage]
        public class Builder
            :
            Zenletia.Common.AST.CompoundBuilder<SclArgumentExprsBlockExpr>
        {
            public Builder(SclArgumentExprsBlockExpr? origin = null)
                :
                base(origin)
            {
                if (origin is not null)
                {
                    this.blockExpr.Value = origin.BlockExpr;
                }
            }

            public override int TypeId => SclConstants.ArgumentExprsBlockExpr;

            private Zenletia.Common.AST.BaseBuilder.Member<SclBlockExpr> blockExpr;

            public SclBlockExpr BlockExpr
            {
                get
                {
                    return this.blockExpr.Value;
                }
                set
                {
                    this.blockExpr.SetValue(value ?? throw new System.ArgumentNullException(nameof(value), "BlockExpr value can't be null."), this);
                }
            }

            public TBuilder GetBlockExprBuilder<TNode, TBuilder>(Zenletia.Common.AST.IBuilderFactory<TNode, TBuilder> factory) where TNode : SclBlockExpr where TBuilder : Zenletia.Common.AST.BaseBuilder, Zenletia.Common.AST.IAstBuilder<TNode>
            {
                return this.GetBuilder<SclBlockExpr, TNode, TBuilder>(factory, ref this.blockExpr);
            }

            public void SetBlockExprBuilder<TNode>(Zenletia.Common.AST.IAstBuilder<TNode> builder) where TNode : SclBlockExpr
            {
                this.blockExpr.SetBuilder(builder, this);
            }

            public Zenletia.Common.AST.MemberProxy<SclBlockExpr> GetBlockExprSlot()
            {
                // The static lambda returns the field by ref, so the proxy reads and writes the
                // builder's own member rather than a copy of the struct.
                return CreateMemberProxy(this, static (builder) => ref builder.blockExpr);
            }

            protected override SclArgumentExprsBlockExpr BuildImpl()
            {
                if (this.Origin is not null)
                {
                    // When the builder started from an existing node, it builds through Copy so
                    // that copy tracking links the new node to the origin.
                    return this.Origin.Copy(this.blockExpr.GetValue(), CopyTrackerToken);
                }
                else
                {
                    try
                    {
                        // With no origin there is nothing to copy from, so a missing BlockExpr
                        // makes emission throw ArgumentNullException, which is converted just
                        // below.
                        return SclEmit.Instance.ArgumentExprsBlockExpr(this.blockExpr.GetValue());
                    }
                    catch (System.ArgumentNullException __e)
                    {
                        throw GetMissingMemberException(__e);
                    }
                }
            }
        }
    }
}
#pragma warning restore 108, 168
#pragma warning disable 108, 168
namespace Snowflake.SnowConvert.Scala.AST
{
#nullable enable
    using System.Diagnostics.CodeAnalysis;

    /// <summary>
    /// This node is a parenthesized argument list whose last argument is spread, as in "(a, b, xs:
    /// _*)". Exprs holds the leading arguments before the spread and may be empty, as in "(xs:
    /// _*)".
    /// </summary>
    public class SclArgumentExprsPostfixExpr : SclArgumentExprs
    {
        /// <summary>(</summary>
        public readonly SclPunctuator Lpar;

        /// <summary>Exprs?</summary>
        public readonly Zenletia.Common.AST.Option<SclExprsComma> Exprs;

        /// <summary>PostfixExpr</summary>
        public readonly SclPostfixExpr PostfixExpr;

        /// <summary>:</summary>
        public readonly SclPunctuator Colon;

        /// <summary>_</summary>
        public readonly SclPunctuator Underscore;

        /// <summary>OperatorToken = SclOperator(*)</summary>
        public readonly SclOperator Multiply;

        /// <summary>)</summary>
        public readonly SclPunctuator Rpar;

        public const string NodeName = "ArgumentExprsPostfixExpr";
        /// <summary>
        /// The validation result picks the lpar argument, so MemberValidation runs before the
        /// storing constructor and a null member throws before any field is set.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal SclArgumentExprsPostfixExpr(SclPunctuator lpar, Zenletia.Common.AST.Option<SclExprsComma> exprs, SclPostfixExpr postfixExpr, SclPunctuator colon, SclPunctuator underscore, SclOperator multiply, SclPunctuator rpar) : this(MemberValidation(lpar, postfixExpr, colon, underscore, multiply, rpar) ? lpar : default(SclPunctuator)!, exprs, postfixExpr, colon, underscore, multiply, rpar, 0)
        {
        }

        [ExcludeFromCodeCoverage]
        private static bool MemberValidation(SclPunctuator lpar, SclPostfixExpr postfixExpr, SclPunctuator colon, SclPunctuator underscore, SclOperator multiply, SclPunctuator rpar)
        {
            // Exprs is left out on purpose, since it is an Option and may be empty. The checks run
            // in field order, so only the first null member is named in the exception.
            var __nullMember = lpar is null ? nameof(Lpar) : postfixExpr is null ? nameof(PostfixExpr) : colon is null ? nameof(Colon) : underscore is null ? nameof(Underscore) : multiply is null ? nameof(Multiply) : rpar is null ? nameof(Rpar) : default(string);
            if (__nullMember is not null)
            {
                throw new System.ArgumentNullException(__nullMember, "SclArgumentExprsPostfixExpr must not contain null members.");
            }
            return true;
        }

        /// <summary>
        /// The unused __filler parameter only separates this unchecked overload from the validating
        /// one. Callers such as the serializer use it to skip the null checks.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected SclArgumentExprsPostfixExpr(SclPunctuator lpar, Zenletia.Common.AST.Option<SclExprsComma> exprs, SclPostfixExpr postfixExpr, SclPunctuator colon, SclPunctuator underscore, SclOperator multiply, SclPunctuator rpar, int __filler) : base(0)
        {
            this.Lpar = lpar;
            this.Exprs = exprs;
            this.PostfixExpr = postfixExpr;
            this.Colon = colon;
            this.Underscore = underscore;
            this.Multiply = multiply;
            this.Rpar = rpar;
        }

        [ExcludeFromCodeCoverage]
        internal SclArgumentExprsPostfixExpr(SclPunctuator lpar, Zenletia.Common.AST.Option<SclExprsComma> exprs, SclPostfixExpr postfixExpr, SclPunctuator colon, SclPunctuator underscore, SclOperator multiply, SclPunctuator rpar, ref Zenletia.Common.AST.LocationInfo locationInfo) : this(ref locationInfo, MemberValidation(lpar, postfixExpr, colon, underscore, multiply, rpar) ? lpar : default(SclPunctuator)!, exprs, postfixExpr, colon, underscore, multiply, rpar)
        {
        }

        [ExcludeFromCodeCoverage]
        protected SclArgumentExprsPostfixExpr(ref Zenletia.Common.AST.LocationInfo locationInfo, SclPunctuator lpar, Zenletia.Common.AST.Option<SclExprsComma> exprs, SclPostfixExpr postfixExpr, SclPunctuator colon, SclPunctuator underscore, SclOperator multiply, SclPunctuator rpar) : base(ref locationInfo, false)
        {
            this.Lpar = lpar;
            this.Exprs = exprs;
            this.PostfixExpr = postfixExpr;
            this.Colon = colon;
            this.Underscore = underscore;
            this.Multiply = multiply;
            this.Rpar = rpar;
        }

        [ExcludeFromCodeCoverage]
        protected SclArgumentExprsPostfixExpr(ref Zenletia.Common.AST.LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError)
        {
        }

        [ExcludeFromCodeCoverage]
        protected internal SclArgumentExprsPostfixExpr(Zenletia.Common.AST.Sequence<Zenletia.Common.AST.PlainAtom> text) : base(text)
        {
        }

        [ExcludeFromCodeCoverage]
        protected internal SclArgumentExprsPostfixExpr(ref Zenletia.Common.AST.LocationInfo locationInfo) : base(ref locationInfo, true)
        {
        }

        [ExcludeFromCodeCoverage]
        protected SclArgumentExprsPostfixExpr(Zenletia.Common.AST.PlainAtom node) : base(node)
        {
        }

        [ExcludeFromCodeCoverage]
        protected override int AstType { get { return SclConstants.ArgumentExprsPostfixExpr; } }

        /// <summary>
        /// Slot indices follow source order, from "(" through ")". Slot 1 is filled through the
        /// Option, so its effect depends on whether Exprs is present.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Zenletia.Common.AST.Slot slot)
        {
            switch (index)
            {
                case 0: return slot.Fill(this.Lpar);
                case 1: return this.Exprs.Fill(ref slot);
                case 2: return slot.Fill(this.PostfixExpr);
                case 3: return slot.Fill(this.Colon);
                case 4: return slot.Fill(this.Underscore);
                case 5: return slot.Fill(this.Multiply);
                case 6: return slot.Fill(this.Rpar);
                default: throw new System.ArgumentException("Index out of bounds");
            }
        }

        /// <summary>
        /// This count must equal the number of cases in GetSlot. A mismatch either skips a child or
        /// hits the out-of-bounds throw.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override int SlotCount { get { return 7; } }

        [ExcludeFromCodeCoverage]
        public static Zenletia.Common.AST.Factory<SclArgumentExprsPostfixExpr, SclArgumentExprsPostfixExpr.Builder> Factory { get { return factory ?? (factory = new Factory86()); } }

        [ExcludeFromCodeCoverage]
        private class Factory86
            :
            Zenletia.Common.AST.Factory<SclArgumentExprsPostfixExpr, SclArgumentExprsPostfixExpr.Builder>
        {
            protected override SclArgumentExprsPostfixExpr CreateErrorNode(ref Zenletia.Common.AST.LocationInfo location)
            {
                return new SclArgumentExprsPostfixExpr(ref location);
            }

            protected override SclArgumentExprsPostfixExpr CreateErrorNode(Zenletia.Common.AST.Sequence<Zenletia.Common.AST.PlainAtom> text)
            {
                return new SclArgumentExprsPostfixExpr(text);
            }

            public override SclArgumentExprsPostfixExpr.Builder CreateBuilder(SclArgumentExprsPostfixExpr node) { return new SclArgumentExprsPostfixExpr.Builder(node); }
        }

        private static Factory86? factory = null;

        [ExcludeFromCodeCoverage]
        public SclArgumentExprsPostfixExpr Copy(System.Nullable<Zenletia.Common.AST.Option<SclExprsComma>> exprs = default(System.Nullable<Zenletia.Common.AST.Option<SclExprsComma>>), SclPostfixExpr postfixExpr = default(SclPostfixExpr)!, Zenletia.Common.Tools.ICopyTrackerTokenSource? trackerTokenSource = null)
        {
            // Copy can only change Exprs and PostfixExpr; every token is reused from this node.
            // The nullable wrapper tells "not given" (keep this.Exprs) apart from an explicit
            // empty Option (clear it).
            var result = SclEmit.Instance.CreateArgumentExprsPostfixExpr(this.Lpar, exprs.HasValue ? exprs.Value : this.Exprs, postfixExpr ?? this.PostfixExpr, this.Colon, this.Underscore, this.Multiply, this.Rpar);
            TrackCopy(result, trackerTokenSource);
            return result;
        }

        [ExcludeFromCodeCoverage]
        protected override Zenletia.Common.AST.Compound Replace(Zenletia.Common.Tools.ReplacerContext ctx)
        {
            return SclEmit.Instance.CreateArgumentExprsPostfixExpr(ctx.Apply(this.Lpar), ctx.Apply(this.Exprs), ctx.Apply(this.PostfixExpr), ctx.Apply(this.Colon), ctx.Apply(this.Underscore), ctx.Apply(this.Multiply), ctx.Apply(this.Rpar));
        }


        /// <summary>
        /// This key identifies the type in serialized data. If it changes, streams that were
        /// written earlier can no longer be matched to this serializer.
        /// </summary>
        private const long uniqueKey = 637679415034367668L;


        /// <summary>
        /// The Export attribute lets MEF discover this serializer as an ISerializerDelegate, so it
        /// is never registered by hand.
        /// </summary>
        [ExcludeFromCodeCoverage]
        [System.ComponentModel.Composition.Export(typeof(Zenletia.Common.Serialization.ISerializerDelegate))]
        internal class Serializer : Zenletia.Common.AST.Compound.CompoundSerializer<SclArgumentExprsPostfixExpr>
        {
            public override long Key { get { return SclArgumentExprsPostfixExpr.uniqueKey; } }

            protected override void WriteChildren(SclArgumentExprsPostfixExpr node, Zenletia.Common.Serialization.SerializerContext ctx)
            {
                ctx.Write(node.Lpar);
                node.Exprs.Serialize(ctx);
                ctx.Write(node.PostfixExpr);
                ctx.Write(node.Colon);
                ctx.Write(node.Underscore);
                ctx.Write(node.Multiply);
                ctx.Write(node.Rpar);
            }

            protected override SclArgumentExprsPostfixExpr CreateObject(Zenletia.Common.Serialization.SerializerContext ctx)
            {
                // These reads must follow the write order in WriteChildren exactly. The Option
                // read sits second, matching Exprs.Serialize, and any reordering on one side
                // corrupts deserialization of every later field.
                return new SclArgumentExprsPostfixExpr((SclPunctuator)ctx.Read(), Zenletia.Common.AST.Option<SclExprsComma>.Read(ctx), (SclPostfixExpr)ctx.Read(), (SclPunctuator)ctx.Read(), (SclPunctuator)ctx.Read(), (SclOperator)ctx.Read(), (SclPunctuator)ctx.Read(), 0);
            }
        }


        [ExcludeFromCodeCoverage]
        public class Builder
            :
            Zenletia.Common.AST.CompoundBuilder<SclArgumentExprsPostfixExpr>
        {
            public Builder(SclArgumentExprsPostfixExpr? origin = null)
                :
                base(origin)
            {
                if (origin is not null)
                {
                    // An empty Exprs on the origin leaves the builder member unset, and BuildImpl
                    // then turns that back into an empty Option.
                    if (origin.Exprs.HasValue) { this.exprs.Value = origin.Exprs.Value; }
                    this.postfixExpr.Value = origin.PostfixExpr;
                }
            }

            public override int TypeId => SclConstants.ArgumentExprsPostfixExpr;

            private Zenletia.Common.AST.BaseBuilder.Member<SclExprsComma> exprs;

            public SclExprsComma Exprs
            {
                get
                {
                    return this.exprs.Value;
                }
                set
                {
                    // Unlike PostfixExpr, this setter accepts null, because Exprs is optional.
                    this.exprs.SetValue(value, this);
                }
            }

            public TBuilder GetExprsBuilder<TNode, TBuilder>(Zenletia.Common.AST.IBuilderFactory<TNode, TBuilder> factory) where TNode : SclExprsComma where TBuilder : Zenletia.Common.AST.BaseBuilder, Zenletia.Common.AST.IAstBuilder<TNode>
            {
                return this.GetBuilder<SclExprsComma, TNode, TBuilder>(factory, ref this.exprs);
            }

            public SclExprsComma.Builder GetExprsBuilder()
            {
                return GetExprsBuilder(SclExprsComma.Factory);
            }

            public void SetExprsBuilder<TNode>(Zenletia.Common.AST.IAstBuilder<TNode> builder) where TNode : SclExprsComma
            {
                this.exprs.SetBuilder(builder, this);
            }

            public Zenletia.Common.AST.MemberProxy<SclExprsComma> GetExprsSlot()
            {
                return CreateMemberProxy(this, static (builder) => ref builder.exprs);
            }

            private Zenletia.Common.AST.BaseBuilder.Member<SclPostfixExpr> postfixExpr;

            public SclPostfixExpr PostfixExpr
            {
                get
                {
                    return this.postfixExpr.Value;
                }
                set
                {
                    // PostfixExpr is required, so null is rejected here, when it is set, rather
                    // than later when the node is built.
                    this.postfixExpr.SetValue(value ?? throw new System.ArgumentNullException(nameof(value), "PostfixExpr value can't be null."), this);
                }
            }

            public TBuilder GetPostfixExprBuilder<TNode, TBuilder>(Zenletia.Common.AST.IBuilderFactory<TNode, TBuilder> factory) where TNode : SclPostfixExpr where TBuilder : Zenletia.Common.AST.BaseBuilder, Zenletia.Common.AST.IAstBuilder<TNode>
            {
                return this.GetBuilder<SclPostfixExpr, TNode, TBuilder>(factory, ref this.postfixExpr);
            }

            public void SetPostfixExprBuilder<TNode>(Zenletia.Common.AST.IAstBuilder<TNode> builder) where TNode : SclPostfixExpr
            {
                this.postfixExpr.SetBuilder(builder, this);
            }

            public Zenletia.Common.AST.MemberProxy<SclPostfixExpr> GetPostfixExprSlot()
            {
                return CreateMemberProxy(this, static (builder) => ref builder.postfixExpr);
            }

            protected override SclArgumentExprsPostfixExpr BuildImpl()
            {
                if (this.Origin is not null)
                {
                    // Origin present: Exprs is passed as a non-null Option, so Copy uses it
                    // instead of the origin's. An attached builder wins over the stored value, and
                    // an unset member yields an empty Option, which drops the origin's Exprs
                    // rather than keeping it.
                    return this.Origin.Copy((((SclExprsComma.Builder?)this.exprs.Builder)?.Build() ?? this.exprs.Value), this.postfixExpr.GetValue(), CopyTrackerToken);
                }
                else
                {
                    try
                    {
                        // No origin: only PostfixExpr and Exprs come from the builder, and
                        // Comments is passed on. The punctuators and the multiply operator are not
                        // builder members, so SclEmit.Instance.ArgumentExprsPostfixExpr has to
                        // supply them.
                        return SclEmit.Instance.ArgumentExprsPostfixExpr(this.postfixExpr.GetValue(), (((SclExprsComma.Builder?)this.exprs.Builder)?.Build() ?? this.exprs.Value), Comments);
                    }
                    catch (System.ArgumentNullException __e)
                    {
                        throw GetMissingMemberException(__e);
                    }
                }
            }
        }
    }
}
#pragma warning restore 108, 168
