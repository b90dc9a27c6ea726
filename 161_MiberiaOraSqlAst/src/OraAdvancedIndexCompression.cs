/*
 * Defines an immutable syntax-tree node that holds exactly one child, a choice between
 * OraPrefixCompressionNoCompress and OraCompressAdvanced. Public construction runs through the
 * internal constructors, which check the child is non-null before storing it. The remaining
 * constructors build error nodes or serve the serializer. The nested Builder gathers an edited or
 * new child and then turns it into a node: by copying its origin node, or by creating one fresh
 * through OraEmit. The Serializer writes and reads that single child under a fixed key.
 */
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using System;
using System.Diagnostics.CodeAnalysis;

namespace Miberia.Ora.Sql.Ast
{
    public class OraAdvancedIndexCompression : OraCompound
    {
        // Node Props

        public readonly Choice<OraPrefixCompressionNoCompress, OraCompressAdvanced> Compress;

        // Node Type

        public const string NodeName = "AdvancedIndexCompression";

        // Node Factory

        #region " Node Factory and Validation "

        private static NodeFactory factory;

        /// <summary>
        /// Returned as the Serializer's Key, so this node's serialized data is matched back to this
        /// class.
        /// </summary>
        private const long uniqueKey = 639276723779866829L;

        [ExcludeFromCodeCoverage]
        private static bool MemberValidation(
            Choice<OraPrefixCompressionNoCompress, OraCompressAdvanced> compress
        )
        {
            // Only the chosen value is checked, not the Choice wrapper; on a non-null value the
            // method returns true.
            if (compress.Value is null)
                throw new System.ArgumentNullException("Compress", "OraAdvancedIndexCompression must not contain null members.");

            return true;
        }

        /// <summary>
        /// MemberValidation either returns true or throws, so the validated compress is always the
        /// value passed on. The 0 argument selects the protected (compress, __filler) overload.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal OraAdvancedIndexCompression(Choice<OraPrefixCompressionNoCompress, OraCompressAdvanced> compress) : this(MemberValidation(compress) ? compress : default, 0) { }

        /// <summary>
        /// Validates and then forwards to the overload that records the source location and passes
        /// isError as false.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal OraAdvancedIndexCompression(Choice<OraPrefixCompressionNoCompress, OraCompressAdvanced> compress, ref LocationInfo locationInfo) : this(ref locationInfo, MemberValidation(compress) ? compress : default) { }

        /// <summary>
        /// Stores the child without validation; the serializer's CreateObject uses this overload.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected OraAdvancedIndexCompression (
            Choice<OraPrefixCompressionNoCompress, OraCompressAdvanced> compress
            , int __filler
        ) : base (0)
        {
            this.Compress = compress;
        }

        [ExcludeFromCodeCoverage]
        protected OraAdvancedIndexCompression (
            ref LocationInfo locationInfo
            , Choice<OraPrefixCompressionNoCompress, OraCompressAdvanced> compress
        ) : base (ref locationInfo, false)
        {
            this.Compress = compress;
        }

        /// <summary>
        /// Error node: it is given no child, so Compress keeps its default value.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected OraAdvancedIndexCompression (
            ref LocationInfo locationInfo
            , bool isError
        ) : base (ref locationInfo, isError)
        {
            // Error Constructor
        }

        [ExcludeFromCodeCoverage]
        protected internal OraAdvancedIndexCompression (
            Sequence<PlainAtom> text
        ) : base (text)
        {
            // Error Constructor text only
        }

        [ExcludeFromCodeCoverage]
        protected internal OraAdvancedIndexCompression (
            ref LocationInfo locationInfo
        ) : base (ref locationInfo, true)
        {
            // Error Constructor locationInfo only
        }

        [ExcludeFromCodeCoverage]
        protected OraAdvancedIndexCompression (
            PlainAtom node
        ) : base (node)
        {
            // Copy constructor
        }

        #endregion

        #region " Node Criteria "

        [ExcludeFromCodeCoverage]
        protected override int AstType
            => OraConstants.AdvancedIndexCompression;

        [ExcludeFromCodeCoverage]
        protected override int GetSlot(
            int index
            , ref Slot slot
        )
        {
            // Index 0 is the only slot, matching SlotCount of 1. Any other index throws instead of
            // reading past the single child.
            if (index == 0) { this.Compress.Fill(ref slot); return 1; }
            
            throw new System.ArgumentException("Index out of bounds");
        }

        [ExcludeFromCodeCoverage]
        protected override int SlotCount => 1;

        /// <summary>
        /// The factory is created on first access and reused after that.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public static Factory<OraAdvancedIndexCompression, OraAdvancedIndexCompression.Builder> Factory => OraAdvancedIndexCompression.factory ??= new NodeFactory();

        [ExcludeFromCodeCoverage]
        public OraAdvancedIndexCompression Copy(
            Choice<OraPrefixCompressionNoCompress, OraCompressAdvanced> compress = default
            , Zenletia.Common.Tools.ICopyTrackerTokenSource trackerTokenSource = null
        )
        {
            // A compress whose Kind is 0, as the parameter default gives, counts as not supplied,
            // so the copy keeps this node's own Compress. Calling Copy() with no arguments
            // therefore rebuilds a node with the same child.
            var result = OraEmit.Instance.CreateAdvancedIndexCompression(compress.Kind == 0 ? this.Compress : compress);

            // Links the new node to this one through the optional tracker token source.
            this.TrackCopy(result, trackerTokenSource);

            return result;
        }

        [ExcludeFromCodeCoverage]
        protected override Compound Replace(Zenletia.Common.Tools.ReplacerContext ctx)
        {
            // Rebuilds the node with the child after the replacer context has processed it.
            return OraEmit.Instance.CreateAdvancedIndexCompression(ctx.Apply(this.Compress));
        }

        #endregion

        #region " Node Factory "

        [ExcludeFromCodeCoverage]
        private class NodeFactory : Factory<OraAdvancedIndexCompression, OraAdvancedIndexCompression.Builder>
        {
            protected override OraAdvancedIndexCompression CreateErrorNode(
                ref LocationInfo location
            )
            {
                return new OraAdvancedIndexCompression(ref location);
            }

            protected override OraAdvancedIndexCompression CreateErrorNode(
                Sequence<PlainAtom> text
            )
            {
                return new OraAdvancedIndexCompression(text);
            }

            public override Builder CreateBuilder(
                OraAdvancedIndexCompression node
            )
            {
                return new Builder(node);
            }
        }

        #endregion

        #region " Serialization "

        [
            ExcludeFromCodeCoverage,
            System.ComponentModel.Composition.Export (typeof (ISerializerDelegate))
        ]
        internal class Serializer : CompoundSerializer<OraAdvancedIndexCompression>
        {
            public override long Key =>
                OraAdvancedIndexCompression.uniqueKey;

            /// <summary>
            /// Writes only the single child. CreateObject reads it back in the same order.
            /// </summary>
            protected override void WriteChildren (
                OraAdvancedIndexCompression node
                , SerializerContext ctx
            )
            {
                node.Compress.Serialize(ctx);
            }

            protected override OraAdvancedIndexCompression CreateObject (
                SerializerContext ctx
            )
            {
                return new OraAdvancedIndexCompression (
                    Choice<OraPrefixCompressionNoCompress, OraCompressAdvanced>.Read(ctx)
                    , 0
                );
            }
        }
        #endregion

        #region " Node Builder "

        [ExcludeFromCodeCoverage]
        public class Builder : CompoundBuilder<OraAdvancedIndexCompression>
        {
            /// <summary>
            /// Holds the current child value. When an origin is given it starts as that origin's
            /// Compress.
            /// </summary>
            private Choice<OraPrefixCompressionNoCompress, OraCompressAdvanced> compress;
            /// <summary>
            /// Created lazily by CompressBuilder. While it is non-null, its Build result takes
            /// precedence over the compress field in BuildImpl.
            /// </summary>
            private ChoiceBuilder<OraPrefixCompressionNoCompress, OraCompressAdvanced> compressBuilder;

            public Builder(OraAdvancedIndexCompression origin = null)
                : base(origin)
            {
                if (!(origin is null))
                {
                    this.compress = origin.Compress;
                }
            }

            public override int TypeId =>
                OraConstants.AdvancedIndexCompression;

            public ChoiceBuilder<OraPrefixCompressionNoCompress, OraCompressAdvanced> CompressBuilder
            {
                get
                {
                    // Seeds the choice builder with the current compress value on first access.
                    return compressBuilder ??= CreateChoiceBuilder<OraPrefixCompressionNoCompress, OraCompressAdvanced>(this.compress);
                }
            }

            public Choice<OraPrefixCompressionNoCompress, OraCompressAdvanced> Compress
            {
                get
                {
                    return this.compress;
                }

                set
                {
                    // A null value is rejected only when the builder has no origin.
                    if (Origin is null && value.Value is null)
                    {
                        throw new System.ArgumentNullException(nameof(value), "Compress value can't be null.");
                    }

                    this.compress = value;
                    SetModified();
                    // Discards any pending choice builder so the value just assigned is not
                    // overwritten by its Build result.
                    compressBuilder = null;
                }
            }

            protected override OraAdvancedIndexCompression BuildImpl()
            {
                if (!(Origin is null))
                {
                    var origin = Origin;
                    // With an origin, the result is a Copy of it, passing the builder's tracker
                    // token so the new node is tracked as a copy of the origin.
                    return origin.Copy(
                        compressBuilder is not null ? this.compress = compressBuilder.Build() : this.compress
                        , base.CopyTrackerToken
                    );
                }

                try
                {
                    // Without an origin, the node is created from scratch. An
                    // ArgumentNullException from creation means the child was never set.
                    return OraEmit.Instance.AdvancedIndexCompression(
                        compressBuilder is not null ? this.compress = compressBuilder.Build() : this.compress
                    );
                }
                catch (System.ArgumentNullException e)
                {
                    // Turns the null-argument failure into the builder's missing-member exception.
                    throw GetMissingMemberException(e);
                }
            }
        }
        #endregion
    }
}
