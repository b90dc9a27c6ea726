/*
 * Builds syntax-tree nodes for range expressions, partition changes and ALTER table options of the
 * SQL dialect in Miberia.T12Data. Each node has a public method that takes easy arguments and an
 * internal Create method that only calls the node's constructor with finished parts. The public
 * side makes keyword and punctuator tokens through SqlEmit.Instance, or through this class's own
 * Instance for dialect keywords. It also swaps a null sequence for an empty one and wraps optional
 * nodes with Option.New. When an optional token is chosen by a nullable bool, a null argument
 * falls back to the matching private DefaultValue field, so those fields are the state all such
 * calls share.
 */
using Zenletia.Common.AST;
using Miberia.AnsiSql.AST;
using Miberia.T12Data.Sql.Ast;
using static Miberia.AnsiSql.AST.SqlEmit;

namespace Miberia.T12Data.Sql.Ast {
	public partial class TdEmit : global::Zenletia.Common.AST.Emit {

		/// <summary>
		/// Defaults read when a caller passes null for a nullable bool token flag. A bool field
		/// holds false until something assigns it, and false means the token is left out as an
		/// empty Option. For example, with alterPartitioningPartitionLparDefaultValue false,
		/// AlterPartitioningPartition(lpar: null) builds no opening parenthesis, while lpar: true
		/// builds one whatever the field holds.
		/// </summary>
		private bool alterPartitioningPartitionLparDefaultValue;
		/// <summary>
		/// Closing-parenthesis default for AlterPartitioningPartition. It is read separately from
		/// the opening one above, so anything that sets one of these fields has to set the other to
		/// get a matched pair.
		/// </summary>
		private bool alterPartitioningPartitionRparDefaultValue;
		/// <summary>
		/// Opening-parenthesis default for AlterOptionsAddColumnName, used only when its lpar
		/// argument is null. It pairs with the Rpar field below in the same way as the partitioning
		/// pair.
		/// </summary>
		private bool alterOptionsAddColumnNameLparDefaultValue;
		private bool alterOptionsAddColumnNameRparDefaultValue;
		/// <summary>
		/// Decides whether AlterOptionsDropCheck emits the CONSTRAINT keyword when its constraint
		/// argument is null.
		/// </summary>
		private bool alterOptionsDropCheckConstraintDefaultValue;
		/// <summary>
		/// Same role as the field above, but for the optional CONSTRAINT keyword in
		/// AlterOptionsDropForeign.
		/// </summary>
		private bool alterOptionsDropForeignConstraintDefaultValue;
		private bool alterOptionsDropIdentityIdentityDefaultValue;
		private bool alterOptionsModifyConstraintDefaultValue;
		private bool alterTableFromTimeZoneCommaDefaultValue;
		private bool alterTableFromTimeZoneComma2DefaultValue;
		private bool alterTableModifyNoDefaultValue;
		private bool alterTableModifyNotDefaultValue;
		private bool alterTableModifyUniqueDefaultValue;
		private bool alterTableModifyPrimaryDefaultValue;
		private bool alterTableModifyAMPDefaultValue;
		private bool alterTableModifyIndexDefaultValue;
		private bool alterTableModifyLparDefaultValue;
		private bool alterTableModifyRparDefaultValue;
		private bool alterTableReleaseRowsDeletedDefaultValue;
		private bool alterTableReleaseRowsAndDefaultValue;
		private bool alterTableReleaseRowsResetDefaultValue;
		private bool alterTableReleaseRowsLoadDefaultValue;
		private bool alterTableReleaseRowsIdentityDefaultValue;
		private bool castArgumentByDataAttributeCommaDefaultValue;
		private bool castArgumentByTypeCommaDefaultValue;
		private bool sourceValueTimeDefaultValue;
		private bool sourceValueZoneDefaultValue;
		private bool timeZoneValueTimeDefaultValue;
		private bool timeZoneValueZoneDefaultValue;
		private bool handlerMultipleStatementsBeginDefaultValue;
		private bool handlerMultipleStatementsEnd_DefaultValue;
		private bool createForeignTableStartMultisetDefaultValue;
		private bool usingExternalTableOptionEqualDefaultValue;
		private bool andStatisticsNoDefaultValue;
		private bool createTablePropertyCommaDefaultValue;
		private bool createTableStartTraceDefaultValue;
		private bool generatedAsTimeColumnSystemDefaultValue;
		private bool replaceViewStartRecursiveDefaultValue;
		private bool viewQueryLparDefaultValue;
		private bool viewQueryLpar2DefaultValue;
		private bool viewQueryRparDefaultValue;
		private bool viewQueryRpar2DefaultValue;
		private bool overrideOnErrorNotDefaultValue;
		private bool skewPercentDefaultValue;
		private bool storageOptionBytesDefaultValue;
		private bool notNullAttributeNotDefaultValue;
		private bool asLiteralAasDefaultValue;
		private bool localOrderByLocalDefaultValue;
		private bool xmlCommonFunctionsNameDefaultValue;
		private bool xmlElementCommaDefaultValue;
		private bool xmlElementComma1DefaultValue;
		private bool xmlElementComma2DefaultValue;
		private bool xmlForestCommaDefaultValue;
		private bool xmlValidateElementDefaultValue;
		private bool createGlopGrantSetDefaultValue;
		private bool dropGlopGrantSetDefaultValue;
		private bool jsonArrayAccessDoubleDotDefaultValue;
		private bool jsonObjectMemberAccessDotDefaultValue;
		private bool jsonObjectMemberAccessDoubleDotDefaultValue;
		private bool jsonWildcardAccessDotDefaultValue;
		private bool jsonWildcardAccessDoubleDotDefaultValue;
		private bool beginIsolatedLoadingConcurrentDefaultValue;
		private bool checkpointIsolatedLoadingConcurrentDefaultValue;
		private bool endIsolatedLoadingConcurrentDefaultValue;
		private bool isolatedLoadingInSessionInDefaultValue;
		private bool localConditionDeclarationForDefaultValue;
		private bool loggingLimitSqlTextAndDefaultValue;
		private bool loggingLimitSummaryAndDefaultValue;
		private bool loggingLimitThresholdAndDefaultValue;
		private bool loggingDetailedStatsUsageOptionDetailedDefaultValue;
		private bool loggingXmlPlanOptionVerboseDefaultValue;
		private bool beginLoggingDenialsDefaultValue;
		private bool beginLoggingWithDefaultValue;
		private bool beginLoggingTextDefaultValue;
		private bool endLoggingDenialsDefaultValue;
		private bool endLoggingWithDefaultValue;
		private bool endLoggingTextDefaultValue;
		private bool forSessionSetQueryBandVolatileDefaultValue;
		private bool functionTraceOptionEnabledTraceDefaultValue;
		private bool setQueryBandUpdateDefaultValue;
		private bool setSessionForIsolatedLoadingNoDefaultValue;
		private bool setSessionForIsolatedLoadingConcurrentDefaultValue;
		private bool insertValuesSequenceValuesDefaultValue;
		private bool statSemicolonDefaultValue;
		private bool batchReferencesSpecificationWithDefaultValue;
		private bool batchReferencesSpecificationNoDefaultValue;
		private bool batchReferencesSpecificationCheckDefaultValue;
		private bool batchReferencesSpecificationOption_DefaultValue;
		private bool alterTableToCurrentWithDefaultValue;
		private bool alterTableWithInsertIntoDefaultValue;
		private bool asClauseAasDefaultValue;
		private bool autoCompressNoDefaultValue;
		private bool collectSummaryDefaultValue;
		private bool collectColumnAsStatisticsAasDefaultValue;
		private bool collectIndexUniqueDefaultValue;
		private bool collectStatisticsAlternateOptimizerFormSummaryDefaultValue;
		private bool collectStatisticsAlternateOptimizerFormOnDefaultValue;
		private bool collectUsingMaxIntervalsOptionSystemDefaultValue;
		private bool collectUsingMaxValueLengthOptionSystemDefaultValue;
		private bool collectUsingSampleOptionSystemDefaultValue;
		private bool collectUsingSampleOptionNoDefaultValue;
		private bool collectUsingSampleOptionPercentDefaultValue;
		private bool collectUsingThresholdOptionSystemDefaultValue;
		private bool collectUsingThresholdOptionNoDefaultValue;
		private bool createErrorTableNoDefaultValue;
		private bool createErrorTableRlsDefaultValue;
		private bool createJoinIndexSystem_DefinedDefaultValue;
		private bool cursorWithReturnOnlyDefaultValue;
		private bool deferredByNameByDefaultValue;
		private bool deferredByNameNameDefaultValue;
		private bool deleteDatabaseDefaultValue;
		private bool deleteUserDefaultValue;
		private bool deleteAllDefaultValue;
		private bool derivedPeriodColumnAasDefaultValue;
		private bool dropTableTemporaryDefaultValue;
		private bool dropTableAllDefaultValue;
		private bool emptyExprCommaDefaultValue;
		private bool expandIntervalForDefaultValue;
		private bool expandIntervalAnchorPeriodDefaultValue;
		private bool expandOnAasDefaultValue;
		private bool indentNoDefaultValue;
		private bool indexUniqueDefaultValue;
		private bool indexAllDefaultValue;
		private bool indexCommaDefaultValue;
		private bool noPrimaryIndexCommaDefaultValue;
		private bool primaryAMPIndexDefaultValue;
		private bool primaryAMPCommaDefaultValue;
		private bool primaryIndexUniqueDefaultValue;
		private bool primaryIndexCommaDefaultValue;
		private bool timeSeriesPrimaryTimeIndexLparDefaultValue;
		private bool timeSeriesPrimaryTimeIndexRparDefaultValue;
		private bool inPredicateIsDefaultValue;
		private bool inRangeIsDefaultValue;
		private bool inRangeNotDefaultValue;
		private bool loadingNoDefaultValue;
		private bool lockingCommaDefaultValue;
		private bool lockingModeDefaultValue;
		private bool lockingNoWaitDefaultValue;
		private bool lockingQueryLparDefaultValue;
		private bool lockingQueryRparDefaultValue;
		private bool lockingReadTypeOverrideDefaultValue;
		private bool loggingErrorsAllDefaultValue;
		private bool macroArgumentLparDefaultValue;
		private bool macroArgumentRparDefaultValue;
		private bool macroArgumentAttributesCommaDefaultValue;
		private bool mergeStatementIntoDefaultValue;
		private bool mergeUsingValuesExpressionValuesDefaultValue;
		private bool externalSecurityTrustedDefaultValue;
		private bool fallbackOptionNoDefaultValue;
		private bool fallbackOptionProtectionDefaultValue;
		private bool journalBeforeDefaultValue;
		private bool mapColocationEqualDefaultValue;
		private bool tableFreeSpaceOptionPercentDefaultValue;
		private bool tableIsolatedLoadingOptionNoDefaultValue;
		private bool tableIsolatedLoadingOptionConcurrentDefaultValue;
		private bool tableJournalLocalOrNotLocalModifierOptionNotDefaultValue;
		private bool tableJournalOptionBeforeDefaultValue;
		private bool tableLogOptionNoDefaultValue;
		private bool tableMergeBlockRatioOptionAssignDefaultValue;
		private bool tableMergeBlockRatioOptionPercentDefaultValue;
		private bool paramFormatAsNameLparDefaultValue;
		private bool paramFormatAsNameRparDefaultValue;
		private bool partitionByLparDefaultValue;
		private bool partitionByRparDefaultValue;
		private bool partitionByCommaDefaultValue;
		private bool sampleClauseWithDefaultValue;
		private bool sampleClauseReplacementDefaultValue;
		private bool sampleClauseRandomizedDefaultValue;
		private bool sampleClauseAllocationDefaultValue;
		private bool showTableTemporaryDefaultValue;
		private bool dropStatisticsOnDefaultValue;
		private bool dropStatisticsIndexAtEndOnDefaultValue;
		private bool helpStatisticsCurrentDefaultValue;
		private bool helpStatisticsOnDefaultValue;
		private bool helpStatisticsQcdCurrentDefaultValue;
		private bool helpStatisticsQcdOnDefaultValue;
		private bool sampleIdSampleIdDefaultValue;
		private bool showStatisticsSummaryDefaultValue;
		private bool showStatisticsCurrentDefaultValue;
		private bool temporalColumnAasDefaultValue;
		private bool temporaryTemporaryDefaultValue;
		private bool timeOptionAsOfAasDefaultValue;
		private bool timeOptionAsOfOfDefaultValue;
		private bool timeOptionExpressionAndDefaultValue;
		private bool timeOptionValidTimeValidTimeDefaultValue;
		private bool topSetQuantifierPercentDefaultValue;
		private bool usingRequestModifierLparDefaultValue;
		private bool usingRequestModifierRparDefaultValue;
		private bool usingRequestModifierColumnLparDefaultValue;
		private bool usingRequestModifierColumnRparDefaultValue;
		private bool valuesSequenceSequencedDefaultValue;
		private bool whenElseElseDefaultValue;
		private bool windowOrderByResetDefaultValue;
		private bool windowOrderByWhenDefaultValue;
		private bool withClauseByDefaultValue;
		private bool withInsertIntoIntoDefaultValue;
		private bool withIsolatedLoadingNoDefaultValue;
		private bool withIsolatedLoadingConcurrentDefaultValue;
		private bool withNoBomNoDefaultValue;
		private bool proceduresTriggeredStatementLparDefaultValue;
		private bool proceduresTriggeredStatementRparDefaultValue;
		private bool createUserCommaDefaultValue;
		private bool createUserComma1DefaultValue;
		private bool createUserComma2DefaultValue;
		private bool dbaNotDefaultValue;
		private bool dropRoleExternalDefaultValue;
		private bool modifyUserCommaDefaultValue;
		private bool notDefaultNotDefaultValue;
		private bool passwordAttributesDefaultValue;


		#region Create Methods

		/// <summary>
		/// Builds a RANGE node. The RANGE keyword is made here and carries the caller's comments.
		/// The values node is passed on unchanged, with no null check, so a null argument reaches
		/// the constructor as null.
		/// </summary>
		[global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		public TdRangeExpression RangeExpression(
			TdAbstractRangeExpression rangeExpressionValues,
			Comments comments = default
		) {
			// The keyword is made before the call, so CreateRangeExpression only ever receives
			// finished tokens.
			return this.CreateRangeExpression(
				range: SqlEmit.Instance.Keyword(global::Miberia.AnsiSql.AST.Keyword.Range, comments),
				rangeExpressionValues: rangeExpressionValues
			);
		}

		/// <summary>
		/// Like every internal Create method in this class, it does no defaulting or wrapping.
		/// Callers must pass tokens, Options and sequences that are already normalized, which the
		/// public twin takes care of.
		/// </summary>
		[global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		internal TdRangeExpression CreateRangeExpression(
			SqlKeyword range,
			TdAbstractRangeExpression rangeExpressionValues
		) {
			return new TdRangeExpression(
				range: range,
				rangeExpressionValues: rangeExpressionValues
			);
		}

		/// <summary>
		/// BETWEEN node. A null expressionSequence becomes Sequence.Empty, so the node never holds
		/// a null list. The optional unknown part goes through Option.New, and only the BETWEEN
		/// keyword gets the caller's comments.
		/// </summary>
		[global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		public TdRangeExpressionBetween RangeExpressionBetween(
			Sequence<TdRangeExpressionStartEach, SqlComma> expressionSequence = default,
			TdNoRangeUnknown unknownValue = default,
			Comments comments = default
		) {
			return this.CreateRangeExpressionBetween(
				between: SqlEmit.Instance.Keyword(global::Miberia.AnsiSql.AST.Keyword.Between, comments),
				expressionSequence: expressionSequence ?? global::Zenletia.Common.AST.Sequence<TdRangeExpressionStartEach, SqlComma>.Empty,
				unknownValue: Option.New(unknownValue)
			);
		}

		/// <summary>
		/// Receives the sequence after the null swap and the unknown part already wrapped as an
		/// Option.
		/// </summary>
		[global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		internal TdRangeExpressionBetween CreateRangeExpressionBetween(
			SqlKeyword between,
			Sequence<TdRangeExpressionStartEach, SqlComma> expressionSequence,
			Option<TdNoRangeUnknown> unknownValue
		) {
			return new TdRangeExpressionBetween(
				between: between,
				expressionSequence: expressionSequence,
				unknownValue: unknownValue
			);
		}

		/// <summary>
		/// Unlike most builders here, a missing argument is not turned into an empty Option. A null
		/// noRange is replaced by a node from Instance.NoRange(), so the result is not built from
		/// null.
		/// </summary>
		[global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		public TdRangeExpressionNoRange RangeExpressionNoRange(
			TdNoRange noRange = default
		) {
			// Checked before the Create call because CreateRangeExpressionNoRange stores whatever
			// it is given.
			if (noRange == null) {
				noRange = Instance.NoRange();
			}
			return this.CreateRangeExpressionNoRange(
				noRange: noRange
			);
		}

		[global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		internal TdRangeExpressionNoRange CreateRangeExpressionNoRange(
			TdNoRange noRange
		) {
			return new TdRangeExpressionNoRange(
				noRange: noRange
			);
		}

		/// <summary>
		/// Pairs a required range expression with an optional EACH size. No keyword is made here,
		/// which is why this method has no comments parameter.
		/// </summary>
		[global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		public TdRangeExpressionStartEach RangeExpressionStartEach(
			TdRangeNExpression expression,
			TdEachRangeSize each = default
		) {
			// Only the EACH part is optional, so only it is wrapped with Option.New. The
			// expression passes through as given.
			return this.CreateRangeExpressionStartEach(
				expression: expression,
				each: Option.New(each)
			);
		}

		[global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		internal TdRangeExpressionStartEach CreateRangeExpressionStartEach(
			TdRangeNExpression expression,
			Option<TdEachRangeSize> each
		) {
			return new TdRangeExpressionStartEach(
				expression: expression,
				each: each
			);
		}

		/// <summary>
		/// UNKNOWN keyword node. The caller's comments attach to its single token.
		/// </summary>
		[global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		public TdRangeExpressionUnknown RangeExpressionUnknown(
			Comments comments = default
		) {
			return this.CreateRangeExpressionUnknown(
				unknown: SqlEmit.Instance.Keyword(global::Miberia.AnsiSql.AST.Keyword.Unknown, comments)
			);
		}

		[global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		internal TdRangeExpressionUnknown CreateRangeExpressionUnknown(
			SqlKeyword unknown
		) {
			return new TdRangeExpressionUnknown(
				unknown: unknown
			);
		}

		/// <summary>
		/// Wraps an existing WHERE clause as a range expression without changing it.
		/// </summary>
		[global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		public TdRangeExpressionWhere RangeExpressionWhere(
			SqlWhereClause where
		) {
			return this.CreateRangeExpressionWhere(
				where: where
			);
		}

		[global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		internal TdRangeExpressionWhere CreateRangeExpressionWhere(
			SqlWhereClause where
		) {
			return new TdRangeExpressionWhere(
				where: where
			);
		}

		/// <summary>
		/// The action is a Choice between an ADD and a DROP range node and is passed through as
		/// given. Only the optional WITH part is wrapped with Option.New.
		/// </summary>
		[global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		public TdAddDropRangeExpressionWith AddDropRangeExpressionWith(
			Choice<TdAddRangeExpression, TdDropRangeExpression> action,
			TdWithInsertDelete with = default
		) {
			return this.CreateAddDropRangeExpressionWith(
				action: action,
				with: Option.New(with)
			);
		}

		[global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		internal TdAddDropRangeExpressionWith CreateAddDropRangeExpressionWith(
			Choice<TdAddRangeExpression, TdDropRangeExpression> action,
			Option<TdWithInsertDelete> with
		) {
			return new TdAddDropRangeExpressionWith(
				action: action,
				with: with
			);
		}

		/// <summary>
		/// ADD keyword, built with the caller's comments, followed by the given range expression.
		/// </summary>
		[global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		public TdAddRangeExpression AddRangeExpression(
			TdRangeExpression rangeExpression,
			Comments comments = default
		) {
			return this.CreateAddRangeExpression(
				add: SqlEmit.Instance.Keyword(global::Miberia.AnsiSql.AST.Keyword.Add, comments),
				rangeExpression: rangeExpression
			);
		}

		[global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		internal TdAddRangeExpression CreateAddRangeExpression(
			SqlKeyword add,
			TdRangeExpression rangeExpression
		) {
			return new TdAddRangeExpression(
				add: add,
				rangeExpression: rangeExpression
			);
		}

		/// <summary>
		/// Builds PARTITION BY with optional parentheses around the level list. The comments value
		/// is passed to every token built here: PARTITION, BY and any parenthesis. Each of lpar and
		/// rpar is resolved on its own: an explicit true or false wins, and null falls back to the
		/// field default. Trace: lpar true and rpar null, with the rpar default false, gives
		/// PARTITION BY, an opening parenthesis and the levels, but no closing token.
		/// </summary>
		[global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		public TdAlterPartitioningPartition AlterPartitioningPartition(
			bool? lpar = default,
			Sequence<TdPartitioningLevel, SqlComma> partitioningLevel = default,
			bool? rpar = default,
			TdWithInsertDelete firstWith = default,
			Comments comments = default
		) {
			// A null partitioningLevel becomes an empty sequence, so the node can be built with no
			// levels. firstWith is wrapped with Option.New.
			return this.CreateAlterPartitioningPartition(
				partition: SqlEmit.Instance.Keyword(global::Miberia.AnsiSql.AST.Keyword.Partition, comments),
				by: SqlEmit.Instance.Keyword(global::Miberia.AnsiSql.AST.Keyword.By, comments),
				lpar: ((lpar ?? this.alterPartitioningPartitionLparDefaultValue) ? SqlEmit.Instance.Punctuator(global::Miberia.AnsiSql.AST.Punctuator.Lpar, comments) : global::Zenletia.Common.AST.Option<SqlPunctuator>.Empty),
				partitioningLevel: partitioningLevel ?? global::Zenletia.Common.AST.Sequence<TdPartitioningLevel, SqlComma>.Empty,
				rpar: ((rpar ?? this.alterPartitioningPartitionRparDefaultValue) ? SqlEmit.Instance.Punctuator(global::Miberia.AnsiSql.AST.Punctuator.Rpar, comments) : global::Zenletia.Common.AST.Option<SqlPunctuator>.Empty),
				firstWith: Option.New(firstWith)
			);
		}

		/// <summary>
		/// Argument order follows the clause: the keywords, the optional opening parenthesis, the
		/// levels, the optional closing parenthesis, then the optional WITH part.
		/// </summary>
		[global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		internal TdAlterPartitioningPartition CreateAlterPartitioningPartition(
			SqlKeyword partition,
			SqlKeyword by,
			Option<SqlPunctuator> lpar,
			Sequence<TdPartitioningLevel, SqlComma> partitioningLevel,
			Option<SqlPunctuator> rpar,
			Option<TdWithInsertDelete> firstWith
		) {
			return new TdAlterPartitioningPartition(
				partition: partition,
				by: by,
				lpar: lpar,
				partitioningLevel: partitioningLevel,
				rpar: rpar,
				firstWith: firstWith
			);
		}

		/// <summary>
		/// DROP range node with an optional ADD range node after it, so a DROP and an ADD can live
		/// in one node. The DROP keyword gets the caller's comments.
		/// </summary>
		[global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		public TdDropRangeExpression DropRangeExpression(
			TdRangeExpression rangeExpression,
			TdAddRangeExpression addRangeExpression = default,
			Comments comments = default
		) {
			// The ADD node keeps its own keyword and comments, which are made by
			// AddRangeExpression and not here.
			return this.CreateDropRangeExpression(
				drop: SqlEmit.Instance.Keyword(global::Miberia.AnsiSql.AST.Keyword.Drop, comments),
				rangeExpression: rangeExpression,
				addRangeExpression: Option.New(addRangeExpression)
			);
		}

		[global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		internal TdDropRangeExpression CreateDropRangeExpression(
			SqlKeyword drop,
			TdRangeExpression rangeExpression,
			Option<TdAddRangeExpression> addRangeExpression
		) {
			return new TdDropRangeExpression(
				drop: drop,
				rangeExpression: rangeExpression,
				addRangeExpression: addRangeExpression
			);
		}

		/// <summary>
		/// Mixes two keyword sets. NOT comes from the shared ANSI keywords through
		/// SqlEmit.Instance, while PARTITIONED is a dialect keyword from this class's Instance.
		/// That is why the node holds an SqlKeyword and a TdKeyword, and both get the same comments
		/// value.
		/// </summary>
		[global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		public TdNotPartitioned NotPartitioned(
			Comments comments = default
		) {
			return this.CreateNotPartitioned(
				not: SqlEmit.Instance.Keyword(global::Miberia.AnsiSql.AST.Keyword.Not, comments),
				partitioned: Instance.Keyword(global::Miberia.T12Data.Sql.Ast.Keyword.Partitioned, comments)
			);
		}

		[global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		internal TdNotPartitioned CreateNotPartitioned(
			SqlKeyword not,
			TdKeyword partitioned
		) {
			return new TdNotPartitioned(
				not: not,
				partitioned: partitioned
			);
		}

		/// <summary>
		/// ADD keyword followed by a required normalize option. The option passes through
		/// unchanged.
		/// </summary>
		[global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		public TdAlterTableAddNormalize AlterTableAddNormalize(
			TdNormalizeOption normalize,
			Comments comments = default
		) {
			return this.CreateAlterTableAddNormalize(
				add: SqlEmit.Instance.Keyword(global::Miberia.AnsiSql.AST.Keyword.Add, comments),
				normalize: normalize
			);
		}

		[global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		internal TdAlterTableAddNormalize CreateAlterTableAddNormalize(
			SqlKeyword add,
			TdNormalizeOption normalize
		) {
			return new TdAlterTableAddNormalize(
				add: add,
				normalize: normalize
			);
		}

		/// <summary>
		/// Builds ADD, then an optional keyword, optional parentheses around the column list, and
		/// an optional trailing node. Both optional nodes are wrapped with Option.New. The
		/// parentheses come from the nullable flags and their field defaults, and a null column
		/// list becomes an empty sequence. Trace: with every argument left out and both defaults
		/// false, the node holds just the ADD token plus empty parts.
		/// </summary>
		[global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		public TdAlterOptionsAddColumnName AlterOptionsAddColumnName(
			TdColumnRowSystemKeyword keyword = default,
			bool? lpar = default,
			Sequence<SqlTableElement, SqlComma> columnValue = default,
			bool? rpar = default,
			TdIntoOrAutoCompress nodeValue = default,
			Comments comments = default
		) {
			// Every token built here, ADD and either parenthesis, gets the same comments value.
			return this.CreateAlterOptionsAddColumnName(
				add: SqlEmit.Instance.Keyword(global::Miberia.AnsiSql.AST.Keyword.Add, comments),
				keyword: Option.New(keyword),
				lpar: ((lpar ?? this.alterOptionsAddColumnNameLparDefaultValue) ? SqlEmit.Instance.Punctuator(global::Miberia.AnsiSql.AST.Punctuator.Lpar, comments) : global::Zenletia.Common.AST.Option<SqlPunctuator>.Empty),
				columnValue: columnValue ?? global::Zenletia.Common.AST.Sequence<SqlTableElement, SqlComma>.Empty,
				rpar: ((rpar ?? this.alterOptionsAddColumnNameRparDefaultValue) ? SqlEmit.Instance.Punctuator(global::Miberia.AnsiSql.AST.Punctuator.Rpar, comments) : global::Zenletia.Common.AST.Option<SqlPunctuator>.Empty),
				nodeValue: Option.New(nodeValue)
			);
		}

		[global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		internal TdAlterOptionsAddColumnName CreateAlterOptionsAddColumnName(
			SqlKeyword add,
			Option<TdColumnRowSystemKeyword> keyword,
			Option<SqlPunctuator> lpar,
			Sequence<SqlTableElement, SqlComma> columnValue,
			Option<SqlPunctuator> rpar,
			Option<TdIntoOrAutoCompress> nodeValue
		) {
			return new TdAlterOptionsAddColumnName(
				add: add,
				keyword: keyword,
				lpar: lpar,
				columnValue: columnValue,
				rpar: rpar,
				nodeValue: nodeValue
			);
		}

		/// <summary>
		/// A null columnNames becomes an empty sequence, so the node can hold ADD CONSTRAINT with
		/// no names. ADD and CONSTRAINT share the caller's comments.
		/// </summary>
		[global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		public TdAlterOptionsAddColumnNameConstraint AlterOptionsAddColumnNameConstraint(
			Sequence<SqlName, SqlComma> columnNames = default,
			Comments comments = default
		) {
			// The arguments are passed in the order add, columnNames, constraint, so the name list
			// sits between the two keywords.
			return this.CreateAlterOptionsAddColumnNameConstraint(
				add: SqlEmit.Instance.Keyword(global::Miberia.AnsiSql.AST.Keyword.Add, comments),
				columnNames: columnNames ?? global::Zenletia.Common.AST.Sequence<SqlName, SqlComma>.Empty,
				constraint: SqlEmit.Instance.Keyword(global::Miberia.AnsiSql.AST.Keyword.Constraint, comments)
			);
		}

		[global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		internal TdAlterOptionsAddColumnNameConstraint CreateAlterOptionsAddColumnNameConstraint(
			SqlKeyword add,
			Sequence<SqlName, SqlComma> columnNames,
			SqlKeyword constraint
		) {
			return new TdAlterOptionsAddColumnNameConstraint(
				add: add,
				columnNames: columnNames,
				constraint: constraint
			);
		}

		/// <summary>
		/// Builds DROP, then an optional CONSTRAINT, an optional name and CHECK. CONSTRAINT is
		/// present when constraint is true, or when it is null and the field default is true. CHECK
		/// is always built and comes after the optional name.
		/// </summary>
		[global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		public TdAlterOptionsDropCheck AlterOptionsDropCheck(
			bool? constraint = default,
			SqlName name = default,
			Comments comments = default
		) {
			// Trace: with constraint null, a false default and name null, the call carries DROP
			// and CHECK plus two empty-or-wrapped optional parts.
			return this.CreateAlterOptionsDropCheck(
				drop: SqlEmit.Instance.Keyword(global::Miberia.AnsiSql.AST.Keyword.Drop, comments),
				constraint: ((constraint ?? this.alterOptionsDropCheckConstraintDefaultValue) ? SqlEmit.Instance.Keyword(global::Miberia.AnsiSql.AST.Keyword.Constraint, comments) : global::Zenletia.Common.AST.Option<SqlKeyword>.Empty),
				name: Option.New(name),
				check: SqlEmit.Instance.Keyword(global::Miberia.AnsiSql.AST.Keyword.Check, comments)
			);
		}

		[global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		internal TdAlterOptionsDropCheck CreateAlterOptionsDropCheck(
			SqlKeyword drop,
			Option<SqlKeyword> constraint,
			Option<SqlName> name,
			SqlKeyword check
		) {
			return new TdAlterOptionsDropCheck(
				drop: drop,
				constraint: constraint,
				name: name,
				check: check
			);
		}

		/// <summary>
		/// Fixed DROP CONSTRAINT form. Both keywords are always built and the name is required, so
		/// no Option is involved.
		/// </summary>
		[global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		public TdAlterOptionsDropConstraintName AlterOptionsDropConstraintName(
			SqlName name,
			Comments comments = default
		) {
			return this.CreateAlterOptionsDropConstraintName(
				drop: SqlEmit.Instance.Keyword(global::Miberia.AnsiSql.AST.Keyword.Drop, comments),
				constraint: SqlEmit.Instance.Keyword(global::Miberia.AnsiSql.AST.Keyword.Constraint, comments),
				name: name
			);
		}

		[global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		internal TdAlterOptionsDropConstraintName CreateAlterOptionsDropConstraintName(
			SqlKeyword drop,
			SqlKeyword constraint,
			SqlName name
		) {
			return new TdAlterOptionsDropConstraintName(
				drop: drop,
				constraint: constraint,
				name: name
			);
		}

		/// <summary>
		/// Builds DROP, then an optional CONSTRAINT keyword, an optional name and a required
		/// foreign-constraint definition. The CONSTRAINT flag falls back to
		/// alterOptionsDropForeignConstraintDefaultValue when null, the same way
		/// AlterOptionsDropCheck does.
		/// </summary>
		[global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		public TdAlterOptionsDropForeign AlterOptionsDropForeign(
			SqlReferentialConstraintDefinition foreignNode,
			bool? constraint = default,
			SqlName name = default,
			Comments comments = default
		) {
			// The foreign definition is passed through as given, with no null check. DROP and any
			// CONSTRAINT token share the caller's comments.
			return this.CreateAlterOptionsDropForeign(
				drop: SqlEmit.Instance.Keyword(global::Miberia.AnsiSql.AST.Keyword.Drop, comments),
				constraint: ((constraint ?? this.alterOptionsDropForeignConstraintDefaultValue) ? SqlEmit.Instance.Keyword(global::Miberia.AnsiSql.AST.Keyword.Constraint, comments) : global::Zenletia.Common.AST.Option<SqlKeyword>.Empty),
				name: Option.New(name),
				foreignNode: foreignNode
			);
		}
		#endregion
	}
}
