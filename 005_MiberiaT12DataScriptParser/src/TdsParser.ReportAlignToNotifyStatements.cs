/*
 * Parses six statement forms of the script language into AST nodes as part of the TdsParser class.
 * Each method gets a cursor from the token fragment with MλAlloc and matches its leading keyword.
 * It then matches the optional or alternative tokens that may follow and passes the captured
 * tokens, with point and set, to a matching Create method. Alternatives are tried in a fixed order
 * by jumping between labels. Bits of the fs mask record which alternatives were already tried and
 * which optional part was dropped. A required mismatch resets the cursor to its root index and
 * returns null, while success calls SyncParent before the node is built.
 */
using System.Collections.Immutable;

using Miberia.T12Data.Script.Ast;

using Zenletia.Common.Tools.Parser;
using Zenletia.Matchine.Runtime.Collections;
using SnowFlake.Common.Script.Ast;

using Zenletia.Parsers.Coco;
using Token = Zenletia.Parsers.Coco.Token;


namespace Miberia.T12Data.Script.Parser
{
    #pragma warning disable 162, 219, 414

    public partial class TdsParser : BaseParser<Miberia.T12Data.Script.Ast.TdsSource>,
        IScriptParser
    {

		/// <summary>
		/// Accepts REPORTALIGN, optionally followed by COMPATIBLE, EQUALWIDTH or COLUMNS; item4
		/// holds that word or stays null. In fs, bits 0 and 1 mark EQUALWIDTH and COLUMNS as tried,
		/// and bit 2 marks the word as dropped. Example: REPORTALIGN COLUMNS fails COMPATIBLE and
		/// jumps to check0, then fails EQUALWIDTH and matches COLUMNS at body1.
		/// </summary>
		private Miberia.T12Data.Script.Ast.TdsReportAlign ReportAlignStatement(in Fragment<Zenletia.Parsers.Coco.Token> s, Token point, Token set) {
			Zenletia.Matchine.Runtime.CursorForFragment<Zenletia.Parsers.Coco.Token> fc = default;
			uint fs = 0;
			int fmi = 0;
			Token col = null;
			Token item4 = null;
			// Copy of item4 taken before the optional word is tried, so dropping the word can put
			// item4 back as it was.
			Token item4_prev = item4;

			if (!s.MλAlloc(ref fc)) goto die;
			fmi = fc.c.RootIndex;

			if (!fc.c.MoveNext()) goto fail1;
			if(!(fc.c.Value is null) && fc.c.Value.MλMatch(Tokens._REPORTALIGN, this)) {
				MλMatched(fc.c.Value);
			} else { MλFailed(fc.c.Value); goto fail1; }
			// The save right after the keyword is the point Restore returns to when the optional
			// word is absent, so the statement can end with item4 null.
			col = fc.c.Value; fc.c.Save();
			if (!fc.c.MoveNext())
			{
				fc.c.Restore();
				fs |= (1<<2);
				goto after1;
			}
			// A token exists, so the word is not yet dropped; bits 0 and 1 are cleared so each
			// alternative below gets exactly one try.
			fs &= ~(1u<<2);
			item4_prev = item4;
			fs &= ~(1u<<0);
			fs &= ~(1u<<1);
			if(!(fc.c.Value is null) && fc.c.Value.MλMatch(Tokens._COMPATIBLE, this)) {
				MλMatched(fc.c.Value);
				goto body1;
			} else { MλFailed(fc.c.Value); goto check0; }
		body1:
			item4 = fc.c.Value;
			goto after1;
		// Each alternative is guarded by its bit so returning here never retests one, and all of
		// them are matched against the same current token.
		check0:;
			if((fs & (1<<0)) == 0) {
				fs |= 1<<0;
				if(!(fc.c.Value is null) && fc.c.Value.MλMatch(Tokens._EQUALWIDTH, this)) {
					MλMatched(fc.c.Value);
					goto body1;
				} else { MλFailed(fc.c.Value); }
			}
			if((fs & (1<<1)) == 0) {
				fs |= 1<<1;
				if(!(fc.c.Value is null) && fc.c.Value.MλMatch(Tokens._COLUMNS, this)) {
					MλMatched(fc.c.Value);
					goto body1;
				} else { MλFailed(fc.c.Value); }
			}
			// When all alternatives fail, the word is treated as absent: the cursor goes back to
			// the save and the statement still succeeds with only REPORTALIGN.
			if((fs & (1<<2)) == 0) {
				fs |= 1<<2;
				fc.c.Restore();
				item4 = item4_prev;
				goto after1;
			}
			fc.c.Rollback();
		// Failure resets the cursor to the root index read at entry and returns null.
		fail1:
			fc.c.Reset(fmi);
			return null;
		die:
			if((fs & (1<<2)) != 0) {
				fc.c.Rollback();
				goto fail1;
			}
			fc.c.Restore();
			goto check0;
		// SyncParent runs before the node is built; point and set go to CreateReportAlign
		// unchanged.
		after1:
			fc.c.SyncParent();
			return CreateReportAlign(point, set, col, item4);
		}

		/// <summary>
		/// Accepts PACK, then an optional INTCON count (packn), then an optional REQBUFLEN followed
		/// by an INTCON (reqbuflen, buflen). Either part may be missing on its own; bit 1 of fs
		/// marks the count as dropped and bit 0 marks the pair as dropped.
		/// </summary>
		private Miberia.T12Data.Script.Ast.TdsPack PackStatement(in Fragment<Zenletia.Parsers.Coco.Token> s, Token point, Token set) {
			Zenletia.Matchine.Runtime.CursorForFragment<Zenletia.Parsers.Coco.Token> fc = default;
			uint fs = 0;
			int fmi = 0;
			Token pack = null;
			Token packn = null;
			Token reqbuflen = null;
			Token buflen = null;
			// Snapshot of buflen and reqbuflen taken before the pair is tried, so a half-matched
			// pair can be undone.
			MρTmp<Token, Token> tmp1 = null;
			Token packn_prev = packn;

			if (!s.MλAlloc(ref fc)) return null;
			fmi = fc.c.RootIndex;

			if (!fc.c.MoveNext()) goto fail1;
			if(!(fc.c.Value is null) && fc.c.Value.MλMatch(Tokens._PACK, this)) {
				MλMatched(fc.c.Value);
			} else { MλFailed(fc.c.Value); goto fail1; }
			pack = fc.c.Value; fc.c.Save();
			// With nothing after PACK, the count is marked dropped and control goes to repeat1,
			// whose MoveNext also fails and ends at final1.
			if (!fc.c.MoveNext()) { fs |= 1<<1; goto repeat1; }
			fs &= ~(1u<<1);
			packn_prev = packn;
			// A non-integer goes to check2, which rewinds to the save after PACK and retries that
			// token as the start of the pair. Example: PACK REQBUFLEN 10 fails INTCON on
			// REQBUFLEN, drops the count, then matches REQBUFLEN and 10.
			if(!(fc.c.Value is null) && fc.c.Value.MλMatch(Tokens._INTCON, this)) {
				MλMatched(fc.c.Value);
			} else { MλFailed(fc.c.Value); goto check2; }
			packn = fc.c.Value;
		repeat1:
			fc.c.Save();
			if (!fc.c.MoveNext()) { fs |= 1<<0; goto final1; }
			fs &= ~(1u<<0);
			tmp1 = new MρTmp<Token, Token> (buflen,reqbuflen);
			if(!(fc.c.Value is null) && fc.c.Value.MλMatch(Tokens._REQBUFLEN, this)) {
				MλMatched(fc.c.Value);
				goto body2;
			} else { MλFailed(fc.c.Value); goto check1; }
		body2:
			reqbuflen = fc.c.Value;
			// REQBUFLEN with no integer after it is not kept alone: check1 drops the whole pair.
			if (!fc.c.MoveNext()) goto check1;
			if(!(fc.c.Value is null) && fc.c.Value.MλMatch(Tokens._INTCON, this)) {
				MλMatched(fc.c.Value);
				goto body3;
			} else { MλFailed(fc.c.Value); goto check1; }
		body3:
			buflen = fc.c.Value;
			goto final1;
		// Because the pair is optional, failing it returns to the save made at repeat1, puts both
		// fields back from tmp1 and still succeeds.
		check1:;
			if((fs & (1<<0)) == 0) {
				fc.c.Restore();
				fs |= 1<<0;
				buflen = tmp1.b; reqbuflen = tmp1.reqbuflen;
				goto final1;
			}
			fc.c.Rollback();
		// Dropping the count restores packn and re-enters repeat1, which saves and advances again
		// from the position after PACK.
		check2:;
			if((fs & (1<<1)) == 0) {
				fc.c.Restore();
				fs |= 1<<1;
				packn = packn_prev;
				goto repeat1;
			}
			fc.c.Rollback();
		fail1:
			fc.c.Reset(fmi);
			return null;
		final1:
			fc.c.SyncParent();
			return CreatePackStatement(point, set, pack, packn, reqbuflen, buflen);
		}

		/// <summary>
		/// Accepts RETLIMIT, a required row that is INTCON or STAR, and an optional column that is
		/// also INTCON or STAR. Bit 2 of fs marks STAR as tried for the row, bit 0 marks STAR as
		/// tried for the column, and bit 1 marks the column as dropped.
		/// </summary>
		private Miberia.T12Data.Script.Ast.TdsRetLimit RetLimitStatement(in Fragment<Zenletia.Parsers.Coco.Token> s, Token point, Token set) {
			Zenletia.Matchine.Runtime.CursorForFragment<Zenletia.Parsers.Coco.Token> fc = default;
			uint fs = 0;
			int fmi = 0;
			Token retlimit = null;
			Token retrow = null;
			Token retcol = null;
			Token retcol_prev = retcol;

			if (!s.MλAlloc(ref fc)) goto die;
			fmi = fc.c.RootIndex;

			if (!fc.c.MoveNext()) goto fail1;
			if(!(fc.c.Value is null) && fc.c.Value.MλMatch(Tokens._RETLIMIT, this)) {
				MλMatched(fc.c.Value);
			} else { MλFailed(fc.c.Value); goto fail1; }
			retlimit = fc.c.Value;
			// Here a missing token fails the whole statement, since the row is required.
			if (!fc.c.MoveNext()) goto fail1;
			// The save is taken on the row token itself, so check1 tests STAR against that same
			// token without advancing.
			fc.c.Save();
			fs &= ~(1u<<2);
			// Example: RETLIMIT * 5 fails INTCON on *, matches STAR at check1 as the row, then
			// reads 5 as the column.
			if(!(fc.c.Value is null) && fc.c.Value.MλMatch(Tokens._INTCON, this)) {
				MλMatched(fc.c.Value);
				goto body1;
			} else { MλFailed(fc.c.Value); goto check1; }
		body1:
			retrow = fc.c.Value;
			fc.c.Save();
			// No token after the row: the column is dropped and retcol stays null.
			if (!fc.c.MoveNext()) { fc.c.Restore(); fs |= 1<<1; goto after1; }
			fs &= ~(1u<<1);
			retcol_prev = retcol;
			fs &= ~(1u<<0);
			if(!(fc.c.Value is null) && fc.c.Value.MλMatch(Tokens._INTCON, this)) {
				MλMatched(fc.c.Value);
				goto body2;
			} else { MλFailed(fc.c.Value); goto check2; }
		body2:
			retcol = fc.c.Value;
			goto after1;
		check2:;
			if((fs & (1<<0)) == 0) {
				fs |= 1<<0;
				if(!(fc.c.Value is null) && fc.c.Value.MλMatch(Tokens._STAR, this)) {
					MλMatched(fc.c.Value);
					goto body2;
				} else { MλFailed(fc.c.Value); }
			}
			// Neither INTCON nor STAR fits the column, so the column is dropped and the cursor
			// returns to the save taken after the row.
			if((fs & (1<<1)) == 0) {
				fs |= 1<<1;
				fc.c.Restore();
				retcol = retcol_prev;
				goto after1;
			}
			fc.c.Rollback();
		restore1:
			fc.c.Restore();
		// The row must be INTCON or STAR; if STAR also fails here, the statement fails.
		check1:;
			if((fs & (1<<2)) == 0) {
				fs |= 1<<2;
				if(!(fc.c.Value is null) && fc.c.Value.MλMatch(Tokens._STAR, this)) {
					MλMatched(fc.c.Value);
					goto body1;
				} else { MλFailed(fc.c.Value); }
			}
			fc.c.Rollback();
		fail1:
			fc.c.Reset(fmi);
			return null;
		die:
			if((fs & (1<<1)) == 0) {
				fc.c.Restore();
				goto check2;
			}
			fc.c.Rollback();
			goto restore1;
		after1:
			fc.c.SyncParent();
			return CreateRetLimit(point, set, retlimit, retrow, retcol);
		}

		/// <summary>
		/// Fixed form: RTITLE followed by a STRINGCON. Nothing is optional, so there is no fs mask,
		/// and any mismatch or missing token goes to fail0.
		/// </summary>
		private Miberia.T12Data.Script.Ast.TdsRTitle RTitleStatement(in Fragment<Zenletia.Parsers.Coco.Token> s, Token point, Token set) {
			Zenletia.Matchine.Runtime.CursorForFragment<Zenletia.Parsers.Coco.Token> fc = default;
			int fmi = 0;
			Token rtitle = null;
			Token alias = null;

			if (!s.MλAlloc(ref fc)) goto fail0;
			fmi = fc.c.RootIndex;

			if (!fc.c.MoveNext()) goto fail0;
			if(!(fc.c.Value is null) && fc.c.Value.MλMatch(Tokens._RTITLE, this)) {
				MλMatched(fc.c.Value);
			} else { MλFailed(fc.c.Value); goto fail0; }
			rtitle = fc.c.Value;
			if (!fc.c.MoveNext()) goto fail0;
			if(!(fc.c.Value is null) && fc.c.Value.MλMatch(Tokens._STRINGCON, this)) {
				MλMatched(fc.c.Value);
			} else { MλFailed(fc.c.Value); goto fail0; }
			alias = fc.c.Value;
			fc.c.SyncParent();
			return CreateRTitle(point, set, rtitle, alias);
		fail0:
			fc.c.Reset(fmi);
			return null;
		}

		/// <summary>
		/// Same shape as ReportAlignStatement: TIMEMSG, optionally followed by DEFAULT, QUERY or
		/// NONE, kept in item2. Bits 0 and 1 mark QUERY and NONE as tried, and bit 2 marks the word
		/// as dropped.
		/// </summary>
		private Miberia.T12Data.Script.Ast.TdsTimemsg TimemsgStatement(in Fragment<Zenletia.Parsers.Coco.Token> s, Token point, Token set) {
			Zenletia.Matchine.Runtime.CursorForFragment<Zenletia.Parsers.Coco.Token> fc = default;
			uint fs = 0;
			int fmi = 0;
			Token timemsg = null;
			Token item2 = null;
			Token item2_prev = item2;

			if (!s.MλAlloc(ref fc)) goto die;
			fmi = fc.c.RootIndex;

			if (!fc.c.MoveNext()) goto fail1;
			if(!(fc.c.Value is null) && fc.c.Value.MλMatch(Tokens._TIMEMSG, this)) {
				MλMatched(fc.c.Value);
			} else { MλFailed(fc.c.Value); goto fail1; }
			timemsg = fc.c.Value; fc.c.Save();
			if (!fc.c.MoveNext())
			{
				fc.c.Restore();
				fs |= (1<<2);
				goto after1;
			}
			fs &= ~(1u<<2);
			item2_prev = item2;
			fs &= ~(1u<<0);
			fs &= ~(1u<<1);
			if(!(fc.c.Value is null) && fc.c.Value.MλMatch(Tokens._DEFAULT, this)) {
				MλMatched(fc.c.Value);
				goto body1;
			} else { MλFailed(fc.c.Value); goto check0; }
		body1:
			item2 = fc.c.Value;
			goto after1;
		check0:;
			if((fs & (1<<0)) == 0) {
				fs |= 1<<0;
				if(!(fc.c.Value is null) && fc.c.Value.MλMatch(Tokens._QUERY, this)) {
					MλMatched(fc.c.Value);
					goto body1;
				} else { MλFailed(fc.c.Value); }
			}
			if((fs & (1<<1)) == 0) {
				fs |= 1<<1;
				if(!(fc.c.Value is null) && fc.c.Value.MλMatch(Tokens._NONE, this)) {
					MλMatched(fc.c.Value);
					goto body1;
				} else { MλFailed(fc.c.Value); }
			}
			// Any other token leads back to the save after TIMEMSG, and the statement succeeds
			// with item2 null.
			if((fs & (1<<2)) == 0) {
				fs |= 1<<2;
				fc.c.Restore();
				item2 = item2_prev;
				goto after1;
			}
			fc.c.Rollback();
		fail1:
			fc.c.Reset(fmi);
			return null;
		die:
			if((fs & (1<<2)) != 0) {
				fc.c.Rollback();
				goto fail1;
			}
			fc.c.Restore();
			goto check0;
		after1:
			fc.c.SyncParent();
			return CreateTimemsg(point, set, timemsg, item2);
		}

		/// <summary>
		/// Accepts NOTIFY, an optional priority (OFF, LOW, MEDIUM, HIGH), then an optional event
		/// (EXIT, EXIT64, MSG, QUEUE) that may carry a state name as STRINGCON or IDENT. Bits 6 to
		/// 8 of fs mark LOW, MEDIUM and HIGH as tried, and bit 9 drops the priority. Bits 2 to 4
		/// mark EXIT64, MSG and QUEUE as tried, and bit 5 drops the event. Bit 0 marks IDENT as
		/// tried, and bit 1 drops the state name.
		/// </summary>
		private Miberia.T12Data.Script.Ast.TdsNotify NotifyStatement(in Fragment<Zenletia.Parsers.Coco.Token> s, Token point, Token set) {
			Zenletia.Matchine.Runtime.CursorForFragment<Zenletia.Parsers.Coco.Token> fc = default;
			uint fs = 0;
			int fmi = 0;
			Token notify = null;
			Token priority = null;
			Token eventn = null;
			Token statename = null;
			Token statename_prev = statename;
			Token eventn_prev = eventn;
			Token priority_prev = priority;

			if (!s.MλAlloc(ref fc)) goto die;
			fmi = fc.c.RootIndex;

			if (!fc.c.MoveNext()) goto fail1;
			if(!(fc.c.Value is null) && fc.c.Value.MλMatch(Tokens._NOTIFY, this)) {
				MλMatched(fc.c.Value);
			} else { MλFailed(fc.c.Value); goto fail1; }
			notify = fc.c.Value; fc.c.Save();
			// Nothing after NOTIFY: the priority is marked dropped and control enters after1,
			// whose MoveNext also fails, so the result holds only notify.
			if (!fc.c.MoveNext()) { fc.c.Restore(); fs |= 1<<9; goto after1; }
			fs &= ~(1u<<9);
			priority_prev = priority;
			fs &= ~(1u<<8);
			fs &= ~(1u<<7);
			fs &= ~(1u<<6);
			// OFF is tried first; the other priorities are tried at check0 on the same token.
			if(!(fc.c.Value is null) && fc.c.Value.MλMatch(Tokens._OFF, this)) {
				MλMatched(fc.c.Value);
				goto body1;
			} else { MλFailed(fc.c.Value); goto check0; }
		body1:
			priority = fc.c.Value;
		// Reached after a matched priority or after a dropped one; in the second case the cursor
		// was restored, so the same token is read again as an event. Example: NOTIFY EXIT fails
		// all four priorities, then matches EXIT here.
		after1:
			fc.c.Save();
			if (!fc.c.MoveNext()) { fc.c.Restore(); fs |= 1<<5; goto final1; }
			fs &= ~(1u<<5);
			eventn_prev = eventn;
			fs &= ~(1u<<4);
			fs &= ~(1u<<3);
			fs &= ~(1u<<2);
			if(!(fc.c.Value is null) && fc.c.Value.MλMatch(Tokens._EXIT, this)) {
				MλMatched(fc.c.Value);
				goto body2;
			} else { MλFailed(fc.c.Value); goto check2; }
		body2:
			eventn = fc.c.Value;
			fc.c.Save();
			// An event with nothing after it is complete, and statename stays null.
			if (!fc.c.MoveNext()) { fc.c.Restore(); fs |= 1<<1; goto final1; }
			fs &= ~(1u<<1);
			statename_prev = statename;
			fs &= ~(1u<<0);
			if(!(fc.c.Value is null) && fc.c.Value.MλMatch(Tokens._STRINGCON, this)) {
				MλMatched(fc.c.Value);
				goto body3;
			} else { MλFailed(fc.c.Value); goto check1; }
		body3:
			statename = fc.c.Value;
			goto final1;
		// STRINGCON was tried first and IDENT is tried here; if both fail, the name is dropped but
		// the event is kept.
		check1:;
			if((fs & (1<<0)) == 0) {
				fs |= 1<<0;
				if(!(fc.c.Value is null) && fc.c.Value.MλMatch(Tokens._IDENT, this)) {
					MλMatched(fc.c.Value);
					goto body3;
				} else { MλFailed(fc.c.Value); }
			}
			if((fs & (1<<1)) == 0) {
				fs |= 1<<1;
				fc.c.Restore();
				statename = statename_prev;
				goto final1;
			}
			fc.c.Rollback();
		// Example: NOTIFY HIGH MSG x matches HIGH at check0, fails EXIT, fails EXIT64 here and
		// matches MSG. It then fails STRINGCON on x and takes x as IDENT.
		check2:;
			if((fs & (1<<2)) == 0) {
				fs |= 1<<2;
				if(!(fc.c.Value is null) && fc.c.Value.MλMatch(Tokens._EXIT64, this)) {
					MλMatched(fc.c.Value);
					goto body2;
				} else { MλFailed(fc.c.Value); }
			}
			if((fs & (1<<3)) == 0) {
				fs |= 1<<3;
				if(!(fc.c.Value is null) && fc.c.Value.MλMatch(Tokens._MSG, this)) {
					MλMatched(fc.c.Value);
					goto body2;
				} else { MλFailed(fc.c.Value); }
			}
			if((fs & (1<<4)) == 0) {
				fs |= 1<<4;
				if(!(fc.c.Value is null) && fc.c.Value.MλMatch(Tokens._QUEUE, this)) {
					MλMatched(fc.c.Value);
					goto body2;
				} else { MλFailed(fc.c.Value); }
			}
			// When no event keyword matches, the event is dropped and the statement ends with
			// notify and any priority.
			if((fs & (1<<5)) == 0) {
				fs |= 1<<5;
				fc.c.Restore();
				eventn = eventn_prev;
				goto final1;
			}
			fc.c.Rollback();
		retry1:
			if((fs & (1<<9)) != 0) {
				fc.c.Rollback();
				goto fail1;
			}
			fc.c.Restore();
		check0:;
			if((fs & (1<<6)) == 0) {
				fs |= 1<<6;
				if(!(fc.c.Value is null) && fc.c.Value.MλMatch(Tokens._LOW, this)) {
					MλMatched(fc.c.Value);
					goto body1;
				} else { MλFailed(fc.c.Value); }
			}
			if((fs & (1<<7)) == 0) {
				fs |= 1<<7;
				if(!(fc.c.Value is null) && fc.c.Value.MλMatch(Tokens._MEDIUM, this)) {
					MλMatched(fc.c.Value);
					goto body1;
				} else { MλFailed(fc.c.Value); }
			}
			if((fs & (1<<8)) == 0) {
				fs |= 1<<8;
				if(!(fc.c.Value is null) && fc.c.Value.MλMatch(Tokens._HIGH, this)) {
					MλMatched(fc.c.Value);
					goto body1;
				} else { MλFailed(fc.c.Value); }
			}
			// When no priority keyword matches, the priority is dropped and after1 re-reads the
			// same token as a possible event.
			if((fs & (1<<9)) == 0) {
				fs |= 1<<9;
				fc.c.Restore();
				priority = priority_prev;
				goto after1;
			}
			fc.c.Rollback();
		fail1:
			fc.c.Reset(fmi);
			return null;
		die:
			if((fs & (1<<5)) != 0) {
				fc.c.Rollback();
				goto retry1;
			}
			fc.c.Restore();
			if((fs & (1<<1)) == 0) {
				fc.c.Restore();
				goto check1;
			}
			fc.c.Rollback();
			goto check2;
		// Every successful path ends here, even with all optional parts dropped; point and set go
		// to CreateNotify unchanged.
		final1:
			fc.c.SyncParent();
			return CreateNotify(point, set, notify, priority, eventn, statename);
		}
    }

    #pragma warning restore
}
