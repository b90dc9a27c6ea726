/*
 * Parses DB2's JSON_EXISTS and XMLEXISTS predicates and their sub-clauses as methods of Db2Parser,
 * each walking a token cursor over the fragment it is given. JsonExistsFunction calls
 * FormatJsonBson and OnErrorClause. XmlExistsFunction calls XmlExistsPassing, which reads a
 * comma-separated list through XQueryArgument. Each method matches its required tokens in order
 * and tries optional parts between c.Save() and c.Commit() or c.Rollback(). A bitmask l records
 * which fallbacks have been taken, so each alternative is attempted once. On success SyncParent
 * runs and a Create factory builds the node; otherwise the cursor is reset to p and null is
 * returned.
 */
using System;
using System.Collections.Generic;
using Zenletia.Parsers.Coco;
using Zenletia.Matchine.Runtime;
using Zenletia.Matchine.Runtime.Collections;
using Zenletia.Matchine.Runtime.Matcher;
using Zenletia.Matchine.Runtime.FailTest.AnyTypeButStructMatch;
using Zenletia.Matchine.Runtime.FailTest.Nullable;
using Zenletia.Common.Tools.Parser;
using Miberia.AnsiSql.Parser;
using Miberia.AnsiSql.AST;
using Miberia.DB2.Sql.Ast;

// Parser ---------------------------
namespace Miberia.DB2.Sql.Parser {
	public partial class Db2Parser : SqlParser {
		/* 1 */
		protected virtual Db2FormatJsonBson FormatJsonBson(in Fragment<Token> s) {
			// Matches FORMAT followed by JSON or BSON; r keeps FORMAT and t keeps the second word.
			// Example: for FORMAT BSON the JSON test fails, end1 sets bit 1 and BSON matches,
			// jumping to _0 so t = BSON.
			var c = new CursorForFragment<Token>();
			uint l = 0;
			int p = 0;
			Token r = null;
			Token t = null;
			if (!s.Alloc(out c)) goto _fail_restore;
			p = c.RootIndex;
			if (!c.MoveNext()) goto end0;
			if (c.Value == null || !c.Value.Match(Miberia.AnsiSql.Parser.Tokens._FORMAT, this, default(RObjectType))) { Failed(c.Value); goto end0; }
			Matched(c.Value);
			r = c.Value;
			if (!c.MoveNext()) goto end0;
			// Save marks the position before the JSON/BSON choice; -2 is ~1, so this clears bit 1,
			// leaving the BSON alternative untried.
			c.Save(); l &= unchecked((uint)-2);
			if (c.Value == null || !c.Value.Match(Miberia.AnsiSql.Parser.Tokens._JSON, this, default(RObjectType))) { Failed(c.Value); goto end1; }
			Matched(c.Value);
			_0: t = c.Value; goto _ok;
			// Bit 1 limits the BSON fallback to one attempt; after it fails, Rollback and Reset(p)
			// lead to the null return.
			end1: if ((l & 1) == 0) {
				l |= 1;
				if (c.Value != null && c.Value.Match(Tokens._BSON, this, default(RObjectType))) { Matched(c.Value); goto _0; }
				else Failed(c.Value);
			}
			c.Rollback();
			end0: c.Reset(p);
			goto END;
			_fail_restore: c.Restore();
			goto end1;
			_ok:
			c.SyncParent();
			return CreateFormatJsonBson(r, t);
			END:
			return null;
		}
		/* 2 */
		protected virtual Db2OnErrorClause OnErrorClause(in Fragment<Token> s) {
			// Matches FALSE, TRUE, UNKNOWN or ERROR followed by ON ERROR; r holds the first word,
			// t holds ON and w holds the final ERROR. Example: for TRUE ON ERROR the FALSE test
			// fails, end1 sets bit 1, TRUE matches and jumps to _0, then ON and ERROR are read.
			var c = new CursorForFragment<Token>();
			uint l = 0;
			int p = 0;
			Token r = null;
			Token t = null;
			Token w = null;
			if (!s.Alloc(out c)) goto _fail;
			p = c.RootIndex;
			if (!c.MoveNext()) goto end0;
			// Bits 1, 2 and 4 stand for the fallback alternatives TRUE, UNKNOWN and ERROR; FALSE
			// is tried first without a bit.
			c.Save(); l &=unchecked(~(uint)4); l &=unchecked(~(uint)2); l &= unchecked(~(uint)1);
			if (c.Value == null || !c.Value.Match(Miberia.AnsiSql.Parser.Tokens._FALSE, this, default(RObjectType))) { Failed(c.Value); goto end1; }
			Matched(c.Value);
			_0: r = c.Value;
			if (!c.MoveNext()) goto _fail;
			if (c.Value == null || !c.Value.Match(Miberia.AnsiSql.Parser.Tokens._ON, this, default(RObjectType))) { Failed(c.Value); goto _fail; }
			Matched(c.Value);
			t = c.Value;
			if (!c.MoveNext()) goto _fail;
			if (c.Value == null || !c.Value.Match(Miberia.AnsiSql.Parser.Tokens._ERROR, this, default(RObjectType))) { Failed(c.Value); goto _fail; }
			Matched(c.Value);
			w = c.Value;
			goto _ok;
			// If ON or ERROR does not follow a first word, Restore returns the cursor and the
			// alternatives not yet tried are tested in order; once all three bits are set, the
			// method ends with null.
			_fail: c.Restore();
			end1: if ((l & 1) == 0) {
				l |= 1;
				if (c.Value != null && c.Value.Match(Miberia.AnsiSql.Parser.Tokens._TRUE, this, default(RObjectType))) { Matched(c.Value); goto _0; }
				else Failed(c.Value);
			}
			if ((l & 2) == 0) {
				l |= 2;
				if (c.Value != null && c.Value.Match(Miberia.AnsiSql.Parser.Tokens._UNKNOWN, this, default(RObjectType))) { Matched(c.Value); goto _0; }
				else Failed(c.Value);
			}
			if ((l & 4) == 0) {
				l |= 4;
				if (c.Value != null && c.Value.Match(Miberia.AnsiSql.Parser.Tokens._ERROR, this, default(RObjectType))) { Matched(c.Value); goto _0; }
				else Failed(c.Value);
			}
			c.Rollback();
			end0: c.Reset(p);
			goto END;
			_ok:
			c.SyncParent();
			return CreateOnErrorClause(r, t, w);
			END:
			return null;
		}
		/* 3 */
		protected virtual Db2JsonExistsFunction JsonExistsFunction(in Fragment<Token> s) {
			// Matches JSON_EXISTS ( expression [FORMAT JSON|BSON] , expression [AS clause] [ON
			// ERROR clause] ). The factory receives the keyword, LPAR, both expressions, the
			// comma, the optional parts and RPAR.
			var c = new CursorForFragment<Token>();
			uint l = 0;
			int p = 0;
			Token r = null;
			Token t = null;
			SqlExpr w = null;
			SqlExpr @as = null;
			Db2FormatJsonBson by = null;
			Db2FormatJsonBson cd = null;
			Token ch = null;
			SqlExpr @do = null;
			SqlExpr en = null;
			SqlAsClause fd = null;
			SqlAsClause fl = null;
			Db2OnErrorClause fm = null;
			Db2OnErrorClause fn = null;
			Token fo = null;
			// fp, fq and fr are backups of the optional results, refreshed before each attempt so
			// a fallback can put the value back.
			var fp = fn;
			var fq = fl;
			var fr = cd;
			if (!s.Alloc(out c)) goto end1;
			p = c.RootIndex;
			if (!c.MoveNext()) goto end0;
			if (c.Value == null || !c.Value.Match(Tokens._JSON_EXISTS, this, default(RObjectType))) { Failed(c.Value); goto end0; }
			Matched(c.Value);
			r = c.Value;
			if (!c.MoveNext()) goto end0;
			if (c.Value == null || !c.Value.Match(Miberia.AnsiSql.Parser.Tokens._LPAR, this, default(RObjectType))) { Failed(c.Value); goto end0; }
			Matched(c.Value);
			t = c.Value;
			c.Save();
			{
			var s1 = c.CreateFragment();
			w = Expression(ref s1);
			// The first expression is required; if it fails, the whole function fails with no
			// fallback.
			if (w.IsFail()) { c.Rollback(); goto end0; }
			c.Sync(); c.Commit();
			} @as = w;
			c.Save();
			// Bit 4 tracks the FORMAT clause, bit 2 the AS clause and bit 1 the ON ERROR clause; a
			// clear bit means that optional part may still be dropped on backtracking.
			l &= unchecked(~(uint)4);
			fr = cd;
			c.Save();
			{
			var s1 = c.CreateFragment();
			by = FormatJsonBson(in s1);
			if (by.IsFail()) { c.Rollback(); goto end3; }
			c.Sync(); c.Commit();
			} cd = by;
			// _0 is where parsing resumes whether the FORMAT clause was kept or dropped, so a
			// missing comma after FORMAT retries here without it.
			_0:
			if (!c.MoveNext()) goto end3;
			if (c.Value == null || !c.Value.Match(Miberia.AnsiSql.Parser.Tokens._COMMA, this, default(RObjectType))) { Failed(c.Value); goto end3; }
			Matched(c.Value);
			ch = c.Value;
			c.Save();
			{
			var s1 = c.CreateFragment();
			@do = Expression(ref s1);
			if (@do.IsFail()) { c.Rollback(); goto end3; }
			c.Sync(); c.Commit();
			} en = @do;
			c.Save();
			// Clearing bit 2 on every pass lets the AS clause be tried again after an outer option
			// is dropped.
			l &= unchecked(~(uint)2);
			fq = fl;
			c.Save();
			{
			var s1 = c.CreateFragment();
			fd = AsClause(ref s1);
			if (fd.IsFail()) { c.Rollback(); goto end2; }
			c.Sync(); c.Commit();
			} fl = fd;
			_1:
			c.Save();
			// Re-entering _1 from end2 clears bit 1, so the ON ERROR clause is attempted again
			// after the AS clause is dropped.
			l &= unchecked(~(uint)1);
			fp = fn;
			c.Save();
			{
			var s1 = c.CreateFragment();
			fm = OnErrorClause(in s1);
			if (fm.IsFail()) { c.Rollback(); goto end1; }
			c.Sync(); c.Commit();
			} fn = fm;
			_2:
			if (!c.MoveNext()) goto end1;
			if (c.Value == null || !c.Value.Match(Miberia.AnsiSql.Parser.Tokens._RPAR, this, default(RObjectType))) { Failed(c.Value); goto end1; }
			Matched(c.Value);
			fo = c.Value;
			goto _ok;
			// Fallbacks run innermost first: if RPAR fails after an ON ERROR clause, end1 drops it
			// and retries RPAR at _2. If that also fails, end2 drops the AS clause and resumes at
			// _1. After that, end3 drops the FORMAT clause and resumes at _0.
			end1: if ((l & 1) == 0) {
				l |= 1;
				c.Restore(); fn = fp; goto _2;
			}
			c.Rollback();
			end2: if ((l & 2) == 0) {
				l |= 2;
				c.Restore(); fl = fq; goto _1;
			}
			c.Rollback();
			end3: if ((l & 4) == 0) {
				l |= 4;
				c.Restore(); cd = fr; goto _0;
			}
			c.Rollback();
			end0: c.Reset(p);
			goto END;
			_ok:
			c.SyncParent();
			return CreateJsonExistsFunction(r, t, @as, cd, ch, en, fl, fn, fo);
			END:
			return null;
		}
		/* 4 */
		protected virtual Db2XmlExistsFunction XmlExistsFunction(in Fragment<Token> s) {
			// Matches XMLEXISTS ( expression [PASSING clause] ) and returns the keyword, LPAR, the
			// expression, the optional passing clause and RPAR.
			var c = new CursorForFragment<Token>();
			uint l = 0;
			int p = 0;
			Token r = null;
			Token t = null;
			SqlExpr w = null;
			SqlExpr @as = null;
			Db2XmlExistsPassing by = null;
			Db2XmlExistsPassing cd = null;
			Token ch = null;
			var @do = cd;
			if (!s.Alloc(out c)) goto end1;
			p = c.RootIndex;
			if (!c.MoveNext()) goto end0;
			if (c.Value == null || !c.Value.Match(Tokens._XMLEXISTS, this, default(RObjectType))) { Failed(c.Value); goto end0; }
			Matched(c.Value);
			r = c.Value;
			if (!c.MoveNext()) goto end0;
			if (c.Value == null || !c.Value.Match(Miberia.AnsiSql.Parser.Tokens._LPAR, this, default(RObjectType))) { Failed(c.Value); goto end0; }
			Matched(c.Value);
			t = c.Value;
			c.Save();
			{
			var s1 = c.CreateFragment();
			w = Expression(ref s1);
			if (w.IsFail()) { c.Rollback(); goto end0; }
			c.Sync(); c.Commit();
			} @as = w;
			c.Save();
			// Bit 1 tracks the optional PASSING clause; @do backs up cd so the fallback can
			// restore it.
			l &= unchecked(~(uint)1);
			@do = cd;
			c.Save();
			{
			var s1 = c.CreateFragment();
			by = XmlExistsPassing(in s1);
			if (by.IsFail()) { c.Rollback(); goto end1; }
			c.Sync(); c.Commit();
			} cd = by;
			_skip0:
			if (!c.MoveNext()) goto end1;
			if (c.Value == null || !c.Value.Match(Miberia.AnsiSql.Parser.Tokens._RPAR, this, default(RObjectType))) { Failed(c.Value); goto end1; }
			Matched(c.Value);
			ch = c.Value;
			goto _ok;
			// Whether the passing clause failed or RPAR failed after it, RPAR is retried once
			// without the passing clause before the method gives up.
			end1: if ((l & 1) == 0) {
				l |= 1;
				c.Restore(); cd = @do; goto _skip0;
			}
			c.Rollback();
			end0: c.Reset(p);
			goto END;
			_ok:
			c.SyncParent();
			return CreateXmlExistsFunction(r, t, @as, cd, ch);
			END:
			return null;
		}
		/* 5 */
		protected virtual Db2XmlExistsPassing XmlExistsPassing(in Fragment<Token> s) {
			// Matches PASSING, an optional BY REF, then XQueryArgument items separated by COMMA.
			// Seq fills by with the arguments and cd with tokens, and the factory gets PASSING,
			// BY, REF and both lists.
			var c = new CursorForFragment<Token>();
			uint l = 0;
			int r = 0;
			Token t = null;
			Token w = null;
			Token @as = null;
			IList<Db2XQueryArgument> by = null;
			IList<Token> cd = null;
			Tuple<Token, Token> ch = null;
			if (!s.Alloc(out c)) goto end1;
			r = c.RootIndex;
			if (!c.MoveNext()) goto end0;
			if (c.Value == null || !c.Value.Match(Miberia.AnsiSql.Parser.Tokens._PASSING, this, default(RObjectType))) { Failed(c.Value); goto end0; }
			Matched(c.Value);
			t = c.Value;
			c.Save();
			// With no token after PASSING, bit 1 is set and the list is tried directly, leaving no
			// BY REF fallback.
			if (!c.MoveNext()) { l |= 1; goto _skip0; }
			l &= unchecked(~(uint)1);
			// ch snapshots @as and w before BY REF is read so end1 can put them back.
			ch = Tuple.Create(@as, w);
			if (c.Value == null || !c.Value.Match(Miberia.AnsiSql.Parser.Tokens._BY, this, default(RObjectType))) { Failed(c.Value); goto end1; }
			Matched(c.Value);
			w = c.Value;
			if (!c.MoveNext()) goto end1;
			if (c.Value == null || !c.Value.Match(Miberia.AnsiSql.Parser.Tokens._REF, this, default(RObjectType))) { Failed(c.Value); goto end1; }
			Matched(c.Value);
			@as = c.Value;
			_skip0:
			c.Save();
			{
			var s1 = c.CreateFragment();
			// If the argument list parses, it is committed and control jumps straight to building
			// the node.
			if (!Seq<Db2XQueryArgument, Db2Parser>(this, ref s1, (Db2Parser p, Fragment<Token> s2) => p.XQueryArgument(in s2), Miberia.AnsiSql.Parser.Tokens._COMMA, ref by, ref cd, false, 1, int.MaxValue).IsFail()) { c.Sync(); c.Commit(); goto _skip1; }
			c.Rollback();
			}
			// If BY or REF mismatches, or the list fails after BY REF, the list is retried once
			// from just after PASSING with the saved tokens restored.
			end1: if ((l & 1) == 0) {
				c.Restore();
				l |= 1;
				@as = ch.Item1;
				w = ch.Item2;
				goto _skip0;
			}
			c.Rollback();
			end0: c.Reset(r);
			goto END;
			_skip1:
			c.SyncParent();
			return CreateXmlExistsPassing(t, w, @as, by, cd);
			END:
			return null;
		}
		/* 6 */
		protected virtual Db2XQueryArgument XQueryArgument(in Fragment<Token> s) {
			// Matches expression AS name with an optional BY REF; t is the expression, w AS, by
			// the name, cd BY and ch REF.
			var c = new CursorForFragment<Token>();
			uint l = 0;
			int p = 0;
			SqlExpr r = null;
			SqlExpr t = null;
			Token w = null;
			SqlName @as = null;
			SqlName by = null;
			Token cd = null;
			Token ch = null;
			Tuple<Token, Token> @do = null;
			if (!s.Alloc(out c)) goto _skip0;
			p = c.RootIndex;
			c.Save();
			{
			var s1 = c.CreateFragment();
			r = Expression(ref s1);
			if (r.IsFail()) { c.Rollback(); goto end0; }
			c.Sync(); c.Commit();
			} t = r;
			if (!c.MoveNext()) goto end0;
			if (c.Value == null || !c.Value.Match(Miberia.AnsiSql.Parser.Tokens._AS, this, default(RObjectType))) { Failed(c.Value); goto end0; }
			Matched(c.Value);
			w = c.Value;
			c.Save();
			{
			var s1 = c.CreateFragment();
			@as = Name(ref s1);
			if (@as.IsFail()) { c.Rollback(); goto end0; }
			c.Sync(); c.Commit();
			} by = @as;
			c.Save();
			// BY REF is optional; _skip0 here is its fallback label and _skip1 the success label,
			// and @do snapshots ch and cd first.
			if (!c.MoveNext()) { l |= 1; goto _skip1; }
			l &= unchecked(~(uint)1);
			@do = Tuple.Create(ch, cd);
			if (c.Value == null || !c.Value.Match(Miberia.AnsiSql.Parser.Tokens._BY, this, default(RObjectType))) { Failed(c.Value); goto _skip0; }
			Matched(c.Value);
			cd = c.Value;
			if (!c.MoveNext()) goto _skip0;
			if (c.Value == null || !c.Value.Match(Miberia.AnsiSql.Parser.Tokens._REF, this, default(RObjectType))) { Failed(c.Value); goto _skip0; }
			Matched(c.Value);
			ch = c.Value;
			goto _skip1;
			// On a partial BY REF match, Restore rewinds the cursor and the snapshot clears ch and
			// cd, so the argument is built without them.
			_skip0: if ((l & 1) == 0) {
				c.Restore();
				l |= 1;
				ch = @do.Item1;
				cd = @do.Item2;
				goto _skip1;
			}
			c.Rollback();
			end0: c.Reset(p);
			goto END;
			_skip1:
			c.SyncParent();
			return CreateXQueryArgument(t, w, by, cd, ch);
			END:
			return null;
		}
	}
}
