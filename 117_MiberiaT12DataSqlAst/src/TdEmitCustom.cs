/*
 * Builds syntax-tree nodes for statistics collection clauses, column partitioning, column
 * definitions and a few other clauses, using pairs of methods. A public method takes the parts a
 * caller must choose and builds whatever fixed keyword and punctuator tokens the clause needs.
 * Shared keywords come through SqlEmit.Instance, and this class's own keywords come through
 * Instance. The public method wraps optional arguments with Option.New, replaces null sequences
 * with empty ones and resolves nullable flags against per-option default fields, then passes
 * everything to an internal Create method. Most Create methods just call the node's constructor
 * with the parts in the node's order.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common.AST;
using Miberia.AnsiSql.AST;
using AnsiKeyword = Miberia.AnsiSql.AST.Keyword;

namespace Miberia.T12Data.Sql.Ast
{
	public partial class TdEmit
	{
		/// <summary>
		/// Wraps the sequence in Lpar and Rpar punctuators, and both receive the same comments
		/// value. A null sequence becomes Sequence.Empty, so the node always holds a list between
		/// the parentheses, even if it is empty.
		/// </summary>
		[ExcludeFromCodeCoverage]
		public TdCollectColumnMultipleData CollectColumnMultipleData(Sequence<TdCollectColumnSequenceData, SqlComma> sequenceData = null, TdCollectColumnAsStatistics asStatistic = null, Comments comments = default(Comments))
		{
			return CreateCollectColumnMultipleData(SqlEmit.Instance.Punctuator(Punctuator.Lpar, comments), null == sequenceData ? Sequence<TdCollectColumnSequenceData, SqlComma>.Empty : sequenceData, SqlEmit.Instance.Punctuator(Punctuator.Rpar, comments), Option.New(asStatistic));
		}
		/// <summary>
		/// Takes finished tokens and an Option in the order the node stores them. No defaulting
		/// happens here, so a sequence passed straight to this method reaches the constructor
		/// exactly as given.
		/// </summary>
		[ExcludeFromCodeCoverage]
		internal TdCollectColumnMultipleData CreateCollectColumnMultipleData(SqlPunctuator lpar, Sequence<TdCollectColumnSequenceData, SqlComma> sequenceData, SqlPunctuator rpar, Option<TdCollectColumnAsStatistics> asStatistic)
		{
			return new TdCollectColumnMultipleData(lpar, sequenceData, rpar, asStatistic);
		}

		/// <summary>partition CISEL</summary>
		[ExcludeFromCodeCoverage]
		public TdCollectColumnPartition CollectColumnPartition(Comments comments = default(Comments))
		{
			// PARTITION is taken from the ANSI keyword set through SqlEmit, not from this class's
			// own keyword set.
			return CreateCollectColumnPartition(SqlEmit.Instance.Keyword(AnsiKeyword.Partition, comments));
		}
		[ExcludeFromCodeCoverage]
		internal TdCollectColumnPartition CreateCollectColumnPartition(SqlKeyword partition)
		{
			return new TdCollectColumnPartition(partition);
		}
		[ExcludeFromCodeCoverage]
		public TdCollectColumnSequenceData CollectColumnSequenceData(Choice<TdCollectColumnSingleData, SqlKeyword> sequenceData)
		{
			// The choice between a single-data node and a bare keyword is passed through
			// unchanged, and no tokens are built, so this method and its Create method produce the
			// same node.
			return CreateCollectColumnSequenceData(sequenceData);
		}
		[ExcludeFromCodeCoverage]
		internal TdCollectColumnSequenceData CreateCollectColumnSequenceData(Choice<TdCollectColumnSingleData, SqlKeyword> sequenceData)
		{
			return new TdCollectColumnSequenceData(sequenceData);
		}

		/// <summary>blow for CISEL</summary>
		[ExcludeFromCodeCoverage]
		public TdCollectColumnSingleData CollectColumnSingleData(Choice<SqlExpr, SqlName> singleData, TdCollectColumnAsStatistics asStatistic = null)
		{
			// Unlike the multiple-data form, no parentheses are built here; only the optional AS
			// statistics part is wrapped.
			return CreateCollectColumnSingleData(singleData, Option.New(asStatistic));
		}
		[ExcludeFromCodeCoverage]
		internal TdCollectColumnSingleData CreateCollectColumnSingleData(Choice<SqlExpr, SqlName> singleData, Option<TdCollectColumnAsStatistics> asStatistic)
		{
			return new TdCollectColumnSingleData(singleData, asStatistic);
		}

		/// <summary>CISEL</summary>
		[ExcludeFromCodeCoverage]
		public TdCollectColumnStatistics CollectColumnStatistics(SqlName satisticsName)
		{
			return CreateCollectColumnStatistics(satisticsName);
		}
		[ExcludeFromCodeCoverage]
		internal TdCollectColumnStatistics CreateCollectColumnStatistics(SqlName satisticsName)
		{
			return new TdCollectColumnStatistics(satisticsName);
		}

		/// <summary>from pdatbl_cis,pjtlpi_cis,pbtr_cis</summary>
		[ExcludeFromCodeCoverage]
		public TdCollectFromOption CollectFromOption(TdTemporary tableOrIndex, TdCollectColumn column = null, Comments comments = default(Comments))
		{
			// The FROM keyword is built with the given comments. The table-or-index node is
			// required, while the column part is optional and wrapped in an Option.
			return CreateCollectFromOption(SqlEmit.Instance.Keyword(AnsiKeyword.From, comments), tableOrIndex, Option.New(column));
		}
		[ExcludeFromCodeCoverage]
		internal TdCollectFromOption CreateCollectFromOption(SqlKeyword from, TdTemporary tableOrIndex, Option<TdCollectColumn> column)
		{
			return new TdCollectFromOption(from, tableOrIndex, column);
		}

		/// <summary>[UNIQUE|UNIQUE PRIMARY INDEX]index indexname</summary>
		[ExcludeFromCodeCoverage]
		public TdCollectIndex CollectIndex(SqlName indexName, bool? unique = null, Comments comments = default(Comments))
		{
			// UNIQUE is present only when the flag resolves to true: an explicit value wins, and
			// null falls back to collectIndexUniqueDefaultValue. For example, CollectIndex(name,
			// false) gives an empty option whatever the default is, while CollectIndex(name)
			// depends on that field. INDEX is always built, and both keywords receive the same
			// comments.
			return CreateCollectIndex((unique.HasValue ? unique.Value : collectIndexUniqueDefaultValue) ? Option.New(SqlEmit.Instance.Keyword(AnsiKeyword.Unique, comments)) : Option<SqlKeyword>.Empty, SqlEmit.Instance.Keyword(AnsiKeyword.Index, comments), indexName);
		}
		[ExcludeFromCodeCoverage]
		internal TdCollectIndex CreateCollectIndex(Option<SqlKeyword> unique, SqlKeyword index, SqlName indexName)
		{
			return new TdCollectIndex(unique, index, indexName);
		}
		[ExcludeFromCodeCoverage]
		public TdCollectIndexDefinition CollectIndexDefinition(TdIndexDefinition indexDefinition)
		{
			return CreateCollectIndexDefinition(indexDefinition);
		}
		[ExcludeFromCodeCoverage]
		internal TdCollectIndexDefinition CreateCollectIndexDefinition(TdIndexDefinition indexDefinition)
		{
			return new TdCollectIndexDefinition(indexDefinition);
		}

		/// <summary>collect [summary|keyword] statistics via optimizer [using ([system]maxintervals[for current],[system]sample|sample [1-100000 | n percent ][for current], [system]maxvaluelength[for current]], [system][no]threshold [1-3660|n percent|n days[for current]])]{columnorindex...|indexnumber| (indexname...)}[,...][ from [temporary|volatile]tableorindexname [{temporary|volatile} tablename]][on {temporary|volatile}tableorindexname]</summary>
		[ExcludeFromCodeCoverage]
		public TdCollectStatisticsAlternateOptimizerForm CollectStatisticsAlternateOptimizerForm(TdStatisticsStat statistics, SqlName tableOrIndexName, bool? summary = null, TdCollectUsing collectUsing = null, bool? on = null, TemporaryVolatileKeyword? temporaryOrVolatile = null, TdCollectExpr columnOrIndex = null, TdCollectFromOption fromOption = null, Comments comments = default(Comments))
		{
			// Optional parts are resolved in three ways. The summary and on flags fall back to
			// their default fields when null. TemporaryOrVolatile is a nullable enum that is
			// turned into a keyword node only when it has a value. The remaining nodes go through
			// Option.New. SUMMARY comes from this class's keyword set, while COLLECT and ON come
			// from the ANSI set. The arguments are then reordered, so statistics follows the
			// optional SUMMARY and the table name follows ON and the temporary keyword.
			return CreateCollectStatisticsAlternateOptimizerForm(SqlEmit.Instance.Keyword(AnsiKeyword.Collect, comments), (summary.HasValue ? summary.Value : collectStatisticsAlternateOptimizerFormSummaryDefaultValue) ? Option.New(Instance.Keyword(global::Miberia.T12Data.Sql.Ast.Keyword.Summary, comments)) : Option<TdKeyword>.Empty, statistics, Option.New(collectUsing), (on.HasValue ? on.Value : collectStatisticsAlternateOptimizerFormOnDefaultValue) ? Option.New(SqlEmit.Instance.Keyword(AnsiKeyword.On, comments)) : Option<SqlKeyword>.Empty, temporaryOrVolatile.HasValue ? Option.New(Instance.TemporaryVolatileKeyword(temporaryOrVolatile.Value, comments)) : Option<TdTemporaryVolatileKeyword>.Empty, tableOrIndexName, Option.New(columnOrIndex), Option.New(fromOption));
		}
		[ExcludeFromCodeCoverage]
		internal TdCollectStatisticsAlternateOptimizerForm CreateCollectStatisticsAlternateOptimizerForm(SqlKeyword collect, Option<TdKeyword> summary, TdStatisticsStat statistics, Option<TdCollectUsing> collectUsing, Option<SqlKeyword> on, Option<TdTemporaryVolatileKeyword> temporaryOrVolatile, SqlName tableOrIndexName, Option<TdCollectExpr> columnOrIndex, Option<TdCollectFromOption> fromOption)
		{
			// Plain constructor call: no flag defaults are applied here, so callers must pass
			// Options that are already built.
			return new TdCollectStatisticsAlternateOptimizerForm(collect, summary, statistics, collectUsing, on, temporaryOrVolatile, tableOrIndexName, columnOrIndex, fromOption);
		}

		/// <summary>using ([system]maxintervals[for current],[system]sample|sample [1-100000 | n percent ][for current], [system]maxvaluelength[for current]], [system][no]threshold [1-3660|n percent|n days[for current]])</summary>
		[ExcludeFromCodeCoverage]
		public TdCollectUsing CollectUsing(Sequence<TdCollectUsingOptions, SqlAndKeyword> usingOptions = null, Comments comments = default(Comments))
		{
			// A null options list becomes an empty sequence, giving a USING node with no options.
			// Unlike the column list, this clause gets no parentheses here.
			return CreateCollectUsing(SqlEmit.Instance.Keyword(AnsiKeyword.Using, comments), null == usingOptions ? Sequence<TdCollectUsingOptions, SqlAndKeyword>.Empty : usingOptions);
		}
		[ExcludeFromCodeCoverage]
		internal TdCollectUsing CreateCollectUsing(SqlKeyword @using, Sequence<TdCollectUsingOptions, SqlAndKeyword> usingOptions)
		{
			return new TdCollectUsing(@using, usingOptions);
		}

		/// <summary>maxintervals[for current]</summary>
		[ExcludeFromCodeCoverage]
		public TdCollectUsingMaxIntervalsOption CollectUsingMaxIntervalsOption(bool? system = null, SqlLiteral number = null, TdForCurrent forCurrent = null, Comments comments = default(Comments))
		{
			// SYSTEM is added only when the flag resolves to true, taken from the argument or else
			// from collectUsingMaxIntervalsOptionSystemDefaultValue. MAXINTERVALS is always built,
			// from this class's keyword set. The number literal and the FOR CURRENT part are both
			// optional.
			return CreateCollectUsingMaxIntervalsOption((system.HasValue ? system.Value : collectUsingMaxIntervalsOptionSystemDefaultValue) ? Option.New(SqlEmit.Instance.Keyword(AnsiKeyword.System, comments)) : Option<SqlKeyword>.Empty, Instance.Keyword(global::Miberia.T12Data.Sql.Ast.Keyword.MaxIntervals, comments), Option.New(number), Option.New(forCurrent));
		}
		[ExcludeFromCodeCoverage]
		internal TdCollectUsingMaxIntervalsOption CreateCollectUsingMaxIntervalsOption(Option<SqlKeyword> system, TdKeyword maxIntervals, Option<SqlLiteral> number, Option<TdForCurrent> forCurrent)
		{
			return new TdCollectUsingMaxIntervalsOption(system, maxIntervals, number, forCurrent);
		}

		/// <summary>maxvaluelength[for current]</summary>
		[ExcludeFromCodeCoverage]
		public TdCollectUsingMaxValueLengthOption CollectUsingMaxValueLengthOption(bool? system = null, SqlLiteral number = null, TdForCurrent forCurrent = null, Comments comments = default(Comments))
		{
			// Same shape as the max-intervals option. It differs only in the keyword it builds and
			// in reading collectUsingMaxValueLengthOptionSystemDefaultValue for SYSTEM.
			return CreateCollectUsingMaxValueLengthOption((system.HasValue ? system.Value : collectUsingMaxValueLengthOptionSystemDefaultValue) ? Option.New(SqlEmit.Instance.Keyword(AnsiKeyword.System, comments)) : Option<SqlKeyword>.Empty, Instance.Keyword(global::Miberia.T12Data.Sql.Ast.Keyword.MaxValueLength, comments), Option.New(number), Option.New(forCurrent));
		}
		[ExcludeFromCodeCoverage]
		internal TdCollectUsingMaxValueLengthOption CreateCollectUsingMaxValueLengthOption(Option<SqlKeyword> system, TdKeyword maxValueLength, Option<SqlLiteral> number, Option<TdForCurrent> forCurrent)
		{
			return new TdCollectUsingMaxValueLengthOption(system, maxValueLength, number, forCurrent);
		}

		/// <summary>[system] [no] sample [1-100000 | n percent ][for current]</summary>
		[ExcludeFromCodeCoverage]
		public TdCollectUsingSampleOption CollectUsingSampleOption(bool? system = null, bool? no = null, SqlLiteral number = null, bool? percent = null, TdForCurrent forCurrent = null, Comments comments = default(Comments))
		{
			// Three flags are resolved independently, each from its argument or its own default
			// field: SYSTEM, NO and PERCENT. For example, CollectUsingSampleOption(number: n,
			// percent: true) yields PERCENT after the number. SYSTEM and NO then follow
			// collectUsingSampleOptionSystemDefaultValue and
			// collectUsingSampleOptionNoDefaultValue. SAMPLE itself is always built from this
			// class's keyword set.
			return CreateCollectUsingSampleOption((system.HasValue ? system.Value : collectUsingSampleOptionSystemDefaultValue) ? Option.New(SqlEmit.Instance.Keyword(AnsiKeyword.System, comments)) : Option<SqlKeyword>.Empty, (no.HasValue ? no.Value : collectUsingSampleOptionNoDefaultValue) ? Option.New(SqlEmit.Instance.Keyword(AnsiKeyword.No, comments)) : Option<SqlKeyword>.Empty, Instance.Keyword(global::Miberia.T12Data.Sql.Ast.Keyword.Sample, comments), Option.New(number), (percent.HasValue ? percent.Value : collectUsingSampleOptionPercentDefaultValue) ? Option.New(SqlEmit.Instance.Keyword(AnsiKeyword.Percent, comments)) : Option<SqlKeyword>.Empty, Option.New(forCurrent));
		}
		[ExcludeFromCodeCoverage]
		internal TdCollectUsingSampleOption CreateCollectUsingSampleOption(Option<SqlKeyword> system, Option<SqlKeyword> no, TdKeyword sample, Option<SqlLiteral> number, Option<SqlKeyword> percent, Option<TdForCurrent> forCurrent)
		{
			return new TdCollectUsingSampleOption(system, no, sample, number, percent, forCurrent);
		}

		/// <summary>[system] [no] threshold [1-3660|n percent|n days[for current]]</summary>
		[ExcludeFromCodeCoverage]
		public TdCollectUsingThresholdOption CollectUsingThresholdOption(bool? system = null, bool? no = null, SqlLiteral number = null, TdDaysOrPercent daysOrPercent = null, TdForCurrent forCurrent = null, Comments comments = default(Comments))
		{
			// SYSTEM and NO are flags resolved as in the sample option. The unit after the number
			// is different: it is not a PERCENT flag but a TdDaysOrPercent node supplied by the
			// caller, so that node must be built beforehand and is only wrapped here.
			return CreateCollectUsingThresholdOption((system.HasValue ? system.Value : collectUsingThresholdOptionSystemDefaultValue) ? Option.New(SqlEmit.Instance.Keyword(AnsiKeyword.System, comments)) : Option<SqlKeyword>.Empty, (no.HasValue ? no.Value : collectUsingThresholdOptionNoDefaultValue) ? Option.New(SqlEmit.Instance.Keyword(AnsiKeyword.No, comments)) : Option<SqlKeyword>.Empty, Instance.Keyword(global::Miberia.T12Data.Sql.Ast.Keyword.Threshold, comments), Option.New(number), Option.New(daysOrPercent), Option.New(forCurrent));
		}
		[ExcludeFromCodeCoverage]
		internal TdCollectUsingThresholdOption CreateCollectUsingThresholdOption(Option<SqlKeyword> system, Option<SqlKeyword> no, TdKeyword threshold, Option<SqlLiteral> number, Option<TdDaysOrPercent> daysOrPercent, Option<TdForCurrent> forCurrent)
		{
			return new TdCollectUsingThresholdOption(system, no, threshold, number, daysOrPercent, forCurrent);
		}

		/// <summary>synonyn for day</summary>
		[ExcludeFromCodeCoverage]
		public TdDaysKeyword DaysKeyword(Comments comments = default(Comments))
		{
			// DAYS comes from this class's keyword set, whereas PERCENT below comes from the ANSI
			// set through SqlEmit.
			return CreateDaysKeyword(Instance.Keyword(global::Miberia.T12Data.Sql.Ast.Keyword.Days, comments));
		}
		[ExcludeFromCodeCoverage]
		internal TdDaysKeyword CreateDaysKeyword(TdKeyword days)
		{
			return new TdDaysKeyword(days);
		}
		[ExcludeFromCodeCoverage]
		public TdPercentKeyword PercentKeyword(Comments comments = default(Comments))
		{
			return CreatePercentKeyword(SqlEmit.Instance.Keyword(AnsiKeyword.Percent, comments));
		}
		[ExcludeFromCodeCoverage]
		internal TdPercentKeyword CreatePercentKeyword(SqlKeyword percent)
		{
			return new TdPercentKeyword(percent);
		}

		/// <summary>constrain_default_specification</summary>
		[ExcludeFromCodeCoverage]
		public TdColumnDefinitionDefault ColumnDefinitionDefault(SqlDefaultClause defaultClause = null)
		{
			// A missing default clause is replaced by one built from
			// SqlEmit.Instance.DefaultClause(null). The node therefore always holds a clause
			// object rather than an optional one.
			SqlDefaultClause aDefaultClause = null == defaultClause ? SqlEmit.Instance.DefaultClause(null) : defaultClause;
			return CreateColumnDefinitionDefault(aDefaultClause);
		}
		[ExcludeFromCodeCoverage]
		internal TdColumnDefinitionDefault CreateColumnDefinitionDefault(SqlDefaultClause defaultClause)
		{
			return new TdColumnDefinitionDefault(defaultClause);
		}

		/// <summary>column</summary>
		[ExcludeFromCodeCoverage]
		public TdColumnKeyword ColumnKeyword(Comments comments = default(Comments))
		{
			return CreateColumnKeyword(SqlEmit.Instance.Keyword(AnsiKeyword.Column, comments));
		}
		[ExcludeFromCodeCoverage]
		internal TdColumnKeyword CreateColumnKeyword(SqlKeyword column)
		{
			return new TdColumnKeyword(column);
		}

		/// <summary>column_partitioning relationship definition</summary>
		[ExcludeFromCodeCoverage]
		public TdColumnPartition ColumnPartition(TdAllBut allBut = null, Sequence<TdColumnPartitionDefinition, SqlComma> tColumnPartitionDefinitions = null, Comments comments = default(Comments))
		{
			// The optional ALL BUT part comes before the parentheses. A null definition list
			// becomes an empty sequence between them, and both parentheses get the same comments.
			return CreateColumnPartition(Option.New(allBut), SqlEmit.Instance.Punctuator(Punctuator.Lpar, comments), null == tColumnPartitionDefinitions ? Sequence<TdColumnPartitionDefinition, SqlComma>.Empty : tColumnPartitionDefinitions, SqlEmit.Instance.Punctuator(Punctuator.Rpar, comments));
		}
		[ExcludeFromCodeCoverage]
		internal TdColumnPartition CreateColumnPartition(Option<TdAllBut> allBut, SqlPunctuator lpar, Sequence<TdColumnPartitionDefinition, SqlComma> tColumnPartitionDefinitions, SqlPunctuator rpar)
		{
			return new TdColumnPartition(allBut, lpar, tColumnPartitionDefinitions, rpar);
		}

		/// <summary>column_or_row column_partitioning [auto_compress]</summary>
		[ExcludeFromCodeCoverage]
		public TdColumnPartitionDefinition ColumnPartitionDefinition(TdColumnsPartitioning multipleColumns, TdColumnOrRowKeyword columnOrRow = null, TdAutoCompress autoCompress = null)
		{
			// The public parameters put the required partitioning first, but the Create call
			// restores the node's order: optional column-or-row keyword, then partitioning, then
			// optional auto-compress.
			return CreateColumnPartitionDefinition(Option.New(columnOrRow), multipleColumns, Option.New(autoCompress));
		}
		[ExcludeFromCodeCoverage]
		internal TdColumnPartitionDefinition CreateColumnPartitionDefinition(Option<TdColumnOrRowKeyword> columnOrRow, TdColumnsPartitioning multipleColumns, Option<TdAutoCompress> autoCompress)
		{
			return new TdColumnPartitionDefinition(columnOrRow, multipleColumns, autoCompress);
		}

		/// <summary>system</summary>
		[ExcludeFromCodeCoverage]
		public TdSystemKeyword SystemKeyword(Comments comments = default(Comments))
		{
			// SYSTEM is the ANSI keyword; the node simply wraps that single token.
			return CreateSystemKeyword(SqlEmit.Instance.Keyword(AnsiKeyword.System, comments));
		}
		[ExcludeFromCodeCoverage]
		internal TdSystemKeyword CreateSystemKeyword(SqlKeyword system)
		{
			return new TdSystemKeyword(system);
		}

		/// <summary>PATH xmlpath_expression</summary>
		[ExcludeFromCodeCoverage]
		public TdColumnsDefinitionPath ColumnsDefinitionPath(SqlExpr expr, Comments comments = default(Comments))
		{
			return CreateColumnsDefinitionPath(SqlEmit.Instance.Keyword(AnsiKeyword.Path, comments), expr);
		}
		[ExcludeFromCodeCoverage]
		internal TdColumnsDefinitionPath CreateColumnsDefinitionPath(SqlKeyword path, SqlExpr expr)
		{
			return new TdColumnsDefinitionPath(path, expr);
		}

		/// <summary>column_name FOR ORDINALITY</summary>
		[ExcludeFromCodeCoverage]
		public TdColumnsForOrdinality ColumnsForOrdinality(SqlName columnName, Comments comments = default(Comments))
		{
			// FOR and ORDINALITY are two separate ANSI keyword tokens placed after the column
			// name, and both carry the same comments.
			return CreateColumnsForOrdinality(columnName, SqlEmit.Instance.Keyword(AnsiKeyword.For, comments), SqlEmit.Instance.Keyword(AnsiKeyword.Ordinality, comments));
		}
		[ExcludeFromCodeCoverage]
		internal TdColumnsForOrdinality CreateColumnsForOrdinality(SqlName columnName, SqlKeyword @for, SqlKeyword ordinality)
		{
			return new TdColumnsForOrdinality(columnName, @for, ordinality);
		}
		[ExcludeFromCodeCoverage]
		public TdCompoundName CompoundName(Sequence<SqlName> nameSequence = null)
		{
			// A null name list is turned into an empty sequence, which the Create method then
			// sends to the constructor that takes a location.
			return CreateCompoundName(null == nameSequence ? Sequence<SqlName>.Empty : nameSequence);
		}
		[ExcludeFromCodeCoverage]
		internal TdCompoundName CreateCompoundName(Sequence<SqlName> nameSequence)
		{
			// An empty sequence goes to the constructor overload that takes a location by
			// reference. The location is a default-valued local because a ref argument must be a
			// variable. A non-empty sequence uses the overload without a location.
			if (nameSequence.IsEmpty)
			{
				LocationInfo location = default(LocationInfo);
				return new TdCompoundName(nameSequence, ref location);
			}
			return new TdCompoundName(nameSequence);
		}

		/// <summary>connector_specification</summary>
		[ExcludeFromCodeCoverage]
		public TdConnector Connector(TdForeignTableSubqueryOrName foreignTableName, SqlExprName name, SqlAsClause asClause = null, Comments comments = default(Comments))
		{
			// The AT punctuator sits between the foreign table part and the name. The AS clause is
			// optional and wrapped in an Option.
			return CreateConnector(foreignTableName, SqlEmit.Instance.Punctuator(Punctuator.At, comments), name, Option.New(asClause));
		}
		[ExcludeFromCodeCoverage]
		internal TdConnector CreateConnector(TdForeignTableSubqueryOrName foreignTableName, SqlPunctuator at, SqlExprName name, Option<SqlAsClause> asClause)
		{
			return new TdConnector(foreignTableName, at, name, asClause);
		}
		[ExcludeFromCodeCoverage]
		public TdCreateDatasetSchema CreateDatasetSchema(DatasetStorageFormatKeyword storageFormat, SqlName schemaName, SqlLiteral schemaValue, Comments comments = default(Comments))
		{
			// Builds the parts in order: CREATE, the storage format keyword made from the enum
			// value through this class's DatasetStorageFormatKeyword, SCHEMA, the schema name, the
			// Aas keyword and the schema literal. Every keyword built here shares the same
			// comments value.
			return CreateCreateDatasetSchema(SqlEmit.Instance.Keyword(AnsiKeyword.Create, comments), Instance.DatasetStorageFormatKeyword(storageFormat, comments), SqlEmit.Instance.Keyword(AnsiKeyword.Schema, comments), schemaName, SqlEmit.Instance.Keyword(AnsiKeyword.Aas, comments), schemaValue);
		}
	}
}
