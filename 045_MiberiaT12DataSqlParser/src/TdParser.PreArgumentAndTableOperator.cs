/*
 * Parses Teradata-specific SQL fragments (pre-arguments, IN predicates and table operators) over a
 * token fragment, overriding or extending the ANSI `SqlParser` rules. Each rule works through a
 * `CursorForFragment<Token>` obtained with `MλAlloc` and tries alternatives in order. For each
 * sub-rule it calls `Save`, then `Rollback` on failure or `Sync`/`Commit` on success. Bits in the
 * local `D1` record which optional branch has already been tried, so a jump back to a backtrack
 * label takes the next branch instead of looping. On overall failure `Reset(M1)` returns the
 * cursor to its start, and the rule either defers to the base parser or returns the type default.
 */
using Zenletia.Common.AST;
using Zenletia.Common.Tools.Parser;
using Zenletia.Matchine.Runtime;
using Zenletia.Matchine.Runtime.Collections;
using Zenletia.Matchine.Runtime.Matcher;
using Zenletia.Parsers.Coco;
using Miberia.AnsiSql.AST;
using Miberia.AnsiSql.Parser;
using Miberia.T12Data.Sql.Ast;
using System.Collections.Generic;
using MatcherOps = Zenletia.Matchine.Runtime.FailTest.AnyTypeButStructMatch.MatcherOps;

namespace Miberia.T12Data.Sql.Parser
{
	public partial class TdParser : SqlParser
	{
		/// <summary>
		/// Returns the first alternative that matches, in this order: `NAME` with an optional
		/// `Name`, XML namespaces declaration, XML attributes, `ON`, map option, then a
		/// DOCUMENT/CONTENT/SEQUENCE keyword. When none matches it falls back to
		/// `base.PreArgument`. Because the first success wins, moving an alternative changes which
		/// node ambiguous input produces.
		/// </summary>
		protected override ISqlPreArgument PreArgument(in Fragment<Token> s)
		{
			CursorForFragment <Token> c;
			c = default(CursorForFragment <Token>);
			uint D1 = 0u;
			int M1 = 0;
			Token MNAME = null, MON = null;
			SqlName NAME = default(SqlName), NAME_2 = default(SqlName), NAME_2_result_check = NAME_2;
			// `M1` keeps the cursor's root index so each later alternative can `Reset` to the same
			// starting point before trying its own match.
			if (!s.MλAlloc(ref c)) goto L0;
			M1 = c.c.RootIndex;
			if (!c.c.MoveNext()) goto L1;
			if (c.c.Value != null? c.c.Value.MλMatch(Miberia.AnsiSql.Parser.Tokens._NAME, this, default(RObjectType)): false)
			{
			this.MλMatched(c.c.Value);
			MNAME = c.c.Value;
			c.c.Save();
			// Clears bit 0, which marks whether the "`NAME` without a following `Name`" branch has
			// been taken.
			D1 &= 4294967294u;
			NAME_2_result_check = NAME_2;
			c.c.Save();
			NAME = this.Name(c.c.CreateFragment());
			// If `Name` fails, control falls through to `L0`. There bit 0 is still clear, so the
			// cursor is restored and `NAME_2` keeps its default, which makes the trailing `Name`
			// optional.
			if (MatcherOps.MλIsFail(NAME))
			{
			c.c.Rollback();
			}
			else
			{
			c.c.Sync();
			c.c.Commit();
			NAME_2 = NAME;
			goto L2;
			}
			}
			else
			{
			this.MλFailed(c.c.Value);
			goto L1;
			}
			L0: ;
			// The bit guard lets this fallback run once. A second arrival rolls back and moves on
			// to the next alternative.
			if ((D1 & 1u) == 0u)
			{
			D1 |= 1u;
			c.c.Restore();
			NAME_2 = NAME_2_result_check;
			goto L2;
			}
			else
			{
			c.c.Rollback();
			}
			goto L1;
			L2: ;
			c.c.SyncParent();
			// Reached both when `Name` parsed and when it was skipped; in the skipped case
			// `NAME_2` holds its default value.
			return CreateNamePreArgument(MNAME, NAME_2);
			L1: ;
			// Each following block repeats one shape: reset to `M1`, allocate, try one sub-rule
			// and return its node on success, otherwise reset and drop through to the next block.
			c.c.Reset(M1);
			SqlXmlNamespacesDeclaration XmlNamespacesDeclaration = default(SqlXmlNamespacesDeclaration), XmlNamespacesDeclaration_2 = default(SqlXmlNamespacesDeclaration);
			if (!s.MλAlloc(ref c)) goto L3;
			M1 = c.c.RootIndex;
			c.c.Save();
			XmlNamespacesDeclaration = this.XmlNamespacesDeclaration(c.c.CreateFragment());
			if (MatcherOps.MλIsFail(XmlNamespacesDeclaration))
			{
			c.c.Rollback();
			}
			else
			{
			c.c.Sync();
			c.c.Commit();
			XmlNamespacesDeclaration_2 = XmlNamespacesDeclaration;
			goto L4;
			}
			L3: ;
			c.c.Reset(M1);
			goto L5;
			L4: ;
			c.c.SyncParent();
			return XmlNamespacesDeclaration_2;
			L5: ;
			TdXmlAttributes XmlAttributes = default(TdXmlAttributes), XmlAttributes_2 = default(TdXmlAttributes);
			if (!s.MλAlloc(ref c)) goto L6;
			M1 = c.c.RootIndex;
			c.c.Save();
			XmlAttributes = this.XmlAttributes(c.c.CreateFragment());
			if (MatcherOps.MλIsFail(XmlAttributes))
			{
			c.c.Rollback();
			}
			else
			{
			c.c.Sync();
			c.c.Commit();
			XmlAttributes_2 = XmlAttributes;
			goto L7;
			}
			L6: ;
			c.c.Reset(M1);
			goto L8;
			L7: ;
			c.c.SyncParent();
			return XmlAttributes_2;
			L8: ;
			// Matches a lone `ON` token. A non-matching token goes through `L10` and resets, so no
			// input is consumed.
			if (!s.MλAlloc(ref c)) goto L10;
			M1 = c.c.RootIndex;
			if (!c.c.MoveNext()) goto L10;
			if (c.c.Value != null? c.c.Value.MλMatch(Miberia.AnsiSql.Parser.Tokens._ON, this, default(RObjectType)): false)
			{
			this.MλMatched(c.c.Value);
			MON = c.c.Value;
			goto L11;
			}
			else
			{
			this.MλFailed(c.c.Value);
			}
			L10: ;
			c.c.Reset(M1);
			goto L9;
			L11: ;
			c.c.SyncParent();
			return CreateOnPreArgument(MON);
			L9: ;
			TdMapOption MapOption = default(TdMapOption), MapOption_2 = default(TdMapOption);
			if (!s.MλAlloc(ref c)) goto L12;
			M1 = c.c.RootIndex;
			c.c.Save();
			MapOption = this.MapOption(c.c.CreateFragment());
			if (MatcherOps.MλIsFail(MapOption))
			{
			c.c.Rollback();
			}
			else
			{
			c.c.Sync();
			c.c.Commit();
			MapOption_2 = MapOption;
			goto L13;
			}
			L12: ;
			c.c.Reset(M1);
			goto L14;
			L13: ;
			c.c.SyncParent();
			return MapOption_2;
			L14: ;
			ISqlPreArgument DocumentOrContentOrSequencePreArgument = default(ISqlPreArgument), DocumentOrContentOrSequencePreArgument_2 = default(ISqlPreArgument);
			if (!s.MλAlloc(ref c)) goto L15;
			M1 = c.c.RootIndex;
			c.c.Save();
			DocumentOrContentOrSequencePreArgument = this.DocumentOrContentOrSequencePreArgument(c.c.CreateFragment());
			if (MatcherOps.MλIsFail(DocumentOrContentOrSequencePreArgument))
			{
			c.c.Rollback();
			}
			else
			{
			c.c.Sync();
			c.c.Commit();
			DocumentOrContentOrSequencePreArgument_2 = DocumentOrContentOrSequencePreArgument;
			goto L16;
			}
			L15: ;
			c.c.Reset(M1);
			goto L17;
			L16: ;
			c.c.SyncParent();
			return DocumentOrContentOrSequencePreArgument_2;
			L17: ;
			// Only reached after every Teradata-specific alternative has failed and the cursor has
			// been reset.
			return base.PreArgument(in s);
		}
		
		/// <summary>
		/// Matches exactly one token that is DOCUMENT, CONTENT or SEQUENCE and wraps it with
		/// `CreateTdDocumentContentSequenceKeyword`. It returns the `ISqlPreArgument` default when
		/// none of them matches.
		/// </summary>
		protected ISqlPreArgument DocumentOrContentOrSequencePreArgument(in Fragment<Token> s)
		{
			CursorForFragment <Token> c;
			c = default(CursorForFragment <Token>);
			uint D1 = 0u;
			int M1 = 0;
			Token TDocumentOrContentOrSequenceToken = null;
			if (!s.MλAlloc(ref c)) goto L0;
			M1 = c.c.RootIndex;
			if (!c.c.MoveNext()) goto L1;
			c.c.Save();
			// Clears bits 1 and 0, which mark whether SEQUENCE and CONTENT have been tried against
			// the current token.
			D1 &= 4294967293u;
			D1 &= 4294967294u;
			if (c.c.Value != null? c.c.Value.MλMatch(Tokens._DOCUMENT, this, default(RObjectType)): false)
			{
			this.MλMatched(c.c.Value);
			}
			else
			{
			this.MλFailed(c.c.Value);
			goto L5;
			}
			L2: ;
			TDocumentOrContentOrSequenceToken = c.c.Value;
			goto L3;
			L5: ;
			// Each keyword is tried once against the same token. For example, for SEQUENCE the
			// DOCUMENT test fails, CONTENT fails and sets bit 0, and SEQUENCE matches and jumps to
			// `L2`.
			if ((D1 & 1u) == 0u)
			{
			D1 |= 1u;
			if (c.c.Value != null? c.c.Value.MλMatch(Miberia.AnsiSql.Parser.Tokens._CONTENT, this, default(RObjectType)): false)
			{
			this.MλMatched(c.c.Value);
			goto L2;
			}
			else
			{
			this.MλFailed(c.c.Value);
			}
			}
			if ((D1 & 2u) == 0u)
			{
			D1 |= 2u;
			if (c.c.Value != null? c.c.Value.MλMatch(Miberia.AnsiSql.Parser.Tokens._SEQUENCE, this, default(RObjectType)): false)
			{
			this.MλMatched(c.c.Value);
			goto L2;
			}
			else
			{
			this.MλFailed(c.c.Value);
			}
			}
			// All three keywords failed, so the cursor is rolled back and reset to `M1` before the
			// default is returned.
			c.c.Rollback();
			L1: ;
			c.c.Reset(M1);
			goto L4;
			L0: ;
			c.c.Restore();
			goto L5;
			L3: ;
			c.c.SyncParent();
			return CreateTdDocumentContentSequenceKeyword(TDocumentOrContentOrSequenceToken);
			L4: ;
			return default(ISqlPreArgument);
		}
		/// <summary>
		/// Parses `[IS] [^ | NOT] IN [ALL | ANY | SOME] PrimaryExpression` after the left operand
		/// `MλLeftRecursion`. On failure it defers to `base.InPredicate`. The `dpcv_*` copies hold
		/// each optional token's value before it was tried, so a backtrack can undo the assignment.
		/// </summary>
		protected override SqlInPredicate InPredicate(SqlExpr MλLeftRecursion, in Fragment<Token> s)
		{
			CursorForFragment <Token> c;
			c = default(CursorForFragment <Token>);
			uint D1 = 0u;
			int M1 = 0;
			Token is_o = null, AM = null, in_keyword = null, in_o = null;
			SqlExpr QM = null, QM_result_check = null;
			Token dpcv_in_o = in_o, dpcv_AM = AM, dpcv_is_o = is_o;
			if (!s.MλAlloc(ref c)) goto L5;
			M1 = c.c.RootIndex;
			c.c.Save();
			// When no token remains, bit 32 is set so the later `IS`-less retry at `L9` will not
			// run again.
			if (!c.c.MoveNext())
			{
			D1 |= 32u;
			}
			else
			{
			D1 &= 4294967263u;
			dpcv_is_o = is_o;
			// A non-`IS` token jumps to `L9`. Bit 32 is still clear there, so the cursor is
			// restored, `is_o` is reset and parsing resumes at `L0` without `IS`.
			if (c.c.Value != null? c.c.Value.MλMatch(Miberia.AnsiSql.Parser.Tokens._IS, this, default(RObjectType)): false)
			{
			this.MλMatched(c.c.Value);
			is_o = c.c.Value;
			}
			else
			{
			this.MλFailed(c.c.Value);
			goto L9;
			}
			}
			L0: ;
			c.c.Save();
			if (!c.c.MoveNext())
			{
			c.c.Restore();
			D1 |= 16u;
			goto L2;
			}
			D1 &= 4294967279u;
			dpcv_AM = AM;
			D1 &= 4294967287u;
			// `CIRCUMFLEX` is tried first and `NOT` second, at `L8` under bit 8. Both store their
			// token in `AM` at `L1`. If neither matches, bit 16 sends control to `L2` with `AM`
			// reset.
			if (c.c.Value != null? c.c.Value.MλMatch(Miberia.AnsiSql.Parser.Tokens._CIRCUMFLEX, this, default(RObjectType)): false)
			{
			this.MλMatched(c.c.Value);
			}
			else
			{
			this.MλFailed(c.c.Value);
			goto L8;
			}
			L1: ;
			AM = c.c.Value;
			L2: ;
			// `IN` is required. Failure at `L7` either rolls back to the `IS` choice (bit 16
			// already set) or restores and retries the `^`/`NOT` alternatives.
			if (!c.c.MoveNext()) goto L7;
			if (c.c.Value != null? c.c.Value.MλMatch(Miberia.AnsiSql.Parser.Tokens._IN, this, default(RObjectType)): false)
			{
			this.MλMatched(c.c.Value);
			in_keyword = c.c.Value;
			}
			else
			{
			this.MλFailed(c.c.Value);
			goto L7;
			}
			c.c.Save();
			if (!c.c.MoveNext())
			{
			c.c.Restore();
			D1 |= 4u;
			goto L4;
			}
			D1 &= 4294967291u;
			dpcv_in_o = in_o;
			D1 &= 4294967293u;
			D1 &= 4294967294u;
			// Quantifiers are tried in the order ALL, then ANY (bit 0), then SOME (bit 1). Bit 4
			// finally allows no quantifier at all, with `in_o` restored.
			if (c.c.Value != null? c.c.Value.MλMatch(Miberia.AnsiSql.Parser.Tokens._ALL, this, default(RObjectType)): false)
			{
			this.MλMatched(c.c.Value);
			}
			else
			{
			this.MλFailed(c.c.Value);
			goto L6;
			}
			L3: ;
			in_o = c.c.Value;
			L4: ;
			c.c.Save();
			// If `PrimaryExpression` fails, `L5` goes back over the untried quantifier branches.
			// After that it unwinds further to `L7` and `L9`, so every combination of the optional
			// tokens is tried before giving up.
			QM = this.PrimaryExpression(c.c.CreateFragment());
			if (MatcherOps.MλIsFail(QM))
			{
			c.c.Rollback();
			}
			else
			{
			c.c.Sync();
			c.c.Commit();
			QM_result_check = QM;
			goto L10;
			}
			L5: ;
			// Bit 4 set means the quantifier-free branch was already tried, so there is nothing
			// left at this level.
			if ((D1 & 4u) != 0u)
			{
			c.c.Rollback();
			goto L7;
			}
			else
			{
			c.c.Restore();
			}
			L6: ;
			if ((D1 & 1u) == 0u)
			{
			D1 |= 1u;
			if (c.c.Value != null? c.c.Value.MλMatch(Miberia.AnsiSql.Parser.Tokens._ANY_, this, default(RObjectType)): false)
			{
			this.MλMatched(c.c.Value);
			goto L3;
			}
			else
			{
			this.MλFailed(c.c.Value);
			}
			}
			if ((D1 & 2u) == 0u)
			{
			D1 |= 2u;
			if (c.c.Value != null? c.c.Value.MλMatch(Miberia.AnsiSql.Parser.Tokens._SOME, this, default(RObjectType)): false)
			{
			this.MλMatched(c.c.Value);
			goto L3;
			}
			else
			{
			this.MλFailed(c.c.Value);
			}
			}
			if ((D1 & 4u) == 0u)
			{
			D1 |= 4u;
			c.c.Restore();
			in_o = dpcv_in_o;
			goto L4;
			}
			else
			{
			c.c.Rollback();
			}
			L7: ;
			if ((D1 & 16u) != 0u)
			{
			c.c.Rollback();
			goto L9;
			}
			else
			{
			c.c.Restore();
			}
			L8: ;
			if ((D1 & 8u) == 0u)
			{
			D1 |= 8u;
			if (c.c.Value != null? c.c.Value.MλMatch(Miberia.AnsiSql.Parser.Tokens._NOT, this, default(RObjectType)): false)
			{
			this.MλMatched(c.c.Value);
			goto L1;
			}
			else
			{
			this.MλFailed(c.c.Value);
			}
			}
			if ((D1 & 16u) == 0u)
			{
			D1 |= 16u;
			c.c.Restore();
			AM = dpcv_AM;
			goto L2;
			}
			else
			{
			c.c.Rollback();
			}
			L9: ;
			if ((D1 & 32u) == 0u)
			{
			c.c.Restore();
			D1 |= 32u;
			is_o = dpcv_is_o;
			goto L0;
			}
			else
			{
			c.c.Rollback();
			}
			c.c.Reset(M1);
			goto L11;
			L10: ;
			c.c.SyncParent();
			// Example: for `NOT IN (…)`, `IS` fails and is skipped via `L9` and `CIRCUMFLEX`
			// fails. `NOT` then matches into `AM`, `IN` matches, and no quantifier matches, so
			// `in_o` stays null.
			return CreateInPredicate(MλLeftRecursion, is_o, AM, in_keyword, in_o, QM_result_check);
			L11: ;
			return base.InPredicate(MλLeftRecursion, in s);
		}
		
		/// <summary>
		/// Parses `Name ( OnClause* [ExecuteMap] [OutTableSequence] [UsingNameValues] ) AsClause
		/// [ColumnNamesSequence]`. It returns the `TdTableOperator` default when `Name`, `(` or
		/// every backtracking combination fails.
		/// </summary>
		protected TdTableOperator TableOperator(in Fragment<Token> s)
		{
			CursorForFragment <Token> c;
			c = default(CursorForFragment <Token>);
			uint D1 = 0u;
			int M1 = 0;
			Token PALM = null, RPAR = null;
			SqlName NAME = default(SqlName), NAME_result_check = NAME;
			TdTableOperatorOnClause OnClause = default(TdTableOperatorOnClause);
			IList<TdTableOperatorOnClause> OnClause_result_check = default(IList<TdTableOperatorOnClause>);
			TdExecuteMap ExecuteMap = default(TdExecuteMap), ExecuteMap_result_check = ExecuteMap;
			TdOutTableSequence OutTableSequence = default(TdOutTableSequence), OutTableSequence_result_check = OutTableSequence;
			TdUsingNameValues UsingNameValues = default(TdUsingNameValues), UsingNameValues_result_check = UsingNameValues;
			SqlAsClause AsClause = default(SqlAsClause), AsClause_result_check = AsClause;
			TdColumnNamesSequence ColumnNamesSequence = default(TdColumnNamesSequence), ColumnNamesSequence_result_check = ColumnNamesSequence;
			TdColumnNamesSequence dpcv_ColumnNamesSequence_result_check = ColumnNamesSequence_result_check;
			TdUsingNameValues dpcv_UsingNameValues_result_check = UsingNameValues_result_check;
			TdOutTableSequence dpcv_OutTableSequence_result_check = OutTableSequence_result_check;
			TdExecuteMap dpcv_ExecuteMap_result_check = ExecuteMap_result_check;
			int onClauseCount = 0;
			if (!s.MλAlloc(ref c)) goto L3;
			M1 = c.c.RootIndex;
			c.c.Save();
			NAME = this.Name(c.c.CreateFragment());
			if (MatcherOps.MλIsFail(NAME))
			{
			c.c.Rollback();
			goto L7;
			}
			c.c.Sync();
			c.c.Commit();
			NAME_result_check = NAME;
			if (!c.c.MoveNext()) goto L7;
			if (!(c.c.Value != null? c.c.Value.MλMatch(Miberia.AnsiSql.Parser.Tokens._LPAR, this, default(RObjectType)): false))
			{
			this.MλFailed(c.c.Value);
			goto L7;
			}
			this.MλMatched(c.c.Value);
			PALM = c.c.Value;
			// `onClauseCount` follows the list size after each successful clause. `SetLength` is
			// then given the count as of the last success.
			onClauseCount = OnClause_result_check == null ? 0 : OnClause_result_check.Count;
			// Zero or more ON clauses are read until `TableOperatorOnClause` fails; only that last
			// failed attempt is rolled back.
			while (true)
			{
			c.c.Save();
			OnClause = this.TableOperatorOnClause(c.c.CreateFragment());
			if (MatcherOps.MλIsFail(OnClause))
			{
			c.c.Rollback();
			break;
			}
			c.c.Sync();
			c.c.Commit();
			Zenletia.Matchine.Runtime.MatcherOps.AddBinding(ref OnClause_result_check, OnClause);
			onClauseCount = OnClause_result_check == null ? 0 : OnClause_result_check.Count;
			}
			Zenletia.Matchine.Runtime.MatcherOps.SetLength(OnClause_result_check, onClauseCount);
			c.c.Save();
			// Bits 3, 2, 1 and 0 mark whether the "without" branch of `ExecuteMap`,
			// `OutTableSequence`, `UsingNameValues` and `ColumnNamesSequence` has been taken.
			D1 &= 4294967287u;
			dpcv_ExecuteMap_result_check = ExecuteMap_result_check;
			c.c.Save();
			ExecuteMap = this.ExecuteMap(c.c.CreateFragment());
			if (MatcherOps.MλIsFail(ExecuteMap))
			{
			c.c.Rollback();
			goto L6;
			}
			c.c.Sync();
			c.c.Commit();
			ExecuteMap_result_check = ExecuteMap;
			L0: ;
			c.c.Save();
			D1 &= 4294967291u;
			dpcv_OutTableSequence_result_check = OutTableSequence_result_check;
			c.c.Save();
			OutTableSequence = this.OutTableSequence(c.c.CreateFragment());
			if (MatcherOps.MλIsFail(OutTableSequence))
			{
			c.c.Rollback();
			goto L5;
			}
			c.c.Sync();
			c.c.Commit();
			OutTableSequence_result_check = OutTableSequence;
			L1: ;
			c.c.Save();
			D1 &= 4294967293u;
			dpcv_UsingNameValues_result_check = UsingNameValues_result_check;
			c.c.Save();
			UsingNameValues = this.UsingNameValues(c.c.CreateFragment());
			if (MatcherOps.MλIsFail(UsingNameValues))
			{
			c.c.Rollback();
			goto L4;
			}
			c.c.Sync();
			c.c.Commit();
			UsingNameValues_result_check = UsingNameValues;
			L2: ;
			if (!c.c.MoveNext()) goto L4;
			// A missing `)` or a failed `AsClause` jumps to `L4`. That retries without
			// `UsingNameValues`, then via `L5` and `L6` without `OutTableSequence` and
			// `ExecuteMap`, each restoring its saved value.
			if (!(c.c.Value != null? c.c.Value.MλMatch(Miberia.AnsiSql.Parser.Tokens._RPAR, this, default(RObjectType)): false))
			{
			this.MλFailed(c.c.Value);
			goto L4;
			}
			this.MλMatched(c.c.Value);
			RPAR = c.c.Value;
			c.c.Save();
			AsClause = this.AsClause(c.c.CreateFragment());
			if (MatcherOps.MλIsFail(AsClause))
			{
			c.c.Rollback();
			goto L4;
			}
			c.c.Sync();
			c.c.Commit();
			AsClause_result_check = AsClause;
			c.c.Save();
			D1 &= 4294967294u;
			dpcv_ColumnNamesSequence_result_check = ColumnNamesSequence_result_check;
			c.c.Save();
			ColumnNamesSequence = this.ColumnNamesSequence(c.c.CreateFragment());
			// `ColumnNamesSequence` is optional. On failure, control falls into `L3`, where bit 0
			// restores the cursor and returns without it.
			if (MatcherOps.MλIsFail(ColumnNamesSequence))
			{
			c.c.Rollback();
			}
			else
			{
			c.c.Sync();
			c.c.Commit();
			ColumnNamesSequence_result_check = ColumnNamesSequence;
			goto L8;
			}
			L3: ;
			if ((D1 & 1u) == 0u)
			{
			D1 |= 1u;
			c.c.Restore();
			ColumnNamesSequence_result_check = dpcv_ColumnNamesSequence_result_check;
			goto L8;
			}
			else
			{
			c.c.Rollback();
			}
			L4: ;
			if ((D1 & 2u) == 0u)
			{
			D1 |= 2u;
			c.c.Restore();
			UsingNameValues_result_check = dpcv_UsingNameValues_result_check;
			goto L2;
			}
			else
			{
			c.c.Rollback();
			}
			L5: ;
			if ((D1 & 4u) == 0u)
			{
			D1 |= 4u;
			c.c.Restore();
			OutTableSequence_result_check = dpcv_OutTableSequence_result_check;
			goto L1;
			}
			else
			{
			c.c.Rollback();
			}
			L6: ;
			if ((D1 & 8u) == 0u)
			{
			D1 |= 8u;
			c.c.Restore();
			ExecuteMap_result_check = dpcv_ExecuteMap_result_check;
			goto L0;
			}
			else
			{
			c.c.Rollback();
			}
			// Reached once every optional branch has been exhausted, or when `Name` or `(` did not
			// match.
			L7: ;
			c.c.Reset(M1);
			goto L9;
			L8: ;
			c.c.SyncParent();
			return CreateTableOperator(NAME_result_check, PALM, OnClause_result_check, ExecuteMap_result_check, OutTableSequence_result_check, UsingNameValues_result_check, RPAR, AsClause_result_check, ColumnNamesSequence_result_check);
			L9: ;
			return default(TdTableOperator);
		}
	}
}
