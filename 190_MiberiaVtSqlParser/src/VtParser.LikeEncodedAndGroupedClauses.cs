/*
 * Parses dialect-specific SQL grammar rules: a bracketed SET literal, a TIMEZONE option,
 * INCLUDING/EXCLUDING PROJECTIONS options, LIKE table clauses with optional inherited privileges,
 * ENCODED BY lists, GROUPED column groups, and parenthesised column-name definitions. Each rule
 * allocates a cursor over the incoming token fragment, steps through tokens with MoveNext, tests
 * each with MλMatch, and reports every outcome through MλMatched or MλFailed. Sub-rules run
 * between Save and either Sync plus Commit on success or Rollback on failure, so a failed attempt
 * leaves the position unchanged. SyncParent is called only on a success path, just before a
 * Create… factory builds the node. Most failure paths reset to the start index and return default,
 * or, in overrides, defer to the SqlParser base rule.
 */
namespace Miberia.Vt.Sql.Parser;

using Zenletia.Matchine.Runtime;
using Zenletia.Matchine.Runtime.Matcher;
using Zenletia.Matchine.Runtime.Collections;
using Zenletia.Parsers.Coco;
using Miberia.AnsiSql.AST;
using Miberia.AnsiSql.Parser;
using Miberia.Vt.Sql.Ast;

public partial class VtParser : SqlParser
{
	/// <summary>
	/// Matches SET, '[', a comma-separated run of expressions, then ']'; for example "SET[1, 2]"
	/// yields two elements and one comma token. Any mismatch falls through to the reset at the end
	/// and yields default.
	/// </summary>
	protected virtual Miberia.AnsiSql.AST.SqlExpr SetExpression(in Fragment<Zenletia.Parsers.Coco.Token> s)
	{
		CursorForFragment<Token> cursor = default;
		int start = 0;
		Token setToken = default;
		Token openBracket = default;
		System.Collections.Generic.IList<Miberia.AnsiSql.AST.SqlExpr> elements = default;
		System.Collections.Generic.IList<Token> commas = default;
		Token closeBracket = default;
		// When MλAlloc fails, no token is examined and control goes straight to the final reset.
		if (s.MλAlloc(ref cursor))
		{
			start = cursor.c.RootIndex;
			if (cursor.c.MoveNext())
			{
				// A null Value, as at the end of input, counts as a mismatch and is still reported
				// to MλFailed.
				if (!(cursor.c.Value != null ? cursor.c.Value.MλMatch<RObjectType>(Miberia.AnsiSql.Parser.Tokens._SET, this) : false))
				{
					this.MλFailed(cursor.c.Value);
				}
				else
				{
					this.MλMatched(cursor.c.Value);
					setToken = cursor.c.Value;
					if (cursor.c.MoveNext())
					{
						if (!(cursor.c.Value != null ? cursor.c.Value.MλMatch<RObjectType>(Miberia.AnsiSql.Parser.Tokens._LBRACK, this) : false))
						{
							this.MλFailed(cursor.c.Value);
						}
						else
						{
							this.MλMatched(cursor.c.Value);
							openBracket = cursor.c.Value;
							// Save marks the position before the list so Rollback can undo a
							// partial list; Sync then Commit keeps what the list consumed.
							cursor.c.Save();
							// Each element is parsed by Expression on a fresh fragment, with the
							// comma token as separator and 1 and int.MaxValue as count bounds.
							if (Zenletia.Matchine.Runtime.FailTest.Nullable.MatcherOps.MλIsFail(Seq<Miberia.AnsiSql.AST.SqlExpr, VtParser>(this, cursor.c.CreateFragment(), (parser, fragment) => parser.Expression(in fragment), Miberia.AnsiSql.Parser.Tokens._COMMA, ref elements, ref commas, false, 1, int.MaxValue)))
							{
								cursor.c.Rollback();
							}
							else
							{
								cursor.c.Sync();
								cursor.c.Commit();
								if (cursor.c.MoveNext())
								{
									if (!(cursor.c.Value != null ? cursor.c.Value.MλMatch<RObjectType>(Miberia.AnsiSql.Parser.Tokens._RBRACK, this) : false))
									{
										this.MλFailed(cursor.c.Value);
									}
									else
									{
										this.MλMatched(cursor.c.Value);
										closeBracket = cursor.c.Value;
										// Only now does the caller's cursor see the consumed
										// tokens; every other path ends at Reset(start) instead.
										cursor.c.SyncParent();
										return CreateSetExpression(setToken, openBracket, elements, commas, closeBracket);
									}
								}
							}
						}
					}
				}
			}
		}
		// Shared exit for every mismatch above, rewinding to the index recorded when the cursor
		// was allocated.
		cursor.c.Reset(start);
		return default;
	}


	/// <summary>
	/// Tries the dialect TIMEZONE form first; if it fails, the cursor is reset and the base rule
	/// parses the same fragment s, so standard time-zone options are still accepted.
	/// </summary>
	protected override Miberia.AnsiSql.AST.SqlTimeZoneOption TimeZoneOption(in Fragment<Zenletia.Parsers.Coco.Token> s)
	{
		CursorForFragment<Token> cursor = default;
		int start = 0;
		Miberia.Vt.Sql.Ast.VtTimezone parsed = default;
		Miberia.Vt.Sql.Ast.VtTimezone timeZone = default;
		if (s.MλAlloc(ref cursor))
		{
			start = cursor.c.RootIndex;
			cursor.c.Save();
			// Assigning inside the fail test keeps the parsed node for the success branch.
			if (Zenletia.Matchine.Runtime.FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail(parsed = this.VtTimeZone(cursor.c.CreateFragment())))
			{
				cursor.c.Rollback();
			}
			else
			{
				cursor.c.Sync();
				cursor.c.Commit();
				timeZone = parsed;
				cursor.c.SyncParent();
				return timeZone;
			}
		}
		cursor.c.Reset(start);
		return base.TimeZoneOption(in s);
	}


	/// <summary>
	/// Succeeds on a single TIMEZONE token, which is passed to CreateVtTimeZone; anything else
	/// yields default.
	/// </summary>
	protected virtual Miberia.Vt.Sql.Ast.VtTimezone VtTimeZone(in Fragment<Zenletia.Parsers.Coco.Token> s)
	{
		CursorForFragment<Token> cursor = default;
		int start = 0;
		Token timeZoneToken = default;
		if (s.MλAlloc(ref cursor))
		{
			start = cursor.c.RootIndex;
			if (cursor.c.MoveNext())
			{
				if (!(cursor.c.Value != null ? cursor.c.Value.MλMatch<RObjectType>(Tokens._TIMEZONE, this) : false))
				{
					this.MλFailed(cursor.c.Value);
				}
				else
				{
					this.MλMatched(cursor.c.Value);
					timeZoneToken = cursor.c.Value;
					cursor.c.SyncParent();
					return CreateVtTimeZone(timeZoneToken);
				}
			}
		}
		cursor.c.Reset(start);
		return default;
	}


	/// <summary>
	/// Accepts INCLUDING PROJECTIONS or EXCLUDING PROJECTIONS, trying both keywords at the same
	/// position, and otherwise hands the fragment to the base rule. Trace "INCLUDING DEFAULTS":
	/// INCLUDING matches, DEFAULTS fails the PROJECTIONS test, Restore rewinds to the first token,
	/// EXCLUDING fails there, and base.LikeClauseOption parses the whole option.
	/// </summary>
	protected override Miberia.AnsiSql.AST.SqlTableLikeClauseOption LikeClauseOption(in Fragment<Zenletia.Parsers.Coco.Token> s)
	{
		CursorForFragment<Token> cursor = default;
		bool excludingTried = false;
		int start = 0;
		Token keyword = default;
		Token projections = default;
		bool keywordMatched = false;
		bool restoreFirst = false;
		if (!s.MλAlloc(ref cursor))
		{
			restoreFirst = true;
		}
		else
		{
			start = cursor.c.RootIndex;
			// An empty fragment goes directly to the base rule.
			if (!cursor.c.MoveNext())
			{
				cursor.c.Reset(start);
				return base.LikeClauseOption(in s);
			}
			// This Save is the point that Restore returns to and that the final Rollback discards.
			cursor.c.Save();
			if (!(cursor.c.Value != null ? cursor.c.Value.MλMatch<RObjectType>(Miberia.AnsiSql.Parser.Tokens._INCLUDING, this) : false))
			{
				this.MλFailed(cursor.c.Value);
			}
			else
			{
				this.MλMatched(cursor.c.Value);
				keywordMatched = true;
			}
		}
		// Runs at most twice: the first pass handles an INCLUDING match, the second an EXCLUDING
		// match; excludingTried stops a third pass.
		while (true)
		{
			if (keywordMatched)
			{
				keyword = cursor.c.Value;
				if (cursor.c.MoveNext())
				{
					if (!(cursor.c.Value != null ? cursor.c.Value.MλMatch<RObjectType>(Tokens._PROJECTIONS, this) : false))
					{
						this.MλFailed(cursor.c.Value);
					}
					else
					{
						this.MλMatched(cursor.c.Value);
						projections = cursor.c.Value;
						cursor.c.SyncParent();
						return CreateProjectionClause(keyword, projections);
					}
				}
				// PROJECTIONS was missing after the keyword, so the cursor must be rewound before
				// the EXCLUDING test.
				restoreFirst = true;
			}
			if (restoreFirst)
				cursor.c.Restore();
			if (excludingTried)
				break;
			excludingTried = true;
			// Tests the first token again, either because Restore moved back to it or because a
			// failed INCLUDING test never advanced. For "EXCLUDING PROJECTIONS" this matches, and
			// the next pass returns the projection clause.
			keywordMatched = cursor.c.Value != null ? cursor.c.Value.MλMatch<RObjectType>(Miberia.AnsiSql.Parser.Tokens._EXCLUDING, this) : false;
			if (!keywordMatched)
			{
				this.MλFailed(cursor.c.Value);
				break;
			}
			this.MλMatched(cursor.c.Value);
		}
		cursor.c.Rollback();
		cursor.c.Reset(start);
		return base.LikeClauseOption(in s);
	}


	/// <summary>
	/// Matches LIKE, a table name, zero or more like-clause options, and an optional
	/// inherited-privileges part. Without LIKE or a name, the cursor is reset and the base rule is
	/// used.
	/// </summary>
	protected override Miberia.AnsiSql.AST.SqlTableLikeClause LikeClause(in Fragment<Zenletia.Parsers.Coco.Token> s)
	{
		CursorForFragment<Token> cursor = default;
		int start = 0;
		Token likeToken = default;
		Miberia.AnsiSql.AST.SqlName parsedName = default;
		Miberia.AnsiSql.AST.SqlName tableName = default;
		Miberia.AnsiSql.AST.SqlTableLikeClauseOption option = default;
		System.Collections.Generic.IList<Miberia.AnsiSql.AST.SqlTableLikeClauseOption> options = default;
		Miberia.Vt.Sql.Ast.VtInheritedPrivileges privileges = default;
		Miberia.Vt.Sql.Ast.VtInheritedPrivileges inheritedPrivileges = default;
		// Holds the value to return to if the optional privileges part fails; at this point it is
		// always null.
		Miberia.Vt.Sql.Ast.VtInheritedPrivileges previousPrivileges = inheritedPrivileges;
		int optionCount = 0;
		if (!s.MλAlloc(ref cursor))
		{
			cursor.c.Restore();
			inheritedPrivileges = previousPrivileges;
			cursor.c.SyncParent();
			return CreateLikeClause(likeToken, tableName, options, inheritedPrivileges);
		}
		start = cursor.c.RootIndex;
		if (cursor.c.MoveNext())
		{
			if (!(cursor.c.Value != null ? cursor.c.Value.MλMatch<RObjectType>(Miberia.AnsiSql.Parser.Tokens._LIKE, this) : false))
			{
				this.MλFailed(cursor.c.Value);
			}
			else
			{
				this.MλMatched(cursor.c.Value);
				likeToken = cursor.c.Value;
				cursor.c.Save();
				if (Zenletia.Matchine.Runtime.FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail(parsedName = this.Name(cursor.c.CreateFragment())))
				{
					cursor.c.Rollback();
				}
				else
				{
					cursor.c.Sync();
					cursor.c.Commit();
					tableName = parsedName;
					// optionCount records how many options have been committed; SetLength below
					// trims the list to that count once the loop stops.
					optionCount = (options == default ? 0 : options.Count);
					// Stops at the first option that fails. Because LikeClauseOption falls back to
					// its base rule, options accepted by the base grammar are collected here too.
					while (true)
					{
						cursor.c.Save();
						if (Zenletia.Matchine.Runtime.FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail(option = this.LikeClauseOption(cursor.c.CreateFragment())))
						{
							cursor.c.Rollback();
							break;
						}
						cursor.c.Sync();
						cursor.c.Commit();
						// When no option matches, AddBinding is never called and options stays
						// null when it reaches CreateLikeClause.
						MatcherOps.AddBinding<Miberia.AnsiSql.AST.SqlTableLikeClauseOption, Miberia.AnsiSql.AST.SqlTableLikeClauseOption>(ref options, option);
						optionCount = (options == default ? 0 : options.Count);
					}
					MatcherOps.SetLength(options, optionCount);
					// Two Saves: the inner one is undone by Rollback and the outer one by Restore
					// when privileges are absent, so the clause still succeeds with null
					// privileges.
					cursor.c.Save();
					previousPrivileges = inheritedPrivileges;
					cursor.c.Save();
					if (Zenletia.Matchine.Runtime.FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail(privileges = this.InheritedPrivileges(cursor.c.CreateFragment())))
					{
						cursor.c.Rollback();
						cursor.c.Restore();
						inheritedPrivileges = previousPrivileges;
					}
					else
					{
						cursor.c.Sync();
						cursor.c.Commit();
						inheritedPrivileges = privileges;
					}
					cursor.c.SyncParent();
					return CreateLikeClause(likeToken, tableName, options, inheritedPrivileges);
				}
			}
		}
		// Reached when LIKE or the table name is missing; the base rule then parses the original
		// fragment.
		cursor.c.Reset(start);
		return base.LikeClause(in s);
	}


	/// <summary>
	/// Matches ENCODED BY followed by one or more comma-separated names; "ENCODED BY a, b" yields
	/// names a and b and one comma token. Otherwise resets and returns default.
	/// </summary>
	protected virtual Miberia.Vt.Sql.Ast.VtEncodedByClause EncodedByClause(in Fragment<Zenletia.Parsers.Coco.Token> s)
	{
		CursorForFragment<Token> cursor = default;
		int start = 0;
		Token encodedToken = default;
		Token byToken = default;
		System.Collections.Generic.IList<Miberia.AnsiSql.AST.SqlName> names = default;
		System.Collections.Generic.IList<Token> commas = default;
		if (s.MλAlloc(ref cursor))
		{
			start = cursor.c.RootIndex;
			if (cursor.c.MoveNext())
			{
				if (!(cursor.c.Value != null ? cursor.c.Value.MλMatch<RObjectType>(Tokens._ENCODED, this) : false))
				{
					this.MλFailed(cursor.c.Value);
				}
				else
				{
					this.MλMatched(cursor.c.Value);
					encodedToken = cursor.c.Value;
					if (cursor.c.MoveNext())
					{
						if (!(cursor.c.Value != null ? cursor.c.Value.MλMatch<RObjectType>(Miberia.AnsiSql.Parser.Tokens._BY, this) : false))
						{
							this.MλFailed(cursor.c.Value);
						}
						else
						{
							this.MλMatched(cursor.c.Value);
							byToken = cursor.c.Value;
							cursor.c.Save();
							// The success branch is the inline one; a failed name list rolls back
							// and then falls through to the reset.
							if (!Zenletia.Matchine.Runtime.FailTest.Nullable.MatcherOps.MλIsFail(Seq<Miberia.AnsiSql.AST.SqlName, VtParser>(this, cursor.c.CreateFragment(), (parser, fragment) => parser.Name(in fragment), Miberia.AnsiSql.Parser.Tokens._COMMA, ref names, ref commas, false, 1, int.MaxValue)))
							{
								cursor.c.Sync();
								cursor.c.Commit();
								cursor.c.SyncParent();
								return CreateEncodedByClause(encodedToken, byToken, names, commas);
							}
							cursor.c.Rollback();
						}
					}
				}
			}
		}
		cursor.c.Reset(start);
		return default;
	}


	/// <summary>
	/// Matches GROUPED, '(', comma-separated column definitions, and ')'. Each definition is parsed
	/// by ColumnDefinition with false as its second argument.
	/// </summary>
	protected virtual Miberia.Vt.Sql.Ast.VtGroupedClause GroupedClause(in Fragment<Zenletia.Parsers.Coco.Token> s)
	{
		CursorForFragment<Token> cursor = default;
		int start = 0;
		Token groupedToken = default;
		Token openParen = default;
		System.Collections.Generic.IList<Miberia.AnsiSql.AST.SqlColumnDefinition> columns = default;
		System.Collections.Generic.IList<Token> commas = default;
		Token closeParen = default;
		if (s.MλAlloc(ref cursor))
		{
			start = cursor.c.RootIndex;
			if (cursor.c.MoveNext())
			{
				if (!(cursor.c.Value != null ? cursor.c.Value.MλMatch<RObjectType>(Tokens._GROUPED, this) : false))
				{
					this.MλFailed(cursor.c.Value);
				}
				else
				{
					this.MλMatched(cursor.c.Value);
					groupedToken = cursor.c.Value;
					if (cursor.c.MoveNext())
					{
						if (!(cursor.c.Value != null ? cursor.c.Value.MλMatch<RObjectType>(Miberia.AnsiSql.Parser.Tokens._LPAR, this) : false))
						{
							this.MλFailed(cursor.c.Value);
						}
						else
						{
							this.MλMatched(cursor.c.Value);
							openParen = cursor.c.Value;
							cursor.c.Save();
							if (Zenletia.Matchine.Runtime.FailTest.Nullable.MatcherOps.MλIsFail(Seq<Miberia.AnsiSql.AST.SqlColumnDefinition, VtParser>(this, cursor.c.CreateFragment(), (parser, fragment) => parser.ColumnDefinition(in fragment, false), Miberia.AnsiSql.Parser.Tokens._COMMA, ref columns, ref commas, false, 1, int.MaxValue)))
							{
								cursor.c.Rollback();
							}
							else
							{
								cursor.c.Sync();
								cursor.c.Commit();
								if (cursor.c.MoveNext())
								{
									if (!(cursor.c.Value != null ? cursor.c.Value.MλMatch<RObjectType>(Miberia.AnsiSql.Parser.Tokens._RPAR, this) : false))
									{
										this.MλFailed(cursor.c.Value);
									}
									else
									{
										this.MλMatched(cursor.c.Value);
										closeParen = cursor.c.Value;
										cursor.c.SyncParent();
										return CreateGroupedClause(groupedToken, openParen, columns, commas, closeParen);
									}
								}
							}
						}
					}
				}
			}
		}
		cursor.c.Reset(start);
		return default;
	}


	/// <summary>
	/// Parses four optional parts in fixed order: name, encoding clause, accessrank clause, grouped
	/// clause. A part that fails is rolled back and keeps its null value, so this rule never
	/// rejects input. Even with no part present it returns CreateColumnNameDefinition with null
	/// parts. Order matters: in "x GROUPED(...) ENCODING y" only x and the GROUPED part are
	/// consumed.
	/// </summary>
	protected virtual Miberia.AnsiSql.AST.SqlName ColumnNameDefinition(in Fragment<Zenletia.Parsers.Coco.Token> s)
	{
		CursorForFragment<Token> cursor = default;
		Miberia.AnsiSql.AST.SqlName parsedName = default;
		Miberia.AnsiSql.AST.SqlName columnName = default;
		Miberia.Vt.Sql.Ast.VtEncodingClause parsedEncoding = default;
		Miberia.Vt.Sql.Ast.VtEncodingClause encoding = default;
		Miberia.Vt.Sql.Ast.VtAccessrankClause parsedAccessrank = default;
		Miberia.Vt.Sql.Ast.VtAccessrankClause accessrank = default;
		Miberia.Vt.Sql.Ast.VtGroupedClause parsedGrouped = default;
		Miberia.Vt.Sql.Ast.VtGroupedClause grouped = default;
		Miberia.Vt.Sql.Ast.VtGroupedClause previousGrouped = grouped;
		Miberia.Vt.Sql.Ast.VtAccessrankClause previousAccessrank = accessrank;
		Miberia.Vt.Sql.Ast.VtEncodingClause previousEncoding = encoding;
		Miberia.AnsiSql.AST.SqlName previousName = columnName;
		if (s.MλAlloc(ref cursor))
		{
			// The outer Save serves Restore and the inner Save serves Rollback on a failed
			// attempt; the same pairing repeats for each later part.
			cursor.c.Save();
			previousName = columnName;
			cursor.c.Save();
			// Name receives NamesValidation as a second argument, unlike the plain Name calls in
			// the other rules.
			if (Zenletia.Matchine.Runtime.FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail(parsedName = this.Name(cursor.c.CreateFragment(), NamesValidation)))
			{
				cursor.c.Rollback();
				cursor.c.Restore();
				columnName = previousName;
			}
			else
			{
				cursor.c.Sync();
				cursor.c.Commit();
				columnName = parsedName;
			}
			cursor.c.Save();
			previousEncoding = encoding;
			cursor.c.Save();
			if (Zenletia.Matchine.Runtime.FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail(parsedEncoding = this.EncodingClause(cursor.c.CreateFragment())))
			{
				cursor.c.Rollback();
				cursor.c.Restore();
				encoding = previousEncoding;
			}
			else
			{
				cursor.c.Sync();
				cursor.c.Commit();
				encoding = parsedEncoding;
			}
			cursor.c.Save();
			previousAccessrank = accessrank;
			cursor.c.Save();
			if (Zenletia.Matchine.Runtime.FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail(parsedAccessrank = this.AccessrankClause(cursor.c.CreateFragment())))
			{
				cursor.c.Rollback();
				cursor.c.Restore();
				accessrank = previousAccessrank;
			}
			else
			{
				cursor.c.Sync();
				cursor.c.Commit();
				accessrank = parsedAccessrank;
			}
			cursor.c.Save();
			previousGrouped = grouped;
			cursor.c.Save();
			if (Zenletia.Matchine.Runtime.FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail(parsedGrouped = this.GroupedClause(cursor.c.CreateFragment())))
			{
				cursor.c.Rollback();
				cursor.c.Restore();
				grouped = previousGrouped;
			}
			else
			{
				cursor.c.Sync();
				cursor.c.Commit();
				grouped = parsedGrouped;
			}
		}
		else
		{
			// When allocation fails, no part is parsed and every part passed on below is null.
			cursor.c.Restore();
			grouped = previousGrouped;
		}
		cursor.c.SyncParent();
		return CreateColumnNameDefinition(columnName, encoding, accessrank, grouped);
	}


	/// <summary>
	/// Matches '(', comma-separated column-name definitions, and ')', building the list with
	/// CreateColumnNameList; on a mismatch it resets to start and returns default.
	/// </summary>
	protected virtual Miberia.AnsiSql.AST.SqlColumnNameList ColumnNameDefinitionList(in Fragment<Zenletia.Parsers.Coco.Token> s)
	{
		CursorForFragment<Token> cursor = default;
		int start = 0;
		Token openParen = default;
		System.Collections.Generic.IList<Miberia.AnsiSql.AST.SqlName> names = default;
		System.Collections.Generic.IList<Token> commas = default;
		Token closeParen = default;
		if (s.MλAlloc(ref cursor))
		{
			start = cursor.c.RootIndex;
			if (cursor.c.MoveNext())
			{
				if (!(cursor.c.Value != null ? cursor.c.Value.MλMatch<RObjectType>(Miberia.AnsiSql.Parser.Tokens._LPAR, this) : false))
				{
					this.MλFailed(cursor.c.Value);
				}
				else
				{
					this.MλMatched(cursor.c.Value);
					openParen = cursor.c.Value;
					cursor.c.Save();
					// Each element is parsed by ColumnNameDefinition, so each entry may carry its
					// own encoding, accessrank and grouped parts.
					if (Zenletia.Matchine.Runtime.FailTest.Nullable.MatcherOps.MλIsFail(Seq<Miberia.AnsiSql.AST.SqlName, VtParser>(this, cursor.c.CreateFragment(), (parser, fragment) => parser.ColumnNameDefinition(in fragment), Miberia.AnsiSql.Parser.Tokens._COMMA, ref names, ref commas, false, 1, int.MaxValue)))
					{
						cursor.c.Rollback();
					}
					else
					{
						cursor.c.Sync();
						cursor.c.Commit();
						if (cursor.c.MoveNext())
						{
							if (!(cursor.c.Value != null ? cursor.c.Value.MλMatch<RObjectType>(Miberia.AnsiSql.Parser.Tokens._RPAR, this) : false))
							{
								this.MλFailed(cursor.c.Value);
							}
							else
							{
								this.MλMatched(cursor.c.Value);
								closeParen = cursor.c.Value;
								cursor.c.SyncParent();
								return CreateColumnNameList(openParen, names, commas, closeParen);
							}
						}
					}
				}
			}
		}
		cursor.c.Reset(start);
		return default;
	}
}
