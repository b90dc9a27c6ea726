/*
 * Recursive-descent rules for T-SQL table options: the ON/OFF value of a memory-optimized option,
 * PARTITION ... RANGE, HEAP, CLUSTERED [COLUMNSTORE] INDEX, DISTRIBUTION, and keyword = expression
 * file-table options. Each rule reads tokens from a Fragment through a cursor and returns an AST
 * node, or null when it does not match. Each rule allocates its cursor with MλAlloc and records
 * the root index, then resets to that index on failure so the caller can try another rule.
 * Sub-rules such as Name, Expression or Seq run on a child fragment between Save and either
 * Rollback, or Sync then Commit. SyncParent hands the consumed position back to the caller before
 * a Create... factory builds the node.
 */
using System.Collections.Generic;
using System.Collections.Immutable;

using Zenletia.Common.Tools.Parser;
using Zenletia.Matchine.Runtime;
using Zenletia.Matchine.Runtime.Collections;
using Zenletia.Matchine.Runtime.FailTest.AnyTypeButStructMatch;
using Zenletia.Matchine.Runtime.FailTest.Nullable;
using Zenletia.Matchine.Runtime.Matcher;
using Zenletia.Parsers.Coco;

using Miberia.AnsiSql.AST;
using Miberia.AnsiSql.Parser;
using A = Miberia.AnsiSql.Parser.Tokens;

using Miberia.Transact.Sql.Ast;
using T = Miberia.Transact.Parser.Tokens;

namespace Miberia.Transact.Parser;

public partial class TSqlParser : SqlParser
{
	/// <summary>
	/// Matches one ON or OFF token after a keyword token and an '=' token that the caller has
	/// already consumed, trying ON first. Those two tokens pass through unchanged to
	/// CreateTableOptionMemoryOptimized. Each attempt allocates from s again. When neither matches,
	/// the cursor is reset and null is returned.
	/// </summary>
	protected virtual TSqlTableOptionMemoryOptimized TableOptionMemoryOptiomized(Token tkmo, Token tkeq, in Fragment<Token> s)
	{
		CursorForFragment<Token> c = default!;
		int d = 0;
		Token l = null!;
		if (s.MλAlloc(ref c))
		{
			d = c.c.RootIndex;
			if (c.c.MoveNext())
			{
				if (c.c.Value is not null
                    && c.c.Value.MλMatch(A._ON, this, default(RObjectType)))
				{
					MλMatched(c.c.Value);
					l = c.c.Value;
				}
				else MλFailed(c.c.Value);
				if (l is not null)
				{
					c.c.SyncParent();
					return CreateTableOptionMemoryOptimized(tkmo, tkeq, l);
				}
			}
		}
		// Rewinds after the ON attempt so that the OFF attempt reads the same first token.
		c.c.Reset(d);

		Token p = null!;
		if (s.MλAlloc(ref c))
		{
			d = c.c.RootIndex;
			if (c.c.MoveNext())
			{
				if (c.c.Value is not null
                    && c.c.Value.MλMatch(A._OFF, this, default(RObjectType)))
				{
					MλMatched(c.c.Value);
					p = c.c.Value;
				}
				else MλFailed(c.c.Value);
				if (p is not null)
				{
					c.c.SyncParent();
					return CreateTableOptionMemoryOptimized(tkmo, tkeq, p);
				}
			}
		}
		c.c.Reset(d);

		return null!;
	}

	// table_option_partition
	// : PARTITION "(" name RANGE [ LEFT | RIGHT ] FOR VALUES "(" expr_list ")" ")"
	protected virtual TSqlTableOptionPartition TableOptionPartition(in Fragment<Token> s)
	{
		CursorForFragment<Token> c = default!;

		// Bit 1 records that RIGHT has been tested. Bit 2 marks the branch with no direction,
		// after which a failing tail ends the rule.
		uint _flags = 0;
		int c0 = 0;
		Token t_0 = null!;
		Token t_1 = null!;
		SqlName? v_0 = null!, v_1 = null!;
		Token t_3 = null!;
		Token t_4_0 = null!;
		Token t_5 = null!;
		Token t_6 = null!;
		Token t_7 = null!;
		IList<SqlExpr> v_5_0 = null!;
		IList<Token> c_5 = null!;
		Token tk_8 = null!;
		Token tk_9 = null!;
		bool tryTail;

		// Keeps the empty (null) direction token so it can be put back when the rule falls back to
		// the form without LEFT or RIGHT.
		Token t4_0 = t_4_0;

		if (! s.MλAlloc(ref c)) return Fail();

		c0 = c.c.RootIndex;
		if (! c.c.MoveNext()) return Fail();
		if (! (c.c.Value is not null && c.c.Value.MλMatch(A._PARTITION, this, default(RObjectType)))) { MλFailed(c.c.Value); return Fail(); }
		MλMatched(c.c.Value);
		t_0 = c.c.Value;
		if (! c.c.MoveNext()) return Fail();
		if (! (c.c.Value is not null && c.c.Value.MλMatch(A._LPAR, this, default(RObjectType)))) { MλFailed(c.c.Value); return Fail(); }
		MλMatched(c.c.Value);
		t_1 = c.c.Value;
		// Name parses on a child fragment. On success, Sync pulls its consumed position into this
		// cursor before Commit drops the saved point; on failure, Rollback discards that point.
		c.c.Save();
		{
			var ip = this;
			var s2 = c.c.CreateFragment();
			v_0 = ip.Name(s2);
		}
		if (v_0.MλIsFail())
		{
			c.c.Rollback();
			return Fail();
		}
		c.c.Sync();
		c.c.Commit();
		v_1 = v_0;
		if (! c.c.MoveNext()) return Fail();
		if (! (c.c.Value is not null && c.c.Value.MλMatch(A._RANGE, this, default(RObjectType)))) { MλFailed(c.c.Value); return Fail(); }
		MλMatched(c.c.Value);
		t_3 = c.c.Value;
		// Saves the position right after RANGE, where each direction alternative restarts.
		c.c.Save();
		if (! c.c.MoveNext())
		{
			// With no token after RANGE, only the branch with no direction is left, and its tail
			// fails at once because FOR cannot be read.
			c.c.Restore();
			_flags |= 2;
			tryTail = true;
		}
		else
		{
			_flags &= ~2u;
			t4_0 = t_4_0;
			_flags &= ~1u;
			if (c.c.Value is not null && c.c.Value.MλMatch(A._LEFT, this, default(RObjectType)))
			{
				MλMatched(c.c.Value);
				t_4_0 = c.c.Value;
				tryTail = true;
			}
			else
			{
				MλFailed(c.c.Value);
				tryTail = false;
			}
		}
		// Tries LEFT, then RIGHT, then no direction, each followed by the FOR VALUES tail. For
		// example, with "RANGE FOR VALUES (1, 2))", LEFT and RIGHT both fail on FOR. Bit 2 is then
		// set, the position returns to just after RANGE with a null direction token, and the tail
		// matches.
		while (true)
		{
			if (tryTail)
			{
				if (MatchRangeValues())
				{
					c.c.SyncParent();
					return CreateTableOptionPartition(t_0, t_1, v_1!, t_3, t_4_0, t_5, t_6, t_7, v_5_0, c_5, tk_8, tk_9);
				}
				// A failing tail on the branch with no direction leaves no alternative to try.
				if ((_flags & 2) != 0)
				{
					c.c.Rollback();
					return Fail();
				}
				c.c.Restore();
			}
			if ((_flags & 1) == 0)
			{
				_flags |= 1;
				if (c.c.Value is not null && c.c.Value.MλMatch(A._RIGHT, this, default(RObjectType)))
				{
					MλMatched(c.c.Value);
					t_4_0 = c.c.Value;
					tryTail = true;
					continue;
				}
				MλFailed(c.c.Value);
			}
			if ((_flags & 2) == 0)
			{
				_flags |= 2;
				c.c.Restore();
				// Clears any LEFT or RIGHT token captured by an earlier attempt so it does not
				// reach CreateTableOptionPartition.
				t_4_0 = t4_0;
				tryTail = true;
				continue;
			}
			c.c.Rollback();
			return Fail();
		}

		// Matches FOR VALUES '(' expression list ')' ')', where the last ')' closes the '(' after
		// PARTITION. It returns false without resetting anything; the loop then restores or rolls
		// back.
		bool MatchRangeValues()
		{
			if (! c.c.MoveNext()) return false;
			if (! (c.c.Value is not null && c.c.Value.MλMatch(A._FOR, this, default(RObjectType)))) { MλFailed(c.c.Value); return false; }
			MλMatched(c.c.Value);
			t_5 = c.c.Value;
			if (! c.c.MoveNext()) return false;
			if (! (c.c.Value is not null && c.c.Value.MλMatch(A._VALUES, this, default(RObjectType)))) { MλFailed(c.c.Value); return false; }
			MλMatched(c.c.Value);
			t_6 = c.c.Value;
			if (! c.c.MoveNext()) return false;
			if (! (c.c.Value is not null && c.c.Value.MλMatch(A._LPAR, this, default(RObjectType)))) { MλFailed(c.c.Value); return false; }
			MλMatched(c.c.Value);
			t_7 = c.c.Value;
			c.c.Save();
			var s2 = c.c.CreateFragment();
			// Expressions are separated by commas. The bounds passed here are 0 and int.MaxValue,
			// where the index-column and distribution-name lists pass 1.
			if (base.Seq<SqlExpr, TSqlParser>(this, ref s2, (p, s3) => p.Expression(s3), A._COMMA, ref v_5_0, ref c_5, false, 0, int.MaxValue).MλIsFail())
			{
				c.c.Rollback();
				return false;
			}
			c.c.Sync();
			c.c.Commit();
			if (! c.c.MoveNext()) return false;
			if (! (c.c.Value is not null && c.c.Value.MλMatch(A._RPAR, this, default(RObjectType)))) { MλFailed(c.c.Value); return false; }
			MλMatched(c.c.Value);
			tk_8 = c.c.Value;
			if (! c.c.MoveNext()) return false;
			if (! (c.c.Value is not null && c.c.Value.MλMatch(A._RPAR, this, default(RObjectType)))) { MλFailed(c.c.Value); return false; }
			MλMatched(c.c.Value);
			tk_9 = c.c.Value;
			return true;
		}

		// Shared exit for each failure: it rewinds to the root index captured at the start and
		// returns null.
		TSqlTableOptionPartition Fail()
		{
			c.c.Reset(c0);
			return null!;
		}
	}

	// table_option_heap
	// : HEAP
	protected virtual TSqlTableOptionHeap TableOptionHeap(in Fragment<Token> s)
	{
		// Matches the single HEAP token, taken from the Transact token set rather than the ANSI
		// one, and wraps it with CreateTableOptionHeap.
		CursorForFragment<Token> c = default!;
		int d = 0;
		Token l = null!;
		if (s.MλAlloc(ref c))
		{
			d = c.c.RootIndex;
			if (c.c.MoveNext())
			{
				if (c.c.Value is not null
                    && c.c.Value.MλMatch(T._HEAP, this, default(RObjectType)))
				{
					MλMatched(c.c.Value);
					l = c.c.Value;
				}
				else MλFailed(c.c.Value);
				if (l is not null)
				{
					c.c.SyncParent();
					return CreateTableOptionHeap(l);
				}
			}
		}
		c.c.Reset(d);
		return null!;
	}

	// table_option_clustered_index
	// : CLUSTERED [ COLUMNSTORE ] INDEX [ ORDER ] [ "(" index_column_item [, ...n] ")" ]
	protected virtual TSqlTableOptionClusteredIndex TableOptionClusteredIndex(in Fragment<Token> s)
	{
		CursorForFragment<Token> c = default!;
		// Bit 4 marks that COLUMNSTORE has been given up, so an INDEX failure after that ends the
		// rule.
		uint _flags = 0;
		int c0 = 0;
		Token t_0_0 = null!;
		Token t_0_1 = null!;
		Token t_1 = null!;
		Token t_0_2 = null!;

		Token tk_3 = null!;
		IList<SqlColumnNameElement> v5 = null!;
		IList<Token> c5 = null!;
		Token tk_6 = null!;
		bool tryIndex;

		// Holds the null COLUMNSTORE token used for the form without COLUMNSTORE.
		Token t0_1 = t_0_1;
		if (! s.MλAlloc(ref c)) return Fail();

		c0 = c.c.RootIndex;
		if (! c.c.MoveNext()) return Fail();
		if (! (c.c.Value is not null && c.c.Value.MλMatch(T._CLUSTERED, this, default(RObjectType)))) { MλFailed(c.c.Value); return Fail(); }
		MλMatched(c.c.Value);
		t_0_0 = c.c.Value;
		// Position after CLUSTERED, where the retry without COLUMNSTORE restarts.
		c.c.Save();
		if (! c.c.MoveNext())
		{
			_flags |= 4;
			tryIndex = true;
		}
		else
		{
			_flags &= ~4u;
			t0_1 = t_0_1;
			if (c.c.Value is not null && c.c.Value.MλMatch(T._COLUMNSTORE, this, default(RObjectType)))
			{
				MλMatched(c.c.Value);
				t_0_1 = c.c.Value;
				tryIndex = true;
			}
			else
			{
				MλFailed(c.c.Value);
				tryIndex = false;
			}
		}
		// Finds INDEX either after COLUMNSTORE or, on the second pass, directly after CLUSTERED.
		// With "CLUSTERED INDEX", COLUMNSTORE fails on INDEX, the cursor restores to after
		// CLUSTERED and bit 4 is set. The next MoveNext then reads INDEX and leaves the loop.
		while (true)
		{
			if (tryIndex && c.c.MoveNext())
			{
				if (c.c.Value is not null && c.c.Value.MλMatch(A._INDEX, this, default(RObjectType)))
				{
					MλMatched(c.c.Value);
					t_1 = c.c.Value;
					break;
				}
				MλFailed(c.c.Value);
			}
			if ((_flags & 4) != 0)
			{
				c.c.Rollback();
				return Fail();
			}
			c.c.Restore();
			_flags |= 4;
			t_0_1 = t0_1;
			tryIndex = true;
		}
		// ORDER is optional; any other token is put back by Restore so that the column-list check
		// reads it again.
		c.c.Save();
		if (c.c.MoveNext())
		{
			if (c.c.Value is not null && c.c.Value.MλMatch(A._ORDER, this, default(RObjectType)))
			{
				MλMatched(c.c.Value);
				t_0_2 = c.c.Value;
			}
			else
			{
				MλFailed(c.c.Value);
				c.c.Restore();
			}
		}
		c.c.Save();
		if (c.c.MoveNext())
		{
			// Snapshots the list outputs so that a partial match, such as '(' with no valid item,
			// is undone and the node is built without a column list.
			var r1 = (lpar: tk_3, commas: c5, ci: v5, rpar: tk_6);
			if (! MatchIndexColumns())
			{
				c.c.Restore();
				tk_6 = r1.rpar;
				c5 = r1.commas;
				v5 = r1.ci;
				tk_3 = r1.lpar;
			}
		}
		c.c.SyncParent();
		return CreateTableOptionClusteredIndex(t_0_0, t_0_1, t_1, t_0_2, tk_3, v5, c5, tk_6);

		bool MatchIndexColumns()
		{
			// The caller has already advanced, so this tests the current token instead of calling
			// MoveNext.
			if (! (c.c.Value is not null && c.c.Value.MλMatch(A._LPAR, this, default(RObjectType)))) { MλFailed(c.c.Value); return false; }
			MλMatched(c.c.Value);
			tk_3 = c.c.Value;
			c.c.Save();
			var s2 = c.c.CreateFragment();
			if (base.Seq<SqlColumnNameElement, TSqlParser>(this, ref s2, (p, s3) => p.IndexColumnItem(s3), A._COMMA, ref v5, ref c5, false, 1, int.MaxValue).MλIsFail())
			{
				c.c.Rollback();
				return false;
			}
			c.c.Sync();
			c.c.Commit();
			if (! c.c.MoveNext()) return false;
			if (! (c.c.Value is not null && c.c.Value.MλMatch(A._RPAR, this, default(RObjectType)))) { MλFailed(c.c.Value); return false; }
			MλMatched(c.c.Value);
			tk_6 = c.c.Value;
			return true;
		}

		TSqlTableOptionClusteredIndex Fail()
		{
			c.c.Reset(c0);
			return null!;
		}
	}

	// distribution_option
	// : DISTRIBUTION "=" name [ "(" name [, ...n] ")" ]
	protected virtual TSqlTableOptionDistribution DistributionOption(in Fragment<Token> s)
	{
		CursorForFragment<Token> c = default!;

		int c0 = 0;
		Token t_0 = null!;
		Token t_1 = null!;
		SqlName? v_0 = null!, v_1 = null!;
		Token tk_3 = null!;
		IList<SqlName> v3 = null!;
		IList<Token> c3 = null!;
		Token tk_4 = null!;

		if (! s.MλAlloc(ref c)) return Fail();

		c0 = c.c.RootIndex;
		if (! c.c.MoveNext()) return Fail();
		if (! (c.c.Value is not null && c.c.Value.MλMatch(T._DISTRIBUTION, this, default(RObjectType)))) { MλFailed(c.c.Value); return Fail(); }
		MλMatched(c.c.Value);
		t_0 = c.c.Value;
		if (! c.c.MoveNext()) return Fail();
		if (! (c.c.Value is not null && c.c.Value.MλMatch(A._EQ, this, default(RObjectType)))) { MλFailed(c.c.Value); return Fail(); }
		MλMatched(c.c.Value);
		t_1 = c.c.Value;
		c.c.Save();
		{
			var ip = this;
			var s2 = c.c.CreateFragment();
			v_0 = ip.Name(s2);
		}
		if (v_0.MλIsFail())
		{
			c.c.Rollback();
			return Fail();
		}
		c.c.Sync();
		c.c.Commit();
		v_1 = v_0;
		// The name list in parentheses is optional. If MatchNames fails, the position and all four
		// list outputs return to their state after the first name, so a bare DISTRIBUTION = name
		// still succeeds.
		c.c.Save();
		if (c.c.MoveNext())
		{
			var r1 = (lpar: tk_3, commas: c3, dn: v3, rpar: tk_4);
			if (! MatchNames())
			{
				c.c.Restore();
				tk_4 = r1.rpar;
				c3 = r1.commas;
				v3 = r1.dn;
				tk_3 = r1.lpar;
			}
		}
		c.c.SyncParent();
		return CreateDistributionOption(t_0, t_1, v_1!, tk_3, v3, c3, tk_4);

		bool MatchNames()
		{
			if (! (c.c.Value is not null && c.c.Value.MλMatch(A._LPAR, this, default(RObjectType)))) { MλFailed(c.c.Value); return false; }
			MλMatched(c.c.Value);
			tk_3 = c.c.Value;
			c.c.Save();
			var s2 = c.c.CreateFragment();
			if (base.Seq<SqlName, TSqlParser>(this, ref s2, (p, s3) => p.Name(s3), A._COMMA, ref v3, ref c3, false, 1, int.MaxValue).MλIsFail())
			{
				c.c.Rollback();
				return false;
			}
			c.c.Sync();
			c.c.Commit();
			if (! c.c.MoveNext()) return false;
			if (! (c.c.Value is not null && c.c.Value.MλMatch(A._RPAR, this, default(RObjectType)))) { MλFailed(c.c.Value); return false; }
			MλMatched(c.c.Value);
			tk_4 = c.c.Value;
			return true;
		}

		TSqlTableOptionDistribution Fail()
		{
			c.c.Reset(c0);
			return null!;
		}
	}

	// file_table_option
	// : keyword "=" expr
	protected virtual TSqlTableOptionFileTable TableOptionFileTable(in Fragment<Token> s)
	{
		CursorForFragment<Token> c = default!;

		int c0 = 0;
		TSqlKeywordEqualsExpr? e_0 = null!, e0_2;
		if (s.MλAlloc(ref c))
		{
			c0 = c.c.RootIndex;
			// KeywordEqualsExpr does the whole match on a child fragment; this rule only commits
			// its position and wraps the result.
			c.c.Save();
			{
				var ip = this;
				var s2 = c.c.CreateFragment();
				e_0 = ip.KeywordEqualsExpr(s2);
			}
			if (e_0.MλIsFail())
			{
				c.c.Rollback();
			}
			else
			{
				c.c.Sync();
				c.c.Commit();
				e0_2 = e_0;
				c.c.SyncParent();
				return CreateTableOptionFileTable(e0_2!);
			}
		}
		// Reached only when the keyword = expression match fails, leaving the cursor where this
		// rule began.
		c.c.Reset(c0);
		return null!;
	}
}
