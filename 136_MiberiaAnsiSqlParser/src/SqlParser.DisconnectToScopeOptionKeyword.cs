/*
 * Builds AST nodes for a disconnect statement, the parts of an execute statement, statement names
 * and a scope keyword, using backtracking rule methods of SqlParser over a token fragment. Each
 * method allocates a cursor on its fragment with MλAlloc, records the start index, and tries its
 * alternatives in a fixed order. A sub-rule is called on a child fragment from CreateFragment and
 * its result is checked with MλIsFail, while a single keyword is tested with MλMatch against a
 * Tokens constant. The first alternative that succeeds calls SyncParent and either builds its node
 * through a Create* factory or returns the sub-rule's node as is. When every alternative fails,
 * the cursor is Reset to the recorded start and null is returned; optional parts and two-keyword
 * choices use bits in a local domain word so that each fallback runs at most once per call.
 */
using System;
using System.Collections.Immutable;
using Miberia.AnsiSql.AST;
using Zenletia.Parsers.Coco;
using Zenletia.Common.Tools.Parser;

namespace Miberia.AnsiSql.Parser{
   public partial class SqlParser : Zenletia.Common.Tools.Parser.BaseParser<SqlSource>, ISqlParser {
	
		/// <summary>
		/// Rule SqlDisconnect -&gt; SqlDisconnectObject? ( Using | λ ): both parts are optional,
		/// and the caller's init token is passed unchanged to CreateDisconnect. Example: with a
		/// target of ALL and no using clause, DisconnectObject returns its node, Using fails, the λ
		/// branch runs, and the result is CreateDisconnect(init, that node, null).
		/// </summary>
		protected virtual Miberia.AnsiSql.AST.ISqlTopLevelStatement Disconnect(Zenletia.Parsers.Coco.Token init, in Zenletia.Matchine.Runtime.Collections.Fragment<Zenletia.Parsers.Coco.Token> s)
		{
			// Cursor over the tokens of s; it starts as default and is filled in by MλAlloc, whose
			// false result sends control to a fallback label.
			Zenletia.Matchine.Runtime.CursorForFragment<Zenletia.Parsers.Coco.Token> cursor_481afc4dc0324832bde315b881cd0d32_;
			cursor_481afc4dc0324832bde315b881cd0d32_ = default(Zenletia.Matchine.Runtime.CursorForFragment<Zenletia.Parsers.Coco.Token>);
			// Bit 2 records that the optional target has already been dropped, and bit 1 that the
			// empty alternative of ( Using | λ ) has been taken. Each fallback label checks its
			// bit, so each fallback runs only once.
			uint cursor_domain_481afc4dc0324832bde315b881cd0d32_ = 0;
			// Start index of the cursor, taken right after allocation; Reset returns to it when
			// the whole rule fails.
			int cursor_mark_481afc4dc0324832bde315b881cd0d32_ = 0;
			Miberia.AnsiSql.AST.SqlDisconnectObject sqlDisconnectObject = null;
			Miberia.AnsiSql.AST.SqlDisconnectObject p_sqlDisconnectObject_value = null;
			Miberia.AnsiSql.AST.SqlUsing sqlUsing = null;
			Miberia.AnsiSql.AST.SqlUsing p_sqlUsing_value = null;
			// Snapshots of the bound values taken before each optional attempt; a fallback copies
			// them back when it drops that part.
			Miberia.AnsiSql.AST.SqlUsing cursor_sqlUsing_481afc4dc0324832bde315b881cd0d32_ = p_sqlUsing_value;
			Miberia.AnsiSql.AST.SqlDisconnectObject cursor_sqlDisconnectObject_481afc4dc0324832bde315b881cd0d32_ = p_sqlDisconnectObject_value;

			// If 481afc4dc0324832bde315b881cd0d32_: SqlDisconnect -> SqlDisconnectObject? ( Using | λ )
			if( !s.MλAlloc(ref cursor_481afc4dc0324832bde315b881cd0d32_) ) goto _altλ5_;
			cursor_mark_481afc4dc0324832bde315b881cd0d32_ = cursor_481afc4dc0324832bde315b881cd0d32_.c.RootIndex;

			// Sequence 481afc4dc0324832bde315b881cd0d32_
			// SqlDisconnectObject?
			cursor_481afc4dc0324832bde315b881cd0d32_.c.Save();
			// Clearing bit 2 before the attempt lets _optλ2_ fall back once to parsing without a
			// target.
			cursor_domain_481afc4dc0324832bde315b881cd0d32_ &= ~2u;
			cursor_sqlDisconnectObject_481afc4dc0324832bde315b881cd0d32_ = p_sqlDisconnectObject_value;
			cursor_481afc4dc0324832bde315b881cd0d32_.c.Save();
			// The target sub-rule gets its own fragment from the cursor; the node it returns is
			// assigned and tested in a single expression on the next line.
			var out_sqlDisconnectObject = this.DisconnectObject(cursor_481afc4dc0324832bde315b881cd0d32_.c.CreateFragment());
			// On failure the attempt is rolled back and control goes to _optλ2_, which continues
			// with the target absent instead of failing the statement.
			if(Zenletia.Matchine.Runtime.FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail(sqlDisconnectObject = out_sqlDisconnectObject))
			{ cursor_481afc4dc0324832bde315b881cd0d32_.c.Rollback(); goto _optλ2_; }
			cursor_481afc4dc0324832bde315b881cd0d32_.c.Sync(); cursor_481afc4dc0324832bde315b881cd0d32_.c.Commit();
			p_sqlDisconnectObject_value = sqlDisconnectObject;

			_mtc_label_L3_:
			// ( Using | λ )
			cursor_481afc4dc0324832bde315b881cd0d32_.c.Save();
			// Bit 1 is cleared so that, if Using fails, the λ branch below can be taken once.
			cursor_domain_481afc4dc0324832bde315b881cd0d32_ &= ~1u;
			cursor_sqlUsing_481afc4dc0324832bde315b881cd0d32_ = p_sqlUsing_value;
			// Using
			cursor_481afc4dc0324832bde315b881cd0d32_.c.Save();
			var out_sqlUsing = this.Using(cursor_481afc4dc0324832bde315b881cd0d32_.c.CreateFragment());
			// A failed Using is rolled back and falls through to the λ branch; a match stores the
			// node and jumps straight to _doneλ1_.
			if(Zenletia.Matchine.Runtime.FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail(sqlUsing = out_sqlUsing))
			{ cursor_481afc4dc0324832bde315b881cd0d32_.c.Rollback(); } else
			{
			cursor_481afc4dc0324832bde315b881cd0d32_.c.Sync(); cursor_481afc4dc0324832bde315b881cd0d32_.c.Commit();
			p_sqlUsing_value = sqlUsing;
			goto _doneλ1_; }

			// λ
			_altλ5_:
			if ((cursor_domain_481afc4dc0324832bde315b881cd0d32_ & 1u) == 0u)
			{
			// Taking the empty alternative: the cursor is restored and the using value is reset to
			// its snapshot, so the statement finishes with no using part.
			cursor_domain_481afc4dc0324832bde315b881cd0d32_ |= 1u;
			cursor_481afc4dc0324832bde315b881cd0d32_.c.Restore();
			p_sqlUsing_value = cursor_sqlUsing_481afc4dc0324832bde315b881cd0d32_;
			goto _doneλ1_;
			}
			cursor_481afc4dc0324832bde315b881cd0d32_.c.Rollback();

			_optλ2_:
			if ((cursor_domain_481afc4dc0324832bde315b881cd0d32_ & 2u) == 0u)
			{
			// First failure of the optional target: mark it as dropped, restore the cursor and the
			// snapshot value, and resume at the ( Using | λ ) part.
			cursor_domain_481afc4dc0324832bde315b881cd0d32_ |= 2u;
			cursor_481afc4dc0324832bde315b881cd0d32_.c.Restore();
			p_sqlDisconnectObject_value = cursor_sqlDisconnectObject_481afc4dc0324832bde315b881cd0d32_;
			goto _mtc_label_L3_;
			}
			// Both fallbacks are used up: roll back, return the cursor to the start index and
			// report no match with null.
			cursor_481afc4dc0324832bde315b881cd0d32_.c.Rollback();
			cursor_481afc4dc0324832bde315b881cd0d32_.c.Reset(cursor_mark_481afc4dc0324832bde315b881cd0d32_);
			return null;

			// SyncParent runs before the node is built; either part may be null when it was
			// skipped.
			_doneλ1_: cursor_481afc4dc0324832bde315b881cd0d32_.c.SyncParent(); return CreateDisconnect(init, p_sqlDisconnectObject_value, p_sqlUsing_value);
		}
		
		/// <summary>
		/// Rule SqlDisconnectObject, with two alternatives tried in order. The first is a single
		/// ALL or CURRENT keyword token, giving CreateDisconnectObject(null, token); the second is
		/// a qualified name, giving CreateDisconnectObject(name, null). For a target such as conn1,
		/// both keyword tests fail, the cursor is Reset, and QualifiedNameExpr parses it.
		/// </summary>
		protected virtual Miberia.AnsiSql.AST.SqlDisconnectObject DisconnectObject(in Zenletia.Matchine.Runtime.Collections.Fragment<Zenletia.Parsers.Coco.Token> s)
		{
			Zenletia.Matchine.Runtime.CursorForFragment<Zenletia.Parsers.Coco.Token> cursor_1c3eedcb788f43fcbdd3d3d10db7d670_;
			cursor_1c3eedcb788f43fcbdd3d3d10db7d670_ = default(Zenletia.Matchine.Runtime.CursorForFragment<Zenletia.Parsers.Coco.Token>);
			uint cursor_domain_1c3eedcb788f43fcbdd3d3d10db7d670_ = 0;
			int cursor_mark_1c3eedcb788f43fcbdd3d3d10db7d670_ = 0;
			Zenletia.Parsers.Coco.Token token = null;

			// If 1c3eedcb788f43fcbdd3d3d10db7d670_: SqlDisconnectObject -> Token.Type(_all) | Token.Type(_current)
			if( !s.MλAlloc(ref cursor_1c3eedcb788f43fcbdd3d3d10db7d670_) ) goto _tryλ8_;
			cursor_mark_1c3eedcb788f43fcbdd3d3d10db7d670_ = cursor_1c3eedcb788f43fcbdd3d3d10db7d670_.c.RootIndex;
			// With no token left, the keyword alternative is skipped through _catλ1_, which resets
			// the cursor and moves on to the qualified-name alternative.
			if (!cursor_1c3eedcb788f43fcbdd3d3d10db7d670_.c.MoveNext()) goto _catλ1_;
			cursor_1c3eedcb788f43fcbdd3d3d10db7d670_.c.Save();
			cursor_domain_1c3eedcb788f43fcbdd3d3d10db7d670_ &= ~1u;
			// A null token counts as a non-match, so MλMatch is never called on null; ALL is
			// tested first.
			if (!(((object) cursor_1c3eedcb788f43fcbdd3d3d10db7d670_.c.Value) is null ? false : cursor_1c3eedcb788f43fcbdd3d3d10db7d670_.c.Value.MλMatch<Zenletia.Matchine.Runtime.Matcher.RObjectType>(Tokens._ALL, this, default(Zenletia.Matchine.Runtime.Matcher.RObjectType))))
			{
			// The rejected token is reported through MλFailed before CURRENT is tried on the same
			// token.
			this.MλFailed(cursor_1c3eedcb788f43fcbdd3d3d10db7d670_.c.Value);
			goto _altλ8_;
			}
			// The accepted token is reported through MλMatched; both keyword branches meet at
			// _mtc_label_L8_, where the token is bound.
			this.MλMatched(cursor_1c3eedcb788f43fcbdd3d3d10db7d670_.c.Value);
			_mtc_label_L8_:
			token = cursor_1c3eedcb788f43fcbdd3d3d10db7d670_.c.Value;
			goto _altλ9_;
			_altλ8_:
			if ((cursor_domain_1c3eedcb788f43fcbdd3d3d10db7d670_ & 1u) == 0u)
			{
			// Setting bit 1 makes the CURRENT test run only once; arriving here with the bit
			// already set skips straight to the rollback.
			cursor_domain_1c3eedcb788f43fcbdd3d3d10db7d670_ |= 1u;
			if ((((object) cursor_1c3eedcb788f43fcbdd3d3d10db7d670_.c.Value) is null ? false : cursor_1c3eedcb788f43fcbdd3d3d10db7d670_.c.Value.MλMatch<Zenletia.Matchine.Runtime.Matcher.RObjectType>(Tokens._CURRENT, this, default(Zenletia.Matchine.Runtime.Matcher.RObjectType))))
			{
			this.MλMatched(cursor_1c3eedcb788f43fcbdd3d3d10db7d670_.c.Value);
			goto _mtc_label_L8_;
			}
			this.MλFailed(cursor_1c3eedcb788f43fcbdd3d3d10db7d670_.c.Value);
			}
			// Neither keyword matched: roll back, reset to the start and try the qualified-name
			// alternative at _endλ11_.
			cursor_1c3eedcb788f43fcbdd3d3d10db7d670_.c.Rollback();
			_catλ1_: cursor_1c3eedcb788f43fcbdd3d3d10db7d670_.c.Reset(cursor_mark_1c3eedcb788f43fcbdd3d3d10db7d670_);
			goto _endλ11_;
			_tryλ8_: cursor_1c3eedcb788f43fcbdd3d3d10db7d670_.c.Restore();
			goto _altλ8_;
			// The keyword form has no name part, so null goes in the first argument.
			_altλ9_:
			cursor_1c3eedcb788f43fcbdd3d3d10db7d670_.c.SyncParent(); return CreateDisconnectObject(null, token);

			// If 481afc4dc0324832bde315b881cd0d32_: SqlDisconnectObject -> SqlQualifiedName
			_endλ11_:
			Miberia.AnsiSql.AST.SqlExpr p_sqlDisconnectObject_value = null;
			Miberia.AnsiSql.AST.SqlExpr sqlQualifiedName = null;
			// The second alternative allocates the cursor again from the same fragment s and
			// records a new start index.
			if( !s.MλAlloc(ref cursor_1c3eedcb788f43fcbdd3d3d10db7d670_) ) goto _catλ2_;
			cursor_mark_1c3eedcb788f43fcbdd3d3d10db7d670_ = cursor_1c3eedcb788f43fcbdd3d3d10db7d670_.c.RootIndex;

			// Sequence 481afc4dc0324832bde315b881cd0d32_
			// SqlQualifiedName
			cursor_1c3eedcb788f43fcbdd3d3d10db7d670_.c.Save();
			var out_sqlQualifiedName = this.QualifiedNameExpr(cursor_1c3eedcb788f43fcbdd3d3d10db7d670_.c.CreateFragment());
			// A failed qualified name ends the rule: _catλ2_ resets the cursor and null is
			// returned.
			if(Zenletia.Matchine.Runtime.FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail(sqlQualifiedName = out_sqlQualifiedName))
			{ cursor_1c3eedcb788f43fcbdd3d3d10db7d670_.c.Rollback(); goto _catλ2_; }
			cursor_1c3eedcb788f43fcbdd3d3d10db7d670_.c.Sync(); cursor_1c3eedcb788f43fcbdd3d3d10db7d670_.c.Commit();

			p_sqlDisconnectObject_value = sqlQualifiedName;

			// Here the token argument is null and the qualified name is passed as the target.
			cursor_1c3eedcb788f43fcbdd3d3d10db7d670_.c.SyncParent(); return CreateDisconnectObject(p_sqlDisconnectObject_value, null); _catλ2_: cursor_1c3eedcb788f43fcbdd3d3d10db7d670_.c.Reset(cursor_mark_1c3eedcb788f43fcbdd3d3d10db7d670_);

			return null;
		}
		
		/// <summary>
		/// Rule SqlExecute -&gt; SqlExecuteStart SqlExecuteBody, a strict sequence with no
		/// fallback. If either part fails, the cursor is Reset to its start and null is returned.
		/// </summary>
		protected virtual Miberia.AnsiSql.AST.SqlQuery Execute(in Zenletia.Matchine.Runtime.Collections.Fragment<Zenletia.Parsers.Coco.Token> s)
		{
			Zenletia.Matchine.Runtime.CursorForFragment<Zenletia.Parsers.Coco.Token> cursor_1c3eedcb788f43fcbdd3d3d10db7d670_;
			cursor_1c3eedcb788f43fcbdd3d3d10db7d670_ = default(Zenletia.Matchine.Runtime.CursorForFragment<Zenletia.Parsers.Coco.Token>);
			int cursor_mark_1c3eedcb788f43fcbdd3d3d10db7d670_ = 0;
			Miberia.AnsiSql.AST.SqlExecuteStart sqlExecuteStart = null;
			Miberia.AnsiSql.AST.SqlExecuteStart p_sqlExecuteStart_value = null;
			Miberia.AnsiSql.AST.SqlExecuteBody sqlExecuteBody = null;
			Miberia.AnsiSql.AST.SqlExecuteBody p_sqlExecuteBody_value = null;

			// If 181dda2f227349b2af0837b3dfdd38e7_: SqlExecute -> SqlExecuteStart SqlExecuteBody
			if( !s.MλAlloc(ref cursor_1c3eedcb788f43fcbdd3d3d10db7d670_) ) goto _catλ1_;
			cursor_mark_1c3eedcb788f43fcbdd3d3d10db7d670_ = cursor_1c3eedcb788f43fcbdd3d3d10db7d670_.c.RootIndex;

			// Sequence 181dda2f227349b2af0837b3dfdd38e7_
			// SqlExecuteStart
			cursor_1c3eedcb788f43fcbdd3d3d10db7d670_.c.Save();
			var out_sqlExecuteStart = this.ExecuteStart(cursor_1c3eedcb788f43fcbdd3d3d10db7d670_.c.CreateFragment());
			if(Zenletia.Matchine.Runtime.FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail(sqlExecuteStart = out_sqlExecuteStart))
			{ cursor_1c3eedcb788f43fcbdd3d3d10db7d670_.c.Rollback(); goto _catλ1_; }
			cursor_1c3eedcb788f43fcbdd3d3d10db7d670_.c.Sync(); cursor_1c3eedcb788f43fcbdd3d3d10db7d670_.c.Commit();

			p_sqlExecuteStart_value = sqlExecuteStart;
			// SqlExecuteBody
			cursor_1c3eedcb788f43fcbdd3d3d10db7d670_.c.Save();
			// ExecuteBody is called only after ExecuteStart has succeeded and been committed; a
			// failure of either part jumps to _catλ1_.
			var out_sqlExecuteBody = this.ExecuteBody(cursor_1c3eedcb788f43fcbdd3d3d10db7d670_.c.CreateFragment());
			if(Zenletia.Matchine.Runtime.FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail(sqlExecuteBody = out_sqlExecuteBody))
			{ cursor_1c3eedcb788f43fcbdd3d3d10db7d670_.c.Rollback(); goto _catλ1_; }
			cursor_1c3eedcb788f43fcbdd3d3d10db7d670_.c.Sync(); cursor_1c3eedcb788f43fcbdd3d3d10db7d670_.c.Commit();

			p_sqlExecuteBody_value = sqlExecuteBody;
			// CreateExecute builds the node from both parts; _catλ1_, placed after the return,
			// resets to the start index before the method yields null.
			cursor_1c3eedcb788f43fcbdd3d3d10db7d670_.c.SyncParent(); return CreateExecute(p_sqlExecuteStart_value, p_sqlExecuteBody_value); _catλ1_: cursor_1c3eedcb788f43fcbdd3d3d10db7d670_.c.Reset(cursor_mark_1c3eedcb788f43fcbdd3d3d10db7d670_);

			return null;
		}
		
		/// <summary>
		/// Tries the two-keyword form ExecuteImmediate first, and only then a lone EXECUTE or EXEC.
		/// The order matters: if the lone keyword came first, EXEC IMMEDIATE would match just EXEC
		/// and leave IMMEDIATE to be parsed as part of the body.
		/// </summary>
		protected virtual Miberia.AnsiSql.AST.SqlExecuteStart ExecuteStart(in Zenletia.Matchine.Runtime.Collections.Fragment<Zenletia.Parsers.Coco.Token> s)
		{
			Zenletia.Matchine.Runtime.CursorForFragment<Zenletia.Parsers.Coco.Token> cursor_1c3eedcb788f43fcbdd3d3d10db7d670_;
			cursor_1c3eedcb788f43fcbdd3d3d10db7d670_ = default(Zenletia.Matchine.Runtime.CursorForFragment<Zenletia.Parsers.Coco.Token>);
			uint cursor_domain_1c3eedcb788f43fcbdd3d3d10db7d670_ = 0;
			int cursor_mark_1c3eedcb788f43fcbdd3d3d10db7d670_ = 0;
			Miberia.AnsiSql.AST.SqlExecuteImmediate sqlExecuteImmediate = null;

			// If 1c3eedcb788f43fcbdd3d3d10db7d670_: SqlExecuteStart -> SqlExecuteImmediate
			if( !s.MλAlloc(ref cursor_1c3eedcb788f43fcbdd3d3d10db7d670_) ) goto _catλ1_;
			cursor_mark_1c3eedcb788f43fcbdd3d3d10db7d670_ = cursor_1c3eedcb788f43fcbdd3d3d10db7d670_.c.RootIndex;

			// SqlExecuteImmediate
			cursor_1c3eedcb788f43fcbdd3d3d10db7d670_.c.Save();
			var out_sqlExecuteImmediate = this.ExecuteImmediate(cursor_1c3eedcb788f43fcbdd3d3d10db7d670_.c.CreateFragment());
			if(Zenletia.Matchine.Runtime.FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail(sqlExecuteImmediate = out_sqlExecuteImmediate))
			{ cursor_1c3eedcb788f43fcbdd3d3d10db7d670_.c.Rollback(); goto _catλ1_; }
			cursor_1c3eedcb788f43fcbdd3d3d10db7d670_.c.Sync(); cursor_1c3eedcb788f43fcbdd3d3d10db7d670_.c.Commit();

			// The immediate node is returned as it is, without CreateExecuteStart. On failure,
			// _catλ1_ resets the cursor and parsing falls through to the single-keyword
			// alternative.
			cursor_1c3eedcb788f43fcbdd3d3d10db7d670_.c.SyncParent(); return sqlExecuteImmediate; _catλ1_: cursor_1c3eedcb788f43fcbdd3d3d10db7d670_.c.Reset(cursor_mark_1c3eedcb788f43fcbdd3d3d10db7d670_);

			// If xxx2d9f4b3b4b4878bc1b1b288b7ee2: SqlExecuteStart -> Token.Type(_execute) | Token.Type(_exec)
			Zenletia.Parsers.Coco.Token token = null;
			if( !s.MλAlloc(ref cursor_1c3eedcb788f43fcbdd3d3d10db7d670_) ) goto _tryλ;
			cursor_mark_1c3eedcb788f43fcbdd3d3d10db7d670_ = cursor_1c3eedcb788f43fcbdd3d3d10db7d670_.c.RootIndex;
			// No token at all: _catλ12_ resets the cursor and the method returns null.
			if (!cursor_1c3eedcb788f43fcbdd3d3d10db7d670_.c.MoveNext()) goto _catλ12_;
			cursor_1c3eedcb788f43fcbdd3d3d10db7d670_.c.Save();
			cursor_domain_1c3eedcb788f43fcbdd3d3d10db7d670_ &= ~1u;
			// EXECUTE is tested first; a null token never matches.
			if (!(((object) cursor_1c3eedcb788f43fcbdd3d3d10db7d670_.c.Value) is null ? false : cursor_1c3eedcb788f43fcbdd3d3d10db7d670_.c.Value.MλMatch<Zenletia.Matchine.Runtime.Matcher.RObjectType>(Tokens._EXECUTE, this, default(Zenletia.Matchine.Runtime.Matcher.RObjectType))))
			{
			this.MλFailed(cursor_1c3eedcb788f43fcbdd3d3d10db7d670_.c.Value);
			goto _altλ15_;
			}
			this.MλMatched(cursor_1c3eedcb788f43fcbdd3d3d10db7d670_.c.Value);
			_mtc_label_L15_:
			token = cursor_1c3eedcb788f43fcbdd3d3d10db7d670_.c.Value;
			goto _altλ16_;
			_altλ15_:
			if ((cursor_domain_1c3eedcb788f43fcbdd3d3d10db7d670_ & 1u) == 0u)
			{
			// Bit 1 guards the EXEC test so it is tried once. When both keywords fail, the cursor
			// is rolled back and reset, and null is returned.
			cursor_domain_1c3eedcb788f43fcbdd3d3d10db7d670_ |= 1u;
			if ((((object) cursor_1c3eedcb788f43fcbdd3d3d10db7d670_.c.Value) is null ? false : cursor_1c3eedcb788f43fcbdd3d3d10db7d670_.c.Value.MλMatch<Zenletia.Matchine.Runtime.Matcher.RObjectType>(Tokens._EXEC, this, default(Zenletia.Matchine.Runtime.Matcher.RObjectType))))
			{
			this.MλMatched(cursor_1c3eedcb788f43fcbdd3d3d10db7d670_.c.Value);
			goto _mtc_label_L15_;
			}
			this.MλFailed(cursor_1c3eedcb788f43fcbdd3d3d10db7d670_.c.Value);
			}
			cursor_1c3eedcb788f43fcbdd3d3d10db7d670_.c.Rollback();
			_catλ12_: cursor_1c3eedcb788f43fcbdd3d3d10db7d670_.c.Reset(cursor_mark_1c3eedcb788f43fcbdd3d3d10db7d670_);
			return null;
			_tryλ: cursor_1c3eedcb788f43fcbdd3d3d10db7d670_.c.Restore();
			goto _altλ15_;
			// The matched keyword token, EXECUTE or EXEC, is handed to CreateExecuteStart.
			_altλ16_: cursor_1c3eedcb788f43fcbdd3d3d10db7d670_.c.SyncParent(); return CreateExecuteStart(token);
		}
		
		/// <summary>
		/// Rule SqlExecuteBody, with two alternatives. The first is ExecuteBodyExpr, an expression
		/// that is neither a plain name nor a function call, followed by options; the second is a
		/// SqlName followed by any number of ExecuteBodyOptions. Because ExecuteBodyExpr rejects
		/// names and function calls, a name followed by an INTO clause is refused by the first
		/// alternative and handled by the second.
		/// </summary>
		protected virtual Miberia.AnsiSql.AST.SqlExecuteBody ExecuteBody(in Zenletia.Matchine.Runtime.Collections.Fragment<Zenletia.Parsers.Coco.Token> s)
		{
			Zenletia.Matchine.Runtime.CursorForFragment<Zenletia.Parsers.Coco.Token> cursor_1c3eedcb788f43fcbdd3d3d10db7d670_;
			cursor_1c3eedcb788f43fcbdd3d3d10db7d670_ = default(Zenletia.Matchine.Runtime.CursorForFragment<Zenletia.Parsers.Coco.Token>);
			int cursor_mark_1c3eedcb788f43fcbdd3d3d10db7d670_ = 0;
			Miberia.AnsiSql.AST.SqlExecuteBody sqlExecuteBodyExpr = null;

			// If 1c3eedcb788f43fcbdd3d3d10db7d670_: SqlExecuteBody -> SqlExecuteBodyExpr
			if( !s.MλAlloc(ref cursor_1c3eedcb788f43fcbdd3d3d10db7d670_) ) goto _catλ1_;
			cursor_mark_1c3eedcb788f43fcbdd3d3d10db7d670_ = cursor_1c3eedcb788f43fcbdd3d3d10db7d670_.c.RootIndex;

			// SqlExecuteBodyExpr
			cursor_1c3eedcb788f43fcbdd3d3d10db7d670_.c.Save();
			var out_sqlExecuteBodyExpr = this.ExecuteBodyExpr(cursor_1c3eedcb788f43fcbdd3d3d10db7d670_.c.CreateFragment());
			if(Zenletia.Matchine.Runtime.FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail(sqlExecuteBodyExpr = out_sqlExecuteBodyExpr))
			{ cursor_1c3eedcb788f43fcbdd3d3d10db7d670_.c.Rollback(); goto _catλ1_; }
			cursor_1c3eedcb788f43fcbdd3d3d10db7d670_.c.Sync(); cursor_1c3eedcb788f43fcbdd3d3d10db7d670_.c.Commit();

			// On failure the cursor is reset to the start and the name-plus-options alternative is
			// tried.
			cursor_1c3eedcb788f43fcbdd3d3d10db7d670_.c.SyncParent(); return sqlExecuteBodyExpr; _catλ1_: cursor_1c3eedcb788f43fcbdd3d3d10db7d670_.c.Reset(cursor_mark_1c3eedcb788f43fcbdd3d3d10db7d670_);

			// If xxx2d9f4b3b4b4878bc1b1b288b7ee2: SqlExecuteBody -> SqlName SqlExecuteBodyOption*
			Miberia.AnsiSql.AST.SqlName p_sqlName_value = null;
			Miberia.AnsiSql.AST.SqlName sqlName = null;
			Miberia.AnsiSql.AST.SqlExecuteBodyOption options = null;
			// Option list; it stays null until the first option is added, which is why every count
			// check tests for null.
			System.Collections.Generic.IList<Miberia.AnsiSql.AST.SqlExecuteBodyOption> p_sqlExecuteProcedure_arguments_value = null;
			// Number of options in the list after the last successful option; 0 while the list is
			// null.
			int count372 = 0;
			if( !s.MλAlloc(ref cursor_1c3eedcb788f43fcbdd3d3d10db7d670_) ) goto _catλ20_;
			cursor_mark_1c3eedcb788f43fcbdd3d3d10db7d670_ = cursor_1c3eedcb788f43fcbdd3d3d10db7d670_.c.RootIndex;

			// Sequence xxx2d9f4b3b4b4878bc1b1b288b7ee2
			// SqlName
			cursor_1c3eedcb788f43fcbdd3d3d10db7d670_.c.Save();
			var out_sqlName = this.Name(cursor_1c3eedcb788f43fcbdd3d3d10db7d670_.c.CreateFragment());
			if(Zenletia.Matchine.Runtime.FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail(sqlName = out_sqlName))
			{ cursor_1c3eedcb788f43fcbdd3d3d10db7d670_.c.Rollback(); goto _catλ20_; }
			cursor_1c3eedcb788f43fcbdd3d3d10db7d670_.c.Sync(); cursor_1c3eedcb788f43fcbdd3d3d10db7d670_.c.Commit();

			p_sqlName_value = sqlName;
			count372 = p_sqlExecuteProcedure_arguments_value == null ? 0 : p_sqlExecuteProcedure_arguments_value.Count;
			// Option loop: each pass calls ExecuteBodyOptions on a fresh fragment and adds the
			// node on success. The loop exits only through a failed call, which is rolled back, so
			// zero options is accepted.
			Foreach2:
			cursor_1c3eedcb788f43fcbdd3d3d10db7d670_.c.Save();
			var out_options = this.ExecuteBodyOptions(cursor_1c3eedcb788f43fcbdd3d3d10db7d670_.c.CreateFragment());
			if(Zenletia.Matchine.Runtime.FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail(options = out_options))
			{ cursor_1c3eedcb788f43fcbdd3d3d10db7d670_.c.Rollback(); goto DoneForeach4;}
			cursor_1c3eedcb788f43fcbdd3d3d10db7d670_.c.Sync(); cursor_1c3eedcb788f43fcbdd3d3d10db7d670_.c.Commit();

			// AddBinding takes the list by ref, so it can replace the null list on the first add.
			Zenletia.Matchine.Runtime.MatcherOps.AddBinding<Miberia.AnsiSql.AST.SqlExecuteBodyOption, Miberia.AnsiSql.AST.SqlExecuteBodyOption>(ref p_sqlExecuteProcedure_arguments_value, options);
			// The count is refreshed after every add; for example, after an INTO option and a
			// USING option it is 2.
			count372 = p_sqlExecuteProcedure_arguments_value == null ? 0 : p_sqlExecuteProcedure_arguments_value.Count;
			goto Foreach2;
			// After the loop, SetLength is called with the recorded count; with no options the
			// list is still null and the count is 0.
			DoneForeach4:
			Zenletia.Matchine.Runtime.MatcherOps.SetLength(p_sqlExecuteProcedure_arguments_value, count372);
			// CreateExecuteBodyName receives the name and the option list, which is null when no
			// option matched. If the name itself fails, control jumps to _catλ20_, which resets
			// the cursor, and null is returned.
			cursor_1c3eedcb788f43fcbdd3d3d10db7d670_.c.SyncParent(); return CreateExecuteBodyName(p_sqlName_value, p_sqlExecuteProcedure_arguments_value); _catλ20_: cursor_1c3eedcb788f43fcbdd3d3d10db7d670_.c.Reset(cursor_mark_1c3eedcb788f43fcbdd3d3d10db7d670_);

			return null;
		}

		/// <summary>
		/// Parses a general expression, accepts it only if it is not a SqlExprName or
		/// SqlFunctionExpr, and then collects trailing options the same way as the name form of
		/// ExecuteBody.
		/// </summary>
		protected virtual Miberia.AnsiSql.AST.SqlExecuteBody ExecuteBodyExpr(in Zenletia.Matchine.Runtime.Collections.Fragment<Zenletia.Parsers.Coco.Token> s)
		{
			Zenletia.Matchine.Runtime.CursorForFragment<Zenletia.Parsers.Coco.Token> cursor_1c3eedcb788f43fcbdd3d3d10db7d670_;
			cursor_1c3eedcb788f43fcbdd3d3d10db7d670_ = default(Zenletia.Matchine.Runtime.CursorForFragment<Zenletia.Parsers.Coco.Token>);
			int cursor_mark_1c3eedcb788f43fcbdd3d3d10db7d670_ = 0;
			Miberia.AnsiSql.AST.SqlExpr sqlExpr = null;
			Miberia.AnsiSql.AST.SqlExpr p_sqlExecuteBodyExpr_value = null;
			Miberia.AnsiSql.AST.SqlExecuteBodyOption options = null;
			System.Collections.Generic.IList<Miberia.AnsiSql.AST.SqlExecuteBodyOption> p_sqlExecuteProcedure_arguments_value = null;
			int count372 = 0;

			// If 181dda2f227349b2af0837b3dfdd38e7_: SqlExecuteBodyExpr -> SqlExpr (not a SqlExprName or SqlFunctionExpr) SqlExecuteBodyOption*
			if( !s.MλAlloc(ref cursor_1c3eedcb788f43fcbdd3d3d10db7d670_) ) goto _catλ21_;
			cursor_mark_1c3eedcb788f43fcbdd3d3d10db7d670_ = cursor_1c3eedcb788f43fcbdd3d3d10db7d670_.c.RootIndex;

			// Sequence 181dda2f227349b2af0837b3dfdd38e7_
			// SqlExpr
			cursor_1c3eedcb788f43fcbdd3d3d10db7d670_.c.Save();
			var out_sqlExpr = this.Expression(cursor_1c3eedcb788f43fcbdd3d3d10db7d670_.c.CreateFragment());
			if(Zenletia.Matchine.Runtime.FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail(sqlExpr = out_sqlExpr))
			{ cursor_1c3eedcb788f43fcbdd3d3d10db7d670_.c.Rollback(); goto _catλ21_; }
			cursor_1c3eedcb788f43fcbdd3d3d10db7d670_.c.Sync(); cursor_1c3eedcb788f43fcbdd3d3d10db7d670_.c.Commit();

			p_sqlExecuteBodyExpr_value = sqlExpr;
			// Double negation: the jump to _catλ21_ is taken when the expression is a SqlExprName
			// or a SqlFunctionExpr. The rule then fails even though the expression was committed;
			// _catλ21_ resets the cursor to the start, so ExecuteBody's name alternative sees the
			// same tokens.
			if ( !(((((p_sqlExecuteBodyExpr_value) is Miberia.AnsiSql.AST.SqlExprName || (p_sqlExecuteBodyExpr_value) is Miberia.AnsiSql.AST.SqlFunctionExpr)) == false)) ) goto _catλ21_;
			// The count starts at 0 because the list is still null here.
			count372 = p_sqlExecuteProcedure_arguments_value == null ? 0 : p_sqlExecuteProcedure_arguments_value.Count;
			Foreach2:
			cursor_1c3eedcb788f43fcbdd3d3d10db7d670_.c.Save();
			var out_options = this.ExecuteBodyOptions(cursor_1c3eedcb788f43fcbdd3d3d10db7d670_.c.CreateFragment());
			// A failed option is rolled back and ends the loop; options repeat until one does not
			// match.
			if(Zenletia.Matchine.Runtime.FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail(options = out_options))
			{ cursor_1c3eedcb788f43fcbdd3d3d10db7d670_.c.Rollback(); goto DoneForeach4;}
			cursor_1c3eedcb788f43fcbdd3d3d10db7d670_.c.Sync(); cursor_1c3eedcb788f43fcbdd3d3d10db7d670_.c.Commit();

			Zenletia.Matchine.Runtime.MatcherOps.AddBinding<Miberia.AnsiSql.AST.SqlExecuteBodyOption, Miberia.AnsiSql.AST.SqlExecuteBodyOption>(ref p_sqlExecuteProcedure_arguments_value, options);
			count372 = p_sqlExecuteProcedure_arguments_value == null ? 0 : p_sqlExecuteProcedure_arguments_value.Count;
			goto Foreach2;
			DoneForeach4:
			Zenletia.Matchine.Runtime.MatcherOps.SetLength(p_sqlExecuteProcedure_arguments_value, count372);
			// The expression and the option list, which is null when empty, both go to
			// CreateExecuteBodyExpr.
			cursor_1c3eedcb788f43fcbdd3d3d10db7d670_.c.SyncParent(); return CreateExecuteBodyExpr(p_sqlExecuteBodyExpr_value, p_sqlExecuteProcedure_arguments_value);_catλ21_: cursor_1c3eedcb788f43fcbdd3d3d10db7d670_.c.Reset(cursor_mark_1c3eedcb788f43fcbdd3d3d10db7d670_);

			return null;
		}

		/// <summary>
		/// Rule SqlExecuteBodyOption, with four alternatives tried in this order: Descriptor, Into,
		/// Using and ArgumentList, each wrapped by its own Create* factory. Every failed
		/// alternative resets the cursor to its start before the next allocation, so each one sees
		/// the same input. When all four fail, the method returns null.
		/// </summary>
		protected virtual Miberia.AnsiSql.AST.SqlExecuteBodyOption ExecuteBodyOptions(in Zenletia.Matchine.Runtime.Collections.Fragment<Zenletia.Parsers.Coco.Token> s)
		{
			Zenletia.Matchine.Runtime.CursorForFragment<Zenletia.Parsers.Coco.Token> cursor_1c3eedcb788f43fcbdd3d3d10db7d670_;
			cursor_1c3eedcb788f43fcbdd3d3d10db7d670_ = default(Zenletia.Matchine.Runtime.CursorForFragment<Zenletia.Parsers.Coco.Token>);
			int cursor_mark_1c3eedcb788f43fcbdd3d3d10db7d670_ = 0;
			Miberia.AnsiSql.AST.SqlDescriptor sqlDescriptor = null;
			Miberia.AnsiSql.AST.SqlDescriptor p_sqlDescriptor_value = null;

			// If 1c3eedcb788f43fcbdd3d3d10db7d670_: SqlExecuteBodyOption -> SqlDescriptor
			if( !s.MλAlloc(ref cursor_1c3eedcb788f43fcbdd3d3d10db7d670_) ) goto _catλ22_;
			cursor_mark_1c3eedcb788f43fcbdd3d3d10db7d670_ = cursor_1c3eedcb788f43fcbdd3d3d10db7d670_.c.RootIndex;

			// SqlDescriptor
			cursor_1c3eedcb788f43fcbdd3d3d10db7d670_.c.Save();
			var out_sqlDescriptor = this.Descriptor(cursor_1c3eedcb788f43fcbdd3d3d10db7d670_.c.CreateFragment());
			if(Zenletia.Matchine.Runtime.FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail(sqlDescriptor = out_sqlDescriptor))
			{ cursor_1c3eedcb788f43fcbdd3d3d10db7d670_.c.Rollback(); goto _catλ22_; }
			cursor_1c3eedcb788f43fcbdd3d3d10db7d670_.c.Sync(); cursor_1c3eedcb788f43fcbdd3d3d10db7d670_.c.Commit();

			p_sqlDescriptor_value = sqlDescriptor;

			// Descriptor matched: wrap it and return. Otherwise _catλ22_ resets the cursor and the
			// INTO form is tried.
			cursor_1c3eedcb788f43fcbdd3d3d10db7d670_.c.SyncParent(); return CreateExecuteBodyDescriptor(p_sqlDescriptor_value); _catλ22_: cursor_1c3eedcb788f43fcbdd3d3d10db7d670_.c.Reset(cursor_mark_1c3eedcb788f43fcbdd3d3d10db7d670_);

			// If 181dda2f227349b2af0837b3dfdd38e7_: SqlExecuteBodyOption -> SqlInto
			Miberia.AnsiSql.AST.SqlInto p_sqlInto_value = null;
			Miberia.AnsiSql.AST.SqlInto sqlInto = null;
			if( !s.MλAlloc(ref cursor_1c3eedcb788f43fcbdd3d3d10db7d670_) ) goto _catλ23_;
			cursor_mark_1c3eedcb788f43fcbdd3d3d10db7d670_ = cursor_1c3eedcb788f43fcbdd3d3d10db7d670_.c.RootIndex;

			// Sequence 181dda2f227349b2af0837b3dfdd38e7_
			// SqlInto
			cursor_1c3eedcb788f43fcbdd3d3d10db7d670_.c.Save();
			var out_sqlInto = this.Into(cursor_1c3eedcb788f43fcbdd3d3d10db7d670_.c.CreateFragment());
			if(Zenletia.Matchine.Runtime.FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail(sqlInto = out_sqlInto))
			{ cursor_1c3eedcb788f43fcbdd3d3d10db7d670_.c.Rollback(); goto _catλ23_; }
			cursor_1c3eedcb788f43fcbdd3d3d10db7d670_.c.Sync(); cursor_1c3eedcb788f43fcbdd3d3d10db7d670_.c.Commit();

			p_sqlInto_value = sqlInto;

			// Otherwise the cursor is reset and the using form is tried.
			cursor_1c3eedcb788f43fcbdd3d3d10db7d670_.c.SyncParent(); return CreateExecuteBodyInto(p_sqlInto_value); _catλ23_: cursor_1c3eedcb788f43fcbdd3d3d10db7d670_.c.Reset(cursor_mark_1c3eedcb788f43fcbdd3d3d10db7d670_);

			// If 1c3eedcb788f43fcbdd3d3d10db7d670_: SqlExecuteBodyOption -> SqlUsing
			Miberia.AnsiSql.AST.SqlUsing p_sqlUsing_value = null;
			Miberia.AnsiSql.AST.SqlUsing sqlUsing = null;
			if( !s.MλAlloc(ref cursor_1c3eedcb788f43fcbdd3d3d10db7d670_) ) goto _catλ24_;
			cursor_mark_1c3eedcb788f43fcbdd3d3d10db7d670_ = cursor_1c3eedcb788f43fcbdd3d3d10db7d670_.c.RootIndex;

			// SqlUsing
			cursor_1c3eedcb788f43fcbdd3d3d10db7d670_.c.Save();
			var out_sqlUsing = this.Using(cursor_1c3eedcb788f43fcbdd3d3d10db7d670_.c.CreateFragment());
			if(Zenletia.Matchine.Runtime.FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail(sqlUsing = out_sqlUsing))
			{ cursor_1c3eedcb788f43fcbdd3d3d10db7d670_.c.Rollback(); goto _catλ24_; }
			cursor_1c3eedcb788f43fcbdd3d3d10db7d670_.c.Sync(); cursor_1c3eedcb788f43fcbdd3d3d10db7d670_.c.Commit();

			p_sqlUsing_value = sqlUsing;

			// Otherwise the cursor is reset and an argument list, the last alternative, is tried.
			cursor_1c3eedcb788f43fcbdd3d3d10db7d670_.c.SyncParent(); return CreateExecuteBodyUsing(p_sqlUsing_value); _catλ24_: cursor_1c3eedcb788f43fcbdd3d3d10db7d670_.c.Reset(cursor_mark_1c3eedcb788f43fcbdd3d3d10db7d670_);

			// If 1c3eedcb788f43fcbdd3d3d10db7d670_: SqlExecuteBodyOption -> SqlArgumentList
			Miberia.AnsiSql.AST.SqlArgumentList p_sqlArgumentList_value = null;
			Miberia.AnsiSql.AST.SqlArgumentList sqlArgumentList = null;
			if( !s.MλAlloc(ref cursor_1c3eedcb788f43fcbdd3d3d10db7d670_) ) goto _catλ25_;
			cursor_mark_1c3eedcb788f43fcbdd3d3d10db7d670_ = cursor_1c3eedcb788f43fcbdd3d3d10db7d670_.c.RootIndex;

			// SqlArgumentList
			cursor_1c3eedcb788f43fcbdd3d3d10db7d670_.c.Save();
			var out_sqlArgumentList = this.ArgumentList(cursor_1c3eedcb788f43fcbdd3d3d10db7d670_.c.CreateFragment());
			if(Zenletia.Matchine.Runtime.FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail(sqlArgumentList = out_sqlArgumentList))
			{ cursor_1c3eedcb788f43fcbdd3d3d10db7d670_.c.Rollback(); goto _catλ25_; }
			cursor_1c3eedcb788f43fcbdd3d3d10db7d670_.c.Sync(); cursor_1c3eedcb788f43fcbdd3d3d10db7d670_.c.Commit();

			p_sqlArgumentList_value = sqlArgumentList;

			cursor_1c3eedcb788f43fcbdd3d3d10db7d670_.c.SyncParent(); return CreateExecuteBodyArgumentList(p_sqlArgumentList_value); _catλ25_: cursor_1c3eedcb788f43fcbdd3d3d10db7d670_.c.Reset(cursor_mark_1c3eedcb788f43fcbdd3d3d10db7d670_);

			// No option form matched.
			return null;
		}

		/// <summary>
		/// Rule SqlExecuteImmediate -&gt; ( EXECUTE | EXEC ) IMMEDIATE; it returns
		/// CreateExecuteImmediate with the first keyword token as constant and the IMMEDIATE token
		/// as token. Trace for EXEC IMMEDIATE: EXECUTE fails on EXEC, bit 1 is set, EXEC matches,
		/// the cursor moves on to IMMEDIATE, which matches, and control reaches _doneλ27_.
		/// </summary>
		protected virtual Miberia.AnsiSql.AST.SqlExecuteImmediate ExecuteImmediate(in Zenletia.Matchine.Runtime.Collections.Fragment<Zenletia.Parsers.Coco.Token> s)
		{
			Zenletia.Matchine.Runtime.CursorForFragment<Zenletia.Parsers.Coco.Token> cursor_1c3eedcb788f43fcbdd3d3d10db7d670_;
			cursor_1c3eedcb788f43fcbdd3d3d10db7d670_ = default(Zenletia.Matchine.Runtime.CursorForFragment<Zenletia.Parsers.Coco.Token>);
			uint cursor_domain_1c3eedcb788f43fcbdd3d3d10db7d670_ = 0;
			int cursor_mark_1c3eedcb788f43fcbdd3d3d10db7d670_ = 0;
			Zenletia.Parsers.Coco.Token constant = null;
			Zenletia.Parsers.Coco.Token token = null;

			// If 181dda2f227349b2af0837b3dfdd38e7_: SqlExecuteImmediate -> ( Token.Type(_execute) | Token.Type(_exec) ) Token.Type(_immediate)
			if( !s.MλAlloc(ref cursor_1c3eedcb788f43fcbdd3d3d10db7d670_) ) goto _altλ28_;
			cursor_mark_1c3eedcb788f43fcbdd3d3d10db7d670_ = cursor_1c3eedcb788f43fcbdd3d3d10db7d670_.c.RootIndex;
			if (!cursor_1c3eedcb788f43fcbdd3d3d10db7d670_.c.MoveNext()) goto _catλ26_;
			// The position of the first keyword is saved, and bit 1 is cleared on the next line,
			// before the keyword alternatives are tried.
			cursor_1c3eedcb788f43fcbdd3d3d10db7d670_.c.Save();
			cursor_domain_1c3eedcb788f43fcbdd3d3d10db7d670_ &= ~1u;
			if (!(((object) cursor_1c3eedcb788f43fcbdd3d3d10db7d670_.c.Value) is null ? false : cursor_1c3eedcb788f43fcbdd3d3d10db7d670_.c.Value.MλMatch<Zenletia.Matchine.Runtime.Matcher.RObjectType>(Tokens._EXECUTE, this, default(Zenletia.Matchine.Runtime.Matcher.RObjectType))))
			{
			this.MλFailed(cursor_1c3eedcb788f43fcbdd3d3d10db7d670_.c.Value);
			goto _altλ29_;
			}
			this.MλMatched(cursor_1c3eedcb788f43fcbdd3d3d10db7d670_.c.Value);
			// Both keyword branches meet here to bind the first token, and then require IMMEDIATE
			// directly after it.
			_mtc_label_L29_:
			constant = cursor_1c3eedcb788f43fcbdd3d3d10db7d670_.c.Value;
			// Token.Type(_immediate)
			if (cursor_1c3eedcb788f43fcbdd3d3d10db7d670_.c.MoveNext())
			{
			// A missing or non-IMMEDIATE second token leaves this block and reaches _altλ28_,
			// which restores the cursor to the saved first keyword.
			if (!(((object) cursor_1c3eedcb788f43fcbdd3d3d10db7d670_.c.Value) is null ? false : cursor_1c3eedcb788f43fcbdd3d3d10db7d670_.c.Value.MλMatch<Zenletia.Matchine.Runtime.Matcher.RObjectType>(Tokens._IMMEDIATE, this, default(Zenletia.Matchine.Runtime.Matcher.RObjectType))))
			{
			this.MλFailed(cursor_1c3eedcb788f43fcbdd3d3d10db7d670_.c.Value);
			}
			else
			{
			this.MλMatched(cursor_1c3eedcb788f43fcbdd3d3d10db7d670_.c.Value);
			token = cursor_1c3eedcb788f43fcbdd3d3d10db7d670_.c.Value;
			goto _doneλ27_;
			}
			}
			// For EXECUTE not followed by IMMEDIATE, the restored token is then tested against
			// EXEC, fails, and the rule returns null.
			_altλ28_: cursor_1c3eedcb788f43fcbdd3d3d10db7d670_.c.Restore();
			_altλ29_:
			if ((cursor_domain_1c3eedcb788f43fcbdd3d3d10db7d670_ & 1u) == 0u)
			{
			// Bit 1 limits the EXEC attempt to one. For EXEC followed by something other than
			// IMMEDIATE, the bit is already set on the second arrival, so the method rolls back,
			// resets and returns null instead of retrying.
			cursor_domain_1c3eedcb788f43fcbdd3d3d10db7d670_ |= 1u;
			if ((((object) cursor_1c3eedcb788f43fcbdd3d3d10db7d670_.c.Value) is null ? false : cursor_1c3eedcb788f43fcbdd3d3d10db7d670_.c.Value.MλMatch<Zenletia.Matchine.Runtime.Matcher.RObjectType>(Tokens._EXEC, this, default(Zenletia.Matchine.Runtime.Matcher.RObjectType))))
			{
			this.MλMatched(cursor_1c3eedcb788f43fcbdd3d3d10db7d670_.c.Value);
			goto _mtc_label_L29_;
			}
			this.MλFailed(cursor_1c3eedcb788f43fcbdd3d3d10db7d670_.c.Value);
			}
			cursor_1c3eedcb788f43fcbdd3d3d10db7d670_.c.Rollback();
			_catλ26_: cursor_1c3eedcb788f43fcbdd3d3d10db7d670_.c.Reset(cursor_mark_1c3eedcb788f43fcbdd3d3d10db7d670_);
			return null;
			_doneλ27_: cursor_1c3eedcb788f43fcbdd3d3d10db7d670_.c.SyncParent(); return CreateExecuteImmediate(constant, token);
		}

		/// <summary>
		/// Rule SqlStatementName: a qualified name, wrapped by CreateStatementName, is tried before
		/// the extended form, wrapped by CreateStatementNameExt; null is returned when neither
		/// parses.
		/// </summary>
		protected virtual Miberia.AnsiSql.AST.SqlStatementName StatementName(in Zenletia.Matchine.Runtime.Collections.Fragment<Zenletia.Parsers.Coco.Token> s)
		{
			Zenletia.Matchine.Runtime.CursorForFragment<Zenletia.Parsers.Coco.Token> cursor_1c3eedcb788f43fcbdd3d3d10db7d670_;
			cursor_1c3eedcb788f43fcbdd3d3d10db7d670_ = default(Zenletia.Matchine.Runtime.CursorForFragment<Zenletia.Parsers.Coco.Token>);
			int cursor_mark_1c3eedcb788f43fcbdd3d3d10db7d670_ = 0;
			Miberia.AnsiSql.AST.SqlExpr sqlExpr = null;
			Miberia.AnsiSql.AST.SqlExpr p_sqlExecuteBodyExpr_value = null;

			// If 181dda2f227349b2af0837b3dfdd38e7_: SqlStatementName -> SqlQualifiedName
			if( !s.MλAlloc(ref cursor_1c3eedcb788f43fcbdd3d3d10db7d670_) ) goto _catλ34_;
			cursor_mark_1c3eedcb788f43fcbdd3d3d10db7d670_ = cursor_1c3eedcb788f43fcbdd3d3d10db7d670_.c.RootIndex;

			// SqlQualifiedName
			cursor_1c3eedcb788f43fcbdd3d3d10db7d670_.c.Save();
			var out_sqlExpr = this.QualifiedNameExpr(cursor_1c3eedcb788f43fcbdd3d3d10db7d670_.c.CreateFragment());
			if(Zenletia.Matchine.Runtime.FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail(sqlExpr = out_sqlExpr))
			{ cursor_1c3eedcb788f43fcbdd3d3d10db7d670_.c.Rollback(); goto _catλ34_; }
			cursor_1c3eedcb788f43fcbdd3d3d10db7d670_.c.Sync(); cursor_1c3eedcb788f43fcbdd3d3d10db7d670_.c.Commit();

			p_sqlExecuteBodyExpr_value = sqlExpr;

			// On failure, _catλ34_ resets to the start so ExtendedStatementName sees the same
			// tokens.
			cursor_1c3eedcb788f43fcbdd3d3d10db7d670_.c.SyncParent(); return CreateStatementName(p_sqlExecuteBodyExpr_value); _catλ34_: cursor_1c3eedcb788f43fcbdd3d3d10db7d670_.c.Reset(cursor_mark_1c3eedcb788f43fcbdd3d3d10db7d670_);

			// If xxx2d9f4b3b4b4878bc1b1b288b7ee2: SqlStatementName -> SqlExtendedStatementName
			Miberia.AnsiSql.AST.SqlExtendedStatementName sqlExtendedStatementName = null;
			if( !s.MλAlloc(ref cursor_1c3eedcb788f43fcbdd3d3d10db7d670_) ) goto _catλ35_;
			cursor_mark_1c3eedcb788f43fcbdd3d3d10db7d670_ = cursor_1c3eedcb788f43fcbdd3d3d10db7d670_.c.RootIndex;

			// SqlExtendedStatementName
			cursor_1c3eedcb788f43fcbdd3d3d10db7d670_.c.Save();
			var out_sqlExtendedStatementName = this.ExtendedStatementName(cursor_1c3eedcb788f43fcbdd3d3d10db7d670_.c.CreateFragment());
			if(Zenletia.Matchine.Runtime.FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail(sqlExtendedStatementName = out_sqlExtendedStatementName))
			{ cursor_1c3eedcb788f43fcbdd3d3d10db7d670_.c.Rollback(); goto _catλ35_; }
			cursor_1c3eedcb788f43fcbdd3d3d10db7d670_.c.Sync(); cursor_1c3eedcb788f43fcbdd3d3d10db7d670_.c.Commit();

			cursor_1c3eedcb788f43fcbdd3d3d10db7d670_.c.SyncParent(); return CreateStatementNameExt(sqlExtendedStatementName); _catλ35_: cursor_1c3eedcb788f43fcbdd3d3d10db7d670_.c.Reset(cursor_mark_1c3eedcb788f43fcbdd3d3d10db7d670_);

			return null;
		}

		/// <summary>
		/// Rule SqlExtendedStatementName -&gt; SqlScopeOptionKeyword? SqlSimpleValueSpecification.
		/// The keyword is tried first; if it is absent, or the value after it fails, the rule
		/// retries once without the keyword from the restored position, so the value parser then
		/// sees the token the keyword rule had taken. Example: GLOBAL followed by a value yields
		/// CreateExtendedStatementName(GLOBAL node, value), while a lone value yields a null scope.
		/// </summary>
		protected virtual Miberia.AnsiSql.AST.SqlExtendedStatementName ExtendedStatementName(in Zenletia.Matchine.Runtime.Collections.Fragment<Zenletia.Parsers.Coco.Token> s)
		{
			Zenletia.Matchine.Runtime.CursorForFragment<Zenletia.Parsers.Coco.Token> cursor_481afc4dc0324832bde315b881cd0d32_;
			cursor_481afc4dc0324832bde315b881cd0d32_ = default(Zenletia.Matchine.Runtime.CursorForFragment<Zenletia.Parsers.Coco.Token>);
			uint cursor_domain_481afc4dc0324832bde315b881cd0d32_ = 0;
			int cursor_mark_481afc4dc0324832bde315b881cd0d32_ = 0;
			Miberia.AnsiSql.AST.SqlScopeOptionKeyword scopeOption = null;
			Miberia.AnsiSql.AST.SqlScopeOptionKeyword p_scopeOption_value = null;
			Miberia.AnsiSql.AST.SqlSimpleValueSpecification simpleValue = null;
			Miberia.AnsiSql.AST.SqlSimpleValueSpecification p_simpleValue_value = null;
			Miberia.AnsiSql.AST.SqlScopeOptionKeyword cursor_scopeOption_481afc4dc0324832bde315b881cd0d32_ = p_scopeOption_value;

			// If 481afc4dc0324832bde315b881cd0d32_: SqlExtendedStatementName -> SqlScopeOptionKeyword? SqlSimpleValueSpecification
			if( !s.MλAlloc(ref cursor_481afc4dc0324832bde315b881cd0d32_) ) goto _optλ37_;
			cursor_mark_481afc4dc0324832bde315b881cd0d32_ = cursor_481afc4dc0324832bde315b881cd0d32_.c.RootIndex;

			// Sequence 481afc4dc0324832bde315b881cd0d32_
			// SqlScopeOptionKeyword?
			cursor_481afc4dc0324832bde315b881cd0d32_.c.Save();
			// Clearing bit 1 arms the single retry without the keyword at _optλ37_.
			cursor_domain_481afc4dc0324832bde315b881cd0d32_ &= ~1u;
			// Snapshot of the scope value, restored when the keyword is dropped.
			cursor_scopeOption_481afc4dc0324832bde315b881cd0d32_ = p_scopeOption_value;
			cursor_481afc4dc0324832bde315b881cd0d32_.c.Save();
			var out_scopeOption = this.ScopeOptionKeyword(cursor_481afc4dc0324832bde315b881cd0d32_.c.CreateFragment());
			// A missing keyword is rolled back and handled by _optλ37_, which restarts at the
			// value part with no scope.
			if(Zenletia.Matchine.Runtime.FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail(scopeOption = out_scopeOption))
			{ cursor_481afc4dc0324832bde315b881cd0d32_.c.Rollback(); goto _optλ37_; }
			cursor_481afc4dc0324832bde315b881cd0d32_.c.Sync(); cursor_481afc4dc0324832bde315b881cd0d32_.c.Commit();
			p_scopeOption_value = scopeOption;

			_mtc_label_L37_:
			// SqlSimpleValueSpecification
			cursor_481afc4dc0324832bde315b881cd0d32_.c.Save();
			var out_simpleValue = this.SimpleValueSpecification(cursor_481afc4dc0324832bde315b881cd0d32_.c.CreateFragment());
			// If the value fails, control also goes to _optλ37_: on the first failure with a
			// keyword bound, the keyword is dropped and the value is tried again. Once bit 1 is
			// set, a failure ends the rule.
			if(Zenletia.Matchine.Runtime.FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail(simpleValue = out_simpleValue))
			{ cursor_481afc4dc0324832bde315b881cd0d32_.c.Rollback(); goto _optλ37_; }
			cursor_481afc4dc0324832bde315b881cd0d32_.c.Sync(); cursor_481afc4dc0324832bde315b881cd0d32_.c.Commit();

			p_simpleValue_value = simpleValue;

			cursor_481afc4dc0324832bde315b881cd0d32_.c.SyncParent(); return CreateExtendedStatementName(p_scopeOption_value, p_simpleValue_value);

			_optλ37_:
			if ((cursor_domain_481afc4dc0324832bde315b881cd0d32_ & 1u) == 0u)
			{
			// Mark the retry as used, restore the cursor and reset the scope to its snapshot
			// before parsing the value again.
			cursor_domain_481afc4dc0324832bde315b881cd0d32_ |= 1u;
			cursor_481afc4dc0324832bde315b881cd0d32_.c.Restore();
			p_scopeOption_value = cursor_scopeOption_481afc4dc0324832bde315b881cd0d32_;
			goto _mtc_label_L37_;
			}
			// Second failure: roll back, reset to the start index and return null.
			cursor_481afc4dc0324832bde315b881cd0d32_.c.Rollback();
			cursor_481afc4dc0324832bde315b881cd0d32_.c.Reset(cursor_mark_481afc4dc0324832bde315b881cd0d32_);
			return null;
		}
		
		/// <summary>
		/// Accepts a single GLOBAL or LOCAL token, testing GLOBAL first, and converts it with
		/// ToScopeOptionKey. With no token, or any other token, the cursor is reset and null is
		/// returned.
		/// </summary>
		protected virtual Miberia.AnsiSql.AST.SqlScopeOptionKeyword ScopeOptionKeyword(in Zenletia.Matchine.Runtime.Collections.Fragment<Zenletia.Parsers.Coco.Token> s)
		{
			Zenletia.Matchine.Runtime.CursorForFragment<Zenletia.Parsers.Coco.Token> cursor_1c3eedcb788f43fcbdd3d3d10db7d670_;
			cursor_1c3eedcb788f43fcbdd3d3d10db7d670_ = default(Zenletia.Matchine.Runtime.CursorForFragment<Zenletia.Parsers.Coco.Token>);
			uint cursor_domain_1c3eedcb788f43fcbdd3d3d10db7d670_ = 0;
			int cursor_mark_1c3eedcb788f43fcbdd3d3d10db7d670_ = 0;
			Zenletia.Parsers.Coco.Token constant = null;

			// If 1c3eedcb788f43fcbdd3d3d10db7d670_: SqlScopeOptionKeyword -> Token.Type(_global) | Token.Type(_local)
			if( !s.MλAlloc(ref cursor_1c3eedcb788f43fcbdd3d3d10db7d670_) ) goto _tryλ;
			cursor_mark_1c3eedcb788f43fcbdd3d3d10db7d670_ = cursor_1c3eedcb788f43fcbdd3d3d10db7d670_.c.RootIndex;
			if (!cursor_1c3eedcb788f43fcbdd3d3d10db7d670_.c.MoveNext()) goto _catλ40_;
			cursor_1c3eedcb788f43fcbdd3d3d10db7d670_.c.Save();
			cursor_domain_1c3eedcb788f43fcbdd3d3d10db7d670_ &= ~1u;
			if (!(((object) cursor_1c3eedcb788f43fcbdd3d3d10db7d670_.c.Value) is null ? false : cursor_1c3eedcb788f43fcbdd3d3d10db7d670_.c.Value.MλMatch<Zenletia.Matchine.Runtime.Matcher.RObjectType>(Tokens._GLOBAL, this, default(Zenletia.Matchine.Runtime.Matcher.RObjectType))))
			{
			this.MλFailed(cursor_1c3eedcb788f43fcbdd3d3d10db7d670_.c.Value);
			goto _altλ42_;
			}
			this.MλMatched(cursor_1c3eedcb788f43fcbdd3d3d10db7d670_.c.Value);
			_mtc_label_L42_:
			constant = cursor_1c3eedcb788f43fcbdd3d3d10db7d670_.c.Value;
			goto _altλ43_;
			_altλ42_:
			if ((cursor_domain_1c3eedcb788f43fcbdd3d3d10db7d670_ & 1u) == 0u)
			{
			// Bit 1 lets the LOCAL test run once on the same token.
			cursor_domain_1c3eedcb788f43fcbdd3d3d10db7d670_ |= 1u;
			if ((((object) cursor_1c3eedcb788f43fcbdd3d3d10db7d670_.c.Value) is null ? false : cursor_1c3eedcb788f43fcbdd3d3d10db7d670_.c.Value.MλMatch<Zenletia.Matchine.Runtime.Matcher.RObjectType>(Tokens._LOCAL, this, default(Zenletia.Matchine.Runtime.Matcher.RObjectType))))
			{
			this.MλMatched(cursor_1c3eedcb788f43fcbdd3d3d10db7d670_.c.Value);
			goto _mtc_label_L42_;
			}
			this.MλFailed(cursor_1c3eedcb788f43fcbdd3d3d10db7d670_.c.Value);
			}
			cursor_1c3eedcb788f43fcbdd3d3d10db7d670_.c.Rollback();
			_catλ40_: cursor_1c3eedcb788f43fcbdd3d3d10db7d670_.c.Reset(cursor_mark_1c3eedcb788f43fcbdd3d3d10db7d670_);
			return null;
			_tryλ: cursor_1c3eedcb788f43fcbdd3d3d10db7d670_.c.Restore();
			goto _altλ42_;
			// The matched keyword token is passed to ToScopeOptionKey after SyncParent.
			_altλ43_:
			cursor_1c3eedcb788f43fcbdd3d3d10db7d670_.c.SyncParent(); return ToScopeOptionKey(constant);
		}
	}
}
