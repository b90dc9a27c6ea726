/*
 * Defines a syntax-tree node made of a star PyOperator, a PyComma, a Sequence of
 * PyLambdaParamMaybeDefault and an optional PyLambdaKwds. The internal constructors validate the
 * three required members, then chain to protected constructors that assign the readonly fields;
 * the serializer instead calls the unchecked overload directly. GetSlot, WriteChildren and
 * CreateObject all visit Star, Comma, LambdaParamMaybeDefaults and LambdaKwds in that order. Copy,
 * Replace and the nested Builder create new nodes through PyEmit, and Copy always carries Star and
 * Comma over unchanged.
 */
using Zenletia.Common.AST;
using Zenletia.Common.Tools;
using System.ComponentModel.Composition;
using Zenletia.Common.Serialization;
using System.Diagnostics.CodeAnalysis;

namespace Miberia.Python.AST
{
    public class PyLambdaStarEtcStarComma : PyLambdaStarEtc
    {
        public readonly PyOperator Star;
        public readonly PyComma Comma;
        public readonly Sequence<PyLambdaParamMaybeDefault> LambdaParamMaybeDefaults;
        /// <summary>
        /// Optional member, so MemberValidation does not check it and an empty Option is accepted.
        /// </summary>
        public readonly Option<PyLambdaKwds> LambdaKwds;
        public const string NodeName = "LambdaStarEtcStarComma";
        private static NodeFactory factory;
        private const long uniqueKey = 637824487184157896L;
        /// <summary>
        /// MemberValidation returns true or throws, so the ternary always passes star through; its
        /// only role is to run the check before the assigning constructor.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal PyLambdaStarEtcStarComma(PyOperator star, PyComma comma, Sequence<PyLambdaParamMaybeDefault> lambdaParamMaybeDefaults, Option<PyLambdaKwds> lambdaKwds) : this(MemberValidation(star, comma, lambdaParamMaybeDefaults) ? star : null, comma, lambdaParamMaybeDefaults, lambdaKwds, 0)
        {
        }
        /// <summary>
        /// Reports only the first null member in the order Star, Comma, LambdaParamMaybeDefaults;
        /// for example, a null comma and a null sequence yield an exception naming "Comma".
        /// </summary>
        [ExcludeFromCodeCoverage]
        private static bool MemberValidation(PyOperator star, PyComma comma, Sequence<PyLambdaParamMaybeDefault> lambdaParamMaybeDefaults)
        {
            string nullArgument = null;
            if (star == null)
            {
                nullArgument = "Star";
            }
            else if (comma == null)
            {
                nullArgument = "Comma";
            }
            else if (lambdaParamMaybeDefaults == null)
            {
                nullArgument = "LambdaParamMaybeDefaults";
            }
            if (nullArgument != null)
            {
                throw new System.ArgumentNullException(nullArgument, "PyLambdaStarEtcStarComma must not contain null members.");
            }
            return true;
        }
        /// <summary>
        /// The int parameter only tells this unchecked overload apart from the validating internal
        /// one; CreateObject relies on it to skip validation.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected PyLambdaStarEtcStarComma(PyOperator star, PyComma comma, Sequence<PyLambdaParamMaybeDefault> lambdaParamMaybeDefaults, Option<PyLambdaKwds> lambdaKwds, int __filler) : base(0)
        {
            Star = star;
            Comma = comma;
            LambdaParamMaybeDefaults = lambdaParamMaybeDefaults;
            LambdaKwds = lambdaKwds;
        }
        /// <summary>
        /// The validating form that also records location info, forwarding with isError false.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal PyLambdaStarEtcStarComma(PyOperator star, PyComma comma, Sequence<PyLambdaParamMaybeDefault> lambdaParamMaybeDefaults, Option<PyLambdaKwds> lambdaKwds, ref LocationInfo locationInfo) : this(ref locationInfo, MemberValidation(star, comma, lambdaParamMaybeDefaults) ? star : null, comma, lambdaParamMaybeDefaults, lambdaKwds)
        {
        }
        [ExcludeFromCodeCoverage]
        protected PyLambdaStarEtcStarComma(ref LocationInfo locationInfo, PyOperator star, PyComma comma, Sequence<PyLambdaParamMaybeDefault> lambdaParamMaybeDefaults, Option<PyLambdaKwds> lambdaKwds) : base(ref locationInfo, false)
        {
            Star = star;
            Comma = comma;
            LambdaParamMaybeDefaults = lambdaParamMaybeDefaults;
            LambdaKwds = lambdaKwds;
        }
        /// <summary>
        /// This constructor and the three after it leave every member at its default; NodeFactory
        /// builds error nodes from the location and text forms, and the location-only form sets
        /// isError true.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected PyLambdaStarEtcStarComma(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError)
        {
        }
        [ExcludeFromCodeCoverage]
        protected internal PyLambdaStarEtcStarComma(Sequence<PlainAtom> text) : base(text)
        {
        }
        [ExcludeFromCodeCoverage]
        protected internal PyLambdaStarEtcStarComma(ref LocationInfo locationInfo) : base(ref locationInfo, true)
        {
        }
        [ExcludeFromCodeCoverage]
        protected PyLambdaStarEtcStarComma(PlainAtom node) : base(node)
        {
        }
        [ExcludeFromCodeCoverage]
        protected override int AstType => PyConstants.LambdaStarEtcStarComma;
        /// <summary>
        /// Slot indices follow declaration order and must agree with SlotCount 4; the sequence and
        /// Option members fill the slot themselves, and any other index throws ArgumentException.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot) => index switch
        {
            0 => slot.Fill(Star),
            1 => slot.Fill(Comma),
            2 => LambdaParamMaybeDefaults.Fill(ref slot),
            3 => LambdaKwds.Fill(ref slot),
            _ => throw new System.ArgumentException("Index out of bounds"),
        };
        [ExcludeFromCodeCoverage]
        protected override int SlotCount => 4;
        /// <summary>
        /// The NodeFactory is created lazily on first access and then reused from the static field.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public static Factory<PyLambdaStarEtcStarComma, PyLambdaStarEtcStarComma.Builder> Factory => factory ?? (factory = new NodeFactory());
        [ExcludeFromCodeCoverage]
        private class NodeFactory : Factory<PyLambdaStarEtcStarComma, PyLambdaStarEtcStarComma.Builder>
        {
            protected override PyLambdaStarEtcStarComma CreateErrorNode(ref LocationInfo location) => new PyLambdaStarEtcStarComma(ref location);

            protected override PyLambdaStarEtcStarComma CreateErrorNode(Sequence<PlainAtom> text) => new PyLambdaStarEtcStarComma(text);

            public override PyLambdaStarEtcStarComma.Builder CreateBuilder(PyLambdaStarEtcStarComma node) => new Builder(node);
        }

        [ExcludeFromCodeCoverage]
        [Export(typeof(ISerializerDelegate))]
        internal class Serializer : CompoundSerializer<PyLambdaStarEtcStarComma>
        {
            public override long Key => uniqueKey;

            /// <summary>
            /// Must stay in the same order as the reads in CreateObject, since each Read consumes
            /// the next stored value.
            /// </summary>
            protected override void WriteChildren(PyLambdaStarEtcStarComma node, SerializerContext ctx)
            {
                ctx.Write(node.Star);
                ctx.Write(node.Comma);
                node.LambdaParamMaybeDefaults.Serialize(ctx);
                node.LambdaKwds.Serialize(ctx);
            }
            protected override PyLambdaStarEtcStarComma CreateObject(SerializerContext ctx)
            {
                // Deserialization goes through the __filler overload, so the stored members are
                // not null-checked and no location is attached.
                PyLambdaStarEtcStarComma node = new PyLambdaStarEtcStarComma((PyOperator)ctx.Read(), (PyComma)ctx.Read(), Sequence<PyLambdaParamMaybeDefault>.Read(ctx), Option<PyLambdaKwds>.Read(ctx),0);
                return node;
            }
        }

        /// <summary>
        /// lambdaKwds is a nullable Option: null keeps the current LambdaKwds, while any supplied
        /// Option, even an empty one, replaces it. Star and Comma are always reused, and TrackCopy
        /// records the copy against this node.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public PyLambdaStarEtcStarComma Copy(Sequence<PyLambdaParamMaybeDefault> lambdaParamMaybeDefaults = null, Option<PyLambdaKwds>? lambdaKwds = null, ICopyTrackerTokenSource trackerTokenSource = null)
        {
            var res = PyEmit.Instance.CreateLambdaStarEtcStarComma(Star, Comma, lambdaParamMaybeDefaults ?? LambdaParamMaybeDefaults, lambdaKwds ?? LambdaKwds);
            TrackCopy(res, trackerTokenSource);
            return res;
        }
        /// <summary>
        /// Every member is passed through ctx.Apply, including Star and Comma, which Copy cannot
        /// change.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx) => PyEmit.Instance.CreateLambdaStarEtcStarComma(ctx.Apply(Star), ctx.Apply(Comma), ctx.Apply(LambdaParamMaybeDefaults), ctx.Apply(LambdaKwds));

        [ExcludeFromCodeCoverage]
        public class Builder : CompoundBuilder<PyLambdaStarEtcStarComma>
        {
            private Sequence<PyLambdaParamMaybeDefault> lambdaParamMaybeDefaults;
            /// <summary>
            /// Lazily created from lambdaParamMaybeDefaults; once present, BuildImpl prefers its
            /// result.
            /// </summary>
            private SequenceBuilder<PyLambdaParamMaybeDefault> lambdaParamMaybeDefaultsBuilder;
            private BaseBuilder.Member<PyLambdaKwds> lambdaKwds;

            public Builder(PyLambdaStarEtcStarComma origin = null) : base(origin)
            {
                if (origin != null)
                {
                    lambdaParamMaybeDefaults = origin.LambdaParamMaybeDefaults;
                    // Copied only when present, so for an origin without LambdaKwds the member
                    // stays unset.
                    if (origin.LambdaKwds.HasValue)
                        lambdaKwds.Value = origin.LambdaKwds.Value;
                }
            }

            public override int TypeId => PyConstants.LambdaStarEtcStarComma;
            public SequenceBuilder<PyLambdaParamMaybeDefault> LambdaParamMaybeDefaultsBuilder => lambdaParamMaybeDefaultsBuilder ?? (lambdaParamMaybeDefaultsBuilder = CreateSequenceBuilder(lambdaParamMaybeDefaults));
            public Sequence<PyLambdaParamMaybeDefault> LambdaParamMaybeDefaults
            {
                get => lambdaParamMaybeDefaults;
                set
                {
                    lambdaParamMaybeDefaults = value;
                    SetModified();
                    // Dropping the old sequence builder makes the next build use the sequence just
                    // assigned.
                    lambdaParamMaybeDefaultsBuilder = null;
                }
            }
            public PyLambdaKwds LambdaKwds
            {
                get => lambdaKwds.Value;
                // No null check here, unlike the required members of the sibling builder, since
                // this member is optional.
                set => lambdaKwds.SetValue(value, this);
            }
            public TBuilder GetLambdaKwdsBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
                where TNode : PyLambdaKwds
                where TBuilder : BaseBuilder, IAstBuilder<TNode> => GetBuilder(factory, ref lambdaKwds);
            public void SetLambdaKwdsBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : PyLambdaKwds => lambdaKwds.SetBuilder(builder, this);
            public MemberProxy<PyLambdaKwds> GetLambdaKwdsSlot() => CreateMemberProxy(this, a => ref a.lambdaKwds);

            /// <summary>
            /// On the Origin path, LambdaKwds is always wrapped in Option.New, so Copy never falls
            /// back to the origin's own value; the builder's member, seeded from the origin in the
            /// constructor, decides the result. Without an Origin, PyEmit builds the node, and an
            /// ArgumentNullException is turned into GetMissingMemberException's result.
            /// </summary>
            protected override PyLambdaStarEtcStarComma BuildImpl()
            {
                if (Origin != null)
                    return Origin.Copy(lambdaParamMaybeDefaultsBuilder?.Build() ?? lambdaParamMaybeDefaults, Option.New(lambdaKwds.Builder?.Build() ?? lambdaKwds.Value), CopyTrackerToken);
                try
                {
                    return PyEmit.Instance.LambdaStarEtcStarComma(lambdaParamMaybeDefaultsBuilder?.Build()??lambdaParamMaybeDefaults, lambdaKwds.Builder?.Build()??lambdaKwds.Value, Comments);
                }
                catch (System.ArgumentNullException ex)
                {
                    throw GetMissingMemberException(ex);
                }
            }
        }
    }
}
