/*
 * Represents a clause holding one child, which is either an advanced index compression or a prefix
 * compression, stored as a two-way Choice. The internal constructors reject a Choice whose Value
 * is null. The Serializer hands writing and reading to the Choice type, and GetSlot lets the
 * Choice fill the single slot. The nested Builder keeps a plain Choice and, when requested, a
 * ChoiceBuilder created on demand. At build time a ChoiceBuilder takes precedence, its result is
 * written back into the plain field, and BuildImpl then copies an origin or asks OraEmit for a new
 * node.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using Zenletia.Common.Visitor;
using System.Collections.Immutable;
using System.ComponentModel.Composition;

namespace Miberia.Ora.Sql.Ast
{
    /// <summary>
    /// The AST for Compound AST&lt;IndexCompression&gt;
    /// </summary>
    public class OraIndexCompression : OraClause
    {
        /// <summary>
        /// This field is readonly
        /// </summary>
        public readonly Choice<OraAdvancedIndexCompression, OraPrefixCompression> Compression;

        /// <summary>
        /// Name of node
        /// </summary>
        public const string NodeName = "IndexCompression";

        /// <summary>
        /// Serializer key that ties stored data to this node type.
        /// </summary>
        private const long uniqueKey = 639276723779890337L;

        [ExcludeFromCodeCoverage]
        private static bool MemberValidation(Choice<OraAdvancedIndexCompression, OraPrefixCompression> compression)
        {
            // A Choice counts as missing when its Value is null, whichever alternative it would
            // otherwise hold.
            string paramName = compression.Value == null ? "Compression" : null;
            if (paramName != null)
            {
                throw new ArgumentNullException(paramName, "OraIndexCompression must not contain null members.");
            }
            // Returning true lets the call sit inside the conditional expressions of the
            // constructor initializers. A failed check throws before the default branch could be
            // taken.
            return true;
        }

        /// <summary>
        /// Initialize IndexCompression
        /// </summary>
        /// <param name="compression">Choice&lt;OraAdvancedIndexCompression, OraPrefixCompression&gt; value</param>
        [ExcludeFromCodeCoverage]
        internal OraIndexCompression(Choice<OraAdvancedIndexCompression, OraPrefixCompression> compression) : this(MemberValidation(compression) ? compression : default, 0) { }

        /// <summary>
        /// Runs the same validation, then hands the location to the protected constructor, which
        /// marks the node as not an error.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal OraIndexCompression(Choice<OraAdvancedIndexCompression, OraPrefixCompression> compression, ref LocationInfo locationInfo) : this(ref locationInfo, MemberValidation(compression) ? compression : default) { }

        [ExcludeFromCodeCoverage]
        protected OraIndexCompression(Choice<OraAdvancedIndexCompression, OraPrefixCompression> compression, int __filler)
          : base(0)
        {
            // Stores the Choice without validation; the Serializer's CreateObject reaches this
            // overload through the filler argument 0.
            Compression = compression;
        }

        /// <summary>
        /// Initialize IndexCompression
        /// </summary>
        /// <param name="compression">Choice&lt;OraAdvancedIndexCompression, OraPrefixCompression&gt; value</param>
        [ExcludeFromCodeCoverage]
        protected OraIndexCompression(ref LocationInfo locationInfo, Choice<OraAdvancedIndexCompression, OraPrefixCompression> compression)
          : base(ref locationInfo, false)
        {
            // Passing isError as false to the base gives a regular node with location info.
            this.Compression = compression;
        }

        /// <summary>
        /// Passes isError through and leaves Compression at its default value.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected OraIndexCompression(ref LocationInfo locationInfo, bool isError)
          : base(ref locationInfo, isError)
        {
        }

        /// <summary>
        /// Builds an error node from raw atom text; NodeFactory uses it.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal OraIndexCompression(Sequence<PlainAtom> text)
          : base(text)
        {
        }

        /// <summary>
        /// Builds a location-only error node with Compression left at its default value.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal OraIndexCompression(ref LocationInfo locationInfo)
          : base(ref locationInfo, true)
        {
        }

        [ExcludeFromCodeCoverage]
        protected OraIndexCompression(PlainAtom node)
          : base(node)
        {
        }

        [ExcludeFromCodeCoverage]
        protected override int AstType
        {
            get
            {
                // Same constant as Builder.TypeId.
                return OraConstants.IndexCompression;
            }
        }

        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            // The Choice fills the slot itself, so the slot reflects whichever alternative is
            // held. Any index other than 0 throws, which matches a SlotCount of 1.
            if (index == 0)
                return this.Compression.Fill(ref slot);
            throw new ArgumentException("Index out of bounds");
        }

        [ExcludeFromCodeCoverage]
        protected override int SlotCount
        {
            get
            {
                return 1;
            }
        }

        /// <summary>
        /// Gives out error nodes and builders through the static Factory property.
        /// </summary>
        [ExcludeFromCodeCoverage]
        private class NodeFactory : Factory<OraIndexCompression, Builder>
        {
            protected override OraIndexCompression CreateErrorNode(ref LocationInfo location)
            {
                return new OraIndexCompression(ref location);
            }

            protected override OraIndexCompression CreateErrorNode(Sequence<PlainAtom> text)
            {
                return new OraIndexCompression(text);
            }

            public override Builder CreateBuilder(OraIndexCompression node)
            {
                return new Builder(node);
            }
        }

        /// <summary>
        /// Set on first access of Factory.
        /// </summary>
        private static NodeFactory factory = null;

        /// <summary>
        /// MEF export that makes this serializer discoverable as an ISerializerDelegate.
        /// </summary>
        [ExcludeFromCodeCoverage]
        [Export(typeof(ISerializerDelegate))]
        internal class Serializer : CompoundSerializer<OraIndexCompression>
        {
            public override long Key
            {
                get
                {
                    return OraIndexCompression.uniqueKey;
                }
            }

            protected override void WriteChildren(OraIndexCompression node, SerializerContext ctx)
            {
                // The Choice writes itself here, and Choice.Read in CreateObject reads it back, so
                // both sides of the format stay within the Choice type.
                node.Compression.Serialize(ctx);
            }

            protected override OraIndexCompression CreateObject(SerializerContext ctx)
            {
                // Uses the filler overload, so the read Choice is stored without the null check.
                return new OraIndexCompression(Choice<OraAdvancedIndexCompression, OraPrefixCompression>.Read(ctx), 0);
            }
        }

        /// <summary>Builder for OraIndexCompression</summary>
        [ExcludeFromCodeCoverage]
        public class Builder : CompoundBuilder<OraIndexCompression>
        {
            /// <summary>
            /// Plain value, used at build time when no compressionBuilder exists.
            /// </summary>
            private Choice<OraAdvancedIndexCompression, OraPrefixCompression> compression;
            /// <summary>
            /// Created on demand by CompressionBuilder; when present, its result replaces
            /// compression at build time.
            /// </summary>
            private ChoiceBuilder<OraAdvancedIndexCompression, OraPrefixCompression> compressionBuilder;

            public Builder(OraIndexCompression origin = null)
              : base(origin)
            {
                if (origin == null)
                    return;
                // Seeds only the plain value; the choice builder is created from it later, if it
                // is requested.
                this.compression = origin.Compression;
            }

            public override int TypeId
            {
                get
                {
                    return OraConstants.IndexCompression;
                }
            }

            public ChoiceBuilder<OraAdvancedIndexCompression, OraPrefixCompression> CompressionBuilder
            {
                get
                {
                    // The first access builds a ChoiceBuilder from the current compression and
                    // caches it; later reads return that same builder.
                    return this.compressionBuilder = this.compressionBuilder ?? CreateChoiceBuilder(this.compression);
                }
            }

            public Choice<OraAdvancedIndexCompression, OraPrefixCompression> Compression
            {
                get
                {
                    return this.compression;
                }
                set
                {
                    // A Choice with a null Value is refused only when there is no origin; with an
                    // origin it is passed on to Copy.
                    if (Origin == null && value.Value == null)
                        throw new ArgumentNullException("value", "Compression value can't be null.");
                    compression = value;
                    SetModified();
                    // Dropping the cached ChoiceBuilder lets the newly set value take effect.
                    // Otherwise BuildImpl would build the old builder and overwrite the new value.
                    compressionBuilder = null;
                }
            }

            protected override OraIndexCompression BuildImpl()
            {
                if (Origin != null)
                {
                    OraIndexCompression origin = Origin;
                    Choice<OraAdvancedIndexCompression, OraPrefixCompression> compression;
                    // A ChoiceBuilder, if one was requested, takes precedence. Its result is
                    // stored back into compression, so the Compression getter afterwards returns
                    // the built value.
                    if (this.compressionBuilder != null)
                        compression = this.compression = this.compressionBuilder.Build();
                    else
                        compression = this.compression;
                    // Copy keeps the origin's Compression when the Choice passed in has a Kind of
                    // 0.
                    return origin.Copy(compression, CopyTrackerToken);
                }
                try
                {
                    OraEmit oraEmit = OraEmit.Instance;
                    Choice<OraAdvancedIndexCompression, OraPrefixCompression> compression;
                    // Same precedence as on the origin path: the ChoiceBuilder's result wins and
                    // is cached in compression.
                    if (this.compressionBuilder == null)
                        compression = this.compression;
                    else
                        compression = (this.compression = this.compressionBuilder.Build());
                    return oraEmit.IndexCompression(compression);
                }
                catch (ArgumentNullException ex)
                {
                    // Converts an ArgumentNullException from building or emitting into the
                    // builder's missing-member exception.
                    throw GetMissingMemberException(ex);
                }
            }
        }

        /// <summary>
        /// Gets the NodeFactory, used for deserialization.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public static Factory<OraIndexCompression, Builder> Factory
        {
            get
            {
                // Creates the NodeFactory on first access and returns the cached instance
                // afterwards.
                return OraIndexCompression.factory = OraIndexCompression.factory ?? new OraIndexCompression.NodeFactory();
            }
        }

        /// <summary>
        /// Constructs a new Node with the indicated children.
        /// </summary>
        /// <param name="compression">((Choice&lt;OraAdvancedIndexCompression, OraPrefixCompression&gt;)) to assign to this.Compression or OraEmit.OraIndexCompression() if not specified.</param>
        /// <returns>The new Node</returns>
        [ExcludeFromCodeCoverage]
        public OraIndexCompression Copy(Choice<OraAdvancedIndexCompression, OraPrefixCompression> compression = default(Choice<OraAdvancedIndexCompression, OraPrefixCompression>), ICopyTrackerTokenSource trackerTokenSource = null)
        {
            // A Choice with a Kind of 0 keeps this node's Compression, and any other Kind replaces
            // it. For example, Copy(x), where x has a non-zero Kind, yields a new node holding x.
            var replacement = OraEmit.Instance.CreateIndexCompression((compression.Kind == 0 ? this.Compression : compression));
            // Records the copy through the optional tracker token source.
            TrackCopy(replacement, trackerTokenSource);
            return replacement;
        }

        /// <summary>
        /// Replaces any children specified using the given bindings and returns the resulting node.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx)
        {
            // The Choice passes through ctx.Apply as one unit, and a new node is emitted from the
            // result.
            return OraEmit.Instance.CreateIndexCompression(ctx.Apply(this.Compression));
        }
    }
}
