/*
 * Defines the syntax tree node for a parameter list made of parameters without defaults, then
 * parameters with defaults, then an optional star section. Internal constructors reject null
 * sequences before chaining to protected constructors that only assign fields, while other
 * constructors produce error nodes. The three members are exposed by index through GetSlot,
 * written and read in that same order by the nested Serializer, and rebuilt through PyEmit by Copy
 * and Replace. The nested Builder keeps each member either as a plain value or as a child builder,
 * and BuildImpl prefers the child builder's output when one exists.
 */
#pragma warning disable CA1510, IDE0022
using System;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;

namespace Miberia.Python.AST
{
    /// <summary>
    /// AST compound node for Python 'ParamsNoDefault'
    /// </summary>
    public class PyParamsNoDefault : PyParams
    {
        /// <summary>
        /// The <c>ParamsNoDefault</c> member.<br />
        /// Represents a <see cref="UnaryNodeSequence" />.
        /// </summary>
        public readonly Sequence<PyParamNoDefault> ParamsNoDefault;
        /// <summary>
        /// The <c>ParamsWithDefault</c> member.<br />
        /// Represents a <see cref="UnaryNodeSequence" />.
        /// </summary>
        public readonly Sequence<PyParamWithDefault> ParamsWithDefault;
        /// <summary>
        /// The <c>StarEtc</c> member.<br />
        /// Represents a <see cref="UnaryNode" />.
        /// </summary>
        public readonly Option<PyStarEtc> StarEtc;
        /// <summary>
        /// The name for this grammar node (<c>"ParamsNoDefault"</c>).
        /// </summary>
        public const string NodeName = "ParamsNoDefault";
        /// <summary>
        /// Created on the first read of the Factory property and reused after that.
        /// </summary>
        private static PyParamsNoDefault.NodeFactory factory;
        /// <summary>
        /// Returned by Serializer.Key to mark serialized data as belonging to this node type.
        /// </summary>
        private const long uniqueKey = 637831215496858523L;

        /// <summary>
        /// Validation runs inside the constructor initializer, so null sequences throw before any
        /// field is set. The ternary always yields paramsNoDefault, because MemberValidation either
        /// returns true or throws. StarEtc is not checked because Option is a struct here (Copy
        /// wraps it in a Nullable), so it cannot be null.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal PyParamsNoDefault(Sequence<PyParamNoDefault> paramsNoDefault, Sequence<PyParamWithDefault> paramsWithDefault, Option<PyStarEtc> starEtc)
            : this(MemberValidation(paramsNoDefault, paramsWithDefault) ? paramsNoDefault : null, paramsWithDefault, starEtc, 0)
        {
        }

        [ExcludeFromCodeCoverage]
        private static bool MemberValidation(Sequence<PyParamNoDefault> paramsNoDefault, Sequence<PyParamWithDefault> paramsWithDefault)
        {
            // The nested ternary tests paramsNoDefault first, so when both are null only the first
            // name is reported; NodeName is used for it and happens to equal the member name.
            string param = paramsNoDefault == null ? NodeName : paramsWithDefault == null ? "ParamsWithDefault" : null;
            if (param != null)
                throw new ArgumentNullException(param, "PyParamsNoDefault must not contain null members.");
            return true;
        }

        /// <summary>
        /// The unused trailing int only separates this signature from the validating internal
        /// overload. It assigns fields with no checks and is what the serializer calls.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected PyParamsNoDefault(Sequence<PyParamNoDefault> paramsNoDefault, Sequence<PyParamWithDefault> paramsWithDefault, Option<PyStarEtc> starEtc, int __filler)
            : base(0)
        {
            this.ParamsNoDefault = paramsNoDefault;
            this.ParamsWithDefault = paramsWithDefault;
            this.StarEtc = starEtc;
        }

        /// <summary>
        /// Same validation as the other internal constructor, but it also carries source location
        /// into the base.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal PyParamsNoDefault(Sequence<PyParamNoDefault> paramsNoDefault, Sequence<PyParamWithDefault> paramsWithDefault, Option<PyStarEtc> starEtc, ref LocationInfo locationInfo)
            : this(ref locationInfo, MemberValidation(paramsNoDefault, paramsWithDefault) ? paramsNoDefault : null, paramsWithDefault, starEtc)
        {
        }

        /// <summary>
        /// Passes false so a node built from real members is not flagged as an error.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected PyParamsNoDefault(ref LocationInfo locationInfo, Sequence<PyParamNoDefault> paramsNoDefault, Sequence<PyParamWithDefault> paramsWithDefault, Option<PyStarEtc> starEtc)
            : base(ref locationInfo, false)
        {
            this.ParamsNoDefault = paramsNoDefault;
            this.ParamsWithDefault = paramsWithDefault;
            this.StarEtc = starEtc;
        }

        /// <summary>
        /// Leaves all three members at their defaults, so the sequences stay null on a node built
        /// this way.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected PyParamsNoDefault(ref LocationInfo locationInfo, bool isError)
            : base(ref locationInfo, isError)
        {
        }

        /// <summary>
        /// Builds an error node from raw text atoms; NodeFactory.CreateErrorNode uses it for that
        /// case.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal PyParamsNoDefault(Sequence<PlainAtom> text)
            : base(text)
        {
        }

        /// <summary>
        /// Always passes true, so this overload yields a located error node with unset members.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal PyParamsNoDefault(ref LocationInfo locationInfo)
            : base(ref locationInfo, true)
        {
        }

        [ExcludeFromCodeCoverage]
        protected PyParamsNoDefault(PlainAtom node)
            : base(node)
        {
        }

        /// <inheritdoc />
        [ExcludeFromCodeCoverage]
        protected override int AstType
        {
            // Uses the same constant as Builder.TypeId, so a node and its builder report one type.
            get => PyConstants.ParamsNoDefault;
        }

        /// <inheritdoc />
        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            // Slot order 0, 1, 2 matches field order, the serializer's write order, and SlotCount
            // of 3.
            switch (index)
            {
                case 0: return ParamsNoDefault.Fill(ref slot);
                case 1: return ParamsWithDefault.Fill(ref slot);
                case 2: return StarEtc.Fill(ref slot);
                // Any other index, including a negative one, throws.
                default: throw new ArgumentException("Index out of bounds");
            }
        }

        /// <inheritdoc />
        [ExcludeFromCodeCoverage]
        protected override int SlotCount
        {
            get => 3;
        }

        /// <summary>
        /// Gets the node factory for PyParamsNoDefault.
        /// </summary>
        /// <remarks>
        /// Use this factory to construct <see cref="Builder"/> nodes, and commit them using methods of this class'
        /// factory, or pass them to the <c>Copy</c> method of an existing node.<br />
        /// </remarks>
        [ExcludeFromCodeCoverage]
        public static Factory<PyParamsNoDefault, Builder> Factory
        {
            get => factory ?? (factory = new NodeFactory());
        }

        /// <summary>
        /// Creates a copy of this node with the provided members replaced.
        /// </summary>
        /// <param name="paramsNoDefault">The <see cref="ParamsNoDefault"/> member of the new node.</param>
        /// <param name="paramsWithDefault">The <see cref="ParamsWithDefault"/> member of the new node.</param>
        /// <param name="starEtc">The <see cref="StarEtc"/> member of the new node.</param>
        /// <param name="trackerTokenSource">The tracker token to use.</param>
        /// <returns>The newly created node.</returns>
        [ExcludeFromCodeCoverage]
        public PyParamsNoDefault Copy(Sequence<PyParamNoDefault> paramsNoDefault = null, Sequence<PyParamWithDefault> paramsWithDefault = null, Option<PyStarEtc>? starEtc = null, ICopyTrackerTokenSource trackerTokenSource = null)
        {
            // A null argument means keep the current member. Because starEtc is a Nullable Option,
            // passing an empty Option replaces StarEtc, while passing nothing keeps it. A sequence
            // cannot be cleared to null through this method.
            PyParamsNoDefault node = PyEmit.Instance.CreateParamsNoDefault(paramsNoDefault ?? this.ParamsNoDefault, paramsWithDefault ?? this.ParamsWithDefault, starEtc.HasValue ? starEtc.Value : this.StarEtc);
            // Records the new node as a copy of this one, with the optional token source passed
            // on.
            this.TrackCopy(node, trackerTokenSource);
            return node;
        }

        /// <summary>
        /// Each member goes through the replacer context in slot order before a new node is
        /// emitted.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx) => PyEmit.Instance.CreateParamsNoDefault(ctx.Apply(this.ParamsNoDefault), ctx.Apply(this.ParamsWithDefault), ctx.Apply(this.StarEtc));

        [ExcludeFromCodeCoverage]
        private class NodeFactory : Factory<PyParamsNoDefault, Builder>
        {
            /// <summary>
            /// Both error factories use constructors that set the error flag, so the resulting
            /// nodes have no valid members.
            /// </summary>
            protected override PyParamsNoDefault CreateErrorNode(ref LocationInfo location)
            {
                return new PyParamsNoDefault(ref location);
            }

            protected override PyParamsNoDefault CreateErrorNode(Sequence<PlainAtom> text)
            {
                return new PyParamsNoDefault(text);
            }

            public override Builder CreateBuilder(PyParamsNoDefault node)
            {
                return new Builder(node);
            }
        }

        /// <summary>
        /// Serializer Delegate for <see cref="PyParamsNoDefault" />.
        /// </summary>
        [ExcludeFromCodeCoverage]
        [Export(typeof(ISerializerDelegate))]
        internal class Serializer : CompoundSerializer<PyParamsNoDefault>
        {
            /// <inheritdoc/>
            public override long Key
            {
                get { return PyParamsNoDefault.uniqueKey; }
            }

            /// <summary>
            /// The order here must match the reads in CreateObject, or members would be read into
            /// the wrong fields.
            /// </summary>
            protected override void WriteChildren(PyParamsNoDefault node, SerializerContext ctx)
            {
                node.ParamsNoDefault.Serialize(ctx);
                node.ParamsWithDefault.Serialize(ctx);
                node.StarEtc.Serialize(ctx);
            }

            protected override PyParamsNoDefault CreateObject(SerializerContext ctx)
            {
                // Uses the filler constructor, so deserialized nodes skip MemberValidation.
                PyParamsNoDefault node = new PyParamsNoDefault(Sequence<PyParamNoDefault>.Read(ctx), Sequence<PyParamWithDefault>.Read(ctx), Option<PyStarEtc>.Read(ctx), 0);
                return node;
            }
        }

        /// <summary>
        /// Builder for <see cref="PyParamsNoDefault"/> AST node instances.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public class Builder : CompoundBuilder<PyParamsNoDefault>
        {
            /// <summary>
            /// Each sequence is held both as a value and as a lazily created builder. Once the
            /// builder exists, BuildImpl uses its output instead of the value.
            /// </summary>
            private Sequence<PyParamNoDefault> paramsNoDefault;
            private SequenceBuilder<PyParamNoDefault> paramsNoDefaultBuilder;
            private Sequence<PyParamWithDefault> paramsWithDefault;
            private SequenceBuilder<PyParamWithDefault> paramsWithDefaultBuilder;
            /// <summary>
            /// Holds either a finished StarEtc or a child builder for it.
            /// </summary>
            private Member<PyStarEtc> starEtc;

            /// <summary>
            /// Initializes a new builder.
            /// </summary>
            /// <param name="origin">The AST node this builder is based on.</param>
            public Builder(PyParamsNoDefault origin = null)
                : base(origin)
            {
                // With no origin every member stays at its default. StarEtc is copied only when
                // the origin has one, so an absent Option leaves the member empty.
                if (origin != null)
                {
                    this.paramsNoDefault = origin.ParamsNoDefault;
                    this.paramsWithDefault = origin.ParamsWithDefault;
                    if (origin.StarEtc.HasValue)
                        this.starEtc.Value = origin.StarEtc.Value;
                }
            }

            /// <inheritdoc />
            public override int TypeId
            {
                get => PyConstants.ParamsNoDefault;
            }

            /// <summary>
            /// <see cref="PyParamsNoDefault.ParamsNoDefault" />
            /// </summary>
            public SequenceBuilder<PyParamNoDefault> ParamsNoDefaultBuilder
            {
                get
                {
                    // The first read creates a builder seeded from the current sequence value.
                    // Later reads return that same builder until the setter resets it.
                    return this.paramsNoDefaultBuilder ?? (this.paramsNoDefaultBuilder = this.CreateSequenceBuilder<PyParamNoDefault>(this.paramsNoDefault));
                }
            }

            /// <summary>
            /// <see cref="PyParamsNoDefault.ParamsNoDefault" />
            /// </summary>
            public Sequence<PyParamNoDefault> ParamsNoDefault
            {
                get { return this.paramsNoDefault; }
                // The setter drops any existing sequence builder so the new value wins at build
                // time. Edits made through an earlier builder reference are then ignored, and the
                // next ParamsNoDefaultBuilder read starts from the new value.
                set
                {
                    this.paramsNoDefault = value;
                    this.SetModified();
                    this.paramsNoDefaultBuilder = null;
                }
            }

            /// <summary>
            /// <see cref="PyParamsNoDefault.ParamsWithDefault" />
            /// </summary>
            public SequenceBuilder<PyParamWithDefault> ParamsWithDefaultBuilder
            {
                get
                {
                    return this.paramsWithDefaultBuilder ?? (this.paramsWithDefaultBuilder = this.CreateSequenceBuilder<PyParamWithDefault>(this.paramsWithDefault));
                }
            }

            /// <summary>
            /// <see cref="PyParamsNoDefault.ParamsWithDefault" />
            /// </summary>
            public Sequence<PyParamWithDefault> ParamsWithDefault
            {
                get { return this.paramsWithDefault; }
                // Same reset rule as ParamsNoDefault: the stored builder is cleared so the
                // assigned sequence is the one that gets built.
                set
                {
                    this.paramsWithDefault = value;
                    this.SetModified();
                    this.paramsWithDefaultBuilder = null;
                }
            }

            /// <summary>
            /// <see cref="PyParamsNoDefault.StarEtc" />
            /// </summary>
            public PyStarEtc StarEtc
            {
                get { return this.starEtc.Value; }
                // The builder itself is passed so the member can be tied to it.
                set { this.starEtc.SetValue(value, this); }
            }

            /// <summary>
            /// Gets or initializes the builder for <see cref="PyParamsNoDefault.StarEtc"/>.
            /// </summary>
            public TBuilder GetStarEtcBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
                where TNode : PyStarEtc
                where TBuilder : BaseBuilder, IAstBuilder<TNode>
            {
                // The field is passed by ref so a builder created by the factory is stored in the
                // member and reused on the next call.
                return ((IBaseBuilder)this).GetBuilder<PyStarEtc, TNode, TBuilder>(factory, ref this.starEtc);
            }

            /// <summary>
            /// Sets the builder for <see cref="PyParamsNoDefault.StarEtc"/>.
            /// </summary>
            public void SetStarEtcBuilder<TNode>(IAstBuilder<TNode> builder)
                where TNode : PyStarEtc
            {
                this.starEtc.SetBuilder(builder, this);
            }

            /// <summary>
            /// Helper method to create a proxy to the <see cref="PyParamsNoDefault.StarEtc"/>.
            /// </summary>
            public MemberProxy<PyStarEtc> GetStarEtcSlot()
            {
                // The ref-returning lambda lets the proxy read and write this builder's starEtc
                // field directly.
                return CreateMemberProxy(this, (Builder builder) => ref builder.starEtc);
            }

            protected override PyParamsNoDefault BuildImpl()
            {
                // With an origin, building goes through Copy. Sequences that are still null fall
                // back to the origin's, but StarEtc is always wrapped in Option.New, so Copy never
                // falls back to the origin's StarEtc.
                if (this.Origin != null)
                    return this.Origin.Copy(this.paramsNoDefaultBuilder?.Build() ?? this.paramsNoDefault, this.paramsWithDefaultBuilder?.Build() ?? this.paramsWithDefault, Option.New(this.starEtc.Builder?.Build() ?? this.starEtc.Value), this.CopyTrackerToken);
                try
                {
                    // Without an origin the node is emitted directly from the built or stored
                    // members.
                    return PyEmit.Instance.ParamsNoDefault(this.paramsNoDefaultBuilder?.Build() ?? this.paramsNoDefault, this.paramsWithDefaultBuilder?.Build() ?? this.paramsWithDefault, this.starEtc.Builder?.Build() ?? this.starEtc.Value);
                }
                catch (ArgumentNullException ex)
                {
                    // An ArgumentNullException raised during emission is rethrown as the exception
                    // GetMissingMemberException produces.
                    throw this.GetMissingMemberException(ex);
                }
            }
        }
    }
}
