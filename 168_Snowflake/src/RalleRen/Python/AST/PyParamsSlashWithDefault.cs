/*
 * Represents a parameter-list form in the converter's Python syntax tree. It holds a
 * slash-with-default group, a sequence of defaulted parameters and an optional star part. Internal
 * constructors validate the two required children, then chain to protected constructors that only
 * store fields, while error constructors leave every child unset. The three children are exposed
 * by position through GetSlot, written and read in that same order by the nested Serializer, and
 * rebuilt by Copy, Replace and the nested Builder, each of which creates the new node through
 * PyEmit.Instance.
 */
using System.ComponentModel.Composition;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using System;
using System.Diagnostics.CodeAnalysis;
namespace Snowflake.SnowConvert.Python.AST
{
    public class PyParamsSlashWithDefault
        : PyParams
    {
        /// <summary>
        /// Required child; the validating constructors reject null, but the error-node constructors
        /// leave it null.
        /// </summary>
        public readonly PySlashWithDefault SlashWithDefault;
        /// <summary>
        /// Required sequence child; an empty sequence passes validation, only a null reference is
        /// rejected.
        /// </summary>
        public readonly Sequence<PyParamWithDefault> ParamsWithDefault;
        /// <summary>
        /// Optional child; absence is carried by the Option itself, so MemberValidation does not
        /// check it.
        /// </summary>
        public readonly Option<PyStarEtc> StarEtc;

        public new const string NodeName = "ParamsSlashWithDefault";

        /// <summary>
        /// The node's name is whatever the slash-with-default child reports.
        /// </summary>
        public override string GetName()
         => SlashWithDefault.GetName();
        #region Intance creation methods

        /// <summary>
        /// MemberValidation runs inside the constructor initializer, so a null child throws before
        /// any field is set; the trailing 0 only selects the storing overload.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal PyParamsSlashWithDefault(PySlashWithDefault slashWithDefault, Sequence<PyParamWithDefault> paramsWithDefault, Option<PyStarEtc> starEtc) : this(MemberValidation(slashWithDefault, paramsWithDefault) ? slashWithDefault : default, paramsWithDefault, starEtc, 0)
        {
        }

        [ExcludeFromCodeCoverage]
        static bool MemberValidation(PySlashWithDefault slashWithDefault, Sequence<PyParamWithDefault> paramsWithDefault)
        {
            // Checks in field order and reports the first null, so if both children are null the
            // exception names SlashWithDefault.
            var invalidMember = slashWithDefault is null ? nameof(SlashWithDefault) : paramsWithDefault is null ? nameof(ParamsWithDefault) : null;
            if (invalidMember is not null) throw new ArgumentNullException(invalidMember, "PyParamsSlashWithDefault must not contain null members.");
            // Always true, so the callers' ternary just passes the argument through; the call
            // exists to force the check to run in the initializer.
            return true;
        }

        [ExcludeFromCodeCoverage]
        protected PyParamsSlashWithDefault(PySlashWithDefault slashWithDefault, Sequence<PyParamWithDefault> paramsWithDefault, Option<PyStarEtc> starEtc, int __filler) : base(default(int))
        {
            SlashWithDefault = slashWithDefault;
            ParamsWithDefault = paramsWithDefault;
            StarEtc = starEtc;
        }

        /// <summary>
        /// Same validation as the first constructor, plus a source location; the chained call
        /// reorders arguments to reach the protected storing overload.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal PyParamsSlashWithDefault(PySlashWithDefault slashWithDefault, Sequence<PyParamWithDefault> paramsWithDefault, Option<PyStarEtc> starEtc, ref LocationInfo locationInfo) : this(ref locationInfo, MemberValidation(slashWithDefault, paramsWithDefault) ? slashWithDefault : default, paramsWithDefault, starEtc)
        {
        }

        [ExcludeFromCodeCoverage]
        protected PyParamsSlashWithDefault(ref LocationInfo locationInfo, PySlashWithDefault slashWithDefault, Sequence<PyParamWithDefault> paramsWithDefault, Option<PyStarEtc> starEtc) : base(ref locationInfo, false)
        {
            SlashWithDefault = slashWithDefault;
            ParamsWithDefault = paramsWithDefault;
            StarEtc = starEtc;
        }

        /// <summary>
        /// This and the following constructors build error or text nodes and leave all children at
        /// their defaults.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected PyParamsSlashWithDefault(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError)
        {
        }

        [ExcludeFromCodeCoverage]
        protected internal PyParamsSlashWithDefault(Sequence<PlainAtom> text) : base(text)
        {
        }

        [ExcludeFromCodeCoverage]
        protected internal PyParamsSlashWithDefault(ref LocationInfo locationInfo) : base(ref locationInfo, true)
        {
        }

        [ExcludeFromCodeCoverage]
        protected PyParamsSlashWithDefault(PlainAtom node) : base(node)
        {
        }
        #endregion
        #region Compound implementation

        [ExcludeFromCodeCoverage]
        protected override int AstType
        {
            get
            {
                return PyConstants.ParamsSlashWithDefault;
            }
        }

        /// <summary>
        /// Exposes children by position 0 to 2 in field order; SlotCount must stay 3 to match, and
        /// any other index throws.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            switch (index)
            {
                case 0:
                    {
                        return slot.Fill(SlashWithDefault);
                    }

                case 1:
                    {
                        // The sequence and the Option fill the slot themselves, unlike the plain
                        // child at index 0.
                        return ParamsWithDefault.Fill(ref slot);
                    }

                case 2:
                    {
                        return StarEtc.Fill(ref slot);
                    }

            }

            throw new ArgumentException("Index out of bounds");
        }

        [ExcludeFromCodeCoverage]
        protected override int SlotCount
        {
            get
            {
                return 3;
            }
        }
        #endregion
        #region Factory

        /// <summary>
        /// Created on first access of Factory and reused afterwards.
        /// </summary>
        private static Factory459 factory;

        [ExcludeFromCodeCoverage]
        public static new Factory<PyParamsSlashWithDefault, Builder> Factory
        {
            get
            {
                return factory ??= new Factory459();
            }
        }
        #endregion
        #region Copy

        /// <summary>
        /// A null or omitted argument keeps this node's current child; starEtc is a nullable
        /// Option, so omitting it keeps StarEtc while passing an empty Option clears it.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public PyParamsSlashWithDefault Copy(PySlashWithDefault slashWithDefault = default, Sequence<PyParamWithDefault> paramsWithDefault = default, Option<PyStarEtc>? starEtc = default, ICopyTrackerTokenSource trackerTokenSource = default)
        {
            var copy = PyEmit.Instance.CreateParamsSlashWithDefault(slashWithDefault ?? SlashWithDefault, paramsWithDefault ?? ParamsWithDefault, starEtc.HasValue ? starEtc.Value : StarEtc);
            // Records the relation between this node and its copy using the given token source.
            TrackCopy(copy, trackerTokenSource);
            return copy;
        }

        [ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx) => PyEmit.Instance.CreateParamsSlashWithDefault(ctx.Apply(SlashWithDefault), ctx.Apply(ParamsWithDefault), ctx.Apply(StarEtc));
        #endregion
        #region Factory_classes

        /// <summary>
        /// Supplies error nodes and builders for the Factory property.
        /// </summary>
        [ExcludeFromCodeCoverage]
        private class Factory459
            : Factory<PyParamsSlashWithDefault, Builder>
        {
            protected override PyParamsSlashWithDefault CreateErrorNode(ref LocationInfo location)
            {
                return new PyParamsSlashWithDefault(ref location);
            }

            protected override PyParamsSlashWithDefault CreateErrorNode(Sequence<PlainAtom> text)
            {
                return new PyParamsSlashWithDefault(text);
            }

            public override Builder CreateBuilder(PyParamsSlashWithDefault node)
            {
                return new Builder(node);
            }
        }
        #endregion
        #region Serializer

        [ExcludeFromCodeCoverage]
        [Export(typeof(ISerializerDelegate))]
        internal class Serializer
            : CompoundSerializer<PyParamsSlashWithDefault>
        {
            /// <summary>
            /// Fixed key returned through Key to identify this node type's serializer.
            /// </summary>
            private const long uniqueKey = 638309936253330310L;
            public override long Key
            {
                get
                {
                    return uniqueKey;
                }
            }

            /// <summary>
            /// Writes children in slot order; CreateObject must read them back in exactly this
            /// order.
            /// </summary>
            protected override void WriteChildren(PyParamsSlashWithDefault node, SerializerContext ctx)
            {
                ctx.Write(node.SlashWithDefault);
                node.ParamsWithDefault.Serialize(ctx);
                node.StarEtc.Serialize(ctx);
            }

            protected override PyParamsSlashWithDefault CreateObject(SerializerContext ctx)
            {
                // Uses the non-validating constructor, so a null first child read from the stream
                // is not rejected here.
                return new PyParamsSlashWithDefault((PySlashWithDefault)ctx.Read(), Sequence<PyParamWithDefault>.Read(ctx), Option<PyStarEtc>.Read(ctx), default(int));
            }
        }
        #endregion
        #region Builder

        [ExcludeFromCodeCoverage]
        public class Builder : CompoundBuilder<PyParamsSlashWithDefault>
        {
            /// <summary>
            /// Seeds members from an existing node; StarEtc is copied only when present, so an
            /// absent option leaves the member empty.
            /// </summary>
            public Builder(PyParamsSlashWithDefault origin = default) : base(origin)
            {
                if (!(origin is null))
                {
                    slashWithDefault.Value = origin.SlashWithDefault;
                    paramsWithDefault = origin.ParamsWithDefault;
                    if (origin.StarEtc.HasValue)
                        starEtc.Value = origin.StarEtc.Value;
                }
            }

            public override int TypeId
            {
                get
                {
                    return PyConstants.ParamsSlashWithDefault;
                }
            }
            private Member<PySlashWithDefault> slashWithDefault;
            public PySlashWithDefault SlashWithDefault
            {
                get
                {
                    return slashWithDefault.Value;
                }

                set
                {
                    // Null is rejected at assignment because this child is required.
                    slashWithDefault.SetValue(value ?? throw new ArgumentNullException(nameof(value), "SlashWithDefault value can't be null."), this);
                }
            }
            public TBuilder GetSlashWithDefaultBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
            where TNode : PySlashWithDefault
            where TBuilder : BaseBuilder, IAstBuilder<TNode>
            {
                // Passes the member field by ref so the base builder can attach a child builder to
                // it.
                return ((IBaseBuilder)this).GetBuilder<PySlashWithDefault, TNode, TBuilder>(factory, ref slashWithDefault);
            }
            public PySlashWithDefault.Builder GetSlashWithDefaultBuilder()
              => GetSlashWithDefaultBuilder(PySlashWithDefault.Factory);

            public void SetSlashWithDefaultBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : PySlashWithDefault
            {
                slashWithDefault.SetBuilder(builder, this);
            }
            public MemberProxy<PySlashWithDefault> GetSlashWithDefaultSlot()
            {
                // The static ref-returning lambda lets the proxy read and write this builder's
                // field directly without capturing state.
                return CreateMemberProxy<Builder, PySlashWithDefault>(this, static builder => ref builder.slashWithDefault);
            }

            private Sequence<PyParamWithDefault> paramsWithDefault;
            private SequenceBuilder<PyParamWithDefault> paramsWithDefaultBuilder;
            public SequenceBuilder<PyParamWithDefault> ParamsWithDefaultBuilder
            {
                get
                {
                    // Lazily seeded from the current sequence on first access; once it exists,
                    // BuildImpl builds from it instead of the plain field.
                    return paramsWithDefaultBuilder ??= CreateSequenceBuilder(paramsWithDefault);
                }
            }
            public Sequence<PyParamWithDefault> ParamsWithDefault
            {
                get
                {
                    return paramsWithDefault;
                }

                set
                {
                    // Assigning a whole sequence marks the builder modified and drops any sequence
                    // builder, so the next ParamsWithDefaultBuilder access starts from this value.
                    paramsWithDefault = value;
                    SetModified();
                    paramsWithDefaultBuilder = default;
                }
            }
            private Member<PyStarEtc> starEtc;
            public PyStarEtc StarEtc
            {
                get
                {
                    return starEtc.Value;
                }

                set
                {
                    // No null check, unlike SlashWithDefault, because this child is optional.
                    starEtc.SetValue(value, this);
                }
            }
            public TBuilder GetStarEtcBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
            where TNode : PyStarEtc
            where TBuilder : BaseBuilder, IAstBuilder<TNode>
            {
                return ((IBaseBuilder)this).GetBuilder<PyStarEtc, TNode, TBuilder>(factory, ref starEtc);
            }

            public void SetStarEtcBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : PyStarEtc
            {
                starEtc.SetBuilder(builder, this);
            }
            public MemberProxy<PyStarEtc> GetStarEtcSlot()
            {
                return CreateMemberProxy<Builder, PyStarEtc>(this, static builder => ref builder.starEtc);
            }

            /// <summary>
            /// For each member, a pending child builder takes precedence over the stored value.
            /// With an origin the result is a tracked Copy of it; without one a new node is
            /// emitted.
            /// </summary>
            protected override PyParamsSlashWithDefault BuildImpl()
            {
                if (!(Origin is null))
                    return Origin.Copy(slashWithDefault.GetValue(), paramsWithDefaultBuilder?.Build() ?? paramsWithDefault, (Option<PyStarEtc>)(starEtc.Builder?.Build() ?? starEtc.Value), CopyTrackerToken);
                try
                {
                    return PyEmit.Instance.ParamsSlashWithDefault(slashWithDefault.GetValue(), paramsWithDefaultBuilder?.Build() ?? paramsWithDefault, starEtc.Builder?.Build() ?? starEtc.Value);
                }
                catch (ArgumentNullException ex)
                {
                    // Turns the null-argument failure from validation into the base builder's
                    // missing-member exception.
                    throw GetMissingMemberException(ex);
                }
            }
        }
        #endregion

    }

}
