/*
 * Represents the BYTES unit of a data block size as a syntax node with a single child, the keyword
 * held by the TdDataBlockSizeMeasure base and exposed here as Bytes. The internal constructors
 * reject a null keyword before passing it on, while the serializer path and the error constructors
 * skip that check. GetSlot, SlotCount and the serializer all agree on that one child. Copy,
 * Replace and the member-less Builder rebuild the node through TdEmit, and the base's
 * CopyDataBlockSizeMeasure hook routes to Copy.
 */
namespace Miberia.T12Data.Sql.Ast
{
    using System;
    using System.ComponentModel.Composition;
    using System.Diagnostics.CodeAnalysis;
    using Zenletia.Common.AST;
    using Zenletia.Common.Serialization;
    using Zenletia.Common.Tools;

    using Miberia.AnsiSql.AST;

    public partial class TdDataBlockSizeBytes : TdDataBlockSizeMeasure
    {
        #region Members

        /// <summary>
        /// Alias of the inherited Keyword; this class stores no field of its own.
        /// </summary>
        public TdKeyword Bytes => Keyword;
        
        #endregion

        public const string NodeName = "DataBlockSizeBytes";

        private const long uniqueKey = 639276723624176202L;

        /// <summary>
        /// Validation runs inside the chained argument because no statement may precede this(...).
        /// It either throws or passes keyword through unchanged.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal TdDataBlockSizeBytes(TdKeyword keyword) : this(
            MemberValidation(keyword) ? keyword : null,
            0)
        {
        }

        [ExcludeFromCodeCoverage]
        static bool MemberValidation(TdKeyword keyword)
        {
            // With a single member, a null keyword is the only failing case, and the exception
            // names Keyword.
            var paramName = keyword == null ? nameof (Keyword) : null;
            if (paramName != null) throw new ArgumentNullException(paramName, "TdDataBlockSizeBytes must not contain null members.");
            return true;
        }

        /// <summary>
        /// __filler only distinguishes this unvalidated overload. The serializer reaches it
        /// directly, so a null keyword is not checked there.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected TdDataBlockSizeBytes(TdKeyword keyword, int __filler) : base(keyword, 0)
        {
        }

        /// <summary>
        /// Validates the keyword, then chains with a source location to the protected overload.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal TdDataBlockSizeBytes(TdKeyword keyword, ref LocationInfo locationInfo) : this(
            ref locationInfo,
            MemberValidation(keyword) ? keyword : null)
        {
        }

        [ExcludeFromCodeCoverage]
        protected TdDataBlockSizeBytes(ref LocationInfo locationInfo, TdKeyword keyword) : base(ref locationInfo, keyword)
        {
        }

        [ExcludeFromCodeCoverage]
        protected TdDataBlockSizeBytes(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError)
        {
        }
        
        [ExcludeFromCodeCoverage]
        protected internal TdDataBlockSizeBytes(Sequence<PlainAtom> text) : base(text)
        {
        }
        /// <summary>
        /// Builds an error node at a location, leaving the keyword unset.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal TdDataBlockSizeBytes(ref LocationInfo locationInfo) : base(ref locationInfo, isError: true)
        {
        }
        [ExcludeFromCodeCoverage]
        protected TdDataBlockSizeBytes(PlainAtom node) : base(node)
        {
        }

        [ExcludeFromCodeCoverage]
        protected override int AstType => TdConstants.DataBlockSizeBytes;

        /// <summary>
        /// Index 0 is the keyword. Every other index throws, which matches a SlotCount of 1.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            if (index == 0) return slot.Fill (Keyword);
            throw new ArgumentException("Index out of bounds");
        }

        [ExcludeFromCodeCoverage]
        protected override int SlotCount => 1;

        private static NodeFactory factory;

        /// <summary>
        /// The new modifier hides the base Factory, so callers get a factory typed for this node
        /// and its Builder. It is created on first access and then cached.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public static new Factory<TdDataBlockSizeBytes, Builder> Factory => factory ?? (factory = new NodeFactory ());

        /// <summary>
        /// Fulfils the base copy hook by returning this type's Copy, so copying through a base
        /// reference keeps the concrete type.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override TdDataBlockSizeMeasure CopyDataBlockSizeMeasure(ICopyTrackerTokenSource trackerTokenSource)
        {
            return this.Copy(trackerTokenSource);
        }

        /// <summary>
        /// Re-emits the node with the same keyword and passes the result to TrackCopy with the
        /// optional token source.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public TdDataBlockSizeBytes Copy(ICopyTrackerTokenSource trackerTokenSource = null)
        {
            var replacement = TdEmit.Instance.CreateDataBlockSizeBytes(
                this.Keyword
                );
            this.TrackCopy (replacement, trackerTokenSource);
            return replacement;
        }

        [ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx)
        {
            // The keyword goes through the replacer context before a new node is emitted.
            return TdEmit.Instance.CreateDataBlockSizeBytes(
                ctx.Apply(this.Keyword)
                );
        }

        [ExcludeFromCodeCoverage]
        private class NodeFactory : Factory<TdDataBlockSizeBytes, Builder>
        {
            protected override TdDataBlockSizeBytes CreateErrorNode(ref LocationInfo location)
            {
                return new TdDataBlockSizeBytes(ref location);
            }
            protected override TdDataBlockSizeBytes CreateErrorNode(Sequence<PlainAtom> text)
            {
                return new TdDataBlockSizeBytes(text);
            }

            public override Builder CreateBuilder(TdDataBlockSizeBytes node)
            {
                return new Builder(node);
            }
        }

        [ExcludeFromCodeCoverage, Export(typeof(ISerializerDelegate))]
        internal class Serializer : CompoundSerializer<TdDataBlockSizeBytes>
        {
            public override long Key => uniqueKey;

            /// <summary>
            /// Writes the single keyword child; CreateObject reads it back in the same position.
            /// </summary>
            protected override void WriteChildren(TdDataBlockSizeBytes node, SerializerContext ctx)
            {
                ctx.Write(node.Keyword);
            }
            protected override TdDataBlockSizeBytes CreateObject(SerializerContext ctx)
            {
                // Uses the unvalidated constructor, so a null keyword read from the stream is not
                // rejected here.
                return new TdDataBlockSizeBytes((TdKeyword)ctx.Read(), 0);
            }
        }
    }

    public partial class TdDataBlockSizeBytes
    {
        /// <summary>
        /// Has no editable members. Building from an origin just copies it, and building without
        /// one passes only the comments to TdEmit, turning an ArgumentNullException into a
        /// missing-member exception.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public class Builder : CompoundBuilder<TdDataBlockSizeBytes>
        {
            public Builder(TdDataBlockSizeBytes origin = null) : base (origin)
            {
            }
            public override int TypeId => TdConstants.DataBlockSizeBytes;

            protected override TdDataBlockSizeBytes BuildImpl()
            {
                if (this.Origin != null) return this.Origin.Copy(this.CopyTrackerToken);
                try
                {
                    return TdEmit.Instance.DataBlockSizeBytes(
                        this.Comments
                        );
                }
                catch (ArgumentNullException e)
                {
                    throw this.GetMissingMemberException(e);
                }
            }
        }
    }
}
