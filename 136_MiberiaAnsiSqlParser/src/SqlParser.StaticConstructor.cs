/*
 * Builds the static token sets, nesting pairs and error-recovery descriptors that every SqlParser
 * instance shares while parsing SQL source. Each set is made by filling a fresh builder with token
 * codes from Tokens and converting it with an explicit cast. Several sets are then combined with +
 * into larger ones, or reused by reference. The RecoverySetup objects at the end tie an integer
 * code and a rule label to one start set, one follow set and StandardNesting, so every set they
 * name has to be assigned above them. Because all targets are static, all parser instances read
 * the same values.
 */
using Zenletia.Common;
using Zenletia.Common.Tools.Parser;
using Miberia.AnsiSql.AST;
using System;
using System.Collections.Generic;
using Miberia.AnsiSql.Parser.KeywordMapping;
using System.Collections.Immutable;
namespace Miberia.AnsiSql.Parser
{
	#region Parser Class
	public partial class SqlParser : BaseParser<SqlSource>, ISqlParser
	{
		/// <summary>
		/// Runs once, before SqlParser is first used. If any call in here throws, the runtime
		/// reports a TypeInitializationException and the type stays unusable for the rest of the
		/// process.
		/// </summary>
		static SqlParser()
		{
			// A HashSet gives constant-time membership tests on token codes. It is static and
			// mutable, so any change to it is seen by every parser instance.
			SqlParser.NamesValidation = new HashSet<int>
			{
				Tokens._ON,
				Tokens._TO_,
				Tokens._END_
			};
			// Every parser instance shares the one keyword mapper exposed by
			// SqlKeywordMapper.Instance.
			SqlParser.mapper = SqlKeywordMapper.Instance;
			// The recursion limit is looked up in configuration, keyed on the SqlParser type, with
			// 20 passed as the default argument. The lookup happens once, during type
			// initialization.
			SqlParser.MaxRecursionDepth = Config.GetValue<SqlParser>("MaxRecursionDepth", 20);

			// Add is called directly on default(FollowSet.Builder), which only works on a value
			// type. Each later set reassigns follow or start to default first, which keeps the
			// tokens of the previous set out of the next one.
			FollowSet.Builder follow = default(FollowSet.Builder);
			follow.Add(Tokens._END_);
			SqlParser.EndFollow = (FollowSet)follow;
			// EndBlockFollow takes the same value as EndFollow, so both name the follow set built
			// from _END_ alone.
			SqlParser.EndBlockFollow = SqlParser.EndFollow;

			follow = default(FollowSet.Builder);
			follow.Add(Tokens._SCOLON);
			SqlParser.SemicolonFollow = (FollowSet)follow;

			// The END IF, END WHILE and END LOOP follow sets start from a builder constructed with
			// _COMMA rather than from default. Each then adds _END_ with kind 0 and a trailing
			// array: the closing keyword, then _SCOLON with 1073741824 OR'd into it.
			follow = new FollowSet.Builder(Tokens._COMMA);
			follow.Add(Tokens._END_, 0, new int[]
			{
				Tokens._IF_,
				Tokens._SCOLON | 1073741824
			});
			SqlParser.EndIfFollow = (FollowSet)follow;

			follow = new FollowSet.Builder(Tokens._COMMA);
			follow.Add(Tokens._END_, 0, new int[]
			{
				Tokens._WHILE,
				Tokens._SCOLON | 1073741824
			});
			SqlParser.EndWhileFollow = (FollowSet)follow;

			follow = new FollowSet.Builder(Tokens._COMMA);
			follow.Add(Tokens._END_, 0, new int[]
			{
				Tokens._LOOP,
				Tokens._SCOLON | 1073741824
			});
			SqlParser.EndLoopFollow = (FollowSet)follow;

			// IfBodyFollow has to be built after EndIfFollow, because it adds to that set the
			// three else-keyword spellings collected here. The result carries everything in
			// EndIfFollow plus _ELSE, _ELSEIF and _ELSIF.
			follow = default(FollowSet.Builder);
			follow.Add(Tokens._ELSE);
			follow.Add(Tokens._ELSEIF);
			follow.Add(Tokens._ELSIF);
			SqlParser.IfBodyFollow = SqlParser.EndIfFollow + (FollowSet)follow;

			follow = default(FollowSet.Builder);
			follow.Add(Tokens._SCOLON);
			follow.Add(Tokens._DOUBLEDOLLARSIGN);
			SqlParser.RoutineFollow = (FollowSet)follow;

			// CreateSequenceFollowSets holds the CREATE SEQUENCE option keywords plus _SCOLON. All
			// seven sequence recovery setups below pair their own start set with this one shared
			// follow set.
			follow = default(FollowSet.Builder);
			follow.Add(Tokens._AS);
			follow.Add(Tokens._INCREMENT);
			follow.Add(Tokens._MINVALUE);
			follow.Add(Tokens._MAXVALUE);
			follow.Add(Tokens._START);
			follow.Add(Tokens._CACHE);
			follow.Add(Tokens._NO);
			follow.Add(Tokens._CYCLE);
			follow.Add(Tokens._SCOLON);
			SqlParser.CreateSequenceFollowSets = (FollowSet)follow;

			// DDLFollows must be assigned before SemicolonAndDDLFollow adds _SCOLON to it. It is
			// also the whole follow set of the create-function and create-procedure recoveries.
			follow = default(FollowSet.Builder);
			follow.Add(Tokens._CREATE);
			follow.Add(Tokens._DROP);
			follow.Add(Tokens._TRUNCATE);
			follow.Add(Tokens._ALTER);
			SqlParser.DDLFollows = (FollowSet)follow;

			follow = default(FollowSet.Builder);
			follow.Add(Tokens._SCOLON);
			SqlParser.SemicolonAndDDLFollow = (FollowSet)follow + SqlParser.DDLFollows;

			// Each start set in this run holds exactly one CREATE SEQUENCE option keyword. In this
			// constructor each is used only by the matching sequence recovery setup further down.
			StartSet.Builder start = default(StartSet.Builder);
			start.Add(Tokens._AS);
			SqlParser.CreateSequenceAsStart = (StartSet)start;

			start = default(StartSet.Builder);
			start.Add(Tokens._CACHE);
			SqlParser.CreateSequenceCacheStart = (StartSet)start;

			start = default(StartSet.Builder);
			start.Add(Tokens._INCREMENT);
			SqlParser.CreateSequenceIncrementStart = (StartSet)start;

			start = default(StartSet.Builder);
			start.Add(Tokens._MINVALUE);
			SqlParser.CreateSequenceMinValueStart = (StartSet)start;

			start = default(StartSet.Builder);
			start.Add(Tokens._MAXVALUE);
			SqlParser.CreateSequenceMaxValueStart = (StartSet)start;

			start = default(StartSet.Builder);
			start.Add(Tokens._START);
			SqlParser.CreateSequenceStartStart = (StartSet)start;

			start = default(StartSet.Builder);
			start.Add(Tokens._NO);
			SqlParser.CreateSequenceNoStart = (StartSet)start;

			// StatementStart mixes keywords with _IDENT and _LPAR, so an identifier or an opening
			// parenthesis is also a member. Its only use here is QueryRecovery2.
			start = default(StartSet.Builder);
			start.Add(Tokens._ALLOCATE);
			start.Add(Tokens._ALTER);
			start.Add(Tokens._BEGIN);
			start.Add(Tokens._CALL);
			start.Add(Tokens._CASE);
			start.Add(Tokens._CLOSE);
			start.Add(Tokens._COLLECT);
			start.Add(Tokens._CREATE);
			start.Add(Tokens._DEALLOCATE);
			start.Add(Tokens._DECLARE);
			start.Add(Tokens._DELETE);
			start.Add(Tokens._DROP);
			start.Add(Tokens._EXEC);
			start.Add(Tokens._EXECUTE);
			start.Add(Tokens._FETCH);
			start.Add(Tokens._FOR);
			start.Add(Tokens._IDENT);
			start.Add(Tokens._IF_);
			start.Add(Tokens._INSERT);
			start.Add(Tokens._LOOP);
			start.Add(Tokens._MERGE);
			start.Add(Tokens._OPEN);
			start.Add(Tokens._POSITION);
			start.Add(Tokens._PREPARE);
			start.Add(Tokens._ROLLBACK);
			start.Add(Tokens._SELECT);
			start.Add(Tokens._LPAR);
			start.Add(Tokens._WITH);
			start.Add(Tokens._SET);
			start.Add(Tokens._UPDATE);
			start.Add(Tokens._WHILE);
			SqlParser.StatementStart = (StartSet)start;

			// SemicolonSet, SemicolonFollow and StatementFollow2 are built separately, but each
			// contains only _SCOLON. Many sets below are SemicolonSet plus extra tokens, so it
			// must be assigned before them.
			follow = default(FollowSet.Builder);
			follow.Add(Tokens._SCOLON);
			SqlParser.SemicolonSet = (FollowSet)follow;

			// TypeBodyFollow is _AS combined with SemicolonSet. TypeBodySubtypeFollow further down
			// is built the same way from the same two parts.
			follow = default(FollowSet.Builder);
			follow.Add(Tokens._AS);
			SqlParser.TypeBodyFollow = (FollowSet)follow + SqlParser.SemicolonSet;

			start = default(StartSet.Builder);
			start.Add(Tokens._FROM_);
			SqlParser.FromStart = (StartSet)start;

			start = default(StartSet.Builder);
			start.Add(Tokens._CREATE);
			SqlParser.CreateStart = (StartSet)start;
			// SqlSelectBodyFollows receives no value in this constructor. FromFollow takes
			// whatever it holds at this point, and LimitFollow below adds _RPAR to the same field.
			SqlParser.FromFollow = SqlParser.SqlSelectBodyFollows;

			start = default(StartSet.Builder);
			start.Add(Tokens._LIMIT);
			SqlParser.LimitStart = (StartSet)start;

			follow = default(FollowSet.Builder);
			follow.Add(Tokens._RPAR);
			SqlParser.LimitFollow = (FollowSet)follow + SqlParser.SqlSelectBodyFollows;

			start = default(StartSet.Builder);
			start.Add(Tokens._INTO);
			SqlParser.IntoStart = (StartSet)start;

			follow = default(FollowSet.Builder);
			follow.Add(Tokens._FROM_);
			follow.Add(Tokens._UNION);
			follow.Add(Tokens._INTERSECT);
			follow.Add(Tokens._GROUP);
			follow.Add(Tokens._HAVING);
			follow.Add(Tokens._SELECT);
			// IntoFollow combines six clause keywords with SemicolonSet. IntoRecovery pairs it
			// with IntoStart, the set holding only _INTO.
			SqlParser.IntoFollow = (FollowSet)follow + SqlParser.SemicolonSet;

			start = default(StartSet.Builder);
			start.Add(Tokens._WHERE);
			SqlParser.WhereStart = (StartSet)start;

			follow = default(FollowSet.Builder);
			follow.Add(Tokens._HAVING);
			follow.Add(Tokens._GROUP);
			SqlParser.WhereFollow = (FollowSet)follow + SqlParser.SemicolonSet;

			start = default(StartSet.Builder);
			start.Add(Tokens._FOR);
			SqlParser.ForUpdateStart = (StartSet)start;
			// ForUpdateFollow reuses SemicolonSet instead of building its own set.
			SqlParser.ForUpdateFollow = SqlParser.SemicolonSet;

			start = default(StartSet.Builder);
			start.Add(Tokens._DELETE);
			SqlParser.DeleteStart = (StartSet)start;

			start = default(StartSet.Builder);
			start.Add(Tokens._INSERT);
			SqlParser.InsertStart = (StartSet)start;

			follow = default(FollowSet.Builder);
			follow.Add(Tokens._SELECT);
			follow.Add(Tokens._CREATE);
			follow.Add(Tokens._INSERT);
			follow.Add(Tokens._DELETE);
			follow.Add(Tokens._UPDATE);
			follow.Add(Tokens._MERGE);
			// StatementFollow holds six statement-opening keywords plus _SCOLON. DeleteFollow and
			// SelectFollow below take this same value, while StatementFollow2 holds only _SCOLON.
			SqlParser.StatementFollow = (FollowSet)follow + SqlParser.SemicolonSet;

			follow = default(FollowSet.Builder);
			follow.Add(Tokens._SCOLON);
			SqlParser.StatementFollow2 = (FollowSet)follow;
			SqlParser.DeleteFollow = SqlParser.StatementFollow;

			start = default(StartSet.Builder);
			start.Add(Tokens._SELECT);
			SqlParser.SelectStart = (StartSet)start;
			SqlParser.SelectFollow = SqlParser.StatementFollow;

			follow = default(FollowSet.Builder);
			follow.Add(Tokens._END_);
			SqlParser.ElseStatFollow = (FollowSet)follow;

			// _QUOTEDIDENTIFIER is passed in the extra-token array of this Add overload after
			// _IDENT. ColumnConstraintStart below uses the same form, with four tokens after
			// _CONSTRAINT.
			start = default(StartSet.Builder);
			start.Add(Tokens._IDENT, new int[]
			{
				Tokens._QUOTEDIDENTIFIER
			});
			SqlParser.TableElementStart = (StartSet)start;

			// ElementsSequenceFollow adds _COMMA and _RPAR, both with FollowKind 1, to
			// SemicolonSet. Most list-element recoveries below share it: column definitions,
			// update set expressions, order-by items, names, arguments, CTEs, values, roles, type
			// elements and the select list.
			follow = default(FollowSet.Builder);
			follow.Add(Tokens._COMMA, (FollowKind)1);
			follow.Add(Tokens._RPAR, (FollowKind)1);
			SqlParser.ElementsSequenceFollow = SqlParser.SemicolonSet + (FollowSet)follow;

			start = default(StartSet.Builder);
			start.Add(Tokens._CONSTRAINT, new int[]
			{
				Tokens._NOT,
				Tokens._NULL,
				Tokens._CHECK,
				Tokens._UNIQUE
			});
			SqlParser.ColumnConstraintStart = (StartSet)start;

			// ColumnConstraintFollow adds four constraint keywords, each with FollowKind 1, to
			// SemicolonSet. It is paired with ColumnConstraintStart in ColumnConstraintRecovery.
			follow = default(FollowSet.Builder);
			follow.Add(Tokens._CONSTRAINT, (FollowKind)1);
			follow.Add(Tokens._NOT, (FollowKind)1);
			follow.Add(Tokens._NULL, (FollowKind)1);
			follow.Add(Tokens._CHECK, (FollowKind)1);
			SqlParser.ColumnConstraintFollow = SqlParser.SemicolonSet + (FollowSet)follow;

			// SelectListFollow and ArgumentListFollow are built identically, from SemicolonSet
			// plus _COMMA with FollowKind 1. Of the two, only ArgumentListFollow is passed to a
			// recovery setup here.
			follow = default(FollowSet.Builder);
			follow.Add(Tokens._COMMA, (FollowKind)1);
			SqlParser.SelectListFollow = SqlParser.SemicolonSet + (FollowSet)follow;

			follow = default(FollowSet.Builder);
			follow.Add(Tokens._COMMA, (FollowKind)1);
			SqlParser.ArgumentListFollow = SqlParser.SemicolonSet + (FollowSet)follow;

			start = default(StartSet.Builder);
			start.Add(Tokens._UNDER);
			SqlParser.TypeBodySubtypeStart = (StartSet)start;

			follow = default(FollowSet.Builder);
			follow.Add(Tokens._AS);
			SqlParser.TypeBodySubtypeFollow = (FollowSet)follow + SqlParser.SemicolonSet;

			start = default(StartSet.Builder);
			start.Add(Tokens._AS);
			SqlParser.TypeBodyDefinitionStart = (StartSet)start;

			// StandardNesting pairs each opening bracket token with its closing one: parentheses,
			// braces and square brackets. Every recovery setup below passes this value, so it must
			// be assigned before them.
			NestingPairs.Builder nesting = default(NestingPairs.Builder);
			nesting.Add(Tokens._LPAR, Tokens._RPAR);
			nesting.Add(Tokens._LBRACE, Tokens._RBRACE);
			nesting.Add(Tokens._LBRACK, Tokens._RBRACK);
			SqlParser.StandardNesting = (NestingPairs)nesting;
			// The six control-statement nesting tables come from the Create...Nesting helpers
			// rather than from inline builders.
			SqlParser.IfStatNesting = SqlParser.CreateIfStatNesting();
			SqlParser.WhileStatNesting = SqlParser.CreateWhileStatNesting();
			SqlParser.LoopStatNesting = SqlParser.CreateLoopStatNesting();
			SqlParser.ForStatNesting = SqlParser.CreateForStatNesting();
			SqlParser.RepeatStatNesting = SqlParser.CreateRepeatStatNesting();
			SqlParser.CaseStatNesting = SqlParser.CreateCaseStatNesting();

			// The UnNested END sets repeat the END IF, END WHILE and END LOOP shapes with
			// FollowKind 1 instead of 0. They also add END FOR, END REPEAT and END CASE, which
			// have no kind-0 counterpart here.
			follow = new FollowSet.Builder(Tokens._COMMA);
			follow.Add(Tokens._END_, (FollowKind)1, new int[]
			{
				Tokens._IF_,
				Tokens._SCOLON | 1073741824
			});
			SqlParser.EndIfUnNestedFollow = (FollowSet)follow;

			follow = new FollowSet.Builder(Tokens._COMMA);
			follow.Add(Tokens._END_, (FollowKind)1, new int[]
			{
				Tokens._WHILE,
				Tokens._SCOLON | 1073741824
			});
			SqlParser.EndWhileUnNestedFollow = (FollowSet)follow;

			follow = new FollowSet.Builder(Tokens._COMMA);
			follow.Add(Tokens._END_, (FollowKind)1, new int[]
			{
				Tokens._LOOP,
				Tokens._SCOLON | 1073741824
			});
			SqlParser.EndLoopUnNestedFollow = (FollowSet)follow;

			follow = new FollowSet.Builder(Tokens._COMMA);
			follow.Add(Tokens._END_, (FollowKind)1, new int[]
			{
				Tokens._FOR,
				Tokens._SCOLON | 1073741824
			});
			SqlParser.EndForUnNestedFollow = (FollowSet)follow;

			follow = new FollowSet.Builder(Tokens._COMMA);
			follow.Add(Tokens._END_, (FollowKind)1, new int[]
			{
				Tokens._REPEAT,
				Tokens._SCOLON | 1073741824
			});
			SqlParser.EndRepeatUnNestedFollow = (FollowSet)follow;

			follow = new FollowSet.Builder(Tokens._COMMA);
			follow.Add(Tokens._END_, (FollowKind)1, new int[]
			{
				Tokens._CASE,
				Tokens._SCOLON | 1073741824
			});
			SqlParser.EndCaseUnNestedFollow = (FollowSet)follow;

			// Each RecoverySetup takes an integer code, a rule label, a start set, a follow set, a
			// nesting table and false, with default(StartSet) where no start set is given. No
			// literal code in this block repeats, but some labels do, such as the two type-body
			// setups and the two QUERY setups, so a label alone does not identify a setup.
			SqlParser.CreateTableRecovery = new RecoverySetup(2, "Create Table Statement", SqlParser.CreateStart, SqlParser.SemicolonAndDDLFollow, SqlParser.StandardNesting, false);
			SqlParser.CreateViewRecovery = new RecoverySetup(3, "Create View Statement", default(StartSet), SqlParser.SemicolonSet, SqlParser.StandardNesting, false);
			SqlParser.CreateMaterializedViewRecovery = new RecoverySetup(4, "Create Materialized View Statement", default(StartSet), SqlParser.SemicolonSet, SqlParser.StandardNesting, false);
			// The function and procedure setups end on DDLFollows alone, without _SCOLON.
			// CreateTableRecovery, by contrast, uses SemicolonAndDDLFollow and is the only
			// create-statement setup with a start set.
			SqlParser.CreateFunctionRecovery = new RecoverySetup(5, "Create Function Statement", default(StartSet), SqlParser.DDLFollows, SqlParser.StandardNesting, false);
			SqlParser.CreateProcedureRecovery = new RecoverySetup(6, "Create Procedure Statement", default(StartSet), SqlParser.DDLFollows, SqlParser.StandardNesting, false);
			SqlParser.CreateSequenceRecovery = new RecoverySetup(7, "Create Sequence Statement", default(StartSet), SqlParser.SemicolonSet, SqlParser.StandardNesting, false);
			SqlParser.CreateIndexRecovery = new RecoverySetup(8, "Create Index Statement", default(StartSet), SqlParser.SemicolonSet, SqlParser.StandardNesting, false);
			SqlParser.CreateExternalTableRecovery = new RecoverySetup(9, "Create External Table Statement", default(StartSet), SqlParser.SemicolonSet, SqlParser.StandardNesting, false);
			SqlParser.CreateSchemaRecovery = new RecoverySetup(60, "Create Schema Statement", default(StartSet), SqlParser.SemicolonSet, SqlParser.StandardNesting, false);
			SqlParser.TypeBodySubtypeRecovery = new RecoverySetup(11, "Create Type Statement", SqlParser.TypeBodySubtypeStart, SqlParser.TypeBodySubtypeFollow, SqlParser.StandardNesting, false);
			SqlParser.TypeBodyDefinitionRecovery = new RecoverySetup(12, "Create Type Statement", SqlParser.TypeBodyDefinitionStart, SqlParser.SemicolonFollow, SqlParser.StandardNesting, false);
			SqlParser.ColumnDefinitionRecovery = new RecoverySetup(16, "Column Definition", default(StartSet), SqlParser.ElementsSequenceFollow, SqlParser.StandardNesting, false);
			SqlParser.UpdateSetExprRecovery = new RecoverySetup(18, "Update Set Expression", default(StartSet), SqlParser.ElementsSequenceFollow, SqlParser.StandardNesting, false);
			SqlParser.OrderBySortExpressionsRecovery = new RecoverySetup(19, "Order By Sort Expressions", default(StartSet), SqlParser.ElementsSequenceFollow, SqlParser.StandardNesting, false);
			SqlParser.TablesNamesRecovery = new RecoverySetup(20, "Table Name Definition", default(StartSet), SqlParser.ElementsSequenceFollow, SqlParser.StandardNesting, false);
			SqlParser.ViewNamesRecovery = new RecoverySetup(21, "View Name Definition", default(StartSet), SqlParser.ElementsSequenceFollow, SqlParser.StandardNesting, false);
			SqlParser.ProcedureArgumentsRecovery = new RecoverySetup(22, "Procedure Arguments Definition", default(StartSet), SqlParser.ElementsSequenceFollow, SqlParser.StandardNesting, false);
			SqlParser.FunctionArgumentsRecovery = new RecoverySetup(23, "Function Arguments Definition", default(StartSet), SqlParser.ElementsSequenceFollow, SqlParser.StandardNesting, false);
			SqlParser.CommonTableExpresionRecovery = new RecoverySetup(24, "Common Table Expression", default(StartSet), SqlParser.ElementsSequenceFollow, SqlParser.StandardNesting, false);
			SqlParser.ColumnsValuesRecovery = new RecoverySetup(25, "Columns Values Definition", default(StartSet), SqlParser.ElementsSequenceFollow, SqlParser.StandardNesting, false);
			SqlParser.RoleDefinitionRecovery = new RecoverySetup(26, "Role Definition", default(StartSet), SqlParser.ElementsSequenceFollow, SqlParser.StandardNesting, false);
			SqlParser.CreateTypeElementRecovery = new RecoverySetup(27, "Create Type element", default(StartSet), SqlParser.ElementsSequenceFollow, SqlParser.StandardNesting, false);
			SqlParser.ColumnConstraintRecovery = new RecoverySetup(28, "Column Constraint", SqlParser.ColumnConstraintStart, SqlParser.ColumnConstraintFollow, SqlParser.StandardNesting, false);
			SqlParser.DeleteRecovery = new RecoverySetup(29, "DELETE", default(StartSet), SqlParser.DeleteFollow, SqlParser.StandardNesting, false);
			SqlParser.InsertRecovery = new RecoverySetup(30, "Insert", SqlParser.InsertStart, SqlParser.StatementFollow, SqlParser.StandardNesting, false);
			SqlParser.IntoRecovery = new RecoverySetup(31, "INTO", SqlParser.IntoStart, SqlParser.IntoFollow, SqlParser.StandardNesting, false);
			SqlParser.ForUpdateRecovery = new RecoverySetup(32, "FOR UPDATE", SqlParser.ForUpdateStart, SqlParser.ForUpdateFollow, SqlParser.StandardNesting, false);
			// QueryRecovery is the only setup here with both a default start set and a default
			// follow set. QueryRecovery2, with the lower code 33, uses StatementStart and the
			// semicolon-only StatementFollow2.
			SqlParser.QueryRecovery = new RecoverySetup(34, "QUERY", default(StartSet), default(FollowSet), SqlParser.StandardNesting, false);
			SqlParser.QueryRecovery2 = new RecoverySetup(33, "QUERY", SqlParser.StatementStart, SqlParser.StatementFollow2, SqlParser.StandardNesting, false);
			SqlParser.DropSynonymRecovery = new RecoverySetup(13, "Drop Synonym Statement", default(StartSet), SqlParser.SemicolonFollow, SqlParser.StandardNesting, false);
			SqlParser.RevokeRecovery = new RecoverySetup(14, "Revoke Statement", default(StartSet), SqlParser.SemicolonFollow, SqlParser.StandardNesting, false);
			// DmlWithQueryRecovery is assembled through locals. Its follow set is
			// SemicolonAndInitializer, a field not assigned in this constructor, combined with
			// _RPAR under FollowKind 1.
			int recoveryCode = 35;
			string rule = "Dml With Query";
			FollowSet b = SqlParser.SemicolonAndInitializer;
			FollowSet.Builder b2 = default(FollowSet.Builder);
			b2.Add(Tokens._RPAR, (FollowKind)1);
			SqlParser.DmlWithQueryRecovery = new RecoverySetup(recoveryCode, rule, default(StartSet), b + (FollowSet)b2, SqlParser.StandardNesting, false);
			// The seven CREATE SEQUENCE option setups, codes 37 through 43, differ only in code,
			// label and start set.
			SqlParser.CreateSequenceAsRecovery = new RecoverySetup(37, "CREATE SEQUENCE AS", SqlParser.CreateSequenceAsStart, SqlParser.CreateSequenceFollowSets, SqlParser.StandardNesting, false);
			SqlParser.CreateSequenceCacheRecovery = new RecoverySetup(38, "CACHE", SqlParser.CreateSequenceCacheStart, SqlParser.CreateSequenceFollowSets, SqlParser.StandardNesting, false);
			SqlParser.CreateSequenceIncrementRecovery = new RecoverySetup(39, "INCREMENT", SqlParser.CreateSequenceIncrementStart, SqlParser.CreateSequenceFollowSets, SqlParser.StandardNesting, false);
			SqlParser.CreateSequenceMinValueRecovery = new RecoverySetup(40, "MINVALUE", SqlParser.CreateSequenceMinValueStart, SqlParser.CreateSequenceFollowSets, SqlParser.StandardNesting, false);
			SqlParser.CreateSequenceMaxValueRecovery = new RecoverySetup(41, "MAXVALUE", SqlParser.CreateSequenceMaxValueStart, SqlParser.CreateSequenceFollowSets, SqlParser.StandardNesting, false);
			SqlParser.CreateSequenceStartRecovery = new RecoverySetup(42, "START", SqlParser.CreateSequenceStartStart, SqlParser.CreateSequenceFollowSets, SqlParser.StandardNesting, false);
			SqlParser.CreateSequenceNoRecovery = new RecoverySetup(43, "NO", SqlParser.CreateSequenceNoStart, SqlParser.CreateSequenceFollowSets, SqlParser.StandardNesting, false);
			SqlParser.ArgumentRecovery = new RecoverySetup(44, "Argument List", default(StartSet), SqlParser.ArgumentListFollow, SqlParser.StandardNesting, false);
			SqlParser.FromRecovery = new RecoverySetup(45, "FROM", SqlParser.FromStart, SqlParser.FromFollow, SqlParser.StandardNesting, false);
			SqlParser.SelectRecovery = new RecoverySetup(46, "SELECT", SqlParser.SelectStart, SqlParser.SelectFollow, SqlParser.StandardNesting, false);
			SqlParser.SelectListRecovery = new RecoverySetup(47, "Select List", default(StartSet), SqlParser.ElementsSequenceFollow, SqlParser.StandardNesting, false);
			SqlParser.WhereClauseRecovery = new RecoverySetup(49, "WHERE", SqlParser.WhereStart, SqlParser.WhereFollow, SqlParser.StandardNesting, false);
			SqlParser.LimitClauseRecovery = new RecoverySetup(50, "Limit Clause", SqlParser.LimitStart, SqlParser.LimitFollow, SqlParser.StandardNesting, false);
			// BeforeDropBehavior takes its code from FailedTokenClauseLength instead of a literal.
			// Like the drop and truncate setups after it, its follow set is
			// SemicolonAndInitializer.
			SqlParser.BeforeDropBehavior = new RecoverySetup(SqlParser.FailedTokenClauseLength, "Before Drop Behavior", default(StartSet), SqlParser.SemicolonAndInitializer, SqlParser.StandardNesting, false);
			SqlParser.DropTableRecovery = new RecoverySetup(52, "Drop Table", default(StartSet), SqlParser.SemicolonAndInitializer, SqlParser.StandardNesting, false);
			SqlParser.DropViewRecovery = new RecoverySetup(53, "Drop View", default(StartSet), SqlParser.SemicolonAndInitializer, SqlParser.StandardNesting, false);
			SqlParser.TruncateTableStatementRecovery = new RecoverySetup(61, "Truncate Statement", default(StartSet), SqlParser.SemicolonAndInitializer, SqlParser.StandardNesting, false);
			// RParExpect is an ExpectedTokenSetup rather than a RecoverySetup. It carries code 59,
			// the text ")" on both sides of the _RPAR token code, and an empty
			// ImmutableHashSet<int>.
			SqlParser.RParExpect = new ExpectedTokenSetup(59, ")", Tokens._RPAR, ")", ImmutableHashSet<int>.Empty);
		}
	}
	#endregion
}
