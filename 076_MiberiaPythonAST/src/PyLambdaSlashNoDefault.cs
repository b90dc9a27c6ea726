/*
 * Models a lambda parameter group as an AST node: a sequence of PyLambdaParamNoDefault items
 * followed by a single PySlashCommaOrSlash member. The public internal constructors check both
 * members for null before storing them, but the serializer and error constructors skip that check.
 * The tree reads the children through two numbered slots. Copy, Replace and the nested Builder all
 * produce new instances through PyEmit.Instance rather than changing this one. The Serializer
 * writes and reads the two children in one fixed order, and the Builder collects edits before it
 * produces a node.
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
    public class PyLambdaSlashNoDefault : PyCompound
    {
        /// <summary>
        /// Validates first. MemberValidation either returns true or throws, so the ternary always
        /// passes lambdaParamNoDefaults through unchanged. The trailing 0 only selects the storing
        /// constructor below.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal PyLambdaSlashNoDefault(Sequence<PyLambdaParamNoDefault> lambdaParamNoDefaults, PySlashCommaOrSlash slashCommaOrSlash)
            : this(PyLambdaSlashNoDefault.MemberValidation(lambdaParamNoDefaults, slashCommaOrSlash) ? lambdaParamNoDefaults : default, slashCommaOrSlash, 0)
        {
        }

        /// <summary>
        /// Checks members in declaration order and names the first null one, so if both are null
        /// the exception reports LambdaParamNoDefaults.
        /// </summary>
        [ExcludeFromCodeCoverage]
        static bool MemberValidation(Sequence<PyLambdaParamNoDefault> lambdaParamNoDefaults, PySlashCommaOrSlash slashCommaOrSlash)
        {
            var argument = (lambdaParamNoDefaults == null) ? "LambdaParamNoDefaults" :
                            (slashCommaOrSlash == null) ? "SlashCommaOrSlash" :
                            null;
            if (argument != null)
                throw new ArgumentNullException(argument, "PyLambdaSlashNoDefault must not contain null members.");
            return true;
        }

        /// <summary>
        /// Stores the members without any null check. The Int32 parameter only tells this overload
        /// apart, and Serializer.CreateObject calls it directly.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected PyLambdaSlashNoDefault(Sequence<PyLambdaParamNoDefault> lambdaParamNoDefaults, PySlashCommaOrSlash slashCommaOrSlash, Int32 __filler)
            : base(0)
        {
            this.LambdaParamNoDefaults = lambdaParamNoDefaults;
            this.SlashCommaOrSlash = slashCommaOrSlash;
        }

        public readonly  Sequence<PyLambdaParamNoDefault> LambdaParamNoDefaults;
        public readonly  PySlashCommaOrSlash              SlashCommaOrSlash;

        public const string NodeName = "LambdaSlashNoDefault";

        /// <summary>
        /// Runs the same validation as the first constructor, then stores the members with the
        /// given source location and the error flag cleared.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal PyLambdaSlashNoDefault(Sequence<PyLambdaParamNoDefault> lambdaParamNoDefaults, PySlashCommaOrSlash slashCommaOrSlash, ref LocationInfo locationInfo)
        : this(ref locationInfo, PyLambdaSlashNoDefault.MemberValidation(lambdaParamNoDefaults, slashCommaOrSlash) ? lambdaParamNoDefaults : default, slashCommaOrSlash)
        { }

        [ExcludeFromCodeCoverage]
        protected PyLambdaSlashNoDefault(ref LocationInfo locationInfo, Sequence<PyLambdaParamNoDefault> lambdaParamNoDefaults, PySlashCommaOrSlash slashCommaOrSlash)
            : base(ref locationInfo, false)
        {
            LambdaParamNoDefaults = lambdaParamNoDefaults;
            SlashCommaOrSlash = slashCommaOrSlash;
        }

        /// <summary>
        /// Lets subclasses decide whether the node is flagged as an error; no members are assigned
        /// here.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected PyLambdaSlashNoDefault(ref LocationInfo locationInfo, bool isError)
            : base(ref locationInfo, isError)
        { }

        /// <summary>
        /// Used by the factory's text-based CreateErrorNode; both members stay unassigned.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal PyLambdaSlashNoDefault(Sequence<PlainAtom> text)
            : base(text)
        { }

        /// <summary>
        /// Creates a node flagged as an error at the given location with both members unassigned;
        /// the factory's location-based CreateErrorNode uses it.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal PyLambdaSlashNoDefault(ref LocationInfo locationInfo)
            : base(ref locationInfo, true)
        { }

        [ExcludeFromCodeCoverage]
        protected PyLambdaSlashNoDefault(PlainAtom node)
            : base(node)
        { }

        [ExcludeFromCodeCoverage]
        protected override int AstType => PyConstants.LambdaSlashNoDefault;

        /// <summary>
        /// Slot 0 lets the sequence fill the slot itself, and slot 1 wraps the single member. Any
        /// other index, including a negative one, throws, so SlotCount must change together with
        /// this method.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            if(index == 0)
        return LambdaParamNoDefaults.Fill(ref slot);
        else if(index == 1)
        return slot.Fill(SlashCommaOrSlash);
        else
            throw new ArgumentException("Index out of bounds");
        }
        
        /// <summary>
        /// Must match the number of indexes GetSlot accepts, which is 0 and 1.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override int SlotCount => 2;

        /// <summary>
        /// Stays null until Factory is first read, then holds the one NodeFactory that later reads
        /// return.
        /// </summary>
        static NodeFactory factory;

        [ExcludeFromCodeCoverage]
        public static Factory<
            PyLambdaSlashNoDefault,
            Builder
        >                                   Factory
            => factory ?? (factory = new NodeFactory());

        /// <summary>
        /// Produces error nodes through the two error constructors and wraps an existing node in a
        /// Builder for editing.
        /// </summary>
        [ExcludeFromCodeCoverage]
        class NodeFactory : Factory<
            PyLambdaSlashNoDefault,
            Builder
        >
        {
            protected override PyLambdaSlashNoDefault CreateErrorNode(ref LocationInfo location)
                => new PyLambdaSlashNoDefault(ref location);

            protected override PyLambdaSlashNoDefault CreateErrorNode(Sequence<PlainAtom> text)
                => new PyLambdaSlashNoDefault(text);

            public override Builder CreateBuilder(PyLambdaSlashNoDefault node)
                => new Builder(node);
        }

        /// <summary>
        /// Null arguments fall back to this node's current values, so Copy cannot set a member to
        /// null. For example, Copy(slashCommaOrSlash: s) keeps the parameter sequence and swaps
        /// only the slash member. The new node comes from PyEmit and is then passed to TrackCopy
        /// with the optional token source.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public PyLambdaSlashNoDefault Copy
        (
            Sequence<PyLambdaParamNoDefault> lambdaParamNoDefaults = default,
            PySlashCommaOrSlash              slashCommaOrSlash = default
            , ICopyTrackerTokenSource       trackerTokenSource = default
        )
        {
            var node = PyEmit.Instance.CreateLambdaSlashNoDefault
            (
                lambdaParamNoDefaults ?? LambdaParamNoDefaults,
                slashCommaOrSlash ?? SlashCommaOrSlash
            );

            TrackCopy(node, trackerTokenSource);

            return node;
        }

        /// <summary>
        /// Applies the replacer context to each child in slot order and emits a new node from the
        /// results.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx)
            => PyEmit.Instance.CreateLambdaSlashNoDefault(ctx.Apply(LambdaParamNoDefaults), ctx.Apply(SlashCommaOrSlash));

        /// <summary>
        /// The MEF Export attribute publishes this class as an ISerializerDelegate so that
        /// composition can discover it.
        /// </summary>
        [ExcludeFromCodeCoverage]
        [Export(typeof(ISerializerDelegate))]
        internal class Serializer : CompoundSerializer<PyLambdaSlashNoDefault>
        {
            public override long Key                      => uniqueKey;
                   const  long uniqueKey                  = 637825474435578876; // Miberia.Python.AST.PyLambdaSlashNoDefault

            /// <summary>
            /// Writes the sequence before the member. CreateObject must read them in the same
            /// order, or each value would be decoded from the other's data.
            /// </summary>
            protected override void WriteChildren(PyLambdaSlashNoDefault node, SerializerContext ctx)
            {
                node.LambdaParamNoDefaults.Serialize(ctx);
                ctx.Write(node.SlashCommaOrSlash);
            }

            /// <summary>
            /// Rebuilds the node through the unvalidated storing constructor, so members read here
            /// are not checked for null.
            /// </summary>
            protected override PyLambdaSlashNoDefault CreateObject(SerializerContext ctx)
            {
                var node = new PyLambdaSlashNoDefault
                (
                    Sequence<PyLambdaParamNoDefault>.Read(ctx), // lambdaParamNoDefaults
                    (PySlashCommaOrSlash)ctx.Read(), // slashCommaOrSlash
                    0
                );

                return node;
            }
        }

        /// <summary>
        /// Holds editable member values. The sequence can be replaced whole or edited through a
        /// SequenceBuilder that is created on first use.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public class Builder : CompoundBuilder<PyLambdaSlashNoDefault>
        {
            Sequence<PyLambdaParamNoDefault>        lambdaParamNoDefaults;
            SequenceBuilder<PyLambdaParamNoDefault> lambdaParamNoDefaultsBuilder;
            Member<PySlashCommaOrSlash>             slashCommaOrSlash;

            /// <summary>
            /// Starting from an origin seeds the fields with its members, which makes BuildImpl
            /// copy that origin instead of emitting a fresh node.
            /// </summary>
            public Builder(PyLambdaSlashNoDefault origin = null)
                : base(origin)
            {
                if(origin != null)
                {
                    this.lambdaParamNoDefaults = origin.LambdaParamNoDefaults;
                    this.slashCommaOrSlash.Value = origin.SlashCommaOrSlash;
                }
            }

            public override int TypeId => PyConstants.LambdaSlashNoDefault;

            /// <summary>
            /// Created on first read from the sequence held at that moment; later reads return the
            /// same builder, so edits made through it accumulate.
            /// </summary>
            public SequenceBuilder<PyLambdaParamNoDefault> LambdaParamNoDefaultsBuilder
                => lambdaParamNoDefaultsBuilder == default
                ? lambdaParamNoDefaultsBuilder = CreateSequenceBuilder(lambdaParamNoDefaults)
                : lambdaParamNoDefaultsBuilder;

            public Sequence<PyLambdaParamNoDefault> LambdaParamNoDefaults
            {
                get => lambdaParamNoDefaults;

                // Assigning a sequence discards any pending sequence builder, so BuildImpl uses
                // the assigned value and not earlier builder edits.
                set
                {
                    lambdaParamNoDefaults = (value);
                    SetModified();
                    lambdaParamNoDefaultsBuilder = default;
                }
            }

            public PySlashCommaOrSlash SlashCommaOrSlash
            {
                get => slashCommaOrSlash.Value;
                // A null value is rejected at once with an ArgumentNullException naming value.
                set => slashCommaOrSlash.SetValue(value ?? throw new ArgumentNullException("value", "SlashCommaOrSlash value can't be null."), this);
            }

            /// <summary>
            /// Gets a child builder for the slash member from the given factory and keeps it in the
            /// member field.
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
            /// With an origin, the result is a Copy of it, and a pending sequence builder takes
            /// priority over the stored sequence. Without an origin, PyEmit receives the slash
            /// member first and the sequence second, the reverse of Copy's order. An
            /// ArgumentNullException from a missing member is rethrown as the builder's
            /// missing-member exception.
            /// </summary>
            protected override PyLambdaSlashNoDefault BuildImpl()
            {
                if(Origin != null) return Origin.Copy
                (
                    lambdaParamNoDefaultsBuilder?.Build() ?? lambdaParamNoDefaults,
                    slashCommaOrSlash.GetValue()
                    , CopyTrackerToken
                );

                try
                {
                    return PyEmit.Instance.LambdaSlashNoDefault
                    (
                        slashCommaOrSlash.GetValue(),
                        lambdaParamNoDefaultsBuilder?.Build() ?? lambdaParamNoDefaults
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
