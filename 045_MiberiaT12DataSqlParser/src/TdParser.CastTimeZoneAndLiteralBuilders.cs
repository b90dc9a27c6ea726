/*
 * Factory methods the grammar calls to turn scanned tokens and already built subtrees into
 * dialect-specific syntax tree nodes. They cover locking clauses, cursor return destinations,
 * period difference, table options, arithmetic and concatenation operators, casts with time zone
 * and format targets, the calcmatrix call, unnest, hexadecimal literals and window ordering. Most
 * tokens become atoms through ToAtom, paired with the keyword, punctuator, operator or literal
 * they stand for. Comma-separated lists are joined with their separator tokens through ToCommaSeq.
 * Two operator factories override the base SqlParser ones and hand any operator they do not
 * recognise back to the base class.
 */
using System.Collections.Generic;
using System.Linq;
using Zenletia.Common.AST;
using Zenletia.Parsers.Coco;
using Miberia.AnsiSql.AST;
using Miberia.AnsiSql.Parser;
using Miberia.T12Data.Sql.Ast;
using Miberia.T12Data.Sql;
using Keyword = Miberia.AnsiSql.AST.Keyword;
using Punctuator = Miberia.AnsiSql.AST.Punctuator;
using Operator = Miberia.T12Data.Sql.Ast.Operator;
using T12Keyword = Miberia.T12Data.Sql.Ast.Keyword;

namespace Miberia.T12Data.Sql.Parser
{
	public partial class TdParser : SqlParser
	{
		/// <summary>
		/// Builds a locking clause; the mode token decides which of two optional slots is filled,
		/// and at most one of them ever is.
		/// </summary>
		TdLocking CreateLocking(TdLockOrLocking lockOrLocking, TdLockingConfig lockingConfig,
			TdLockingPreposition lockingPreposition, TdLockingType lockingType, Token mode, Token noWait)
		{
			Option<SqlPunctuator> sqlPunctuator = Zenletia.Common.AST.Option.Empty;
			Option<TdKeyword> tdKeyword = Zenletia.Common.AST.Option.Empty;
			// The null-conditional access makes an absent mode token compare unequal to both
			// kinds, so both options stay empty.
			if (mode?.kind == Tokens._COMMA)
			{
				sqlPunctuator = (Option<SqlPunctuator>)ToAtom(mode, Punctuator.Comma);
			}
			else if (mode?.kind == Tokens._MODE)
			{
				tdKeyword = (Option<TdKeyword>)ToAtom(mode, T12Keyword.Mode);
			}
			return new TdLocking(lockOrLocking, lockingConfig, (Option<TdLockingPreposition>)lockingPreposition, lockingType, sqlPunctuator, tdKeyword, (Option<TdKeyword>)ToAtom(noWait, T12Keyword.NoWait));
		}
		
		TdLockKeyword CreateLockKeyword(Token tkl)
		{
			return new TdLockKeyword(ToAtom(tkl, T12Keyword.Lock));
		}
		
		TdLockingKeyword CreateLockingKeyword(Token tkl)
		{
			return new TdLockingKeyword(ToAtom(tkl, T12Keyword.Locking));
		}

		SqlTableScope CreateVolatileTableScope(Token vl)
		{
			return new TdVolatileTableScope(ToAtom(vl, Keyword.Volatile));
		}

		/// <summary>
		/// Wraps the WITH, RETURN and ONLY tokens together with an already built destination node
		/// into a single cursor returnability node.
		/// </summary>
		protected SqlCursorReturnability CreateWithReturnAndDestination
		(
			Token with,
			Token returnToken,
			Token only,
			TdCursorReturnDestination cursorReturnDestination
		)
		{
			return new TdCursorWithReturn
			(
				ToAtom(with, Keyword.With),
				ToAtom(returnToken, Keyword.Return),
				ToAtom(only, Keyword.Only),
				cursorReturnDestination
			);
		}

		/// <summary>
		/// Destination node for returning the cursor to the caller, made of the TO token and the
		/// caller keyword.
		/// </summary>
		protected TdCursorToCallerDestination CreateToCaller
		(
			Token to,
			Token cl
		)
		{
			return new TdCursorToCallerDestination
			(
				ToAtom(to, Keyword.To),
				ToAtom(cl, T12Keyword.Caller)
			);
		}

		protected TdCursorToClientDestination CreateToClient
		(
			Token to,
			Token cl
		)
		{
			return new TdCursorToClientDestination
			(
				ToAtom(to, Keyword.To),
				ToAtom(cl, T12Keyword.Client)
			);
		}
		
		/// <summary>
		/// Keeps the left operand, the difference keyword node and the right operand in source
		/// order.
		/// </summary>
		protected internal TdPeriodDiffFunctionExpr CreatePeriodDiffFunctionExpr(SqlExpr lpred, TdRdiffLdiffKeyword rlk, SqlExpr rpred)
		{
			return new TdPeriodDiffFunctionExpr(lpred, rlk, rpred);
		}

		protected internal TdRdiffKeyword CreateRdiff(Token r)
		{
			return new TdRdiffKeyword(ToAtom(r, T12Keyword.Rdiff));
		}

		protected internal TdLdiffKeyword CreateLdiff(Token l)
		{
			return new TdLdiffKeyword(ToAtom(l, T12Keyword.Ldiff));
		}

		/// <summary>
		/// The leading comma is stored apart from the option list, whose own commas are paired with
		/// the options by ToCommaSeq.
		/// </summary>
		TdOptions CreateOptions(Token comma, IList<TdOption> to, IList<Token> commasTo)
		{
			return new TdOptions(ToAtom(comma, Punctuator.Comma), this.ToCommaSeq(to, commasTo));
		}

		TdCreateTableProperty CreateTableProperty(Token comma, TdOption tdOption)
		{
			return new TdCreateTableProperty(ToAtom(comma, Punctuator.Comma), tdOption);
		}
	
		/// <summary>
		/// The exponent operator is written as two tokens, so both are kept as separate atoms with
		/// the same operator value.
		/// </summary>
		protected SqlExpr CreateExponentiateExpression(SqlExpr l, Token exp1, Token exp2, SqlExpr r)
		{
			return new TdExponentiate(l, ToAtom(exp1, global::Miberia.T12Data.Sql.Ast.Operator.Exponentiate), ToAtom(exp2, global::Miberia.T12Data.Sql.Ast.Operator.Exponentiate), r);
		}
		
		/// <summary>
		/// Only a MOD token gives a TdMod node; every other operator is passed to the base
		/// CreateMultiplicativeExpr.
		/// </summary>
		protected override SqlExpr CreateGeneralMultiplicativeExpression(SqlExpr left, Token oper, SqlExpr right)
		{
			if (oper.kind == Tokens._MOD)
			{
				return new TdMod(left, ToAtom(oper, global::Miberia.T12Data.Sql.Ast.Operator.Mod), right);
			}
			return base.CreateMultiplicativeExpr(left, oper, right);
		}
		
		protected override SqlExpr CreateAdditiveExpr(SqlExpr left, Token oper, SqlExpr right)
		{
			// Dialect concatenation becomes its own node instead of the base additive expression.
			if (oper.kind == Tokens._T12CONCAT)
			{
				var tdConcatenation = new TdConcatenation(left, ToAtom(oper, Operator.T12CONCAT), right);
				// When the scanner is the dialect Scanner and recorded this operator's character
				// position as split out of an identifier, the node is flagged so that origin is
				// kept; with any other scanner the flag is not set.
				if (this.Scanner is Scanner myScanner && myScanner.SplitConcatTokenPositions.Contains(oper.charPos))
					tdConcatenation.FromIdentifierSplit = true;
				
				return tdConcatenation;
			}
			
			// Period intersection is parsed at additive precedence and gets its own node.
			if (oper.kind == Tokens._P_INTERSECT)
			{
				return new TdPIntersectExpr(left, ToAtom(oper, Operator.PIntersect), right);
			}
			return base.CreateAdditiveExpr(left, oper, right);
		}

		/// <summary>
		/// Keeps the parentheses as atoms around the cast argument value.
		/// </summary>
		protected virtual TdCastArgument CreateCastArgument(Token lpar, TdCastArgumentValue cav, Token rpar)
		{
			return new TdCastArgument(ToAtom(lpar, Punctuator.Lpar), cav, ToAtom(rpar, Punctuator.Rpar));
		}

		protected virtual TdWithTimeZoneAttribute CreateWithTimeZoneAttribute(SqlWithWithoutTimeZone withTimeZone)
		{
			return new TdWithTimeZoneAttribute(withTimeZone);
		}
		
		/// <summary>
		/// Pairs the AT token with one of the three zone value forms built by the factories below:
		/// LOCAL, SOURCE TIME ZONE, or TIME ZONE followed by an expression.
		/// </summary>
		protected virtual TdAtTimeZone CreateAtTimeZone(Token at, TdAtTimeZoneValue atTimeZoneValue)
		{
			return new TdAtTimeZone(ToAtom(at, Keyword.At), atTimeZoneValue);
		}

		protected virtual TdAtTimeZoneValue CreateLocalValue(Token local)
		{
			return new TdLocalValue(ToAtom(local, Keyword.Local));
		}

		protected virtual TdAtTimeZoneValue CreateSourceValue(Token source, Token time, Token zone)
		{
			return new TdSourceValue(ToAtom(source, Keyword.Source), ToAtom(time, Keyword.Time), ToAtom(zone, Keyword.Zone));
		}

		protected virtual TdAtTimeZoneValue CreateAtTimeZoneValue(Token time, Token zone, SqlExpr expr)
		{
			return new TdTimeZoneValue(ToAtom(time, Keyword.Time), ToAtom(zone, Keyword.Zone), expr);
		}

		protected virtual TdFormatArgument CreateFormatArgument(Token lpar, TdDataAttributeFormatTarget attribute, Token rpar)
		{
			return new TdFormatArgument(ToAtom(lpar, Punctuator.Lpar), attribute, ToAtom(rpar, Punctuator.Rpar));
		}

		protected virtual TdCast CreateTdCast(SqlExpr expr, TdCastArgument castArgument)
		{
			return new TdCast(expr, castArgument);
		}

		/// <summary>
		/// Folds the arguments from the left, so an expression e with arguments a, b, c gives
		/// TdCast(TdCast(TdCast(e, a), b), c). First() throws on an empty list, so at least one
		/// argument is required.
		/// </summary>
		protected virtual TdCast CreateRightExpressionTdCast(SqlExpr expr, IList<TdCastArgument> castArguments)
		{
			var leftCastResult = new TdCast(expr, castArguments.First());
			foreach(var castArgument in castArguments.Skip(1))
			{
				leftCastResult = new TdCast(leftCastResult, castArgument);
			}

			return leftCastResult;
		}

		/// <summary>
		/// A present date-time type yields a date cast target carrying the time zone and the
		/// attribute; without one, only the attribute is kept and tz is dropped.
		/// </summary>
		protected virtual SqlCastTarget CreateDateToDateCastTarget(TdDataTypeAttribute tdDataTypeAttribute, SqlDateTime dt, TdAtTimeZone tz)
		{
			if(dt != null)
			{
				return CreateDateCastTarget(dt, tz, tdDataTypeAttribute);
			}

			return new TdDataAttributeCastTarget(tdDataTypeAttribute);
		}
		
		protected virtual TdDataAttributeFormatTarget CreateDataAttributeFormatTarget(TdDataTypeAttribute tdDataTypeAttribute)
		{
			return new TdDataAttributeFormatTarget(tdDataTypeAttribute);
		}

		protected virtual TdDateCastTarget CreateDateCastTarget(SqlDateTime dateTime, TdAtTimeZone atTimeZone, TdDataTypeAttribute dataTypeAttribute)
		{
			return new TdDateCastTarget(dateTime, atTimeZone, dataTypeAttribute);
		}

		/// <summary>
		/// The column options list is converted to a sequence for the node.
		/// </summary>
		protected virtual TdCastTargetType CreateT12CastTargetType(SqlDataType dt, IList<ISqlColumnDefinitionOption> ca)
		{
			return new TdCastTargetType(dt, ca.ToSeq());
		}

		/// <summary>
		/// Assembles the calcmatrix call from clause nodes built by the factories below, passing
		/// them in source order between the parenthesis atoms.
		/// </summary>
		protected virtual TdCalcMatrix CreateCalcMatrix
		(
			TdSysFnLibDot sysfnlibdot,
			Token calcmatrix,
			Token lpar,
			Token on,
			TdOnOption onOption,
			TdHashBy hashBy,
			TdLocalOrderBy localOrderBy,
			TdUsingPhase usingPhase,
			TdCalcType calcType,
			TdOutput output,
			TdNullHandling nullHandling,
			Token rpar,
			SqlAsClause asClause
		)
		{
			return new TdCalcMatrix
			(
				sysfnlibdot,
				ToAtom(calcmatrix, T12Keyword.Calcmatrix),
				ToAtom(lpar, Punctuator.Lpar),
				ToAtom(on, Keyword.On),
				onOption,
				hashBy,
				localOrderBy,
				usingPhase,
				calcType,
				output,
				nullHandling,
				ToAtom(rpar, Punctuator.Rpar),
				asClause
			);
		}
		
		/// <summary>
		/// The HASH BY names are joined with their separating commas by ToCommaSeq.
		/// </summary>
		protected virtual TdHashBy CreateHashBy(Token hash, Token by, IList<SqlName> names, IList<Token> commas)
		{
		
			return new TdHashBy
			(
				ToAtom(hash, Keyword.Hash),
				ToAtom(by, Keyword.By),
				this.ToCommaSeq(names, commas)
			);
		}
		
		/// <summary>
		/// LOCAL ORDER BY keeps its three keyword tokens and the comma-joined order directions.
		/// </summary>
		protected virtual TdLocalOrderBy CreateLocalOrderBy(Token local, Token order, Token by, IList<SqlOrderDirection> expr, IList<Token> commas)
		{
		
			return new TdLocalOrderBy
			(
				ToAtom(local, Keyword.Local),
				ToAtom(order, Keyword.Order),
				ToAtom(by, Keyword.By),
				this.ToCommaSeq(expr, commas)
			);
		}
		
		/// <summary>
		/// The string token is turned into a literal value by ToLiteral before it is wrapped as an
		/// atom; the output, calctype and using phase factories handle their strings the same way.
		/// </summary>
		protected virtual TdNullHandling CreateNullHandling(Token nh, Token lpar, Token str, Token rpar)
		{
			return new TdNullHandling
			(
				ToAtom(nh, T12Keyword.Null_handling),
				ToAtom(lpar, Punctuator.Lpar),
				ToAtom(str, ToLiteral(str)),
				ToAtom(rpar, Punctuator.Rpar)
			);
		}
		
		protected virtual TdOutput CreateOutput(Token nh, Token lpar, Token str, Token rpar)
		{
			return new TdOutput
			(
				ToAtom(nh, Keyword.Output),
				ToAtom(lpar, Punctuator.Lpar),
				ToAtom(str, ToLiteral(str)),
				ToAtom(rpar, Punctuator.Rpar)
			);
		}

		protected virtual TdCalcType CreateCalcType(Token nh, Token lpar, Token str, Token rpar)
		{
			return new TdCalcType
			(
				ToAtom(nh, T12Keyword.Calctype),
				ToAtom(lpar, Punctuator.Lpar),
				ToAtom(str, ToLiteral(str)),
				ToAtom(rpar, Punctuator.Rpar)
			);
		}
		
		/// <summary>
		/// The ON option is either a plain name, built here, or a nested query, built by the next
		/// method.
		/// </summary>
		protected virtual TdOnOption CreateOnOptionName(SqlName name)
		{
		
			return new TdNameOnOption
			(
				name
			);
		}
		
		protected virtual TdOnOption CreateOnOptionQuery(SqlNestedQuery nestedQuery)
		{
		
			return new TdQueryOnOption
			(
				nestedQuery
			);
		}
		
		protected virtual TdUsingPhase CreateUsingPhase(Token us, Token phase, Token lpar, Token str, Token rpar)
		{
			return new TdUsingPhase
			(
				ToAtom(us, Keyword.Using),
				ToAtom(phase, T12Keyword.Phase),
				ToAtom(lpar, Punctuator.Lpar),
				ToAtom(str, ToLiteral(str)),
				ToAtom(rpar, Punctuator.Rpar)
			);
		}
		
		/// <summary>
		/// Keeps the system function library prefix, the UNNEST token, the arguments and the WITH
		/// ORDINALITY part.
		/// </summary>
		protected virtual SqlExpr CreateT12UnnestFunction(TdSysFnLibDot tdsfld, Token un, SqlArgumentList arglst, SqlWithOrdinality wo)
		{
		
			return new TdUnnestFunction(
				tdsfld,
				ToAtom(un, Keyword.Unnest),
				arglst,
				wo
			);
		}

		/// <summary>
		/// Takes a literal that is already built, while the integer and byte forms below wrap the
		/// raw token; all three build their trailing type marker through
		/// CreateTdHexadecimalLiteralAlias.
		/// </summary>
		protected virtual SqlExpr CreateHexadecimalCharacterLiteral(TdCharacterSetKeyword characterSet, SqlLiteral l, Token type)
		{
			return new TdHexadecimalCharacterLiteral
			(
				characterSet,
				l,
				CreateTdHexadecimalLiteralAlias(type)
			);
		}

		protected virtual SqlExpr CreateHexadecimalIntegerLiteral(Token st, Token type)
		{
			return new TdHexadecimalIntegerLiteral(ToAtom(st, ToLiteral(st)), CreateTdHexadecimalLiteralAlias(type));
		}

		protected virtual SqlExpr CreateHexadecimalByteLiteral(Token st, Token type)
		{
			return new TdHexadecimalByteLiteral(ToAtom(st, ToLiteral(st)), CreateTdHexadecimalLiteralAlias(type));
		}
		
		/// <summary>
		/// Extends a window ORDER BY with RESET WHEN and its condition expression, keeping the
		/// order-by values joined with their commas.
		/// </summary>
		protected virtual SqlOrderBy CreateWindowOrderBy(Token order, Token by, IList<SqlOrderByValue> orderByValues, IList<Token> commas, Token reset, Token when, SqlExpr expr)
		{
			return new TdWindowOrderBy
			(
				ToAtom(order, Keyword.Order),
				ToAtom(by, Keyword.By),
				this.ToCommaSeq(orderByValues, commas),
				ToAtom(reset, T12Keyword.Reset),
				ToAtom(when, Keyword.When),
				expr
			);
		}
	}
}
