/*
 * Provides mutable builders for three Python AST nodes: a double-star entry that wraps one
 * key/value pair, a comma-separated list of such entries with an optional extra comma, and a
 * key/value pair of two expressions. Each builder can be seeded from an existing node. Callers can
 * then replace members either directly or through nested child builders, and BuildImpl turns the
 * result into an immutable node. When seeded from an origin, the list and key/value builders
 * produce their result by copying that origin with the new members; otherwise a fresh node comes
 * from PyEmit.Instance. An ArgumentNullException raised while building is rethrown as a
 * missing-member exception.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using System.ComponentModel.Composition;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;

namespace Miberia.Python.AST
{
    [SuppressMessage("Microsoft.Maintainability", "CA1506:AvoidExcessiveClassCoupling")]
    public partial class PyDoubleStarKvpairPair : PyDoubleStarKvpair
    {
        /// <summary>
        /// Builder for the double-star entry; it holds one required key/value member and always
        /// emits a new node through PyEmit.Instance, even when it was seeded from an origin.
        /// </summary>
        [SuppressMessage("Microsoft.Maintainability", "CA1506:AvoidExcessiveClassCoupling")]
        [SuppressMessage("Microsoft.StyleCop.CSharp.MaintainabilityRules", "SA1402:FileMayOnlyContainASingleClass")]
        [ExcludeFromCodeCoverage]
        public class Builder : CompoundBuilder<PyDoubleStarKvpairPair>
        {
            /// <summary>
            /// Holds the Kvpair member, which is set either as a finished value through the
            /// property or as a nested builder through the builder methods below.
            /// </summary>
            private BaseBuilder.Member<PyKvpair> kvpair;

            public Builder(PyDoubleStarKvpairPair origin = null)
                : base(origin)
            {
                // Without an origin the member starts unset and must be supplied before Build is
                // called.
                if (origin != null)
                {
                    this.kvpair.Value = origin.Kvpair;
                }
            }

            public override int TypeId { get { return PyConstants.DoubleStarKvpairPair; } }

            public PyKvpair Kvpair 
            { 
                get { return this.kvpair.Value; }
                // A null value is rejected here with ArgumentNullException rather than being left
                // for BuildImpl to find.
                set { this.kvpair.SetValue((value) ?? throw new ArgumentNullException("value", "Kvpair value can't be null."),this); }
            }
            /// <summary>
            /// Obtains a typed child builder for the Kvpair member through the given factory; the
            /// field is passed by ref so GetBuilder can update the stored member in place.
            /// </summary>
            public TBuilder GetKvpairBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
                where TNode : PyKvpair
                where TBuilder : BaseBuilder, IAstBuilder<TNode>
                => GetBuilder<PyKvpair, TNode, TBuilder>(factory, ref this.kvpair);
            
            /// <summary>
            /// Attaches an external builder as the source of the Kvpair member instead of a
            /// finished value.
            /// </summary>
            public void SetKvpairBuilder<TNode>(IAstBuilder<TNode> builder)
                where TNode : PyKvpair
                => this.kvpair.SetBuilder(builder, this);

            /// <summary>
            /// Exposes the member through a proxy that reaches the field with a ref-returning
            /// accessor, so the proxy works on this builder's own storage.
            /// </summary>
            public MemberProxy<PyKvpair> GetKvpairSlot()
                => CreateMemberProxy(this, t => ref t.kvpair);
            
            protected override PyDoubleStarKvpairPair BuildImpl()
            {
                // Any ArgumentNullException raised while resolving the member or emitting the node
                // is turned into the exception that GetMissingMemberException reports.
                try 
                {
                    return PyEmit.Instance.DoubleStarKvpairPair((kvpair).GetValue());
                }
                catch (ArgumentNullException ex)
                {
                    throw GetMissingMemberException(ex);
                }
            }
        }
    }

    [SuppressMessage("Microsoft.Maintainability", "CA1506:AvoidExcessiveClassCoupling")]
    public partial class PyDoubleStarKvpairs : PyCompound
    {
        /// <summary>
        /// Builder for the entry list; it keeps the raw sequence, a lazily created sequence builder
        /// and a tri-state comma flag.
        /// </summary>
        [SuppressMessage("Microsoft.Maintainability", "CA1506:AvoidExcessiveClassCoupling")]
        [SuppressMessage("Microsoft.StyleCop.CSharp.MaintainabilityRules", "SA1402:FileMayOnlyContainASingleClass")]
        [ExcludeFromCodeCoverage]
        public class Builder : CompoundBuilder<PyDoubleStarKvpairs>
        {
            /// <summary>
            /// Raw sequence, either as last assigned or as copied from the origin; BuildImpl uses
            /// it only when no sequence builder exists.
            /// </summary>
            private Sequence<PyDoubleStarKvpair, PyComma> doubleStarKvpairs;
            /// <summary>
            /// Editing builder over the sequence; when it exists, its Build output takes precedence
            /// over the raw sequence in BuildImpl.
            /// </summary>
            private SequenceBuilder<PyDoubleStarKvpair, PyComma> doubleStarKvpairsBuilder;
            /// <summary>
            /// Tri-state comma flag: null keeps the origin's comma in Copy, true asks for a comma,
            /// and false asks for none.
            /// </summary>
            private bool? comma;

            public Builder(PyDoubleStarKvpairs origin = null)
                : base(origin)
            {
                if (origin != null)
                {
                    this.doubleStarKvpairs = origin.DoubleStarKvpairs;
                    // Only a present comma is recorded, as true. An absent comma leaves the flag
                    // null, which Copy treats as keeping the origin's empty option, so the result
                    // is the same.
                    if (origin.Comma.HasValue) this.comma = origin.Comma.HasValue;
                }
            }

            public override int TypeId { get { return PyConstants.DoubleStarKvpairs; } }

            /// <summary>
            /// Created on first access from the current raw sequence and cached until
            /// DoubleStarKvpairs is reassigned.
            /// </summary>
            public SequenceBuilder<PyDoubleStarKvpair, PyComma> DoubleStarKvpairsBuilder
                => doubleStarKvpairsBuilder ?? (doubleStarKvpairsBuilder = CreateSequenceBuilder(doubleStarKvpairs));
			public Sequence<PyDoubleStarKvpair, PyComma> DoubleStarKvpairs
            {
                get { return this.doubleStarKvpairs; }
                // Discarding the cached builder makes the next BuildImpl use the newly assigned
                // sequence rather than edits made to the old one.
                set { this.doubleStarKvpairs = value; this.SetModified(); doubleStarKvpairsBuilder = null; }
            }

            public bool? Comma
            {
                get { return this.comma; }
                set { this.comma = value; this.SetModified(); }
            }

            protected override PyDoubleStarKvpairs BuildImpl()
            {
                // With an origin, the node is copied: the builder's output, or else the raw
                // sequence, replaces the list, and the comma flag is forwarded. For example, with
                // comma false on an origin that has a comma, the copy gets Option.Empty.
                if (Origin != null) return Origin.Copy(((BaseBuilder<Sequence<PyDoubleStarKvpair, PyComma>>)doubleStarKvpairsBuilder)?.Build() ?? doubleStarKvpairs, comma, CopyTrackerToken);

                try 
                {
                    // Fresh construction passes the builder's Comments along. An
                    // ArgumentNullException from emission is rethrown through
                    // GetMissingMemberException.
                    return PyEmit.Instance.DoubleStarKvpairs(doubleStarKvpairs: ((BaseBuilder<Sequence<PyDoubleStarKvpair, PyComma>>)doubleStarKvpairsBuilder)?.Build() ?? doubleStarKvpairs, comma: comma, comments: Comments);
                }
                catch (ArgumentNullException ex)
                {
                    throw GetMissingMemberException(ex);
                }
            }
        }
    }

    [SuppressMessage("Microsoft.Maintainability", "CA1506:AvoidExcessiveClassCoupling")]
    public partial class PyKvpair : PyCompound
    {
        /// <summary>
        /// Builder for a key/value pair. It tracks only the two expressions, so the colon comes
        /// from the origin when copying and is otherwise left to PyEmit.Instance.Kvpair.
        /// </summary>
        [SuppressMessage("Microsoft.Maintainability", "CA1506:AvoidExcessiveClassCoupling")]
        [SuppressMessage("Microsoft.StyleCop.CSharp.MaintainabilityRules", "SA1402:FileMayOnlyContainASingleClass")]
        [ExcludeFromCodeCoverage]
        public class Builder : CompoundBuilder<PyKvpair>
        {
            private BaseBuilder.Member<PyExpr> lExpr;
            private BaseBuilder.Member<PyExpr> rExpr;

            public Builder(PyKvpair origin = null)
                : base(origin)
            {
                // Both expressions are seeded together from the origin, so a builder that is never
                // edited reproduces the origin's members.
                if (origin != null)
                {
                    this.lExpr.Value = origin.LExpr;
                    this.rExpr.Value = origin.RExpr;
                }
            }

            public override int TypeId { get { return PyConstants.Kvpair; } }

            public PyExpr LExpr 
            { 
                get { return this.lExpr.Value; }
                // A null left expression is rejected at once with ArgumentNullException.
                set { this.lExpr.SetValue((value) ?? throw new ArgumentNullException("value", "LExpr value can't be null."),this); }
            }
            /// <summary>
            /// Obtains a typed child builder for the left expression through the factory; the field
            /// is passed by ref.
            /// </summary>
            public TBuilder GetLExprBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
                where TNode : PyExpr
                where TBuilder : BaseBuilder, IAstBuilder<TNode>
                => GetBuilder<PyExpr, TNode, TBuilder>(factory, ref this.lExpr);
            
            public void SetLExprBuilder<TNode>(IAstBuilder<TNode> builder)
                where TNode : PyExpr
                => this.lExpr.SetBuilder(builder, this);

            /// <summary>
            /// Proxy over the left-expression field, reached through a ref-returning accessor.
            /// </summary>
            public MemberProxy<PyExpr> GetLExprSlot()
                => CreateMemberProxy(this, t => ref t.lExpr);
            
            public PyExpr RExpr 
            { 
                get { return this.rExpr.Value; }
                // A null right expression is rejected at once with ArgumentNullException.
                set { this.rExpr.SetValue((value) ?? throw new ArgumentNullException("value", "RExpr value can't be null."),this); }
            }
            /// <summary>
            /// Obtains a typed child builder for the right expression, in the same way as for the
            /// left one.
            /// </summary>
            public TBuilder GetRExprBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
                where TNode : PyExpr
                where TBuilder : BaseBuilder, IAstBuilder<TNode>
                => GetBuilder<PyExpr, TNode, TBuilder>(factory, ref this.rExpr);
            
            public void SetRExprBuilder<TNode>(IAstBuilder<TNode> builder)
                where TNode : PyExpr
                => this.rExpr.SetBuilder(builder, this);

            public MemberProxy<PyExpr> GetRExprSlot()
                => CreateMemberProxy(this, t => ref t.rExpr);
            
            protected override PyKvpair BuildImpl()
            {
                // Copying reuses the origin's colon token; only the two expressions are replaced.
                if (Origin != null) return Origin.Copy((lExpr).GetValue(), (rExpr).GetValue(), CopyTrackerToken);

                try 
                {
                    // Without an origin no colon is passed; the new pair is emitted from the two
                    // expressions and the builder's Comments.
                    return PyEmit.Instance.Kvpair((lExpr).GetValue(), (rExpr).GetValue(), comments: Comments);
                }
                catch (ArgumentNullException ex)
                {
                    throw GetMissingMemberException(ex);
                }
            }
        }
    }
}
