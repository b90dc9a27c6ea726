/*
 * Defines a syntax-tree node with a single required keyword child, Random, that can stand as an
 * INzDistributeOnType. The internal constructors reject a null keyword, the protected filler
 * overload stores it unchecked for the serializer, and the error-node constructors leave it null.
 * GetSlot, serialization and Replace each deal with that one child. The node has no editable
 * parts: Copy takes no replacement values, and the Builder either rebuilds its origin or asks
 * NzEmit for a new node from the comments.
 */
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Miberia.AnsiSql.AST;
using System;
using System.ComponentModel.Composition;
using Miberia.Pg.Sql.Ast;

namespace Miberia.Netezza.Sql.Ast
{
    public class NzDistributeOnRandom
    : NzCompound, INzDistributeOnType, INzCompound, IPgCompound
    {
        /// <summary>
        /// Slot 0, and null on error nodes.
        /// </summary>
        public readonly NzKeyword Random;

        public const string NodeName = "DistributeOnRandom";
        private const long uniqueKey = 639276723820746381L;

        /// <summary>
        /// Validates before chaining, so a null keyword throws before anything is stored. The
        /// filler argument of 0 only selects the storing overload.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.SuppressMessage("Minor Code Smell", "S927:Rename parameter 'random' to match the signature of the overridden method.", Justification = "Generated code")]
        [System.Diagnostics.CodeAnalysis.SuppressMessage("Critical Code Smell", "S4581:Use a different method to create a new instance of 'NzDistributeOnRandom', this default constructor will be marked as obsolete.", Justification = "Generated code")]
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        internal NzDistributeOnRandom(NzKeyword random)
        : this(MemberValidation(random) ? random : throw new ArgumentNullException(nameof(random)), filler: 0)
        {}

        /// <summary>
        /// Throws ArgumentNullException naming Random when the keyword is null. Otherwise it
        /// returns true, so it can run inside a constructor initializer.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        private static bool MemberValidation(NzKeyword random)
        {
            if (random == null)
            {
                throw new ArgumentNullException(nameof(Random), "NzDistributeOnRandom must not contain null members.");
            }

            return true;
        }

        /// <summary>
        /// Stores the keyword unchecked and passes 0 to the base. The filler value itself is
        /// ignored.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected NzDistributeOnRandom(NzKeyword random, int filler)
        : base(0)
        {
            this.Random = random;
        }

        /// <summary>
        /// Applies the same check, then records the source location with isError false.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        internal NzDistributeOnRandom(NzKeyword random, ref LocationInfo locationInfo)
        : this(ref locationInfo, MemberValidation(random) ? random : throw new ArgumentNullException(nameof(random)))
        {}

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected NzDistributeOnRandom(ref LocationInfo locationInfo, NzKeyword random)
        : base(ref locationInfo, false)
        {
            this.Random = random;
        }

        /// <summary>
        /// Leaves Random null and passes the caller's isError flag through.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected NzDistributeOnRandom(ref LocationInfo locationInfo, bool isError)
        : base(ref locationInfo, isError)
        {}

        /// <summary>
        /// Initializes the nodes texts.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected internal NzDistributeOnRandom(Sequence<PlainAtom> text)
        : base(text)
        {}

        /// <summary>
        /// Error node used by NodeFactory: isError is forced to true and no keyword is set.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected internal NzDistributeOnRandom(ref LocationInfo locationInfo)
        : base(ref locationInfo, isError: true)
        {}

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected NzDistributeOnRandom(PlainAtom node)
        : base(node)
        {}

        [System.Diagnostics.CodeAnalysis.SuppressMessage("Major Code Smell", "S1199:Nested code blocks should not be used", Justification = "Generated code")]
        [System.Diagnostics.CodeAnalysis.SuppressMessage("Minor Code Smell", "S104:Files should not have too many lines of code", Justification = "Generated code")]
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected override int AstType { get { return NzConstants.DistributeOnRandom; } }

        /// <summary>
        /// Index 0 is the only valid slot, matching SlotCount of 1. Any other index, negative or
        /// larger, throws ArgumentException.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            switch (index)
            {
                case 0:
                  return slot.Fill(Random);
            }

            throw new ArgumentException("Index out of bounds");
        }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected override int SlotCount { get { return 1; } }

        /// <summary>
        /// Gets the factory of this node.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public static new Factory<NzDistributeOnRandom, Builder> Factory
        {
            // Created on first access and cached in the static field for later reads.
            get { return factory ?? (factory = new NodeFactory()); }
        }
        private static NodeFactory factory = null;

        /// <summary>
        /// Creates a copy instance, sharing its child nodes, but not its own properties.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public NzDistributeOnRandom Copy(Zenletia.Common.Tools.ICopyTrackerTokenSource trackerTokenSource = null)
        {
            // Built from the same Random keyword and linked to this node through TrackCopy, using
            // the optional token source.
            var copy = NzEmit.Instance.CreateDistributeOnRandom(Random);
            this.TrackCopy(copy, trackerTokenSource);
            return copy;
        }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected override Compound Replace(Zenletia.Common.Tools.ReplacerContext ctx)
        {
            // Runs the replacer over the keyword and builds a new node from the result.
            return NzEmit.Instance.CreateDistributeOnRandom(ctx.Apply<NzKeyword>(this.Random));
        }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        private class NodeFactory
        : Factory<NzDistributeOnRandom, Builder>
        {
            protected override NzDistributeOnRandom CreateErrorNode(ref LocationInfo location)
            {
                return new NzDistributeOnRandom(ref location);
            }

            protected override NzDistributeOnRandom CreateErrorNode(Sequence<PlainAtom> text)
            {
                return new NzDistributeOnRandom(text);
            }

            /// <summary>
            /// Creates a new builder, that is initialized with the given node.
            /// </summary>
            public override Builder CreateBuilder(NzDistributeOnRandom node)
            {
                return new Builder(node);
            }
        }

        /// <summary>
        /// The serializer of the node.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        [Export(typeof(ISerializerDelegate))]
        internal class Serializer
        : CompoundSerializer<NzDistributeOnRandom>
        {
            public override long Key { get { return uniqueKey; } }

            /// <summary>
            /// Writes the single child, which CreateObject reads back from the same position.
            /// </summary>
            protected override void WriteChildren(NzDistributeOnRandom node, SerializerContext ctx)
            {
                ctx.Write(node.Random);
            }

            protected override NzDistributeOnRandom CreateObject(SerializerContext ctx)
            {
                // Uses the filler overload, so a null keyword read from the data is stored
                // unchecked.
                return new NzDistributeOnRandom
                       (
                        random: (NzKeyword)ctx.Read()
                       ,
                        filler: 0
                       );
            }
        }

        /// <summary>
        /// The builder of this node.
        /// It has all components writable and can produce a new node.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public new class Builder
        : CompoundBuilder<NzDistributeOnRandom>
        {
            /// <summary>
            /// Has no members of its own; the origin, if any, is kept by the base builder.
            /// </summary>
            public Builder(NzDistributeOnRandom origin = null)
            : base(origin)
            {}

            [System.Diagnostics.CodeAnalysis.SuppressMessage("Minor Code Smell", "S2325:Make 'TypeId' a static method.", Justification = "Generated code")]
            public override int TypeId
            {
                get
                {
                    return NzConstants.DistributeOnRandom;
                }
            }
    
            /// <summary>
            /// With an origin, building copies it and passes the builder's tracker token. Without
            /// an origin, NzEmit.DistributeOnRandom receives only the comments and supplies the
            /// keyword itself. An ArgumentNullException it throws becomes a missing-member
            /// exception.
            /// </summary>
            protected override NzDistributeOnRandom BuildImpl()
            {
                if (Origin != null)
                {
                    return Origin.Copy(this.CopyTrackerToken);
                }
                else
                {
                    try
                    {
                        return NzEmit.Instance.DistributeOnRandom(this.Comments);
                    }
                    catch (ArgumentNullException exception)
                    {
                        throw this.GetMissingMemberException(exception);
                    }
                }
            }
        }
    }
}
