/*
 * Defines an immutable syntax-tree node for a starred parameter group made of a star operator, one
 * required parameter without a default, a sequence of parameters that may carry defaults, and an
 * optional Kwds part. The internal constructors validate the three required members before storing
 * them, while the serializer and the error-node factory use protected constructors that skip the
 * check. Children are exposed through four ordered slots that the serializer mirrors when writing
 * and reading. New versions come from Copy, Replace or the nested Builder, whose ParamNoDefault
 * member can hold either a node or a nested builder.
 */
using System;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;

namespace Snowflake.SnowConvert.Python.AST
{
    /// <summary>
    /// The node that represents a complex argument recipient, consisting of a ParamNoDefault and a list of ParamsMaybeDefault, and a Kwds option
    /// </summary>
    public class PyStarEtcNoDefault : PyStarEtc
    {
        /// <summary>
        /// Star, ParamNoDefault and ParamsMaybeDefault are required and are checked for null by
        /// MemberValidation when a node is built through the validating constructors.
        /// </summary>
        public readonly PyOperator Star;
        public readonly PyParamNoDefault ParamNoDefault;
        /// <summary>
        /// Required but may be empty; GetName does not depend on it.
        /// </summary>
        public readonly Sequence<PyParamMaybeDefault> ParamsMaybeDefault;
        /// <summary>
        /// Optional part that no validation step checks.
        /// </summary>
        public readonly Option<PyKwds> Kwds;

        public const string NodeName = "StarEtcNoDefault";

        private static NodeFactory factory;

        /// <summary>
        /// Returned as the serializer Key for this node type.
        /// </summary>
        private const long uniqueKey = 638309936253341940L;

        public override string GetName()
        {
            // The name comes from the single required parameter, not from the sequence.
            return ParamNoDefault.GetName();
        }

        /// <summary>
        /// Validating constructor. MemberValidation either throws or returns true, so star is
        /// always passed on; the call exists to run the check before chaining to the storing
        /// constructor.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal PyStarEtcNoDefault(PyOperator star, PyParamNoDefault paramNoDefault, Sequence<PyParamMaybeDefault> paramsMaybeDefault, Option<PyKwds> kwds)
            : this(MemberValidation(star, paramNoDefault, paramsMaybeDefault) ? star : null, paramNoDefault, paramsMaybeDefault, kwds, 0)
        {
        }

        [ExcludeFromCodeCoverage]
        private static bool MemberValidation(PyOperator star, PyParamNoDefault paramNoDefault, Sequence<PyParamMaybeDefault> paramsMaybeDefault)
        {
            // Checks in the order Star, ParamNoDefault, ParamsMaybeDefault and reports only the
            // first null, e.g. with ParamNoDefault and the sequence both null the ParamName is
            // "ParamNoDefault".
            string missingMember = star is null ? "Star"
                : paramNoDefault is null ? "ParamNoDefault"
                : paramsMaybeDefault is null ? "ParamsMaybeDefault"
                : null;
            if (missingMember != null)
            {
                throw new ArgumentNullException(missingMember, "PyStarEtcNoDefault must not contain null members.");
            }
            return true;
        }

        /// <summary>
        /// Stores the members without validation; the ignored int only makes this signature
        /// distinct, and the serializer uses it when recreating nodes.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected PyStarEtcNoDefault(PyOperator star, PyParamNoDefault paramNoDefault, Sequence<PyParamMaybeDefault> paramsMaybeDefault, Option<PyKwds> kwds, int __filler)
            : base(0)
        {
            Star = star;
            ParamNoDefault = paramNoDefault;
            ParamsMaybeDefault = paramsMaybeDefault;
            Kwds = kwds;
        }

        /// <summary>
        /// Validating constructor that also records source location; the target takes locationInfo
        /// first so the signatures do not collide.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal PyStarEtcNoDefault(PyOperator star, PyParamNoDefault paramNoDefault, Sequence<PyParamMaybeDefault> paramsMaybeDefault, Option<PyKwds> kwds, ref LocationInfo locationInfo)
            : this(ref locationInfo, MemberValidation(star, paramNoDefault, paramsMaybeDefault) ? star : null, paramNoDefault, paramsMaybeDefault, kwds)
        {
        }

        [ExcludeFromCodeCoverage]
        protected PyStarEtcNoDefault(ref LocationInfo locationInfo, PyOperator star, PyParamNoDefault paramNoDefault, Sequence<PyParamMaybeDefault> paramsMaybeDefault, Option<PyKwds> kwds)
            : base(ref locationInfo, false)
        {
            Star = star;
            ParamNoDefault = paramNoDefault;
            ParamsMaybeDefault = paramsMaybeDefault;
            Kwds = kwds;
        }

        /// <summary>
        /// Location-only constructor whose error flag is chosen by the caller; the members keep
        /// their default values.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected PyStarEtcNoDefault(ref LocationInfo locationInfo, bool isError)
            : base(ref locationInfo, isError)
        {
        }

        /// <summary>
        /// Error node built from raw text atoms, used by NodeFactory.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal PyStarEtcNoDefault(Sequence<PlainAtom> text)
            : base(text)
        {
        }

        /// <summary>
        /// Error node at a location, used by NodeFactory; it passes isError true and assigns no
        /// members.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal PyStarEtcNoDefault(ref LocationInfo locationInfo)
            : base(ref locationInfo, true)
        {
        }

        [ExcludeFromCodeCoverage]
        protected PyStarEtcNoDefault(PlainAtom node)
            : base(node)
        {
        }

        [ExcludeFromCodeCoverage]
        protected override int AstType => PyConstants.StarEtcNoDefault;

        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            // Slot order must match WriteChildren and CreateObject: 0 Star, 1 ParamNoDefault, 2
            // the sequence, 3 Kwds; any index outside 0 to 3 throws.
            switch (index)
            {
                case 0:
                    return slot.Fill(Star);
                case 1:
                    // The cast makes overload resolution choose the ICompound form of Fill.
                    return slot.Fill((ICompound)ParamNoDefault);
                case 2:
                    return ParamsMaybeDefault.Fill(ref slot);
                case 3:
                    return Kwds.Fill(ref slot);
                default:
                    throw new ArgumentException("Index out of bounds");
            }
        }

        [ExcludeFromCodeCoverage]
        protected override int SlotCount => 4;

        /// <summary>
        /// Created on first access and cached in the static field.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public static Factory<PyStarEtcNoDefault, Builder> Factory => factory ??= new NodeFactory();

        [ExcludeFromCodeCoverage]
        public PyStarEtcNoDefault Copy(PyParamNoDefault paramNoDefault = null, Sequence<PyParamMaybeDefault> paramsMaybeDefault = null, Option<PyKwds>? kwds = default, ICopyTrackerTokenSource trackerTokenSource = null)
        {
            // Star always comes from this node. A null paramNoDefault or sequence keeps the
            // current one, and kwds left at default keeps the current Kwds, while any Option
            // passed in, even an empty one, replaces it.
            PyStarEtcNoDefault copy = PyEmit.Instance.CreateStarEtcNoDefault(Star, paramNoDefault ?? ParamNoDefault, paramsMaybeDefault ?? ParamsMaybeDefault, kwds.HasValue ? kwds.Value : Kwds);
            // Records the copy with the tracker token source, which may be null.
            TrackCopy(copy, trackerTokenSource);
            return copy;
        }

        [ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx)
        {
            // Every child, including the star, is passed through the context before the new node
            // is created.
            return PyEmit.Instance.CreateStarEtcNoDefault(ctx.Apply<PyOperator>(Star), ctx.Apply<PyParamNoDefault>(ParamNoDefault), ctx.Apply<PyParamMaybeDefault>(ParamsMaybeDefault), ctx.Apply<PyKwds>(Kwds));
        }

        [ExcludeFromCodeCoverage]
        private class NodeFactory : Factory<PyStarEtcNoDefault, Builder>
        {
            protected override PyStarEtcNoDefault CreateErrorNode(ref LocationInfo location)
            {
                return new PyStarEtcNoDefault(ref location);
            }

            protected override PyStarEtcNoDefault CreateErrorNode(Sequence<PlainAtom> text)
            {
                return new PyStarEtcNoDefault(text);
            }

            public override Builder CreateBuilder(PyStarEtcNoDefault node)
            {
                return new Builder(node);
            }
        }

        [ExcludeFromCodeCoverage]
        [Export(typeof(ISerializerDelegate))]
        internal class Serializer : Compound.CompoundSerializer<PyStarEtcNoDefault>
        {
            public override long Key => uniqueKey;

            protected override void WriteChildren(PyStarEtcNoDefault node, SerializerContext ctx)
            {
                // This write order must match the read order in CreateObject.
                ctx.Write<PyOperator>(node.Star);
                ctx.Write<PyParamNoDefault>(node.ParamNoDefault);
                SequenceExt.Serialize<PyParamMaybeDefault>(node.ParamsMaybeDefault, ctx);
                node.Kwds.Serialize(ctx);
            }

            protected override PyStarEtcNoDefault CreateObject(SerializerContext ctx)
            {
                // Arguments are evaluated left to right, so the two ctx.Read calls return Star and
                // then ParamNoDefault, and the filler overload skips validation.
                return new PyStarEtcNoDefault((PyOperator)ctx.Read(), (PyParamNoDefault)ctx.Read(), Sequence<PyParamMaybeDefault>.Read(ctx), Option<PyKwds>.Read(ctx), 0);
            }
        }

        [ExcludeFromCodeCoverage]
        public class Builder : CompoundBuilder<PyStarEtcNoDefault>
        {
            /// <summary>
            /// ParamNoDefault and Kwds are members that can hold a value or a nested builder; the
            /// sequence has its own lazily created builder; Star is not a builder member.
            /// </summary>
            private BaseBuilder.Member<PyParamNoDefault> paramNoDefault;
            private Sequence<PyParamMaybeDefault> paramsMaybeDefault;
            private SequenceBuilder<PyParamMaybeDefault> paramsMaybeDefaultBuilder;
            private BaseBuilder.Member<PyKwds> kwds;

            public Builder(PyStarEtcNoDefault origin = null)
                : base(origin)
            {
                if (origin is not null)
                {
                    // Starting from an existing node copies its parameter and sequence, and its
                    // Kwds only when present.
                    paramNoDefault.Value = origin.ParamNoDefault;
                    paramsMaybeDefault = origin.ParamsMaybeDefault;
                    if (origin.Kwds.HasValue)
                    {
                        kwds.Value = origin.Kwds.Value;
                    }
                }
            }

            public override int TypeId => PyConstants.StarEtcNoDefault;

            public PyParamNoDefault ParamNoDefault
            {
                get => paramNoDefault.Value;
                // Null is rejected at once with ArgumentNullException, unlike Kwds, whose setter
                // accepts any value.
                set => paramNoDefault.SetValue(value ?? throw new ArgumentNullException(nameof(value), "ParamNoDefault value can't be null."), this);
            }

            public TBuilder GetParamNoDefaultBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
                where TNode : PyParamNoDefault
                where TBuilder : BaseBuilder, IAstBuilder<TNode>
            {
                // The member is passed by reference so the base builder can store a nested builder
                // in it.
                return ((BaseBuilder.IBaseBuilder)this).GetBuilder<PyParamNoDefault, TNode, TBuilder>(factory, ref paramNoDefault);
            }

            public void SetParamNoDefaultBuilder<TNode>(IAstBuilder<TNode> builder)
                where TNode : PyParamNoDefault
            {
                paramNoDefault.SetBuilder((IAstBuilder<PyParamNoDefault>)builder, this);
            }

            public MemberProxy<PyParamNoDefault> GetParamNoDefaultSlot()
            {
                // The static lambda returns a ref to the field, so the proxy reads and writes this
                // builder's member in place.
                return BaseBuilder.CreateMemberProxy<Builder, PyParamNoDefault>(this, static (Builder builder) => ref builder.paramNoDefault);
            }

            public SequenceBuilder<PyParamMaybeDefault> ParamsMaybeDefaultBuilder =>
                paramsMaybeDefaultBuilder ??= CreateSequenceBuilder<PyParamMaybeDefault>(paramsMaybeDefault);

            public Sequence<PyParamMaybeDefault> ParamsMaybeDefault
            {
                get => paramsMaybeDefault;
                set
                {
                    paramsMaybeDefault = value;
                    SetModified();
                    // Dropping the sequence builder makes BuildImpl use the newly assigned
                    // sequence and not the old builder's contents.
                    paramsMaybeDefaultBuilder = null;
                }
            }

            public PyKwds Kwds
            {
                get => kwds.Value;
                set => kwds.SetValue(value, this);
            }

            public TBuilder GetKwdsBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
                where TNode : PyKwds
                where TBuilder : BaseBuilder, IAstBuilder<TNode>
            {
                return ((BaseBuilder.IBaseBuilder)this).GetBuilder<PyKwds, TNode, TBuilder>(factory, ref kwds);
            }

            public void SetKwdsBuilder<TNode>(IAstBuilder<TNode> builder)
                where TNode : PyKwds
            {
                kwds.SetBuilder((IAstBuilder<PyKwds>)builder, this);
            }

            public MemberProxy<PyKwds> GetKwdsSlot()
            {
                return BaseBuilder.CreateMemberProxy<Builder, PyKwds>(this, static (Builder builder) => ref builder.kwds);
            }

            protected override PyStarEtcNoDefault BuildImpl()
            {
                if (Origin is not null)
                {
                    // For an existing node the result comes from Copy, so Star is kept, and a null
                    // parameter value makes Copy keep the origin's parameter. The cast hands Copy
                    // an Option with a value, so Kwds is always replaced by the builder's one.
                    return Origin.Copy(paramNoDefault.GetValue(), paramsMaybeDefaultBuilder?.Build() ?? paramsMaybeDefault, (Option<PyKwds>)(kwds.Builder?.Build() ?? kwds.Value), CopyTrackerToken);
                }
                try
                {
                    // Without an origin the node is emitted from the parameter, sequence, Kwds and
                    // Comments, with no Star passed.
                    return PyEmit.Instance.StarEtcNoDefault(paramNoDefault.GetValue(), paramsMaybeDefaultBuilder?.Build() ?? paramsMaybeDefault, kwds.Builder?.Build() ?? kwds.Value, Comments);
                }
                catch (ArgumentNullException ex)
                {
                    // Turns the emitter's null-argument error, such as one raised for an unset
                    // ParamNoDefault, into the builder's missing-member exception.
                    throw GetMissingMemberException(ex);
                }
            }
        }
    }
}
