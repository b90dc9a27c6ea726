/*
 * Models a node with one required PyAttr child. Internal constructors null-check it through
 * MemberValidation, and protected constructors only assign it. GetSlot, the Serializer and Replace
 * all use a single-slot layout. Copy rebuilds the attr from a new dotted-name sequence before
 * wrapping it. The Builder makes a new node through PyEmit from a stored or built attr, and it has
 * no separate branch for an origin node.
 */
using System;
using Zenletia.Common.AST;
using Tools = Zenletia.Common.Tools;

namespace Snowflake.SnowConvert.Python.AST
{
    /// <summary>
    /// Represents the value pattern that matches on an attr.
    /// </summary>
    public class PyValuePattern: PyClosedPattern
    {
        /// <summary>
        /// This is the only child; every path that reads members, including GetName, GetSlot and
        /// the Serializer, relies on it.
        /// </summary>
        public readonly PyAttr Attr;
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public static new Factory<PyValuePattern, Builder> Factory =>
            factory ?? (factory = new Factory411());
        private static Factory411 factory;
        public new const string NodeName = "ValuePattern";
        protected override int AstType
        {
            [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
            get
            {
                return PyConstants.ValuePattern;
            }
        }

        public override string GetName() {
            // The pattern's name is taken wholly from its attr.
            return Attr.GetName();
        }

        #region Construction
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        internal PyValuePattern(PyAttr attr) : this(MemberValidation(attr) ? attr: default(PyAttr),0)
        {
        }
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        private static bool MemberValidation(PyAttr attr)
        {
            string nullMemberName = null;
            // With one member, the exception always names Attr when it fires.
            if (object.ReferenceEquals(attr ,null)) { nullMemberName = "Attr"; }
            if (!(nullMemberName is null))
            {
                throw new System.ArgumentNullException(nullMemberName, "PyValuePattern must not contain null members.");
            }
            return true;
        }
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected PyValuePattern(PyAttr attr,int __filler): base(0)
        {
            this.Attr = attr;
        }
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        internal PyValuePattern(PyAttr attr, ref LocationInfo locationInfo) : this(ref locationInfo, MemberValidation(attr) ? attr: default(PyAttr))
        {
        }
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected PyValuePattern(ref LocationInfo locationInfo, PyAttr attr) : base(ref locationInfo, false)
        {
            this.Attr = attr;
        }
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected PyValuePattern(ref LocationInfo locationInfo, bool isError):base(ref locationInfo, isError)
        {
        }
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected internal PyValuePattern(Sequence<PlainAtom> text) : base(text)
        {
        }
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected internal PyValuePattern(ref LocationInfo locationInfo) : base(ref locationInfo, true)
        {
        }
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected PyValuePattern(PlainAtom node) : base(node)
        {
        }
        #endregion

        #region IAst
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            // Only index 0 is valid; any other index throws.
            switch(index)
            {
                case 0: return slot.Fill(Attr);
                default:
                    throw new System.ArgumentException("Index out of bounds");
            }
        }
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected override int SlotCount
        {
            // This count must match the single case in GetSlot.
            get { return 1; }
        }
        #endregion

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public PyValuePattern Copy(Sequence<PyName, PyDot> names = default(Sequence<PyName, PyDot>), Zenletia.Common.Tools.ICopyTrackerTokenSource trackerTokenSource = null)
        {
            // Unlike Copy in PySubjectStarNamedExpr, the argument is a dotted-name sequence, which
            // is handed with the tracker source to Attr.Copy. The attr is copied first, then
            // wrapped in a new pattern. A default sequence is passed on as it is.
            var copy = PyEmit.Instance.CreateValuePattern(this.Attr.Copy(names, trackerTokenSource));
            // The new pattern is recorded against this one through the same tracker source that
            // was used for the attr copy.
            TrackCopy(copy, trackerTokenSource);
            return copy;
        }
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected override Compound Replace(Zenletia.Common.Tools.ReplacerContext ctx)
        {
            // The attr goes through the replacer context, and the result is passed to the same
            // PyEmit creator that Copy uses.
            return PyEmit.Instance.CreateValuePattern(ctx.Apply(Attr));
        }
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        private class Factory411 : Factory<PyValuePattern, Builder>
        {
            /// <summary>
            /// The factory's error nodes come from the location-only constructor, which passes true
            /// as the error flag, or from the raw-text constructor.
            /// </summary>
            protected override PyValuePattern CreateErrorNode(ref LocationInfo location)
{
                return new PyValuePattern(ref location);
            }
            protected override PyValuePattern CreateErrorNode(Sequence<PlainAtom> text)
{
                return new PyValuePattern(text);
            }
            public override Builder CreateBuilder(PyValuePattern node)
            {
                return new Builder(node);
            }
        }

        #region Serialization
        /// <summary>
        /// This key identifies this type's serializer and is what Serializer.Key returns.
        /// </summary>
        private new const long uniqueKey = 638309936253278050L;
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        [System.ComponentModel.Composition.Export(typeof(Zenletia.Common.Serialization.ISerializerDelegate))]
        internal new class Serializer : CompoundSerializer<PyValuePattern>
        {
            public override long Key
            {
                get { return PyValuePattern.uniqueKey; }
            }
            protected override void WriteChildren(PyValuePattern node, Zenletia.Common.Serialization.SerializerContext ctx)
            {
                // Exactly one child is written, matching the single read in CreateObject.
                ctx.Write(node.Attr);
            }
            protected override PyValuePattern CreateObject(Zenletia.Common.Serialization.SerializerContext ctx)
            {
                // The non-validating int overload is used, so a deserialized node skips the null
                // check.
                return new PyValuePattern((PyAttr)ctx.Read(),0);
            }
        }
        #endregion
        #region Builder
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public new class Builder: CompoundBuilder<PyValuePattern>
        {
            private Member<PyAttr> attr;

            #region Constructors  
            public Builder(PyValuePattern origin = default(PyValuePattern)) : base(origin)
            {
                // Starting from an origin only loads its attr into the member; BuildImpl does not
                // copy the origin.
                if(!(origin is null))
                {
                    this.attr.Value = origin.Attr;
                }
            }
            #endregion

            public override int TypeId
            {
                [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
                get
                {
                    return PyConstants.ValuePattern;
                }
            }
            public PyAttr Attr
            {
                get
                {
                    return this.attr.Value;
                }
                set
                {
                    // Null is rejected at once, so an unset attr can only come from never
                    // assigning one.
                    this.attr.SetValue(value ?? throw new System.ArgumentNullException(nameof(value), "Attr value can't be null."), this);
                }
            }
            [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
            public TBuilder GetAttrBuilder<TNode,TBuilder>(IBuilderFactory<TNode,TBuilder> factory) where TNode : PyAttr where TBuilder : BaseBuilder, IAstBuilder<TNode>  {
                return ((BaseBuilder.IBaseBuilder)this).GetBuilder<PyAttr,TNode,TBuilder>(factory, ref attr);
            }
            /// <summary>
            /// This shortcut supplies the standard PyAttr factory to the generic overload.
            /// </summary>
            public PyAttr.Builder GetAttrBuilder() {
                return this.GetAttrBuilder<PyAttr,PyAttr.Builder>(PyAttr.Factory);
            }
            [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
            public void SetAttrBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : PyAttr  {
                this.attr.SetBuilder(builder, this);
            }
            [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
            public MemberProxy<PyAttr> GetAttrSlot() {
                // The accessor returns the field by ref, so the proxy refers to this builder's own
                // attr slot.
                return CreateMemberProxy<Builder,PyAttr>(this, _  => ref _.attr);
            }

            [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
            protected override PyValuePattern BuildImpl()
            {
                try {
                    // A child builder's Build result is used when it is non-null; otherwise the
                    // stored Value is used. Only the attr is passed to PyEmit, even when the
                    // builder began from an origin.
                    return PyEmit.Instance.ValuePattern(((Zenletia.Common.AST.IBuilder<PyAttr>)this.attr.Builder)?.Build()==null ? this.attr.Value :((Zenletia.Common.AST.IBuilder<PyAttr>)this.attr.Builder)?.Build());
                }
                catch (ArgumentNullException e) {
                    // A missing attr surfaces from PyEmit as ArgumentNullException and is turned
                    // into the builder's missing-member exception.
                    throw GetMissingMemberException(e);
                }
            }
        }
        #endregion
    }
}
