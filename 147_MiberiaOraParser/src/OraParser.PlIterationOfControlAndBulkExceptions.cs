/*
 * Parses PL/SQL iteration controls, SQL%BULK_EXCEPTIONS references and TYPE definitions from token
 * fragments, as part of the partial OraParser. The rules share one pattern. Each allocates a
 * cursor from its input fragment and records the root index. It then matches tokens or calls
 * sub-rules on fresh fragments cut from that cursor. On failure it resets to the root index and
 * returns default, which callers detect with MλIsFail. Alternatives are ordered, so the first
 * branch that succeeds wins and later ones never run. Sub-rule calls follow a Save and are settled
 * with Sync and Commit on success or Rollback on failure.
 */
using System.Collections.Immutable;
using System.Diagnostics.CodeAnalysis;
using Zenletia.Matchine.Runtime;
using Zenletia.Matchine.Runtime.Collections;
using Zenletia.Matchine.Runtime.Matcher;
using Zenletia.Parsers.Coco;
using AST = Miberia.AnsiSql.AST;
using SqlAST = Miberia.Ora.Sql.Ast;
using Miberia.AnsiSql.Parser;

namespace Miberia.Ora.Parser
{
	public partial class OraParser : SqlParser
	{
		/// <summary>
		/// Matches one of VALUES, INDICES or PAIRS, then OF, then an iteration value, and builds
		/// the node from both keyword tokens and the value. The three keywords are tested in that
		/// order against the same first token. For "PAIRS OF x", VALUES misses, INDICES misses,
		/// PAIRS matches, and control jumps back to L_est_f129_1 to record the token and continue
		/// with OF. Returns default when no keyword matches or a later step fails.
		/// </summary>
		protected virtual SqlAST.OraPlIterationOfControl PlIterationOfControl(in Fragment<Token> s)
		{
			CursorForFragment<Token> c = new CursorForFragment<Token>();
			// Bit 0b01 marks INDICES as already tried and bit 0b10 marks PAIRS, so each fallback
			// keyword is tested at most once and the backward jumps to L_est_f129_1 cannot loop.
			uint _inFirstNode = 0b0U;
			int _iP = 0;
			Token _tokenToken1 = null;
			Token _tokenToken2 = null;
			SqlAST.OraPlIterationOfControlValue _plIterationOfControl = null;
			SqlAST.OraPlIterationOfControlValue _aux3 = null;
			Fragment<Token> _f3;
			if (!(s.MλAlloc(ref c)))
				goto L_fail;
			// The root index is kept so the failure exit can Reset the cursor to where this rule
			// began.
			_iP = c.c.RootIndex;
			// An empty fragment fails at once through L_fail3, skipping the keyword fallbacks
			// entirely.
			if (!(c.c.MoveNext()))
				goto L_fail3;
			// The save point sits at the first token, so a failure after the keyword can return
			// here and test the remaining keywords against that same token.
			c.c.Save();
			_inFirstNode &= ~0b00010U;
			_inFirstNode &= ~0b00001U;
			// VALUES is the first alternative; on a miss control goes straight to the fallback
			// keywords at L_fres, bypassing the Restore at L_fail.
			if (!(((c.c.Value != null) && (c.c.Value.MλMatch(Miberia.AnsiSql.Parser.Tokens._VALUES, this, default(RObjectType))))))
			{
				this.MλFailed(c.c.Value);
				goto L_fres;
			}
			this.MλMatched(c.c.Value);
			// Shared continuation for all three keywords: whichever one matched is the current
			// token here.
			L_est_f129_1:;
			_tokenToken1 = c.c.Value;
			if (!(c.c.MoveNext()))
				goto L_fail;
			if (!(((c.c.Value != null) && (c.c.Value.MλMatch(Miberia.AnsiSql.Parser.Tokens._OF, this, default(RObjectType))))))
			{
				this.MλFailed(c.c.Value);
				goto L_fail;
			}
			this.MλMatched(c.c.Value);
			_tokenToken2 = c.c.Value;
			// A second save point guards the value sub-parse; it is rolled back on failure before
			// the Restore below returns to the first save point.
			c.c.Save();
			_f3 = c.c.CreateFragment();
			// The value is parsed from a fresh fragment that starts after OF, and its failure is
			// detected with MλIsFail on the returned node.
			_plIterationOfControl = this.PlIterationOfControlValue(in _f3);
			if (!(Zenletia.Matchine.Runtime.FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail(_plIterationOfControl)))
				goto L_succ;
			c.c.Rollback();
			// Reached when OF or the value fails: Restore goes back to the first keyword token and
			// the untried keywords get their turn. The three keywords are distinct, so a token
			// that already matched one misses the others, and this path ends in failure.
			L_fail:;
			c.c.Restore();
			L_fres:;
			if (((_inFirstNode & 0b00001U) == 0b00000U))
			{
				_inFirstNode |= 0b00001U;
				if (((c.c.Value != null) && (c.c.Value.MλMatch(Tokens._INDICES, this, default(RObjectType)))))
				{
					this.MλMatched(c.c.Value);
					goto L_est_f129_1;
				}
				this.MλFailed(c.c.Value);
			}
			if (((_inFirstNode & 0b00010U) == 0b00000U))
			{
				_inFirstNode |= 0b00010U;
				if (((c.c.Value != null) && (c.c.Value.MλMatch(Tokens._PAIRS, this, default(RObjectType)))))
				{
					this.MλMatched(c.c.Value);
					goto L_est_f129_1;
				}
				this.MλFailed(c.c.Value);
			}
			// All keyword alternatives are exhausted: drop the save point and reset to the rule's
			// start before returning default.
			c.c.Rollback();
			L_fail3:;
			c.c.Reset(_iP);
			return default(SqlAST.OraPlIterationOfControl);
			L_succ:;
			// On success the cursor is settled with Sync, Commit and SyncParent before the node is
			// built from both tokens and the value.
			c.c.Sync();
			c.c.Commit();
			_aux3 = _plIterationOfControl;
			c.c.SyncParent();
			return CreatePlIterationOfControl(_tokenToken1, _tokenToken2, _aux3);
		}
		/// <summary>
		/// Ordered choice between a plain expression and the PlIterationOfControlParenthesize form.
		/// The expression is tried first and wins whenever it parses, so the second branch only
		/// sees input that Expression rejects. An expression result is wrapped with
		/// CreatePlIterationOfControlExpr, while the second branch's node is returned unchanged.
		/// </summary>
		protected virtual SqlAST.OraPlIterationOfControlValue PlIterationOfControlValue(in Fragment<Token> s)
		{
			CursorForFragment<Token> c = new CursorForFragment<Token>();
			int _iP = 0;
			AST.SqlExpr _sqlExpr = null;
			AST.SqlExpr _aux1 = null;
			Fragment<Token> _f1;
			if ((s.MλAlloc(ref c)))
			{
				_iP = c.c.RootIndex;
				c.c.Save();
				_f1 = c.c.CreateFragment();
				// Expression takes its fragment by ref, unlike the in-parameter rules in this
				// file.
				_sqlExpr = this.Expression(ref _f1);
				if (!(Zenletia.Matchine.Runtime.FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail(_sqlExpr)))
					goto Ł_0;
				c.c.Rollback();
				goto L_fail;
				Ł_0:;
				c.c.Sync();
				c.c.Commit();
				_aux1 = _sqlExpr;
				goto L_succ;
			}
			L_fail:;
			// Reset to the rule's start so the second alternative reads the same tokens as the
			// first.
			c.c.Reset(_iP);
			SqlAST.OraPlIterationOfControlParenthesize _sqlOraPlIterationOfControlParenthesize = null;
			SqlAST.OraPlIterationOfControlParenthesize _aux2 = null;
			if ((s.MλAlloc(ref c)))
			{
				_iP = c.c.RootIndex;
				c.c.Save();
				_f1 = c.c.CreateFragment();
				_sqlOraPlIterationOfControlParenthesize = this.PlIterationOfControlParenthesize(in _f1);
				if (!(Zenletia.Matchine.Runtime.FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail(_sqlOraPlIterationOfControlParenthesize)))
					goto Ł_1;
				c.c.Rollback();
				goto L_fail_f0D;
				Ł_1:;
				c.c.Sync();
				c.c.Commit();
				_aux2 = _sqlOraPlIterationOfControlParenthesize;
				goto L_succ_f0D;
			}
			L_fail_f0D:;
			c.c.Reset(_iP);
			return default(SqlAST.OraPlIterationOfControlValue);
			L_succ:;
			c.c.SyncParent();
			var _iv = CreatePlIterationOfControlExpr(_aux1);
			return _iv;
			L_succ_f0D:;
			c.c.SyncParent();
			return _aux2;
		}
		/// <summary>
		/// Single-alternative rule: parses a PlIterationValue and wraps it with
		/// CreatePlIterationOfControlParenthesize, returning default when the inner rule fails. No
		/// tokens are matched directly here.
		/// </summary>
		protected virtual SqlAST.OraPlIterationOfControlParenthesize PlIterationOfControlParenthesize(in Fragment<Token> s)
		{
			CursorForFragment<Token> c = new CursorForFragment<Token>();
			int _iP = 0;
			SqlAST.OraPlIterationValue _sqlOraPlIterationValue = null;
			SqlAST.OraPlIterationValue _plIterationOfControlParenthesize = null;
			Fragment<Token> _f1;
			if ((s.MλAlloc(ref c)))
			{
				_iP = c.c.RootIndex;
				c.c.Save();
				_f1 = c.c.CreateFragment();
				_sqlOraPlIterationValue = this.PlIterationValue(in _f1);
				if (!(Zenletia.Matchine.Runtime.FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail(_sqlOraPlIterationValue)))
					goto Ł_0;
				c.c.Rollback();
				goto L_fail;
				Ł_0:;
				c.c.Sync();
				c.c.Commit();
				_plIterationOfControlParenthesize = _sqlOraPlIterationValue;
				goto L_succ;
			}
			L_fail:;
			c.c.Reset(_iP);
			return default(SqlAST.OraPlIterationOfControlParenthesize);
			L_succ:;
			c.c.SyncParent();
			return CreatePlIterationOfControlParenthesize(_plIterationOfControlParenthesize);
		}
		/// <summary>
		/// Same shape as PlIterationOfControlParenthesize, but wraps the PlIterationValue with
		/// CreatePlCursorIterationControl.
		/// </summary>
		protected virtual SqlAST.OraPlCursorIterationControl PlCursorIterationControl(in Fragment<Token> s)
		{
			CursorForFragment<Token> c = new CursorForFragment<Token>();
			int _iP = 0;
			SqlAST.OraPlIterationValue _sqlOraPlIterationValue = null;
			SqlAST.OraPlIterationValue _plCursorIterationControl = null;
			Fragment<Token> _f1;
			if ((s.MλAlloc(ref c)))
			{
				_iP = c.c.RootIndex;
				c.c.Save();
				_f1 = c.c.CreateFragment();
				_sqlOraPlIterationValue = this.PlIterationValue(in _f1);
				if (!(Zenletia.Matchine.Runtime.FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail(_sqlOraPlIterationValue)))
					goto Ł_0;
				c.c.Rollback();
				goto L_fail;
				Ł_0:;
				c.c.Sync();
				c.c.Commit();
				_plCursorIterationControl = _sqlOraPlIterationValue;
				goto L_succ;
			}
			L_fail:;
			c.c.Reset(_iP);
			return default(SqlAST.OraPlCursorIterationControl);
			L_succ:;
			c.c.SyncParent();
			return CreatePlCursorIterationControl(_plCursorIterationControl);
		}
		/// <summary>
		/// Ordered choice of three forms: dynamic SQL, then expression, then statement. Each branch
		/// allocates a fresh cursor from s and is reset to _iP on failure, so every branch starts
		/// at the same token. The first success is returned unwrapped, and the order decides which
		/// node type wins when more than one form could parse.
		/// </summary>
		protected virtual SqlAST.OraPlIterationValue PlIterationValue(in Fragment<Token> s)
		{
			CursorForFragment<Token> c = new CursorForFragment<Token>();
			int _iP = 0;
			SqlAST.OraPlIterationValueDynamicSql _sqlOraPlIterationValueDynamicSql = null;
			SqlAST.OraPlIterationValueDynamicSql _aux1 = null;
			Fragment<Token> _f1;
			if ((s.MλAlloc(ref c)))
			{
				_iP = c.c.RootIndex;
				c.c.Save();
				_f1 = c.c.CreateFragment();
				_sqlOraPlIterationValueDynamicSql = this.PlIterationValueDynamicSql(in _f1);
				if (!(Zenletia.Matchine.Runtime.FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail(_sqlOraPlIterationValueDynamicSql)))
					goto Ł_0;
				c.c.Rollback();
				goto L_fail;
				Ł_0:;
				c.c.Sync();
				c.c.Commit();
				_aux1 = _sqlOraPlIterationValueDynamicSql;
				goto L_succ;
			}
			L_fail:;
			// Reset before the expression branch so it starts at the rule's first token, not where
			// the dynamic SQL attempt stopped.
			c.c.Reset(_iP);
			SqlAST.OraPlIterationValueExpr _sqlOraPlIterationValueExpr = null;
			SqlAST.OraPlIterationValueExpr _aux2 = null;
			if ((s.MλAlloc(ref c)))
			{
				_iP = c.c.RootIndex;
				c.c.Save();
				_f1 = c.c.CreateFragment();
				_sqlOraPlIterationValueExpr = this.PlIterationValueExpr(in _f1);
				if (!(Zenletia.Matchine.Runtime.FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail(_sqlOraPlIterationValueExpr)))
					goto Ł_1;
				c.c.Rollback();
				goto L_fail_f142;
				Ł_1:;
				c.c.Sync();
				c.c.Commit();
				_aux2 = _sqlOraPlIterationValueExpr;
				goto L_succ_f142;
			}
			L_fail_f142:;
			c.c.Reset(_iP);
			SqlAST.OraPlIterationValueStat _sqlOraPlIterationValueStat = null;
			SqlAST.OraPlIterationValueStat _aux3 = null;
			if ((s.MλAlloc(ref c)))
			{
				_iP = c.c.RootIndex;
				c.c.Save();
				_f1 = c.c.CreateFragment();
				_sqlOraPlIterationValueStat = this.PlIterationValueStat(in _f1);
				if (!(Zenletia.Matchine.Runtime.FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail(_sqlOraPlIterationValueStat)))
					goto Ł_2;
				c.c.Rollback();
				goto L_fail_f145;
				Ł_2:;
				c.c.Sync();
				c.c.Commit();
				_aux3 = _sqlOraPlIterationValueStat;
				goto L_succ_f145;
			}
			L_fail_f145:;
			c.c.Reset(_iP);
			return default(SqlAST.OraPlIterationValue);
			L_succ:;
			c.c.SyncParent();
			return _aux1;
			L_succ_f142:;
			c.c.SyncParent();
			return _aux2;
			L_succ_f145:;
			c.c.SyncParent();
			return _aux3;
		}
		/// <summary>
		/// Matches SQL, %, BULK_EXCEPTIONS in sequence, then a PlSqlBulkExceptionsFinal suffix. All
		/// four parts are required, and any miss resets to the start and returns default. The three
		/// keyword tokens and the suffix node go to CreatePlSqlBulkExceptions.
		/// </summary>
		protected virtual SqlAST.OraPlSqlBulkExceptions PlSqlBulkExceptions(in Fragment<Token> s)
		{
			CursorForFragment<Token> c = new CursorForFragment<Token>();
			int _iP = 0;
			Token _tokenSql = null;
			Token _tokenPerc = null;
			Token _tokenBulkExceptions = null;
			SqlAST.OraPlSqlBulkExceptionsFinal _sqlOraPlSqlBulkExceptionsFinal = null;
			SqlAST.OraPlSqlBulkExceptionsFinal _sqlOraPlSqlBulkExceptionsFinal_A = null;
			Fragment<Token> _f5;
			if ((s.MλAlloc(ref c)))
			{
				_iP = c.c.RootIndex;
				// Running out of tokens is handled the same way as a token mismatch: both go to
				// L_fail.
				if (!(c.c.MoveNext()))
					goto L_fail;
				if (!(((c.c.Value != null) && (c.c.Value.MλMatch(Miberia.AnsiSql.Parser.Tokens._SQL, this, default(RObjectType))))))
				{
					this.MλFailed(c.c.Value);
					goto L_fail;
				}
				this.MλMatched(c.c.Value);
				_tokenSql = c.c.Value;
				if (!(c.c.MoveNext()))
					goto L_fail;
				if (!(((c.c.Value != null) && (c.c.Value.MλMatch(Miberia.AnsiSql.Parser.Tokens._PERC, this, default(RObjectType))))))
				{
					this.MλFailed(c.c.Value);
					goto L_fail;
				}
				this.MλMatched(c.c.Value);
				_tokenPerc = c.c.Value;
				if (!(c.c.MoveNext()))
					goto L_fail;
				if (!(((c.c.Value != null) && (c.c.Value.MλMatch(Tokens._BULK_EXCEPTIONS, this, default(RObjectType))))))
				{
					this.MλFailed(c.c.Value);
					goto L_fail;
				}
				this.MλMatched(c.c.Value);
				_tokenBulkExceptions = c.c.Value;
				// For SQL%BULK_EXCEPTIONS.COUNT, the suffix fragment begins at the dot.
				c.c.Save();
				_f5 = c.c.CreateFragment();
				_sqlOraPlSqlBulkExceptionsFinal = this.PlSqlBulkExceptionsFinal(in _f5);
				if (!(Zenletia.Matchine.Runtime.FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail(_sqlOraPlSqlBulkExceptionsFinal)))
					goto Ł_0;
				c.c.Rollback();
				goto L_fail;
				Ł_0:;
				c.c.Sync();
				c.c.Commit();
				_sqlOraPlSqlBulkExceptionsFinal_A = _sqlOraPlSqlBulkExceptionsFinal;
				goto L_succ;
			}
			L_fail:;
			c.c.Reset(_iP);
			return default(SqlAST.OraPlSqlBulkExceptions);
			L_succ:;
			c.c.SyncParent();
			return CreatePlSqlBulkExceptions(_tokenSql, _tokenPerc, _tokenBulkExceptions, _sqlOraPlSqlBulkExceptionsFinal_A);
		}
		/// <summary>
		/// Two forms follow BULK_EXCEPTIONS. One is ". COUNT", built with
		/// CreatePlSqlBulkExceptionsCount. The other is an argument list, ".", then ERROR_INDEX or
		/// ERROR_CODE, built with CreatePlSqlBulkExceptionsIndex. The COUNT form is tried first; if
		/// it fails, the cursor is reset and the indexed form is tried.
		/// </summary>
		protected virtual SqlAST.OraPlSqlBulkExceptionsFinal PlSqlBulkExceptionsFinal(in Fragment<Token> s)
		{
			CursorForFragment<Token> c = new CursorForFragment<Token>();
			// A single bit marks that ERROR_CODE was already tried, so the fallback at Ł_1 tests
			// it only once.
			uint _inFirstNode = 0b0U;
			int _iP = 0;
			Token _tokenDOT = null;
			Token _tokenCount = null;
			if ((s.MλAlloc(ref c)))
			{
				_iP = c.c.RootIndex;
				if (!(c.c.MoveNext()))
					goto L_fail;
				if (!(((c.c.Value != null) && (c.c.Value.MλMatch(Miberia.AnsiSql.Parser.Tokens._DOT, this, default(RObjectType))))))
				{
					this.MλFailed(c.c.Value);
					goto L_fail;
				}
				this.MλMatched(c.c.Value);
				_tokenDOT = c.c.Value;
				if (!(c.c.MoveNext()))
					goto L_fail;
				if (!(((c.c.Value != null) && (c.c.Value.MλMatch(Miberia.AnsiSql.Parser.Tokens._COUNT, this, default(RObjectType))))))
				{
					this.MλFailed(c.c.Value);
					goto L_fail;
				}
				this.MλMatched(c.c.Value);
				_tokenCount = c.c.Value;
				goto L_succ;
			}
			L_fail:;
			// Reset so the argument list is parsed from the token after BULK_EXCEPTIONS, not from
			// where the COUNT attempt stopped.
			c.c.Reset(_iP);
			AST.SqlArgumentList _sqlArgumentList = null;
			AST.SqlArgumentList _aux1 = null;
			Token _aux2 = null;
			Token _aux3 = null;
			Fragment<Token> _f4;
			if (!(s.MλAlloc(ref c)))
				goto L_fail_f168;
			_iP = c.c.RootIndex;
			c.c.Save();
			_f4 = c.c.CreateFragment();
			_sqlArgumentList = this.ArgumentList(ref _f4);
			// A failed argument list or a missing dot goes to L_err, which resets and fails the
			// whole rule without testing the member names.
			if ((Zenletia.Matchine.Runtime.FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail(_sqlArgumentList)))
			{
				c.c.Rollback();
				goto L_err;
			}
			c.c.Sync();
			c.c.Commit();
			_aux1 = _sqlArgumentList;
			if (!(c.c.MoveNext()))
				goto L_err;
			if (!(((c.c.Value != null) && (c.c.Value.MλMatch(Miberia.AnsiSql.Parser.Tokens._DOT, this, default(RObjectType))))))
			{
				this.MλFailed(c.c.Value);
				goto L_err;
			}
			this.MλMatched(c.c.Value);
			_aux2 = c.c.Value;
			if (!(c.c.MoveNext()))
				goto L_err;
			// The save point sits at the member-name token; ERROR_INDEX is tested first, then
			// ERROR_CODE against the same token.
			c.c.Save();
			_inFirstNode &= ~0b00001U;
			if (!(((c.c.Value != null) && (c.c.Value.MλMatch(Tokens._ERROR_INDEX, this, default(RObjectType))))))
			{
				this.MλFailed(c.c.Value);
				goto Ł_1;
			}
			this.MλMatched(c.c.Value);
			// Shared exit for both member names; the matched token becomes the third argument of
			// the index node.
			L_succ_f168_2:;
			_aux3 = c.c.Value;
			goto L_succ_f168;
			Ł_1:;
			if (((_inFirstNode & 0b00001U) == 0b00000U))
			{
				_inFirstNode |= 0b00001U;
				if (((c.c.Value != null) && (c.c.Value.MλMatch(Tokens._ERROR_CODE, this, default(RObjectType)))))
				{
					this.MλMatched(c.c.Value);
					goto L_succ_f168_2;
				}
				this.MλFailed(c.c.Value);
			}
			// Neither ERROR_INDEX nor ERROR_CODE matched: drop the save point, reset and fail.
			c.c.Rollback();
			L_err:;
			c.c.Reset(_iP);
			return default(SqlAST.OraPlSqlBulkExceptionsFinal);
			L_fail_f168:;
			c.c.Restore();
			goto Ł_1;
			L_succ:;
			c.c.SyncParent();
			return CreatePlSqlBulkExceptionsCount(_tokenDOT, _tokenCount);
			L_succ_f168:;
			c.c.SyncParent();
			var _av = CreatePlSqlBulkExceptionsIndex(_aux1, _aux2, _aux3);
			return _av;
		}
		/// <summary>
		/// Three ways to read a type definition, in order: TYPE name IS followed by a body, then a
		/// subtype definition, then a recovery attempt. If both parsing branches fail, TryRecover
		/// with PlTypeRecovery runs on the original fragment. Its record-type node is returned when
		/// it does not fail; otherwise the rule returns default.
		/// </summary>
		protected virtual SqlAST.OraPlTypeDefinition PlTypeDefinition(in Fragment<Token> s)
		{
			CursorForFragment<Token> c = new CursorForFragment<Token>();
			int _iP = 0;
			Token _tokenType = null;
			AST.SqlName _sqlName = null;
			AST.SqlName _aux1 = null;
			Token _tokenIs = null;
			SqlAST.OraPlTypeDefinition _sqlOraPlTypeDefinition = null;
			SqlAST.OraPlTypeDefinition _aux2 = null;
			SqlAST.OraPlSubtypeDefinition _sqlOraPlSubtypeDefinition = null;
			SqlAST.OraPlSubtypeDefinition _aux3 = null;
			SqlAST.OraPlRecordTypeDefinition _sqlOraPlRecordTypeDefinition = null;
			SqlAST.OraPlRecordTypeDefinition _sqlOraPlRecordTypeDefinition_A = null;
			Fragment<Token> _f7;
			if ((s.MλAlloc(ref c)))
			{
				_iP = c.c.RootIndex;
				if (!(c.c.MoveNext()))
					goto L_fail;
				if (!(((c.c.Value != null) && (c.c.Value.MλMatch(Miberia.AnsiSql.Parser.Tokens._TYPE, this, default(RObjectType))))))
				{
					this.MλFailed(c.c.Value);
					goto L_fail;
				}
				this.MλMatched(c.c.Value);
				_tokenType = c.c.Value;
				c.c.Save();
				_f7 = c.c.CreateFragment();
				_sqlName = this.Name(ref _f7);
				if (!(Zenletia.Matchine.Runtime.FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail(_sqlName)))
					goto Ł_0;
				c.c.Rollback();
				goto L_fail;
				Ł_0:;
				c.c.Sync();
				c.c.Commit();
				_aux1 = _sqlName;
				if (!(c.c.MoveNext()))
					goto L_fail;
				if (!(((c.c.Value != null) && (c.c.Value.MλMatch(Miberia.AnsiSql.Parser.Tokens._IS, this, default(RObjectType))))))
				{
					this.MλFailed(c.c.Value);
					goto L_fail;
				}
				this.MλMatched(c.c.Value);
				_tokenIs = c.c.Value;
				c.c.Save();
				_f7 = c.c.CreateFragment();
				// The body rule receives the TYPE token, the name and the IS token so it can build
				// the complete node. A body failure rolls back and falls through to the subtype
				// branch.
				_sqlOraPlTypeDefinition = this.PlTypeDefinitionBody(in _f7, _tokenType, _aux1, _tokenIs);
				if (!(Zenletia.Matchine.Runtime.FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail(_sqlOraPlTypeDefinition)))
					goto Ł_1;
				c.c.Rollback();
				goto L_fail;
				Ł_1:;
				c.c.Sync();
				c.c.Commit();
				_aux2 = _sqlOraPlTypeDefinition;
				goto L_succ;
			}
			L_fail:;
			// Reset so the subtype rule reads from the rule's first token, not from where the TYPE
			// branch stopped.
			c.c.Reset(_iP);
			if ((s.MλAlloc(ref c)))
			{
				_iP = c.c.RootIndex;
				c.c.Save();
				_f7 = c.c.CreateFragment();
				_sqlOraPlSubtypeDefinition = this.PlSubTypeDefinition(in _f7);
				if (!(Zenletia.Matchine.Runtime.FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail(_sqlOraPlSubtypeDefinition)))
					goto Ł_2;
				c.c.Rollback();
				goto L_fail_f15A;
				Ł_2:;
				c.c.Sync();
				c.c.Commit();
				_aux3 = _sqlOraPlSubtypeDefinition;
				goto L_succ_f15A;
			}
			L_fail_f15A:;
			c.c.Reset(_iP);
			// Last resort: recovery receives the original fragment s rather than the cursor. Its
			// result is returned directly, without the SyncParent used on the other success paths.
			_sqlOraPlRecordTypeDefinition = base.TryRecover<SqlAST.OraPlRecordTypeDefinition>(in s, PlTypeRecovery, SqlAST.OraPlRecordTypeDefinition.Factory);
			if (!(Zenletia.Matchine.Runtime.FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail(_sqlOraPlRecordTypeDefinition)))
			{
				_sqlOraPlRecordTypeDefinition_A = _sqlOraPlRecordTypeDefinition;
				return _sqlOraPlRecordTypeDefinition_A;
			}
			return default(SqlAST.OraPlTypeDefinition);
			L_succ:;
			c.c.SyncParent();
			return _aux2;
			L_succ_f15A:;
			c.c.SyncParent();
			return _aux3;
		}
		/// <summary>
		/// Chooses the kind of type body: collection, then record, then ref cursor, each given the
		/// same header pieces from PlTypeDefinition. Each branch is reset to _iP first, so all of
		/// them start right after IS. The first success is returned as an OraPlTypeDefinition; a
		/// body that fits none yields default, which the caller treats as failure.
		/// </summary>
		protected virtual SqlAST.OraPlTypeDefinition PlTypeDefinitionBody(in Fragment<Token> s, Token typeToken, AST.SqlName typeName, Token tokenIs)
		{
			CursorForFragment<Token> c = new CursorForFragment<Token>();
			int _iP = 0;
			SqlAST.OraPlCollectionTypeDefinition _sqlOraPlCollectionTypeDefinition = null;
			SqlAST.OraPlCollectionTypeDefinition _aux1 = null;
			Fragment<Token> _f1;
			if ((s.MλAlloc(ref c)))
			{
				_iP = c.c.RootIndex;
				c.c.Save();
				_f1 = c.c.CreateFragment();
				_sqlOraPlCollectionTypeDefinition = this.PlCollectionTypeDefinition(in _f1, typeToken, typeName, tokenIs);
				if (!(Zenletia.Matchine.Runtime.FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail(_sqlOraPlCollectionTypeDefinition)))
					goto Ł_0;
				c.c.Rollback();
				goto L_fail;
				Ł_0:;
				c.c.Sync();
				c.c.Commit();
				_aux1 = _sqlOraPlCollectionTypeDefinition;
				goto L_succ;
			}
			L_fail:;
			// Reset so the record attempt starts at the same token the collection attempt did.
			c.c.Reset(_iP);
			SqlAST.OraPlRecordTypeDefinition _sqlOraPlRecordTypeDefinition = null;
			SqlAST.OraPlRecordTypeDefinition _aux2 = null;
			if ((s.MλAlloc(ref c)))
			{
				_iP = c.c.RootIndex;
				c.c.Save();
				_f1 = c.c.CreateFragment();
				_sqlOraPlRecordTypeDefinition = this.PlRecordTypeDefinition(in _f1, typeToken, typeName, tokenIs);
				if (!(Zenletia.Matchine.Runtime.FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail(_sqlOraPlRecordTypeDefinition)))
					goto Ł_1;
				c.c.Rollback();
				goto L_fail_f15C;
				Ł_1:;
				c.c.Sync();
				c.c.Commit();
				_aux2 = _sqlOraPlRecordTypeDefinition;
				goto L_succ_f15C;
			}
			L_fail_f15C:;
			c.c.Reset(_iP);
			SqlAST.OraPlRefCursorTypeDefinition _sqlOraPlRefCursorTypeDefinition = null;
			SqlAST.OraPlRefCursorTypeDefinition _aux3 = null;
			if ((s.MλAlloc(ref c)))
			{
				_iP = c.c.RootIndex;
				c.c.Save();
				_f1 = c.c.CreateFragment();
				_sqlOraPlRefCursorTypeDefinition = this.PlRefCursorTypeDefinition(in _f1, typeToken, typeName, tokenIs);
				if (!(Zenletia.Matchine.Runtime.FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail(_sqlOraPlRefCursorTypeDefinition)))
					goto Ł_2;
				c.c.Rollback();
				goto L_fail_f15E;
				Ł_2:;
				c.c.Sync();
				c.c.Commit();
				_aux3 = _sqlOraPlRefCursorTypeDefinition;
				goto L_succ_f15E;
			}
			L_fail_f15E:;
			c.c.Reset(_iP);
			return default(SqlAST.OraPlTypeDefinition);
			L_succ:;
			c.c.SyncParent();
			return _aux1;
			L_succ_f15C:;
			c.c.SyncParent();
			return _aux2;
			L_succ_f15E:;
			c.c.SyncParent();
			return _aux3;
		}
	}
}
