/*
 * Builds T-SQL syntax tree nodes for UPDATE target names, limited and general table hints, UPDATE
 * STATISTICS statements and their WITH options, plus several keyword nodes and Comments values.
 * Each public method fills in defaults: null optional nodes become Option.Empty, null lists become
 * empty sequences, and the needed keyword, punctuator and operator tokens are created carrying the
 * caller's comments. It then hands the parts to an internal Create method, which calls the node
 * constructor. Tokens come from the ANSI SQL emitter's shared Instance or, for T-SQL-only
 * keywords, from the unqualified Instance. Several list nodes use a separate constructor taking a
 * default LocationInfo by ref when the list is empty.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common.AST;
using Miberia.AnsiSql.AST;

namespace Miberia.Transact.Sql.Ast
{
	public partial class TSqlEmit : Emit
	{

		#region Factory Methods

		/*<factory-methods-header>*/
		[ExcludeFromCodeCoverage]
		public TSqlUpdateTargetName UpdateTargetName(SqlName nameTarget, 
			TSqlWithTableHintLimitedClause hintClause = null, 
			SqlAsCorrelationName asCorrelationName = null)
		{
			// The target name is passed through unchanged. The hint clause and correlation name go
			// to Option.New directly, while most other methods here test for null and pick
			// Option.Empty themselves.
			return this.CreateUpdateTargetName(nameTarget == null ? null : nameTarget, 
				Option.New(hintClause), 
				Option.New(asCorrelationName));
		}
		/// <summary>
		/// Only forwards the already wrapped parts to the constructor. The public overload is the
		/// usual entry point because it does the wrapping.
		/// </summary>
		[ExcludeFromCodeCoverage]
		internal TSqlUpdateTargetName CreateUpdateTargetName(SqlName nameTarget, 
			Option<TSqlWithTableHintLimitedClause> hintClause, 
			Option<SqlAsCorrelationName> asCorrelationName)
		{
			return new TSqlUpdateTargetName(nameTarget, 
				hintClause, 
				asCorrelationName);
		}
		[ExcludeFromCodeCoverage]
		public TSqlWithTableHintLimitedClause WithTableHintLimitedClause(
			Sequence<TSqlTableHintLimited> hints = null, 
			Comments comments = default(Comments))
		{
			// One comments value is attached to the WITH keyword and to both parentheses, so a
			// comment given here may show up next to each of these tokens. A null hint list
			// becomes Sequence.Empty, so the constructor always gets a sequence. For example,
			// calling with no arguments yields WITH, "(", an empty hint list and ")".
			return this.CreateWithTableHintLimitedClause(
				Miberia.AnsiSql.AST.SqlEmit.Instance.Keyword(AnsiSql.AST.Keyword.With, comments), 
				Miberia.AnsiSql.AST.SqlEmit.Instance.Punctuator(AnsiSql.AST.Punctuator.Lpar, comments), 
				hints == null ? Sequence<TSqlTableHintLimited>.Empty : hints, 
				Miberia.AnsiSql.AST.SqlEmit.Instance.Punctuator(AnsiSql.AST.Punctuator.Rpar, comments));
		}

		[ExcludeFromCodeCoverage]
		internal TSqlWithTableHintLimitedClause CreateWithTableHintLimitedClause(
			SqlKeyword with, 
			SqlPunctuator lpar, 
			Sequence<TSqlTableHintLimited> hints, 
			SqlPunctuator rpar)
		{
			// The four parts are stored in the order they are written: keyword, opening
			// parenthesis, hints, closing parenthesis.
			return new TSqlWithTableHintLimitedClause(
				with, 
				lpar, 
				hints, 
				rpar);
		}
		[ExcludeFromCodeCoverage]
		public TSqlUpdateOptionsClauseOption UpdateOptionsClauseOption(TSqlOptionClause optionClause = null)
		{
			// A null option clause is replaced by a freshly built OptionClause with its own
			// defaults. The node built on this path therefore always holds an option clause, never
			// null.
			var byOrDefault = optionClause ?? Instance.OptionClause();

			return this.CreateUpdateOptionsClauseOption(byOrDefault);
		}
		[ExcludeFromCodeCoverage]
		internal TSqlUpdateOptionsClauseOption CreateUpdateOptionsClauseOption(TSqlOptionClause optionClause)
		{
			// Wraps the option clause so it can sit among the UPDATE statement's option choices.
			return new TSqlUpdateOptionsClauseOption(optionClause);
		}
		[ExcludeFromCodeCoverage]
		public TSqlUpdateOutputClauseOption UpdateOutputClauseOption(
			SqlOutputClause outputClause = null)
		{
			// Like UpdateOptionsClauseOption, a missing output clause is replaced by a default
			// one. Here it is built by the ANSI SQL emitter instead of the T-SQL one.
			var outputClauseOption = outputClause ?? Miberia.AnsiSql.AST.SqlEmit.Instance.OutputClause();

			return this.CreateUpdateOutputClauseOption(
				outputClauseOption);
		}
		[ExcludeFromCodeCoverage]
		internal TSqlUpdateOutputClauseOption CreateUpdateOutputClauseOption(
			SqlOutputClause outputClause)
		{
			return new TSqlUpdateOutputClauseOption(
				outputClause);
		}
		[ExcludeFromCodeCoverage]
		public TSqlFullscanPersist FullscanPersist(TSqlPersistSamplePercent persistSample = null, 
			Comments comments = default(Comments))
		{
			// The FULLSCAN keyword is always created. The PERSIST_SAMPLE_PERCENT part is optional
			// and maps null to Option.Empty. For example, FullscanPersist() yields just FULLSCAN,
			// and passing a PersistSamplePercent node adds it after.
			return this.CreateFullscanPersist(
				Instance.Keyword(Miberia.Transact.Sql.Ast.Keyword.Fullscan, comments),
				persistSample == null ? Option.Empty : Option.New(persistSample));
		}
		[ExcludeFromCodeCoverage]
		internal TSqlFullscanPersist CreateFullscanPersist(TSqlKeyword fullscan, 
			Option<TSqlPersistSamplePercent> persistSample)
		{
			return new TSqlFullscanPersist(fullscan, 
				persistSample);
		}
		[ExcludeFromCodeCoverage]
		public TSqlPersistSamplePercent PersistSamplePercent(OnOffKeyword keyword, 
			Boolean? comma = null, 
			Comments comments = default(Comments))
		{
			// The comma flag has three states. null takes persistSamplePercentCommaDefaultValue,
			// true emits a comma token, and false emits none. For example, comma: false gives
			// "PERSIST_SAMPLE_PERCENT = ON" with no leading comma whatever the default is. The
			// remaining tokens are always PERSIST_SAMPLE_PERCENT, "=", and the ON/OFF keyword
			// chosen by the caller.
			return this.CreatePersistSamplePercent(((comma == null) 
					? this.persistSamplePercentCommaDefaultValue
					: comma == true)
				? Miberia.AnsiSql.AST.SqlEmit.Instance.Punctuator(AnsiSql.AST.Punctuator.Comma, comments)
				: Option.Empty, 
				Instance.Keyword(Miberia.Transact.Sql.Ast.Keyword.Persist_sample_percent, comments), 
				Miberia.AnsiSql.AST.SqlEmit.Instance.Operator(AnsiSql.AST.Operator.Equal, comments), 
				Miberia.AnsiSql.AST.SqlEmit.Instance.OnOffKeyword(keyword, comments));
		}
		[ExcludeFromCodeCoverage]
		internal TSqlPersistSamplePercent CreatePersistSamplePercent(Option<SqlPunctuator> comma, 
			TSqlKeyword persist_sample_percent, 
			SqlOperator equal, 
			SqlOnOffKeyword keyword)
		{
			return new TSqlPersistSamplePercent(comma, 
				persist_sample_percent, 
				equal, 
				keyword);
		}
		[ExcludeFromCodeCoverage]
		public TSqlResampleOnPartitions ResampleOnPartitions(TSqlOnPartitions onPartitions = null, 
			Comments comments = default(Comments))
		{
			// RESAMPLE is always emitted. The ON PARTITIONS part is included only when a node is
			// supplied.
			return this.CreateResampleOnPartitions(
				Instance.Keyword(Miberia.Transact.Sql.Ast.Keyword.Resample, comments), 
				onPartitions == null ? Option.Empty : Option.New(onPartitions));
		}
		[ExcludeFromCodeCoverage]
		internal TSqlResampleOnPartitions CreateResampleOnPartitions(TSqlKeyword resample, 
			Option<TSqlOnPartitions> onPartitions)
		{
			return new TSqlResampleOnPartitions(resample, 
				onPartitions);
		}
		[ExcludeFromCodeCoverage]
		public TSqlSamplePersist SamplePersist(SqlExpr number, 
			TSqlPercentRowsKeyword keyword, 
			TSqlPersistSamplePercent persistSample = null, 
			Comments comments = default(Comments))
		{
			// Produces SAMPLE followed by the caller's number expression and the PERCENT/ROWS
			// keyword. number and keyword are required and passed as given, while a null persist
			// part becomes Option.Empty.
			return this.CreateSamplePersist(
				Instance.Keyword(Miberia.Transact.Sql.Ast.Keyword.Sample, comments),
				number,
				keyword,
				persistSample == null ? Option.Empty : Option.New(persistSample));
		}
		[ExcludeFromCodeCoverage]
		internal TSqlSamplePersist CreateSamplePersist(TSqlKeyword sample, 
			SqlExpr number, 
			TSqlPercentRowsKeyword keyword, 
			Option<TSqlPersistSamplePercent> persistSample)
		{
			return new TSqlSamplePersist(sample, 
				number, 
				keyword, 
				persistSample);
		}
		[ExcludeFromCodeCoverage]
		public TSqlUpdateStatisticsName UpdateStatisticsName(SqlName name)
		{
			// Passes the name unchanged, null included.
			return this.CreateUpdateStatisticsName(name == null ? null : name);
		}
		[ExcludeFromCodeCoverage]
		internal TSqlUpdateStatisticsName CreateUpdateStatisticsName(SqlName name)
		{
			return new TSqlUpdateStatisticsName(name);
		}
		[ExcludeFromCodeCoverage]
		public TSqlUpdateStatisticsSeqName UpdateStatisticsSeqName(
			Sequence<SqlName, SqlComma> names = null, 
			Comments comments = default(Comments))
		{
			// The parentheses are always emitted, even for an empty name list, so
			// UpdateStatisticsSeqName() yields "()". The names keep their comma separators in the
			// sequence.
			return this.CreateUpdateStatisticsSeqName(
				Miberia.AnsiSql.AST.SqlEmit.Instance.Punctuator(AnsiSql.AST.Punctuator.Lpar, comments), 
				names == null ? Sequence<SqlName, SqlComma>.Empty: names, 
				Miberia.AnsiSql.AST.SqlEmit.Instance.Punctuator(AnsiSql.AST.Punctuator.Rpar, comments));
		}
		[ExcludeFromCodeCoverage]
		internal TSqlUpdateStatisticsSeqName CreateUpdateStatisticsSeqName(SqlPunctuator lpar, 
			Sequence<SqlName, SqlComma> names, 
			SqlPunctuator rpar)
		{
			return new TSqlUpdateStatisticsSeqName(lpar, 
				names, 
				rpar);
		}
		[ExcludeFromCodeCoverage]
		public TSqlUpdateStatisticsStatement UpdateStatisticsStatement(
			SqlName name, 
			TSqlUpdateStatisticsAfterName afterName = null, 
			TSqlUpdateStatisticsWith with = null, 
			Comments comments = default(Comments))
		{
			// Emits UPDATE STATISTICS followed by the required name. The optional part after the
			// name and the WITH clause each become Option.Empty when null.
			return this.CreateUpdateStatisticsStatement(
				Miberia.AnsiSql.AST.SqlEmit.Instance.Keyword(AnsiSql.AST.Keyword.Update, comments), 
				Miberia.AnsiSql.AST.SqlEmit.Instance.Keyword(AnsiSql.AST.Keyword.Statistics, comments), 
				name, 
				afterName == null ? Option.Empty : Option.New(afterName),
				with == null ? Option.Empty : Option.New(with));
		}
		[ExcludeFromCodeCoverage]
		internal TSqlUpdateStatisticsStatement CreateUpdateStatisticsStatement(
			SqlKeyword update, 
			SqlKeyword statistics, 
			SqlName name, 
			Option<TSqlUpdateStatisticsAfterName> afterName, 
			Option<TSqlUpdateStatisticsWith> with)
		{
			return new TSqlUpdateStatisticsStatement(update, 
				statistics, 
				name, 
				afterName, 
				with);
		}
		[ExcludeFromCodeCoverage]
		public TSqlUpdateStatisticsWith UpdateStatisticsWith(
			TSqlUpdateStatisticsWithValue value = null, 
			Sequence<TSqlUpdateStatisticsWithOptions> options = null, 
			Comments comments = default(Comments))
		{
			// WITH is always created. The value is optional, and a null options list becomes an
			// empty sequence, so calling with no arguments gives a bare WITH.
			return this.CreateUpdateStatisticsWith(
				Miberia.AnsiSql.AST.SqlEmit.Instance.Keyword(AnsiSql.AST.Keyword.With, comments), 
				value == null ? Option.Empty : Option.New(value),
				options == null ? Sequence<TSqlUpdateStatisticsWithOptions>.Empty : options);
		}
		[ExcludeFromCodeCoverage]
		internal TSqlUpdateStatisticsWith CreateUpdateStatisticsWith(
			SqlKeyword with, 
			Option<TSqlUpdateStatisticsWithValue> value, 
			Sequence<TSqlUpdateStatisticsWithOptions> options)
		{
			return new TSqlUpdateStatisticsWith(with, 
				value, 
				options);
		}
		[ExcludeFromCodeCoverage]
		public TSqlUpdateStatisticsWithIncremental UpdateStatisticsWithIncremental(
			OnOffKeyword keyword, 
			Boolean? comma = null, 
			Comments comments = default(Comments))
		{
			// Follows the same comma rule as PersistSamplePercent, with
			// updateStatisticsWithIncrementalCommaDefaultValue as the fallback. The output is an
			// optional comma, INCREMENTAL, "=", and ON/OFF.
			return this.CreateUpdateStatisticsWithIncremental(((comma == null) 
					? this.updateStatisticsWithIncrementalCommaDefaultValue
					: comma == true)
				? Miberia.AnsiSql.AST.SqlEmit.Instance.Punctuator(AnsiSql.AST.Punctuator.Comma, comments)
				: Option.Empty, 
				Instance.Keyword(Miberia.Transact.Sql.Ast.Keyword.Incremental, comments), 
				Miberia.AnsiSql.AST.SqlEmit.Instance.Operator(AnsiSql.AST.Operator.Equal, comments), 
				Miberia.AnsiSql.AST.SqlEmit.Instance.OnOffKeyword(keyword, comments));
		}
		[ExcludeFromCodeCoverage]
		internal TSqlUpdateStatisticsWithIncremental CreateUpdateStatisticsWithIncremental(Option<SqlPunctuator> comma, TSqlKeyword incremental, SqlOperator equal, SqlOnOffKeyword keyword)
		{
			return new TSqlUpdateStatisticsWithIncremental(
				comma, 
				incremental, 
				equal, 
				keyword);
		}
		[ExcludeFromCodeCoverage]
		public TSqlUpdateStatisticsWithKeyword UpdateStatisticsWithKeyword(Boolean? comma = null, 
			TSqlAllColumnsIndexKeyword keyword = null, 
			Comments comments = default(Comments))
		{
			// Both parts are optional here. The comma follows
			// updateStatisticsWithKeywordCommaDefaultValue when the flag is null, and a null
			// keyword becomes Option.Empty. With comma: false and no keyword, both options end up
			// empty.
			return this.CreateUpdateStatisticsWithKeyword(((comma == null) 
					? this.updateStatisticsWithKeywordCommaDefaultValue
					: comma == true)
				? Miberia.AnsiSql.AST.SqlEmit.Instance.Punctuator(AnsiSql.AST.Punctuator.Comma, comments)
				: Option.Empty,
				keyword == null ? Option.Empty : Option.New(keyword));
		}
		[ExcludeFromCodeCoverage]
		internal TSqlUpdateStatisticsWithKeyword CreateUpdateStatisticsWithKeyword(Option<SqlPunctuator> comma, 
			Option<TSqlAllColumnsIndexKeyword> keyword)
		{
			// When either part is present, the ordinary constructor is used. Only when both the
			// comma and the keyword are absent does the node get the overload taking a default
			// LocationInfo by ref.
			if (comma.HasValue || keyword.HasValue) {
				return new TSqlUpdateStatisticsWithKeyword(comma, keyword);
			} else {
				LocationInfo location = default(LocationInfo);
				return new TSqlUpdateStatisticsWithKeyword(comma, keyword, ref location);
			}
		}
		[ExcludeFromCodeCoverage]
		public TSqlUpdateStatisticsWithMaxop UpdateStatisticsWithMaxop(SqlExpr expr, 
			Boolean? comma = null, 
			Comments comments = default(Comments))
		{
			// Builds an optional comma, the MAXDOP keyword, "=", and the caller's expression. The
			// comma is chosen from the flag or updateStatisticsWithMaxopCommaDefaultValue, as in
			// the other WITH options.
			return this.CreateUpdateStatisticsWithMaxop(((comma == null) 
					? this.updateStatisticsWithMaxopCommaDefaultValue
					: comma == true)
				? Miberia.AnsiSql.AST.SqlEmit.Instance.Punctuator(AnsiSql.AST.Punctuator.Comma, comments)
				: Option.Empty, 
				Instance.Keyword(Miberia.Transact.Sql.Ast.Keyword.Maxdop, comments), 
				Miberia.AnsiSql.AST.SqlEmit.Instance.Operator(AnsiSql.AST.Operator.Equal, comments), 
				expr);
		}
		[ExcludeFromCodeCoverage]
		internal TSqlUpdateStatisticsWithMaxop CreateUpdateStatisticsWithMaxop(Option<SqlPunctuator> comma, 
			TSqlKeyword maxdop, 
			SqlOperator equal, 
			SqlExpr expr)
		{
			return new TSqlUpdateStatisticsWithMaxop(comma, 
				maxdop, 
				equal, 
				expr);
		}
		[ExcludeFromCodeCoverage]
		public TSqlUpdateStatisticsWithNorecompute UpdateStatisticsWithNorecompute(
			Boolean? comma = null,
			Comments comments = default(Comments))
		{
			// NORECOMPUTE takes no value, so the node is just an optional comma and the keyword.
			// The comma falls back to updateStatisticsWithNorecomputeCommaDefaultValue when the
			// flag is null.
			return this.CreateUpdateStatisticsWithNorecompute(((comma == null) 
					? this.updateStatisticsWithNorecomputeCommaDefaultValue
					: comma == true)
				? Miberia.AnsiSql.AST.SqlEmit.Instance.Punctuator(AnsiSql.AST.Punctuator.Comma, comments)
				: Option.Empty, 
				Instance.Keyword(Miberia.Transact.Sql.Ast.Keyword.Norecompute, comments));
		}
		[ExcludeFromCodeCoverage]
		internal TSqlUpdateStatisticsWithNorecompute CreateUpdateStatisticsWithNorecompute(Option<SqlPunctuator> comma, 
			TSqlKeyword norecompute)
		{
			return new TSqlUpdateStatisticsWithNorecompute(comma, 
				norecompute);
		}
		[ExcludeFromCodeCoverage]
		public TSqlUpdateStatsStreamOption UpdateStatsStreamOption(
			Sequence<TSqlKeywordEqualsExpr, SqlComma> keywordEquals = null)
		{
			// A null list of keyword = expression pairs becomes an empty comma-separated sequence
			// before node creation.
			return this.CreateUpdateStatsStreamOption(
				keywordEquals == null ? Sequence<TSqlKeywordEqualsExpr, SqlComma>.Empty : keywordEquals);
		}
		[ExcludeFromCodeCoverage]
		internal TSqlUpdateStatsStreamOption CreateUpdateStatsStreamOption(Sequence<TSqlKeywordEqualsExpr, SqlComma> keywordEquals)
		{
			// An empty sequence selects the constructor that takes a default LocationInfo by ref.
			// Any non-empty sequence uses the plain constructor.
			if (keywordEquals.IsEmpty && keywordEquals.IsEmpty) {
				LocationInfo location = default(LocationInfo);
				return new TSqlUpdateStatsStreamOption(
					keywordEquals, 
					ref location);
			} else {
				return new TSqlUpdateStatsStreamOption(
					keywordEquals);
			}
		}
		/// <summary>
		/// The hints keep their comma separators in the sequence, unlike TableHints, which takes a
		/// plain sequence.
		/// </summary>
		[ExcludeFromCodeCoverage]
		public TSqlCommaSeparatedTableHints CommaSeparatedTableHints(
			Sequence<TSqlTableHint, SqlComma> tableHints = null)
		{
			return this.CreateCommaSeparatedTableHints(
				tableHints == null ? Sequence<TSqlTableHint, SqlComma>.Empty : tableHints);
		}
		[ExcludeFromCodeCoverage]
		internal TSqlCommaSeparatedTableHints CreateCommaSeparatedTableHints(Sequence<TSqlTableHint, SqlComma> tableHints) {
			// Same split as CreateUpdateStatsStreamOption: an empty hint list gets the
			// LocationInfo overload, and a non-empty one gets the ordinary constructor.
			if (tableHints.IsEmpty && tableHints.IsEmpty) {
				LocationInfo location = default(LocationInfo);
				return new TSqlCommaSeparatedTableHints(
					tableHints, 
					ref location);
			} else {
				return new TSqlCommaSeparatedTableHints(
					tableHints);
			}
		}
		[ExcludeFromCodeCoverage]
		public TSqlKeywordTableHint KeywordTableHint(TSqlTableHintKeyword hint)
		{
			// Passes the hint keyword unchanged, null included.
			return this.CreateKeywordTableHint(hint == null ? null : hint);
		}
		[ExcludeFromCodeCoverage]
		internal TSqlKeywordTableHint CreateKeywordTableHint(TSqlTableHintKeyword hint)
		{
			return new TSqlKeywordTableHint(hint);
		}
		[ExcludeFromCodeCoverage]
		public TSqlOpenXmlWithTableNameClause OpenXmlWithTableNameClause(
			SqlName tableName,
			Comments comments = default(Comments))
		{
			// Emits WITH followed by the caller's table name, with the comments attached to WITH.
			return this.CreateOpenXmlWithTableNameClause(
				Miberia.AnsiSql.AST.SqlEmit.Instance.Keyword(AnsiSql.AST.Keyword.With, comments), 
				tableName);
		}
		[ExcludeFromCodeCoverage]
		internal TSqlOpenXmlWithTableNameClause CreateOpenXmlWithTableNameClause(SqlKeyword with, 
			SqlName tableName)
		{
			return new TSqlOpenXmlWithTableNameClause(with, 
				tableName);
		}
		[ExcludeFromCodeCoverage]
		public TSqlTableHints TableHints(
			Sequence<TSqlTableHint> tableHints = null)
		{
			// A null list becomes Sequence.Empty. The internal method then picks the constructor
			// according to emptiness.
			return this.CreateTableHints(
				tableHints == null ? Sequence<TSqlTableHint>.Empty : tableHints);
		}
		[ExcludeFromCodeCoverage]
		internal TSqlTableHints CreateTableHints(Sequence<TSqlTableHint> tableHints) {
			// An empty list uses the constructor taking a default LocationInfo by ref. A list with
			// at least one hint uses the plain one.
			if (tableHints.IsEmpty) {
				LocationInfo location = default(LocationInfo);
				return new TSqlTableHints(
					tableHints, 
					ref location);
			} else {
				return new TSqlTableHints(
					tableHints);
			}
		}
		[ExcludeFromCodeCoverage]
		public TSqlWithTableHintClause WithTableHintClause(ITSqlTableHints tableHints, 
			Boolean? with = null, 
			Comments comments = default(Comments))
		{
			// Here the flag controls the WITH keyword instead of a comma. null takes
			// withTableHintClauseWithDefaultValue, true emits WITH, and false leaves it out. The
			// parentheses around the hints are always emitted, so with: false gives "(hints)" and
			// with: true gives "WITH (hints)".
			return this.CreateWithTableHintClause(((with == null) 
					? this.withTableHintClauseWithDefaultValue
					: with == true)
				? Miberia.AnsiSql.AST.SqlEmit.Instance.Keyword(AnsiSql.AST.Keyword.With, comments)
				: Option.Empty, 
				Miberia.AnsiSql.AST.SqlEmit.Instance.Punctuator(AnsiSql.AST.Punctuator.Lpar, comments), 
				tableHints, 
				Miberia.AnsiSql.AST.SqlEmit.Instance.Punctuator(AnsiSql.AST.Punctuator.Rpar, comments));
		}
		[ExcludeFromCodeCoverage]
		internal TSqlWithTableHintClause CreateWithTableHintClause(Option<SqlKeyword> with, 
			SqlPunctuator lpar, 
			ITSqlTableHints tableHints, 
			SqlPunctuator rpar)
		{
			// tableHints is typed as ITSqlTableHints, so either list form built by TableHints or
			// CommaSeparatedTableHints can sit inside the parentheses.
			return new TSqlWithTableHintClause(with, 
				lpar, 
				tableHints, 
				rpar);
		}
		#endregion

		#region Non-generated factory overloads

		/*<non-generated-factory-methods>*/
		[ExcludeFromCodeCoverage]
		public Comments Comments(
			Sequence<IComment> above = null, 
			Sequence<IComment> left = null, 
			Sequence<IComment> right = null, 
			Sequence<IComment> below = null)
		{
			// Starts from an empty default Comments and returns the result of adding the four
			// comment positions. Null arguments are passed on to Add as they are.
			Comments comments = default(Comments);
			return comments.Add(above, left, right, below);
		}
		[ExcludeFromCodeCoverage]
		public Comments Comments(
			string atomText, 
			Sequence<IComment> above = null, 
			Sequence<IComment> left = null, 
			Sequence<IComment> right = null, 
			Sequence<IComment> below = null)
		{
			// Same as the overload above, but also passes the atom text to Add along with the four
			// positions.
			Comments comments = default(Comments);
			return comments.Add(atomText, above, left, right, below);
		}
		[ExcludeFromCodeCoverage]
		public TSqlAddDropKeyword AddDropKeyword(TSqlAddDropKeywordEnum kind, Comments comments = default(Comments)) {
			// A fresh EmitMetadata is filled by CreateEmitMetadata with the T-SQL language
			// services and the comments, and passed by ref into the keyword constructor. The
			// keyword factories that follow repeat this pattern, differing only in node type and
			// enum.
			EmitMetadata metadata = new EmitMetadata();
			return new TSqlAddDropKeyword(kind, ref Emit.CreateEmitMetadata(TSqlLanguageServices.Instance, comments, ref metadata));
		}
		[ExcludeFromCodeCoverage]
		public TSqlAllColumnsIndexKeyword AllColumnsIndexKeyword(TSqlAllColumnsIndex kind, Comments comments = default(Comments)) {
			EmitMetadata metadata = new EmitMetadata();
			return new TSqlAllColumnsIndexKeyword(kind, ref Emit.CreateEmitMetadata(TSqlLanguageServices.Instance, comments, ref metadata));
		}
		[ExcludeFromCodeCoverage]
		public TSqlAlterDatabaseScopedKeyword AlterDatabaseScopedKeyword(TSqlAlterDatabaseScopedEnum kind, Comments comments = default(Comments)) {
			EmitMetadata metadata = new EmitMetadata();
			return new TSqlAlterDatabaseScopedKeyword(kind, ref Emit.CreateEmitMetadata(TSqlLanguageServices.Instance, comments, ref metadata));
		}
		[ExcludeFromCodeCoverage]
		public TSqlBackupDeviceOptionKeyword BackupDeviceOptionKeyword(TSqlBackupDeviceOption kind, Comments comments = default(Comments)) {
			EmitMetadata metadata = new EmitMetadata();
			return new TSqlBackupDeviceOptionKeyword(kind, ref Emit.CreateEmitMetadata(TSqlLanguageServices.Instance, comments, ref metadata));
		}
		[ExcludeFromCodeCoverage]
		public TSqlCheckNoCheckKeyword CheckNoCheckKeyword(TSqlCheckNocheck kind, Comments comments = default(Comments)) {
			EmitMetadata metadata = new EmitMetadata();
			return new TSqlCheckNoCheckKeyword(kind, ref Emit.CreateEmitMetadata(TSqlLanguageServices.Instance, comments, ref metadata));
		}
		[ExcludeFromCodeCoverage]
		public TSqlCheckPolicyExpirationKeyword CheckPolicyExpirationKeyword(TSqlCheckPolicyExpirationEnum kind, Comments comments = default(Comments)) {
			EmitMetadata metadata = new EmitMetadata();
			return new TSqlCheckPolicyExpirationKeyword(kind, ref Emit.CreateEmitMetadata(TSqlLanguageServices.Instance, comments, ref metadata));
		}
		[ExcludeFromCodeCoverage]
		public TSqlClusteredNonClusteredKeywords ClusteredNonClusteredKeywords(TSqlClusteredNonclustered kind, Comments comments = default(Comments)) {
			EmitMetadata metadata = new EmitMetadata();
			// Like the keyword factories above, the kind value selects which of the enum's
			// keywords the node represents.
			return new TSqlClusteredNonClusteredKeywords(kind, ref Emit.CreateEmitMetadata(TSqlLanguageServices.Instance, comments, ref metadata));
		}
		/*</non-generated-factory-methods>*/

		#endregion
	}
}
