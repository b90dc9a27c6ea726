/*
 * Parses the part of T-SQL DROP statements that follows DROP (view, procedure, function, trigger,
 * index, database, type), plus the start of ALTER VIEW. Each routine backtracks over a token
 * cursor. Each drop method gets the DROP token from its caller and matches its object keyword. It
 * then optionally parses an IF clause through IfNotExists, and finally the object name or a
 * comma-separated list through Seq. Cursor marks are nested with Save, Sync, Commit, Rollback and
 * Restore, so an attempt that fails gives back what it read. On success, SyncParent hands the new
 * position to the caller's fragment. A failed match resets to the root index and returns null,
 * except in ViewStart, which defers to the base parser.
 */
using System.Collections.Generic;
using Zenletia.Common.Tools.Parser;
using Zenletia.Matchine.Runtime;
using Zenletia.Matchine.Runtime.Collections;
using Zenletia.Matchine.Runtime.Matcher;
using Zenletia.Parsers.Coco;
using Miberia.AnsiSql.AST;
using Miberia.AnsiSql.Parser;
using Miberia.Transact.Sql.Ast;
using AnsiTokens = Miberia.AnsiSql.Parser.Tokens;
using AnyTypeFail = Zenletia.Matchine.Runtime.FailTest.AnyTypeButStructMatch.MatcherOps;
using NullableFail = Zenletia.Matchine.Runtime.FailTest.Nullable.MatcherOps;
using RuntimeMatcherOps = Zenletia.Matchine.Runtime.MatcherOps;

namespace Miberia.Transact.Parser;

public partial class TSqlParser : SqlParser
{
	/// <summary>
	/// Reads VIEW, an optional IF clause and one or more comma-separated names, each read by
	/// AtNameOrName. If the names fail after a parsed IF clause, it reads them again straight after
	/// VIEW with no IF clause. It returns null when neither way works.
	/// </summary>
	protected override SqlDropViewStatement DropViewStatement(Token drop, in Fragment<Token> s)
	{
		CursorForFragment<Token> cursor = default(CursorForFragment<Token>);
		int rootIndex = 0;
		Token viewToken = null;
		SqlIfNotExists ifNotExists = null;
		IList<SqlName> names = null;
		IList<Token> separators = null;
		// Gates the first attempt of the loop below: a version with the IF clause is tried only
		// when one was actually parsed.
		bool ifNotExistsParsed = false;
		if (s.MλAlloc(ref cursor))
		{
			// rootIndex is the position every failure path resets to, so a null return leaves the
			// fragment where it started.
			rootIndex = cursor.c.RootIndex;
			if (!cursor.c.MoveNext())
			{
				cursor.c.Reset(rootIndex);
				return null;
			}
			// A null token counts as no match. MλFailed or MλMatched then reports the outcome for
			// the token just tested.
			bool matched = cursor.c.Value != null && cursor.c.Value.MλMatch(AnsiTokens._VIEW, this, default(RObjectType));
			if (!matched)
			{
				MλFailed(cursor.c.Value);
				cursor.c.Reset(rootIndex);
				return null;
			}
			MλMatched(cursor.c.Value);
			viewToken = cursor.c.Value;
			// Two marks are taken here. The first, right after VIEW, is what Restore returns to
			// when the second attempt drops the IF clause. The second belongs to IfNotExists and
			// is rolled back or committed just below.
			cursor.c.Save();
			cursor.c.Save();
			// CreateFragment hands IfNotExists a sub-fragment starting at the current cursor
			// position.
			Fragment<Token> fragment = cursor.c.CreateFragment();
			SqlIfNotExists parsed = IfNotExists(in fragment);
			// A missing IF clause is not an error: the cursor rolls back to just after VIEW and
			// ifNotExists stays null.
			if (AnyTypeFail.MλIsFail(parsed))
			{
				cursor.c.Rollback();
			}
			else
			{
				// Sync then Commit keeps the tokens the sub-parse consumed; the same pair follows
				// every successful sub-parse in this file.
				cursor.c.Sync();
				cursor.c.Commit();
				ifNotExists = parsed;
				ifNotExistsParsed = true;
			}
		}
		// At most two attempts. Attempt 0 reads the names after the IF clause. If that fails,
		// attempt 1 restores to just after VIEW and reads them with ifNotExists cleared. When no
		// IF clause was parsed, attempt 0 is skipped, so the list is parsed only once.
		for (int attempt = 0; attempt < 2; attempt++)
		{
			if (attempt == 0 && !ifNotExistsParsed)
			{
				continue;
			}
			if (attempt == 1)
			{
				cursor.c.Restore();
				ifNotExists = null;
			}
			cursor.c.Save();
			Fragment<Token> fragment = cursor.c.CreateFragment();
			// Seq parses at least one and up to int.MaxValue AtNameOrName elements separated by
			// commas, filling names and separators by ref. Its bool result is tested with
			// NullableFail.
			if (!NullableFail.MλIsFail<bool>(base.Seq<SqlName, TSqlParser>(this, in fragment, new SequenceElementParser<SqlName, TSqlParser>((TSqlParser parser, Fragment<Token> element) => parser.AtNameOrName(in element)), AnsiTokens._COMMA, ref names, ref separators, false, 1, int.MaxValue)))
			{
				cursor.c.Sync();
				cursor.c.Commit();
				// SyncParent pushes the final position out to the caller's fragment before the
				// node is returned.
				cursor.c.SyncParent();
				return CreateDropViewStatement(drop, viewToken, ifNotExists, names, separators, null);
			}
			cursor.c.Rollback();
		}
		// Both attempts failed, so the outer mark is dropped and the cursor goes back to the root
		// index.
		cursor.c.Rollback();
		cursor.c.Reset(rootIndex);
		return null;
	}

	/// <summary>
	/// Reads ALTER, any number of start options, VIEW and an optional IF clause, then builds the
	/// node with CreateCreateViewStart. When ALTER or VIEW is missing, or tokens run out first, it
	/// passes the fragment to base.ViewStart instead of returning null.
	/// </summary>
	protected override SqlViewStart ViewStart(in Fragment<Token> s)
	{
		CursorForFragment<Token> cursor = default(CursorForFragment<Token>);
		int rootIndex = 0;
		Token alterToken = null;
		IList<SqlStartOption> startOptions = null;
		Token viewToken = null;
		SqlIfNotExists ifNotExists = null;
		if (s.MλAlloc(ref cursor))
		{
			rootIndex = cursor.c.RootIndex;
			if (!cursor.c.MoveNext())
			{
				cursor.c.Reset(rootIndex);
				return base.ViewStart(in s);
			}
			bool alterMatched = cursor.c.Value != null && cursor.c.Value.MλMatch(AnsiTokens._ALTER, this, default(RObjectType));
			if (!alterMatched)
			{
				MλFailed(cursor.c.Value);
				cursor.c.Reset(rootIndex);
				return base.ViewStart(in s);
			}
			MλMatched(cursor.c.Value);
			alterToken = cursor.c.Value;
			// count starts at 0 because startOptions is still null; it tracks how many options
			// have been accepted.
			int count = ((startOptions == null) ? 0 : startOptions.Count);
			Fragment<Token> fragment;
			// Each pass tries one StartOption under its own mark. The first failure rolls back and
			// ends the loop, so zero options is allowed.
			while (true)
			{
				cursor.c.Save();
				fragment = cursor.c.CreateFragment();
				SqlStartOption startOption = StartOption(in fragment);
				if (AnyTypeFail.MλIsFail(startOption))
				{
					cursor.c.Rollback();
					break;
				}
				cursor.c.Sync();
				cursor.c.Commit();
				// AddBinding takes the list by ref because it starts as null.
				RuntimeMatcherOps.AddBinding<SqlStartOption, SqlStartOption>(ref startOptions, startOption);
				count = ((startOptions == null) ? 0 : startOptions.Count);
			}
			// SetLength trims the list to the count recorded after the last accepted option.
			RuntimeMatcherOps.SetLength<SqlStartOption>(startOptions, count);
			if (!cursor.c.MoveNext())
			{
				cursor.c.Reset(rootIndex);
				return base.ViewStart(in s);
			}
			bool viewMatched = cursor.c.Value != null && cursor.c.Value.MλMatch(AnsiTokens._VIEW, this, default(RObjectType));
			if (!viewMatched)
			{
				MλFailed(cursor.c.Value);
				cursor.c.Reset(rootIndex);
				return base.ViewStart(in s);
			}
			MλMatched(cursor.c.Value);
			viewToken = cursor.c.Value;
			// The outer mark lets the path without an IF clause Restore to just after VIEW.
			cursor.c.Save();
			cursor.c.Save();
			fragment = cursor.c.CreateFragment();
			SqlIfNotExists parsed = IfNotExists(in fragment);
			// With an IF clause, the node is built here. Without one, control falls through to the
			// Restore below and the node is built with ifNotExists null.
			if (!AnyTypeFail.MλIsFail(parsed))
			{
				cursor.c.Sync();
				cursor.c.Commit();
				ifNotExists = parsed;
				cursor.c.SyncParent();
				return CreateCreateViewStart(alterToken, startOptions, viewToken, ifNotExists);
			}
			cursor.c.Rollback();
		}
		// Returns to the mark taken after VIEW, so the failed IF attempt consumes nothing.
		cursor.c.Restore();
		cursor.c.SyncParent();
		return CreateCreateViewStart(alterToken, startOptions, viewToken, ifNotExists);
	}

	/// <summary>
	/// Accepts either PROCEDURE or PROC, then the same optional IF clause and AtNameOrName list as
	/// the other drops, with the same retry without the IF clause. A failed keyword leads to a
	/// reset and a null return.
	/// </summary>
	protected override SqlDropProcedure DropProcedure(Token drop, in Fragment<Token> s)
	{
		CursorForFragment<Token> cursor = default(CursorForFragment<Token>);
		int rootIndex = 0;
		Token procedureToken = null;
		SqlIfNotExists ifNotExists = null;
		IList<SqlName> names = null;
		IList<Token> separators = null;
		bool allocated = s.MλAlloc(ref cursor);
		bool keywordMatched = false;
		if (allocated)
		{
			rootIndex = cursor.c.RootIndex;
			if (!cursor.c.MoveNext())
			{
				cursor.c.Reset(rootIndex);
				return null;
			}
			// Mark taken before the keyword test. The Restore at the end of each alternative comes
			// back here, so PROC is tested on the same token PROCEDURE was.
			cursor.c.Save();
			keywordMatched = cursor.c.Value != null && cursor.c.Value.MλMatch(AnsiTokens._PROCEDURE, this, default(RObjectType));
			if (keywordMatched)
			{
				MλMatched(cursor.c.Value);
			}
			else
			{
				MλFailed(cursor.c.Value);
			}
		}
		// Decides whether alternative 0 runs: it does when PROCEDURE matched, or when no cursor
		// was allocated.
		bool parseBody = keywordMatched || !allocated;
		// Alternative 0 handles PROCEDURE and alternative 1 handles PROC. A PROC mismatch breaks
		// out to the null return.
		for (int alternative = 0; alternative < 2; alternative++)
		{
			if (alternative == 1)
			{
				// Unlike the other keywords, Tokens._PROC is not reached through the AnsiTokens
				// alias.
				keywordMatched = cursor.c.Value != null && cursor.c.Value.MλMatch(Tokens._PROC, this, default(RObjectType));
				if (!keywordMatched)
				{
					MλFailed(cursor.c.Value);
					break;
				}
				MλMatched(cursor.c.Value);
				parseBody = true;
			}
			if (!parseBody)
			{
				continue;
			}
			// Reset for each alternative, so the attempt loop below tries the version with an IF
			// clause only when this alternative parsed one.
			bool ifNotExistsParsed = false;
			if (keywordMatched)
			{
				procedureToken = cursor.c.Value;
				cursor.c.Save();
				cursor.c.Save();
				Fragment<Token> fragment = cursor.c.CreateFragment();
				SqlIfNotExists parsed = IfNotExists(in fragment);
				if (AnyTypeFail.MλIsFail(parsed))
				{
					cursor.c.Rollback();
				}
				else
				{
					cursor.c.Sync();
					cursor.c.Commit();
					ifNotExists = parsed;
					ifNotExistsParsed = true;
				}
			}
			for (int attempt = 0; attempt < 2; attempt++)
			{
				if (attempt == 0 && !ifNotExistsParsed)
				{
					continue;
				}
				if (attempt == 1)
				{
					cursor.c.Restore();
					ifNotExists = null;
				}
				cursor.c.Save();
				Fragment<Token> fragment = cursor.c.CreateFragment();
				if (!NullableFail.MλIsFail<bool>(base.Seq<SqlName, TSqlParser>(this, in fragment, new SequenceElementParser<SqlName, TSqlParser>((TSqlParser parser, Fragment<Token> element) => parser.AtNameOrName(in element)), AnsiTokens._COMMA, ref names, ref separators, false, 1, int.MaxValue)))
				{
					cursor.c.Sync();
					cursor.c.Commit();
					cursor.c.SyncParent();
					return CreateDropProcedure(drop, procedureToken, ifNotExists, names, separators);
				}
				cursor.c.Rollback();
			}
			// Drops the IF-clause mark and returns to the token before the keyword test, ready for
			// the PROC alternative.
			cursor.c.Rollback();
			cursor.c.Restore();
		}
		// Neither alternative produced a list, so the mark from before the keyword test is dropped
		// and the cursor goes back to the root index.
		cursor.c.Rollback();
		cursor.c.Reset(rootIndex);
		return null;
	}

	/// <summary>
	/// Same shape as DropViewStatement, with FUNCTION as the keyword: optional IF clause,
	/// comma-separated AtNameOrName names, and a second attempt without the IF clause.
	/// </summary>
	protected override SqlDropFunction DropFunction(Token drop, in Fragment<Token> s)
	{
		CursorForFragment<Token> cursor = default(CursorForFragment<Token>);
		int rootIndex = 0;
		Token functionToken = null;
		SqlIfNotExists ifNotExists = null;
		IList<SqlName> names = null;
		IList<Token> separators = null;
		bool ifNotExistsParsed = false;
		if (s.MλAlloc(ref cursor))
		{
			rootIndex = cursor.c.RootIndex;
			if (!cursor.c.MoveNext())
			{
				cursor.c.Reset(rootIndex);
				return null;
			}
			bool matched = cursor.c.Value != null && cursor.c.Value.MλMatch(AnsiTokens._FUNCTION, this, default(RObjectType));
			if (!matched)
			{
				MλFailed(cursor.c.Value);
				cursor.c.Reset(rootIndex);
				return null;
			}
			MλMatched(cursor.c.Value);
			functionToken = cursor.c.Value;
			cursor.c.Save();
			cursor.c.Save();
			Fragment<Token> fragment = cursor.c.CreateFragment();
			SqlIfNotExists parsed = IfNotExists(in fragment);
			if (AnyTypeFail.MλIsFail(parsed))
			{
				cursor.c.Rollback();
			}
			else
			{
				cursor.c.Sync();
				cursor.c.Commit();
				ifNotExists = parsed;
				ifNotExistsParsed = true;
			}
		}
		// Attempt 0 runs only after a parsed IF clause. Attempt 1 restores to just after FUNCTION
		// and clears ifNotExists.
		for (int attempt = 0; attempt < 2; attempt++)
		{
			if (attempt == 0 && !ifNotExistsParsed)
			{
				continue;
			}
			if (attempt == 1)
			{
				cursor.c.Restore();
				ifNotExists = null;
			}
			cursor.c.Save();
			Fragment<Token> fragment = cursor.c.CreateFragment();
			if (!NullableFail.MλIsFail<bool>(base.Seq<SqlName, TSqlParser>(this, in fragment, new SequenceElementParser<SqlName, TSqlParser>((TSqlParser parser, Fragment<Token> element) => parser.AtNameOrName(in element)), AnsiTokens._COMMA, ref names, ref separators, false, 1, int.MaxValue)))
			{
				cursor.c.Sync();
				cursor.c.Commit();
				cursor.c.SyncParent();
				return CreateDropFunction(drop, functionToken, ifNotExists, names, separators);
			}
			cursor.c.Rollback();
		}
		cursor.c.Rollback();
		cursor.c.Reset(rootIndex);
		return null;
	}

	/// <summary>
	/// Same shape as DropViewStatement, with TRIGGER as the keyword and CreateDropTrigger building
	/// the node from the drop token, keyword, IF clause, names and separators.
	/// </summary>
	protected override SqlDropTrigger DropTrigger(Token drop, in Fragment<Token> s)
	{
		CursorForFragment<Token> cursor = default(CursorForFragment<Token>);
		int rootIndex = 0;
		Token triggerToken = null;
		SqlIfNotExists ifNotExists = null;
		IList<SqlName> names = null;
		IList<Token> separators = null;
		bool ifNotExistsParsed = false;
		if (s.MλAlloc(ref cursor))
		{
			rootIndex = cursor.c.RootIndex;
			if (!cursor.c.MoveNext())
			{
				cursor.c.Reset(rootIndex);
				return null;
			}
			bool matched = cursor.c.Value != null && cursor.c.Value.MλMatch(AnsiTokens._TRIGGER, this, default(RObjectType));
			if (!matched)
			{
				MλFailed(cursor.c.Value);
				cursor.c.Reset(rootIndex);
				return null;
			}
			MλMatched(cursor.c.Value);
			triggerToken = cursor.c.Value;
			cursor.c.Save();
			cursor.c.Save();
			Fragment<Token> fragment = cursor.c.CreateFragment();
			SqlIfNotExists parsed = IfNotExists(in fragment);
			if (AnyTypeFail.MλIsFail(parsed))
			{
				cursor.c.Rollback();
			}
			else
			{
				cursor.c.Sync();
				cursor.c.Commit();
				ifNotExists = parsed;
				ifNotExistsParsed = true;
			}
		}
		// Same two-attempt scheme: with the IF clause if one was parsed, then without it from just
		// after TRIGGER.
		for (int attempt = 0; attempt < 2; attempt++)
		{
			if (attempt == 0 && !ifNotExistsParsed)
			{
				continue;
			}
			if (attempt == 1)
			{
				cursor.c.Restore();
				ifNotExists = null;
			}
			cursor.c.Save();
			Fragment<Token> fragment = cursor.c.CreateFragment();
			if (!NullableFail.MλIsFail<bool>(base.Seq<SqlName, TSqlParser>(this, in fragment, new SequenceElementParser<SqlName, TSqlParser>((TSqlParser parser, Fragment<Token> element) => parser.AtNameOrName(in element)), AnsiTokens._COMMA, ref names, ref separators, false, 1, int.MaxValue)))
			{
				cursor.c.Sync();
				cursor.c.Commit();
				cursor.c.SyncParent();
				return CreateDropTrigger(drop, triggerToken, ifNotExists, names, separators);
			}
			cursor.c.Rollback();
		}
		cursor.c.Rollback();
		cursor.c.Reset(rootIndex);
		return null;
	}

	/// <summary>
	/// Same two-attempt scheme with INDEX. Each list element is an IndexOnObject rather than a
	/// name, collected into indexes.
	/// </summary>
	protected override SqlDropIndex DropIndex(Token drop, in Fragment<Token> s)
	{
		CursorForFragment<Token> cursor = default(CursorForFragment<Token>);
		int rootIndex = 0;
		Token indexToken = null;
		SqlIfNotExists ifNotExists = null;
		IList<SqlIndexOnObject> indexes = null;
		IList<Token> separators = null;
		bool ifNotExistsParsed = false;
		if (s.MλAlloc(ref cursor))
		{
			rootIndex = cursor.c.RootIndex;
			if (!cursor.c.MoveNext())
			{
				cursor.c.Reset(rootIndex);
				return null;
			}
			bool matched = cursor.c.Value != null && cursor.c.Value.MλMatch(AnsiTokens._INDEX, this, default(RObjectType));
			if (!matched)
			{
				MλFailed(cursor.c.Value);
				cursor.c.Reset(rootIndex);
				return null;
			}
			MλMatched(cursor.c.Value);
			indexToken = cursor.c.Value;
			cursor.c.Save();
			cursor.c.Save();
			Fragment<Token> fragment = cursor.c.CreateFragment();
			SqlIfNotExists parsed = IfNotExists(in fragment);
			if (AnyTypeFail.MλIsFail(parsed))
			{
				cursor.c.Rollback();
			}
			else
			{
				cursor.c.Sync();
				cursor.c.Commit();
				ifNotExists = parsed;
				ifNotExistsParsed = true;
			}
		}
		for (int attempt = 0; attempt < 2; attempt++)
		{
			if (attempt == 0 && !ifNotExistsParsed)
			{
				continue;
			}
			if (attempt == 1)
			{
				cursor.c.Restore();
				ifNotExists = null;
			}
			cursor.c.Save();
			Fragment<Token> fragment = cursor.c.CreateFragment();
			// Seq requires at least one IndexOnObject, and commas between elements land in
			// separators.
			if (!NullableFail.MλIsFail<bool>(base.Seq<SqlIndexOnObject, TSqlParser>(this, in fragment, new SequenceElementParser<SqlIndexOnObject, TSqlParser>((TSqlParser parser, Fragment<Token> element) => parser.IndexOnObject(in element)), AnsiTokens._COMMA, ref indexes, ref separators, false, 1, int.MaxValue)))
			{
				cursor.c.Sync();
				cursor.c.Commit();
				cursor.c.SyncParent();
				return CreateDropIndex(drop, indexToken, ifNotExists, indexes, separators);
			}
			cursor.c.Rollback();
		}
		cursor.c.Rollback();
		cursor.c.Reset(rootIndex);
		return null;
	}

	/// <summary>
	/// Not an override. It reads DATABASE, an optional IF clause and comma-separated names, and
	/// builds a TSqlDropDatabase.
	/// </summary>
	protected TSqlDropDatabase DropDatabase(Token drop, in Fragment<Token> s)
	{
		CursorForFragment<Token> cursor = default(CursorForFragment<Token>);
		int rootIndex = 0;
		Token databaseToken = null;
		SqlIfNotExists ifNotExists = null;
		IList<SqlName> names = null;
		IList<Token> separators = null;
		bool ifNotExistsParsed = false;
		if (s.MλAlloc(ref cursor))
		{
			rootIndex = cursor.c.RootIndex;
			if (!cursor.c.MoveNext())
			{
				cursor.c.Reset(rootIndex);
				return null;
			}
			bool matched = cursor.c.Value != null && cursor.c.Value.MλMatch(AnsiTokens._DATABASE, this, default(RObjectType));
			if (!matched)
			{
				MλFailed(cursor.c.Value);
				cursor.c.Reset(rootIndex);
				return null;
			}
			MλMatched(cursor.c.Value);
			databaseToken = cursor.c.Value;
			cursor.c.Save();
			cursor.c.Save();
			Fragment<Token> fragment = cursor.c.CreateFragment();
			SqlIfNotExists parsed = IfNotExists(in fragment);
			if (AnyTypeFail.MλIsFail(parsed))
			{
				cursor.c.Rollback();
			}
			else
			{
				cursor.c.Sync();
				cursor.c.Commit();
				ifNotExists = parsed;
				ifNotExistsParsed = true;
			}
		}
		for (int attempt = 0; attempt < 2; attempt++)
		{
			if (attempt == 0 && !ifNotExistsParsed)
			{
				continue;
			}
			if (attempt == 1)
			{
				cursor.c.Restore();
				ifNotExists = null;
			}
			cursor.c.Save();
			Fragment<Token> fragment = cursor.c.CreateFragment();
			// List elements are read by Name rather than by AtNameOrName as in the other list
			// drops.
			if (!NullableFail.MλIsFail<bool>(base.Seq<SqlName, TSqlParser>(this, in fragment, new SequenceElementParser<SqlName, TSqlParser>((TSqlParser parser, Fragment<Token> element) => parser.Name(in element)), AnsiTokens._COMMA, ref names, ref separators, false, 1, int.MaxValue)))
			{
				cursor.c.Sync();
				cursor.c.Commit();
				cursor.c.SyncParent();
				return CreateDropDatabase(drop, databaseToken, ifNotExists, names, separators);
			}
			cursor.c.Rollback();
		}
		cursor.c.Rollback();
		cursor.c.Reset(rootIndex);
		return null;
	}

	/// <summary>
	/// Not an override. It reads TYPE, an optional IF clause and exactly one name, so there is no
	/// separator list. The same retry without the IF clause applies.
	/// </summary>
	protected TSqlDropType DropType(Token drop, in Fragment<Token> s)
	{
		CursorForFragment<Token> cursor = default(CursorForFragment<Token>);
		int rootIndex = 0;
		Token typeToken = null;
		SqlIfNotExists ifNotExists = null;
		SqlName typeName = null;
		bool ifNotExistsParsed = false;
		if (s.MλAlloc(ref cursor))
		{
			rootIndex = cursor.c.RootIndex;
			if (!cursor.c.MoveNext())
			{
				cursor.c.Reset(rootIndex);
				return null;
			}
			bool matched = cursor.c.Value != null && cursor.c.Value.MλMatch(AnsiTokens._TYPE, this, default(RObjectType));
			if (!matched)
			{
				MλFailed(cursor.c.Value);
				cursor.c.Reset(rootIndex);
				return null;
			}
			MλMatched(cursor.c.Value);
			typeToken = cursor.c.Value;
			cursor.c.Save();
			cursor.c.Save();
			Fragment<Token> fragment = cursor.c.CreateFragment();
			SqlIfNotExists parsed = IfNotExists(in fragment);
			if (AnyTypeFail.MλIsFail(parsed))
			{
				cursor.c.Rollback();
			}
			else
			{
				cursor.c.Sync();
				cursor.c.Commit();
				ifNotExists = parsed;
				ifNotExistsParsed = true;
			}
		}
		for (int attempt = 0; attempt < 2; attempt++)
		{
			if (attempt == 0 && !ifNotExistsParsed)
			{
				continue;
			}
			if (attempt == 1)
			{
				cursor.c.Restore();
				ifNotExists = null;
			}
			cursor.c.Save();
			Fragment<Token> fragment = cursor.c.CreateFragment();
			// A single Name parse takes the place of Seq. If it fails, this attempt's mark is
			// rolled back just as for a failed list.
			SqlName parsedName = Name(in fragment);
			if (!AnyTypeFail.MλIsFail(parsedName))
			{
				cursor.c.Sync();
				cursor.c.Commit();
				typeName = parsedName;
				cursor.c.SyncParent();
				return CreateDropType(drop, typeToken, ifNotExists, typeName);
			}
			cursor.c.Rollback();
		}
		// Both attempts failed to read a name, so the cursor resets to the root index and null is
		// returned.
		cursor.c.Rollback();
		cursor.c.Reset(rootIndex);
		return null;
	}
}
