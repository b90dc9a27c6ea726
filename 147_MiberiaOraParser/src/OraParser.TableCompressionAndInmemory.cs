/*
 * Parses Oracle table clauses (IGNORE_CHARS_AFTER_EOR, REJECT LIMIT, ROW/COLUMN STORE COMPRESS
 * with options, and in-memory clauses) from token fragments with a backtracking cursor. Each
 * method allocates a cursor over its fragment, records RootIndex as a marker and steps token by
 * token, checking keywords with MλMatch and reporting each result via MλMatched or MλFailed.
 * Optional parts and alternatives are tracked as bits in the uint ɛ, and Save/Restore/Rollback
 * bracket each attempt so a failed branch returns the cursor to where that branch began. On
 * success SyncParent hands the consumed position to the caller before a Create* factory builds the
 * node; on failure Reset returns to the marker and null comes back. Sub-rules such as
 * TableCompressionOption and InmemoryColumnItem run on child fragments and are committed only when
 * their result is not a failure.
 */
using System.Collections.Generic;
using Zenletia.Matchine.Runtime;
using Zenletia.Matchine.Runtime.Collections;
using Zenletia.Matchine.Runtime.FailTest.AnyTypeButStructMatch;
using Zenletia.Matchine.Runtime.Matcher;
using Miberia.AnsiSql.Parser;
using Miberia.Ora.Sql.Ast;
using Zenletia.Parsers.Coco;
using Miberia.Ora.Parser;
using Zenletia.Common.AST;

namespace Miberia.Ora.Parser
{
	public partial class OraParser : SqlParser
	{

		/// <summary>
		/// Matches exactly one IGNORE_CHARS_AFTER_EOR token. An empty fragment, or a first token
		/// that is anything else, ends at δK, which resets to the marker and returns null.
		/// </summary>
		protected virtual OraFieldDefinitionIgnoreChars FieldDefinitionIgnoreChars(in Fragment<Zenletia.Parsers.Coco.Token> s)
		{
			CursorForFragment<Zenletia.Parsers.Coco.Token> c = default;
			int markerSk1 = 0;

			if (s.MλAlloc(ref c))
			{
				markerSk1 = c.c.RootIndex;
				if (c.c.MoveNext())
				{
					// A token whose value is null counts as a match only when the keyword constant
					// is null as well; every keyword check in this class uses this form.
					if (!(c.c.Value is null ? (object)Tokens._IGNORE_CHARS_AFTER_EOR is null : c.c.Value.MλMatch(Tokens._IGNORE_CHARS_AFTER_EOR, this)))
					{
						MλFailed(c.c.Value);
						goto δK;
					}
					MλMatched(c.c.Value);
					var s1 = c.c.Value;

					c.c.SyncParent();
					return CreateFieldDefinitionIgnoreChars(s1);
				}
			}
		δK:
			c.c.Reset(markerSk1);
			goto δL;
		δL:
			return null;
		}

		/// <summary>
		/// Matches REJECT LIMIT followed by an optional INTCON and then an optional UNLIMITED, and
		/// succeeds only if at least one of the two is present. Bit 2 marks INTCON as skipped and
		/// bit 1 marks UNLIMITED as skipped; ɣ3 and ɣ2 hold the values to restore when a branch is
		/// dropped. Trace for REJECT LIMIT UNLIMITED: INTCON fails, λO restores, sets bit 2 and
		/// jumps to λσ, where UNLIMITED matches.
		/// </summary>
		protected virtual OraRejectLimitValue RejectLimitValue(in Fragment<Zenletia.Parsers.Coco.Token> s)
		{
			CursorForFragment<Zenletia.Parsers.Coco.Token> c = default;
			uint ɛ = 0;
			int markerSk1 = 0, markerSk2 = 0;
			Zenletia.Parsers.Coco.Token s1 = default, s2 = default, s4 = default;
			Slice<Zenletia.Parsers.Coco.Token> s6 = default;
			Zenletia.Parsers.Coco.Token s7 = default;
			var ɣ2 = s7;
			var ɣ3 = s4;

			if (!s.MλAlloc(ref c))
				goto λK;
			markerSk2 = c.c.RootIndex;
			if (!c.c.MoveNext())
				goto λL;
			;
			if (!(c.c.Value is null ? (object)Tokens._REJECT is null : c.c.Value.MλMatch(Tokens._REJECT, this)))
			{
				MλFailed(c.c.Value);
				goto λL;
			}
			MλMatched(c.c.Value);
			s1 = c.c.Value;
			if (!c.c.MoveNext())
				goto λL;
			;
			if (!(c.c.Value is null ? (object)Miberia.AnsiSql.Parser.Tokens._LIMIT is null : c.c.Value.MλMatch(Miberia.AnsiSql.Parser.Tokens._LIMIT, this)))
			{
				MλFailed(c.c.Value);
				goto λL;
			}
			MλMatched(c.c.Value);
			s2 = c.c.Value;
			// Saves the position just after LIMIT so that λO can restore it and retry the rest as
			// if INTCON were absent.
			c.c.Save();
			if (!c.c.MoveNext())
			{
				ɛ |= 2;
				goto λσ;
			}
			else
			{
				ɛ &= 0xFFFFFFFD;
				// type:Zenletia.Parsers.Coco.Token
				ɣ3 = s4;
			}
			if (!(c.c.Value is null ? (object)Miberia.AnsiSql.Parser.Tokens._INTCON is null : c.c.Value.MλMatch(Miberia.AnsiSql.Parser.Tokens._INTCON, this)))
			{
				MλFailed(c.c.Value);
				goto λO;
			}
			MλMatched(c.c.Value);
			s4 = c.c.Value;
		λσ:
			markerSk1 = c.c.RootIndex + 1;
			c.c.Save();
			if (!c.c.MoveNext())
			{
				ɛ |= 1;
				goto λτ;
			}
			else
			{
				ɛ &= 0xFFFFFFFE;
				// type:Zenletia.Parsers.Coco.Token
				ɣ2 = s7;
			}
			if (!(c.c.Value is null ? (object)Tokens._UNLIMITED is null : c.c.Value.MλMatch(Tokens._UNLIMITED, this)))
			{
				MλFailed(c.c.Value);
				goto λK;
			}
			MλMatched(c.c.Value);
			s7 = c.c.Value;
		λτ:
			c.c.CreateSlice(markerSk1, ref s6);
			// Bare REJECT LIMIT leaves s4 and s7 null: both bits are already set, so both
			// Rollbacks run, the cursor resets to markerSk2 and null is returned.
			if (!(s4 is null && s7 is null))
				goto λQ;
		λK:
			if ((ɛ & 1) == 0)
			{
				c.c.Restore();
				ɛ |= 1;
				s7 = ɣ2;
				goto λτ;
			}
			c.c.Rollback();
		λO:
			if ((ɛ & 2) == 0)
			{
				c.c.Restore();
				ɛ |= 2;
				s4 = ɣ3;
				goto λσ;
			}
			else
			{
				c.c.Rollback();
			}
		λL:
			c.c.Reset(markerSk2);
			goto λR;
		λQ:
			c.c.SyncParent();
			return CreateRejectLimit(s1, s2, s4, s7);
		λR:
			return null;
		}

		/// <summary>
		/// Parses an optional ROW or COLUMN prefix, an optional STORE, then COMPRESS or NOCOMPRESS,
		/// then zero or more TableCompressionOption items gathered in s7. Bits: 8 = prefix skipped,
		/// 4 = COLUMN tried, 2 = STORE skipped, 1 = NOCOMPRESS tried. Example: ROW STORE COMPRESS
		/// ADVANCED gives s1=ROW, s4=STORE, s5=COMPRESS, and one option, after which the next
		/// option attempt fails and the loop ends.
		/// </summary>
		protected virtual OraTableCompression TableCompression(in Fragment<Zenletia.Parsers.Coco.Token> s)
		{
			CursorForFragment<Zenletia.Parsers.Coco.Token> c = default;
			uint ɛ = 0;
			int markerSk2 = 0;
			Zenletia.Parsers.Coco.Token s1 = default, s4 = default, s5 = default;
			OraTableCompressionOption s6 = default;
			IList<OraTableCompressionOption> s7 = default;
			int count8 = 0;
			Zenletia.Parsers.Coco.Token ɣ2 = s4;
			Zenletia.Parsers.Coco.Token ɣ3 = s1;

			if (!s.MλAlloc(ref c))
				goto δM;
			markerSk2 = c.c.RootIndex;
			// With no tokens left, the prefix is marked absent at once and matching carries on at
			// λS.
			c.c.Save();
			if (!c.c.MoveNext())
			{
				c.c.Restore();
				ɛ |= 8;
				goto λS;
			}
			else
			{
				ɛ &= 0xFFFFFFF7;
				// type:Zenletia.Parsers.Coco.Token
				ɣ3 = s1;
				ɛ &= 0xFFFFFFFB;
			}
			if (!(c.c.Value is null ? (object)Miberia.AnsiSql.Parser.Tokens._ROW is null : c.c.Value.MλMatch(Miberia.AnsiSql.Parser.Tokens._ROW, this)))
			{
				MλFailed(c.c.Value);
				goto λT;
			}
			MλMatched(c.c.Value);
		λσ:
			s1 = c.c.Value;
			
		λS:
			c.c.Save();
			if (!c.c.MoveNext())
			{
				ɛ |= 2;
				goto λU;
			}
			else
			{
				ɛ &= 0xFFFFFFFD;
				// type:Zenletia.Parsers.Coco.Token
				ɣ2 = s4;
			}
			if (!(c.c.Value is null ? (object)Tokens._STORE is null : c.c.Value.MλMatch(Tokens._STORE, this)))
			{
				MλFailed(c.c.Value);
				goto λW;
			}
			MλMatched(c.c.Value);
		λτ:
			s4 = c.c.Value;
			
		λU:
			if (!c.c.MoveNext())
				goto λW;
			c.c.Save();
			ɛ &= 0xFFFFFFFE;
			if (!(c.c.Value is null ? (object)Tokens._COMPRESS is null : c.c.Value.MλMatch(Tokens._COMPRESS, this)))
			{
				MλFailed(c.c.Value);
				goto λV;
			}
			MλMatched(c.c.Value);
		λυ:
			s5 = c.c.Value;
			// count8 keeps the list length after the last committed option; when an attempt fails,
			// SetLength trims s7 back to it. With two options matched and a failing third, count8
			// stays 2.
			count8 = s7 is null ? 0 : s7.Count;
		λφ:
			c.c.Save();
			{
				var @this = this;
				var _1 = c.c.CreateFragment();
				s6 = @this.TableCompressionOption(in _1);
			}
			if (s6.MλIsFail())
			{
				c.c.Rollback();
				goto λχ;
			}
			else
			{
				c.c.Sync();
				c.c.Commit();
				Zenletia.Matchine.Runtime.MatcherOps.AddBinding(ref s7, s6);
				count8 = s7 is null ? 0 : s7.Count;
			}
			goto λφ;
		λχ:
			Zenletia.Matchine.Runtime.MatcherOps.SetLength(s7, count8);
			goto λX;
		λV:
			if ((ɛ & 1) == 0)
			{
				ɛ |= 1;
				if (!(c.c.Value is null ? (object)Tokens._NOCOMPRESS is null : c.c.Value.MλMatch(Tokens._NOCOMPRESS, this)))
				{
					MλFailed(c.c.Value);
				}
				else
				{
					MλMatched(c.c.Value);
					s5 = c.c.Value;
					count8 = s7 is null ? 0 : s7.Count;
					goto λφ;
				}
			}
			c.c.Rollback();
		λW:
			if ((ɛ & 2) == 0)
			{
				c.c.Restore();
				ɛ |= 2;
				s4 = ɣ2;
				goto λU;
			}
			else
			{
				c.c.Rollback();
			}
			// Once STORE has been dropped, this goes back to the prefix: if the prefix was already
			// skipped (bit 8) the rule fails; otherwise the cursor is restored and λT tries COLUMN
			// or skips the prefix.
			if ((ɛ & 8) != 0)
			{
				c.c.Rollback();
				goto λY;
			}
			c.c.Restore();
		λT:
			if ((ɛ & 4) == 0)
			{
				ɛ |= 4;
				if (!(c.c.Value is null ? (object)Miberia.AnsiSql.Parser.Tokens._COLUMN is null : c.c.Value.MλMatch(Miberia.AnsiSql.Parser.Tokens._COLUMN, this)))
				{
					MλFailed(c.c.Value);
				}
				else
				{
					MλMatched(c.c.Value);
					s1 = c.c.Value;
					goto λS;
				}
			}
			if ((ɛ & 8) == 0)
			{
				ɛ |= 8;
				c.c.Restore();
				s1 = ɣ3;
				goto λS;
			}
			c.c.Rollback();
		λY:
			c.c.Reset(markerSk2);
			goto λα;
		δM:
			c.c.Restore();
			goto λV;
		λX:
			c.c.SyncParent();
			return CreateTableCompression(s1, s4, s5, s7);
		λα:
			return null;
		}

		/// <summary>
		/// Tries three alternatives in order, each starting afresh from s. The first is FOR then
		/// ARCHIVE, QUERY or OLTP then an optional HIGH or LOW. The second is an optional NO then
		/// ROW LEVEL LOCKING. The third is ADVANCED or BASIC. A failing alternative resets to its
		/// marker before the next begins, and null is returned when all three fail. ɛ carries
		/// across alternatives, but the later ones use bits 16 and 32, which the first never sets.
		/// </summary>
		protected virtual OraTableCompressionOption TableCompressionOption(in Fragment<Zenletia.Parsers.Coco.Token> s)
		{
			CursorForFragment<Zenletia.Parsers.Coco.Token> c = default;
			uint ɛ = 0;
			int markerSk2 = 0;
			Zenletia.Parsers.Coco.Token s2 = default, s3 = default, s4 = default;
			Zenletia.Parsers.Coco.Token ɣ3 = s4;

			if (!s.MλAlloc(ref c))
				goto λB;
			markerSk2 = c.c.RootIndex;
			if (!c.c.MoveNext())
				goto λδ;
			;
			if (!(c.c.Value is null ? (object)Miberia.AnsiSql.Parser.Tokens._FOR is null : c.c.Value.MλMatch(Miberia.AnsiSql.Parser.Tokens._FOR, this)))
			{
				MλFailed(c.c.Value);
				goto λδ;
			}
			MλMatched(c.c.Value);
			s2 = c.c.Value;
			if (!c.c.MoveNext())
				goto λδ;
			c.c.Save();
			ɛ &= 0xFFFFFFF7;
			ɛ &= 0xFFFFFFFB;
			if (!(c.c.Value is null ? (object)Tokens._ARCHIVE is null : c.c.Value.MλMatch(Tokens._ARCHIVE, this)))
			{
				MλFailed(c.c.Value);
				goto λθ;
			}
			MλMatched(c.c.Value);
		// λC is reached with the cursor still on ARCHIVE, QUERY or OLTP, so s3 records whichever
		// keyword matched. Trace for FOR QUERY LOW: ARCHIVE fails, QUERY matches, HIGH fails and
		// LOW is stored in s4.
		λC:
			s3 = c.c.Value;
			c.c.Save();
			if (!c.c.MoveNext())
			{
				c.c.Restore();
				ɛ |= 2;
				goto λζ;
			}
			else
			{
				ɛ &= 0xFFFFFFFD;
				// type:Zenletia.Parsers.Coco.Token
				ɣ3 = s4;
			}
			ɛ &= 0xFFFFFFFE;
			if (!(c.c.Value is null ? (object)Tokens._HIGH is null : c.c.Value.MλMatch(Tokens._HIGH, this)))
			{
				MλFailed(c.c.Value);
				goto λη;
			}
			MλMatched(c.c.Value);
		λD:
			s4 = c.c.Value;
			goto λζ;
		λη:
			if ((ɛ & 1) == 0)
			{
				ɛ |= 1;
				if (!(c.c.Value is null ? (object)Tokens._LOW is null : c.c.Value.MλMatch(Tokens._LOW, this)))
				{
					MλFailed(c.c.Value);
				}
				else
				{
					MλMatched(c.c.Value);
					// type:Zenletia.Parsers.Coco.Token
					s4 = c.c.Value;
					goto λζ;
				}
			}
			// When neither HIGH nor LOW matches, restore the cursor and accept the clause without
			// a level (bit 2), leaving s4 at its earlier value.
			if ((ɛ & 2) == 0)
			{
				ɛ |= 2;
				c.c.Restore();
				s4 = ɣ3;
				goto λζ;
			}
			c.c.Rollback();
		λε:
			c.c.Restore();
		λθ:
			if ((ɛ & 4) == 0)
			{
				ɛ |= 4;
				if (!(c.c.Value is null ? (object)Miberia.AnsiSql.Parser.Tokens._QUERY is null : c.c.Value.MλMatch(Miberia.AnsiSql.Parser.Tokens._QUERY, this)))
				{
					MλFailed(c.c.Value);
				}
				else
				{
					MλMatched(c.c.Value);
					goto λC;
				}
			}
			if ((ɛ & 8) == 0)
			{
				ɛ |= 8;
				if (!(c.c.Value is null ? (object)Tokens._OLTP is null : c.c.Value.MλMatch(Tokens._OLTP, this)))
				{
					MλFailed(c.c.Value);
				}
				else
				{
					MλMatched(c.c.Value);
					goto λC;
				}
			}
			c.c.Rollback();
		λδ:
			c.c.Reset(markerSk2);
			goto λκ;
		λB:
			if ((ɛ & 2) == 0)
			{
				c.c.Restore();
				goto λη;
			}
			else
			{
				c.c.Rollback();
			}
			goto λε;
		λζ:
			c.c.SyncParent();
			return CreateColumnCompressForCompressKeywordClause(s2, s3, s4);
		λκ: ;
			// Second alternative: bit 16 marks NO as absent. If the first token is not NO, λν
			// restores to before that token and λμ reads it again as ROW.
			Zenletia.Parsers.Coco.Token s5 = default, s6 = default, s7 = default, s8 = default;
			var ɣ9 = s5;
			
			if (!s.MλAlloc(ref c))
				goto λν;
			markerSk2 = c.c.RootIndex;
			c.c.Save();
			if (!c.c.MoveNext())
			{
				ɛ |= 16;
			}
			else
			{
				ɛ &= 0xFFFFFFEF;
				// type:Zenletia.Parsers.Coco.Token
				ɣ9 = s5;
				if (!(c.c.Value is null ? (object)Miberia.AnsiSql.Parser.Tokens._NO is null : c.c.Value.MλMatch(Miberia.AnsiSql.Parser.Tokens._NO, this)))
				{
					MλFailed(c.c.Value);
					goto λν;
				}
				MλMatched(c.c.Value);
				s5 = c.c.Value;
			}
		λμ:
			if (!c.c.MoveNext())
				goto λν;
			if (!(c.c.Value is null ? (object)Miberia.AnsiSql.Parser.Tokens._ROW is null : c.c.Value.MλMatch(Miberia.AnsiSql.Parser.Tokens._ROW, this)))
			{
				MλFailed(c.c.Value);
				goto λν;
			}
			MλMatched(c.c.Value);
			s6 = c.c.Value;
			if (!c.c.MoveNext())
				goto λν;
			if (!(c.c.Value is null ? (object)Miberia.AnsiSql.Parser.Tokens._LEVEL is null : c.c.Value.MλMatch(Miberia.AnsiSql.Parser.Tokens._LEVEL, this)))
			{
				MλFailed(c.c.Value);
				goto λν;
			}
			MλMatched(c.c.Value);
			s7 = c.c.Value;
			if (!c.c.MoveNext())
				goto λν;
			if (!(c.c.Value is null ? (object)Tokens._LOCKING is null : c.c.Value.MλMatch(Tokens._LOCKING, this)))
			{
				MλFailed(c.c.Value);
				goto λν;
			}
			MλMatched(c.c.Value);
			s8 = c.c.Value;
			goto λξ;
		λν:
			if ((ɛ & 16) == 0)
			{
				c.c.Restore();
				ɛ |= 16;
				s5 = ɣ9;
				goto λμ;
			}
			c.c.Rollback();
			c.c.Reset(markerSk2);
			goto λο;
		λξ:
			c.c.SyncParent();
			return CreateColumnCompressRowLevelLockingClause(s5, s6, s7, s8);
		λο: ;
			
			// Third alternative: bit 32 marks BASIC as tried, so it is checked at most once
			// against the same token.
			Zenletia.Parsers.Coco.Token s9 = default;
			if (!s.MλAlloc(ref c))
				goto λπ;
			markerSk2 = c.c.RootIndex;
			if (!c.c.MoveNext())
				goto λρ;
			;
			c.c.Save();
			ɛ &= 0xFFFFFFDF;
			if (!(c.c.Value is null ? (object)Tokens._ADVANCED is null : c.c.Value.MλMatch(Tokens._ADVANCED, this)))
			{
				MλFailed(c.c.Value);
				goto λσ;
			}
			MλMatched(c.c.Value);
		λΠ:
			s9 = c.c.Value;
			goto λΡ;
		λσ:
			if ((ɛ & 32) == 0)
			{
				ɛ |= 32;
				if (!(c.c.Value is null ? (object)Tokens._BASIC is null : c.c.Value.MλMatch(Tokens._BASIC, this)))
				{
					MλFailed(c.c.Value);
				}
				else
				{
					MλMatched(c.c.Value);
					// type:Zenletia.Parsers.Coco.Token
					s9 = c.c.Value;
					goto λΡ;
				}
			}
			c.c.Rollback();
		λρ:
			c.c.Reset(markerSk2);
			goto λτ;
		λπ:
			c.c.Restore();
			goto λσ;
		λΡ:
			c.c.SyncParent();
			return CreateBasicAdvanced(s9);
		λτ:
			return null;
		}

		/// <summary>
		/// Matches one or more InmemoryColumnItem entries in a row. Bit 1 is set after the first
		/// success; if the first item already fails, the cursor resets and null is returned.
		/// Otherwise the list is trimmed to count3 and wrapped.
		/// </summary>
		protected virtual OraInmemoryTableClause InmemoryTableClause(in Fragment<Zenletia.Parsers.Coco.Token> s)
		{
			CursorForFragment<Zenletia.Parsers.Coco.Token> c = default;
			uint ɛ = 0;
			int markerSk1 = 0;
			OraInmemoryColumItem s1 = default;
			IList<OraInmemoryColumItem> s2 = default;
			int count3 = 0;
			if (!s.MλAlloc(ref c))
				goto λΣ;
			markerSk1 = c.c.RootIndex;
			ɛ &= 0xFFFFFFFE;
			count3 = s2 is null ? 0 : s2.Count;
		λΤ:
			c.c.Save();
			{
				var @this = this;
				var _2 = c.c.CreateFragment();
				s1 = @this.InmemoryColumnItem(in _2);
			}
			if (s1.MλIsFail())
			{
				c.c.Rollback();
				goto Υφ;
			}
			else
			{
				c.c.Sync();
				c.c.Commit();
				Zenletia.Matchine.Runtime.MatcherOps.AddBinding(ref s2, s1);
				ɛ |= 1;
				count3 = s2 is null ? 0 : s2.Count;
			}
			goto λΤ;
		Υφ:
			if ((ɛ & 1) == 0)
				goto λΣ;
			Zenletia.Matchine.Runtime.MatcherOps.SetLength(s2, count3);
			c.c.SyncParent();
			return CreateInmemoryTableClause(s2);
		λΣ:
			c.c.Reset(markerSk1);
			goto Υχ;
		Υχ:
			return null;
		}

		/// <summary>
		/// Accepts the result of ChoiceInmemoryOrNoinmemory only when it is not a failure and at
		/// least one of Value1 and Value2 is non-null. The cursor is committed before the choice is
		/// wrapped.
		/// </summary>
		protected virtual OraInmemoryOrNoInmemory InmemoryOrNoInmemory(in Fragment<Zenletia.Parsers.Coco.Token> s)
		{
			CursorForFragment<Zenletia.Parsers.Coco.Token> c = default;
			int markerSk1 = 0;
			Choice<OraInmemoryAttributes, OraNoInmemory> s1 = default;
			var ɣ0 = s1;
			var ɣ2 = ɣ0;
			{
				if (!s.MλAlloc(ref c))
					goto λΥ;
				markerSk1 = c.c.RootIndex;
				c.c.Save();
				Fragment<Zenletia.Parsers.Coco.Token> ɣ1 = c.c.CreateFragment();
				// type:Choice<OraInmemoryAttributes, OraNoInmemory>
				s1 = ChoiceInmemoryOrNoinmemory(in ɣ1);
				if (s1.MλIsFail())
				{
					c.c.Rollback();
					goto λΥ;
				}
				c.c.Sync();
				c.c.Commit();
				ɣ2 = s1;
				if (!(ɣ2.Value1 is null && ɣ2.Value2 is null))
					goto λΩ;
			}
		λΥ:
			c.c.Reset(markerSk1);
			goto α0;
		λΩ:
			c.c.SyncParent();
			return CreateInmemoryOrNoInmemory(ɣ2);
		α0:
			return null;
		}

		/// <summary>
		/// Tries InmemoryAttributes first and returns it when it does not fail, so it wins whenever
		/// both forms could match. Otherwise it resets to the marker and tries NoInmemory. If both
		/// fail, a default Choice is returned, which the caller rejects because both of its values
		/// are null.
		/// </summary>
		private Choice<OraInmemoryAttributes, OraNoInmemory> ChoiceInmemoryOrNoinmemory(in Fragment<Zenletia.Parsers.Coco.Token> s)
		{
			CursorForFragment<Zenletia.Parsers.Coco.Token> c = default;
			int markerSk1 = 0;
			OraInmemoryAttributes s1 = default, s3 = default;
			{
				if (!s.MλAlloc(ref c))
					goto α1;
				markerSk1 = c.c.RootIndex;
				c.c.Save();
				{
					var @this = this;
					var _3 = c.c.CreateFragment();
					s1 = @this.InmemoryAttributes(in _3);
				}
				if (s1.MλIsFail())
				{
					c.c.Rollback();
					goto α1;
				}
				c.c.Sync();
				c.c.Commit();
				s3 = s1;
				goto α2;
			}
		α1:
			c.c.Reset(markerSk1);
			goto α3;
		α2:
			c.c.SyncParent();
			return (Choice<OraInmemoryAttributes, OraNoInmemory>)s3;
		α3: ;
			OraNoInmemory s4 = default, s6 = default;
			var ɣ2 = s4;
			var ɣ3 = ɣ2;
			{
				if (!s.MλAlloc(ref c))
					goto α4;
				markerSk1 = c.c.RootIndex;
				c.c.Save();
				{
					var @this = this;
					var _4 = c.c.CreateFragment();
					s4 = @this.NoInmemory(in _4);
				}
				if (s4.MλIsFail())
				{
					c.c.Rollback();
					goto α4;
				}
				c.c.Sync();
				c.c.Commit();
				s6 = s4;
				// type:OraNoInmemory
				ɣ3 = s6;
				goto α5;
			}
		α4:
			c.c.Reset(markerSk1);
			goto α6;
		α5:
			c.c.SyncParent();
			return (Choice<OraInmemoryAttributes, OraNoInmemory>)ɣ3;
		α6:
			return default(Choice<OraInmemoryAttributes, OraNoInmemory>);
		}
	}
}
