/*
 * Recursive-descent rules that match table and index option clauses from a token fragment:
 * EXTERNAL SECURITY, isolated loading, journal table, checksum, fallback and hash index options.
 * Each rule allocates a cursor from the incoming fragment, records its RootIndex in idx0 and
 * matches keyword tokens with MλMatch. Sub-rules are called on a fragment created at the current
 * position, with a Save before the call, then Commit on success or Rollback on failure. Optional
 * parts are tracked by bits in the local i0: a cleared bit means skipping the optional is still
 * possible, so a later failure restores the saved position, puts the optional's result back from a
 * snapshot and resumes after it. A rule succeeds by calling SyncParent and returning a node, and
 * fails by resetting to idx0 and returning default, which the calling rule detects with
 * FailOps.MλIsFail.
 */
using System.Runtime.CompilerServices;
using Zenletia.Matchine.Runtime;
using Zenletia.Matchine.Runtime.Collections;
using Zenletia.Matchine.Runtime.Matcher;
using Zenletia.Parsers.Coco;
using Miberia.T12Data.Sql.Ast;
using Miberia.AnsiSql.Parser;
using Miberia.AnsiSql.AST;
using Zenletia.Common.AST;
using AnsiTokens = Miberia.AnsiSql.Parser.Tokens;
using FailOps = Zenletia.Matchine.Runtime.FailTest.AnyTypeButStructMatch.MatcherOps;

namespace Miberia.T12Data.Sql.Parser
{
	// 
	// ExternalSecurity ::= EXTERNAL SECURITY (<SecurityPrivilege> TRUSTED)? Name
	//
	public partial class TdParser: SqlParser
	{
		/// <summary>
		/// Matches EXTERNAL SECURITY, then an optional group of SecurityPrivilege followed by
		/// TRUSTED, then a Name. When the group is skipped, the privilege and TRUSTED values reach
		/// CreateExternalSecurity as default. Bit 0 of i0 records that skipping the group has been
		/// tried, so Name gets at most two attempts: one after the group and one directly after
		/// SECURITY.
		/// </summary>
		private TdOption ExternalSecurity(in Fragment<Token> s) {
			var f = default(CursorForFragment<Token>);
			var i0 = 0u;
			var idx0 = 0;
			Token _2 = default(Token);
			Token _3 = default(Token);
			SqlSecurityPrivilege _4 = default(SqlSecurityPrivilege);
			SqlSecurityPrivilege _5 = default(SqlSecurityPrivilege);
			Token _6 = default(Token);
			SqlName _7 = default(SqlName);
			SqlName _8 = default(SqlName);
			// The conditional with a constant false only fixes the anonymous type of the snapshot
			// while starting it at null; it is assigned just before the optional group is
			// attempted.
			var MλActions25 = false ? new { trusted = _6, privilege = _5 } : null;
			if (!s.MλAlloc(ref f)) {
				goto LBL__MλRestore_10;
			}
			idx0 = f.c.RootIndex;
			if (f.c.MoveNext()) {
				if (f.c.Value is not null && f.c.Value.MλMatch<RObjectType>(AnsiTokens._EXTERNAL, this, default)) {
					MλMatched(f.c.Value);
					_2 = f.c.Value;
					if (f.c.MoveNext()) {
						if (f.c.Value is not null && f.c.Value.MλMatch<RObjectType>(AnsiTokens._SECURITY, this, default)) {
							MλMatched(f.c.Value);
							_3 = f.c.Value;
							// This first Save marks the position right after SECURITY, which
							// Restore returns to when the group is abandoned; the second Save
							// brackets only the SecurityPrivilege call.
							f.c.Save();
							// Clearing bit 0 keeps the skip of the group available; the snapshot
							// taken next holds the still-default privilege and trusted values that
							// the restore path puts back.
							i0 &= 0xFFFFFFFEu;
							MλActions25 = new { trusted = _6, privilege = _5 };
							f.c.Save();
							var fragment0 = f.c.CreateFragment();
							_4 = this.SecurityPrivilege(ref fragment0);
							// A failed SecurityPrivilege undoes its own Save and drops to the
							// restore path, which retries Name right after SECURITY.
							if (FailOps.MλIsFail<SqlSecurityPrivilege>(_4)) {
								f.c.Rollback();
								goto LBL__MλRestore_10;
							}
							f.c.Sync();
							f.c.Commit();
							_5 = _4;
							if (!f.c.MoveNext()) {
								goto LBL__MλRestore_10;
							}
							// A privilege without TRUSTED also abandons the whole group; _5
							// already holds the privilege, so the restore path resets it from the
							// snapshot.
							if (!(f.c.Value is not null && f.c.Value.MλMatch<RObjectType>(AnsiTokens._TRUSTED, this, default))) {
								MλFailed(f.c.Value);
								goto LBL__MλRestore_10;
							}
							MλMatched(f.c.Value);
							_6 = f.c.Value;
							goto LBL__MλName_9;
						}
						else {
							MλFailed(f.c.Value);
						}
					}
				}
				else {
					MλFailed(f.c.Value);
				}
			}
			// Reached when EXTERNAL or SECURITY is missing or input ends; nothing optional was
			// tried, so the rule rewinds and fails without going through the restore path.
			goto LBL__MλReset_11;
			LBL__MλName_9:
			f.c.Save();
			var fragment1 = f.c.CreateFragment();
			_7 = this.Name(ref fragment1);
			// If Name fails after the group matched, the Rollback below falls into the restore
			// path with bit 0 still clear. For example, EXTERNAL SECURITY <privilege> TRUSTED
			// <bad> is retried with Name starting at the privilege token.
			if (!FailOps.MλIsFail<SqlName>(_7)) {
				f.c.Sync();
				f.c.Commit();
				_8 = _7;
				f.c.SyncParent();
				return CreateExternalSecurity(_2, _3, _5, _6, _8);
			}
			f.c.Rollback();
			LBL__MλRestore_10:
			if ((i0 & 1) == 0)
			{
				i0 |= 0x1u;
				f.c.Restore();
				_6 = MλActions25.trusted;
				_5 = MλActions25.privilege;
				goto LBL__MλName_9;
			}
			f.c.Rollback();
			LBL__MλReset_11:
			f.c.Reset(idx0);
			return default(TdOption);
		}

		// 
		// IsolatedLoading ::= WITH ((NO)? CONCURRENT)? ISOLATED LOADING (IsoladedPurpose)?
		//
		private TdOption IsolatedLoading(in Fragment<Token> s) {
			var f = default(CursorForFragment<Token>);
			var i0 = 0u;
			var idx0 = 0;
			Token _2 = default(Token);
			Token _3 = default(Token);
			Token _4 = default(Token);
			Token _5 = default(Token);
			Token _6 = default(Token);
			TdIsolatedLoadingPurpose _7 = default(TdIsolatedLoadingPurpose);
			TdIsolatedLoadingPurpose _8 = default(TdIsolatedLoadingPurpose);
			// These snapshots hold each optional's value from before its attempt (default here),
			// so a skipped optional is put back to it.
			TdIsolatedLoadingPurpose MλAction26 = _8;
			Token MλAction27 = _4;
			Token MλAction28 = _3;
			if (!s.MλAlloc(ref f)) {
				goto LBL__MλRestore_15;
			}
			idx0 = f.c.RootIndex;
			if (!f.c.MoveNext()) {
				goto LBL__MλReset_16;
			}
			if (!(f.c.Value is not null && f.c.Value.MλMatch<RObjectType>(AnsiTokens._WITH, this, default))) {
				MλFailed(f.c.Value);
				goto LBL__MλReset_16;
			}
			MλMatched(f.c.Value);
			_2 = f.c.Value;
			f.c.Save();
			// At end of input the NO optional is marked as already skipped, so no restore is
			// attempted for it; the later keyword checks then fail on the same missing token.
			if (!(f.c.MoveNext())) {
				i0 |= 0x4u;
			}
			else {
				// Clearing bit 2 each time this point is reached makes the skip of NO available
				// again, and the snapshot keeps _3 as it was before the attempt.
				i0 &= 0xFFFFFFFBu;
				MλAction28 = _3;
				if (!(f.c.Value is not null && f.c.Value.MλMatch<RObjectType>(AnsiTokens._NO, this, default))) {
					MλFailed(f.c.Value);
					// A token other than NO goes to the NO restore, which returns to the Save
					// after WITH and resumes at the CONCURRENT check without consuming the token.
					// WITH CONCURRENT ISOLATED LOADING takes this path once before CONCURRENT
					// matches.
					goto LBL__MλRestore_13;
				}
				MλMatched(f.c.Value);
				_3 = f.c.Value;
			}
			LBL__MλLabel_10:
			f.c.Save();
			if (!(f.c.MoveNext())) {
				i0 |= 0x2u;
			}
			else {
				// CONCURRENT uses the same scheme with bit 1. When this point is reached again
				// after NO is dropped, the clear makes the skip available again, so a later
				// failure can still drop CONCURRENT.
				i0 &= 0xFFFFFFFDu;
				MλAction27 = _4;
				if (!(f.c.Value is not null && f.c.Value.MλMatch<RObjectType>(Tokens._CONCURRENT, this, default))) {
					MλFailed(f.c.Value);
					goto LBL__MλRestore_11;
				}
				MλMatched(f.c.Value);
				_4 = f.c.Value;
			}
			// From here on, any failure first retries without CONCURRENT and then, by falling
			// through into the NO restore, without NO; each Restore goes back to its matching
			// Save.
			LBL__MλLabel_12:
			if (!f.c.MoveNext()) {
				goto LBL__MλRestore_11;
			}
			if (!(f.c.Value is not null && f.c.Value.MλMatch<RObjectType>(Tokens._ISOLATED, this, default))) {
				MλFailed(f.c.Value);
				goto LBL__MλRestore_11;
			}
			MλMatched(f.c.Value);
			_5 = f.c.Value;
			if (!f.c.MoveNext()) {
				goto LBL__MλRestore_11;
			}
			if (!(f.c.Value is not null && f.c.Value.MλMatch<RObjectType>(Tokens._LOADING, this, default))) {
				MλFailed(f.c.Value);
				goto LBL__MλRestore_11;
			}
			MλMatched(f.c.Value);
			_6 = f.c.Value;
			// Of the two Saves, the outer one is where Restore returns when the purpose is
			// skipped, and the inner one is consumed by the Commit or Rollback around the
			// IsoladedPurpose call.
			f.c.Save();
			i0 &= 0xFFFFFFFEu;
			MλAction26 = _8;
			f.c.Save();
			var fragment2 = f.c.CreateFragment();
			_7 = IsoladedPurpose(in fragment2);
			// A missing or non-matching purpose does not fail the rule: the Rollback falls into
			// the purpose restore, which sets bit 0, restores the position after LOADING and
			// succeeds with _8 as default.
			if (FailOps.MλIsFail<TdIsolatedLoadingPurpose>(_7)) {
				f.c.Rollback();
			}
			else {
				f.c.Sync();
				f.c.Commit();
				_8 = _7;
				goto LBL__MλForward_14;
			}
			LBL__MλRestore_15:
			if ((i0 & 1) == 0)
			{
				i0 |= 0x1u;
				f.c.Restore();
				_8 = MλAction26;
				goto LBL__MλForward_14;
			}
			// Reached only when bit 0 is already set; from here the restores cascade down through
			// CONCURRENT and then NO.
			f.c.Rollback();
			LBL__MλRestore_11:
			if ((i0 & 2) == 0)
			{
				f.c.Restore();
				i0 |= 0x2u;
				_4 = MλAction27;
				goto LBL__MλLabel_12;
			}
			f.c.Rollback();
			LBL__MλRestore_13:
			if ((i0 & 4) == 0)
			{
				f.c.Restore();
				i0 |= 0x4u;
				_3 = MλAction28;
				goto LBL__MλLabel_10;
			}
			f.c.Rollback();
			// All retries are used up, so the rule rewinds to the index recorded on entry and
			// returns default as a failure.
			LBL__MλReset_16:
			f.c.Reset(idx0);
			return default(TdOption);
			LBL__MλForward_14:
			f.c.SyncParent();
			return CreateIsolatedLoading(_2, _3, _4, _5, _6, _8);
		}

		// 
		// IsoladedPurpose ::= FOR (ALL|INSERT|NONE)
		//
		private TdIsolatedLoadingPurpose IsoladedPurpose(in Fragment<Token> s) {
			var f = default(CursorForFragment<Token>);
			var i0 = 0u;
			var idx0 = 0;
			Token _2 = default(Token);
			Token _3 = default(Token);
			if (!s.MλAlloc(ref f)) {
				f.c.Restore();
				goto LBL__MλAlternative_20;
			}
			idx0 = f.c.RootIndex;
			if (!f.c.MoveNext()) {
				goto LBL__MλReset_21;
			}
			if (!(f.c.Value is not null && f.c.Value.MλMatch<RObjectType>(AnsiTokens._FOR, this, default))) {
				MλFailed(f.c.Value);
				goto LBL__MλReset_21;
			}
			MλMatched(f.c.Value);
			_2 = f.c.Value;
			// If input ends right after FOR, the rule fails before any alternative is tried.
			if (!f.c.MoveNext()) {
				goto LBL__MλReset_21;
			}
			f.c.Save();
			// Both alternative bits are cleared so that INSERT and NONE each get exactly one test
			// after ALL fails.
			i0 &= 0xFFFFFFFDu;
			i0 &= 0xFFFFFFFEu;
			if (f.c.Value is not null && f.c.Value.MλMatch<RObjectType>(AnsiTokens._ALL, this, default)) {
				MλMatched(f.c.Value);
				goto LBL__MλLabel_19;
			}
			MλFailed(f.c.Value);
			LBL__MλAlternative_20:
			if ((i0 & 1) == 0) {
				i0 |= 0x1u;
				if (f.c.Value is not null && f.c.Value.MλMatch<RObjectType>(AnsiTokens._INSERT, this, default)) {
					MλMatched(f.c.Value);
					goto LBL__MλLabel_19;
				}
				MλFailed(f.c.Value);
			}
			if ((i0 & 2) == 0) {
				i0 |= 0x2u;
				if (f.c.Value is not null && f.c.Value.MλMatch<RObjectType>(AnsiTokens._NONE, this, default)) {
					MλMatched(f.c.Value);
					goto LBL__MλLabel_19;
				}
				MλFailed(f.c.Value);
			}
			// None of the three keywords matched, so the Save taken after FOR is undone before
			// rewinding.
			f.c.Rollback();
			LBL__MλReset_21:
			f.c.Reset(idx0);
			return default(TdIsolatedLoadingPurpose);
			LBL__MλLabel_19:
			_3 = f.c.Value;
			f.c.SyncParent();
			return CreateIsolatedPurposeValue(_2, _3);
		}

		// 
		// JournalTable ::= WITH JOURNAL TABLE '=' Name
		//
		private TdOption JournalTable(in Fragment<Token> s) {
			var f = default(CursorForFragment<Token>);
			var idx0 = 0;
			Token _2 = default(Token);
			Token _3 = default(Token);
			Token _4 = default(Token);
			Token _5 = default(Token);
			SqlName _6 = default(SqlName);
			SqlName _7 = default(SqlName);
			if (s.MλAlloc(ref f)) {
				idx0 = f.c.RootIndex;
				if (f.c.MoveNext()) {
					if (f.c.Value is not null && f.c.Value.MλMatch<RObjectType>(AnsiTokens._WITH, this, default)) {
						MλMatched(f.c.Value);
						_2 = f.c.Value;
						if (f.c.MoveNext()) {
							if (f.c.Value is not null && f.c.Value.MλMatch<RObjectType>(Tokens._JOURNAL, this, default)) {
								MλMatched(f.c.Value);
								_3 = f.c.Value;
								if (f.c.MoveNext()) {
									if (f.c.Value is not null && f.c.Value.MλMatch<RObjectType>(AnsiTokens._TABLE, this, default)) {
										MλMatched(f.c.Value);
										_4 = f.c.Value;
										if (f.c.MoveNext()) {
											if (f.c.Value is not null && f.c.Value.MλMatch<RObjectType>(AnsiTokens._EQ, this, default)) {
												MλMatched(f.c.Value);
												_5 = f.c.Value;
												f.c.Save();
												var fragment3 = f.c.CreateFragment();
												// Name parses from a fragment at the current
												// position; its Save is undone on failure, or
												// committed on success before the node is built from
												// all five parts.
												_6 = this.Name(ref fragment3);
												if (FailOps.MλIsFail<SqlName>(_6)) {
													f.c.Rollback();
												}
												else {
													f.c.Sync();
													f.c.Commit();
													_7 = _6;
													goto LBL__MλForward_20;
												}
											}
											else {
												MλFailed(f.c.Value);
											}
										}
									}
									else {
										MλFailed(f.c.Value);
									}
								}
							}
							else {
								MλFailed(f.c.Value);
							}
						}
					}
					else {
						MλFailed(f.c.Value);
					}
				}
			}
			f.c.Reset(idx0);
			return default(TdOption);
			LBL__MλForward_20:
			f.c.SyncParent();
			return CreateJournalTable(_2, _3, _4, _5, _7);
		}

		// 
		// HashIndexOption ::= FallbackOption
		//               |   ChecksumOption
		//               |   MapOption
		//               |   BlockCompression
		//
		private TdOption HashIndexOption(in Fragment<Token> s) {
			var f = default(CursorForFragment<Token>);
			var idx0 = 0;
			TdFallbackOption _2 = default(TdFallbackOption);
			TdFallbackOption _3 = default(TdFallbackOption);
			if (s.MλAlloc(ref f)) {
				idx0 = f.c.RootIndex;
				{
					f.c.Save();
					var fragment4 = f.c.CreateFragment();
					_2 = FallbackOption(in fragment4);
					if (FailOps.MλIsFail<TdFallbackOption>(_2)) {
						f.c.Rollback();
					}
					else {
						f.c.Sync();
						f.c.Commit();
						_3 = _2;
						goto LBL__MλForward_21;
					}
				}
			}
			// Rewinding here drops any tokens the failed FallbackOption consumed before the next
			// alternative is allocated.
			f.c.Reset(idx0);
			TdChecksumOption _4 = default(TdChecksumOption);
			TdChecksumOption _5 = default(TdChecksumOption);
			if (s.MλAlloc(ref f)) {
				idx0 = f.c.RootIndex;
				{
					f.c.Save();
					var fragment5 = f.c.CreateFragment();
					_4 = ChecksumOption(in fragment5);
					if (FailOps.MλIsFail<TdChecksumOption>(_4)) {
						f.c.Rollback();
					}
					else {
						f.c.Sync();
						f.c.Commit();
						_5 = _4;
						goto LBL__MλForward_22;
					}
				}
			}
			f.c.Reset(idx0);
			TdMapOption _6 = default(TdMapOption);
			TdMapOption _7 = default(TdMapOption);
			if (s.MλAlloc(ref f)) {
				idx0 = f.c.RootIndex;
				{
					f.c.Save();
					var fragment6 = f.c.CreateFragment();
					_6 = MapOption(in fragment6);
					if (FailOps.MλIsFail<TdMapOption>(_6)) {
						f.c.Rollback();
					}
					else {
						f.c.Sync();
						f.c.Commit();
						_7 = _6;
						goto LBL__MλForward_23;
					}
				}
			}
			f.c.Reset(idx0);
			TdBlockCompressionOption _8 = default(TdBlockCompressionOption);
			TdBlockCompressionOption _9 = default(TdBlockCompressionOption);
			if (s.MλAlloc(ref f)) {
				idx0 = f.c.RootIndex;
				{
					f.c.Save();
					var fragment7 = f.c.CreateFragment();
					_8 = BlockCompression(in fragment7);
					if (FailOps.MλIsFail<TdBlockCompressionOption>(_8)) {
						f.c.Rollback();
					}
					else {
						f.c.Sync();
						f.c.Commit();
						_9 = _8;
						goto LBL__MλForward_24;
					}
				}
			}
			f.c.Reset(idx0);
			return default(TdOption);
			LBL__MλForward_21:
			f.c.SyncParent();
			// The sub-rule's node is returned unchanged as the TdOption result; no wrapper node is
			// built for the alternative.
			return _3;
			LBL__MλForward_22:
			f.c.SyncParent();
			return _5;
			LBL__MλForward_23:
			f.c.SyncParent();
			return _7;
			LBL__MλForward_24:
			f.c.SyncParent();
			return _9;
		}

		// 
		// ChecksumOption ::= CHECKSUM '=' ChecksumIntegrityChecking
		//
		private TdChecksumOption ChecksumOption(in Fragment<Token> s) {
			var f = default(CursorForFragment<Token>);
			var idx0 = 0;
			Token _2 = default(Token);
			Token _3 = default(Token);
			TdChecksumIntegrityCheckingOption _4 = default(TdChecksumIntegrityCheckingOption);
			TdChecksumIntegrityCheckingOption _5 = default(TdChecksumIntegrityCheckingOption);
			if (s.MλAlloc(ref f)) {
				idx0 = f.c.RootIndex;
				if (f.c.MoveNext()) {
					if (f.c.Value is not null && f.c.Value.MλMatch<RObjectType>(Tokens._CHECKSUM, this, default)) {
						MλMatched(f.c.Value);
						_2 = f.c.Value;
						if (f.c.MoveNext()) {
							if (f.c.Value is not null && f.c.Value.MλMatch<RObjectType>(AnsiTokens._EQ, this, default)) {
								MλMatched(f.c.Value);
								_3 = f.c.Value;
								f.c.Save();
								var fragment8 = f.c.CreateFragment();
								_4 = ChecksumIntegrityChecking(in fragment8);
								if (FailOps.MλIsFail<TdChecksumIntegrityCheckingOption>(_4)) {
									f.c.Rollback();
								}
								else {
									f.c.Sync();
									f.c.Commit();
									_5 = _4;
									goto LBL__MλForward_25;
								}
							}
							else {
								MλFailed(f.c.Value);
							}
						}
					}
					else {
						MλFailed(f.c.Value);
					}
				}
			}
			f.c.Reset(idx0);
			return default(TdChecksumOption);
			LBL__MλForward_25:
			f.c.SyncParent();
			return CreateChecksumIntegrityChecking(_2, _3, _5);
		}

		// 
		// FallbackOption ::= (NO)? FALLBACK (PROTECTION)?
		//
		private TdFallbackOption FallbackOption(in Fragment<Token> s) {
			var f = default(CursorForFragment<Token>);
			var i0 = 0u;
			var idx0 = 0;
			Token _2 = default(Token);
			Token _3 = default(Token);
			Token _4 = default(Token);
			Token MλAction30 = _4;
			Token MλAction31 = _2;
			if (!s.MλAlloc(ref f)) {
				goto LBL__MλRestore_29;
			}
			idx0 = f.c.RootIndex;
			f.c.Save();
			// At end of input NO is marked as skipped; the FALLBACK check then fails on the same
			// missing token, and with bit 1 set the rule fails.
			if (!(f.c.MoveNext())) {
				i0 |= 0x2u;
			}
			else {
				i0 &= 0xFFFFFFFDu;
				MλAction31 = _2;
				if (!(f.c.Value is not null && f.c.Value.MλMatch<RObjectType>(AnsiTokens._NO, this, default))) {
					MλFailed(f.c.Value);
					// For input starting with FALLBACK, the NO check fails here. The restore sets
					// bit 1, returns to the entry Save with _2 reset, and FALLBACK is then matched
					// at the first token.
					goto LBL__MλRestore_27;
				}
				MλMatched(f.c.Value);
				_2 = f.c.Value;
			}
			LBL__MλLabel_26:
			if (!f.c.MoveNext()) {
				goto LBL__MλRestore_27;
			}
			if (!(f.c.Value is not null && f.c.Value.MλMatch<RObjectType>(Tokens._FALLBACK, this, default))) {
				MλFailed(f.c.Value);
				goto LBL__MλRestore_27;
			}
			MλMatched(f.c.Value);
			_3 = f.c.Value;
			f.c.Save();
			// With nothing after FALLBACK, PROTECTION is simply absent: bit 0 is set and the rule
			// succeeds with _4 default.
			if (!(f.c.MoveNext())) {
				i0 |= 0x1u;
				goto LBL__MλLabel_28;
			}
			i0 &= 0xFFFFFFFEu;
			MλAction30 = _4;
			if (f.c.Value is not null && f.c.Value.MλMatch<RObjectType>(Tokens._PROTECTION, this, default)) {
				MλMatched(f.c.Value);
				_4 = f.c.Value;
				goto LBL__MλLabel_28;
			}
			// A token after FALLBACK that is not PROTECTION is left unconsumed: the restore
			// returns to the Save after FALLBACK and succeeds with _4 reset, so the rule ends at
			// FALLBACK.
			MλFailed(f.c.Value);
			LBL__MλRestore_29:
			if ((i0 & 1) == 0)
			{
				f.c.Restore();
				i0 |= 0x1u;
				_4 = MλAction30;
				goto LBL__MλLabel_28;
			}
			f.c.Rollback();
			LBL__MλRestore_27:
			if ((i0 & 2) == 0)
			{
				f.c.Restore();
				i0 |= 0x2u;
				_2 = MλAction31;
				goto LBL__MλLabel_26;
			}
			// FALLBACK was reached neither with nor without NO, so the entry Save is undone and
			// the cursor rewinds.
			f.c.Rollback();
			f.c.Reset(idx0);
			return default(TdFallbackOption);
			LBL__MλLabel_28:
			f.c.SyncParent();
			return CreateFallbackOption(_2, _3, _4);
		}
	} // class TdParser
} // namespace Miberia.T12Data.Sql.Parser
