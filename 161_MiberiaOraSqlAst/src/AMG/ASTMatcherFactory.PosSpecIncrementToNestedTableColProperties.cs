using Zenletia.Common.Tools.Matching;
using Miberia.AnsiSql.AST;
using Miberia.AnsiSql.AST.AMG;
using Miberia.Ora.Sql.Ast;

namespace Miberia.Ora.Sql.Ast.AMG
{
	public partial class ASTMatcherFactory
	{
		/// <summary>
			/// Returns a matcher for type <see cref="OraPosSpecIncrement"/>.
			/// </summary>
			public virtual IMatcher CreateOraPosSpecIncrementMatcher(OptionMatcher PointerPropMatcher, OptionMatcher PlusPropMatcher, OptionMatcher MinusPropMatcher, OptionMatcher IncrementPropMatcher, OptionMatcher IncrementValuePropMatcher)
			{
				// All five arguments are OptionMatchers, and Plus and Minus sit next to each
				// other. Passing them in a different order would silently match a plus increment
				// where a minus was meant.
				return new MatcherProcessor.OraPosSpecIncrementMatcher(PointerPropMatcher, PlusPropMatcher, MinusPropMatcher, IncrementPropMatcher, IncrementValuePropMatcher);
			}

			/// <summary>
			/// Returns a matcher for type <see cref="OraRejectLimitValueAsFieldListIem"/>.
			/// </summary>
			public virtual IMatcher CreateOraRejectLimitValueAsFieldListIemMatcher(IMatcher RejectPropMatcher)
			{
				return new MatcherProcessor.OraRejectLimitValueAsFieldListIemMatcher(RejectPropMatcher);
			}

			/// <summary>
			/// Returns a matcher for type <see cref="OraStartofDefinition"/>.
			/// </summary>
			public virtual IMatcher CreateOraStartofDefinitionMatcher(IMatcher SourceFieldPropMatcher, IMatcher LengthPropMatcher)
			{
				// Both arguments are plain IMatchers. SourceField must precede Length, because
				// nothing here tells them apart.
				return new MatcherProcessor.OraStartofDefinitionMatcher(SourceFieldPropMatcher, LengthPropMatcher);
			}

			/// <summary>
			/// Returns a matcher for type <see cref="OraCompatibleLatestOption"/>.
			/// </summary>
			public virtual IMatcher CreateOraCompatibleLatestOptionMatcher(IMatcher CompatibleLatestPropMatcher)
			{
				return new MatcherProcessor.OraCompatibleLatestOptionMatcher(CompatibleLatestPropMatcher);
			}

			/// <summary>
			/// Returns a matcher for type <see cref="OraCompressionClause"/>.
			/// </summary>
			public virtual IMatcher CreateOraCompressionClauseMatcher(OptionMatcher EnabledDisabledPropMatcher, OptionMatcher CompressionOptionPropMatcher)
			{
				// Both arguments are OptionMatchers. EnabledDisabled must come first and
				// CompressionOption second, because the compiler cannot check their order.
				return new MatcherProcessor.OraCompressionClauseMatcher(EnabledDisabledPropMatcher, CompressionOptionPropMatcher);
			}

			/// <summary>
			/// Returns a matcher for type <see cref="OraDatapumpAccessParameter"/>.
			/// </summary>
			public virtual IMatcher CreateOraDatapumpAccessParameterMatcher(IMatcher DatapumpAccessParameterPropMatcher)
			{
				return new MatcherProcessor.OraDatapumpAccessParameterMatcher(DatapumpAccessParameterPropMatcher);
			}

			/// <summary>
			/// Returns a matcher for type <see cref="OraDatapumpClause"/>.
			/// </summary>
			public virtual IMatcher CreateOraDatapumpClauseMatcher(IMatcher TableNamePropMatcher)
			{
				return new MatcherProcessor.OraDatapumpClauseMatcher(TableNamePropMatcher);
			}

			/// <summary>
			/// Returns a matcher for type <see cref="OraDebugClause"/>.
			/// </summary>
			public virtual IMatcher CreateOraDebugClauseMatcher(IMatcher ParenthesizedExprPropMatcher)
			{
				return new MatcherProcessor.OraDebugClauseMatcher(ParenthesizedExprPropMatcher);
			}

			/// <summary>
			/// Returns a matcher for type <see cref="OraDelimitedBy"/>.
			/// </summary>
			public virtual IMatcher CreateOraDelimitedByMatcher(ChoiceMatcher ValuePropMatcher)
			{
				return new MatcherProcessor.OraDelimitedByMatcher(ValuePropMatcher);
			}

			/// <summary>
			/// Returns a matcher for type <see cref="OraDetectedNewline"/>.
			/// </summary>
			public virtual IMatcher CreateOraDetectedNewlineMatcher(OptionMatcher DetectedPropMatcher)
			{
				return new MatcherProcessor.OraDetectedNewlineMatcher(DetectedPropMatcher);
			}

			/// <summary>
			/// Returns a matcher for type <see cref="OraEnclosedBy"/>.
			/// </summary>
			public virtual IMatcher CreateOraEnclosedByMatcher(IMatcher StringPropMatcher, OptionMatcher AndPropMatcher, OptionMatcher String2PropMatcher)
			{
				// StringPropMatcher is a plain IMatcher, while And and String2 are OptionMatchers.
				// The two OptionMatchers depend on position alone to reach the right property.
				return new MatcherProcessor.OraEnclosedByMatcher(StringPropMatcher, AndPropMatcher, String2PropMatcher);
			}

			/// <summary>
			/// Returns a matcher for type <see cref="OraEncryptionClause"/>.
			/// </summary>
			public virtual IMatcher CreateOraEncryptionClauseMatcher(OptionMatcher EnabledDisabledPropMatcher)
			{
				return new MatcherProcessor.OraEncryptionClauseMatcher(EnabledDisabledPropMatcher);
			}

			/// <summary>
			/// Returns a matcher for type <see cref="OraExternalDataProps"/>.
			/// </summary>
			public virtual IMatcher CreateOraExternalDataPropsMatcher(OptionMatcher DefaultDirectoryPropMatcher, OptionMatcher AccessParametersPropMatcher, OptionMatcher DirectoryLocationPropMatcher)
			{
				// All three directory and parameter matchers are OptionMatchers. Their order must
				// stay DefaultDirectory, AccessParameters, DirectoryLocation, because the types
				// cannot catch a swap.
				return new MatcherProcessor.OraExternalDataPropsMatcher(DefaultDirectoryPropMatcher, AccessParametersPropMatcher, DirectoryLocationPropMatcher);
			}

			/// <summary>
			/// Returns a matcher for type <see cref="OraExternalTableClause"/>.
			/// </summary>
			public virtual IMatcher CreateOraExternalTableClauseMatcher(OptionMatcher TypePropMatcher, OptionMatcher AccessDriverKeywordPropMatcher, OptionMatcher DataPropsPropMatcher, OptionMatcher RejectPropMatcher, OptionMatcher InmemoryPropMatcher)
			{
				// Every argument here is an OptionMatcher. Reordering them, for example exchanging
				// RejectPropMatcher and InmemoryPropMatcher, still compiles but attaches each
				// matcher to the wrong property of the clause.
				return new MatcherProcessor.OraExternalTableClauseMatcher(TypePropMatcher, AccessDriverKeywordPropMatcher, DataPropsPropMatcher, RejectPropMatcher, InmemoryPropMatcher);
			}

			/// <summary>
			/// Returns a matcher for type <see cref="OraHadoopTrailersClause"/>.
			/// </summary>
			public virtual IMatcher CreateOraHadoopTrailersClauseMatcher(OptionMatcher EnabledDisabledPropMatcher)
			{
				return new MatcherProcessor.OraHadoopTrailersClauseMatcher(EnabledDisabledPropMatcher);
			}

			/// <summary>
			/// Returns a matcher for type <see cref="OraHexadecimalString"/>.
			/// </summary>
			public virtual IMatcher CreateOraHexadecimalStringMatcher(OptionMatcher FirstLiteralPropMatcher, OptionMatcher IdentPropMatcher, OptionMatcher SecondLiteralPropMatcher)
			{
				// FirstLiteral and SecondLiteral are both OptionMatchers on either side of Ident.
				// Exchanging them compiles but reverses which literal each matcher applies to.
				return new MatcherProcessor.OraHexadecimalStringMatcher(FirstLiteralPropMatcher, IdentPropMatcher, SecondLiteralPropMatcher);
			}

			/// <summary>
			/// Returns a matcher for type <see cref="OraJobClause"/>.
			/// </summary>
			public virtual IMatcher CreateOraJobClauseMatcher(IMatcher ParenthesizedExprPropMatcher)
			{
				return new MatcherProcessor.OraJobClauseMatcher(ParenthesizedExprPropMatcher);
			}

			/// <summary>
			/// Returns a matcher for type <see cref="OraLogfileNologfileClause"/>.
			/// </summary>
			public virtual IMatcher CreateOraLogfileNologfileClauseMatcher(IMatcher LogfileNologfilePropMatcher, OptionMatcher LabelNameColonPropMatcher, OptionMatcher LogFileNamePropMatcher)
			{
				// LogfileNologfile is a plain IMatcher, and the two trailing OptionMatchers can be
				// swapped without a compile error.
				return new MatcherProcessor.OraLogfileNologfileClauseMatcher(LogfileNologfilePropMatcher, LabelNameColonPropMatcher, LogFileNamePropMatcher);
			}

			/// <summary>
			/// Returns a matcher for type <see cref="OraOpaqueFormatSpec"/>.
			/// </summary>
			public virtual IMatcher CreateOraOpaqueFormatSpecMatcher(ISeqMatcher<IOraOpaqueFormat> OpaqueFormatPropMatcher)
			{
				// The sequence is typed to the IOraOpaqueFormat interface, so matchers for any
				// node that implements it are accepted as elements.
				return new MatcherProcessor.OraOpaqueFormatSpecMatcher(OpaqueFormatPropMatcher);
			}

			/// <summary>
			/// Returns a matcher for type <see cref="OraRecordFormatInfo"/>.
			/// </summary>
			public virtual IMatcher CreateOraRecordFormatInfoMatcher(OptionMatcher LeadingSpecOptionPropMatcher, ChoiceMatcher RecordOptionPropMatcher, OptionMatcher SpecOptionPropMatcher)
			{
				// RecordOption is a ChoiceMatcher between two OptionMatchers, LeadingSpecOption
				// and SpecOption. Those two share a type and depend on position alone.
				return new MatcherProcessor.OraRecordFormatInfoMatcher(LeadingSpecOptionPropMatcher, RecordOptionPropMatcher, SpecOptionPropMatcher);
			}

			/// <summary>
			/// Returns a matcher for type <see cref="OraTerminatedBy"/>.
			/// </summary>
			public virtual IMatcher CreateOraTerminatedByMatcher(ChoiceMatcher ValuePropMatcher)
			{
				return new MatcherProcessor.OraTerminatedByMatcher(ValuePropMatcher);
			}

			/// <summary>
			/// Returns a matcher for type <see cref="OraVersionClause"/>.
			/// </summary>
			public virtual IMatcher CreateOraVersionClauseMatcher(OptionMatcher EqualPropMatcher, IMatcher VersionOptionPropMatcher)
			{
				// Equal is optional and typed as an OptionMatcher, while VersionOption is a plain
				// IMatcher, so a swap is caught at compile time.
				return new MatcherProcessor.OraVersionClauseMatcher(EqualPropMatcher, VersionOptionPropMatcher);
			}

			/// <summary>
			/// Returns a matcher for type <see cref="OraVersionString"/>.
			/// </summary>
			public virtual IMatcher CreateOraVersionStringMatcher(IMatcher VersionPropMatcher)
			{
				return new MatcherProcessor.OraVersionStringMatcher(VersionPropMatcher);
			}

			/// <summary>
			/// Returns a matcher for type <see cref="OraWorkeridClause"/>.
			/// </summary>
			public virtual IMatcher CreateOraWorkeridClauseMatcher(IMatcher NumberPropMatcher)
			{
				return new MatcherProcessor.OraWorkeridClauseMatcher(NumberPropMatcher);
			}

			/// <summary>
			/// Returns a matcher for type <see cref="OraXmlTag"/>.
			/// </summary>
			public virtual IMatcher CreateOraXmlTagMatcher(IMatcher LiteralPropMatcher)
			{
				return new MatcherProcessor.OraXmlTagMatcher(LiteralPropMatcher);
			}

			/// <summary>
			/// Returns a matcher for type <see cref="OraCacheNoCacheCacheReads"/>.
			/// </summary>
			public virtual IMatcher CreateOraCacheNoCacheCacheReadsMatcher(ChoiceMatcher CacheReadsOrCacheNoCachePropMatcher, OptionMatcher LoggingClausePropMatcher)
			{
				// The choice covers either CacheReads or Cache/NoCache, and the logging clause is
				// optional. The two argument types differ, so a swap fails to compile.
				return new MatcherProcessor.OraCacheNoCacheCacheReadsMatcher(CacheReadsOrCacheNoCachePropMatcher, LoggingClausePropMatcher);
			}

			/// <summary>
			/// Returns a matcher for type <see cref="OraCacheReads"/>.
			/// </summary>
			public virtual IMatcher CreateOraCacheReadsMatcher()
			{
				// This node type has no property matchers to forward. Each call still creates a
				// new matcher instance.
				return new MatcherProcessor.OraCacheReadsMatcher();
			}

			/// <summary>
			/// Returns a matcher for type <see cref="OraEnableDisableStorageInRow"/>.
			/// </summary>
			public virtual IMatcher CreateOraEnableDisableStorageInRowMatcher(IMatcher EnableDisablePropMatcher)
			{
				return new MatcherProcessor.OraEnableDisableStorageInRowMatcher(EnableDisablePropMatcher);
			}

			/// <summary>
			/// Returns a matcher for type <see cref="OraEncryptDecrypt"/>.
			/// </summary>
			public virtual IMatcher CreateOraEncryptDecryptMatcher(ChoiceMatcher EncryptOrDecryptPropMatcher)
			{
				return new MatcherProcessor.OraEncryptDecryptMatcher(EncryptOrDecryptPropMatcher);
			}

			/// <summary>
			/// Returns a matcher for type <see cref="OraLobChunkPctversionFreepools"/>.
			/// </summary>
			public virtual IMatcher CreateOraLobChunkPctversionFreepoolsMatcher(IMatcher ChunkPctVersionFreepoolsKeywordPropMatcher, IMatcher IntegerPropMatcher)
			{
				// Both arguments are plain IMatchers. The keyword matcher goes first and the
				// integer matcher second.
				return new MatcherProcessor.OraLobChunkPctversionFreepoolsMatcher(ChunkPctVersionFreepoolsKeywordPropMatcher, IntegerPropMatcher);
			}

			/// <summary>
			/// Returns a matcher for type <see cref="OraLobCompress"/>.
			/// </summary>
			public virtual IMatcher CreateOraLobCompressMatcher(IMatcher HighMediumLowKeywordPropMatcher)
			{
				return new MatcherProcessor.OraLobCompressMatcher(HighMediumLowKeywordPropMatcher);
			}

			/// <summary>
			/// Returns a matcher for type <see cref="OraLobCompressionClause"/>.
			/// </summary>
			public virtual IMatcher CreateOraLobCompressionClauseMatcher(ChoiceMatcher KeywordOrLobCompressPropMatcher)
			{
				return new MatcherProcessor.OraLobCompressionClauseMatcher(KeywordOrLobCompressPropMatcher);
			}

			/// <summary>
			/// Returns a matcher for type <see cref="OraLobDeduplicatedClause"/>.
			/// </summary>
			public virtual IMatcher CreateOraLobDeduplicatedClauseMatcher(IMatcher DeduplicatedOrKeepDuplicatesPropMatcher)
			{
				return new MatcherProcessor.OraLobDeduplicatedClauseMatcher(DeduplicatedOrKeepDuplicatesPropMatcher);
			}

			/// <summary>
			/// Returns a matcher for type <see cref="OraLobKeywordAsParameter"/>.
			/// </summary>
			public virtual IMatcher CreateOraLobKeywordAsParameterMatcher()
			{
				// This factory takes no property matchers. Each call returns a new instance rather
				// than a shared one.
				return new MatcherProcessor.OraLobKeywordAsParameterMatcher();
			}

			/// <summary>
			/// Returns a matcher for type <see cref="OraLobParameters"/>.
			/// </summary>
			public virtual IMatcher CreateOraLobParametersMatcher(ISeqMatcher<OraLobParametersItem> ItemsPropMatcher)
			{
				// Items are typed to OraLobParametersItem, and the whole parameter list is matched
				// through this single sequence matcher.
				return new MatcherProcessor.OraLobParametersMatcher(ItemsPropMatcher);
			}

			/// <summary>
			/// Returns a matcher for type <see cref="OraLobRetentionClause"/>.
			/// </summary>
			public virtual IMatcher CreateOraLobRetentionClauseMatcher(OptionMatcher RetentionOptPropMatcher)
			{
				return new MatcherProcessor.OraLobRetentionClauseMatcher(RetentionOptPropMatcher);
			}

			/// <summary>
			/// Returns a matcher for type <see cref="OraLobRetentionMin"/>.
			/// </summary>
			public virtual IMatcher CreateOraLobRetentionMinMatcher(IMatcher IntegerPropMatcher)
			{
				return new MatcherProcessor.OraLobRetentionMinMatcher(IntegerPropMatcher);
			}

			/// <summary>
			/// Returns a matcher for type <see cref="OraLobRetentionOption"/>.
			/// </summary>
			public virtual IMatcher CreateOraLobRetentionOptionMatcher(ChoiceMatcher KeywordOrMinPropMatcher)
			{
				return new MatcherProcessor.OraLobRetentionOptionMatcher(KeywordOrMinPropMatcher);
			}

			/// <summary>
			/// Returns a matcher for type <see cref="OraLobParameterOrTablespace"/>.
			/// </summary>
			public virtual IMatcher CreateOraLobParameterOrTablespaceMatcher(ChoiceMatcher PropertyPropMatcher, OptionMatcher StoragePropMatcher)
			{
				// PropertyPropMatcher is a ChoiceMatcher and StoragePropMatcher is an
				// OptionMatcher, so the differing types catch an order mistake.
				return new MatcherProcessor.OraLobParameterOrTablespaceMatcher(PropertyPropMatcher, StoragePropMatcher);
			}

			/// <summary>
			/// Returns a matcher for type <see cref="OraLobParameterOrTablespaceSeq"/>.
			/// </summary>
			public virtual IMatcher CreateOraLobParameterOrTablespaceSeqMatcher(ISeqMatcher<OraLobParameterOrTablespace> ParameterOrTablespacePropMatcher)
			{
				// The element type is OraLobParameterOrTablespace, the same node type that
				// CreateOraLobParameterOrTablespaceMatcher builds matchers for.
				return new MatcherProcessor.OraLobParameterOrTablespaceSeqMatcher(ParameterOrTablespacePropMatcher);
			}

			/// <summary>
			/// Returns a matcher for type <see cref="OraLobPartitioningStorage"/>.
			/// </summary>
			public virtual IMatcher CreateOraLobPartitioningStorageMatcher(IMatcher LobItemNamePropMatcher, OptionMatcher SecureOrBasicFilePropMatcher, OptionMatcher PartTwoPropMatcher)
			{
				// LobItemName is a plain IMatcher. The following two OptionMatchers,
				// SecureOrBasicFile and PartTwo, are interchangeable as far as the compiler is
				// concerned.
				return new MatcherProcessor.OraLobPartitioningStorageMatcher(LobItemNamePropMatcher, SecureOrBasicFilePropMatcher, PartTwoPropMatcher);
			}

			/// <summary>
			/// Returns a matcher for type <see cref="OraLobPartitioningStorageOrVarrayColProperties"/>.
			/// </summary>
			public virtual IMatcher CreateOraLobPartitioningStorageOrVarrayColPropertiesMatcher(ChoiceMatcher ItemPropMatcher)
			{
				return new MatcherProcessor.OraLobPartitioningStorageOrVarrayColPropertiesMatcher(ItemPropMatcher);
			}

			/// <summary>
			/// Returns a matcher for type <see cref="OraLobPartitioningStoragePart"/>.
			/// </summary>
			public virtual IMatcher CreateOraLobPartitioningStoragePartMatcher(OptionMatcher LobSegnamePropMatcher, OptionMatcher LparPropMatcher, OptionMatcher TablespacePropMatcher, OptionMatcher RparPropMatcher)
			{
				// The Lpar and Rpar matchers are passed as separate OptionMatchers, in order
				// around Tablespace. Exchanging Lpar and Rpar compiles, but it pairs each
				// parenthesis matcher with the wrong side.
				return new MatcherProcessor.OraLobPartitioningStoragePartMatcher(LobSegnamePropMatcher, LparPropMatcher, TablespacePropMatcher, RparPropMatcher);
			}

			/// <summary>
			/// Returns a matcher for type <see cref="OraLobPartitionStorage"/>.
			/// </summary>
			public virtual IMatcher CreateOraLobPartitionStorageMatcher(IMatcher PartitionNamePropMatcher, ISeqMatcher<OraLobStorageClauseOrVarrayColProperties> LobOrVarrayItemsPropMatcher, OptionMatcher SubpartitionPropMatcher)
			{
				// The sequence matcher is typed to OraLobStorageClauseOrVarrayColProperties items,
				// so a matcher for any other element type is rejected at compile time. The two
				// IMatcher and OptionMatcher arguments are distinguished by type.
				return new MatcherProcessor.OraLobPartitionStorageMatcher(PartitionNamePropMatcher, LobOrVarrayItemsPropMatcher, SubpartitionPropMatcher);
			}

			/// <summary>
			/// Returns a matcher for type <see cref="OraLobSegnameOrLobParameters"/>.
			/// </summary>
			public virtual IMatcher CreateOraLobSegnameOrLobParametersMatcher(ChoiceMatcher LobClausePropMatcher)
			{
				return new MatcherProcessor.OraLobSegnameOrLobParametersMatcher(LobClausePropMatcher);
			}

			/// <summary>
			/// Returns a matcher for type <see cref="OraLobSegnameWithLobParameters"/>.
			/// </summary>
			public virtual IMatcher CreateOraLobSegnameWithLobParametersMatcher(IMatcher LobSegNamePropMatcher, OptionMatcher LobParametersPropMatcher)
			{
				return new MatcherProcessor.OraLobSegnameWithLobParametersMatcher(LobSegNamePropMatcher, LobParametersPropMatcher);
			}

			/// <summary>
			/// Returns a matcher for type <see cref="OraLobStorageClause"/>.
			/// </summary>
			public virtual IMatcher CreateOraLobStorageClauseMatcher(IMatcher ItemsPropMatcher, OptionMatcher SecureBasicPropMatcher, OptionMatcher NamePropMatcher, OptionMatcher ParametersPropMatcher)
			{
				// ItemsPropMatcher is a plain IMatcher, while the three matchers after it are
				// OptionMatchers. Those three depend on position alone to reach the right
				// constructor parameter.
				return new MatcherProcessor.OraLobStorageClauseMatcher(ItemsPropMatcher, SecureBasicPropMatcher, NamePropMatcher, ParametersPropMatcher);
			}

			/// <summary>
			/// Returns a matcher for type <see cref="OraLobStorageClauseOrVarrayColProperties"/>.
			/// </summary>
			public virtual IMatcher CreateOraLobStorageClauseOrVarrayColPropertiesMatcher(ChoiceMatcher ItemPropMatcher)
			{
				return new MatcherProcessor.OraLobStorageClauseOrVarrayColPropertiesMatcher(ItemPropMatcher);
			}

			/// <summary>
			/// Returns a matcher for type <see cref="OraLobStorageParameters"/>.
			/// </summary>
			public virtual IMatcher CreateOraLobStorageParametersMatcher(ChoiceMatcher ParameterPropMatcher)
			{
				return new MatcherProcessor.OraLobStorageParametersMatcher(ParameterPropMatcher);
			}

			/// <summary>
			/// Returns a matcher for type <see cref="OraLobSubpartition"/>.
			/// </summary>
			public virtual IMatcher CreateOraLobSubpartitionMatcher(IMatcher SubpartitionNamePropMatcher, ISeqMatcher<OraLobPartitioningStorageOrVarrayColProperties> ItemsPropMatcher)
			{
				// The element type of the sequence matcher is fixed to
				// OraLobPartitioningStorageOrVarrayColProperties. The subpartition name matcher is
				// passed separately as a plain IMatcher.
				return new MatcherProcessor.OraLobSubpartitionMatcher(SubpartitionNamePropMatcher, ItemsPropMatcher);
			}

			/// <summary>
			/// Returns a matcher for type <see cref="OraAccessParameters"/>.
			/// </summary>
			public virtual IMatcher CreateOraAccessParametersMatcher(ISeqMatcher<IOraAccessParametersOption> AccessOptionPropMatcher)
			{
				// The sequence is typed to the IOraAccessParametersOption interface rather than a
				// concrete class, so any node implementing it can appear as an element.
				return new MatcherProcessor.OraAccessParametersMatcher(AccessOptionPropMatcher);
			}

			/// <summary>
			/// Returns a matcher for type <see cref="OraAllPrimaryUniqueForeignItem"/>.
			/// </summary>
			public virtual IMatcher CreateOraAllPrimaryUniqueForeignItemMatcher(ChoiceMatcher AllPrimaryUniqueForeignItemPropMatcher)
			{
				return new MatcherProcessor.OraAllPrimaryUniqueForeignItemMatcher(AllPrimaryUniqueForeignItemPropMatcher);
			}

			/// <summary>
			/// Returns a matcher for type <see cref="OraAsExpressionColumnOption"/>.
			/// </summary>
			public virtual IMatcher CreateOraAsExpressionColumnOptionMatcher(IMatcher ColumnExpressionPropMatcher)
			{
				return new MatcherProcessor.OraAsExpressionColumnOptionMatcher(ColumnExpressionPropMatcher);
			}

			/// <summary>
			/// Returns a matcher for type <see cref="OraAsSubqueryClause"/>.
			/// </summary>
			public virtual IMatcher CreateOraAsSubqueryClauseMatcher(OptionMatcher ColumnNameListPropMatcher, OptionMatcher BlockchainClausePropMatcher, OptionMatcher DefaultCollationPropMatcher, OptionMatcher OnCommitDefinitionPropMatcher, OptionMatcher OnCommitRowsPropMatcher, OptionMatcher UsageQueuePropMatcher, OptionMatcher PropertiesPropMatcher, OptionMatcher AasPropMatcher, IMatcher TableSubqueryPropMatcher, OptionMatcher WithOrWithoutDataPropMatcher)
			{
				// All ten arguments are forwarded positionally, and nine of them share the type
				// OptionMatcher. The compiler therefore cannot detect two swapped neighbours, such
				// as OnCommitDefinition and OnCommitRows. Only TableSubqueryPropMatcher, ninth in
				// the list, has the plain IMatcher type, so keep this call's order identical to
				// the constructor's parameter order.
				return new MatcherProcessor.OraAsSubqueryClauseMatcher(ColumnNameListPropMatcher, BlockchainClausePropMatcher, DefaultCollationPropMatcher, OnCommitDefinitionPropMatcher, OnCommitRowsPropMatcher, UsageQueuePropMatcher, PropertiesPropMatcher, AasPropMatcher, TableSubqueryPropMatcher, WithOrWithoutDataPropMatcher);
			}

			/// <summary>
			/// Returns a matcher for type <see cref="OraBinaryXml"/>.
			/// </summary>
			public virtual IMatcher CreateOraBinaryXmlMatcher()
			{
				// No property matchers are passed, and a new instance is created on every call.
				return new MatcherProcessor.OraBinaryXmlMatcher();
			}

			/// <summary>
			/// Returns a matcher for type <see cref="OraColumnAsExpr"/>.
			/// </summary>
			public virtual IMatcher CreateOraColumnAsExprMatcher(IMatcher ColumnPropMatcher, IMatcher ExprPropMatcher)
			{
				// Column and Expr are both plain IMatchers, so their order rests entirely on the
				// constructor's parameter order.
				return new MatcherProcessor.OraColumnAsExprMatcher(ColumnPropMatcher, ExprPropMatcher);
			}

			/// <summary>
			/// Returns a matcher for type <see cref="OraColumnConstraintSequence"/>.
			/// </summary>
			public virtual IMatcher CreateOraColumnConstraintSequenceMatcher(ISeqMatcher<OraColumnInlineConstraint> ColumnConstraintPropMatcher)
			{
				// The element type is OraColumnInlineConstraint, so this sequence matcher only
				// accepts matchers built for that constraint node.
				return new MatcherProcessor.OraColumnConstraintSequenceMatcher(ColumnConstraintPropMatcher);
			}

			/// <summary>
			/// Returns a matcher for type <see cref="OraColumnEncrypt"/>.
			/// </summary>
			public virtual IMatcher CreateOraColumnEncryptMatcher(OptionMatcher EncryptSpectPropMatcher)
			{
				return new MatcherProcessor.OraColumnEncryptMatcher(EncryptSpectPropMatcher);
			}

			/// <summary>
			/// Returns a matcher for type <see cref="OraColumnNoLog"/>.
			/// </summary>
			public virtual IMatcher CreateOraColumnNoLogMatcher(IMatcher ColumnNamePropMatcher, OptionMatcher NoPropMatcher, OptionMatcher LogPropMatcher)
			{
				// No and Log are separate OptionMatchers following the column name matcher.
				// Swapping them compiles but inverts what each one tests.
				return new MatcherProcessor.OraColumnNoLogMatcher(ColumnNamePropMatcher, NoPropMatcher, LogPropMatcher);
			}

			/// <summary>
			/// Returns a matcher for type <see cref="OraCtasColumnName"/>.
			/// </summary>
			public virtual IMatcher CreateOraCtasColumnNameMatcher(IMatcher NamePropMatcher, ISeqMatcher<OraColumnConstraintSequence> InlineConstraintsPropMatcher)
			{
				// InlineConstraintsPropMatcher matches a sequence of OraColumnConstraintSequence
				// nodes. It is separate from the single-column sequence matcher built in
				// CreateOraColumnConstraintSequenceMatcher.
				return new MatcherProcessor.OraCtasColumnNameMatcher(NamePropMatcher, InlineConstraintsPropMatcher);
			}

			/// <summary>
			/// Returns a matcher for type <see cref="OraDefaultClause"/>.
			/// </summary>
			public virtual IMatcher CreateOraDefaultClauseMatcher(OptionMatcher OnNullPropMatcher, OptionMatcher DefaultOptionPropMatcher)
			{
				// OnNull and DefaultOption are both OptionMatchers, so keep this order aligned
				// with the constructor.
				return new MatcherProcessor.OraDefaultClauseMatcher(OnNullPropMatcher, DefaultOptionPropMatcher);
			}

			/// <summary>
			/// Returns a matcher for type <see cref="OraEnableDisableClause"/>.
			/// </summary>
			public virtual IMatcher CreateOraEnableDisableClauseMatcher(IMatcher EnableDisableKeywordPropMatcher, OptionMatcher ValidateNoValidatePropMatcher, ChoiceMatcher ConstraintPropMatcher, OptionMatcher UsingIndexPropMatcher, OptionMatcher ExceptionsClausePropMatcher, OptionMatcher CascadePropMatcher)
			{
				// This call mixes three matcher kinds. EnableDisableKeyword is an IMatcher,
				// Constraint is a ChoiceMatcher, and the remaining four are OptionMatchers. Only
				// the four OptionMatchers can be swapped among themselves without a compile error.
				return new MatcherProcessor.OraEnableDisableClauseMatcher(EnableDisableKeywordPropMatcher, ValidateNoValidatePropMatcher, ConstraintPropMatcher, UsingIndexPropMatcher, ExceptionsClausePropMatcher, CascadePropMatcher);
			}

			/// <summary>
			/// Returns a matcher for type <see cref="OraEncryptionSpec"/>.
			/// </summary>
			public virtual IMatcher CreateOraEncryptionSpecMatcher(OptionMatcher UsingPropMatcher, OptionMatcher EncryptAlgorithmPropMatcher, OptionMatcher IdentifiedByPasswordPropMatcher, OptionMatcher IntegrityAlgorithmPropMatcher, OptionMatcher SaltOrNoSaltPropMatcher)
			{
				// All five encryption-spec arguments share the OptionMatcher type, so this call
				// relies entirely on position to pair each matcher with its property. None of them
				// is checked or defaulted here, so a null reaches the constructor unchanged.
				return new MatcherProcessor.OraEncryptionSpecMatcher(UsingPropMatcher, EncryptAlgorithmPropMatcher, IdentifiedByPasswordPropMatcher, IntegrityAlgorithmPropMatcher, SaltOrNoSaltPropMatcher);
			}

			/// <summary>
			/// Returns a matcher for type <see cref="OraFileWithClobOrBinaryAndLobParameter"/>.
			/// </summary>
			public virtual IMatcher CreateOraFileWithClobOrBinaryAndLobParameterMatcher(OptionMatcher FileKeywPropMatcher, ChoiceMatcher ClobOrBinaryXmlPropMatcher, OptionMatcher LobClausePropMatcher)
			{
				// The ChoiceMatcher in the middle is the only argument that differs in type.
				// FileKeyw and LobClause are both OptionMatchers and can be swapped unnoticed.
				return new MatcherProcessor.OraFileWithClobOrBinaryAndLobParameterMatcher(FileKeywPropMatcher, ClobOrBinaryXmlPropMatcher, LobClausePropMatcher);
			}

			/// <summary>
			/// Returns a matcher for type <see cref="OraForeignKey"/>.
			/// </summary>
			public virtual IMatcher CreateOraForeignKeyMatcher()
			{
				// This factory forwards no property matchers, and each call creates a fresh
				// instance.
				return new MatcherProcessor.OraForeignKeyMatcher();
			}

			/// <summary>
			/// Returns a matcher for type <see cref="OraForExchange"/>.
			/// </summary>
			public virtual IMatcher CreateOraForExchangeMatcher(IMatcher NamePropMatcher)
			{
				return new MatcherProcessor.OraForExchangeMatcher(NamePropMatcher);
			}

			/// <summary>
			/// Returns a matcher for type <see cref="OraGeneratedAsIdentity"/>.
			/// </summary>
			public virtual IMatcher CreateOraGeneratedAsIdentityMatcher(OptionMatcher CommonSequencePropMatcher, OptionMatcher IdentitySequencePropMatcher)
			{
				// CommonSequence and IdentitySequence are both OptionMatchers, and only their
				// position tells the constructor which is which.
				return new MatcherProcessor.OraGeneratedAsIdentityMatcher(CommonSequencePropMatcher, IdentitySequencePropMatcher);
			}

			/// <summary>
			/// Returns a matcher for type <see cref="OraIdentityLimitValue"/>.
			/// </summary>
			public virtual IMatcher CreateOraIdentityLimitValueMatcher()
			{
				// No property matchers are forwarded, and a new matcher is created for every call.
				return new MatcherProcessor.OraIdentityLimitValueMatcher();
			}

			/// <summary>
			/// Returns a matcher for type <see cref="OraIdentitySequenceOptions"/>.
			/// </summary>
			public virtual IMatcher CreateOraIdentitySequenceOptionsMatcher(OptionMatcher LparPropMatcher, ISeqMatcher<ISqlCommonSequenceGeneratorOption> CommonSequenceOptionPropMatcher, OptionMatcher RparPropMatcher)
			{
				// Lpar and Rpar are both OptionMatchers and surround the sequence matcher of
				// common sequence options. Their order must follow the constructor's order,
				// because the types alone cannot tell them apart.
				return new MatcherProcessor.OraIdentitySequenceOptionsMatcher(LparPropMatcher, CommonSequenceOptionPropMatcher, RparPropMatcher);
			}

			/// <summary>
			/// Returns a matcher for type <see cref="OraIdentityStartWithOption"/>.
			/// </summary>
			public virtual IMatcher CreateOraIdentityStartWithOptionMatcher(ChoiceMatcher StartWithOptionPropMatcher)
			{
				return new MatcherProcessor.OraIdentityStartWithOptionMatcher(StartWithOptionPropMatcher);
			}

			/// <summary>
			/// Returns a matcher for type <see cref="OraLogicalReplication"/>.
			/// </summary>
			public virtual IMatcher CreateOraLogicalReplicationMatcher(IMatcher EnableDisablePropMatcher, OptionMatcher AllPropMatcher, OptionMatcher KeysPropMatcher)
			{
				// All and Keys are both OptionMatchers after the required EnableDisable matcher,
				// so their order must follow the constructor's order.
				return new MatcherProcessor.OraLogicalReplicationMatcher(EnableDisablePropMatcher, AllPropMatcher, KeysPropMatcher);
			}

			/// <summary>
			/// Returns a matcher for type <see cref="OraNestedTableColProperties"/>.
			/// </summary>
			public virtual IMatcher CreateOraNestedTableColPropertiesMatcher(ChoiceMatcher NestedItemOrKeywordPropMatcher, OptionMatcher SubstitutablePropMatcher, OptionMatcher GlobalOrLocalPropMatcher, IMatcher StorageTablePropMatcher, OptionMatcher PropertiesPropMatcher, OptionMatcher ReturnAsPropMatcher)
			{
				// StorageTablePropMatcher is the only plain IMatcher among six arguments. The
				// ChoiceMatcher comes first and four OptionMatchers surround the IMatcher, so
				// positional order is what keeps them paired correctly.
				return new MatcherProcessor.OraNestedTableColPropertiesMatcher(NestedItemOrKeywordPropMatcher, SubstitutablePropMatcher, GlobalOrLocalPropMatcher, StorageTablePropMatcher, PropertiesPropMatcher, ReturnAsPropMatcher);
			}
	}
}
