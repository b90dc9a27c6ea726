using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common;
using Zenletia.Common.Tools;
using System.Diagnostics.CodeAnalysis;
using System;
using System.ComponentModel.Composition;

namespace Snowflake.SnowConvert.Scala.AST
{
    /// <summary>
    /// Node holding the generators of a for-comprehension as a sequence separated by SclSemi
    /// tokens, exposed as one child slot.
    /// </summary>
    public class SclEnumerators : SclCompound
    {
        /// <summary>
        /// Identifies node of type SclEnumerators, returned by method <see cref="Ast.Enumerators"/>
        /// </summary>
        public const string NodeName = "Enumerators";
        /// <summary>
        /// Represents the member of type Sequence{SclGenerator, SclSemi}, named Generators
        /// </summary>
        public readonly Sequence<SclGenerator, SclSemi> Generators;
        /// <summary>
        /// Validates before chaining so a null Generators sequence throws rather than building an
        /// incomplete node.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal SclEnumerators(Sequence<SclGenerator, SclSemi> generators)
            : this(MemberValidation(generators) ? generators : default, 0) { }

        /// <summary>
        /// Returns true only to be usable in a constructor initializer; null throws
        /// ArgumentNullException naming Generators.
        /// </summary>
        [ExcludeFromCodeCoverage]
        private static bool MemberValidation(Sequence<SclGenerator, SclSemi> generators)
        {
            var nullMemberName = generators == null ? "Generators" : null;
            if (nullMemberName != null) throw new ArgumentNullException(nullMemberName,
                        $"SclEnumerators must not contain null members.");
            return true;
        }
        /// <summary>
        /// Unvalidated path used by deserialization; the int parameter only separates the overload.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected SclEnumerators(Sequence<SclGenerator, SclSemi> generators, int __filler)
            : base(0)
        {
            this.Generators =  generators;
        }

        [ExcludeFromCodeCoverage]
        internal SclEnumerators(Sequence<SclGenerator, SclSemi> generators, ref LocationInfo locationInfo)
            : this(ref locationInfo, MemberValidation(generators) ? generators : default) { }
        /// <summary>
        /// Keeps the source location and marks the node as not an error.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected SclEnumerators(ref LocationInfo locationInfo, Sequence<SclGenerator, SclSemi> generators)
            : base(ref locationInfo, false)
        {
            this.Generators =  generators;
        }
        [ExcludeFromCodeCoverage]
        protected SclEnumerators(ref LocationInfo locationInfo, bool isError)
            : base(ref locationInfo, isError)
        {}
        [ExcludeFromCodeCoverage]
        protected internal SclEnumerators(Sequence<PlainAtom> text) : base(text) { }
        /// <summary>
        /// Error node carrying only a location; Generators stays null.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal SclEnumerators(ref LocationInfo locationInfo) : base(ref locationInfo, true) { }
        [ExcludeFromCodeCoverage]
        protected SclEnumerators(PlainAtom node)
            : base(node)
        { }
        [ExcludeFromCodeCoverage]
        protected override int AstType { get { return SclConstants.Enumerators; } }
        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            // Only slot 0 exists, holding the whole separated sequence; other indexes throw.
            if (index == 0) return Generators.Fill(ref slot);
            throw new ArgumentException("Index out of bounds");
        }

        [ExcludeFromCodeCoverage]
        protected override int SlotCount { get { return 1; } }
        [ExcludeFromCodeCoverage]
        private class Factory160 : Factory<SclEnumerators, Builder>
        {
            protected override SclEnumerators CreateErrorNode(ref LocationInfo location) { return new SclEnumerators(ref location); }
            protected override SclEnumerators CreateErrorNode(Sequence<PlainAtom> text) { return new SclEnumerators(text); }
            public override Builder CreateBuilder(SclEnumerators node) { return new Builder(node); }
        }
        /// <summary>
        /// Provides a factory that creates nodes of type <see cref="SclEnumerators"/> through its <see cref="Builder"/> <br/>
        /// <br/> 
        /// Node is defined in Sources.Enumerators.node as: <br/>
        /// public node Enumerators: SclCompound { <br/>
        ///   SclGenerator, SclSemi[&gt;1] Generators; <br/>
        /// } <br/>
        /// </summary>
        [ExcludeFromCodeCoverage]
        public static Factory<SclEnumerators, Builder> Factory
        {
            get
            {
                // Lazy and unsynchronized; a duplicate factory from a race is harmless since it
                // holds no state.
                return factory ?? (factory = new Factory160());
            }
        }

        private static Factory160 factory;
        /// <summary>
        /// Serialization key for this type; must stay stable and differ from other node keys.
        /// </summary>
        private const long uniqueKey = 637649830474512736L;
        /// <summary>
        /// Creates a new node with the provided value for all members. 
        /// <br/>
        /// Before any modification to the values of this node, its children where copied over under new nodes.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public SclEnumerators Copy(Sequence<SclGenerator, SclSemi> generators = null, ICopyTrackerTokenSource trackerTokenSource = null)
        {
            // A null argument means keep the existing generators, not clear them.
            var ret = SclEmit.Instance.CreateEnumerators(generators ?? Generators);
            TrackCopy(ret, trackerTokenSource);
            return ret;
        }
        [ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx)
        {
            // Applies the replacer context to the sequence and emits a fresh node; location is not
            // passed.
            return SclEmit.Instance.CreateEnumerators(ctx.Apply(Generators));
        }
        /// <summary>
        /// This class is the serializer for the node <see cref="SclEnumerators"/>. <br/>
        /// Node is defined in Sources.Enumerators.node as: <br/>
        /// public node Enumerators: SclCompound { <br/>
        ///   SclGenerator, SclSemi[&gt;1] Generators; <br/>
        /// } <br/>
        /// </summary>
        [ExcludeFromCodeCoverage]
        [Export(typeof(ISerializerDelegate))]
        internal class Serializer : CompoundSerializer<SclEnumerators>
        {
            /// <summary>
            /// Serializer.
            /// </summary>
            public override long Key { get { return uniqueKey; } }
            /// <summary>
            /// Serializer.
            /// </summary>
            protected override void WriteChildren(SclEnumerators node, SerializerContext ctx)
            {
                node.Generators.Serialize(ctx);
            }
            /// <summary>
            /// Serializer.
            /// </summary>
            protected override SclEnumerators CreateObject(SerializerContext ctx)
            {
                // Reads back exactly the one sequence WriteChildren wrote.
                return new SclEnumerators(Sequence<SclGenerator, SclSemi>.Read(ctx), 0);
            }
        }
        /// <summary>
        /// Provides means for creating new <see cref="SclEnumerators"/>. <br/>
        /// Refer to <see cref="CompoundBuilder{TNode}"/> to gain an understanding on how to create <see cref="Builder"/>s <br/> 
        /// Node is defined in Sources.Enumerators.node as: <br/>
        /// public node Enumerators: SclCompound { <br/>
        ///   SclGenerator, SclSemi[&gt;1] Generators; <br/>
        /// } <br/>
        /// </summary>
        [ExcludeFromCodeCoverage]
        public class Builder : CompoundBuilder<SclEnumerators>
        {
            public Builder(SclEnumerators origin = default(SclEnumerators)) : base(origin)
            {
                if (origin != null)
                {
                    // Shares the origin's sequence reference until replaced or edited through
                    // GeneratorsBuilder.
                    generators = origin.Generators;
                }
            }

            public override int TypeId { get { return SclConstants.Enumerators; } }
            private SequenceBuilder<SclGenerator, SclSemi> generatorsBuilder;
            public SequenceBuilder<SclGenerator, SclSemi> GeneratorsBuilder { get { return generatorsBuilder ?? (generatorsBuilder = CreateSequenceBuilder(generators)); } }
            private Sequence<SclGenerator, SclSemi> generators;
            /// <summary>
            /// Assigning resets the sequence builder so the assigned value is what gets built.
            /// </summary>
            public Sequence<SclGenerator, SclSemi> Generators { get { return generators; } set { generators = value; SetModified(); generatorsBuilder = null; } }
            protected override SclEnumerators BuildImpl()
            {
                // When started from a node, building copies that node so the copy is tracked.
                if (Origin != null)
                {
                    // Pending builder edits take precedence over the stored sequence.
                    return Origin.Copy(generatorsBuilder?.Build() ?? generators, CopyTrackerToken);
                }
                try
                {
                    return SclEmit.Instance.Enumerators(generatorsBuilder?.Build() ?? generators);
                }
                catch (ArgumentNullException ex)
                {
                    // Reports a null Generators as a missing member of the builder.
                    throw GetMissingMemberException(ex);
                }
            }
        }
    }
}
