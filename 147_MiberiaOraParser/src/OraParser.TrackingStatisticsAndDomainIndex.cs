/*
 * Recursive-descent productions for several Oracle SQL clauses: tracking statistics (AFTER n DAYS
 * OF [NO] ACCESS), a parenthesised ON name, an optionally aliased index column, a name with
 * optional alias, ODCI PARAMETERS, and LOCAL domain-index partition parameter lists. Each method
 * allocates a cursor over its token fragment, matches keywords one token at a time, and hands
 * child fragments to sub-productions, syncing their progress back on success. On success it calls
 * SyncParent and builds a node through a Create method; on failure it resets to the root index and
 * returns null. LocalDomainIndexClause nests PartitionODCIParametersSeq, which nests
 * PartitionODCIParameters, which nests ODCIParameters. Optional parts and alternatives are retried
 * by returning to saved checkpoints and tracking tried branches as bits in a local mask.
 */
using System.Collections.Generic;
using Zenletia.Common.AST;
using Zenletia.Common.Tools.Parser;
using Zenletia.Matchine.Runtime;
using Zenletia.Matchine.Runtime.Collections;
using Zenletia.Matchine.Runtime.FailTest;
using Zenletia.Matchine.Runtime.Matcher;
using Zenletia.Parsers.Coco;
using Miberia.AnsiSql.AST;
using Miberia.AnsiSql.Parser;
using Miberia.Ora.Sql.Ast;
using FailOps = Zenletia.Matchine.Runtime.FailTest.AnyTypeButStructMatch.MatcherOps;
using NullableFailOps = Zenletia.Matchine.Runtime.FailTest.Nullable.MatcherOps;
using SqlTokens = Miberia.AnsiSql.Parser.Tokens;
namespace Miberia.Ora.Parser
{
	public partial class OraParser : SqlParser {
		
		/// <summary>
		/// Production TrackingStatisticsClause	 /    Matches a collection of tokens.	
		/// </summary>
		/// 
		///Grammar rule code: TrackingStatisticsClause = AFTER Literal (DAYS | MONTHS | YEARS) OF 
		///[NO] (ACCESS | CREATION | MODIFICATION)
		///.
		protected virtual OraTrackingStatisticsClause TrackingStatisticsClause(in Fragment<Token> s) {
			CursorForFragment<Token> c = default(CursorForFragment<Token>);
			// Bits record which branches have already been tried. 0x10 is YEARS and 0x08 is
			// MONTHS. 0x04 is the retry of the optional NO, which means going on without it. 0x02
			// is MODIFICATION and 0x01 is CREATION. A clear bit means that branch is still
			// available.
			uint alternatives = 0;
			int rootIndex = 0;
			Token afterToken = null;
			SqlLiteral literal = null;
			Token unitToken = null;
			Token ofToken = null;
			Token noToken = null;
			// noToken as it stood before NO was tried, so it can be put back when the parse
			// retries without NO.
			Token savedNoToken = null;
			Token kindToken = null;
			bool unitMatched = false;
			bool resumeAtKinds = false;
			bool running = false;

			if (s.MλAlloc(ref c)) {
				rootIndex = c.c.RootIndex;
				if (c.c.MoveNext()) {
					bool afterMatched = c.c.Value is not null
						&& c.c.Value.MλMatch<RObjectType>(SqlTokens._AFTER, this, default(RObjectType));
					if (afterMatched) {
						MλMatched(c.c.Value);
						afterToken = c.c.Value;
						// Checkpoint before Literal runs on a child fragment; Rollback drops it on
						// failure, while Sync and Commit keep the tokens the literal consumed.
						c.c.Save();
						Fragment<Token> literalFragment = c.c.CreateFragment();
						SqlLiteral parsedLiteral = Literal(in literalFragment);
						if (FailOps.MλIsFail(parsedLiteral)) {
							c.c.Rollback();
						} else {
							c.c.Sync();
							c.c.Commit();
							literal = parsedLiteral;
							if (c.c.MoveNext()) {
								// This checkpoint precedes the unit token, so that after a failed
								// DAYS path the later Restore returns here and MONTHS, then YEARS,
								// can be tested against the same token.
								c.c.Save();
								// Both unit alternatives are marked untried before DAYS is tested;
								// the loop below sets each bit as it tries them.
								alternatives &= ~(0x00000010U);
								alternatives &= ~(0x00000008U);
								unitMatched = c.c.Value is not null
									&& c.c.Value.MλMatch<RObjectType>(SqlTokens._DAYS, this, default(RObjectType));
								if (unitMatched) {
									MλMatched(c.c.Value);
								} else {
									MλFailed(c.c.Value);
								}
								// The loop runs even when DAYS failed, because MONTHS and YEARS
								// still have to be tried on the current token without moving the
								// cursor.
								running = true;
							}
						}
					} else {
						MλFailed(c.c.Value);
					}
				}
			} else {
				c.c.Restore();
				resumeAtKinds = true;
				running = true;
			}

			// One pass tries OF [NO] kind after whichever unit matched. If that pass fails, the
			// next untried unit is tested, and a match starts another pass with continue.
			while (running) {
				if (unitMatched || resumeAtKinds) {
					bool ofMatched = false;
					bool tryKind = true;
					bool skipAccess = resumeAtKinds;
					if (!resumeAtKinds) {
						// The unit token is taken only here, so after a MONTHS or YEARS match it
						// is the token those branches accepted.
						unitToken = c.c.Value;
						if (c.c.MoveNext()) {
							ofMatched = c.c.Value is not null
								&& c.c.Value.MλMatch<RObjectType>(SqlTokens._OF, this, default(RObjectType));
							if (ofMatched) {
								MλMatched(c.c.Value);
								ofToken = c.c.Value;
								// Checkpoint just after OF. Restoring to it lets the kind keyword
								// be read again when the branch with NO fails.
								c.c.Save();
								if (!c.c.MoveNext()) {
									// With no token after OF there is nothing to parse without NO,
									// so that retry is marked as used and the inner loop ends by
									// rolling back.
									alternatives |= 0x00000004U;
								} else {
									alternatives &= ~(0x00000004U);
									savedNoToken = noToken;
									bool noMatched = c.c.Value is not null
										&& c.c.Value.MλMatch<RObjectType>(SqlTokens._NO, this, default(RObjectType));
									if (noMatched) {
										MλMatched(c.c.Value);
										noToken = c.c.Value;
									} else {
										MλFailed(c.c.Value);
										// The token after OF is not NO, so reading a further token
										// is skipped; the retry without NO below restores to just
										// after OF and reads this same token as the kind.
										tryKind = false;
									}
								}
							} else {
								MλFailed(c.c.Value);
							}
						}
					}

					if (ofMatched || resumeAtKinds) {
						resumeAtKinds = false;
						// Each turn of this loop tries the kind keyword once. At most two turns
						// run: one after NO and one without it.
						while (true) {
							if (skipAccess || (tryKind && c.c.MoveNext())) {
								bool kindMatched = false;
								if (!skipAccess) {
									// Checkpoint for the kind alternatives. Clearing both bits
									// makes CREATION and MODIFICATION available again on each
									// turn.
									c.c.Save();
									alternatives &= ~(0x00000002U);
									alternatives &= ~(0x00000001U);
									kindMatched = c.c.Value is not null
										&& c.c.Value.MλMatch<RObjectType>(SqlTokens._ACCESS, this, default(RObjectType));
									if (!kindMatched) {
										MλFailed(c.c.Value);
									}
								}
								skipAccess = false;

								// Alternatives are tested in order ACCESS, CREATION, MODIFICATION
								// against the same token, and the first match wins.
								if (!kindMatched && (alternatives & 0x00000001U) == 0) {
									alternatives |= 0x00000001U;
									kindMatched = c.c.Value is not null
										&& c.c.Value.MλMatch<RObjectType>(Tokens._CREATION, this, default(RObjectType));
									if (!kindMatched) {
										MλFailed(c.c.Value);
									}
								}

								if (!kindMatched && (alternatives & 0x00000002U) == 0) {
									alternatives |= 0x00000002U;
									kindMatched = c.c.Value is not null
										&& c.c.Value.MλMatch<RObjectType>(Tokens._MODIFICATION, this, default(RObjectType));
									if (!kindMatched) {
										MλFailed(c.c.Value);
									}
								}

								if (kindMatched) {
									MλMatched(c.c.Value);
									kindToken = c.c.Value;
									c.c.SyncParent();
									// For "AFTER 30 DAYS OF NO ACCESS", the tokens matched in
									// order are AFTER, Literal 30, DAYS, OF, NO and ACCESS, and
									// the node gets all six. noToken stays null when the clause
									// has no NO.
									return CreateTrackingStatisticsClause(afterToken, literal, unitToken, ofToken, noToken, kindToken);
								}

								c.c.Rollback();
							}

							// Retry without NO. For "AFTER 6 MONTHS OF CREATION", the token
							// CREATION is not NO. Restore goes back to just after OF, noToken is
							// reset, and the next turn reads CREATION as the kind.
							if ((alternatives & 0x00000004U) == 0) {
								c.c.Restore();
								alternatives |= 0x00000004U;
								noToken = savedNoToken;
								tryKind = true;
								continue;
							}

							c.c.Rollback();
							break;
						}
					}

					// Returns to the checkpoint before the unit token so that the next unit
					// alternative re-reads it.
					c.c.Restore();
				}

				// MONTHS is tried only once. A match re-enters the loop to parse OF and the kind
				// after it.
				if ((alternatives & 0x00000008U) == 0) {
					alternatives |= 0x00000008U;
					unitMatched = c.c.Value is not null
						&& c.c.Value.MλMatch<RObjectType>(SqlTokens._MONTHS, this, default(RObjectType));
					if (unitMatched) {
						MλMatched(c.c.Value);
						continue;
					}
					MλFailed(c.c.Value);
				}

				if ((alternatives & 0x00000010U) == 0) {
					alternatives |= 0x00000010U;
					unitMatched = c.c.Value is not null
						&& c.c.Value.MλMatch<RObjectType>(SqlTokens._YEARS, this, default(RObjectType));
					if (unitMatched) {
						MλMatched(c.c.Value);
						continue;
					}
					MλFailed(c.c.Value);
				}

				// Every unit alternative is used up, so the unit checkpoint is dropped before the
				// method fails.
				c.c.Rollback();
				break;
			}

			// Every failing path ends here: the cursor returns to where the production began and
			// null signals no match.
			c.c.Reset(rootIndex);
			return null;
		}
		
		
		/// <summary>
		/// Production OnPlSqlFunctionName	 /    Matches a collection of tokens.	
		/// </summary>
		/// 
		///Grammar rule code: OnPlSqlFunctionName = LPAR ON Name RPAR 
		///.
		protected virtual OraOnPlSqlFunctionName OnPlSqlFunctionName(in Fragment<Token> s) {
			CursorForFragment<Token> c = default(CursorForFragment<Token>);
			int rootIndex = 0;
			// Strict sequence LPAR ON Name RPAR. Any token that does not match, or running out of
			// tokens, falls through to the reset and null.
			if (s.MλAlloc(ref c)) {
				rootIndex = c.c.RootIndex;
				if (c.c.MoveNext()) {
					bool lparMatched = c.c.Value is not null
						&& c.c.Value.MλMatch<RObjectType>(SqlTokens._LPAR, this, default(RObjectType));
					if (!lparMatched) {
						MλFailed(c.c.Value);
					} else {
						MλMatched(c.c.Value);
						Token lparToken = c.c.Value;
						if (c.c.MoveNext()) {
							bool onMatched = c.c.Value is not null
								&& c.c.Value.MλMatch<RObjectType>(SqlTokens._ON, this, default(RObjectType));
							if (!onMatched) {
								MλFailed(c.c.Value);
							} else {
								MλMatched(c.c.Value);
								Token onToken = c.c.Value;
								// Name parses on a child fragment from this checkpoint. Sync and
								// Commit move this cursor past what Name consumed.
								c.c.Save();
								Fragment<Token> nameFragment = c.c.CreateFragment();
								SqlName parsedName = Name(in nameFragment);
								if (FailOps.MλIsFail(parsedName)) {
									c.c.Rollback();
								} else {
									c.c.Sync();
									c.c.Commit();
									SqlName name = parsedName;
									if (c.c.MoveNext()) {
										bool rparMatched = c.c.Value is not null
											&& c.c.Value.MλMatch<RObjectType>(SqlTokens._RPAR, this, default(RObjectType));
										if (!rparMatched) {
											MλFailed(c.c.Value);
										} else {
											MλMatched(c.c.Value);
											Token rparToken = c.c.Value;
											// Only a full match publishes the cursor position to
											// the parent fragment.
											c.c.SyncParent();
											return CreateOnPlSqlFunctionName(lparToken, onToken, name, rparToken);
										}
									}
								}
							}
						}
					}
				}
			}

			c.c.Reset(rootIndex);
			return null;
		}
		
		
		/// <summary>
		/// Production NameOrAliasWithIndexExpr	 /    Matches a collection of tokens.	
		/// </summary>
		/// 
		///Grammar rule code: NameOrAliasWithIndexExpr = [AsCorrelationName] IndexColumnItem 
		///.
		protected virtual OraNameOrAliasWithIndexExpr NameOrAliasWithIndexExpr(in Fragment<Token> s) {
			CursorForFragment<Token> c = default(CursorForFragment<Token>);
			// Bit 0x01 marks that the branch without the optional alias has already been tried.
			uint alternatives = 0;
			int rootIndex = 0;
			SqlAsCorrelationName alias = null;
			SqlAsCorrelationName savedAlias = null;
			SqlColumnNameElement indexColumnItem = null;
			bool tryItem = false;

			if (s.MλAlloc(ref c)) {
				rootIndex = c.c.RootIndex;
				// Outer checkpoint before the optional alias. Restoring to it is how the parse
				// falls back to IndexColumnItem alone.
				c.c.Save();
				alternatives &= ~(0x00000001U);
				// The alias value before the optional group is kept so the fallback can discard
				// whatever AsCorrelationName produced.
				savedAlias = alias;
				c.c.Save();
				Fragment<Token> aliasFragment = c.c.CreateFragment();
				SqlAsCorrelationName parsedAlias = AsCorrelationName(in aliasFragment);
				if (FailOps.MλIsFail(parsedAlias)) {
					// A failed alias leaves tryItem false. The loop then goes straight to the
					// fallback that restores and tries the item without an alias.
					c.c.Rollback();
				} else {
					c.c.Sync();
					c.c.Commit();
					alias = parsedAlias;
					tryItem = true;
				}
			}

			// At most two attempts at IndexColumnItem: one after a parsed alias and one from the
			// start without it.
			while (true) {
				if (tryItem) {
					c.c.Save();
					Fragment<Token> itemFragment = c.c.CreateFragment();
					SqlColumnNameElement parsedItem = IndexColumnItem(in itemFragment);
					if (!FailOps.MλIsFail(parsedItem)) {
						c.c.Sync();
						c.c.Commit();
						indexColumnItem = parsedItem;
						c.c.SyncParent();
						return CreateNameOrAliasWithIndexExpr(alias, indexColumnItem);
					}
					// Even after a successful alias, a failing item still allows the retry without
					// the alias, in case the alias consumed tokens the item needed.
					c.c.Rollback();
				}

				if ((alternatives & 0x00000001U) == 0) {
					alternatives |= 0x00000001U;
					c.c.Restore();
					alias = savedAlias;
					tryItem = true;
					continue;
				}

				break;
			}

			// Both attempts failed, so the outer checkpoint is dropped and the cursor reset to the
			// start.
			c.c.Rollback();
			c.c.Reset(rootIndex);
			return null;
		}
		
		
		/// <summary>
		/// Production NameWithAlias	 /    Matches a collection of tokens.	
		/// </summary>
		/// 
		///Grammar rule code: NameWithAlias = Name [AsCorrelationName] 
		///.
		protected virtual OraNameWithAlias NameWithAlias(in Fragment<Token> s) {
			CursorForFragment<Token> c = default(CursorForFragment<Token>);
			int rootIndex = 0;
			SqlName name = null;
			SqlAsCorrelationName alias = null;

			if (s.MλAlloc(ref c)) {
				rootIndex = c.c.RootIndex;
				// Name is required. If it fails, the method returns null at once and never tries
				// the alias.
				c.c.Save();
				Fragment<Token> nameFragment = c.c.CreateFragment();
				SqlName parsedName = Name(in nameFragment);
				if (FailOps.MλIsFail(parsedName)) {
					c.c.Rollback();
					c.c.Reset(rootIndex);
					return null;
				}

				c.c.Sync();
				c.c.Commit();
				name = parsedName;
				// Two checkpoints are made here. The first lets the optional alias be undone as a
				// whole, and the second wraps the AsCorrelationName call on its child fragment.
				c.c.Save();
				c.c.Save();
				Fragment<Token> aliasFragment = c.c.CreateFragment();
				SqlAsCorrelationName parsedAlias = AsCorrelationName(in aliasFragment);
				if (!FailOps.MλIsFail(parsedAlias)) {
					c.c.Sync();
					c.c.Commit();
					alias = parsedAlias;
					c.c.SyncParent();
					return CreateNameWithAlias(name, alias);
				}

				// The alias did not parse. Rolling back the inner checkpoint and restoring the
				// outer one leaves the cursor just after Name, and the node is built with a null
				// alias.
				c.c.Rollback();
			}

			c.c.Restore();
			c.c.SyncParent();
			return CreateNameWithAlias(name, alias);
		}
		
		
		/// <summary>
		/// Production ODCIParameters	 /    Matches a collection of tokens.	
		/// </summary>
		/// 
		///Grammar rule code: ODCIParameters = PARAMETERS LPAR Literal RPAR 
		///.
		protected virtual OraODCIParameters ODCIParameters(in Fragment<Token> s) {
			CursorForFragment<Token> c = default(CursorForFragment<Token>);
			int rootIndex = 0;
			// Strict sequence PARAMETERS LPAR Literal RPAR, with no alternatives or optional
			// parts.
			if (s.MλAlloc(ref c)) {
				rootIndex = c.c.RootIndex;
				if (c.c.MoveNext()) {
					bool parametersMatched = c.c.Value is not null
						&& c.c.Value.MλMatch<RObjectType>(SqlTokens._PARAMETERS, this, default(RObjectType));
					if (!parametersMatched) {
						MλFailed(c.c.Value);
					} else {
						MλMatched(c.c.Value);
						Token parametersToken = c.c.Value;
						if (c.c.MoveNext()) {
							bool lparMatched = c.c.Value is not null
								&& c.c.Value.MλMatch<RObjectType>(SqlTokens._LPAR, this, default(RObjectType));
							if (!lparMatched) {
								MλFailed(c.c.Value);
							} else {
								MλMatched(c.c.Value);
								Token lparToken = c.c.Value;
								c.c.Save();
								Fragment<Token> literalFragment = c.c.CreateFragment();
								SqlLiteral parsedLiteral = Literal(in literalFragment);
								if (FailOps.MλIsFail(parsedLiteral)) {
									c.c.Rollback();
								} else {
									c.c.Sync();
									c.c.Commit();
									SqlLiteral literal = parsedLiteral;
									if (c.c.MoveNext()) {
										bool rparMatched = c.c.Value is not null
											&& c.c.Value.MλMatch<RObjectType>(SqlTokens._RPAR, this, default(RObjectType));
										if (!rparMatched) {
											MλFailed(c.c.Value);
										} else {
											MλMatched(c.c.Value);
											Token rparToken = c.c.Value;
											c.c.SyncParent();
											return CreateODCIParameters(parametersToken, lparToken, literal, rparToken);
										}
									}
								}
							}
						}
					}
				}
			}

			c.c.Reset(rootIndex);
			return null;
		}
		
		
		/// <summary>
		/// Production LocalDomainIndexClause	 /    Matches a collection of tokens.	
		/// </summary>
		/// 
		///Grammar rule code: LocalDomainIndexClause = LOCAL [LPAR PartitionODCIParametersSeq RPAR] 
		///.
		protected virtual OraLocalDomainIndexClause LocalDomainIndexClause(in Fragment<Token> s) {
			CursorForFragment<Token> c = default(CursorForFragment<Token>);
			int rootIndex = 0;
			Token localToken = null;
			Token lparToken = null;
			OraPartitionODCIParametersSeq partitionODCIParametersSeq = null;
			Token rparToken = null;
			cj<Token, OraPartitionODCIParametersSeq, Token> saved = null;

			if (s.MλAlloc(ref c)) {
				rootIndex = c.c.RootIndex;
				// An empty fragment cannot hold LOCAL, so the clause fails immediately.
				if (!c.c.MoveNext()) {
					c.c.Reset(rootIndex);
					return null;
				}

				bool localMatched = c.c.Value is not null
					&& c.c.Value.MλMatch<RObjectType>(SqlTokens._LOCAL, this, default(RObjectType));
				if (!localMatched) {
					MλFailed(c.c.Value);
					c.c.Reset(rootIndex);
					return null;
				}

				MλMatched(c.c.Value);
				localToken = c.c.Value;
				// Checkpoint right after LOCAL, the point to return to when the optional
				// parenthesised group does not parse.
				c.c.Save();
				if (!c.c.MoveNext()) {
					// LOCAL as the last token is a complete clause. The three group parts stay
					// null.
					c.c.SyncParent();
					return CreateLocalDomainIndexClause(localToken, lparToken, partitionODCIParametersSeq, rparToken);
				}

				// The group fields are captured before the group is tried (all still null here). A
				// non-null saved also marks that LOCAL matched, which decides the final outcome
				// below.
				saved = new cj<Token, OraPartitionODCIParametersSeq, Token>(rparToken, partitionODCIParametersSeq, lparToken);
				bool lparMatched = c.c.Value is not null
					&& c.c.Value.MλMatch<RObjectType>(SqlTokens._LPAR, this, default(RObjectType));
				if (!lparMatched) {
					MλFailed(c.c.Value);
				} else {
					MλMatched(c.c.Value);
					lparToken = c.c.Value;
					c.c.Save();
					Fragment<Token> seqFragment = c.c.CreateFragment();
					OraPartitionODCIParametersSeq parsedSeq = PartitionODCIParametersSeq(in seqFragment);
					if (FailOps.MλIsFail(parsedSeq)) {
						c.c.Rollback();
					} else {
						c.c.Sync();
						c.c.Commit();
						partitionODCIParametersSeq = parsedSeq;
						if (c.c.MoveNext()) {
							bool rparMatched = c.c.Value is not null
								&& c.c.Value.MλMatch<RObjectType>(SqlTokens._RPAR, this, default(RObjectType));
							if (!rparMatched) {
								MλFailed(c.c.Value);
							} else {
								MλMatched(c.c.Value);
								rparToken = c.c.Value;
								c.c.SyncParent();
								return CreateLocalDomainIndexClause(localToken, lparToken, partitionODCIParametersSeq, rparToken);
							}
						}
					}
				}
			}

			// saved is still null only when the fragment could not be allocated. Every other
			// failure path either returned already or set saved after LOCAL matched.
			if (saved == null) {
				c.c.Reset(rootIndex);
				return null;
			}
			// The group failed, for example "LOCAL PARAMETERS" with no LPAR. The cursor returns to
			// just after LOCAL, the group fields are put back from saved, and the clause succeeds
			// as LOCAL alone.
			c.c.Restore();
			rparToken = saved.rpar;
			partitionODCIParametersSeq = saved.seq;
			lparToken = saved.lpar;
			c.c.SyncParent();
			return CreateLocalDomainIndexClause(localToken, lparToken, partitionODCIParametersSeq, rparToken);
		}
		
		
		/// <summary>
		/// Production PartitionODCIParameters	 /    Matches a collection of tokens.	
		/// </summary>
		/// 
		///Grammar rule code: PartitionODCIParameters = PARTITION Name ODCIParameters 
		///.
		protected virtual OraPartitionODCIParameters PartitionODCIParameters(in Fragment<Token> s) {
			CursorForFragment<Token> c = default(CursorForFragment<Token>);
			int rootIndex = 0;
			if (s.MλAlloc(ref c)) {
				rootIndex = c.c.RootIndex;
				// Strict sequence PARTITION, then Name and ODCIParameters on their own child
				// fragments, each committed only after it succeeds.
				if (c.c.MoveNext()) {
					bool partitionMatched = c.c.Value is not null
						&& c.c.Value.MλMatch<RObjectType>(SqlTokens._PARTITION, this, default(RObjectType));
					if (!partitionMatched) {
						MλFailed(c.c.Value);
					} else {
						MλMatched(c.c.Value);
						Token partitionToken = c.c.Value;
						c.c.Save();
						Fragment<Token> nameFragment = c.c.CreateFragment();
						SqlName parsedName = Name(in nameFragment);
						if (FailOps.MλIsFail(parsedName)) {
							c.c.Rollback();
						} else {
							c.c.Sync();
							c.c.Commit();
							SqlName name = parsedName;
							c.c.Save();
							Fragment<Token> parametersFragment = c.c.CreateFragment();
							OraODCIParameters parsedParameters = ODCIParameters(in parametersFragment);
							if (FailOps.MλIsFail(parsedParameters)) {
								c.c.Rollback();
							} else {
								c.c.Sync();
								c.c.Commit();
								OraODCIParameters oDCIParameters = parsedParameters;
								c.c.SyncParent();
								return CreatePartitionODCIParameters(partitionToken, name, oDCIParameters);
							}
						}
					}
				}
			}

			c.c.Reset(rootIndex);
			return null;
		}
		
		
		/// <summary>
		/// Production PartitionODCIParametersSeq	 /    Matches a collection of tokens.	
		/// </summary>
		/// 
		///Grammar rule code: PartitionODCIParametersSeq = PartitionODCIParameters {COMMA PartitionODCIParameters} 
		///.
		protected virtual OraPartitionODCIParametersSeq PartitionODCIParametersSeq(in Fragment<Token> s) {
			CursorForFragment<Token> c = default(CursorForFragment<Token>);
			int rootIndex = 0;
			IList<OraPartitionODCIParameters> partitionODCIParametersL = null;
			IList<Token> COMMAL = null;
			if (s.MλAlloc(ref c)) {
				rootIndex = c.c.RootIndex;
				c.c.Save();
				Fragment<Token> fragment1 = c.c.CreateFragment();
				// Seq runs PartitionODCIParameters repeatedly with COMMA between items. It fills
				// the item list and the comma list through the ref arguments. The bounds 1 and
				// int.MaxValue are passed alongside the grammar's one-or-more shape.
				if (!NullableFailOps.MλIsFail<bool>(base.Seq<OraPartitionODCIParameters, OraParser>(this, ref fragment1, (OraParser p, Fragment<Token> s2) => {
					return p.PartitionODCIParameters(in s2);
				}, SqlTokens._COMMA, ref partitionODCIParametersL, ref COMMAL, false, 1, int.MaxValue))) {
					c.c.Sync();
					c.c.Commit();
					c.c.SyncParent();
					// The node receives the items and the separating commas as two parallel lists.
					return CreatePartitionODCIParametersSeq(partitionODCIParametersL, COMMAL);
				}

				// The sequence failed, so its checkpoint is dropped and the cursor is reset to
				// where the production began.
				c.c.Rollback();
			}

			c.c.Reset(rootIndex);
			return null;
		}
	}
}
