/*
 * Recursive-descent rules of ScalaParser that recognise do-while, if, else and for expressions,
 * along with the enumerators and generators inside a for. Each rule opens a cursor on its token
 * fragment, matches keyword tokens directly and calls sibling rules such as Expr, Semi and
 * Pattern1 on child fragments created from that cursor. A sub-rule's success is kept by Sync and
 * Commit, and its failure is undone by Rollback. Optional pieces are retried by restoring to a
 * saved point and setting a bit in the local mask m, so each is dropped at most once. On success
 * SyncParent passes the consumed position back and a Create* factory builds the node; on failure
 * the cursor is reset to its start index and the default node is returned.
 */
using System;
using System.IO.Abstractions;
using System.Collections.Generic;
using Snowflake.SnowConvert.Scala.AST;
using Zenletia.Parsers;
using Zenletia.Parsers.Coco;

using Zenletia.Common.Tools.Parser;


using Zenletia.Matchine.Runtime;
using Zenletia.Matchine.Runtime.Collections;
using Zenletia.Matchine.Runtime.FailTest.AnyTypeButStructMatch;
using Zenletia.Matchine.Runtime.Matcher;
namespace Snowflake.SnowConvert.Scala.Parser
{
	public partial class ScalaParser : BaseParser<SclSource>
	{
		/// <summary>
		/// Parses `do` Expr [Semi] `while` `(` Expr `)`. Bit 1 of m records that the optional Semi
		/// has been given up. Control reaches L1 both when Semi itself fails and when the while
		/// part fails after a matched Semi. L1 then rewinds to the point before the Semi, clears by
		/// and retries the while part once without it.
		/// </summary>
		private SclDoExpr1 DoExpr1(in Fragment<Token> s)
		{
			var c = default(CursorForFragment<Token>);
			uint m = 0u;
			var p = 0;
			Token t = default(Token);
			SclExpr x = default(SclExpr), @as = default(SclExpr);
			SclSemi at = default(SclSemi), by = default(SclSemi);
			Token ch = default(Token), cl = default(Token);
			SclExpr df = default(SclExpr), @do = default(SclExpr);
			Token dp = default(Token);
			SclSemi dq = by;
			if (!s.MλAlloc(ref c))
			{
				goto L1;
			}

			// Start index of the fragment; the failure paths end in Reset(p) so that the caller
			// sees the cursor back at this index.
			p = c.c.RootIndex;
			if (!c.c.MoveNext())
			{
				goto L2;
			}

			if (!(c.c.Value == null ? Tokens._DO == null : (c.c.Value.MλMatch<RObjectType>(Tokens._DO, this))))
			{
				MλFailed(c.c.Value);
				goto L2;
			}

			MλMatched(c.c.Value);
			t = c.c.Value;
			// Save before the sub-rule so that Rollback can undo whatever Expr consumed if it
			// fails.
			c.c.Save();
			var f = c.c.CreateFragment();
			x = Expr(in f);
			if (x.MλIsFail())
			{
				c.c.Rollback();
				goto L2;
			}

			c.c.Sync();
			c.c.Commit();
			@as = x;
			// This outer save point is where L1 restores to when the optional Semi is dropped; the
			// next Save belongs to the Semi call itself.
			c.c.Save();
			// Clears bit 1, meaning the Semi has not been skipped yet.
			m &= 4294967294u;
			// dq keeps the pre-Semi value of by so it can be put back when the Semi is discarded.
			dq = by;
			c.c.Save();
			f = c.c.CreateFragment();
			at = Semi(in f);
			if (at.MλIsFail())
			{
				c.c.Rollback();
				goto L1;
			}

			c.c.Sync();
			c.c.Commit();
			by = at;

			L0:
			if (c.c.MoveNext())
			{
				if (c.c.Value == null ? Tokens._WHILE == null : (c.c.Value.MλMatch<RObjectType>(Tokens._WHILE, this)))
				{
					MλMatched(c.c.Value);
					ch = c.c.Value;
					if (c.c.MoveNext())
					{
						if (c.c.Value == null ? Tokens._LPAR == null : (c.c.Value.MλMatch<RObjectType>(Tokens._LPAR, this)))
						{
							MλMatched(c.c.Value);
							cl = c.c.Value;
							c.c.Save();
							f = c.c.CreateFragment();
							df = Expr(in f);
							if (df.MλIsFail())
							{
								c.c.Rollback();
							}
							else
							{
								c.c.Sync();
								c.c.Commit();
								@do = df;
								if (c.c.MoveNext())
								{
									if (c.c.Value == null ? Tokens._RPAR == null : (c.c.Value.MλMatch<RObjectType>(Tokens._RPAR, this)))
									{
										MλMatched(c.c.Value);
										dp = c.c.Value;
										// All of `while ( Expr )` matched, so the node is built;
										// any mismatch above instead falls through to L1.
										goto L3;
									}
									else
									{
										MλFailed(c.c.Value);
									}
								}
							}
						}
						else
						{
							MλFailed(c.c.Value);
						}
					}
				}
				else
				{
					MλFailed(c.c.Value);
				}
			}

			L1:
			if ((m & 1u) == 0u)
			{
				m |= 1u;
				c.c.Restore();
				by = dq;
				goto L0;
			}

			// Both attempts failed, so the save point taken before the optional Semi is dropped.
			c.c.Rollback();

			L2:
			c.c.Reset(p);
			goto L4;
			L3:
			c.c.SyncParent();
			// by is the matched Semi, or its initial default when the Semi was skipped.
			return CreateDoExpr1(t, @as, by, ch, cl, @do, dp);
			L4:
			return default(SclDoExpr1);
		}
		/// <summary>
		/// Parses `if` `(` Expr `)` Expr, followed by an optional ElseClause and an optional
		/// DotIdTail. Bit 2 of m marks the else as skipped and bit 1 marks the tail. A failing else
		/// rewinds and moves on to the tail, and a failing tail is simply left out. Once the head
		/// has matched, the rule therefore succeeds.
		/// </summary>
		private SclIfExpr1 IfExpr1(in Fragment<Token> s)
		{
			var c = default(CursorForFragment<Token>);
			uint m = 0u;
			var p = 0;
			Token t = default(Token), x = default(Token);
			SclExpr @as = default(SclExpr), at = default(SclExpr);
			Token by = default(Token);
			SclExpr ch = default(SclExpr), cl = default(SclExpr);
			SclElseClause df = default(SclElseClause), @do = default(SclElseClause);
			IList<SclTailExpr> dp = default(IList<SclTailExpr>);
			IList<SclTailExpr> dq = default(IList<SclTailExpr>);
			IList<SclTailExpr> dr = dq;
			SclElseClause ds = @do;
			if (!s.MλAlloc(ref c))
			{
				goto L1;
			}

			p = c.c.RootIndex;
			if (!c.c.MoveNext())
			{
				goto L4;
			}

			if (!(c.c.Value == null ? Tokens._IF_ == null : (c.c.Value.MλMatch<RObjectType>(Tokens._IF_, this))))
			{
				MλFailed(c.c.Value);
				goto L4;
			}

			MλMatched(c.c.Value);
			t = c.c.Value;
			if (!c.c.MoveNext())
			{
				goto L4;
			}

			if (!(c.c.Value == null ? Tokens._LPAR == null : (c.c.Value.MλMatch<RObjectType>(Tokens._LPAR, this))))
			{
				MλFailed(c.c.Value);
				goto L4;
			}

			MλMatched(c.c.Value);
			x = c.c.Value;
			c.c.Save();
			var f = c.c.CreateFragment();
			// The condition is parsed with allowParamNewLine set, while the then-branch Expr below
			// uses the defaults.
			@as = Expr(in f, allowParamNewLine: true);
			if (@as.MλIsFail())
			{
				c.c.Rollback();
				goto L4;
			}

			c.c.Sync();
			c.c.Commit();
			at = @as;
			if (!c.c.MoveNext())
			{
				goto L4;
			}

			if (!(c.c.Value == null ? Tokens._RPAR == null : (c.c.Value.MλMatch<RObjectType>(Tokens._RPAR, this))))
			{
				MλFailed(c.c.Value);
				goto L4;
			}

			MλMatched(c.c.Value);
			by = c.c.Value;
			c.c.Save();
			f = c.c.CreateFragment();
			ch = Expr(in f);
			if (ch.MλIsFail())
			{
				c.c.Rollback();
				goto L4;
			}

			c.c.Sync();
			c.c.Commit();
			cl = ch;
			c.c.Save();
			// Clears bit 2 so that the else clause gets one attempt before being dropped.
			m &= 4294967293u;
			ds = @do;
			c.c.Save();
			f = c.c.CreateFragment();
			df = ElseClause(in f);
			if (df.MλIsFail())
			{
				c.c.Rollback();
				goto L2;
			}

			c.c.Sync();
			c.c.Commit();
			@do = df;

			L0:
			c.c.Save();
			m &= 4294967294u;
			dr = dq;
			c.c.Save();
			f = c.c.CreateFragment();
			// DotIdTail also receives the cursor by reference, unlike Expr and ElseClause, which
			// only see the child fragment.
			dp = DotIdTail(in f, ref c.c);
			if (dp.MλIsFail())
			{
				c.c.Rollback();
			}
			else
			{
				c.c.Sync();
				c.c.Commit();
				dq = dp;
				goto L3;
			}

			L1:
			if ((m & 1u) == 0u)
			{
				m |= 1u;
				c.c.Restore();
				dq = dr;
				goto L3;
			}

			c.c.Rollback();

			L2:
			if ((m & 2u) == 0u)
			{
				m |= 2u;
				c.c.Restore();
				@do = ds;
				goto L0;
			}

			c.c.Rollback();

			L4:
			c.c.Reset(p);
			goto L5;
			L3:
			c.c.SyncParent();
			// @do and dq hold their default values when the else clause or the tail was left out.
			return CreateIfExpr1(t, x, at, by, cl, @do, dq);
			L5:
			return default(SclIfExpr1);
		}
		/// <summary>
		/// Parses [Semi] `else` Expr. The leading Semi is tried first. If Semi fails, or the else
		/// part fails after it, bit 1 is set, the cursor goes back to before the Semi and `else` is
		/// matched once more without it.
		/// </summary>
		private SclElseClause ElseClause(in Fragment<Token> s)
		{
			var c = default(CursorForFragment<Token>);
			uint m = 0u;
			var p = 0;
			SclSemi t = default(SclSemi), x = default(SclSemi);
			Token @as = default(Token);
			SclExpr at = default(SclExpr), by = default(SclExpr);
			SclSemi ch = x;
			if (!s.MλAlloc(ref c))
			{
				goto L1;
			}

			p = c.c.RootIndex;
			c.c.Save();
			m &= 4294967294u;
			ch = x;
			c.c.Save();
			var f = c.c.CreateFragment();
			t = Semi(in f);
			if (t.MλIsFail())
			{
				c.c.Rollback();
				goto L1;
			}

			c.c.Sync();
			c.c.Commit();
			x = t;

			L0:
			if (c.c.MoveNext())
			{
				if (c.c.Value == null ? Tokens._ELSE == null : (c.c.Value.MλMatch<RObjectType>(Tokens._ELSE, this)))
				{
					MλMatched(c.c.Value);
					@as = c.c.Value;
					c.c.Save();
					f = c.c.CreateFragment();
					// The fourth argument is computed from the cursor as it stands just after
					// `else`, and the first two are passed as false.
					at = Expr(in f, false, false, IsNotBlockStatementNext(ref c.c));
					if (at.MλIsFail())
					{
						c.c.Rollback();
					}
					else
					{
						c.c.Sync();
						c.c.Commit();
						by = at;
						goto L2;
					}
				}
				else
				{
					MλFailed(c.c.Value);
				}
			}

			L1:
			if ((m & 1u) == 0u)
			{
				m |= 1u;
				c.c.Restore();
				x = ch;
				goto L0;
			}

			// Second failure: discard the outer save point and rewind to the rule's start index.
			c.c.Rollback();
			c.c.Reset(p);
			goto L3;
			L2:
			c.c.SyncParent();
			return CreateElseClause(x, @as, by);
			L3:
			return default(SclElseClause);
		}
		/// <summary>
		/// Parses `for` EnumeratorClause [`yield`] Expr. The Save after the enumerators is the
		/// point that L1 restores to when yield is dropped, and bit 1 of m records that this has
		/// happened.
		/// </summary>
		private SclForExpr1 ForExpr1(in Fragment<Token> s)
		{
			var c = default(CursorForFragment<Token>);
			uint m = 0u;
			var p = 0;
			Token t = default(Token);
			SclEnumeratorClause x = default(SclEnumeratorClause), @as = default(SclEnumeratorClause);
			Token at = default(Token), cl = at;
			SclExpr by = default(SclExpr), ch = default(SclExpr);
			if (!s.MλAlloc(ref c))
			{
				goto L1;
			}

			p = c.c.RootIndex;
			if (!c.c.MoveNext())
			{
				goto L3;
			}

			if (!(c.c.Value == null ? Tokens._FOR == null : (c.c.Value.MλMatch<RObjectType>(Tokens._FOR, this))))
			{
				MλFailed(c.c.Value);
				goto L3;
			}

			MλMatched(c.c.Value);
			t = c.c.Value;
			c.c.Save();
			var f = c.c.CreateFragment();
			x = EnumeratorClause(in f);
			if (x.MλIsFail())
			{
				c.c.Rollback();
				goto L3;
			}

			c.c.Sync();
			c.c.Commit();
			@as = x;
			c.c.Save();
			if (!c.c.MoveNext())
			{
				// With no token left after the enumerators there is no yield to match, so bit 1 is
				// set at once and the body Expr is tried directly; if it fails, L1 ends the rule.
				m |= 1u;
				goto L0;
			}
			else
			{
				m &= 4294967294u;
				// cl keeps the value of at from before yield is stored, so that L1 can put it
				// back.
				cl = at;
				if (c.c.Value == null ? Tokens._YIELD == null : (c.c.Value.MλMatch<RObjectType>(Tokens._YIELD, this)))
				{
					MλMatched(c.c.Value);
					at = c.c.Value;
				}
				else
				{
					// Any token other than yield sends control to L1, which rewinds and parses the
					// body from that token.
					MλFailed(c.c.Value);
					goto L1;
				}
			}

			L0:
			c.c.Save();
			f = c.c.CreateFragment();
			by = Expr(in f);
			if (by.MλIsFail())
			{
				c.c.Rollback();
			}
			else
			{
				c.c.Sync();
				c.c.Commit();
				ch = by;
				goto L2;
			}

			L1:
			if ((m & 1u) == 0u)
			{
				c.c.Restore();
				m |= 1u;
				at = cl;
				goto L0;
			}

			c.c.Rollback();

			L3:
			c.c.Reset(p);
			goto L4;
			L2:
			c.c.SyncParent();
			// at is the yield token, or its default value when there was none.
			return CreateForExpr1(t, @as, at, ch);
			L4:
			return default(SclForExpr1);
		}
		/// <summary>
		/// Tries two alternatives in order: `(` Enumerators `)` and then `{` Enumerators `}`. Each
		/// alternative allocates its own cursor and resets to the start index in m on any mismatch,
		/// so the brace form starts where the parenthesised one did. The factory that is called
		/// records which bracket form matched.
		/// </summary>
		private SclEnumeratorClause EnumeratorClause(in Fragment<Token> s)
		{
			var c = default(CursorForFragment<Token>);
			var m = 0;
			Token p = null;
			SclEnumerators t = default(SclEnumerators), x = default(SclEnumerators);
			Token @as = null;
			if (s.MλAlloc(ref c))
			{
				m = c.c.RootIndex;
				if (c.c.MoveNext())
				{
					if (c.c.Value == null ? Tokens._LPAR == null : (c.c.Value.MλMatch<RObjectType>(Tokens._LPAR, this)))
					{
						MλMatched(c.c.Value);
						p = c.c.Value;
						c.c.Save();
						var f = c.c.CreateFragment();
						t = Enumerators(in f);
						if (t.MλIsFail())
						{
							c.c.Rollback();
						}
						else
						{
							c.c.Sync();
							c.c.Commit();
							x = t;
							if (c.c.MoveNext())
							{
								if (c.c.Value == null ? Tokens._RPAR == null : (c.c.Value.MλMatch<RObjectType>(Tokens._RPAR, this)))
								{
									MλMatched(c.c.Value);
									@as = c.c.Value;
									goto L0;
								}
								else
								{
									MλFailed(c.c.Value);
								}
							}
						}
					}
					else
					{
						MλFailed(c.c.Value);
					}
				}
			}

			// The parenthesised form failed, so rewind before trying braces.
			c.c.Reset(m);
			goto L1;
			L0:
			c.c.SyncParent();
			return CreateEnumeratorClausePar(p, x, @as);
			L1:
			;
			Token ch = default(Token);
			SclEnumerators cl = default(SclEnumerators), df = default(SclEnumerators);
			Token @do = null;
			if (s.MλAlloc(ref c))
			{
				m = c.c.RootIndex;
				if (c.c.MoveNext())
				{
					if (c.c.Value == null ? Tokens._LBRACE == null : (c.c.Value.MλMatch<RObjectType>(Tokens._LBRACE, this)))
					{
						MλMatched(c.c.Value);
						ch = c.c.Value;
						c.c.Save();
						var f = c.c.CreateFragment();
						cl = Enumerators(in f);
						if (cl.MλIsFail())
						{
							c.c.Rollback();
						}
						else
						{
							c.c.Sync();
							c.c.Commit();
							df = cl;
							if (c.c.MoveNext())
							{
								if (c.c.Value == null ? Tokens._RBRACE == null : (c.c.Value.MλMatch<RObjectType>(Tokens._RBRACE, this)))
								{
									MλMatched(c.c.Value);
									@do = c.c.Value;
									goto L2;
								}
								else
								{
									MλFailed(c.c.Value);
								}
							}
						}
					}
					else
					{
						MλFailed(c.c.Value);
					}
				}
			}

			c.c.Reset(m);
			goto L3;
			L2:
			c.c.SyncParent();
			return CreateEnumeratorClauseBrace(ch, df, @do);
			L3:
			return default(SclEnumeratorClause);
		}
		private SclEnumerators Enumerators(in Fragment<Token> s)
		{
			var c = default(CursorForFragment<Token>);
			var m = 0;
			SclGenerator p = default(SclGenerator);
			IList<SclGenerator> t = default(IList<SclGenerator>);
			Token x = default(Token);
			IList<Token> @as = default(IList<Token>);
			SclGenerator at = default(SclGenerator);
			GeneratorSemiCounts<int, int> by = default(GeneratorSemiCounts<int, int>);
			if (s.MλAlloc(ref c))
			{
				m = c.c.RootIndex;
				c.c.Save();
				var f = c.c.CreateFragment();
				p = Generator(in f);
				if (p.MλIsFail())
				{
					c.c.Rollback();
				}
				else
				{
					c.c.Sync();
					c.c.Commit();
					// AddBinding takes the list by reference, so t and @as stay null until it
					// first runs for them, and the count expressions treat null as zero.
					Zenletia.Matchine.Runtime.MatcherOps.AddBinding(ref t, p);
					by = new GeneratorSemiCounts<int, int>((t == null ? (0) : t.Count), (@as == null ? (0) : @as.Count));
					while (true)
					{
						x = SemiAsToken(ref c.c);
						if (x.MλIsFail())
						{
							// No separator follows, so the sequence ends here and the last
							// snapshot already matches both lists.
							break;
						}
						Zenletia.Matchine.Runtime.MatcherOps.AddBinding(ref @as, x);
						c.c.Save();
						f = c.c.CreateFragment();
						at = Generator(in f);
						if (at.MλIsFail())
						{
							c.c.Rollback();
							break;
						}
						c.c.Sync();
						c.c.Commit();
						Zenletia.Matchine.Runtime.MatcherOps.AddBinding(ref t, at);
						by = new GeneratorSemiCounts<int, int>((t == null ? (0) : t.Count), (@as == null ? (0) : @as.Count));
					}

					// Truncate to the last snapshot, which drops a trailing separator that had no
					// generator after it.
					Zenletia.Matchine.Runtime.MatcherOps.SetLength(t, by.gens);
					Zenletia.Matchine.Runtime.MatcherOps.SetLength(@as, by.semis);
					goto L0;
				}
			}

			c.c.Reset(m);
			goto L1;
			L0:
			c.c.SyncParent();
			return CreateEnumerators(t, @as);
			L1:
			return default(SclEnumerators);
		}
		/// <summary>
		/// Parses Pattern1 `&lt;-` Expr and then zero or more GeneratorClause entries, which
		/// receive the cursor by reference. cl is updated after each successful clause, so
		/// SetLength keeps every clause collected. ch stays null when no clause is found and is
		/// passed to CreateGenerator that way.
		/// </summary>
		private SclGenerator Generator(in Fragment<Token> s)
		{
			var c = default(CursorForFragment<Token>);
			var m = 0;
			SclPattern1 p = default(SclPattern1), t = default(SclPattern1);
			Token x = default(Token);
			SclExpr @as = default(SclExpr), at = default(SclExpr);
			SclGeneratorClause by = default(SclGeneratorClause);
			IList<SclGeneratorClause> ch = default(IList<SclGeneratorClause>);
			var cl = 0;
			if (s.MλAlloc(ref c))
			{
				m = c.c.RootIndex;
				c.c.Save();
				var f = c.c.CreateFragment();
				p = Pattern1(in f);
				if (p.MλIsFail())
				{
					c.c.Rollback();
				}
				else
				{
					c.c.Sync();
					c.c.Commit();
					t = p;
					if (c.c.MoveNext())
					{
						if (c.c.Value == null ? Tokens._LEFTARROW == null : (c.c.Value.MλMatch<RObjectType>(Tokens._LEFTARROW, this)))
						{
							MλMatched(c.c.Value);
							x = c.c.Value;
							c.c.Save();
							f = c.c.CreateFragment();
							@as = Expr(in f);
							if (@as.MλIsFail())
							{
								c.c.Rollback();
							}
							else
							{
								c.c.Sync();
								c.c.Commit();
								at = @as;
								cl = ch == null ? 0 : ch.Count;
								while (true)
								{
									c.c.Save();
									f = c.c.CreateFragment();
									by = GeneratorClause(in f, ref c.c);
									if (by.MλIsFail())
									{
										c.c.Rollback();
										break;
									}
									c.c.Sync();
									c.c.Commit();
									Zenletia.Matchine.Runtime.MatcherOps.AddBinding(ref ch, by);
									cl = ch == null ? 0 : ch.Count;
								}

								Zenletia.Matchine.Runtime.MatcherOps.SetLength(ch, cl);
								goto L0;
							}
						}
						else
						{
							MλFailed(c.c.Value);
						}
					}
				}
			}

			// A mismatch in the pattern, the arrow or the expression rewinds to the start index
			// and returns the default.
			c.c.Reset(m);
			goto L1;
			L0:
			c.c.SyncParent();
			return CreateGenerator(t, x, at, ch);
			L1:
			return default(SclGenerator);
		}
	}
}
