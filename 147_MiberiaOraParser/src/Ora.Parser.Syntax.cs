#pragma warning disable
using System;
using System.Collections;
using System.Collections.Generic;
using Zenletia.Parsers.Coco;
using Zenletia.Common.AST;
using System.Linq;
using System.Diagnostics;
using Miberia.Ora.Sql.Ast;
using Miberia.AnsiSql.AST;
using Miberia.AnsiSql.Parser;
using Miberia.Oracle.Sql.Parser;




namespace Miberia.Ora.Parser
{
	public  partial class OraParser : SqlParser
	{
		/// <summary>
		/// NOT and NULL arrive as two separate tokens, and each becomes its own atom, so the node
		/// keeps both words of the constraint rather than one combined keyword.
		/// </summary>
		protected virtual OraPlSubtypeDefinition CreateSubTypeDefinition(Token subType, SqlName subTypeName, Token iss, SqlTypeAttribute baseType, OraPlConstraintOrCharacterSet contrOrChrSet, Token not, Token nll)
		{
			return new OraPlSubtypeDefinition(
				ToAtom(subType, Miberia.Ora.Sql.Ast.Keyword.Subtype), subTypeName, ToAtom(iss, Miberia.AnsiSql.AST.Keyword.Is),
				baseType, contrOrChrSet,
				ToAtom(not, Miberia.AnsiSql.AST.Keyword.Not), ToAtom(nll, Miberia.AnsiSql.AST.Keyword.Null));
		}
		protected virtual OraPlAssociateArrayIndexByClause CreateAssociateArrayIndexClause(Token tokenIndex, Token tokenBy, SqlTypeAttribute datatype)
		{
			return new OraPlAssociateArrayIndexByClause(
					ToAtom(tokenIndex, Miberia.AnsiSql.AST.Keyword.Index), ToAtom(tokenBy, Miberia.AnsiSql.AST.Keyword.By), datatype);
		}
		protected virtual OraPlPragmaAutonomousTransaction CreatePlPragmaAutonomousTransaction(Token tkp, Token tk)
		{
			return new OraPlPragmaAutonomousTransaction(
					ToAtom(tkp, Miberia.Ora.Sql.Ast.Keyword.Pragma), ToAtom(tk, Miberia.Ora.Sql.Ast.Keyword.Autonomous_Transaction));
		}
		protected virtual OraPlPragmaCoverage CreatePlPragmaCoverage(Token tkp, Token tkc, Token lpar, SqlLiteralExpr e, Token rpar)
		{
			return new OraPlPragmaCoverage(
					ToAtom(tkp, Miberia.Ora.Sql.Ast.Keyword.Pragma), ToAtom(tkc, Miberia.Ora.Sql.Ast.Keyword.Coverage),
					ToAtom(lpar, Miberia.AnsiSql.AST.Punctuator.Lpar),
					e, ToAtom(rpar, Miberia.AnsiSql.AST.Punctuator.Rpar));
		}
		/// <summary>
		/// The name and the literal are separated by a comma, which is kept as its own punctuator
		/// atom between them.
		/// </summary>
		protected virtual OraPlPragmaDeprecate CreatePlPragmaDeprecate(Token tkp, Token tkd, Token lpar,
			SqlName plsId, Token tkc, SqlLiteralExpr e, Token rpar)
		{
			return new OraPlPragmaDeprecate(
				 ToAtom(tkp, Miberia.Ora.Sql.Ast.Keyword.Pragma), ToAtom(tkd, Miberia.Ora.Sql.Ast.Keyword.Deprecate),
				 ToAtom(lpar, Miberia.AnsiSql.AST.Punctuator.Lpar),
				 plsId, ToAtom(tkc, Miberia.AnsiSql.AST.Punctuator.Comma),
				 e, ToAtom(rpar, Miberia.AnsiSql.AST.Punctuator.Rpar));

		}
		protected virtual OraPlPragmaInline CreatePlPragmaInline(Token tkp, Token tkl, Token lpar, SqlName sb, Token tkc, SqlLiteralExpr e, Token rpar)
		{
			return new OraPlPragmaInline(
							ToAtom(tkp, Miberia.Ora.Sql.Ast.Keyword.Pragma), ToAtom(tkl, Miberia.AnsiSql.AST.Keyword.Inline),
							ToAtom(lpar, Miberia.AnsiSql.AST.Punctuator.Lpar),
							sb, ToAtom(tkc, Miberia.AnsiSql.AST.Punctuator.Comma), e,
							ToAtom(rpar, Miberia.AnsiSql.AST.Punctuator.Rpar));
		}
		/// <summary>
		/// Unlike ToAtom calls, which name one fixed keyword, this asks mapper.GetKeyword which
		/// member of the RestrictReferencePragma set the token is. The token's own text is kept as
		/// token.val. A null token yields null, so callers can pass tokens for parts that were
		/// absent.
		/// </summary>
		protected virtual OraRestrictReferencePragmaKeyword ToRestrictReferencePragmaKeyword(Token token)
        {
			if (token != null)
			{
				var type = typeof(RestrictReferencePragma).Name;
				// Only checked in debug builds: the type name passed to the mapper must still
				// carry the expected suffix.
				System.Diagnostics.Debug.Assert(type.EndsWith("ReferencePragma"));
				// atn only exists to receive the out parameter. CreateAtomMetadata returns by
				// reference, and that reference is passed by ref into the keyword constructor.
				var atn = new AtomMetadata();

				return new OraRestrictReferencePragmaKeyword(token.val, mapper.GetKeyword<RestrictReferencePragma>(token, type), ref CreateAtomMetadata(token, out atn));
			}
			return null;
		}
		/// <summary>
		/// Each mode is a resolved keyword paired with the comma that followed it, so the list of
		/// modes keeps its separators.
		/// </summary>
		protected virtual OraRestrictReferencePragmaMode CreateRestrictReferencePragmaMode(Token tk, Token tkc)
		{
			return new OraRestrictReferencePragmaMode(ToRestrictReferencePragmaKeyword(tk), ToAtom(tkc, Miberia.AnsiSql.AST.Punctuator.Comma));
		}
		protected virtual OraPlPragmaRestrictReferences CreatePlPragmaRestrictReferences(Token tkp, Token tkr, Token lpar, SqlName n, Token tkd, Token tkc, IList<OraRestrictReferencePragmaMode> items, Token rpar)
		{
			return new OraPlPragmaRestrictReferences(
				ToAtom(tkp, Miberia.Ora.Sql.Ast.Keyword.Pragma), ToAtom(tkr, Miberia.Ora.Sql.Ast.Keyword.Restrict_References), ToAtom(lpar, Miberia.AnsiSql.AST.Punctuator.Lpar),
				n != null ? ((Choice<SqlName, SqlKeyword>)n) : ((Choice<SqlName, SqlKeyword>)ToAtom(tkd, Miberia.AnsiSql.AST.Keyword.Default)),
				ToAtom(tkc, Miberia.AnsiSql.AST.Punctuator.Comma), items.ToSeq(), ToAtom(rpar, Miberia.AnsiSql.AST.Punctuator.Rpar)
			);
		}
		protected virtual OraPlPragmaSeriallyReusable CreatePragmaSeriallyReusable(Token tkp, Token tk)
		{
			return new OraPlPragmaSeriallyReusable(
				ToAtom(tkp, Miberia.Ora.Sql.Ast.Keyword.Pragma),
				ToAtom(tk, Miberia.Ora.Sql.Ast.Keyword.Serially_Reusable));
		}
		protected virtual OraPlPragmaSuppressesWarning CreatePlPragmaSuppressesWarning(Token tkp, Token tksw, Token lpar, SqlName plsId, Token rpar)
		{
			return new OraPlPragmaSuppressesWarning(ToAtom(tkp, Miberia.Ora.Sql.Ast.Keyword.Pragma), ToAtom(tksw, Miberia.Ora.Sql.Ast.Keyword.Suppress_WarningPragma),
				ToAtom(lpar, Miberia.AnsiSql.AST.Punctuator.Lpar),
				plsId, ToAtom(rpar, Miberia.AnsiSql.AST.Punctuator.Rpar));
		}
		protected virtual OraPlPragmaUdf CreatePlPragmaUdf(Token tkp, Token tku)
		{
			return new OraPlPragmaUdf(ToAtom(tkp, Miberia.Ora.Sql.Ast.Keyword.Pragma), ToAtom(tku, Miberia.Ora.Sql.Ast.Keyword.Udf));
		}
		protected virtual OraPlPragmaStat CreatePlPragmaStat(OraPlPragma p)
		{

			return new OraPlPragmaStat(p);
		}
		/// <summary>
		/// Declared to return the base SqlCaseStatement but builds an OraPlCaseStatement. That node
		/// also keeps the second CASE after END and an optional label, so Oracle-specific parts
		/// travel through base-typed code.
		/// </summary>
		protected virtual Miberia.AnsiSql.AST.SqlCaseStatement CreateCaseStatement(Token caseToken, SqlExpr valueToMatch,
			 IList<SqlCaseWhenStatement> cases, SqlCaseElseStatement @else, Token endToken, Token case2, SqlName label)
		{
			return new OraPlCaseStatement(ToAtom(caseToken, Miberia.AnsiSql.AST.Keyword.Case), valueToMatch, cases.ToSeq(), @else, ToAtom(endToken, Miberia.AnsiSql.AST.Keyword.End_), ToAtom(case2, Miberia.AnsiSql.AST.Keyword.Case), label);
		}
		/// <summary>
		/// Both the cursor and the source are held as two-way Choices.
		/// </summary>
		protected virtual OraPlOpenForStatement CreateOpenForStatement(Token tkopen, SqlHostParameterName hpn, SqlName n, Token tkfor, ISqlQuery sel, SqlExpr expr, SqlUsing uc)
		{
			return new OraPlOpenForStatement(
				ToAtom(tkopen, Miberia.AnsiSql.AST.Keyword.Open),
				hpn != null ? (Choice<SqlHostParameterName, SqlName>)hpn : (Choice<SqlHostParameterName, SqlName>)n,
				ToAtom(tkfor, Miberia.AnsiSql.AST.Keyword.For),
				sel != null ? (Choice<SqlQuery, SqlExpr>)((SqlQuery)sel) : (Choice<SqlQuery, SqlExpr>)expr, uc);
		}
		protected virtual SqlInsertIntoBody CreateInsertIntoBody(Token tkinto, SqlInsertionTarget tn, SqlName alias, SqlInsertIntoValues ib, OraErrorLoggingClause el)
		{
			return new OraInsertIntoBody(ToAtom(tkinto, Miberia.AnsiSql.AST.Keyword.Into), tn, alias, ib, el);
		}
		protected virtual OraInsertionTargetTableExpression CreateInsertionTargetTableExpression(SqlTableFactor te)
		{
			return new OraInsertionTargetTableExpression(te);
		}
		protected virtual OraMergeStatement CreateMergeStatement(Token tkmerge, Token tkinto, SqlMergeTarget target, OraPartitionExtensionClause partition, SqlAsCorrelationName alias,
			Token tkusing, SqlMergeUsing mergeUsings, Token tkon, SqlExpr searchCondition,
			IList<ISqlMergeMatchOperation> matchOperations, OraErrorLoggingClause errorLogging)
		{
			return new OraMergeStatement(ToAtom(tkmerge, Miberia.AnsiSql.AST.Keyword.Merge), ToAtom(tkinto, Miberia.AnsiSql.AST.Keyword.Into), target, partition,
				alias, ToAtom(tkusing, Miberia.AnsiSql.AST.Keyword.Using), mergeUsings, ToAtom(tkon, Miberia.AnsiSql.AST.Keyword.On), searchCondition, matchOperations.ToSeq(), errorLogging);
		}
		/// <summary>
		/// Returns the base type so callers need not know which node was built.
		/// </summary>
		protected virtual SqlUpdateStatement CreateUpdateStatement(SqlUpdateStart updateStart, ISqlUpdateTarget tableName, SqlUpdateSetClause usc,
		IList<SqlUpdateOption> updateOptions, OraReturningClause rc, OraErrorLoggingClause errorLog)
		{
			// An Oracle node is built only when a RETURNING or error logging clause exists. For
			// example, UPDATE t SET x = 1 with neither goes to the base factory.
			if (errorLog != null || rc != null)
				return new OraUpdateStatement(updateStart, tableName != null ? Sequence.Create(tableName) : Sequence<ISqlUpdateTarget>.Empty, usc, updateOptions.ToSeq(), rc, errorLog);

			return base.CreateUpdateStatement(updateStart, tableName, usc, updateOptions.ToSeq());
		}
		protected virtual SqlUpdateTarget CreateUpdateTargetName(SqlName name, OraArrobaDblinkOrPartition arrobaOrPartition, SqlAsCorrelationName alias)
		{
			return new OraUpdateTargetName(name, arrobaOrPartition, alias);
		}
		/// <summary>
		/// Follows the same rule as the update factory.
		/// </summary>
		protected virtual SqlDelete CreateDelete(Token delete, SqlFromClause fromClause, SqlWhereClause whereClause, SqlUsing usingClause, OraReturningClause returningClause, OraErrorLoggingClause errorLoggingClause)
		{
			// The base factory takes no returning or error logging arguments, so either clause
			// forces the Oracle node.
			if (errorLoggingClause != null || returningClause != null)
			{
				return new OraDeleteStatement(ToAtom(delete, Miberia.AnsiSql.AST.Keyword.Delete), fromClause, whereClause, usingClause, returningClause, errorLoggingClause);
			}
			return base.CreateDelete(delete, fromClause, whereClause, usingClause);
		}
		protected virtual OraReturnReturningKeyword ToReturnReturningKeyword(Token token)
		{
			if (token != null)
			{
				var type = typeof(ReturnReturning).Name;
				System.Diagnostics.Debug.Assert(type.EndsWith("Returning"));
				var atn = new AtomMetadata();

				return new OraReturnReturningKeyword(token.val, mapper.GetKeyword<ReturnReturning>(token, type), ref CreateAtomMetadata(token, out atn));
			}
			return null;
		}
		/// <summary>
		/// ToCommaSeq merges the expressions with the commas between them, so three expressions
		/// come with two commas.
		/// </summary>
		protected virtual OraReturningClause CreateReturningClause(Token tk, IList<SqlExpr> exprL, IList<Token> commas, SqlInto intoc)
		{
			return new OraReturningClause(ToReturnReturningKeyword(tk), ToCommaSeq(exprL, commas), intoc);
		}
		/// <summary>
		/// The VALUES list is built like the returning list, with its parentheses as separate
		/// punctuator atoms. The returning clause and USING clause are stored alongside it.
		/// </summary>
		protected virtual OraInsertValuesConstructor CreateInsertValuesConstructor(SqlInsertColumnList cl, SqlOverrideClause oc, Token tkv, Token lpar, IList<SqlExpr> exprL, IList<Token> commas, Token rpar, OraReturningClause rc, SqlUsing us)
		{
			return new OraInsertValuesConstructor(cl, oc,
			 ToAtom(tkv, Miberia.AnsiSql.AST.Keyword.Values),
			 ToAtom(lpar, Miberia.AnsiSql.AST.Punctuator.Lpar),
			 ToCommaSeq(exprL, commas),
			 ToAtom(rpar, Miberia.AnsiSql.AST.Punctuator.Rpar), rc, us);
		}
		/// <summary>
		/// Keeps the LOG ERRORS INTO keywords, the table name, the parenthesized expression and the
		/// reject limit.
		/// </summary>
		protected virtual OraErrorLoggingClause CreateErrorLoggingClause(Token tklog, Token tkerrors, Token tkinto, SqlName st, SqlParenthesizedExpr pve, OraRejectLimitValue rl)
		{
			return new OraErrorLoggingClause(ToAtom(tklog, Miberia.AnsiSql.AST.Keyword.Log),
				ToAtom(tkerrors, Miberia.Ora.Sql.Ast.Keyword.Errors),
				ToAtom(tkinto, Miberia.AnsiSql.AST.Keyword.Into), st, pve, rl
				);
		}
		/// <summary>
		/// Each WHEN item holds its condition and one or more insert bodies, turned into a
		/// sequence.
		/// </summary>
		protected virtual OraConditionalInsertItem CreateConditionalInsertItem(Token tkwhen, SqlExpr condition, Token tkthen, IList<SqlInsertIntoBody> ib)
		{
			return new OraConditionalInsertItem(ToAtom(tkwhen, Miberia.AnsiSql.AST.Keyword.When), condition, ToAtom(tkthen, Miberia.AnsiSql.AST.Keyword.Then), ib.ToSeq());
		}
		/// <summary>
		/// The mapper resolves the leading token against the FirstAll keyword set. A null token
		/// yields null.
		/// </summary>
		protected virtual OraFirstAllKeyword ToFirstAllKeyword(Token token)
		{
			if (token != null)
			{
				var type = typeof(FirstAll).Name;
				System.Diagnostics.Debug.Assert(type.EndsWith("All"));
				var atn = new AtomMetadata();

				return new OraFirstAllKeyword(token.val, mapper.GetKeyword<FirstAll>(token, type), ref CreateAtomMetadata(token, out atn));
			}
			return null;
		}
		/// <summary>
		/// Combines the optional FIRST/ALL keyword, the WHEN items, the optional ELSE part and the
		/// subquery that feeds all of them.
		/// </summary>
		protected virtual OraConditionalInsertClause CreateConditionalInsertClause(Token tk, IList<OraConditionalInsertItem> cii, OraConditionalInsertElse cie, SqlSubQuery sb)
		{
			return new OraConditionalInsertClause(ToFirstAllKeyword(tk), cii.ToSeq(), cie, sb);
		}
		/// <summary>
		/// The ELSE branch carries its keyword and its own list of insert bodies.
		/// </summary>
		protected virtual OraConditionalInsertElse CreateConditionalInsertElse(Token tkelse, IList<SqlInsertIntoBody> ib)
		{
			return new OraConditionalInsertElse(ToAtom(tkelse, Miberia.AnsiSql.AST.Keyword.Else), ib.ToSeq());
		}

	}
}
