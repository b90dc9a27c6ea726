/*
 * Models a node made of a starred named expression, a comma and an optional run of further starred
 * named expressions. The internal constructors null-check the two required members through
 * MemberValidation and then chain to protected constructors that only assign fields, while the
 * Option member may be empty. GetSlot, the Serializer and Replace all treat the children in the
 * same order: StarNamedExpr, Comma, StarNamedExprs. Copy and Replace produce new nodes through
 * PyEmit. The nested Builder gathers members and either copies an origin node or asks PyEmit for a
 * fresh one.
 */
using System;
using Zenletia.Common.AST;
using Tools = Zenletia.Common.Tools;

namespace Snowflake.SnowConvert.Python.AST
{
    public class PySubjectStarNamedExpr: PySubjectExpr
    {
        public readonly PyStarNamedExpr StarNamedExpr;
        public readonly PyComma Comma;
        /// <summary>
        /// This member may hold no value, so GetSlot, the Serializer and the Builder each go
        /// through the Option's own Fill, Serialize and HasValue members instead of touching it
        /// directly.
        /// </summary>
        public readonly Option<PyStarNamedExprs> StarNamedExprs;
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public static new Factory<PySubjectStarNamedExpr, Builder> Factory =>
            factory ?? (factory = new Factory410());
        private static Factory410 factory;
        public new const string NodeName = "SubjectStarNamedExpr";
        protected override int AstType
        {
            [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
            get
            {
                return PyConstants.SubjectStarNamedExpr;
            }
        }

        /// <summary>
        /// The name comes from the first starred expression only; the comma and any trailing
        /// expressions play no part in it.
        /// </summary>
        public override string GetName() {
            return StarNamedExpr.GetName();
        }

        #region Construction
        /// <summary>
        /// MemberValidation runs inside the this(...) argument list, so a null member throws before
        /// any base constructor runs. It either returns true or throws, so the conditional passes
        /// starNamedExpr through unchanged.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        internal PySubjectStarNamedExpr(PyStarNamedExpr starNamedExpr, PyComma comma, Option<PyStarNamedExprs> starNamedExprs) : this(MemberValidation(starNamedExpr, comma) ? starNamedExpr: default(PyStarNamedExpr), comma, starNamedExprs,0)
        {
        }
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        private static bool MemberValidation(PyStarNamedExpr starNamedExpr, PyComma comma)
        {
            // Members are checked in declaration order and only the first null is reported. If
            // both are null, the exception names StarNamedExpr.
            string nullMemberName = null;
            if (object.ReferenceEquals(starNamedExpr ,null)) { nullMemberName = "StarNamedExpr"; }
            else if (object.ReferenceEquals(comma ,null)) { nullMemberName = "Comma"; }
            if (!(nullMemberName is null))
            {
                throw new System.ArgumentNullException(nullMemberName, "PySubjectStarNamedExpr must not contain null members.");
            }
            return true;
        }
        /// <summary>
        /// The unused int parameter only keeps this overload apart from the validating internal one
        /// with the same first three parameters. This path skips null checks, and the Serializer
        /// uses it.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected PySubjectStarNamedExpr(PyStarNamedExpr starNamedExpr, PyComma comma, Option<PyStarNamedExprs> starNamedExprs,int __filler): base(0)
        {
            this.StarNamedExpr = starNamedExpr;
            this.Comma = comma;
            this.StarNamedExprs = starNamedExprs;
        }
        /// <summary>
        /// This is the located counterpart of the validating constructor: it checks the members the
        /// same way, then hands the location to the protected constructor below.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        internal PySubjectStarNamedExpr(PyStarNamedExpr starNamedExpr, PyComma comma, Option<PyStarNamedExprs> starNamedExprs, ref LocationInfo locationInfo) : this(ref locationInfo, MemberValidation(starNamedExpr, comma) ? starNamedExpr: default(PyStarNamedExpr), comma, starNamedExprs)
        {
        }
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected PySubjectStarNamedExpr(ref LocationInfo locationInfo, PyStarNamedExpr starNamedExpr, PyComma comma, Option<PyStarNamedExprs> starNamedExprs) : base(ref locationInfo, false)
        {
            this.StarNamedExpr = starNamedExpr;
            this.Comma = comma;
            this.StarNamedExprs = starNamedExprs;
        }
        /// <summary>
        /// This constructor and the next three build nodes with no members assigned, such as the
        /// error nodes produced by Factory410.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected PySubjectStarNamedExpr(ref LocationInfo locationInfo, bool isError):base(ref locationInfo, isError)
        {
        }
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected internal PySubjectStarNamedExpr(Sequence<PlainAtom> text) : base(text)
        {
        }
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected internal PySubjectStarNamedExpr(ref LocationInfo locationInfo) : base(ref locationInfo, true)
        {
        }
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected PySubjectStarNamedExpr(PlainAtom node) : base(node)
        {
        }
        #endregion

        #region IAst
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            // Slot indexes follow the order of the fields. Index 2 is filled by the Option itself,
            // so an empty tail is handled by the Option and not by this switch.
            switch(index)
            {
                case 0: return slot.Fill(StarNamedExpr);
                case 1: return slot.Fill(Comma);
                case 2: return StarNamedExprs.Fill(ref slot);
                default:
                    throw new System.ArgumentException("Index out of bounds");
            }
        }
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected override int SlotCount
        {
            // This count must match the cases in GetSlot; callers use indexes 0 to 2, and index 3
            // would hit the exception.
            get { return 3; }
        }
        #endregion

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public PySubjectStarNamedExpr Copy(PyStarNamedExpr starNamedExpr = default(PyStarNamedExpr), System.Nullable<Option<PyStarNamedExprs>> starNamedExprs = default(System.Nullable<Option<PyStarNamedExprs>>), Zenletia.Common.Tools.ICopyTrackerTokenSource trackerTokenSource = null)
        {
            // A null starNamedExpr keeps the current one. The tail is wrapped in Nullable so that
            // passing an empty Option, which drops the tail, differs from passing nothing, which
            // keeps it. The comma cannot be changed here and is reused; for example, Copy() with
            // no arguments rebuilds with all three current members.
            var copy = PyEmit.Instance.CreateSubjectStarNamedExpr((starNamedExpr ?? this.StarNamedExpr), this.Comma, (starNamedExprs != null ? starNamedExprs.Value : this.StarNamedExprs));
            // The copy is recorded against this node through the optional tracker source before it
            // is returned.
            TrackCopy(copy, trackerTokenSource);
            return copy;
        }
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected override Compound Replace(Zenletia.Common.Tools.ReplacerContext ctx)
        {
            // Each child goes through the replacer context in slot order, and the results are
            // passed to the same PyEmit creator that Copy uses.
            return PyEmit.Instance.CreateSubjectStarNamedExpr(ctx.Apply(StarNamedExpr), ctx.Apply(Comma), ctx.Apply(StarNamedExprs));
        }
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        private class Factory410 : Factory<PySubjectStarNamedExpr, Builder>
        {
            /// <summary>
            /// The factory's error nodes use the constructors that pass true as the error flag or
            /// keep raw text, so no member validation runs.
            /// </summary>
            protected override PySubjectStarNamedExpr CreateErrorNode(ref LocationInfo location)
{
                return new PySubjectStarNamedExpr(ref location);
            }
            protected override PySubjectStarNamedExpr CreateErrorNode(Sequence<PlainAtom> text)
{
                return new PySubjectStarNamedExpr(text);
            }
            public override Builder CreateBuilder(PySubjectStarNamedExpr node)
            {
                return new Builder(node);
            }
        }

        #region Serialization
        /// <summary>
        /// This key identifies this type's serializer and is what Serializer.Key returns.
        /// </summary>
        private new const long uniqueKey = 638309936253277200L;
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        [System.ComponentModel.Composition.Export(typeof(Zenletia.Common.Serialization.ISerializerDelegate))]
        internal new class Serializer : CompoundSerializer<PySubjectStarNamedExpr>
        {
            public override long Key
            {
                get { return PySubjectStarNamedExpr.uniqueKey; }
            }
            /// <summary>
            /// The write order here must match the read order in CreateObject: StarNamedExpr, then
            /// Comma, then the Option.
            /// </summary>
            protected override void WriteChildren(PySubjectStarNamedExpr node, Zenletia.Common.Serialization.SerializerContext ctx)
            {
                ctx.Write(node.StarNamedExpr);
                ctx.Write(node.Comma);
                node.StarNamedExprs.Serialize(ctx);
            }
            protected override PySubjectStarNamedExpr CreateObject(Zenletia.Common.Serialization.SerializerContext ctx)
            {
                // C# evaluates arguments left to right, so the three reads happen in the same
                // order as the writes. The int overload is used, so deserialized nodes skip the
                // null checks.
                return new PySubjectStarNamedExpr((PyStarNamedExpr)ctx.Read(),(PyComma)ctx.Read(),Option<PyStarNamedExprs>.Read(ctx),0);
            }
        }
        #endregion
        #region Builder
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public new class Builder: CompoundBuilder<PySubjectStarNamedExpr>
        {
            /// <summary>
            /// The Builder has no comma member. The origin path keeps the origin's comma through
            /// Copy, and the fresh path passes only the two expression members to PyEmit.
            /// </summary>
            private Member<PyStarNamedExpr> starNamedExpr;
            private Member<PyStarNamedExprs> starNamedExprs;

            #region Constructors  
            public Builder(PySubjectStarNamedExpr origin = default(PySubjectStarNamedExpr)) : base(origin)
            {
                if(!(origin is null))
                {
                    this.starNamedExpr.Value = origin.StarNamedExpr;
                    // The optional tail is loaded only when the origin has one; otherwise the
                    // member stays unset and its Value getter returns whatever an unset member
                    // holds.
                    if(origin.StarNamedExprs.HasValue) {
                        this.starNamedExprs.Value = origin.StarNamedExprs.Value;
                    }
                }
            }
            #endregion

            public override int TypeId
            {
                [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
                get
                {
                    return PyConstants.SubjectStarNamedExpr;
                }
            }
            public PyStarNamedExpr StarNamedExpr
            {
                get
                {
                    return this.starNamedExpr.Value;
                }
                set
                {
                    // A required member: null is rejected at once, so a missing StarNamedExpr can
                    // only come from never setting it.
                    this.starNamedExpr.SetValue(value ?? throw new System.ArgumentNullException(nameof(value), "StarNamedExpr value can't be null."), this);
                }
            }
            [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
            public TBuilder GetStarNamedExprBuilder<TNode,TBuilder>(IBuilderFactory<TNode,TBuilder> factory) where TNode : PyStarNamedExpr where TBuilder : BaseBuilder, IAstBuilder<TNode>  {
                return ((BaseBuilder.IBaseBuilder)this).GetBuilder<PyStarNamedExpr,TNode,TBuilder>(factory, ref starNamedExpr);
            }
            [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
            public void SetStarNamedExprBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : PyStarNamedExpr  {
                this.starNamedExpr.SetBuilder(builder, this);
            }
            [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
            public MemberProxy<PyStarNamedExpr> GetStarNamedExprSlot() {
                // The accessor returns the field by ref, so the proxy refers to this builder's own
                // member slot.
                return CreateMemberProxy<Builder,PyStarNamedExpr>(this, _  => ref _.starNamedExpr);
            }
            public PyStarNamedExprs StarNamedExprs
            {
                get
                {
                    return this.starNamedExprs.Value;
                }
                set
                {
                    // Unlike StarNamedExpr, the tail's setter accepts null, because the member is
                    // optional.
                    this.starNamedExprs.SetValue(value, this);
                }
            }
            public TBuilder GetStarNamedExprsBuilder<TNode,TBuilder>(IBuilderFactory<TNode,TBuilder> factory) where TNode : PyStarNamedExprs where TBuilder : BaseBuilder, IAstBuilder<TNode>  {
                return ((BaseBuilder.IBaseBuilder)this).GetBuilder<PyStarNamedExprs,TNode,TBuilder>(factory, ref starNamedExprs);
            }
            /// <summary>
            /// This shortcut supplies the standard PyStarNamedExprs factory to the generic
            /// overload.
            /// </summary>
            public PyStarNamedExprs.Builder GetStarNamedExprsBuilder() {
                return this.GetStarNamedExprsBuilder<PyStarNamedExprs,PyStarNamedExprs.Builder>(PyStarNamedExprs.Factory);
            }
            [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
            public void SetStarNamedExprsBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : PyStarNamedExprs  {
                this.starNamedExprs.SetBuilder(builder, this);
            }
            [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
            public MemberProxy<PyStarNamedExprs> GetStarNamedExprsSlot() {
                return CreateMemberProxy<Builder,PyStarNamedExprs>(this, _  => ref _.starNamedExprs);
            }

            [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
            protected override PySubjectStarNamedExpr BuildImpl()
            {
                // When the builder started from a node, the result is a copy of it, which keeps
                // its comma and records the copy with CopyTrackerToken.
                if (this.Origin is not null)
                {
                    // For the tail, a child builder's Build result is used when it is non-null;
                    // otherwise the stored Value is used. A null starNamedExpr here makes Copy
                    // keep the origin's own.
                    return this.Origin.Copy(this.starNamedExpr.GetValue(), ((Zenletia.Common.AST.IBuilder<PyStarNamedExprs>)this.starNamedExprs.Builder)?.Build()==null ? this.starNamedExprs.Value :((Zenletia.Common.AST.IBuilder<PyStarNamedExprs>)this.starNamedExprs.Builder)?.Build(), CopyTrackerToken);
                }
                try {
                    // With no origin, PyEmit builds the node from the two members and the
                    // builder's Comments.
                    return PyEmit.Instance.SubjectStarNamedExpr(this.starNamedExpr.GetValue(), ((Zenletia.Common.AST.IBuilder<PyStarNamedExprs>)this.starNamedExprs.Builder)?.Build()==null ? this.starNamedExprs.Value :((Zenletia.Common.AST.IBuilder<PyStarNamedExprs>)this.starNamedExprs.Builder)?.Build(), Comments);
                }
                catch (ArgumentNullException e) {
                    // A null required member surfaces from PyEmit as ArgumentNullException and is
                    // turned into the builder's missing-member exception.
                    throw GetMissingMemberException(e);
                }
            }
        }
        #endregion
    }
}
