/*
 * Parses several T-SQL CREATE TABLE fragments from a token fragment: a GENERATED ALWAYS AS column
 * definition, its trailing HIDDEN / NOT / NULL / CONSTRAINT name modifiers, a DEFAULT expression
 * with an optional WITH VALUES, and the table-property and table-option choices. Every rule
 * allocates a cursor over the incoming fragment and records its root index. It then matches
 * keywords in order, and nested rules such as Name, Type and Expression parse their own
 * sub-fragments. A successful rule calls SyncParent and builds its node through a Create* factory.
 * A failed rule resets the cursor to the recorded index and returns default, which is the value
 * the MλIsFail checks in callers test for.
 */
using Zenletia.Matchine.Runtime.Collections;
#nullable enable

namespace Miberia.Transact.Parser;

public partial class TSqlParser
{
	/// <summary>
	/// Matches name, data type, GENERATED ALWAYS AS, then one of ROW, TRANSACTION_ID or
	/// SEQUENCE_NUMBER, followed by START or END. The leading keyword ends up in tra and the
	/// trailing one in t3.
	/// </summary>
	protected virtual global::Miberia.Transact.Sql.Ast.TSqlGeneratedAlwaysColumnData GeneratedAlwaysColumnData(in Fragment<Zenletia.Parsers.Coco.Token> s)
	{
		global::Zenletia.Matchine.Runtime.CursorForFragment<Zenletia.Parsers.Coco.Token> c = default;
		// Bit flags marking which fallback alternatives have already been tried. 0x1 is END, 0x2
		// is TRANSACTION_ID and 0x4 is SEQUENCE_NUMBER. A set bit stops the same alternative from
		// being retried, so the goto loops terminate.
		uint exprlisttp = 0;
		int __p = 0;
		global::Miberia.AnsiSql.AST.SqlName? nm = default;
		global::Miberia.AnsiSql.AST.SqlName tryv1 = default;
		global::Miberia.AnsiSql.AST.SqlDataType? nmt = default;
		global::Miberia.AnsiSql.AST.SqlDataType tryv2 = default;
		global::Zenletia.Parsers.Coco.Token t0 = default;
		global::Zenletia.Parsers.Coco.Token t1 = default;
		global::Zenletia.Parsers.Coco.Token t2 = default;
		global::Zenletia.Parsers.Coco.Token t3 = default;
		global::Zenletia.Parsers.Coco.Token tra = default;
		if (s.MλAlloc(out c)) goto localStart;
		goto localFail;
	localStart:;
		#region rule adapters => GeneratedAlwaysColumnData
		// Root position captured so that any failure path can rewind the caller's cursor with
		// Reset(__p).
		__p = c.c.RootIndex;
		c.c.Save();
		// The nested rule reads from a sub-view of the remaining tokens. Sync and Commit then
		// advance this cursor past whatever the nested rule consumed, while Rollback discards the
		// save point on failure.
		global::Zenletia.Matchine.Runtime.Collections.Fragment<global::Zenletia.Parsers.Coco.Token> f = c.c.CreateFragment(); // starts subview.
		nm = Name(in f);
		if (global::Zenletia.Matchine.Runtime.FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail<global::Miberia.AnsiSql.AST.SqlName>(nm))
		{
			c.c.Rollback();
			goto localFail6;
		}
		c.c.Sync();
		c.c.Commit();
		tryv1 = nm;
		c.c.Save();
		global::Zenletia.Matchine.Runtime.Collections.Fragment<global::Zenletia.Parsers.Coco.Token> f1 = c.c.CreateFragment(); // starts subview.
		nmt = Type(in f1);
		if (global::Zenletia.Matchine.Runtime.FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail<global::Miberia.AnsiSql.AST.SqlDataType>(nmt))
		{
			c.c.Rollback();
			goto localFail6;
		}
		c.c.Sync();
		c.c.Commit();
		tryv2 = nmt;
		// GENERATED, ALWAYS and AS are mandatory, and each step needs a next token. A missing or
		// mismatched token abandons the whole rule.
		if (!c.c.MoveNext()) goto localFail6;
		if (c.c.Value?.MλMatch<global::Zenletia.Matchine.Runtime.Matcher.RObjectType>(global::Miberia.AnsiSql.Parser.Tokens._GENERATED, this, default) != true)
		{
			MλFailed(c.c.Value);
			goto localFail6;
		}
		MλMatched(c.c.Value);
		t0 = c.c.Value;
		if (!c.c.MoveNext()) goto localFail6;
		if (c.c.Value?.MλMatch<global::Zenletia.Matchine.Runtime.Matcher.RObjectType>(global::Miberia.AnsiSql.Parser.Tokens._ALWAYS, this, default) != true)
		{
			MλFailed(c.c.Value);
			goto localFail6;
		}
		MλMatched(c.c.Value);
		t1 = c.c.Value;
		if (!c.c.MoveNext()) goto localFail6;
		if (c.c.Value?.MλMatch<global::Zenletia.Matchine.Runtime.Matcher.RObjectType>(global::Miberia.AnsiSql.Parser.Tokens._AS, this, default) != true)
		{
			MλFailed(c.c.Value);
			goto localFail6;
		}
		MλMatched(c.c.Value);
		t2 = c.c.Value;
		if (!c.c.MoveNext()) goto localFail6;
		// Save point before the leading keyword, so that later failures can restore to the token
		// after AS and try the other leading alternatives.
		c.c.Save();
		// Clears the TRANSACTION_ID and SEQUENCE_NUMBER flags so that both remain available as
		// fallbacks if ROW does not match.
		exprlisttp &= 0xfffffffb;
		exprlisttp &= 0xfffffffd;
		if (c.c.Value?.MλMatch<global::Zenletia.Matchine.Runtime.Matcher.RObjectType>(global::Miberia.AnsiSql.Parser.Tokens._ROW, this, default) != true)
		{
			MλFailed(c.c.Value);
			goto localFail5;
		}
		MλMatched(c.c.Value);
	// Shared continuation for every leading keyword: ROW arrives here by falling through, and
	// TRANSACTION_ID or SEQUENCE_NUMBER arrive by jump. It records the keyword and then expects
	// START or END.
	localFail0:;
		tra = c.c.Value;
		if (!c.c.MoveNext()) goto localFail4;
		c.c.Save();
		// The END flag is cleared on every entry, so each leading keyword gets its own END
		// attempt. For example, with TRANSACTION_ID END, START fails, the 0x1 bit is clear, and
		// END matches on the same token.
		exprlisttp &= 0xfffffffe;
		if (c.c.Value?.MλMatch<global::Zenletia.Matchine.Runtime.Matcher.RObjectType>(global::Miberia.AnsiSql.Parser.Tokens._START, this, default) != true)
		{
			MλFailed(c.c.Value);
			goto localFail3;
		}
		MλMatched(c.c.Value);
	// Reached after START, or after END matched in the fallback below. The trailing keyword
	// becomes t3 and the rule succeeds.
	localFail1:;
		t3 = c.c.Value;
		goto localLeave;
	// START failed, so END is tried once against the same token. If END also fails, the save point
	// is dropped and control falls through to the leading-keyword alternatives.
	localFail3:;
		if ((exprlisttp & 0x1) == 0)
		{
			exprlisttp |= 0x1; // activates alternative at 0.
			if (c.c.Value?.MλMatch<global::Zenletia.Matchine.Runtime.Matcher.RObjectType>(global::Miberia.AnsiSql.Parser.Tokens._END_, this, default) == true)
			{
				MλMatched(c.c.Value);
				goto localFail1;
			}
			MλFailed(c.c.Value);
		}
		c.c.Rollback();
	localFail4:;
		// Returns to the save point taken before the leading keyword, so TRANSACTION_ID and
		// SEQUENCE_NUMBER are tested against the token that followed AS.
		c.c.Restore();
	// Tries the remaining leading keywords in order. For example, with SEQUENCE_NUMBER START, ROW
	// fails and TRANSACTION_ID fails after setting 0x2. SEQUENCE_NUMBER then matches after setting
	// 0x4 and jumps back to read START.
	localFail5:;
		if ((exprlisttp & 0x2) == 0)
		{
			exprlisttp |= 0x2; // activates alternative at 1.
			if (c.c.Value?.MλMatch<global::Zenletia.Matchine.Runtime.Matcher.RObjectType>(Tokens._TRANSACTION_ID, this, default) == true)
			{
				MλMatched(c.c.Value);
				goto localFail0;
			}
			MλFailed(c.c.Value);
		}
		if ((exprlisttp & 0x4) == 0)
		{
			exprlisttp |= 0x4; // activates alternative at 2.
			if (c.c.Value?.MλMatch<global::Zenletia.Matchine.Runtime.Matcher.RObjectType>(Tokens._SEQUENCE_NUMBER, this, default) == true)
			{
				MλMatched(c.c.Value);
				goto localFail0;
			}
			MλFailed(c.c.Value);
		}
		c.c.Rollback();
	// Every alternative is exhausted, so the cursor is rewound to the rule's start and the caller
	// sees a failure.
	localFail6:;
		c.c.Reset(__p);
		return default;
	localFail:;
		c.c.Restore();
		goto localFail3;
	localLeave:;
		c.c.SyncParent(); // synchronises sub views.
		return CreateGeneratedAlwaysColumnData(tryv1!, tryv2!, t0, t1, t2, tra, t3);
		#endregion
	}

	/// <summary>
	/// Parses the optional modifiers HIDDEN, NOT, NULL and CONSTRAINT name, in that order, each
	/// independently. A modifier that does not match is treated as absent, its token is left as
	/// default, and the cursor is restored so the next modifier sees the same token. For example,
	/// HIDDEN NULL yields t0=HIDDEN, t1 left unset and t2=NULL.
	/// </summary>
	protected virtual global::Miberia.Transact.Sql.Ast.TSqlGeneratedAlwaysColumnConstraints GeneratedAlwaysColumnConstraints(in Fragment<Zenletia.Parsers.Coco.Token> s)
	{
		global::Zenletia.Matchine.Runtime.CursorForFragment<Zenletia.Parsers.Coco.Token> c = default;
		uint exprlisttp = 0;
		int __p = 0;
		global::Zenletia.Parsers.Coco.Token t0 = default;
		global::Zenletia.Parsers.Coco.Token t1 = default;
		global::Zenletia.Parsers.Coco.Token t2 = default;
		global::Zenletia.Parsers.Coco.Token t3 = default;
		global::Miberia.AnsiSql.AST.SqlName nm = default;
		global::Miberia.AnsiSql.AST.SqlName tryv2 = default;
		// The false branch is never taken. It only declares the anonymous snapshot type, so enumv
		// starts as a typed null.
		var enumv = false ? new { constraintName = tryv2, tkconstraint = t3 } : null;
		// Backups of each modifier token. A modifier's variable is reset from its backup when that
		// modifier is abandoned.
		global::Zenletia.Parsers.Coco.Token bList2 = t2;
		global::Zenletia.Parsers.Coco.Token bList1 = t1;
		global::Zenletia.Parsers.Coco.Token bList0 = t0;
		if (s.MλAlloc(out c)) goto localStart;
		goto localFail3;
	localStart:;
		#region rule adapters => GeneratedAlwaysColumnConstraints
		__p = c.c.RootIndex;
		c.c.Save();
		// End of input is not a failure: it sets the modifier's flag (8 for HIDDEN, 4 for NOT, 2
		// for NULL, 1 for CONSTRAINT) and skips the modifier.
		if (!c.c.MoveNext()) exprlisttp |= 8;
		else
		{
			exprlisttp &= 0xfffffff7;
			bList0 = t0;
			if (c.c.Value?.MλMatch<global::Zenletia.Matchine.Runtime.Matcher.RObjectType>(Tokens._HIDDEN, this, default) != true)
			{
				MλFailed(c.c.Value);
				goto localFail6;
			}
			MλMatched(c.c.Value);
			t0 = c.c.Value;
		}
	localLeave8:;
		c.c.Save();
		if (!c.c.MoveNext()) exprlisttp |= 4;
		else
		{
			exprlisttp &= 0xfffffffb;
			bList1 = t1;
			if (c.c.Value?.MλMatch<global::Zenletia.Matchine.Runtime.Matcher.RObjectType>(global::Miberia.AnsiSql.Parser.Tokens._NOT, this, default) != true)
			{
				MλFailed(c.c.Value);
				goto localFail5;
			}
			MλMatched(c.c.Value);
			t1 = c.c.Value;
		}
	localLeave4:;
		c.c.Save();
		if (!c.c.MoveNext()) exprlisttp |= 2;
		else
		{
			exprlisttp &= 0xfffffffd;
			bList2 = t2;
			if (c.c.Value?.MλMatch<global::Zenletia.Matchine.Runtime.Matcher.RObjectType>(global::Miberia.AnsiSql.Parser.Tokens._NULL, this, default) != true)
			{
				MλFailed(c.c.Value);
				goto localFail4;
			}
			MλMatched(c.c.Value);
			t2 = c.c.Value;
		}
	localLeave2:;
		c.c.Save();
		// No token left for CONSTRAINT, so the clause is skipped and the rule finishes with what
		// it has.
		if (!c.c.MoveNext()) { exprlisttp |= 1; goto localLeave; }
		exprlisttp &= 0xfffffffe;
		// Snapshot of the constraint name and keyword taken before matching. If CONSTRAINT matches
		// but Name fails, both are restored from this snapshot.
		enumv = new { constraintName = tryv2, tkconstraint = t3 };
		if (c.c.Value?.MλMatch<global::Zenletia.Matchine.Runtime.Matcher.RObjectType>(global::Miberia.AnsiSql.Parser.Tokens._CONSTRAINT, this, default) != true)
		{
			MλFailed(c.c.Value);
			goto localFail3;
		}
		MλMatched(c.c.Value);
		t3 = c.c.Value;
		c.c.Save();
		global::Zenletia.Matchine.Runtime.Collections.Fragment<global::Zenletia.Parsers.Coco.Token> f = c.c.CreateFragment(); // starts subview.
		nm = Name(in f);
		if (global::Zenletia.Matchine.Runtime.FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail<global::Miberia.AnsiSql.AST.SqlName>(nm))
		{
			c.c.Rollback();
			goto localFail3;
		}
		c.c.Sync();
		c.c.Commit();
		tryv2 = nm;
		goto localLeave;
	// Failure handlers run from the last modifier back to the first. Each one fires only while its
	// flag is clear; it restores the save point, reverts the token and resumes at the step after
	// that modifier.
	localFail3:;
		if ((exprlisttp & 0x1) == 0)
		{
			c.c.Restore();
			exprlisttp |= 0x1; // activates alternative at 0.
			tryv2 = enumv!.constraintName;
			t3 = enumv.tkconstraint;
			goto localLeave;
		}
		c.c.Rollback();
	localFail4:;
		if ((exprlisttp & 0x2) == 0)
		{
			c.c.Restore();
			exprlisttp |= 0x2; // activates alternative at 1.
			t2 = bList2;
			goto localLeave2;
		}
		c.c.Rollback();
	localFail5:;
		if ((exprlisttp & 0x4) == 0)
		{
			c.c.Restore();
			exprlisttp |= 0x4; // activates alternative at 2.
			t1 = bList1;
			goto localLeave4;
		}
		c.c.Rollback();
	// Once the HIDDEN flag is already set, nothing is left to skip, so the rule rewinds and fails.
	localFail6:;
		if ((exprlisttp & 0x8) == 0)
		{
			c.c.Restore();
			exprlisttp |= 0x8; // activates alternative at 3.
			t0 = bList0;
			goto localLeave8;
		}
		c.c.Rollback();
		c.c.Reset(__p);
		return default;
	localLeave:;
		c.c.SyncParent(); // synchronises sub views.
		return CreateGeneratedAlwaysColumnConstraints(tkhidden: t0, tknot: t1, tknull: t2, tkconstraint: t3, constraintName: tryv2);
		#endregion
	}

	/// <summary>
	/// Requires DEFAULT followed by an expression, then optionally WITH VALUES. A partial WITH
	/// without VALUES is dropped, leaving both tokens default.
	/// </summary>
	protected virtual global::Miberia.Transact.Sql.Ast.TSqlGeneratedAlwaysColumnValues GeneratedAlwaysColumnValues(in Fragment<Zenletia.Parsers.Coco.Token> s)
	{
		global::Zenletia.Matchine.Runtime.CursorForFragment<Zenletia.Parsers.Coco.Token> c = default;
		uint exprlisttp = 0;
		int __p = 0;
		global::Zenletia.Parsers.Coco.Token t0 = default;
		global::Miberia.AnsiSql.AST.SqlExpr exprtt = default;
		global::Miberia.AnsiSql.AST.SqlExpr tryv2 = default;
		global::Zenletia.Parsers.Coco.Token t1 = default;
		global::Zenletia.Parsers.Coco.Token t2 = default;
		// Typed-null declaration of the snapshot for the WITH and VALUES tokens, as in the
		// constraints rule.
		var enumv = false ? new { tkvalues = t2, tkwith = t1 } : null;
		#region rule adapters => GeneratedAlwaysColumnValues
		if (s.MλAlloc(out c))
		{
			__p = c.c.RootIndex;
			if (!c.c.MoveNext()) goto localFail8;
			if (c.c.Value?.MλMatch<global::Zenletia.Matchine.Runtime.Matcher.RObjectType>(global::Miberia.AnsiSql.Parser.Tokens._DEFAULT, this, default) != true)
			{
				MλFailed(c.c.Value);
				goto localFail8;
			}
			MλMatched(c.c.Value);
			t0 = c.c.Value;
			c.c.Save();
			global::Zenletia.Matchine.Runtime.Collections.Fragment<global::Zenletia.Parsers.Coco.Token> f = c.c.CreateFragment(); // starts subview.
			exprtt = Expression(in f);
			if (global::Zenletia.Matchine.Runtime.FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail<global::Miberia.AnsiSql.AST.SqlExpr>(exprtt))
			{
				c.c.Rollback();
				goto localFail8;
			}
			c.c.Sync();
			c.c.Commit();
			tryv2 = exprtt;
			c.c.Save();
			// When the expression is the last token, the optional tail is skipped and the rule
			// succeeds.
			if (!c.c.MoveNext()) { exprlisttp |= 1; goto localLeave8; }
			exprlisttp &= 0xfffffffe;
			// Captures the current WITH and VALUES tokens so that a failed WITH VALUES can be
			// undone below.
			enumv = new { tkvalues = t2, tkwith = t1 };
			if (c.c.Value?.MλMatch<global::Zenletia.Matchine.Runtime.Matcher.RObjectType>(global::Miberia.AnsiSql.Parser.Tokens._WITH, this, default) != true)
			{
				MλFailed(c.c.Value);
			}
			else
			{
				MλMatched(c.c.Value);
				t1 = c.c.Value;
				if (c.c.MoveNext())
				{
					if (c.c.Value?.MλMatch<global::Zenletia.Matchine.Runtime.Matcher.RObjectType>(global::Miberia.AnsiSql.Parser.Tokens._VALUES, this, default) != true)
					{
						MλFailed(c.c.Value);
					}
					else
					{
						MλMatched(c.c.Value);
						t2 = c.c.Value;
						goto localLeave8;
					}
				}
			}
		}
		// Reached when WITH, the token after it, or VALUES does not match. The cursor is restored
		// to the save point after the expression and the tokens are reverted, so DEFAULT 0 WITH
		// FOO still succeeds as DEFAULT 0.
		if ((exprlisttp & 0x1) == 0)
		{
			c.c.Restore();
			exprlisttp |= 0x1; // activates alternative at 0.
			t2 = enumv!.tkvalues;
			t1 = enumv.tkwith;
			goto localLeave8;
		}
		c.c.Rollback();
	localFail8:;
		c.c.Reset(__p);
		return default;
	localLeave8:;
		c.c.SyncParent(); // synchronises sub views.
		return CreateGeneratedAlwaysColumnValues(t0, tryv2!, t1, t2);
		#endregion
	}

	/// <summary>
	/// Ordered choice: a WITH table option is tried first, then AS FILETABLE. Each attempt
	/// allocates a fresh cursor over the same fragment, and the first success is returned as the
	/// property. If both fail, the result is null.
	/// </summary>
	protected override global::Miberia.AnsiSql.AST.ISqlCreateTableProperty? PropertiesOptions(in Fragment<Zenletia.Parsers.Coco.Token> s)
	{
		global::Zenletia.Matchine.Runtime.CursorForFragment<Zenletia.Parsers.Coco.Token> c = default;
		int __p = 0;
		global::Miberia.Transact.Sql.Ast.TSqlWithTableOption tryv1 = default;
		global::Miberia.Transact.Sql.Ast.TSqlWithTableOption tryv2 = default;
		if (s.MλAlloc(out c))
		{
			__p = c.c.RootIndex;
			c.c.Save();
			global::Zenletia.Matchine.Runtime.Collections.Fragment<global::Zenletia.Parsers.Coco.Token> f = c.c.CreateFragment(); // starts subview.
			tryv1 = WithTableOption(in f);
			if (global::Zenletia.Matchine.Runtime.FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail<global::Miberia.Transact.Sql.Ast.TSqlWithTableOption>(tryv1))
			{
				c.c.Rollback();
				goto localFail0;
			}
			c.c.Sync();
			c.c.Commit();
			tryv2 = tryv1;
			goto localLeave;
		}
	// Rewinds after the first alternative failed, so AS FILETABLE is parsed from the same starting
	// token.
	localFail0:;
		c.c.Reset(__p);
		global::Miberia.Transact.Sql.Ast.TSqlAsFileTable tryv3 = default;
		global::Miberia.Transact.Sql.Ast.TSqlAsFileTable tryv4 = default;
		if (s.MλAlloc(out c))
		{
			__p = c.c.RootIndex;
			c.c.Save();
			global::Zenletia.Matchine.Runtime.Collections.Fragment<global::Zenletia.Parsers.Coco.Token> f1 = c.c.CreateFragment(); // starts subview.
			tryv3 = AsFileTable(in f1);
			if (global::Zenletia.Matchine.Runtime.FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail<global::Miberia.Transact.Sql.Ast.TSqlAsFileTable>(tryv3))
			{
				c.c.Rollback();
				goto localFail1;
			}
			c.c.Sync();
			c.c.Commit();
			tryv4 = tryv3;
			goto localLeave1;
		}
	localFail1:;
		c.c.Reset(__p);
		return default;
	localLeave:;
		c.c.SyncParent(); // synchronises sub views.
		return tryv2;
	localLeave1:;
		c.c.SyncParent(); // synchronises sub views.
		return tryv4;
	}

	/// <summary>
	/// Ordered choice among ON partition or expression, TEXTIMAGE_ON, a WITH table option and a
	/// FILESTREAM ON clause. Each is tried on a freshly allocated cursor from the same start, and
	/// the first match wins. enableRecovery is only forwarded to the base parser.
	/// </summary>
	protected override global::Miberia.AnsiSql.AST.ISqlCreateTableOption? CreateTableOptions(in Fragment<Zenletia.Parsers.Coco.Token> s, bool enableRecovery)
	{
		global::Zenletia.Matchine.Runtime.CursorForFragment<Zenletia.Parsers.Coco.Token> c = default;
		int __p = 0;
		global::Miberia.Transact.Sql.Ast.TSqlOnPartitionOrExpr tryv1 = default;
		global::Miberia.Transact.Sql.Ast.TSqlOnPartitionOrExpr tryv2 = default;
		if (s.MλAlloc(out c))
		{
			__p = c.c.RootIndex;
			c.c.Save();
			global::Zenletia.Matchine.Runtime.Collections.Fragment<global::Zenletia.Parsers.Coco.Token> f = c.c.CreateFragment(); // starts subview.
			tryv1 = OnPartitionOrExpr(in f);
			if (global::Zenletia.Matchine.Runtime.FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail<global::Miberia.Transact.Sql.Ast.TSqlOnPartitionOrExpr>(tryv1))
			{
				c.c.Rollback();
				goto localFail0;
			}
			c.c.Sync();
			c.c.Commit();
			tryv2 = tryv1;
			goto localLeave;
		}
	localFail0:;
		c.c.Reset(__p);
		global::Miberia.Transact.Sql.Ast.TSqlTextImageOn tryv3 = default;
		global::Miberia.Transact.Sql.Ast.TSqlTextImageOn tryv4 = default;
		if (s.MλAlloc(out c))
		{
			__p = c.c.RootIndex;
			c.c.Save();
			global::Zenletia.Matchine.Runtime.Collections.Fragment<global::Zenletia.Parsers.Coco.Token> f1 = c.c.CreateFragment(); // starts subview.
			tryv3 = TextImageOn(in f1);
			if (global::Zenletia.Matchine.Runtime.FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail<global::Miberia.Transact.Sql.Ast.TSqlTextImageOn>(tryv3))
			{
				c.c.Rollback();
				goto localFail1;
			}
			c.c.Sync();
			c.c.Commit();
			tryv4 = tryv3;
			goto localLeave1;
		}
	localFail1:;
		c.c.Reset(__p);
		global::Miberia.Transact.Sql.Ast.TSqlWithTableOption tryv5 = default;
		global::Miberia.Transact.Sql.Ast.TSqlWithTableOption tryv6 = default;
		if (s.MλAlloc(out c))
		{
			__p = c.c.RootIndex;
			c.c.Save();
			global::Zenletia.Matchine.Runtime.Collections.Fragment<global::Zenletia.Parsers.Coco.Token> f2 = c.c.CreateFragment(); // starts subview.
			tryv5 = WithTableOption(in f2);
			if (global::Zenletia.Matchine.Runtime.FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail<global::Miberia.Transact.Sql.Ast.TSqlWithTableOption>(tryv5))
			{
				c.c.Rollback();
				goto localFail2;
			}
			c.c.Sync();
			c.c.Commit();
			tryv6 = tryv5;
			goto localLeave2;
		}
	localFail2:;
		c.c.Reset(__p);
		global::Miberia.Transact.Sql.Ast.TSqlFileStreamOn filestreamOn = default;
		global::Miberia.Transact.Sql.Ast.TSqlFileStreamOn tryv7 = default;
		if (s.MλAlloc(out c))
		{
			__p = c.c.RootIndex;
			c.c.Save();
			global::Zenletia.Matchine.Runtime.Collections.Fragment<global::Zenletia.Parsers.Coco.Token> f3 = c.c.CreateFragment(); // starts subview.
			filestreamOn = FileStreamOn(in f3);
			if (global::Zenletia.Matchine.Runtime.FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail<global::Miberia.Transact.Sql.Ast.TSqlFileStreamOn>(filestreamOn))
			{
				c.c.Rollback();
				goto localFail3;
			}
			c.c.Sync();
			c.c.Commit();
			tryv7 = filestreamOn;
			goto localLeave3;
		}
	// Every T-SQL-specific option failed, so parsing is delegated to the inherited option rule
	// over the untouched fragment.
	localFail3:;
		c.c.Reset(__p);
		return base.CreateTableOptions(in s, enableRecovery);
	localLeave:;
		c.c.SyncParent(); // synchronises sub views.
		return tryv2;
	localLeave1:;
		c.c.SyncParent(); // synchronises sub views.
		return tryv4;
	localLeave2:;
		c.c.SyncParent(); // synchronises sub views.
		return tryv6;
	localLeave3:;
		c.c.SyncParent(); // synchronises sub views.
		// Only the FILESTREAM node is wrapped through a factory before being returned; the other
		// alternatives return their nodes directly.
		return CreateFileStreamOnOption(tryv7!);
	}

	/// <summary>
	/// Matches exactly the two tokens AS FILETABLE. Running out of tokens or a mismatch rewinds the
	/// cursor and returns null.
	/// </summary>
	protected virtual global::Miberia.Transact.Sql.Ast.TSqlAsFileTable? AsFileTable(in Fragment<Zenletia.Parsers.Coco.Token> s)
	{
		global::Zenletia.Matchine.Runtime.CursorForFragment<Zenletia.Parsers.Coco.Token> c = default;
		int __p = 0;
		global::Zenletia.Parsers.Coco.Token t0 = default;
		global::Zenletia.Parsers.Coco.Token t1 = default;
		if (s.MλAlloc(out c))
		{
			__p = c.c.RootIndex;
			if (!c.c.MoveNext()) goto localFail1;
			{
				if (c.c.Value?.MλMatch<global::Zenletia.Matchine.Runtime.Matcher.RObjectType>(global::Miberia.AnsiSql.Parser.Tokens._AS, this, default) != true)
				{
					MλFailed(c.c.Value);
					goto localFail1;
				}
				MλMatched(c.c.Value);
				t0 = c.c.Value;
			}
			if (!c.c.MoveNext()) goto localFail1;
			{
				if (c.c.Value?.MλMatch<global::Zenletia.Matchine.Runtime.Matcher.RObjectType>(Tokens._FILETABLE, this, default) != true)
				{
					MλFailed(c.c.Value);
					goto localFail1;
				}
				MλMatched(c.c.Value);
				t1 = c.c.Value;
			}
			goto localLeave;
		}
	localFail1:;
		c.c.Reset(__p);
		return default;
	localLeave:;
		c.c.SyncParent(); // synchronises sub views.
		return CreateAsFileTable(tkas: t0, tkfiletable: t1);
	}
}
