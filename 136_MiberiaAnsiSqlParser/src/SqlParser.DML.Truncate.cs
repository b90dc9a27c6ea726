/*
 * Parses a TRUNCATE statement: the keyword, an optional TABLE, one or more table names with
 * Tokens._COMMA between them, then any number of options. Each option is either an identity
 * restart option or a RevokeOperation. Names come from Name and pass through ToReferencedName.
 * Once TRUNCATE has matched, any later failure goes to TryRecover, so a partial statement can
 * still yield a node; failure before TRUNCATE returns default without recovery.
 */
using Zenletia.Common.Tools.Parser;
using Zenletia.Matchine.Runtime;
using Zenletia.Matchine.Runtime.Collections;
using Zenletia.Matchine.Runtime.Matcher;
using Zenletia.Parsers.Coco;
using Miberia.AnsiSql.AST;
using System;
using System.Collections;
using System.Collections.Generic;
using AnyTypeOps = Zenletia.Matchine.Runtime.FailTest.AnyTypeButStructMatch.MatcherOps;
using NullableOps = Zenletia.Matchine.Runtime.FailTest.Nullable.MatcherOps;

namespace Miberia.AnsiSql.Parser;

public partial class SqlParser
{
	protected virtual SqlTruncateTableStatement TruncateTableStatement(in Fragment<Token> s)
	{
		bool isIncomplete = false;
		var c = default(CursorForFragment<Token>);
		uint Base_done = 0;
		var Base_mark = 0;
		Token ast_TRUNCATE = null;
		Token ast_TABLE = null;
		IList<SqlName> ast_TruncateTableName = null;
		IList<Token> ast_Token = null;
		IList<ISqlTruncateTableOption> ast_TruncateTableOptions = null;
		Token default_ast_TABLE = ast_TABLE;
		Fragment<Token> Base_frag;
		// SEQ
		if (!s.MλAlloc(ref c))
			goto L2;
		Base_mark = c.c.RootIndex;
		// KW
		if (!c.c.MoveNext())
			goto L2;
		if (!(c.c.Value is not null && c.c.Value.MλMatch(Tokens._TRUNCATE, this, default(RObjectType))))
		{
			MλFailed(c.c.Value);
			goto L2;
		}
		MλMatched(c.c.Value);
		ast_TRUNCATE = c.c.Value;
		// From here on, the failure path at L2 calls TryRecover with
		// TruncateTableStatementRecovery instead of just returning default.
		isIncomplete = true;
		// OPT
		c.c.Save();
		if (!c.c.MoveNext())
		{
			// With no token after TRUNCATE, the retry bit is set at once, so the no-TABLE retry at
			// L1 is skipped and the name list is tried directly.
			Base_done |= 1;
		}
		else
		{
			Base_done &= 4294967294;
			default_ast_TABLE = ast_TABLE;
			// KW
			if (!(c.c.Value is not null && c.c.Value.MλMatch(Tokens._TABLE, this, default(RObjectType))))
			{
				MλFailed(c.c.Value);
				goto L1;
			}
			MλMatched(c.c.Value);
			ast_TABLE = c.c.Value;
		}
	L0:
		c.c.Save();
		Base_frag = c.c.CreateFragment();
		if (!NullableOps.MλIsFail(base.Seq<SqlName, SqlParser>(this, ref Base_frag, (p, s2) => p.TruncateTableName(s2), Tokens._COMMA, ref ast_TruncateTableName, ref ast_Token, false, 1, int.MaxValue)))
		{
			c.c.Sync();
			c.c.Commit();
			var Base_count = ast_TruncateTableOptions?.Count ?? 0;
			// Collects options until the first failure; zero options are allowed and the statement
			// is still built. Base_count is refreshed after each AddBinding and passed to
			// SetLength once the loop ends.
			while (true)
			{
				c.c.Save();
				Base_frag = c.c.CreateFragment();
				//NT
				var Base_t5 = CreateTruncateTableOptions(Base_frag);
				if (AnyTypeOps.MλIsFail(Base_t5))
				{
					c.c.Rollback();
					break;
				}
				c.c.Sync();
				c.c.Commit();
				MatcherOps.AddBinding(ref ast_TruncateTableOptions, Base_t5);
				Base_count = ast_TruncateTableOptions?.Count ?? 0;
			}
			MatcherOps.SetLength(ast_TruncateTableOptions, Base_count);
			c.c.SyncParent();
			return CreateTruncateTableStatement(ast_TRUNCATE, ast_TABLE, ast_TruncateTableName, ast_Token, ast_TruncateTableOptions);
		}
		c.c.Rollback();
	// If TABLE did not match, or the names failed after it, this retries once from the saved point
	// with ast_TABLE reset. For "TRUNCATE TABLE" with nothing after, the list fails and is then
	// tried starting at the TABLE token.
	L1:
		if ((Base_done & 1u) == 0)
		{
			c.c.Restore();
			Base_done |= 1;
			ast_TABLE = default_ast_TABLE;
			goto L0;
		}
		c.c.Rollback();
	L2:
		c.c.Reset(Base_mark);
		if (isIncomplete)
		{
			var Base_recovered = TryRecover(in s, TruncateTableStatementRecovery, SqlTruncateTableStatement.Factory);
			if (!AnyTypeOps.MλIsFail(Base_recovered))
				return Base_recovered;
		}
		return default;
	}
	protected virtual SqlName TruncateTableName(in Fragment<Token> s)
	{
		var c = default(CursorForFragment<Token>);
		var Base_mark = 0;
		if (s.MλAlloc(ref c))
		{
			Base_mark = c.c.RootIndex;
			c.c.Save();
			var Base_frag0 = c.c.CreateFragment();
			var Base_t1 = Name(Base_frag0);
			if (AnyTypeOps.MλIsFail(Base_t1))
			{
				c.c.Rollback();
			}
			else
			{
				c.c.Sync();
				c.c.Commit();
				c.c.SyncParent();
				return ToReferencedName(Base_t1);
			}
		}
		c.c.Reset(Base_mark);
		return default;
	}
	/// <summary>
	/// Ordered choice: IdentityColumnRestartOption is tried before RevokeOperation, and the first
	/// success is returned.
	/// </summary>
	protected virtual ISqlTruncateTableOption CreateTruncateTableOptions(in Fragment<Token> s)
	{
		var c = default(CursorForFragment<Token>);
		var Base_mark = 0;
		Fragment<Token> Base_frag0;
		if (s.MλAlloc(ref c))
		{
			Base_mark = c.c.RootIndex;
			c.c.Save();
			Base_frag0 = c.c.CreateFragment();
			var Base_t1 = IdentityColumnRestartOption(Base_frag0);
			if (AnyTypeOps.MλIsFail(Base_t1))
			{
				c.c.Rollback();
			}
			else
			{
				c.c.Sync();
				c.c.Commit();
				c.c.SyncParent();
				return Base_t1;
			}
		}
		c.c.Reset(Base_mark);
		if (s.MλAlloc(ref c))
		{
			Base_mark = c.c.RootIndex;
			c.c.Save();
			Base_frag0 = c.c.CreateFragment();
			var Base_t2 = RevokeOperation(Base_frag0);
			if (AnyTypeOps.MλIsFail(Base_t2))
			{
				c.c.Rollback();
			}
			else
			{
				c.c.Sync();
				c.c.Commit();
				c.c.SyncParent();
				return Base_t2;
			}
		}
		c.c.Reset(Base_mark);
		return default;
	}
}
