/*
 * Recognizes five script statements from a token fragment by backtracking. TDP must be followed by
 * a file path. SKIPLINE and SUPPRESS take an optional ON or OFF and then either a list of line
 * numbers or an optional ALL. TRIMTRAILINGSPACES takes an optional ON or OFF, and DECIMALDIGITS an
 * optional integer or DEFAULT. Each method allocates a cursor over the fragment, keeps its root
 * index as origin, and uses Save, Restore, Rollback and Commit so a failed optional part is undone
 * before the next choice; on success it calls SyncParent and passes the matched tokens, with the
 * caller's point and set, to the matching Create method, and on failure it resets to origin and
 * returns default.
 */
using System.Collections.Generic;
using Zenletia.Matchine.Runtime;
using Zenletia.Matchine.Runtime.Collections;
using Zenletia.Matchine.Runtime.Matcher;
using Zenletia.Matchine.Runtime.FailTest.AnyTypeButStructMatch;
using Zenletia.Common.Tools.Parser;
using Zenletia.Parsers.Coco;
using Miberia.T12Data.Script.Ast;
using Miberia.AnsiSql.Parser;
using SnowFlake.Common.Script.Ast;

namespace Miberia.T12Data.Script.Parser
{
    public partial class TdsParser : BaseParser<TdsSource>, IScriptParser
    {

		/// <summary>
		/// Succeeds only when the first token is TDP and FilePath accepts what follows; a TDP with
		/// no valid path after it yields default, not a node without a path.
		/// </summary>
		TdsTdp TdpStatement(in Zenletia.Matchine.Runtime.Collections.Fragment<Zenletia.Parsers.Coco.Token> s, Zenletia.Parsers.Coco.Token point, Zenletia.Parsers.Coco.Token set)
		{
			Zenletia.Matchine.Runtime.CursorForFragment<Zenletia.Parsers.Coco.Token> cursor;
			cursor = default(Zenletia.Matchine.Runtime.CursorForFragment<Zenletia.Parsers.Coco.Token>);
			int origin;
			origin = 0;
			Token _TDP;
			_TDP = null;
			TdsPath pathAttempt;
			pathAttempt = null;
			TdsPath path;
			path = null;
			if (s.MλAlloc(ref cursor))
			{
				origin = cursor.RootIndex;
				if (cursor.MoveNext())
				{
					if (!(cursor.Value != null? cursor.Value.MλMatch(Tokens._TDP, this): false))
					{
						MλFailed(cursor.Value);
					}
					else
					{
						MλMatched(cursor.Value);
						_TDP = cursor.Value;
						cursor.Save();
						// FilePath parses a fragment created at the cursor's current position, so
						// the path has to follow TDP directly; its two false arguments are passed
						// as they stand.
						pathAttempt = FilePath(cursor.CreateFragment(), false, false );
						// A failed path is rolled back and control falls through to the reset at
						// origin; a good one is synced and committed before the node is built.
						if (pathAttempt.MλIsFail())
						{
							cursor.Rollback();
						}
						else
						{
							cursor.Sync();
							cursor.Commit();
							path = pathAttempt;
							goto L0;
						}
					}
				}
			}
			// Every failure in this method lands here: no cursor, no token, a token other than
			// TDP, or a failed path.
			cursor.Reset(origin);
			goto L1;
			L0: ;
			cursor.SyncParent();
			return CreateTdp(point, set, _TDP, path);
			L1: ;
			return default(Miberia.T12Data.Script.Ast.TdsTdp);
		}

		/// <summary>
		/// Tries two forms in turn. The first is SKIPLINE, an optional ON or OFF, then one or more
		/// integer line numbers, each optionally followed by a comma, and builds the node with the
		/// number and comma lists. If that fails, the cursor is reset to origin and the second
		/// form, SKIPLINE with an optional ON or OFF and an optional ALL, is tried. For example
		/// "SKIPLINE OFF" has no numbers, so the first form fails and the second returns toggle OFF
		/// with all null.
		/// </summary>
		TdsSkipLine SkipLineStatement(in Zenletia.Matchine.Runtime.Collections.Fragment<Zenletia.Parsers.Coco.Token> s, Zenletia.Parsers.Coco.Token point, Zenletia.Parsers.Coco.Token set)
		{
			Zenletia.Matchine.Runtime.CursorForFragment<Zenletia.Parsers.Coco.Token> cursor;
			cursor = default(Zenletia.Matchine.Runtime.CursorForFragment<Zenletia.Parsers.Coco.Token>);
			// First-form bits: 1 means no comma after the latest number, 2 means at least one
			// number was taken, 4 means OFF was already tried, 8 means the ON/OFF toggle is being
			// skipped.
			uint state;
			state = 0U;
			int origin;
			origin = 0;
			Token _SKIPLINE;
			_SKIPLINE = null;
			Token onOff;
			onOff = null;
			IList<Token> lineNumbers;
			lineNumbers = null;
			IList<Token> commas;
			commas = null;
			int commaCount;
			commaCount = 0;
			int lineNumberCount;
			lineNumberCount = 0;
			Token savedOnOff;
			savedOnOff = onOff;
			if (!s.MλAlloc(ref cursor))
			{
				goto L4;
			}
			origin = cursor.RootIndex;
			// The keyword is tested by comparing kind directly, so unlike the other token tests it
			// is not reported through MλMatched or MλFailed.
			if (!(cursor.MoveNext() && cursor.Value.kind == Tokens._SKIPLINE))
			{
				goto L6;
			}
			_SKIPLINE = cursor.Value;
			cursor.Save();
			// With nothing after the keyword the toggle is skipped and the loop finds no number,
			// so this form fails and the second one runs.
			if (!cursor.MoveNext())
			{
				cursor.Restore();
				state|=8U;
				goto L1;
			}
			state&=~8U;
			// savedOnOff keeps onOff's value from before the toggle attempt so it can be put back
			// if the toggle is dropped.
			savedOnOff = onOff;
			state&=~4U;
			if (!(cursor.Value != null? cursor.Value.MλMatch(Tokens._ON, this): false))
			{
				MλFailed(cursor.Value);
				goto L5;
			}
			MλMatched(cursor.Value);
			// L0 is also where control lands when OFF matches in place of ON.
			L0: ;
			onOff = cursor.Value;
			L1: ;
			// Bit 2 starts clear each time the number loop is entered, so success needs a number
			// taken in this pass.
			state&=~2U;
			while (true)
			{
				cursor.Save();
				if (!cursor.MoveNext())
				{
					goto L7;
				}
				// Length before this token, so the list can be cut back to it if the token is not
				// a number.
				lineNumberCount = lineNumbers == null? 0 : lineNumbers.Count;
				if (!(cursor.Value != null? cursor.Value.MλMatch(Tokens._INTCON, this): false))
				{
					MλFailed(cursor.Value);
				}
				else
				{
					MλMatched(cursor.Value);
					// AddBinding takes lineNumbers by ref, as the list starts null.
					Zenletia.Matchine.Runtime.MatcherOps.AddBinding<Token, Token>(ref lineNumbers, cursor.Value);
					cursor.Save();
					// A number at the very end of the fragment is accepted without a comma by
					// setting bit 1.
					if (!cursor.MoveNext())
					{
						state|=1U;
					}
					else
					{
						state&=~1U;
						commaCount = commas == null? 0 : commas.Count;
						if (!(cursor.Value != null? cursor.Value.MλMatch(Tokens._COMMA, this): false))
						{
							MλFailed(cursor.Value);
							goto L3;
						}
						MλMatched(cursor.Value);
						Zenletia.Matchine.Runtime.MatcherOps.AddBinding<Token, Token>(ref commas, cursor.Value);
					}
					L2: ;
					state|=2U;
					cursor.Commit();
					continue;
					// Reached when the token after a number is not a comma: after Restore, bit 1
					// is set, commas is trimmed to commaCount, and the number is still accepted
					// through L2.
					L3: ;
					if ((state&(1U<<0))==0U)
					{
						cursor.Restore();
						state|=1U;
						Zenletia.Matchine.Runtime.MatcherOps.SetLength<Token>(commas, commaCount);
						goto L2;
					}
					{
						cursor.Rollback();
					}
				}
				break;
			}
			// The loop stopped on a token that is not a number: it is rolled back, lineNumbers is
			// trimmed, and the form succeeds if bit 2 is set. Example: "SKIPLINE ON 3, 5 X" takes
			// 3 and its comma, then 5 with bit 1 set since X is not a comma, and stops at X with
			// lineNumbers [3, 5] and one comma.
			cursor.Rollback();
			Zenletia.Matchine.Runtime.MatcherOps.SetLength<Token>(lineNumbers, lineNumberCount);
			if ((state&2U)!=0U)
			{
				goto L8;
			}
			// With no numbers found, the form gives up if the toggle was already skipped;
			// otherwise Restore is called and the toggle alternatives continue.
			L4: ;
			if ((state&(1U<<3))!=0U)
			{
				cursor.Rollback();
				goto L6;
			}
			cursor.Restore();
			L5: ;
			// Bit 4 lets OFF be tried only once in place of ON; a match re-enters at L0.
			if ((state&4)==0U)
			{
				state|=4U;
				if ((cursor.Value != null? cursor.Value.MλMatch(Tokens._OFF, this): false))
				{
					MλMatched(cursor.Value);
					goto L0;
				}
				MλFailed(cursor.Value);
			}
			// If neither ON nor OFF led to a number, the toggle is dropped and numbers are read
			// right after the keyword, so "SKIPLINE 7" gives onOff null and lineNumbers [7].
			if ((state&(1U<<3))==0U)
			{
				state|=8U;
				cursor.Restore();
				onOff = savedOnOff;
				goto L1;
			}
			cursor.Rollback();
			L6: ;
			cursor.Reset(origin);
			goto L9;
			L7: ;
			// L7 is the end of the fragment inside the loop; it counts as success only if a number
			// was already taken.
			cursor.Rollback();
			if ((state&2U)==0U)
			{
				goto L4;
			}
			L8: ;
			cursor.SyncParent();
			return CreateSkipLine(point, set, _SKIPLINE, onOff, lineNumbers, commas);
			L9: ;
			// Second form, reusing cursor, origin and state, with bits 16 (ALL skipped), 32 (OFF
			// tried) and 64 (toggle skipped).
			Token keyword;
			keyword = null;
			Token toggle;
			toggle = null;
			Token all;
			all = null;
			Token savedAll;
			savedAll = all;
			Token savedToggle;
			savedToggle = toggle;
			if (!s.MλAlloc(ref cursor))
			{
				goto L12;
			}
			origin = cursor.RootIndex;
			if (!cursor.MoveNext())
			{
				goto L14;
			}
			// Here the keyword goes through MλMatch, so a mismatch is reported to MλFailed.
			if (!(cursor.Value != null? cursor.Value.MλMatch(Tokens._SKIPLINE, this): false))
			{
				MλFailed(cursor.Value);
				goto L14;
			}
			MλMatched(cursor.Value);
			keyword = cursor.Value;
			cursor.Save();
			if (!cursor.MoveNext())
			{
				cursor.Restore();
				state|=64U;
				goto L11;
			}
			state&=~64U;
			savedToggle = toggle;
			state&=~32U;
			if (!(cursor.Value != null? cursor.Value.MλMatch(Tokens._ON, this): false))
			{
				MλFailed(cursor.Value);
				goto L13;
			}
			MλMatched(cursor.Value);
			L10: ;
			toggle = cursor.Value;
			L11: ;
			// ALL is optional: end of input, a match, or any other token (after a Restore) all
			// reach L15, so once the keyword matches this form cannot fail.
			cursor.Save();
			if (!cursor.MoveNext())
			{
				state|=16U;
				goto L15;
			}
			state&=~16U;
			savedAll = all;
			if (!(cursor.Value != null? cursor.Value.MλMatch(Tokens._ALL, this): false))
			{
				MλFailed(cursor.Value);
			}
			else
			{
				MλMatched(cursor.Value);
				all = cursor.Value;
				goto L15;
			}
			L12: ;
			if ((state&(1U<<4))==0U)
			{
				cursor.Restore();
				state|=16U;
				all = savedAll;
				goto L15;
			}
			cursor.Rollback();
			if ((state&(1U<<6))!=0U)
			{
				cursor.Rollback();
				goto L14;
			}
			cursor.Restore();
			L13: ;
			// As in the first form, OFF is tried once where ON missed, and if both miss the toggle
			// is dropped and ALL is sought right after the keyword.
			if ((state&32)==0U)
			{
				state|=32U;
				if ((cursor.Value != null? cursor.Value.MλMatch(Tokens._OFF, this): false))
				{
					MλMatched(cursor.Value);
					goto L10;
				}
				MλFailed(cursor.Value);
			}
			if ((state&(1U<<6))==0U)
			{
				state|=64U;
				cursor.Restore();
				toggle = savedToggle;
				goto L11;
			}
			cursor.Rollback();
			// Both forms failed, so the cursor is reset to origin and default is returned.
			L14: ;
			cursor.Reset(origin);
			goto L16;
			L15: ;
			cursor.SyncParent();
			return CreateSkipLine(point, set, keyword, toggle, all);
			L16: ;
			return default(Miberia.T12Data.Script.Ast.TdsSkipLine);
		}

		/// <summary>
		/// Same two forms and state bits as SkipLineStatement with SUPPRESS as the keyword:
		/// SUPPRESS with an optional ON or OFF and at least one integer with optional commas, or
		/// else SUPPRESS with an optional toggle and optional ALL, each built by its own
		/// CreateSuppress overload.
		/// </summary>
		TdsSuppress SuppressStatement(in Zenletia.Matchine.Runtime.Collections.Fragment<Zenletia.Parsers.Coco.Token> s, Zenletia.Parsers.Coco.Token point, Zenletia.Parsers.Coco.Token set)
		{
			Zenletia.Matchine.Runtime.CursorForFragment<Zenletia.Parsers.Coco.Token> cursor;
			cursor = default(Zenletia.Matchine.Runtime.CursorForFragment<Zenletia.Parsers.Coco.Token>);
			uint state;
			state = 0U;
			int origin;
			origin = 0;
			Token _SUPPRESS;
			_SUPPRESS = null;
			Token onOff;
			onOff = null;
			IList<Token> lineNumbers;
			lineNumbers = null;
			IList<Token> commas;
			commas = null;
			int commaCount;
			commaCount = 0;
			int lineNumberCount;
			lineNumberCount = 0;
			Token savedOnOff;
			savedOnOff = onOff;
			if (!s.MλAlloc(ref cursor))
			{
				goto L4;
			}
			origin = cursor.RootIndex;
			// Keyword tested by kind alone and left unreported, as in SkipLineStatement.
			if (!(cursor.MoveNext() && cursor.Value.kind == Tokens._SUPPRESS))
			{
				goto L6;
			}
			_SUPPRESS = cursor.Value;
			cursor.Save();
			if (!cursor.MoveNext())
			{
				cursor.Restore();
				state|=8U;
				goto L1;
			}
			state&=~8U;
			savedOnOff = onOff;
			state&=~4U;
			if (!(cursor.Value != null? cursor.Value.MλMatch(Tokens._ON, this): false))
			{
				MλFailed(cursor.Value);
				goto L5;
			}
			MλMatched(cursor.Value);
			L0: ;
			onOff = cursor.Value;
			L1: ;
			state&=~2U;
			// Numbers and optional commas are collected exactly as in SkipLineStatement; success
			// needs bit 2.
			while (true)
			{
				cursor.Save();
				if (!cursor.MoveNext())
				{
					goto L7;
				}
				lineNumberCount = lineNumbers == null? 0 : lineNumbers.Count;
				if (!(cursor.Value != null? cursor.Value.MλMatch(Tokens._INTCON, this): false))
				{
					MλFailed(cursor.Value);
				}
				else
				{
					MλMatched(cursor.Value);
					Zenletia.Matchine.Runtime.MatcherOps.AddBinding<Token, Token>(ref lineNumbers, cursor.Value);
					cursor.Save();
					if (!cursor.MoveNext())
					{
						state|=1U;
					}
					else
					{
						state&=~1U;
						commaCount = commas == null? 0 : commas.Count;
						if (!(cursor.Value != null? cursor.Value.MλMatch(Tokens._COMMA, this): false))
						{
							MλFailed(cursor.Value);
							goto L3;
						}
						MλMatched(cursor.Value);
						Zenletia.Matchine.Runtime.MatcherOps.AddBinding<Token, Token>(ref commas, cursor.Value);
					}
					L2: ;
					state|=2U;
					cursor.Commit();
					continue;
					L3: ;
					if ((state&(1U<<0))==0U)
					{
						cursor.Restore();
						state|=1U;
						Zenletia.Matchine.Runtime.MatcherOps.SetLength<Token>(commas, commaCount);
						goto L2;
					}
					{
						cursor.Rollback();
					}
				}
				break;
			}
			cursor.Rollback();
			Zenletia.Matchine.Runtime.MatcherOps.SetLength<Token>(lineNumbers, lineNumberCount);
			if ((state&2U)!=0U)
			{
				goto L8;
			}
			L4: ;
			if ((state&(1U<<3))!=0U)
			{
				cursor.Rollback();
				goto L6;
			}
			cursor.Restore();
			L5: ;
			if ((state&4)==0U)
			{
				state|=4U;
				if ((cursor.Value != null? cursor.Value.MλMatch(Tokens._OFF, this): false))
				{
					MλMatched(cursor.Value);
					goto L0;
				}
				MλFailed(cursor.Value);
			}
			if ((state&(1U<<3))==0U)
			{
				state|=8U;
				cursor.Restore();
				onOff = savedOnOff;
				goto L1;
			}
			cursor.Rollback();
			L6: ;
			cursor.Reset(origin);
			goto L9;
			L7: ;
			cursor.Rollback();
			if ((state&2U)==0U)
			{
				goto L4;
			}
			L8: ;
			cursor.SyncParent();
			return CreateSuppress(point, set, _SUPPRESS, onOff, lineNumbers, commas);
			// Fallback form after the reset; once SUPPRESS matches, the optional toggle and ALL
			// cannot make it fail.
			L9: ;
			Token keyword;
			keyword = null;
			Token toggle;
			toggle = null;
			Token all;
			all = null;
			Token savedAll;
			savedAll = all;
			Token savedToggle;
			savedToggle = toggle;
			if (!s.MλAlloc(ref cursor))
			{
				goto L12;
			}
			origin = cursor.RootIndex;
			if (!cursor.MoveNext())
			{
				goto L14;
			}
			if (!(cursor.Value != null? cursor.Value.MλMatch(Tokens._SUPPRESS, this): false))
			{
				MλFailed(cursor.Value);
				goto L14;
			}
			MλMatched(cursor.Value);
			keyword = cursor.Value;
			cursor.Save();
			if (!cursor.MoveNext())
			{
				cursor.Restore();
				state|=64U;
				goto L11;
			}
			state&=~64U;
			savedToggle = toggle;
			state&=~32U;
			if (!(cursor.Value != null? cursor.Value.MλMatch(Tokens._ON, this): false))
			{
				MλFailed(cursor.Value);
				goto L13;
			}
			MλMatched(cursor.Value);
			L10: ;
			toggle = cursor.Value;
			L11: ;
			cursor.Save();
			if (!cursor.MoveNext())
			{
				state|=16U;
				goto L15;
			}
			state&=~16U;
			savedAll = all;
			if (!(cursor.Value != null? cursor.Value.MλMatch(Tokens._ALL, this): false))
			{
				MλFailed(cursor.Value);
			}
			else
			{
				MλMatched(cursor.Value);
				all = cursor.Value;
				goto L15;
			}
			L12: ;
			if ((state&(1U<<4))==0U)
			{
				cursor.Restore();
				state|=16U;
				all = savedAll;
				goto L15;
			}
			cursor.Rollback();
			if ((state&(1U<<6))!=0U)
			{
				cursor.Rollback();
				goto L14;
			}
			cursor.Restore();
			L13: ;
			if ((state&32)==0U)
			{
				state|=32U;
				if ((cursor.Value != null? cursor.Value.MλMatch(Tokens._OFF, this): false))
				{
					MλMatched(cursor.Value);
					goto L10;
				}
				MλFailed(cursor.Value);
			}
			if ((state&(1U<<6))==0U)
			{
				state|=64U;
				cursor.Restore();
				toggle = savedToggle;
				goto L11;
			}
			cursor.Rollback();
			L14: ;
			cursor.Reset(origin);
			goto L16;
			L15: ;
			cursor.SyncParent();
			return CreateSuppress(point, set, keyword, toggle, all);
			L16: ;
			return default(Miberia.T12Data.Script.Ast.TdsSuppress);
		}

		/// <summary>
		/// Matches TRIMTRAILINGSPACES followed by an optional ON or OFF; bit 1 marks OFF as tried
		/// and bit 2 marks the toggle as skipped. Once the keyword matches the method succeeds: if
		/// no token follows, or the next token is neither ON nor OFF, onOff stays null.
		/// </summary>
		TdsTrimTrailingSpaces TrimTrailingSpacesStatement(in Zenletia.Matchine.Runtime.Collections.Fragment<Zenletia.Parsers.Coco.Token> s, Zenletia.Parsers.Coco.Token point, Zenletia.Parsers.Coco.Token set)
		{
			Zenletia.Matchine.Runtime.CursorForFragment<Zenletia.Parsers.Coco.Token> cursor;
			cursor = default(Zenletia.Matchine.Runtime.CursorForFragment<Zenletia.Parsers.Coco.Token>);
			uint state;
			state = 0U;
			int origin;
			origin = 0;
			Token _TRIMTRAILINGSPACES;
			_TRIMTRAILINGSPACES = null;
			Token onOff;
			onOff = null;
			Token savedOnOff;
			savedOnOff = onOff;
			if (!s.MλAlloc(ref cursor))
			{
				goto L3;
			}
			origin = cursor.RootIndex;
			if (!cursor.MoveNext())
			{
				goto L2;
			}
			if (!(cursor.Value != null? cursor.Value.MλMatch(Tokens._TRIMTRAILINGSPACES, this): false))
			{
				MλFailed(cursor.Value);
				goto L2;
			}
			MλMatched(cursor.Value);
			_TRIMTRAILINGSPACES = cursor.Value;
			cursor.Save();
			if (!cursor.MoveNext())
			{
				cursor.Restore();
				state|=2U;
				goto L4;
			}
			state&=~2U;
			savedOnOff = onOff;
			state&=~1U;
			if (!(cursor.Value != null? cursor.Value.MλMatch(Tokens._ON, this): false))
			{
				MλFailed(cursor.Value);
				goto L1;
			}
			MλMatched(cursor.Value);
			L0: ;
			onOff = cursor.Value;
			goto L4;
			// L1 tries OFF once where ON missed; if that misses too, Restore is called and onOff
			// goes back to its saved null.
			L1: ;
			if ((state&(1U<<0))==0U)
			{
				state|=1U;
				if ((cursor.Value != null? cursor.Value.MλMatch(Tokens._OFF, this): false))
				{
					MλMatched(cursor.Value);
					goto L0;
				}
				MλFailed(cursor.Value);
			}
			if ((state&(1U<<1))==0U)
			{
				state|=2U;
				cursor.Restore();
				onOff = savedOnOff;
				goto L4;
			}
			cursor.Rollback();
			L2: ;
			cursor.Reset(origin);
			goto L5;
			L3: ;
			if ((state&(1U<<1))==0U)
			{
				cursor.Restore();
				goto L1;
			}
			cursor.Rollback();
			goto L2;
			L4: ;
			cursor.SyncParent();
			return CreateTrimTrailingSpaces(point, set, _TRIMTRAILINGSPACES, onOff);
			L5: ;
			return default(Miberia.T12Data.Script.Ast.TdsTrimTrailingSpaces);
		}

		/// <summary>
		/// Matches DECIMALDIGITS followed by an optional integer or the DEFAULT keyword, either
		/// stored in digits, with the same bit use as TrimTrailingSpacesStatement. For example
		/// "DECIMALDIGITS 4" stores the 4 token, "DECIMALDIGITS DEFAULT" stores DEFAULT, and
		/// "DECIMALDIGITS X" succeeds with digits null.
		/// </summary>
		TdsDecimalDigits DecimalDigitsStatement(in Zenletia.Matchine.Runtime.Collections.Fragment<Zenletia.Parsers.Coco.Token> s, Zenletia.Parsers.Coco.Token point, Zenletia.Parsers.Coco.Token set)
		{
			Zenletia.Matchine.Runtime.CursorForFragment<Zenletia.Parsers.Coco.Token> cursor;
			cursor = default(Zenletia.Matchine.Runtime.CursorForFragment<Zenletia.Parsers.Coco.Token>);
			uint state;
			state = 0U;
			int origin;
			origin = 0;
			Token _DECIMALDIGITS;
			_DECIMALDIGITS = null;
			Token digits;
			digits = null;
			Token savedDigits;
			savedDigits = digits;
			if (!s.MλAlloc(ref cursor))
			{
				goto L3;
			}
			origin = cursor.RootIndex;
			if (!cursor.MoveNext())
			{
				goto L2;
			}
			if (!(cursor.Value != null? cursor.Value.MλMatch(Tokens._DECIMALDIGITS, this): false))
			{
				MλFailed(cursor.Value);
				goto L2;
			}
			MλMatched(cursor.Value);
			_DECIMALDIGITS = cursor.Value;
			cursor.Save();
			if (!cursor.MoveNext())
			{
				cursor.Restore();
				state|=2U;
				goto L4;
			}
			state&=~2U;
			savedDigits = digits;
			state&=~1U;
			if (!(cursor.Value != null? cursor.Value.MλMatch(Tokens._INTCON, this): false))
			{
				MλFailed(cursor.Value);
				goto L1;
			}
			MλMatched(cursor.Value);
			L0: ;
			digits = cursor.Value;
			goto L4;
			// DEFAULT is tried only once (bit 1) after INTCON misses; if it misses too, bit 2 is
			// set and the node is built without digits.
			L1: ;
			if ((state&(1U<<0))==0U)
			{
				state|=1U;
				if ((cursor.Value != null? cursor.Value.MλMatch(Tokens._DEFAULT, this): false))
				{
					MλMatched(cursor.Value);
					goto L0;
				}
				MλFailed(cursor.Value);
			}
			if ((state&(1U<<1))==0U)
			{
				state|=2U;
				cursor.Restore();
				digits = savedDigits;
				goto L4;
			}
			cursor.Rollback();
			L2: ;
			cursor.Reset(origin);
			goto L5;
			L3: ;
			if ((state&(1U<<1))==0U)
			{
				cursor.Restore();
				goto L1;
			}
			cursor.Rollback();
			goto L2;
			L4: ;
			cursor.SyncParent();
			// point and set pass through from the caller unchanged; digits is null when the
			// optional part was skipped.
			return CreateDecimalDigits(point, set, _DECIMALDIGITS, digits);
			L5: ;
			return default(Miberia.T12Data.Script.Ast.TdsDecimalDigits);
		}

    }
}
