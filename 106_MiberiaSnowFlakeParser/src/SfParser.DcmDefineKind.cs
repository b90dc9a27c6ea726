/*
 * Recognizes the object kind at the head of a fragment by matching one, two or three keyword
 * tokens, and passes the matched tokens to DcmKinds to build the result. It tries a fixed series
 * of alternatives, each from a fresh cursor position: the multi-word kinds first, then ALERT, then
 * a chain of single keywords read from the same token. Between attempts the cursor is rewound with
 * Reset(root), so a failed alternative consumes nothing. The first alternative that matches fully
 * returns at once; if none matches, the method returns null.
 */
using Zenletia.Matchine.Runtime;
using Zenletia.Matchine.Runtime.Collections;
using Zenletia.Matchine.Runtime.Matcher;
using Zenletia.Parsers.Coco;
using System.Collections.Generic;
using System.Collections.Immutable;
using Miberia.AnsiSql.Parser;
using AnsiTokens = Miberia.AnsiSql.Parser.Tokens;

namespace Miberia.SnowFlake.Parser
{
	public partial class SfParser : SqlParser
	{
		/// <summary>
		/// Returns the list built by DcmKinds from the matched keyword tokens, or null when no
		/// alternative matches. Example: for DATABASE SCHEMA, the DATABASE ROLE alternative matches
		/// DATABASE and then fails on SCHEMA, the cursor rewinds, and the single-keyword chain
		/// later matches DATABASE alone, returning DcmKinds with that one token.
		/// </summary>
		private List<Token> DcmDefineKind(in Fragment<Token> s)
		{
			// One cursor is shared by every alternative. Each MλAlloc(ref c) call re-prepares it
			// on the fragment before an attempt, and c.c holds the position that MoveNext, Reset
			// and SyncParent act on.
			CursorForFragment<Token> c = default;
			// Holds the root index of the latest allocation. Each Reset(root) uses it to rewind
			// the cursor after a failed attempt.
			var root = 0;

			// Each alternative declares its own token variables. They are set only as each keyword
			// matches and are passed to DcmKinds only once the whole sequence has matched.
			Token codeToken=null, bundleToken=null;
			// If allocation fails, this alternative is skipped and the code goes straight to
			// Reset(root) and the next alternative.
			if(s.MλAlloc(ref c)) {
				root = c.c.RootIndex;
				if(c.c.MoveNext()) {
					if(c.c.Value is null || !c.c.Value.MλMatch(Tokens._CODE, this, default(RObjectType))) {
						MλFailed(c.c.Value);
					} else {
						MλMatched(c.c.Value);
						codeToken = c.c.Value;
						if(c.c.MoveNext()) {
							if(c.c.Value is null || !c.c.Value.MλMatch(Tokens._BUNDLE, this, default(RObjectType))) {
								MλFailed(c.c.Value);
							} else {
								MλMatched(c.c.Value);
								bundleToken = c.c.Value;
								// SyncParent runs only after the last keyword of an alternative
								// has matched. It is called before returning in every success
								// path.
								c.c.SyncParent();
								return DcmKinds(codeToken, bundleToken);
							}
						}
					}
				}
			}
			// Rewinds to the root so the next alternative starts from the first token again,
			// however many tokens the failed attempt consumed.
			c.c.Reset(root);

			// DATABASE ROLE must be tried before the single-keyword chain, which also accepts
			// DATABASE. Otherwise a DATABASE token would return as a kind of its own and leave
			// ROLE unread.
			Token databaseToken=null, databaseRoleToken=null;
			if(s.MλAlloc(ref c)) {
				root = c.c.RootIndex;
				if(c.c.MoveNext()) {
					if(c.c.Value is null || !c.c.Value.MλMatch(AnsiTokens._DATABASE, this, default(RObjectType))) {
						MλFailed(c.c.Value);
					} else {
						MλMatched(c.c.Value);
						databaseToken = c.c.Value;
						if(c.c.MoveNext()) {
							if(c.c.Value is null || !c.c.Value.MλMatch(AnsiTokens._ROLE, this, default(RObjectType))) {
								MλFailed(c.c.Value);
							} else {
								MλMatched(c.c.Value);
								databaseRoleToken = c.c.Value;
								c.c.SyncParent();
								return DcmKinds(databaseToken, databaseRoleToken);
							}
						}
					}
				}
			}
			c.c.Reset(root);

			// This is the only three-keyword alternative. It fails if any of DATA, METRIC or
			// FUNCTION is missing, even when the first two match, because the result is built only
			// after all three have matched.
			Token dataToken=null, metricToken=null, metricFunctionToken=null;
			if(s.MλAlloc(ref c)) {
				root = c.c.RootIndex;
				if(c.c.MoveNext()) {
					if(c.c.Value is null || !c.c.Value.MλMatch(AnsiTokens._DATA, this, default(RObjectType))) {
						MλFailed(c.c.Value);
					} else {
						MλMatched(c.c.Value);
						dataToken = c.c.Value;
						if(c.c.MoveNext()) {
							if(c.c.Value is null || !c.c.Value.MλMatch(Tokens._METRIC, this, default(RObjectType))) {
								MλFailed(c.c.Value);
							} else {
								MλMatched(c.c.Value);
								metricToken = c.c.Value;
								if(c.c.MoveNext()) {
									if(c.c.Value is null || !c.c.Value.MλMatch(AnsiTokens._FUNCTION, this, default(RObjectType))) {
										MλFailed(c.c.Value);
									} else {
										MλMatched(c.c.Value);
										metricFunctionToken = c.c.Value;
										c.c.SyncParent();
										return DcmKinds(dataToken, metricToken, metricFunctionToken);
									}
								}
							}
						}
					}
				}
			}
			c.c.Reset(root);

			Token dynamicToken=null, dynamicTableToken=null;
			if(s.MλAlloc(ref c)) {
				root = c.c.RootIndex;
				if(c.c.MoveNext()) {
					if(c.c.Value is null || !c.c.Value.MλMatch(AnsiTokens._DYNAMIC, this, default(RObjectType))) {
						MλFailed(c.c.Value);
					} else {
						MλMatched(c.c.Value);
						dynamicToken = c.c.Value;
						if(c.c.MoveNext()) {
							if(c.c.Value is null || !c.c.Value.MλMatch(AnsiTokens._TABLE, this, default(RObjectType))) {
								MλFailed(c.c.Value);
							} else {
								MλMatched(c.c.Value);
								dynamicTableToken = c.c.Value;
								c.c.SyncParent();
								return DcmKinds(dynamicToken, dynamicTableToken);
							}
						}
					}
				}
			}
			c.c.Reset(root);

			Token fileToken=null, fileFormatToken=null;
			if(s.MλAlloc(ref c)) {
				root = c.c.RootIndex;
				if(c.c.MoveNext()) {
					if(c.c.Value is null || !c.c.Value.MλMatch(AnsiTokens._FILE, this, default(RObjectType))) {
						MλFailed(c.c.Value);
					} else {
						MλMatched(c.c.Value);
						fileToken = c.c.Value;
						if(c.c.MoveNext()) {
							if(c.c.Value is null || !c.c.Value.MλMatch(AnsiTokens._FORMAT, this, default(RObjectType))) {
								MλFailed(c.c.Value);
							} else {
								MλMatched(c.c.Value);
								fileFormatToken = c.c.Value;
								c.c.SyncParent();
								return DcmKinds(fileToken, fileFormatToken);
							}
						}
					}
				}
			}
			c.c.Reset(root);

			Token authenticationToken=null, authenticationPolicyToken=null;
			if(s.MλAlloc(ref c)) {
				root = c.c.RootIndex;
				if(c.c.MoveNext()) {
					if(c.c.Value is null || !c.c.Value.MλMatch(Tokens._AUTHENTICATION, this, default(RObjectType))) {
						MλFailed(c.c.Value);
					} else {
						MλMatched(c.c.Value);
						authenticationToken = c.c.Value;
						if(c.c.MoveNext()) {
							if(c.c.Value is null || !c.c.Value.MλMatch(AnsiTokens._POLICY, this, default(RObjectType))) {
								MλFailed(c.c.Value);
							} else {
								MλMatched(c.c.Value);
								authenticationPolicyToken = c.c.Value;
								c.c.SyncParent();
								return DcmKinds(authenticationToken, authenticationPolicyToken);
							}
						}
					}
				}
			}
			c.c.Reset(root);

			// NETWORK POLICY and NETWORK RULE both begin with NETWORK. Because each attempt starts
			// again from the root, a NETWORK token that matched here but was followed by something
			// other than POLICY is read again by the next alternative.
			Token networkToken=null, networkPolicyToken=null;
			if(s.MλAlloc(ref c)) {
				root = c.c.RootIndex;
				if(c.c.MoveNext()) {
					if(c.c.Value is null || !c.c.Value.MλMatch(Tokens._NETWORK, this, default(RObjectType))) {
						MλFailed(c.c.Value);
					} else {
						MλMatched(c.c.Value);
						networkToken = c.c.Value;
						if(c.c.MoveNext()) {
							if(c.c.Value is null || !c.c.Value.MλMatch(AnsiTokens._POLICY, this, default(RObjectType))) {
								MλFailed(c.c.Value);
							} else {
								MλMatched(c.c.Value);
								networkPolicyToken = c.c.Value;
								c.c.SyncParent();
								return DcmKinds(networkToken, networkPolicyToken);
							}
						}
					}
				}
			}
			c.c.Reset(root);

			Token ruleNetworkToken=null, networkRuleToken=null;
			if(s.MλAlloc(ref c)) {
				root = c.c.RootIndex;
				if(c.c.MoveNext()) {
					if(c.c.Value is null || !c.c.Value.MλMatch(Tokens._NETWORK, this, default(RObjectType))) {
						MλFailed(c.c.Value);
					} else {
						MλMatched(c.c.Value);
						ruleNetworkToken = c.c.Value;
						if(c.c.MoveNext()) {
							if(c.c.Value is null || !c.c.Value.MλMatch(Tokens._RULE, this, default(RObjectType))) {
								MλFailed(c.c.Value);
							} else {
								MλMatched(c.c.Value);
								networkRuleToken = c.c.Value;
								c.c.SyncParent();
								return DcmKinds(ruleNetworkToken, networkRuleToken);
							}
						}
					}
				}
			}
			c.c.Reset(root);

			Token semanticToken=null, semanticViewToken=null;
			if(s.MλAlloc(ref c)) {
				root = c.c.RootIndex;
				if(c.c.MoveNext()) {
					if(c.c.Value is null || !c.c.Value.MλMatch(Tokens._SEMANTIC, this, default(RObjectType))) {
						MλFailed(c.c.Value);
					} else {
						MλMatched(c.c.Value);
						semanticToken = c.c.Value;
						if(c.c.MoveNext()) {
							if(c.c.Value is null || !c.c.Value.MλMatch(AnsiTokens._VIEW, this, default(RObjectType))) {
								MλFailed(c.c.Value);
							} else {
								MλMatched(c.c.Value);
								semanticViewToken = c.c.Value;
								c.c.SyncParent();
								return DcmKinds(semanticToken, semanticViewToken);
							}
						}
					}
				}
			}
			c.c.Reset(root);

			// TASK GRAPH comes before the single TASK keyword further down, so that a following
			// GRAPH is taken as part of the kind.
			Token taskToken=null, taskGraphToken=null;
			if(s.MλAlloc(ref c)) {
				root = c.c.RootIndex;
				if(c.c.MoveNext()) {
					if(c.c.Value is null || !c.c.Value.MλMatch(Tokens._TASK, this, default(RObjectType))) {
						MλFailed(c.c.Value);
					} else {
						MλMatched(c.c.Value);
						taskToken = c.c.Value;
						if(c.c.MoveNext()) {
							if(c.c.Value is null || !c.c.Value.MλMatch(Tokens._GRAPH, this, default(RObjectType))) {
								MλFailed(c.c.Value);
							} else {
								MλMatched(c.c.Value);
								taskGraphToken = c.c.Value;
								c.c.SyncParent();
								return DcmKinds(taskToken, taskGraphToken);
							}
						}
					}
				}
			}
			c.c.Reset(root);

			// From here on, single-keyword kinds are matched. All of them reuse kindToken and the
			// one token read by the MoveNext below.
			Token kindToken=null;
			if(s.MλAlloc(ref c)) {
				root = c.c.RootIndex;
				// An empty fragment, with no token to read, ends the method with null before any
				// keyword is tested.
				if(!c.c.MoveNext()) {
					c.c.Reset(root);
					return null;
				}
				// Marks the position of the current token. The Rollback at the end of the method
				// returns to this mark when every single keyword has failed.
				c.c.Save();
				if(c.c.Value is null || !c.c.Value.MλMatch(Tokens._ALERT, this, default(RObjectType))) {
					MλFailed(c.c.Value);
				} else {
					MλMatched(c.c.Value);
					kindToken = c.c.Value;
					c.c.SyncParent();
					return DcmKinds(kindToken);
				}
			} else {
				// Reached only when allocation fails. No token can be read, so it rewinds and
				// returns null instead of running the keyword checks.
				c.c.Reset(root);
				return null;
			}

			// The keyword chain below tests the same current token against each keyword in turn,
			// without moving the cursor. The matched flag stops the tests after the first success.
			// Every keyword that is tested but does not match is reported through MλFailed.
			bool matched = false;
			if(!matched) {
				if(c.c.Value is null || !c.c.Value.MλMatch(AnsiTokens._DATABASE, this, default(RObjectType))) {
					MλFailed(c.c.Value);
				} else {
					MλMatched(c.c.Value);
					matched = true;
				}
			}
			if(!matched) {
				if(c.c.Value is null || !c.c.Value.MλMatch(AnsiTokens._FUNCTION, this, default(RObjectType))) {
					MλFailed(c.c.Value);
				} else {
					MλMatched(c.c.Value);
					matched = true;
				}
			}
			if(!matched) {
				if(c.c.Value is null || !c.c.Value.MλMatch(Tokens._PIPE, this, default(RObjectType))) {
					MλFailed(c.c.Value);
				} else {
					MλMatched(c.c.Value);
					matched = true;
				}
			}
			if(!matched) {
				if(c.c.Value is null || !c.c.Value.MλMatch(AnsiTokens._PROCEDURE, this, default(RObjectType))) {
					MλFailed(c.c.Value);
				} else {
					MλMatched(c.c.Value);
					matched = true;
				}
			}
			if(!matched) {
				if(c.c.Value is null || !c.c.Value.MλMatch(AnsiTokens._ROLE, this, default(RObjectType))) {
					MλFailed(c.c.Value);
				} else {
					MλMatched(c.c.Value);
					matched = true;
				}
			}
			if(!matched) {
				if(c.c.Value is null || !c.c.Value.MλMatch(AnsiTokens._SCHEMA, this, default(RObjectType))) {
					MλFailed(c.c.Value);
				} else {
					MλMatched(c.c.Value);
					matched = true;
				}
			}
			if(!matched) {
				if(c.c.Value is null || !c.c.Value.MλMatch(Tokens._SECRET, this, default(RObjectType))) {
					MλFailed(c.c.Value);
				} else {
					MλMatched(c.c.Value);
					matched = true;
				}
			}
			if(!matched) {
				if(c.c.Value is null || !c.c.Value.MλMatch(AnsiTokens._SEQUENCE, this, default(RObjectType))) {
					MλFailed(c.c.Value);
				} else {
					MλMatched(c.c.Value);
					matched = true;
				}
			}
			if(!matched) {
				if(c.c.Value is null || !c.c.Value.MλMatch(Tokens._SHARE, this, default(RObjectType))) {
					MλFailed(c.c.Value);
				} else {
					MλMatched(c.c.Value);
					matched = true;
				}
			}
			if(!matched) {
				if(c.c.Value is null || !c.c.Value.MλMatch(Tokens._STAGE, this, default(RObjectType))) {
					MλFailed(c.c.Value);
				} else {
					MλMatched(c.c.Value);
					matched = true;
				}
			}
			// STREAMLIT is tested before STREAM. Because the chain stops at the first success,
			// this order decides which of the two kinds the result reports.
			if(!matched) {
				if(c.c.Value is null || !c.c.Value.MλMatch(Tokens._STREAMLIT, this, default(RObjectType))) {
					MλFailed(c.c.Value);
				} else {
					MλMatched(c.c.Value);
					matched = true;
				}
			}
			if(!matched) {
				if(c.c.Value is null || !c.c.Value.MλMatch(Tokens._STREAM, this, default(RObjectType))) {
					MλFailed(c.c.Value);
				} else {
					MλMatched(c.c.Value);
					matched = true;
				}
			}
			if(!matched) {
				if(c.c.Value is null || !c.c.Value.MλMatch(AnsiTokens._TABLE, this, default(RObjectType))) {
					MλFailed(c.c.Value);
				} else {
					MλMatched(c.c.Value);
					matched = true;
				}
			}
			if(!matched) {
				if(c.c.Value is null || !c.c.Value.MλMatch(Tokens._TAG, this, default(RObjectType))) {
					MλFailed(c.c.Value);
				} else {
					MλMatched(c.c.Value);
					matched = true;
				}
			}
			// TASK appears here as a single kind too. It is reached only when the TASK GRAPH
			// alternative above has failed, for example when TASK is followed by something other
			// than GRAPH.
			if(!matched) {
				if(c.c.Value is null || !c.c.Value.MλMatch(Tokens._TASK, this, default(RObjectType))) {
					MλFailed(c.c.Value);
				} else {
					MλMatched(c.c.Value);
					matched = true;
				}
			}
			if(!matched) {
				if(c.c.Value is null || !c.c.Value.MλMatch(AnsiTokens._VIEW, this, default(RObjectType))) {
					MλFailed(c.c.Value);
				} else {
					MλMatched(c.c.Value);
					matched = true;
				}
			}
			if(!matched) {
				if(c.c.Value is null || !c.c.Value.MλMatch(Tokens._WAREHOUSE, this, default(RObjectType))) {
					MλFailed(c.c.Value);
				} else {
					MλMatched(c.c.Value);
					matched = true;
				}
			}

			// The token that matched is still the current value, since no test in the chain moves
			// the cursor. It becomes the only token passed to DcmKinds.
			if(matched) {
				kindToken = c.c.Value;
				c.c.SyncParent();
				return DcmKinds(kindToken);
			}
			// No keyword matched. Rollback undoes the Save above and Reset rewinds to the root, so
			// the caller sees the fragment untouched.
			c.c.Rollback();
			c.c.Reset(root);

			// Returning null tells the caller that the fragment does not start with any kind this
			// method knows.
			return null;
		}
	}
}
