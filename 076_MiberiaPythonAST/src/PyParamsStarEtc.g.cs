using System;

namespace Miberia.Python.AST
{
    using System.Diagnostics.CodeAnalysis;
    using Zenletia.Common.AST;
    using Zenletia.Common.Tools;
    using Zenletia.Common.Serialization;
    using System.ComponentModel.Composition;

    /// <summary>
    /// Parameter-list node with just one required StarEtc child; immutable, and changed through
    /// Copy, Builder or Replace.
    /// </summary>
    [ExcludeFromCodeCoverage]
    public class PyParamsStarEtc : PyParams
    {
        /// <summary>
        /// Child element StarEtc
        /// </summary>
        public readonly PyStarEtc StarEtc;

        public const string NodeName = "ParamsStarEtc";

        #region Construction
        [ExcludeFromCodeCoverage]
        internal PyParamsStarEtc(
            PyStarEtc starEtc) : this(MemberValidation(starEtc) ? starEtc : default(PyStarEtc), 0) { }

        [ExcludeFromCodeCoverage]
        private static bool MemberValidation(
            PyStarEtc starEtc)
        {
            // The object cast forces a reference null check that ignores any operator overloads.
            if ((object)starEtc == null)
                throw new ArgumentNullException("StarEtc", "PyParamsStarEtc must not contain null members.");
            return true;
        }

        /// <summary>
        /// The int parameter only picks this non-validating overload, which the serializer uses.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected PyParamsStarEtc(
            PyStarEtc starEtc,
            int __filler) : base(0)
        {
            this.StarEtc = starEtc;
        }  

        [ExcludeFromCodeCoverage]
        internal PyParamsStarEtc(
            PyStarEtc starEtc,
            ref LocationInfo locationInfo) : this(ref locationInfo, MemberValidation(starEtc) ? starEtc : default(PyStarEtc)) { }

        [ExcludeFromCodeCoverage]
        protected PyParamsStarEtc(
            ref LocationInfo locationInfo,
            PyStarEtc starEtc) : base(ref locationInfo, false)
        {
            this.StarEtc = starEtc;
        }

        [ExcludeFromCodeCoverage]
        protected PyParamsStarEtc(
            ref LocationInfo locationInfo,
            bool isError) : base(ref locationInfo, isError) { }                
            [ExcludeFromCodeCoverage]

        protected internal PyParamsStarEtc(Sequence<PlainAtom> text) : base(text) { }
        [ExcludeFromCodeCoverage]

        protected internal PyParamsStarEtc(ref LocationInfo locationInfo) : base(ref locationInfo, true) { }
        [ExcludeFromCodeCoverage]

        protected PyParamsStarEtc(PlainAtom node) : base(node) { }
        #endregion

        [ExcludeFromCodeCoverage]
        protected override int AstType { get { return PyConstants.ParamsStarEtc; } }
        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            // There is only one slot, index 0; this must agree with SlotCount and the serializer.
            if (index == 0)
                return slot.Fill(StarEtc);
            else
                throw new ArgumentException("Index out of bounds");
        }
        [ExcludeFromCodeCoverage]

        protected override int SlotCount { get { return 1; } }

        [ExcludeFromCodeCoverage]
        public static Factory<PyParamsStarEtc, PyParamsStarEtc.Builder> Factory { get { return factory ?? (factory = new NodeFactory()); } }

        private static NodeFactory factory;
        [ExcludeFromCodeCoverage]
        private class NodeFactory : Factory<PyParamsStarEtc, PyParamsStarEtc.Builder>
        {
            protected override PyParamsStarEtc CreateErrorNode(ref LocationInfo location) => new PyParamsStarEtc(ref location);

            protected override PyParamsStarEtc CreateErrorNode(Sequence<PlainAtom> text) => new PyParamsStarEtc(text);

            public override PyParamsStarEtc.Builder CreateBuilder(PyParamsStarEtc node) => new PyParamsStarEtc.Builder(node);
        }
        [ExcludeFromCodeCoverage]

        public PyParamsStarEtc Copy(
            PyStarEtc starEtc = null,
            ICopyTrackerTokenSource trackerTokenSource = null)
        {
            // A null argument keeps the current StarEtc, so Copy never clears it.
            var ret = PyEmit.Instance.CreateParamsStarEtc(
                starEtc ?? this.StarEtc);
            TrackCopy(ret, trackerTokenSource);
            return ret;
        }
        [ExcludeFromCodeCoverage]

        protected override Compound Replace(ReplacerContext ctx)
            => PyEmit.Instance.CreateParamsStarEtc(
                ctx.Apply<PyStarEtc>(this.StarEtc));

        /// <summary>
        /// Found through MEF export; Key links stored data to this type and must not change.
        /// </summary>
        [Export(typeof(ISerializerDelegate))]
        [ExcludeFromCodeCoverage]
        internal sealed class Serializer : CompoundSerializer<PyParamsStarEtc>
        {
            public override long Key { get { return uniqueKey; } }
            protected override void WriteChildren(PyParamsStarEtc node, SerializerContext ctx)
            {
                ctx.Write(node.StarEtc);
            }
            protected override PyParamsStarEtc CreateObject(SerializerContext ctx)
            {
                // Reads back the one child written in WriteChildren, skipping validation.
                var ret = new PyParamsStarEtc(
                (PyStarEtc)(ctx.Read()), 0);
                return ret;            }            }
        #region Builder
        [ExcludeFromCodeCoverage]
        public new class Builder : CompoundBuilder<PyParamsStarEtc>
        {
            private BaseBuilder.Member<PyStarEtc> starEtc;

            public Builder(PyParamsStarEtc origin = null) : base(origin)
            {
                if ((object)origin != null)
                {
                    starEtc.Value = origin.StarEtc;
                }
            }

            public override int TypeId { get { return PyConstants.ParamsStarEtc; } }

            #region Member StarEtc
            /// <summary>
            /// Child element StarEtc
            /// </summary>
            public PyStarEtc StarEtc
            {
                get { return starEtc.Value; }
                // Null is rejected here because StarEtc is required in this form.
                set { starEtc.SetValue(value ?? throw new ArgumentNullException("value", "StarEtc value can't be null."), this); }
            }

            public TBuilder GetStarEtcBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode : PyStarEtc where TBuilder : BaseBuilder, IAstBuilder<TNode>
            {
                return ((IBaseBuilder)this).GetBuilder<PyStarEtc, TNode, TBuilder>(factory, ref starEtc);
            }

            public void SetStarEtcBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : PyStarEtc
            {
                starEtc.SetBuilder(builder, this);
            }

            public MemberProxy<PyStarEtc> GetStarEtcSlot()
            {
                return CreateMemberProxy(this, builder => ref builder.starEtc);
            }
            #endregion

            protected override PyParamsStarEtc BuildImpl()
            {
                if ((object)Origin != null)
                {
                    // With an origin, a tracked copy is made; GetValue gives the child builder's
                    // result if one is set.
                    return Origin.Copy(starEtc.GetValue(), CopyTrackerToken);
                }
                try
                {
                    return PyEmit.Instance.ParamsStarEtc(starEtc.GetValue());
                }
                catch (ArgumentNullException ex)
                {
                    // Turns the validation's ArgumentNullException into a missing-member error for
                    // the builder's caller.
                    throw GetMissingMemberException(ex);
                }
            }

        }
        #endregion




        #region Unique key
        /// <summary>
        /// Serialization key for this node type; it must stay unique and unchanged.
        /// </summary>
        private const long uniqueKey = 637831217469957961;
        #endregion Unique key
    }
}
