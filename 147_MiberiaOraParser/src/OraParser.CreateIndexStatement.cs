/*
 * Parses Oracle CREATE INDEX statements by recursive descent over a token fragment. Each rule
 * method gets a cursor from its fragment, matches tokens or calls sub-rules, and on success builds
 * an AST node through a Create... factory. On failure it resets the cursor to its starting index
 * and returns null or falls back to the base parser. Sub-rule calls share one pattern: Save,
 * parse, then Rollback on failure or Sync plus Commit on success. CreateIndex drives the sequence
 * and tries its optional pieces first present, then absent, using bit flags in k.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.Immutable;
using Zenletia.Parsers.Coco;
using Zenletia.Common.Tools.Parser;
using Miberia.AnsiSql.Parser;
using Zenletia.Matchine.Runtime;
using Zenletia.Matchine.Runtime.Collections;
using Zenletia.Matchine.Runtime.Matcher;
using static Zenletia.Matchine.Runtime.MatcherOps;
using static Zenletia.Matchine.Runtime.FailTest.Nullable.MatcherOps;
using static Zenletia.Matchine.Runtime.FailTest.AnyTypeButStructMatch.MatcherOps;
using AnyTypeFailTest = Zenletia.Matchine.Runtime.FailTest.AnyTypeButStructMatch.MatcherOps;
using NullableFailTest = Zenletia.Matchine.Runtime.FailTest.Nullable.MatcherOps;
using SqlTokens = Miberia.AnsiSql.Parser.Tokens;
namespace Miberia.Ora.Parser {
public partial class OraParser : SqlParser {
	/// <summary>
	/// Matches '(' CreateIndex ')' and builds the node from both parenthesis tokens and the inner
	/// statement; a failure at any step falls through to the reset at the bottom and returns null.
	/// </summary>
	protected virtual Miberia.Ora.Sql.Ast.OraCreateIndexWithParenthesis CreateIndexWithParenthesis(in Fragment<Token> s) {
		CursorForFragment<Token> s1 = default(CursorForFragment<Token>);
		int j = default(int);
		if (s.MλAlloc(ref s1)) {
			// j records where this rule began so that Reset(j) can put the shared cursor back when
			// nothing matched.
			j = s1.c.RootIndex;
			if (s1.c.MoveNext()) {
				// A null current token counts as a mismatch through the ?? false, so running out
				// of tokens fails the rule rather than throwing.
				if (!(s1.c.Value?.MλMatch<RObjectType>(SqlTokens._LPAR, this, default(RObjectType)) ?? false)) {
					MλFailed(s1.c.Value);
				} else {
					MλMatched(s1.c.Value);
					Zenletia.Parsers.Coco.Token idx0;
					Miberia.AnsiSql.AST.SqlCreateIndex v1;
					idx0 = s1.c.Value;
					// The checkpoint lets Rollback undo whatever the failed CreateIndex consumed;
					// on success Sync moves this cursor to where the inner rule stopped and Commit
					// drops the checkpoint.
					s1.c.Save();
					var result2 = this.CreateIndex(s1.c.CreateFragment());
					if (AnyTypeFailTest.MλIsFail(result2)) {
						s1.c.Rollback();
					} else {
						s1.c.Sync();
						s1.c.Commit();
						v1 = result2;
						if (s1.c.MoveNext()) {
							if (!(s1.c.Value?.MλMatch<RObjectType>(SqlTokens._RPAR, this, default(RObjectType)) ?? false)) {
								MλFailed(s1.c.Value);
							} else {
								MλMatched(s1.c.Value);
								Zenletia.Parsers.Coco.Token idx1;
								idx1 = s1.c.Value;
								// SyncParent hands the advanced position back to the caller's
								// cursor before the node is returned.
								s1.c.SyncParent();
								return CreateIndexWithParenthesis(idx0, v1, idx1);
							}
						}
					}
				}
			}
		}
		s1.c.Reset(j);
		return null;
	}
	/// <summary>
	/// Matches CREATE, optional properties, INDEX, name, optional ILM clause, ON, an index
	/// definition and any number of options. Once INDEX has matched, a later failure goes to
	/// TryRecover instead of plainly returning null.
	/// </summary>
	protected override Miberia.AnsiSql.AST.SqlCreateIndex CreateIndex(in Fragment<Token> s) {
		bool fail = false;
		CursorForFragment<Token> s1 = default(CursorForFragment<Token>);
		// Bit 2 of k records that the retry without properties has been used, and bit 1 records
		// the same for the ILM clause; a cleared bit allows exactly one retry.
		uint k = default(uint);
		int j = default(int), idx9 = default(int);
		Zenletia.Parsers.Coco.Token idx2 = null, idx3 = null, idx4 = null;
		Miberia.AnsiSql.AST.SqlCreateIndexProperties v1 = null, savedProperties = null;
		Miberia.AnsiSql.AST.SqlName v3 = null;
		Miberia.Ora.Sql.Ast.OraIlmClause v5 = null, savedIlmClause = null;
		Miberia.AnsiSql.AST.SqlIndexDefinition v7 = null;
		IList<Miberia.AnsiSql.AST.ISqlCreateIndexOption> ol2 = null;
		bool created = false, matched = false;
		if (s.MλAlloc(ref s1)) {
			j = s1.c.RootIndex;
			if (s1.c.MoveNext()) {
				if (!(s1.c.Value?.MλMatch<RObjectType>(SqlTokens._CREATE, this, default(RObjectType)) ?? false)) {
					MλFailed(s1.c.Value);
				} else {
					MλMatched(s1.c.Value);
					idx2 = s1.c.Value;
					created = true;
				}
			}
		}
		if (created) {
			// This outer Save is the point Restore returns to when the whole tail is retried
			// without properties.
			s1.c.Save();
			k &= ~2u;
			savedProperties = v1;
			s1.c.Save();
			var result3 = this.CreateIndexProperties(s1.c.CreateFragment());
			bool attempt = true;
			if (AnyTypeFailTest.MλIsFail(result3)) {
				s1.c.Rollback();
				attempt = false;
			} else {
				s1.c.Sync();
				s1.c.Commit();
				v1 = result3;
			}
			// Runs at most twice. For "CREATE UNIQUE INDEX ..." the first pass uses UNIQUE as
			// properties. If properties failed (attempt false), the pass is skipped, Restore
			// returns to just after CREATE, and the second pass looks for INDEX there with v1 back
			// at null.
			for (;;) {
				if (attempt) {
					bool named = false;
					if (s1.c.MoveNext()) {
						if (!(s1.c.Value?.MλMatch<RObjectType>(SqlTokens._INDEX, this, default(RObjectType)) ?? false)) {
							MλFailed(s1.c.Value);
						} else {
							MλMatched(s1.c.Value);
							idx3 = s1.c.Value;
							// Setting fail here means a statement that got as far as INDEX is
							// handed to recovery even if the name or anything after it is
							// malformed.
							fail = true;
							s1.c.Save();
							var result4 = this.Name(s1.c.CreateFragment());
							if (AnyTypeFailTest.MλIsFail(result4)) {
								s1.c.Rollback();
							} else {
								s1.c.Sync();
								s1.c.Commit();
								v3 = result4;
								named = true;
							}
						}
					}
					if (named) {
						s1.c.Save();
						// The bit is cleared each time this point is reached, so the ILM retry is
						// available again in the outer retry pass.
						k &= ~1u;
						savedIlmClause = v5;
						s1.c.Save();
						var result5 = this.IlmClause(s1.c.CreateFragment());
						bool withIlmClause = true;
						if (AnyTypeFailTest.MλIsFail(result5)) {
							s1.c.Rollback();
							withIlmClause = false;
						} else {
							s1.c.Sync();
							s1.c.Commit();
							v5 = result5;
						}
						// Same two-pass scheme for the ILM clause: if ON and the rest fail after
						// an ILM clause, Restore rewinds to before it and ON is tried at that
						// position with v5 reset.
						for (;;) {
							if (withIlmClause) {
								if (s1.c.MoveNext()) {
									if (!(s1.c.Value?.MλMatch<RObjectType>(SqlTokens._ON, this, default(RObjectType)) ?? false)) {
										MλFailed(s1.c.Value);
									} else {
										MλMatched(s1.c.Value);
										idx4 = s1.c.Value;
										s1.c.Save();
										var result6 = this.IndexDefinition(s1.c.CreateFragment());
										if (AnyTypeFailTest.MλIsFail(result6)) {
											s1.c.Rollback();
										} else {
											s1.c.Sync();
											s1.c.Commit();
											v7 = result6;
											// idx9 tracks the option count; the loop stops at the
											// first token that is not an option, so zero options
											// is accepted.
											idx9 = ol2 == null ? 0 : ol2.Count;
											for(;;) {
												s1.c.Save();
												var result7 = this.CreateIndexOption(s1.c.CreateFragment());
												if (AnyTypeFailTest.MλIsFail(result7)) {
													s1.c.Rollback();
													break;
												}
												s1.c.Sync();
												s1.c.Commit();
												// ol2 starts null and is only filled by AddBinding,
												// so it stays null when no option follows the
												// definition.
												AddBinding<Miberia.AnsiSql.AST.ISqlCreateIndexOption, Miberia.AnsiSql.AST.ISqlCreateIndexOption>(ref ol2, result7);
												idx9 = ol2 == null ? 0 : ol2.Count;
											}
											SetLength(ol2, idx9);
											matched = true;
										}
									}
								}
								// matched ends the inner loop here and, checked again below, the
								// outer loop, skipping both retry branches.
								if (matched)
									break;
							}
							if ((k & 1u) == 0u) {
								k |= 1u;
								s1.c.Restore();
								v5 = savedIlmClause;
								withIlmClause = true;
								continue;
							}
							// Both ILM alternatives failed, so the checkpoint is dropped and
							// control returns to the outer loop, which may still retry without
							// properties.
							s1.c.Rollback();
							break;
						}
						if (matched)
							break;
					}
				}
				if ((k & 2u) == 0u) {
					k |= 2u;
					s1.c.Restore();
					v1 = savedProperties;
					attempt = true;
					continue;
				}
				s1.c.Rollback();
				break;
			}
		}
		if (matched) {
			s1.c.SyncParent();
			// v1 and v5 are null when their optional part was skipped, and the factory receives
			// them as such.
			return CreateCreateIndexStatement(idx2, v1, idx3, v3, v5, idx4, v7, ol2);
		}
		// The reset comes before recovery so that TryRecover starts from the original fragment s
		// rather than a half-advanced cursor.
		s1.c.Reset(j);
		if (fail) {
			Miberia.Ora.Sql.Ast.OraCreateIndexStatement v12;
			v12 = TryRecover<Miberia.Ora.Sql.Ast.OraCreateIndexStatement>(s, CreateIndexRecovery, Miberia.Ora.Sql.Ast.OraCreateIndexStatement.Factory);
			if (!AnyTypeFailTest.MλIsFail(v12)) {
				return v12;
			}
		}
		return null;
	}
	/// <summary>
	/// Accepts one token that is UNIQUE, BITMAP or MULTIVALUE, tested in that order against the
	/// same current token with no MoveNext between tests. Each alternative is guarded by one bit of
	/// k, so each is tried once.
	/// </summary>
	protected override Miberia.AnsiSql.AST.SqlCreateIndexProperties CreateIndexProperties(in Fragment<Token> s) {
		CursorForFragment<Token> s1 = default(CursorForFragment<Token>);
		uint k = default(uint);
		int j = default(int);
		if (s.MλAlloc(ref s1)) {
			j = s1.c.RootIndex;
			if (s1.c.MoveNext()) {
				s1.c.Save();
				k &= ~3u;
				bool matched = false;
				if (!(s1.c.Value?.MλMatch<RObjectType>(SqlTokens._UNIQUE, this, default(RObjectType)) ?? false)) {
					MλFailed(s1.c.Value);
				} else {
					MλMatched(s1.c.Value);
					matched = true;
				}
				if (!matched && (k & 1u) == 0u) {
					k |= 1u;
					if (!(s1.c.Value?.MλMatch<RObjectType>(Tokens._BITMAP, this, default(RObjectType)) ?? false)) {
						MλFailed(s1.c.Value);
					} else {
						MλMatched(s1.c.Value);
						matched = true;
					}
				}
				if (!matched && (k & 2u) == 0u) {
					k |= 2u;
					if (!(s1.c.Value?.MλMatch<RObjectType>(Tokens._MULTIVALUE, this, default(RObjectType)) ?? false)) {
						MλFailed(s1.c.Value);
					} else {
						MλMatched(s1.c.Value);
						matched = true;
					}
				}
				if (matched) {
					Zenletia.Parsers.Coco.Token idx0;
					idx0 = s1.c.Value;
					s1.c.SyncParent();
					// The node holds only the single matched keyword token.
					return CreateCreateIndexProperties(idx0);
				}
				// No keyword matched, so the token read by MoveNext is given back before the
				// reset.
				s1.c.Rollback();
			}
		}
		s1.c.Reset(j);
		return null;
	}
	/// <summary>
	/// Tries a cluster clause, then a bitmap join clause, each from a fresh cursor on s, and if
	/// neither matches defers to the inherited IndexDefinition rule.
	/// </summary>
	protected override Miberia.AnsiSql.AST.SqlIndexDefinition IndexDefinition(in Fragment<Token> s) {
		CursorForFragment<Token> s1 = default(CursorForFragment<Token>);
		int j = default(int);
		if (s.MλAlloc(ref s1)) {
			j = s1.c.RootIndex;
			s1.c.Save();
			Miberia.Ora.Sql.Ast.OraClusterIndexClause v1;
			var result8 = this.ClusterIndexClause(s1.c.CreateFragment());
			if (AnyTypeFailTest.MλIsFail(result8)) {
				s1.c.Rollback();
			} else {
				s1.c.Sync();
				s1.c.Commit();
				v1 = result8;
				s1.c.SyncParent();
				return v1;
			}
		}
		// Resetting here makes the bitmap join alternative start at the same token the cluster
		// attempt started from.
		s1.c.Reset(j);
		if (s.MλAlloc(ref s1)) {
			j = s1.c.RootIndex;
			s1.c.Save();
			Miberia.Ora.Sql.Ast.OraBitmapJoinIndexClause v3;
			var result9 = this.BitmapJoinIndexClause(s1.c.CreateFragment());
			if (AnyTypeFailTest.MλIsFail(result9)) {
				s1.c.Rollback();
			} else {
				s1.c.Sync();
				s1.c.Commit();
				v3 = result9;
				s1.c.SyncParent();
				return v3;
			}
		}
		s1.c.Reset(j);
		return base.IndexDefinition(s);
	}
	/// <summary>
	/// Matches CLUSTER and a name, then collects zero or more IndexAttributeItem results into ol3,
	/// which stays null when none follow.
	/// </summary>
	protected virtual Miberia.Ora.Sql.Ast.OraClusterIndexClause ClusterIndexClause(in Fragment<Token> s) {
		CursorForFragment<Token> s1 = default(CursorForFragment<Token>);
		int j = default(int), idx19 = default(int);
		IList<Miberia.AnsiSql.AST.SqlClause> ol3 = null;
		if (s.MλAlloc(ref s1)) {
			j = s1.c.RootIndex;
			if (s1.c.MoveNext()) {
				if (!(s1.c.Value?.MλMatch<RObjectType>(SqlTokens._CLUSTER, this, default(RObjectType)) ?? false)) {
					MλFailed(s1.c.Value);
				} else {
					MλMatched(s1.c.Value);
					Zenletia.Parsers.Coco.Token idx18;
					Miberia.AnsiSql.AST.SqlName v1;
					idx18 = s1.c.Value;
					s1.c.Save();
					var result10 = this.Name(s1.c.CreateFragment());
					if (AnyTypeFailTest.MλIsFail(result10)) {
						s1.c.Rollback();
					} else {
						s1.c.Sync();
						s1.c.Commit();
						v1 = result10;
						idx19 = ol3 == null ? 0 : ol3.Count;
						for(;;) {
							s1.c.Save();
							var result11 = this.IndexAttributeItem(s1.c.CreateFragment());
							if (AnyTypeFailTest.MλIsFail(result11)) {
								s1.c.Rollback();
								break;
							}
							s1.c.Sync();
							s1.c.Commit();
							AddBinding<Miberia.AnsiSql.AST.SqlClause, Miberia.AnsiSql.AST.SqlClause>(ref ol3, result11);
							idx19 = ol3 == null ? 0 : ol3.Count;
						}
						SetLength(ol3, idx19);
						s1.c.SyncParent();
						return CreateClusterIndexClause(idx18, v1, ol3);
					}
				}
			}
		}
		s1.c.Reset(j);
		return null;
	}
	/// <summary>
	/// Matches a name, an optional AS correlation name, a parenthesised comma-separated list of
	/// index elements and optional index properties. The element list and its comma tokens are
	/// gathered into ol5 and separators by the base Seq helper.
	/// </summary>
	protected override Miberia.AnsiSql.AST.SqlTableIndexDefinition TableIndexDefinition(in Fragment<Token> s) {
		CursorForFragment<Token> s1 = default(CursorForFragment<Token>);
		uint k = default(uint);
		int j = default(int);
		Miberia.AnsiSql.AST.SqlName v1 = null;
		Miberia.AnsiSql.AST.SqlAsCorrelationName v3 = null, savedCorrelationName = null;
		Zenletia.Parsers.Coco.Token idx4 = null, idx6 = null;
		IList<Miberia.AnsiSql.AST.SqlIndexElement> ol5 = null;
		IList<Zenletia.Parsers.Coco.Token> separators = null;
		Miberia.Ora.Sql.Ast.OraIndexProperties v9 = null, savedProperties = null;
		if (s.MλAlloc(ref s1)) {
			j = s1.c.RootIndex;
			s1.c.Save();
			var result12 = this.Name(s1.c.CreateFragment());
			if (AnyTypeFailTest.MλIsFail(result12)) {
				s1.c.Rollback();
			} else {
				s1.c.Sync();
				s1.c.Commit();
				v1 = result12;
				s1.c.Save();
				k &= ~2u;
				savedCorrelationName = v3;
				s1.c.Save();
				var result14 = this.AsCorrelationName(s1.c.CreateFragment());
				bool attempt = true;
				if (AnyTypeFailTest.MλIsFail(result14)) {
					s1.c.Rollback();
					attempt = false;
				} else {
					s1.c.Sync();
					s1.c.Commit();
					v3 = result14;
				}
				// The same two-pass scheme as CreateIndex: first with the correlation name if one
				// parsed, then once more from the restored position without it.
				for (;;) {
					if (attempt && s1.c.MoveNext()) {
						if (!(s1.c.Value?.MλMatch<RObjectType>(SqlTokens._LPAR, this, default(RObjectType)) ?? false)) {
							MλFailed(s1.c.Value);
						} else {
							MλMatched(s1.c.Value);
							idx4 = s1.c.Value;
							s1.c.Save();
							Fragment<Token> fr = s1.c.CreateFragment();
							if (NullableFailTest.MλIsFail<bool>(base.Seq<Miberia.AnsiSql.AST.SqlIndexElement, OraParser>(this, fr, (p, s2) => p.IndexElement(s2), SqlTokens._COMMA, ref ol5, ref separators, false, 1, int.MaxValue))) {
								s1.c.Rollback();
							} else {
								s1.c.Sync();
								s1.c.Commit();
								if (s1.c.MoveNext()) {
									if (!(s1.c.Value?.MλMatch<RObjectType>(SqlTokens._RPAR, this, default(RObjectType)) ?? false)) {
										MλFailed(s1.c.Value);
									} else {
										MλMatched(s1.c.Value);
										idx6 = s1.c.Value;
										s1.c.Save();
										k &= ~1u;
										savedProperties = v9;
										s1.c.Save();
										// Index properties are optional; on failure Rollback and
										// Restore return to the extra checkpoint before the call
										// and v9 goes back to null, and the rule succeeds either
										// way.
										var result16 = this.IndexProperties(s1.c.CreateFragment());
										if (AnyTypeFailTest.MλIsFail(result16)) {
											s1.c.Rollback();
											k |= 1u;
											s1.c.Restore();
											v9 = savedProperties;
										} else {
											s1.c.Sync();
											s1.c.Commit();
											v9 = result16;
										}
										s1.c.SyncParent();
										return CreateTableIndexClause(v1, v3, idx4, ol5, separators, idx6, v9);
									}
								}
							}
						}
					}
					if ((k & 2u) == 0u) {
						k |= 2u;
						s1.c.Restore();
						v3 = savedCorrelationName;
						attempt = true;
						continue;
					}
					s1.c.Rollback();
					break;
				}
			}
		}
		s1.c.Reset(j);
		return null;
	}
	/// <summary>
	/// Matches an expression followed by zero or more IndexElementOption results; if the expression
	/// itself fails, the inherited IndexElement rule gets the fragment.
	/// </summary>
	protected override Miberia.AnsiSql.AST.SqlIndexElement IndexElement(in Fragment<Token> s) {
		CursorForFragment<Token> s1 = default(CursorForFragment<Token>);
		int j = default(int), idx20 = default(int);
		IList<Miberia.AnsiSql.AST.ISqlIndexElementOption> ol6 = null;
		if (s.MλAlloc(ref s1)) {
			j = s1.c.RootIndex;
			s1.c.Save();
			Miberia.AnsiSql.AST.SqlExpr v1;
			var result17 = this.Expression(s1.c.CreateFragment());
			if (AnyTypeFailTest.MλIsFail(result17)) {
				s1.c.Rollback();
			} else {
				s1.c.Sync();
				s1.c.Commit();
				v1 = result17;
				idx20 = ol6 == null ? 0 : ol6.Count;
				for(;;) {
					s1.c.Save();
					var result18 = this.IndexElementOption(s1.c.CreateFragment());
					if (AnyTypeFailTest.MλIsFail(result18)) {
						s1.c.Rollback();
						break;
					}
					s1.c.Sync();
					s1.c.Commit();
					AddBinding<Miberia.AnsiSql.AST.ISqlIndexElementOption, Miberia.AnsiSql.AST.ISqlIndexElementOption>(ref ol6, result18);
					idx20 = ol6 == null ? 0 : ol6.Count;
				}
				// ol6 stays null when the expression has no options, because only AddBinding ever
				// assigns it.
				SetLength(ol6, idx20);
				s1.c.SyncParent();
				return CreateIndexElement(v1, ol6);
			}
		}
		s1.c.Reset(j);
		return base.IndexElement(s);
	}
}
}
