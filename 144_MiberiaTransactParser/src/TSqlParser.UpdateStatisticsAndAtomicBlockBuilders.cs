/*
 * Builds T-SQL syntax-tree nodes for UPDATE STATISTICS, atomic blocks, DROP TRIGGER and DROP
 * INDEX, index and table options, SET cursor, ALTER INDEX and partition SWITCH from tokens and
 * subtrees that have already been matched. Raw tokens are wrapped with ToAtom and the keyword,
 * punctuator or operator expected at that position. Comma-separated lists keep their separator
 * tokens through ToCommaSeq. Larger nodes take smaller ones from these same factories, for example
 * session-setting arguments, then the parenthesised settings, then WITH, then the atomic block.
 * Virtual factories can be overridden to build other node types, while the non-virtual ones
 * cannot.
 */
#pragma warning disable 1591
#pragma warning disable 1573
#pragma warning disable 0108
#pragma warning disable 612
using System;
using Zenletia.Parsers.Coco;
using Zenletia.Common.AST;
using System.Collections.Generic;
using System.Linq;
using Miberia.AnsiSql.Parser;
using Miberia.AnsiSql.AST;
using Miberia.Transact.Sql.Ast;
using Keyword = Miberia.AnsiSql.AST.Keyword;
using Punctuator = Miberia.AnsiSql.AST.Punctuator;
using Operator = Miberia.AnsiSql.AST.Operator;
using TSqlKeyword = Miberia.Transact.Sql.Ast.Keyword;

namespace Miberia.Transact.Parser
{
	public partial class TSqlParser: SqlParser
	{
		protected virtual TSqlUpdateStatisticsWithNorecompute CreateUpdateStatisticsWithNorecompute(Token tkc, Token tk)
		{
			// The leading comma is stored on the option node itself, which is why
			// CreateUpdateStatisticsWith can collect options with ToSeq and no separate separator
			// list.
			return new TSqlUpdateStatisticsWithNorecompute(ToAtom(tkc, Miberia.AnsiSql.AST.Punctuator.Comma), ToAtom(tk, TSqlKeyword.Norecompute));
		}
	
		protected virtual TSqlUpdateStatisticsWithIncremental CreateUpdateStatisticsWithIncremental(Token tkc, Token tkincremental, Token tkeq, SqlOnOffKeyword tk)
		{
			// The ON/OFF value arrives already built as a SqlOnOffKeyword, unlike
			// CreateTableOptionMemoryOptimized, which converts a raw token.
			return new TSqlUpdateStatisticsWithIncremental(ToAtom(tkc, Miberia.AnsiSql.AST.Punctuator.Comma), ToAtom(tkincremental, TSqlKeyword.Incremental), ToAtom(tkeq, Miberia.AnsiSql.AST.Operator.Equal), tk);
		}
	
		protected virtual TSqlPersistSamplePercent CreatePersistSamplePercent(Token tkc, Token tkpersist, Token tkeq, SqlOnOffKeyword tk)
		{
			return new TSqlPersistSamplePercent(ToAtom(tkc, Miberia.AnsiSql.AST.Punctuator.Comma), ToAtom(tkpersist, TSqlKeyword.Persist_sample_percent), ToAtom(tkeq, Miberia.AnsiSql.AST.Operator.Equal), tk);
		}
	
		protected virtual TSqlResampleOnPartitions CreateResampleOnPartitions(Token tkresample, TSqlOnPartitions onPartitions)
		{
			return new TSqlResampleOnPartitions(ToAtom(tkresample, TSqlKeyword.Resample), onPartitions);
		}
	
		/// <summary>
		/// Each option is paired with the comma tokens between options, so n options normally come
		/// with n-1 commas.
		/// </summary>
		protected virtual TSqlUpdateStatsStreamOption CreateUpdateStatsStreamOption(IList<TSqlKeywordEqualsExpr> statOption, IList<Token> comma)
		{
			return new TSqlUpdateStatsStreamOption(ToCommaSeq(statOption, comma));
		}
	
		protected virtual TSqlFullscanPersist CreateFullscanPersist(Token tkfullscan, TSqlPersistSamplePercent persistSample)
		{
			return new TSqlFullscanPersist(ToAtom(tkfullscan, TSqlKeyword.Fullscan), persistSample);
		}
	
		/// <summary>
		/// The unit token is optional, so a null token gives a null unit, letting SAMPLE and
		/// TABLESAMPLE nodes be built without PERCENT or ROWS.
		/// </summary>
		protected virtual TSqlPercentRowsKeyword ToPercentRowsKeyword(Token tk)
		{
			if(tk == null)
				return null;
			TSqlPercentRows k;
			// Only the PERCENT and ROWS token kinds are mapped; any other kind throws
			// InvalidOperationException rather than yielding a node.
			if(tk.kind == Tokens._PERCENT)
				k = TSqlPercentRows.Percent;
			else if(tk.kind == Tokens._ROWS)
				k = TSqlPercentRows.Rows;
			else
				throw new InvalidOperationException("Unknown Raiserror Option keyword: " + tk.val);
			AtomMetadata m;
			// CreateAtomMetadata fills m through its out parameter, and its ref return is passed
			// directly to the constructor's ref parameter, so m must stay declared in this scope.
			return new TSqlPercentRowsKeyword(tk.val, k, ref CreateAtomMetadata(tk, out m));
		}
	
		protected virtual TSqlSamplePersist CreateSamplePersist(Token tksample, SqlExpr number, Token tk, TSqlPersistSamplePercent persistSample)
		{
			// With SAMPLE 50 PERCENT, number holds the 50 expression and the PERCENT token becomes
			// TSqlPercentRows.Percent; if the unit token is absent, the unit is null.
			return new TSqlSamplePersist(ToAtom(tksample, TSqlKeyword.Sample), number, ToPercentRowsKeyword(tk), persistSample);
		}
	
		protected virtual TSqlTableSampleClause CreateTSqlTableSampleClause(Token tkts, Token tksystem, Token lpar, SqlExpr sampleNumber, Token tkunit, Token rpar, SqlRepeatableClause rc)
		{
			// The sample unit uses the same PERCENT/ROWS mapping as CreateSamplePersist, so an
			// unknown unit token throws here as well.
			return new TSqlTableSampleClause(ToAtom(tkts, Keyword.Tablesample), ToBernoulliSystemKeyword(tksystem), ToAtom(lpar, Punctuator.Lpar), sampleNumber, ToPercentRowsKeyword(tkunit), ToAtom(rpar, Punctuator.Rpar), rc);
		}
	
		protected virtual TSqlUpdateStatisticsWith CreateUpdateStatisticsWith(Token tkwith, TSqlUpdateStatisticsWithValue withValue, IList<TSqlUpdateStatisticsWithOptions> options)
		{
			// Options are turned into a plain sequence without separators because each option node
			// already carries its own leading comma token.
			return new TSqlUpdateStatisticsWith(ToAtom(tkwith, Keyword.With), withValue, options.ToSeq());
		}
	
		protected virtual TSqlUpdateStatisticsStatement CreateUpdateStatisticsStatement(Token tkupdate, Token tkstatistics, SqlName name, TSqlUpdateStatisticsAfterName afterName, TSqlUpdateStatisticsWith updateWith)
		{
			return new TSqlUpdateStatisticsStatement(ToAtom(tkupdate, Keyword.Update), ToAtom(tkstatistics, Keyword.Statistics), name, afterName, updateWith);
		}
	
		protected virtual TSqlUpdateStatisticsName CreateUpdateStatisticsName(SqlName name)
		{
			return new TSqlUpdateStatisticsName(name);
		}
	
		protected virtual TSqlUpdateStatisticsSeqName CreateUpdateStatisticsSeqName(Token tklpar, IList<SqlName> names, IList<Token> commas, Token tkrpar)
		{
			return new TSqlUpdateStatisticsSeqName(ToAtom(tklpar, Punctuator.Lpar), ToCommaSeq(names, commas), ToAtom(tkrpar, Punctuator.Rpar));
		}
	
		protected virtual SqlInsertionTarget CreateInsertionTargetVariable(SqlExpr atNameExpr)
		{
			return new TSqlInsertionTargetVariable(atNameExpr);
		}
	
		protected virtual TSqlAtomicBlockWith CreateAtomicBlockWith(Token with, TSqlSessionSettings argumentList)
		{
			return new TSqlAtomicBlockWith(ToAtom(with, Keyword.With), argumentList);
		}
	
		protected virtual TSqlRequiredAtomicBlockSetting CreateAtomicLanguage(Token language)
		{
			// The return type is the shared base type, so language and isolation-level settings
			// can both be passed to CreateSessionSettingsArgument.
			return new TSqlAtomicLanguageSetting(ToAtom(language, Keyword.Language));
		}
	
		protected virtual TSqlRequiredAtomicBlockSetting CreateTransactionIsolationLevel(Token transaction, Token isolation, Token level)
		{
			// The transaction token is converted by ToWorkTransactionKeyword instead of a fixed
			// ToAtom keyword, unlike the ISOLATION and LEVEL tokens.
			return new TSqlTransactionIsolationLevel(ToWorkTransactionKeyword(transaction), ToAtom(isolation, Keyword.Isolation), ToAtom(level, Keyword.Level));
		}
	
		/// <summary>
		/// Each argument is one "setting = expression" pair; several of these are gathered by
		/// CreateSessionSettings.
		/// </summary>
		protected virtual TSqlSessionSettingsArgument CreateSessionSettingsArgument(TSqlRequiredAtomicBlockSetting requiredSetting, Token equals, SqlExpr expression)
		{
			return new TSqlSessionSettingsArgument(requiredSetting, ToAtom(equals, Operator.Equal), expression);
		}
	
		protected virtual TSqlSessionSettings CreateSessionSettings(Token lpar, IList<TSqlSessionSettingsArgument> arguments, IList<Token> commas, Token rpar)
		{
			// The arguments and their separating commas are held between the parenthesis atoms, so
			// the settings node can be wrapped by CreateAtomicBlockWith.
			return new TSqlSessionSettings(ToAtom(lpar, Punctuator.Lpar), ToCommaSeq(arguments, commas), ToAtom(rpar, Punctuator.Rpar));
		}
	
		protected virtual TSqlAtomicBlock CreateAtomicBlock(Token atomic, TSqlAtomicBlockWith atomicBlockWith)
		{
			return new TSqlAtomicBlock(ToAtom(atomic, Keyword.Atomic), atomicBlockWith);
		}
	
		protected override SqlProcedureStart CreateDropProcedureStart(Token drop, Token procedureToken)
		{
			// Overrides the base parser's factory so DROP PROCEDURE yields a T-SQL node; the
			// procedure token goes through ToProcedureOrProcKeyword instead of ToAtom with one
			// keyword.
			return new TSqlDropProcedureStart(ToAtom(drop, Keyword.Drop), ToProcedureOrProcKeyword(procedureToken));
		}
	
		protected virtual SqlDropTrigger CreateDropTrigger(Token drop, Token triggerToken, SqlIfNotExists ifExists, IList<SqlName> triggerNames, IList<Token> commas)
		{
			// Trigger names are mapped through ToReferencedName before being paired with commas,
			// unlike the index targets in CreateDropIndex, which are paired as given.
			return new TSqlDropTrigger(ToAtom(drop, Keyword.Drop), ToAtom(triggerToken, Keyword.Trigger), ifExists, ToCommaSeq(triggerNames.Select(ToReferencedName).ToList(), commas));
		}
	
		protected virtual TSqlDropIndex CreateDropIndex(Token drop, Token indexToken, SqlIfNotExists ifExists, IList<SqlIndexOnObject> indexNames, IList<Token> commas)
		{
			// Each entry is an index-on-object node, as built by CreateIndexOnObject, rather than
			// a bare name.
			return new TSqlDropIndex(ToAtom(drop, Keyword.Drop), ToAtom(indexToken, Keyword.Index), ifExists, ToCommaSeq(indexNames, commas));
		}
	
		protected virtual TSqlIndexOnObject CreateIndexOnObject(SqlName indexName, Token onToken, SqlName objectName, TSqlWithIndexOption withIndexOption)
		{
			return new TSqlIndexOnObject(indexName, ToAtom(onToken, Keyword.On), objectName, withIndexOption);
		}
	
		protected TSqlOnlineIndexOption CreateOnlineIndexOption(Token onlineToken, Token equalToken, SqlOnOffKeyword onOffToken, Token lPar, TSqlWaitAtLowPriority waitAtLowPriority, Token rPar)
		{
			// Holds ONLINE = ON/OFF together with an optional parenthesised low-priority wait; the
			// parenthesis tokens and the wait node sit beside the ON/OFF value.
			return new TSqlOnlineIndexOption(ToAtom(onlineToken, TSqlKeyword.Online), ToAtom(equalToken, Operator.Equal), onOffToken, ToAtom(lPar, Punctuator.Lpar), waitAtLowPriority, ToAtom(rPar, Punctuator.Rpar));
		}
	
		protected TSqlMoveToIndexOption CreateMoveToIndexOption(Token moveToken, Token toToken, SqlExpr target)
		{
			return new TSqlMoveToIndexOption(ToAtom(moveToken, TSqlKeyword.Move), ToAtom(toToken, Keyword.To), target);
		}
	
		protected TSqlMaxdopIndexOption CreateMaxdopIndexOption(Token maxdopToken, Token equalToken, SqlLiteralExpr parallelismDegree)
		{
			// The degree of parallelism is kept as the literal expression that was parsed, with no
			// numeric range check here.
			return new TSqlMaxdopIndexOption(ToAtom(maxdopToken, TSqlKeyword.Maxdop), ToAtom(equalToken, Operator.Equal), parallelismDegree);
		}
	
		protected virtual TSqlEmptyStat CreateEmptyStat(Token semicolon)
		{
			return new Miberia.Transact.Sql.Ast.TSqlEmptyStat(ToAtom(semicolon, Miberia.AnsiSql.AST.Punctuator.Semicolon));
		}
	
		protected virtual TSqlTableOptionMemoryOptimized CreateTableOptionMemoryOptimized(Token memoryOptimizedToken, Token equalToken, Token onOffToken)
		{
			// Unlike the incremental and persist options, this factory receives the ON/OFF value
			// as a raw token and converts it with CreateOnOffKeyword.
			return new TSqlTableOptionMemoryOptimized(ToAtom(memoryOptimizedToken, TSqlKeyword.Memory_Optimized), ToAtom(equalToken, Miberia.AnsiSql.AST.Operator.Equal), CreateOnOffKeyword(onOffToken));
		}
	
		protected virtual TSqlNativeCompilationOption CreateNativeCompilationOption(Token nativeCompilationToken)
		{
			return new TSqlNativeCompilationOption(ToAtom(nativeCompilationToken, TSqlKeyword.Native_Compilation));
		}
	
		protected virtual TSqlSchemaBindingOption CreateSchemaBindingOption(Token schemaBindingToken)
		{
			return new TSqlSchemaBindingOption(ToAtom(schemaBindingToken, TSqlKeyword.Schemabinding));
		}
	
		protected TSqlSetCursor CreateSetCursor(Token setToken, SqlName cursorName, Token equalToken, SqlCursorProperties cursorProperties, Token forToken, ISqlSetQuery queryExpression, SqlName expr, SqlUpdatabilityClause updatabilityClause)
		{
			// The FOR target is a choice: a non-null query expression wins and is cast to
			// SqlSetQuery, which throws InvalidCastException for any other ISqlSetQuery
			// implementation; otherwise the name expr is used, even if it is null.
			return new TSqlSetCursor(ToAtom(setToken, Keyword.Set), cursorName, ToAtom(equalToken, Operator.Equal), cursorProperties, ToAtom(forToken, Keyword.For), queryExpression != null ? (Choice<SqlSetQuery, SqlName>)(SqlSetQuery)queryExpression : (Choice<SqlSetQuery, SqlName>)expr, updatabilityClause);
		}
	
		protected virtual TSqlExecuteProcedureArg CreateExecuteProcedureArg(SqlName vr, Token asg, SqlExpr v, TSqlOutOrOutput tkoutput, Token tkcomma)
		{
			// Each argument keeps its own trailing comma token, so the argument list needs no
			// separate separator list.
			return new TSqlExecuteProcedureArg(vr, ToAtom(asg, Operator.Assign), v, tkoutput, ToAtom(tkcomma, Punctuator.Comma));
		}
	
		protected TSqlAlterIndex CreateAlterIndex(Token alterToken, Token indexToken, SqlName indexName, Token allToken, Token onToken, SqlName objectName, SqlAlterIndexAction alterAction)
		{
			// The index name is optional; a null stays null instead of being passed to
			// ToReferencedName, and the ALL token is wrapped either way.
			SqlName name = indexName != null ? ToReferencedName(indexName) : null;
			return new TSqlAlterIndex(ToAtom(alterToken, Keyword.Alter), ToAtom(indexToken, Keyword.Index), name, ToAtom(allToken, Keyword.All), ToAtom(onToken, Keyword.On), objectName, alterAction);
		}
	
		protected TSqlSwitchAlterTableAction CreateSwitchAlterTableAction(Token switchKeyword, TSqlPartitionAlterTableClause source, Token to, SqlName tableName, TSqlPartitionAlterTableClause target, TSqlWithLowPriorityLockWait withLowPriorityLockWait)
		{
			// Source and target partition clauses are held on either side of the TO atom and the
			// table name, followed by the optional low-priority lock wait.
			return new TSqlSwitchAlterTableAction(ToAtom(switchKeyword, TSqlKeyword.Switch), source, ToAtom(to, Keyword.To), tableName, target, withLowPriorityLockWait);
		}
	
		protected TSqlWithLowPriorityLockWait CreateWithLowPriorityLockWait(Token with, Token lpar, TSqlWaitAtLowPriority waitAtLowPriority, Token rpar)
		{
			// The low-priority wait sits between the parenthesis atoms after WITH, and the result
			// is passed to CreateSwitchAlterTableAction as its last argument.
			return new TSqlWithLowPriorityLockWait(ToAtom(with, Keyword.With), ToAtom(lpar, Punctuator.Lpar), waitAtLowPriority, ToAtom(rpar, Punctuator.Rpar));
		}
	}
	
	#line default
}
