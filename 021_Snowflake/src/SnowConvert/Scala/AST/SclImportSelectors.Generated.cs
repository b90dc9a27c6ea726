/*
 * Represents a brace-delimited list of Scala import selectors as an immutable syntax-tree node
 * with three children: an opening punctuator, a comma-separated selector sequence and a closing
 * punctuator. The validating constructors reject null children. The serializer instead reads the
 * children back in write order and passes them to the unchecked filler constructor. Tree walkers
 * reach the children through three indexed slots, and both copying and replacing create new nodes
 * through SclEmit.Instance. The nested Builder can edit only the selector sequence; it builds its
 * result by copying its origin node or, when there is no origin, through SclEmit.Instance with the
 * collected comments.
 */
using System;
using System.Linq;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;

namespace Snowflake.SnowConvert.Scala.AST
{
    // Class implementation
    public class SclImportSelectors : SclCompound
    {
        /// <summary>
        /// Opening brace token; it is set on every node made through the validating constructors,
        /// but the error-node constructors leave it null.
        /// </summary>
        public readonly SclPunctuator Lbrace;
        /// <summary>
        /// Selectors with their separating commas; this is the only child that Copy or the Builder
        /// can swap out.
        /// </summary>
        public readonly Sequence<SclImportSelector, SclComma> ImportSelectors;
        public readonly SclPunctuator Rbrace;
        public const string NodeName = "ImportSelectors";
        /// <summary>
        /// Cached factory, created on the first read of the Factory property.
        /// </summary>
        private static Factory13 factory;
        /// <summary>
        /// Fixed constant that the Serializer's Key property returns for this node type.
        /// </summary>
        private const long uniqueKey = 637649701784428188L;

        /// <summary>
        /// Returns one name per element enumerated from ImportSelectors, in sequence order, by
        /// calling GetName on each.
        /// </summary>
        public string[] GetNames()
        {
            return ImportSelectors.Select(s => s.GetName()).ToArray();
        }

        /// <summary>
        /// Validating constructor: MemberValidation runs inside the chained call's argument list,
        /// so a null child throws ArgumentNullException before the base constructor runs; on
        /// success the ternary just passes lbrace through.
        /// </summary>
        [ExcludeFromCodeCoverageAttribute]
        internal SclImportSelectors(SclPunctuator lbrace, Sequence<SclImportSelector, SclComma> importSelectors, SclPunctuator rbrace) : this(MemberValidation(lbrace, importSelectors, rbrace) ? lbrace : null, importSelectors, rbrace, 0)
        {
        }

        /// <summary>
        /// Checks the children in the order Lbrace, ImportSelectors, Rbrace and throws for the
        /// first null one; it returns true only so it can sit inside a constructor initializer
        /// expression.
        /// </summary>
        [ExcludeFromCodeCoverageAttribute]
        private static bool MemberValidation(SclPunctuator lbrace, Sequence<SclImportSelector, SclComma> importSelectors, SclPunctuator rbrace)
        {
            if (((SclPunctuator)(lbrace)) == null)
            {
                throw new ArgumentNullException("Lbrace", "SclImportSelectors must not contain null members.");
            }
            if (((Sequence<SclImportSelector, SclComma>)(importSelectors)) == null)
            {
                throw new ArgumentNullException("ImportSelectors", "SclImportSelectors must not contain null members.");
            }
            if (((SclPunctuator)(rbrace)) == null)
            {
                throw new ArgumentNullException("Rbrace", "SclImportSelectors must not contain null members.");
            }
            return true;
        }

        /// <summary>
        /// Unchecked constructor; the int argument only separates its signature from the validating
        /// one. The Serializer calls it directly, so deserialized nodes skip the null checks.
        /// </summary>
        [ExcludeFromCodeCoverageAttribute]
        protected SclImportSelectors(SclPunctuator lbrace, Sequence<SclImportSelector, SclComma> importSelectors, SclPunctuator rbrace, int __filler) : base(0)
        {
            this.Lbrace = lbrace;
            this.ImportSelectors = importSelectors;
            this.Rbrace = rbrace;
        }

        /// <summary>
        /// Validating variant that also records a source location; after the same null checks it
        /// chains to the location constructor below.
        /// </summary>
        [ExcludeFromCodeCoverageAttribute]
        internal SclImportSelectors(SclPunctuator lbrace, Sequence<SclImportSelector, SclComma> importSelectors, SclPunctuator rbrace, ref LocationInfo locationInfo) : this(ref locationInfo, MemberValidation(lbrace, importSelectors, rbrace) ? lbrace : null, importSelectors, rbrace)
        {
        }

        /// <summary>
        /// Stores the three children and passes false as the error flag to the base.
        /// </summary>
        [ExcludeFromCodeCoverageAttribute]
        protected SclImportSelectors(ref LocationInfo locationInfo, SclPunctuator lbrace, Sequence<SclImportSelector, SclComma> importSelectors, SclPunctuator rbrace) : base(ref locationInfo, false)
        {
            this.Lbrace = lbrace;
            this.ImportSelectors = importSelectors;
            this.Rbrace = rbrace;
        }

        [ExcludeFromCodeCoverageAttribute]
        protected SclImportSelectors(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError)
        {
        }

        /// <summary>
        /// Error node built from raw text; all three children stay null.
        /// </summary>
        [ExcludeFromCodeCoverageAttribute]
        protected internal SclImportSelectors(Sequence<PlainAtom> text) : base(text)
        {
        }

        /// <summary>
        /// Location-only error node: passes true as the error flag and sets no children.
        /// </summary>
        [ExcludeFromCodeCoverageAttribute]
        protected internal SclImportSelectors(ref LocationInfo locationInfo) : base(ref locationInfo, true)
        {
        }

        [ExcludeFromCodeCoverageAttribute]
        protected SclImportSelectors(PlainAtom node) : base(node)
        {
        }

        [ExcludeFromCodeCoverageAttribute]
        protected override int AstType
        {
            get
            {
                return (int)SclConstants.ImportSelectors;
            }
        }

        /// <summary>
        /// Maps a slot index to a child in source order. Index 0 is the opening brace, index 1
        /// hands the slot to the sequence so it can fill the slot itself, and index 2 is the
        /// closing brace. Any other index throws, matching SlotCount of 3; for example, a walker
        /// asking for index 2 receives Rbrace.
        /// </summary>
        [ExcludeFromCodeCoverageAttribute]
        protected override int GetSlot(int index, ref Slot slot)
        {
            switch (index)
            {
                case 0: return slot.Fill(this.Lbrace);
                case 1: return this.ImportSelectors.Fill(ref slot);
                case 2: return slot.Fill(this.Rbrace);
                default: throw new ArgumentException("Index out of bounds");
            }
        }

        [ExcludeFromCodeCoverageAttribute]
        protected override int SlotCount
        {
            get
            {
                return 3;
            }
        }

        /// <summary>
        /// Creates Factory13 on first access and returns that same instance afterwards.
        /// </summary>
        [ExcludeFromCodeCoverageAttribute]
        public static Factory<SclImportSelectors, Builder> Factory
        {
            get
            {
                return factory ?? (factory = new Factory13());
            }
        }

        /// <summary>
        /// Builds a new node through SclEmit.Instance and keeps this node's braces. A null
        /// importSelectors argument keeps the current sequence, so Copy() with no arguments
        /// duplicates all three children. The copy and the token source are then passed to
        /// TrackCopy.
        /// </summary>
        [ExcludeFromCodeCoverageAttribute]
        public SclImportSelectors Copy(Sequence<SclImportSelector, SclComma> importSelectors = null, ICopyTrackerTokenSource trackerTokenSource = null)
        {
            SclImportSelectors copy = SclEmit.Instance.CreateImportSelectors(this.Lbrace, importSelectors ?? this.ImportSelectors, this.Rbrace);
            TrackCopy(copy, trackerTokenSource);
            return copy;
        }

        /// <summary>
        /// Applies the replacer context to each child in slot order and builds the result through
        /// SclEmit.Instance.
        /// </summary>
        [ExcludeFromCodeCoverageAttribute]
        protected override Compound Replace(ReplacerContext ctx)
        {
            return SclEmit.Instance.CreateImportSelectors(ctx.Apply(this.Lbrace), ctx.Apply(this.ImportSelectors), ctx.Apply(this.Rbrace));
        }

        /// <summary>
        /// Supplies error nodes from a location or from raw text, and builders seeded from an
        /// existing node.
        /// </summary>
        [ExcludeFromCodeCoverageAttribute]
        private class Factory13 : Factory<SclImportSelectors, Builder>
        {
            protected override SclImportSelectors CreateErrorNode(ref LocationInfo location)
            {
                return new SclImportSelectors(ref location);
            }

            protected override SclImportSelectors CreateErrorNode(Sequence<PlainAtom> text)
            {
                return new SclImportSelectors(text);
            }

            public override Builder CreateBuilder(SclImportSelectors node)
            {
                return new Builder(node);
            }
        }

        /// <summary>
        /// Exported through System.ComponentModel.Composition as an ISerializerDelegate, so a
        /// composition container can discover it.
        /// </summary>
        [ExcludeFromCodeCoverageAttribute]
        [Export(typeof(ISerializerDelegate))]
        internal class Serializer : Compound.CompoundSerializer<SclImportSelectors>
        {
            public override long Key
            {
                get
                {
                    return uniqueKey;
                }
            }

            /// <summary>
            /// Writes Lbrace, then the sequence, then Rbrace; CreateObject reads them in the same
            /// order, so the two methods must change together.
            /// </summary>
            protected override void WriteChildren(SclImportSelectors node, SerializerContext ctx)
            {
                ctx.Write(node.Lbrace);
                node.ImportSelectors.Serialize(ctx);
                ctx.Write(node.Rbrace);
            }

            protected override SclImportSelectors CreateObject(SerializerContext ctx)
            {
                return new SclImportSelectors((SclPunctuator)ctx.Read(), Sequence<SclImportSelector, SclComma>.Read(ctx), (SclPunctuator)ctx.Read(), 0);
            }
        }

        /// <summary>
        /// Mutable editor for this node; only the selector sequence can change, and when copying,
        /// the braces come from the origin.
        /// </summary>
        [ExcludeFromCodeCoverageAttribute]
        public class Builder : CompoundBuilder<SclImportSelectors>
        {
            /// <summary>
            /// Current sequence; copied from the origin when one is given and null otherwise.
            /// </summary>
            Sequence<SclImportSelector, SclComma> importSelectors;
            /// <summary>
            /// Lazily created editor over importSelectors; when it exists, its built output takes
            /// priority over importSelectors at build time.
            /// </summary>
            SequenceBuilder<SclImportSelector, SclComma> importSelectorsBuilder;

            public Builder(SclImportSelectors origin = null) : base(origin)
            {
                if (((SclImportSelectors)(origin)) != null)
                {
                    this.importSelectors = origin.ImportSelectors;
                }
            }

            public override int TypeId
            {
                get
                {
                    return (int)SclConstants.ImportSelectors;
                }
            }

            /// <summary>
            /// Creates the sequence builder from the current importSelectors on first access and
            /// reuses it after that.
            /// </summary>
            public SequenceBuilder<SclImportSelector, SclComma> ImportSelectorsBuilder
            {
                get
                {
                    return this.importSelectorsBuilder ?? (this.importSelectorsBuilder = CreateSequenceBuilder<SclImportSelector, SclComma>(this.importSelectors));
                }
            }

            public Sequence<SclImportSelector, SclComma> ImportSelectors
            {
                get
                {
                    return this.importSelectors;
                }

                // Marks the builder modified and drops any existing sequence builder, so BuildImpl
                // uses the assigned value rather than the output of an older builder.
                set
                {
                    this.importSelectors = value;
                    SetModified();
                    this.importSelectorsBuilder = null;
                }
            }

            /// <summary>
            /// With an origin, returns a copy of it carrying the chosen sequence and the copy
            /// tracker token. Without one, it asks SclEmit.Instance for a node built from the
            /// sequence and the collected Comments, and turns any ArgumentNullException into the
            /// exception from GetMissingMemberException.
            /// </summary>
            protected override SclImportSelectors BuildImpl()
            {
                if (((SclImportSelectors)(Origin)) != null)
                {
                    return Origin.Copy(this.importSelectorsBuilder?.Build() ?? this.importSelectors, CopyTrackerToken);
                }

                try
                {
                    return SclEmit.Instance.ImportSelectors(this.importSelectorsBuilder?.Build() ?? this.importSelectors, Comments);
                }
                catch (ArgumentNullException ex)
                {
                    throw GetMissingMemberException(ex);
                }
            }
        }
    }
}
