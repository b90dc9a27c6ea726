/*
 * Models a Scala try expression as an immutable node with a required keyword and try clause, plus
 * an optional catch clause and an optional finally clause held in Option wrappers. The validating
 * constructors check only the two required children and store the options as given. The four
 * children are exposed as slots 0 to 3 and serialized in that order. They are rebuilt by the
 * nested Builder, which either copies an origin node or asks SclEmit for a new one. Copy and
 * Replace both create their result through SclEmit.Instance.CreateTryExpr1.
 */
#pragma warning disable
namespace Snowflake.SnowConvert.Scala.AST
{
    using System;
    using System.ComponentModel.Composition;
    using System.Collections.Immutable;
    using System.Diagnostics.CodeAnalysis;
    using Zenletia.Common.Serialization;
    using Zenletia.Common.AST;
    using Zenletia.Common.Tools;
    using AST;
    /// <summary>
    ///   Represents a TryExpr1 node.
    /// </summary>
    public class SclTryExpr1 : SclExpr1
    {

        /// <summary>
        ///   Gets the node(s) for the Try slot.
        /// </summary>
        public readonly SclKeyword Try;

        /// <summary>
        ///   Gets the node(s) for the TryClause slot.
        /// </summary>
        public readonly SclTryClause TryClause;

        /// <summary>
        ///   Gets the node(s) for the CatchClause slot.
        /// </summary>
        public readonly Zenletia.Common.AST.Option<SclCatchClause> CatchClause;

        /// <summary>
        ///   Gets the node(s) for the FinallyClause slot.
        /// </summary>
        public readonly Zenletia.Common.AST.Option<SclFinallyClause> FinallyClause;

        public const string NodeName = "TryExpr1";

        /// <summary>
        /// Runs MemberValidation inside the chained-constructor argument, so a null Try or
        /// TryClause throws before base(0) runs; catchClause and finallyClause pass through
        /// unchecked.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage()]
        internal SclTryExpr1( SclKeyword @try, SclTryClause tryClause, Zenletia.Common.AST.Option<SclCatchClause> catchClause, Zenletia.Common.AST.Option<SclFinallyClause> finallyClause
        ) :
        this( MemberValidation(@try, tryClause)
            ? @try 
            : null
            , 
            tryClause
            , 
            catchClause
            , 
            finallyClause
            , 0)
        {
        }

        /// <summary>
        /// Checks Try before TryClause, so with both null the exception names "Try"; for example
        /// (k, null) throws with parameter name "TryClause". It never returns false, and the bool
        /// only lets it be called in a constructor initializer.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage()]
        private static bool MemberValidation(SclKeyword @try, SclTryClause tryClause)
        {
            var memberValidationError = null != @try
                ? null == tryClause ? "TryClause" : null
                : "Try";

            if (null != memberValidationError) {
                throw new ArgumentNullException(memberValidationError, "SclTryExpr1 must not contain null members.");
            }
        
            return true;
        }

        /// <summary>
        /// Stores all four children without validation; the serializer's CreateObject reaches this
        /// overload through its trailing 0.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage()]
        protected SclTryExpr1( SclKeyword @try, SclTryClause tryClause, Zenletia.Common.AST.Option<SclCatchClause> catchClause, Zenletia.Common.AST.Option<SclFinallyClause> finallyClause
            , int __filler
            )
            : base(0)
        {
            Try = @try;
            TryClause = tryClause;
            CatchClause = catchClause;
            FinallyClause = finallyClause;
        }

        /// <summary>
        /// Validates like the first constructor and forwards a source location to the overload that
        /// passes false as the base error flag.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage()]
        internal SclTryExpr1(SclKeyword @try, SclTryClause tryClause, Zenletia.Common.AST.Option<SclCatchClause> catchClause, Zenletia.Common.AST.Option<SclFinallyClause> finallyClause
            , ref LocationInfo locationInfo
        ) : this(ref locationInfo, MemberValidation(@try, tryClause)
            ? @try 
            : null
            , tryClause
            , catchClause
            , finallyClause)
        {
        }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage()]
        protected SclTryExpr1(ref LocationInfo locationInfo, SclKeyword @try, SclTryClause tryClause, Zenletia.Common.AST.Option<SclCatchClause> catchClause, Zenletia.Common.AST.Option<SclFinallyClause> finallyClause)
            : base(ref locationInfo, false)
        {
            Try = @try;
            TryClause = tryClause;
            CatchClause = catchClause;
            FinallyClause = finallyClause;
        }

        /// <summary>
        /// Lets a subclass set the error flag itself; no children are assigned.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage()]
        protected SclTryExpr1(ref LocationInfo locationInfo, bool isError)
            : base(ref locationInfo, isError)
        {
        }

        /// <summary>
        /// Error node built from raw text, used by Factory120; none of the four fields is assigned.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage()]
        protected internal SclTryExpr1(Sequence<PlainAtom> text)
            : base(text)
        {
        }

        /// <summary>
        /// Error node with only a location; true marks it as an error.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage()]
        protected internal SclTryExpr1(ref LocationInfo locationInfo)
            : base(ref locationInfo, true)
        {
        }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage()]
        protected SclTryExpr1(PlainAtom node)
            : base(node)
        {
        }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage()]
        protected override int AstType { get { return SclConstants.TryExpr1; } }

        /// <summary>
        /// Slots 0 and 1 are filled directly from the required children. Slots 2 and 3 are filled
        /// by each Option through its own Fill, which decides what an absent clause puts into the
        /// slot. Indices outside 0 to 3 throw ArgumentException.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage()]
        protected override int GetSlot(int index, ref Slot slot)
        {
            switch (index)
            {
                case 0:
                    return slot.Fill(Try);
                case 1:
                    return slot.Fill(TryClause);
                case 2:
                    return CatchClause.Fill(ref slot);
                case 3:
                    return FinallyClause.Fill(ref slot);
                default:
                    throw new System.ArgumentException("Index out of bounds");
            }
        }

        /// <summary>
        /// Must stay equal to the number of cases handled in GetSlot.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage()]
        protected override int SlotCount { get { return 4; } }

        /// <summary>
        /// Created on first access to Factory and reused on every later access.
        /// </summary>
        static private Factory120 factory;
        #pragma warning disable 169
        /// <summary>
        /// Returned as the serializer Key for this node kind.
        /// </summary>
        private const long uniqueKey = 637648332104509517L;
        #pragma warning restore 169

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage()]
        public static Factory<SclTryExpr1, Builder> Factory {
            get { return factory ?? (factory = new Factory120()); }
        }

        /// <summary>
        /// The option parameters are nullable, so null keeps the current clause, while any Option
        /// passed in, even one holding no clause, is used in its place. The keyword is always kept,
        /// and the new node is registered through TrackCopy before it is returned.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage()]
        public SclTryExpr1 Copy(SclTryClause tryClause =  null, Zenletia.Common.AST.Option<SclCatchClause>? catchClause = null, Zenletia.Common.AST.Option<SclFinallyClause>? finallyClause = null, ICopyTrackerTokenSource trackerTokenSource = null)
        {
            var copy = SclEmit.Instance.CreateTryExpr1(
                Try, 
                tryClause ?? TryClause, 
                catchClause ?? CatchClause, 
                finallyClause ?? FinallyClause
            );

            TrackCopy(copy, trackerTokenSource);
            return copy;
        }

        /// <summary>
        /// Applies the replacer to all four children, the two Options included, and builds the
        /// result through the same call as Copy.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage()]
        protected override Compound Replace(ReplacerContext ctx) {
            return SclEmit.Instance.CreateTryExpr1(ctx.Apply(this.Try), ctx.Apply(this.TryClause), ctx.Apply(this.CatchClause), ctx.Apply(this.FinallyClause));
        }

        /// <summary>
        ///   Factory class for creating SclTryExpr1 nodes in a convenient and
        ///   consistent way, while enforcing all structural constrains.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage()]
        private class Factory120 : Factory<SclTryExpr1, Builder>
        {
            /// <summary>
            /// Supplies the two kinds of error node and the builder for this type to the shared
            /// Factory base.
            /// </summary>
            protected override SclTryExpr1 CreateErrorNode(ref LocationInfo location)
            {
                return new SclTryExpr1(ref location);
            }

            protected override SclTryExpr1 CreateErrorNode(Sequence<PlainAtom> text)
            {
                return new SclTryExpr1(text);
            }

            public override Builder CreateBuilder(SclTryExpr1 node)
            {
                return new Builder(node);
            }
        }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage()]
        [Export(typeof(ISerializerDelegate))]
        internal class Serializer : Compound.CompoundSerializer<SclTryExpr1>
        {
            public override long Key { get { return SclTryExpr1.uniqueKey; } }

            /// <summary>
            /// The required children are written directly, then each Option serializes itself.
            /// CreateObject reads the four back in the same order through Option.Read, so both
            /// methods must change together.
            /// </summary>
            protected override void WriteChildren(SclTryExpr1 node, SerializerContext ctx)
            {
                ctx.Write<SclKeyword>(node.Try);
                ctx.Write<SclTryClause>(node.TryClause);
                node.CatchClause.Serialize(ctx);
                node.FinallyClause.Serialize(ctx);
            }

            /// <summary>
            /// Goes through the overload that skips MemberValidation, so the values read are stored
            /// as they come.
            /// </summary>
            protected override SclTryExpr1 CreateObject(SerializerContext ctx)
            {
                return new AST.SclTryExpr1(
                    (SclKeyword)ctx.Read(), (SclTryClause)ctx.Read(), Zenletia.Common.AST.Option<SclCatchClause>.Read(ctx), Zenletia.Common.AST.Option<SclFinallyClause>.Read(ctx)
                    , 0
                );
            }
        }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage()]
        public class Builder : CompoundBuilder<SclTryExpr1>
        {
            /// <summary>
            /// The keyword has no builder member, so a copied origin keeps its own keyword, and a
            /// new node is emitted from the clauses and Comments alone.
            /// </summary>
            private BaseBuilder.Member<SclTryClause> tryClause;
            private BaseBuilder.Member<SclCatchClause> catchClause;
            private BaseBuilder.Member<SclFinallyClause> finallyClause;
            
            [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage()]
            public Builder(SclTryExpr1 origin = null) : base(origin)
            {
                // Each optional clause is copied only when the origin holds one; an absent clause
                // leaves its member unset.
                if (null != origin)
                {
                    this.tryClause.Value = origin.TryClause;
                    if (origin.CatchClause.HasValue) {
                        this.catchClause.Value = origin.CatchClause.Value;
                    }
                    if (origin.FinallyClause.HasValue) {
                        this.finallyClause.Value = origin.FinallyClause.Value;
                    }
                }
            }

            public override int TypeId { get { return SclConstants.TryExpr1; } }

            /// <summary>
            /// Gets or sets the <code>SclTryExpr1.TryClause</code> member null safe value.
            /// </summary> 
            public SclTryClause TryClause {
                get { return tryClause.Value; }
                // Rejects null, so the required clause cannot be cleared through the builder.
                set { tryClause.SetValue(value ?? throw new ArgumentNullException(nameof(value), "TryClause value can't be null."), this); }
            }

            /// <summary>
            /// Gets the <code>SclTryExpr1.TryClause</code> member builder and sets it if needed.
            /// </summary> 
            public TBuilder GetTryClauseBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
                where TNode : SclTryClause
                where TBuilder : BaseBuilder, IAstBuilder<TNode>
            {
                // Needs a caller-supplied factory. Unlike the optional clauses there is no
                // parameterless overload, because the abstract SclTryClause has no Factory of its
                // own.
                return GetBuilder<SclTryClause, TNode, TBuilder>(factory, ref tryClause);
            }

            /// <summary>
            /// Sets the builder for the <code>SclTryExpr1.TryClause</code> member.
            /// </summary> 
            public void SetTryClauseBuilder<TNode>(IAstBuilder<TNode> builder)
                where TNode : SclTryClause
            {
                tryClause.SetBuilder(builder, this);
            }

            /// <summary>
            /// Creates and returns a member proxy of this builder pointing to the member <code>SclTryExpr1.TryClause</code>. 
            /// </summary>
            public MemberProxy<SclTryClause> GetTryClauseSlot()
            {
                // The static lambda returns a reference to the field, so the proxy works on this
                // builder's storage without capturing anything.
                return CreateMemberProxy(this, static @this => { return ref @this.tryClause; });
            }

            /// <summary>
            /// Gets or sets the <code>SclTryExpr1.CatchClause</code> member value. This member is optional and can be null.
            /// </summary> 
            public SclCatchClause CatchClause {
                get { return catchClause.Value; }
                // Accepts null, unlike the TryClause setter, because this clause is optional.
                set { catchClause.SetValue(value, this); }
            }

            /// <summary>
            /// Gets the <code>SclTryExpr1.CatchClause</code> member builder and sets it if needed.
            /// </summary> 
            public TBuilder GetCatchClauseBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
                where TNode : SclCatchClause
                where TBuilder : BaseBuilder, IAstBuilder<TNode>
            {
                return GetBuilder<SclCatchClause, TNode, TBuilder>(factory, ref catchClause);
            }

            /// <summary>
            /// Gets the <code>SclTryExpr1.CatchClause</code> member builder and sets it if needed.
            /// </summary> 
            public SclCatchClause.Builder GetCatchClauseBuilder()
            {
                // Uses SclCatchClause.Factory, so the nested builder comes back typed as
                // SclCatchClause.Builder.
                return GetCatchClauseBuilder<SclCatchClause, SclCatchClause.Builder>(SclCatchClause.Factory);
            }

            /// <summary>
            /// Sets the builder for the <code>SclTryExpr1.CatchClause</code> member.
            /// </summary> 
            public void SetCatchClauseBuilder<TNode>(IAstBuilder<TNode> builder)
                where TNode : SclCatchClause
            {
                catchClause.SetBuilder(builder, this);
            }

            /// <summary>
            /// Creates and returns a member proxy of this builder pointing to the member <code>SclTryExpr1.CatchClause</code>. 
            /// </summary>
            public MemberProxy<SclCatchClause> GetCatchClauseSlot()
            {
                return CreateMemberProxy(this, static @this => { return ref @this.catchClause; });
            }

            /// <summary>
            /// Gets or sets the <code>SclTryExpr1.FinallyClause</code> member value. This member is optional and can be null.
            /// </summary> 
            public SclFinallyClause FinallyClause {
                get { return finallyClause.Value; }
                // Accepts null, the same as CatchClause.
                set { finallyClause.SetValue(value, this); }
            }

            /// <summary>
            /// Gets the <code>SclTryExpr1.FinallyClause</code> member builder and sets it if needed.
            /// </summary> 
            public TBuilder GetFinallyClauseBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
                where TNode : SclFinallyClause
                where TBuilder : BaseBuilder, IAstBuilder<TNode>
            {
                return GetBuilder<SclFinallyClause, TNode, TBuilder>(factory, ref finallyClause);
            }

            /// <summary>
            /// Gets the <code>SclTryExpr1.FinallyClause</code> member builder and sets it if needed.
            /// </summary> 
            public SclFinallyClause.Builder GetFinallyClauseBuilder()
            {
                // Uses SclFinallyClause.Factory, so the nested builder is an
                // SclFinallyClause.Builder, whose only member is Expr.
                return GetFinallyClauseBuilder<SclFinallyClause, SclFinallyClause.Builder>(SclFinallyClause.Factory);
            }

            /// <summary>
            /// Sets the builder for the <code>SclTryExpr1.FinallyClause</code> member.
            /// </summary> 
            public void SetFinallyClauseBuilder<TNode>(IAstBuilder<TNode> builder)
                where TNode : SclFinallyClause
            {
                finallyClause.SetBuilder(builder, this);
            }

            /// <summary>
            /// Creates and returns a member proxy of this builder pointing to the member <code>SclTryExpr1.FinallyClause</code>. 
            /// </summary>
            public MemberProxy<SclFinallyClause> GetFinallyClauseSlot()
            {
                return CreateMemberProxy(this, static @this => { return ref @this.finallyClause; });
            }

            /// <summary>
            /// For each optional clause, a nested builder takes priority: if one was set, its
            /// Build() result is used, otherwise the stored value, which may be null. With an
            /// origin, these go to Copy with the resolved TryClause. Otherwise SclEmit builds the
            /// node from them and the Comments, and an ArgumentNullException, such as for a missing
            /// TryClause, is rethrown through GetMissingMemberException.
            /// </summary>
            protected override SclTryExpr1 BuildImpl()
            {
                if (null != Origin)
                {
                    return Origin.Copy(
                        tryClause: tryClause.GetValue(), catchClause: catchClause.Builder?.Build() ?? catchClause.Value, finallyClause: finallyClause.Builder?.Build() ?? finallyClause.Value, trackerTokenSource: this.CopyTrackerToken);
                }

                try
                {
                    return SclEmit.Instance.TryExpr1(
                            tryClause.GetValue()
                            , catchClause.Builder?.Build() ?? catchClause.Value, finallyClause.Builder?.Build() ?? finallyClause.Value
                            , Comments
                        );
                }
                catch(ArgumentNullException e)
                {
                    throw GetMissingMemberException(e);
                }
            }
        }
    }
}
