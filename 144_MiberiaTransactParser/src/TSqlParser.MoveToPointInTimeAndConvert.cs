/*
 * Parses parts of a SQL dialect by backtracking over a token fragment: MOVE … TO lists,
 * FILESTREAM(…) and keyword=value options with an optional trailing recovery option, a view WITH
 * clause, and CONVERT/TRY_CONVERT calls. Each method allocates a cursor over its input and takes a
 * save point before each sub-rule. On success it runs Sync and Commit, and on failure it runs
 * Rollback. The method ends by returning a node from a Create* factory, or null after Reset to the
 * parent index. Optional parts pair an extra Save with Restore and put their captured variables
 * back to the values held before the attempt. MoveToSequence calls MoveTo for each item, and three
 * rules share RestoreRecoveryOption as their last optional element.
 */
using System.Collections.Generic;
using Zenletia.Common.AST;
using Zenletia.Common.Tools.Parser;
using Zenletia.Matchine.Runtime;
using Zenletia.Matchine.Runtime.Collections;
using Zenletia.Parsers.Coco;
using FailTest = Zenletia.Matchine.Runtime.FailTest;
using Matcher = Zenletia.Matchine.Runtime.Matcher;
using AnsiTokens = Miberia.AnsiSql.Parser.Tokens;
using Miberia.AnsiSql.AST;
using Miberia.AnsiSql.Parser;
using Miberia.Transact.Sql.Ast;
namespace Miberia.Transact.Parser;

public partial class TSqlParser : SqlParser
{
	/// <summary>
	/// Matches a comma-separated list of MoveTo items and then an optional recovery option. The
	/// built node gets the item and comma lists that Seq fills, plus the option or null.
	/// </summary>
	protected virtual TSqlMoveToSequence MoveToSequence(in Fragment<Token> s)
	{
		CursorForFragment<Token> cursor = default(CursorForFragment<Token>);
		int parent = 0;
		IList<TSqlMoveTo> moveTos = null;
		IList<Token> commas = null;
		TSqlRestoreRecoveryOption restoreRecoveryOption = null;
		TSqlRestoreRecoveryOption restoreRecoveryOption2 = null;
		// Snapshot taken before the optional attempt; it is still null here, so the no-option path
		// always ends with a null option.
		TSqlRestoreRecoveryOption savedRecoveryOption = restoreRecoveryOption2;
		bool optionMatched = false;
		if (s.MλAlloc(ref cursor))
		{
			parent = cursor.c.RootIndex;
			cursor.c.Save();
			Fragment<Token> s2 = cursor.c.CreateFragment();
			// Seq parses each item through the MoveTo lambda, using the fragment it hands over,
			// with comma tokens between items; both lists come back through the ref parameters.
			if (FailTest.Nullable.MatcherOps.MλIsFail<bool>(this.Seq<TSqlMoveTo, TSqlParser>(this, in s2, (TSqlParser p, Fragment<Token> fragment) => p.MoveTo(in fragment), AnsiTokens._COMMA, ref moveTos, ref commas, false, 1, int.MaxValue)))
			{
				// Rollback is paired with the save taken just before the list, and Reset returns
				// to the parent index so the caller sees no tokens consumed.
				cursor.c.Rollback();
				cursor.c.Reset(parent);
				return null;
			}
			cursor.c.Sync();
			cursor.c.Commit();
			// Two save points: the outer one marks the position right after the list and is the
			// one Restore pairs with when no option follows; the inner one is what Rollback
			// undoes.
			cursor.c.Save();
			savedRecoveryOption = restoreRecoveryOption2;
			cursor.c.Save();
			s2 = cursor.c.CreateFragment();
			restoreRecoveryOption = this.RestoreRecoveryOption(in s2);
			if (FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail(restoreRecoveryOption))
			{
				cursor.c.Rollback();
			}
			else
			{
				cursor.c.Sync();
				cursor.c.Commit();
				restoreRecoveryOption2 = restoreRecoveryOption;
				optionMatched = true;
			}
		}
		else
		{
			cursor.c.Reset(parent);
			return null;
		}
		// Without the option, the tokens that RestoreRecoveryOption looked at are given back to
		// the caller, and the option falls back to the null snapshot.
		if (!optionMatched)
		{
			cursor.c.Restore();
			restoreRecoveryOption2 = savedRecoveryOption;
		}
		// Reached on success with or without the recovery option. Only a failed MOVE list or cursor
		// allocation returns null.
		cursor.c.SyncParent();
		return CreateMoveToSequence(moveTos, commas, restoreRecoveryOption2);
	}

	/// <summary>
	/// Matches MOVE, an expression, TO and a second expression in that order. Any missing token,
	/// mismatched keyword or failed expression falls through to the shared reset and returns null,
	/// so the rule is all-or-nothing.
	/// </summary>
	protected virtual TSqlMoveTo MoveTo(in Fragment<Token> s)
	{
		CursorForFragment<Token> cursor = default(CursorForFragment<Token>);
		int parent = 0;
		Token token = null;
		SqlExpr testExpression = null;
		SqlExpr secondExpression = null;
		Token token2 = null;
		SqlExpr thirdExpression = null;
		SqlExpr thirdExpression2 = null;
		if (s.MλAlloc(ref cursor))
		{
			parent = cursor.c.RootIndex;
			if (cursor.c.MoveNext())
			{
				// A null token counts as a mismatch, and MλFailed is still called with it.
				if (cursor.c.Value is null || !cursor.c.Value.MλMatch<Matcher.RObjectType>(AnsiTokens._MOVE, this, default(Matcher.RObjectType)))
				{
					MλFailed(cursor.c.Value);
				}
				else
				{
					MλMatched(cursor.c.Value);
					token = cursor.c.Value;
					cursor.c.Save();
					Fragment<Token> s2 = cursor.c.CreateFragment();
					// The expression gets a fresh fragment from the current position; if it fails,
					// only Rollback runs before control reaches the shared reset at the end.
					testExpression = this.Expression(in s2);
					if (FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail(testExpression))
					{
						cursor.c.Rollback();
					}
					else
					{
						cursor.c.Sync();
						cursor.c.Commit();
						secondExpression = testExpression;
						if (cursor.c.MoveNext())
						{
							if (cursor.c.Value is null || !cursor.c.Value.MλMatch<Matcher.RObjectType>(AnsiTokens._TO_, this, default(Matcher.RObjectType)))
							{
								MλFailed(cursor.c.Value);
							}
							else
							{
								MλMatched(cursor.c.Value);
								token2 = cursor.c.Value;
								cursor.c.Save();
								s2 = cursor.c.CreateFragment();
								thirdExpression = this.Expression(in s2);
								if (FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail(thirdExpression))
								{
									cursor.c.Rollback();
								}
								else
								{
									cursor.c.Sync();
									cursor.c.Commit();
									thirdExpression2 = thirdExpression;
									cursor.c.SyncParent();
									// This is the only success path; the node holds both keyword
									// tokens and both expressions.
									return CreateMoveTo(token, secondExpression, token2, thirdExpression2);
								}
							}
						}
					}
				}
			}
		}
		// Every failure in this method ends here, including running out of tokens right after MOVE
		// or TO.
		cursor.c.Reset(parent);
		return null;
	}

	/// <summary>
	/// Matches FILESTREAM, an opening bracket, a keyword=expression, a closing bracket and an
	/// optional recovery option. FILESTREAM comes from this parser's Tokens and the brackets from
	/// the ANSI set. Each required step resets and returns null at once instead of nesting as
	/// MoveTo does.
	/// </summary>
	protected virtual TSqlFilestreamWithOption FilestreamWithOption(in Fragment<Token> s)
	{
		CursorForFragment<Token> cursor = default(CursorForFragment<Token>);
		int parent = 0;
		Token token = null;
		Token token2 = null;
		TSqlKeywordEqualsExpr testExpression = null;
		TSqlKeywordEqualsExpr testExpression2 = null;
		Token token3 = null;
		TSqlRestoreRecoveryOption restoreRecoveryOption = null;
		TSqlRestoreRecoveryOption restoreRecoveryOption2 = null;
		TSqlRestoreRecoveryOption savedRecoveryOption = restoreRecoveryOption2;
		bool optionMatched = false;
		if (s.MλAlloc(ref cursor))
		{
			parent = cursor.c.RootIndex;
			if (!cursor.c.MoveNext())
			{
				cursor.c.Reset(parent);
				return null;
			}
			if (cursor.c.Value is null || !cursor.c.Value.MλMatch<Matcher.RObjectType>(Tokens._FILESTREAM, this, default(Matcher.RObjectType)))
			{
				MλFailed(cursor.c.Value);
				cursor.c.Reset(parent);
				return null;
			}
			MλMatched(cursor.c.Value);
			token = cursor.c.Value;
			if (!cursor.c.MoveNext())
			{
				cursor.c.Reset(parent);
				return null;
			}
			if (cursor.c.Value is null || !cursor.c.Value.MλMatch<Matcher.RObjectType>(AnsiTokens._LPAR, this, default(Matcher.RObjectType)))
			{
				MλFailed(cursor.c.Value);
				cursor.c.Reset(parent);
				return null;
			}
			MλMatched(cursor.c.Value);
			token2 = cursor.c.Value;
			cursor.c.Save();
			Fragment<Token> s2 = cursor.c.CreateFragment();
			testExpression = this.KeywordEqualsExpr(in s2);
			if (FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail(testExpression))
			{
				cursor.c.Rollback();
				cursor.c.Reset(parent);
				return null;
			}
			cursor.c.Sync();
			cursor.c.Commit();
			testExpression2 = testExpression;
			if (!cursor.c.MoveNext())
			{
				cursor.c.Reset(parent);
				return null;
			}
			if (cursor.c.Value is null || !cursor.c.Value.MλMatch<Matcher.RObjectType>(AnsiTokens._RPAR, this, default(Matcher.RObjectType)))
			{
				MλFailed(cursor.c.Value);
				cursor.c.Reset(parent);
				return null;
			}
			MλMatched(cursor.c.Value);
			token3 = cursor.c.Value;
			// Same optional pattern as MoveToSequence: the outer save marks the position after the
			// closing bracket, and the inner save is what Rollback undoes.
			cursor.c.Save();
			savedRecoveryOption = restoreRecoveryOption2;
			cursor.c.Save();
			s2 = cursor.c.CreateFragment();
			restoreRecoveryOption = this.RestoreRecoveryOption(in s2);
			if (FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail(restoreRecoveryOption))
			{
				cursor.c.Rollback();
			}
			else
			{
				cursor.c.Sync();
				cursor.c.Commit();
				restoreRecoveryOption2 = restoreRecoveryOption;
				optionMatched = true;
			}
		}
		else
		{
			cursor.c.Reset(parent);
			return null;
		}
		if (!optionMatched)
		{
			cursor.c.Restore();
			restoreRecoveryOption2 = savedRecoveryOption;
		}
		cursor.c.SyncParent();
		return CreateFilestreamWithOption(token, token2, testExpression2, token3, restoreRecoveryOption2);
	}

	/// <summary>
	/// Matches a keyword=expression, then an optional AFTER expression, then an optional recovery
	/// option. Only a failed leading keyword=expression or cursor allocation returns null. Each
	/// optional part that fails is undone and leaves its fields at their earlier values.
	/// </summary>
	protected virtual TSqlPointInTimeWithOption PointInTimeWithOption(in Fragment<Token> s)
	{
		CursorForFragment<Token> cursor = default(CursorForFragment<Token>);
		int parent = 0;
		TSqlKeywordEqualsExpr testExpression = null;
		TSqlKeywordEqualsExpr testExpression2 = null;
		Token afterToken = null;
		SqlExpr testExpression3 = null;
		SqlExpr dateTimeExpression = null;
		TSqlRestoreRecoveryOption restoreRecoveryOption = null;
		TSqlRestoreRecoveryOption restoreRecoveryOption2 = null;
		TSqlRestoreRecoveryOption savedRecoveryOption = restoreRecoveryOption2;
		(SqlExpr dateTimeExpression, Token afterToken) savedAfter = default;
		bool optionMatched = false;
		if (s.MλAlloc(ref cursor))
		{
			parent = cursor.c.RootIndex;
			cursor.c.Save();
			Fragment<Token> s2 = cursor.c.CreateFragment();
			testExpression = this.KeywordEqualsExpr(in s2);
			if (FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail(testExpression))
			{
				cursor.c.Rollback();
				cursor.c.Reset(parent);
				return null;
			}
			cursor.c.Sync();
			cursor.c.Commit();
			testExpression2 = testExpression;
			// Save point for the AFTER part; the Restore inside this block pairs with it when
			// AFTER or its expression does not match.
			cursor.c.Save();
			if (cursor.c.MoveNext())
			{
				// Captures (null, null) here, so if AFTER matches but its expression fails,
				// afterToken goes back to null instead of holding the keyword that was read.
				savedAfter = (dateTimeExpression, afterToken);
				bool afterMatched = false;
				if (cursor.c.Value is null || !cursor.c.Value.MλMatch<Matcher.RObjectType>(AnsiTokens._AFTER, this, default(Matcher.RObjectType)))
				{
					MλFailed(cursor.c.Value);
				}
				else
				{
					MλMatched(cursor.c.Value);
					afterToken = cursor.c.Value;
					cursor.c.Save();
					s2 = cursor.c.CreateFragment();
					testExpression3 = this.Expression(in s2);
					if (FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail(testExpression3))
					{
						cursor.c.Rollback();
					}
					else
					{
						cursor.c.Sync();
						cursor.c.Commit();
						dateTimeExpression = testExpression3;
						afterMatched = true;
					}
				}
				if (!afterMatched)
				{
					cursor.c.Restore();
					dateTimeExpression = savedAfter.dateTimeExpression;
					afterToken = savedAfter.afterToken;
				}
			}
			// Optional recovery option, handled with the same outer and inner save pair as in the
			// other two rules.
			cursor.c.Save();
			savedRecoveryOption = restoreRecoveryOption2;
			cursor.c.Save();
			s2 = cursor.c.CreateFragment();
			restoreRecoveryOption = this.RestoreRecoveryOption(in s2);
			if (FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail(restoreRecoveryOption))
			{
				cursor.c.Rollback();
			}
			else
			{
				cursor.c.Sync();
				cursor.c.Commit();
				restoreRecoveryOption2 = restoreRecoveryOption;
				optionMatched = true;
			}
		}
		else
		{
			cursor.c.Reset(parent);
			return null;
		}
		if (!optionMatched)
		{
			cursor.c.Restore();
			restoreRecoveryOption2 = savedRecoveryOption;
		}
		cursor.c.SyncParent();
		return CreatePointInTimeWithOption(testExpression2, afterToken, dateTimeExpression, restoreRecoveryOption2);
	}

	/// <summary>
	/// Tries ViewWithClause first. If it fails, the cursor is reset and the base class rule runs on
	/// the original fragment s, so a WITH clause wins over whatever the base rule would accept.
	/// </summary>
	protected override ISqlViewSpecification ViewSpecification(in Fragment<Token> s)
	{
		CursorForFragment<Token> cursor = default(CursorForFragment<Token>);
		int parent = 0;
		TSqlViewWithClause testExpression = null;
		TSqlViewWithClause testExpression2 = null;
		if (s.MλAlloc(ref cursor))
		{
			parent = cursor.c.RootIndex;
			cursor.c.Save();
			Fragment<Token> s2 = cursor.c.CreateFragment();
			testExpression = this.ViewWithClause(in s2);
			if (FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail(testExpression))
			{
				cursor.c.Rollback();
			}
			else
			{
				cursor.c.Sync();
				cursor.c.Commit();
				testExpression2 = testExpression;
				cursor.c.SyncParent();
				// The clause node is returned as the specification itself, with no wrapper.
				return testExpression2;
			}
		}
		cursor.c.Reset(parent);
		return base.ViewSpecification(in s);
	}

	/// <summary>
	/// Matches CONVERT or TRY_CONVERT, then a bracket, a data type, a comma, an argument, an
	/// optional comma with a style argument, and a closing bracket. The outer loop runs at most
	/// twice: once after the CONVERT test and once after testing the same first token against
	/// TRY_CONVERT. The style and its comma are null when absent.
	/// </summary>
	protected virtual SqlExpr ConvertFunction(in Fragment<Token> s)
	{
		CursorForFragment<Token> cursor = default(CursorForFragment<Token>);
		int parent = 0;
		Token token = null;
		Token token2 = null;
		TSqlDataTypeArgument testExpression = null;
		TSqlDataTypeArgument testExpression2 = null;
		Token token3 = null;
		SqlArgumentBase testExpression3 = null;
		SqlArgumentBase testExpression4 = null;
		Token token4 = null;
		SqlArgumentBase testExpression5 = null;
		SqlArgumentBase testExpression6 = null;
		Token token5 = null;
		(SqlArgumentBase style, Token comma2) savedStyle = default;
		if (s.MλAlloc(ref cursor))
		{
			parent = cursor.c.RootIndex;
			if (cursor.c.MoveNext())
			{
				// Save point at the first token; Restore after a failed pass brings Value back to
				// this token so the TRY_CONVERT test reads it again.
				cursor.c.Save();
				bool keywordMatched = cursor.c.Value is not null && cursor.c.Value.MλMatch<Matcher.RObjectType>(AnsiTokens._CONVERT, this, default(Matcher.RObjectType));
				if (keywordMatched)
				{
					MλMatched(cursor.c.Value);
				}
				else
				{
					MλFailed(cursor.c.Value);
				}
				// Guards the second pass, so once TRY_CONVERT has been tested the loop ends.
				bool tryConvertTried = false;
				while (true)
				{
					if (keywordMatched)
					{
						token = cursor.c.Value;
						// Set only when the bracket, data type, comma and first argument all
						// match; anything less skips to the Restore at the end of this pass.
						bool argumentMatched = false;
						if (cursor.c.MoveNext())
						{
							if (cursor.c.Value is null || !cursor.c.Value.MλMatch<Matcher.RObjectType>(AnsiTokens._LPAR, this, default(Matcher.RObjectType)))
							{
								MλFailed(cursor.c.Value);
							}
							else
							{
								MλMatched(cursor.c.Value);
								token2 = cursor.c.Value;
								cursor.c.Save();
								Fragment<Token> s2 = cursor.c.CreateFragment();
								testExpression = this.DataTypeArgument(in s2);
								if (FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail(testExpression))
								{
									cursor.c.Rollback();
								}
								else
								{
									cursor.c.Sync();
									cursor.c.Commit();
									testExpression2 = testExpression;
									if (cursor.c.MoveNext())
									{
										if (cursor.c.Value is null || !cursor.c.Value.MλMatch<Matcher.RObjectType>(AnsiTokens._COMMA, this, default(Matcher.RObjectType)))
										{
											MλFailed(cursor.c.Value);
										}
										else
										{
											MλMatched(cursor.c.Value);
											token3 = cursor.c.Value;
											cursor.c.Save();
											s2 = cursor.c.CreateFragment();
											testExpression3 = this.Argument(in s2);
											if (FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail(testExpression3))
											{
												cursor.c.Rollback();
											}
											else
											{
												cursor.c.Sync();
												cursor.c.Commit();
												testExpression4 = testExpression3;
												argumentMatched = true;
											}
										}
									}
								}
							}
						}
						if (argumentMatched)
						{
							// Save point before the optional style; Restore pairs with it so the
							// closing bracket can be tried right after the first argument.
							cursor.c.Save();
							// With no token left there is no style and no closing bracket either;
							// the MoveNext in the inner loop then fails too, and the loop breaks.
							bool styleSkipped = !cursor.c.MoveNext();
							bool styleMatched = false;
							if (!styleSkipped)
							{
								savedStyle = (testExpression6, token4);
								if (cursor.c.Value is null || !cursor.c.Value.MλMatch<Matcher.RObjectType>(AnsiTokens._COMMA, this, default(Matcher.RObjectType)))
								{
									MλFailed(cursor.c.Value);
								}
								else
								{
									MλMatched(cursor.c.Value);
									token4 = cursor.c.Value;
									cursor.c.Save();
									Fragment<Token> s3 = cursor.c.CreateFragment();
									testExpression5 = this.Argument(in s3);
									if (FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail(testExpression5))
									{
										cursor.c.Rollback();
									}
									else
									{
										cursor.c.Sync();
										cursor.c.Commit();
										testExpression6 = testExpression5;
										styleMatched = true;
									}
								}
							}
							// For CONVERT(int, x), the token after x is a closing bracket, not a
							// comma, so styleMatched stays false and the bracket is not tried yet.
							// The loop then restores, drops the style, and matches the bracket on
							// the second turn with style null. For CONVERT(int, x, 1), the style
							// matches and the bracket matches on the first turn.
							bool tryRightParen = styleSkipped || styleMatched;
							while (true)
							{
								if (tryRightParen && cursor.c.MoveNext())
								{
									if (cursor.c.Value is not null && cursor.c.Value.MλMatch<Matcher.RObjectType>(AnsiTokens._RPAR, this, default(Matcher.RObjectType)))
									{
										MλMatched(cursor.c.Value);
										token5 = cursor.c.Value;
										cursor.c.SyncParent();
										return CreateConvertFunction(token, token2, testExpression2, token3, testExpression4, token4, testExpression6, token5);
									}
									MλFailed(cursor.c.Value);
								}
								if (styleSkipped)
								{
									break;
								}
								// If the style matched but no closing bracket followed, the
								// bracket is retried right after the first argument. That position
								// holds the style comma, so the retry fails and the loop breaks.
								cursor.c.Restore();
								styleSkipped = true;
								testExpression6 = savedStyle.style;
								token4 = savedStyle.comma2;
								tryRightParen = true;
							}
							// Drops the style save point; the Restore that follows goes back to
							// the first token for the TRY_CONVERT test.
							cursor.c.Rollback();
						}
						cursor.c.Restore();
					}
					if (tryConvertTried)
					{
						break;
					}
					tryConvertTried = true;
					// Reads the token restored to, the same first token the CONVERT test saw,
					// whether CONVERT failed there or matched but the rest of the call did not.
					keywordMatched = cursor.c.Value is not null && cursor.c.Value.MλMatch<Matcher.RObjectType>(Tokens._TRY_CONVERT, this, default(Matcher.RObjectType));
					if (!keywordMatched)
					{
						MλFailed(cursor.c.Value);
						break;
					}
					MλMatched(cursor.c.Value);
				}
				// Discards the save taken at the first token before resetting to the parent index
				// and returning null.
				cursor.c.Rollback();
			}
		}
		cursor.c.Reset(parent);
		return null;
	}
}
