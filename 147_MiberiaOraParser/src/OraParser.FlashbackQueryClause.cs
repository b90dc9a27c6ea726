/*
 * Two backtracking recognisers over a token fragment. AsCorrelationName first probes a series of
 * keyword sequences: FETCH FIRST/NEXT, OFFSET … ROW/ROWS, a second-token MODIFY, INNER JOIN, OUTER
 * APPLY, FULL OUTER, PIVOT XML/(, CROSS JOIN/APPLY/NATURAL, LOG ERRORS, MODEL plus one of its
 * sub-keywords, and LIMIT with an integer. A hit ends the call with null, and only when every
 * probe misses does it parse an optional AS followed by a Name. FlashbackQueryClause matches AS
 * OF, then SCN or TIMESTAMP, then an Expression. Both methods allocate a cursor from the fragment,
 * remember its root index, reset to it after each failed alternative, and record tried choices as
 * bits of a local failed mask so a retry skips them.
 */
using System.Diagnostics;
using Zenletia.Parsers.Coco;
using Trace = System.Diagnostics.Debug;
using Zenletia.Common.Tools.Parser;
using Zenletia.Matchine.Runtime;
using Zenletia.Matchine.Runtime.FailTest.AnyTypeButStructMatch;
using Zenletia.Matchine.Runtime.FailTest;
using Miberia.AnsiSql.Parser;
using Miberia.AnsiSql.AST;
using Fragment = Zenletia.Matchine.Runtime.Collections.Fragment<Zenletia.Parsers.Coco.Token>;
using Zenletia.Matchine.Runtime.Collections;
using Zenletia.Matchine.Runtime.Matcher;
using Miberia.Ora.Sql.Ast;

namespace Miberia.Ora.Parser
{
    public partial class OraParser: SqlParser
    {
		/// <summary>
		/// Tries the reserved continuations in a fixed order. Each probe allocates a cursor from s,
		/// and its failure label resets to s31byte and jumps to the next numbered label (_1 through
		/// _11), ending with the real AS/Name parse.
		/// </summary>
		protected override SqlAsCorrelationName AsCorrelationName(in Fragment s)
		{
			CursorForFragment<Token> c = default(CursorForFragment<Token>);
			// One bit per choice alternative already tried: 1 NEXT, 2 ROWS, 4 LPAR after PIVOT, 8
			// APPLY and 16 NATURAL after CROSS, 32 to 512 the MODEL keywords, and 1024 the
			// optional AS.
			uint failed = 0;
			// Root index captured after each allocation. Every failure label resets the cursor to
			// it, so the next probe starts from the same token.
			var s31byte = 0;
			//Nodo 29
			if (!s.MλAlloc(ref c))
				goto AsCorrelationName_19978;
			s31byte = c.c.RootIndex;
			//Nodo 31 FETCH
			if(!c.c.MoveNext())
			{
				goto AsCorrelationName_56877;
			}
			if (c.c.Value?.MλMatch<RObjectType>(   Tokens._FETCH, this, default(RObjectType)) == true)
				MλMatched(c.c.Value);
			else
			{
				MλFailed(c.c.Value);
				goto AsCorrelationName_56877;
			}
			//Nodo 33 Next | First
			if(!c.c.MoveNext())
			{
				goto AsCorrelationName_56877;
			}
			c.c.Save();
			// 4294967294 is ~1, which clears the NEXT bit so that alternative is open for this
			// token; FIRST is tried first and needs no bit.
			failed &= 4294967294;
			//Nodo 34 FIRST
			if (c.c.Value?.MλMatch<RObjectType>(   Tokens._FIRST, this, default(RObjectType)) == true)
			{
				MλMatched(c.c.Value);
				goto AsCorrelationName_631;
			}
			MλFailed(c.c.Value);
		AsCorrelationName_35:;
			//Nodo 35 NEXT
			if((failed & 1) == 0)
			{
				failed |= 1;
				if (c.c.Value?.MλMatch<RObjectType>(   Tokens._NEXT, this, default(RObjectType)) == true)
				{
					MλMatched(c.c.Value);
					goto AsCorrelationName_631;
				}
				MλFailed(c.c.Value);
			}
			c.c.Rollback();
		// Every FETCH failure lands here and falls through to the OFFSET probe.
		AsCorrelationName_56877:; // error: backtrack to try different option
			c.c.Reset(s31byte);
			goto AsCorrelationName_1;
		AsCorrelationName_19978:;
			c.c.Restore();
			goto AsCorrelationName_35;
		AsCorrelationName_631:;
			// A matched FETCH FIRST or FETCH NEXT rejects the correlation name: the parent cursor
			// is synced and null is returned.
			c.c.SyncParent(); return null;
		AsCorrelationName_1:;
			var s37 = default(Token);
			//Nodo 37
			if (!s.MλAlloc(ref c))
				goto AsCorrelationName_45;
			s31byte = c.c.RootIndex;
			//Nodo 39 OFFSET
			if(!c.c.MoveNext())
			{
				goto AsCorrelationName_4925;
			}
			if (c.c.Value?.MλMatch<RObjectType>(   Tokens._OFFSET, this, default(RObjectType)) == true)
				MλMatched(c.c.Value);
			else
			{
				MλFailed(c.c.Value);
				goto AsCorrelationName_4925;
			}
			//Nodo 43
			if(!Zenletia.Matchine.Runtime.MatcherOps.GetRelativeItem<Token>(ref c.c, 2, ref s37))
			{
				goto AsCorrelationName_4925;
			}
			// ~2: clears the ROWS bit before ROW is tested.
			failed &= 4294967293;
			//Nodo 44 ROW
			if (s37?.MλMatch<RObjectType>(   Tokens._ROW, this, default(RObjectType)) == true)
			{
				MλMatched(s37);
				goto AsCorrelationName_4909;
			}
			MλFailed(s37);
		AsCorrelationName_45:;
			//Nodo 45 ROWS
			if((failed & 2) == 0)
			{
				failed |= 2;
				if (s37?.MλMatch<RObjectType>(   Tokens._ROWS, this, default(RObjectType)) == true)
				{
					MλMatched(s37);
					goto AsCorrelationName_4909;
				}
				MλFailed(s37);
			}
		AsCorrelationName_4925:; // error: backtrack to try different option
			c.c.Reset(s31byte);
			goto AsCorrelationName_2;
		AsCorrelationName_4909:;
			// OFFSET … ROW or OFFSET … ROWS rejects the name with null.
			c.c.SyncParent(); return null;
		AsCorrelationName_2:;
			//Nodo 47
			if (!s.MλAlloc(ref c))
				goto AsCorrelationName_17722;
			s31byte = c.c.RootIndex;
			//Nodo 49 MODIFY
			if(!c.c.MoveNext())
			{
				goto AsCorrelationName_17722;
			}
			// Two MoveNext calls, so the first token goes unchecked and MODIFY must be the second,
			// as in x MODIFY.
			if (!c.c.MoveNext())
			{
				goto AsCorrelationName_17722;
			}
			if (c.c.Value?.MλMatch<RObjectType>(   Tokens._MODIFY, this, default(RObjectType)) == true)
				MλMatched(c.c.Value);
			else
			{
				MλFailed(c.c.Value);
				goto AsCorrelationName_17722;
			}
		goto AsCorrelationName_446;
		AsCorrelationName_17722:; // error: backtrack to try different option
			c.c.Reset(s31byte);
			goto AsCorrelationName_3;
		AsCorrelationName_446:;
			c.c.SyncParent(); return null;
		AsCorrelationName_3:;
			var s53 = default(Token);
			//Nodo 53
			if (!s.MλAlloc(ref c))
				goto AsCorrelationName_7292;
			s31byte = c.c.RootIndex;
			//Nodo 55 INNER
			if(!c.c.MoveNext())
			{
				goto AsCorrelationName_7292;
			}
			if (c.c.Value?.MλMatch<RObjectType>(   Tokens._INNER, this, default(RObjectType)) == true)
				MλMatched(c.c.Value);
			else
			{
				MλFailed(c.c.Value);
				goto AsCorrelationName_7292;
			}
			//Nodo 58
			if(Zenletia.Matchine.Runtime.MatcherOps.GetRelativeItem<Token>(ref c.c, 1, ref s53))
			{
			}
			else
				goto AsCorrelationName_7292;
			//Nodo 63 JOIN
			if (s53?.MλMatch<RObjectType>(   Tokens._JOIN, this, default(RObjectType)) == true)
				MλMatched(s53);
			else
			{
				MλFailed(s53);
				goto AsCorrelationName_7292;
			}
		goto AsCorrelationName_6238;
		AsCorrelationName_7292:; // error: backtrack to try different option
			c.c.Reset(s31byte);
			goto AsCorrelationName_4;
		AsCorrelationName_6238:;
			c.c.SyncParent(); return null;
		AsCorrelationName_4:;
			var s67 = default(Token);
			//Nodo 67
			if (!s.MλAlloc(ref c))
				goto AsCorrelationName_44965;
			s31byte = c.c.RootIndex;
			//Nodo 69 OUTER
			if(!c.c.MoveNext())
			{
				goto AsCorrelationName_44965;
			}
			if (c.c.Value?.MλMatch<RObjectType>(   Tokens._OUTER, this, default(RObjectType)) == true)
				MλMatched(c.c.Value);
			else
			{
				MλFailed(c.c.Value);
				goto AsCorrelationName_44965;
			}
			//Nodo 72
			if(Zenletia.Matchine.Runtime.MatcherOps.GetRelativeItem<Token>(ref c.c, 1, ref s67))
			{
			}
			else
				goto AsCorrelationName_44965;
			//Nodo 75 APPLY
			if (s67?.MλMatch<RObjectType>(   Tokens._APPLY, this, default(RObjectType)) == true)
				MλMatched(s67);
			else
			{
				MλFailed(s67);
				goto AsCorrelationName_44965;
			}
		goto AsCorrelationName_62114;
		AsCorrelationName_44965:; // error: backtrack to try different option
			c.c.Reset(s31byte);
			goto AsCorrelationName_5;
		AsCorrelationName_62114:;
			c.c.SyncParent(); return null;
		AsCorrelationName_5:;
			var s81 = default(Token);
			//Nodo 81
			if (!s.MλAlloc(ref c))
				goto AsCorrelationName_19202;
			s31byte = c.c.RootIndex;
			//Nodo 83 FULL
			if(!c.c.MoveNext())
			{
				goto AsCorrelationName_19202;
			}
			if (c.c.Value?.MλMatch<RObjectType>(   Tokens._FULL, this, default(RObjectType)) == true)
				MλMatched(c.c.Value);
			else
			{
				MλFailed(c.c.Value);
				goto AsCorrelationName_19202;
			}
			//Nodo 86
			if(Zenletia.Matchine.Runtime.MatcherOps.GetRelativeItem<Token>(ref c.c, 1, ref s81))
			{
			}
			else
				goto AsCorrelationName_19202;
			//Nodo 89 OUTER
			if (s81?.MλMatch<RObjectType>(   Tokens._OUTER, this, default(RObjectType)) == true)
				MλMatched(s81);
			else
			{
				MλFailed(s81);
				goto AsCorrelationName_19202;
			}
		goto AsCorrelationName_12309;
		AsCorrelationName_19202:; // error: backtrack to try different option
			c.c.Reset(s31byte);
			goto AsCorrelationName_6;
		AsCorrelationName_12309:;
			c.c.SyncParent(); return null;
		AsCorrelationName_6:;
			var s92 = default(Token);
			//Nodo 92
			if (!s.MλAlloc(ref c))
				goto AsCorrelationName_100;
			s31byte = c.c.RootIndex;
			//Nodo 94 PIVOT
			if(!c.c.MoveNext())
			{
				goto AsCorrelationName_8364;
			}
			if (c.c.Value?.MλMatch<RObjectType>(   Tokens._PIVOT, this, default(RObjectType)) == true)
				MλMatched(c.c.Value);
			else
			{
				MλFailed(c.c.Value);
				goto AsCorrelationName_8364;
			}
			//Nodo 98
			if(!Zenletia.Matchine.Runtime.MatcherOps.GetRelativeItem<Token>(ref c.c, 1, ref s92))
			{
				goto AsCorrelationName_8364;
			}
			// ~4: clears the LPAR bit, so after PIVOT both XML and an opening parenthesis are
			// tested.
			failed &= 4294967291;
			//Nodo 99 XML
			if (s92?.MλMatch<RObjectType>(   Tokens._XML, this, default(RObjectType)) == true)
			{
				MλMatched(s92);
				goto AsCorrelationName_8338;
			}
			MλFailed(s92);
		AsCorrelationName_100:;
			//Nodo 100 LPAR
			if((failed & 4) == 0)
			{
				failed |= 4;
				if (s92?.MλMatch<RObjectType>(   Tokens._LPAR, this, default(RObjectType)) == true)
				{
					MλMatched(s92);
					goto AsCorrelationName_8338;
				}
				MλFailed(s92);
			}
		AsCorrelationName_8364:; // error: backtrack to try different option
			c.c.Reset(s31byte);
			goto AsCorrelationName_7;
		AsCorrelationName_8338:;
			c.c.SyncParent(); return null;
		AsCorrelationName_7:;
			//Nodo 110
			if (!s.MλAlloc(ref c))
				goto AsCorrelationName_26354;
			s31byte = c.c.RootIndex;
			//Nodo 112 CROSS
			if(!c.c.MoveNext())
			{
				goto AsCorrelationName_52966;
			}
			if (c.c.Value?.MλMatch<RObjectType>(   Tokens._CROSS, this, default(RObjectType)) == true)
				MλMatched(c.c.Value);
			else
			{
				MλFailed(c.c.Value);
				goto AsCorrelationName_52966;
			}
			//Nodo 116 Join | Apply | Natural
			if(!c.c.MoveNext())
			{
				goto AsCorrelationName_52966;
			}
			c.c.Save();
			// ~16 and ~8 clear the NATURAL and APPLY bits; JOIN is tried first and needs no bit.
			failed &= 4294967279;
			failed &= 4294967287;
			//Nodo 117 JOIN
			if (c.c.Value?.MλMatch<RObjectType>(   Tokens._JOIN, this, default(RObjectType)) == true)
			{
				MλMatched(c.c.Value);
				goto AsCorrelationName_66323;
			}
			MλFailed(c.c.Value);
		AsCorrelationName_119:;
			//Nodo 119 APPLY
			if((failed & 8) == 0)
			{
				failed |= 8;
				if (c.c.Value?.MλMatch<RObjectType>(   Tokens._APPLY, this, default(RObjectType)) == true)
				{
					MλMatched(c.c.Value);
					goto AsCorrelationName_66323;
				}
				MλFailed(c.c.Value);
			}
			//Nodo 121 NATURAL
			if((failed & 16) == 0)
			{
				failed |= 16;
				if (c.c.Value?.MλMatch<RObjectType>(   Tokens._NATURAL, this, default(RObjectType)) == true)
				{
					MλMatched(c.c.Value);
					goto AsCorrelationName_66323;
				}
				MλFailed(c.c.Value);
			}
			c.c.Rollback();
		AsCorrelationName_52966:; // error: backtrack to try different option
			c.c.Reset(s31byte);
			goto AsCorrelationName_8;
		AsCorrelationName_26354:;
			c.c.Restore();
			goto AsCorrelationName_119;
		AsCorrelationName_66323:;
			c.c.SyncParent(); return null;
		AsCorrelationName_8:;
			//Nodo 127
			if (!s.MλAlloc(ref c))
				goto AsCorrelationName_32002;
			s31byte = c.c.RootIndex;
			//Nodo 129 LOG
			if(!c.c.MoveNext())
			{
				goto AsCorrelationName_32002;
			}
			if (c.c.Value?.MλMatch<RObjectType>(   Tokens._LOG, this, default(RObjectType)) == true)
				MλMatched(c.c.Value);
			else
			{
				MλFailed(c.c.Value);
				goto AsCorrelationName_32002;
			}
			//Nodo 134 ERRORS
			if(c.c.MoveNext())
			{
				if (c.c.Value?.MλMatch<RObjectType>(   Tokens._ERRORS, this, default(RObjectType)) == true)
					MλMatched(c.c.Value);
				else
				{
					MλFailed(c.c.Value);
					goto AsCorrelationName_32002;
				}
			}
			else
				goto AsCorrelationName_32002;
		goto AsCorrelationName_63244;
		AsCorrelationName_32002:; // error: backtrack to try different option
			c.c.Reset(s31byte);
			goto AsCorrelationName_9;
		AsCorrelationName_63244:;
			c.c.SyncParent(); return null;
		AsCorrelationName_9:;
			//Nodo 136
			if (!s.MλAlloc(ref c))
				goto AsCorrelationName_51578;
			s31byte = c.c.RootIndex;
			//Nodo 138 MODEL
			if(!c.c.MoveNext())
			{
				goto AsCorrelationName_32755;
			}
			if (c.c.Value?.MλMatch<RObjectType>(   Tokens._MODEL, this, default(RObjectType)) == true)
				MλMatched(c.c.Value);
			else
			{
				MλFailed(c.c.Value);
				goto AsCorrelationName_32755;
			}
			//Nodo 140 Dimension | Partition | Return | Measures | Rules | LPAR
			if(!c.c.MoveNext())
			{
				goto AsCorrelationName_32755;
			}
			c.c.Save();
			// These masks are ~512, ~256, ~128, ~64 and ~32, reopening LPAR, RULES, MEASURES,
			// RETURN and PARTITION; DIMENSION is tried first without a bit.
			failed &= 4294966783;
			failed &= 4294967039;
			failed &= 4294967167;
			failed &= 4294967231;
			failed &= 4294967263;
			//Nodo 141 DIMENSION
			if (c.c.Value?.MλMatch<RObjectType>(   Tokens._DIMENSION, this, default(RObjectType)) == true)
			{
				MλMatched(c.c.Value);
				goto AsCorrelationName_36834;
			}
			MλFailed(c.c.Value);
		AsCorrelationName_143:;
			//Nodo 143 PARTITION
			if((failed & 32) == 0)
			{
				failed |= 32;
				if (c.c.Value?.MλMatch<RObjectType>(   Tokens._PARTITION, this, default(RObjectType)) == true)
				{
					MλMatched(c.c.Value);
					goto AsCorrelationName_36834;
				}
				MλFailed(c.c.Value);
			}
			//Nodo 145 RETURN
			if((failed & 64) == 0)
			{
				failed |= 64;
				if (c.c.Value?.MλMatch<RObjectType>(   Tokens._RETURN, this, default(RObjectType)) == true)
				{
					MλMatched(c.c.Value);
					goto AsCorrelationName_36834;
				}
				MλFailed(c.c.Value);
			}
			//Nodo 147 MEASURES
			if((failed & 128) == 0)
			{
				failed |= 128;
				if (c.c.Value?.MλMatch<RObjectType>(   Tokens._MEASURES, this, default(RObjectType)) == true)
				{
					MλMatched(c.c.Value);
					goto AsCorrelationName_36834;
				}
				MλFailed(c.c.Value);
			}
			//Nodo 149 RULES
			if((failed & 256) == 0)
			{
				failed |= 256;
				if (c.c.Value?.MλMatch<RObjectType>(   Tokens._RULES, this, default(RObjectType)) == true)
				{
					MλMatched(c.c.Value);
					goto AsCorrelationName_36834;
				}
				MλFailed(c.c.Value);
			}
			//Nodo 151 LPAR
			if((failed & 512) == 0)
			{
				failed |= 512;
				if (c.c.Value?.MλMatch<RObjectType>(   Tokens._LPAR, this, default(RObjectType)) == true)
				{
					MλMatched(c.c.Value);
					goto AsCorrelationName_36834;
				}
				MλFailed(c.c.Value);
			}
			c.c.Rollback();
		AsCorrelationName_32755:; // error: backtrack to try different option
			c.c.Reset(s31byte);
			goto AsCorrelationName_10;
		AsCorrelationName_51578:;
			c.c.Restore();
			goto AsCorrelationName_143;
		AsCorrelationName_36834:;
			c.c.SyncParent(); return null;
		AsCorrelationName_10:;
			//Nodo 157
			if (!s.MλAlloc(ref c))
				goto AsCorrelationName_53000;
			s31byte = c.c.RootIndex;
			//Nodo 159 LIMIT
			if(!c.c.MoveNext())
			{
				goto AsCorrelationName_53000;
			}
			if (c.c.Value?.MλMatch<RObjectType>(   Tokens._LIMIT, this, default(RObjectType)) == true)
				MλMatched(c.c.Value);
			else
			{
				MλFailed(c.c.Value);
				goto AsCorrelationName_53000;
			}
			//Nodo 161 INTCON
			if(c.c.MoveNext())
			{
				if (c.c.Value?.MλMatch<RObjectType>(   Tokens._INTCON, this, default(RObjectType)) == true)
					MλMatched(c.c.Value);
				else
				{
					MλFailed(c.c.Value);
					goto AsCorrelationName_53000;
				}
			}
			else
				goto AsCorrelationName_53000;
		goto AsCorrelationName_59712;
		AsCorrelationName_53000:; // error: backtrack to try different option
			c.c.Reset(s31byte);
			goto AsCorrelationName_11;
		AsCorrelationName_59712:;
			c.c.SyncParent(); return null;
		AsCorrelationName_11:;
			var s164 = default(Token);
			var s170 = default(SqlName);
			var s171 = default(SqlName);
			// s164 receives the AS token if one matches, and s33it holds its pre-AS value (null),
			// which is restored for the retry without AS.
			var s33it = s164;
			//Nodo 165
			if (!s.MλAlloc(ref c))
				goto AsCorrelationName_58406;
			s31byte = c.c.RootIndex;
			c.c.Save();
			// With no token left, bit 1024 is set at once, so Name is tried a single time and no
			// AS-less retry follows.
			if(!c.c.MoveNext())
			{
				//Nodo 168
				failed |= 1024;
			}
			else
			{
				//Nodo 167 AS
				failed &= 4294966271;
				//Nodo 168
				s33it = s164;
				// A token other than AS jumps to the retry label, which restores the saved
				// position and tries Name on that same token.
				if (c.c.Value?.MλMatch<RObjectType>(   Tokens._AS, this, default(RObjectType)) != true)
				{
					MλFailed(c.c.Value);
					goto AsCorrelationName_58406;
				}
				MλMatched(c.c.Value);
				s164 = c.c.Value;
			}
		AsCorrelationName_58408:;
			c.c.Save();
			//Nodo 171 Name
			var Name_Fragment_58412 = c.c.CreateFragment();
			// Name parses from a fragment starting at the current position, and NamesValidation is
			// passed through to it.
			s170 = Name(in Name_Fragment_58412, NamesValidation);
			if (s170.MλIsFail())
			{
				c.c.Rollback();
			}
			else
			{
				// On success the cursor is synced with what Name consumed and the checkpoint is
				// committed before the result is built.
				c.c.Sync();
				c.c.Commit();
				s171 = s170;
				goto AsCorrelationName_39596;
			}
			//Nodo 168
		AsCorrelationName_58406:;
			// Retry once without AS. For input t the AS test fails, the bit is still clear, so the
			// cursor is restored, s164 returns to null and Name parses t. A Name that fails after
			// AS also lands here, and Name is retried from the position saved before AS.
			if((failed & 1024) == 0)
			{
				c.c.Restore();
				failed |= 1024;
				s164 = s33it;
				goto AsCorrelationName_58408;
			}
			// Both attempts failed: drop the checkpoint, reset to the root index and return null.
			c.c.Rollback();
			c.c.Reset(s31byte);
			return null;
		AsCorrelationName_39596:;
			// s164 is null when the name came without AS, so the result keeps whether AS was
			// written.
			c.c.SyncParent(); return CreateAsCorrelationName(s164, s171);
		}


		//ε FlashbackQueryClause = AS OF (SCN | TIMESTAMP) Expression
		protected virtual OraFlashbackQueryClause FlashbackQueryClause(in Fragment s)
		{
			CursorForFragment<Token> c = default(CursorForFragment<Token>);
			// Only bit 1 is used; it is set once TIMESTAMP has been tried.
			uint failed = 0;
			var s179byte = 0;
			Token s180 = null;
			Token s182 = null;
			Token s184 = null;
			SqlExpr s185 = null;
			SqlExpr successfulResult = null;
			//Nodo 177
			if (!s.MλAlloc(ref c))
				goto FlashbackQueryClause_55175;
			s179byte = c.c.RootIndex;
			//Nodo 179 AS
			if(!c.c.MoveNext())
			{
				goto FlashbackQueryClause_6040;
			}
			if (c.c.Value?.MλMatch<RObjectType>(   Tokens._AS, this, default(RObjectType)) == true)
				MλMatched(c.c.Value);
			else
			{
				MλFailed(c.c.Value);
				goto FlashbackQueryClause_6040;
			}
			// The matched AS and OF tokens are kept for the result node.
			s180 = c.c.Value;
			//Nodo 181 OF
			if(!c.c.MoveNext())
			{
				goto FlashbackQueryClause_6040;
			}
			if (c.c.Value?.MλMatch<RObjectType>(   Tokens._OF, this, default(RObjectType)) == true)
				MλMatched(c.c.Value);
			else
			{
				MλFailed(c.c.Value);
				goto FlashbackQueryClause_6040;
			}
			s182 = c.c.Value;
			//Nodo 183 Scn | Timestamp
			if(!c.c.MoveNext())
			{
				goto FlashbackQueryClause_6040;
			}
			c.c.Save();
			// ~1: clears the TIMESTAMP bit before SCN is tried.
			failed &= 4294967294;
			//Nodo 184 SCN
			if (c.c.Value?.MλMatch<RObjectType>(   Tokens._SCN, this, default(RObjectType)) == true)
				MλMatched(c.c.Value);
			else
			{
				MλFailed(c.c.Value);
				// Not SCN: jump straight to the TIMESTAMP test on the same token.
				goto FlashbackQueryClause_185;
			}
		// Reached after SCN or TIMESTAMP matched; s184 keeps whichever keyword it was.
		FlashbackQueryClause_33181:;
			s184 = c.c.Value;
			//Nodo 176 Expression
			c.c.Save();
			var Expression_Fragment_51708 = c.c.CreateFragment();
			// Expression gets its own fragment from the token after the keyword. For AS OF
			// TIMESTAMP SYSDATE - 1, s184 is TIMESTAMP and s185 is the parse of SYSDATE - 1.
			s185 = Expression(Expression_Fragment_51708);
			if (s185.MλIsFail())
			{
				// A failed Expression discards its checkpoint and falls through to the TIMESTAMP
				// test.
				c.c.Rollback();
			}
			else
			{
				c.c.Sync();
				c.c.Commit();
				successfulResult = s185;
				goto FlashbackQueryClause_44478;
			}
		FlashbackQueryClause_55175:; // error: backtrack to try different option
			c.c.Restore();
		FlashbackQueryClause_185:;
			//Nodo 185 TIMESTAMP
			if((failed & 1) == 0)
			{
				failed |= 1;
				if (c.c.Value?.MλMatch<RObjectType>(   Tokens._TIMESTAMP, this, default(RObjectType)) == true)
				{
					MλMatched(c.c.Value);
					goto FlashbackQueryClause_33181;
				}
				MλFailed(c.c.Value);
			}
			c.c.Rollback();
		FlashbackQueryClause_6040:; // error: backtrack to try different option
			// Reset to the root index and return null, leaving the cursor where it started for the
			// caller.
			c.c.Reset(s179byte);
			return null;
		FlashbackQueryClause_44478:;
			// Builds the node from the AS, OF and keyword tokens and the parsed expression.
			c.c.SyncParent(); return CreateOraAsOfFlashback(s180, s182, s184, successfulResult);
		}
    }
}
