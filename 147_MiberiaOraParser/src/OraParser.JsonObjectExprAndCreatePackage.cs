/*
 * Parses Oracle JSON object-entry lists, the `*` JSON object form, `JSON_ARRAYAGG(...)` calls and
 * `CREATE PACKAGE` statements by backtracking over token fragments. Each method calls `MλAlloc` to
 * open a cursor on its fragment, records the root index, and wraps every sub-rule call in a
 * `Save`, then either `Rollback` on failure or `Sync` and `Commit` on success. A successful method
 * calls `SyncParent` and builds its node through a `Create...` factory. A failed method resets the
 * cursor to its checkpoint and returns null or default, which callers test with
 * `FailOps.MλIsFail`. Alternatives are tried in the written order, and the first match wins.
 */
using System;
using System.Linq;
using System.Collections.Generic;
using Zenletia.Parsers.Coco;

using Zenletia.Common.Tools.Parser;
using Zenletia.Common.AST;

using Miberia.AnsiSql.AST;
using Miberia.AnsiSql.Parser;
using Miberia.Ora.Sql.Ast;

using Zenletia.Matchine.Runtime;
using Zenletia.Matchine.Runtime.Matcher;
using Zenletia.Matchine.Runtime.Collections;
using FailOps = Zenletia.Matchine.Runtime.FailTest.AnyTypeButStructMatch.MatcherOps;





namespace Miberia.Ora.Parser
{
    public partial class OraParser : SqlParser
    {
        /// <summary>
        /// Tries `WildCardEntry` first and `RegularEntryWithFormatClause` second, returning the
        /// first that succeeds. It returns default when neither matches.
        /// </summary>
        protected virtual ISqlJsonObjectEntry JsonObjectEntry(in Fragment<Token> s) {
			CursorForFragment<Token> c = default(CursorForFragment<Token>);
			int ckp_1 = 0;

			// OraWildCardEntry
			OraWildCardEntry p_3 = null;
			// The cursor is allocated again for each alternative, so both alternatives start from
			// the same fragment.
			if (s.MλAlloc(ref c)) { // Only a single choice
				// Remembers where the cursor started, so that `Reset` can bring it back here when
				// this alternative fails.
				ckp_1 = c.c.RootIndex;
				c.c.Save();
				//Rule
				Fragment<Token> Dummy_25 = c.c.CreateFragment();
				var g0_4 = this.WildCardEntry(in Dummy_25);
				if (FailOps.MλIsFail(g0_4)) {
					c.c.Rollback();
				} else {
					c.c.Sync();
					c.c.Commit();
					p_3 = g0_4;
					goto L_5;
				}
			}
			
			// Puts the cursor back at the checkpoint, so the second alternative does not see
			// tokens consumed by a failed first one.
			c.c.Reset(ckp_1);
			goto L_7;

			L_5: /*Production choice commit alt-1 : OraWildCardEntry,WildCardEntry*/
			c.c.SyncParent();
			return (ISqlJsonObjectEntry)p_3;

			L_7: /*Production choice other alt-1 : OraWildCardEntry,WildCardEntry*/

			// OraRegularEntryWithFormatClause
			OraRegularEntryWithFormatClause p_10 = null;
			if (s.MλAlloc(ref c)) { // Only a single choice
				ckp_1 = c.c.RootIndex;
				c.c.Save();
				//Rule
				Fragment<Token> Dummy_26 = c.c.CreateFragment();
				var g0_11 = this.RegularEntryWithFormatClause(in Dummy_26);
				if (FailOps.MλIsFail(g0_11)) {
					c.c.Rollback();
				} else {
					c.c.Sync();
					c.c.Commit();
					p_10 = g0_11;
					goto L_12;
				}
			}
			
			c.c.Reset(ckp_1);
			goto L_14;

			L_12: /*Production choice commit alt-2 : OraRegularEntryWithFormatClause,RegularEntryWithFormatClause*/
			c.c.SyncParent();
			return (ISqlJsonObjectEntry)p_10;

			L_14: /*Production choice other alt-2 : OraRegularEntryWithFormatClause,RegularEntryWithFormatClause*/

			return default(ISqlJsonObjectEntry); 
		}

		/// <summary>
		/// Parses one or more entries separated by commas. It returns null unless the first entry
		/// matches. After the first entry it loops over pairs of a comma and an entry. Each
		/// accepted pair adds one entry and one comma, so the comma list always holds one fewer
		/// item than the entry list.
		/// </summary>
		protected virtual OraJsonObjectEntrySequence JsonObjectEntrySequence(in Fragment<Token> s) {
			CursorForFragment<Token> c = default(CursorForFragment<Token>);
			int ckp_1 = 0;

			// At least one list.
			IList<Miberia.AnsiSql.AST.ISqlJsonObjectEntry> list_2 = null;
			ISqlJsonObjectEntry e_3 = null;
			IList<Zenletia.Parsers.Coco.Token> __commaList_4 = null;
			Zenletia.Parsers.Coco.Token lastComma_5 = null;
			// Snapshot of both list counts and of the last comma, retaken before every comma, so a
			// partly matched pair can be undone.
			var _backup_7 = new { items = 0, commas = 0, comma = lastComma_5 };

			if (s.MλAlloc(ref c)) { // Only a single choice
				ckp_1 = c.c.RootIndex;
				c.c.Save();
				//Rule
				Fragment<Token> Dummy_15 = c.c.CreateFragment();
				// The first entry is mandatory; without it the whole sequence fails.
				var g0_6 = this.JsonObjectEntry(in Dummy_15);
				if (FailOps.MλIsFail(g0_6)) {
					c.c.Rollback();
				} else {
					c.c.Sync();
					c.c.Commit();
					e_3= g0_6;

					MatcherOps.AddBinding(ref list_2, e_3);

					// Each pass matches a comma and then an entry. A pass whose comma or entry
					// fails is undone through the snapshot taken in that pass.
					while (true) {
						c.c.Save();

						if (!c.c.MoveNext())
							goto L_10;
					
						// At this point the lists hold only accepted pairs, because nothing has
						// been added for the current pass yet.
						_backup_7 = new { items = list_2 == null ? 0 : list_2.Count,
										commas = __commaList_4 == null ? 0 : __commaList_4.Count, 
										comma = lastComma_5};
				
						// A token that is not a comma ends the list normally. The entries matched
						// so far still make a successful result.
						if (!(c.c.Value != null &&
								c.c.Value.MλMatch(Miberia.AnsiSql.Parser.Tokens._COMMA, this, default(RObjectType)))) 
						{
							MλFailed(c.c.Value);
							break;
						}

						MλMatched(c.c.Value);

						lastComma_5 = c.c.Value;
						c.c.Save();
						
						Fragment<Token> Dummy_16 = c.c.CreateFragment();
						// Example: for `e1 , e2 , x`, where `x` is not an entry, the first pass
						// accepts `, e2` and leaves 2 entries and 1 comma. The second pass matches
						// the comma, fails on `x`, and breaks.
						var g1_8 = this.JsonObjectEntry(in Dummy_16);
						if (FailOps.MλIsFail(g1_8)) {
							c.c.Rollback();
							break;
						}

						c.c.Sync();
						c.c.Commit();
						e_3= g1_8;
						// The entry is added before its comma. A break between the two leaves an
						// extra entry, which the trim below removes.
						MatcherOps.AddBinding(ref list_2, e_3);

						if (FailOps.MλIsFail(lastComma_5))
							break;

						// Accept element
						MatcherOps.AddBinding(ref __commaList_4, lastComma_5);

						// Commits the save taken at the top of this pass, making the pair
						// permanent.
						c.c.Commit();
					}

					// After the loop, we succeeded to match something, however, we need to 
					// adjust the matching set length: this is, pop from the set all the elements
					// that we included from this last loop that fails to match.

					MatcherOps.SetLength(__commaList_4, _backup_7.commas);
					// In the example above, the snapshot is {2, 1}, so both lists are trimmed back
					// to 2 entries and 1 comma.
					MatcherOps.SetLength(list_2, _backup_7.items);
					lastComma_5 = _backup_7.comma;

				// Reached when the loop breaks, or directly when no token follows. The rollback
				// returns the cursor to just after the last accepted entry, so a trailing comma
				// stays unconsumed.
				L_10:
					c.c.Rollback();
					goto L_9;
				}
			}
			
			c.c.Reset(ckp_1);
			goto L_11;

			L_9: /*Production choice commit alt-1 : OraJsonObjectEntrySequence*/
			c.c.SyncParent();
			// The comma list is null when only one entry matched, because nothing is ever added to
			// it in that case.
			return CreateJsonObjectEntrySequence(list_2, __commaList_4);

			L_11: /*Production choice other alt-1 : OraJsonObjectEntrySequence*/

			return null;
		}

		/// <summary>
		/// Matches exactly one `*` token (`_TIMES`) and wraps it in a node. It fails when the
		/// fragment is empty or its first token is something else.
		/// </summary>
		protected virtual OraJsonObjectAsteriskExpr JsonObjectAsteriskExpr(in Fragment<Token> s) {
			CursorForFragment<Token> c = default(CursorForFragment<Token>);
			int ckp_1 = 0;

			//Terminals
			Zenletia.Parsers.Coco.Token t0_2 = null;

			if (s.MλAlloc(ref c)) { // Only a single choice
				ckp_1 = c.c.RootIndex;
				// Check boundaries: initialized fragments.
				
				if (c.c.MoveNext()) {
					if (!(c.c.Value != null &&
							c.c.Value.MλMatch(Miberia.AnsiSql.Parser.Tokens._TIMES, this, default(RObjectType)))) 
					{
						MλFailed(c.c.Value);
					}
					else 
					{
						MλMatched(c.c.Value);
						t0_2 = c.c.Value;
						goto L_3;
					}
				}
			
			}

			// Only a missing or non-matching first token reaches this reset; a match jumps to
			// `L_3`.
			c.c.Reset(ckp_1);
			goto L_4;

			L_3: /*Production choice commit alt-1 : OraJsonObjectAsteriskExpr*/
			c.c.SyncParent(); 
			return CreateJsonObjectAsteriskExpr(t0_2);

			L_4: /*Production choice other alt-1 : OraJsonObjectAsteriskExpr*/

			return default(OraJsonObjectAsteriskExpr);      
		}

		/// <summary>
		/// An entry sequence is tried first, and the `*` form only when no sequence can be parsed
		/// from the fragment.
		/// </summary>
		protected virtual IOraJsonObjectExpr JsonObjectExpr(in Fragment<Token> s) {
			CursorForFragment<Token> c = default(CursorForFragment<Token>);
			int ckp_1 = 0;

			// OraJsonObjectEntrySequence
			OraJsonObjectEntrySequence p_3 = null;
			if (s.MλAlloc(ref c)) { // Only a single choice
				ckp_1 = c.c.RootIndex;
				c.c.Save();
				//Rule
				Fragment<Token> Dummy_19 = c.c.CreateFragment();
				// On success the sequence is returned as is, without any extra wrapping.
				var g0_4 = this.JsonObjectEntrySequence(in Dummy_19);
				if (FailOps.MλIsFail(g0_4)) {
					c.c.Rollback();
				} else {
					c.c.Sync();
					c.c.Commit();
					p_3 = g0_4;
					goto L_5;
				}
			}
			
			c.c.Reset(ckp_1);
			goto L_7;

			L_5: /*Production choice commit alt-1 : OraJsonObjectEntrySequence,JsonObjectEntrySequence*/
			c.c.SyncParent();
			return p_3;

			L_7: /*Production choice other alt-1 : OraJsonObjectEntrySequence,JsonObjectEntrySequence*/

			// OraJsonObjectAsteriskExpr
			OraJsonObjectAsteriskExpr p_10 = null;
			// The second alternative re-allocates the cursor after the reset above, so it starts
			// from the beginning of the fragment.
			if (s.MλAlloc(ref c)) { // Only a single choice
				ckp_1 = c.c.RootIndex;
				c.c.Save();
				//Rule
				Fragment<Token> Dummy_20 = c.c.CreateFragment();
				var g0_11 = this.JsonObjectAsteriskExpr(in Dummy_20);
				if (FailOps.MλIsFail(g0_11)) {
					c.c.Rollback();
				} else {
					c.c.Sync();
					c.c.Commit();
					p_10 = g0_11;
					goto L_12;
				}
			}
			
			c.c.Reset(ckp_1);
			goto L_14;

			L_12: /*Production choice commit alt-2 : OraJsonObjectAsteriskExpr,JsonObjectAsteriskExpr*/
			c.c.SyncParent();
			return p_10;

			L_14: /*Production choice other alt-2 : OraJsonObjectAsteriskExpr,JsonObjectAsteriskExpr*/

			return default(IOraJsonObjectExpr); 
		}

		/// <summary>
		/// Parses `JSON_ARRAYAGG ( expr [FORMAT JSON] [order by] [on-null clause] [returning
		/// clause] [STRICT] )`. The keyword, the parentheses and the expression are required; the
		/// other five parts are optional. Parts that are skipped are passed to the factory as the
		/// values they held before being tried.
		/// </summary>
		protected virtual OraJsonArrayAggFunction JsonArrayAggFunction(in Fragment<Token> s) {
			CursorForFragment<Token> c = default(CursorForFragment<Token>);
			int ckp_1 = 0;
			// One bit per optional part: 16 for `FORMAT JSON`, 8 for order by, 4 for on-null, 2
			// for returning, and 1 for `STRICT`. A set bit means that part has already been given
			// up on the current path.
			uint Checks_2 = 0;
			//Terminals
			Zenletia.Parsers.Coco.Token t0_3 = null;
			Zenletia.Parsers.Coco.Token t1_4 = null;
			//NonTerminals
			Miberia.AnsiSql.AST.SqlExpr nt0_5 = default(Miberia.AnsiSql.AST.SqlExpr);
			Zenletia.Parsers.Coco.Token t2_6 = null;
			Zenletia.Parsers.Coco.Token t3_7 = null;
			Miberia.AnsiSql.AST.SqlOrderBy nt1_8 = default(Miberia.AnsiSql.AST.SqlOrderBy);
			Miberia.AnsiSql.AST.SqlOrderBy ft1_9 = default(Miberia.AnsiSql.AST.SqlOrderBy);
			Miberia.Ora.Sql.Ast.OraJsonOnNullClause nt2_10 = default(Miberia.Ora.Sql.Ast.OraJsonOnNullClause);
			Miberia.Ora.Sql.Ast.OraJsonOnNullClause ft2_11 = default(Miberia.Ora.Sql.Ast.OraJsonOnNullClause);
			Miberia.Ora.Sql.Ast.OraJsonValueReturningClause nt3_12 = default(Miberia.Ora.Sql.Ast.OraJsonValueReturningClause);
			Miberia.Ora.Sql.Ast.OraJsonValueReturningClause ft3_13 = default(Miberia.Ora.Sql.Ast.OraJsonValueReturningClause);
			//Terminals
			Zenletia.Parsers.Coco.Token ot4_14 = null;
			Zenletia.Parsers.Coco.Token t4_15 = null;
			Zenletia.Parsers.Coco.Token t5_16 = null;
			// Holds the `FORMAT`/`JSON` tokens as they were before the attempt, so that `L_21` can
			// restore them when the pair does not match.
			var ob25_19 = new { 
				json = t2_6, 	
				format = t3_7};	

			// Allocate the copy of production fragment.

			if (!s.MλAlloc(ref c)) // Only a single choice
				goto L_28;

			// Any failure before the first optional part reaches `L_18`, which resets the cursor
			// and fails the whole call.
			ckp_1 = c.c.RootIndex;

			// Production body
			if (!c.c.MoveNext())
				goto L_18;
			if (!(c.c.Value != null &&
					c.c.Value.MλMatch(Tokens._JSON_ARRAYAGG, this, default(RObjectType)))) 
			{
				MλFailed(c.c.Value);
				goto L_18;
			}
			MλMatched(c.c.Value);
			t0_3 = c.c.Value;

			if (!c.c.MoveNext())
				goto L_18;
			if (!(c.c.Value != null &&
					c.c.Value.MλMatch(Miberia.AnsiSql.Parser.Tokens._LPAR, this, default(RObjectType)))) 
			{
				MλFailed(c.c.Value);
				goto L_18;
			}
			MλMatched(c.c.Value);
			t1_4 = c.c.Value;

			c.c.Save();					

			Fragment<Token> Dummy_38 = c.c.CreateFragment();
			var g19_17 = Expression(ref Dummy_38);
			if (FailOps.MλIsFail(g19_17)) {
				c.c.Rollback();
				goto L_18;
			}

			c.c.Sync();
			c.c.Commit();
			nt0_5= g19_17;

			// Optional FORMAT JSON.
			c.c.Save();
			// With no token left after the expression, `FORMAT JSON` is marked as skipped at once.
			if (!c.c.MoveNext()) {
				Checks_2 |= 16u;
			} else {
				// Restablish the flag
				Checks_2 &= 0xffffffef;

				// This only refreshes the snapshot with the token values as they were before the
				// attempt; the real matching follows.
				ob25_19 = new { 
					json = t2_6, 	
					format = t3_7};	

				if (!(c.c.Value != null &&
						c.c.Value.MλMatch(Miberia.AnsiSql.Parser.Tokens._FORMAT, this, default(RObjectType)))) 
				{
					MλFailed(c.c.Value);
					goto L_21;
				}
				MλMatched(c.c.Value);
				t2_6 = c.c.Value;

				if (!c.c.MoveNext())
					goto L_21;
				if (!(c.c.Value != null &&
						c.c.Value.MλMatch(Miberia.AnsiSql.Parser.Tokens._JSON, this, default(RObjectType)))) 
				{
					MλFailed(c.c.Value);
					goto L_21;
				}
				MλMatched(c.c.Value);
				t3_7 = c.c.Value;
			}

		// Each optional part first clears its own bit, so it gets a new chance whenever an earlier
		// part has been dropped and control comes through here again.
		L_19:
			c.c.Save();
			Checks_2 &= 0xfffffff7;
			// Keeps the previous order-by value, so dropping the part at `L_22` brings the field
			// back to that value.
			ft1_9 = nt1_8;
			c.c.Save();					

			Fragment<Token> Dummy_39 = c.c.CreateFragment();
			var g20_20 = OrderBy(ref Dummy_39);
			if (FailOps.MλIsFail(g20_20)) {
				c.c.Rollback();
				goto L_22;
			}

			c.c.Sync();
			c.c.Commit();
			nt1_8= g20_20;

		// Reached either after order by matched, or from `L_22` after order by was dropped.
		L_23:
			c.c.Save();
			Checks_2 &= 0xfffffffb;
			ft2_11 = nt2_10;
			c.c.Save();					

			Fragment<Token> Dummy_40 = c.c.CreateFragment();
			var g21_21 = JsonOnNullClause(in Dummy_40);
			if (FailOps.MλIsFail(g21_21)) {
				c.c.Rollback();
				goto L_24;
			}

			c.c.Sync();
			c.c.Commit();
			nt2_10= g21_21;

		// Reached either after the on-null clause matched, or from `L_24` after it was dropped.
		L_25:
			c.c.Save();
			Checks_2 &= 0xfffffffd;
			ft3_13 = nt3_12;
			c.c.Save();					

			Fragment<Token> Dummy_41 = c.c.CreateFragment();
			var g22_22 = JsonValueReturningClause(in Dummy_41);
			if (FailOps.MλIsFail(g22_22)) {
				c.c.Rollback();
				goto L_26;
			}

			c.c.Sync();
			c.c.Commit();
			nt3_12= g22_22;

		// Reached either after the returning clause matched, or from `L_26` after it was dropped.
		L_27:
			// Optional STRICT.
			c.c.Save();
			// When no token is left, `STRICT` is marked as skipped, and the right-parenthesis
			// check below then fails and starts backtracking.
			if (!c.c.MoveNext()) {
				Checks_2 |= 1u;
			} else {
				// Restablish the flag
				Checks_2 &= 0xfffffffe;

				ot4_14 = t4_15;
				if (!(c.c.Value != null &&
						c.c.Value.MλMatch(Miberia.AnsiSql.Parser.Tokens._STRICT, this, default(RObjectType)))) 
				{
					MλFailed(c.c.Value);
					goto L_30;
				}
				MλMatched(c.c.Value);
				t4_15 = c.c.Value;
			}

		// Success requires a `)` here; any other result falls into the backtracking chain below.
		L_29:
			if (c.c.MoveNext()) {
				if (!(c.c.Value != null &&
						c.c.Value.MλMatch(Miberia.AnsiSql.Parser.Tokens._RPAR, this, default(RObjectType)))) 
				{
					MλFailed(c.c.Value);
				}
				else
				{
					MλMatched(c.c.Value);
					t5_16 = c.c.Value;
					goto L_17;
				}
			}

			// Backtracking: retry each optional part left out, last one first.
		L_30:
			if ((Checks_2 & (1u<<0)) == 0) {
				// Example: when `)` fails after `STRICT` matched, bit 0 is still clear, so
				// `STRICT` is dropped and `)` is tried again at the restored position.
				c.c.Restore();
				Checks_2 |= 1u<<0;
				// Brings the `STRICT` token back to its value from before the attempt.
				t4_15 = ot4_14;
				goto L_29;
			} 
			// `STRICT` has already been dropped, so control moves on to drop the returning clause.
			c.c.Rollback();	

		L_26:
			if ((Checks_2 & (1u<<1)) == 0) {
				// Dropping the returning clause jumps to `L_27`, where `STRICT` is tried again, so
				// every combination of later parts is explored before an earlier part is given up.
				Checks_2 |= 1u<<1;
				c.c.Restore();
				// Brings the returning clause back to its value from before the attempt.
				nt3_12 = ft3_13;
				goto L_27;
			}
			c.c.Rollback();

		L_24:
			if ((Checks_2 & (1u<<2)) == 0) {
				Checks_2 |= 1u<<2;
				c.c.Restore();
				nt2_10 = ft2_11;
				goto L_25;
			}
			c.c.Rollback();

		L_22:
			if ((Checks_2 & (1u<<3)) == 0) {
				Checks_2 |= 1u<<3;
				c.c.Restore();
				// Brings the order-by value back to what it was before the attempt.
				nt1_8 = ft1_9;
				goto L_23;
			}
			c.c.Rollback();

		L_21:
			if ((Checks_2 & (1u<<4)) == 0) {
				c.c.Restore();
				Checks_2 |= 1u<<4;
				// Puts back both tokens of the `FORMAT JSON` pair together, because the pair may
				// have failed after `FORMAT` had already been taken.
				t2_6 = ob25_19.json;
				t3_7 = ob25_19.format;
				goto L_19;
			} 
			c.c.Rollback();	

		// Every optional part has been tried both present and absent without finding a closing
		// `)`, so the whole call fails.
		L_18:
			c.c.Reset(ckp_1);
			goto L_28;

			L_17: /*Production choice commit alt-1 : OraJsonArrayAggFunction*/
			c.c.SyncParent();
			// Optional parts that were not matched arrive here as their values from before the
			// attempt.
			return CreateJsonArrayAggFunction(t0_3, t1_4, nt0_5, t2_6, t3_7, nt1_8, nt2_10, nt3_12, t4_15, t5_16);

			L_28: /*Production choice other alt-1 : OraJsonArrayAggFunction*/

			return default(OraJsonArrayAggFunction);      
		}

        /// <summary>
        /// Parses a `CREATE PACKAGE` statement. It starts from the `init` token given by the
        /// caller, then reads the package start, zero or more property clauses, `IS` or `AS`, zero
        /// or more declaration items, and the block end. If that fails, it tries the recovery paths
        /// shown under `L_37`.
        /// </summary>
        protected virtual OraCreatePackage CreatePackage(Zenletia.Parsers.Coco.Token init, in Fragment<Token> s) {
			// Both flags are set only by the `out` parameters of `CreatePackageStart`. They decide
			// the declaration and block-end parsing and which recovery paths run.
			var bIsCompleteOption_1 = false;
			var bIsIs_2 = false;
			CursorForFragment<Token> c = default(CursorForFragment<Token>);
			uint Checks_3 = 0;
			int ckp_4 = 0;
			//Terminals
			Zenletia.Parsers.Coco.Token t0_5 = null;
			//NonTerminals
			Miberia.Ora.Sql.Ast.IOraCreatePackageStart nt0_6 = default(Miberia.Ora.Sql.Ast.IOraCreatePackageStart);
			Miberia.Ora.Sql.Ast.IOraPropertyClause nt1_7 = default(Miberia.Ora.Sql.Ast.IOraPropertyClause);
			IList<Miberia.Ora.Sql.Ast.IOraPropertyClause> __IOraPropertyClauseList_8 = null;
			//Terminals
			Zenletia.Parsers.Coco.Token t1_9 = null;
			//NonTerminals
			Miberia.AnsiSql.AST.ISqlDeclarationItem nt2_10 = default(Miberia.AnsiSql.AST.ISqlDeclarationItem);
			IList<Miberia.AnsiSql.AST.ISqlDeclarationItem> __ISqlDeclarationItemList_11 = null;
			Miberia.Ora.Sql.Ast.OraCreatePackageBlockEnd nt3_12 = default(Miberia.Ora.Sql.Ast.OraCreatePackageBlockEnd);
			int _checks_13 = 0;
			int _checks_14 = 0;

			if (!s.MλAlloc(ref c)) // Only a single choice
				goto L_32;

			ckp_4 = c.c.RootIndex;
			c.c.Save();

			// The `init` token is handed to `CreatePackageStart` and also to both recovery
			// attempts.
			t0_5 = init;
			Fragment<Token> Dummy_31 = c.c.CreateFragment();
			// When this fails, the flags still hold whatever `CreatePackageStart` wrote, and the
			// recovery at `L_37` uses them.
			var g0_15 = CreatePackageStart(t0_5, in Dummy_31, out bIsCompleteOption_1, out bIsIs_2);
			if (FailOps.MλIsFail(g0_15)) {
				c.c.Rollback();
				goto L_36;
			}

			c.c.Sync();
			c.c.Commit();
			nt0_6 = g0_15;

			// Property clauses.
			_checks_14 = __IOraPropertyClauseList_8 == null ? 0 : __IOraPropertyClauseList_8.Count;
			// Property clauses are optional. The loop stops at the first failure, and the list
			// stays null if none matched.
			while (true) {
				c.c.Save();
				Fragment<Token> Dummy_32 = c.c.CreateFragment();
				nt1_7 = PackagePropertyClause(in Dummy_32);
				if (FailOps.MλIsFail(nt1_7)) {
					c.c.Rollback();
					break;
				}

				c.c.Sync();
				c.c.Commit();
				Zenletia.Matchine.Runtime.MatcherOps.AddBinding(ref __IOraPropertyClauseList_8, nt1_7);
				_checks_14 = __IOraPropertyClauseList_8 == null ? 0 : __IOraPropertyClauseList_8.Count;
			}
			// Trims the list to the count recorded after the last accepted clause. Clauses are
			// only added after success, so this count is the final length.
			MatcherOps.SetLength(__IOraPropertyClauseList_8, _checks_14);

			if (!c.c.MoveNext())
				goto L_36;

			c.c.Save();
			// Clears the `AS` bit, so `L_33` can test `AS` once for this token.
			Checks_3 &= 0xfffffffe;
			// Check boundaries: IS, otherwise AS.
			if (!(c.c.Value != null &&
					c.c.Value.MλMatch(Miberia.AnsiSql.Parser.Tokens._IS, this, default(RObjectType)))) 
			{
				MλFailed(c.c.Value);
				goto L_33;
			}
			MλMatched(c.c.Value);

		// From here on, `IS` and `AS` are handled the same way; the token that matched is stored
		// for the factory.
		L_34: /* IS or AS matched */
			t1_9 = c.c.Value;

			// Declaration items.
			_checks_13 = __ISqlDeclarationItemList_11 == null ? 0 : __ISqlDeclarationItemList_11.Count;
			// Declaration items are optional, and the loop stops at the first one that fails.
			while (true) {
				c.c.Save();
				Fragment<Token> Dummy_33 = c.c.CreateFragment();
				// The `bIsIs_2` flag from the package start is passed to each item and to the
				// block end.
				nt2_10 = DeclarationPackageItem(in Dummy_33, bIsIs_2);
				if (FailOps.MλIsFail(nt2_10)) {
					c.c.Rollback();
					break;
				}

				c.c.Sync();
				c.c.Commit();
				MatcherOps.AddBinding(ref __ISqlDeclarationItemList_11, nt2_10);
				_checks_13 = __ISqlDeclarationItemList_11 == null ? 0 : __ISqlDeclarationItemList_11.Count;
			}
			// Trims the list to the count recorded after the last accepted item.
			MatcherOps.SetLength(__ISqlDeclarationItemList_11, _checks_13);

			c.c.Save();
			Fragment<Token> Dummy_34 = c.c.CreateFragment();
			// The block end is required. When it fails, control falls through to `L_32` and then
			// into the `IS`/`AS` retry.
			var g1_16 = PackageBlockEnd(in Dummy_34, bIsIs_2);
			if (FailOps.MλIsFail(g1_16)) {
				c.c.Rollback();
			} else {
				c.c.Sync();
				c.c.Commit();
				nt3_12 = g1_16;
				goto L_35;
			}

		L_32:
			c.c.Restore();

		// The bit lets `AS` be tried only once. A second arrival here rolls back and fails to
		// `L_36`.
		L_33: /* Try AS instead of IS */
			if ((Checks_3 & (1u<<0)) == 0) {
				Checks_3 |= 1u<<0;
				if (c.c.Value != null &&
						c.c.Value.MλMatch(Miberia.AnsiSql.Parser.Tokens._AS, this, default(RObjectType))) 
				{
					MλMatched(c.c.Value);
					goto L_34;
				}
				MλFailed(c.c.Value);
			}
			c.c.Rollback();

		L_36:
			c.c.Reset(ckp_4);
			goto L_37;

		L_35: /*Production choice commit alt-1 : OraCreatePackage*/
			c.c.SyncParent();
			// Either list argument is null when none of its items matched.
			return CreateOraCreatePackage(nt0_6, __IOraPropertyClauseList_8, t1_9, __ISqlDeclarationItemList_11, nt3_12);

		// Runs after every failed parse. Body recovery needs both flags; package recovery needs
		// only the complete-option flag. If neither flag applies, or both attempts fail, the
		// method returns default.
		L_37: /*Recovery*/
			if (bIsIs_2 && bIsCompleteOption_1) {
				Miberia.Ora.Sql.Ast.OraCreatePackageBody r_42 = default(Miberia.Ora.Sql.Ast.OraCreatePackageBody);

				// Tried first, so when both flags are set, a successful recovery returns an
				// `OraCreatePackageBody` instead of a package.
				if (!FailOps.MλIsFail(r_42 = base.TryRecover<Miberia.Ora.Sql.Ast.OraCreatePackageBody>(init, s, CreatePackageBodyRecovery, OraCreatePackageBody.Factory))) {
					return r_42;
				}
			}

			if (bIsCompleteOption_1) {
				Miberia.Ora.Sql.Ast.OraCreatePackage r_43 = default(Miberia.Ora.Sql.Ast.OraCreatePackage);

				if (!FailOps.MλIsFail(r_43 = base.TryRecover<Miberia.Ora.Sql.Ast.OraCreatePackage>(init, s, CreatePackageRecovery, OraCreatePackage.Factory))) {
					return r_43;
				}
			}

			return default(OraCreatePackage);      
		}
	}
}
