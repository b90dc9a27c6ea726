/*
 * Turns the tokens and child nodes that the SQL grammar has already recognized into syntax tree
 * nodes for table and referential constraints, period predicates, datetime and TRIM pieces,
 * pattern-matching predicates and multiset operators. Each factory wraps raw tokens as atoms
 * tagged with the keyword, operator or punctuator they are meant to be, then passes them in source
 * order to a node constructor. The methods are virtual, so a derived parser can override any one
 * of them to build different nodes. The converters near the end switch on the token kind to pick
 * an enum value or node subclass, and they throw or return null for kinds they do not recognize.
 */
using System;
using System.Collections.Generic;

using Zenletia.Common.AST;
using Zenletia.Parsers.Coco;
using Miberia.AnsiSql.AST;

namespace Miberia.AnsiSql.Parser
{
	partial class SqlParser
	{
		/// <summary>
		/// The characteristics list is turned into the tree's sequence type with ToSeq before it is
		/// stored, so the node does not hold the caller's list.
		/// </summary>
		protected virtual SqlTableConstraintDefinition CreateTableConstraintDefinition(SqlConstraintNameDefinition constraintNameDefinition, SqlTableConstraint tableConstraint, IList<ISqlConstraintCharacteristics> constraintCharacteristics)
		{
			return new SqlTableConstraintDefinition(constraintNameDefinition, tableConstraint, constraintCharacteristics.ToSeq());
		}

		/// <summary>
		/// The arguments follow the source order of the referenced table name, "(", the column
		/// list, an optional comma with a PERIOD specification, and ")". The comma sits between the
		/// columns and the period, so both belong to the same optional tail.
		/// </summary>
		protected virtual SqlReferencedTableAndColumns CreateReferencedTableAndColumns(SqlName tn, Token lpar, SqlNameList referencedColumnList, Token comma, SqlReferencePeriodSpecification referencedPeriodSpecification, Token rpar)
		{
			return new SqlReferencedTableAndColumns(tn, this.ToAtom(lpar, Punctuator.Lpar), referencedColumnList, this.ToAtom(comma, Punctuator.Comma), referencedPeriodSpecification, this.ToAtom(rpar, Punctuator.Rpar));
		}

		protected virtual SqlReferencePeriodSpecification CreateReferencePeriodSpecification(Token pr, SqlName id)
		{
			return new SqlReferencePeriodSpecification(this.ToAtom(pr, Keyword.Period), id);
		}

		/// <summary>
		/// Used for REFERENCES written as a column option. The referential options, such as match
		/// type and ON UPDATE/ON DELETE rules, are converted to a sequence in the order they were
		/// parsed.
		/// </summary>
		protected virtual SqlReferencesSpecification CreateReferencesSpecification(Token rf, SqlReferencedTableAndColumns rtac, IList<ISqlColumnDefinitionOption> options)
		{
			return new SqlReferencesSpecification(this.ToAtom(rf, Keyword.References), rtac, options.ToSeq());
		}

		/// <summary>
		/// Same shape as CreateReferencesSpecification, with FOREIGN and KEY atoms and the local
		/// column list placed in front of the REFERENCES keyword.
		/// </summary>
		protected virtual SqlForeignKeyReferencesSpecification CreateForeignKeyReferencesSpecification(Token foreign, Token key, SqlColumnNameList columnReference, Token rf, SqlReferencedTableAndColumns rtac, IList<ISqlColumnDefinitionOption> options)
		{
			return new SqlForeignKeyReferencesSpecification(this.ToAtom(foreign, Keyword.Foreign), this.ToAtom(key, Keyword.Key), columnReference, this.ToAtom(rf, Keyword.References), rtac, options.ToSeq());
		}

		/// <summary>
		/// The MATCH keyword is kept as an atom, while the second token is turned into a match
		/// option by ToMatchOption.
		/// </summary>
		protected virtual SqlMatchMatchType CreateMatchMatchType(Token tkm, Token tk)
		{
			return new SqlMatchMatchType(this.ToAtom(tkm, Keyword.Match), ToMatchOption(tk));
		}

		/// <summary>
		/// This overload combines two already built rules into one triggered action and keeps them
		/// in the order received, so whichever of ON UPDATE or ON DELETE came first stays first.
		/// </summary>
		protected virtual SqlReferentialTriggeredAction CreateUpdateDeleteRule(SqlUpdateDeleteRule udr, SqlUpdateDeleteRule udr2)
		{
			return new SqlReferentialTriggeredAction(udr, udr2);
		}

		/// <summary>
		/// Builds a single ON UPDATE or ON DELETE rule. The middle token is mapped by
		/// ToUpdateDeleteKeyword rather than tagged with a fixed keyword, because either word can
		/// appear there.
		/// </summary>
		protected virtual SqlUpdateDeleteRule CreateUpdateDeleteRule(Token tkon, Token tkud, SqlReferentialAction ra)
		{
			return new SqlUpdateDeleteRule(this.ToAtom(tkon, Keyword.On), this.ToUpdateDeleteKeyword(tkud), ra);
		}

		protected virtual SqlReferentialActionCascade CreateReferentialActionCascade(Token tkca)
		{
			return new SqlReferentialActionCascade(this.ToAtom(tkca, Keyword.Cascade));
		}

		protected virtual SqlReferentialActionRestrict CreateReferentialActionRestrict(Token tkr)
		{
			return new SqlReferentialActionRestrict(this.ToAtom(tkr, Keyword.Restrict));
		}

		/// <summary>
		/// SET NULL and SET DEFAULT each keep both words as separate atoms, so the SET token's own
		/// position is kept in the tree.
		/// </summary>
		protected virtual SqlReferentialActionSetNull CreateReferentialActionSetNull(Token tks, Token tkn)
		{
			return new SqlReferentialActionSetNull(this.ToAtom(tks, Keyword.Set), this.ToAtom(tkn, Keyword.Null));
		}

		protected virtual SqlReferentialActionSetDefault CreateReferentialActionSetDefault(Token tks, Token tkd)
		{
			return new SqlReferentialActionSetDefault(this.ToAtom(tks, Keyword.Set), this.ToAtom(tkd, Keyword.Default));
		}

		/// <summary>
		/// The table-level FOREIGN KEY (columns [, PERIOD p]) constraint. Its atoms follow source
		/// order, and the REFERENCES part is passed in already built.
		/// </summary>
		protected virtual SqlReferentialConstraintDefinition CreateReferentialConstraintDefinition(Token fr, Token ky, Token lpar, SqlNameList rcl, Token comma, SqlReferencePeriodSpecification rps, Token rpar, SqlReferencesSpecification rs)
		{
			return new SqlReferentialConstraintDefinition(this.ToAtom(fr, Keyword.Foreign), this.ToAtom(ky, Keyword.Key), this.ToAtom(lpar, Punctuator.Lpar), rcl, this.ToAtom(comma, Punctuator.Comma), rps, this.ToAtom(rpar, Punctuator.Rpar), rs);
		}

		/// <summary>
		/// The NOT token goes through CreateNotKeyword, so DEFERRABLE and NOT DEFERRABLE share one
		/// node type.
		/// </summary>
		protected virtual SqlDeferrable CreateDeferrable(Token not, Token deferrable)
		{
			return new SqlDeferrable(this.CreateNotKeyword(not), this.ToAtom(deferrable, Keyword.Deferrable));
		}

		protected virtual SqlEnforcedKeyword CreateEnforcedKeyword(Token not, Token enforced)
		{
			return new SqlEnforcedKeyword(this.CreateNotKeyword(not), this.ToAtom(enforced, Keyword.Enforced));
		}

		/// <summary>
		/// Each binary period predicate stores the left operand, the operator atom and the right
		/// operand. The later IMMEDIATELY forms add one more atom ahead of the operator.
		/// </summary>
		protected virtual SqlExpr CreateOverlapsExpression(SqlExpr lpred, Token ov, SqlExpr rpred)
		{
			return new SqlOverlapsExpression(lpred, this.ToAtom(ov, Operator.Overlaps), rpred);
		}

		protected virtual SqlExpr CreatePeriodEqualsExpression(SqlExpr lpred, Token ov, SqlExpr rpred)
		{
			return new SqlPeriodEqualsExpression(lpred, this.ToAtom(ov, Operator.Equals), rpred);
		}

		/// <summary>
		/// The IS [NOT] &lt;normal form&gt; NORMALIZED predicate. The normal-form token is mapped
		/// by ToNormalForm because it can be one of several words.
		/// </summary>
		protected virtual SqlExpr CreateNormalizedExpression(SqlExpr left, Token isToken, Token not, Token normalForm, Token normalized)
		{
			return new SqlNormalizedExpression(left, this.ToAtom(isToken, Keyword.Is), this.CreateNotKeyword(not), this.ToNormalForm(normalForm), this.ToAtom(normalized, Keyword.Normalized));
		}

		/// <summary>
		/// The IS [NOT] DISTINCT FROM predicate. DISTINCT is tagged as an operator here, while IS
		/// and FROM are tagged as keywords.
		/// </summary>
		protected virtual SqlExpr CreateDistinctExpression(SqlExpr left, Token isToken, Token not, Token distinct, Token from, SqlExpr r)
		{
			return new SqlDistinctExpression(left, this.ToAtom(isToken, Keyword.Is), this.CreateNotKeyword(not), this.ToAtom(distinct, Operator.Distinct), this.ToAtom(from, Keyword.From), r);
		}

		/// <summary>
		/// MATCH [UNIQUE] &lt;option&gt;. The option word comes from ToMatchOption, the same helper
		/// that CreateMatchMatchType uses.
		/// </summary>
		protected virtual SqlExpr CreateMatchExpression(SqlExpr l, Token mt, Token uq, Token mo, SqlExpr r)
		{
			return new SqlMatchExpression(l, this.ToAtom(mt, Operator.Match), this.ToAtom(uq, Keyword.Unique), this.ToMatchOption(mo), r);
		}

		protected virtual SqlExpr CreatePeriodContainsExpression(SqlExpr lpred, Token ov, SqlExpr rpred)
		{
			return new SqlPeriodContainsExpression(lpred, this.ToAtom(ov, Operator.Contains), rpred);
		}

		protected virtual SqlExpr CreatePeriodPrecedes(SqlExpr lpred, Token ov, SqlExpr rpred)
		{
			return new SqlPeriodPrecedesExpression(lpred, this.ToAtom(ov, Operator.Precedes), rpred);
		}

		protected virtual SqlExpr CreatePeriodSucceeds(SqlExpr lpred, Token ov, SqlExpr rpred)
		{
			return new SqlPeriodSucceedsExpression(lpred, this.ToAtom(ov, Operator.Succeeds), rpred);
		}

		/// <summary>
		/// IMMEDIATELY PRECEDES reuses the Precedes operator and records IMMEDIATELY as a separate
		/// keyword atom. Its node type is still its own class.
		/// </summary>
		protected virtual SqlExpr CreatePeriodImPrecedes(SqlExpr lpred, Token im, Token ov, SqlExpr rpred)
		{
			return new SqlPeriodImPrecedesExpression(lpred, this.ToAtom(im, Keyword.Immediately), this.ToAtom(ov, Operator.Precedes), rpred);
		}

		protected virtual SqlExpr CreatePeriodImSucceeds(SqlExpr lpred, Token im, Token ov, SqlExpr rpred)
		{
			return new SqlPeriodImSucceedsExpression(lpred, this.ToAtom(im, Keyword.Immediately), this.ToAtom(ov, Operator.Succeeds), rpred);
		}

		/// <summary>
		/// A datetime primary paired with an AT TIME ZONE suffix that is built separately.
		/// </summary>
		protected virtual SqlDateTimeFactor CreateDateTimeFactor(SqlExpr dp, SqlAtTimeZone tz)
		{
			return new SqlDateTimeFactor(dp, tz);
		}

		protected virtual SqlAtTimeZone CreateAtTimeZone(Token at, SqlTimeZoneSpecifier tzs)
		{
			return new SqlAtTimeZone(this.ToAtom(at, Keyword.At), tzs);
		}

		/// <summary>
		/// The two time-zone specifier forms are LOCAL, which holds only a keyword atom, and an
		/// interval form, which holds a time zone node and an interval expression.
		/// </summary>
		protected virtual SqlTimeZoneSpecifier CreateLocalTimeZoneSpecifier(Token lcl)
		{
			return new SqlLocalTimeZoneSpecifier(this.ToAtom(lcl, Keyword.Local));
		}

		protected virtual SqlTimeZoneSpecifier CreateIntervalTimeZoneSpecifier(SqlTimeZone timeZone, SqlExpr interval)
		{
			return new SqlIntervalTimeZoneSpecifier(timeZone, interval);
		}

		/// <summary>
		/// The TRIM ( operands ) call. The operands are built before this wrapper by
		/// CreateTrimOperands and CreateTrimOperandsSpec.
		/// </summary>
		protected virtual SqlTrimFunction CreateTrimFunction(Token tri, Token lp, SqlTrimOperands to, Token rp)
		{
			return new SqlTrimFunction(this.ToAtom(tri, Keyword.Trim), this.ToAtom(lp, Punctuator.Lpar), to, this.ToAtom(rp, Punctuator.Rpar));
		}

		protected virtual SqlTrimOperands CreateTrimOperands(SqlTrimOperandsSpec trimOperandsSpec, SqlExpr expr)
		{
			return new SqlTrimOperands(trimOperandsSpec, expr);
		}

		/// <summary>
		/// Holds the LEADING, TRAILING or BOTH specification, the trim character expression and
		/// FROM, which together come before the string being trimmed.
		/// </summary>
		protected virtual SqlTrimOperandsSpec CreateTrimOperandsSpec(SqlTrimSpecification trimSpecification, SqlExpr expr, Token from)
		{
			return new SqlTrimOperandsSpec(trimSpecification, expr, this.ToAtom(from, Keyword.From));
		}

		/// <summary>
		/// The subclass is chosen by token kind: 290 gives LEADING, 561 gives TRAILING, and any
		/// other kind falls through to BOTH. For example, a token of kind 561 gives a
		/// SqlTrailingTrimSpecification. The token must not be null, because its kind is read.
		/// </summary>
		protected virtual SqlTrimSpecification CreateTrimSpecification(Token token)
		{
			if (token.kind == 290)
				return new SqlLeadingTrimSpecification(this.ToAtom(token, Keyword.Leading));
			else if (token.kind == 561)
				return new SqlTrailingTrimSpecification(this.ToAtom(token, Keyword.Trailing));
			return new SqlBothTrimSpecification(this.ToAtom(token, Keyword.Both));
		}

		/// <summary>
		/// These three General* methods only pass their arguments on to the existing AND, additive
		/// and multiplicative builders, so overriding those builders changes these results too.
		/// </summary>
		protected virtual SqlExpr CreateGeneralAndExpression(SqlExpr exp1, Token op, SqlExpr exp2)
		{
			return CreateAndExpr(exp1, op, exp2);
		}

		protected virtual SqlExpr CreateGeneralAdditiveExpression(SqlExpr exp1, Token op, SqlExpr exp2)
		{
			return CreateAdditiveExpr(exp1, op, exp2);
		}

		protected virtual SqlExpr CreateGeneralMultiplicativeExpression(SqlExpr exp1, Token op, SqlExpr exp2)
		{
			return CreateMultiplicativeExpr(exp1, op, exp2);
		}

		protected virtual SqlDataTypeAttribute CreateDataTypeAttribute(SqlDataType Type)
		{
			return new SqlDataTypeAttribute(Type);
		}

		/// <summary>
		/// [NOT] SIMILAR TO with an optional escape specifier that was already built.
		/// </summary>
		protected virtual SqlExpr CreateSimilarExpression(SqlExpr left, Token not, Token similar, Token to, SqlExpr right, SqlEscapeSpecifier escapeSpecifier)
		{
			return new SqlSimilarExpression(left, this.CreateNotKeyword(not), this.ToAtom(similar, Operator.Similar), this.ToAtom(to, Keyword.To), right, escapeSpecifier);
		}

		/// <summary>
		/// The FLAG keyword with the expression that gives the regex flags. It is used as the last
		/// argument of LIKE_REGEX.
		/// </summary>
		protected virtual SqlRegexFlag CreateRegexFlag(Token tkflag, SqlExpr rgv)
		{
			return new SqlRegexFlag(this.ToAtom(tkflag, Keyword.Flag), rgv);
		}

		/// <summary>
		/// [NOT] LIKE_REGEX pattern [FLAG ...], with the operator atom tagged Like_Regex.
		/// </summary>
		protected virtual SqlExpr CreateLikeRegexExpression(SqlExpr left, Token not, Token likeRegex, SqlExpr right, SqlRegexFlag regexFlag)
		{
			return new SqlLikeRegexExpression(left, this.CreateNotKeyword(not), this.ToAtom(likeRegex, Operator.Like_Regex), right, regexFlag);
		}

		/// <summary>
		/// [NOT] RLIKE, built the same way as LIKE_REGEX but without a flag.
		/// </summary>
		protected virtual SqlExpr CreateRlike(SqlExpr left, Token not, Token Rlike, SqlExpr right)
		{
			return new SqlRlike(left, this.CreateNotKeyword(not), this.ToAtom(Rlike, Operator.Rlike), right);
		}

		#region Conversor Interface

		/// <summary>
		/// A null token returns null, so callers can pass an optional ALL or DISTINCT quantifier
		/// straight through. Kind 629 maps to All and kind 172 maps to Distinct. Any other kind
		/// throws InvalidOperationException with the token text.
		/// </summary>
		protected SqlAllOrDistinctAlias ToAllOrDistinct(Token tk)
		{
			if (tk == null)
			{
				return null;
			}

			AllOrDistinct extractedOption;
			switch (tk.kind)
			{
				case 629: // ALL
					extractedOption = AllOrDistinct.All;
					break;
				case 172: // DISTINCT
					extractedOption = AllOrDistinct.Distinct;
					break;
				default:
					throw new InvalidOperationException("Unknown AllOrDistinct alias: " + tk.val);
			}

			// The local starts as default and is filled by CreateAtomMetadata, and the reference
			// it returns goes straight into the constructor. The raw token text is stored as well,
			// so the node keeps its source spelling.
			AtomMetadata atomMetadata = default;
			return new SqlAllOrDistinctAlias(tk.val, extractedOption, ref CreateAtomMetadata(tk, ref atomMetadata));
		}

		/// <summary>
		/// Follows the same pattern as ToAllOrDistinct: a null token returns null, seven token
		/// kinds map to diagnostics keyword values, and any other kind throws
		/// InvalidOperationException.
		/// </summary>
		protected SqlDiagnosticsExceptionKeyword CreateTdDiagnosticsExceptionKeyword(Token token)
		{
			if (token == null)
			{
				return null;
			}

			DiagnosticsExceptionKeywords extractedOption;
			switch (token.kind)
			{
				case 83:
					extractedOption = DiagnosticsExceptionKeywords.CLASS_ORIGIN;
					break;
				case 89:
					extractedOption = DiagnosticsExceptionKeywords.CONDITION_IDENTIFIER;
					break;
				case 106:
					extractedOption = DiagnosticsExceptionKeywords.CONDITION_NUMBER;
					break;
				case 318:
					extractedOption = DiagnosticsExceptionKeywords.MESSAGE_LENGTH;
					break;
				case 320:
					extractedOption = DiagnosticsExceptionKeywords.MESSAGE_TEXT;
					break;
				case 463:
					extractedOption = DiagnosticsExceptionKeywords.RETURNED_SQLSTATE;
					break;
				case 533:
					extractedOption = DiagnosticsExceptionKeywords.SUBCLASS_ORIGIN;
					break;
				default:
					throw new InvalidOperationException("Unknown AllOrDistinct alias: " + token.val);
			}

			AtomMetadata atomMetadata = default;
			return new SqlDiagnosticsExceptionKeyword(token.val, extractedOption, ref CreateAtomMetadata(token, ref atomMetadata));
		}

		/// <summary>
		/// The node class is chosen by the kind of the middle token: 686 builds a MULTISET UNION
		/// and 649 builds a MULTISET EXCEPT. Any other kind returns null and builds no node. The
		/// ALL or DISTINCT token is optional and may be null.
		/// </summary>
		protected virtual SqlExpr CreateMultisetUnionOrExcept(SqlExpr l, Token ms2, Token ue, Token ad, SqlExpr r)
		{
			switch (ue.kind)
			{
				case 686:
					return new SqlMultisetUnion(l, this.ToAtom(ms2, Operator.Multiset), this.ToAtom(ue, Keyword.Union), this.ToAllOrDistinct(ad), r);
				case 649:
					return new SqlMultisetExcept(l, this.ToAtom(ms2, Operator.Multiset), this.ToAtom(ue, Keyword.Except), this.ToAllOrDistinct(ad), r);
			}
			return null;
		}

		/// <summary>
		/// INTERSECT gets its own factory and needs no switch, because only one keyword can appear
		/// there.
		/// </summary>
		protected virtual SqlExpr CreateMultisetIntersect(SqlExpr l, Token mst, Token itsc, Token ad, SqlExpr r)
		{
			return new SqlMultisetIntersect(l, this.ToAtom(mst, Operator.Multiset), this.ToAtom(itsc, Keyword.Intersect), this.ToAllOrDistinct(ad), r);
		}

		/// <summary>
		/// [NOT] MEMBER OF, with MEMBER tagged as an operator and OF as a keyword.
		/// </summary>
		protected virtual SqlExpr CreateMemberExpression(SqlExpr left, Token not, Token member, Token of, SqlExpr right)
		{
			return new SqlMemberExpression(left, this.CreateNotKeyword(not), this.ToAtom(member, Operator.Member), this.ToAtom(of, Keyword.Of), right);
		}

		/// <summary>
		/// [NOT] SUBMULTISET OF, built with the same layout as MEMBER OF.
		/// </summary>
		protected virtual SqlExpr CreateSubmultisetExpression(SqlExpr left, Token not, Token submultiset, Token of, SqlExpr right)
		{
			return new SqlSubmultisetExpression(left, this.CreateNotKeyword(not), this.ToAtom(submultiset, Operator.Submultiset), this.ToAtom(of, Keyword.Of), right);
		}

		/// <summary>
		/// IS [NOT] A SET, with each word kept as its own atom.
		/// </summary>
		protected virtual SqlExpr CreateSetExpression(SqlExpr left, Token isToken, Token not, Token aToken, Token set)
		{
			return new SqlSetExpression(left, this.ToAtom(isToken, Keyword.Is), this.CreateNotKeyword(not), this.ToAtom(aToken, Keyword.A), this.ToAtom(set, Keyword.Set));
		}
		#endregion
	}
}
