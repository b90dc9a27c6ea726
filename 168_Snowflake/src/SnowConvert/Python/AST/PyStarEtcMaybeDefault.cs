/*
 * Defines an immutable syntax-tree node for a starred parameter group made of a star operator, a
 * comma, a sequence of parameters that may carry defaults, and an optional Kwds part. The internal
 * constructors run MemberValidation before storing the members, while the serializer and the
 * error-node factory use protected constructors that skip it. Tree walkers reach the children
 * through GetSlot in a fixed order of four slots, and the serializer writes and reads them in that
 * same order. Changes never mutate a node: Copy, Replace and the nested Builder each produce a new
 * node through PyEmit.
 */
using System;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;
using System.Linq;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;

namespace Snowflake.SnowConvert.Python.AST
{
    /// <summary>
    /// The node that represents a complex argument recipient, consisting of a ParamMaybeDefault list and a Kwds option
    /// </summary>
    public class PyStarEtcMaybeDefault : PyStarEtc
    {
        /// <summary>
        /// Star and Comma are required, and MemberValidation rejects null for them whenever a node
        /// comes through the validating constructors.
        /// </summary>
        public readonly PyOperator Star;
        public readonly PyPunctuator Comma;
        /// <summary>
        /// Required but may be empty; an empty sequence makes GetName return null.
        /// </summary>
        public readonly Sequence<PyParamMaybeDefault> ParamMaybeDefault;
        /// <summary>
        /// Optional part that no validation step checks.
        /// </summary>
        public readonly Option<PyKwds> Kwds;

        public const string NodeName = "StarEtcMaybeDefault";

        private static NodeFactory factory;

        /// <summary>
        /// Returned as the serializer Key for this node type.
        /// </summary>
        private const long uniqueKey = 638309936253340840L;

        public override string GetName()
        {
            // Takes the name of the first parameter; with an empty sequence FirstOrDefault yields
            // null and the null-conditional makes the whole result null.
            return ParamMaybeDefault.FirstOrDefault()?.GetName();
        }

        /// <summary>
        /// Validating constructor. MemberValidation either throws or returns true, so the
        /// conditional always passes star on; it exists to run the check before chaining to the
        /// constructor that stores the members.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal PyStarEtcMaybeDefault(PyOperator star, PyPunctuator comma, Sequence<PyParamMaybeDefault> paramMaybeDefault, Option<PyKwds> kwds)
            : this(MemberValidation(star, comma, paramMaybeDefault) ? star : null, comma, paramMaybeDefault, kwds, 0)
        {
        }

        [ExcludeFromCodeCoverage]
        private static bool MemberValidation(PyOperator star, PyPunctuator comma, Sequence<PyParamMaybeDefault> paramMaybeDefault)
        {
            // Checks in the order Star, Comma, ParamMaybeDefault and reports only the first null
            // one, e.g. with both Star and Comma null the exception's ParamName is "Star".
            string missingMember = star is null ? "Star"
                : comma is null ? "Comma"
                : paramMaybeDefault is null ? "ParamMaybeDefault"
                : null;
            if (missingMember != null)
            {
                throw new ArgumentNullException(missingMember, "PyStarEtcMaybeDefault must not contain null members.");
            }
            return true;
        }

        /// <summary>
        /// Stores the members without validation; the int parameter is ignored and only gives this
        /// overload a distinct signature, and the serializer calls it to rebuild nodes read from a
        /// stream.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected PyStarEtcMaybeDefault(PyOperator star, PyPunctuator comma, Sequence<PyParamMaybeDefault> paramMaybeDefault, Option<PyKwds> kwds, int __filler)
            : base(0)
        {
            Star = star;
            Comma = comma;
            ParamMaybeDefault = paramMaybeDefault;
            Kwds = kwds;
        }

        /// <summary>
        /// Same validation as the first constructor but also records source location; the target
        /// constructor takes locationInfo first, so the two signatures stay distinct.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal PyStarEtcMaybeDefault(PyOperator star, PyPunctuator comma, Sequence<PyParamMaybeDefault> paramMaybeDefault, Option<PyKwds> kwds, ref LocationInfo locationInfo)
            : this(ref locationInfo, MemberValidation(star, comma, paramMaybeDefault) ? star : null, comma, paramMaybeDefault, kwds)
        {
        }

        [ExcludeFromCodeCoverage]
        protected PyStarEtcMaybeDefault(ref LocationInfo locationInfo, PyOperator star, PyPunctuator comma, Sequence<PyParamMaybeDefault> paramMaybeDefault, Option<PyKwds> kwds)
            : base(ref locationInfo, false)
        {
            Star = star;
            Comma = comma;
            ParamMaybeDefault = paramMaybeDefault;
            Kwds = kwds;
        }

        /// <summary>
        /// Location-only constructor whose error flag is chosen by the caller; the members keep
        /// their default values.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected PyStarEtcMaybeDefault(ref LocationInfo locationInfo, bool isError)
            : base(ref locationInfo, isError)
        {
        }

        /// <summary>
        /// Error node built from raw text atoms, used by NodeFactory.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal PyStarEtcMaybeDefault(Sequence<PlainAtom> text)
            : base(text)
        {
        }

        /// <summary>
        /// Error node at a location, used by NodeFactory; it passes isError true and assigns no
        /// members.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal PyStarEtcMaybeDefault(ref LocationInfo locationInfo)
            : base(ref locationInfo, true)
        {
        }

        [ExcludeFromCodeCoverage]
        protected PyStarEtcMaybeDefault(PlainAtom node)
            : base(node)
        {
        }

        [ExcludeFromCodeCoverage]
        protected override int AstType => PyConstants.StarEtcMaybeDefault;

        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            // Slot order must match WriteChildren and CreateObject: 0 Star, 1 Comma, 2 the
            // parameter sequence, 3 Kwds; SlotCount is 4, and any other index throws.
            switch (index)
            {
                case 0:
                    return slot.Fill(Star);
                case 1:
                    return slot.Fill(Comma);
                case 2:
                    // Sequence and Option fill the slot through their own Fill methods instead of
                    // slot.Fill.
                    return ParamMaybeDefault.Fill(ref slot);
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
        public static Factory<PyStarEtcMaybeDefault, Builder> Factory => factory ??= new NodeFactory();

        [ExcludeFromCodeCoverage]
        public PyStarEtcMaybeDefault Copy(Sequence<PyParamMaybeDefault> paramMaybeDefault = null, Option<PyKwds>? kwds = default, ICopyTrackerTokenSource trackerTokenSource = null)
        {
            // Star and Comma always come from this node. A null sequence keeps the current one,
            // and a kwds argument left at default keeps the current Kwds, whereas any Option
            // passed in, even an empty one, replaces it.
            PyStarEtcMaybeDefault copy = PyEmit.Instance.CreateStarEtcMaybeDefault(Star, Comma, paramMaybeDefault ?? ParamMaybeDefault, kwds.HasValue ? kwds.Value : Kwds);
            TrackCopy(copy, trackerTokenSource);
            return copy;
        }

        [ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx)
        {
            // Each child goes through the context first, so the new node holds whatever the
            // context returns for it.
            return PyEmit.Instance.CreateStarEtcMaybeDefault(ctx.Apply<PyOperator>(Star), ctx.Apply<PyPunctuator>(Comma), ctx.Apply<PyParamMaybeDefault>(ParamMaybeDefault), ctx.Apply<PyKwds>(Kwds));
        }

        [ExcludeFromCodeCoverage]
        private class NodeFactory : Factory<PyStarEtcMaybeDefault, Builder>
        {
            protected override PyStarEtcMaybeDefault CreateErrorNode(ref LocationInfo location)
            {
                return new PyStarEtcMaybeDefault(ref location);
            }

            protected override PyStarEtcMaybeDefault CreateErrorNode(Sequence<PlainAtom> text)
            {
                return new PyStarEtcMaybeDefault(text);
            }

            public override Builder CreateBuilder(PyStarEtcMaybeDefault node)
            {
                return new Builder(node);
            }
        }

        [ExcludeFromCodeCoverage]
        [Export(typeof(ISerializerDelegate))]
        internal class Serializer : Compound.CompoundSerializer<PyStarEtcMaybeDefault>
        {
            public override long Key => uniqueKey;

            protected override void WriteChildren(PyStarEtcMaybeDefault node, SerializerContext ctx)
            {
                // This write order must match the read order in CreateObject.
                ctx.Write<PyOperator>(node.Star);
                ctx.Write<PyPunctuator>(node.Comma);
                SequenceExt.Serialize<PyParamMaybeDefault>(node.ParamMaybeDefault, ctx);
                node.Kwds.Serialize(ctx);
            }

            protected override PyStarEtcMaybeDefault CreateObject(SerializerContext ctx)
            {
                // C# evaluates arguments left to right, so the reads consume Star, then Comma,
                // then the sequence and the option, as written; the filler overload skips
                // MemberValidation.
                return new PyStarEtcMaybeDefault((PyOperator)ctx.Read(), (PyPunctuator)ctx.Read(), Sequence<PyParamMaybeDefault>.Read(ctx), Option<PyKwds>.Read(ctx), 0);
            }
        }

        [ExcludeFromCodeCoverage]
        public class Builder : CompoundBuilder<PyStarEtcMaybeDefault>
        {
            /// <summary>
            /// The builder holds only the sequence and Kwds; Star and Comma are not builder
            /// members.
            /// </summary>
            private Sequence<PyParamMaybeDefault> paramMaybeDefault;
            private SequenceBuilder<PyParamMaybeDefault> paramMaybeDefaultBuilder;
            private BaseBuilder.Member<PyKwds> kwds;

            public Builder(PyStarEtcMaybeDefault origin = null)
                : base(origin)
            {
                // Starting from an existing node copies its sequence and, when present, its Kwds
                // value.
                if (origin is not null)
                {
                    paramMaybeDefault = origin.ParamMaybeDefault;
                    if (origin.Kwds.HasValue)
                    {
                        kwds.Value = origin.Kwds.Value;
                    }
                }
            }

            public override int TypeId => PyConstants.StarEtcMaybeDefault;

            public SequenceBuilder<PyParamMaybeDefault> ParamMaybeDefaultBuilder =>
                paramMaybeDefaultBuilder ??= CreateSequenceBuilder<PyParamMaybeDefault>(paramMaybeDefault);

            public Sequence<PyParamMaybeDefault> ParamMaybeDefault
            {
                get => paramMaybeDefault;
                set
                {
                    paramMaybeDefault = value;
                    SetModified();
                    // Dropping the sequence builder makes BuildImpl use the newly assigned
                    // sequence and not the old builder's contents.
                    paramMaybeDefaultBuilder = null;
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

            protected override PyStarEtcMaybeDefault BuildImpl()
            {
                // For an existing node the result comes from Copy, so Star and Comma are kept. The
                // cast hands Copy an Option with a value, so Kwds is always replaced, taken from a
                // nested builder if one is set and otherwise from the stored value.
                if (Origin is not null)
                {
                    return Origin.Copy(paramMaybeDefaultBuilder?.Build() ?? paramMaybeDefault, (Option<PyKwds>)(kwds.Builder?.Build() ?? kwds.Value), CopyTrackerToken);
                }
                try
                {
                    // Without an origin the node is emitted from the sequence, Kwds and Comments
                    // only.
                    return PyEmit.Instance.StarEtcMaybeDefault(paramMaybeDefaultBuilder?.Build() ?? paramMaybeDefault, kwds.Builder?.Build() ?? kwds.Value, Comments);
                }
                catch (ArgumentNullException ex)
                {
                    // Turns the emitter's null-argument error into the builder's missing-member
                    // exception.
                    throw GetMissingMemberException(ex);
                }
            }
        }
    }
}
