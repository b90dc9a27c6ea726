/*
 * Recognizes DB2 index-partitioning syntax with backtracking parser methods over token fragments:
 * DEFER YES/NO, optional NOT before PADDED, PARTITION BY with optional RANGE and a parenthesised
 * element list, each partition element with its trailing options, and the RANDOM index-element
 * option. Each method allocates a cursor over its fragment and records the root index so a failed
 * attempt can Reset to it. On success it calls SyncParent before building the node through a
 * Create… factory. Failure is signalled by returning default. Optional tokens use bit 0 of a flag
 * word to allow one retry without them, and option choices are tried in fixed order with the first
 * match winning.
 */
using System;
using System.Collections.Generic;
using Miberia.DB2.Sql.Ast;
using Miberia.AnsiSql.AST;
using Miberia.AnsiSql.Parser;
using Zenletia.Common.Tools.Parser;
using Zenletia.Matchine.Runtime;
using Zenletia.Matchine.Runtime.Collections;
using Zenletia.Matchine.Runtime.FailTest;
using Zenletia.Matchine.Runtime.Matcher;
using NullableFailTest = Zenletia.Matchine.Runtime.FailTest.Nullable.MatcherOps;
using ReferenceFailTest = Zenletia.Matchine.Runtime.FailTest.AnyTypeButStructMatch.MatcherOps;
namespace Miberia.DB2.Sql.Parser
{
	public partial class Db2Parser : SqlParser
	{
		/// <summary>
		/// Matches DEFER followed by YES or NO and passes both tokens to CreateDeferYesNo; for
		/// example DEFER NO gives r = DEFER and t = NO, while DEFER alone or DEFER followed by any
		/// other token rewinds to the root index and returns default.
		/// </summary>
		protected virtual Db2DeferYesNo DeferYesNo(in Fragment<Zenletia.Parsers.Coco.Token> s)
		{
			Zenletia.Matchine.Runtime.CursorForFragment<Zenletia.Parsers.Coco.Token> c = default;
			uint l = 0;
			int p = 0;
			Zenletia.Parsers.Coco.Token r = default;
			Zenletia.Parsers.Coco.Token t = default;
			if (!s.MλAlloc(ref c))
			{
				goto L3;
			}


			p = c.c.RootIndex;
			if (!c.c.MoveNext())
				goto L2;
			// A null current token matches only when the expected token constant is itself null;
			// the same test recurs in every token match below.
			if (!(c.c.Value?.MλMatch(Tokens._DEFER, this) ?? (Tokens._DEFER == null)))
			{
				MλFailed(c.c.Value);
				goto L2;
			}
			MλMatched(c.c.Value);
			r = c.c.Value;
			if (!c.c.MoveNext())
				goto L2;
			// Marks the token after DEFER so the YES/NO choice can be rolled back as a unit.
			c.c.Save();
			// 4294967294 is ~1u: clearing bit 0 records that the NO alternative has not been tried
			// yet.
			l &= 4294967294;
			if (!(c.c.Value?.MλMatch(Tokens._YES, this) ?? (Tokens._YES == null)))
			{
				MλFailed(c.c.Value);
				goto L1;
			}
			MλMatched(c.c.Value);
			L0:
			t = c.c.Value;
			goto L4;
			L1:
			if ((l & 1) == 0)
			{
				// Second alternative: NO is tested against the same token that failed YES, without
				// moving the cursor, and setting bit 0 keeps this branch from running twice.
				l |= 1;
				if (!(c.c.Value?.MλMatch(Miberia.AnsiSql.Parser.Tokens._NO, this) ?? (Miberia.AnsiSql.Parser.Tokens._NO == null)))
				{
					MλFailed(c.c.Value);
				}
				else
				{
					MλMatched(c.c.Value);
					goto L0;
				}
			}
			// Both alternatives failed, so the saved mark is dropped before rewinding to where
			// DEFER was sought.
			c.c.Rollback();
			L2:
			c.c.Reset(p);
			goto L5;
			L3:
			c.c.Restore();
			goto L1;
			L4:
			c.c.SyncParent();


			return CreateDeferYesNo(r, t);
			L5:
			return default;
		}

		/// <summary>
		/// Parses an optional NOT followed by PADDED: NOT PADDED yields r = NOT and t = PADDED,
		/// plain PADDED yields r = default and t = PADDED, and anything else returns default.
		/// </summary>
		protected virtual Db2Padded Padded(in Fragment<Zenletia.Parsers.Coco.Token> s)
		{
			Zenletia.Matchine.Runtime.CursorForFragment<Zenletia.Parsers.Coco.Token> c = default;
			uint l = 0;
			int p = 0;
			Zenletia.Parsers.Coco.Token r = default;
			Zenletia.Parsers.Coco.Token t = default;
			// w keeps the value r had before NOT was tried, so the retry without NOT can put it
			// back.
			Zenletia.Parsers.Coco.Token w = r;
			if (!s.MλAlloc(ref c))
			{
				goto L1;
			}


			p = c.c.RootIndex;
			c.c.Save();
			if (!c.c.MoveNext())
			{
				// With no token at all, bit 0 is set so that a later PADDED failure ends the parse
				// instead of retrying.
				l |= 1;
			}
			else
			{
				l &= 4294967294;
				w = r;
				if (!(c.c.Value?.MλMatch(Miberia.AnsiSql.Parser.Tokens._NOT, this) ?? (Miberia.AnsiSql.Parser.Tokens._NOT == null)))
				{
					MλFailed(c.c.Value);
					goto L1;
				}
				MλMatched(c.c.Value);
				r = c.c.Value;
			}
			L0:
			if (c.c.MoveNext())
			{
				if (!(c.c.Value?.MλMatch(Tokens._PADDED, this) ?? (Tokens._PADDED == null)))
				{
					MλFailed(c.c.Value);
				}
				else
				{
					MλMatched(c.c.Value);
					t = c.c.Value;
					goto L2;
				}
			}
			L1:
			if ((l & 1) == 0)
			{
				// First failure while the optional NOT is still in play: the cursor returns to the
				// saved mark and PADDED is tried from there without NOT. For NOT NULL this second
				// try tests the NOT token against PADDED and fails for good.
				c.c.Restore();
				l |= 1;
				r = w;
				goto L0;
			}
			c.c.Rollback();
			c.c.Reset(p);
			goto L3;
			L2:
			c.c.SyncParent();


			return CreatePadded(r, t);
			L3:
			return default;
		}

		protected virtual Db2PartitionByIndexOption PartitionByIndexOption(in Fragment<Zenletia.Parsers.Coco.Token> s)
		{
			Zenletia.Matchine.Runtime.CursorForFragment<Zenletia.Parsers.Coco.Token> c = default;
			uint l = 0;
			int r = 0;
			Zenletia.Parsers.Coco.Token t = default;
			Zenletia.Parsers.Coco.Token w = default;
			Zenletia.Parsers.Coco.Token @as = default;
			Zenletia.Parsers.Coco.Token by = default;
			IList<Db2PartitionByIndexElement> cd = default;
			IList<Zenletia.Parsers.Coco.Token> ch = default;
			Zenletia.Parsers.Coco.Token @do = default;
			// en backs up @as so the retry without RANGE starts from its earlier value.
			Zenletia.Parsers.Coco.Token en = @as;
			if (!s.MλAlloc(ref c))
			{
				goto L1;
			}


			r = c.c.RootIndex;
			if (!c.c.MoveNext())
				goto L2;
			if (!(c.c.Value?.MλMatch(Miberia.AnsiSql.Parser.Tokens._PARTITION, this) ?? (Miberia.AnsiSql.Parser.Tokens._PARTITION == null)))
			{
				MλFailed(c.c.Value);
				goto L2;
			}
			MλMatched(c.c.Value);
			t = c.c.Value;
			if (!c.c.MoveNext())
				goto L2;
			if (!(c.c.Value?.MλMatch(Miberia.AnsiSql.Parser.Tokens._BY, this) ?? (Miberia.AnsiSql.Parser.Tokens._BY == null)))
			{
				MλFailed(c.c.Value);
				goto L2;
			}
			MλMatched(c.c.Value);
			w = c.c.Value;
			// The mark saved here lets the whole RANGE ( … ) group be restored and retried without
			// RANGE.
			c.c.Save();
			if (!c.c.MoveNext())
			{
				l |= 1;
			}
			else
			{
				l &= 4294967294;
				en = @as;
				if (!(c.c.Value?.MλMatch(Miberia.AnsiSql.Parser.Tokens._RANGE, this) ?? (Miberia.AnsiSql.Parser.Tokens._RANGE == null)))
				{
					MλFailed(c.c.Value);
					goto L1;
				}
				MλMatched(c.c.Value);
				@as = c.c.Value;
			}
			L0:
			if (c.c.MoveNext())
			{
				if (!(c.c.Value?.MλMatch(Miberia.AnsiSql.Parser.Tokens._LPAR, this) ?? (Miberia.AnsiSql.Parser.Tokens._LPAR == null)))
				{
					MλFailed(c.c.Value);
				}
				else
				{
					MλMatched(c.c.Value);
					by = c.c.Value;
					c.c.Save();
					Fragment<Zenletia.Parsers.Coco.Token> fd = c.c.CreateFragment();
					// Seq parses elements through PartitionByIndexElement with COMMA between them,
					// needing at least one and allowing up to int.MaxValue. It fills cd with the
					// elements and ch with a token list; on failure the inner mark is rolled back
					// and control joins the retry path.
					if (NullableFailTest.MλIsFail(Seq<Db2PartitionByIndexElement, Db2Parser>(this, ref fd, new BaseParser.SequenceElementParser<Db2PartitionByIndexElement, Db2Parser>((Db2Parser parser, Fragment<Zenletia.Parsers.Coco.Token> element) => parser.PartitionByIndexElement(in element)), Miberia.AnsiSql.Parser.Tokens._COMMA, ref cd, ref ch, false, 1, int.MaxValue)))
					{
						goto L3;
					}
					c.c.Sync();
					c.c.Commit();
					// A missing or wrong closing parenthesis also falls through to the retry path
					// at L1.
					if (c.c.MoveNext())
					{
						if (!(c.c.Value?.MλMatch(Miberia.AnsiSql.Parser.Tokens._RPAR, this) ?? (Miberia.AnsiSql.Parser.Tokens._RPAR == null)))
						{
							MλFailed(c.c.Value);
						}
						else
						{
							MλMatched(c.c.Value);
							@do = c.c.Value;
							goto L4;
						}
					}
				}
			}
			L1:
			if ((l & 1) == 0)
			{
				// Retries once from the mark after BY as if RANGE were absent. If the first
				// attempt already ran without RANGE, bit 0 is set and the parse fails.
				c.c.Restore();
				l |= 1;
				@as = en;
				goto L0;
			}
			c.c.Rollback();
			L2:
			c.c.Reset(r);
			goto L5;
			L3:
			c.c.Rollback();
			goto L1;
			L4:
			c.c.SyncParent();


			return CreatePartitionByIndexOption(t, w, @as, by, cd, ch, @do);
			L5:
			return default;
		}

		/// <summary>
		/// Parses PARTITION, a literal expression, an optional boundary spec and zero or more
		/// element options. For example, a literal, a boundary spec and two options give w = the
		/// literal, by = the boundary spec and ch holding two options.
		/// </summary>
		protected virtual Db2PartitionByIndexElement PartitionByIndexElement(in Fragment<Zenletia.Parsers.Coco.Token> s)
		{
			Zenletia.Matchine.Runtime.CursorForFragment<Zenletia.Parsers.Coco.Token> c = default;
			uint l = 0;
			int p = 0;
			Zenletia.Parsers.Coco.Token r = default;
			SqlExpr t = default;
			SqlExpr w = default;
			Db2BoundarySpec @as = default;
			Db2BoundarySpec by = default;
			IDb2PartitionByIndexElementOption cd = default;
			IList<IDb2PartitionByIndexElementOption> ch = default;
			int @do = default;
			Db2BoundarySpec en = by;
			if (!s.MλAlloc(ref c))
			{
				goto L1;
			}


			p = c.c.RootIndex;
			if (!c.c.MoveNext())
				goto L2;
			if (!(c.c.Value?.MλMatch(Miberia.AnsiSql.Parser.Tokens._PARTITION, this) ?? (Miberia.AnsiSql.Parser.Tokens._PARTITION == null)))
			{
				MλFailed(c.c.Value);
				goto L2;
			}
			MλMatched(c.c.Value);
			r = c.c.Value;
			c.c.Save();
			Fragment<Zenletia.Parsers.Coco.Token> fl = c.c.CreateFragment();
			// The literal is mandatory: if it fails, the element fails as a whole after rewinding
			// to the root index.
			t = this.LiteralExpression(ref fl);
			if ((ReferenceFailTest.MλIsFail(t)))
			{
				c.c.Rollback();
				goto L2;
			}
			c.c.Sync();
			c.c.Commit();
			w = t;
			// Outer mark for the optional boundary spec, restored when it fails so the option loop
			// starts right after the literal.
			c.c.Save();
			l &= 4294967294;
			en = by;
			c.c.Save();
			Db2Parser fr = this;
			fl = c.c.CreateFragment();
			@as = fr.BoundarySpec(s: in fl);
			if ((ReferenceFailTest.MλIsFail(@as)))
			{
				c.c.Rollback();
				goto L1;
			}
			c.c.Sync();
			c.c.Commit();
			by = @as;
			// @do holds the option count. ch stays null while no option has matched, so zero
			// options counts as 0.
			L0:
			@do = ch==null?0:ch.Count;
			while(true)
			{
				// Each option attempt has its own mark: a failed attempt rolls back only itself
				// and ends the loop, keeping the options already committed.
				c.c.Save();
				Db2Parser ft = this;
				fl = c.c.CreateFragment();
				cd = ft.PartitionByIndexElementOption(in fl);
				if ((ReferenceFailTest.MλIsFail(cd)))
				{
					c.c.Rollback();
					break;
				}
				c.c.Sync();
				c.c.Commit();
				MatcherOps.AddBinding(ref ch, cd);
				@do = ch==null?0:ch.Count;
			}
			// Sets ch to the count taken after the last successful option.
			MatcherOps.SetLength(ch, @do);
			goto L3;
			L1:
			if ((l & 1) == 0)
			{
				// A failed boundary spec leads here once: bit 0 is set, the cursor returns to just
				// after the literal, and by gets its default back from en.
				l |= 1;
				c.c.Restore();
				by = en;
				goto L0;
			}
			c.c.Rollback();
			L2:
			c.c.Reset(p);
			goto L4;
			L3:
			c.c.SyncParent();


			return CreatePartitionByIndexElement(r, w, by, ch);
			L4:
			return default;
		}

		/// <summary>
		/// Ordered choice among UsingSpecification, FreePage, IndexOptionPctfree, Gbpcache and
		/// NoneIndexOption. Each alternative reallocates a cursor from the same fragment s, so
		/// every try starts at the fragment's beginning, and the first success is returned after
		/// SyncParent. If all five fail, default is returned.
		/// </summary>
		protected virtual IDb2PartitionByIndexElementOption PartitionByIndexElementOption(in Fragment<Zenletia.Parsers.Coco.Token> s)
		{
			Zenletia.Matchine.Runtime.CursorForFragment<Zenletia.Parsers.Coco.Token> c = default;
			int l = 0;
			Db2UsingSpecification p = default;
			Db2UsingSpecification r = default;
			if (s.MλAlloc(ref c))
			{


				l = c.c.RootIndex;
				c.c.Save();
				Db2Parser fl = this;
				Fragment<Zenletia.Parsers.Coco.Token> t;
				t = c.c.CreateFragment();
				p = fl.@UsingSpecification(in t);
				if ((ReferenceFailTest.MλIsFail(p)))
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
			// Rewinds to the root index before the next alternative; here l holds that index, not
			// a flag word.
			c.c.Reset(l);
			goto L1;
			L0:
			c.c.SyncParent();
			return r;
			L1:
			Db2FreePage w = default;
			Db2FreePage @as = default;
			if (s.MλAlloc(ref c))
			{


				l = c.c.RootIndex;
				c.c.Save();
				Db2Parser fm = this;
				Fragment<Zenletia.Parsers.Coco.Token> t;
				t = c.c.CreateFragment();
				w = fm.@FreePage(in t);
				if ((ReferenceFailTest.MλIsFail(w)))
				{
					c.c.Rollback();
				}
				else
				{
					c.c.Sync();
					c.c.Commit();
					@as = w;
					goto L2;
				}
			}
			c.c.Reset(l);
			goto L3;
			L2:
			c.c.SyncParent();
			return @as;
			L3:
			Db2IndexOptionPctfree by = default;
			Db2IndexOptionPctfree cd = default;
			if (s.MλAlloc(ref c))
			{


				l = c.c.RootIndex;
				c.c.Save();
				Db2Parser fn = this;
				Fragment<Zenletia.Parsers.Coco.Token> t;
				t = c.c.CreateFragment();
				by = fn.@IndexOptionPctfree(in t);
				if ((ReferenceFailTest.MλIsFail(by)))
				{
					c.c.Rollback();
				}
				else
				{
					c.c.Sync();
					c.c.Commit();
					cd = by;
					goto L4;
				}
			}
			c.c.Reset(l);
			goto L5;
			L4:
			c.c.SyncParent();
			return cd;
			L5:
			Db2Gbpcache ch = default;
			Db2Gbpcache @do = default;
			if (s.MλAlloc(ref c))
			{


				l = c.c.RootIndex;
				c.c.Save();
				Db2Parser fo = this;
				Fragment<Zenletia.Parsers.Coco.Token> t;
				t = c.c.CreateFragment();
				ch = fo.@Gbpcache(in t);
				if ((ReferenceFailTest.MλIsFail(ch)))
				{
					c.c.Rollback();
				}
				else
				{
					c.c.Sync();
					c.c.Commit();
					@do = ch;
					goto L6;
				}
			}
			c.c.Reset(l);
			goto L7;
			L6:
			c.c.SyncParent();
			return @do;
			L7:
			Db2NoneIndexOption en = default;
			Db2NoneIndexOption fd = default;
			if (s.MλAlloc(ref c))
			{


				l = c.c.RootIndex;
				c.c.Save();
				Db2Parser fp = this;
				Fragment<Zenletia.Parsers.Coco.Token> t;
				t = c.c.CreateFragment();
				en = fp.@NoneIndexOption(in t);
				if ((ReferenceFailTest.MλIsFail(en)))
				{
					c.c.Rollback();
				}
				else
				{
					c.c.Sync();
					c.c.Commit();
					fd = en;
					goto L8;
				}
			}
			c.c.Reset(l);
			goto L9;
			L8:
			c.c.SyncParent();
			return fd;
			L9:
			return default;
		}

		/// <summary>
		/// Puts two DB2 alternatives ahead of the inherited rule: WithoutOverlapSpecification, then
		/// RandomOption. Only if both fail does it call the base IndexElementOption on the fragment
		/// s.
		/// </summary>
		protected override ISqlIndexElementOption IndexElementOption(in Fragment<Zenletia.Parsers.Coco.Token> s)
		{
			Zenletia.Matchine.Runtime.CursorForFragment<Zenletia.Parsers.Coco.Token> c = default;
			int l = 0;
			SqlWithoutOverlapSpecification p = default;
			SqlWithoutOverlapSpecification r = default;
			if (s.MλAlloc(ref c))
			{


				l = c.c.RootIndex;
				c.c.Save();
				Db2Parser by = this;
				Fragment<Zenletia.Parsers.Coco.Token> t;
				t = c.c.CreateFragment();
				p = by.WithoutOverlapSpecification(ref t);
				if ((ReferenceFailTest.MλIsFail(p)))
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
			L0:
			c.c.SyncParent();
			return r;
			L1:
			Db2RandomOption w = default;
			Db2RandomOption @as = default;
			if (s.MλAlloc(ref c))
			{


				l = c.c.RootIndex;
				c.c.Save();
				Db2Parser cd = this;
				Fragment<Zenletia.Parsers.Coco.Token> t;
				t = c.c.CreateFragment();
				w = cd.@RandomOption(in t);
				if ((ReferenceFailTest.MλIsFail(w)))
				{
					c.c.Rollback();
				}
				else
				{
					c.c.Sync();
					c.c.Commit();
					@as = w;
					goto L2;
				}
			}
			c.c.Reset(l);
			goto L3;
			L2:
			c.c.SyncParent();
			return @as;
			L3:
			return base.IndexElementOption(in s);
		}

		/// <summary>
		/// Matches a single RANDOM token and wraps it with CreateRandomOption; any other token or
		/// an empty fragment resets the cursor and returns default.
		/// </summary>
		protected virtual Db2RandomOption RandomOption(in Fragment<Zenletia.Parsers.Coco.Token> s)
		{
			Zenletia.Matchine.Runtime.CursorForFragment<Zenletia.Parsers.Coco.Token> c = default;
			int l = 0;
			Zenletia.Parsers.Coco.Token p = default;
			if (s.MλAlloc(ref c))
			{


				l = c.c.RootIndex;
				if (c.c.MoveNext())
				{
					if (!(c.c.Value?.MλMatch(Tokens._RANDOM, this) ?? (Tokens._RANDOM == null)))
					{
						MλFailed(c.c.Value);
					}
					else
					{
						MλMatched(c.c.Value);
						p = c.c.Value;
						goto L0;
					}
				}
			}
			c.c.Reset(l);
			goto L1;
			L0:
			c.c.SyncParent();


			return CreateRandomOption(p);
			L1:
			return default;
		}
	}
}
