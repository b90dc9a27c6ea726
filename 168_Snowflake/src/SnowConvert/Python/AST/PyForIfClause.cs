/*
 * Models a Python for-if clause node as an immutable compound. The node holds an optional async
 * marker, the for keyword, the targets, the in keyword, the iterated expression and a sequence of
 * if filters. The internal constructors null-check every member except Async and then chain to
 * protected constructors that store the fields; the serializer and the error factory call the
 * protected constructors directly. GetSlot, Replace and the serializer all walk the six members in
 * the same fixed order. New nodes come from Copy, which swaps chosen members and tracks the copy,
 * or from the nested Builder, whose BuildImpl calls Copy when it wraps an existing node and PyEmit
 * otherwise.
 */
using System;
using System.Collections.Immutable;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;

namespace Snowflake.SnowConvert.Python.AST
{
    public class PyForIfClause : PyCompound
    {
        #region Members
        
        /// <summary>
        /// Async is the only optional member: an empty Option means the clause has no async marker,
        /// and MemberValidation does not check it.
        /// </summary>
        public readonly Option<PyAsync> Async;
        public readonly PyKeyword For;
        public readonly PyStarTargets StarTargets;
        public readonly PyKeyword In;
        public readonly PyFExpr FExpr;
        /// <summary>
        /// The sequence of if filters must itself be non-null.
        /// </summary>
        public readonly Sequence<PyIfFExpr> IfFExpr;

        #endregion

        public const string NodeName = "ForIfClause";

        /// <summary>
        /// The clause takes its name from its targets, so what GetName reports changes whenever
        /// StarTargets is replaced.
        /// </summary>
        public override string GetName() => StarTargets.GetName();

        #region Constructors

        /// <summary>
        /// Returns true or throws, so it can sit inside a constructor initializer and run before
        /// the delegated constructor. Only the first null member is reported, checked in the order
        /// For, StarTargets, In, FExpr, IfFExpr; for example, with both StarTargets and FExpr null,
        /// the exception names StarTargets.
        /// </summary>
        [ExcludeFromCodeCoverage]
        static bool MemberValidation(PyKeyword @for, PyStarTargets starTargets, PyKeyword @in, PyFExpr fExpr, Sequence<PyIfFExpr> ifFExpr)
        {
            string argName =
                @for == null ? "For" :
                starTargets == null ? "StarTargets" :
                @in == null ? "In" :
                fExpr == null ? "FExpr" :
                ifFExpr == null ? "IfFExpr" :
                null;
            if (argName != null)
                throw new ArgumentNullException(argName, "PyForIfClause must not contain null members.");
            return true;
        }

        /// <summary>
        /// When validation returns, the ternary always yields async, because MemberValidation
        /// throws instead of returning false. This lets the check run before chaining to the
        /// storing constructor.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal PyForIfClause(Option<PyAsync> async, PyKeyword @for, PyStarTargets starTargets, PyKeyword @in, PyFExpr fExpr, Sequence<PyIfFExpr> ifFExpr) : this(MemberValidation(@for, starTargets, @in, fExpr, ifFExpr) ? async : default, @for, starTargets, @in, fExpr, ifFExpr, 0) { }

        /// <summary>
        /// Uses the same validation as above, but chains to the location-aware constructor with
        /// isError false, so the node keeps its source position.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal PyForIfClause(Option<PyAsync> async, PyKeyword @for, PyStarTargets starTargets, PyKeyword @in, PyFExpr fExpr, Sequence<PyIfFExpr> ifFExpr, ref LocationInfo locationInfo) : this(ref locationInfo, MemberValidation(@for, starTargets, @in, fExpr, ifFExpr) ? async : default, @for, starTargets, @in, fExpr, ifFExpr) { }

        /// <summary>
        /// The __filler parameter only makes this overload's signature distinct from the validating
        /// internal one. It stores the fields without null checks, and the serializer creates nodes
        /// this way.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected PyForIfClause(Option<PyAsync> async, PyKeyword @for, PyStarTargets starTargets, PyKeyword @in, PyFExpr fExpr, Sequence<PyIfFExpr> ifFExpr, int __filler)
            : base(0)
        {
            Async = async;
            For = @for;
            StarTargets = starTargets;
            In = @in;
            FExpr = fExpr;
            IfFExpr = ifFExpr;
        }

        [ExcludeFromCodeCoverage]
        protected PyForIfClause(ref LocationInfo locationInfo, Option<PyAsync> async, PyKeyword @for, PyStarTargets starTargets, PyKeyword @in, PyFExpr fExpr, Sequence<PyIfFExpr> ifFExpr)
            : base(ref locationInfo, false)
        {
            Async = async;
            For = @for;
            StarTargets = starTargets;
            In = @in;
            FExpr = fExpr;
            IfFExpr = ifFExpr;
        }

        /// <summary>
        /// The error-node constructors assign none of the member fields.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected PyForIfClause(ref LocationInfo locationInfo, bool isError)
            : base(ref locationInfo, isError)
        {
        }

        [ExcludeFromCodeCoverage]
        protected internal PyForIfClause(Sequence<PlainAtom> text)
            : base(text)
        {
        }

        /// <summary>
        /// The factory's CreateErrorNode(ref LocationInfo) uses this constructor, and it always
        /// marks the node as an error.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal PyForIfClause(ref LocationInfo locationInfo)
            : base(ref locationInfo, true)
        {
        }

        [ExcludeFromCodeCoverage]
        protected PyForIfClause(PlainAtom node)
            : base(node)
        {
        }

        #endregion

        #region Internals

        [ExcludeFromCodeCoverage]
        protected override int AstType => PyConstants.ForIfClause;

        /// <summary>
        /// Slot indexes 0 to 5 follow declaration order. The optional Async and the IfFExpr
        /// sequence fill the slot through their own Fill; the single nodes go through slot.Fill.
        /// Any other index throws ArgumentException.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            switch (index)
            {
                case (0): return Async.Fill(ref slot);
                case (1): return slot.Fill(For);
                case (2): return slot.Fill(StarTargets);
                case (3): return slot.Fill(In);
                case (4): return slot.Fill(FExpr);
                case (5): return IfFExpr.Fill(ref slot);
            }
            throw new ArgumentException("Index out of bounds");
        }

        /// <summary>
        /// Must stay equal to the number of cases handled in GetSlot.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override int SlotCount => 6;

        #endregion

        #region Factory

        /// <summary>
        /// Created on the first access to Factory and then reused for every later call.
        /// </summary>
        private static Factory334 factory;

        [ExcludeFromCodeCoverage]
        public static Factory<PyForIfClause, Builder> Factory => factory ?? (factory = new Factory334());

        [ExcludeFromCodeCoverage]
        private class Factory334 : Factory<PyForIfClause, Builder>
        {
            /// <summary>
            /// Error nodes built from a location or from raw text come from the constructors that
            /// set no members.
            /// </summary>
            protected override PyForIfClause CreateErrorNode(ref LocationInfo location) => new PyForIfClause(ref location);
            protected override PyForIfClause CreateErrorNode(Sequence<PlainAtom> text) => new PyForIfClause(text);
            public override Builder CreateBuilder(PyForIfClause node) => new Builder(node);
        }

        #endregion

        #region Copy and Replace

        /// <summary>
        /// An argument left null keeps this node's value. async has three states: null keeps Async,
        /// true puts in a fresh PyEmit async node, and false clears it. For example, Copy(async:
        /// false) on a clause with an async marker returns one without it. For and In are always
        /// taken from this node, and the result is registered with TrackCopy.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public PyForIfClause Copy(bool? async = null, PyStarTargets starTargets = null, PyFExpr fExpr = null, Sequence<PyIfFExpr> ifFExpr = null, ICopyTrackerTokenSource trackerTokenSource = null)
        {
            var result = PyEmit.Instance.CreateForIfClause(
                async.HasValue ? async.Value == true ? (Option<PyAsync>)PyEmit.Instance.Async() : (Option<PyAsync>)Option.Empty : Async,
                For,
                starTargets ?? StarTargets,
                In,
                fExpr ?? FExpr,
                ifFExpr ?? IfFExpr);
            TrackCopy(result, trackerTokenSource);
            return result;
        }

        /// <summary>
        /// Passes every member, the keywords included, through the replacer context in slot order
        /// and rebuilds the clause from the results.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx)
        {
            return PyEmit.Instance.CreateForIfClause(
                ctx.Apply<PyAsync>(Async),
                ctx.Apply<PyKeyword>(For),
                ctx.Apply<PyStarTargets>(StarTargets),
                ctx.Apply<PyKeyword>(In),
                ctx.Apply<PyFExpr>(FExpr),
                ctx.Apply<PyIfFExpr>(IfFExpr));
        }

        #endregion

        #region Serializer

        /// <summary>
        /// The Export attribute lets MEF composition discover this serializer as an
        /// ISerializerDelegate.
        /// </summary>
        [ExcludeFromCodeCoverage]
        [Export(typeof(ISerializerDelegate))]
        internal class Serializer : CompoundSerializer<PyForIfClause>
        {
            /// <summary>
            /// A fixed constant that this serializer reports as its Key; it is not derived from the
            /// type.
            /// </summary>
            const long uniqueKey = 638309936253201310L;
            public override long Key => uniqueKey;

            /// <summary>
            /// Writes the members in slot order, and CreateObject must read them back in exactly
            /// this order.
            /// </summary>
            protected override void WriteChildren(PyForIfClause node, SerializerContext ctx)
            {
                node.Async.Serialize(ctx);
                ctx.Write<PyKeyword>(node.For);
                ctx.Write<PyStarTargets>(node.StarTargets);
                ctx.Write<PyKeyword>(node.In);
                ctx.Write<PyFExpr>(node.FExpr);
                node.IfFExpr.Serialize(ctx);
            }

            /// <summary>
            /// Reads the members in write order and calls the non-validating constructor through
            /// __filler, so deserialized nodes skip MemberValidation.
            /// </summary>
            protected override PyForIfClause CreateObject(SerializerContext ctx) =>
                new PyForIfClause(
                    Option<PyAsync>.Read(ctx),
                    (PyKeyword)ctx.Read(),
                    (PyStarTargets)ctx.Read(),
                    (PyKeyword)ctx.Read(),
                    (PyFExpr)ctx.Read(),
                    Sequence<PyIfFExpr>.Read(ctx),

            __filler: 0);
        }

        #endregion

        #region Builder

        [ExcludeFromCodeCoverage]
        public class Builder : CompoundBuilder<PyForIfClause>
        {
            /// <summary>
            /// Copies the editable members from origin. For and In have no builder fields, so they
            /// carry over only through Copy in BuildImpl.
            /// </summary>
            public Builder(PyForIfClause origin = null) : base(origin)
            {
                if (origin != null)
                {
                    // async becomes true only when origin has an async marker; otherwise it stays
                    // null, which Copy reads as keeping the origin's value.
                    if (origin.Async.HasValue) async = origin.Async.HasValue;
                    this.starTargets.Value = origin.StarTargets;
                    this.fExpr.Value = origin.FExpr;
                    ifFExpr = origin.IfFExpr;
                }
            }

            public override int TypeId => PyConstants.ForIfClause;

            #region Async
        
            /// <summary>
            /// A three-state flag handed unchanged to Copy or PyEmit. In Copy, null keeps the
            /// origin's marker, true adds one and false removes it.
            /// </summary>
            bool? async;

            public bool? Async
            {
                get
                {
                    return async;
                }
                set
                {
                    async = value;
                    // Marks the builder as modified on every set, even when the value does not
                    // change.
                    SetModified();
                }
            }

            #endregion

            #region StarTargets

            Member<PyStarTargets> starTargets;

            public PyStarTargets StarTargets
            {
                get { return starTargets.Value; }
                set { starTargets.SetValue(value ?? throw new ArgumentNullException("value", "StarTargets value can't be null."), this); }
            }

            /// <summary>
            /// Gets a builder node for member StarTargets.
            /// </summary>
            /// <typeparam name="TNode">The type of the node builder factory.</typeparam>
            /// <typeparam name="TBuilder">The type of the node builder.</typeparam>
            /// <param name="factory">A builder factory associated with the node.</param>
            /// <returns>Returns the node builder.</returns>
            public TBuilder GetStarTargetsBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
                where TNode : PyStarTargets
                where TBuilder : BaseBuilder, IAstBuilder<TNode>
            {
                return ((IBaseBuilder)this).GetBuilder<PyStarTargets, TNode, TBuilder>(factory, ref this.starTargets);
            }
            
            /// <summary>
            /// Sets a node builder as node builder for member StarTargets.
            /// </summary>
            /// <typeparam name="TNode">The builder node type.</typeparam>
            /// <param name="builder">The value to be assigned.</param>
            public void SetStarTargetsBuilder<TNode>(IAstBuilder<TNode> builder)
                where TNode : PyStarTargets
            {
                this.starTargets.SetBuilder(builder, this);
            }

            /// <summary>
            /// Gets a MemberProxy associated with StarTargets member.
            /// </summary>
            /// <returns>The MemberProxy.</returns>
            public MemberProxy<PyStarTargets> GetStarTargetsSlot()
            {
                // The lambda returns a reference to the starTargets field, so the proxy works on
                // the builder's own field rather than on a copy of it.
                return CreateMemberProxy<PyForIfClause.Builder, PyStarTargets>(this, t => ref t.starTargets);
            }

            #endregion

            #region FExpr

            Member<PyFExpr> fExpr;

            public PyFExpr FExpr
            {
                get { return fExpr.Value; }
                set { fExpr.SetValue(value ?? throw new ArgumentNullException("value", "FExpr value can't be null."), this); }
            }

            /// <summary>
            /// Gets a builder node for member FExpr.
            /// </summary>
            /// <typeparam name="TNode">The type of the node builder factory.</typeparam>
            /// <typeparam name="TBuilder">The type of the node builder.</typeparam>
            /// <param name="factory">A builder factory associated with the node.</param>
            /// <returns>Returns the node builder.</returns>
            public TBuilder GetFExprBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
                where TNode : PyFExpr
                where TBuilder : BaseBuilder, IAstBuilder<TNode>
            {
                return ((IBaseBuilder)this).GetBuilder<PyFExpr, TNode, TBuilder>(factory, ref this.fExpr);
            }
            
            /// <summary>
            /// Sets a node builder as node builder for member FExpr.
            /// </summary>
            /// <typeparam name="TNode">The builder node type.</typeparam>
            /// <param name="builder">The value to be assigned.</param>
            public void SetFExprBuilder<TNode>(IAstBuilder<TNode> builder)
                where TNode : PyFExpr
            {
                this.fExpr.SetBuilder(builder, this);
            }

            /// <summary>
            /// Gets a MemberProxy associated with FExpr member.
            /// </summary>
            /// <returns>The MemberProxy.</returns>
            public MemberProxy<PyFExpr> GetFExprSlot()
            {
                return CreateMemberProxy<PyForIfClause.Builder, PyFExpr>(this, t => ref t.fExpr);
            }

            #endregion

            #region IfFExpr

            Sequence<PyIfFExpr> ifFExpr;
            /// <summary>
            /// Created lazily from ifFExpr. Once it exists, its Build result takes precedence over
            /// ifFExpr in BuildImpl.
            /// </summary>
            SequenceBuilder<PyIfFExpr> ifFExprBuilder;
        
            public SequenceBuilder<PyIfFExpr> IfFExprBuilder
            {
                get
                {
                    return ifFExprBuilder ?? (ifFExprBuilder = CreateSequenceBuilder(this.ifFExpr));
                }
            }

            public Sequence<PyIfFExpr> IfFExpr
            {
                get
                {
                    return ifFExpr;
                }
                set
                {
                    ifFExpr = value;
                    SetModified();
                    // Dropping the cached sequence builder lets the newly assigned sequence take
                    // effect; otherwise BuildImpl would keep using the old builder's contents.
                    ifFExprBuilder = null;
                }
            }

            #endregion
        
            /// <summary>
            /// With an origin, the node is built by Copy, where any null member means keeping the
            /// origin's value. Without an origin, PyEmit creates a fresh clause, and an
            /// ArgumentNullException for a missing required member becomes the builder's
            /// missing-member exception.
            /// </summary>
            protected override PyForIfClause BuildImpl()
            {
                if (Origin != null)
                    return Origin.Copy(async, starTargets.GetValue(), fExpr.GetValue(), ifFExprBuilder?.Build() ?? ifFExpr, CopyTrackerToken);

                try
                {
                    return PyEmit.Instance.ForIfClause(starTargets.GetValue(), fExpr.GetValue(), async, ifFExprBuilder?.Build() ?? ifFExpr, Comments);
                }
                catch (ArgumentNullException e)
                {
                    throw GetMissingMemberException(e);
                }
            }
        }

        #endregion
    }
}
