/*
 * Core node implementation for the bitmap join index clause. It provides constructors that
 * validate and store the nine children, slot access for generic tree walks, copying, replacement
 * and the language-services hookup. The internal constructors run MemberValidation and then chain
 * to protected constructors that only assign fields. The protected ones, together with the error
 * and text variants, serve partial nodes, the factory and the serializer. Copy and Replace both
 * rebuild through OraEmit.Instance.CreateBitmapJoinIndexClause, passing the children in the same
 * order that GetSlot exposes them.
 */
using System;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;
using System.Linq;
using Zenletia.Common;
using Zenletia.Common.AST;
using Zenletia.Common.Tools;

namespace Miberia.Ora.Sql.Ast
{
    using Miberia.AnsiSql.AST;

    public partial class OraBitmapJoinIndexClause : SqlIndexDefinition, IIndexOverTable
	{
        /// <summary>
        /// Holds the token taken from OraLanguageServices by the static constructor; every
        /// constructor touches it, tying node creation to that initialization.
        /// </summary>
        private static readonly Nil InitToken;

        /// <summary>
        /// Returned as Serializer.Key to identify this node type in serialized data; data written
        /// with one value will not map back to this class under another.
        /// </summary>
        private const long uniqueKey = 639276723779870365L;

        /// <summary>
        /// The full constructor requires all members to be non-null.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal OraBitmapJoinIndexClause(SqlName tableName, SqlPunctuator lpar, Sequence<OraNameOrAliasWithIndexExpr, SqlComma> bitmapJoinIndexClauseSeq, SqlPunctuator rpar, SqlKeyword from, Sequence<OraNameWithAlias, SqlComma> nameWithAliaSequence, SqlWhereClause whereCondition, Option<OraLocalPartitionedIndex> localPartitionedIndex, Sequence<SqlClause> indexAttributes)
            : this(MemberValidation(tableName, lpar, bitmapJoinIndexClauseSeq, rpar, from, nameWithAliaSequence, whereCondition, indexAttributes) ? tableName : null, lpar, bitmapJoinIndexClauseSeq, rpar, from, nameWithAliaSequence, whereCondition, localPartitionedIndex, indexAttributes, 0)
        {
        }

        /// <summary>
        /// Checks required members in declaration order and reports only the first null one. For
        /// example, with Lpar and From both null, the exception names Lpar. LocalPartitionedIndex
        /// is not checked because it is an Option. Returning true lets the call sit inside the
        /// constructor initializer's conditional, so validation throws before any field is
        /// assigned.
        /// </summary>
        [ExcludeFromCodeCoverage]
        private static bool MemberValidation(SqlName tableName, SqlPunctuator lpar, Sequence<OraNameOrAliasWithIndexExpr, SqlComma> bitmapJoinIndexClauseSeq, SqlPunctuator rpar, SqlKeyword from, Sequence<OraNameWithAlias, SqlComma> nameWithAliaSequence, SqlWhereClause whereCondition, Sequence<SqlClause> indexAttributes) {
            var name =
                tableName == null ? "TableName" :
                lpar == null ? "Lpar" :
                bitmapJoinIndexClauseSeq == null ? "BitmapJoinIndexClauseSeq" :
                rpar == null ? "Rpar" :
                from == null ? "From" :
                nameWithAliaSequence == null ? "NameWithAliaSequence" :
                whereCondition == null ? "WhereCondition" :
                indexAttributes == null ? "IndexAttributes" :
                null;
            if (name != null) throw new ArgumentNullException(name, "OraBitmapJoinIndexClause must not contain null members.");
            return true;
        }

        /// <remarks>
        /// Required default helper constructor for partial nodes. Do not use!
        /// </remarks>
        [ExcludeFromCodeCoverage]
        protected OraBitmapJoinIndexClause(SqlName tableName, SqlPunctuator lpar, Sequence<OraNameOrAliasWithIndexExpr, SqlComma> bitmapJoinIndexClauseSeq, SqlPunctuator rpar, SqlKeyword from, Sequence<OraNameWithAlias, SqlComma> nameWithAliaSequence, SqlWhereClause whereCondition, Option<OraLocalPartitionedIndex> localPartitionedIndex, Sequence<SqlClause> indexAttributes, int __filler) : base(0) {
            // Nothing is validated here; callers such as the internal constructor and the
            // serializer supply the values. The __filler int only keeps this signature distinct
            // from the internal one with the same members.
            _ = InitToken;
            TableName = tableName;
            Lpar = lpar;
            BitmapJoinIndexClauseSeq = bitmapJoinIndexClauseSeq;
            Rpar = rpar;
            From = from;
            NameWithAliaSequence = nameWithAliaSequence;
            WhereCondition = whereCondition;
            LocalPartitionedIndex = localPartitionedIndex;
            IndexAttributes = indexAttributes;
        }

        /// <summary>
        /// Constructor that will calculate the error condition automatically.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal OraBitmapJoinIndexClause(SqlName tableName, SqlPunctuator lpar, Sequence<OraNameOrAliasWithIndexExpr, SqlComma> bitmapJoinIndexClauseSeq, SqlPunctuator rpar, SqlKeyword from, Sequence<OraNameWithAlias, SqlComma> nameWithAliaSequence, SqlWhereClause whereCondition, Option<OraLocalPartitionedIndex> localPartitionedIndex, Sequence<SqlClause> indexAttributes, ref LocationInfo locationInfo)
            : this(
                ref locationInfo,
                MemberValidation(tableName, lpar, bitmapJoinIndexClauseSeq, rpar, from, nameWithAliaSequence, whereCondition, indexAttributes) ? tableName : null, lpar, bitmapJoinIndexClauseSeq, rpar, from, nameWithAliaSequence, whereCondition, localPartitionedIndex, indexAttributes)
        {
        }

        /// <remarks>
        /// This constructor can be used by implementations for creating the optimized full constructor. It should not be used directly in any other place. Use AST.Factory or the full constructor instead.
        /// </remarks>
        [ExcludeFromCodeCoverage]
        protected OraBitmapJoinIndexClause(ref LocationInfo locationInfo, SqlName tableName, SqlPunctuator lpar, Sequence<OraNameOrAliasWithIndexExpr, SqlComma> bitmapJoinIndexClauseSeq, SqlPunctuator rpar, SqlKeyword from, Sequence<OraNameWithAlias, SqlComma> nameWithAliaSequence, SqlWhereClause whereCondition, Option<OraLocalPartitionedIndex> localPartitionedIndex, Sequence<SqlClause> indexAttributes)
            : base(ref locationInfo, false)
        {
            // Same assignments as the filler constructor, but the base receives locationInfo and
            // false for isError.
            _ = InitToken;
            TableName = tableName;
            Lpar = lpar;
            BitmapJoinIndexClauseSeq = bitmapJoinIndexClauseSeq;
            Rpar = rpar;
            From = from;
            NameWithAliaSequence = nameWithAliaSequence;
            WhereCondition = whereCondition;
            LocalPartitionedIndex = localPartitionedIndex;
            IndexAttributes = indexAttributes;
        }

        /// <remarks>
        /// Required by compound partial nodes.
        /// </remarks>
        [ExcludeFromCodeCoverage]
        protected OraBitmapJoinIndexClause(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError) { _ = InitToken; }
        /// <remarks>
        /// Error constructor from text. This is required by partial nodes.
        /// </remarks>
        [ExcludeFromCodeCoverage]
        protected internal OraBitmapJoinIndexClause(Sequence<PlainAtom> text) : base(text) { _ = InitToken; }
        /// <remarks>
        /// Error constructor from text. This is required by partial nodes.
        /// </remarks>
        [ExcludeFromCodeCoverage]
        protected internal OraBitmapJoinIndexClause(ref LocationInfo locationInfo) : base(ref locationInfo, true) { _ = InitToken; }
        /// <summary>
        /// Required by post-creation node changes.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected OraBitmapJoinIndexClause(PlainAtom node) : base(node) { _ = InitToken; }

        [ExcludeFromCodeCoverage]
        protected override int AstType => OraConstants.BitmapJoinIndexClause;

        /// <summary>
        /// Maps slot indexes 0 to 8 onto the children in source order. Sequence and option members
        /// fill the slot themselves, while single nodes go through slot.Fill. Any other index
        /// throws, so the cases must stay in step with SlotCount.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot) {
            switch (index) {
                case 0: return slot.Fill(TableName);
                case 1: return slot.Fill(Lpar);
                case 2: return BitmapJoinIndexClauseSeq.Fill(ref slot);
                case 3: return slot.Fill(Rpar);
                case 4: return slot.Fill(From);
                case 5: return NameWithAliaSequence.Fill(ref slot);
                case 6: return slot.Fill(WhereCondition);
                case 7: return LocalPartitionedIndex.Fill(ref slot);
                case 8: return IndexAttributes.Fill(ref slot);
                default: throw new ArgumentException("Index out of bounds");
            }
        }

        /// <summary>
        /// Must equal the number of cases in GetSlot.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override int SlotCount => 9;

        /// <summary>
        /// Created on first access to Factory and reused afterwards.
        /// </summary>
        private static NodeFactory factory;
        [ExcludeFromCodeCoverage]
        public static Factory<OraBitmapJoinIndexClause, Builder> Factory => factory ?? (factory = new NodeFactory());

        /// <summary>
        /// Every null argument keeps this node's current value, so Copy can replace members but
        /// cannot clear them. For example, Copy(whereCondition: w) gives a node equal to this one
        /// except for its where clause. Lpar, Rpar and From are always reused. The index parameter
        /// is a nullable Option: null means keep, while any supplied Option replaces the current
        /// one.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public OraBitmapJoinIndexClause Copy(SqlName tableName = null, Sequence<OraNameOrAliasWithIndexExpr, SqlComma> bitmapJoinIndexClauseSeq = null, Sequence<OraNameWithAlias, SqlComma> nameWithAliaSequence = null, SqlWhereClause whereCondition = null, Option<OraLocalPartitionedIndex>? localPartitionedIndex = null, Sequence<SqlClause> indexAttributes = null, ICopyTrackerTokenSource trackerTokenSource = null)
        {
            var ret = OraEmit.Instance.CreateBitmapJoinIndexClause(tableName ?? TableName, Lpar, bitmapJoinIndexClauseSeq ?? BitmapJoinIndexClauseSeq, Rpar, From, nameWithAliaSequence ?? NameWithAliaSequence, whereCondition ?? WhereCondition, localPartitionedIndex ?? LocalPartitionedIndex, indexAttributes ?? IndexAttributes);
            // Records the new node as a copy of this one against the given tracker token source,
            // which defaults to null.
            TrackCopy(ret, trackerTokenSource);
            return ret;
        }

        [ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx)
        {
            // Passes every child, in slot order, through the replacer context, including the
            // punctuation and keyword tokens that Copy keeps fixed.
            return OraEmit.Instance.CreateBitmapJoinIndexClause(
                ctx.Apply(TableName),
                ctx.Apply(Lpar),
                ctx.Apply(BitmapJoinIndexClauseSeq),
                ctx.Apply(Rpar),
                ctx.Apply(From),
                ctx.Apply(NameWithAliaSequence),
                ctx.Apply(WhereCondition),
                ctx.Apply(LocalPartitionedIndex),
                ctx.Apply(IndexAttributes)
            );
        }

        [ExcludeFromCodeCoverage]
        public override LanguageServices Services => OraLanguageServices.Instance;

        /// <summary>
        /// Runs before the first instance is created and copies the token from OraLanguageServices.
        /// </summary>
        static OraBitmapJoinIndexClause() {
            InitToken = OraLanguageServices.InitToken;
        }
    }
}
