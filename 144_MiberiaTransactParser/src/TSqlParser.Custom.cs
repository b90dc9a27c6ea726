/*
 * Factory methods that turn raw tokens and already-built child nodes into Transact-SQL syntax tree
 * nodes for table and index definitions, table options such as compression, data deletion, remote
 * archive and system versioning, column options, generated-as-row columns and USE statements. Each
 * raw token goes through ToAtom together with the keyword, operator or punctuator it must stand
 * for. Bracketed, comma-separated lists are built by passing the item list and the separating
 * comma tokens to ToCommaSeq. The two keyword-to-enum helpers return null for a null token and
 * throw InvalidOperationException for a token kind they do not recognise.
 */
using System;
using System.Collections.Generic;
using Zenletia.Common.AST;
using Zenletia.Parsers.Coco;
using Miberia.AnsiSql.AST;
using Miberia.AnsiSql.Parser;
using Miberia.Transact.Sql.Ast;
using Punctuator = Miberia.AnsiSql.AST.Punctuator;
using Operator = Miberia.AnsiSql.AST.Operator;
using Keyword = Miberia.AnsiSql.AST.Keyword;
using TKeyword = Miberia.Transact.Sql.Ast.Keyword;

namespace Miberia.Transact.Parser
{
    public partial class TSqlParser : SqlParser
    {

		/// <summary>
		/// Wraps an already-built compression clause unchanged; being virtual, a derived parser can
		/// override it to return a subclass.
		/// </summary>
		protected virtual TSqlIndexOptionDataCompression CreateIndexOptionDataCompression(TSqlDataCompression dc)
		{
			return new TSqlIndexOptionDataCompression(dc);
		}

		protected virtual TSqlIndexOptionXMLCompression CreateIndexOptionXMLCompression(TSqlXMLCompression dc)
		{
			return new TSqlIndexOptionXMLCompression(dc);
		}

		protected virtual TSqlIndexOptionFillfactor CreateIndexOptionFillfactor(TSqlFillFactor ff)
		{
			return new TSqlIndexOptionFillfactor(ff);
		}

		/// <summary>
		/// The option name arrives already built as a SqlName and the ON/OFF value as a keyword
		/// node, so only the equals token still needs converting here.
		/// </summary>
		protected virtual TSqlIndexOptionOnOff CreateIndexOptionOnOff(SqlName keyword, Token aliaseq, SqlOnOffKeyword aliasonoff)
		{
			return new TSqlIndexOptionOnOff(keyword, ToAtom(aliaseq, Operator.Equals), aliasonoff);
		}

		/// <summary>
		/// A null token yields null, so an absent CLUSTERED/NONCLUSTERED can be passed straight
		/// through; only those two token kinds are accepted and any other kind throws.
		/// </summary>
		protected TSqlClusteredNonClusteredKeywords ToClusteredNonclusteredKeyword(Token alias)
		{
			if (alias is null)
				return null;

			TSqlClusteredNonclustered cnc;

			if (alias .kind == Tokens._CLUSTERED)
				cnc = TSqlClusteredNonclustered.Clustered;

			else if (alias .kind == Tokens._NONCLUSTERED)
				cnc = TSqlClusteredNonclustered.Nonclustered;

			else
				throw new InvalidOperationException("Unknown Cluster keyword): " + alias .val);

			// m starts as a default struct and is passed by reference to CreateAtomMetadata, whose
			// returned reference is handed on to the node constructor.
			AtomMetadata m = default;

			// The token's own text is kept alongside the enum value.
			return new TSqlClusteredNonClusteredKeywords(alias .val, cnc, ref CreateAtomMetadata(alias, ref m, false));
		}

		protected virtual TSqlClusteredNonClusteredKeyword CreateClusteredNonClusteredKeyword(Token alias)
		{
			// When alias is null the inner keyword is null, but a wrapper node is still created
			// around it.
			return new TSqlClusteredNonClusteredKeyword(ToClusteredNonclusteredKeyword(alias));
		}

		protected virtual TSqlUniqueColumnConstraint CreateUniqueColumnConstraint(
			SqlConstraintNameDefinition constraintNameDefinition,
			SqlUniqueSpecification uniqueSpecification,
			TSqlClusteredNonClusteredKeyword clusteredNonClusteredKeyword,
			TSqlUniqueColumnConstraintWith uniqueColumnConstraintWith,
			TSqlOnPartitionOrExpr onPartitionOrExpr,
			SqlColumnNameList columnNameList)
		{
			// Every argument is forwarded unchanged and in the same order.
			return new TSqlUniqueColumnConstraint(constraintNameDefinition, uniqueSpecification,
				clusteredNonClusteredKeyword, uniqueColumnConstraintWith, onPartitionOrExpr,
				columnNameList);
		}

		protected virtual TSqlWithFillFactor CreateTSqlWithFillFactor(Token aliaswith, TSqlFillFactor ff)
		{
			return new TSqlWithFillFactor(ToAtom(aliaswith, Keyword.With), ff);
		}

		protected virtual TSqlWithIndexOption CreateWithIndexOption(Token aliaswith, Token lpar, IList<TSqlIndexOption> io, IList<Token> commas,
			Token rpar)
		{
			// For WITH (PAD_INDEX = ON, FILLFACTOR = 80), io holds two options and commas holds
			// one token, and ToCommaSeq combines the two lists into one sequence.
			return new TSqlWithIndexOption(
				ToAtom(aliaswith, Keyword.With),
				ToAtom(lpar, Punctuator.Lpar),
				ToCommaSeq(io, commas),
				ToAtom(rpar, Punctuator.Rpar));
		}

		protected virtual TSqlColumnSetDefinition CreateColumnSetDefinition(SqlName cn, Token aliasxml, Token aliascs, Token aliasfor, Token aliasasc)
		{
			// Each of the four tokens is typed with its own keyword: XML, COLUMN_SET, FOR and
			// ALL_SPARSE_COLUMNS.
			return new TSqlColumnSetDefinition(cn,
				ToAtom(aliasxml, Keyword.Xml), ToAtom(aliascs, TKeyword.Column_Set), ToAtom(aliasfor, Keyword.For), ToAtom(aliasasc, TKeyword.All_Sparse_Columns));
		}

		protected virtual TSqlAsExpressionColumnOption CreateAsExpressionColumnOption(Token aliasas, SqlExpr expr)
		{
			// The AS token is typed with Keyword.Aas, the same value used by CreateGeneratedAsRow.
			return new TSqlAsExpressionColumnOption(
				ToAtom(aliasas, Keyword.Aas), expr);
		}

		protected virtual TSqlPersistedColumnOption CreatePersistedColumnOption(Token aliaspersisted, SqlNotNullClause notNullClause)
		{
			// The not-null clause is passed through as given, next to the PERSISTED keyword.
			return new TSqlPersistedColumnOption(ToAtom(aliaspersisted, TKeyword.Persisted),
				notNullClause);
		}

		protected virtual TSqlTableIndex CreateTableIndex(Token aliasindex, SqlName indexName, Token aliasunique, TSqlClusteredNonClusteredKeyword clusteredNonClusteredKeyword, Token aliascs, Token lpar, IList<SqlColumnNameElement> ci, IList<Token> commas, Token rpar, TSqlWithIndexOption withIndexOption, TSqlOnPartitionOrExpr onPartitionOrExpr, TSqlFileStreamOn fileStreamOn)
		{
			// Tokens are converted in the order the constructor takes them: INDEX, name, UNIQUE,
			// clustering keyword, COLUMNSTORE, the bracketed column list, then the WITH, ON and
			// FILESTREAM_ON parts.
			return new TSqlTableIndex(
				ToAtom(aliasindex, Keyword.Index),
				indexName,
				ToAtom(aliasunique, Keyword.Unique),
				clusteredNonClusteredKeyword,
				ToAtom(aliascs, TKeyword.Columnstore),
				ToAtom(lpar, Punctuator.Lpar),
				ToCommaSeq(ci, commas),
				ToAtom(rpar, Punctuator.Rpar),
				withIndexOption,
				onPartitionOrExpr,
				fileStreamOn);
		}

		protected virtual TSqlTableOptionDataCompression CreateTableOptionDataCompression(TSqlDataCompression dc)
		{
			return new TSqlTableOptionDataCompression(dc);
		}

		protected virtual TSqlKeywordEqualsExpr CreateKeywordEqualsExpr(SqlName n, Token aliaseq, SqlExpr expr)
		{
			// A general name = expression node; CreateOffMigrationState, CreateTableStretchOptions
			// and CreateTableOptionFileTable receive nodes of this type.
			return new TSqlKeywordEqualsExpr(n, ToAtom(aliaseq, Operator.Equals), expr);
		}

		/// <summary>
		/// Unlike the clustered helper, the unit is found by looking up the token kind in
		/// dayWeekMonthYearMap; a null token gives null and a kind missing from the map throws.
		/// </summary>
		protected TSqlDayWeekMonthYearKeyword ToDayWeekMonthYearKeyword(Token alias)
		{
			if (alias is null)
				return null;

			TSqlDayWeekMonthYear cnc;

			if (!dayWeekMonthYearMap.TryGetValue(alias .kind, out cnc))
				throw new InvalidOperationException("Unknown date keyword: " + alias .val);

			AtomMetadata m = default;

			return new TSqlDayWeekMonthYearKeyword(alias .val, cnc, ref CreateAtomMetadata(alias, ref m, false));
		}

		/// <summary>
		/// For a retention of 6 MONTHS, number is the expression 6 and alias is the MONTHS token,
		/// which becomes the unit keyword.
		/// </summary>
		protected virtual TSqlRetentionValue CreateRetentionValue(SqlExpr number, Token alias)
		{
			return new TSqlRetentionValue(number, ToDayWeekMonthYearKeyword(alias));
		}

		/// <summary>
		/// Builds the INFINITE alternative that can stand in place of a number-and-unit retention
		/// value.
		/// </summary>
		protected virtual TSqlKeyword InfiniteKeyword(Token alias)
		{
			return ToAtom(alias, TKeyword.Infinite);
		}

		protected virtual TSqlTableOptionDataDeletion CreateTableOptionDataDeletion(Token aliasdd, Token aliaseq, Token onOff, TSqlDataDeletionBody body)
		{
			// The ON/OFF token is converted by CreateOnOffKeyword rather than ToAtom, and the
			// bracketed option body is passed in already built.
			return new TSqlTableOptionDataDeletion(
				ToAtom(aliasdd, TKeyword.Data_Deletion),
				ToAtom(aliaseq, Operator.Equals),
				CreateOnOffKeyword(onOff),
				body);
		}

		protected virtual TSqlDataDeletionBody CreateDataDeletionBody(Token lpar, IList<TSqlDataDeletionOption> options, IList<Token> commas,
			Token rpar)
		{
			return new TSqlDataDeletionBody(
				ToAtom(lpar, Punctuator.Lpar),
				ToCommaSeq(options, commas),
				ToAtom(rpar, Punctuator.Rpar));
		}

		protected virtual TSqlFilterColumn CreateDeletionFilterColumn(Token filterColumn, Token eq, SqlName columnName)
		{
			return new TSqlFilterColumn(ToAtom(filterColumn, TKeyword.Filter_Column), ToAtom(eq, Operator.Equals), columnName);
		}

		/// <summary>
		/// retentionValue holds either an INFINITE keyword from InfiniteKeyword or a number and
		/// unit from CreateRetentionValue.
		/// </summary>
		protected virtual TSqlDeletionRetentionPeriod CreateDeletionRetentionPeriod(Token retentionPeriod, Token eq, Choice<TSqlKeyword, TSqlRetentionValue> retentionValue)
		{
			return new TSqlDeletionRetentionPeriod(
				ToAtom(retentionPeriod, TKeyword.Retention_Period),
				ToAtom(eq, Operator.Equals),
				retentionValue);
		}

		/// <summary>
		/// Same structure as the deletion retention period, but typed with
		/// HISTORY_RETENTION_PERIOD.
		/// </summary>
		protected virtual TSqlHistoryRetentionPeriod CreateHistoryRetentionPeriod(Token tkhrp, Token eq, Choice<TSqlKeyword, TSqlRetentionValue> retentionValue)
		{
			return new TSqlHistoryRetentionPeriod(
				ToAtom(tkhrp, TKeyword.History_Retention_Period),
				ToAtom(eq, Operator.Equals),
				retentionValue);
		}

		protected virtual TSqlOffMigrationState CreateOffMigrationState(Token aliasoff, Token lpar, TSqlKeywordEqualsExpr migrationState, Token rpar)
		{
			// aliasoff must not be null, because its val is read directly; its enum value is
			// resolved through mapper.GetKeyword using the TSqlOffWithoutDataRecovery type name.
			AtomMetadata m = default;
			return new TSqlOffMigrationState(
				new TSqlOffWithoutDataRecoveryKeywords(
					aliasoff .val, mapper .GetKeyword<TSqlOffWithoutDataRecovery>(aliasoff, nameof(TSqlOffWithoutDataRecovery)), ref CreateAtomMetadata(aliasoff, ref m, false)),
				ToAtom(lpar, Punctuator.Lpar),
				migrationState,
				ToAtom(rpar, Punctuator.Rpar));
		}

		protected virtual TSqlTableStretchOptions CreateTableStretchOptions(TSqlKeywordEqualsExpr fp, Token aliasc, TSqlKeywordEqualsExpr ms)
		{
			// Holds two name = expression pairs and the comma token between them.
			return new TSqlTableStretchOptions(fp, ToAtom(aliasc, Punctuator.Comma), ms);
		}

		protected virtual TSqlOnTableStretchOptions CreateOnTableStretchOptions(Token aliason, Token lpar, IList<TSqlTableStretchOptions> tso,
			IList<Token> commas, Token rpar)
		{
			return new TSqlOnTableStretchOptions(
				ToAtom(aliason, Keyword.On),
				ToAtom(lpar, Punctuator.Lpar),
				ToCommaSeq(tso, commas),
				ToAtom(rpar, Punctuator.Rpar));
		}

		protected virtual TSqlTableOptionRemote CreateTableOptionRemote(Token aliasrd, Token aliaseq,
			Choice<TSqlOnTableStretchOptions, TSqlOffMigrationState> choiceV)
		{
			// The value after the equals sign is either the ON form with stretch options or the
			// OFF form with a migration state.
			return new TSqlTableOptionRemote(
					ToAtom(aliasrd, TKeyword.Remote_Data_Archive),
					ToAtom(aliaseq, Operator.Equals),
					choiceV
			);
		}

		/// <summary>
		/// The ON/OFF value arrives already built, unlike CreateTableOptionDataDeletion, which
		/// converts a raw token.
		/// </summary>
		protected virtual TSqlDataConsistencyCheck CreateDataConsistencyCheck(Token aliasdcc, Token aliaseq, SqlOnOffKeyword alias)
		{
			return new TSqlDataConsistencyCheck(
				ToAtom(aliasdcc, TKeyword.Data_Consistency_Check),
				ToAtom(aliaseq, Operator.Equals),
				alias);
		}

		protected virtual TSqlHistoryTable CreateHistoryTable(Token aliasht, Token aliaseq, SqlName schemaName)
		{
			return new TSqlHistoryTable(ToAtom(aliasht, TKeyword.History_Table),
				ToAtom(aliaseq, Operator.Equals),
				schemaName);
		}

		protected virtual TSqlTableOptionSystemVersioning CreateTableOptionSystemVersioning(Token aliassv, Token aliaseq, Token aliason,
			TSqlSystemVersioningBody body)
		{
			// This overload is for SYSTEM_VERSIONING with a bracketed history options body.
			return new TSqlTableOptionSystemVersioning(ToAtom(aliassv, TKeyword.System_Versioning), ToAtom(aliaseq, Operator.Equals), CreateOnOffKeyword(aliason), body);
		}

		protected virtual TSqlTableOptionSystemVersioning CreateTableOptionSystemVersioning(Token aliasSv, Token aliasEquals, Token tokenOff)
		{
			// This overload has no body, so Option.Empty fills the body slot of the same node
			// type.
			return new TSqlTableOptionSystemVersioning(ToAtom(aliasSv, TKeyword.System_Versioning), ToAtom(aliasEquals, Operator.Equals), CreateOnOffKeyword(tokenOff), Option.Empty);
		}

		protected virtual TSqlSystemVersioningBody CreateSystemVersioningBody(Token Lpar, IList<TSqlHistoryTableOption> options,
			IList<Token> commas, Token Rpar)
		{
			// The body's options are comma-separated inside parentheses, in the same pattern as
			// the other list bodies.
			return new TSqlSystemVersioningBody(
				ToAtom(Lpar, Punctuator.Lpar),
				ToCommaSeq(options, commas),
				ToAtom(Rpar, Punctuator.Rpar));
		}

		protected virtual TSqlTableOptionFileTable CreateTableOptionFileTable(TSqlKeywordEqualsExpr ft)
		{
			return new TSqlTableOptionFileTable(ft);
		}

		protected virtual TSqlColumnIndex CreateColumnIndex(Token aliasindex, SqlName indexName, TSqlClusteredNonClusteredKeyword clusteredNonClusteredKeyword, TSqlWithIndexOption withIndexOption, TSqlOnPartitionOrExpr onPartitionOrExpr, TSqlFileStreamOn fileStreamOn)
		{
			// Compared with CreateTableIndex, this node has no UNIQUE, COLUMNSTORE or column list.
			return new TSqlColumnIndex(
				ToAtom(aliasindex, Keyword.Index),
				indexName,
				clusteredNonClusteredKeyword,
				withIndexOption,
				onPartitionOrExpr,
				fileStreamOn);
		}

		protected virtual TSqlTextImageOn CreateTextImageOn(Token aliasio, SqlExpr expr)
		{
			return new TSqlTextImageOn(
				ToAtom(aliasio, TKeyword.Textimage_On), expr);
		}

		protected virtual TSqlWithTableOption CreateWithTableOption(Token aliaswith, Token lpar, IList<ISqlCreateTableOption> to,
			IList<Token> commas, Token rpar)
		{
			// Items are typed as ISqlCreateTableOption, so one list can mix the different table
			// option nodes built above.
			return new TSqlWithTableOption(
				ToAtom(aliaswith, Keyword.With),
				ToAtom(lpar, Punctuator.Lpar),
				ToCommaSeq(to, commas),
				ToAtom(rpar, Punctuator.Rpar));
		}

		protected virtual TSqlOnFileGroupDefault CreateOnFileGroupDefault(Token aliason, SqlExpr expr)
		{
			return new TSqlOnFileGroupDefault(ToAtom(aliason, Keyword.On), expr);
		}

		protected virtual SqlGeneratedClauseValue CreateGeneratedAsRow(Token tkas, Token tkr, Token tk, Token tkh)
		{
			// The third token is converted by ToStartEndKeyword instead of ToAtom; the AS, ROW and
			// HIDDEN tokens are typed with fixed keywords.
			return new TSqlGeneratedAsRow(
				ToAtom(tkas, Keyword.Aas),
				ToAtom(tkr, Keyword.Row),
				ToStartEndKeyword(tk),
				ToAtom(tkh, TKeyword.Hidden));
		}

		protected TSqlUseStatement CreateUseStatement(Token alias, SqlName dbName)
		{
			// Unlike the other factories here, this method is not virtual and cannot be
			// overridden.
			return new TSqlUseStatement(ToAtom(alias, Keyword.Use), dbName);
		}
	}
}
