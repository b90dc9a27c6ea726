using System;

namespace Miberia.Python.AST
{
    using System.Diagnostics.CodeAnalysis;
    using Zenletia.Common.AST;
    using Zenletia.Common.Tools;
    using Zenletia.Common.Serialization;
    using System.ComponentModel.Composition;

    /// <summary>
    /// Parameter-list node made of a slash-with-default part, a sequence of parameters with
    /// defaults and an optional StarEtc part. Instances are immutable; changes go through Copy,
    /// Builder or Replace.
    /// </summary>
    [ExcludeFromCodeCoverage]
    public class PyParamsSlashWithDefault : PyParams
    {
        /// <summary>
        /// Child element SlashWithDefault
        /// </summary>
        public readonly PySlashWithDefault SlashWithDefault;

        /// <summary>
        /// Child element ParamsWithDefault
        /// </summary>
        public readonly Sequence<PyParamWithDefault> ParamsWithDefault;

        /// <summary>
        /// Child optional element StarEtc
        /// </summary>
        public readonly Option<PyStarEtc> StarEtc;

        public const string NodeName = "ParamsSlashWithDefault";

        #region Construction
        [ExcludeFromCodeCoverage]
        internal PyParamsSlashWithDefault(
            PySlashWithDefault slashWithDefault,
            Sequence<PyParamWithDefault> paramsWithDefault,
            Option<PyStarEtc> starEtc) : this(MemberValidation(slashWithDefault, paramsWithDefault) ? slashWithDefault : default(PySlashWithDefault), paramsWithDefault, starEtc, 0) { }

        [ExcludeFromCodeCoverage]
        private static bool MemberValidation(
            PySlashWithDefault slashWithDefault,
            Sequence<PyParamWithDefault> paramsWithDefault)
        {
            // The object cast forces a reference comparison, so an overloaded == on the node type
            // can't hide a null member.
            if ((object)slashWithDefault == null)
                throw new ArgumentNullException("SlashWithDefault", "PyParamsSlashWithDefault must not contain null members.");
            // Only these two members are checked; StarEtc is an Option and its absence is a valid
            // state, not a null.
            if ((object)paramsWithDefault == null)
                throw new ArgumentNullException("ParamsWithDefault", "PyParamsSlashWithDefault must not contain null members.");
            return true;
        }

        /// <summary>
        /// The int parameter only separates this overload from the validating one; it skips
        /// validation and is used by the serializer, which reads members back as stored.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected PyParamsSlashWithDefault(
            PySlashWithDefault slashWithDefault,
            Sequence<PyParamWithDefault> paramsWithDefault,
            Option<PyStarEtc> starEtc,
            int __filler) : base(0)
        {
            this.SlashWithDefault = slashWithDefault;
            this.ParamsWithDefault = paramsWithDefault;
            this.StarEtc = starEtc;
        }  

        [ExcludeFromCodeCoverage]
        internal PyParamsSlashWithDefault(
            PySlashWithDefault slashWithDefault,
            Sequence<PyParamWithDefault> paramsWithDefault,
            Option<PyStarEtc> starEtc,
            ref LocationInfo locationInfo) : this(ref locationInfo, MemberValidation(slashWithDefault, paramsWithDefault) ? slashWithDefault : default(PySlashWithDefault), paramsWithDefault, starEtc) { }

        /// <summary>
        /// Passes false as the error flag, so a node built from real members is never marked as an
        /// error node.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected PyParamsSlashWithDefault(
            ref LocationInfo locationInfo,
            PySlashWithDefault slashWithDefault,
            Sequence<PyParamWithDefault> paramsWithDefault,
            Option<PyStarEtc> starEtc) : base(ref locationInfo, false)
        {
            this.SlashWithDefault = slashWithDefault;
            this.ParamsWithDefault = paramsWithDefault;
            this.StarEtc = starEtc;
        }

        [ExcludeFromCodeCoverage]
        protected PyParamsSlashWithDefault(
            ref LocationInfo locationInfo,
            bool isError) : base(ref locationInfo, isError) { }                
            [ExcludeFromCodeCoverage]

        protected internal PyParamsSlashWithDefault(Sequence<PlainAtom> text) : base(text) { }
        [ExcludeFromCodeCoverage]

        protected internal PyParamsSlashWithDefault(ref LocationInfo locationInfo) : base(ref locationInfo, true) { }
        [ExcludeFromCodeCoverage]

        protected PyParamsSlashWithDefault(PlainAtom node) : base(node) { }
        #endregion

        [ExcludeFromCodeCoverage]
        protected override int AstType { get { return PyConstants.ParamsSlashWithDefault; } }
        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            // Slot order 0, 1, 2 must match SlotCount and the order the serializer writes
            // children; changing one without the others breaks traversal or loading.
            switch (index)
            { 
                case 0:
                    return slot.Fill(SlashWithDefault);
                case 1:
                    // A sequence or option fills its own slot, so an empty sequence or an absent
                    // StarEtc still takes up one index.
                    return ParamsWithDefault.Fill(ref slot);
                case 2:
                    return StarEtc.Fill(ref slot);
                default:
                    throw new ArgumentException("Index out of bounds");
            }   
        }
        [ExcludeFromCodeCoverage]

        protected override int SlotCount { get { return 3; } }

        /// <summary>
        /// Lazy creation without locking; two threads may each build a factory, which is harmless
        /// because the factory holds no state.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public static Factory<PyParamsSlashWithDefault, PyParamsSlashWithDefault.Builder> Factory { get { return factory ?? (factory = new NodeFactory()); } }

        private static NodeFactory factory;
        [ExcludeFromCodeCoverage]
        private class NodeFactory : Factory<PyParamsSlashWithDefault, PyParamsSlashWithDefault.Builder>
        {
            protected override PyParamsSlashWithDefault CreateErrorNode(ref LocationInfo location) => new PyParamsSlashWithDefault(ref location);

            protected override PyParamsSlashWithDefault CreateErrorNode(Sequence<PlainAtom> text) => new PyParamsSlashWithDefault(text);

            public override PyParamsSlashWithDefault.Builder CreateBuilder(PyParamsSlashWithDefault node) => new PyParamsSlashWithDefault.Builder(node);
        }
        [ExcludeFromCodeCoverage]

        public PyParamsSlashWithDefault Copy(
            PySlashWithDefault slashWithDefault = null,
            Sequence<PyParamWithDefault> paramsWithDefault = null,
            Option<PyStarEtc>? starEtc = default,
            ICopyTrackerTokenSource trackerTokenSource = null)
        {
            // Null arguments mean "keep the current member", so Copy can't set a member to null.
            // StarEtc is a nullable Option so that a passed empty Option clears it, while null
            // leaves it unchanged.
            var ret = PyEmit.Instance.CreateParamsSlashWithDefault(
                slashWithDefault ?? this.SlashWithDefault,
                paramsWithDefault ?? this.ParamsWithDefault,
                starEtc == null ? this.StarEtc : starEtc.Value);
            // Records the link from the original to the copy for the tracker source, if one is
            // given.
            TrackCopy(ret, trackerTokenSource);
            return ret;
        }
        [ExcludeFromCodeCoverage]

        protected override Compound Replace(ReplacerContext ctx)
            => PyEmit.Instance.CreateParamsSlashWithDefault(
                ctx.Apply<PySlashWithDefault>(this.SlashWithDefault),
                ctx.Apply(this.ParamsWithDefault),
                ctx.Apply(this.StarEtc));

        /// <summary>
        /// The MEF export lets the plug-in serializer discover this class; Key must stay the same
        /// or stored trees won't load.
        /// </summary>
        [Export(typeof(ISerializerDelegate))]
        [ExcludeFromCodeCoverage]
        internal sealed class Serializer : CompoundSerializer<PyParamsSlashWithDefault>
        {
            public override long Key { get { return uniqueKey; } }
            protected override void WriteChildren(PyParamsSlashWithDefault node, SerializerContext ctx)
            {
                // The write order must match the read order in CreateObject exactly.
                ctx.Write(node.SlashWithDefault);
                node.ParamsWithDefault.Serialize(ctx);
                node.StarEtc.Serialize(ctx);
            }
            protected override PyParamsSlashWithDefault CreateObject(SerializerContext ctx)
            {
                // Uses the non-validating constructor, so a stored null member is taken as is and
                // not rejected.
                var ret = new PyParamsSlashWithDefault(
                (PySlashWithDefault)(ctx.Read()),
                Sequence<PyParamWithDefault>.Read(ctx),
                Option<PyStarEtc>.Read(ctx), 0);
                return ret;            }            }
        #region Builder
        [ExcludeFromCodeCoverage]
        public new class Builder : CompoundBuilder<PyParamsSlashWithDefault>
        {
            private BaseBuilder.Member<PySlashWithDefault> slashWithDefault;
            private Sequence<PyParamWithDefault> paramsWithDefault;
            private SequenceBuilder<PyParamWithDefault> paramsWithDefaultBuilder;
            private BaseBuilder.Member<PyStarEtc> starEtc;

            /// <summary>
            /// With an origin, the builder starts from its members, and BuildImpl then produces a
            /// tracked copy instead of a fresh node.
            /// </summary>
            public Builder(PyParamsSlashWithDefault origin = null) : base(origin)
            {
                if ((object)origin != null)
                {
                    slashWithDefault.Value = origin.SlashWithDefault;
                    paramsWithDefault = origin.ParamsWithDefault;
                    // An absent StarEtc leaves the member unset, not set to null.
                    if (origin.StarEtc.HasValue)
                        starEtc.Value = origin.StarEtc.Value;
                }
            }

            public override int TypeId { get { return PyConstants.ParamsSlashWithDefault; } }

            #region Member SlashWithDefault
            /// <summary>
            /// Child element SlashWithDefault
            /// </summary>
            public PySlashWithDefault SlashWithDefault
            {
                get { return slashWithDefault.Value; }
                // The setter rejects null at once, because a missing SlashWithDefault only shows
                // up at build time otherwise.
                set { slashWithDefault.SetValue(value ?? throw new ArgumentNullException("value", "SlashWithDefault value can't be null."), this); }
            }

            public TBuilder GetSlashWithDefaultBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode : PySlashWithDefault where TBuilder : BaseBuilder, IAstBuilder<TNode>
            {
                return ((IBaseBuilder)this).GetBuilder<PySlashWithDefault, TNode, TBuilder>(factory, ref slashWithDefault);
            }

            public PySlashWithDefault.Builder GetSlashWithDefaultBuilder() => GetSlashWithDefaultBuilder<PySlashWithDefault, PySlashWithDefault.Builder>(PySlashWithDefault.Factory);
            public void SetSlashWithDefaultBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : PySlashWithDefault
            {
                slashWithDefault.SetBuilder(builder, this);
            }

            public MemberProxy<PySlashWithDefault> GetSlashWithDefaultSlot()
            {
                return CreateMemberProxy(this, builder => ref builder.slashWithDefault);
            }

            #endregion
            #region Member ParamsWithDefault
            /// <summary>
            /// Child element ParamsWithDefault
            /// </summary>
            public SequenceBuilder<PyParamWithDefault> ParamsWithDefaultBuilder
            {
                // The sequence builder is created on first access from the current sequence, and
                // any edits made through it take priority over the plain sequence in BuildImpl.
                get { return paramsWithDefaultBuilder ?? (paramsWithDefaultBuilder = CreateSequenceBuilder(paramsWithDefault)); }
            }

            public Sequence<PyParamWithDefault> ParamsWithDefault
            {
                get { return paramsWithDefault; }
                set
                {
                    paramsWithDefault = value;
                    SetModified();
                    // Setting a whole sequence drops any pending sequence builder so its edits
                    // don't override the new value.
                    paramsWithDefaultBuilder = null;
                }
            }
            #endregion
            #region Member StarEtc
            /// <summary>
            /// Child optional element StarEtc
            /// </summary>
            public PyStarEtc StarEtc
            {
                get { return starEtc.Value; }
                // Unlike SlashWithDefault, null is allowed here and means no StarEtc.
                set { starEtc.SetValue(value, this); }
            }

            public TBuilder GetStarEtcBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode : PyStarEtc where TBuilder : BaseBuilder, IAstBuilder<TNode>
            {
                return ((IBaseBuilder)this).GetBuilder(factory, ref starEtc);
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

            protected override PyParamsSlashWithDefault BuildImpl()
            {
                if ((object)Origin != null)
                {
                    // With an origin, Copy is used so copy tracking is kept; a child builder's
                    // result takes priority over the stored value.
                    return Origin.Copy(slashWithDefault.GetValue(), paramsWithDefaultBuilder?.Build() ?? paramsWithDefault, Option.New(starEtc.Builder?.Build() ?? starEtc.Value), CopyTrackerToken);
                }
                try
                {
                    // Without an origin, a missing required member comes up as
                    // ArgumentNullException from validation and is turned into a missing-member
                    // error.
                    return PyEmit.Instance.ParamsSlashWithDefault(slashWithDefault.GetValue(), paramsWithDefaultBuilder?.Build() ?? paramsWithDefault, starEtc.Builder?.Build() ?? starEtc.Value);
                }
                catch (ArgumentNullException ex)
                {
                    throw GetMissingMemberException(ex);
                }
            }

        }
        #endregion




        #region Unique key
        /// <summary>
        /// Serialization key for this node type; it must stay unique and unchanged across stored
        /// data.
        /// </summary>
        private const long uniqueKey = 637831214115287305;
        #endregion Unique key
    }
}
