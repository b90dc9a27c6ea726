/*
 * Parses this SQL dialect's UNLOAD statement into AST nodes, using recursive descent with
 * backtracking over a token cursor. Unload matches UNLOAD, a parenthesised query literal, TO, a
 * location literal and an IAM role clause, then calls UnloadOption repeatedly to collect trailing
 * options. UnloadOption tries a keyword option completed by UnloadOptionSecondPart, then a
 * PARTITION BY list, then a FORMAT clause; the second part may in turn call
 * UnloadOptionAsLiteralValue. Each sub-rule is wrapped the same way: Save before it, Sync and
 * Commit when it succeeds, Rollback when it fails. A failed rule resets to its root index and
 * returns null, and SyncParent is called before a node is returned.
 */
using System.Collections.Generic;
using Zenletia.Common.AST;
using Zenletia.Common.Tools.Parser;
using Zenletia.Matchine.Runtime;
using Zenletia.Matchine.Runtime.Collections;
using Zenletia.Matchine.Runtime.Matcher;
using Zenletia.Parsers.Coco;
using Miberia.AnsiSql.AST;
using Miberia.Pg.Sql.Parser;
using Miberia.RS.Sql.Ast;
using AnsiTokens = Miberia.AnsiSql.Parser.Tokens;
using PgTokens = Miberia.Pg.Sql.Parser.Tokens;

namespace Miberia.RS.Sql.Parser;

public partial class RSParser : PgParser
{
	/// <summary>
	/// Matches an optional AS, a required literal and an optional data unit keyword, and builds the
	/// node from the keyword the caller already parsed. The loop runs at most twice, first with AS
	/// consumed and then, after Restore, without it, so input that lacks AS still parses with
	/// asToken null. If there is no token at the start, the AS attempt is skipped and only the
	/// literal is tried.
	/// </summary>
	protected virtual RSUnloadOptionAsLiteralValue UnloadOptionAsLiteralValue(RSUnloadOptionKeyword keyword, in Fragment<Token> s)
	{
		CursorForFragment<Token> c = default(CursorForFragment<Token>);
		bool withoutAsTried = false;
		Token asToken = null;
		SqlLiteral literal = null;
		RSDataUnitKeyword unit = null;
		// Holds the pre-attempt AS value (null) so the second pass can clear asToken after a
		// partial first pass.
		Token savedAsToken = asToken;
		if (!s.MλAlloc(ref c))
		{
			return null;
		}
		int rootIndex = c.c.RootIndex;
		bool asFailed = false;
		// Checkpoint taken before AS; the retry branch Restores to it so the second pass starts at
		// the same token.
		c.c.Save();
		if (!c.c.MoveNext())
		{
			withoutAsTried = true;
		}
		else
		{
			savedAsToken = asToken;
			// A null current token counts as a mismatch, the same as any token other than AS.
			if (c.c.Value == null || !c.c.Value.MλMatch(AnsiTokens._AS, this, default(RObjectType)))
			{
				MλFailed(c.c.Value);
				asFailed = true;
			}
			else
			{
				MλMatched(c.c.Value);
				asToken = c.c.Value;
			}
		}
		while (true)
		{
			if (!asFailed)
			{
				c.c.Save();
				Fragment<Token> fragment = c.c.CreateFragment();
				SqlLiteral parsedLiteral = UnloadOptionLiteral(in fragment);
				if (FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail(parsedLiteral))
				{
					c.c.Rollback();
				}
				else
				{
					c.c.Sync();
					c.c.Commit();
					literal = parsedLiteral;
					c.c.Save();
					// The unit is optional: on failure, Rollback and Restore put its tokens back
					// and unit keeps its previous null value.
					RSDataUnitKeyword savedUnit = unit;
					c.c.Save();
					fragment = c.c.CreateFragment();
					RSDataUnitKeyword parsedUnit = DataUnitKeyword(in fragment);
					if (FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail(parsedUnit))
					{
						c.c.Rollback();
						c.c.Restore();
						unit = savedUnit;
					}
					else
					{
						c.c.Sync();
						c.c.Commit();
						unit = parsedUnit;
					}
					c.c.SyncParent();
					// Reached as soon as the literal parses; a missing unit never fails the rule.
					return CreateUnloadOptionAsLiteralValue(keyword, asToken, literal, unit);
				}
			}
			asFailed = false;
			// The first failure, whether of AS or of the literal, leads to one retry without AS; a
			// second failure ends the rule.
			if (!withoutAsTried)
			{
				c.c.Restore();
				withoutAsTried = true;
				asToken = savedAsToken;
				continue;
			}
			// Both passes failed, so the cursor goes back to the root index and the caller sees
			// null.
			c.c.Rollback();
			c.c.Reset(rootIndex);
			return null;
		}
	}

	/// <summary>
	/// Matches an optional FORMAT, an optional AS and a required data file type format, trying the
	/// combinations in this order: FORMAT AS x, FORMAT x, AS x, x. The outer loop toggles FORMAT
	/// and the inner loop toggles AS. The first combination for which DataFileTypeFormat succeeds
	/// is returned, and any word that was absent is passed as a null token.
	/// </summary>
	protected virtual RSUnloadFormat UnloadFormat(in Fragment<Token> s)
	{
		CursorForFragment<Token> c = default(CursorForFragment<Token>);
		bool withoutFormatTried = false;
		bool withoutAsTried = false;
		int rootIndex = 0;
		Token formatToken = null;
		Token asToken = null;
		RSDataFileTypeFormat fileFormat = null;
		Token savedAsToken = asToken;
		Token savedFormatToken = formatToken;
		bool formatFailed = false;
		bool asFailed = false;
		bool allocated = s.MλAlloc(ref c);
		if (allocated)
		{
			rootIndex = c.c.RootIndex;
			c.c.Save();
			if (!c.c.MoveNext())
			{
				withoutFormatTried = true;
			}
			else
			{
				savedFormatToken = formatToken;
				if (c.c.Value == null || !c.c.Value.MλMatch(AnsiTokens._FORMAT, this, default(RObjectType)))
				{
					MλFailed(c.c.Value);
					formatFailed = true;
				}
				else
				{
					MλMatched(c.c.Value);
					formatToken = c.c.Value;
				}
			}
		}
		else
		{
			asFailed = true;
		}
		// When allocation failed, the first pass skips the AS match.
		bool skipAsMatch = !allocated;
		while (true)
		{
			if (!formatFailed)
			{
				if (!skipAsMatch)
				{
					c.c.Save();
					if (!c.c.MoveNext())
					{
						withoutAsTried = true;
					}
					else
					{
						// Reset on each outer pass, so the pass without FORMAT again gets one try
						// with AS and one without.
						withoutAsTried = false;
						savedAsToken = asToken;
						if (c.c.Value == null || !c.c.Value.MλMatch(AnsiTokens._AS, this, default(RObjectType)))
						{
							MλFailed(c.c.Value);
							asFailed = true;
						}
						else
						{
							MλMatched(c.c.Value);
							asToken = c.c.Value;
						}
					}
				}
				// Later outer passes perform the AS match normally.
				skipAsMatch = false;
				while (true)
				{
					if (!asFailed)
					{
						c.c.Save();
						Fragment<Token> fragment = c.c.CreateFragment();
						RSDataFileTypeFormat parsedFormat = DataFileTypeFormat(in fragment);
						if (!FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail(parsedFormat))
						{
							c.c.Sync();
							c.c.Commit();
							fileFormat = parsedFormat;
							c.c.SyncParent();
							return CreateUnloadFormat(formatToken, asToken, fileFormat);
						}
						c.c.Rollback();
					}
					asFailed = false;
					// First AS failure: restore to before AS and retry without it. Second failure:
					// break to the outer loop, which then drops FORMAT.
					if (!withoutAsTried)
					{
						c.c.Restore();
						withoutAsTried = true;
						asToken = savedAsToken;
						continue;
					}
					c.c.Rollback();
					break;
				}
			}
			formatFailed = false;
			// Same retry pattern for FORMAT; once both the FORMAT and no-FORMAT passes fail, the
			// rule resets and returns null.
			if (!withoutFormatTried)
			{
				c.c.Restore();
				withoutFormatTried = true;
				formatToken = savedFormatToken;
				continue;
			}
			c.c.Rollback();
			c.c.Reset(rootIndex);
			return null;
		}
	}

	/// <summary>
	/// Matches PARTITION BY, a parenthesised comma-separated list of names and an optional INCLUDE.
	/// Each required token is checked in turn, and any missing or mismatched token resets the
	/// cursor to the root index and returns null.
	/// </summary>
	protected virtual RSPartitionBy PartitionByOption(in Fragment<Token> s)
	{
		CursorForFragment<Token> c = default(CursorForFragment<Token>);
		int rootIndex = 0;
		Token partitionToken = null;
		Token byToken = null;
		Token leftParen = null;
		IList<ISqlPartitionByElement> elements = null;
		IList<Token> commas = null;
		Token rightParen = null;
		Token includeToken = null;
		Token savedIncludeToken = includeToken;
		if (s.MλAlloc(ref c))
		{
			rootIndex = c.c.RootIndex;
			if (!c.c.MoveNext())
			{
				c.c.Reset(rootIndex);
				return null;
			}
			if (c.c.Value == null || !c.c.Value.MλMatch(AnsiTokens._PARTITION, this, default(RObjectType)))
			{
				MλFailed(c.c.Value);
				c.c.Reset(rootIndex);
				return null;
			}
			MλMatched(c.c.Value);
			partitionToken = c.c.Value;
			if (!c.c.MoveNext())
			{
				c.c.Reset(rootIndex);
				return null;
			}
			if (c.c.Value == null || !c.c.Value.MλMatch(AnsiTokens._BY, this, default(RObjectType)))
			{
				MλFailed(c.c.Value);
				c.c.Reset(rootIndex);
				return null;
			}
			MλMatched(c.c.Value);
			byToken = c.c.Value;
			if (!c.c.MoveNext())
			{
				c.c.Reset(rootIndex);
				return null;
			}
			if (c.c.Value == null || !c.c.Value.MλMatch(AnsiTokens._LPAR, this, default(RObjectType)))
			{
				MλFailed(c.c.Value);
				c.c.Reset(rootIndex);
				return null;
			}
			MλMatched(c.c.Value);
			leftParen = c.c.Value;
			c.c.Save();
			Fragment<Token> fragment = c.c.CreateFragment();
			// Seq parses Name elements separated by COMMA, at least one and at most int.MaxValue,
			// filling elements and commas. An empty list between the parentheses fails the whole
			// rule.
			if (FailTest.Nullable.MatcherOps.MλIsFail(Seq(this, in fragment, new BaseParser.SequenceElementParser<ISqlPartitionByElement, RSParser>((RSParser p, Fragment<Token> s2) => p.Name(in s2)), AnsiTokens._COMMA, ref elements, ref commas, false, 1, int.MaxValue)))
			{
				c.c.Rollback();
				c.c.Reset(rootIndex);
				return null;
			}
			c.c.Sync();
			c.c.Commit();
			if (!c.c.MoveNext())
			{
				c.c.Reset(rootIndex);
				return null;
			}
			if (c.c.Value == null || !c.c.Value.MλMatch(AnsiTokens._RPAR, this, default(RObjectType)))
			{
				MλFailed(c.c.Value);
				c.c.Reset(rootIndex);
				return null;
			}
			MλMatched(c.c.Value);
			rightParen = c.c.Value;
			// Checkpoint before the optional INCLUDE, so a token that turns out to be something
			// else can be put back.
			c.c.Save();
			// No token follows the closing parenthesis, so the clause ends here without INCLUDE.
			if (!c.c.MoveNext())
			{
				c.c.SyncParent();
				return CreatePartitionBy(partitionToken, byToken, leftParen, elements, commas, rightParen, includeToken);
			}
			savedIncludeToken = includeToken;
			if (c.c.Value != null && c.c.Value.MλMatch(AnsiTokens._INCLUDE, this, default(RObjectType)))
			{
				MλMatched(c.c.Value);
				includeToken = c.c.Value;
				c.c.SyncParent();
				return CreatePartitionBy(partitionToken, byToken, leftParen, elements, commas, rightParen, includeToken);
			}
			// The next token is not INCLUDE; control leaves the if block and reaches the Restore
			// below.
			MλFailed(c.c.Value);
		}
		else
		{
			return null;
		}
		// Returns the unmatched token to the stream so the caller can parse it as the next option;
		// includeToken goes back to null.
		c.c.Restore();
		includeToken = savedIncludeToken;
		c.c.SyncParent();
		return CreatePartitionBy(partitionToken, byToken, leftParen, elements, commas, rightParen, includeToken);
	}

	/// <summary>
	/// Completes an option keyword by trying alternatives in fixed order, each on a fresh cursor
	/// over the same fragment: AUTO gives an encrypted option, VERBOSE a manifest option, an on/off
	/// or true/false keyword a parallel option, and then an AS literal value. The choice depends
	/// only on the tokens after the keyword, not on which keyword matched. If nothing fits, the
	/// keyword alone becomes the option and no further token is consumed.
	/// </summary>
	protected virtual IRSUnloadOption UnloadOptionSecondPart(RSUnloadOptionKeyword keyword, in Fragment<Token> s)
	{
		CursorForFragment<Token> c = default(CursorForFragment<Token>);
		int rootIndex = 0;
		if (s.MλAlloc(ref c))
		{
			rootIndex = c.c.RootIndex;
			if (c.c.MoveNext())
			{
				if (c.c.Value != null && c.c.Value.MλMatch(Tokens._AUTO, this, default(RObjectType)))
				{
					MλMatched(c.c.Value);
					Token autoToken = c.c.Value;
					c.c.SyncParent();
					return CreateEncryptedOption(keyword, autoToken);
				}
				MλFailed(c.c.Value);
			}
		}
		// A failed alternative resets to the root index before the fragment is allocated again for
		// the next one.
		c.c.Reset(rootIndex);
		if (s.MλAlloc(ref c))
		{
			rootIndex = c.c.RootIndex;
			if (c.c.MoveNext())
			{
				if (c.c.Value != null && c.c.Value.MλMatch(PgTokens._VERBOSE, this, default(RObjectType)))
				{
					MλMatched(c.c.Value);
					Token verboseToken = c.c.Value;
					c.c.SyncParent();
					return CreateManifestOption(keyword, verboseToken);
				}
				MλFailed(c.c.Value);
			}
		}
		c.c.Reset(rootIndex);
		Fragment<Token> fragment;
		if (s.MλAlloc(ref c))
		{
			rootIndex = c.c.RootIndex;
			c.c.Save();
			fragment = c.c.CreateFragment();
			RSOnOffOrTrueFalseKeyword onOffKeyword = OnOffOrTrueFalseKeyword(in fragment);
			if (FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail(onOffKeyword))
			{
				c.c.Rollback();
			}
			else
			{
				c.c.Sync();
				c.c.Commit();
				c.c.SyncParent();
				return CreateParallelOption(keyword, onOffKeyword);
			}
		}
		c.c.Reset(rootIndex);
		if (s.MλAlloc(ref c))
		{
			rootIndex = c.c.RootIndex;
			c.c.Save();
			fragment = c.c.CreateFragment();
			RSUnloadOptionAsLiteralValue literalValue = UnloadOptionAsLiteralValue(keyword, in fragment);
			if (FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail(literalValue))
			{
				c.c.Rollback();
			}
			else
			{
				c.c.Sync();
				c.c.Commit();
				c.c.SyncParent();
				return literalValue;
			}
		}
		// Fallback alternative: it needs no tokens, so a bare option keyword is still accepted.
		c.c.Reset(rootIndex);
		return CreateUnloadOptionWithKeyword(keyword);
	}

	/// <summary>
	/// Parses a single unload option by trying three alternatives in order and returning the first
	/// success, or null when none matches; that null is what ends the option loop in Unload.
	/// Because the second part has a keyword-only fallback, the first alternative fails after a
	/// matched keyword only if the second part yields a fail value. PARTITION BY and FORMAT are
	/// reached when the leading tokens are not an option keyword.
	/// </summary>
	protected virtual IRSUnloadOption UnloadOption(in Fragment<Token> s)
	{
		CursorForFragment<Token> c = default(CursorForFragment<Token>);
		int rootIndex = 0;
		Fragment<Token> fragment;
		if (s.MλAlloc(ref c))
		{
			rootIndex = c.c.RootIndex;
			c.c.Save();
			fragment = c.c.CreateFragment();
			RSUnloadOptionKeyword optionKeyword = UnloadOptionKeyword(in fragment);
			if (FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail(optionKeyword))
			{
				c.c.Rollback();
			}
			else
			{
				c.c.Sync();
				c.c.Commit();
				c.c.Save();
				fragment = c.c.CreateFragment();
				IRSUnloadOption option = UnloadOptionSecondPart(optionKeyword, in fragment);
				if (FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail(option))
				{
					c.c.Rollback();
				}
				else
				{
					c.c.Sync();
					c.c.Commit();
					c.c.SyncParent();
					return option;
				}
			}
		}
		c.c.Reset(rootIndex);
		if (s.MλAlloc(ref c))
		{
			rootIndex = c.c.RootIndex;
			c.c.Save();
			fragment = c.c.CreateFragment();
			RSPartitionBy partitionBy = PartitionByOption(in fragment);
			if (FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail(partitionBy))
			{
				c.c.Rollback();
			}
			else
			{
				c.c.Sync();
				c.c.Commit();
				c.c.SyncParent();
				return partitionBy;
			}
		}
		c.c.Reset(rootIndex);
		if (s.MλAlloc(ref c))
		{
			rootIndex = c.c.RootIndex;
			c.c.Save();
			fragment = c.c.CreateFragment();
			RSUnloadFormat unloadFormat = UnloadFormat(in fragment);
			if (FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail(unloadFormat))
			{
				c.c.Rollback();
			}
			else
			{
				c.c.Sync();
				c.c.Commit();
				c.c.SyncParent();
				return unloadFormat;
			}
		}
		c.c.Reset(rootIndex);
		return null;
	}

	/// <summary>
	/// Parses a complete UNLOAD statement. Every part up to and including the IAM role clause is
	/// required, and the options that follow may be absent.
	/// </summary>
	protected virtual RSUnload Unload(in Fragment<Token> s)
	{
		// Set once UNLOAD matches. From then on, any later failure triggers recovery instead of a
		// plain null, so a malformed statement that starts with UNLOAD can still yield a node.
		bool recoverable = false;
		CursorForFragment<Token> c = default(CursorForFragment<Token>);
		int rootIndex = 0;
		Token unloadToken = null;
		Token leftParen = null;
		SqlLiteral query = null;
		Token rightParen = null;
		Token toToken = null;
		SqlLiteral location = null;
		RSIamRoleClause iamRole = null;
		IList<IRSUnloadOption> options = null;
		int optionCount = 0;
		Fragment<Token> fragment;
		if (s.MλAlloc(ref c))
		{
			rootIndex = c.c.RootIndex;
			if (c.c.MoveNext())
			{
				if (c.c.Value == null || !c.c.Value.MλMatch(Tokens._UNLOAD, this, default(RObjectType)))
				{
					MλFailed(c.c.Value);
				}
				else
				{
					MλMatched(c.c.Value);
					unloadToken = c.c.Value;
					recoverable = true;
					if (c.c.MoveNext())
					{
						if (c.c.Value == null || !c.c.Value.MλMatch(AnsiTokens._LPAR, this, default(RObjectType)))
						{
							MλFailed(c.c.Value);
						}
						else
						{
							MλMatched(c.c.Value);
							leftParen = c.c.Value;
							c.c.Save();
							fragment = c.c.CreateFragment();
							SqlLiteral parsedQuery = UnloadQueryLiteral(in fragment);
							if (FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail(parsedQuery))
							{
								c.c.Rollback();
							}
							else
							{
								c.c.Sync();
								c.c.Commit();
								query = parsedQuery;
								if (c.c.MoveNext())
								{
									if (c.c.Value == null || !c.c.Value.MλMatch(AnsiTokens._RPAR, this, default(RObjectType)))
									{
										MλFailed(c.c.Value);
									}
									else
									{
										MλMatched(c.c.Value);
										rightParen = c.c.Value;
										if (c.c.MoveNext())
										{
											if (c.c.Value == null || !c.c.Value.MλMatch(AnsiTokens._TO_, this, default(RObjectType)))
											{
												MλFailed(c.c.Value);
											}
											else
											{
												MλMatched(c.c.Value);
												toToken = c.c.Value;
												c.c.Save();
												fragment = c.c.CreateFragment();
												// The destination after TO is parsed with the same
												// literal rule that option values use.
												SqlLiteral parsedLocation = UnloadOptionLiteral(in fragment);
												if (FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail(parsedLocation))
												{
													c.c.Rollback();
												}
												else
												{
													c.c.Sync();
													c.c.Commit();
													location = parsedLocation;
													c.c.Save();
													fragment = c.c.CreateFragment();
													RSIamRoleClause parsedIamRole = IamRole(in fragment);
													if (FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail(parsedIamRole))
													{
														c.c.Rollback();
													}
													else
													{
														c.c.Sync();
														c.c.Commit();
														iamRole = parsedIamRole;
														// options is still null at this point, so the count
														// starts at zero.
														optionCount = ((options == null) ? 0 : options.Count);
														// Collects options until UnloadOption fails. For
														// example, with two options the third call fails,
														// its Rollback leaves the cursor after the second
														// option, and optionCount is 2.
														while (true)
														{
															c.c.Save();
															fragment = c.c.CreateFragment();
															IRSUnloadOption option = UnloadOption(in fragment);
															if (FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail(option))
															{
																c.c.Rollback();
																break;
															}
															c.c.Sync();
															c.c.Commit();
															// AddBinding takes the list by reference because it
															// starts out null. With no options it is never
															// called, so options stays null and CreateUnload
															// receives null.
															MatcherOps.AddBinding(ref options, option);
															optionCount = ((options == null) ? 0 : options.Count);
														}
														// SetLength gets the count recorded after the last
														// successful option.
														MatcherOps.SetLength(options, optionCount);
														c.c.SyncParent();
														return CreateUnload(unloadToken, leftParen, query, rightParen, toToken, location, iamRole, options);
													}
												}
											}
										}
									}
								}
							}
						}
					}
				}
			}
		}
		// Every failure path ends here, and the cursor returns to where the rule started before
		// any recovery is tried.
		c.c.Reset(rootIndex);
		if (recoverable)
		{
			// Recovery runs on the original fragment with UnloadStatementRecovery and
			// RSUnload.Factory; if it also yields a fail value, the rule returns null.
			RSUnload recovered = TryRecover<RSUnload>(in s, UnloadStatementRecovery, RSUnload.Factory);
			if (!FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail(recovered))
			{
				return recovered;
			}
		}
		return null;
	}
}
