/*
 * Represents the READ WRITE access mode as a node holding the keyword tokens Read and Write, with
 * the same layout as the read-only variant. Construction checks both keywords for null first,
 * slots 0 and 1 expose them, and Copy and Replace go through SqlEmit. The nested serializer, keyed
 * by a fixed constant, writes and reads the keywords in one shared order. The Builder edits
 * nothing itself and only chooses between copying its origin and emitting a new node.
 */
using System;
using System.Diagnostics.CodeAnalysis;

using Zenletia.Common.AST;

namespace Miberia.AnsiSql.AST
{
    public class SqlTransactionModeAccessReadWrite : SqlTransactionModeAccess
    {
        /// <summary>
        /// Assigned once during construction. Read comes before Write in slots and in serialized
        /// data.
        /// </summary>
        public readonly SqlKeyword Read;
        public readonly SqlKeyword Write;
        public new const string NodeName = "TransactionModeAccessReadWrite";

        private static NodeFactory factory;
        /// <summary>
        /// Returned as this type's Serializer Key.
        /// </summary>
        private const long uniqueKey = 639276723486038099L;

        #region Constructors

        /// <summary>
        /// Because the validation call sits in the chained constructor's argument list, a null
        /// keyword throws ArgumentNullException before anything is stored.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal SqlTransactionModeAccessReadWrite(SqlKeyword read, SqlKeyword write)
            : this(MemberValidation(read, write) ? read : null, write, 0)
        {
        }

        /// <summary>
        /// Names the first null keyword found, Read before Write. For example, read present and
        /// write null gives an exception naming Write.
        /// </summary>
        [ExcludeFromCodeCoverage]
        private static bool MemberValidation(SqlKeyword read, SqlKeyword write)
        {
            var aNullArgument = read == null ? "Read" : write == null ? "Write" : null;
            if (aNullArgument != null) 
                throw new ArgumentNullException(aNullArgument, "SqlTransactionModeAccessReadWrite must not contain null members.");
            return true;
        }

        /// <summary>
        /// Skips validation; the __filler argument exists only to make this overload distinct, and
        /// CreateObject relies on it.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected SqlTransactionModeAccessReadWrite(SqlKeyword read, SqlKeyword write, int __filler)
        : base(0)
        {
            Read = read;
            Write = write;
        }

        /// <summary>
        /// Validates the keywords, then hands them to the location overload, which marks the node
        /// as not being an error.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal SqlTransactionModeAccessReadWrite(SqlKeyword read, SqlKeyword write, ref LocationInfo locationInfo)
            : this(ref locationInfo, MemberValidation(read, write) ? read : null, write)
        {
        }

        [ExcludeFromCodeCoverage]
        protected SqlTransactionModeAccessReadWrite(ref LocationInfo locationInfo, SqlKeyword read, SqlKeyword write): base(ref locationInfo, false)
        {
            Read = read;
            Write = write;
        }

        [ExcludeFromCodeCoverage]
        protected SqlTransactionModeAccessReadWrite(ref LocationInfo locationInfo, bool isError)
            : base(ref locationInfo, isError)
        {
        }

        /// <summary>
        /// Error-node constructors reached through NodeFactory. Neither keyword is assigned.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal SqlTransactionModeAccessReadWrite(Sequence<PlainAtom> text): base(text) { }
        [ExcludeFromCodeCoverage]
        protected internal SqlTransactionModeAccessReadWrite(ref LocationInfo locationInfo): base(ref locationInfo, true) { }
        [ExcludeFromCodeCoverage]
        protected SqlTransactionModeAccessReadWrite(PlainAtom node): base(node) { }
        #endregion

        [ExcludeFromCodeCoverage]
        protected override int AstType => SqlConstants.TransactionModeAccessReadWrite;

        /// <summary>
        /// Slot 0 returns Read and slot 1 returns Write. Other indexes throw ArgumentException, so
        /// SlotCount has to match these two cases.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            switch (index)
            {
                case 0: return slot.Fill(Read);
                case 1: return slot.Fill(Write);
                default: throw new ArgumentException("Index out of bounds");
            }
        }

        [ExcludeFromCodeCoverage]
        protected override int SlotCount => 2;

        /// <summary>
        /// Lazily built on first access and kept in the static field afterwards.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public static new Factory<SqlTransactionModeAccessReadWrite, Builder> Factory => factory ?? (factory = new NodeFactory());

        /// <summary>
        /// Takes no replacement members: the new node gets this node's Read and Write, and
        /// TrackCopy ties it to this node via the optional token source.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public SqlTransactionModeAccessReadWrite Copy(Zenletia.Common.Tools.ICopyTrackerTokenSource trackerTokenSource = null)
        {
            var node = SqlEmit.Instance.CreateTransactionModeAccessReadWrite(
                            Read,
                            Write);
            TrackCopy(node, trackerTokenSource);
            return node;
        }

        /// <summary>
        /// Sends both keywords through the replacer context before emitting, so either token can be
        /// substituted.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override Compound Replace(Zenletia.Common.Tools.ReplacerContext ctx)
        {
            return SqlEmit.Instance.CreateTransactionModeAccessReadWrite(
                            ctx.Apply(Read),
                            ctx.Apply(Write));
        }
        /// <summary>
        /// Gives the Factory base its error nodes and builders for this type.
        /// </summary>
        [ExcludeFromCodeCoverage]
        class NodeFactory : Factory<SqlTransactionModeAccessReadWrite, Builder>
        {
            protected override SqlTransactionModeAccessReadWrite CreateErrorNode(ref LocationInfo location) { return new SqlTransactionModeAccessReadWrite(ref location); }
            protected override SqlTransactionModeAccessReadWrite CreateErrorNode(Sequence<PlainAtom> text) { return new SqlTransactionModeAccessReadWrite(text); }
            public override Builder CreateBuilder(SqlTransactionModeAccessReadWrite node) {
                return new Builder(node);
            }
        }

        /// <summary>
        /// Made discoverable to the serialization layer through MEF export as an
        /// ISerializerDelegate.
        /// </summary>
        [ExcludeFromCodeCoverage]
        [System.ComponentModel.Composition.ExportAttribute(typeof(Zenletia.Common.Serialization.ISerializerDelegate))]
        internal class Serializer : CompoundSerializer<SqlTransactionModeAccessReadWrite>
        {
            public override long Key => uniqueKey;

            /// <summary>
            /// Read is written before Write; CreateObject depends on that order.
            /// </summary>
            protected override void WriteChildren(SqlTransactionModeAccessReadWrite node, Zenletia.Common.Serialization.SerializerContext ctx)
            {
                ctx.Write(node.Read);
                ctx.Write(node.Write);
            }

            /// <summary>
            /// Builds through the __filler overload, so the two keywords read back are not
            /// null-checked.
            /// </summary>
            protected override SqlTransactionModeAccessReadWrite CreateObject(Zenletia.Common.Serialization.SerializerContext ctx)
            {
                return new SqlTransactionModeAccessReadWrite(
                            (SqlKeyword) ctx.Read(),
                            (SqlKeyword) ctx.Read(),
                            __filler: 0);
            }
        }

        /// <summary>
        /// Offers no member properties; its output depends only on the origin node and the
        /// comments.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public new class Builder : CompoundBuilder<SqlTransactionModeAccessReadWrite>
        {
            public Builder(SqlTransactionModeAccessReadWrite origin = null) : base(origin)
            {
            }

            public override int TypeId => SqlConstants.TransactionModeAccessReadWrite;

            /// <summary>
            /// An origin produces its Copy with the tracker token. Without one, the emitter is
            /// called with the comments alone, and an ArgumentNullException from it is converted by
            /// GetMissingMemberException.
            /// </summary>
            protected override SqlTransactionModeAccessReadWrite BuildImpl()
            {
                if (Origin != null) {
                    return Origin.Copy(
                                CopyTrackerToken);
                }
                try {
                    return SqlEmit.Instance.TransactionModeAccessReadWrite(
                                Comments);
                } catch (ArgumentNullException e) {
                    throw GetMissingMemberException(e);
                }
            }
        }
    }
}
