/*
 * Models a lambda parameter group with defaults as an AST node: a sequence of
 * PyLambdaParamNoDefault items, then a sequence of PyLambdaParamWithDefault items, then one
 * PySlashCommaOrSlash member. The public internal constructors reject a null in any of the three
 * before storing them; the serializer and error paths do not. The tree reads the children through
 * three slots in that same order. Copy, Replace and the nested Builder produce new nodes through
 * PyEmit.Instance. The Serializer keeps a fixed write and read order, and the Builder tracks a
 * separate optional SequenceBuilder for each sequence.
 */
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using System;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common.AST;

namespace Miberia.Python.AST
{
    public class PyLambdaSlashWithDefault : PyCompound
    {
        /// <summary>
        /// Validates first. MemberValidation either returns true or throws, so the ternary always
        /// forwards lambdaParamNoDefaults, and the trailing 0 selects the storing constructor.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal PyLambdaSlashWithDefault(Sequence<PyLambdaParamNoDefault> lambdaParamNoDefaults, Sequence<PyLambdaParamWithDefault> lambdaParamWithDefaults, PySlashCommaOrSlash slashCommaOrSlash)
            : this(PyLambdaSlashWithDefault.MemberValidation(lambdaParamNoDefaults, lambdaParamWithDefaults, slashCommaOrSlash) ? lambdaParamNoDefaults : default, lambdaParamWithDefaults, slashCommaOrSlash, 0)
        {
        }

        /// <summary>
        /// Checks the three members in declaration order and reports only the first null. For
        /// example, if both sequences are null the message names LambdaParamNoDefaults; if only the
        /// slash member is null it names SlashCommaOrSlash.
        /// </summary>
        [ExcludeFromCodeCoverage]
        static bool MemberValidation(Sequence<PyLambdaParamNoDefault> lambdaParamNoDefaults, Sequence<PyLambdaParamWithDefault> lambdaParamWithDefaults, PySlashCommaOrSlash slashCommaOrSlash)
        {
            var argument = (lambdaParamNoDefaults == null) ? "LambdaParamNoDefaults" :
                            (lambdaParamWithDefaults == null) ? "LambdaParamWithDefaults" :
                            (slashCommaOrSlash == null) ? "SlashCommaOrSlash" :
                            null;
            if (argument != null)
                throw new ArgumentNullException(argument, "PyLambdaSlashWithDefault must not contain null members.");
            return true;
        }

        /// <summary>
        /// Stores all three members without a null check. The Int32 only selects this overload, and
        /// the serializer uses it to rebuild nodes.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected PyLambdaSlashWithDefault(Sequence<PyLambdaParamNoDefault> lambdaParamNoDefaults, Sequence<PyLambdaParamWithDefault> lambdaParamWithDefaults, PySlashCommaOrSlash slashCommaOrSlash, Int32 __filler)
            : base(0)
        {
            this.LambdaParamNoDefaults = lambdaParamNoDefaults;
            this.LambdaParamWithDefaults = lambdaParamWithDefaults;
            this.SlashCommaOrSlash = slashCommaOrSlash;
        }

        public readonly  Sequence<PyLambdaParamNoDefault>   LambdaParamNoDefaults;
        public readonly  Sequence<PyLambdaParamWithDefault> LambdaParamWithDefaults;
        public readonly  PySlashCommaOrSlash                SlashCommaOrSlash;

        public const string NodeName = "LambdaSlashWithDefault";

        /// <summary>
        /// Applies the same three-member validation, then stores the members with the source
        /// location and the error flag cleared.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal PyLambdaSlashWithDefault(Sequence<PyLambdaParamNoDefault> lambdaParamNoDefaults, Sequence<PyLambdaParamWithDefault> lambdaParamWithDefaults, PySlashCommaOrSlash slashCommaOrSlash, ref LocationInfo locationInfo)
        : this(ref locationInfo, PyLambdaSlashWithDefault.MemberValidation(lambdaParamNoDefaults, lambdaParamWithDefaults, slashCommaOrSlash) ? lambdaParamNoDefaults : default, lambdaParamWithDefaults, slashCommaOrSlash)
        { }

        [ExcludeFromCodeCoverage]
        protected PyLambdaSlashWithDefault(ref LocationInfo locationInfo, Sequence<PyLambdaParamNoDefault> lambdaParamNoDefaults, Sequence<PyLambdaParamWithDefault> lambdaParamWithDefaults, PySlashCommaOrSlash slashCommaOrSlash)
            : base(ref locationInfo, false)
        {
            LambdaParamNoDefaults = lambdaParamNoDefaults;
            LambdaParamWithDefaults = lambdaParamWithDefaults;
            SlashCommaOrSlash = slashCommaOrSlash;
        }

        /// <summary>
        /// Lets subclasses set the error flag themselves; none of the three members is assigned.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected PyLambdaSlashWithDefault(ref LocationInfo locationInfo, bool isError)
            : base(ref locationInfo, isError)
        { }

        /// <summary>
        /// Backs the factory's text-based CreateErrorNode and leaves all members unassigned.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal PyLambdaSlashWithDefault(Sequence<PlainAtom> text)
            : base(text)
        { }

        /// <summary>
        /// Creates a node flagged as an error at a location with no members, for the factory's
        /// location-based CreateErrorNode.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal PyLambdaSlashWithDefault(ref LocationInfo locationInfo)
            : base(ref locationInfo, true)
        { }

        [ExcludeFromCodeCoverage]
        protected PyLambdaSlashWithDefault(PlainAtom node)
            : base(node)
        { }

        [ExcludeFromCodeCoverage]
        protected override int AstType => PyConstants.LambdaSlashWithDefault;

        /// <summary>
        /// Index 0 is the no-default sequence, 1 the with-default sequence and 2 the slash member.
        /// Index 3, or any negative index, throws.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            switch (index)
        {
        case 0: 
        return LambdaParamNoDefaults.Fill(ref slot);
        case 1: 
        return LambdaParamWithDefaults.Fill(ref slot);
        case 2: 
        return slot.Fill(SlashCommaOrSlash);
        default:
            throw new ArgumentException("Index out of bounds");
        }
        }
        
        /// <summary>
        /// Must equal the number of cases GetSlot handles.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override int SlotCount => 3;

        /// <summary>
        /// Stays null until Factory is first read, after which it caches that NodeFactory.
        /// </summary>
        static NodeFactory factory;

        [ExcludeFromCodeCoverage]
        public static Factory<
            PyLambdaSlashWithDefault,
            Builder
        >                                   Factory
            => factory ?? (factory = new NodeFactory());

        /// <summary>
        /// Makes error nodes through the error constructors and opens a Builder over an existing
        /// node.
        /// </summary>
        [ExcludeFromCodeCoverage]
        class NodeFactory : Factory<
            PyLambdaSlashWithDefault,
            Builder
        >
        {
            protected override PyLambdaSlashWithDefault CreateErrorNode(ref LocationInfo location)
                => new PyLambdaSlashWithDefault(ref location);

            protected override PyLambdaSlashWithDefault CreateErrorNode(Sequence<PlainAtom> text)
                => new PyLambdaSlashWithDefault(text);

            public override Builder CreateBuilder(PyLambdaSlashWithDefault node)
                => new Builder(node);
        }

        /// <summary>
        /// Each null argument keeps this node's value for that member, so a copy can change any
        /// subset of the three but can never clear one. For example, Copy(lambdaParamWithDefaults:
        /// w) keeps both other members. The copy is emitted through PyEmit and registered with
        /// TrackCopy.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public PyLambdaSlashWithDefault Copy
        (
            Sequence<PyLambdaParamNoDefault>    lambdaParamNoDefaults = default,
            Sequence<PyLambdaParamWithDefault>  lambdaParamWithDefaults = default,
            PySlashCommaOrSlash                 slashCommaOrSlash = default
            , ICopyTrackerTokenSource          trackerTokenSource = default
        )
        {
            var node = PyEmit.Instance.CreateLambdaSlashWithDefault
            (
                lambdaParamNoDefaults ?? LambdaParamNoDefaults,
                lambdaParamWithDefaults ?? LambdaParamWithDefaults,
                slashCommaOrSlash ?? SlashCommaOrSlash
            );

            TrackCopy(node, trackerTokenSource);

            return node;
        }

        /// <summary>
        /// Applies the replacer to each of the three children in slot order and emits a new node
        /// from the results.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx)
            => PyEmit.Instance.CreateLambdaSlashWithDefault(ctx.Apply(LambdaParamNoDefaults), ctx.Apply(LambdaParamWithDefaults), ctx.Apply(SlashCommaOrSlash));

        /// <summary>
        /// Exported through MEF as an ISerializerDelegate so composition can discover it.
        /// </summary>
        [ExcludeFromCodeCoverage]
        [Export(typeof(ISerializerDelegate))]
        internal class Serializer : CompoundSerializer<PyLambdaSlashWithDefault>
        {
            public override long Key                      => uniqueKey;
                   const  long uniqueKey                  = 637825431670164463; // Miberia.Python.AST.PyLambdaSlashWithDefault

            /// <summary>
            /// Writes the no-default sequence, then the with-default sequence, then the member.
            /// CreateObject reads in the same order, so any reordering here must be made there too.
            /// </summary>
            protected override void WriteChildren(PyLambdaSlashWithDefault node, SerializerContext ctx)
            {
                node.LambdaParamNoDefaults.Serialize(ctx);
                node.LambdaParamWithDefaults.Serialize(ctx);
                ctx.Write(node.SlashCommaOrSlash);
            }

            /// <summary>
            /// Uses the unvalidated storing constructor, so members read back are not checked for
            /// null.
            /// </summary>
            protected override PyLambdaSlashWithDefault CreateObject(SerializerContext ctx)
            {
                var node = new PyLambdaSlashWithDefault
                (
                    Sequence<PyLambdaParamNoDefault>.Read(ctx), // lambdaParamNoDefaults
                    Sequence<PyLambdaParamWithDefault>.Read(ctx), // lambdaParamWithDefaults
                    (PySlashCommaOrSlash)ctx.Read(), // slashCommaOrSlash
                    0
                );

                return node;
            }
        }

        /// <summary>
        /// Keeps each sequence both as a stored value and as an optional SequenceBuilder; at build
        /// time the builder, when present, wins over the stored value.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public class Builder : CompoundBuilder<PyLambdaSlashWithDefault>
        {
            Sequence<PyLambdaParamNoDefault>          lambdaParamNoDefaults;
            SequenceBuilder<PyLambdaParamNoDefault>   lambdaParamNoDefaultsBuilder;
            Sequence<PyLambdaParamWithDefault>        lambdaParamWithDefaults;
            SequenceBuilder<PyLambdaParamWithDefault> lambdaParamWithDefaultsBuilder;
            Member<PySlashCommaOrSlash>               slashCommaOrSlash;

            /// <summary>
            /// With an origin, all three fields start from its members, and BuildImpl later
            /// produces a Copy of that origin.
            /// </summary>
            public Builder(PyLambdaSlashWithDefault origin = null)
                : base(origin)
            {
                if(origin != null)
                {
                    this.lambdaParamNoDefaults = origin.LambdaParamNoDefaults;
                    this.lambdaParamWithDefaults = origin.LambdaParamWithDefaults;
                    this.slashCommaOrSlash.Value = origin.SlashCommaOrSlash;
                }
            }

            public override int TypeId => PyConstants.LambdaSlashWithDefault;

            /// <summary>
            /// Created lazily from the current no-default sequence; every later read returns the
            /// same builder until the sequence property is assigned again.
            /// </summary>
            public SequenceBuilder<PyLambdaParamNoDefault> LambdaParamNoDefaultsBuilder
                => lambdaParamNoDefaultsBuilder == default
                ? lambdaParamNoDefaultsBuilder = CreateSequenceBuilder(lambdaParamNoDefaults)
                : lambdaParamNoDefaultsBuilder;

            public Sequence<PyLambdaParamNoDefault> LambdaParamNoDefaults
            {
                get => lambdaParamNoDefaults;

                // Assigning a new sequence drops any builder created from the old one, so earlier
                // builder edits are discarded.
                set
                {
                    lambdaParamNoDefaults = (value);
                    SetModified();
                    lambdaParamNoDefaultsBuilder = default;
                }
            }
            /// <summary>
            /// Works like LambdaParamNoDefaultsBuilder but independently, so editing one sequence
            /// never resets the other's builder.
            /// </summary>
            public SequenceBuilder<PyLambdaParamWithDefault> LambdaParamWithDefaultsBuilder
                => lambdaParamWithDefaultsBuilder == default
                ? lambdaParamWithDefaultsBuilder = CreateSequenceBuilder(lambdaParamWithDefaults)
                : lambdaParamWithDefaultsBuilder;

            public Sequence<PyLambdaParamWithDefault> LambdaParamWithDefaults
            {
                get => lambdaParamWithDefaults;

                // Replaces the with-default sequence and clears only its own pending builder.
                set
                {
                    lambdaParamWithDefaults = (value);
                    SetModified();
                    lambdaParamWithDefaultsBuilder = default;
                }
            }

            public PySlashCommaOrSlash SlashCommaOrSlash
            {
                get => slashCommaOrSlash.Value;
                // Throws ArgumentNullException for a null value before it is stored.
                set => slashCommaOrSlash.SetValue(value ?? throw new ArgumentNullException("value", "SlashCommaOrSlash value can't be null."), this);
            }

            /// <summary>
            /// Gets a child builder for the slash member from the factory, held in the member
            /// field.
            /// </summary>
            public TBuilder GetSlashCommaOrSlashBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
                where TNode : PySlashCommaOrSlash
                where TBuilder : BaseBuilder, IAstBuilder<TNode>
                => GetBuilder(factory, ref slashCommaOrSlash);

            public void SetSlashCommaOrSlashBuilder<TNode>(IAstBuilder<TNode> builder)
                where TNode : PySlashCommaOrSlash
                => slashCommaOrSlash.SetBuilder(builder, this);

            public MemberProxy<PySlashCommaOrSlash> GetSlashCommaOrSlashSlot()
                => CreateMemberProxy<Builder, PySlashCommaOrSlash>(this, b => ref b.slashCommaOrSlash);

            /// <summary>
            /// With an origin, the result is a Copy in which each sequence comes from its builder
            /// when one exists. Without an origin, PyEmit receives the slash member first, then the
            /// two sequences, unlike Copy's order. A missing member's ArgumentNullException is
            /// rethrown as the builder's missing-member exception.
            /// </summary>
            protected override PyLambdaSlashWithDefault BuildImpl()
            {
                if(Origin != null) return Origin.Copy
                (
                    lambdaParamNoDefaultsBuilder?.Build() ?? lambdaParamNoDefaults,
                    lambdaParamWithDefaultsBuilder?.Build() ?? lambdaParamWithDefaults,
                    slashCommaOrSlash.GetValue()
                    , CopyTrackerToken
                );

                try
                {
                    return PyEmit.Instance.LambdaSlashWithDefault
                    (
                        slashCommaOrSlash.GetValue(),
                        lambdaParamNoDefaultsBuilder?.Build() ?? lambdaParamNoDefaults,
                        lambdaParamWithDefaultsBuilder?.Build() ?? lambdaParamWithDefaults
                    );
                }
                catch(ArgumentNullException ex)
                {
                    throw GetMissingMemberException(ex);
                }
            }
        }
    }
}
