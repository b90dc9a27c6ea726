/*
 * Builds the T12Data-specific syntax tree nodes that the parser's grammar actions ask for:
 * procedure parameter attributes, TOP quantifiers, table operators, table functions, JSON
 * functions and SUBSTR calls. Each factory takes the tokens and already-built subnodes that a rule
 * matched. Most tokens become atoms tagged with their expected keyword, punctuator or operator
 * through ToAtom. Lists become sequences through ToSeq, or are joined with their comma tokens
 * through ToCommaSeq, and everything goes to the node constructor in source order. Smaller results
 * such as on-expressions, using clauses, by-expression sequences and out-table sequences are built
 * first and passed into the table-operator and JSON builders. Only
 * CreateHashOrPartitionOrDimension looks at a token's kind; a few others pick between two subnodes
 * by a null check.
 */
using System;
using System.Collections.Generic;
using Zenletia.Matchine.Runtime;
using Zenletia.Common.AST;
using Zenletia.Parsers.Coco;
using Miberia.AnsiSql.AST;
using Miberia.AnsiSql.Parser;
using Miberia.T12Data.Sql.Ast;

using keywords = Miberia.T12Data.Sql.Ast.Keyword;

namespace Miberia.T12Data.Sql.Parser
{
	public partial class TdParser:SqlParser
	{
		/// <summary>
		/// Wraps an already-parsed case-specific phrase so it can sit in a procedure parameter's
		/// attribute list; no token is converted here.
		/// </summary>
		protected TdProcedureParameterCaseSpecificAttribute CreateProcedureParameterCaseSpecificAttribute(TdCaseSpecificPhrase ph)
		=>	new TdProcedureParameterCaseSpecificAttribute(ph)
		;
		/// <summary>
		/// The UPD token becomes an atom tagged with the T12Data Upd keyword, fully qualified to
		/// avoid the ANSI Keyword type.
		/// </summary>
		protected Miberia.T12Data.Sql.Ast.TdUpdKeywordStart CreateUpdKeywordStart(Token tkupd)
		=>	new Miberia.T12Data.Sql.Ast.TdUpdKeywordStart(ToAtom(tkupd,global::Miberia.T12Data.Sql.Ast.Keyword.Upd))
		;
		protected Miberia.T12Data.Sql.Ast.TdProcedureParameterCharacterSetAttribute CreateProcedureParameterCharacterSetAttribute(Miberia.T12Data.Sql.Ast.TdAbstractCharacterDataType ph)
		=>	new Miberia.T12Data.Sql.Ast.TdProcedureParameterCharacterSetAttribute(ph)
		;
		protected Miberia.T12Data.Sql.Ast.TdProcedureParameterLocatorAttribute CreateProcedureParameterLocatorAttribute(Miberia.AnsiSql.AST.SqlLocatorIndication ph)
		=>	new Miberia.T12Data.Sql.Ast.TdProcedureParameterLocatorAttribute(ph)
		;
		/// <summary>
		/// Declared to return the ANSI SqlProcedureStart but builds the T12Data REPLACE variant, so
		/// callers that expect a generic procedure start can hold either form.
		/// </summary>
		protected Miberia.AnsiSql.AST.SqlProcedureStart CreateReplaceProcedureStart(Token tk, Token pr)
		=>	new TdReplaceProcedureStart(ToAtom(tk, Miberia.AnsiSql.AST.Keyword.REPLACE), ToAtom(pr, Miberia.AnsiSql.AST.Keyword.Procedure))
		;
		/// <summary>
		/// Virtual, so a derived parser can return a different routine body node for the same
		/// parsed statement.
		/// </summary>
		protected virtual SqlRoutineBody CreateProcedureBody(SqlStat stat)
		=>	new TdProcedureBody(stat)
		;
		/// <summary>
		/// The percent token is converted with the ANSI Percent keyword like the TOP token, so the
		/// quantifier keeps both keywords' positions next to the count value.
		/// </summary>
		protected Miberia.T12Data.Sql.Ast.TdTopSetQuantifier CreateTopSetQuantifier(Token top, Miberia.T12Data.Sql.Ast.TdTopSetValue topSetValue, Token percent)
		=>	new Miberia.T12Data.Sql.Ast.TdTopSetQuantifier( ToAtom(top,keywords.Top), topSetValue, ToAtom(percent,Miberia.AnsiSql.AST.Keyword.Percent) )
		;
		/// <summary>
		/// The two TOP value factories wrap either a host parameter or a literal, giving
		/// TdTopSetQuantifier one value type for both spellings.
		/// </summary>
		protected Miberia.T12Data.Sql.Ast.TdTopSetValueHostParameter CreateTopSetValueHostParameter(Miberia.AnsiSql.AST.SqlHostParameterName hpn)
		=>	new Miberia.T12Data.Sql.Ast.TdTopSetValueHostParameter(hpn)
		;
		protected Miberia.T12Data.Sql.Ast.TdTopSetValueLiteralExpr CreateTopSetValueLiteralExpr(Miberia.AnsiSql.AST.SqlLiteralExpr unl)
		=>	new Miberia.T12Data.Sql.Ast.TdTopSetValueLiteralExpr(unl)
		;
		/// <summary>
		/// Keeps the parentheses as atoms around the ON expression and USING values; the AS clause
		/// and column list follow the closing parenthesis in source order.
		/// </summary>
		protected Miberia.T12Data.Sql.Ast.TdGeometryToRows CreateGeometryToRows(Token gtr, Token lpar, Miberia.T12Data.Sql.Ast.TdOnExpression onExpr, Miberia.T12Data.Sql.Ast.TdUsingNameValues unv, Token rpar, Miberia.AnsiSql.AST.SqlAsClause ac, Miberia.AnsiSql.AST.SqlColumnNameList cnl)
		=>	new Miberia.T12Data.Sql.Ast.TdGeometryToRows( ToAtom(gtr,keywords.GeometryToRows), ToAtom(lpar,Miberia.AnsiSql.AST.Punctuator.Lpar)
				, onExpr, unv, ToAtom(rpar,Miberia.AnsiSql.AST.Punctuator.Rpar), ac, cnl
			)
		;
		/// <summary>
		/// The list of ON clauses is turned into a sequence, while the execute map, out-table
		/// sequence, using values, alias and column names are passed through as given.
		/// </summary>
		protected Miberia.T12Data.Sql.Ast.TdTableOperator CreateTableOperator(Miberia.AnsiSql.AST.SqlName nm, Token lpar, IList<Miberia.T12Data.Sql.Ast.TdTableOperatorOnClause> ob, Miberia.T12Data.Sql.Ast.TdExecuteMap em, Miberia.T12Data.Sql.Ast.TdOutTableSequence ots, Miberia.T12Data.Sql.Ast.TdUsingNameValues unv, Token rpar, Miberia.AnsiSql.AST.SqlAsClause ac2, Miberia.T12Data.Sql.Ast.TdColumnNamesSequence cns)
		=>	new Miberia.T12Data.Sql.Ast.TdTableOperator( nm, ToAtom(lpar,Miberia.AnsiSql.AST.Punctuator.Lpar)
				, ob.ToSeq(), em, ots, unv, ToAtom(rpar,Miberia.AnsiSql.AST.Punctuator.Rpar), ac2, cns
			)
		;
		/// <summary>
		/// Groups one ON expression with its alias, its HASH/PARTITION/DIMENSION part and its local
		/// ordering, the unit that CreateTableOperator collects into a list.
		/// </summary>
		protected Miberia.T12Data.Sql.Ast.TdTableOperatorOnClause CreateTableOperatorOnClause(Miberia.T12Data.Sql.Ast.TdOnExpression onExpr, Miberia.AnsiSql.AST.SqlAsClause ac1, Miberia.T12Data.Sql.Ast.TdHashOrPartitionOrDimension hopod, Miberia.T12Data.Sql.Ast.TdLocalOrderBy loby)
		=>	new Miberia.T12Data.Sql.Ast.TdTableOperatorOnClause(onExpr, ac1, hopod, loby)
		;
		/// <summary>
		/// True only for an identifier token whose text equals HASH in any letter case, so "hash"
		/// or "Hash" match but "HASHED" does not.
		/// </summary>
		protected static bool IsHashIdent(Token kw) => kw.kind==Miberia.AnsiSql.Parser.Tokens._IDENT && string.Equals(kw.val,"HASH",StringComparison.OrdinalIgnoreCase);
		/// <summary>
		/// Builds the distribution part of an ON clause, tagging the leading token with the keyword
		/// that matches its kind.
		/// </summary>
		protected Miberia.T12Data.Sql.Ast.TdHashOrPartitionOrDimension CreateHashOrPartitionOrDimension(Token kw, Miberia.T12Data.Sql.Ast.TdByExpressionSequence bes)
		{
			int kind = kw.kind;
			// HASH is accepted either as its keyword token or as a plain identifier; both become
			// an atom tagged Keyword.Hash, so later code sees one form.
			if (kind == Miberia.AnsiSql.Parser.Tokens._HASH || IsHashIdent(kw))
				return new Miberia.T12Data.Sql.Ast.TdHashOrPartitionOrDimension(ToAtom(kw, Miberia.AnsiSql.AST.Keyword.Hash), bes)
			;
			if (kind == Miberia.AnsiSql.Parser.Tokens._PARTITION)
				return new Miberia.T12Data.Sql.Ast.TdHashOrPartitionOrDimension(ToAtom(kw, Miberia.AnsiSql.AST.Keyword.Partition), bes)
			;
			// DIMENSION is tested against the unqualified Tokens kind, while HASH and PARTITION
			// use the ANSI Tokens class by full name.
			if (kind == Tokens._DIMENSION)
				return new Miberia.T12Data.Sql.Ast.TdHashOrPartitionOrDimension(ToAtom(kw, keywords.Dimension), bes)
			;
			// Any other token kind yields null rather than a node, so callers must check the
			// result before using it.
			return null;
		}
		protected Miberia.T12Data.Sql.Ast.TdOutTableSequence CreateOutTableSequence(IList<Miberia.T12Data.Sql.Ast.TdOutTable> tbls)
		=>	new Miberia.T12Data.Sql.Ast.TdOutTableSequence( tbls.ToSeq() )
		;
		/// <summary>
		/// Both keyword tokens and the parentheses become atoms; the first name comes before the
		/// opening parenthesis and the second name sits inside it.
		/// </summary>
		protected Miberia.T12Data.Sql.Ast.TdOutTable CreateOutTable(Token o, Token t, Miberia.AnsiSql.AST.SqlName i, Token lpar, Miberia.AnsiSql.AST.SqlName tn, Token rpar)
		=>	new Miberia.T12Data.Sql.Ast.TdOutTable( ToAtom(o,Miberia.AnsiSql.AST.Keyword.Out), ToAtom(t,Miberia.AnsiSql.AST.Keyword.Table), i, ToAtom(lpar,Miberia.AnsiSql.AST.Punctuator.Lpar), tn, ToAtom(rpar,Miberia.AnsiSql.AST.Punctuator.Rpar) )
		;
		protected Miberia.T12Data.Sql.Ast.TdExecuteMap CreateExecuteMap(Token ex, Miberia.T12Data.Sql.Ast.TdMapOption mo)
		=>	new Miberia.T12Data.Sql.Ast.TdExecuteMap( ToAtom(ex,Miberia.AnsiSql.AST.Keyword.Execute), mo )
		;
		/// <summary>
		/// The BY token becomes an atom, and the expressions are joined with the comma tokens found
		/// between them.
		/// </summary>
		protected Miberia.T12Data.Sql.Ast.TdByExpressionSequence CreateByExpressionSequence(Token b, IList<Miberia.AnsiSql.AST.SqlExpr> exprs, IList<Token> commas)
		=>	new Miberia.T12Data.Sql.Ast.TdByExpressionSequence( ToAtom(b,Miberia.AnsiSql.AST.Keyword.By), ToCommaSeq(exprs,commas) )
		;
		/// <summary>
		/// The option list is turned into a sequence; the function expression sits between the
		/// TABLE keyword's parentheses, with alias and column names after them.
		/// </summary>
		protected Miberia.T12Data.Sql.Ast.TdTableFunction CreateTableFunction(Token tb, Token lpar, Miberia.AnsiSql.AST.SqlExpr fe, IList<Miberia.T12Data.Sql.Ast.ITdTableFunctionOption> tfo, Token rpar, Miberia.AnsiSql.AST.SqlAsClause ac, Miberia.T12Data.Sql.Ast.TdColumnNamesSequence cns)
		=>	new Miberia.T12Data.Sql.Ast.TdTableFunction( ToAtom(tb,Miberia.AnsiSql.AST.Keyword.Table), ToAtom(lpar,Miberia.AnsiSql.AST.Punctuator.Lpar)
				, fe, tfo.ToSeq(), ToAtom(rpar,Miberia.AnsiSql.AST.Punctuator.Rpar), ac, cns
			)
		;
		/// <summary>
		/// Exactly one alternative is stored: a non-null table name wins, otherwise the
		/// column-and-type list is used, even if it is also null.
		/// </summary>
		protected Miberia.T12Data.Sql.Ast.TdReturnsNameOrList CreateReturnsNameOrList(Token rt, Miberia.AnsiSql.AST.SqlName tn, Miberia.T12Data.Sql.Ast.TdColumnNameDataTypeList cndtl)
		=>	new Miberia.T12Data.Sql.Ast.TdReturnsNameOrList( ToAtom(rt,Miberia.AnsiSql.AST.Keyword.Returns)
				, tn != null?(Zenletia.Common.AST.Choice<SqlName,TdColumnNameDataTypeList>) tn:(Zenletia.Common.AST.Choice<SqlName,TdColumnNameDataTypeList>) cndtl
			)
		;
		/// <summary>
		/// Joins the column definitions with their separating commas and keeps both parentheses as
		/// atoms.
		/// </summary>
		protected Miberia.T12Data.Sql.Ast.TdColumnNameDataTypeList CreateColumnNameDataTypeList(Token lpar, IList<Miberia.T12Data.Sql.Ast.TdColumnNameDataType> cList, IList<Token> commas, Token rpar)
		=>	new Miberia.T12Data.Sql.Ast.TdColumnNameDataTypeList( ToAtom(lpar,Miberia.AnsiSql.AST.Punctuator.Lpar), ToCommaSeq(cList,commas), ToAtom(rpar,Miberia.AnsiSql.AST.Punctuator.Rpar) )
		;
		/// <summary>
		/// The third argument is the character data type taken from the parsed definition; it is
		/// stored beside the name and data type without any check.
		/// </summary>
		protected Miberia.T12Data.Sql.Ast.TdColumnNameDataType CreateColumnNameDataType(Miberia.AnsiSql.AST.SqlName id, Miberia.AnsiSql.AST.SqlDataType dt, Miberia.T12Data.Sql.Ast.TdAbstractCharacterDataType cs)
		=>	new Miberia.T12Data.Sql.Ast.TdColumnNameDataType( id, dt, cs )
		;
		protected Miberia.T12Data.Sql.Ast.TdJsonPublish CreateJsonPublish(Token jsp, Token lpar, Miberia.T12Data.Sql.Ast.TdOnExpression onExpr, Miberia.T12Data.Sql.Ast.TdUsingNameValues unv, Token rpar, Miberia.AnsiSql.AST.SqlAsClause ac, Miberia.AnsiSql.AST.SqlColumnNameList cnl)
		=>	new Miberia.T12Data.Sql.Ast.TdJsonPublish( ToAtom(jsp,keywords.Json_Publish), ToAtom(lpar,Miberia.AnsiSql.AST.Punctuator.Lpar)
				, onExpr, unv, ToAtom(rpar,Miberia.AnsiSql.AST.Punctuator.Rpar), ac, cnl
			)
		;
		/// <summary>
		/// Returns the node as a plain SqlExpr so it can appear wherever an expression is expected;
		/// the function token goes through CreateTdJsonAggOrComposeAlias instead of ToAtom with a
		/// fixed keyword.
		/// </summary>
		protected Miberia.AnsiSql.AST.SqlExpr CreateJsonAggOrCompose(Token aoc, Token lpar, IList<Miberia.T12Data.Sql.Ast.TdParamFormatAsName> pList, IList<Token> commas, Token rpar, Miberia.AnsiSql.AST.SqlReturnsClause rc)
		=>	new Miberia.T12Data.Sql.Ast.TdJsonAggOrCompose(CreateTdJsonAggOrComposeAlias(aoc), ToAtom(lpar,Miberia.AnsiSql.AST.Punctuator.Lpar), ToCommaSeq(pList,commas), ToAtom(rpar,Miberia.AnsiSql.AST.Punctuator.Rpar), rc)
		;
		/// <summary>
		/// The optional system-library prefix node comes first, then the JSON_KEYS keyword atom and
		/// the parenthesised ON expression and using clause.
		/// </summary>
		protected Miberia.T12Data.Sql.Ast.TdJsonKeysTableOperator CreateJsonKeysTableOperator(Miberia.T12Data.Sql.Ast.TdSysFnLibDot tdsf, Token jk, Token lpar, Miberia.T12Data.Sql.Ast.TdOnExpression onExpr, Miberia.T12Data.Sql.Ast.TdJsonKeysUsingClause unv, Token rpar, Miberia.AnsiSql.AST.SqlAsClause asClause)
		=>	new Miberia.T12Data.Sql.Ast.TdJsonKeysTableOperator( tdsf, ToAtom(jk,keywords.JsonKeys), ToAtom(lpar,Miberia.AnsiSql.AST.Punctuator.Lpar)
				, onExpr, unv, ToAtom(rpar,Miberia.AnsiSql.AST.Punctuator.Rpar), asClause
			)
		;
		/// <summary>
		/// Unlike CreateJsonPublish, this variant takes a full table-operator ON clause and a
		/// library prefix, with the same keyword tag.
		/// </summary>
		protected Miberia.T12Data.Sql.Ast.TdJsonPublishTableOperator CreateJsonPublishTableOperator(Miberia.T12Data.Sql.Ast.TdSysFnLibDot tdsf, Token jp, Token lpar, Miberia.T12Data.Sql.Ast.TdTableOperatorOnClause onClause, Miberia.T12Data.Sql.Ast.TdUsingNameValues unv, Token rpar, Miberia.AnsiSql.AST.SqlAsClause asClause)
		=>	new Miberia.T12Data.Sql.Ast.TdJsonPublishTableOperator( tdsf, ToAtom(jp,keywords.Json_Publish), ToAtom(lpar,Miberia.AnsiSql.AST.Punctuator.Lpar)
				, onClause, unv, ToAtom(rpar,Miberia.AnsiSql.AST.Punctuator.Rpar), asClause
			)
		;
		/// <summary>
		/// The name/value pairs are turned into a sequence with no comma tokens, so only the USING
		/// keyword is kept as an atom.
		/// </summary>
		protected Miberia.T12Data.Sql.Ast.TdJsonKeysUsingClause CreateJsonKeysUsingClause(Token usingTk, IList<Miberia.T12Data.Sql.Ast.TdNameValuePair> nameValuePairs)
		=>	new Miberia.T12Data.Sql.Ast.TdJsonKeysUsingClause(ToAtom(usingTk,Miberia.AnsiSql.AST.Keyword.Using), nameValuePairs.ToSeq())
		;
		/// <summary>
		/// Stores a name followed by one literal in parentheses.
		/// </summary>
		protected Miberia.T12Data.Sql.Ast.TdNameValuePair CreateNameValuePair(Miberia.AnsiSql.AST.SqlName name, Token lPar, Miberia.AnsiSql.AST.SqlLiteral value, Token rPar)
		=>	new Miberia.T12Data.Sql.Ast.TdNameValuePair(name,ToAtom(lPar,Punctuator.Lpar),value,ToAtom(rPar,Punctuator.Rpar))
		;
		/// <summary>
		/// Keeps the comma between the source expression and the literal as its own atom; the AS
		/// type part is placed before the closing parenthesis.
		/// </summary>
		protected Miberia.AnsiSql.AST.SqlExpr CreateJsonGetValueFunction(Token jgv, Token lpar, Miberia.AnsiSql.AST.SqlExpr expr, Token comma, Miberia.AnsiSql.AST.SqlLiteralExpr le, Miberia.T12Data.Sql.Ast.TdAsDataType asType, Token rpar)
		=>	new Miberia.T12Data.Sql.Ast.TdJsonGetValueFunction(ToAtom(jgv,Miberia.T12Data.Sql.Ast.Keyword.JsonGetValue), ToAtom(lpar,Miberia.AnsiSql.AST.Punctuator.Lpar), expr, ToAtom(comma,Punctuator.Comma), le, asType, ToAtom(rpar,Punctuator.Rpar))
		;
		/// <summary>
		/// Both comma tokens are kept as separate atoms so the three arguments keep their
		/// separators; the function token is converted through CreateTdJsonShredBatchAlias.
		/// </summary>
		protected Miberia.AnsiSql.AST.SqlExpr CreateJsonShredBatchFunction(Miberia.T12Data.Sql.Ast.TdSysLibDot sld, Token jsb, Token lpar, Miberia.AnsiSql.AST.SqlLiteralExpr iq, Token cm1, Miberia.AnsiSql.AST.SqlLiteralExpr ss, Token cm2, Miberia.AnsiSql.AST.SqlHostParameterName res, Token rpar)
		=>	new Miberia.T12Data.Sql.Ast.TdJsonShredBatchFunction(sld, CreateTdJsonShredBatchAlias(jsb), ToAtom(lpar,Punctuator.Lpar), iq, ToAtom(cm1,Punctuator.Comma), ss, ToAtom(cm2,Punctuator.Comma), res, ToAtom(rpar,Punctuator.Rpar))
		;
		/// <summary>
		/// Pairs the library name token with the following dot operator, giving a prefix node
		/// passed into the shred-batch builder.
		/// </summary>
		protected Miberia.T12Data.Sql.Ast.TdSysLibDot CreateT12SysLibDot(Token tdsl, Token dt)
		=>	new Miberia.T12Data.Sql.Ast.TdSysLibDot(ToAtom(tdsl,Miberia.T12Data.Sql.Ast.Keyword.TdSyslib),ToAtom(dt,Miberia.AnsiSql.AST.Operator.Dot))
		;
		protected Miberia.T12Data.Sql.Ast.TdSysFnLibDot CreateT12SysFnLibDot(Token tdsf, Token dt)
		=>	new Miberia.T12Data.Sql.Ast.TdSysFnLibDot(ToAtom(tdsf,Miberia.T12Data.Sql.Ast.Keyword.Td_sysfnlib),ToAtom(dt,Miberia.AnsiSql.AST.Operator.Dot))
		;
		/// <summary>
		/// If both a data type and an expression are given, the data type is stored and the
		/// expression is dropped; with a null type the expression is used.
		/// </summary>
		protected Miberia.T12Data.Sql.Ast.TdParamFormatAsName CreateParamFormatAsName(Miberia.AnsiSql.AST.SqlDataType type, Miberia.AnsiSql.AST.SqlExpr expr, Token lpar, Miberia.T12Data.Sql.Ast.TdFormatDataTypeAttribute fdta, Token rpar, Miberia.AnsiSql.AST.SqlAsClause asClause)
		=>	new Miberia.T12Data.Sql.Ast.TdParamFormatAsName(
                type != null?(Zenletia.Common.AST.Choice<SqlDataType,SqlExpr>) type:(Zenletia.Common.AST.Choice<SqlDataType,SqlExpr>) expr
				, ToAtom(lpar, Punctuator.Lpar), fdta, ToAtom(rpar, Punctuator.Rpar), asClause
			)
		;
		/// <summary>
		/// Attaches the ON keyword atom to the expression that follows it; table-operator and JSON
		/// builders take this node as their input.
		/// </summary>
		protected Miberia.T12Data.Sql.Ast.TdOnExpression CreateOnExpression(Token on, Miberia.AnsiSql.AST.SqlExpr onExpr)
		=>	new Miberia.T12Data.Sql.Ast.TdOnExpression(ToAtom(on, Miberia.AnsiSql.AST.Keyword.On), onExpr)
		;
		protected Miberia.T12Data.Sql.Ast.TdUsingNameValues CreateUsingNameValues(Token us, IList<Miberia.T12Data.Sql.Ast.TdUsingSpec> usingSpecs)
		=>	new Miberia.T12Data.Sql.Ast.TdUsingNameValues(ToAtom(us, Miberia.AnsiSql.AST.Keyword.Using), usingSpecs.ToSeq())
		;
		/// <summary>
		/// Each USING entry is a name followed by a parenthesised, comma-separated expression list;
		/// CreateUsingNameValues gathers these under one USING keyword.
		/// </summary>
		protected Miberia.T12Data.Sql.Ast.TdUsingSpec CreateUsingSpec(Miberia.AnsiSql.AST.SqlName name, Token lpar, IList<Miberia.AnsiSql.AST.SqlExpr> expressions, IList<Token> commas, Token rpar)
		=>	new Miberia.T12Data.Sql.Ast.TdUsingSpec(name, ToAtom(lpar,Punctuator.Lpar), ToCommaSeq(expressions,commas), ToAtom(rpar,Punctuator.Rpar))
		;
		/// <summary>
		/// The function token goes through CreateTdSubstrSubstringKeyword; the expressions n1 and
		/// n2 each follow their own separator node, which is stored as parsed.
		/// </summary>
		protected Miberia.T12Data.Sql.Ast.TdCharacterSubstrFunctionExpr CreateCharacterSubstrFunction(Token tk, Token lp, Miberia.AnsiSql.AST.SqlExpr expr, Miberia.T12Data.Sql.Ast.TdSubstrFunctionSeparator fs, Miberia.AnsiSql.AST.SqlExpr n1, Miberia.T12Data.Sql.Ast.TdSubstrFunctionSeparator ss, Miberia.AnsiSql.AST.SqlExpr n2, Token rp)
		=>	new Miberia.T12Data.Sql.Ast.TdCharacterSubstrFunctionExpr(
				CreateTdSubstrSubstringKeyword(tk), ToAtom(lp,Punctuator.Lpar), expr, fs, n1, ss, n2, ToAtom(rp,Punctuator.Rpar)
			)
		;
	}
}
