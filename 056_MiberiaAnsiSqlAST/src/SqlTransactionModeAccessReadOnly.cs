/*
 * Represents the READ ONLY access mode as a node holding two keyword tokens, Read and Only. The
 * validating constructors reject null keywords before anything is stored, and GetSlot exposes the
 * keywords as slots 0 and 1. Copy and Replace build new nodes through SqlEmit. The serializer
 * writes the keywords in slot order and rebuilds the node through the unvalidated constructor. Its
 * Builder has no editable members: it either copies the origin node or asks the emitter for a
 * fresh one.
 */
using System;
using System.Diagnostics.CodeAnalysis;

using Zenletia.Common.AST;

namespace Miberia.AnsiSql.AST
{
    public class SqlTransactionModeAccessReadOnly : SqlTransactionModeAccess
    {
        /// <summary>
        /// Both keywords are set once in a constructor. Slot and serialization order is Read, then
        /// Only.
        /// </summary>
        public readonly SqlKeyword Read;
        public readonly SqlKeyword Only;
        public new const string NodeName = "TransactionModeAccessReadOnly";

        private static NodeFactory factory;
        /// <summary>
        /// Returned as this type's Serializer Key.
        /// </summary>
        private const long uniqueKey = 639276723486037018L;

        #region Constructors

        /// <summary>
        /// MemberValidation runs in the chained call's argument list, so a null keyword throws
        /// before the base constructor or any field assignment runs.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal SqlTransactionModeAccessReadOnly(SqlKeyword read, SqlKeyword only)
            : this(MemberValidation(read, only) ? read : null, only, 0)
        {
        }

        /// <summary>
        /// Reports only the first null keyword, checking Read before Only. For example, if both are
        /// null, the exception names Read.
        /// </summary>
        [ExcludeFromCodeCoverage]
        private static bool MemberValidation(SqlKeyword read, SqlKeyword only)
        {
            var aNullArgument = read == null ? "Read" : only == null ? "Only" : null;
            if (aNullArgument != null) 
                throw new ArgumentNullException(aNullArgument, "SqlTransactionModeAccessReadOnly must not contain null members.");
            return true;
        }

        /// <summary>
        /// The __filler argument only separates this unvalidated overload from the validating one.
        /// The serializer calls it.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected SqlTransactionModeAccessReadOnly(SqlKeyword read, SqlKeyword only, int __filler)
        : base(0)
        {
            Read = read;
            Only = only;
        }

        /// <summary>
        /// Validates the keywords, then delegates to the location overload, which passes isError as
        /// false.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal SqlTransactionModeAccessReadOnly(SqlKeyword read, SqlKeyword only, ref LocationInfo locationInfo)
            : this(ref locationInfo, MemberValidation(read, only) ? read : null, only)
        {
        }

        [ExcludeFromCodeCoverage]
        protected SqlTransactionModeAccessReadOnly(ref LocationInfo locationInfo, SqlKeyword read, SqlKeyword only): base(ref locationInfo, false)
        {
            Read = read;
            Only = only;
        }

        [ExcludeFromCodeCoverage]
        protected SqlTransactionModeAccessReadOnly(ref LocationInfo locationInfo, bool isError)
            : base(ref locationInfo, isError)
        {
        }

        /// <summary>
        /// Error-node constructors used by NodeFactory. Read and Only are left unassigned.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal SqlTransactionModeAccessReadOnly(Sequence<PlainAtom> text): base(text) { }
        [ExcludeFromCodeCoverage]
        protected internal SqlTransactionModeAccessReadOnly(ref LocationInfo locationInfo): base(ref locationInfo, true) { }
        [ExcludeFromCodeCoverage]
        protected SqlTransactionModeAccessReadOnly(PlainAtom node): base(node) { }
        #endregion

        [ExcludeFromCodeCoverage]
        protected override int AstType => SqlConstants.TransactionModeAccessReadOnly;

        /// <summary>
        /// Index 0 is Read and 1 is Only; any other index throws ArgumentException. SlotCount must
        /// equal this number of cases.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            switch (index)
            {
                case 0: return slot.Fill(Read);
                case 1: return slot.Fill(Only);
                default: throw new ArgumentException("Index out of bounds");
            }
        }

        [ExcludeFromCodeCoverage]
        protected override int SlotCount => 2;

        /// <summary>
        /// Created on the first read and cached in the static field.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public static new Factory<SqlTransactionModeAccessReadOnly, Builder> Factory => factory ?? (factory = new NodeFactory());

        /// <summary>
        /// No member can be swapped: the emitter receives this node's own Read and Only, and
        /// TrackCopy links the new node to this one through the token source.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public SqlTransactionModeAccessReadOnly Copy(Zenletia.Common.Tools.ICopyTrackerTokenSource trackerTokenSource = null)
        {
            var node = SqlEmit.Instance.CreateTransactionModeAccessReadOnly(
                            Read,
                            Only);
            TrackCopy(node, trackerTokenSource);
            return node;
        }

        /// <summary>
        /// Passes each keyword through the replacer context, so a replacement can change either
        /// token.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override Compound Replace(Zenletia.Common.Tools.ReplacerContext ctx)
        {
            return SqlEmit.Instance.CreateTransactionModeAccessReadOnly(
                            ctx.Apply(Read),
                            ctx.Apply(Only));
        }
        /// <summary>
        /// Supplies error nodes and builders for this type to the shared Factory base.
        /// </summary>
        [ExcludeFromCodeCoverage]
        class NodeFactory : Factory<SqlTransactionModeAccessReadOnly, Builder>
        {
            protected override SqlTransactionModeAccessReadOnly CreateErrorNode(ref LocationInfo location) { return new SqlTransactionModeAccessReadOnly(ref location); }
            protected override SqlTransactionModeAccessReadOnly CreateErrorNode(Sequence<PlainAtom> text) { return new SqlTransactionModeAccessReadOnly(text); }
            public override Builder CreateBuilder(SqlTransactionModeAccessReadOnly node) {
                return new Builder(node);
            }
        }

        /// <summary>
        /// Exported through MEF as an ISerializerDelegate.
        /// </summary>
        [ExcludeFromCodeCoverage]
        [System.ComponentModel.Composition.ExportAttribute(typeof(Zenletia.Common.Serialization.ISerializerDelegate))]
        internal class Serializer : CompoundSerializer<SqlTransactionModeAccessReadOnly>
        {
            public override long Key => uniqueKey;

            /// <summary>
            /// Must stay in the order CreateObject reads back: Read, then Only.
            /// </summary>
            protected override void WriteChildren(SqlTransactionModeAccessReadOnly node, Zenletia.Common.Serialization.SerializerContext ctx)
            {
                ctx.Write(node.Read);
                ctx.Write(node.Only);
            }

            /// <summary>
            /// Uses the __filler overload, so deserialized keywords are not checked for null.
            /// </summary>
            protected override SqlTransactionModeAccessReadOnly CreateObject(Zenletia.Common.Serialization.SerializerContext ctx)
            {
                return new SqlTransactionModeAccessReadOnly(
                            (SqlKeyword) ctx.Read(),
                            (SqlKeyword) ctx.Read(),
                            __filler: 0);
            }
        }

        /// <summary>
        /// Has no member accessors, so only the origin node and the comments affect what BuildImpl
        /// returns.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public new class Builder : CompoundBuilder<SqlTransactionModeAccessReadOnly>
        {
            public Builder(SqlTransactionModeAccessReadOnly origin = null) : base(origin)
            {
            }

            public override int TypeId => SqlConstants.TransactionModeAccessReadOnly;

            /// <summary>
            /// With an origin, returns that node's Copy carrying the tracker token. Otherwise the
            /// emitter gets only the comments and no keywords, and any ArgumentNullException it
            /// throws is rethrown as GetMissingMemberException's result.
            /// </summary>
            protected override SqlTransactionModeAccessReadOnly BuildImpl()
            {
                if (Origin != null) {
                    return Origin.Copy(
                                CopyTrackerToken);
                }
                try {
                    return SqlEmit.Instance.TransactionModeAccessReadOnly(
                                Comments);
                } catch (ArgumentNullException e) {
                    throw GetMissingMemberException(e);
                }
            }
        }
    }
}
