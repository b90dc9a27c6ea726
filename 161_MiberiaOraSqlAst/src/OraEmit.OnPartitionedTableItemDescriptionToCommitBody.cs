/*
 * Builds Oracle SQL syntax-tree nodes for partitioned-index descriptions, policy and tiering
 * clauses, table index clauses, aliases, collation, column compression and COMMIT statements. Each
 * public factory takes loose, mostly optional arguments. It creates the fixed keyword and
 * punctuator tokens the node needs, turns null sequences into empty ones and wraps optional
 * children with Option.New. It then hands the normalised parts to the matching internal Create
 * method on OraEmit.Instance, whatever instance it was called on. The Create methods only call the
 * node constructor, and every token made within one public call gets the same comments value.
 */
using Zenletia.Common.AST;
using Miberia.AnsiSql.AST;
using System.Diagnostics.CodeAnalysis;

namespace Miberia.Ora.Sql.Ast
{
    public partial class OraEmit : Emit
    {
    
        #region Factory Methods
        
        /// <summary>
        /// Null sequences become the shared empty sequence and the two single children go through
        /// Option.New. A call with no arguments therefore reaches
        /// CreateOnPartitionedTableItemDescription with two empty sequences. The leading and
        /// trailing sequences share an element type, so they are told apart only by their position
        /// either side of usableOrUnsable in the argument order.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public OraOnPartitionedTableItemDescription OnPartitionedTableItemDescription(Sequence<OraSegmentAttrOrIndexCompression> segmentAttrOrIndexCompressionSequence = null, OraUsableUnusableKeyword usableOrUnsable = null, Sequence<OraSegmentAttrOrIndexCompression> trailingSegmentAttrOrIndexCompressionSequence = null, OraIndexSubpartitionClause indexSubpartitionClause = null)
        {
            return OraEmit.Instance.CreateOnPartitionedTableItemDescription(segmentAttrOrIndexCompressionSequence == null ? Sequence<OraSegmentAttrOrIndexCompression>.Empty : segmentAttrOrIndexCompressionSequence, Option.New<OraUsableUnusableKeyword>(usableOrUnsable), trailingSegmentAttrOrIndexCompressionSequence == null ? Sequence<OraSegmentAttrOrIndexCompression>.Empty : trailingSegmentAttrOrIndexCompressionSequence, Option.New<OraIndexSubpartitionClause>(indexSubpartitionClause));
        }
        
        /// <summary>
        /// Like every method here, this carries ExcludeFromCodeCoverage, so coverage tools leave it
        /// out. It picks one of two constructor overloads depending on whether the description has
        /// any content at all.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal OraOnPartitionedTableItemDescription CreateOnPartitionedTableItemDescription(Sequence<OraSegmentAttrOrIndexCompression> segmentAttrOrIndexCompressionSequence, Option<OraUsableUnusableKeyword> usableOrUnsable, Sequence<OraSegmentAttrOrIndexCompression> trailingSegmentAttrOrIndexCompressionSequence, Option<OraIndexSubpartitionClause> indexSubpartitionClause)
        {
	        // All four parts must be absent to take this branch: both sequences empty and neither
	        // option holding a value. A single present part, for example only a usable/unusable
	        // keyword, sends the call to the plain constructor below instead.
	        if (segmentAttrOrIndexCompressionSequence.IsEmpty && !usableOrUnsable.HasValue && trailingSegmentAttrOrIndexCompressionSequence.IsEmpty && !indexSubpartitionClause.HasValue)
	        {
				// An all-empty description is given a default LocationInfo, passed by ref to the
				// constructor overload that accepts an explicit location.
				LocationInfo location = default(LocationInfo);
				return new OraOnPartitionedTableItemDescription(segmentAttrOrIndexCompressionSequence, usableOrUnsable, trailingSegmentAttrOrIndexCompressionSequence, indexSubpartitionClause, ref location);
	        }
	        // With at least one child present, the overload without a location argument is used.
	        return new OraOnPartitionedTableItemDescription(segmentAttrOrIndexCompressionSequence, usableOrUnsable, trailingSegmentAttrOrIndexCompressionSequence, indexSubpartitionClause);
        }
        
        /// <summary>
        /// Builds a PARTITION item, taking the keyword from the ANSI set so it is the SqlKeyword
        /// that CreateOnPartitionedTablePartitionItem expects. The name is optional. A missing
        /// description is replaced by one built from four nulls, which the description factory
        /// turns into empty sequences and wrapped options, so the item always holds a description
        /// object.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public OraOnPartitionedTablePartitionItem OnPartitionedTablePartitionItem(SqlName ident = null, OraOnPartitionedTableItemDescription partitionDescription = null, Comments comments = default(Comments))
        {
            return OraEmit.Instance.CreateOnPartitionedTablePartitionItem(SqlEmit.Instance.Keyword(Miberia.AnsiSql.AST.Keyword.Partition, comments), Option.New<SqlName>(ident), partitionDescription ?? OraEmit.Instance.OnPartitionedTableItemDescription(default(Sequence<OraSegmentAttrOrIndexCompression>), default(OraUsableUnusableKeyword), default(Sequence<OraSegmentAttrOrIndexCompression>), default(OraIndexSubpartitionClause)));
        }
        
        /// <summary>
        /// Receives the keyword token already built, so a caller here supplies its own PARTITION
        /// token and wrapped name.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal OraOnPartitionedTablePartitionItem CreateOnPartitionedTablePartitionItem(SqlKeyword partition, Option<SqlName> ident, OraOnPartitionedTableItemDescription partitionDescription)
        {
            return new OraOnPartitionedTablePartitionItem(partition, ident, partitionDescription);
        }
        
        /// <summary>
        /// Always emits both LPAR and RPAR, even for an empty item list, so a call with no
        /// arguments yields an empty pair of parentheses. The same comments value is attached to
        /// both punctuators, and a null list becomes the empty comma-separated sequence.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public OraOnPartitionedTableSequence OnPartitionedTableSequence(Sequence<OraOnPartitionedTableItem, SqlComma> items = null, Comments comments = default(Comments))
        {
            return OraEmit.Instance.CreateOnPartitionedTableSequence(SqlEmit.Instance.Punctuator(AnsiSql.AST.Punctuator.Lpar, comments), items == null ? Sequence<OraOnPartitionedTableItem, SqlComma>.Empty : items, SqlEmit.Instance.Punctuator(AnsiSql.AST.Punctuator.Rpar, comments));
        }
        
        [ExcludeFromCodeCoverage]
        internal OraOnPartitionedTableSequence CreateOnPartitionedTableSequence(SqlPunctuator lpar, Sequence<OraOnPartitionedTableItem, SqlComma> items, SqlPunctuator rpar)
        {
            return new OraOnPartitionedTableSequence(lpar, items, rpar);
        }
        
        /// <summary>
        /// Mirrors the partition item but takes SUBPARTITION from the Oracle keyword set, giving
        /// the OraKeyword that CreateOnPartitionedTableSubpartitionItem requires. The same fallback
        /// to an all-null description applies when partitionDescription is omitted.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public OraOnPartitionedTableSubpartitionItem OnPartitionedTableSubpartitionItem(SqlName ident = null, OraOnPartitionedTableItemDescription partitionDescription = null, Comments comments = default(Comments))
        {
            return OraEmit.Instance.CreateOnPartitionedTableSubpartitionItem(OraEmit.Instance.Keyword(Miberia.Ora.Sql.Ast.Keyword.Subpartition, comments), Option.New<SqlName>(ident), partitionDescription ?? OraEmit.Instance.OnPartitionedTableItemDescription(default(Sequence<OraSegmentAttrOrIndexCompression>), default(OraUsableUnusableKeyword), default(Sequence<OraSegmentAttrOrIndexCompression>), default(OraIndexSubpartitionClause)));
        }
        
        [ExcludeFromCodeCoverage]
        internal OraOnPartitionedTableSubpartitionItem CreateOnPartitionedTableSubpartitionItem(OraKeyword subpartition, Option<SqlName> ident, OraOnPartitionedTableItemDescription partitionDescription)
        {
            return new OraOnPartitionedTableSubpartitionItem(subpartition, ident, partitionDescription);
        }
        
        /// <summary>
        /// Emits the tokens LPAR, ON, the given function name and RPAR, in that order. The name is
        /// required and not wrapped in Option, and one comments value is attached to all three
        /// generated tokens.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public OraOnPlSqlFunctionName OnPlSqlFunctionName(SqlName plSqlFunctionName, Comments comments = default(Comments))
        {
            return OraEmit.Instance.CreateOnPlSqlFunctionName(SqlEmit.Instance.Punctuator(AnsiSql.AST.Punctuator.Lpar, comments), SqlEmit.Instance.Keyword(Miberia.AnsiSql.AST.Keyword.On, comments), plSqlFunctionName, SqlEmit.Instance.Punctuator(AnsiSql.AST.Punctuator.Rpar, comments));
        }
        
        [ExcludeFromCodeCoverage]
        internal OraOnPlSqlFunctionName CreateOnPlSqlFunctionName(SqlPunctuator lpar, SqlKeyword on, SqlName plSqlFunctionName, SqlPunctuator rpar)
        {
            return new OraOnPlSqlFunctionName(lpar, on, plSqlFunctionName, rpar);
        }
        
        /// <summary>
        /// Wraps a single partition sequence. When none is given, it builds an empty parenthesised
        /// one through OnPartitionedTableSequence, so the node always holds a list, at minimum
        /// "()".
        /// </summary>
        [ExcludeFromCodeCoverage]
        public OraOnRangeOrListPartitionedTable OnRangeOrListPartitionedTable(OraOnPartitionedTableSequence listOrRangePartitionSequence = null)
        {
            return OraEmit.Instance.CreateOnRangeOrListPartitionedTable(listOrRangePartitionSequence ?? OraEmit.Instance.OnPartitionedTableSequence(default(Sequence<OraOnPartitionedTableItem, SqlComma>),default(Comments)));
        }
        
        [ExcludeFromCodeCoverage]
        internal OraOnRangeOrListPartitionedTable CreateOnRangeOrListPartitionedTable(OraOnPartitionedTableSequence listOrRangePartitionSequence)
        {
            return new OraOnRangeOrListPartitionedTable(listOrRangePartitionSequence);
        }
        
        /// <summary>
        /// Pairs the Oracle OPTIMIZE keyword with a required condition clause; only the keyword
        /// receives the comments.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public OraOptimizeClause OptimizeClause(OraConditionClause conditionClause, Comments comments = default(Comments))
        {
            return OraEmit.Instance.CreateOptimizeClause(OraEmit.Instance.Keyword(Miberia.Ora.Sql.Ast.Keyword.Optimize, comments), conditionClause);
        }
        
        [ExcludeFromCodeCoverage]
        internal OraOptimizeClause CreateOptimizeClause(OraKeyword optimize, OraConditionClause conditionClause)
        {
            return new OraOptimizeClause(optimize, conditionClause);
        }
        
        /// <summary>
        /// Holds exactly one of an optimize clause, a tiering clause or a bare condition clause.
        /// The Choice is passed through untouched, and no tokens are added, so this factory takes
        /// no comments argument.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public OraPolicyClause PolicyClause(Choice<OraOptimizeClause, OraTieringClause, OraConditionClause> policyClauseChoice)
        {
            return OraEmit.Instance.CreatePolicyClause(policyClauseChoice);
        }
        
        [ExcludeFromCodeCoverage]
        internal OraPolicyClause CreatePolicyClause(Choice<OraOptimizeClause, OraTieringClause, OraConditionClause> policyClauseChoice)
        {
            return new OraPolicyClause(policyClauseChoice);
        }
        
        /// <summary>
        /// Passes through the choice between a segment attributes clause and an index compression.
        /// Nodes of this type are the elements of both sequences in
        /// OnPartitionedTableItemDescription.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public OraSegmentAttrOrIndexCompression SegmentAttrOrIndexCompression(Choice<OraSegmentAttributesClause, OraIndexCompression> segmentAttrOrIndexCompression)
        {
            return OraEmit.Instance.CreateSegmentAttrOrIndexCompression(segmentAttrOrIndexCompression);
        }
        
        [ExcludeFromCodeCoverage]
        internal OraSegmentAttrOrIndexCompression CreateSegmentAttrOrIndexCompression(Choice<OraSegmentAttributesClause, OraIndexCompression> segmentAttrOrIndexCompression)
        {
            return new OraSegmentAttrOrIndexCompression(segmentAttrOrIndexCompression);
        }
        
        /// <summary>
        /// Builds a table name, optional alias, optional parentheses around the index element list
        /// and optional index properties. The lpar and rpar flags are decided separately: null
        /// falls back to tableIndexClauseLparDefaultValue or tableIndexClauseRparDefaultValue, true
        /// emits the punctuator and false leaves the Option empty. For example, lpar true with rpar
        /// left null emits "(" and lets the rpar default field decide ")".
        /// </summary>
        [ExcludeFromCodeCoverage]
        public OraTableIndexClause TableIndexClause(SqlName tableName, SqlAsCorrelationName alias = null, bool? lpar = default(bool?), Sequence<SqlIndexElement, SqlComma> elementList = null, bool? rpar = default(bool?), OraIndexProperties properties = null, Comments comments = default(Comments))
        {
            return OraEmit.Instance.CreateTableIndexClause(tableName, Option.New<SqlAsCorrelationName>(alias), (!lpar.HasValue ? tableIndexClauseLparDefaultValue : lpar.Value) ? (Option<SqlPunctuator>)SqlEmit.Instance.Punctuator(AnsiSql.AST.Punctuator.Lpar, comments) : Option<SqlPunctuator>.Empty, elementList == null ? Sequence<SqlIndexElement, SqlComma>.Empty : elementList, (!rpar.HasValue ? tableIndexClauseRparDefaultValue : rpar.Value) ? (Option<SqlPunctuator>)SqlEmit.Instance.Punctuator(AnsiSql.AST.Punctuator.Rpar, comments) : Option<SqlPunctuator>.Empty, Option.New<OraIndexProperties>(properties));
        }
        
        /// <summary>
        /// Takes the parentheses as independent options, so any pairing of present and absent
        /// punctuators reaches the constructor as given.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal OraTableIndexClause CreateTableIndexClause(SqlName tableName, Option<SqlAsCorrelationName> alias, Option<SqlPunctuator> lpar, Sequence<SqlIndexElement, SqlComma> elementList, Option<SqlPunctuator> rpar, Option<OraIndexProperties> properties)
        {
            return new OraTableIndexClause(tableName, alias, lpar, elementList, rpar, properties);
        }
        
        /// <summary>
        /// Takes nothing but comments, because the node is the fixed token run SEGMENT TIER TO
        /// LOW_COST_TBS. TO comes from the ANSI keyword set and the other three from the Oracle
        /// set, matching the parameter types of CreateTieringClause.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public OraTieringClause TieringClause(Comments comments = default(Comments))
        {
            return OraEmit.Instance.CreateTieringClause(OraEmit.Instance.Keyword(Miberia.Ora.Sql.Ast.Keyword.Segment, comments), OraEmit.Instance.Keyword(Miberia.Ora.Sql.Ast.Keyword.Tier, comments), SqlEmit.Instance.Keyword(Miberia.AnsiSql.AST.Keyword.To, comments), OraEmit.Instance.Keyword(Miberia.Ora.Sql.Ast.Keyword.Low_Cost_Tbs, comments));
        }
        
        [ExcludeFromCodeCoverage]
        internal OraTieringClause CreateTieringClause(OraKeyword segment, OraKeyword tier, SqlKeyword to, OraKeyword low_Cost_Tbs)
        {
            return new OraTieringClause(segment, tier, to, low_Cost_Tbs);
        }
        
        /// <summary>
        /// Orders its children as AFTER, timeInterval, keyw, OF, optional NO, keyw2. A null no flag
        /// uses trackingStatisticsClauseNoDefaultValue. True inserts NO between OF and keyw2, and
        /// false omits it.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public OraTrackingStatisticsClause TrackingStatisticsClause(SqlLiteral timeInterval, OraDaysMonthsYearsKeyword keyw, OraAccessCreationModificationKeyword keyw2, bool? no = default(bool?), Comments comments = default(Comments))
        {
            return OraEmit.Instance.CreateTrackingStatisticsClause(SqlEmit.Instance.Keyword(Miberia.AnsiSql.AST.Keyword.After, comments), timeInterval, keyw, SqlEmit.Instance.Keyword(Miberia.AnsiSql.AST.Keyword.Of, comments), (!no.HasValue ? trackingStatisticsClauseNoDefaultValue : no.Value) ? (Option<SqlKeyword>)SqlEmit.Instance.Keyword(Miberia.AnsiSql.AST.Keyword.No, comments) : Option<SqlKeyword>.Empty, keyw2);
        }
        
        [ExcludeFromCodeCoverage]
        internal OraTrackingStatisticsClause CreateTrackingStatisticsClause(SqlKeyword after, SqlLiteral timeInterval, OraDaysMonthsYearsKeyword keyw, SqlKeyword of, Option<SqlKeyword> no, OraAccessCreationModificationKeyword keyw2)
        {
            return new OraTrackingStatisticsClause(after, timeInterval, keyw, of, no, keyw2);
        }
        
        /// <summary>
        /// Passes the keyword through as the option's only child, adding no tokens.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public OraUsableUnusableOption UsableUnusableOption(OraUsableUnusableKeyword keyword)
        {
            return OraEmit.Instance.CreateUsableUnusableOption(keyword);
        }
        
        [ExcludeFromCodeCoverage]
        internal OraUsableUnusableOption CreateUsableUnusableOption(OraUsableUnusableKeyword keyword)
        {
            return new OraUsableUnusableOption(keyword);
        }
        
        /// <summary>
        /// Places the ANSI VALUES keyword before a single required expression.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public OraMergeInsertRecordBody MergeInsertRecordBody(SqlExpr expr, Comments comments = default(Comments))
        {
            return OraEmit.Instance.CreateMergeInsertRecordBody(SqlEmit.Instance.Keyword(Miberia.AnsiSql.AST.Keyword.Values, comments), expr);
        }
        
        [ExcludeFromCodeCoverage]
        internal OraMergeInsertRecordBody CreateMergeInsertRecordBody(SqlKeyword values, SqlExpr expr)
        {
            return new OraMergeInsertRecordBody(values, expr);
        }
        
        /// <summary>
        /// Places a generated punctuator token, carrying the comments, between two required names
        /// that pass through unchanged.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public OraAtDbLinkName AtDbLinkName(SqlName left, SqlName right, Comments comments = default(Comments))
        {
            return OraEmit.Instance.CreateAtDbLinkName(left, SqlEmit.Instance.Punctuator(AnsiSql.AST.Punctuator.Comma, comments), right);
        }
        
        [ExcludeFromCodeCoverage]
        internal OraAtDbLinkName CreateAtDbLinkName(SqlName left, SqlPunctuator at, SqlName right)
        {
            return new OraAtDbLinkName(left, at, right);
        }
        
        /// <summary>
        /// Builds AGGREGATE from the Oracle set and USING from the ANSI set, followed by the
        /// required implementation type name.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public OraAggregateClause AggregateClause(SqlName implementationType, Comments comments = default(Comments))
        {
            return OraEmit.Instance.CreateAggregateClause(OraEmit.Instance.Keyword(Miberia.Ora.Sql.Ast.Keyword.Aggregate, comments), SqlEmit.Instance.Keyword(Miberia.AnsiSql.AST.Keyword.Using, comments), implementationType);
        }
        
        [ExcludeFromCodeCoverage]
        internal OraAggregateClause CreateAggregateClause(OraKeyword aggregate, SqlKeyword using_, SqlName implementationType)
        {
            return new OraAggregateClause(aggregate, using_, implementationType);
        }
        
        /// <summary>
        /// Prefixes the required link name with one generated punctuator token that carries the
        /// comments.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public OraArrobaDblink ArrobaDblink(SqlName dblink, Comments comments = default(Comments))
        {
            return OraEmit.Instance.CreateArrobaDblink(SqlEmit.Instance.Punctuator(AnsiSql.AST.Punctuator.Comma, comments), dblink);
        }
        
        [ExcludeFromCodeCoverage]
        internal OraArrobaDblink CreateArrobaDblink(SqlPunctuator at, SqlName dblink)
        {
            return new OraArrobaDblink(at, dblink);
        }
        
        /// <summary>
        /// Passes through the choice between the link form and a partition extension clause, adding
        /// no tokens.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public OraArrobaDblinkOrPartition ArrobaDblinkOrPartition(Choice<OraArrobaDblink, OraPartitionExtensionClause> arrobaDblinkOrPartition)
        {
            return OraEmit.Instance.CreateArrobaDblinkOrPartition(arrobaDblinkOrPartition);
        }
        
        [ExcludeFromCodeCoverage]
        internal OraArrobaDblinkOrPartition CreateArrobaDblinkOrPartition(Choice<OraArrobaDblink, OraPartitionExtensionClause> arrobaDblinkOrPartition)
        {
            return new OraArrobaDblinkOrPartition(arrobaDblinkOrPartition);
        }
        
        /// <summary>
        /// A null aas flag uses asAliasAasDefaultValue. True puts the Aas keyword before the name,
        /// and false yields a node holding only the alias name.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public OraAsAlias AsAlias(SqlName alias, bool? aas = default(bool?), Comments comments = default(Comments))
        {
            return OraEmit.Instance.CreateAsAlias((!aas.HasValue ? asAliasAasDefaultValue : aas.Value) ? (Option<SqlKeyword>)SqlEmit.Instance.Keyword(Miberia.AnsiSql.AST.Keyword.Aas, comments) : Option<SqlKeyword>.Empty, alias);
        }
        
        [ExcludeFromCodeCoverage]
        internal OraAsAlias CreateAsAlias(Option<SqlKeyword> aas, SqlName alias)
        {
            return new OraAsAlias(aas, alias);
        }
        
        /// <summary>
        /// Always emits BY and DEFAULT; the on-null part is optional and wrapped with Option.New.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public OraByDefault ByDefault(OraOnNull onNull = null, Comments comments = default(Comments))
        {
            return OraEmit.Instance.CreateByDefault(SqlEmit.Instance.Keyword(Miberia.AnsiSql.AST.Keyword.By, comments), SqlEmit.Instance.Keyword(Miberia.AnsiSql.AST.Keyword.Default, comments), Option.New<OraOnNull>(onNull));
        }
        
        [ExcludeFromCodeCoverage]
        internal OraByDefault CreateByDefault(SqlKeyword by, SqlKeyword default_, Option<OraOnNull> onNull)
        {
            return new OraByDefault(by, default_, onNull);
        }
        
        /// <summary>
        /// Builds the fixed keyword pair BY REFERENCE, both from the ANSI set.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public OraByReference ByReference(Comments comments = default(Comments))
        {
            return OraEmit.Instance.CreateByReference(SqlEmit.Instance.Keyword(Miberia.AnsiSql.AST.Keyword.By, comments), SqlEmit.Instance.Keyword(Miberia.AnsiSql.AST.Keyword.Reference, comments));
        }
        
        [ExcludeFromCodeCoverage]
        internal OraByReference CreateByReference(SqlKeyword by, SqlKeyword reference)
        {
            return new OraByReference(by, reference);
        }
        
        /// <summary>
        /// Builds the fixed keyword pair CHECK OPTION, with the second keyword being the ANSI
        /// Option_ member.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public OraCheckOption CheckOption(Comments comments = default(Comments))
        {
            return OraEmit.Instance.CreateCheckOption(SqlEmit.Instance.Keyword(Miberia.AnsiSql.AST.Keyword.Check, comments), SqlEmit.Instance.Keyword(Miberia.AnsiSql.AST.Keyword.Option_, comments));
        }
        
        [ExcludeFromCodeCoverage]
        internal OraCheckOption CreateCheckOption(SqlKeyword check, SqlKeyword option_)
        {
            return new OraCheckOption(check, option_);
        }
        
        /// <summary>
        /// Places the COLLATE keyword before the required collation name. It differs from Collation
        /// below only in the keyword used.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public OraCollate Collate(SqlName collationName, Comments comments = default(Comments))
        {
            return OraEmit.Instance.CreateCollate(SqlEmit.Instance.Keyword(Miberia.AnsiSql.AST.Keyword.Collate, comments), collationName);
        }
        
        [ExcludeFromCodeCoverage]
        internal OraCollate CreateCollate(SqlKeyword collate, SqlName collationName)
        {
            return new OraCollate(collate, collationName);
        }
        
        /// <summary>
        /// Places the COLLATION keyword before the required collation name.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public OraCollation Collation(SqlName collationName, Comments comments = default(Comments))
        {
            return OraEmit.Instance.CreateCollation(SqlEmit.Instance.Keyword(Miberia.AnsiSql.AST.Keyword.Collation, comments), collationName);
        }
        
        [ExcludeFromCodeCoverage]
        internal OraCollation CreateCollation(SqlKeyword collation, SqlName collationName)
        {
            return new OraCollation(collation, collationName);
        }
        
        /// <summary>
        /// Converts the plain ForCompressKeyword value into an OraForCompressKeyword token through
        /// OraEmit.Instance.ForCompressKeyword, which also receives the comments. FOR precedes it,
        /// and the high/low keyword is optional.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public OraColumnCompressForType ColumnCompressForType(ForCompressKeyword forCompressKeywordCKeyword, OraHighOrLowKeyword highOrLowKeyw = null, Comments comments = default(Comments))
        {
            return OraEmit.Instance.CreateColumnCompressForType(SqlEmit.Instance.Keyword(Miberia.AnsiSql.AST.Keyword.For, comments), OraEmit.Instance.ForCompressKeyword(forCompressKeywordCKeyword, comments), Option.New<OraHighOrLowKeyword>(highOrLowKeyw));
        }
        
        [ExcludeFromCodeCoverage]
        internal OraColumnCompressForType CreateColumnCompressForType(SqlKeyword for_, OraForCompressKeyword forCompressKeywordCKeyword, Option<OraHighOrLowKeyword> highOrLowKeyw)
        {
            return new OraColumnCompressForType(for_, forCompressKeywordCKeyword, highOrLowKeyw);
        }
        
        /// <summary>
        /// Emits an optional NO, then ROW and LEVEL from the ANSI set and LOCKING from the Oracle
        /// set. A null no flag falls back to columnCompressRowLevelLockingNoDefaultValue.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public OraColumnCompressRowLevelLocking ColumnCompressRowLevelLocking(bool? no = default(bool?), Comments comments = default(Comments))
        {
            return OraEmit.Instance.CreateColumnCompressRowLevelLocking((!no.HasValue ? columnCompressRowLevelLockingNoDefaultValue : no.Value) ? (Option<SqlKeyword>)SqlEmit.Instance.Keyword(Miberia.AnsiSql.AST.Keyword.No, comments) : Option<SqlKeyword>.Empty, SqlEmit.Instance.Keyword(Miberia.AnsiSql.AST.Keyword.Row, comments), SqlEmit.Instance.Keyword(Miberia.AnsiSql.AST.Keyword.Level, comments), OraEmit.Instance.Keyword(Miberia.Ora.Sql.Ast.Keyword.Locking, comments));
        }
        
        [ExcludeFromCodeCoverage]
        internal OraColumnCompressRowLevelLocking CreateColumnCompressRowLevelLocking(Option<SqlKeyword> no, SqlKeyword row, SqlKeyword level, OraKeyword locking)
        {
            return new OraColumnCompressRowLevelLocking(no, row, level, locking);
        }
        
        /// <summary>
        /// Places the Oracle COMMENT keyword before a required literal.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public OraCommentClause CommentClause(SqlLiteral literal, Comments comments = default(Comments))
        {
            return OraEmit.Instance.CreateCommentClause(OraEmit.Instance.Keyword(Miberia.Ora.Sql.Ast.Keyword.Comment, comments), literal);
        }
        
        [ExcludeFromCodeCoverage]
        internal OraCommentClause CreateCommentClause(OraKeyword comment, SqlLiteral literal)
        {
            return new OraCommentClause(comment, literal);
        }

		/// <summary>
		/// Always emits COMMIT. The work/transaction keyword, the and-chain part and the body are
		/// each optional and wrapped separately, so any combination is possible, for example COMMIT
		/// followed only by a body.
		/// </summary>
		[ExcludeFromCodeCoverage]
		public OraCommit Commit(SqlWorkTransactionKeyword workTransaction = null, SqlAndNoChain andChain = null, OraCommitBody body = null, Comments comments = default(Comments))
		{
			return OraEmit.Instance.CreateCommit(SqlEmit.Instance.Keyword(Miberia.AnsiSql.AST.Keyword.Commit, comments), Option.New<SqlWorkTransactionKeyword>(workTransaction), Option.New<SqlAndNoChain>(andChain), Option.New<OraCommitBody>(body));
		}
        
        [ExcludeFromCodeCoverage]
        internal OraCommit CreateCommit(SqlKeyword commit, Option<SqlWorkTransactionKeyword> workTransaction, Option<SqlAndNoChain> andChain, Option<OraCommitBody> body)
        {
            return new OraCommit(commit, workTransaction, andChain, body);
        }
        
        /// <summary>
        /// Holds one of a comment-write clause or a force clause; the Choice passes through with no
        /// tokens added.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public OraCommitBody CommitBody(Choice<OraCommitCommentWriteClause, OraCommitForceClause> clause)
        {
            return OraEmit.Instance.CreateCommitBody(clause);
        }
        
        [ExcludeFromCodeCoverage]
        internal OraCommitBody CreateCommitBody(Choice<OraCommitCommentWriteClause, OraCommitForceClause> clause)
        {
            return new OraCommitBody(clause);
        }

        #endregion

        
    }
}
