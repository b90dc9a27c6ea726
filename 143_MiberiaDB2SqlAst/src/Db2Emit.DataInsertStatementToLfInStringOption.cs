/*
 * Builds typed DB2 SQL syntax-tree nodes, one node kind per public/internal method pair. Each
 * public method takes caller-friendly arguments: enum values for fixed words, optional parts
 * defaulting to null, and an optional Comments value. It turns these into the exact tokens the
 * node needs, wraps optional parts with Option.New, replaces null sequences with Sequence.Empty,
 * and hands everything to the matching internal Create method. Each Create method only calls the
 * node constructor with its arguments in the same order, so the token order of a node is set by
 * the order of those arguments.
 */
using System.Diagnostics.CodeAnalysis;
using Miberia.AnsiSql.AST;
using Zenletia.Common.AST;
namespace Miberia.DB2.Sql.Ast {
	public partial class Db2Emit : Emit {

		/// <summary>
		/// Wraps the optional isolation clause with Option.New before construction, so the
		/// statement node always receives an Option rather than a bare clause.
		/// </summary>
		[ExcludeFromCodeCoverage()]
		public Db2DataInsertStatement DataInsertStatement(SqlInsertStatement insert, Db2IsolationClause isolationClause = default(Db2IsolationClause)) {
			return this.CreateDataInsertStatement(insert, Option.New<Db2IsolationClause>(isolationClause));
		}

		/// <summary>
		/// Internal Create methods take already-built tokens and options, letting code in this
		/// assembly assemble a node from parts it already holds without any keyword or default
		/// handling.
		/// </summary>
		[ExcludeFromCodeCoverage()]
		internal Db2DataInsertStatement CreateDataInsertStatement(SqlInsertStatement insert, Option<Db2IsolationClause> isolationClause) {
			return new Db2DataInsertStatement(insert, isolationClause);
		}

		/// <summary>
		/// Fixed words from the DB2 keyword set are made through Instance.Keyword, and the caller's
		/// comments travel into that keyword token; name is stored as given with no check.
		/// </summary>
		[ExcludeFromCodeCoverage()]
		public Db2DataObjectOption DataObjectOption(SqlExpr name, Comments comments = default(Comments)) {
			return this.CreateDataObjectOption(Instance.Keyword(Miberia.DB2.Sql.Ast.Keyword.DATAOBJECT, comments), name);
		}

		[ExcludeFromCodeCoverage()]
		internal Db2DataObjectOption CreateDataObjectOption(Db2Keyword dATAOBJECT, SqlExpr name) {
			return new Db2DataObjectOption(dATAOBJECT, name);
		}

		/// <summary>
		/// Follows the same keyword-plus-expression shape as DataObjectOption, with DATEDELIM as
		/// the leading keyword.
		/// </summary>
		[ExcludeFromCodeCoverage()]
		public Db2DateDelimOption DateDelimOption(SqlExpr name, Comments comments = default(Comments)) {
			return this.CreateDateDelimOption(Instance.Keyword(Miberia.DB2.Sql.Ast.Keyword.DATEDELIM, comments), name);
		}

		[ExcludeFromCodeCoverage()]
		internal Db2DateDelimOption CreateDateDelimOption(Db2Keyword dATEDELIM, SqlExpr name) {
			return new Db2DateDelimOption(dATEDELIM, name);
		}

		/// <summary>
		/// Note the keyword member is DATE_FORMAT, with an underscore, while DATESTYLE below has
		/// none; each method must use its own enum member or the node would carry the wrong word.
		/// </summary>
		[ExcludeFromCodeCoverage()]
		public Db2DateFormatOption DateFormatOption(SqlExpr name, Comments comments = default(Comments)) {
			return this.CreateDateFormatOption(Instance.Keyword(Miberia.DB2.Sql.Ast.Keyword.DATE_FORMAT, comments), name);
		}

		[ExcludeFromCodeCoverage()]
		internal Db2DateFormatOption CreateDateFormatOption(Db2Keyword dATE_FORMAT, SqlExpr name) {
			return new Db2DateFormatOption(dATE_FORMAT, name);
		}

		[ExcludeFromCodeCoverage()]
		public Db2DateStyleOption DateStyleOption(SqlExpr name, Comments comments = default(Comments)) {
			return this.CreateDateStyleOption(Instance.Keyword(Miberia.DB2.Sql.Ast.Keyword.DATESTYLE, comments), name);
		}

		[ExcludeFromCodeCoverage()]
		internal Db2DateStyleOption CreateDateStyleOption(Db2Keyword dATESTYLE, SqlExpr name) {
			return new Db2DateStyleOption(dATESTYLE, name);
		}

		/// <summary>
		/// DATETIMEDELIM keyword token followed by the delimiter expression.
		/// </summary>
		[ExcludeFromCodeCoverage()]
		public Db2DateTimeDelimOption DateTimeDelimOption(SqlExpr name, Comments comments = default(Comments)) {
			return this.CreateDateTimeDelimOption(Instance.Keyword(Miberia.DB2.Sql.Ast.Keyword.DATETIMEDELIM, comments), name);
		}

		[ExcludeFromCodeCoverage()]
		internal Db2DateTimeDelimOption CreateDateTimeDelimOption(Db2Keyword dATETIMEDELIM, SqlExpr name) {
			return new Db2DateTimeDelimOption(dATETIMEDELIM, name);
		}

		/// <summary>
		/// Has no keyword or comments of its own: the date-time value function is passed straight
		/// through and becomes the node's only child.
		/// </summary>
		[ExcludeFromCodeCoverage()]
		public Db2DateTimeExpression DateTimeExpression(SqlDateTimeValueFunction dateTime) {
			return this.CreateDateTimeExpression(dateTime);
		}

		[ExcludeFromCodeCoverage()]
		internal Db2DateTimeExpression CreateDateTimeExpression(SqlDateTimeValueFunction dateTime) {
			return new Db2DateTimeExpression(dateTime);
		}

		/// <summary>
		/// DECIMAL_CHARACTER keyword token, then the expression giving the character.
		/// </summary>
		[ExcludeFromCodeCoverage()]
		public Db2DecimalCharacterOption DecimalCharacterOption(SqlExpr name, Comments comments = default(Comments)) {
			return this.CreateDecimalCharacterOption(Instance.Keyword(Miberia.DB2.Sql.Ast.Keyword.DECIMAL_CHARACTER, comments), name);
		}

		[ExcludeFromCodeCoverage()]
		internal Db2DecimalCharacterOption CreateDecimalCharacterOption(Db2Keyword dECIMAL_CHARACTER, SqlExpr name) {
			return new Db2DecimalCharacterOption(dECIMAL_CHARACTER, name);
		}

		/// <summary>
		/// DECIMALDELIM keyword token, then the delimiter expression.
		/// </summary>
		[ExcludeFromCodeCoverage()]
		public Db2DecimalDelimOption DecimalDelimOption(SqlExpr name, Comments comments = default(Comments)) {
			return this.CreateDecimalDelimOption(Instance.Keyword(Miberia.DB2.Sql.Ast.Keyword.DECIMALDELIM, comments), name);
		}

		[ExcludeFromCodeCoverage()]
		internal Db2DecimalDelimOption CreateDecimalDelimOption(Db2Keyword dECIMALDELIM, SqlExpr name) {
			return new Db2DecimalDelimOption(dECIMALDELIM, name);
		}

		/// <summary>
		/// Unlike the expression-valued options above, the value here is an already-built
		/// Db2NonePlusBlankKeyword token, so the caller chooses among its allowed words and
		/// comments apply only to DECPLUSBLANK.
		/// </summary>
		[ExcludeFromCodeCoverage()]
		public Db2DecPlusBlankOption DecPlusBlankOption(Db2NonePlusBlankKeyword value, Comments comments = default(Comments)) {
			return this.CreateDecPlusBlankOption(Instance.Keyword(Miberia.DB2.Sql.Ast.Keyword.DECPLUSBLANK, comments), value);
		}

		[ExcludeFromCodeCoverage()]
		internal Db2DecPlusBlankOption CreateDecPlusBlankOption(Db2Keyword dECPLUSBLANK, Db2NonePlusBlankKeyword value) {
			return new Db2DecPlusBlankOption(dECPLUSBLANK, value);
		}

		/// <summary>
		/// The DELETE keyword comes from the ANSI keyword set through SqlEmit.Instance, not from
		/// the DB2 set; every other clause is optional and defaults to null.
		/// </summary>
		[ExcludeFromCodeCoverage()]
		public Db2DeleteStatement DeleteStatement(SqlFromClause fromClause = default(SqlFromClause), SqlAsCorrelationName correlationClause = default(SqlAsCorrelationName), Db2IncludeColumns includeColumns = default(Db2IncludeColumns), SqlUpdateSetClause assignmentClause = default(SqlUpdateSetClause), SqlWhereClause where = default(SqlWhereClause), Sequence<SqlUpdateOption> updateOptions = default(Sequence<SqlUpdateOption>), SqlUsing @using = default(SqlUsing), Comments comments = default(Comments)) {
			// Each optional clause is wrapped with Option.New, while a null updateOptions becomes
			// Sequence.Empty so the node never holds a null sequence; the eight arguments must
			// stay in the constructor's order.
			return this.CreateDeleteStatement(SqlEmit.Instance.Keyword(Miberia.AnsiSql.AST.Keyword.Delete, comments), Option.New<SqlFromClause>(fromClause), Option.New<SqlAsCorrelationName>(correlationClause), Option.New<Db2IncludeColumns>(includeColumns), Option.New<SqlUpdateSetClause>(assignmentClause), Option.New<SqlWhereClause>(where), ((updateOptions == null) 
						? Sequence<SqlUpdateOption>.Empty
						: updateOptions), 
						Option.New<SqlUsing>(@using));
		}

		[ExcludeFromCodeCoverage()]
		internal Db2DeleteStatement CreateDeleteStatement(SqlKeyword delete, Option<SqlFromClause> fromClause, Option<SqlAsCorrelationName> correlationClause, Option<Db2IncludeColumns> includeColumns, Option<SqlUpdateSetClause> assignmentClause, Option<SqlWhereClause> where, Sequence<SqlUpdateOption> updateOptions, Option<SqlUsing> @using) {
			return new Db2DeleteStatement(delete, fromClause, correlationClause, includeColumns, assignmentClause, where, updateOptions, @using);
		}

		/// <summary>
		/// DELIMITER keyword token followed by the delimiter expression.
		/// </summary>
		[ExcludeFromCodeCoverage()]
		public Db2DelimiterOption DelimiterOption(SqlExpr name, Comments comments = default(Comments)) {
			return this.CreateDelimiterOption(Instance.Keyword(Miberia.DB2.Sql.Ast.Keyword.DELIMITER, comments), name);
		}

		[ExcludeFromCodeCoverage()]
		internal Db2DelimiterOption CreateDelimiterOption(Db2Keyword dELIMITER, SqlExpr name) {
			return new Db2DelimiterOption(dELIMITER, name);
		}

		/// <summary>
		/// The same comments value is passed to both the ELEMENT and the OF token, so each of the
		/// two keywords receives it.
		/// </summary>
		[ExcludeFromCodeCoverage()]
		public Db2ElementOf ElementOf(SqlName arrayTypeName, Comments comments = default(Comments)) {
			return this.CreateElementOf(SqlEmit.Instance.Keyword(Miberia.AnsiSql.AST.Keyword.Element, comments), SqlEmit.Instance.Keyword(Miberia.AnsiSql.AST.Keyword.Of, comments), arrayTypeName);
		}

		[ExcludeFromCodeCoverage()]
		internal Db2ElementOf CreateElementOf(SqlKeyword element, SqlKeyword of, SqlName arrayTypeName) {
			return new Db2ElementOf(element, of, arrayTypeName);
		}

		/// <summary>
		/// Takes no operands: it makes the ELSE and IGNORE keywords, both from the ANSI set, each
		/// given the same comments.
		/// </summary>
		[ExcludeFromCodeCoverage()]
		public Db2ElseIgnore ElseIgnore(Comments comments = default(Comments)) {
			return this.CreateElseIgnore(SqlEmit.Instance.Keyword(Miberia.AnsiSql.AST.Keyword.Else, comments), SqlEmit.Instance.Keyword(Miberia.AnsiSql.AST.Keyword.Ignore, comments));
		}

		[ExcludeFromCodeCoverage()]
		internal Db2ElseIgnore CreateElseIgnore(SqlKeyword @else, SqlKeyword ignore) {
			return new Db2ElseIgnore(@else, ignore);
		}

		/// <summary>
		/// ENCODING keyword followed by a caller-built Db2EncodingValueKeyword token that is passed
		/// through unchanged.
		/// </summary>
		[ExcludeFromCodeCoverage()]
		public Db2EncodingOption EncodingOption(Db2EncodingValueKeyword value, Comments comments = default(Comments)) {
			return this.CreateEncodingOption(Instance.Keyword(Miberia.DB2.Sql.Ast.Keyword.ENCODING, comments), value);
		}

		[ExcludeFromCodeCoverage()]
		internal Db2EncodingOption CreateEncodingOption(Db2Keyword eNCODING, Db2EncodingValueKeyword value) {
			return new Db2EncodingOption(eNCODING, value);
		}

		/// <summary>
		/// Produces the three-token form FOR value ROWS, with value between two ANSI keywords;
		/// comments reach both keywords.
		/// </summary>
		[ExcludeFromCodeCoverage()]
		public Db2ExecuteBodyForClause ExecuteBodyForClause(SqlExpr value, Comments comments = default(Comments)) {
			return this.CreateExecuteBodyForClause(SqlEmit.Instance.Keyword(Miberia.AnsiSql.AST.Keyword.For, comments), value, SqlEmit.Instance.Keyword(Miberia.AnsiSql.AST.Keyword.Rows, comments));
		}

		[ExcludeFromCodeCoverage()]
		internal Db2ExecuteBodyForClause CreateExecuteBodyForClause(SqlKeyword @for, SqlExpr value, SqlKeyword rows) {
			return new Db2ExecuteBodyForClause(@for, value, rows);
		}

		/// <summary>
		/// Builds EXTERNAL fileName [correlation] columnsOrLike USING ( importing options ) table
		/// options; the public parameter order differs from the token order, so arguments are
		/// rearranged in the call below.
		/// </summary>
		[ExcludeFromCodeCoverage()]
		public Db2ExternalTableReference ExternalTableReference(SqlName fileName, ISqlTableContentsSource columndDefinitionOrLikeClause, SqlAsCorrelationName correlationName = default(SqlAsCorrelationName), Sequence<Db2ImportingOption> importingOptions = default(Sequence<Db2ImportingOption>), Sequence<ISqlTableFactorOption> options = default(Sequence<ISqlTableFactorOption>), Comments comments = default(Comments)) {
			// Both sequences fall back to Sequence.Empty on null, so the USING parentheses are
			// always emitted even with no importing options; comments are passed to the EXTERNAL,
			// USING, Lpar and Rpar tokens.
			return this.CreateExternalTableReference(SqlEmit.Instance.Keyword(Miberia.AnsiSql.AST.Keyword.External, comments), fileName, Option.New<SqlAsCorrelationName>(correlationName), columndDefinitionOrLikeClause, SqlEmit.Instance.Keyword(Miberia.AnsiSql.AST.Keyword.Using, comments), SqlEmit.Instance.Punctuator(Miberia.AnsiSql.AST.Punctuator.Lpar, comments), ((importingOptions == null) 
						? Sequence<Db2ImportingOption>.Empty
						: importingOptions), 
						SqlEmit.Instance.Punctuator(Miberia.AnsiSql.AST.Punctuator.Rpar, comments), ((options == null) 
						? Sequence<ISqlTableFactorOption>.Empty
						: options));
		}

		[ExcludeFromCodeCoverage()]
		internal Db2ExternalTableReference CreateExternalTableReference(SqlKeyword external, SqlName fileName, Option<SqlAsCorrelationName> correlationName, ISqlTableContentsSource columndDefinitionOrLikeClause, SqlKeyword @using, SqlPunctuator lpar, Sequence<Db2ImportingOption> importingOptions, SqlPunctuator rpar, Sequence<ISqlTableFactorOption> options) {
			return new Db2ExternalTableReference(external, fileName, correlationName, columndDefinitionOrLikeClause, @using, lpar, importingOptions, rpar, options);
		}

		/// <summary>
		/// FILENAME keyword token followed by the file name expression.
		/// </summary>
		[ExcludeFromCodeCoverage()]
		public Db2FileNameOption FileNameOption(SqlExpr name, Comments comments = default(Comments)) {
			return this.CreateFileNameOption(Instance.Keyword(Miberia.DB2.Sql.Ast.Keyword.FILENAME, comments), name);
		}

		[ExcludeFromCodeCoverage()]
		internal Db2FileNameOption CreateFileNameOption(Db2Keyword fILENAME, SqlExpr name) {
			return new Db2FileNameOption(fILENAME, name);
		}

		/// <summary>
		/// The OnOffModeKeyword enum value is turned into a Db2OnOffModeKeyword token through
		/// Instance.OnOffModeKeyword, which also receives the comments, so both tokens get them.
		/// </summary>
		[ExcludeFromCodeCoverage()]
		public Db2FillRecordOption FillRecordOption(OnOffModeKeyword mode, Comments comments = default(Comments)) {
			return this.CreateFillRecordOption(Instance.Keyword(Miberia.DB2.Sql.Ast.Keyword.FILLRECORD, comments), Instance.OnOffModeKeyword(mode, comments));
		}

		[ExcludeFromCodeCoverage()]
		internal Db2FillRecordOption CreateFillRecordOption(Db2Keyword fILLRECORD, Db2OnOffModeKeyword mode) {
			return new Db2FillRecordOption(fILLRECORD, mode);
		}

		/// <summary>
		/// Has no comments parameter because both parts arrive as built tokens; the method forwards
		/// them unchanged.
		/// </summary>
		[ExcludeFromCodeCoverage()]
		public Db2FormatFileFormatOption FormatFileFormatOption(Db2FormatFileFormatKeyword keyword, Db2TextInternalBinaryFixedKeyword mode) {
			return this.CreateFormatFileFormatOption(keyword, mode);
		}

		[ExcludeFromCodeCoverage()]
		internal Db2FormatFileFormatOption CreateFormatFileFormatOption(Db2FormatFileFormatKeyword keyword, Db2TextInternalBinaryFixedKeyword mode) {
			return new Db2FormatFileFormatOption(keyword, mode);
		}

		/// <summary>
		/// Produces FOR PORTION OF period FROM value1 TO value2; value1 and value2 sit between the
		/// keywords in the order given, with no check on their relationship.
		/// </summary>
		[ExcludeFromCodeCoverage()]
		public Db2ForPeriodClause ForPeriodClause(SystemBusinessTimeKeyword systemTime, SqlExpr value1, SqlExpr value2, Comments comments = default(Comments)) {
			// Mixes keyword sources: PORTION comes from the DB2 set, the rest from the ANSI set,
			// and the period enum becomes an SqlSystemBusinessTimeKeyword token through
			// SqlEmit.Instance.
			return this.CreateForPeriodClause(SqlEmit.Instance.Keyword(Miberia.AnsiSql.AST.Keyword.For, comments), Instance.Keyword(Miberia.DB2.Sql.Ast.Keyword.PORTION, comments), SqlEmit.Instance.Keyword(Miberia.AnsiSql.AST.Keyword.Of, comments), SqlEmit.Instance.SystemBusinessTimeKeyword(systemTime, comments), SqlEmit.Instance.Keyword(Miberia.AnsiSql.AST.Keyword.From, comments), value1, SqlEmit.Instance.Keyword(Miberia.AnsiSql.AST.Keyword.To, comments), value2);
		}

		[ExcludeFromCodeCoverage()]
		internal Db2ForPeriodClause CreateForPeriodClause(SqlKeyword @for, Db2Keyword pORTION, SqlKeyword of, SqlSystemBusinessTimeKeyword systemTime, SqlKeyword from, SqlExpr value1, SqlKeyword to, SqlExpr value2) {
			return new Db2ForPeriodClause(@for, pORTION, of, systemTime, from, value1, to, value2);
		}

		/// <summary>
		/// Either side may be a single name or a column-name list, through Choice; the result reads
		/// firstValue DETERMINED BY secondValue, with DETERMINED from the DB2 set and BY from the
		/// ANSI set.
		/// </summary>
		[ExcludeFromCodeCoverage()]
		public Db2FunctionalDependency FunctionalDependency(Choice<SqlName, SqlColumnNameList> firstValue, Choice<SqlName, SqlColumnNameList> secondValue, Comments comments = default(Comments)) {
			return this.CreateFunctionalDependency(firstValue, Instance.Keyword(Miberia.DB2.Sql.Ast.Keyword.DETERMINED, comments), SqlEmit.Instance.Keyword(Miberia.AnsiSql.AST.Keyword.By, comments), secondValue);
		}

		[ExcludeFromCodeCoverage()]
		internal Db2FunctionalDependency CreateFunctionalDependency(Choice<SqlName, SqlColumnNameList> firstValue, Db2Keyword dETERMINED, SqlKeyword by, Choice<SqlName, SqlColumnNameList> secondValue) {
			return new Db2FunctionalDependency(firstValue, dETERMINED, by, secondValue);
		}

		/// <summary>
		/// Both parts are caller-built keyword tokens, so there is no comments parameter and
		/// nothing is converted.
		/// </summary>
		[ExcludeFromCodeCoverage()]
		public Db2IgnoreZeroTrimNullsOption IgnoreZeroTrimNullsOption(Db2IgnoreZeroTrimNullsKeyword keyword, Db2OnOffTrueFalseKeepKeyword mode) {
			return this.CreateIgnoreZeroTrimNullsOption(keyword, mode);
		}

		[ExcludeFromCodeCoverage()]
		internal Db2IgnoreZeroTrimNullsOption CreateIgnoreZeroTrimNullsOption(Db2IgnoreZeroTrimNullsKeyword keyword, Db2OnOffTrueFalseKeepKeyword mode) {
			return new Db2IgnoreZeroTrimNullsOption(keyword, mode);
		}

		/// <summary>
		/// Pairs one importing option with a trailing comma token, the comments going on the comma;
		/// the option itself is not altered.
		/// </summary>
		[ExcludeFromCodeCoverage()]
		public Db2ImportingOptionWithSeparator ImportingOptionWithSeparator(Db2ImportingOption value, Comments comments = default(Comments)) {
			return this.CreateImportingOptionWithSeparator(value, SqlEmit.Instance.Punctuator(Miberia.AnsiSql.AST.Punctuator.Comma, comments));
		}

		[ExcludeFromCodeCoverage()]
		internal Db2ImportingOptionWithSeparator CreateImportingOptionWithSeparator(Db2ImportingOption value, SqlPunctuator comma) {
			return new Db2ImportingOptionWithSeparator(value, comma);
		}

		/// <summary>
		/// Null items becomes an empty comma-separated column sequence, so the node can still hold
		/// an empty pair of parentheses.
		/// </summary>
		[ExcludeFromCodeCoverage()]
		public Db2IncludeColumns IncludeColumns(Sequence<Db2Column, SqlComma> items = default(Sequence<Db2Column, SqlComma>), Comments comments = default(Comments)) {
			// INCLUDE here comes from the DB2 keyword set through Instance, while
			// IncludeLongVarColumns below takes INCLUDE from the ANSI set; comments go to the
			// keyword and to both parentheses.
			return this.CreateIncludeColumns(Instance.Keyword(Miberia.DB2.Sql.Ast.Keyword.Include, comments), SqlEmit.Instance.Punctuator(Miberia.AnsiSql.AST.Punctuator.Lpar, comments), ((items == null) 
						? Sequence<Db2Column, SqlComma>.Empty
						: items), 
						SqlEmit.Instance.Punctuator(Miberia.AnsiSql.AST.Punctuator.Rpar, comments));
		}

		[ExcludeFromCodeCoverage()]
		internal Db2IncludeColumns CreateIncludeColumns(Db2Keyword include, SqlPunctuator lpar, Sequence<Db2Column, SqlComma> items, SqlPunctuator rpar) {
			return new Db2IncludeColumns(include, lpar, items, rpar);
		}

		/// <summary>
		/// The leading keyword is a caller-built token, while the mode enum is converted through
		/// Instance.OnOffModeKeyword, so only the mode token receives the comments.
		/// </summary>
		[ExcludeFromCodeCoverage()]
		public Db2IncludeHeaderColumnNamesOption IncludeHeaderColumnNamesOption(Db2IncludeHeaderColumnNamesKeyword keyword, OnOffModeKeyword mode, Comments comments = default(Comments)) {
			return this.CreateIncludeHeaderColumnNamesOption(keyword, Instance.OnOffModeKeyword(mode, comments));
		}

		[ExcludeFromCodeCoverage()]
		internal Db2IncludeHeaderColumnNamesOption CreateIncludeHeaderColumnNamesOption(Db2IncludeHeaderColumnNamesKeyword keyword, Db2OnOffModeKeyword mode) {
			return new Db2IncludeHeaderColumnNamesOption(keyword, mode);
		}

		/// <summary>
		/// INCLUDEHIDDEN keyword plus an on/off mode token, each given the same comments.
		/// </summary>
		[ExcludeFromCodeCoverage()]
		public Db2IncludeHiddenOption IncludeHiddenOption(OnOffModeKeyword mode, Comments comments = default(Comments)) {
			return this.CreateIncludeHiddenOption(Instance.Keyword(Miberia.DB2.Sql.Ast.Keyword.INCLUDEHIDDEN, comments), Instance.OnOffModeKeyword(mode, comments));
		}

		[ExcludeFromCodeCoverage()]
		internal Db2IncludeHiddenOption CreateIncludeHiddenOption(Db2Keyword iNCLUDEHIDDEN, Db2OnOffModeKeyword mode) {
			return new Db2IncludeHiddenOption(iNCLUDEHIDDEN, mode);
		}

		/// <summary>
		/// Takes no operands and yields INCLUDE LONGVAR COLUMNS, with INCLUDE and COLUMNS from the
		/// ANSI set and LONGVAR from the DB2 set.
		/// </summary>
		[ExcludeFromCodeCoverage()]
		public Db2IncludeLongVarColumns IncludeLongVarColumns(Comments comments = default(Comments)) {
			return this.CreateIncludeLongVarColumns(SqlEmit.Instance.Keyword(Miberia.AnsiSql.AST.Keyword.Include, comments), Instance.Keyword(Miberia.DB2.Sql.Ast.Keyword.LONGVAR, comments), SqlEmit.Instance.Keyword(Miberia.AnsiSql.AST.Keyword.Columns, comments));
		}

		[ExcludeFromCodeCoverage()]
		internal Db2IncludeLongVarColumns CreateIncludeLongVarColumns(SqlKeyword include, Db2Keyword lONGVAR, SqlKeyword columns) {
			return new Db2IncludeLongVarColumns(include, lONGVAR, columns);
		}

		/// <summary>
		/// Makes the two ANSI keywords INPUT and Sequence_ with the same comments and no operands.
		/// </summary>
		[ExcludeFromCodeCoverage()]
		public Db2InputSequence InputSequence(Comments comments = default(Comments)) {
			return this.CreateInputSequence(SqlEmit.Instance.Keyword(Miberia.AnsiSql.AST.Keyword.Input, comments), SqlEmit.Instance.Keyword(Miberia.AnsiSql.AST.Keyword.Sequence_, comments));
		}

		[ExcludeFromCodeCoverage()]
		internal Db2InputSequence CreateInputSequence(SqlKeyword input, SqlKeyword sequence_) {
			return new Db2InputSequence(input, sequence_);
		}

		/// <summary>
		/// lateral is a nullable bool: an explicit true or false is used as given, and only null
		/// falls back to the lateralTableFactorLateralDefaultValue field.
		/// </summary>
		[ExcludeFromCodeCoverage()]
		public Db2LateralTableFactor LateralTableFactor(ISqlDerivedTableItem derivedTable, bool? lateral = default(bool?), Db2ContinueHandler continueHandler = default(Db2ContinueHandler), Sequence<ISqlTableFactorOption> options = default(Sequence<ISqlTableFactorOption>), Comments comments = default(Comments)) {
			// For example, lateral false gives Option<SqlKeyword>.Empty whatever the field holds,
			// while lateral null with the field true gives a LATERAL keyword cast to
			// Option<SqlKeyword>; the continue handler is wrapped and null options become
			// Sequence.Empty.
			return this.CreateLateralTableFactor(((lateral ?? this.lateralTableFactorLateralDefaultValue)
						? ((Option<SqlKeyword>)SqlEmit.Instance.Keyword(Miberia.AnsiSql.AST.Keyword.Lateral, comments))
						: Option<SqlKeyword>.Empty), 
						Option.New<Db2ContinueHandler>(continueHandler), derivedTable, ((options == null) 
						? Sequence<ISqlTableFactorOption>.Empty
						: options));
		}

		/// <summary>
		/// Argument order is lateral, continue handler, derived table, options, which differs from
		/// the public parameter order.
		/// </summary>
		[ExcludeFromCodeCoverage()]
		internal Db2LateralTableFactor CreateLateralTableFactor(Option<SqlKeyword> lateral, Option<Db2ContinueHandler> continueHandler, ISqlDerivedTableItem derivedTable, Sequence<ISqlTableFactorOption> options) {
			return new Db2LateralTableFactor(lateral, continueHandler, derivedTable, options);
		}

		/// <summary>
		/// LFINSTRING keyword plus an on/off mode token, built the same way as FillRecordOption and
		/// IncludeHiddenOption.
		/// </summary>
		[ExcludeFromCodeCoverage()]
		public Db2LfInStringOption LfInStringOption(OnOffModeKeyword mode, Comments comments = default(Comments)) {
			return this.CreateLfInStringOption(Instance.Keyword(Miberia.DB2.Sql.Ast.Keyword.LFINSTRING, comments), Instance.OnOffModeKeyword(mode, comments));
		}

		[ExcludeFromCodeCoverage()]
		internal Db2LfInStringOption CreateLfInStringOption(Db2Keyword lFINSTRING, Db2OnOffModeKeyword mode) {
			return new Db2LfInStringOption(lFINSTRING, mode);
		}
	}
}
