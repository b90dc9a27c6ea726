/*
 * Turns scanner tokens into AST atoms and combines them with already-built nodes into larger SQL
 * syntax nodes, such as argument lists, calls, operator expressions, CASE expressions, time types
 * and array types. The token converters wrap each token's text and kind with metadata from
 * CreateAtomMetadata. Most of them return null for a null token, so an optional token can be
 * passed straight through and becomes a null child. The builder methods turn their keyword and
 * punctuation tokens into atoms and pass them, together with the child nodes, to each node's
 * constructor. List-shaped parts go through ToCommaSeq or ToSeparatorSeq, and a few methods choose
 * a node or literal kind from the token's numeric kind, throwing InvalidOperationException for a
 * kind they do not handle.
 */
using Zenletia.Common.AST;
using Zenletia.Parsers.Coco;
using Zenletia.Common.Tools.Parser;
using Miberia.AnsiSql.AST;

using System.Collections.Generic;
using System.Collections.Immutable;
using System.Linq;

namespace Miberia.AnsiSql.Parser
{
  public partial class SqlParser : BaseParser<SqlSource>, ISqlParser
  {
    /// <summary>
    /// Builds a punctuator atom from the kind and the metadata only. The token's text is not
    /// stored, unlike the operator and literal overloads, which also keep tk.val.
    /// </summary>
    protected virtual SqlPunctuator ToAtom(Token tk, Punctuator kind)
    {
      if (tk == null)
      {
        return null;
      }
      return new SqlPunctuator(kind, ref CreateAtomMetadata(tk));
    }

    /// <summary>
    /// Keeps both the raw token text and the operator kind that the caller supplies. The kind is
    /// never read from the token itself.
    /// </summary>
    protected virtual SqlOperator ToAtom(Token tk, Operator kind)
    {
      if (tk == null)
      {
        return null;
      }
      return new SqlOperator(tk.val, kind, ref CreateAtomMetadata(tk));
    }

    /// <summary>
    /// The literal kind comes from the caller and is not checked against the token; ToLiteral is
    /// the helper that derives it from the token's kind.
    /// </summary>
    protected virtual SqlLiteral ToAtom(Token tk, LiteralKind kind)
    {
      if (tk == null)
      {
        return null;
      }
      return new SqlLiteral(tk.val, kind, ref CreateAtomMetadata(tk));
    }

    /// <summary>
    /// Same shape as the literal overload, but it builds an SqlNLiteral node.
    /// </summary>
    protected virtual SqlNLiteral ToNLiteral(Token tk, LiteralKind kind)
    {
      if (tk == null)
      {
        return null;
      }
      return new SqlNLiteral(tk.val, kind, ref CreateAtomMetadata(tk));
    }

	/// <summary>
	/// Has no null check, so tk must be non-null because tk.val is read at once.
	/// </summary>
	protected SqlNlString ToNlString(Token tk)
	{
		return new SqlNlString(tk.val, ref CreateAtomMetadata(tk));
	}

    protected virtual SqlDot ToDot(Token tk)
    {
      if (tk == null) { return null; }
      return new SqlDot(tk.val, ref CreateAtomMetadata(tk));
    }

    protected virtual SqlSimpleExpression ToAtom(Token tk, SimpleExpression kind)
    {
      if (tk == null) { return null; }
      return new SqlSimpleExpression(tk.val, kind, ref CreateAtomMetadata(tk));
    }

    protected virtual SqlDirectionKeyword ToAtom(Token tk, Direction kind)
    {
      if (tk == null) { return null; }
      return new SqlDirectionKeyword(tk.val, kind, ref CreateAtomMetadata(tk));
    }

    protected virtual SqlNullDirection ToAtom(Token tk, NullDirection kind)
    {
      if (tk == null) { return null; }
      return new SqlNullDirection(tk.val, kind, ref CreateAtomMetadata(tk));
    }

    protected virtual SqlAlterActionKeyword ToAtom(Token tk, AlterActionKeyword kind)
    {
      if (tk == null) { return null; }
      return new SqlAlterActionKeyword(tk.val, kind, ref CreateAtomMetadata(tk));
    }

    /// <summary>
    /// Takes its kind from the token rather than from the caller. Kind 207 gives Final, kind 264
    /// gives Instantiable, and any other kind throws with the token's text in the message.
    /// </summary>
    protected virtual SqlFinalInstantiableKeyword ToFinalInstantiableKeyword(Token tk)
    {
      if (tk == null) { return null; }
      FinalInstantiableKeyword kind;
      switch (tk.kind)
      {
        case 207:
          kind = FinalInstantiableKeyword.Final;
          break;
        case 264:
          kind = FinalInstantiableKeyword.Instantiable;
          break;
        default:
          throw new System.InvalidOperationException("Invalid Token " + tk.val);
      }
      return new SqlFinalInstantiableKeyword(tk.val, kind, ref CreateAtomMetadata(tk));
    }

    protected virtual SqlNewOldKeyword ToAtom(Token tk, NewOldKeyword kind)
    {
      if (tk == null)
      {
        return null;
      }

      return new SqlNewOldKeyword(tk.val, kind, ref CreateAtomMetadata(tk));
    }

    protected virtual SqlRowStatementKeyword ToAtom(Token tk, RowStatementKeyword kind)
    {
      if (tk == null) { return null; }
      return new SqlRowStatementKeyword(tk.val, kind, ref CreateAtomMetadata(tk));
    }

    /// <summary>
    /// The comma atom carries only metadata and no text. The semicolon and AND converters below
    /// work the same way.
    /// </summary>
    protected virtual SqlComma ToComma(Token tk)
    {
      if (tk == null) { return null; }
      return new SqlComma(ref CreateAtomMetadata(tk));
    }

    protected virtual SqlSemiColon ToSemiColon(Token tk)
    {
      if (tk == null) { return null; }
      return new SqlSemiColon(ref CreateAtomMetadata(tk));
    }

    /// <summary>
    /// Passes the full index range of both lists to ToSeq. Nop leaves each item unchanged, and
    /// ToComma turns each separator token into a comma atom.
    /// </summary>
    protected virtual Sequence<T, SqlComma> ToCommaSeq<T>(IList<T> items, IList<Token> commas)
      where T : class, IAst
    {
      return items.ToSeq(0, Count(items), commas, 0, Count(commas), Nop<T>, ToComma);
    }

    /// <summary>
    /// Wraps the keyword atom and the precision size, and returns the node as its SqlDateTime base
    /// type.
    /// </summary>
    private SqlDateTime CreateTimestampLtz(Token timestampLtzToken, SqlDataTypeSize precision)
    {
      return new SqlTimestampLTZ(
        ToAtom(timestampLtzToken, Keyword.Timestamp_LTZ),
        precision);
    }

    private SqlDateTime CreateTimestampNtz(Token timestampNtzToken, SqlDataTypeSize precision)
    {
      return new SqlTimestampNTZ(
        ToAtom(timestampNtzToken, Keyword.Timestamp_NTZ),
        precision);
    }

    protected virtual SqlAndKeyword ToAndKeyword(Token tk)
    {
      if (tk == null) { return null; }
      return new SqlAndKeyword(ref CreateAtomMetadata(tk));
    }

    /// <summary>
    /// Generalises ToCommaSeq with a separator converter supplied by the caller. Any Func&lt;Token,
    /// T2&gt; fits, for example ToAndKeyword, whose result is an atom.
    /// </summary>
    protected virtual Sequence<T1, T2> ToSeparatorSeq<T1, T2>(
      IList<T1> items,
      IList<Token> separators,
      System.Func<Token, T2> toSeparator)
      where T1 : class, IAst
      where T2 : Atom
    {
      return items.ToSeq(0, Count(items), separators, 0, Count(separators), Nop<T1>, toSeparator);
    }

    /// <summary>
    /// Maps the token's numeric kind to a literal kind, so tk must be non-null. Kinds 203 and 576
    /// both give Boolean, and an unlisted kind throws with the token text.
    /// </summary>
    protected virtual LiteralKind ToLiteral(Token tk)
    {
      switch (tk.kind)
      {
        case 6: return LiteralKind.Integer;
        case 7: return LiteralKind.Decimal;
        case 8: return LiteralKind.String;
        case 10: return LiteralKind.Backtick;
        case 203:
        case 576:
          return LiteralKind.Boolean;
        case 9: return LiteralKind.NLiteral;
        case 364: return LiteralKind.Null;
        // Example: "@x" gives Any, while "@" (length 1) or "x" (no leading '@') gives String.
        case 3:
          if (tk.val.Length > 1 && tk.val[0] == '@') return LiteralKind.Any;
          return LiteralKind.String;
        // For this kind only the length matters. For example, "ab" gives Any and any one-character
        // value gives String.
        case 5:
          if (tk.val.Length > 1) return LiteralKind.Any;
          return LiteralKind.String;
        default:
          throw new System.InvalidOperationException("Unknown literal: " + tk.val);
      }
    }

    /// <summary>
    /// Identity mapper, passed to ToSeq so that items go into the sequence unchanged.
    /// </summary>
    protected static T Nop<T>(T x)
    {
      return x;
    }

    protected virtual SqlAsClause CreateAsClause(Token tk, SqlName name)
    {
      return new SqlAsClause(ToAtom(tk, Keyword.Aas), name);
    }

    protected virtual SqlAsNamePostArgument CreateAsNamePostArgument(Token aas, SqlName name)
    {
      return new SqlAsNamePostArgument(ToAtom(aas, Keyword.Aas), name);
    }

    protected virtual SqlFromExprPostArgument CreateFromExprPostArgument(Token from, SqlExpr expr)
    {
      return new SqlFromExprPostArgument(
        ToAtom(from, Keyword.From), expr);
    }

    protected virtual SqlForExprPostArgument CreateForExprPostArgument(Token fr, SqlExpr expr)
    {
      return new SqlForExprPostArgument(
        ToAtom(fr, Keyword.For), expr);
    }

    /// <summary>
    /// Builds a parenthesised list. The parentheses become Lpar and Rpar atoms, and the arguments
    /// are interleaved with their comma atoms.
    /// </summary>
    protected virtual SqlArgumentList CreateArgumentList(Token lp, IList<SqlArgumentBase> arg, IList<Token> commas, Token rp)
    {
      return new SqlArgumentList(
        ToAtom(lp, Punctuator.Lpar),
        ToCommaSeq(arg, commas),
        ToAtom(rp, Punctuator.Rpar));
    }

    /// <summary>
    /// Treats the single token as a name expression and wraps it as an argument with no colon. It
    /// then builds a one-item list, passing null for the commas.
    /// </summary>
    protected virtual SqlArgumentList CreateArgumentListForAmbiguousCastOrFunction(Token lp, Token argument, Token rp)
    {
      var singleNameExpr = CreateSingleNameExpr(argument);
      var arg = CreateArgument(null, singleNameExpr);
      var aux = new List<SqlArgumentBase> { arg };
      return new SqlArgumentList(
        ToAtom(lp, Punctuator.Lpar),
        ToCommaSeq(aux, null),
        ToAtom(rp, Punctuator.Rpar));
    }

    /// <summary>
    /// Builds the same one-argument shape as the method above, but passes an empty comma list
    /// instead of null.
    /// </summary>
    protected virtual SqlArgumentList CreateTimesArgumentsList(Token lp, SqlExpr times, Token rp)
    {
      var arg = CreateArgument(null, times);
      var aux = new List<SqlArgumentBase> { arg };
      var emptyCommas = new List<Token>();

      return new SqlArgumentList(
        ToAtom(lp, Punctuator.Lpar),
        ToCommaSeq(aux, emptyCommas),
        ToAtom(rp, Punctuator.Rpar));
    }

    protected virtual SqlCall CreateCallStatement(Token call, SqlRoutineInvocation ri)
    {
      return new SqlCall(
        ToAtom(call, Keyword.Call),
        ri);
    }

    protected virtual SqlRoutineInvocation CreateRoutineInvocation(SqlName rn, SqlArgumentList al)
    {
      return new SqlRoutineInvocation(rn, al);
    }

    /// <summary>
    /// Picks the node class from the operator token's kind. For example, kind 673 yields SqlPlus
    /// with an Operator.Plus atom, and kind 20000 yields SqlLShift with Operator.DoubleLT. Any
    /// unlisted kind throws InvalidOperationException with no message.
    /// </summary>
    protected virtual SqlExpr CreateAdditiveExpr(SqlExpr left, Token oper, SqlExpr right)
    {
      switch (oper.kind)
      {
        case 673:
          return new SqlPlus(left, ToAtom(oper, Operator.Plus), right);
        case 665:
          return new SqlMinus(left, ToAtom(oper, Operator.Minus), right);
        case 637:
          return new SqlConcatenation(left, ToAtom(oper, Operator.Concatenation), right);
        case 20000:
          return new SqlLShift(left, ToAtom(oper, Operator.DoubleLT), right);
        case 20001:
          return new SqlRShift(left, ToAtom(oper, Operator.DoubleGT), right);
        case 660:
          return new SqlLogicalAnd(left, ToAtom(oper, Operator.LogicalAnd), right);
        case 661:
          return new SqlLogicalOr(left, ToAtom(oper, Operator.LogicalOr), right);
        default:
          throw new System.InvalidOperationException();
      }
    }

    /// <summary>
    /// Always builds SqlAnd, whatever the token's kind, unlike CreateAdditiveExpr.
    /// </summary>
    protected virtual SqlAnd CreateAndExpr(SqlExpr left, Token oper, SqlExpr right)
    {
      return new SqlAnd(left, ToAtom(oper, Operator.And), right);
    }

    protected virtual SqlExpr CreateUnnestFunction(Token un, SqlArgumentList arglst, SqlWithOrdinality wo)
    {
      return new SqlUnnestFunction(
        ToAtom(un, Keyword.Unnest),
        arglst,
        wo);
    }

    protected virtual SqlWithOrdinality CreateWithOrdinality(Token wt, Token ord)
    {
      return new SqlWithOrdinality(
        ToAtom(wt, Keyword.With),
        ToAtom(ord, Keyword.Ordinality));
    }

    /// <summary>
    /// A null colon token gives a null colon atom, which is how the single-argument builders above
    /// call it.
    /// </summary>
    protected virtual SqlArgument CreateArgument(Token colon, SqlExpr expr)
    {
      return new SqlArgument(ToAtom(colon, Punctuator.Colon), expr);
    }

    /// <summary>
    /// Returns arg unwrapped only when both lists are null. If either list is given, both are
    /// turned into sequences inside an SqlCompositeArgument.
    /// </summary>
    protected virtual SqlArgumentBase CreateArgument(
      IList<ISqlPreArgument> preArgs,
      SqlArgumentBase arg,
      IList<ISqlPostArgument> postArgs)
    {
      if (preArgs == null && postArgs == null)
      {
        return arg;
      }
      return new SqlCompositeArgument(
        preArgs.ToSeq(),
        arg,
        postArgs.ToSeq());
    }

    /// <summary>
    /// Post-function parts are stored as a sequence next to the function name and its argument
    /// list.
    /// </summary>
    protected virtual SqlCompositeFunction CreateCompositeFunction(
      SqlExpr name,
      SqlArgumentList args,
      IList<ISqlPostFunction> postFunctions)
    {
      return new SqlCompositeFunction(
        name,
        args,
        postFunctions.ToSeq());
    }

    protected virtual SqlUsingExpression CreateUsingExpression(Token us, SqlExpr expr)
    {
      return new SqlUsingExpression(ToAtom(us, Keyword.Using), expr);
    }

    protected virtual SqlOverExpression CreateOverExpression(Token ovr, SqlExpr expression)
    {
      return new SqlOverExpression(ToAtom(ovr, Keyword.Over), expression);
    }

    protected virtual SqlArrayAccess CreateArrayAccess(SqlExpr expr, SqlDimsExpr d)
    {
      return new SqlArrayAccess(expr, d);
    }

    /// <summary>
    /// The Choice holds one of the two alternatives. ipa wins whenever it is non-null, and
    /// otherwise afr is used, even if afr is null too.
    /// </summary>
    protected virtual SqlQualifiedAsterisk CreateQualifiedAsterisk(SqlIdentifierPeriodAsterisk ipa, SqlAllFieldsReference afr)
    {
      return new SqlQualifiedAsterisk(
        ipa != null
        ? ipa
        : (Choice<SqlIdentifierPeriodAsterisk, SqlAllFieldsReference>)afr);
    }

    /// <summary>
    /// The dot token becomes an Operator.Dot atom and the pointer token becomes a
    /// Punctuator.Pointer atom. Both sit between the expression and the optional column name list.
    /// </summary>
    protected virtual SqlAllFieldsReference CreateAllFieldsReference(SqlExpr vep, Token tkdot, Token tkpointer, SqlAsAllFieldColumnNameList cnl)
    {
      return new SqlAllFieldsReference(
        vep,
        ToAtom(tkdot, Operator.Dot),
        ToAtom(tkpointer, Punctuator.Pointer),
        cnl);
    }

    protected virtual SqlAsAllFieldColumnNameList CreateAsAllFieldColumnNameList(Token tkas, SqlColumnNameList cnl)
    {
      return new SqlAsAllFieldColumnNameList(ToAtom(tkas, Keyword.Aas), cnl);
    }

    protected virtual SqlIdentifierPeriodAsterisk CreateIdentifierPeriodAsterisk(SqlAsteriskedIdentifierChain aic, Token tkdot, Token tkp)
    {
      return new SqlIdentifierPeriodAsterisk(
        aic,
        ToAtom(tkdot, Operator.Dot),
        ToAtom(tkp, Punctuator.Pointer));
    }

    /// <summary>
    /// Holds the first identifier plus a sequence of period-prefixed identifiers, which the
    /// overload at the next builder but one produces.
    /// </summary>
    protected virtual SqlAsteriskedIdentifierChain CreateAsteriskedIdentifierChain(SqlAsteriskedIdentifier ai, IList<SqlPeriodAsteriskedIdentifier> pai)
    {
      return new SqlAsteriskedIdentifierChain(ai, pai.ToSeq());
    }

    protected virtual SqlAsteriskedIdentifier CreateAsteriskedIdentifier(Token id)
    {
      return new SqlAsteriskedIdentifier(ToAtom(id));
    }

    /// <summary>
    /// This overload takes a dot token and an identifier that is already built. It yields the
    /// period-prefixed element type that the chain's list expects.
    /// </summary>
    protected virtual SqlPeriodAsteriskedIdentifier CreateAsteriskedIdentifier(Token tkdot, SqlAsteriskedIdentifier id)
    {
      return new SqlPeriodAsteriskedIdentifier(ToAtom(tkdot, Operator.Dot), id);
    }

    protected virtual SqlCaseElse CreateCaseElse(Token tk, SqlExpr expr)
    {
      return new SqlCaseElse(ToAtom(tk, Keyword.Else), expr);
    }

    /// <summary>
    /// Turns the WHEN options into a sequence, bracketed by CASE and End_ keyword atoms. The
    /// operand expr is stored as given.
    /// </summary>
    protected virtual SqlCaseExpr CreateCaseExpr(Token tkCase, SqlExpr expr, IList<SqlCaseOption> options, Token tkEnd)
    {
      return new SqlCaseExpr(
        ToAtom(tkCase, Keyword.Case),
        expr,
        options.ToSeq(),
        ToAtom(tkEnd, Keyword.End_));
    }

    /// <summary>
    /// Keeps the condition and the result expression in source order, each after its keyword atom.
    /// </summary>
    protected virtual SqlCaseWhen CreateCaseWhen(Token tkWhen, SqlExpr condition, Token tkThen, SqlExpr expr)
    {
      return new SqlCaseWhen(ToAtom(tkWhen, Keyword.When), condition, ToAtom(tkThen, Keyword.Then), expr);
    }

    protected virtual SqlTime CreateTime(Token tm, SqlDataTypeSize ip, SqlWithWithoutTimeZone wtz)
    {
      return new SqlTime(ToAtom(tm, Keyword.Time), ip, wtz);
    }

    /// <summary>
    /// Leaves the choice of keyword for the token to ToWithOrWithoutKeyword and pairs that result
    /// with the time zone option.
    /// </summary>
    protected virtual SqlWithWithoutTimeZone CreateWithWithoutTimeZone(Token wtOrwto, SqlTimeZoneOption timeZone)
    {
      return new SqlWithWithoutTimeZone(ToWithOrWithoutKeyword(wtOrwto), timeZone);
    }

    protected virtual SqlTimeZone CreateTimeZone(Token tm, Token zn)
    {
      return new SqlTimeZone(ToAtom(tm, Keyword.Time), ToAtom(zn, Keyword.Zone));
    }

    protected virtual SqlDateTimeDataType CreateDatetime(Token datetime)
    {
      return new SqlDateTimeDataType(ToAtom(datetime, Keyword.Datetime));
    }

    /// <summary>
    /// The Ltype and Rtype punctuator atoms enclose the element type, after the Array keyword atom.
    /// </summary>
    protected virtual SqlArrayType CreateArrayType(Token tkarray, Token ltype, SqlDataType type, Token rtype)
    {
      return new SqlArrayType(
          ToAtom(tkarray, Keyword.Array),
          ToAtom(ltype, Punctuator.Ltype),
          type,
          ToAtom(rtype, Punctuator.Rtype));
    }

  }
}
