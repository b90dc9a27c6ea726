using System.Collections.Generic;
using System.Collections.Immutable;
using Zenletia.Matchine.Runtime;
using Zenletia.Matchine.Runtime.Collections;
using Zenletia.Matchine.Runtime.Matcher;

using Zenletia.Parsers.Coco;
using Zenletia.Common.Tools.Parser;
using Tokens = Miberia.AnsiSql.Parser.Tokens;
using SqlAst = Miberia.AnsiSql.AST;
using RelationalTables = Miberia.AnsiSql.Parser;
using AnsiSql = Miberia.AnsiSql.Parser;
using OraAst = Miberia.Ora.Sql.Ast;




namespace Miberia.Ora.Parser
{
    using static Zenletia.Matchine.Runtime.FailTest.AnyTypeButStructMatch.MatcherOps;
    using static Zenletia.Matchine.Runtime.MatcherOps;
	public partial class OraParser
	{
		/// <summary>
		/// Parses the collation keyword followed by a name. The name is required, so the keyword
		/// alone fails the rule.
		/// </summary>
		protected virtual OraAst.OraCollation Collation(in Fragment<Token> s)
		{
			CursorForFragment<Token> c = default;
			int rootIndex=0;
				Token collationToken = null;
				SqlAst.SqlName name=null;
				SqlAst.SqlName _name=null;


			if(s.MλAlloc(ref c))
			{
				rootIndex = c.RootIndex;
				if(c.MoveNext())
				{
					if(!/* Matcher 1 */(c.Value != null && c.Value.MλMatch(/* 2 */Tokens._COLLATION,this,default)))
					{
						/* Invocation 4 would be inlined, but generation is turned off for SubMatchers */MλFailed(/* 3 */c.Value);
					}
					else
					{
						/* Invocation 4 would be inlined, but generation is turned off for SubMatchers */MλMatched(/* 3 */c.Value);
						/* Invocation 5 */ collationToken = /* 6 */c.Value;
						c.Save();
								var aux_s = c.CreateFragment();
						/* Invocation 7 */ name = /* 8 */Name(/* 9 */ref aux_s);;
						if(/* Invocation 10 */ MλIsFail(name))
						{
							// Rollback drops the name attempt. The reset that follows then drops
							// the keyword too, so the caller sees no tokens consumed.
							c.Rollback();
						}
						else
						{
							// Sync moves this cursor past the tokens Name consumed. Commit
							// discards the saved point, so no later rollback undoes them.
							c.Sync();
						c.Commit();
						/* Invocation 11 */ _name = /* 12 */name;
						goto next;
						}
					}
				}
			}
			c.Reset(rootIndex);
			goto fail;

			next:
						c.SyncParent();
			return CreateCollation(collationToken, _name);
			fail:
						return default;
		}


		protected override SqlAst.SqlDefaultClause DefaultClause(in Fragment<Token> s)
		{
			CursorForFragment<Token> c = default;
			uint m = default;
			int rootIndex=0;
				Token defaultToken = null;
					OraAst.OraOnNull onNull=null;
					OraAst.OraOnNull _onNull=null;
					SqlAst.SqlDefaultOption defaultOption=null;
					SqlAst.SqlDefaultOption _defaultOption=null;
			OraAst.OraOnNull onNull1=_onNull;


			if(!s.MλAlloc(ref c)) {goto fail_0;}
			rootIndex = c.RootIndex;
			if(!c.MoveNext()) {goto fail;}
			// DEFAULT must be the first token; nothing else in the clause is tried without it.
			if(!/* Matcher 13 */(c.Value != null && c.Value.MλMatch(/* 14 */Tokens._DEFAULT,this,default)))
			{
						/* Invocation 16 would be inlined, but generation is turned off for SubMatchers */MλFailed(/* 15 */c.Value);
						goto fail;
			}
			/* Invocation 16 would be inlined, but generation is turned off for SubMatchers */MλMatched(/* 15 */c.Value);
						/* Invocation 17 */ defaultToken = /* 18 */c.Value;
			c.Save();
					// 4294967294u is ~1u. Clearing bit 0 marks that the "no ON NULL" alternative
					// has not been tried yet, so fail_0 can still retry once.
					m &= 4294967294u;
					{
									// Keep the ON NULL binding from before the attempt, so a retry
									// without ON NULL starts from the same state.
									onNull1 = _onNull;
					}
			c.Save();
						var aux_s = c.CreateFragment();
			/* Invocation 19 */ onNull = /* 20 */OnNull(/* 21 */in aux_s);;
			if(/* Invocation 22 */ MλIsFail(onNull))
			{
						c.Rollback();
						// ON NULL is optional. Its failure goes to fail_0, which restores the
						// cursor to just after DEFAULT and goes on to DefaultOption.
						goto fail_0;
			}
						c.Sync();
			c.Commit();
			/* Invocation 23 */ _onNull = /* 24 */onNull;
			next_0:
						c.Save();
						var aux_s_0 = c.CreateFragment();
			/* Invocation 25 */ defaultOption = /* 26 */DefaultOption(/* 27 */ref aux_s_0);;
			// The default value itself is required. If it fails after ON NULL matched, fail_0 runs
			// once more without ON NULL. If bit 0 is already set, the whole clause fails.
			if(/* Invocation 28 */ MλIsFail(defaultOption))
			{
						c.Rollback();
			}
			else {
						c.Sync();
			c.Commit();
			/* Invocation 29 */ _defaultOption = /* 30 */defaultOption;
			goto next;
			}
			// This runs at most once per call: bit 0 is set before the retry, so a second failure
			// falls through to the reset.
			fail_0:
				if((m & 1u) == 0u)
									{
										m |= 1u;
										// Restore returns to the position saved right after
										// DEFAULT, so the ON NULL tokens are read again as part of
										// the default option.
										c.Restore();
										/* Invocation 23 */ _onNull = /* 24 */onNull1;
							goto next_0;
					}
			c.Rollback();
			fail:
			c.Reset(rootIndex);
			goto fail_1;

			next:
						c.SyncParent();
			return CreateDefaultClause(defaultToken, _onNull, _defaultOption);
			fail_1:
						return default;
		}


		/// <summary>
		/// Both ON and NULL must appear, in that order. A lone ON fails and is reset, so the caller
		/// can read it differently.
		/// </summary>
		protected virtual OraAst.OraOnNull OnNull(in Fragment<Token> s)
		{
			CursorForFragment<Token> c = default;
			int rootIndex=0;
				Token onToken = null;
				Token nullToken = null;


			if(s.MλAlloc(ref c))
			{
				rootIndex = c.RootIndex;
				if(c.MoveNext())
				{
					if(!/* Matcher 31 */(c.Value != null && c.Value.MλMatch(/* 32 */Tokens._ON,this,default)))
					{
						/* Invocation 34 would be inlined, but generation is turned off for SubMatchers */MλFailed(/* 33 */c.Value);
					}
					else
					{
						/* Invocation 34 would be inlined, but generation is turned off for SubMatchers */MλMatched(/* 33 */c.Value);
						/* Invocation 35 */ onToken = /* 36 */c.Value;
						if(c.MoveNext())
						{
							if(!/* Matcher 37 */(c.Value != null && c.Value.MλMatch(/* 38 */Tokens._NULL,this,default)))
							{
								/* Invocation 40 would be inlined, but generation is turned off for SubMatchers */MλFailed(/* 39 */c.Value);
							}
							else
							{
								/* Invocation 40 would be inlined, but generation is turned off for SubMatchers */MλMatched(/* 39 */c.Value);
								/* Invocation 41 */ nullToken = /* 42 */c.Value;
								goto next;
							}
						}
					}
				}
			}
			c.Reset(rootIndex);
			goto fail;

			next:
						c.SyncParent();
			return CreateOnNull(onToken, nullToken);
			fail:
						return default;
		}

		#region Oracle 12.1 stuff

		protected override SqlAst.SqlGeneratedClauseValue GeneratedAsIdentity(in Fragment<Token> s)
		{
			CursorForFragment<Token> c = default;
			uint m = default;
			int rootIndex=0;
				Token asToken = null;
				Token identityToken = null;
				OraAst.OraIdentitySequenceOptions options=null;
				OraAst.OraIdentitySequenceOptions _options=null;
					OraAst.OraIdentitySequenceOptions options1=default;
					options1 = _options;


			if(s.MλAlloc(ref c)) {
			rootIndex = c.RootIndex;
			if(!c.MoveNext()) {goto fail;}
			if(!/* Matcher 43 */(c.Value != null && c.Value.MλMatch(/* 44 */Tokens._AS,this,default)))
			{
						/* Invocation 46 would be inlined, but generation is turned off for SubMatchers */MλFailed(/* 45 */c.Value);
						goto fail;
			}
			/* Invocation 46 would be inlined, but generation is turned off for SubMatchers */MλMatched(/* 45 */c.Value);
						/* Invocation 47 */ asToken = /* 48 */c.Value;
			if(!c.MoveNext()) {goto fail;}
			if(!/* Matcher 49 */(c.Value != null && c.Value.MλMatch(/* 50 */Tokens._IDENTITY,this,default)))
			{
						/* Invocation 52 would be inlined, but generation is turned off for SubMatchers */MλFailed(/* 51 */c.Value);
						goto fail;
			}
			/* Invocation 52 would be inlined, but generation is turned off for SubMatchers */MλMatched(/* 51 */c.Value);
						/* Invocation 53 */ identityToken = /* 54 */c.Value;
			c.Save();
					// Clears bit 0 (~1u) so the "no sequence options" alternative can be taken
					// once.
					m &= 4294967294u;
					{
									options1 = _options;
					}
			c.Save();
						var aux_s = c.CreateFragment();
			/* Invocation 55 */ options = /* 56 */IdentitySequenceOptions(/* 57 */in aux_s);;
			// The sequence options after AS IDENTITY are optional. On failure, the code below
			// keeps AS IDENTITY alone and restores the earlier options binding.
			if(/* Invocation 58 */ MλIsFail(options))
			{
						c.Rollback();
			}
			else {
						c.Sync();
			c.Commit();
			/* Invocation 59 */ _options = /* 60 */options;
			goto next;
			}
			}
				// Only reached after a failed options attempt. It accepts AS IDENTITY with no
				// options instead of failing the rule.
				if((m & 1u) == 0u)
									{
										m |= 1u;
										c.Restore();
										/* Invocation 59 */ _options = /* 60 */options1;
							goto next;
					}
			c.Rollback();
			// Both AS and IDENTITY are required. Without them, the base platform's rule gets the
			// same fragment.
			fail:
			c.Reset(rootIndex);
			goto fail_1;

			next:
						c.SyncParent();
			return CreateGeneratedAsIdentity(asToken, identityToken, _options);
			fail_1:
						return base.GeneratedAsIdentity(in s);
		}


		protected override SqlAst.SqlByDefault ByDefault(in Fragment<Token> s)
		{
			CursorForFragment<Token> c = default;
			uint m = default;
			int rootIndex=0;
				Token byToken = null;
				Token defaultToken = null;
				OraAst.OraOnNull onNull=null;
				OraAst.OraOnNull _onNull=null;
					OraAst.OraOnNull onNull1=default;
					onNull1 = _onNull;


			if(s.MλAlloc(ref c)) {
			rootIndex = c.RootIndex;
			if(!c.MoveNext()) {goto fail;}
			if(!/* Matcher 61 */(c.Value != null && c.Value.MλMatch(/* 62 */Tokens._BY,this,default)))
			{
						/* Invocation 64 would be inlined, but generation is turned off for SubMatchers */MλFailed(/* 63 */c.Value);
						goto fail;
			}
			/* Invocation 64 would be inlined, but generation is turned off for SubMatchers */MλMatched(/* 63 */c.Value);
						/* Invocation 65 */ byToken = /* 66 */c.Value;
			if(!c.MoveNext()) {goto fail;}
			if(!/* Matcher 67 */(c.Value != null && c.Value.MλMatch(/* 68 */Tokens._DEFAULT,this,default)))
			{
						/* Invocation 70 would be inlined, but generation is turned off for SubMatchers */MλFailed(/* 69 */c.Value);
						goto fail;
			}
			/* Invocation 70 would be inlined, but generation is turned off for SubMatchers */MλMatched(/* 69 */c.Value);
						/* Invocation 71 */ defaultToken = /* 72 */c.Value;
			c.Save();
					// Clears bit 0 (~1u) so BY DEFAULT may be accepted without ON NULL, at most
					// once.
					m &= 4294967294u;
					{
									onNull1 = _onNull;
					}
			c.Save();
						var aux_s = c.CreateFragment();
			/* Invocation 73 */ onNull = /* 74 */OnNull(/* 75 */in aux_s);;
			// ON NULL after BY DEFAULT is optional. A failed match falls back to plain BY DEFAULT
			// with the restored binding.
			if(/* Invocation 76 */ MλIsFail(onNull))
			{
						c.Rollback();
			}
			else {
						c.Sync();
			c.Commit();
			/* Invocation 77 */ _onNull = /* 78 */onNull;
			goto next;
			}
			}
				if((m & 1u) == 0u)
									{
										m |= 1u;
										c.Restore();
										/* Invocation 77 */ _onNull = /* 78 */onNull1;
							goto next;
					}
			c.Rollback();
			fail:
			c.Reset(rootIndex);
			goto fail_1;

			next:
						c.SyncParent();
			return CreateByDefault(byToken, defaultToken, _onNull);
			fail_1:
						return default;
		}


		protected virtual OraAst.OraIdentitySequenceOptions IdentitySequenceOptions(in Fragment<Token> s)
		{
			CursorForFragment<Token> c = default;
			uint m = default;
			int rootIndex=0;
				Token lpar = null;
				SqlAst.ISqlCommonSequenceGeneratorOption option=null;
				IList<SqlAst.ISqlCommonSequenceGeneratorOption> options=null;
				Token rpar = null;
					Token rpar1=default;
			int count=default;

			rpar1 = rpar;
				Token lpar1=lpar;


			// Bit 4 marks the "no opening parenthesis" alternative as taken, bit 2 marks that at
			// least one option matched, and bit 1 marks the "no closing parenthesis" alternative.
			if(!s.MλAlloc(ref c))
			{goto fail_0;}
				rootIndex = c.RootIndex;
				c.Save();
				// The opening parenthesis is optional. At end of input, bit 4 is set so that
				// alternative is not retried.
				if(!c.MoveNext())
				{m |= 4u;}
				else
				{
					// 4294967291u is ~4u. It re-arms the retry that skips "(" if a later part
					// fails.
					m &= 4294967291u;
					{
						lpar1 = lpar;
					}
					if(!/* Matcher 79 */(c.Value != null && c.Value.MλMatch(/* 80 */Tokens._LPAR,this,default)))
					{
						/* Invocation 82 would be inlined, but generation is turned off for SubMatchers */MλFailed(/* 81 */c.Value);
						goto fail_1;
					}
					/* Invocation 82 would be inlined, but generation is turned off for SubMatchers */MλMatched(/* 81 */c.Value);
						/* Invocation 83 */ lpar = /* 84 */c.Value;
				}
			// 4294967293u is ~2u. The option count starts again as "none matched yet", which
			// matters after the retry without "(".
			fail:
				m &= 4294967293u;
				// count records the list length before each attempt. SetLength below trims a
				// partial entry back to it. For example, two options matched gives count 2.
				count = options == null?0:options.Count;
			next:
				c.Save();
						var aux_s = c.CreateFragment();
			/* Invocation 85 */ option = /* 86 */CommonSequenceGeneratorOption(/* 87 */ref aux_s);;
			if(/* Invocation 88 */ MλIsFail(option))
			{
						c.Rollback();
						goto fail2;
			}
						c.Sync();
			c.Commit();
			/* Invocation 89 */ AddBinding(ref options, /* 90 */option);
			m |= 2u;
						count = options == null?0:options.Count;
			goto next;

			// At least one option is required. If none matched, the only way left is the retry
			// without "(" through fail_1.
			fail2:
				if((m & 2u) == 0u)
				{goto fail_1;}

				/* Invocation 89 */ SetLength(options, count);
			c.Save();
			if(!c.MoveNext())
			{
				m |= 1u;
				goto next_0;
			}
			m &= 4294967294u;
			{
				rpar1 = rpar;
			}
			// ")" is only looked for when "(" was matched. An unopened list never consumes a
			// closing parenthesis.
			if(lpar != null)
			{
				if(!/* Matcher 91 */(c.Value != null && c.Value.MλMatch(/* 92 */Tokens._RPAR,this,default)))
				{
					/* Invocation 94 would be inlined, but generation is turned off for SubMatchers */MλFailed(/* 93 */c.Value);
				}
				else
				{
					/* Invocation 94 would be inlined, but generation is turned off for SubMatchers */MλMatched(/* 93 */c.Value);
						/* Invocation 95 */ rpar = /* 96 */c.Value;
						goto next_0;
				}
			}
				// A missing or unmatched ")" is accepted once. The cursor is restored to before
				// it, so the token stays for the caller.
				fail_0:
					if((m & 1u) == 0u)
									{
										c.Restore();
										m |= 1u;
										/* Invocation 97 */ rpar = /* 98 */rpar1;
							goto next_0;
					}
			c.Rollback();
				// Retried only once because of bit 4. The second pass parses the options without a
				// leading "(".
				fail_1:
				if((m & 4u) == 0u)
									{
										c.Restore();
										m |= 4u;
										/* Invocation 99 */ lpar = /* 100 */lpar1;
							goto fail;
					}
			c.Rollback();
			c.Reset(rootIndex);
			goto fail_2;

			next_0:
						c.SyncParent();
			return CreateIdentitySequenceOptions(lpar, options, rpar);
			fail_2:
						return default;
		}


		/// <summary>
		/// The alternatives are tried in a fixed order: START WITH, then the single keyword
		/// options, then SCALE/SHARD, and only then the base platform's options. Oracle forms win
		/// when the base rule could also match.
		/// </summary>
		protected override SqlAst.ISqlCommonSequenceGeneratorOption CommonSequenceGeneratorOption(in Fragment<Token> s)
		{
			CursorForFragment<Token> c = default;
			int rootIndex=0;
				OraAst.OraIdentityStartWithOption option=null;
				OraAst.OraIdentityStartWithOption _option=null;


			if(s.MλAlloc(ref c))
			{
				rootIndex = c.RootIndex;
				c.Save();
						var aux_s = c.CreateFragment();
				/* Invocation 101 */ option = /* 102 */IdentityStartWithOption(/* 103 */in aux_s);;
				if(/* Invocation 104 */ MλIsFail(option))
				{
					c.Rollback();
				}
				else
				{
						c.Sync();
					c.Commit();
					/* Invocation 105 */ _option = /* 106 */option;
						goto next;
				}
			}
			// Reset to the root so the next alternative starts from the same first token.
			c.Reset(rootIndex);
			goto next_0;

			next:
						c.SyncParent();
			return _option;
			next_0:
				int rootIndex_0=rootIndex;
				OraAst.OraCommonSequence sequence=null;
				OraAst.OraCommonSequence _sequence=null;


			if(s.MλAlloc(ref c))
			{
				rootIndex_0 = c.RootIndex;
				c.Save();
						var aux_s_0 = c.CreateFragment();
				/* Invocation 107 */ sequence = /* 108 */CommonSequence(/* 109 */in aux_s_0);;
				if(/* Invocation 110 */ MλIsFail(sequence))
				{
					c.Rollback();
				}
				else
				{
						c.Sync();
					c.Commit();
					/* Invocation 111 */ _sequence = /* 112 */sequence;
						goto next_1;
				}
			}
			c.Reset(rootIndex_0);
			goto next_2;

			next_1:
						c.SyncParent();
			return _sequence;
			next_2:
				int rootIndex_1=rootIndex_0;
				OraAst.OraCommonSequenceScaleShardOption shardOptions=null;
				OraAst.OraCommonSequenceScaleShardOption _shardOptions=null;


			if(s.MλAlloc(ref c))
			{
				rootIndex_1 = c.RootIndex;
				c.Save();
						var aux_s_1 = c.CreateFragment();
				/* Invocation 113 */ shardOptions = /* 114 */CommonSequenceScaleShardOption(/* 115 */in aux_s_1);;
				if(/* Invocation 116 */ MλIsFail(shardOptions))
				{
					c.Rollback();
				}
				else
				{
						c.Sync();
					c.Commit();
					/* Invocation 117 */ _shardOptions = /* 118 */shardOptions;
						goto next_3;
				}
			}
			c.Reset(rootIndex_1);
			goto next_4;

			next_3:
						c.SyncParent();
			return _shardOptions;
			next_4:
				return base.CommonSequenceGeneratorOption(in s);
		}


		/// <summary>
		/// Parses SCALE or SHARD followed by EXTEND or NOEXTEND. Both keywords end up in scaleToken
		/// and scaleKind.
		/// </summary>
		protected virtual OraAst.OraCommonSequenceScaleShardOption CommonSequenceScaleShardOption(in Fragment<Token> s)
		{
			CursorForFragment<Token> c = default;
			uint m = default;
			int rootIndex=0;
				Token scaleToken = null;
				Token scaleKind = null;


			if(!s.MλAlloc(ref c))
			{goto rule_scale_2;}
			rootIndex = c.RootIndex;
			if(!c.MoveNext())
			{goto rule_scale;}
			c.Save();
			// Clears bit 1 (~2u) so SHARD is tried once if SCALE does not match.
			m &= 4294967293u;
			if(!/* Matcher 119 */(c.Value != null && c.Value.MλMatch(/* 120 */Tokens._SCALE,this,default)))
			{
				/* Invocation 122 would be inlined, but generation is turned off for SubMatchers */MλFailed(/* 121 */c.Value);
				goto alternative_1;
			}
			/* Invocation 122 would be inlined, but generation is turned off for SubMatchers */MλMatched(/* 121 */c.Value);
						fail_0:
				/* Invocation 123 */ scaleToken = /* 124 */c.Value;
			if(!c.MoveNext())
			{goto rule_scale_0;}
			c.Save();
			// Clears bit 0 (~1u) so NOEXTEND is tried once after EXTEND fails.
			m &= 4294967294u;
			if(!/* Matcher 125 */(c.Value != null && c.Value.MλMatch(/* 126 */Tokens._EXTEND,this,default)))
			{
				/* Invocation 128 would be inlined, but generation is turned off for SubMatchers */MλFailed(/* 127 */c.Value);
				goto fail_1;
			}
			/* Invocation 128 would be inlined, but generation is turned off for SubMatchers */MλMatched(/* 127 */c.Value);
				/* Invocation 129 */ scaleKind = /* 130 */c.Value;
			goto rule_scale_1;
			fail_1:
				
				if((m & 1u) == 0u)
				{
					m |= 1u;
					if(!/* Matcher 131 */(c.Value != null && c.Value.MλMatch(/* 132 */Tokens._NOEXTEND,this,default)))
					{
						/* Invocation 134 would be inlined, but generation is turned off for SubMatchers */MλFailed(/* 133 */c.Value);
					}
					else
					{
						/* Invocation 134 would be inlined, but generation is turned off for SubMatchers */MλMatched(/* 133 */c.Value);
						/* Invocation 129 */ scaleKind = /* 130 */c.Value;
						goto rule_scale_1;
					}
				}
			c.Rollback();
			rule_scale_0:
			c.Restore();
			alternative_1:
				if((m & 2u) == 0u)
				{
					m |= 2u;
					if(!/* Matcher 135 */(c.Value != null && c.Value.MλMatch(/* 136 */Tokens._SHARD,this,default)))
					{
						/* Invocation 138 would be inlined, but generation is turned off for SubMatchers */MλFailed(/* 137 */c.Value);
					}
					else
					{
						/* Invocation 138 would be inlined, but generation is turned off for SubMatchers */MλMatched(/* 137 */c.Value);
						/* Invocation 123 */ scaleToken = /* 124 */c.Value;
						goto fail_0;
					}
				}
			c.Rollback();
			rule_scale:
			c.Reset(rootIndex);
			goto fail_2;
			rule_scale_2:
			c.Restore();
			goto fail_1;

			rule_scale_1:
			c.SyncParent();
			return CreateCommonSequenceScaleShardOption(scaleToken, scaleKind);
			fail_2:
				return default;
		}



		/// <summary>
		/// Matches exactly one keyword out of KEEP, NOKEEP, SESSION, GLOBAL, NOSCALE, NOSHARD and
		/// NOPARTITION, and stores it in keepToken.
		/// </summary>
		protected virtual OraAst.OraCommonSequence CommonSequence(in Fragment<Token> s)
		{
			CursorForFragment<Token> c = default;
			uint m = default;
			int rootIndex=0;
				Token keepToken = null;

			if(!s.MλAlloc(ref c))
			{goto rule_keep;}
			rootIndex = c.RootIndex;
			if(!c.MoveNext())
			{goto fail_0;}
			c.Save();
			// These masks are ~32u, ~16u, ~8u, ~4u, ~2u and ~1u. They clear one bit per
			// alternative, so each keyword is tried once on the same token.
			m &= 4294967263u;
			m &= 4294967279u;
			m &= 4294967287u;
			m &= 4294967291u;
			m &= 4294967293u;
			m &= 4294967294u;
			if(!/* Matcher 139 */(c.Value != null && c.Value.MλMatch(/* 140 */Tokens._KEEP,this,default)))
			{
				/* Invocation 142 would be inlined, but generation is turned off for SubMatchers */MλFailed(/* 141 */c.Value);
				goto alternative_5;
			}
			/* Invocation 142 would be inlined, but generation is turned off for SubMatchers */MλMatched(/* 141 */c.Value);
				/* Invocation 143 */ keepToken = /* 144 */c.Value;
			goto rule_keep_0;
			alternative_5:
				if((m & 1u) == 0u)
				{
					m |= 1u;
					if(!/* Matcher 145 */(c.Value != null && c.Value.MλMatch(/* 146 */Tokens._NOKEEP,this,default)))
					{
						/* Invocation 148 would be inlined, but generation is turned off for SubMatchers */MλFailed(/* 147 */c.Value);
					}
					else
					{
						/* Invocation 148 would be inlined, but generation is turned off for SubMatchers */MλMatched(/* 147 */c.Value);
						/* Invocation 143 */ keepToken = /* 144 */c.Value;
						goto rule_keep_0;
					}
				}
				if((m & 2u) == 0u)
				{
					m |= 2u;
					if(!/* Matcher 149 */(c.Value != null && c.Value.MλMatch(/* 150 */Tokens._SESSION,this,default)))
					{
						/* Invocation 152 would be inlined, but generation is turned off for SubMatchers */MλFailed(/* 151 */c.Value);
					}
					else
					{
						/* Invocation 152 would be inlined, but generation is turned off for SubMatchers */MλMatched(/* 151 */c.Value);
						/* Invocation 143 */ keepToken = /* 144 */c.Value;
						goto rule_keep_0;
					}
				}
				if((m & 4u) == 0u)
				{
					m |= 4u;
					if(!/* Matcher 153 */(c.Value != null && c.Value.MλMatch(/* 154 */Tokens._GLOBAL,this,default)))
					{
						/* Invocation 156 would be inlined, but generation is turned off for SubMatchers */MλFailed(/* 155 */c.Value);
					}
					else
					{
						/* Invocation 156 would be inlined, but generation is turned off for SubMatchers */MλMatched(/* 155 */c.Value);
						/* Invocation 143 */ keepToken = /* 144 */c.Value;
						goto rule_keep_0;
					}
				}
				if((m & 8u) == 0u)
				{
					m |= 8u;
					if(!/* Matcher 157 */(c.Value != null && c.Value.MλMatch(/* 158 */Tokens._NOSCALE,this,default)))
					{
						/* Invocation 160 would be inlined, but generation is turned off for SubMatchers */MλFailed(/* 159 */c.Value);
					}
					else
					{
						/* Invocation 160 would be inlined, but generation is turned off for SubMatchers */MλMatched(/* 159 */c.Value);
						/* Invocation 143 */ keepToken = /* 144 */c.Value;
						goto rule_keep_0;
					}
				}
				if((m & 16u) == 0u)
				{
					m |= 16u;
					if(!/* Matcher 161 */(c.Value != null && c.Value.MλMatch(/* 162 */Tokens._NOSHARD,this,default)))
					{
						/* Invocation 164 would be inlined, but generation is turned off for SubMatchers */MλFailed(/* 163 */c.Value);
					}
					else
					{
						/* Invocation 164 would be inlined, but generation is turned off for SubMatchers */MλMatched(/* 163 */c.Value);
						/* Invocation 143 */ keepToken = /* 144 */c.Value;
						goto rule_keep_0;
					}
				}
				if((m & 32u) == 0u)
				{
					m |= 32u;
					if(!/* Matcher 165 */(c.Value != null && c.Value.MλMatch(/* 166 */Tokens._NOPARTITION,this,default)))
					{
						/* Invocation 168 would be inlined, but generation is turned off for SubMatchers */MλFailed(/* 167 */c.Value);
					}
					else
					{
						/* Invocation 168 would be inlined, but generation is turned off for SubMatchers */MλMatched(/* 167 */c.Value);
						/* Invocation 143 */ keepToken = /* 144 */c.Value;
						goto rule_keep_0;
					}
				}
					// None of the seven keywords matched, so the rule fails without consuming
					// input.
					c.Rollback();
			fail_0:
			c.Reset(rootIndex);
			goto fail_1;
			rule_keep:
			c.Restore();
			goto alternative_5;

			rule_keep_0:
			c.SyncParent();
			return CreateCommonSequence(keepToken);
			fail_1:
				return default;
		}

		#endregion
	}
}
