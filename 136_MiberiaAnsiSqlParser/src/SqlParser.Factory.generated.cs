/*
 * Builds this SQL parser's syntax-tree nodes from scanned Tokens and already-built child nodes,
 * one factory method per construct, such as XMLTABLE columns, exception handlers, LIMIT, MERGE
 * targets, ALTER RENAME, labels and REPEAT/FOR loops. Keyword and punctuator tokens are passed to
 * ToAtom with the Keyword or Punctuator the grammar expects, child lists go through ToSeq, and
 * comma-separated lists pair items with their separator tokens through ToCommaSeq. Keyword-choice
 * tokens are resolved through the shared mapper into typed keyword atoms that also carry token
 * metadata. The methods hold no state of their own, so they can be called in any order the grammar
 * reaches them. Most are virtual so a subclass can swap in its own nodes.
 */
#pragma warning disable 108

using SourceCode = Miberia.AnsiSql.AST.SqlSource;

using System.Collections.Generic;
using Zenletia.Parsers.Coco;
using Zenletia.Common.AST;
using Miberia.AnsiSql.AST;
using System.Linq;
using Miberia.AnsiSql.Parser.KeywordMapping;

namespace Miberia.AnsiSql.Parser
{
    public partial class SqlParser
    {
		#region Createxxx methods

		/// <summary>
		/// The For and Ordinality tokens are kept as atoms next to the column name, so the node
		/// records the source tokens as well as the name.
		/// </summary>
		protected virtual SqlXmlColumnForOrdinality CreateXmlColumnForOrdinality(SqlName tki, Token tkf, Token tko)
		{
			return new SqlXmlColumnForOrdinality(tki
			, ToAtom(tkf, Keyword.For)
			, ToAtom(tko, Keyword.Ordinality)
			);
		}

		protected virtual SqlXmlRegularColumnsDefinitionPath CreateXmlRegularColumnsDefinitionPath(Token tkp, SqlExpr expr)
		{
			return new SqlXmlRegularColumnsDefinitionPath(ToAtom(tkp, Keyword.Path)
			, expr
			);
		}

		protected virtual SqlXmlRegularColumnDefinitionDefault CreateXmlRegularColumnDefinitionDefault(SqlDefaultClause dc)
		{
			return new SqlXmlRegularColumnDefinitionDefault(dc
			);
		}

		/// <summary>
		/// The option list may hold several options; ToSeq keeps them in source order.
		/// </summary>
		protected virtual SqlXmlRegularColumnDefinition CreateXmlRegularColumnDefinition(SqlColumnDefinition cd, IList<SqlXmlRegularColumnDefinitionOption> rcde)
		{
			return new SqlXmlRegularColumnDefinition(cd
			, rcde.ToSeq()
			);
		}

		/// <summary>
		/// Namespaces, the comma after them and the row expression are stored in argument order, so
		/// a caller must pass null for an absent namespace declaration rather than shifting the
		/// later arguments.
		/// </summary>
		protected virtual SqlXmlTableFunction CreateXmlTableFunction(Token tkxmltable, Token tklpar, SqlXmlNamespacesDeclaration namespaceDec, Token tkc, SqlExpr expr, IList<SqlXmlTableFunctionOptions> op, Token tkrpar)
		{
			return new SqlXmlTableFunction(ToAtom(tkxmltable, Keyword.Xmltable)
			, ToAtom(tklpar, Punctuator.Lpar)
			, namespaceDec
			, ToAtom(tkc, Punctuator.Comma)
			, expr
			, op.ToSeq()
			, ToAtom(tkrpar, Punctuator.Rpar)
			);
		}

		/// <summary>
		/// The items and commas lists are paired by ToCommaSeq, so for n columns the caller is
		/// expected to pass the n-1 separators found between them.
		/// </summary>
		protected virtual SqlXmlColumns CreateXmlColumns(Token ct, IList<SqlXmlColumnElement> items, IList<Token> commas)
		{
			return new SqlXmlColumns(ToAtom(ct, Keyword.Columns)
			, ToCommaSeq(items, commas)
			);
		}

		protected virtual SqlXmlTableFactor CreateXmlTableFactor(SqlXmlTableFunction xmlFunction, IList<ISqlTableFactorOption> options)
		{
			return new SqlXmlTableFactor(xmlFunction
			, options.ToSeq()
			);
		}

		protected virtual SqlUpdateWhereOption CreateUpdateWhereOption(SqlWhereClause wc)
		{
			return new SqlUpdateWhereOption(wc
			);
		}

		/// <summary>
		/// Despite the Clause in its name, this wraps the FROM clause as an UPDATE option node,
		/// matching CreateUpdateWhereOption above.
		/// </summary>
		protected virtual SqlUpdateFromOption CreateUpdateFromClause(SqlFromClause f)
		{
			return new SqlUpdateFromOption(f
			);
		}

		protected virtual SqlDataInsertStatement CreateDataInsertStatement(SqlInsertStatement sqlInsertStatement)
		{
			return new SqlDataInsertStatement(sqlInsertStatement
			);
		}

		/// <summary>
		/// The first token is mapped by ToDeclareOrExceptionKeyword rather than ToAtom because it
		/// may be either of two keywords; the continue-or-exit handler is wrapped with Option.New
		/// because that part is optional in the section.
		/// </summary>
		protected virtual SqlExceptionHandlerSection CreateExceptionHandlerSection(Token declareOrException, ISqlExceptionActionHandler continueOrExit, Token tkfor, IList<SqlExceptionHandler> handlers)
		{
			return new SqlExceptionHandlerSection(ToDeclareOrExceptionKeyword(declareOrException)
			, Option.New(continueOrExit)
			, ToAtom(tkfor, Keyword.For)
			, handlers.ToSeq()
			);
		}

		/// <summary>
		/// Conditions are comma separated, so the WHEN values and their commas are paired, while
		/// the statements after THEN are a plain sequence.
		/// </summary>
		protected virtual SqlExceptionHandler CreateExceptionHandler(Token tkwhen, IList<SqlExceptionCondition> values, IList<Token> commas, Token tkthen, IList<ISqlStatement> stat)
		{
			return new SqlExceptionHandler(ToAtom(tkwhen, Keyword.When)
			, ToCommaSeq(values, commas)
			, ToAtom(tkthen, Keyword.Then)
			, stat.ToSeq()
			);
		}

		protected virtual SqlOrException CreateOrException(Token tkor, ISqlExceptionValue exceptionValue)
		{
			return new SqlOrException(ToAtom(tkor, Keyword.Or)
			, exceptionValue
			);
		}

		/// <summary>
		/// The optional keyword between SQLSTATE and the state expression is resolved by
		/// ToErrorStateOptionsKeyword, so a missing keyword is left to that helper to handle.
		/// </summary>
		protected virtual SqlErrorStateCondition CreateErrorStateCondition(Token tksqlstate, Token option, SqlExpr name)
		{
			return new SqlErrorStateCondition(ToAtom(tksqlstate, Keyword.SqlState)
			, ToErrorStateOptionsKeyword(option)
			, name
			);
		}

		protected virtual SqlContinueOrExitWithHandler CreateContinueOrExitHandler(Token continueOrExit, Token handler)
		{
			return new SqlContinueOrExitWithHandler(ToConditionHandler(continueOrExit)
			, ToAtom(handler, Keyword.Handler)
			);
		}

		/// <summary>
		/// The first exception value is kept apart from the OR-prefixed ones that follow it, so a
		/// chain of three values gives one value plus two SqlOrException items.
		/// </summary>
		protected virtual SqlExceptionOrSequence CreateExceptionOrSequence(ISqlExceptionValue exceptionValue, IList<SqlOrException> item)
		{
			return new SqlExceptionOrSequence(exceptionValue
			, item.ToSeq()
			);
		}

		protected virtual SqlExceptionNotFound CreateExceptionNotFound(Token tknot, Token tkfound)
		{
			return new SqlExceptionNotFound(ToAtom(tknot, Keyword.Not)
			, ToAtom(tkfound, Keyword.Found)
			);
		}

		protected virtual SqlConditionHandlerValue CreateConditionValue(Token tkvalue)
		{
			return new SqlConditionHandlerValue(ToConditionHandlerValue(tkvalue)
			);
		}

		/// <summary>
		/// The offset part sits between LIMIT and the limit value, so a caller with no offset
		/// passes null in that slot.
		/// </summary>
		protected virtual SqlLimitClause CreateLimitClause(Token limit, SqlOffsetWithinLimitClause offset, SqlExpr limitVal)
		{
			return new SqlLimitClause(ToAtom(limit, Keyword.Limit)
			, offset
			, limitVal
			);
		}

		protected virtual SqlIncludeExcludeNulls CreateIncludeExcludeNulls(SqlIncludeExcludeKeyword includeExclude, Token nulls)
		{
			return new SqlIncludeExcludeNulls(includeExclude
			, ToAtom(nulls, Keyword.Nulls)
			);
		}

		protected virtual SqlQualify CreateQualify(Token qualify, SqlExpr booleanExpr)
		{
			return new SqlQualify(ToAtom(qualify, Keyword.Qualify)
			, booleanExpr
			);
		}

		/// <summary>
		/// Returns null when no token was matched, so optional keywords can be passed straight
		/// through. The mapper is given the literal name "EnableDisable" as its type name, while
		/// its siblings use typeof(...).Name. A fresh AtomMetadata local is filled by
		/// CreateAtomMetadata and passed by reference into the keyword constructor together with
		/// the token's text. Unlike most factories here it is not virtual, so subclasses cannot
		/// override it.
		/// </summary>
		protected SqlEnableDisableKeyword CreateEnableDisableKeyword(Token token)
		{
			if (token == null) return null;
			var _tmp = "EnableDisable";
			var _tmp2 = mapper.GetKeyword<EnableDisable>(token, _tmp);
			var metadata = new AtomMetadata();
			return new SqlEnableDisableKeyword(token.val, _tmp2, ref CreateAtomMetadata(token, ref metadata));
		}

		/// <summary>
		/// Both MERGE target factories return the shared SqlMergeTarget base type, so callers can
		/// hold either a named table or a subquery in one slot.
		/// </summary>
		protected virtual SqlMergeTarget CreateMergeTargetName(SqlName name)
		{
			return new SqlMergeTargetName(name
			);
		}

		protected virtual SqlMergeTarget CreateMergeTargetQuery(SqlSubQuery subquery)
		{
			return new SqlMergeTargetQuery(subquery
			);
		}

		/// <summary>
		/// The keyword token goes through CreateReturnBehaviorKeyword, so a null token gives a
		/// clause whose keyword is null.
		/// </summary>
		protected virtual SqlReturnBehaviorClause CreateReturnBehaviorClause(Token returnBehaviorKeyword)
		{
			return new SqlReturnBehaviorClause(CreateReturnBehaviorKeyword(returnBehaviorKeyword)
			);
		}

		/// <summary>
		/// Same null-check and mapper pattern as the other keyword factories, written with the null
		/// case at the end.
		/// </summary>
		protected SqlReturnBehaviorKeyword CreateReturnBehaviorKeyword(Token token)
		{
			if (token != null)
			{
				var _mtypeName = typeof(ReturnBehaviorKeyword).Name;
				var _mkeyword = mapper.GetKeyword<ReturnBehaviorKeyword>(token, _mtypeName);
				var _matom_syn_metadata = new AtomMetadata();
				return new SqlReturnBehaviorKeyword(token.val, _mkeyword, ref CreateAtomMetadata(token, ref _matom_syn_metadata));
			}
			return null;
		}

		protected SqlTempOrTemporaryKeyword CreateTempOrTemporaryKeyword(Token token)
		{
			if (token == null) return null;
			var _tmp = typeof(TempOrTemporaryKeyword).Name;
			var _tmp2 = mapper.GetKeyword<TempOrTemporaryKeyword>(token, _tmp);
			var metadata = new AtomMetadata();
			return new SqlTempOrTemporaryKeyword(token.val, _tmp2, ref CreateAtomMetadata(token, ref metadata));
		}

		protected virtual SqlDeallocatePrepared CreateDeallocatePrepared(Token tkDeallocate, Token tkPrepare, SqlName name)
		{
			return new SqlDeallocatePrepared(ToAtom(tkDeallocate, Keyword.Deallocate)
			, ToAtom(tkPrepare, Keyword.Prepare)
			, name
			);
		}

		protected SqlAlterRenameElementKeyword CreateAlterRenameElementKeyword(Token token)
		{
			if (token == null) return null;
			var _tmp = typeof(AlterRenameElement).Name;
			var _tmp2 = mapper.GetKeyword<AlterRenameElement>(token, _tmp);
			var metadata = new AtomMetadata();
			return new SqlAlterRenameElementKeyword(token.val, _tmp2, ref CreateAtomMetadata(token, ref metadata));
		}

		protected virtual SqlAlterTableRename CreateAlterTableRename(SqlAlterRename alterRename)
		{
			return new SqlAlterTableRename(alterRename
			);
		}

		/// <summary>
		/// Single-target overload: the one target name is wrapped in a one-element list and null is
		/// passed for the separators, so a single rename target such as RENAME COLUMN a TO b
		/// reaches the node in the same comma-sequence shape as the multi-target overload.
		/// </summary>
		protected virtual SqlAlterRename CreateAlterRename(Token tkrename, Token tk, SqlName sourceName, Token tkto, SqlName targetName)
		{
			return new SqlAlterRename(ToAtom(tkrename, Keyword.Rename)
			, CreateAlterRenameElementKeyword(tk)
			, sourceName
			, ToAtom(tkto, Keyword.To)
			, ToCommaSeq(new List<SqlName>() { targetName }, null)
			);
		}

		/// <summary>
		/// Multi-target overload: the target names and the commas between them are paired by
		/// ToCommaSeq, so three targets come with two commas.
		/// </summary>
		protected virtual SqlAlterRename CreateAlterRename(Token tkrename, Token tk, SqlName sourceName, Token tkto, IList<SqlName> targetName, IList<Token> commas)
		{
			return new SqlAlterRename(ToAtom(tkrename, Keyword.Rename)
			, CreateAlterRenameElementKeyword(tk)
			, sourceName
			, ToAtom(tkto, Keyword.To)
			, ToCommaSeq(targetName, commas)
			);
		}

		protected SqlDeferredImmediateKeyword CreateDeferredImmediateKeyword(Token token)
		{
			if (token == null) return null;
			var _tmp = typeof(DeferredImmediateKeyword).Name;
			var _tmp2 = mapper.GetKeyword<DeferredImmediateKeyword>(token, _tmp);
			var metadata = new AtomMetadata();
			return new SqlDeferredImmediateKeyword(token.val, _tmp2, ref CreateAtomMetadata(token, ref metadata));
		}

		/// <summary>
		/// The keyword after INITIALLY is resolved through CreateDeferredImmediateKeyword, so a
		/// null token gives a null keyword in the node.
		/// </summary>
		protected virtual SqlInitiallyDeferredImmediate CreateInitiallyDeferredImmediate(Token tkinitially, Token tk)
		{
			return new SqlInitiallyDeferredImmediate(ToAtom(tkinitially, Keyword.Initially)
			, CreateDeferredImmediateKeyword(tk)
			);
		}

		protected virtual SqlAddColumnElement CreateAddColumnTableElement(SqlTableElement item)
		{
			return new SqlAddColumnTableElement(item
			);
		}

		/// <summary>
		/// Unlike the earlier keyword factories this one is virtual, but it follows the same steps:
		/// return null for a missing token, map the token to OnOffKeyword by type name, then fill
		/// the metadata by reference.
		/// </summary>
		protected virtual SqlOnOffKeyword CreateOnOffKeyword(Token tk)
		{
			if (tk == null) return null;
			var _matom_syn_type = typeof(OnOffKeyword).Name;
			var _matom_syn_keyword = mapper.GetKeyword<OnOffKeyword>(tk, _matom_syn_type);
			var _matom_syn_metadata = new AtomMetadata();
			return new SqlOnOffKeyword(tk.val, _matom_syn_keyword, ref CreateAtomMetadata(tk, ref _matom_syn_metadata));
		}

		/// <summary>
		/// Unlike its siblings, this copies the clauses with ToList and converts the copy to
		/// Sequence&lt;SqlClause&gt; with an explicit cast instead of calling ToSeq.
		/// </summary>
		protected virtual SqlParenthesizedClauseSequence CreateParenthesizedClauseSequence(Token lpar, IList<SqlClause> clause, Token rpar)
		{
			return new SqlParenthesizedClauseSequence(ToAtom(lpar, Punctuator.Lpar)
			, (Sequence<SqlClause>)clause.ToList()
			, ToAtom(rpar, Punctuator.Rpar)
			);
		}

		protected virtual SqlLocalGlobalKeyword CreateLocalGlobalKeyword(Token tk)
		{
			if (tk == null) return null;
			var _matom_syn_type = typeof(LocalGlobalKeyword).Name;
			var _matom_syn_keyword = mapper.GetKeyword<LocalGlobalKeyword>(tk, _matom_syn_type);
			var _matom_syn_metadata = new AtomMetadata();
			return new SqlLocalGlobalKeyword(tk.val, _matom_syn_keyword, ref CreateAtomMetadata(tk, ref _matom_syn_metadata));
		}

		/// <summary>
		/// LOCAL/GLOBAL and TEMP/TEMPORARY are resolved separately, so either token may be null and
		/// leaves only that part of the scope empty.
		/// </summary>
		protected virtual SqlTemporaryScope CreateTemporaryScope(Token tk, Token tktemp)
		{
			return new SqlTemporaryScope(CreateLocalGlobalKeyword(tk)
			, CreateTempOrTemporaryKeyword(tktemp)
			);
		}

		protected virtual SqlWithSystemVersioning CreateWithSystemVersioning(Token with, Token system, Token versioning)
		{
			return new SqlWithSystemVersioning(ToAtom(with, Keyword.With)
			, ToAtom(system, Keyword.System)
			, ToAtom(versioning, Keyword.Versioning)
			);
		}

		
		/// <summary>
		/// Maps the length-unit token to OctetsCharactersKeyword; a null token gives null.
		/// </summary>
		protected virtual SqlOctetsCharactersKeyword CreateOctetsCharactersKeyword(Token tk)
		{
			if(tk == null) return null;
			var _matom_syn_type = typeof(OctetsCharactersKeyword).Name;
			var _matom_syn_keyword = mapper.GetKeyword<OctetsCharactersKeyword>(tk, _matom_syn_type);
			var _matom_syn_metadata = new AtomMetadata();
			return new SqlOctetsCharactersKeyword(tk.val
			, _matom_syn_keyword
			, ref CreateAtomMetadata(tk, ref _matom_syn_metadata)
			);
		}
		
		
		/// <summary>
		/// A missing unit token still produces a SqlLengthUnit node, holding a null keyword from
		/// CreateOctetsCharactersKeyword.
		/// </summary>
		protected virtual SqlLengthUnitBase CreateLengthUnit(Token tk)
		{
			return new SqlLengthUnit(CreateOctetsCharactersKeyword(tk)
			);
		}

		protected virtual SqlLabelNameColon CreateLabelNameColon(SqlName labelName, Token tkColon)
		{
			return new SqlLabelNameColon(labelName
			, ToAtom(tkColon, Punctuator.Colon)
			);
		}

		/// <summary>
		/// Each of the two '&lt;' tokens and the two '&gt;' tokens are merged by
		/// CreateDoubleLTToken and CreateDoubleGTToken into one token, so a label written as
		/// &lt;&lt;lbl&gt;&gt; gets one DoubleLT atom and one DoubleGT atom around the name.
		/// </summary>
		protected virtual SqlLabelTagged CreateLabelTagged(Token lt1, Token lt2, SqlName labelName, Token gt1, Token gt2)
		{
			return new SqlLabelTagged(ToAtom(CreateDoubleLTToken(lt1, lt2), Punctuator.DoubleLT)
			, labelName
			, ToAtom(CreateDoubleGTToken(gt1, gt2), Punctuator.DoubleGT)
			);
		}

		/// <summary>
		/// Uses the same double-angle merging as CreateLabelTagged, but the name inside is a
		/// variable reference.
		/// </summary>
		protected virtual SqlDynamicSqlVarRef CreateDynamicSqlVarRef(Token lt1, Token lt2, SqlName varName, Token gt1, Token gt2)
		{
			return new SqlDynamicSqlVarRef(ToAtom(CreateDoubleLTToken(lt1, lt2), Punctuator.DoubleLT)
			, varName
			, ToAtom(CreateDoubleGTToken(gt1, gt2), Punctuator.DoubleGT)
			);
		}

		/// <summary>
		/// The following factories wrap one SqlDynamicSqlVarRef in a different node type so it can
		/// stand where an expression, table factor, data type or name is expected.
		/// </summary>
		protected virtual SqlDynamicSqlVarRefExpr CreateDynamicSqlVarRefExpr(SqlDynamicSqlVarRef varRef)
		{
			return new SqlDynamicSqlVarRefExpr(varRef
			);
		}

		protected virtual SqlDynamicSqlVarRefFactor CreateDynamicSqlVarRefFactor(SqlDynamicSqlVarRef varRef, IList<ISqlTableFactorOption> options)
		{
			return new SqlDynamicSqlVarRefFactor(varRef
			, options.ToSeq()
			);
		}

		protected virtual SqlDynamicSqlVarRefType CreateDynamicSqlVarRefType(SqlDynamicSqlVarRef varRef)
		{
			return new SqlDynamicSqlVarRefType(varRef
			);
		}

		protected virtual SqlDynamicSqlVarRefName CreateDynamicSqlVarRefName(SqlDynamicSqlVarRef varRef)
		{
			return new SqlDynamicSqlVarRefName(varRef
			);
		}
		/// <summary>
		/// The REPEAT keyword is kept apart from the body, and the body carries its own closing END
		/// REPEAT tokens.
		/// </summary>
		protected virtual SqlRepeat CreateRepeat(Token tkRepeat, SqlRepeatBody body)
		{
			return new SqlRepeat(ToAtom(tkRepeat, Keyword.Repeat)
			, body
			);
		}

		/// <summary>
		/// Keyword.End_ is used for END; the end label name after END REPEAT is optional, so a
		/// caller passes null when it is absent.
		/// </summary>
		protected virtual SqlRepeatBody CreateRepeatBody(IList<ISqlStatement> stats, Token tkUntil, SqlExpr condition, Token tkEnd, Token tkRepeat, SqlName endLabelName)
		{
			return new SqlRepeatBody(stats.ToSeq()
			, ToAtom(tkUntil, Keyword.Until)
			, condition
			, ToAtom(tkEnd, Keyword.End_)
			, ToAtom(tkRepeat, Keyword.Repeat)
			, endLabelName
			);
		}

		/// <summary>
		/// The declared return type is the base SqlBaseLabeledStat, while the object built is a
		/// SqlLabeledStat holding the label and the statement it prefixes.
		/// </summary>
		protected virtual SqlBaseLabeledStat CreateLabeledStat(SqlBaseLabel label, ISqlStatement stat)
		{
			return new SqlLabeledStat(label
			, stat
			);
		}

		/// <summary>
		/// The token between the names and the body is mapped by ToAsInKeyword because the grammar
		/// accepts either of two keywords there.
		/// </summary>
		protected virtual SqlForStatement CreateForStat(Token tkFor, SqlNameList names, Token tkAsIn, SqlBaseForBody forBody, SqlBaseLoopBody loopBody)
		{
			return new SqlForStatement(ToAtom(tkFor, Keyword.For)
			, names
			, ToAsInKeyword(tkAsIn)
			, forBody
			, loopBody
			);
		}

		/// <summary>
		/// Stores the RANGE keyword, the cursor call, and the parenthesized query with its two
		/// parenthesis atoms, in source order.
		/// </summary>
		protected virtual SqlForQueryBody CreateForQueryBody(Token tkRange, SqlCursorCall cursorCall, Token lpar, ISqlQuery cursorSpecification, Token rpar)
		{
			return new SqlForQueryBody(ToAtom(tkRange, Keyword.Range)
			, cursorCall
			, ToAtom(lpar, Punctuator.Lpar)
			, cursorSpecification
			, ToAtom(rpar, Punctuator.Rpar)
			);
		}

		#endregion
    }
}
