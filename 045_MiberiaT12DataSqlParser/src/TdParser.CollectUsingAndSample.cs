/*
 * Recursive-descent rules that turn token fragments into syntax-tree nodes for a USING option
 * list, a FROM option, the sampling options and a trailing FOR CURRENT. Each rule allocates a
 * cursor over its fragment, matches tokens one by one, and on success passes its position up with
 * SyncParent and builds a node through a Create* factory. On failure it resets to its root index
 * and returns null. Optional parts take a Save checkpoint and use a bit in optionalFlags, so a
 * failed optional sub-rule falls back to Restore and the node is built with that part left at its
 * default. CollectUsing runs CollectUsingOptions as an AND-separated sequence, and
 * CollectUsingOptions tries its alternatives in a fixed order and takes the first one that
 * matches.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.Immutable;

using Zenletia.Parsers;
using Miberia.AnsiSql.Parser;
using token = Zenletia.Parsers.Coco.Token;

using Zenletia.Matchine.Runtime;
using Zenletia.Matchine.Runtime.Collections;
using RObjectType = Zenletia.Matchine.Runtime.Matcher.RObjectType;
using Zenletia.Common.Tools.Parser;
using T = Miberia.AnsiSql.Parser.Tokens;



namespace Miberia.T12Data.Sql.Parser {
	public
	partial class TdParser : SqlParser {

		/// <summary>
		/// Matches USING, then a sequence of CollectUsingOptions separated by AND tokens. The
		/// parsed options collect in cuo and the AND tokens in seps, and both go with the USING
		/// token to CreateCollectUsing. If USING is missing or the sequence fails, it rewinds and
		/// returns null.
		/// </summary>
		private Miberia.T12Data.Sql.Ast.TdCollectUsing CollectUsing(in Fragment<token> s) {
			CursorForFragment<token> sCursor = default(CursorForFragment<token>);
			int fc = 0;
			token co = default(token);
			IList<Miberia.T12Data.Sql.Ast.TdCollectUsingOptions> cuo = default(IList<Miberia.T12Data.Sql.Ast.TdCollectUsingOptions>);
			IList<token> seps = default(IList<token>);

			if (s.MλAlloc(ref sCursor)) {
				// fc holds the root index so every failure path can rewind with Reset(fc) and
				// leave the caller's position as it was.
				fc = sCursor.c.RootIndex;
				if (sCursor.c.MoveNext()) {
					bool matched = sCursor.c.Value is not null && sCursor.c.Value.MλMatch<RObjectType>(T._USING, this, default);
					if (!matched) MλFailed(sCursor.c.Value);
					else {
						MλMatched(sCursor.c.Value);
						co = sCursor.c.Value;
						// Checkpoint after USING, so a failed option sequence rolls back to this
						// point.
						sCursor.c.Save();
						Fragment<token> fragment = sCursor.c.CreateFragment();
						if (!FailTest.Nullable.MatcherOps.MλIsFail(
							Seq<
								Miberia.T12Data.Sql.Ast.TdCollectUsingOptions,
								Miberia.T12Data.Sql.Parser.TdParser
							>(
								this,
								ref fragment,
								new BaseParser.SequenceElementParser<Miberia.T12Data.Sql.Ast.TdCollectUsingOptions, Miberia.T12Data.Sql.Parser.TdParser>(
									(p, s2) => CollectUsingOptions(in s2)),
								T._AND,
								ref cuo,
								ref seps,
								false,
								0,
								int.MaxValue)))
						{
							// On success the checkpoint's progress is synced and committed, then
							// SyncParent hands the end position up to the caller.
							sCursor.c.Sync();
							sCursor.c.Commit();
							sCursor.c.SyncParent();
							return CreateCollectUsing(co, cuo, seps);
						}
						sCursor.c.Rollback();
					}
				}
			}
			sCursor.c.Reset(fc);
			return null;
		}

		/// <summary>
		/// Matches FROM_, then TdTemporaryOptional, which must not fail, then an optional
		/// CollectColumn. The result is built from the FROM_ token, the temporary part and the
		/// column part, which may be a default value.
		/// </summary>
		private Miberia.T12Data.Sql.Ast.TdCollectFromOption CollectFrom(in Fragment<token> s) {
			CursorForFragment<token> sCursor = default(CursorForFragment<token>);
			uint optionalFlags = default(uint);
			int fc = 0;
			token co = default(token);
			Miberia.T12Data.Sql.Ast.TdTemporary trv = default(Miberia.T12Data.Sql.Ast.TdTemporary);
			Miberia.T12Data.Sql.Ast.TdTemporary trv2 = default(Miberia.T12Data.Sql.Ast.TdTemporary);
			Miberia.T12Data.Sql.Ast.TdCollectColumn trv4 = default(Miberia.T12Data.Sql.Ast.TdCollectColumn);
			Miberia.T12Data.Sql.Ast.TdCollectColumn trv5 = default(Miberia.T12Data.Sql.Ast.TdCollectColumn);
			Miberia.T12Data.Sql.Ast.TdCollectColumn trv3 = trv5;

			if (s.MλAlloc(ref sCursor)) {
				fc = sCursor.c.RootIndex;
				if (!sCursor.c.MoveNext()) {
					sCursor.c.Reset(fc);
					return null;
				}
				bool matched = sCursor.c.Value is not null && sCursor.c.Value.MλMatch<RObjectType>(T._FROM_, this, default);
				if (!matched) {
					MλFailed(sCursor.c.Value);
					sCursor.c.Reset(fc);
					return null;
				}
				MλMatched(sCursor.c.Value);
				co = sCursor.c.Value;
				sCursor.c.Save();
				Fragment<token> fragment = sCursor.c.CreateFragment();
				// A failed TdTemporaryOptional abandons the whole rule and returns null, even
				// though FROM_ already matched.
				trv = TdTemporaryOptional(in fragment);
				if (FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail(trv)) {
					sCursor.c.Rollback();
					sCursor.c.Reset(fc);
					return null;
				}
				sCursor.c.Sync();
				sCursor.c.Commit();
				trv2 = trv;
				// Checkpoint before the optional column. Clearing bit 0 marks the column fallback
				// as not yet used, and trv3 keeps the default column value for that fallback.
				sCursor.c.Save();
				optionalFlags = optionalFlags & 0xFFFFFFFE;
				trv3 = trv5;
				sCursor.c.Save();
				fragment = sCursor.c.CreateFragment();
				trv4 = CollectColumn(in fragment);
				if (FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail(trv4)) {
					// A failed CollectColumn only rolls back its own checkpoint and then drops
					// through to the fallback below.
					sCursor.c.Rollback();
				} else {
					sCursor.c.Sync();
					sCursor.c.Commit();
					trv5 = trv4;
					sCursor.c.SyncParent();
					return CreateCollectFromOption(co, trv2, trv5);
				}
			}
			// Column fallback: bit 0 is still clear, so it is set and the cursor restored to the
			// checkpoint after TdTemporaryOptional. trv5 then gets the default from trv3. For
			// example, FROM_ followed by tokens that CollectColumn rejects yields
			// CreateCollectFromOption(FROM_ token, temporary part, default).
			if ((optionalFlags & 1) == 0) {
				optionalFlags = optionalFlags | 1;
				sCursor.c.Restore();
				trv5 = trv3;
				sCursor.c.SyncParent();
				return CreateCollectFromOption(co, trv2, trv5);
			}
			sCursor.c.Rollback();
			sCursor.c.Reset(fc);
			return null;
		}

		/// <summary>
		/// Tries ten alternatives in a fixed order, each on a freshly allocated cursor over s, and
		/// returns the first that does not fail. Order matters where one rule is a prefix of
		/// another. CollectUsingSamplePercent (SAMPLE INTCON PERCENT) must come before
		/// CollectUsingSample, because CollectUsingSample also succeeds on a lone SAMPLE: its
		/// optional ForCurrent fails on INTCON, so it would return a plain sample node and leave
		/// INTCON PERCENT unread.
		/// </summary>
		private Miberia.T12Data.Sql.Ast.TdCollectUsingOptions CollectUsingOptions(in Fragment<token> s) {
			CursorForFragment<token> sCursor = default(CursorForFragment<token>);
			int fc = 0;
			Miberia.T12Data.Sql.Ast.TdCollectUsingSampleOption tdCollectUsingSampleOp = default, tdCollectUsingSampleOp2 = default;
			{ // try CollectUsingSamplePercent
				if (s.MλAlloc(ref sCursor)) {
					fc = sCursor.c.RootIndex;
					sCursor.c.Save();
					var map = sCursor.c.CreateFragment();
					tdCollectUsingSampleOp = CollectUsingSamplePercent(in map);
					if (FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail(tdCollectUsingSampleOp)) {
						sCursor.c.Rollback();
					} else {
						sCursor.c.Sync();
						sCursor.c.Commit();
						tdCollectUsingSampleOp2 = tdCollectUsingSampleOp;
						sCursor.c.SyncParent();
						return tdCollectUsingSampleOp2;
					}
				}
				// Rewinds so the next alternative starts at the same token this one did.
				sCursor.c.Reset(fc);
			}

			Miberia.T12Data.Sql.Ast.TdCollectUsingSampleOption tdCollectUsingSampleOp3 = default, tdCollectUsingSampleOp4 = default;
			{ // try CollectUsingSample
				if (s.MλAlloc(ref sCursor)) {
					fc = sCursor.c.RootIndex;
					sCursor.c.Save();
					var map2 = sCursor.c.CreateFragment();
					tdCollectUsingSampleOp3 = CollectUsingSample(in map2);
					if (FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail(tdCollectUsingSampleOp3)) {
						sCursor.c.Rollback();
					} else {
						sCursor.c.Sync();
						sCursor.c.Commit();
						tdCollectUsingSampleOp4 = tdCollectUsingSampleOp3;
						sCursor.c.SyncParent();
						return tdCollectUsingSampleOp4;
					}
				}
				sCursor.c.Reset(fc);
			}

			Miberia.T12Data.Sql.Ast.TdCollectUsingSampleOption tdCollectUsingSampleOp5 = default, tdCollectUsingSampleOp6 = default;
			{ // try CollectUsingNoSample
				if (s.MλAlloc(ref sCursor)) {
					fc = sCursor.c.RootIndex;
					sCursor.c.Save();
					var map3 = sCursor.c.CreateFragment();
					tdCollectUsingSampleOp5 = CollectUsingNoSample(in map3);
					if (FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail(tdCollectUsingSampleOp5)) {
						sCursor.c.Rollback();
					} else {
						sCursor.c.Sync();
						sCursor.c.Commit();
						tdCollectUsingSampleOp6 = tdCollectUsingSampleOp5;
						sCursor.c.SyncParent();
						return tdCollectUsingSampleOp6;
					}
				}
				sCursor.c.Reset(fc);
			}

			// From here on the alternatives return threshold, max-intervals and max-value-length
			// nodes. All of them are returned as this method's TdCollectUsingOptions result type.
			Miberia.T12Data.Sql.Ast.TdCollectUsingThresholdOption ccuto = default, ccuto2 = default;
			{ // try CollectUsingSystemThreshold
				if (s.MλAlloc(ref sCursor)) {
					fc = sCursor.c.RootIndex;
					sCursor.c.Save();
					var map4 = sCursor.c.CreateFragment();
					ccuto = CollectUsingSystemThreshold(in map4);
					if (FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail(ccuto)) {
						sCursor.c.Rollback();
					} else {
						sCursor.c.Sync();
						sCursor.c.Commit();
						ccuto2 = ccuto;
						sCursor.c.SyncParent();
						return ccuto2;
					}
				}
				sCursor.c.Reset(fc);
			}

			Miberia.T12Data.Sql.Ast.TdCollectUsingThresholdOption ccuto3 = default, ccuto4 = default;
			{ // try CollectUsingNoThreshold
				if (s.MλAlloc(ref sCursor)) {
					fc = sCursor.c.RootIndex;
					sCursor.c.Save();
					var map5 = sCursor.c.CreateFragment();
					ccuto3 = CollectUsingNoThreshold(in map5);
					if (FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail(ccuto3)) {
						sCursor.c.Rollback();
					} else {
						sCursor.c.Sync();
						sCursor.c.Commit();
						ccuto4 = ccuto3;
						sCursor.c.SyncParent();
						return ccuto4;
					}
				}
				sCursor.c.Reset(fc);
			}

			Miberia.T12Data.Sql.Ast.TdCollectUsingThresholdOption ccuto5 = default, ccuto6 = default;
			{ // try CollectUsingThresholdNumber
				if (s.MλAlloc(ref sCursor)) {
					fc = sCursor.c.RootIndex;
					sCursor.c.Save();
					var map6 = sCursor.c.CreateFragment();
					ccuto5 = CollectUsingThresholdNumber(in map6);
					if (FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail(ccuto5)) {
						sCursor.c.Rollback();
					} else {
						sCursor.c.Sync();
						sCursor.c.Commit();
						ccuto6 = ccuto5;
						sCursor.c.SyncParent();
						return ccuto6;
					}
				}
				sCursor.c.Reset(fc);
			}

			Miberia.T12Data.Sql.Ast.TdCollectUsingMaxIntervalsOption tdCUMIO = default, tdCUMIO2 = default;
			{ // try CollectUsingSystemMaxIntervals
				if (s.MλAlloc(ref sCursor)) {
					fc = sCursor.c.RootIndex;
					sCursor.c.Save();
					var map7 = sCursor.c.CreateFragment();
					tdCUMIO = CollectUsingSystemMaxIntervals(in map7);
					if (FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail(tdCUMIO)) {
						sCursor.c.Rollback();
					} else {
						sCursor.c.Sync();
						sCursor.c.Commit();
						tdCUMIO2 = tdCUMIO;
						sCursor.c.SyncParent();
						return tdCUMIO2;
					}
				}
				sCursor.c.Reset(fc);
			}

			Miberia.T12Data.Sql.Ast.TdCollectUsingMaxIntervalsOption tdCUMIO3 = default, tdCUMIO4 = default;
			{ // try CollectUsingMaxIntervalsNumber
				if (s.MλAlloc(ref sCursor)) {
					fc = sCursor.c.RootIndex;
					sCursor.c.Save();
					var map8 = sCursor.c.CreateFragment();
					tdCUMIO3 = CollectUsingMaxIntervalsNumber(in map8);
					if (FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail(tdCUMIO3)) {
						sCursor.c.Rollback();
					} else {
						sCursor.c.Sync();
						sCursor.c.Commit();
						tdCUMIO4 = tdCUMIO3;
						sCursor.c.SyncParent();
						return tdCUMIO4;
					}
				}
				sCursor.c.Reset(fc);
			}

			Miberia.T12Data.Sql.Ast.TdCollectUsingMaxValueLengthOption tdMV = default, tdMV2 = default;
			{ // try CollectUsingSystemMaxValueLength
				if (s.MλAlloc(ref sCursor)) {
					fc = sCursor.c.RootIndex;
					sCursor.c.Save();
					var map9 = sCursor.c.CreateFragment();
					tdMV = CollectUsingSystemMaxValueLength(in map9);
					if (FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail(tdMV)) {
						sCursor.c.Rollback();
					} else {
						sCursor.c.Sync();
						sCursor.c.Commit();
						tdMV2 = tdMV;
						sCursor.c.SyncParent();
						return tdMV2;
					}
				}
				sCursor.c.Reset(fc);
			}

			Miberia.T12Data.Sql.Ast.TdCollectUsingMaxValueLengthOption tdMv3 = default, tdMetaValue4 = default;
			// Last alternative. If it fails as well, the cursor is reset and null tells the
			// sequence in CollectUsing that no option starts here.
			if (s.MλAlloc(ref sCursor)) {
				fc = sCursor.c.RootIndex;
				sCursor.c.Save();
				var map10 = sCursor.c.CreateFragment();
				tdMv3 = CollectUsingMaxValueLengthNumber(in map10);
				if (FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail(tdMv3)) {
					sCursor.c.Rollback();
				} else {
					sCursor.c.Sync();
					sCursor.c.Commit();
					tdMetaValue4 = tdMv3;
					sCursor.c.SyncParent();
					return tdMetaValue4;
				}
			}
			sCursor.c.Reset(fc);
			return null;
		}

		/// <summary>
		/// Requires FOR immediately followed by CURRENT. Anything else, including running out of
		/// tokens after FOR, resets to fc and returns null. No checkpoint is needed because
		/// Reset(fc) undoes the single tokens consumed.
		/// </summary>
		private Miberia.T12Data.Sql.Ast.TdForCurrent ForCurrent(in Fragment<token> s) {
			CursorForFragment<token> sCursor = default(CursorForFragment<token>);
			int fc = 0;
			token t_for = default(token), tokenTemp2 = default(token);

			if (s.MλAlloc(ref sCursor)) {
				fc = sCursor.c.RootIndex;
				if (sCursor.c.MoveNext()) {
					bool matched = sCursor.c.Value is not null && sCursor.c.Value.MλMatch<RObjectType>(T._FOR, this, default);
					if (!matched) MλFailed(sCursor.c.Value);
					else {
						MλMatched(sCursor.c.Value);
						t_for = sCursor.c.Value;
						if (sCursor.c.MoveNext()) {
							matched = sCursor.c.Value is not null && sCursor.c.Value.MλMatch<RObjectType>(T._CURRENT, this, default);
							if (!matched) MλFailed(sCursor.c.Value);
							else {
								MλMatched(sCursor.c.Value);
								tokenTemp2 = sCursor.c.Value;
								sCursor.c.SyncParent();
								return CreateForCurrent(t_for, tokenTemp2);
							}
						}
					}
				}
			}
			sCursor.c.Reset(fc);
			return null;
		}

		/// <summary>
		/// Parses an optional SYSTEM, then SAMPLE, then an optional ForCurrent, and passes the
		/// SYSTEM token (or a default), the SAMPLE token and the ForCurrent node to
		/// CreateCollectUsingSample. Bit 1 of optionalFlags records that SYSTEM has been given up,
		/// and bit 0 records that the ForCurrent fallback has been used.
		/// </summary>
		private Miberia.T12Data.Sql.Ast.TdCollectUsingSampleOption CollectUsingSample(in Fragment<token> s) {
			CursorForFragment<token> sCursor = default(CursorForFragment<token>);
			uint optionalFlags = default(uint);
			int fc = 0;
			token co = default(token), tokenTemp = default(token);
			Miberia.T12Data.Sql.Ast.TdForCurrent trv = default(Miberia.T12Data.Sql.Ast.TdForCurrent);
			Miberia.T12Data.Sql.Ast.TdForCurrent trv2 = default(Miberia.T12Data.Sql.Ast.TdForCurrent);
			Miberia.T12Data.Sql.Ast.TdForCurrent trv3 = trv2;
			// trv4 keeps the default token so tokenTemp can be cleared if the SYSTEM attempt is
			// abandoned.
			token trv4 = tokenTemp;

			if (s.MλAlloc(ref sCursor)) {
				fc = sCursor.c.RootIndex;
				// Checkpoint before SYSTEM; the retry without SYSTEM restores to this point.
				sCursor.c.Save();
				bool systemDone = true;
				if (!sCursor.c.MoveNext()) {
					// With no tokens at all, SYSTEM is marked as already dropped, so the loop
					// below fails at once instead of retrying.
					optionalFlags |= 2;
				}
				else {
					optionalFlags &= 0xFFFFFFFD;
					trv4 = tokenTemp;
					bool matched = sCursor.c.Value is not null && sCursor.c.Value.MλMatch<RObjectType>(T._SYSTEM, this, default);
					if (!matched) {
						MλFailed(sCursor.c.Value);
						// systemDone false sends the loop straight to the retry without SYSTEM,
						// without reading another token.
						systemDone = false;
					}
					else {
						MλMatched(sCursor.c.Value);
						tokenTemp = sCursor.c.Value;
					}
				}
				bool forCurrentFailed = false;
				// Runs at most twice: first with SYSTEM as matched above, and then, if SAMPLE was
				// not found, once more from the checkpoint without SYSTEM. For SAMPLE FOR CURRENT,
				// the first pass sees SAMPLE as a failed SYSTEM, the retry reads SAMPLE, and
				// ForCurrent succeeds. For SYSTEM followed by a non-SAMPLE token, both passes miss
				// SAMPLE and the method returns null.
				while (!forCurrentFailed) {
					if (systemDone && sCursor.c.MoveNext()) {
						bool matched = sCursor.c.Value is not null && sCursor.c.Value.MλMatch<RObjectType>(Tokens._SAMPLE, this, default);
						if (!matched) MλFailed(sCursor.c.Value);
						else {
							MλMatched(sCursor.c.Value);
							co = sCursor.c.Value;
							sCursor.c.Save();
							optionalFlags &= 0xFFFFFFFE;
							trv3 = trv2;
							sCursor.c.Save();
							Fragment<token> fragment = sCursor.c.CreateFragment();
							trv = ForCurrent(in fragment);
							// A failed ForCurrent is not an error: forCurrentFailed ends the loop,
							// and the fallback after it builds the node without ForCurrent.
							if (FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail(trv)) {
								sCursor.c.Rollback();
								forCurrentFailed = true;
								continue;
							}
							sCursor.c.Sync();
							sCursor.c.Commit();
							trv2 = trv;
							sCursor.c.SyncParent();
							return CreateCollectUsingSample(tokenTemp, co, trv2);
						}
					}
					// Bit 1 set means SYSTEM was already dropped or the input was empty, so no
					// retry is left.
					if ((optionalFlags & 2) != 0) {
						sCursor.c.Rollback();
						sCursor.c.Reset(fc);
						return null;
					}
					// Retry: goes back to the checkpoint before SYSTEM and clears the SYSTEM token
					// to the default kept in trv4.
					sCursor.c.Restore();
					optionalFlags = optionalFlags | 2;
					tokenTemp = trv4;
					systemDone = true;
				}
			}
			// Reached after a failed ForCurrent. It restores to the checkpoint saved after SAMPLE
			// and builds the node with the default ForCurrent kept in trv3.
			if ((optionalFlags & 1) == 0) {
				optionalFlags = optionalFlags | 1;
				sCursor.c.Restore();
				trv2 = trv3;
				sCursor.c.SyncParent();
				return CreateCollectUsingSample(tokenTemp, co, trv2);
			}
			sCursor.c.Rollback();
			sCursor.c.Reset(fc);
			return null;
		}

		/// <summary>
		/// Matches NO, then SAMPLE, then an optional ForCurrent. The NO token (co) and the SAMPLE
		/// token (no) go to CreateCollectUsingNoSample in that order. A missing or wrong NO or
		/// SAMPLE resets to fc and returns null.
		/// </summary>
		private Miberia.T12Data.Sql.Ast.TdCollectUsingSampleOption CollectUsingNoSample(in Fragment<token> s) {
			CursorForFragment<token> sCursor = default(CursorForFragment<token>);
			uint optionalFlags = default(uint);
			int fc = 0;
			token co = default(token), no = default(token);
			Miberia.T12Data.Sql.Ast.TdForCurrent trv = default(Miberia.T12Data.Sql.Ast.TdForCurrent);
			Miberia.T12Data.Sql.Ast.TdForCurrent trv2 = default(Miberia.T12Data.Sql.Ast.TdForCurrent);
			Miberia.T12Data.Sql.Ast.TdForCurrent trv3 = trv2;

			if (s.MλAlloc(ref sCursor)) {
				fc = sCursor.c.RootIndex;
				if (!sCursor.c.MoveNext()) {
					sCursor.c.Reset(fc);
					return null;
				}
				bool matched = sCursor.c.Value is not null && sCursor.c.Value.MλMatch<RObjectType>(T._NO, this, default);
				if (!matched) {
					MλFailed(sCursor.c.Value);
					sCursor.c.Reset(fc);
					return null;
				}
				MλMatched(sCursor.c.Value);
				co = sCursor.c.Value;
				if (!sCursor.c.MoveNext()) {
					sCursor.c.Reset(fc);
					return null;
				}
				matched = sCursor.c.Value is not null && sCursor.c.Value.MλMatch<RObjectType>(Tokens._SAMPLE, this, default);
				if (!matched) {
					MλFailed(sCursor.c.Value);
					sCursor.c.Reset(fc);
					return null;
				}
				MλMatched(sCursor.c.Value);
				no = sCursor.c.Value;
				// Checkpoint before the optional ForCurrent. Bit 0 clear means the fallback below
				// is still available.
				sCursor.c.Save();
				optionalFlags &= 0xFFFFFFFE;
				trv3 = trv2;
				sCursor.c.Save();
				Fragment<token> fragment = sCursor.c.CreateFragment();
				trv = ForCurrent(in fragment);
				if (FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail(trv)) {
					sCursor.c.Rollback();
				} else {
					sCursor.c.Sync();
					sCursor.c.Commit();
					trv2 = trv;
					sCursor.c.SyncParent();
					return CreateCollectUsingNoSample(co, no, trv2);
				}
			}
			// ForCurrent fallback: restores to the checkpoint after SAMPLE and builds the node
			// with the default ForCurrent from trv3.
			if ((optionalFlags & 1) == 0) {
				optionalFlags = optionalFlags | 1;
				sCursor.c.Restore();
				trv2 = trv3;
				sCursor.c.SyncParent();
				return CreateCollectUsingNoSample(co, no, trv2);
			}
			sCursor.c.Rollback();
			sCursor.c.Reset(fc);
			return null;
		}

		/// <summary>
		/// Matches SAMPLE, INTCON and PERCENT in sequence, then an optional ForCurrent. SAMPLE
		/// INTCON PERCENT FOR CURRENT fills all four parts, while SAMPLE INTCON PERCENT on its own
		/// gets a default ForCurrent. If any of the first three tokens is missing, the method
		/// returns null after Reset(fc).
		/// </summary>
		private Miberia.T12Data.Sql.Ast.TdCollectUsingSampleOption CollectUsingSamplePercent(in Fragment<token> s) {
			CursorForFragment<token> sCursor = default(CursorForFragment<token>);
			uint optionalFlags = default(uint);
			int fc = 0;
			token so = default(token), intcon = default(token), p = default(token);
			Miberia.T12Data.Sql.Ast.TdForCurrent trv = default(Miberia.T12Data.Sql.Ast.TdForCurrent);
			Miberia.T12Data.Sql.Ast.TdForCurrent trv2 = default(Miberia.T12Data.Sql.Ast.TdForCurrent);
			Miberia.T12Data.Sql.Ast.TdForCurrent trv3 = trv2;

			if (s.MλAlloc(ref sCursor)) {
				fc = sCursor.c.RootIndex;
				if (!sCursor.c.MoveNext()) {
					sCursor.c.Reset(fc);
					return null;
				}
				bool matched = sCursor.c.Value is not null && sCursor.c.Value.MλMatch<RObjectType>(Tokens._SAMPLE, this, default);
				if (!matched) {
					MλFailed(sCursor.c.Value);
					sCursor.c.Reset(fc);
					return null;
				}
				MλMatched(sCursor.c.Value);
				so = sCursor.c.Value;
				if (!sCursor.c.MoveNext()) {
					sCursor.c.Reset(fc);
					return null;
				}
				matched = sCursor.c.Value is not null && sCursor.c.Value.MλMatch<RObjectType>(T._INTCON, this, default);
				if (!matched) {
					MλFailed(sCursor.c.Value);
					sCursor.c.Reset(fc);
					return null;
				}
				MλMatched(sCursor.c.Value);
				intcon = sCursor.c.Value;
				if (!sCursor.c.MoveNext()) {
					sCursor.c.Reset(fc);
					return null;
				}
				matched = sCursor.c.Value is not null && sCursor.c.Value.MλMatch<RObjectType>(T._PERCENT, this, default);
				if (!matched) {
					MλFailed(sCursor.c.Value);
					sCursor.c.Reset(fc);
					return null;
				}
				MλMatched(sCursor.c.Value);
				p = sCursor.c.Value;
				// Checkpoint after PERCENT, so a failed ForCurrent can fall back to this point.
				sCursor.c.Save();
				optionalFlags &= 0xFFFFFFFE;
				trv3 = trv2;
				sCursor.c.Save();
				Fragment<token> fragment = sCursor.c.CreateFragment();
				trv = ForCurrent(in fragment);
				if (FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail(trv)) {
					sCursor.c.Rollback();
				} else {
					sCursor.c.Sync();
					sCursor.c.Commit();
					trv2 = trv;
					sCursor.c.SyncParent();
					return CreateCollectUsingSamplePercent(so, intcon, p, trv2);
				}
			}
			// ForCurrent fallback: restores to the checkpoint after PERCENT and builds the node
			// with the default ForCurrent from trv3.
			if ((optionalFlags & 1) == 0) {
				optionalFlags = optionalFlags | 1;
				sCursor.c.Restore();
				trv2 = trv3;
				sCursor.c.SyncParent();
				return CreateCollectUsingSamplePercent(so, intcon, p, trv2);
			}
			sCursor.c.Rollback();
			sCursor.c.Reset(fc);
			return null;
		}
	}
}
