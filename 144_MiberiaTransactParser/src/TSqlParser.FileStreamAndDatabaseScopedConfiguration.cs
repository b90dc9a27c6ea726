/*
 * Recognizes the T-SQL ALTER DATABASE SCOPED CONFIGURATION statement, the FILESTREAM ( ... )
 * option and a SECONDS/MINUTES keyword by recursive descent over token fragments. Each rule
 * allocates its own cursor from the incoming fragment and records RootIndex. It then either
 * consumes tokens in sequence or hands a child fragment to a sub-rule; on success it calls
 * SyncParent and builds a node through a Create/To factory, and on failure it resets to RootIndex
 * and returns null. Choice rules try alternatives in a fixed order from the same start, and
 * optional parts are retried without the part when the longer form fails. The statement flows
 * AlterDatabaseScoped → AlterDatabaseScopedBody → ClearProcedureCache or
 * ScopedConfigurationSetOption → AlterDatabaseScopedOptions → AlterScopedSetValue.
 */
using Miberia.AnsiSql.AST;
using Miberia.AnsiSql.Parser;
using Zenletia.Matchine.Runtime;
using Zenletia.Matchine.Runtime.Collections;
using Zenletia.Matchine.Runtime.FailTest;
using Zenletia.Matchine.Runtime.Matcher;
using Zenletia.Parsers.Coco;
using Miberia.Transact.Sql.Ast;
using MatcherOps = Zenletia.Matchine.Runtime.FailTest.AnyTypeButStructMatch.MatcherOps;

namespace Miberia.Transact.Parser;

public partial class TSqlParser : SqlParser
{
	/// <summary>
	/// Matches one token that is SECONDS or MINUTES and converts it with ToSecondsMinutesKeyword;
	/// for input MINUTES the SECONDS test fails, then the second alternative tests that same token
	/// and succeeds.
	/// </summary>
	protected virtual TSqlSecondsMinutesKeyword SecondsMinutesKeyword(in Fragment<Token> s)
	{
		CursorForFragment<Token> cursor = default(CursorForFragment<Token>);
		uint alternativeFlags = 0u;
		int rootIndex = 0;
		Token value = null;
		bool matched = false;
		if (s.MλAlloc(ref cursor))
		{
			rootIndex = cursor.c.RootIndex;
			// An empty fragment leaves no token to test, so the rule fails before either
			// alternative runs.
			if (!cursor.c.MoveNext())
			{
				cursor.c.Reset(rootIndex);
				return null;
			}
			// This save point is what Rollback discards when neither keyword matches; clearing bit
			// 0 marks the MINUTES alternative as not yet tried.
			cursor.c.Save();
			alternativeFlags &= 0xFFFFFFFE;
			if (cursor.c.Value is not null && cursor.c.Value.MλMatch(Miberia.AnsiSql.Parser.Tokens._SECONDS, this, default(RObjectType)))
			{
				MλMatched(cursor.c.Value);
				matched = true;
			}
			else
			{
				MλFailed(cursor.c.Value);
			}
		}
		else
		{
			cursor.c.Restore();
		}
		// No MoveNext or Restore happens between the alternatives, so MINUTES is checked against
		// the very token that failed as SECONDS.
		if (!matched && (alternativeFlags & 1u) == 0)
		{
			alternativeFlags |= 1u;
			if (cursor.c.Value is not null && cursor.c.Value.MλMatch(Miberia.AnsiSql.Parser.Tokens._MINUTES, this, default(RObjectType)))
			{
				MλMatched(cursor.c.Value);
				matched = true;
			}
			else
			{
				MλFailed(cursor.c.Value);
			}
		}
		if (matched)
		{
			value = cursor.c.Value;
			// SyncParent passes the position after the matched keyword back to the caller's
			// cursor, so the caller continues from the next token.
			cursor.c.SyncParent();
			return ToSecondsMinutesKeyword(value);
		}
		// Both alternatives failed: the save is dropped and the cursor returns to the rule's start
		// so the caller can try something else.
		cursor.c.Rollback();
		cursor.c.Reset(rootIndex);
		return null;
	}

	/// <summary>
	/// Requires the exact sequence FILESTREAM ( element ), with one nested check per token; any
	/// mismatch, including a missing closing parenthesis after a valid element, falls through to
	/// the final reset and yields null.
	/// </summary>
	protected virtual TSqlFileStreamOption FileStreamOption(in Fragment<Token> s)
	{
		CursorForFragment<Token> cursor = default(CursorForFragment<Token>);
		int rootIndex = 0;
		Token fileStreamToken = null;
		Token openParen = null;
		ITSqlFilestreamOption option = null;
		Token closeParen = null;
		if (s.MλAlloc(ref cursor))
		{
			rootIndex = cursor.c.RootIndex;
			if (cursor.c.MoveNext())
			{
				if (cursor.c.Value is not null && cursor.c.Value.MλMatch(Tokens._FILESTREAM, this, default(RObjectType)))
				{
					MλMatched(cursor.c.Value);
					fileStreamToken = cursor.c.Value;
					if (cursor.c.MoveNext())
					{
						if (cursor.c.Value is not null && cursor.c.Value.MλMatch(Miberia.AnsiSql.Parser.Tokens._LPAR, this, default(RObjectType)))
						{
							MλMatched(cursor.c.Value);
							openParen = cursor.c.Value;
							// The element is parsed on a child fragment created after a save
							// point, so a failed element can be rolled back without losing the
							// FILESTREAM and parenthesis tokens already matched.
							cursor.c.Save();
							Fragment<Token> fragment = cursor.c.CreateFragment();
							ITSqlFilestreamOption element = FilestreamOptionElement(in fragment);
							if (MatcherOps.MλIsFail(element))
							{
								cursor.c.Rollback();
							}
							else
							{
								// Sync and Commit adopt the position the element reached, so the
								// following MoveNext lands on the token after the element.
								cursor.c.Sync();
								cursor.c.Commit();
								option = element;
								if (cursor.c.MoveNext())
								{
									if (cursor.c.Value is not null && cursor.c.Value.MλMatch(Miberia.AnsiSql.Parser.Tokens._RPAR, this, default(RObjectType)))
									{
										MλMatched(cursor.c.Value);
										closeParen = cursor.c.Value;
										cursor.c.SyncParent();
										return CreateFileStreamOption(fileStreamToken, openParen, option, closeParen);
									}
									MλFailed(cursor.c.Value);
								}
							}
						}
						else
						{
							MλFailed(cursor.c.Value);
						}
					}
				}
				else
				{
					MλFailed(cursor.c.Value);
				}
			}
		}
		cursor.c.Reset(rootIndex);
		return null;
	}

	/// <summary>
	/// Ordered choice: NonTransactedAccess is tried first and DirectoryNameOption only if it fails.
	/// The reset to RootIndex between them makes both start at the same token, and null is returned
	/// when neither parses.
	/// </summary>
	protected virtual ITSqlFilestreamOption FilestreamOptionElement(in Fragment<Token> s)
	{
		CursorForFragment<Token> cursor = default(CursorForFragment<Token>);
		int rootIndex = 0;
		Fragment<Token> fragment;
		if (s.MλAlloc(ref cursor))
		{
			rootIndex = cursor.c.RootIndex;
			cursor.c.Save();
			fragment = cursor.c.CreateFragment();
			TSqlNonTransactedAccess nonTransactedAccess = NonTransactedAccess(in fragment);
			if (MatcherOps.MλIsFail(nonTransactedAccess))
			{
				cursor.c.Rollback();
			}
			else
			{
				cursor.c.Sync();
				cursor.c.Commit();
				cursor.c.SyncParent();
				return nonTransactedAccess;
			}
		}
		cursor.c.Reset(rootIndex);
		if (s.MλAlloc(ref cursor))
		{
			rootIndex = cursor.c.RootIndex;
			cursor.c.Save();
			fragment = cursor.c.CreateFragment();
			TSqlDirectoryNameOption directoryNameOption = DirectoryNameOption(in fragment);
			if (MatcherOps.MλIsFail(directoryNameOption))
			{
				cursor.c.Rollback();
			}
			else
			{
				cursor.c.Sync();
				cursor.c.Commit();
				cursor.c.SyncParent();
				return directoryNameOption;
			}
		}
		cursor.c.Reset(rootIndex);
		return null;
	}

	/// <summary>
	/// Matches the two-token prefix FOR SECONDARY; ScopedConfigurationSetOption uses it as an
	/// optional lead-in before SET.
	/// </summary>
	protected virtual TSqlForSecondary ForSecondary(in Fragment<Token> s)
	{
		CursorForFragment<Token> cursor = default(CursorForFragment<Token>);
		int rootIndex = 0;
		Token forToken = null;
		Token secondaryToken = null;
		if (s.MλAlloc(ref cursor))
		{
			rootIndex = cursor.c.RootIndex;
			if (cursor.c.MoveNext())
			{
				if (cursor.c.Value is not null && cursor.c.Value.MλMatch(Miberia.AnsiSql.Parser.Tokens._FOR, this, default(RObjectType)))
				{
					MλMatched(cursor.c.Value);
					forToken = cursor.c.Value;
					if (cursor.c.MoveNext())
					{
						if (cursor.c.Value is not null && cursor.c.Value.MλMatch(Tokens._SECONDARY, this, default(RObjectType)))
						{
							MλMatched(cursor.c.Value);
							secondaryToken = cursor.c.Value;
							cursor.c.SyncParent();
							return CreateForSecondary(forToken, secondaryToken);
						}
						MλFailed(cursor.c.Value);
					}
				}
				else
				{
					MλFailed(cursor.c.Value);
				}
			}
		}
		cursor.c.Reset(rootIndex);
		return null;
	}

	/// <summary>
	/// Matches ALTER DATABASE SCOPED CONFIGURATION followed by a body. The four keywords must
	/// appear in that order, and the statement fails as a whole if the body does not parse after
	/// them.
	/// </summary>
	protected virtual TSqlAlterDatabaseScoped AlterDatabaseScoped(in Fragment<Token> s)
	{
		CursorForFragment<Token> cursor = default(CursorForFragment<Token>);
		int rootIndex = 0;
		Token alterToken = null;
		Token databaseToken = null;
		Token scopedToken = null;
		Token configurationToken = null;
		ITSqlAlterDatabaseScopedBody body = null;
		if (s.MλAlloc(ref cursor))
		{
			rootIndex = cursor.c.RootIndex;
			if (cursor.c.MoveNext())
			{
				if (cursor.c.Value is not null && cursor.c.Value.MλMatch(Miberia.AnsiSql.Parser.Tokens._ALTER, this, default(RObjectType)))
				{
					MλMatched(cursor.c.Value);
					alterToken = cursor.c.Value;
					if (cursor.c.MoveNext())
					{
						if (cursor.c.Value is not null && cursor.c.Value.MλMatch(Miberia.AnsiSql.Parser.Tokens._DATABASE, this, default(RObjectType)))
						{
							MλMatched(cursor.c.Value);
							databaseToken = cursor.c.Value;
							if (cursor.c.MoveNext())
							{
								if (cursor.c.Value is not null && cursor.c.Value.MλMatch(Tokens._SCOPED, this, default(RObjectType)))
								{
									MλMatched(cursor.c.Value);
									scopedToken = cursor.c.Value;
									if (cursor.c.MoveNext())
									{
										if (cursor.c.Value is not null && cursor.c.Value.MλMatch(Tokens._CONFIGURATION, this, default(RObjectType)))
										{
											MλMatched(cursor.c.Value);
											configurationToken = cursor.c.Value;
											// The body gets its own child fragment behind a save
											// point, so its failure is rolled back before the
											// reset to the statement's start.
											cursor.c.Save();
											Fragment<Token> fragment = cursor.c.CreateFragment();
											ITSqlAlterDatabaseScopedBody result = AlterDatabaseScopedBody(in fragment);
											if (MatcherOps.MλIsFail(result))
											{
												cursor.c.Rollback();
											}
											else
											{
												cursor.c.Sync();
												cursor.c.Commit();
												body = result;
												cursor.c.SyncParent();
												return CreateAlterDatabaseScoped(alterToken, databaseToken, scopedToken, configurationToken, body);
											}
										}
										else
										{
											MλFailed(cursor.c.Value);
										}
									}
								}
								else
								{
									MλFailed(cursor.c.Value);
								}
							}
						}
						else
						{
							MλFailed(cursor.c.Value);
						}
					}
				}
				else
				{
					MλFailed(cursor.c.Value);
				}
			}
		}
		cursor.c.Reset(rootIndex);
		return null;
	}

	/// <summary>
	/// Ordered choice between the CLEAR PROCEDURE_CACHE form and the [FOR SECONDARY] SET form; the
	/// first that parses wins, and the reset between attempts lets the second start from the same
	/// token.
	/// </summary>
	protected virtual ITSqlAlterDatabaseScopedBody AlterDatabaseScopedBody(in Fragment<Token> s)
	{
		CursorForFragment<Token> cursor = default(CursorForFragment<Token>);
		int rootIndex = 0;
		Fragment<Token> fragment;
		if (s.MλAlloc(ref cursor))
		{
			rootIndex = cursor.c.RootIndex;
			cursor.c.Save();
			fragment = cursor.c.CreateFragment();
			TSqlClearProcedureCache clearProcedureCache = ClearProcedureCache(in fragment);
			if (MatcherOps.MλIsFail(clearProcedureCache))
			{
				cursor.c.Rollback();
			}
			else
			{
				cursor.c.Sync();
				cursor.c.Commit();
				cursor.c.SyncParent();
				return clearProcedureCache;
			}
		}
		cursor.c.Reset(rootIndex);
		if (s.MλAlloc(ref cursor))
		{
			rootIndex = cursor.c.RootIndex;
			cursor.c.Save();
			fragment = cursor.c.CreateFragment();
			TSqlScopedConfigurationSetOption setOption = ScopedConfigurationSetOption(in fragment);
			if (MatcherOps.MλIsFail(setOption))
			{
				cursor.c.Rollback();
			}
			else
			{
				cursor.c.Sync();
				cursor.c.Commit();
				cursor.c.SyncParent();
				return setOption;
			}
		}
		cursor.c.Reset(rootIndex);
		return null;
	}

	/// <summary>
	/// Matches CLEAR PROCEDURE_CACHE with an optional trailing literal. With a literal the node
	/// holds it; without one the literal attempt fails and the node is built with a null literal. A
	/// missing CLEAR or PROCEDURE_CACHE returns null straight after the reset.
	/// </summary>
	protected virtual TSqlClearProcedureCache ClearProcedureCache(in Fragment<Token> s)
	{
		CursorForFragment<Token> cursor = default(CursorForFragment<Token>);
		uint optionalFlags = 0u;
		int rootIndex = 0;
		Token clearToken = null;
		Token procedureCacheToken = null;
		SqlExpr literal = null;
		// Snapshot of the literal slot that is put back when the optional literal is abandoned; in
		// this method it holds null.
		SqlExpr savedLiteral = literal;
		if (s.MλAlloc(ref cursor))
		{
			rootIndex = cursor.c.RootIndex;
			if (!cursor.c.MoveNext())
			{
				cursor.c.Reset(rootIndex);
				return null;
			}
			if (!(cursor.c.Value is not null && cursor.c.Value.MλMatch(Tokens._CLEAR, this, default(RObjectType))))
			{
				MλFailed(cursor.c.Value);
				cursor.c.Reset(rootIndex);
				return null;
			}
			MλMatched(cursor.c.Value);
			clearToken = cursor.c.Value;
			if (!cursor.c.MoveNext())
			{
				cursor.c.Reset(rootIndex);
				return null;
			}
			if (!(cursor.c.Value is not null && cursor.c.Value.MλMatch(Tokens._PROCEDURE_CACHE, this, default(RObjectType))))
			{
				MλFailed(cursor.c.Value);
				cursor.c.Reset(rootIndex);
				return null;
			}
			MλMatched(cursor.c.Value);
			procedureCacheToken = cursor.c.Value;
			// This outer save marks the position right after PROCEDURE_CACHE, which Restore
			// returns to when no literal follows.
			cursor.c.Save();
			optionalFlags &= 0xFFFFFFFE;
			savedLiteral = literal;
			// The inner save covers only the literal sub-rule and is what Rollback discards if
			// LiteralExpression fails.
			cursor.c.Save();
			Fragment<Token> fragment = cursor.c.CreateFragment();
			SqlExpr result = LiteralExpression(ref fragment);
			if (MatcherOps.MλIsFail(result))
			{
				cursor.c.Rollback();
			}
			else
			{
				cursor.c.Sync();
				cursor.c.Commit();
				literal = result;
				cursor.c.SyncParent();
				return CreateClearProcedureCache(clearToken, procedureCacheToken, literal);
			}
		}
		// Bit 0 was cleared above, so a failed literal reaches this branch and the rule completes
		// as the literal-less form instead of failing.
		if ((optionalFlags & 1u) == 0)
		{
			optionalFlags |= 1u;
			cursor.c.Restore();
			literal = savedLiteral;
			cursor.c.SyncParent();
			return CreateClearProcedureCache(clearToken, procedureCacheToken, literal);
		}
		cursor.c.Rollback();
		cursor.c.Reset(rootIndex);
		return null;
	}

	/// <summary>
	/// Matches [FOR SECONDARY] SET option. The loop makes at most two passes. The first pass runs
	/// only when FOR SECONDARY parsed, and the second restores the position saved before the
	/// prefix, clears forSecondary and tries SET without it. For input beginning with SET,
	/// ForSecondary fails, proceed stays false, and only the second pass does real work.
	/// </summary>
	protected virtual TSqlScopedConfigurationSetOption ScopedConfigurationSetOption(in Fragment<Token> s)
	{
		CursorForFragment<Token> cursor = default(CursorForFragment<Token>);
		uint optionalFlags = 0u;
		int rootIndex = 0;
		TSqlForSecondary forSecondary = null;
		Token setToken = null;
		ITSqlAlterDatabaseScopedOption option = null;
		TSqlForSecondary savedForSecondary = forSecondary;
		// Whether the current pass may test for SET; it stays false after a failed prefix so the
		// first pass is skipped.
		bool proceed = false;
		Fragment<Token> fragment;
		if (s.MλAlloc(ref cursor))
		{
			rootIndex = cursor.c.RootIndex;
			cursor.c.Save();
			optionalFlags &= 0xFFFFFFFE;
			savedForSecondary = forSecondary;
			cursor.c.Save();
			fragment = cursor.c.CreateFragment();
			TSqlForSecondary forSecondaryResult = ForSecondary(in fragment);
			if (MatcherOps.MλIsFail(forSecondaryResult))
			{
				cursor.c.Rollback();
			}
			else
			{
				cursor.c.Sync();
				cursor.c.Commit();
				forSecondary = forSecondaryResult;
				proceed = true;
			}
		}
		while (true)
		{
			if (proceed && cursor.c.MoveNext())
			{
				if (cursor.c.Value is not null && cursor.c.Value.MλMatch(Miberia.AnsiSql.Parser.Tokens._SET, this, default(RObjectType)))
				{
					MλMatched(cursor.c.Value);
					setToken = cursor.c.Value;
					cursor.c.Save();
					fragment = cursor.c.CreateFragment();
					ITSqlAlterDatabaseScopedOption optionResult = AlterDatabaseScopedOptions(in fragment);
					if (MatcherOps.MλIsFail(optionResult))
					{
						cursor.c.Rollback();
					}
					else
					{
						cursor.c.Sync();
						cursor.c.Commit();
						option = optionResult;
						cursor.c.SyncParent();
						return CreateScopedConfigurationSetOption(forSecondary, setToken, option);
					}
				}
				else
				{
					MλFailed(cursor.c.Value);
				}
			}
			// Bit 0 set means the prefix-less pass has already been tried, so a second failure
			// ends the loop.
			if ((optionalFlags & 1u) != 0)
			{
				break;
			}
			optionalFlags |= 1u;
			// Restore returns to the save taken before ForSecondary, so the retry starts at the
			// first token of the fragment.
			cursor.c.Restore();
			forSecondary = savedForSecondary;
			proceed = true;
		}
		// Both passes failed: the outstanding save is dropped and the cursor goes back to the
		// rule's start.
		cursor.c.Rollback();
		cursor.c.Reset(rootIndex);
		return null;
	}

	/// <summary>
	/// Ordered choice: the name = keyword form is tried before SetOptionKeywordExpr, and the second
	/// alternative starts from the same token after the reset.
	/// </summary>
	protected virtual ITSqlAlterDatabaseScopedOption AlterDatabaseScopedOptions(in Fragment<Token> s)
	{
		CursorForFragment<Token> cursor = default(CursorForFragment<Token>);
		int rootIndex = 0;
		Fragment<Token> fragment;
		if (s.MλAlloc(ref cursor))
		{
			rootIndex = cursor.c.RootIndex;
			cursor.c.Save();
			fragment = cursor.c.CreateFragment();
			TSqlAlterScopedSetValue setValue = AlterScopedSetValue(in fragment);
			if (MatcherOps.MλIsFail(setValue))
			{
				cursor.c.Rollback();
			}
			else
			{
				cursor.c.Sync();
				cursor.c.Commit();
				cursor.c.SyncParent();
				return setValue;
			}
		}
		cursor.c.Reset(rootIndex);
		if (s.MλAlloc(ref cursor))
		{
			rootIndex = cursor.c.RootIndex;
			cursor.c.Save();
			fragment = cursor.c.CreateFragment();
			TSqlSetOptionKeywordExpr keywordExpr = SetOptionKeywordExpr(in fragment);
			if (MatcherOps.MλIsFail(keywordExpr))
			{
				cursor.c.Rollback();
			}
			else
			{
				cursor.c.Sync();
				cursor.c.Commit();
				cursor.c.SyncParent();
				return keywordExpr;
			}
		}
		cursor.c.Reset(rootIndex);
		return null;
	}

	/// <summary>
	/// Matches name = keyword, where the name must pass ValidateNameWithList against
	/// ListAlterScopedSetValue; a name outside that list fails the rule before the equals sign is
	/// examined.
	/// </summary>
	protected virtual TSqlAlterScopedSetValue AlterScopedSetValue(in Fragment<Token> s)
	{
		CursorForFragment<Token> cursor = default(CursorForFragment<Token>);
		int rootIndex = 0;
		SqlName name = null;
		Token equalsToken = null;
		TSqlAlterDatabaseScopedKeyword keyword = null;
		if (s.MλAlloc(ref cursor))
		{
			rootIndex = cursor.c.RootIndex;
			cursor.c.Save();
			Fragment<Token> fragment = cursor.c.CreateFragment();
			SqlName nameResult = Name(ref fragment);
			if (MatcherOps.MλIsFail(nameResult))
			{
				cursor.c.Rollback();
			}
			else
			{
				cursor.c.Sync();
				cursor.c.Commit();
				name = nameResult;
				// The && short-circuits, so the cursor advances to look for = only after the name
				// is accepted.
				if (ValidateNameWithList(name, ListAlterScopedSetValue) && cursor.c.MoveNext())
				{
					if (cursor.c.Value is not null && cursor.c.Value.MλMatch(Miberia.AnsiSql.Parser.Tokens._EQ, this, default(RObjectType)))
					{
						MλMatched(cursor.c.Value);
						equalsToken = cursor.c.Value;
						cursor.c.Save();
						fragment = cursor.c.CreateFragment();
						TSqlAlterDatabaseScopedKeyword keywordResult = AlterDatabaseScopedKeyword(in fragment);
						if (MatcherOps.MλIsFail(keywordResult))
						{
							cursor.c.Rollback();
						}
						else
						{
							cursor.c.Sync();
							cursor.c.Commit();
							keyword = keywordResult;
							cursor.c.SyncParent();
							return CreateAlterScopedSetValue(name, equalsToken, keyword);
						}
					}
					else
					{
						MλFailed(cursor.c.Value);
					}
				}
			}
		}
		// Any failure after the name, including a missing = or an unparsable keyword, resets to
		// RootIndex so the name is not consumed for the caller's next alternative.
		cursor.c.Reset(rootIndex);
		return null;
	}
}
