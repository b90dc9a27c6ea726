/*
 * Parses Teradata column constraints (BETWEEN, case-specific and COMPRESS) and column default
 * options from token fragments, using backtracking over a cursor. Each method allocates a cursor
 * from its fragment and records its root level. Every nested rule call is wrapped in Save, then
 * Rollback if it fails or Sync and Commit if it succeeds. A successful match ends with SyncParent;
 * a failed one resets the cursor to the recorded root level before giving up.
 * BetweenColumnConstraint and CaseSpecificPhrase share a small state machine for an optional
 * leading circumflex or NOT token, and DefaultOption tries five Teradata alternatives in a fixed
 * order before the ANSI rule.
 */
using System.Collections.Generic;

using Zenletia.Matchine.Runtime;
using Zenletia.Matchine.Runtime.Collections;
using Zenletia.Matchine.Runtime.FailTest.AnyTypeButStructMatch;
using Zenletia.Matchine.Runtime.Matcher;
using Zenletia.Parsers.Coco;

using Miberia.AnsiSql.AST;
using Miberia.AnsiSql.Parser;
using Miberia.T12Data.Sql.Ast;

using AnsiTokens = Miberia.AnsiSql.Parser.Tokens;

namespace Miberia.T12Data.Sql.Parser;

/// <summary>
/// Parser for the Teradata SQL dialect, extending the ANSI SQL parser with
/// Teradata-specific constraint and default option parsing.
/// </summary>
public partial class TdParser : SqlParser
{
	/// <summary>
	/// Matches an optional circumflex or NOT token, then BETWEEN, a lower BetweenExpr, AND and an
	/// upper BetweenExpr, and builds the constraint with nameDef. For NOT BETWEEN 1 AND 10, the
	/// first token fails the circumflex test, the NOT check then matches that same token, and the
	/// body reads BETWEEN, 1, AND and 10. For BETWEEN 1 AND 10, both prefix tests fail, so the
	/// cursor is restored to before BETWEEN and the body runs with no prefix.
	/// </summary>
	private TdBetweenColumnConstraint BetweenColumnConstraint(SqlConstraintNameDefinition nameDef, in Fragment<Token> s)
	{
		// These are bits of parseState. One records that the NOT prefix has been tried; the other
		// records that the body is being tried with the prefix skipped. Once the skip bit is set,
		// any body failure ends the method with null.
		const uint notKeywordTried = 1 << 0;
		const uint optionalSkipped = 1 << 1;
		// These are loop entry points. stepBody runs the main sequence and stepFailure undoes a
		// failed attempt. stepAlternative has no block of its own, so it falls straight through to
		// the NOT and skip-prefix retries.
		const int stepBody = 0;
		const int stepFailure = 1;
		const int stepAlternative = 2;

		#region Prologue
		var c = default(CursorForFragment<Token>);
		uint parseState = 0;
		int mCLevels = 0;
		int step;
		#endregion
		#region Matching Rule Variables
		Token? notKeyword =null;
		Token? betweenKeyword =null;
		Token? andKeyword =null;
		SqlExpr? lowerBound =null;
		SqlExpr? upperBound =null;
		#endregion

		// Keeps the prefix value to put back when the prefix is skipped, so a NOT or circumflex
		// token matched on an earlier attempt does not carry into the no-prefix attempt.
		Token? savedNotKeyword = notKeyword;
		if (s.MλAlloc(out c))
		{
			mCLevels = c.c.RootIndex;
			c.c.Save();
			// An empty fragment has no prefix to read, so the cursor is restored and the body is
			// tried at once in skip mode, where a failure returns null.
			if (!c.c.MoveNext())
			{
				c.c.Restore();
				parseState |= optionalSkipped;
				step = stepBody;
			}
			else
			{
				savedNotKeyword = notKeyword;
				// A circumflex token is stored in the same slot as NOT.
				if (c.c.Value is not null && c.c.Value.MλMatch<RObjectType>(AnsiTokens._CIRCUMFLEX, this, default))
				{
					this.MλMatched(c.c.Value);
					notKeyword = c.c.Value;
					step = stepBody;
				}
				else
				{
					// The token that failed here stays current, so the NOT check in the loop tests
					// this same token without advancing.
					this.MλFailed(c.c.Value);
					step = stepAlternative;
				}
			}
		}
		else
		{
			step = stepFailure;
		}

		while (true)
		{
			if (step == stepBody)
			{
				if (c.c.MoveNext())
				{
					if (c.c.Value is not null && c.c.Value.MλMatch<RObjectType>(AnsiTokens._BETWEEN, this, default))
					{
						this.MλMatched(c.c.Value);
						betweenKeyword = c.c.Value;
						c.c.Save();
						// Each BetweenExpr gets a fragment starting after the keyword just
						// matched. If it fails, the cursor is rolled back and control reaches
						// stepFailure.
						var lowerFragment = c.c.CreateFragment();
						var lowerResult = this.BetweenExpr(in lowerFragment);
						if (lowerResult.MλIsFail())
						{
							c.c.Rollback();
						}
						else
						{
							c.c.Sync();
							c.c.Commit();
							lowerBound = lowerResult;
							if (c.c.MoveNext())
							{
								if (c.c.Value is not null && c.c.Value.MλMatch<RObjectType>(AnsiTokens._AND, this, default))
								{
									this.MλMatched(c.c.Value);
									andKeyword = c.c.Value;
									c.c.Save();
									var upperFragment = c.c.CreateFragment();
									var upperResult = this.BetweenExpr(in upperFragment);
									if (upperResult.MλIsFail())
									{
										c.c.Rollback();
									}
									else
									{
										c.c.Sync();
										c.c.Commit();
										upperBound = upperResult;
										// Leaving the loop is the only route to success; every
										// other path through the body sets stepFailure.
										break;
									}
								}
								else
								{
									this.MλFailed(c.c.Value);
								}
							}
						}
					}
					else
					{
						this.MλFailed(c.c.Value);
					}
				}
				step = stepFailure;
			}

			if (step == stepFailure)
			{
				// In skip mode no retries remain, so the attempt is abandoned.
				if ((parseState & optionalSkipped) != 0)
				{
					c.c.Rollback();
					c.c.Reset(mCLevels);
					return null;
				}
				c.c.Restore();
			}

			// The NOT prefix is tried only once, against the current token.
			if ((parseState & notKeywordTried) == 0)
			{
				parseState |= notKeywordTried;
				if (c.c.Value is not null && c.c.Value.MλMatch<RObjectType>(AnsiTokens._NOT, this, default))
				{
					this.MλMatched(c.c.Value);
					notKeyword = c.c.Value;
					step = stepBody;
					continue;
				}
				this.MλFailed(c.c.Value);
			}

			// Last retry: restore the cursor, clear any prefix matched earlier and run the body
			// with no prefix.
			if ((parseState & optionalSkipped) == 0)
			{
				parseState |= optionalSkipped;
				c.c.Restore();
				notKeyword = savedNotKeyword;
				step = stepBody;
				continue;
			}

			c.c.Rollback();
			c.c.Reset(mCLevels);
			return null;
		}

		// Reached only after a full BETWEEN ... AND ... match.
		c.c.SyncParent();

		return this.CreateBetweenColumnConstraint(
			nameDef,
			notKeyword,
			betweenKeyword,
			lowerBound,
			andKeyword,
			upperBound);
	}

	/// <summary>
	/// Wraps CaseSpecificPhrase. A matched phrase becomes a column constraint named by nameDef; a
	/// failed one is rolled back and yields null.
	/// </summary>
	private TdCaseSpecificColumnConstraintBase CaseSpecificColumnConstraint(SqlConstraintNameDefinition nameDef, in Fragment<Token> s)
	{
		#region Prologue
		var c = default(CursorForFragment<Token>);
		int mCLevels = 0;
		#endregion
		#region Matching Rule Variables
		TdCaseSpecificPhrase? caseSpecificPhrase =null;
		#endregion

		if (s.MλAlloc(out c))
		{
			mCLevels = c.c.RootIndex;
			c.c.Save();
			var p = c.c.CreateFragment();
			var r = this.CaseSpecificPhrase(in p);
			if (r.MλIsFail())
			{
				c.c.Rollback();
			}
			else
			{
				c.c.Sync();
				c.c.Commit();
				caseSpecificPhrase = r;
				c.c.SyncParent();

				return this.CreateCaseSpecificColumnConstraint(
					nameDef,
					caseSpecificPhrase);
			}
		}

		c.c.Reset(mCLevels);
		return null;
	}

	/// <summary>
	/// Matches an optional circumflex or NOT token followed by CASESPECIFIC or CS, using the same
	/// prefix retries as BetweenColumnConstraint. For NOT CS, the NOT check matches the first token
	/// and the body reads CS. CS fails the CASESPECIFIC test, but the CS check on that same token
	/// succeeds, giving notKeyword NOT and termOrCs CS.
	/// </summary>
	private TdCaseSpecificPhrase CaseSpecificPhrase(in Fragment<Token> s)
	{
		// csTried lets the CS test run once per body attempt. stepNotAlternative has no block of
		// its own and falls through to the NOT retry.
		const uint csTried = 1 << 0;
		const uint notKeywordTried = 1 << 1;
		const uint optionalSkipped = 1 << 2;
		const int stepBody = 0;
		const int stepCsAlternative = 1;
		const int stepAfterBody = 2;
		const int stepNotAlternative = 3;

		#region Prologue
		var c = default(CursorForFragment<Token>);
		uint parseState = 0;
		int mCLevels = 0;
		int step;
		#endregion
		#region Matching Rule Variables
		Token? notKeyword =null;
		Token? termOrCs =null;
		#endregion

		Token? savedNotKeyword = notKeyword;
		if (s.MλAlloc(out c))
		{
			mCLevels = c.c.RootIndex;
			c.c.Save();
			if (!c.c.MoveNext())
			{
				c.c.Restore();
				parseState |= optionalSkipped;
				step = stepBody;
			}
			else
			{
				savedNotKeyword = notKeyword;
				if (c.c.Value is not null && c.c.Value.MλMatch<RObjectType>(AnsiTokens._CIRCUMFLEX, this, default))
				{
					this.MλMatched(c.c.Value);
					notKeyword = c.c.Value;
					step = stepBody;
				}
				else
				{
					this.MλFailed(c.c.Value);
					step = stepNotAlternative;
				}
			}
		}
		else
		{
			c.c.Restore();
			step = stepCsAlternative;
		}

		while (true)
		{
			if (step == stepBody)
			{
				if (c.c.MoveNext())
				{
					// Each body attempt saves the position of the term and clears csTried, so the
					// CS test runs again after a new prefix.
					c.c.Save();
					parseState &= ~csTried;
					if (c.c.Value is not null && c.c.Value.MλMatch<RObjectType>(Tokens._CASESPECIFIC, this, default))
					{
						this.MλMatched(c.c.Value);
						termOrCs = c.c.Value;
						break;
					}
					this.MλFailed(c.c.Value);
					step = stepCsAlternative;
				}
				else
				{
					step = stepAfterBody;
				}
			}

			// Tests the token that has just failed CASESPECIFIC. If it is not CS either, the saved
			// term position is rolled back before the prefix retries.
			if (step == stepCsAlternative)
			{
				if ((parseState & csTried) == 0)
				{
					parseState |= csTried;
					if (c.c.Value is not null && c.c.Value.MλMatch<RObjectType>(Tokens._CS, this, default))
					{
						this.MλMatched(c.c.Value);
						termOrCs = c.c.Value;
						break;
					}
					this.MλFailed(c.c.Value);
				}
				c.c.Rollback();
				step = stepAfterBody;
			}

			if (step == stepAfterBody)
			{
				// With the prefix already skipped, no alternative is left.
				if ((parseState & optionalSkipped) != 0)
				{
					c.c.Rollback();
					c.c.Reset(mCLevels);
					return null;
				}
				c.c.Restore();
			}

			if ((parseState & notKeywordTried) == 0)
			{
				parseState |= notKeywordTried;
				if (c.c.Value is not null && c.c.Value.MλMatch<RObjectType>(AnsiTokens._NOT, this, default))
				{
					this.MλMatched(c.c.Value);
					notKeyword = c.c.Value;
					step = stepBody;
					continue;
				}
				this.MλFailed(c.c.Value);
			}

			if ((parseState & optionalSkipped) == 0)
			{
				parseState |= optionalSkipped;
				c.c.Restore();
				notKeyword = savedNotKeyword;
				step = stepBody;
				continue;
			}

			c.c.Rollback();
			c.c.Reset(mCLevels);
			return null;
		}

		c.c.SyncParent();

		return this.CreateCaseSpecificPhrase(
			notKeyword,
			termOrCs);
	}

	/// <summary>
	/// Requires a COMPRESS token followed by an optional CompressBody. If the body fails, the
	/// cursor is rolled back and restored, and the constraint is still built with a null body, so a
	/// bare COMPRESS is accepted.
	/// </summary>
	private TdCompressColumnConstraint CompressColumnConstraint(SqlConstraintNameDefinition nameDef, in Fragment<Token> s)
	{
		#region Prologue
		var c = default(CursorForFragment<Token>);
		int mCLevels = 0;
		#endregion
		#region Matching Rule Variables
		Token? compressKeyword =null;
		TdCompressBody? compressBody =null;
		#endregion

		if (s.MλAlloc(out c))
		{
			mCLevels = c.c.RootIndex;
			if (!c.c.MoveNext())
			{
				c.c.Reset(mCLevels);
				return null;
			}
			// Any token other than COMPRESS fails the whole rule at once.
			if (!(c.c.Value is not null && c.c.Value.MλMatch<RObjectType>(Tokens._COMPRESS, this, default)))
			{
				this.MλFailed(c.c.Value);
				c.c.Reset(mCLevels);
				return null;
			}
			this.MλMatched(c.c.Value);
			compressKeyword = c.c.Value;
			c.c.Save();
			c.c.Save();
			var p = c.c.CreateFragment();
			var r = this.CompressBody(in p);
			if (r.MλIsFail())
			{
				c.c.Rollback();
				c.c.Restore();
			}
			else
			{
				c.c.Sync();
				c.c.Commit();
				compressBody = r;
			}
		}
		else
		{
			c.c.Reset(mCLevels);
			return null;
		}

		c.c.SyncParent();

		return this.CreateCompressColumnConstraint(
			nameDef,
			compressKeyword,
			compressBody);
	}

	/// <summary>
	/// Accepts either a single CompressConstant or a parenthesised, comma-separated list of at
	/// least one CompressConstant, trying the single form first. CreateCompressBody gets exactly
	/// one non-null argument. For a list such as (1, 2), the second branch binds both parentheses,
	/// two elements and one comma separator.
	/// </summary>
	private TdCompressBody CompressBody(in Fragment<Token> s)
	{
		#region Prologue
		var c = default(CursorForFragment<Token>);
		int mCLevels = 0;
		Fragment<Token> fragment;
		#endregion
		#region Matching Rule Variables
		TdCompressConstant? compressConstant =null;
		#endregion

		if (s.MλAlloc(out c))
		{
			mCLevels = c.c.RootIndex;
			c.c.Save();
			fragment = c.c.CreateFragment();
			var r = this.CompressConstant(in fragment);
			if (r.MλIsFail())
			{
				c.c.Rollback();
			}
			else
			{
				c.c.Sync();
				c.c.Commit();
				compressConstant = r;
				c.c.SyncParent();

				return this.CreateCompressBody(
					compressConstant,
					null);
			}
		}
		// The single-constant branch did not succeed. The cursor is reset, and the list form
		// allocates a fresh cursor from the same fragment s.
		c.c.Reset(mCLevels);

		Token? lParen_1_CompressBody =null;
		IList<TdCompressConstant>? elements_1_CompressBody =null;
		IList<Token>? seps_1_CompressBody =null;
		Token? rParen_1_CompressBody =null;
		TdCompressConstantSequence? compressConstantSequence =null;
		if (s.MλAlloc(out c))
		{
			mCLevels = c.c.RootIndex;
			if (c.c.MoveNext())
			{
				if (c.c.Value is not null && c.c.Value.MλMatch<RObjectType>(AnsiTokens._LPAR, this, default))
				{
					this.MλMatched(c.c.Value);
					lParen_1_CompressBody = c.c.Value;
					c.c.Save();
					fragment = c.c.CreateFragment();
					// Minimum 1, maximum int.MaxValue: an empty () fails here and the whole rule
					// returns null.
					if (Zenletia.Matchine.Runtime.FailTest.Nullable.MatcherOps.MλIsFail(base.Seq<TdCompressConstant, TdParser>(this, ref fragment, new SequenceElementParser<TdCompressConstant, TdParser>((TdParser parser, Fragment<Token> element) => parser.CompressConstant(in element)), AnsiTokens._COMMA, ref elements_1_CompressBody, ref seps_1_CompressBody, false, 1, int.MaxValue)))
					{
						c.c.Rollback();
						c.c.Reset(mCLevels);
						return null;
					}
					c.c.Sync();
					c.c.Commit();
					if (c.c.MoveNext())
					{
						if (c.c.Value is not null && c.c.Value.MλMatch<RObjectType>(AnsiTokens._RPAR, this, default))
						{
							this.MλMatched(c.c.Value);
							rParen_1_CompressBody = c.c.Value;
							var sequence = this.CreateCompressConstantSequence(
								lParen_1_CompressBody,
								elements_1_CompressBody,
								seps_1_CompressBody,
								rParen_1_CompressBody);
							// Even with both parentheses matched, the built sequence is checked;
							// if the build fails, the method falls through to null.
							if (!sequence.MλIsFail())
							{
								compressConstantSequence = sequence;
								c.c.SyncParent();

								return this.CreateCompressBody(
									null,
									compressConstantSequence);
							}
						}
						else
						{
							this.MλFailed(c.c.Value);
						}
					}
				}
				else
				{
					this.MλFailed(c.c.Value);
				}
			}
		}

		c.c.Reset(mCLevels);
		return null;
	}

	/// <summary>
	/// Parses a default option, trying the Teradata-specific date, time, session,
	/// database and period function alternatives before falling back to the
	/// ANSI SQL implementation.
	/// </summary>
	/// <param name="s">The token fragment to parse.</param>
	/// <returns>The parsed default option node, or the result of the ANSI SQL rule if no Teradata alternative succeeded.</returns>
	protected override SqlDefaultOption? DefaultOption(in Fragment<Token> s)
	{
		#region Prologue
		var c = default(CursorForFragment<Token>);
		int mCLevels = 0;
		Fragment<Token> fragment;
		#endregion

		// Alternatives are tried in a fixed order: date, time, session, database, period. The
		// first success is returned, so input accepted by an earlier alternative never reaches a
		// later one or the ANSI rule.
		if (s.MλAlloc(out c))
		{
			mCLevels = c.c.RootIndex;
			c.c.Save();
			fragment = c.c.CreateFragment();
			var dateOption = this.DefaultOptionDate(in fragment);
			if (dateOption.MλIsFail())
			{
				c.c.Rollback();
			}
			else
			{
				c.c.Sync();
				c.c.Commit();
				c.c.SyncParent();
				return dateOption;
			}
		}
		// Each failed alternative resets the cursor and reallocates from the unchanged fragment s,
		// so every alternative starts at the same token.
		c.c.Reset(mCLevels);

		if (s.MλAlloc(out c))
		{
			mCLevels = c.c.RootIndex;
			c.c.Save();
			fragment = c.c.CreateFragment();
			var timeOption = this.DefaultOptionTime(in fragment);
			if (timeOption.MλIsFail())
			{
				c.c.Rollback();
			}
			else
			{
				c.c.Sync();
				c.c.Commit();
				c.c.SyncParent();
				return timeOption;
			}
		}
		c.c.Reset(mCLevels);

		if (s.MλAlloc(out c))
		{
			mCLevels = c.c.RootIndex;
			c.c.Save();
			fragment = c.c.CreateFragment();
			var sessionOption = this.DefaultOptionSession(in fragment);
			if (sessionOption.MλIsFail())
			{
				c.c.Rollback();
			}
			else
			{
				c.c.Sync();
				c.c.Commit();
				c.c.SyncParent();
				return sessionOption;
			}
		}
		c.c.Reset(mCLevels);

		if (s.MλAlloc(out c))
		{
			mCLevels = c.c.RootIndex;
			c.c.Save();
			fragment = c.c.CreateFragment();
			var databaseOption = this.DefaultOptionDatabase(in fragment);
			if (databaseOption.MλIsFail())
			{
				c.c.Rollback();
			}
			else
			{
				c.c.Sync();
				c.c.Commit();
				c.c.SyncParent();
				return databaseOption;
			}
		}
		c.c.Reset(mCLevels);

		if (s.MλAlloc(out c))
		{
			mCLevels = c.c.RootIndex;
			c.c.Save();
			fragment = c.c.CreateFragment();
			var periodOption = this.DefaultOptionPeriod(in fragment);
			if (periodOption.MλIsFail())
			{
				c.c.Rollback();
			}
			else
			{
				c.c.Sync();
				c.c.Commit();
				c.c.SyncParent();
				return periodOption;
			}
		}
		c.c.Reset(mCLevels);

		// Reached only when all five Teradata alternatives fail; the ANSI rule then receives the
		// original fragment.
		return base.OldDefaultOption(in s);
	}

	/// <summary>
	/// Parses a default option with a period function expression,
	/// delegating to <see cref="PeriodFunctionExpr"/> for the inner expression.
	/// </summary>
	/// <param name="s">The token fragment to parse.</param>
	/// <returns>The parsed default option node, or null if no matching alternative succeeded.</returns>
	protected SqlDefaultOption? DefaultOptionPeriod(in Fragment<Token> s)
	{
		#region Prologue
		var c = default(CursorForFragment<Token>);
		int mCLevels = 0;
		#endregion
		#region Matching Rule Variables
		SqlExpr? periodExpr =null;
		#endregion

		if (s.MλAlloc(out c))
		{
			mCLevels = c.c.RootIndex;
			c.c.Save();
			var p = c.c.CreateFragment();
			var r = this.PeriodFunctionExpr(in p);
			if (r.MλIsFail())
			{
				c.c.Rollback();
			}
			else
			{
				c.c.Sync();
				c.c.Commit();
				periodExpr = r;
				c.c.SyncParent();

				// The period call expression becomes the option's only content.
				return this.CreateDefaultOptionPeriod(
					periodExpr);
			}
		}

		c.c.Reset(mCLevels);
		return null;
	}

	/// <summary>
	/// Parses a period function expression: a PERIOD token followed by an argument list.
	/// </summary>
	/// <param name="s">The token fragment to parse.</param>
	/// <returns>The parsed period function expression, or null if no period function is found.</returns>
	protected SqlExpr? PeriodFunctionExpr(in Fragment<Token> s)
	{
		#region Prologue
		var c = default(CursorForFragment<Token>);
		int mCLevels = 0;
		#endregion
		#region Matching Rule Variables
		IList<Token>? periodToken =null;
		SqlArgumentList? argsExpr =null;
		#endregion

		if (s.MλAlloc(out c))
		{
			mCLevels = c.c.RootIndex;
			if (c.c.MoveNext())
			{
				if (c.c.Value is not null && c.c.Value.MλMatch<RObjectType>(AnsiTokens._PERIOD, this, default))
				{
					this.MλMatched(c.c.Value);
					// The PERIOD token is collected into a one-element list, which then serves as
					// the name of a qualified-name expression for the function call.
					Zenletia.Matchine.Runtime.MatcherOps.AddBinding<Token, Token>(ref periodToken, c.c.Value);
					c.c.Save();
					var p = c.c.CreateFragment();
					// An argument list is required; a bare PERIOD fails here and the method
					// returns null.
					var r = this.ArgumentList(in p);
					if (r.MλIsFail())
					{
						c.c.Rollback();
					}
					else
					{
						c.c.Sync();
						c.c.Commit();
						argsExpr = r;
						c.c.SyncParent();

						return this.CreateFunctionExpr(
							this.CreateQualifiedNameExpr(
							periodToken,
                            null),
							argsExpr);
					}
				}
				else
				{
					this.MλFailed(c.c.Value);
				}
			}
		}

		c.c.Reset(mCLevels);
		return null;
	}

	/// <summary>
	/// Parses a default option that is either a date literal or the DATE keyword on its own.
	/// </summary>
	/// <param name="s">The token fragment to parse.</param>
	/// <returns>The parsed default option node, or null if no matching alternative succeeded.</returns>
	private TdDefaultOptionDate DefaultOptionDate(in Fragment<Token> s)
	{
		#region Prologue
		var c = default(CursorForFragment<Token>);
		int mCLevels = 0;
		Fragment<Token> fragment;
		#endregion
		#region Matching Rule Variables
		SqlDateLiteral? dateLiteral =null;
		Token? dateKeyword =null;
		#endregion

		// The date literal is tried first, so when DateLiteral succeeds the bare DATE branch is
		// never reached. CreateDefaultOptionDate gets exactly one non-null argument.
		if (s.MλAlloc(out c))
		{
			mCLevels = c.c.RootIndex;
			c.c.Save();
			fragment = c.c.CreateFragment();
			var r = this.DateLiteral(in fragment);
			if (r.MλIsFail())
			{
				c.c.Rollback();
			}
			else
			{
				c.c.Sync();
				c.c.Commit();
				dateLiteral = r;
				c.c.SyncParent();

				return this.CreateDefaultOptionDate(
					null,
					dateLiteral);
			}
		}
		c.c.Reset(mCLevels);

		if (s.MλAlloc(out c))
		{
			mCLevels = c.c.RootIndex;
			// Fallback: a single DATE token on its own, with nothing more read from the fragment.
			if (c.c.MoveNext())
			{
				if (c.c.Value is not null && c.c.Value.MλMatch<RObjectType>(AnsiTokens._DATE, this, default))
				{
					this.MλMatched(c.c.Value);
					dateKeyword = c.c.Value;
					c.c.SyncParent();

					return this.CreateDefaultOptionDate(
						dateKeyword,
						null);
				}
				else
				{
					this.MλFailed(c.c.Value);
				}
			}
		}

		c.c.Reset(mCLevels);
		return null;
	}
}
