/*
 * Parses several pieces of a SQL dialect from a token fragment by recursive descent with
 * backtracking: ALTER TABLE set actions, three FOR-loop body forms, cursor argument lists and the
 * INSERT part of MERGE. Each rule passes its cursor to MλAlloc on the fragment it is given,
 * records the start index, and hands each sub-rule a fragment created at the current position.
 * Every rule here returns null on failure, and callers test results with MλIsFail. Around each
 * sub-call the code calls Save, then either Rollback on failure or Sync and Commit on success.
 * SyncParent runs just before a successful return, and Reset to the start index runs before
 * returning null. Alternatives are tried in a fixed order and the first success wins, while
 * optional elements are tried first and dropped later using bit flags kept in a local uint.
 */
using System;
using System.Collections.Generic;
using Miberia.Vt.Sql.Ast;
using Zenletia.Matchine.Runtime.Collections;
using Zenletia.Parsers.Coco;
using Zenletia.Matchine.Runtime;
using Zenletia.Common.Tools.Parser;
using Miberia.AnsiSql.AST;
using Miberia.AnsiSql.Parser;

namespace Miberia.Vt.Sql.Parser
{
	public partial class VtParser : Miberia.AnsiSql.Parser.SqlParser
	{
		/// <summary>
		/// Ordered choice among SetSchema, then Mergeout, then SetActivePartitionCount, each tried
		/// from the same start position. The first result that MλIsFail does not reject is
		/// returned, and null means none matched, so an earlier rule takes priority when two could
		/// match the same tokens.
		/// </summary>
		protected virtual Miberia.Vt.Sql.Ast.VtAlterTableSetAction AlterTableSetAction(in Zenletia.Matchine.Runtime.Collections.Fragment<Zenletia.Parsers.Coco.Token> s)
		{
			Zenletia.Matchine.Runtime.CursorForFragment<Zenletia.Parsers.Coco.Token> c = default(Zenletia.Matchine.Runtime.CursorForFragment<Zenletia.Parsers.Coco.Token>);
			int l = 0;
			// p holds the raw sub-rule result; r is set only on success and is what the method
			// returns.
			Miberia.Vt.Sql.Ast.VtSetSchema p = null;
			Miberia.Vt.Sql.Ast.VtSetSchema r = null;
			Zenletia.Matchine.Runtime.Collections.Fragment<Zenletia.Parsers.Coco.Token> t;
			
			if (s.MλAlloc(ref c))
			{
				// l keeps the start index so Reset can put the cursor back before the next
				// alternative is tried.
				l = c.c.RootIndex;
				c.c.Save();
				VtParser be = this;
				// The sub-rule parses its own fragment starting at the current position, not the
				// caller's s.
				t = c.c.CreateFragment();
				p = be.SetSchema(in t);
				if (Zenletia.Matchine.Runtime.FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail<Miberia.Vt.Sql.Ast.VtSetSchema>(p))
				{
					c.c.Rollback();
				}
				else
				{
					// Sync and Commit keep the consumed tokens; SyncParent at L0 then runs before
					// the value is returned.
					c.c.Sync();
					
					c.c.Commit();
					r = p;
					goto L0;
				}
				
			}
			
			// Rewinds to the recorded start so the next alternative sees the same tokens.
			c.c.Reset(l);
			
			goto L1;
			L0: ;
			c.c.SyncParent();
			return r;
			L1: ;
			// Second alternative; the same cursor variable c is passed to MλAlloc again.
			Miberia.Vt.Sql.Ast.VtMergeout al = null;
			Miberia.Vt.Sql.Ast.VtMergeout @as = null;
			
			if (s.MλAlloc(ref c))
			{
				l = c.c.RootIndex;
				c.c.Save();
				VtParser bf = this;
				t = c.c.CreateFragment();
				al = bf.Mergeout(in t);
				if (Zenletia.Matchine.Runtime.FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail<Miberia.Vt.Sql.Ast.VtMergeout>(al))
				{
					c.c.Rollback();
				}
				else
				{
					c.c.Sync();
					
					c.c.Commit();
					@as = al;
					goto L2;
				}
				
			}
			
			c.c.Reset(l);
			
			goto L3;
			L2: ;
			c.c.SyncParent();
			return @as;
			L3: ;
			// Third and last alternative.
			Miberia.Vt.Sql.Ast.VtSetActivePartitionCount bc = null;
			Miberia.Vt.Sql.Ast.VtSetActivePartitionCount bd = null;
			
			if (s.MλAlloc(ref c))
			{
				l = c.c.RootIndex;
				c.c.Save();
				VtParser bg = this;
				t = c.c.CreateFragment();
				bc = bg.SetActivePartitionCount(in t);
				if (Zenletia.Matchine.Runtime.FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail<Miberia.Vt.Sql.Ast.VtSetActivePartitionCount>(bc))
				{
					c.c.Rollback();
				}
				else
				{
					c.c.Sync();
					
					c.c.Commit();
					bd = bc;
					goto L4;
				}
				
			}
			
			c.c.Reset(l);
			
			goto L5;
			L4: ;
			c.c.SyncParent();
			return bd;
			L5: ;
			// All three alternatives failed.
			return null;
		}
		
		/// <summary>
		/// Overrides the base rule with three FOR-loop body forms tried in order: ForQueryBody,
		/// ForRangeBody, ForCursorBody. Each is returned as SqlBaseForBody, and input accepted by
		/// an earlier form never reaches the later ones.
		/// </summary>
		protected override Miberia.AnsiSql.AST.SqlBaseForBody ForStatBody(in Zenletia.Matchine.Runtime.Collections.Fragment<Zenletia.Parsers.Coco.Token> s)
		{
			Zenletia.Matchine.Runtime.CursorForFragment<Zenletia.Parsers.Coco.Token> c = default(Zenletia.Matchine.Runtime.CursorForFragment<Zenletia.Parsers.Coco.Token>);
			int l = 0;
			Miberia.AnsiSql.AST.SqlForQueryBody p = null;
			Miberia.AnsiSql.AST.SqlForQueryBody r = null;
			Zenletia.Matchine.Runtime.Collections.Fragment<Zenletia.Parsers.Coco.Token> t;
			
			if (s.MλAlloc(ref c))
			{
				l = c.c.RootIndex;
				c.c.Save();
				VtParser be = this;
				t = c.c.CreateFragment();
				p = be.ForQueryBody(ref t);
				if (Zenletia.Matchine.Runtime.FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail<Miberia.AnsiSql.AST.SqlForQueryBody>(p))
				{
					c.c.Rollback();
				}
				else
				{
					c.c.Sync();
					
					c.c.Commit();
					r = p;
					goto L0;
				}
				
			}
			
			c.c.Reset(l);
			
			goto L1;
			L0: ;
			c.c.SyncParent();
			return r;
			L1: ;
			// Tried only after ForQueryBody failed and the cursor was reset to l.
			Miberia.Vt.Sql.Ast.VtForRangeBody al = null;
			Miberia.Vt.Sql.Ast.VtForRangeBody @as = null;
			
			if (s.MλAlloc(ref c))
			{
				l = c.c.RootIndex;
				c.c.Save();
				VtParser bf = this;
				t = c.c.CreateFragment();
				al = bf.ForRangeBody(in t);
				if (Zenletia.Matchine.Runtime.FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail<Miberia.Vt.Sql.Ast.VtForRangeBody>(al))
				{
					c.c.Rollback();
				}
				else
				{
					c.c.Sync();
					
					c.c.Commit();
					@as = al;
					goto L2;
				}
				
			}
			
			c.c.Reset(l);
			
			goto L3;
			L2: ;
			c.c.SyncParent();
			return @as;
			L3: ;
			Miberia.Vt.Sql.Ast.VtForCursorBody bc = null;
			Miberia.Vt.Sql.Ast.VtForCursorBody bd = null;
			
			if (s.MλAlloc(ref c))
			{
				l = c.c.RootIndex;
				c.c.Save();
				VtParser bg = this;
				t = c.c.CreateFragment();
				bc = bg.ForCursorBody(in t);
				if (Zenletia.Matchine.Runtime.FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail<Miberia.Vt.Sql.Ast.VtForCursorBody>(bc))
				{
					c.c.Rollback();
				}
				else
				{
					c.c.Sync();
					
					c.c.Commit();
					bd = bc;
					goto L4;
				}
				
			}
			
			c.c.Reset(l);
			
			goto L5;
			L4: ;
			c.c.SyncParent();
			return bd;
			L5: ;
			// No body form matched.
			return null;
		}
		
		/// <summary>
		/// Reads an optional QUERY keyword, then an optional CursorCall, then a required Query, and
		/// builds the result from r (keyword or null), al (cursor call or null) and bc (the query).
		/// Backtracking tries four combinations in order: keyword with call, keyword without call,
		/// call without keyword, and neither.
		/// </summary>
		protected override Miberia.AnsiSql.AST.SqlForQueryBody ForQueryBody(in Zenletia.Matchine.Runtime.Collections.Fragment<Zenletia.Parsers.Coco.Token> s)
		{
			Zenletia.Matchine.Runtime.CursorForFragment<Zenletia.Parsers.Coco.Token> c = default(Zenletia.Matchine.Runtime.CursorForFragment<Zenletia.Parsers.Coco.Token>);
			// Bit 2 means the QUERY keyword is treated as absent, and bit 1 means CursorCall is
			// skipped; a set bit also marks that retry as used.
			uint l = 0u;
			int p = 0;
			Zenletia.Parsers.Coco.Token r = null;
			Miberia.AnsiSql.AST.SqlCursorCall t = null;
			Miberia.AnsiSql.AST.SqlCursorCall al = null;
			Miberia.AnsiSql.AST.ISqlQuery @as = null;
			Miberia.AnsiSql.AST.ISqlQuery bc = null;
			Miberia.AnsiSql.AST.SqlCursorCall bd = al;
			Zenletia.Parsers.Coco.Token be = r;
			
			if (!s.MλAlloc(ref c))
			{
				goto L2;
			}
			
			p = c.c.RootIndex;
			
			// This is the save point that L3's Restore returns to when the keyword path is
			// abandoned.
			c.c.Save();
			
			if (!c.c.MoveNext())
			{
				// No token is left, so the keyword is marked absent and parsing carries on to L0.
				l |= 2u;
			}
			else
			{
				// 4294967293u is ~2u, which clears the keyword-absent bit; be keeps r's current
				// value for the retry.
				l &= 4294967293u;
				be = r;
				
				bool bk;
				// A null token value counts as a mismatch.
				if (c.c.Value == null)
				{
					_ = Miberia.AnsiSql.Parser.Tokens._QUERY;
					bk = false;
				}
				else
				{
					bk = c.c.Value.MλMatch<Zenletia.Matchine.Runtime.Matcher.RObjectType>(Miberia.AnsiSql.Parser.Tokens._QUERY, this, default(Zenletia.Matchine.Runtime.Matcher.RObjectType));
				}
				
				if (!bk)
				{
					// Not QUERY: L3 rewinds and restarts at L0 with the keyword treated as absent.
					this.MλFailed(c.c.Value);
					
					goto L3;
				}
				
				this.MλMatched(c.c.Value);
				
				r = c.c.Value;
			}
			
			L0: ;
			c.c.Save();
			// 4294967294u is ~1u, so CursorCall is tried afresh on every pass through L0,
			// including the pass without the keyword.
			l &= 4294967294u;
			// bd keeps the value al had before the call, so it can be put back when the call is
			// dropped.
			bd = al;
			c.c.Save();
			
			VtParser bl = this;
			Zenletia.Matchine.Runtime.Collections.Fragment<Zenletia.Parsers.Coco.Token> bg = c.c.CreateFragment();
			t = bl.CursorCall(ref bg);
			if (Zenletia.Matchine.Runtime.FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail<Miberia.AnsiSql.AST.SqlCursorCall>(t))
			{
				// No cursor call: L2 restores and goes straight to Query with al reset.
				c.c.Rollback();
				goto L2;
			}
			else
			{
				c.c.Sync();
				
				c.c.Commit();
				al = t;
			}
			L1: ;
			c.c.Save();
			
			VtParser bm = this;
			bg = c.c.CreateFragment();
			// Query is required in every combination.
			@as = bm.Query(ref bg);
			if (Zenletia.Matchine.Runtime.FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail<Miberia.AnsiSql.AST.ISqlQuery>(@as))
			{
				c.c.Rollback();
			}
			else
			{
				c.c.Sync();
				
				c.c.Commit();
				bc = @as;
				goto L4;
			}
			
			// Example: the keyword matches, CursorCall succeeds and Query fails. l becomes 1 and
			// Query is retried without the call. If that also fails, l becomes 3 and r is nulled.
			// L0 then clears bit 1, giving 2, and tries the call again without the keyword.
			L2: ;
			
			if ((l & 1u) == 0u)
			{
				l |= 1u;
				// Restore returns to the Save at L0, so tokens the cursor call consumed are given
				// back to Query.
				c.c.Restore();
				al = bd;
				goto L1;
			}
			
			c.c.Rollback();
			L3: ;
			
			// If the QUERY token had been matched, parsing restarts at L0 with r reset, so that
			// token can be read by CursorCall or Query instead.
			if ((l & 2u) == 0u)
			{
				c.c.Restore();
				l |= 2u;
				r = be;
				goto L0;
			}
			
			c.c.Rollback();
			
			// Both retries are used up, so the cursor rewinds to the start index p and the rule
			// fails.
			c.c.Reset(p);
			
			goto L5;
			L4: ;
			c.c.SyncParent();
			// The two null arguments are slots this form never fills.
			return CreateForQueryBody(r, al, null, bc, null);
			L5: ;
			return null;
		}
		
		/// <summary>
		/// Reads RANGE, an optional REVERSE, an Expression, a DOUBLEDOT token, an Expression and an
		/// optional ByExpr. CreateForRangeBody receives both keyword tokens (t is null when REVERSE
		/// is absent), the two bounds, the DOUBLEDOT token, and the ByExpr or null.
		/// </summary>
		protected virtual Miberia.Vt.Sql.Ast.VtForRangeBody ForRangeBody(in Zenletia.Matchine.Runtime.Collections.Fragment<Zenletia.Parsers.Coco.Token> s)
		{
			Zenletia.Matchine.Runtime.CursorForFragment<Zenletia.Parsers.Coco.Token> c = default(Zenletia.Matchine.Runtime.CursorForFragment<Zenletia.Parsers.Coco.Token>);
			// Bit 2 means REVERSE is treated as absent, and bit 1 means ByExpr is skipped.
			uint l = 0u;
			int p = 0;
			Zenletia.Parsers.Coco.Token r = null;
			Zenletia.Parsers.Coco.Token t = null;
			Miberia.AnsiSql.AST.SqlExpr al = null;
			Miberia.AnsiSql.AST.SqlExpr @as = null;
			Zenletia.Parsers.Coco.Token bc = null;
			Miberia.AnsiSql.AST.SqlExpr bd = null;
			Miberia.AnsiSql.AST.SqlExpr be = null;
			Miberia.AnsiSql.AST.SqlByExpr bf = null;
			Miberia.AnsiSql.AST.SqlByExpr bg = null;
			Miberia.AnsiSql.AST.SqlByExpr bh = bg;
			Zenletia.Parsers.Coco.Token bi = t;
			
			if (!s.MλAlloc(ref c))
			{
				goto L1;
			}
			
			p = c.c.RootIndex;
			
			if (!c.c.MoveNext())
			{
				// RANGE is required and nothing has been saved yet, so L3 only resets to p.
				goto L3;
			}
			
			bool bo;
			if (c.c.Value == null)
			{
				_ = Miberia.AnsiSql.Parser.Tokens._RANGE;
				bo = false;
			}
			else
			{
				bo = c.c.Value.MλMatch<Zenletia.Matchine.Runtime.Matcher.RObjectType>(Miberia.AnsiSql.Parser.Tokens._RANGE, this, default(Zenletia.Matchine.Runtime.Matcher.RObjectType));
			}
			
			if (!bo)
			{
				this.MλFailed(c.c.Value);
				
				goto L3;
			}
			
			this.MλMatched(c.c.Value);
			
			r = c.c.Value;
			
			// This is the save point for the REVERSE retry; L2's Restore comes back here.
			c.c.Save();
			
			if (!c.c.MoveNext())
			{
				// End of input: REVERSE is marked absent.
				l |= 2u;
			}
			else
			{
				l &= 4294967293u;
				bi = t;
				
				bool bs;
				if (c.c.Value == null)
				{
					_ = Miberia.AnsiSql.Parser.Tokens._REVERSE;
					bs = false;
				}
				else
				{
					bs = c.c.Value.MλMatch<Zenletia.Matchine.Runtime.Matcher.RObjectType>(Miberia.AnsiSql.Parser.Tokens._REVERSE, this, default(Zenletia.Matchine.Runtime.Matcher.RObjectType));
				}
				
				if (!bs)
				{
					this.MλFailed(c.c.Value);
					
					// Not REVERSE: parsing retries from L0 with t null, so this token starts the
					// first Expression.
					goto L2;
				}
				
				this.MλMatched(c.c.Value);
				
				t = c.c.Value;
			}
			
			L0: ;
			c.c.Save();
			
			VtParser bt = this;
			Zenletia.Matchine.Runtime.Collections.Fragment<Zenletia.Parsers.Coco.Token> bk = c.c.CreateFragment();
			// A failure from here through the upper bound goes to L2. If REVERSE was consumed, the
			// whole tail is reparsed with that token given to Expression; otherwise the rule
			// fails.
			al = bt.Expression(ref bk);
			if (Zenletia.Matchine.Runtime.FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail<Miberia.AnsiSql.AST.SqlExpr>(al))
			{
				c.c.Rollback();
				goto L2;
			}
			else
			{
				c.c.Sync();
				
				c.c.Commit();
				@as = al;
			}
			
			// A missing or different token where DOUBLEDOT belongs is handled as at L2.
			if (!c.c.MoveNext())
			{
				goto L2;
			}
			
			bool bx;
			if (c.c.Value == null)
			{
				_ = Miberia.AnsiSql.Parser.Tokens._DOUBLEDOT;
				bx = false;
			}
			else
			{
				bx = c.c.Value.MλMatch<Zenletia.Matchine.Runtime.Matcher.RObjectType>(Miberia.AnsiSql.Parser.Tokens._DOUBLEDOT, this, default(Zenletia.Matchine.Runtime.Matcher.RObjectType));
			}
			
			if (!bx)
			{
				this.MλFailed(c.c.Value);
				
				goto L2;
			}
			
			this.MλMatched(c.c.Value);
			
			bc = c.c.Value;
			c.c.Save();
			
			VtParser by = this;
			bk = c.c.CreateFragment();
			bd = by.Expression(ref bk);
			if (Zenletia.Matchine.Runtime.FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail<Miberia.AnsiSql.AST.SqlExpr>(bd))
			{
				c.c.Rollback();
				goto L2;
			}
			else
			{
				c.c.Sync();
				
				c.c.Commit();
				be = bd;
			}
			
			c.c.Save();
			// Clearing bit 1 gives ByExpr one attempt; bh keeps bg for the fallback.
			l &= 4294967294u;
			bh = bg;
			c.c.Save();
			
			VtParser bz = this;
			bk = c.c.CreateFragment();
			bf = bz.ByExpr(ref bk);
			if (Zenletia.Matchine.Runtime.FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail<Miberia.AnsiSql.AST.SqlByExpr>(bf))
			{
				// A missing or bad ByExpr never fails the rule: L1 restores and still jumps to L4.
				c.c.Rollback();
			}
			else
			{
				c.c.Sync();
				
				c.c.Commit();
				bg = bf;
				goto L4;
			}
			
			L1: ;
			
			if ((l & 1u) == 0u)
			{
				l |= 1u;
				c.c.Restore();
				bg = bh;
				// ByExpr is skipped with bg reset, and the rule succeeds with what it has.
				goto L4;
			}
			
			c.c.Rollback();
			L2: ;
			
			if ((l & 2u) == 0u)
			{
				c.c.Restore();
				l |= 2u;
				t = bi;
				goto L0;
			}
			
			// The REVERSE retry is already used, so its save is undone and the rule fails.
			c.c.Rollback();
			L3: ;
			
			c.c.Reset(p);
			
			goto L5;
			L4: ;
			c.c.SyncParent();
			return CreateForRangeBody(r, t, @as, bc, be, bg);
			L5: ;
			return null;
		}
		
		/// <summary>
		/// Reads the CURSOR keyword, a Name and a CursorArgList, all required and in order, with no
		/// retries. Any mismatch resets to the start index l and returns null.
		/// </summary>
		protected virtual Miberia.Vt.Sql.Ast.VtForCursorBody ForCursorBody(in Zenletia.Matchine.Runtime.Collections.Fragment<Zenletia.Parsers.Coco.Token> s)
		{
			Zenletia.Matchine.Runtime.CursorForFragment<Zenletia.Parsers.Coco.Token> c = default(Zenletia.Matchine.Runtime.CursorForFragment<Zenletia.Parsers.Coco.Token>);
			int l = 0;
			Zenletia.Parsers.Coco.Token p = null;
			Miberia.AnsiSql.AST.SqlName r = null;
			Miberia.AnsiSql.AST.SqlName t = null;
			Miberia.Vt.Sql.Ast.VtCursorArgList al = null;
			Miberia.Vt.Sql.Ast.VtCursorArgList @as = null;
			
			if (s.MλAlloc(ref c))
			{
				l = c.c.RootIndex;
				
				if (c.c.MoveNext())
				{
					bool bh;
					if (c.c.Value == null)
					{
						_ = Miberia.AnsiSql.Parser.Tokens._CURSOR;
						bh = false;
					}
					else
					{
						bh = c.c.Value.MλMatch<Zenletia.Matchine.Runtime.Matcher.RObjectType>(Miberia.AnsiSql.Parser.Tokens._CURSOR, this, default(Zenletia.Matchine.Runtime.Matcher.RObjectType));
					}
					
					if (!bh)
					{
						this.MλFailed(c.c.Value);
					}
					else
					{
						this.MλMatched(c.c.Value);
						
						p = c.c.Value;
						// Saving before Name lets a failed Name be rolled back; the CURSOR token
						// itself is undone only by the Reset below.
						c.c.Save();
						
						VtParser bi = this;
						Zenletia.Matchine.Runtime.Collections.Fragment<Zenletia.Parsers.Coco.Token> bd = c.c.CreateFragment();
						r = bi.Name(ref bd);
						if (Zenletia.Matchine.Runtime.FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail<Miberia.AnsiSql.AST.SqlName>(r))
						{
							c.c.Rollback();
						}
						else
						{
							c.c.Sync();
							
							c.c.Commit();
							t = r;
							c.c.Save();
							
							VtParser bj = this;
							bd = c.c.CreateFragment();
							// CursorArgList requires a leading LPAR, so a cursor name without
							// parentheses does not match this form.
							al = bj.CursorArgList(in bd);
							if (Zenletia.Matchine.Runtime.FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail<Miberia.Vt.Sql.Ast.VtCursorArgList>(al))
							{
								c.c.Rollback();
							}
							else
							{
								c.c.Sync();
								
								c.c.Commit();
								@as = al;
								goto L0;
							}
							
						}
						
					}
					
				}
				
			}
			
			c.c.Reset(l);
			
			goto L1;
			L0: ;
			c.c.SyncParent();
			// The result is built from the CURSOR token, the name and the argument list.
			return CreateForCursorBody(p, t, @as);
			L1: ;
			return null;
		}
		
		/// <summary>
		/// Reads LPAR, a sequence of CursorArg items handled by Seq with _COMMA, then RPAR. Seq
		/// fills t and al by ref, and both go to CreateCursorArgList along with the two parenthesis
		/// tokens.
		/// </summary>
		protected virtual Miberia.Vt.Sql.Ast.VtCursorArgList CursorArgList(in Zenletia.Matchine.Runtime.Collections.Fragment<Zenletia.Parsers.Coco.Token> s)
		{
			Zenletia.Matchine.Runtime.CursorForFragment<Zenletia.Parsers.Coco.Token> c = default(Zenletia.Matchine.Runtime.CursorForFragment<Zenletia.Parsers.Coco.Token>);
			int l = 0;
			Zenletia.Parsers.Coco.Token r = null;
			System.Collections.Generic.IList<Miberia.Vt.Sql.Ast.VtCursorArg> t = null;
			System.Collections.Generic.IList<Zenletia.Parsers.Coco.Token> al = null;
			Zenletia.Parsers.Coco.Token @as = null;
			
			if (s.MλAlloc(ref c))
			{
				l = c.c.RootIndex;
				
				if (c.c.MoveNext())
				{
					bool bg;
					if (c.c.Value == null)
					{
						_ = Miberia.AnsiSql.Parser.Tokens._LPAR;
						bg = false;
					}
					else
					{
						bg = c.c.Value.MλMatch<Zenletia.Matchine.Runtime.Matcher.RObjectType>(Miberia.AnsiSql.Parser.Tokens._LPAR, this, default(Zenletia.Matchine.Runtime.Matcher.RObjectType));
					}
					
					if (!bg)
					{
						this.MλFailed(c.c.Value);
					}
					else
					{
						this.MλMatched(c.c.Value);
						
						r = c.c.Value;
						// Rollback at L1 undoes this save when Seq fails.
						c.c.Save();
						
						Zenletia.Matchine.Runtime.Collections.Fragment<Zenletia.Parsers.Coco.Token> bc = c.c.CreateFragment();
						// The lambda calls CursorArg on the fragment Seq gives it; its parameters
						// are named p and s2 to avoid clashing with s. Seq's result is tested with
						// the Nullable form of MλIsFail.
						if (Zenletia.Matchine.Runtime.FailTest.Nullable.MatcherOps.MλIsFail<bool>(base.Seq<Miberia.Vt.Sql.Ast.VtCursorArg, VtParser>(this, ref bc, new Zenletia.Common.Tools.Parser.BaseParser.SequenceElementParser<Miberia.Vt.Sql.Ast.VtCursorArg, VtParser>((VtParser p, Zenletia.Matchine.Runtime.Collections.Fragment<Zenletia.Parsers.Coco.Token> s2) =>
						{
							return p.CursorArg(in s2);
						}
						), Miberia.AnsiSql.Parser.Tokens._COMMA, ref t, ref al, false, 1, int.MaxValue)))
						
						{
							// L1 rolls back the save taken before Seq, then L0 resets to the
							// start.
							goto L1;
						}
						
						c.c.Sync();
						
						c.c.Commit();
						// A missing or different closing token falls through to L0, where Reset(l)
						// rewinds past the committed arguments.
						if (c.c.MoveNext())
						{
							bool bn;
							if (c.c.Value == null)
							{
								_ = Miberia.AnsiSql.Parser.Tokens._RPAR;
								bn = false;
							}
							else
							{
								bn = c.c.Value.MλMatch<Zenletia.Matchine.Runtime.Matcher.RObjectType>(Miberia.AnsiSql.Parser.Tokens._RPAR, this, default(Zenletia.Matchine.Runtime.Matcher.RObjectType));
							}
							
							if (!bn)
							{
								this.MλFailed(c.c.Value);
							}
							else
							{
								this.MλMatched(c.c.Value);
								
								@as = c.c.Value;
								goto L2;
							}
							
						}
						
					}
					
				}
				
			}
			
			L0: ;
			c.c.Reset(l);
			
			goto L3;
			L1: ;
			c.c.Rollback();
			
			goto L0;
			L2: ;
			c.c.SyncParent();
			return CreateCursorArgList(r, t, al, @as);
			L3: ;
			return null;
		}
		
		/// <summary>
		/// Reads an optional prefix of Name plus a COLONASSIGN token, then a required Expression.
		/// Example: for a := 1 the prefix is taken if Name accepts a. For a + 1 the token after a
		/// is not COLONASSIGN, so parsing restarts at the first token and Expression reads the
		/// whole argument, with t and al left null.
		/// </summary>
		protected virtual Miberia.Vt.Sql.Ast.VtCursorArg CursorArg(in Zenletia.Matchine.Runtime.Collections.Fragment<Zenletia.Parsers.Coco.Token> s)
		{
			Zenletia.Matchine.Runtime.CursorForFragment<Zenletia.Parsers.Coco.Token> c = default(Zenletia.Matchine.Runtime.CursorForFragment<Zenletia.Parsers.Coco.Token>);
			// Only bit 1 is used; it is set once the prefix has been dropped.
			uint l = 0u;
			int p = 0;
			Miberia.AnsiSql.AST.SqlName r = null;
			Miberia.AnsiSql.AST.SqlName t = null;
			Zenletia.Parsers.Coco.Token al = null;
			Miberia.AnsiSql.AST.SqlExpr @as = null;
			Miberia.AnsiSql.AST.SqlExpr bc = null;
			e<Zenletia.Parsers.Coco.Token, Miberia.AnsiSql.AST.SqlName> bd = null;
			
			if (!s.MλAlloc(ref c))
			{
				goto L1;
			}
			
			p = c.c.RootIndex;
			
			c.c.Save();
			
			l &= 4294967294u;
			
			// bd is built from al and t before Name runs, while both are null; L1 copies its
			// fields back into them when the prefix is dropped.
			bd = new e<Zenletia.Parsers.Coco.Token, Miberia.AnsiSql.AST.SqlName>(al, t);
			c.c.Save();
			
			VtParser bg = this;
			Zenletia.Matchine.Runtime.Collections.Fragment<Zenletia.Parsers.Coco.Token> be = c.c.CreateFragment();
			r = bg.Name(ref be);
			if (Zenletia.Matchine.Runtime.FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail<Miberia.AnsiSql.AST.SqlName>(r))
			{
				c.c.Rollback();
				goto L1;
			}
			else
			{
				c.c.Sync();
				
				c.c.Commit();
				t = r;
			}
			
			// End of input after the name is handled like a mismatch and drops the prefix.
			if (!c.c.MoveNext())
			{
				goto L1;
			}
			
			bool bk;
			if (c.c.Value == null)
			{
				_ = Miberia.AnsiSql.Parser.Tokens._COLONASSIGN;
				bk = false;
			}
			else
			{
				bk = c.c.Value.MλMatch<Zenletia.Matchine.Runtime.Matcher.RObjectType>(Miberia.AnsiSql.Parser.Tokens._COLONASSIGN, this, default(Zenletia.Matchine.Runtime.Matcher.RObjectType));
			}
			
			if (!bk)
			{
				this.MλFailed(c.c.Value);
				
				goto L1;
			}
			
			this.MλMatched(c.c.Value);
			
			al = c.c.Value;
			L0: ;
			c.c.Save();
			
			VtParser bl = this;
			be = c.c.CreateFragment();
			@as = bl.Expression(ref be);
			if (Zenletia.Matchine.Runtime.FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail<Miberia.AnsiSql.AST.SqlExpr>(@as))
			{
				// Expression failed. If the prefix had been taken, L1 retries from the start
				// without it; on that retry a failure ends the rule.
				c.c.Rollback();
			}
			else
			{
				c.c.Sync();
				
				c.c.Commit();
				bc = @as;
				goto L2;
			}
			
			L1: ;
			
			if ((l & 1u) == 0u)
			{
				l |= 1u;
				c.c.Restore();
				al = bd.tkColonAssign;
				t = bd.name;
				goto L0;
			}
			
			c.c.Rollback();
			
			// The retry is used up, so the cursor rewinds to p and the rule fails.
			c.c.Reset(p);
			
			goto L3;
			L2: ;
			c.c.SyncParent();
			return CreateCursorArg(t, al, bc);
			L3: ;
			return null;
		}


		/// <summary>
		/// Overrides the base rule to read INSERT, an optional InsertColumnList, an optional
		/// OverrideClause, a required MergeInsertBody and an optional WhereClause. When
		/// MergeInsertBody fails, retries run innermost first: drop the override clause, then drop
		/// the column list and try the override again, and only then fail.
		/// </summary>
		protected override Miberia.AnsiSql.AST.SqlMergeInsertSpecification MergeInsertSpecification(in Zenletia.Matchine.Runtime.Collections.Fragment<Zenletia.Parsers.Coco.Token> s)
		{
			Zenletia.Matchine.Runtime.CursorForFragment<Zenletia.Parsers.Coco.Token> c = default(Zenletia.Matchine.Runtime.CursorForFragment<Zenletia.Parsers.Coco.Token>);
			// Bit 4 means the column list is skipped, bit 2 the override clause, and bit 1 the
			// where clause.
			uint l = 0u;
			int p = 0;
			Zenletia.Parsers.Coco.Token r = null;
			Miberia.AnsiSql.AST.SqlInsertColumnList t = null;
			Miberia.AnsiSql.AST.SqlInsertColumnList al = null;
			Miberia.AnsiSql.AST.SqlOverrideClause @as = null;
			Miberia.AnsiSql.AST.SqlOverrideClause bc = null;
			Miberia.AnsiSql.AST.SqlMergeInsertBaseBody bd = null;
			Miberia.AnsiSql.AST.SqlMergeInsertBaseBody be = null;
			Miberia.AnsiSql.AST.SqlWhereClause bf = null;
			Miberia.AnsiSql.AST.SqlWhereClause bg = null;
			Miberia.AnsiSql.AST.SqlWhereClause bh = bg;
			Miberia.AnsiSql.AST.SqlOverrideClause bi = bc;
			Miberia.AnsiSql.AST.SqlInsertColumnList bj = al;
			
			if (!s.MλAlloc(ref c))
			{
				goto L2;
			}
			
			p = c.c.RootIndex;
			
			if (!c.c.MoveNext())
			{
				goto L5;
			}
			
			bool bp;
			if (c.c.Value == null)
			{
				_ = Miberia.AnsiSql.Parser.Tokens._INSERT;
				bp = false;
			}
			else
			{
				bp = c.c.Value.MλMatch<Zenletia.Matchine.Runtime.Matcher.RObjectType>(Miberia.AnsiSql.Parser.Tokens._INSERT, this, default(Zenletia.Matchine.Runtime.Matcher.RObjectType));
			}
			
			if (!bp)
			{
				this.MλFailed(c.c.Value);
				
				goto L5;
			}
			
			this.MλMatched(c.c.Value);
			
			r = c.c.Value;
			c.c.Save();
			
			// 4294967291u is ~4u. Of the two Saves that follow, the inner one is closed by the
			// Rollback or Commit around InsertColumnList, and the outer one by the Restore or
			// Rollback at L4.
			l &= 4294967291u;
			
			bj = al;
			c.c.Save();
			
			VtParser bq = this;
			Zenletia.Matchine.Runtime.Collections.Fragment<Zenletia.Parsers.Coco.Token> bl = c.c.CreateFragment();
			t = bq.InsertColumnList(ref bl);
			if (Zenletia.Matchine.Runtime.FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail<Miberia.AnsiSql.AST.SqlInsertColumnList>(t))
			{
				c.c.Rollback();
				// No column list: L4 restores and continues at L0 with al reset.
				goto L4;
			}
			else
			{
				c.c.Sync();
				
				c.c.Commit();
				al = t;
			}
			L0: ;
			c.c.Save();
			// Bit 2 is cleared on every pass through L0, so after the column list is dropped the
			// override clause is tried afresh.
			l &= 4294967293u;
			bi = bc;
			c.c.Save();
			
			VtParser br = this;
			bl = c.c.CreateFragment();
			@as = br.OverrideClause(ref bl);
			if (Zenletia.Matchine.Runtime.FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail<Miberia.AnsiSql.AST.SqlOverrideClause>(@as))
			{
				c.c.Rollback();
				goto L3;
			}
			else
			{
				c.c.Sync();
				
				c.c.Commit();
				bc = @as;
			}
			L1: ;
			c.c.Save();
			
			VtParser bs = this;
			bl = c.c.CreateFragment();
			// MergeInsertBody is required; its failure goes to L3 to undo an optional clause and
			// retry.
			bd = bs.MergeInsertBody(ref bl);
			if (Zenletia.Matchine.Runtime.FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail<Miberia.AnsiSql.AST.SqlMergeInsertBaseBody>(bd))
			{
				c.c.Rollback();
				goto L3;
			}
			else
			{
				c.c.Sync();
				
				c.c.Commit();
				be = bd;
			}
			
			c.c.Save();
			
			l &= 4294967294u;
			bh = bg;
			c.c.Save();
			
			VtParser bt = this;
			bl = c.c.CreateFragment();
			bf = bt.WhereClause(ref bl);
			if (Zenletia.Matchine.Runtime.FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail<Miberia.AnsiSql.AST.SqlWhereClause>(bf))
			{
				// A failed WhereClause is not an error: L2 restores and returns with bg reset.
				c.c.Rollback();
			}
			else
			{
				c.c.Sync();
				
				c.c.Commit();
				bg = bf;
				goto L6;
			}
			
			L2: ;
			
			if ((l & 1u) == 0u)
			{
				l |= 1u;
				c.c.Restore();
				bg = bh;
				goto L6;
			}
			
			c.c.Rollback();
			L3: ;
			
			// Example: the column list and override both parse but the body fails. l goes to 2,
			// retrying the body without the override, then to 6 with L0 clearing bit 2 to 4,
			// retrying the override without the column list. Then l returns to 6 and the rule
			// fails.
			if ((l & 2u) == 0u)
			{
				l |= 2u;
				c.c.Restore();
				bc = bi;
				goto L1;
			}
			
			c.c.Rollback();
			L4: ;
			
			if ((l & 4u) == 0u)
			{
				l |= 4u;
				c.c.Restore();
				al = bj;
				goto L0;
			}
			
			c.c.Rollback();
			L5: ;
			
			// All retries are used, so the cursor rewinds to the start index p.
			c.c.Reset(p);
			
			goto L7;
			L6: ;
			c.c.SyncParent();
			// Optional parts that were skipped are passed as null.
			return CreateMergeInsertSpecification(r, al, bc, be, bg);
			L7: ;
			return null;
		}
	}
}
