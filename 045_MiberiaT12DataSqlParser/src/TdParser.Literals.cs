/*
 * Recognises the dialect's literal forms on top of the base SqlParser: CURRENT_TIMESTAMP with a
 * precision, PERIOD values, hexadecimal literals, approximate numerics with an exponent, and
 * character strings with character-set markers. Each rule allocates a cursor over its input
 * fragment, records the root index, reads tokens with MoveNext and reports each token comparison
 * through MλMatched or MλFailed. A sub-rule is called on a fragment created from the cursor after
 * Save, followed by Rollback if it fails, or by Sync and Commit if it succeeds. A successful rule
 * calls SyncParent and returns a node from a Create factory; a failed one calls Reset with its
 * recorded index and returns null. LiteralExpression tries the dialect forms in a fixed order
 * before deferring to the base rule.
 */
using Miberia.AnsiSql.AST;
using Miberia.AnsiSql.Parser;
using Miberia.T12Data.Sql.Ast;
using Zenletia.Matchine.Runtime;
using Zenletia.Matchine.Runtime.Matcher;
using Zenletia.Matchine.Runtime.Collections;
using Zenletia.Parsers.Coco;
using Zenletia.Matchine.Runtime.FailTest.AnyTypeButStructMatch;
using AnsiTokens = Miberia.AnsiSql.Parser.Tokens;
using MatcherOps = Zenletia.Matchine.Runtime.FailTest.AnyTypeButStructMatch.MatcherOps;


namespace Miberia.T12Data.Sql.Parser
{
  
		public partial class TdParser : SqlParser
		{

			/// <summary>
			/// Accepts only the full form CURRENT_TIMESTAMP ( literal ), where all four parts are
			/// required. A bare CURRENT_TIMESTAMP with no parentheses makes this rule return null.
			/// </summary>
			protected virtual TdCurrentTimestampLiteral CurrentTimestampLiteral(in Fragment<Token> s)
			{
				CursorForFragment<Token> λ = default(CursorForFragment<Token>);
				int start = 0;
				Token currentTimestamp = null, leftParen = null, rightParen = null;
				SqlLiteral precision = null;
				if ( s.MλAlloc(ref λ) )
				{
					start = λ.c.RootIndex;
					if ( λ.c.MoveNext() )
					{
						if ( λ.c.Value != null && λ.c.Value.MλMatch(AnsiTokens._CURRENT_TIMESTAMP, this, default(RObjectType)) )
						{
							MλMatched(λ.c.Value);
							currentTimestamp = λ.c.Value;
							if ( λ.c.MoveNext() )
							{
								if ( λ.c.Value != null && λ.c.Value.MλMatch(AnsiTokens._LPAR, this, default(RObjectType)) )
								{
									MλMatched(λ.c.Value);
									leftParen = λ.c.Value;
									// The precision is parsed by the general Literal rule, so any
									// literal is accepted here, not only an integer.
									λ.c.Save();
									Fragment<Token> fragment = λ.c.CreateFragment();
									precision = Literal(fragment);
									// If the precision fails, no MλFailed is reported for it;
									// control falls through to the shared Reset at the end.
									if ( MatcherOps.MλIsFail(precision) )
									{
										λ.c.Rollback();
									}
									else
									{
										λ.c.Sync();
										λ.c.Commit();
										if ( λ.c.MoveNext() )
										{
											if ( λ.c.Value != null && λ.c.Value.MλMatch(AnsiTokens._RPAR, this, default(RObjectType)) )
											{
												MλMatched(λ.c.Value);
												rightParen = λ.c.Value;
												λ.c.SyncParent();
												return CreateCurrentTimestampLiteral(currentTimestamp, leftParen, precision, rightParen);
											}
											MλFailed(λ.c.Value);
										}
									}
								}
								else
								{
									MλFailed(λ.c.Value);
								}
							}
						}
						else
						{
							MλFailed(λ.c.Value);
						}
					}
				}
				// Every failure path reaches this point, so the caller receives null and the
				// cursor is reset to the index recorded on entry.
				λ.c.Reset(start);
				return null;
			}
			/// <summary>
			/// Matches the PERIOD token followed by a literal expression, and passes both to
			/// CreatePeriodLiteral.
			/// </summary>
			protected virtual TdPeriodLiteral PeriodLiteral(in Fragment<Token> s)
			{
				CursorForFragment<Token> λ = default(CursorForFragment<Token>);
				int start = 0;
				Token period = null;
				if ( s.MλAlloc(ref λ) )
				{
					start = λ.c.RootIndex;
					if ( λ.c.MoveNext() )
					{
						if ( λ.c.Value != null && λ.c.Value.MλMatch(AnsiTokens._PERIOD, this, default(RObjectType)) )
						{
							MλMatched(λ.c.Value);
							period = λ.c.Value;
							λ.c.Save();
							Fragment<Token> fragment = λ.c.CreateFragment();
							// The value goes through the overridden LiteralExpression, so it may
							// be any of the dialect forms or a base literal.
							SqlExpr value = LiteralExpression(fragment);
							if ( MatcherOps.MλIsFail(value) )
							{
								λ.c.Rollback();
							}
							else
							{
								λ.c.Sync();
								λ.c.Commit();
								λ.c.SyncParent();
								return CreatePeriodLiteral(period, value);
							}
						}
						else
						{
							MλFailed(λ.c.Value);
						}
					}
				}
				λ.c.Reset(start);
				return null;
			}
			/// <summary>
			/// Ordered choice in which the first alternative that succeeds wins, and there is no
			/// longest-match comparison. Each attempt allocates a fresh cursor from s and resets on
			/// failure, so every alternative starts at the same token.
			/// </summary>
			protected override SqlExpr LiteralExpression(in Fragment<Token> s)
			{
				CursorForFragment<Token> λ = default(CursorForFragment<Token>);
				int start = 0;
				Fragment<Token> fragment;
				if ( s.MλAlloc(ref λ) )
				{
					start = λ.c.RootIndex;
					λ.c.Save();
					fragment = λ.c.CreateFragment();
					SqlExpr nullLiteral = NullLiteral(fragment);
					if ( MatcherOps.MλIsFail(nullLiteral) )
					{
						λ.c.Rollback();
					}
					else
					{
						λ.c.Sync();
						λ.c.Commit();
						λ.c.SyncParent();
						return nullLiteral;
					}
				}
				// Hexadecimal forms begin with a string token followed by a type marker, so they
				// are tried before the character-string rule.
				λ.c.Reset(start);

				if ( s.MλAlloc(ref λ) )
				{
					start = λ.c.RootIndex;
					λ.c.Save();
					fragment = λ.c.CreateFragment();
					SqlExpr hexadecimal = HexadecimalLiteral(fragment);
					if ( MatcherOps.MλIsFail(hexadecimal) )
					{
						λ.c.Rollback();
					}
					else
					{
						λ.c.Sync();
						λ.c.Commit();
						λ.c.SyncParent();
						return hexadecimal;
					}
				}
				λ.c.Reset(start);

				if ( s.MλAlloc(ref λ) )
				{
					start = λ.c.RootIndex;
					λ.c.Save();
					fragment = λ.c.CreateFragment();
					SqlExpr approximateNumeric = ApproximateNumericLiteral(fragment);
					if ( MatcherOps.MλIsFail(approximateNumeric) )
					{
						λ.c.Rollback();
					}
					else
					{
						λ.c.Sync();
						λ.c.Commit();
						λ.c.SyncParent();
						return approximateNumeric;
					}
				}
				λ.c.Reset(start);

				if ( s.MλAlloc(ref λ) )
				{
					start = λ.c.RootIndex;
					λ.c.Save();
					fragment = λ.c.CreateFragment();
					// Passing true means a plain quoted string with no character-set keyword is
					// rejected here and left for the base rule.
					SqlExpr characterString = CharacterStringLiteral(fragment, true);
					if ( MatcherOps.MλIsFail(characterString) )
					{
						λ.c.Rollback();
					}
					else
					{
						λ.c.Sync();
						λ.c.Commit();
						λ.c.SyncParent();
						return characterString;
					}
				}
				λ.c.Reset(start);
				// Reached only when none of the four dialect forms matched; the base rule receives
				// the original fragment s.
				return base.LiteralExpression(s);
			}
			/// <summary>
			/// Tries three shapes in order: a hexadecimal character literal, a single
			/// CHARSETSUFFIXEDSTRING token, and an optional character-set keyword followed by a
			/// string token. The suffixed-token shape is accepted whatever requiredCharacterSet
			/// says.
			/// </summary>
			protected virtual SqlExpr CharacterStringLiteral(in Fragment<Token> s, bool requiredCharacterSet)
			{
				CursorForFragment<Token> λ = default(CursorForFragment<Token>);
				int start = 0;
				int outerStart = 0;
				Fragment<Token> fragment;
				if ( s.MλAlloc(ref λ) )
				{
					start = λ.c.RootIndex;
					λ.c.Save();
					fragment = λ.c.CreateFragment();
					SqlExpr hexadecimalCharacter = HexadecimalCharacterLiteral(fragment);
					if ( MatcherOps.MλIsFail(hexadecimalCharacter) )
					{
						λ.c.Rollback();
					}
					else
					{
						λ.c.Sync();
						λ.c.Commit();
						λ.c.SyncParent();
						return hexadecimalCharacter;
					}
				}
				λ.c.Reset(start);

				// The suffixed string is one token, so it is converted by CreateLiteral directly
				// without a sub-rule call.
				if ( s.MλAlloc(ref λ) )
				{
					start = λ.c.RootIndex;
					if ( λ.c.MoveNext() )
					{
						if ( λ.c.Value != null && λ.c.Value.MλMatch(Tokens._CHARSETSUFFIXEDSTRING, this, default(RObjectType)) )
						{
							MλMatched(λ.c.Value);
							Token suffixedString = λ.c.Value;
							SqlLiteral suffixedLiteral = CreateLiteral(suffixedString);
							if ( !MatcherOps.MλIsFail(suffixedLiteral) )
							{
								λ.c.SyncParent();
								return CreateCharsetSuffixedCharacterLiteral(suffixedLiteral);
							}
						}
						else
						{
							MλFailed(λ.c.Value);
						}
					}
				}
				λ.c.Reset(start);

				Slice<Token> slice = default(Slice<Token>);
				TdCharacterSetKeyword characterSet = null;
				bool withoutCharacterSet = true;
				// Two Saves are pushed: the inner one is settled by the keyword attempt, and the
				// outer one is the point that Restore and the closing Rollback work against.
				if ( s.MλAlloc(ref λ) )
				{
					outerStart = λ.c.RootIndex;
					start = λ.c.RootIndex + 1;
					λ.c.Save();
					λ.c.Save();
					fragment = λ.c.CreateFragment();
					TdCharacterSetKeyword keyword = CharacterSetKeywordValue(fragment);
					if ( MatcherOps.MλIsFail(keyword) )
					{
						λ.c.Rollback();
					}
					else
					{
						λ.c.Sync();
						λ.c.Commit();
						characterSet = keyword;
						withoutCharacterSet = false;
					}
				}
				// No keyword was parsed, so the cursor is restored before the string token is
				// read.
				if ( withoutCharacterSet )
				{
					λ.c.Restore();
				}
				for (;;)
				{
					λ.c.CreateSlice(start, ref slice);
					// When requiredCharacterSet is true, the string token is tried only if a
					// keyword was parsed. The retry pass without a keyword therefore reads nothing
					// and ends at the break.
					if ( (!requiredCharacterSet || (requiredCharacterSet && characterSet != null)) && λ.c.MoveNext() )
					{
						if ( λ.c.Value != null && λ.c.Value.MλMatch(AnsiTokens._STRINGCON, this, default(RObjectType)) )
						{
							MλMatched(λ.c.Value);
							Token stringToken = λ.c.Value;
							SqlLiteral literal = CreateLiteral(stringToken);
							if ( !MatcherOps.MλIsFail(literal) )
							{
								λ.c.SyncParent();
								return CreateCharacterStringLiteral(characterSet, literal);
							}
						}
						else
						{
							MλFailed(λ.c.Value);
						}
					}
					// Runs at most twice: first with the parsed keyword, then, if the string token
					// failed to follow it, once more without it. For example, with
					// requiredCharacterSet false, the second pass treats the keyword position as
					// the start of a plain string.
					if ( withoutCharacterSet )
					{
						break;
					}
					withoutCharacterSet = true;
					λ.c.Restore();
					characterSet = null;
				}
				// The Rollback balances the outer Save, and Reset uses outerStart because start
				// was moved one past the root index.
				λ.c.Rollback();
				λ.c.Reset(outerStart);
				return null;
			}
			/// <summary>
			/// Reads exactly one token and accepts it if it is one of four keywords: LATIN, or else
			/// UNICODE, GRAPHIC or KANJISJIS. All the checks are made against that same token.
			/// </summary>
			protected virtual TdCharacterSetKeyword CharacterSetKeywordValue(in Fragment<Token> s)
			{
				CursorForFragment<Token> λ = default(CursorForFragment<Token>);
				int start = 0;
				if ( s.MλAlloc(ref λ) )
				{
					start = λ.c.RootIndex;
					// Empty input returns before the Save, so no checkpoint is left open on that
					// path.
					if ( !λ.c.MoveNext() )
					{
						λ.c.Reset(start);
						return null;
					}
					λ.c.Save();
					if ( λ.c.Value != null && λ.c.Value.MλMatch(Tokens._U_LATIN, this, default(RObjectType)) )
					{
						MλMatched(λ.c.Value);
						Token latin = λ.c.Value;
						λ.c.SyncParent();
						return CreateCharacterSetKeyword(latin);
					}
					MλFailed(λ.c.Value);
				}
				else
				{
					λ.c.Restore();
				}
				// There is no MoveNext inside this loop; each candidate is compared with the token
				// already read. A token that matches none of the four produces four MλFailed
				// reports.
				foreach ( var keyword in new[] { Tokens._U_UNICODE, Tokens._U_GRAPHIC, Tokens._U_KANJISJIS } )
				{
					if ( λ.c.Value != null && λ.c.Value.MλMatch(keyword, this, default(RObjectType)) )
					{
						MλMatched(λ.c.Value);
						Token characterSet = λ.c.Value;
						λ.c.SyncParent();
						return CreateCharacterSetKeyword(characterSet);
					}
					MλFailed(λ.c.Value);
				}
				// Balances the Save taken after the token was read, then resets to the entry
				// index.
				λ.c.Rollback();
				λ.c.Reset(start);
				return null;
			}





						/// <summary>
						/// Parses an optional sign, a REALCON mantissa, an E token and a signed
						/// numeric exponent, such as - 1.5 E 3. If the sign is consumed but the
						/// rest fails, the parse is retried once from the start without the sign.
						/// </summary>
						protected SqlExpr ApproximateNumericLiteral(in Fragment<Token> s)
						{
							CursorForFragment<Token> λ = default(CursorForFragment<Token>);
							int start = 0;
							SqlSign sign = null;
							Token mantissa = null, exponentMarker = null;
							SqlSignedNumericLiteral exponent = null;
							Fragment<Token> fragment;
							bool withoutSign = true;
							if ( s.MλAlloc(ref λ) )
							{
								start = λ.c.RootIndex;
								λ.c.Save();
								// The same double Save pattern as in CharacterStringLiteral: the
								// inner Save belongs to the Sign attempt, and the outer one is
								// used by Restore and the final Rollback.
								λ.c.Save();
								fragment = λ.c.CreateFragment();
								SqlSign parsedSign = Sign(fragment);
								if ( MatcherOps.MλIsFail(parsedSign) )
								{
									λ.c.Rollback();
								}
								else
								{
									λ.c.Sync();
									λ.c.Commit();
									sign = parsedSign;
									withoutSign = false;
								}
							}
							if ( withoutSign )
							{
								λ.c.Restore();
							}
							// With input 1.5 E 3, Sign fails, withoutSign stays true, and a single
							// pass is made. With - 1.5 E x, the first pass fails at the exponent,
							// the sign is dropped, the second pass fails on the - token, and the
							// loop breaks.
							for (;;)
							{
								if ( λ.c.MoveNext() )
								{
									if ( λ.c.Value != null && λ.c.Value.MλMatch(AnsiTokens._REALCON, this, default(RObjectType)) )
									{
										MλMatched(λ.c.Value);
										mantissa = λ.c.Value;
										if ( λ.c.MoveNext() )
										{
											if ( λ.c.Value != null && λ.c.Value.MλMatch(Tokens._E, this, default(RObjectType)) )
											{
												MλMatched(λ.c.Value);
												exponentMarker = λ.c.Value;
												λ.c.Save();
												fragment = λ.c.CreateFragment();
												exponent = SignedNumericLiteral(fragment);
												if ( MatcherOps.MλIsFail(exponent) )
												{
													λ.c.Rollback();
												}
												else
												{
													λ.c.Sync();
													λ.c.Commit();
													λ.c.SyncParent();
													return CreateApproximateNumericLiteral(sign, mantissa, exponentMarker, exponent);
												}
											}
											else
											{
												MλFailed(λ.c.Value);
											}
										}
									}
									else
									{
										MλFailed(λ.c.Value);
									}
								}
								if ( withoutSign )
								{
									break;
								}
								// Marks the second pass so that it is the last one, and clears the
								// sign so it cannot leak into the result.
								withoutSign = true;
								λ.c.Restore();
								sign = null;
							}
							λ.c.Rollback();
							λ.c.Reset(start);
							return null;
						}
						/// <summary>
						/// Tries the integer, byte and character hexadecimal forms in that order
						/// and returns the first one that matches. HexadecimalCharacterLiteral is
						/// also the first alternative of CharacterStringLiteral, but when called
						/// through LiteralExpression it is reached here first.
						/// </summary>
						protected SqlExpr HexadecimalLiteral(in Fragment<Token> s)
						{
							CursorForFragment<Token> λ = default(CursorForFragment<Token>);
							int start = 0;
							Fragment<Token> fragment;
							if ( s.MλAlloc(ref λ) )
							{
								start = λ.c.RootIndex;
								λ.c.Save();
								fragment = λ.c.CreateFragment();
								SqlExpr hexadecimalInteger = HexadecimalIntegerLiteral(fragment);
								if ( MatcherOps.MλIsFail(hexadecimalInteger) )
								{
									λ.c.Rollback();
								}
								else
								{
									λ.c.Sync();
									λ.c.Commit();
									λ.c.SyncParent();
									return hexadecimalInteger;
								}
							}
							λ.c.Reset(start);

							if ( s.MλAlloc(ref λ) )
							{
								start = λ.c.RootIndex;
								λ.c.Save();
								fragment = λ.c.CreateFragment();
								SqlExpr hexadecimalByte = HexadecimalByteLiteral(fragment);
								if ( MatcherOps.MλIsFail(hexadecimalByte) )
								{
									λ.c.Rollback();
								}
								else
								{
									λ.c.Sync();
									λ.c.Commit();
									λ.c.SyncParent();
									return hexadecimalByte;
								}
							}
							λ.c.Reset(start);

							if ( s.MλAlloc(ref λ) )
							{
								start = λ.c.RootIndex;
								λ.c.Save();
								fragment = λ.c.CreateFragment();
								SqlExpr hexadecimalCharacter = HexadecimalCharacterLiteral(fragment);
								if ( MatcherOps.MλIsFail(hexadecimalCharacter) )
								{
									λ.c.Rollback();
								}
								else
								{
									λ.c.Sync();
									λ.c.Commit();
									λ.c.SyncParent();
									return hexadecimalCharacter;
								}
							}
							λ.c.Reset(start);
							return null;
						}
						/// <summary>
						/// Accepts a string token followed by whatever
						/// HexadecimalIntegerLiteralType accepts. The string's contents are not
						/// checked here; both tokens go to the factory as they are.
						/// </summary>
						protected SqlExpr HexadecimalIntegerLiteral(in Fragment<Token> s)
						{
							CursorForFragment<Token> λ = default(CursorForFragment<Token>);
							int start = 0;
							Token value = null;
							if ( s.MλAlloc(ref λ) )
							{
								start = λ.c.RootIndex;
								if ( λ.c.MoveNext() )
								{
									if ( λ.c.Value != null && λ.c.Value.MλMatch(AnsiTokens._STRINGCON, this, default(RObjectType)) )
									{
										MλMatched(λ.c.Value);
										value = λ.c.Value;
										λ.c.Save();
										Fragment<Token> fragment = λ.c.CreateFragment();
										// The type marker is parsed as a sub-rule. If it fails,
										// the already matched string token is abandoned when Reset
										// is called.
										Token type = HexadecimalIntegerLiteralType(fragment);
										if ( MatcherOps.MλIsFail(type) )
										{
											λ.c.Rollback();
										}
										else
										{
											λ.c.Sync();
											λ.c.Commit();
											λ.c.SyncParent();
											return CreateHexadecimalIntegerLiteral(value, type);
										}
									}
									else
									{
										MλFailed(λ.c.Value);
									}
								}
							}
							λ.c.Reset(start);
							return null;
						}
						/// <summary>
						/// The same shape as HexadecimalIntegerLiteral, differing only in the
						/// type-marker rule and the factory. The order in HexadecimalLiteral
						/// therefore decides which form claims a string that both type rules would
						/// accept.
						/// </summary>
						protected SqlExpr HexadecimalByteLiteral(in Fragment<Token> s)
						{
							CursorForFragment<Token> λ = default(CursorForFragment<Token>);
							int start = 0;
							Token value = null;
							if ( s.MλAlloc(ref λ) )
							{
								start = λ.c.RootIndex;
								if ( λ.c.MoveNext() )
								{
									if ( λ.c.Value != null && λ.c.Value.MλMatch(AnsiTokens._STRINGCON, this, default(RObjectType)) )
									{
										MλMatched(λ.c.Value);
										value = λ.c.Value;
										λ.c.Save();
										Fragment<Token> fragment = λ.c.CreateFragment();
										Token type = HexadecimalByteLiteralType(fragment);
										if ( MatcherOps.MλIsFail(type) )
										{
											λ.c.Rollback();
										}
										else
										{
											λ.c.Sync();
											λ.c.Commit();
											λ.c.SyncParent();
											return CreateHexadecimalByteLiteral(value, type);
										}
									}
									else
									{
										MλFailed(λ.c.Value);
									}
								}
							}
							λ.c.Reset(start);
							return null;
						}


	}
}
