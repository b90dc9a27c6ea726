/*
 * Represents a whole JavaScript program as a compound node holding one sequence of program
 * elements, exposed as a single slot. The validating constructors throw on a null sequence, while
 * the filler constructor used by deserialization does not. Copy, Replace and the Builder create
 * new programs through JSEmit.Instance. The Builder can take either a finished sequence or an
 * incrementally built one, and the one built incrementally wins. The exported Serializer writes
 * the sequence as the only child.
 */
using System;

namespace Zenletia.JavaScript.AST
{
    using Zenletia.Common.AST;
    using Zenletia.Common.Tools;
    using Zenletia.Common.Visitor;
    using Zenletia.Common.Serialization;
    using System.Diagnostics.CodeAnalysis;
    using System.ComponentModel.Composition;

    public class JSProgram : JSCompound
    {
        /// <summary>
        /// The program's top-level elements, which are null only on error nodes.
        /// </summary>
        public readonly Sequence<IJSProgramElement> Elements;

        public const string NodeName = "Program";

        /// <summary>
        /// Created on the first read of Factory and then shared.
        /// </summary>
        private static NodeFactory factory;
        /// <summary>Creates a new node with the specified members.</summary>
        /// <exception cref="System.ArgumentNullException">Some member is null.</exception>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        internal JSProgram(Sequence<IJSProgramElement> elements)
          : this(MemberValidation(elements) ? elements : null, 0) { }

        /// <summary>
        /// Returns true so it can run inside the constructor initializer. A null sequence throws
        /// ArgumentNullException named "Elements".
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        private static bool MemberValidation(Sequence<IJSProgramElement> elements)
        {
            var __named = elements == null ? "Elements" : null;
            if (__named != null) throw new System.ArgumentNullException(__named, "JSProgram must not contain null members.");
            return true;
        }

        /// <summary>
        /// The unused int only gives this constructor a distinct signature, so it stores the
        /// sequence without validation.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected JSProgram(Sequence<IJSProgramElement> elements, int __filler) : base(0)
        {
            this.Elements = elements;
        }

        /// <inheritdoc/>
        [ExcludeFromCodeCoverage]
        internal JSProgram(Sequence<IJSProgramElement> elements, ref LocationInfo locationInfo)
          : this(ref locationInfo, MemberValidation(elements) ? elements : null) { }

        /// <inheritdoc/>
        [ExcludeFromCodeCoverage]
        protected JSProgram(ref LocationInfo locationInfo, Sequence<IJSProgramElement> elements) : base(ref locationInfo, false)
        {
            this.Elements = elements;
        }

        /// <summary>
        /// Error constructors never set Elements.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected JSProgram(ref LocationInfo locationInfo, bool isError)
          : base(ref locationInfo, isError) { }

        [ExcludeFromCodeCoverage]
        protected internal JSProgram(Sequence<PlainAtom> text) : base(text)
        { }

        [ExcludeFromCodeCoverage]
        protected internal JSProgram(ref LocationInfo locationInfo)
          : base(ref locationInfo, true) { }

        [ExcludeFromCodeCoverage]
        protected JSProgram(PlainAtom node) : base(node) { }

        [ExcludeFromCodeCoverage]
        protected override int AstType { get { return JSConstants.Program; } }

        /// <summary>
        /// The only slot, 0, is filled by the sequence itself. Any other index throws
        /// ArgumentException, consistent with SlotCount of 1.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            if (index == 0) return Elements.Fill(ref slot); else throw new ArgumentException("Index out of bounds");
        }

        [ExcludeFromCodeCoverage]
        protected override int SlotCount { get { return 1; } }

        /// <summary>Invariant and non-nullable factory for the type</summary>
        [ExcludeFromCodeCoverage]
        public new static Factory<JSProgram, Builder> Factory { get { return factory ?? (factory = new NodeFactory()); } }

        /// <summary>
        /// A null argument keeps the current elements, so Copy cannot produce a program with a null
        /// sequence from a valid one.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public JSProgram Copy(
          Sequence<IJSProgramElement> elements = null,
          ICopyTrackerTokenSource trackerTokenSource = null
        )
        {
            // The result is created through JSEmit, then linked to this node by TrackCopy using
            // the optional token source.
            var result = JSEmit.Instance.CreateProgram(elements ?? this.Elements);
            this.TrackCopy(result, trackerTokenSource);
            return result;
        }

        /// <summary>Returns a copy of self with the replacer applied to each member.</summary>
        [ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx)
          => JSEmit.Instance.CreateProgram(ctx.Apply(this.Elements));

        [ExcludeFromCodeCoverage]
        private class NodeFactory : Factory<JSProgram, Builder>
        {
            protected override JSProgram CreateErrorNode(ref LocationInfo location) => new JSProgram(ref location);

            protected override JSProgram CreateErrorNode(Sequence<PlainAtom> text) => new JSProgram(text);

            /// <summary>Creates a builder in "edit" mode for the specified node.</summary>
            public override Builder CreateBuilder(JSProgram node) => new Builder(node);
        }

        [ExcludeFromCodeCoverage]
        [Export(typeof(ISerializerDelegate))]
        internal class Serializer : CompoundSerializer<JSProgram>
        {
            private const long uniqueKey = 635931956090102746L;

            /// <inheritdoc/>
            public override long Key { get { return uniqueKey; } }

            /// <inheritdoc/>
            protected override void WriteChildren(JSProgram node, SerializerContext ctx)
            {
                // The sequence serializes itself, and CreateObject reads it back with
                // Sequence.Read.
                node.Elements.Serialize(ctx);
            }

            /// <inheritdoc/>
            protected override JSProgram CreateObject(SerializerContext ctx)
            {
                // Goes through the filler constructor, so no null check is applied on load.
                var result = new JSProgram(Sequence<IJSProgramElement>.Read(ctx), 0);
                return result;
            }
        }

        [ExcludeFromCodeCoverage]
        public new class Builder : CompoundBuilder<JSProgram>
        {
            /// <summary>
            /// The plain sequence and the lazily created sequence builder are alternatives. When
            /// the builder exists, its Build result is used.
            /// </summary>
            private Sequence<IJSProgramElement> elements;
            private SequenceBuilder<IJSProgramElement> elementsBuilder;

            public Builder(JSProgram origin = null)
              : base(origin)
            {
                if (origin != null) {
                   this.elements = origin.Elements;
                }
            }

            public override int TypeId { get { return JSConstants.Program; } }

            /// <summary>
            /// The first access seeds the sequence builder from the current elements. Later edits
            /// through it replace those elements at build time.
            /// </summary>
            public SequenceBuilder<IJSProgramElement> ElementsBuilder { get { return elementsBuilder ?? (elementsBuilder = CreateSequenceBuilder(elements)); } }

            public Sequence<IJSProgramElement> Elements
            {
                get
                {
                    return elements;
                }
                // Setting Elements discards the sequence builder; otherwise the older builder's
                // contents would override the assigned value.
                set
                {
                    elements = value;
                    SetModified();
                    elementsBuilder = null;
                }
            }

            /// <inheritdoc/>
            protected override JSProgram BuildImpl()
            {
                // A new builder emits a fresh Program, passing no comments, and reports a null
                // sequence as a missing member. An edit builder copies its origin with the chosen
                // elements and its copy-tracker token.
                if (base.Origin == null)
                {
                    try
                    {
                        return JSEmit.Instance.Program((elementsBuilder?.Build() ?? elements));
                    }
                    catch (ArgumentNullException ex)
                    {
                        throw GetMissingMemberException(ex);
                    }
                }
                else return Origin.Copy(elementsBuilder?.Build() ?? elements, CopyTrackerToken);
            }
        }

    }
}
