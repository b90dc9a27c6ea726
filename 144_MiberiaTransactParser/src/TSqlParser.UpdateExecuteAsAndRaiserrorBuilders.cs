/*
 * Builds T-SQL syntax tree nodes from scanner tokens and from child nodes the parser has already
 * built. It covers UPDATE targets, DELETE and INSERT over table-valued function calls, EXECUTE
 * bodies, REVERT, RAISERROR, THROW, SAVE, BEGIN and COMMIT transactions, PRINT and UPDATE
 * STATISTICS options. Each method wraps raw tokens into atoms tagged with the keyword, punctuator
 * or operator expected at that spot, and turns lists into sequences with ToSeq. Where items and
 * separating commas were collected separately, it merges them with ToCommaSeq and then hands
 * everything to one node constructor. Two helpers map a token's kind to an enum value and build a
 * keyword atom with source metadata.
 */
#pragma warning disable CS0162
#pragma warning disable CS0219

using System;
using System.Collections;
using System.Collections.Generic;

using Zenletia.Parsers.Coco;

using SDiag = System.Diagnostics;

using Zenletia.Common.AST;

using Token = Zenletia.Parsers.Coco.Token;
using SequenceExt = Zenletia.Common.AST.SequenceExt;

using Miberia.Transact.Sql.Ast;

using Miberia.Transact.Parser;


namespace Miberia.Transact.Parser
{
	public partial class TSqlParser:AnsiSql.Parser.SqlParser
	{
       #region AST Node Creators

		/// <summary>
		/// Pairs the ELSE and IF tokens into one node so that an ELSE IF branch starts with a
		/// single definition holding both keyword atoms.
		/// </summary>
		protected TSqlElseIfStartDefinition CreateElseIfStartDefinition(Token tkelse, Token tkif) {
return new TSqlElseIfStartDefinition(
    ToAtom(tkelse, Miberia.AnsiSql.AST.Keyword.Else)
    ,
    ToAtom(tkif, Miberia.AnsiSql.AST.Keyword.If)
);
		}		protected virtual TSqlWithTableHintLimitedClause CreateWithTableHintLimitedClause(Token tkwith, Token lpar, IList<TSqlTableHintLimited> th, Token rpar) {
// The hints arrive as the list the parser filled in source order and are stored as a sequence
// between the two parenthesis atoms.
return new TSqlWithTableHintLimitedClause(
    ToAtom(tkwith, Miberia.AnsiSql.AST.Keyword.With)
    ,
    ToAtom(lpar, Miberia.AnsiSql.AST.Punctuator.Lpar)
    ,
    th.ToSeq()
    ,
    ToAtom(rpar, Miberia.AnsiSql.AST.Punctuator.Rpar)
);
		}		protected virtual TSqlUpdateTargetName CreateUpdateTargetName(AnsiSql.AST.SqlName t, TSqlWithTableHintLimitedClause th, AnsiSql.AST.SqlAsCorrelationName alias) {
return new TSqlUpdateTargetName(
    t
    ,
    th
    ,
    alias
);
		}		protected virtual TSqlUpdateStatement CreateUpdateStatement(AnsiSql.AST.SqlUpdateStart updateStart, TSqlTopClause tc, AnsiSql.AST.ISqlUpdateTarget updateTarget, AnsiSql.AST.SqlUpdateSetClause usc, IList<AnsiSql.AST.SqlUpdateOption> updateOptions) {
// The optional single target is normalised to a sequence: null becomes the empty sequence, and
// anything else becomes a one-element sequence, so the node never holds a null target slot.
return new TSqlUpdateStatement(
    updateStart
    ,
    tc
    ,
updateTarget == null ? Sequence<AnsiSql.AST.ISqlUpdateTarget>.Empty : Sequence.Create(updateTarget)
    ,
    usc
    ,
    updateOptions.ToSeq()
);
		}		protected virtual TSqlVariableFactor CreateVariableFactor(AnsiSql.AST.SqlName v, AnsiSql.AST.SqlArgumentList ag, IList<AnsiSql.AST.ISqlTableFactorOption> options) {
return new TSqlVariableFactor(
    v
    ,
    ag
    ,
    options.ToSeq()
);
		}		protected virtual AnsiSql.AST.SqlTableValuedFunctionCall CreateTableValuedFunctionCall(Token openqueryToken, AnsiSql.AST.SqlArgumentList argumentList, IList<AnsiSql.AST.ISqlTableFactorOption> options) {
// The keyword token itself is turned into a simple name, so this call goes through the name-based
// overload and yields the same node shape as an ordinary named table-valued function.
var name = CreateSimpleName( openqueryToken);
return CreateTableValuedFunctionCall(name, argumentList, options);
		}		protected virtual TSqlUpdateTableValuedFunctionCall CreateUpdateTableValuedFunctionCall(AnsiSql.AST.SqlTableValuedFunctionCall tableValued, AnsiSql.AST.SqlAsCorrelationName alias) {
// Pairs an already built table-valued function call with an optional correlation name so the pair
// can serve as an UPDATE target.
return new TSqlUpdateTableValuedFunctionCall(
    tableValued
    ,
    alias
);
		}		protected virtual TSqlDeleteTableValuedFunctionCall CreateDeleteTableValuedFunctionCall(Token delete, AnsiSql.AST.SqlTableValuedFunctionCall tableValued) {
// Short form with only the DELETE keyword and the call: the TOP, FROM, WHERE and final slots are
// all filled with Option.Empty.
return new TSqlDeleteTableValuedFunctionCall(
    ToAtom(delete, Miberia.AnsiSql.AST.Keyword.Delete)
    ,
    Option.Empty
    ,
    Option.Empty
    ,
    tableValued
    ,
    Option.Empty
    ,
    Option.Empty
);
		}		protected virtual TSqlDeleteTableValuedFunctionCall CreateDeleteTableValuedFunctionCall(Token delete, TSqlTopClause top, Token from, AnsiSql.AST.SqlTableValuedFunctionCall tableValued, AnsiSql.AST.SqlWhereClause where) {
// Full form: TOP, FROM and WHERE come from the parser, while the last slot stays Option.Empty in
// this overload as well.
return new TSqlDeleteTableValuedFunctionCall(
    ToAtom(delete, Miberia.AnsiSql.AST.Keyword.Delete)
    ,
    top
    ,
    ToAtom(from, Miberia.AnsiSql.AST.Keyword.From)
    ,
    tableValued
    ,
    where
    ,
    Option.Empty
);
		}		protected virtual TSqlInsertionTargetTableValuedFunctionCall CreateInsertionTableValuedFunctionCall(AnsiSql.AST.SqlTableValuedFunctionCall tableValued) {
return new TSqlInsertionTargetTableValuedFunctionCall(
    tableValued
);
		}		protected virtual TSqlUpdateSetArgumentElement CreateUpdateSetArgumentElement(AnsiSql.AST.SqlName n, AnsiSql.AST.SqlArgumentList ag) {
// Builds a SET element whose target name is followed by an argument list instead of an assignment.
return new TSqlUpdateSetArgumentElement(
    n
    ,
    ag
);
		}		protected virtual TSqlCrossOuterApplyClause CreateCrossOuterApplyClause(Token crossOrOuterKeyword, Token apply, AnsiSql.AST.SqlTableReference tableFactor, AnsiSql.AST.SqlExpr expr, AnsiSql.AST.SqlAsCorrelationName asCorrelationName) {
// ToCrossOrOuterKeyword decides from the first token which of the two keywords the clause starts
// with; the applied table, expression and alias are stored unchanged.
return new TSqlCrossOuterApplyClause(
	ToCrossOrOuterKeyword( crossOrOuterKeyword)
	,
	ToAtom(apply, Miberia.AnsiSql.AST.Keyword.Apply)
	,
	tableFactor
	,
	expr
	,
	asCorrelationName
);
		}		protected virtual TSqlRevertStatement CreateRevertStatement(Token revertToken, Token withToken, TSqlKeywordEqualsExpr keywordEqualsExpr) {
// REVERT and an optional WITH become atoms; the keyword-equals expression carries the rest of the
// clause.
return new TSqlRevertStatement(
	ToAtom(revertToken, Miberia.Transact.Sql.Ast.Keyword.Revert)
	,
	ToAtom(withToken, Miberia.AnsiSql.AST.Keyword.With)
	,
	keywordEqualsExpr
);
		}		protected virtual TSqlContextSpecification CreateContextSpecification(TSqlKeywordEqualsExpr keywordEqualsExpr, TSqlContextSpecificationWithClause contextSpecificationWithClause) {
return new TSqlContextSpecification(
    keywordEqualsExpr
    ,
    contextSpecificationWithClause
);
		}		protected virtual TSqlCookieInto CreateCookieIntoClause(Token with, Token cookie, Token into, AnsiSql.AST.SqlExpr variable) {
// Each of the three tokens is checked against its own expected keyword, and the variable receiving
// the value is kept as an expression.
return new TSqlCookieInto(
    ToAtom(with, Miberia.AnsiSql.AST.Keyword.With)
    ,
    ToAtom(cookie, Miberia.Transact.Sql.Ast.Keyword.Cookie)
    ,
    ToAtom(into, Miberia.AnsiSql.AST.Keyword.Into)
    ,
    variable
);
		}		protected virtual TSqlNoRevert CreateNoRevertClause(Token with, Token no, Token revert) {
return new TSqlNoRevert(
    ToAtom(with, Miberia.AnsiSql.AST.Keyword.With)
    ,
    ToAtom(no, Miberia.AnsiSql.AST.Keyword.No)
    ,
    ToAtom(revert, Miberia.Transact.Sql.Ast.Keyword.Revert)
);
		}		protected virtual AnsiSql.AST.SqlExecuteBody CreateExecuteAsBody(Token aas, Choice<TSqlContextSpecification, AnsiSql.AST.SqlExpr> executeAsBody
){
// The body options start as an empty array cast to the library's sequence type, so the node has an
// options sequence even before any options are attached.
return new TSqlExecuteAsBody(
    ToAtom(aas, Miberia.AnsiSql.AST.Keyword.Aas)
    ,
    executeAsBody
    ,

(Zenletia.Common.AST.Sequence<AnsiSql.AST.SqlExecuteBodyOption>)System.Array.Empty<AnsiSql.AST.SqlExecuteBodyOption>()
);
		}		AnsiSql.AST.SqlExecuteBody CreateExecuteStringBody(Token leftParentheses,
		   IList<TSqlExecuteArg> executeArgument, Token rightParentheses,
		   Token asKeyword, TSqlKeywordEqualsExpr loginOrUser)
		{
			// Unlike most builders here this one is private and not virtual, so it cannot be
			// replaced by overriding; the argument list is kept between its parenthesis atoms and
			// the options start empty.
			return ( new TSqlExecuteStringBody( 
	 ToAtom(leftParentheses, Miberia.AnsiSql.AST.Punctuator.Lpar)
	,
	executeArgument.ToSeq() 
	,
	ToAtom(rightParentheses, Miberia.AnsiSql.AST.Punctuator.Rpar)
	,
	ToAtom(asKeyword, Miberia.AnsiSql.AST.Keyword.Aas)
	,
	loginOrUser /* TSqlKeywordEqualsExpr */
	,
(Zenletia.Common.AST.Sequence<AnsiSql.AST.SqlExecuteBodyOption>)System.Array.Empty<AnsiSql.AST.SqlExecuteBodyOption>()
)) ;
		}		protected virtual TSqlExecuteOpenDataSourceBody CreateExecuteOpenDataSourceBody(AnsiSql.AST.SqlName returnStatus, Token assign, Token openDataSourceToken, Token lparToken, AnsiSql.AST.SqlLiteralExpr providerName, Token commaToken, AnsiSql.AST.SqlLiteralExpr initString, Token rparToken, Token dotToken, AnsiSql.AST.SqlName procedureName, IList<TSqlExecuteArg> executeArgs) {
// Every token of the OPENDATASOURCE form, including the assignment, comma and dot, is kept as its
// own atom, and the return-status name and the provider and init-string literals sit in their
// source positions.
return new TSqlExecuteOpenDataSourceBody(
    returnStatus
    ,
    ToAtom(assign, Miberia.AnsiSql.AST.Operator.Assign)
    ,
    ToAtom(openDataSourceToken, Miberia.Transact.Sql.Ast.Keyword.Opendatasource)
    ,
    ToAtom(lparToken, Miberia.AnsiSql.AST.Punctuator.Lpar)
    ,
    providerName
    ,
    ToAtom(commaToken, Miberia.AnsiSql.AST.Punctuator.Comma)
    ,
    initString
    ,
    ToAtom(rparToken, Miberia.AnsiSql.AST.Punctuator.Rpar)
    ,
    ToAtom(dotToken, Miberia.AnsiSql.AST.Operator.Dot)
    ,
    procedureName
    ,
    executeArgs.ToSeq()
    ,

(Zenletia.Common.AST.Sequence<AnsiSql.AST.SqlExecuteBodyOption>)System.Array.Empty<AnsiSql.AST.SqlExecuteBodyOption>()
);
		}		AnsiSql.AST.SqlExecuteBody CreateExecuteWithAt(Token leftParentheses,
				IList<TSqlExecuteArg> executeArgument,  Token rightParentheses, Token atKeyword, AnsiSql.AST.SqlName serverName ) {
			// Keeps the parenthesised arguments, the AT keyword and the server name; like the
			// other execute bodies, the options start empty.
			return new TSqlExecuteAtBody(
				ToAtom(leftParentheses, Miberia.AnsiSql.AST.Punctuator.Lpar), executeArgument.ToSeq(), 
				ToAtom(rightParentheses, Miberia.AnsiSql.AST.Punctuator.Rpar), ToAtom(atKeyword, Miberia.AnsiSql.AST.Keyword.At), serverName
				,
				(Zenletia.Common.AST.Sequence<AnsiSql.AST.SqlExecuteBodyOption>)System.Array.Empty<AnsiSql.AST.SqlExecuteBodyOption>()
			);
		}		protected virtual TSqlRaiserrorOptionKeyword ToRaiserrorOptionKeyword(Token tk) {
			// A null token yields null so that optional option slots can pass straight through.
			if( tk == null ) return null;
			TSqlRaiserrorOption raiserrorOption;

			// Picks the enum value from the token kind; for example a token of kind _NOWAIT maps
			// to Nowait, while any kind outside the three listed throws with the token text in the
			// message.
			if( tk.kind == Tokens._LOG )
				raiserrorOption = TSqlRaiserrorOption.Log;
			else if( tk.kind == Tokens._NOWAIT )
				raiserrorOption = TSqlRaiserrorOption.Nowait;
			else if( tk.kind == Tokens._SETERROR )
				raiserrorOption = TSqlRaiserrorOption.Seterror;
			else
				throw new InvalidOperationException( "Unknown Raiserror Option keyword: " + tk.val );

			// The metadata struct is passed by reference to CreateAtomMetadata, which fills it
			// from the token, and the reference it returns is handed on to the constructor.
			AtomMetadata metadata = default;
			return new TSqlRaiserrorOptionKeyword(
				tk.val,
				raiserrorOption,
				ref CreateAtomMetadata( tk, ref metadata, false )
				);
		}		protected virtual TSqlWithRaiserrorOption CreateWithRaiserrorOption(
					Token with, IList<TSqlRaiserrorOptionKeyword> keywordList,
		            IList<Token> commas) {
// ToCommaSeq merges the keywords with the commas between them; for example WITH LOG, NOWAIT gives
// two keywords and one comma.
return new TSqlWithRaiserrorOption(
    ToAtom(with, Miberia.AnsiSql.AST.Keyword.With)
    ,
    this.ToCommaSeq(keywordList, commas)
);
		}		protected virtual TSqlRaiserrorStatement CreateRaiserrorStatement(Token raiserror, AnsiSql.AST.SqlArgumentList arguments, TSqlWithRaiserrorOption withRaiserrorOption) {
return new TSqlRaiserrorStatement(
    ToAtom(raiserror, Miberia.Transact.Sql.Ast.Keyword.Raiserror)
    ,
    arguments
    ,
    withRaiserrorOption
);
		}		protected virtual TSqlSaveTransaction CreateSaveTransaction(Token save, Token transaction, AnsiSql.AST.SqlName name) {
// The second token is converted by ToWorkTransactionKeyword instead of ToAtom, the same helper the
// BEGIN and COMMIT builders use for that slot.
return new TSqlSaveTransaction(
    ToAtom(save, Miberia.Transact.Sql.Ast.Keyword.Save)
    ,
    ToWorkTransactionKeyword(transaction)
    ,
    name
);
		}		protected virtual TSqlProcedureCall CreateProcedureCall(AnsiSql.AST.SqlName pn, AnsiSql.AST.SqlArgumentList al) {
// Couples a procedure name with its argument list and performs no further checks.
return new TSqlProcedureCall(
    pn
    ,
    al
);
		}		protected virtual AnsiSql.AST.SqlName CreateAtName(Token tkident, Token dot, AnsiSql.AST.SqlName rightName) {
// The identifier token is wrapped without an expected keyword, then the dot atom links it to the
// name on the right.
return new TSqlAtName(ToAtom(tkident),
		ToAtom(dot, Miberia.AnsiSql.AST.Operator.Dot), rightName);
		}		protected virtual AnsiSql.AST.SqlExpr CreateAtNameExpr(Token tkatident) {
			// The token becomes an atom with no expected kind and is wrapped as an expression
			// node.
			return new TSqlAtNameExpr(
                ToAtom(tkatident)
            );
		}		protected TSqlPrint CreatePrint(Token printToken, AnsiSql.AST.SqlExpr stringExpression) {
return new TSqlPrint(
	ToAtom(printToken, Miberia.Transact.Sql.Ast.Keyword.Print) 
	,
	stringExpression
);
		}		protected TSqlBeginTransaction CreateBeginTransaction(Token beginToken, Token distributedToken
				,Token transactionToken,AnsiSql.AST.SqlName transactionName
				,Token withToken,Token markToken,AnsiSql.AST.SqlExpr description) {
// DISTRIBUTED, WITH and MARK are optional, so these atoms and the name and description may be
// absent as the parser passes them.
return new TSqlBeginTransaction(
	ToAtom(beginToken, Miberia.AnsiSql.AST.Keyword.Begin)
	,
	ToAtom( distributedToken, Miberia.Transact.Sql.Ast.Keyword.Distributed )
	, ToWorkTransactionKeyword(transactionToken)
	,
	transactionName
	,
	ToAtom(withToken, Miberia.AnsiSql.AST.Keyword.With)
	,
	ToAtom( markToken, Miberia.Transact.Sql.Ast.Keyword.Mark )
	,
	description
);
		}		protected TSqlCommitTransaction CreateCommitTransaction(Token commitToken, Token transactionToken
				,AnsiSql.AST.SqlName transactionName
				,Token withToken,Token delayedDurabilityToken
				,Token equalToken, AnsiSql.AST.SqlOnOffKeyword onOffToken ) {
// The optional DELAYED_DURABILITY tail keeps its WITH, keyword and equals atoms next to the ON/OFF
// node that was already built.
return new TSqlCommitTransaction(
	ToAtom(commitToken, Miberia.AnsiSql.AST.Keyword.Commit)
	, ToWorkTransactionKeyword(transactionToken)
	,
	transactionName
	,
	ToAtom(withToken, Miberia.AnsiSql.AST.Keyword.With)
	,
	ToAtom( delayedDurabilityToken, Miberia.Transact.Sql.Ast.Keyword.Delayed_Durability )
	,
	ToAtom( equalToken, Miberia.AnsiSql.AST.Operator.Equals )
	,
	onOffToken
);
		}		protected virtual TSqlThrowStatement CreateThrowStatement(Token throwToken, IList<AnsiSql.AST.SqlExpr> expressions,  IList<Token> commas) {
// The THROW arguments and the commas between them are merged into one sequence in source order.
return new TSqlThrowStatement(
    ToAtom(throwToken, Miberia.Transact.Sql.Ast.Keyword.Throw)
    ,
    this.ToCommaSeq(expressions, commas)
);
		}		protected virtual TSqlUpdateStatisticsWithMaxop CreateUpdateStatisticsWithMaxop(Token tkc, Token tkmaxdop, Token tkeq, AnsiSql.AST.SqlExpr expr) {
// The leading comma is kept as an atom because this MAXDOP option follows other options in a
// comma-separated list.
return new TSqlUpdateStatisticsWithMaxop(
    ToAtom(tkc, Miberia.AnsiSql.AST.Punctuator.Comma)
    ,
    ToAtom(tkmaxdop, Miberia.Transact.Sql.Ast.Keyword.Maxdop)
    ,
    ToAtom(tkeq, Miberia.AnsiSql.AST.Operator.Equals)
    ,
    expr
);
		}		protected virtual TSqlAllColumnsIndexKeyword ToAllColumnsIndexKeyword(Token tk) {
			// Returns null for a null token, just as the RAISERROR option helper does.
			if( tk == null ) return null;
			TSqlAllColumnsIndex allColumnsIndexOption;

			// For example a token of kind _COLUMNS maps to Columns; any kind other than the three
			// listed throws.
			if( tk.kind == Tokens._ALL )
				allColumnsIndexOption = TSqlAllColumnsIndex.All;
			else if( tk.kind == Tokens._COLUMNS )
				allColumnsIndexOption = TSqlAllColumnsIndex.Columns;
			else if( tk.kind == Tokens._INDEX )
				allColumnsIndexOption = TSqlAllColumnsIndex.Index;
			else
				throw new InvalidOperationException( "Unknown Raiserror Option keyword: " + tk.val );

			// The metadata is filled through a reference in the same way as for RAISERROR options.
			AtomMetadata metadata = default;
			return new TSqlAllColumnsIndexKeyword(
				tk.val,
				allColumnsIndexOption,
				ref CreateAtomMetadata( tk, ref metadata, false )
				);
		}		protected virtual TSqlUpdateStatisticsWithKeyword CreateUpdateStatisticsWithKeyword(Token tkc, Token tk) {
// Pairs the separating comma atom with the keyword produced by ToAllColumnsIndexKeyword, which can
// be null when no token was passed.
return new TSqlUpdateStatisticsWithKeyword(
    ToAtom(tkc, Miberia.AnsiSql.AST.Punctuator.Comma)
    ,
    ToAllColumnsIndexKeyword(tk)
);
		}
		#endregion
	}
}
