/*
 * Parses four statement forms from a token fragment into Dominio nodes: SESSION RESPBUFLEN with a
 * required value, SESSION TWORESPBUFS with an optional ON or OFF, and SIDETITLES and TITLEDASHES,
 * each with an optional ON or OFF followed either by integer constants or by an optional ALL. Each
 * method allocates a cursor from the fragment, records its root index, and walks tokens with
 * MoveNext, reporting most tested tokens to MλMatched or MλFailed. Backtracking uses Save,
 * Restore, Commit and Rollback on the cursor, and bits in a local tried mask mark which
 * alternative or optional branch has already been taken, so a jump back never repeats one. On
 * success SyncParent runs and the kept tokens go to a Create factory with point and set passed
 * through unchanged; when no form matches, the cursor is Reset to the root index and default is
 * returned.
 */
using SNFParsers = SnowFlake.Common.Script.Ast;

using Zenletia.Matchine.Runtime;
using Zenletia.Matchine.Runtime.Collections;


namespace Miberia.T12Data.Script.Parser
{
    using Dominio = T12Data.Script.Ast;
	
	public partial class TdsParser : Zenletia.Common.Tools.Parser.BaseParser<Dominio.TdsSource>, SNFParsers.IScriptParser
	{
		
		/// <summary>
		/// Matches SESSION, RESPBUFLEN and then exactly one value token, which must be INTCON,
		/// DEFAULT, MAX32, MAX64, MAX1MB or MAX16MB, tested in that order. The value is required:
		/// if tokens end after RESPBUFLEN or the next token is none of the six, the rule resets and
		/// returns default. For example, SESSION RESPBUFLEN MAX64 fails INTCON, DEFAULT and MAX32,
		/// then matches in the bit 4 branch and reaches CreateSessionRespbuflen as value.
		/// </summary>
		private Dominio.TdsSessionRespbuflen SessionRespbuflen
		(in Fragment<global::Zenletia.Parsers.Coco.Token> s, global::Zenletia.Parsers.Coco.Token point, global::Zenletia.Parsers.Coco.Token set)
		// Definition for SessionRespbuflen
		{
			CursorForFragment<global::Zenletia.Parsers.Coco.Token> cursor = default;
			// One bit per alternative after INTCON: 1 DEFAULT, 2 MAX32, 4 MAX64, 8 MAX1MB, 16
			// MAX16MB.
			uint tried = 0u;
			// Read right after allocation so that every failure path can Reset the cursor to where
			// this rule began.
			int rootIndex = 0;
	
			global::Zenletia.Parsers.Coco.Token sessionKeyword = null;
			global::Zenletia.Parsers.Coco.Token optionKeyword = null;
			global::Zenletia.Parsers.Coco.Token value = null;
	
			if (!s.MλAlloc(ref cursor)) goto parser_fail;
			rootIndex = cursor.c.RootIndex;
			// A MoveNext that fails before the value token has been read means the statement is
			// incomplete, so control goes straight to the reset path.
			if (!cursor.c.MoveNext()) goto cursor_reset;
			if (cursor.c.Value is not null
				&& cursor.c.Value.MλMatch(Tokens._SESSION, this, default(global::Zenletia.Matchine.Runtime.Matcher.RObjectType))) MλMatched(cursor.c.Value);
			else
			{
				MλFailed(cursor.c.Value);
				goto cursor_reset;
			}
			sessionKeyword = cursor.c.Value;
			if (!cursor.c.MoveNext()) goto cursor_reset;
			if (cursor.c.Value is not null
				&& cursor.c.Value.MλMatch(Tokens._RESPBUFLEN, this, default(global::Zenletia.Matchine.Runtime.Matcher.RObjectType))) MλMatched(cursor.c.Value);
			else
			{
				MλFailed(cursor.c.Value);
				goto cursor_reset;
			}
			optionKeyword = cursor.c.Value;
			if (!cursor.c.MoveNext()) goto cursor_reset;
			// Save marks the value position before the alternatives, and all five bits are cleared
			// so each alternative starts untried.
			cursor.c.Save();
			tried &= ~16u;
			tried &= ~8u;
			tried &= ~4u;
			tried &= ~2u;
			tried &= ~1u;
			
			if (cursor.c.Value is not null
				&& cursor.c.Value.MλMatch(Tokens._INTCON, this, default(global::Zenletia.Matchine.Runtime.Matcher.RObjectType))) MλMatched(cursor.c.Value);
			else
			{
				MλFailed(cursor.c.Value);
				goto alternative_not0;
			}
			// Every successful alternative jumps here, so the matched token is stored in value in
			// one place.
			value_matched:;
			value = cursor.c.Value;
			goto consumed;
			alternative_not0:;
			// Each branch sets its bit before testing, so it runs at most once, and a failure
			// falls through to the next untried alternative.
			if ((tried & 1u) == 0u)
			{
				tried |= 1u;
				if (cursor.c.Value is not null
					&& cursor.c.Value.MλMatch(Tokens._DEFAULT, this, default(global::Zenletia.Matchine.Runtime.Matcher.RObjectType)))
				{
					MλMatched(cursor.c.Value);
					goto value_matched;
				}
				MλFailed(cursor.c.Value);
			}
			if ((tried & 2u) == 0u)
			{
				tried |= 2u;
				if (cursor.c.Value is not null
					&& cursor.c.Value.MλMatch(Tokens._MAX32, this, default(global::Zenletia.Matchine.Runtime.Matcher.RObjectType)))
				{
					MλMatched(cursor.c.Value);
					goto value_matched;
				}
				MλFailed(cursor.c.Value);
			}
			if ((tried & 4u) == 0u)
			{
				tried |= 4u;
				if (cursor.c.Value is not null
					&& cursor.c.Value.MλMatch(Tokens._MAX64, this, default(global::Zenletia.Matchine.Runtime.Matcher.RObjectType)))
				{
					MλMatched(cursor.c.Value);
					goto value_matched;
				}
				MλFailed(cursor.c.Value);
			}
			if ((tried & 8u) == 0u)
			{
				tried |= 8u;
				if (cursor.c.Value is not null
					&& cursor.c.Value.MλMatch(Tokens._MAX1MB, this, default(global::Zenletia.Matchine.Runtime.Matcher.RObjectType)))
				{
					MλMatched(cursor.c.Value);
					goto value_matched;
				}
				MλFailed(cursor.c.Value);
			}
			if ((tried & 16u) == 0u)
			{
				tried |= 16u;
				if (cursor.c.Value is not null
					&& cursor.c.Value.MλMatch(Tokens._MAX16MB, this, default(global::Zenletia.Matchine.Runtime.Matcher.RObjectType)))
				{
					MλMatched(cursor.c.Value);
					goto value_matched;
				}
				MλFailed(cursor.c.Value);
			}
			// Reached only after all six alternatives fail; Rollback undoes the Save taken before
			// them, then Reset returns to the root index.
			cursor.c.Rollback();
			cursor_reset:;
			cursor.c.Reset(rootIndex);
			goto parser_mismatch;
			parser_fail:;
			cursor.c.Restore();
			goto alternative_not0;
			consumed:;
			cursor.c.SyncParent();
			
			// Only the success path reaches this call; every failure path ends at parser_mismatch.
			return CreateSessionRespbuflen(point, set, sessionKeyword, optionKeyword, value);
			parser_mismatch:;
			
			return default;
		}
		

		/// <summary>
		/// Matches SESSION and TWORESPBUFS, then an optional ON or OFF. The value is optional, so
		/// once both keywords match the rule always succeeds: SESSION TWORESPBUFS OFF yields value
		/// OFF, while SESSION TWORESPBUFS alone or followed by 5 yields a null value.
		/// </summary>
		private Dominio.TdsSessionTworespbufs SessionTworespbufsStatement
		(in Fragment<global::Zenletia.Parsers.Coco.Token> s, global::Zenletia.Parsers.Coco.Token point, global::Zenletia.Parsers.Coco.Token set)
		// Definition for SessionTworespbufsStatement
		{
			CursorForFragment<global::Zenletia.Parsers.Coco.Token> cursor = default;
			uint tried = 0u;
			int rootIndex = 0;
	
			global::Zenletia.Parsers.Coco.Token sessionKeyword = null;
			global::Zenletia.Parsers.Coco.Token optionKeyword = null;
			global::Zenletia.Parsers.Coco.Token value = null;
			// Holds value as it was before the optional part, so the skip branch can put it back.
			global::Zenletia.Parsers.Coco.Token savedValue = value;
	
			if (!s.MλAlloc(ref cursor)) goto parser_fail;
			rootIndex = cursor.c.RootIndex;
			if (!cursor.c.MoveNext()) goto cursor_reset;
			if (cursor.c.Value is not null
				&& cursor.c.Value.MλMatch(Tokens._SESSION, this, default(global::Zenletia.Matchine.Runtime.Matcher.RObjectType))) MλMatched(cursor.c.Value);
			else
			{
				MλFailed(cursor.c.Value);
				goto cursor_reset;
			}
			sessionKeyword = cursor.c.Value;
			if (!cursor.c.MoveNext()) goto cursor_reset;
			if (cursor.c.Value is not null
				&& cursor.c.Value.MλMatch(Tokens._TWORESPBUFS, this, default(global::Zenletia.Matchine.Runtime.Matcher.RObjectType))) MλMatched(cursor.c.Value);
			else
			{
				MλFailed(cursor.c.Value);
				goto cursor_reset;
			}
			optionKeyword = cursor.c.Value;
			// Save lets the rule back out to the position right after TWORESPBUFS when no ON or
			// OFF follows.
			cursor.c.Save();
			if (!cursor.c.MoveNext()) 
			{
				cursor.c.Restore();
				// Bit 2 marks the skip branch as taken; here the stream has ended, so the
				// statement completes with value null.
				tried |= 2u;
				goto consumed;
			}
			// Bit 2 is the skip branch and bit 1 the OFF branch; both are cleared before ON is
			// tested.
			tried &= ~2u;
			savedValue = value;
			tried &= ~1u;
			
			if (cursor.c.Value is not null
				&& cursor.c.Value.MλMatch(Tokens._ON, this, default(global::Zenletia.Matchine.Runtime.Matcher.RObjectType))) MλMatched(cursor.c.Value);
			else
			{
				MλFailed(cursor.c.Value);
				goto alternative_not0;
			}
			value_matched:;
			value = cursor.c.Value;
			goto consumed;
			alternative_not0:;
			if ((tried & 1u) == 0u)
			{
				tried |= 1u;
				if (cursor.c.Value is not null
					&& cursor.c.Value.MλMatch(Tokens._OFF, this, default(global::Zenletia.Matchine.Runtime.Matcher.RObjectType)))
				{
					MλMatched(cursor.c.Value);
					goto value_matched;
				}
				MλFailed(cursor.c.Value);
			}
			// With neither ON nor OFF matched, Restore returns the cursor to the Save point, so
			// the unmatched token is not consumed, and value goes back to savedValue.
			if ((tried & 2u) == 0u)
			{
				tried |= 2u;
				cursor.c.Restore();
				value = savedValue;
				goto consumed;
			}
			cursor.c.Rollback();
			cursor_reset:;
			cursor.c.Reset(rootIndex);
			goto parser_mismatch;
			parser_fail:;
			if ((tried & 2u) == 0u)
			{
				cursor.c.Restore();
				goto alternative_not0;
			}
			cursor.c.Rollback();
			goto cursor_reset;
			consumed:;
			cursor.c.SyncParent();
			
			return CreateSessionTworespbufs(point, set, sessionKeyword, optionKeyword, value);
			parser_mismatch:;
			
			return default;
		}
		

		/// <summary>
		/// Tries two forms in order. The first is SIDETITLES, optional ON or OFF, then one or more
		/// INTCON tokens with optional commas between them. If that fails, the cursor is reset and
		/// the second form is SIDETITLES, optional ON or OFF, and optional ALL. Each form calls its
		/// own CreateSideTitles overload: integer and comma lists for the first, the ALL token for
		/// the second.
		/// </summary>
		private Dominio.TdsSideTitles SideTitlesStatement
		(in Fragment<global::Zenletia.Parsers.Coco.Token> s, global::Zenletia.Parsers.Coco.Token point, global::Zenletia.Parsers.Coco.Token set)
		// Definition for SideTitlesStatement
		{
			CursorForFragment<global::Zenletia.Parsers.Coco.Token> cursor = default;
			uint tried = 0u;
			int rootIndex = 0;
	
			global::Zenletia.Parsers.Coco.Token keyword = null;
			global::Zenletia.Parsers.Coco.Token switchValue = null;
			// Both lists are passed by ref to AddBinding and stay null when no token is added to
			// them; commaCount and integerCount hold list sizes taken before an attempt so
			// SetLength can trim it.
			global::System.Collections.Generic.IList<global::Zenletia.Parsers.Coco.Token> integers = null;
			global::System.Collections.Generic.IList<global::Zenletia.Parsers.Coco.Token> commas = null;
			int commaCount = 0;
			int integerCount = 0;
			global::Zenletia.Parsers.Coco.Token savedSwitch = switchValue;
	
			if (!s.MλAlloc(ref cursor)) goto parser_fail;
			rootIndex = cursor.c.RootIndex;
			// The keyword is checked by kind alone here, with no MλMatched or MλFailed report; the
			// second form tests the same keyword through MλMatch.
			if (!cursor.c.MoveNext() || cursor.c.Value.kind != Tokens._SIDETITLES) goto cursor_reset;
			keyword = cursor.c.Value;
			cursor.c.Save();
			if (!cursor.c.MoveNext()) 
			{
				cursor.c.Restore();
				// Bit 8 marks the switch as skipped; here the list then finds no token, this form
				// fails, and the second form builds a node with neither switch nor ALL.
				tried |= 8u;
				goto switch_done;
			}
			tried &= ~8u;
			savedSwitch = switchValue;
			// First-form bits: 1 comma handled for the current item, 2 at least one integer taken,
			// 4 OFF tried, 8 switch skipped.
			tried &= ~4u;
			
			if (cursor.c.Value is not null
				&& cursor.c.Value.MλMatch(Tokens._ON, this, default(global::Zenletia.Matchine.Runtime.Matcher.RObjectType))) MλMatched(cursor.c.Value);
			else
			{
				MλFailed(cursor.c.Value);
				goto alternative_not0;
			}
			switch_matched:;
			switchValue = cursor.c.Value;
			switch_done:;
			// Cleared so that each switch choice must take at least one integer of its own.
			tried &= ~2u;
			while (true)
			{
				// Each item starts with a Save; Commit keeps a complete item, and the Rollback
				// after the loop undoes the Save of the item that stopped the list.
				cursor.c.Save();
				if (!cursor.c.MoveNext()) goto list_end;
				integerCount = integers == null ? 0 : integers.Count;
				if (cursor.c.Value is null
					|| !cursor.c.Value.MλMatch(Tokens._INTCON, this, default(global::Zenletia.Matchine.Runtime.Matcher.RObjectType)))
				{
					MλFailed(cursor.c.Value);
				}
				else
				{
					MλMatched(cursor.c.Value);
					// After an integer the comma is optional: when tokens end, bit 1 is set and
					// the item completes; a token other than a comma is Restored, commas are
					// trimmed to commaCount, and the item still completes.
					MatcherOps.AddBinding<global::Zenletia.Parsers.Coco.Token, global::Zenletia.Parsers.Coco.Token>(ref integers, cursor.c.Value);
					cursor.c.Save();
					if (!cursor.c.MoveNext())
					{
						tried |= 1u;
					}
					else
					{
						tried &= ~1u;
						commaCount = commas == null ? 0 : commas.Count;
						if (cursor.c.Value is not null
							&& cursor.c.Value.MλMatch(Tokens._COMMA, this, default(global::Zenletia.Matchine.Runtime.Matcher.RObjectType))) MλMatched(cursor.c.Value);
						else
						{
							MλFailed(cursor.c.Value);
							goto comma_missing;
						}
						MatcherOps.AddBinding<global::Zenletia.Parsers.Coco.Token, global::Zenletia.Parsers.Coco.Token>(ref commas, cursor.c.Value);
					}
					item_done:;
					tried |= 2u;
					cursor.c.Commit();
					continue;
					// So integers may follow each other without commas: SIDETITLES 1, 2 3 collects
					// integers 1, 2 and 3 and a single comma.
					comma_missing:;
					if ((tried & 1u) == 0u)
					{
						cursor.c.Restore();
						tried |= 1u;
						MatcherOps.SetLength<global::Zenletia.Parsers.Coco.Token>(commas, commaCount);
						goto item_done;
					}
					cursor.c.Rollback();
				}
				break;
			}
			cursor.c.Rollback();
			// Trims integers back to the count taken before the item that stopped the loop.
			MatcherOps.SetLength<global::Zenletia.Parsers.Coco.Token>(integers, integerCount);
			// A non-integer token ended the list; having at least one item taken is enough to
			// succeed.
			if ((tried & 2u) != 0u) goto consumed;
			// With no integer taken, the form retries with another switch choice: OFF if not yet
			// tried, then no switch with switchValue restored; once bit 8 shows the skip was
			// already tried, it resets and moves on to the second form.
			parser_fail:;
			if ((tried & 8u) != 0u)
			{
				cursor.c.Rollback();
				goto cursor_reset;
			}
			cursor.c.Restore();
			alternative_not0:;
			if ((tried & 4u) == 0u)
			{
				tried |= 4u;
				if (cursor.c.Value is not null
					&& cursor.c.Value.MλMatch(Tokens._OFF, this, default(global::Zenletia.Matchine.Runtime.Matcher.RObjectType)))
				{
					MλMatched(cursor.c.Value);
					goto switch_matched;
				}
				MλFailed(cursor.c.Value);
			}
			if ((tried & 8u) == 0u)
			{
				tried |= 8u;
				cursor.c.Restore();
				switchValue = savedSwitch;
				goto switch_done;
			}
			cursor.c.Rollback();
			cursor_reset:;
			cursor.c.Reset(rootIndex);
			goto parser_mismatch;
			// Tokens ran out at the start of an item; this is success only if an earlier item was
			// taken.
			list_end:;
			cursor.c.Rollback();
			if ((tried & 2u) == 0u) goto parser_fail;
			consumed:;
			cursor.c.SyncParent();
			
			return CreateSideTitles(point, set, keyword, switchValue, integers, commas);
			// The second form reuses cursor, rootIndex and tried, with new bits 16 for ALL
			// handled, 32 for OFF and 64 for switch skipped, so bits left by the first form do not
			// interfere. For example, SIDETITLES ON ALL fails the first form because ALL is not an
			// integer, then matches here with switchValue0 ON and allValue ALL.
			parser_mismatch:;
			
			global::Zenletia.Parsers.Coco.Token keyword0 = null;
			global::Zenletia.Parsers.Coco.Token switchValue0 = null;
			global::Zenletia.Parsers.Coco.Token allValue = null;
			global::Zenletia.Parsers.Coco.Token savedAll = allValue;
			global::Zenletia.Parsers.Coco.Token savedSwitch0 = switchValue0;
	
			if (!s.MλAlloc(ref cursor)) goto parser_fail0;
			rootIndex = cursor.c.RootIndex;
			if (!cursor.c.MoveNext()) goto cursor_reset0;
			if (cursor.c.Value is not null
				&& cursor.c.Value.MλMatch(Tokens._SIDETITLES, this, default(global::Zenletia.Matchine.Runtime.Matcher.RObjectType))) MλMatched(cursor.c.Value);
			else
			{
				MλFailed(cursor.c.Value);
				goto cursor_reset0;
			}
			keyword0 = cursor.c.Value;
			cursor.c.Save();
			if (!cursor.c.MoveNext()) 
			{
				cursor.c.Restore();
				tried |= 64u;
				goto switch_done0;
			}
			tried &= ~64u;
			savedSwitch0 = switchValue0;
			tried &= ~32u;
			
			if (cursor.c.Value is not null
				&& cursor.c.Value.MλMatch(Tokens._ON, this, default(global::Zenletia.Matchine.Runtime.Matcher.RObjectType))) MλMatched(cursor.c.Value);
			else
			{
				MλFailed(cursor.c.Value);
				goto alternative_not1;
			}
			switch_matched0:;
			switchValue0 = cursor.c.Value;
			switch_done0:;
			// Save before the optional ALL; if tokens end here, bit 16 is set and the node is
			// built without ALL.
			cursor.c.Save();
			if (!cursor.c.MoveNext()) 
			{
				tried |= 16u;
				goto consumed0;
			}
			tried &= ~16u;
			savedAll = allValue;
			
			if (cursor.c.Value is not null
				&& cursor.c.Value.MλMatch(Tokens._ALL, this, default(global::Zenletia.Matchine.Runtime.Matcher.RObjectType))) MλMatched(cursor.c.Value);
			else
			{
				MλFailed(cursor.c.Value);
				goto parser_fail0;
			}
			allValue = cursor.c.Value;
			goto consumed0;
			// A token other than ALL is Restored and the node is built with allValue null, so once
			// the keyword matches this form always reaches consumed0.
			parser_fail0:;
			if ((tried & 16u) == 0u)
			{
				cursor.c.Restore();
				tried |= 16u;
				allValue = savedAll;
				goto consumed0;
			}
			cursor.c.Rollback();
			if ((tried & 64u) != 0u)
			{
				cursor.c.Rollback();
				goto cursor_reset0;
			}
			cursor.c.Restore();
			// Same switch fallback as the first form: OFF if untried, otherwise skip the switch
			// and carry on to the ALL check.
			alternative_not1:;
			if ((tried & 32u) == 0u)
			{
				tried |= 32u;
				if (cursor.c.Value is not null
					&& cursor.c.Value.MλMatch(Tokens._OFF, this, default(global::Zenletia.Matchine.Runtime.Matcher.RObjectType)))
				{
					MλMatched(cursor.c.Value);
					goto switch_matched0;
				}
				MλFailed(cursor.c.Value);
			}
			if ((tried & 64u) == 0u)
			{
				tried |= 64u;
				cursor.c.Restore();
				switchValue0 = savedSwitch0;
				goto switch_done0;
			}
			cursor.c.Rollback();
			cursor_reset0:;
			cursor.c.Reset(rootIndex);
			goto parser_mismatch0;
			consumed0:;
			cursor.c.SyncParent();
			
			// Uses the overload that takes the ALL token instead of the integer and comma lists.
			return CreateSideTitles(point, set, keyword0, switchValue0, allValue);
			parser_mismatch0:;
			
			return default;
		}
		

		/// <summary>
		/// Follows SideTitlesStatement step for step, with TITLEDASHES as the keyword and
		/// CreateTitleDashes as the factory: first integer constants with optional commas after an
		/// optional ON or OFF, then, if that fails, an optional ALL after the same optional switch.
		/// </summary>
		private Dominio.TdsTitleDashes TitleDashesStatement
		(in Fragment<global::Zenletia.Parsers.Coco.Token> s, global::Zenletia.Parsers.Coco.Token point, global::Zenletia.Parsers.Coco.Token set)
		// Definition for TitleDashesStatement
		{
			CursorForFragment<global::Zenletia.Parsers.Coco.Token> cursor = default;
			uint tried = 0u;
			int rootIndex = 0;
	
			global::Zenletia.Parsers.Coco.Token keyword = null;
			global::Zenletia.Parsers.Coco.Token switchValue = null;
			global::System.Collections.Generic.IList<global::Zenletia.Parsers.Coco.Token> integers = null;
			global::System.Collections.Generic.IList<global::Zenletia.Parsers.Coco.Token> commas = null;
			int commaCount = 0;
			int integerCount = 0;
			global::Zenletia.Parsers.Coco.Token savedSwitch = switchValue;
	
			if (!s.MλAlloc(ref cursor)) goto parser_fail;
			rootIndex = cursor.c.RootIndex;
			// As in the first SIDETITLES form, the keyword is checked by kind with no match
			// report.
			if (!cursor.c.MoveNext() || cursor.c.Value.kind != Tokens._TITLEDASHES) goto cursor_reset;
			keyword = cursor.c.Value;
			cursor.c.Save();
			if (!cursor.c.MoveNext()) 
			{
				cursor.c.Restore();
				tried |= 8u;
				goto switch_done;
			}
			tried &= ~8u;
			savedSwitch = switchValue;
			tried &= ~4u;
			
			if (cursor.c.Value is not null
				&& cursor.c.Value.MλMatch(Tokens._ON, this, default(global::Zenletia.Matchine.Runtime.Matcher.RObjectType))) MλMatched(cursor.c.Value);
			else
			{
				MλFailed(cursor.c.Value);
				goto alternative_not0;
			}
			switch_matched:;
			switchValue = cursor.c.Value;
			switch_done:;
			tried &= ~2u;
			// Same list loop as SideTitlesStatement: at least one INTCON, with commas optional
			// between items and trimmed by SetLength when not matched.
			while (true)
			{
				cursor.c.Save();
				if (!cursor.c.MoveNext()) goto list_end;
				integerCount = integers == null ? 0 : integers.Count;
				if (cursor.c.Value is null
					|| !cursor.c.Value.MλMatch(Tokens._INTCON, this, default(global::Zenletia.Matchine.Runtime.Matcher.RObjectType)))
				{
					MλFailed(cursor.c.Value);
				}
				else
				{
					MλMatched(cursor.c.Value);
					MatcherOps.AddBinding<global::Zenletia.Parsers.Coco.Token, global::Zenletia.Parsers.Coco.Token>(ref integers, cursor.c.Value);
					cursor.c.Save();
					if (!cursor.c.MoveNext())
					{
						tried |= 1u;
					}
					else
					{
						tried &= ~1u;
						commaCount = commas == null ? 0 : commas.Count;
						if (cursor.c.Value is not null
							&& cursor.c.Value.MλMatch(Tokens._COMMA, this, default(global::Zenletia.Matchine.Runtime.Matcher.RObjectType))) MλMatched(cursor.c.Value);
						else
						{
							MλFailed(cursor.c.Value);
							goto comma_missing;
						}
						MatcherOps.AddBinding<global::Zenletia.Parsers.Coco.Token, global::Zenletia.Parsers.Coco.Token>(ref commas, cursor.c.Value);
					}
					item_done:;
					tried |= 2u;
					cursor.c.Commit();
					continue;
					comma_missing:;
					if ((tried & 1u) == 0u)
					{
						cursor.c.Restore();
						tried |= 1u;
						MatcherOps.SetLength<global::Zenletia.Parsers.Coco.Token>(commas, commaCount);
						goto item_done;
					}
					cursor.c.Rollback();
				}
				break;
			}
			cursor.c.Rollback();
			MatcherOps.SetLength<global::Zenletia.Parsers.Coco.Token>(integers, integerCount);
			if ((tried & 2u) != 0u) goto consumed;
			// With no integer taken, OFF and then no switch are tried before this form resets.
			parser_fail:;
			if ((tried & 8u) != 0u)
			{
				cursor.c.Rollback();
				goto cursor_reset;
			}
			cursor.c.Restore();
			alternative_not0:;
			if ((tried & 4u) == 0u)
			{
				tried |= 4u;
				if (cursor.c.Value is not null
					&& cursor.c.Value.MλMatch(Tokens._OFF, this, default(global::Zenletia.Matchine.Runtime.Matcher.RObjectType)))
				{
					MλMatched(cursor.c.Value);
					goto switch_matched;
				}
				MλFailed(cursor.c.Value);
			}
			if ((tried & 8u) == 0u)
			{
				tried |= 8u;
				cursor.c.Restore();
				switchValue = savedSwitch;
				goto switch_done;
			}
			cursor.c.Rollback();
			cursor_reset:;
			cursor.c.Reset(rootIndex);
			goto parser_mismatch;
			list_end:;
			cursor.c.Rollback();
			if ((tried & 2u) == 0u) goto parser_fail;
			consumed:;
			cursor.c.SyncParent();
			
			// First-form result with the integer and comma lists; TITLEDASHES 3, 4 yields integers
			// 3 and 4 and one comma.
			return CreateTitleDashes(point, set, keyword, switchValue, integers, commas);
			// Falls into the second form, which uses bits 16, 32 and 64 and succeeds whenever
			// TITLEDASHES matches.
			parser_mismatch:;
			
			global::Zenletia.Parsers.Coco.Token keyword0 = null;
			global::Zenletia.Parsers.Coco.Token switchValue0 = null;
			global::Zenletia.Parsers.Coco.Token allValue = null;
			global::Zenletia.Parsers.Coco.Token savedAll = allValue;
			global::Zenletia.Parsers.Coco.Token savedSwitch0 = switchValue0;
	
			if (!s.MλAlloc(ref cursor)) goto parser_fail0;
			rootIndex = cursor.c.RootIndex;
			if (!cursor.c.MoveNext()) goto cursor_reset0;
			if (cursor.c.Value is not null
				&& cursor.c.Value.MλMatch(Tokens._TITLEDASHES, this, default(global::Zenletia.Matchine.Runtime.Matcher.RObjectType))) MλMatched(cursor.c.Value);
			else
			{
				MλFailed(cursor.c.Value);
				goto cursor_reset0;
			}
			keyword0 = cursor.c.Value;
			cursor.c.Save();
			if (!cursor.c.MoveNext()) 
			{
				cursor.c.Restore();
				tried |= 64u;
				goto switch_done0;
			}
			tried &= ~64u;
			savedSwitch0 = switchValue0;
			tried &= ~32u;
			
			if (cursor.c.Value is not null
				&& cursor.c.Value.MλMatch(Tokens._ON, this, default(global::Zenletia.Matchine.Runtime.Matcher.RObjectType))) MλMatched(cursor.c.Value);
			else
			{
				MλFailed(cursor.c.Value);
				goto alternative_not1;
			}
			switch_matched0:;
			switchValue0 = cursor.c.Value;
			switch_done0:;
			cursor.c.Save();
			if (!cursor.c.MoveNext()) 
			{
				tried |= 16u;
				goto consumed0;
			}
			tried &= ~16u;
			savedAll = allValue;
			
			if (cursor.c.Value is not null
				&& cursor.c.Value.MλMatch(Tokens._ALL, this, default(global::Zenletia.Matchine.Runtime.Matcher.RObjectType))) MλMatched(cursor.c.Value);
			else
			{
				MλFailed(cursor.c.Value);
				goto parser_fail0;
			}
			allValue = cursor.c.Value;
			goto consumed0;
			// A token other than ALL is not consumed and allValue stays null.
			parser_fail0:;
			if ((tried & 16u) == 0u)
			{
				cursor.c.Restore();
				tried |= 16u;
				allValue = savedAll;
				goto consumed0;
			}
			cursor.c.Rollback();
			if ((tried & 64u) != 0u)
			{
				cursor.c.Rollback();
				goto cursor_reset0;
			}
			cursor.c.Restore();
			alternative_not1:;
			if ((tried & 32u) == 0u)
			{
				tried |= 32u;
				if (cursor.c.Value is not null
					&& cursor.c.Value.MλMatch(Tokens._OFF, this, default(global::Zenletia.Matchine.Runtime.Matcher.RObjectType)))
				{
					MλMatched(cursor.c.Value);
					goto switch_matched0;
				}
				MλFailed(cursor.c.Value);
			}
			if ((tried & 64u) == 0u)
			{
				tried |= 64u;
				cursor.c.Restore();
				switchValue0 = savedSwitch0;
				goto switch_done0;
			}
			cursor.c.Rollback();
			cursor_reset0:;
			cursor.c.Reset(rootIndex);
			goto parser_mismatch0;
			consumed0:;
			cursor.c.SyncParent();
			
			// Second-form result; TITLEDASHES OFF ALL yields switchValue0 OFF and allValue ALL.
			return CreateTitleDashes(point, set, keyword0, switchValue0, allValue);
			parser_mismatch0:;
			
			return default;
		}
		
	}
}
