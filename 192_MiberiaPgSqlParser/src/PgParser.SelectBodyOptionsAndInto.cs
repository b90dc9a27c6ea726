/*
 * Extends the base SQL parser with PostgreSQL-specific rules for update targets, SELECT bodies,
 * DISTINCT ON, sequence options and INTO clauses. Each rule opens a token cursor on its fragment
 * with MλAlloc and brackets each attempt with Save, followed by either Rollback on failure or Sync
 * and Commit on success, and calls SyncParent before building a node. Alternatives are tried in a
 * fixed order and the first success wins. When all alternatives fail, the cursor is reset to its
 * root index and the base SqlParser rule runs on the same fragment. SelectBody ties the rules
 * together by collecting start options (INTO among them), an optional select list and trailing
 * clauses.
 */
using System.Collections.Generic;
using Zenletia.Matchine.Runtime;
using Zenletia.Matchine.Runtime.Collections;
using Zenletia.Matchine.Runtime.FailTest;
using Zenletia.Matchine.Runtime.FailTest.AnyTypeButStructMatch;
using Zenletia.Matchine.Runtime.FailTest.Nullable;
using Zenletia.Matchine.Runtime.Matcher;
using Miberia.AnsiSql.AST;
using Miberia.AnsiSql.Parser;
using Miberia.Pg.Sql.Ast;

using AnsiTokens = Miberia.AnsiSql.Parser.Tokens;
using BindingOps = Zenletia.Matchine.Runtime.MatcherOps;
using FailOps = Zenletia.Matchine.Runtime.FailTest.AnyTypeButStructMatch.MatcherOps;
using FragmentToken = Zenletia.Matchine.Runtime.Collections.Fragment<Zenletia.Parsers.Coco.Token>;
using NullableFailOps = Zenletia.Matchine.Runtime.FailTest.Nullable.MatcherOps;
using Token = Zenletia.Parsers.Coco.Token;
using TokenCursor = Zenletia.Matchine.Runtime.CursorForFragment<Zenletia.Parsers.Coco.Token>;

namespace Miberia.Pg.Sql.Parser;

public partial class PgParser : SqlParser
{
	/// <summary>
	/// Parses a required name, then an optional TIMES token, then an optional correlation name
	/// checked with NamesValidationUpdate. If the name fails, the cursor is rolled back and reset
	/// and null is returned. The star and alias stay null when absent; for example, a name followed
	/// only by a correlation name yields that name, no star and the alias.
	/// </summary>
	protected override SqlUpdateTarget UpdateTargetName(in FragmentToken s)
	{
		var c = default(TokenCursor);
		SqlName name = null;
		Token star = null;
		SqlAsCorrelationName alias = null;
		bool hasAlias = false;

		if (s.MλAlloc(ref c))
		{
			int root = c.c.RootIndex;
			c.c.Save();
			var fragment = c.c.CreateFragment();
			var parsedName = Name(in fragment);
			if (FailOps.MλIsFail(parsedName))
			{
				c.c.Rollback();
				c.c.Reset(root);
				return null;
			}
			c.c.Sync();
			c.c.Commit();
			name = parsedName;

			c.c.Save();
			// Peeks at one token; on a mismatch, Restore undoes the peek so the alias attempt
			// starts at that same token.
			if (c.c.MoveNext())
			{
				var token = c.c.Value;
				if (token is not null && token.MλMatch<RObjectType>(AnsiTokens._TIMES, this, default(RObjectType)))
				{
					this.MλMatched(token);
					star = token;
				}
				else
				{
					this.MλFailed(token);
					c.c.Restore();
				}
			}

			// There are two Saves here: the inner one is closed by the Rollback or Commit of the
			// alias attempt, and the outer one is undone by the Restore below when no alias is
			// found.
			c.c.Save();
			c.c.Save();
			fragment = c.c.CreateFragment();
			var correlation = AsCorrelationName(in fragment, NamesValidationUpdate);
			if (FailOps.MλIsFail(correlation))
			{
				c.c.Rollback();
			}
			else
			{
				c.c.Sync();
				c.c.Commit();
				alias = correlation;
				hasAlias = true;
			}
		}

		if (!hasAlias)
		{
			c.c.Restore();
		}
		c.c.SyncParent();
		return CreateUpdateTargetName(name, star, alias);
	}

	/// <summary>
	/// The grammar shape is zero or more start options, an optional select list, then zero or more
	/// body clauses. Each loop stops at its first failed attempt, and that attempt's partial
	/// progress is rolled back, so an empty run of options or clauses is allowed.
	/// </summary>
	protected override SqlSelectBody SelectBody(in FragmentToken s)
	{
		var c = default(TokenCursor);
		IList<ISqlSelectBodyStartOption> startOptions = null;
		IList<SqlExpr> columns = null;
		IList<Token> commas = null;
		IList<SqlSelectBodyClause> clauses = null;
		IList<Token> savedCommas = null;
		IList<SqlExpr> savedColumns = null;
		bool hasSelectList = false;
		FragmentToken fragment;
		int count;

		if (s.MλAlloc(ref c))
		{
			// count mirrors the list size after each committed option, and SetLength receives that
			// value once the loop ends.
			count = startOptions?.Count ?? 0;
			while (true)
			{
				c.c.Save();
				fragment = c.c.CreateFragment();
				var option = SelectBodyStartOptions(in fragment);
				if (FailOps.MλIsFail(option))
				{
					c.c.Rollback();
					break;
				}
				c.c.Sync();
				c.c.Commit();
				BindingOps.AddBinding<ISqlSelectBodyStartOption, ISqlSelectBodyStartOption>(ref startOptions, option);
				count = startOptions?.Count ?? 0;
			}
			BindingOps.SetLength<ISqlSelectBodyStartOption>(startOptions, count);

			c.c.Save();
			// SelectList assigns columns and commas through out parameters, so the prior values
			// are kept here to put back if no list is accepted.
			savedCommas = commas;
			savedColumns = columns;
			c.c.Save();
			fragment = c.c.CreateFragment();
			if (!NullableFailOps.MλIsFail<bool>(SelectList(in fragment, out columns, out commas)))
			{
				c.c.Sync();
				// The list counts as present only when the call does not fail and the columns
				// result itself is not a failure value.
				hasSelectList = !FailOps.MλIsFail(columns);
			}
			if (hasSelectList)
			{
				c.c.Commit();
			}
			else
			{
				c.c.Rollback();
			}
		}

		// Without a select list, the outer Save taken before the attempt is undone, so clause
		// parsing starts where the start options ended.
		if (!hasSelectList)
		{
			c.c.Restore();
			commas = savedCommas;
			columns = savedColumns;
		}

		// Uses the same loop pattern as the start options; the committed clause count is passed to
		// SetLength.
		count = clauses?.Count ?? 0;
		while (true)
		{
			c.c.Save();
			fragment = c.c.CreateFragment();
			var clause = SelectBodyOption(in fragment);
			if (FailOps.MλIsFail(clause))
			{
				c.c.Rollback();
				break;
			}
			c.c.Sync();
			c.c.Commit();
			BindingOps.AddBinding<SqlSelectBodyClause, SqlSelectBodyClause>(ref clauses, clause);
			count = clauses?.Count ?? 0;
		}
		BindingOps.SetLength<SqlSelectBodyClause>(clauses, count);

		c.c.SyncParent();
		return CreateSelectBody(startOptions, columns, commas, clauses);
	}

	/// <summary>
	/// The PostgreSQL Into rule is tried before the base start options, so any INTO that Into
	/// accepts at this position is taken here rather than by the base rule.
	/// </summary>
	protected override ISqlSelectBodyStartOption SelectBodyStartOptions(in FragmentToken s)
	{
		var c = default(TokenCursor);
		int root = 0;

		if (s.MλAlloc(ref c))
		{
			root = c.c.RootIndex;
			c.c.Save();
			var fragment = c.c.CreateFragment();
			var into = Into(in fragment);
			if (FailOps.MλIsFail(into))
			{
				c.c.Rollback();
			}
			else
			{
				c.c.Sync();
				c.c.Commit();
				c.c.SyncParent();
				return into;
			}
		}
		c.c.Reset(root);

		return base.SelectBodyStartOptions(in s);
	}

	/// <summary>
	/// Alternatives are tried in this order: hierarchical query, result offset, fetch-first,
	/// ForUpdate, then the base rule. The first one that parses wins, so reordering them changes
	/// which rule claims shared leading tokens.
	/// </summary>
	protected override SqlSelectBodyClause SelectBodyOption(in FragmentToken s)
	{
		var c = default(TokenCursor);
		int root = 0;
		FragmentToken fragment;

		if (s.MλAlloc(ref c))
		{
			root = c.c.RootIndex;
			c.c.Save();
			fragment = c.c.CreateFragment();
			var hierarchical = HierarchicalQueryClause(in fragment);
			if (FailOps.MλIsFail(hierarchical))
			{
				c.c.Rollback();
			}
			else
			{
				c.c.Sync();
				c.c.Commit();
				c.c.SyncParent();
				return hierarchical;
			}
		}
		// The cursor is reset to root before each alternative so every one starts from the
		// fragment's first token.
		c.c.Reset(root);

		if (s.MλAlloc(ref c))
		{
			root = c.c.RootIndex;
			c.c.Save();
			fragment = c.c.CreateFragment();
			var offset = ResultOffsetClause(in fragment);
			if (FailOps.MλIsFail(offset))
			{
				c.c.Rollback();
			}
			else
			{
				c.c.Sync();
				c.c.Commit();
				c.c.SyncParent();
				return offset;
			}
		}
		c.c.Reset(root);

		if (s.MλAlloc(ref c))
		{
			root = c.c.RootIndex;
			c.c.Save();
			fragment = c.c.CreateFragment();
			var fetchFirst = FetchFirstClause(in fragment);
			if (FailOps.MλIsFail(fetchFirst))
			{
				c.c.Rollback();
			}
			else
			{
				c.c.Sync();
				c.c.Commit();
				c.c.SyncParent();
				return fetchFirst;
			}
		}
		c.c.Reset(root);

		if (s.MλAlloc(ref c))
		{
			root = c.c.RootIndex;
			c.c.Save();
			fragment = c.c.CreateFragment();
			var forUpdate = ForUpdate(in fragment);
			if (FailOps.MλIsFail(forUpdate))
			{
				c.c.Rollback();
			}
			else
			{
				c.c.Sync();
				c.c.Commit();
				c.c.SyncParent();
				return forUpdate;
			}
		}
		c.c.Reset(root);

		return base.SelectBodyOption(in s);
	}

	/// <summary>
	/// Matches ON, an opening parenthesis, a comma-separated expression list parsed by base.Seq,
	/// and a closing parenthesis. Any mismatch falls through to Reset(root) and null, which callers
	/// treat as a failure; for example, "ON (a, b)" gives two expressions and one comma.
	/// </summary>
	protected virtual PgOnExpression OnExpression(in FragmentToken s)
	{
		var c = default(TokenCursor);
		int root = 0;
		Token on = null;
		Token open = null;
		IList<SqlExpr> expressions = null;
		IList<Token> commas = null;
		Token close = null;

		if (s.MλAlloc(ref c))
		{
			root = c.c.RootIndex;
			if (c.c.MoveNext())
			{
				var token = c.c.Value;
				if (token is not null && token.MλMatch<RObjectType>(AnsiTokens._ON, this, default(RObjectType)))
				{
					this.MλMatched(token);
					on = token;
					if (c.c.MoveNext())
					{
						token = c.c.Value;
						if (token is not null && token.MλMatch<RObjectType>(AnsiTokens._LPAR, this, default(RObjectType)))
						{
							this.MλMatched(token);
							open = token;
							c.c.Save();
							var fragment = c.c.CreateFragment();
							// Seq fills expressions and commas through ref parameters; if it
							// fails, the attempt is rolled back and the method ends with null.
							if (NullableFailOps.MλIsFail<bool>(base.Seq<SqlExpr, PgParser>(this, in fragment, (PgParser parser, FragmentToken part) => parser.Expression(in part), AnsiTokens._COMMA, ref expressions, ref commas, false, 1, int.MaxValue)))
							{
								c.c.Rollback();
							}
							else
							{
								c.c.Sync();
								c.c.Commit();
								if (c.c.MoveNext())
								{
									token = c.c.Value;
									if (token is not null && token.MλMatch<RObjectType>(AnsiTokens._RPAR, this, default(RObjectType)))
									{
										this.MλMatched(token);
										close = token;
										c.c.SyncParent();
										return CreateOnExpression(on, open, expressions, commas, close);
									}
									this.MλFailed(token);
								}
							}
						}
						else
						{
							this.MλFailed(token);
						}
					}
				}
				else
				{
					this.MλFailed(token);
				}
			}
		}
		c.c.Reset(root);

		return null;
	}

	/// <summary>
	/// In the first phase, if IsQuantifierInvalid succeeds, the quantifier is rejected outright
	/// with null. In the second phase, DISTINCT with an optional ON list builds a distinct node,
	/// and any other first token is handed to base.SetQuantifier.
	/// </summary>
	protected override SqlSetQuantifier SetQuantifier(in FragmentToken s)
	{
		var c = default(TokenCursor);
		int root = 0;
		FragmentToken fragment;

		if (s.MλAlloc(ref c))
		{
			root = c.c.RootIndex;
			c.c.Save();
			fragment = c.c.CreateFragment();
			if (NullableFailOps.MλIsFail<bool>(IsQuantifierInvalid(in fragment)))
			{
				c.c.Rollback();
			}
			else
			{
				c.c.Sync();
				c.c.Commit();
				c.c.SyncParent();
				return null;
			}
		}
		c.c.Reset(root);

		Token distinct = null;
		PgOnExpression on = null;
		bool hasOn = false;

		if (s.MλAlloc(ref c))
		{
			root = c.c.RootIndex;
			bool isDistinct = false;
			if (c.c.MoveNext())
			{
				var token = c.c.Value;
				if (token is not null && token.MλMatch<RObjectType>(AnsiTokens._DISTINCT, this, default(RObjectType)))
				{
					this.MλMatched(token);
					distinct = token;
					isDistinct = true;
				}
				else
				{
					this.MλFailed(token);
				}
			}
			// When the first token is not DISTINCT, the cursor is reset so the base rule sees that
			// same token.
			if (!isDistinct)
			{
				c.c.Reset(root);
				return base.SetQuantifier(in s);
			}

			// Uses the same double-Save pattern as the alias in UpdateTargetName: a plain DISTINCT
			// leaves on null and restores the position just after DISTINCT.
			c.c.Save();
			c.c.Save();
			fragment = c.c.CreateFragment();
			var onExpression = OnExpression(in fragment);
			if (FailOps.MλIsFail(onExpression))
			{
				c.c.Rollback();
			}
			else
			{
				c.c.Sync();
				c.c.Commit();
				on = onExpression;
				hasOn = true;
			}
		}

		if (!hasOn)
		{
			c.c.Restore();
		}
		c.c.SyncParent();
		return CreateSetQuantifierDistinct(distinct, on);
	}

	/// <summary>
	/// Alternatives are tried in this order: AlterTableSetLogged, OwnerTo, OwnedByName, then the
	/// base options; the first success is returned.
	/// </summary>
	protected override ISqlCommonSequenceGeneratorOption CommonSequenceGeneratorOption(in FragmentToken s)
	{
		var c = default(TokenCursor);
		int root = 0;
		FragmentToken fragment;

		if (s.MλAlloc(ref c))
		{
			root = c.c.RootIndex;
			c.c.Save();
			fragment = c.c.CreateFragment();
			var setLogged = AlterTableSetLogged(in fragment);
			if (FailOps.MλIsFail(setLogged))
			{
				c.c.Rollback();
			}
			else
			{
				c.c.Sync();
				c.c.Commit();
				c.c.SyncParent();
				return setLogged;
			}
		}
		c.c.Reset(root);

		if (s.MλAlloc(ref c))
		{
			root = c.c.RootIndex;
			c.c.Save();
			fragment = c.c.CreateFragment();
			var ownerTo = OwnerTo(in fragment);
			if (FailOps.MλIsFail(ownerTo))
			{
				c.c.Rollback();
			}
			else
			{
				c.c.Sync();
				c.c.Commit();
				c.c.SyncParent();
				return ownerTo;
			}
		}
		c.c.Reset(root);

		if (s.MλAlloc(ref c))
		{
			root = c.c.RootIndex;
			c.c.Save();
			fragment = c.c.CreateFragment();
			var ownedBy = OwnedByName(in fragment);
			if (FailOps.MλIsFail(ownedBy))
			{
				c.c.Rollback();
			}
			else
			{
				c.c.Sync();
				c.c.Commit();
				c.c.SyncParent();
				return ownedBy;
			}
		}
		c.c.Reset(root);

		return base.CommonSequenceGeneratorOption(in s);
	}

	/// <summary>
	/// Accepts INTO, an optional modifier from TEMP, TEMPORARY, UNLOGGED or STRICT, an optional
	/// TABLE token, and an argument list without parentheses; without a leading INTO, the base rule
	/// runs instead. For example, with "INTO TEMP TABLE t", MoveNext lands on TEMP, TryModifiers
	/// matches it at index 0, TryTableAndArguments matches TABLE, and TryArguments parses t.
	/// </summary>
	protected override SqlInto Into(in FragmentToken s)
	{
		var c = default(TokenCursor);
		int root = 0;
		Token into = null;
		Token modifier = null;
		Token table = null;
		IList<SqlArgumentBase> arguments = null;
		IList<Token> commas = null;
		bool parsed;

		if (s.MλAlloc(ref c))
		{
			root = c.c.RootIndex;
			bool hasInto = false;
			if (c.c.MoveNext())
			{
				var token = c.c.Value;
				if (token is not null && token.MλMatch<RObjectType>(AnsiTokens._INTO, this, default(RObjectType)))
				{
					this.MλMatched(token);
					into = token;
					hasInto = true;
				}
				else
				{
					this.MλFailed(token);
				}
			}
			if (!hasInto)
			{
				c.c.Reset(root);
				return base.Into(in s);
			}

			// Saves before peeking at the token after INTO; TryModifiers compares that current
			// token and uses Restore to return here when no modifier applies.
			c.c.Save();
			if (c.c.MoveNext())
			{
				parsed = TryModifiers(ref c, 0);
			}
			else
			{
				c.c.Restore();
				parsed = TryTableAndArguments(ref c);
			}
		}
		else
		{
			c.c.Restore();
			parsed = TryArguments(ref c);
			if (!parsed)
			{
				c.c.Rollback();
				c.c.Restore();
				parsed = TryModifiers(ref c, 1);
			}
		}

		// Any failing path rolls back, resets to root and defers to base.Into, discarding the
		// partial INTO match.
		if (!parsed)
		{
			c.c.Rollback();
			c.c.Reset(root);
			return base.Into(in s);
		}

		c.c.SyncParent();
		return CreateIntoClause(into, modifier, table, arguments, commas);

		// first is the starting index into modifiers, so a value of 1 skips TEMP. A modifier that
		// matches but is not followed by a valid table-and-argument part is undone. After the
		// loop, the whole tail is retried with no modifier; for example, "INTO x" ends with
		// modifier null and argument x.
		bool TryModifiers(ref TokenCursor cursor, int first)
		{
			var modifiers = new[] { AnsiTokens._TEMP, AnsiTokens._TEMPORARY, Tokens._UNLOGGED, AnsiTokens._STRICT };
			for (int i = first; i < modifiers.Length; i++)
			{
				// The same current token is compared against each modifier in turn; the loop does
				// not advance the cursor.
				var token = cursor.c.Value;
				if (token is not null && token.MλMatch<RObjectType>(modifiers[i], this, default(RObjectType)))
				{
					this.MλMatched(token);
					modifier = token;
					if (TryTableAndArguments(ref cursor))
					{
						return true;
					}
					cursor.c.Restore();
				}
				else
				{
					this.MλFailed(token);
				}
			}

			cursor.c.Restore();
			modifier = null;
			return TryTableAndArguments(ref cursor);
		}

		// TABLE is optional. If TABLE matched but no arguments follow it, parsing is retried from
		// the TABLE token itself with table cleared, giving that token a second chance as the
		// start of the argument list.
		bool TryTableAndArguments(ref TokenCursor cursor)
		{
			cursor.c.Save();
			bool canRetryWithoutTable = false;
			if (cursor.c.MoveNext())
			{
				var token = cursor.c.Value;
				if (token is not null && token.MλMatch<RObjectType>(AnsiTokens._TABLE, this, default(RObjectType)))
				{
					this.MλMatched(token);
					table = token;
					canRetryWithoutTable = true;
				}
				else
				{
					this.MλFailed(token);
					cursor.c.Restore();
					table = null;
				}
			}

			if (TryArguments(ref cursor))
			{
				return true;
			}
			if (canRetryWithoutTable)
			{
				cursor.c.Restore();
				table = null;
				if (TryArguments(ref cursor))
				{
					return true;
				}
			}

			// Rollback closes the Save taken on entry before the method reports failure.
			cursor.c.Rollback();
			return false;
		}

		// Writes the shared arguments and commas locals. Success requires both the call and the
		// arguments result to be non-failures.
		bool TryArguments(ref TokenCursor cursor)
		{
			cursor.c.Save();
			var fragment = cursor.c.CreateFragment();
			if (!NullableFailOps.MλIsFail<bool>(ArgsListNoParenthesis(in fragment, out arguments, out commas)))
			{
				cursor.c.Sync();
				if (!FailOps.MλIsFail(arguments))
				{
					cursor.c.Commit();
					return true;
				}
			}

			cursor.c.Rollback();
			return false;
		}
	}
}
