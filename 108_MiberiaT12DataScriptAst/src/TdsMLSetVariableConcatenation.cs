/*
 * Defines a script syntax-tree node whose variable name is built from one identifier followed by a
 * sequence of concatenation parts, and `GetConcatenatedVariableName` joins their texts into the
 * final name. Public constructors run `MemberValidation` before storing either child. The
 * `__filler` constructor, used by the serializer, skips that check. The node exposes its two
 * children through numbered slots, copies and rewrites itself through the shared `TdsEmit`
 * emitter, and serializes its children in a fixed order. A nested `Builder` either edits an
 * existing node through `Copy` or assembles a new one through the emitter.
 */
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using System;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;

namespace Miberia.T12Data.Script.Ast
{
    public class TdsMLSetVariableConcatenation : TdsExpr
    {
        /// <summary>
        /// Head of the name; `GetConcatenatedVariableName` starts from its `Text`.
        /// </summary>
        public readonly TdsIdent InitialVariable;
        /// <summary>
        /// Parts appended after `InitialVariable`, in sequence order.
        /// </summary>
        public readonly Sequence<TdsMLVariableConcatenation> VariableConcatenations;
        public const string NodeName = "MLSetVariableConcatenation";
        /// <summary>
        /// Created on first read of `Factory` and reused after that.
        /// </summary>
        private static NodeFactory factory;
        /// <summary>
        /// Identifies this node type to the serializer through `Serializer.Key`.
        /// </summary>
        private const long uniqueKey = 639276723739054345L;

        /// <summary>
        /// If `InitialVariable.Text` is "VAR" and the parts return "_A" then "_B", the result is
        /// "VAR_A_B". An empty sequence returns just the identifier text.
        /// </summary>
        public string GetConcatenatedVariableName()
        {
            string variableName = InitialVariable.Text;

            // Each part supplies its own fragment, so nested parts are resolved by their own
            // `GetConcatenatedVariableName`.
            foreach (var concatenationElement in VariableConcatenations)
            {
                variableName += concatenationElement.GetConcatenatedVariableName();
            }

            return variableName;
        }

        /// <summary>
        /// The ternary calls `MemberValidation` inside the constructor chain, so null children
        /// throw before the base constructor runs. Because the call returns true or throws, the
        /// argument is always passed on unchanged.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal TdsMLSetVariableConcatenation(TdsIdent initialVariable, Sequence<TdsMLVariableConcatenation> variableConcatenations)
            : this(MemberValidation(initialVariable, variableConcatenations) ? initialVariable : null, variableConcatenations, 0)
        {
        }

        /// <summary>
        /// Throws `ArgumentNullException` naming the first null member. Otherwise it returns true
        /// so it can sit inside a constructor initializer.
        /// </summary>
        [ExcludeFromCodeCoverage]
        private static bool MemberValidation(TdsIdent initialVariable, Sequence<TdsMLVariableConcatenation> variableConcatenations)
        {
            // `InitialVariable` is checked first, so when both are null only "InitialVariable" is
            // reported.
            string memberName = initialVariable is null ? "InitialVariable" : variableConcatenations is null ? "VariableConcatenations" : null;
            if (memberName != null)
            {
                throw new ArgumentNullException(memberName, "TdsMLSetVariableConcatenation must not contain null members.");
            }
            return true;
        }

        /// <summary>
        /// The unused int only sets this overload apart from the validating two-argument one. No
        /// null check happens here, and `Serializer.CreateObject` relies on that.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected TdsMLSetVariableConcatenation(TdsIdent initialVariable, Sequence<TdsMLVariableConcatenation> variableConcatenations, int __filler)
            : base(0)
        {
            InitialVariable = initialVariable;
            VariableConcatenations = variableConcatenations;
        }

        /// <summary>
        /// Same validation as the plain constructor, but it also records the source location and
        /// marks the node as not an error.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal TdsMLSetVariableConcatenation(TdsIdent initialVariable, Sequence<TdsMLVariableConcatenation> variableConcatenations, ref LocationInfo locationInfo)
            : this(ref locationInfo, MemberValidation(initialVariable, variableConcatenations) ? initialVariable : null, variableConcatenations)
        {
        }

        [ExcludeFromCodeCoverage]
        protected TdsMLSetVariableConcatenation(ref LocationInfo locationInfo, TdsIdent initialVariable, Sequence<TdsMLVariableConcatenation> variableConcatenations)
            : base(ref locationInfo, false)
        {
            InitialVariable = initialVariable;
            VariableConcatenations = variableConcatenations;
        }

        /// <summary>
        /// Error-node constructors leave both children unset; the factory and the base class create
        /// these for unparsable input.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected TdsMLSetVariableConcatenation(ref LocationInfo locationInfo, bool isError)
            : base(ref locationInfo, isError)
        {
        }

        [ExcludeFromCodeCoverage]
        protected internal TdsMLSetVariableConcatenation(Sequence<PlainAtom> text)
            : base(text)
        {
        }

        [ExcludeFromCodeCoverage]
        protected internal TdsMLSetVariableConcatenation(ref LocationInfo locationInfo)
            : base(ref locationInfo, true)
        {
        }

        [ExcludeFromCodeCoverage]
        protected TdsMLSetVariableConcatenation(PlainAtom node)
            : base(node)
        {
        }

        [ExcludeFromCodeCoverage]
        protected override int AstType
        {
            get { return TdsConstants.MLSetVariableConcatenation; }
        }

        /// <summary>
        /// Slot 0 is `InitialVariable` and slot 1 is the sequence, which fills the slot itself. Any
        /// other index throws, so this must stay in step with `SlotCount`.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            if (index == 0)
            {
                return slot.Fill((Atom)InitialVariable);
            }
            if (index == 1)
            {
                return VariableConcatenations.Fill(ref slot);
            }
            throw new ArgumentException("Index out of bounds");
        }

        [ExcludeFromCodeCoverage]
        protected override int SlotCount
        {
            get { return 2; }
        }

        /// <summary>
        /// The factory creates error nodes and `Builder` instances for this type.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public static Factory<TdsMLSetVariableConcatenation, Builder> Factory
        {
            get { return factory ?? (factory = new NodeFactory()); }
        }

        /// <summary>
        /// A null argument means keep the current child, so `Copy` cannot clear a child. The new
        /// node comes from the emitter and is linked to this one through `TrackCopy`.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public TdsMLSetVariableConcatenation Copy(TdsIdent initialVariable = null, Sequence<TdsMLVariableConcatenation> variableConcatenations = null, ICopyTrackerTokenSource trackerTokenSource = null)
        {
            TdsMLSetVariableConcatenation copy = TdsEmit.Instance.CreateMLSetVariableConcatenation(initialVariable is null ? InitialVariable : initialVariable, variableConcatenations ?? VariableConcatenations);
            TrackCopy(copy, trackerTokenSource);
            return copy;
        }

        /// <summary>
        /// Applies the replacer context to each child and builds a fresh node from the results.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx)
        {
            return TdsEmit.Instance.CreateMLSetVariableConcatenation(ctx.Apply<TdsIdent>(InitialVariable), ctx.Apply<TdsMLVariableConcatenation>(VariableConcatenations));
        }

        [ExcludeFromCodeCoverage]
        private class NodeFactory : Factory<TdsMLSetVariableConcatenation, Builder>
        {
            protected override TdsMLSetVariableConcatenation CreateErrorNode(ref LocationInfo location)
            {
                return new TdsMLSetVariableConcatenation(ref location);
            }

            protected override TdsMLSetVariableConcatenation CreateErrorNode(Sequence<PlainAtom> text)
            {
                return new TdsMLSetVariableConcatenation(text);
            }

            public override Builder CreateBuilder(TdsMLSetVariableConcatenation node)
            {
                return new Builder(node);
            }
        }

        /// <summary>
        /// Exported as `ISerializerDelegate` so composition can find it. `Key` ties stored data to
        /// this type.
        /// </summary>
        [ExcludeFromCodeCoverage]
        [Export(typeof(ISerializerDelegate))]
        internal class Serializer : Compound.CompoundSerializer<TdsMLSetVariableConcatenation>
        {
            public override long Key
            {
                get { return uniqueKey; }
            }

            /// <summary>
            /// Writes `InitialVariable` first and then the sequence. `CreateObject` must read them
            /// back in this same order.
            /// </summary>
            protected override void WriteChildren(TdsMLSetVariableConcatenation node, SerializerContext ctx)
            {
                ctx.Write<TdsIdent>(node.InitialVariable);
                SequenceExt.Serialize<TdsMLVariableConcatenation>(node.VariableConcatenations, ctx);
            }

            /// <summary>
            /// Uses the `__filler` constructor, so no null check runs on deserialized children.
            /// </summary>
            protected override TdsMLSetVariableConcatenation CreateObject(SerializerContext ctx)
            {
                return new TdsMLSetVariableConcatenation((TdsIdent)ctx.Read(), Sequence<TdsMLVariableConcatenation>.Read(ctx), 0);
            }
        }

        [ExcludeFromCodeCoverage]
        public class Builder : CompoundBuilder<TdsMLSetVariableConcatenation>
        {
            private TdsIdent initialVariable;
            private Sequence<TdsMLVariableConcatenation> variableConcatenations;
            private SequenceBuilder<TdsMLVariableConcatenation> variableConcatenationsBuilder;

            /// <summary>
            /// With an origin, the builder starts from the origin's children. Without one, both
            /// fields start null.
            /// </summary>
            public Builder(TdsMLSetVariableConcatenation origin = null)
                : base(origin)
            {
                if (origin is not null)
                {
                    initialVariable = origin.InitialVariable;
                    variableConcatenations = origin.VariableConcatenations;
                }
            }

            public override int TypeId
            {
                get { return TdsConstants.MLSetVariableConcatenation; }
            }

            public TdsIdent InitialVariable
            {
                get { return initialVariable; }
                set
                {
                    // Null is rejected only for a fresh build. With an origin, null passes through
                    // to `Copy`, which then keeps the origin's identifier.
                    if (Origin is null && value is null)
                    {
                        throw new ArgumentNullException("value", "InitialVariable value can't be null.");
                    }
                    initialVariable = value;
                    SetModified();
                }
            }

            public SequenceBuilder<TdsMLVariableConcatenation> VariableConcatenationsBuilder
            {
                // Created lazily from the current sequence, so edits go through this builder
                // instead of changing the stored sequence.
                get { return variableConcatenationsBuilder ?? (variableConcatenationsBuilder = CreateSequenceBuilder<TdsMLVariableConcatenation>(variableConcatenations)); }
            }

            public Sequence<TdsMLVariableConcatenation> VariableConcatenations
            {
                get { return variableConcatenations; }
                set
                {
                    variableConcatenations = value;
                    SetModified();
                    // Drops any earlier sequence builder so the newly assigned sequence is the one
                    // used by `BuildImpl`.
                    variableConcatenationsBuilder = null;
                }
            }

            /// <summary>
            /// An existing sequence builder wins over the plain sequence. For example, after adding
            /// parts through `VariableConcatenationsBuilder`, its built sequence is what gets used.
            /// </summary>
            protected override TdsMLSetVariableConcatenation BuildImpl()
            {
                if (Origin is not null)
                {
                    return Origin.Copy(initialVariable, ((BaseBuilder<Sequence<TdsMLVariableConcatenation>>)variableConcatenationsBuilder)?.Build() ?? variableConcatenations, CopyTrackerToken);
                }
                try
                {
                    return TdsEmit.Instance.MLSetVariableConcatenation(initialVariable, ((BaseBuilder<Sequence<TdsMLVariableConcatenation>>)variableConcatenationsBuilder)?.Build() ?? variableConcatenations);
                }
                catch (ArgumentNullException exception)
                {
                    // Turns the emitter's null-argument error into the builder's missing-member
                    // exception.
                    throw GetMissingMemberException(exception);
                }
            }
        }
    }
}
