/*
 * Extends the base SQL parser with dialect rules for LEFT SEMI/ANTI joins, SORT/CLUSTER/DISTRIBUTE
 * BY lists, CLUSTERED, correlation aliases, unparenthesised EXECUTE arguments and column options.
 * Every rule uses the same cursor protocol: allocate a cursor over the incoming fragment and
 * record RootIndex as start, then Save before handing a child fragment to a sub-rule. On success
 * it calls Sync, Commit and SyncParent; on failure it calls Rollback and Reset(start). Overrides
 * try the dialect form first and fall back to the base rule on the untouched fragment, while the
 * new rules return null instead.
 */
using Miberia.AnsiSql.Parser;
using Zenletia.Matchine.Runtime.Collections;
using Miberia.AnsiSql.AST;
using Zenletia.Matchine.Runtime;
using Miberia.Hv.Sql.Ast;
using System.Collections.Generic;
using Zenletia.Common.Tools.Parser;
using Zenletia.Matchine.Runtime.Matcher;
using AnsiTokens = Miberia.AnsiSql.Parser.Tokens;
using NullableFailTest = Zenletia.Matchine.Runtime.FailTest.Nullable.MatcherOps;
using ReferenceFailTest = Zenletia.Matchine.Runtime.FailTest.AnyTypeButStructMatch.MatcherOps;

namespace Miberia.Hv.Sql.Parser;

public partial class HvParser : SqlParser
{
	/// <summary>
	/// Recognises an optional LEFT followed by SEMI or ANTI. For "LEFT SEMI" it passes the LEFT
	/// token plus the keyword to CreateLeftSemiOrAntiJoin; for "SEMI" alone the LEFT token is null.
	/// Anything else, such as "LEFT OUTER", goes to base.JoinType.
	/// </summary>
	protected override SqlJoinType JoinType(in Fragment<Zenletia.Parsers.Coco.Token> s)
	{
		var c = default(CursorForFragment<Zenletia.Parsers.Coco.Token>);
		int start = 0;
		bool leftSkipped = false;
		bool tryKeyword = false;
		// Holds the LEFT token while the keyword is tried after it, and is cleared before the
		// retry without LEFT.
		Zenletia.Parsers.Coco.Token? semiAntiToken = null;
		if (s.MλAlloc(ref c))
		{
			start = c.c.RootIndex;
			c.c.Save();
			// With no token at all, the LEFT branch counts as already skipped, so only a single
			// keyword attempt runs.
			if (!c.c.MoveNext())
			{
				leftSkipped = true;
				tryKeyword = true;
			}
			else if (c.c.Value is not null && c.c.Value.MλMatch<RObjectType>(AnsiTokens._LEFT, this, default(RObjectType)))
			{
				this.MλMatched(c.c.Value);
				semiAntiToken = c.c.Value;
				tryKeyword = true;
			}
			else
				this.MλFailed(c.c.Value);
		}
		// Runs at most two passes: first after a matched LEFT, then from the saved start as if
		// LEFT were absent. If the first token is not LEFT, tryKeyword is false, so the first pass
		// goes straight to the restore.
		while (true)
		{
			if (tryKeyword)
			{
				c.c.Save();
				Fragment<Zenletia.Parsers.Coco.Token> fragment = c.c.CreateFragment();
				HvSemiAntiKeyword semiOrAnti = SemiAntiKeyword(in fragment);
				if (!ReferenceFailTest.MλIsFail<HvSemiAntiKeyword>(semiOrAnti))
				{
					c.c.Sync();
					c.c.Commit();
					c.c.SyncParent();
					return CreateLeftSemiOrAntiJoin(semiAntiToken, semiOrAnti);
				}
				// Rollback discards only the inner save made for the keyword attempt; the outer
				// save from before LEFT stays for Restore below.
				c.c.Rollback();
			}
			if (leftSkipped)
				break;
			// Returns to the position before LEFT, so the same token is tried as SEMI/ANTI; for
			// "LEFT OUTER" that second attempt fails and the loop breaks.
			c.c.Restore();
			leftSkipped = true;
			semiAntiToken = null;
			tryKeyword = true;
		}
		// Drops the outer save and rewinds to start, so the base rule sees the fragment from its
		// first token.
		c.c.Rollback();
		c.c.Reset(start);
		return base.JoinType(in s);
	}
	/// <summary>
	/// Consumes exactly one token if it is ANTI or SEMI and wraps it with CreateSemiAntiKeyword. It
	/// returns null when the fragment is empty or the token is neither keyword.
	/// </summary>
	protected virtual HvSemiAntiKeyword SemiAntiKeyword(in Fragment<Zenletia.Parsers.Coco.Token> s)
	{
		var c = default(CursorForFragment<Zenletia.Parsers.Coco.Token>);
		int start = 0;
		bool matched;
		if (!s.MλAlloc(ref c))
		{
			c.c.Restore();
			matched = false;
		}
		else
		{
			start = c.c.RootIndex;
			if (!c.c.MoveNext())
			{
				c.c.Reset(start);
				return null;
			}
			c.c.Save();
			matched = c.c.Value is not null && c.c.Value.MλMatch<RObjectType>(Tokens._ANTI, this, default(RObjectType));
			if (matched)
				this.MλMatched(c.c.Value);
			else
				this.MλFailed(c.c.Value);
		}
		if (!matched)
		{
			// Checks SEMI against the same token that just failed ANTI; the cursor is not advanced
			// between the two tests.
			matched = c.c.Value is not null && c.c.Value.MλMatch<RObjectType>(Tokens._SEMI, this, default(RObjectType));
			if (matched)
				this.MλMatched(c.c.Value);
			else
				this.MλFailed(c.c.Value);
		}
		if (matched)
		{
			Zenletia.Parsers.Coco.Token andOrSemi = c.c.Value;
			c.c.SyncParent();
			return CreateSemiAntiKeyword(andOrSemi);
		}
		c.c.Rollback();
		c.c.Reset(start);
		return null;
	}

	/// <summary>
	/// Parses SORT BY followed by comma-separated OrderByValue items, keeping the separators in
	/// commas so CreateSortBy receives both lists. For "SORT BY a, b" values holds a and b and
	/// commas holds one comma. A missing BY or a failed list rewinds to start and yields null.
	/// </summary>
	protected virtual HvSortBy SortBy(in Fragment<Zenletia.Parsers.Coco.Token> s)
	{
		var c = default(CursorForFragment<Zenletia.Parsers.Coco.Token>);
		int start = 0;
		IList<SqlOrderByValue>? values = null;
		IList<Zenletia.Parsers.Coco.Token>? commas = null;
		if (s.MλAlloc(ref c))
		{
			start = c.c.RootIndex;
			if (c.c.MoveNext())
			{
				if (c.c.Value is not null && c.c.Value.MλMatch<RObjectType>(Tokens._SORT, this, default(RObjectType)))
				{
					this.MλMatched(c.c.Value);
					Zenletia.Parsers.Coco.Token sortToken = c.c.Value;
					if (c.c.MoveNext())
					{
						if (c.c.Value is not null && c.c.Value.MλMatch<RObjectType>(AnsiTokens._BY, this, default(RObjectType)))
						{
							this.MλMatched(c.c.Value);
							Zenletia.Parsers.Coco.Token byToken = c.c.Value;
							c.c.Save();
							Fragment<Zenletia.Parsers.Coco.Token> fragment = c.c.CreateFragment();
							// Seq fills values and commas by reference, calling OrderByValue for
							// each element, with COMMA as separator and 1 and int.MaxValue as the
							// count bounds.
							if (!NullableFailTest.MλIsFail<bool>(base.Seq<SqlOrderByValue, HvParser>(this, ref fragment,
								new BaseParser.SequenceElementParser<SqlOrderByValue, HvParser>((HvParser parser, Fragment<Zenletia.Parsers.Coco.Token> element) => parser.OrderByValue(ref element)),
								AnsiTokens._COMMA, ref values, ref commas, false, 1, int.MaxValue)))
							{
								c.c.Sync();
								// Both the Seq result and the collected values must pass the fail
								// tests before anything is committed.
								if (!ReferenceFailTest.MλIsFail<IList<SqlOrderByValue>>(values))
								{
									c.c.Commit();
									c.c.SyncParent();
									return CreateSortBy(sortToken, byToken, values, commas);
								}
							}
							c.c.Rollback();
						}
						else
							this.MλFailed(c.c.Value);
					}
				}
				else
					this.MλFailed(c.c.Value);
			}
		}
		// Reached on every failure path; the sub-rules' saves are already rolled back, so only the
		// rewind is left.
		c.c.Reset(start);
		return null;
	}
	/// <summary>
	/// Same shape as SortBy, but the leading keyword is CLUSTER and the result is built by
	/// CreateSelectClusterBy. Its items are also parsed by OrderByValue.
	/// </summary>
	protected virtual HvSelectClusterBy SelectClusterBy(in Fragment<Zenletia.Parsers.Coco.Token> s)
	{
		var c = default(CursorForFragment<Zenletia.Parsers.Coco.Token>);
		int start = 0;
		IList<SqlOrderByValue>? values = null;
		IList<Zenletia.Parsers.Coco.Token>? commas = null;
		if (s.MλAlloc(ref c))
		{
			start = c.c.RootIndex;
			if (c.c.MoveNext())
			{
				if (c.c.Value is not null && c.c.Value.MλMatch<RObjectType>(AnsiTokens._CLUSTER, this, default(RObjectType)))
				{
					this.MλMatched(c.c.Value);
					Zenletia.Parsers.Coco.Token clusterToken = c.c.Value;
					if (c.c.MoveNext())
					{
						if (c.c.Value is not null && c.c.Value.MλMatch<RObjectType>(AnsiTokens._BY, this, default(RObjectType)))
						{
							this.MλMatched(c.c.Value);
							Zenletia.Parsers.Coco.Token byToken = c.c.Value;
							c.c.Save();
							Fragment<Zenletia.Parsers.Coco.Token> fragment = c.c.CreateFragment();
							if (!NullableFailTest.MλIsFail<bool>(base.Seq<SqlOrderByValue, HvParser>(this, ref fragment,
								new BaseParser.SequenceElementParser<SqlOrderByValue, HvParser>((HvParser parser, Fragment<Zenletia.Parsers.Coco.Token> element) => parser.OrderByValue(ref element)),
								AnsiTokens._COMMA, ref values, ref commas, false, 1, int.MaxValue)))
							{
								c.c.Sync();
								if (!ReferenceFailTest.MλIsFail<IList<SqlOrderByValue>>(values))
								{
									c.c.Commit();
									c.c.SyncParent();
									return CreateSelectClusterBy(clusterToken, byToken, values, commas);
								}
							}
							c.c.Rollback();
						}
						else
							this.MλFailed(c.c.Value);
					}
				}
				else
					this.MλFailed(c.c.Value);
			}
		}
		c.c.Reset(start);
		return null;
	}
	/// <summary>
	/// A single CLUSTERED token becomes a clustered option through CreateClusteredOption; any other
	/// first token leaves the fragment to base.ClusterStart.
	/// </summary>
	protected override SqlClusterStart ClusterStart(in Fragment<Zenletia.Parsers.Coco.Token> s)
	{
		var c = default(CursorForFragment<Zenletia.Parsers.Coco.Token>);
		int start = 0;
		if (s.MλAlloc(ref c))
		{
			start = c.c.RootIndex;
			if (c.c.MoveNext())
			{
				if (c.c.Value is not null && c.c.Value.MλMatch<RObjectType>(Tokens._CLUSTERED, this, default(RObjectType)))
				{
					this.MλMatched(c.c.Value);
					Zenletia.Parsers.Coco.Token clusteredToken = c.c.Value;
					c.c.SyncParent();
					return CreateClusteredOption(clusteredToken);
				}
				this.MλFailed(c.c.Value);
			}
		}
		c.c.Reset(start);
		return base.ClusterStart(in s);
	}

	/// <summary>
	/// Same shape as SortBy, but the leading keyword is DISTRIBUTE and the result comes from
	/// CreateDistributeBy; its items are parsed by OrderByValue as well.
	/// </summary>
	protected virtual HvDistributeBy DistributeBy(in Fragment<Zenletia.Parsers.Coco.Token> s)
	{
		var c = default(CursorForFragment<Zenletia.Parsers.Coco.Token>);
		int start = 0;
		IList<SqlOrderByValue>? values = null;
		IList<Zenletia.Parsers.Coco.Token>? commas = null;
		if (s.MλAlloc(ref c))
		{
			start = c.c.RootIndex;
			if (c.c.MoveNext())
			{
				if (c.c.Value is not null && c.c.Value.MλMatch<RObjectType>(Tokens._DISTRIBUTE, this, default(RObjectType)))
				{
					this.MλMatched(c.c.Value);
					Zenletia.Parsers.Coco.Token distributeToken = c.c.Value;
					if (c.c.MoveNext())
					{
						if (c.c.Value is not null && c.c.Value.MλMatch<RObjectType>(AnsiTokens._BY, this, default(RObjectType)))
						{
							this.MλMatched(c.c.Value);
							Zenletia.Parsers.Coco.Token byToken = c.c.Value;
							c.c.Save();
							Fragment<Zenletia.Parsers.Coco.Token> fragment = c.c.CreateFragment();
							if (!NullableFailTest.MλIsFail<bool>(base.Seq<SqlOrderByValue, HvParser>(this, ref fragment,
								new BaseParser.SequenceElementParser<SqlOrderByValue, HvParser>((HvParser parser, Fragment<Zenletia.Parsers.Coco.Token> element) => parser.OrderByValue(ref element)),
								AnsiTokens._COMMA, ref values, ref commas, false, 1, int.MaxValue)))
							{
								c.c.Sync();
								if (!ReferenceFailTest.MλIsFail<IList<SqlOrderByValue>>(values))
								{
									c.c.Commit();
									c.c.SyncParent();
									return CreateDistributeBy(distributeToken, byToken, values, commas);
								}
							}
							c.c.Rollback();
						}
						else
							this.MλFailed(c.c.Value);
					}
				}
				else
					this.MλFailed(c.c.Value);
			}
		}
		c.c.Reset(start);
		return null;
	}

	/// <summary>
	/// Before looking for an alias, IsInvalidIdentForAlias is tried. If it succeeds, the method
	/// returns null with no alias, so words it accepts are not taken as correlation names.
	/// </summary>
	protected override SqlAsCorrelationName? AsCorrelationName(in Fragment<Zenletia.Parsers.Coco.Token> s)
	{
		var c = default(CursorForFragment<Zenletia.Parsers.Coco.Token>);
		int start = 0;
		Fragment<Zenletia.Parsers.Coco.Token> fragment;
		if (s.MλAlloc(ref c))
		{
			start = c.c.RootIndex;
			c.c.Save();
			fragment = c.c.CreateFragment();
			if (NullableFailTest.MλIsFail<bool>(IsInvalidIdentForAlias(ref fragment)))
				c.c.Rollback();
			else
			{
				c.c.Sync();
				c.c.Commit();
				c.c.SyncParent();
				return null;
			}
		}
		// The first attempt's cursor is rewound so the alias search below starts from the same
		// first token.
		c.c.Reset(start);

		// Same two-pass backtracking as JoinType, with AS in place of LEFT: "AS x" gives the AS
		// token plus name x, and "x" gives a null AS token.
		bool asSkipped = false;
		bool tryName = false;
		Zenletia.Parsers.Coco.Token? asToken = null;
		if (s.MλAlloc(ref c))
		{
			start = c.c.RootIndex;
			c.c.Save();
			if (!c.c.MoveNext())
			{
				asSkipped = true;
				tryName = true;
			}
			else if (c.c.Value is not null && c.c.Value.MλMatch<RObjectType>(AnsiTokens._AS, this, default(RObjectType)))
			{
				this.MλMatched(c.c.Value);
				asToken = c.c.Value;
				tryName = true;
			}
			else
				this.MλFailed(c.c.Value);
		}
		while (true)
		{
			if (tryName)
			{
				c.c.Save();
				fragment = c.c.CreateFragment();
				// Names are checked with NamesValidation, so a token rejected there ends both
				// passes and the method returns null.
				SqlName name = Name(ref fragment, NamesValidation);
				if (!ReferenceFailTest.MλIsFail<SqlName>(name))
				{
					c.c.Sync();
					c.c.Commit();
					c.c.SyncParent();
					return CreateAsCorrelationName(asToken, name);
				}
				c.c.Rollback();
			}
			if (asSkipped)
				break;
			// After "AS" with no valid name, this retries from before AS, so the AS token itself
			// is offered to Name as the alias.
			c.c.Restore();
			asSkipped = true;
			asToken = null;
			tryName = true;
		}
		c.c.Rollback();
		c.c.Reset(start);
		return null;
	}

	/// <summary>
	/// Tries an argument list without parentheses first; only if that or its args fail does
	/// base.ExecuteBodyOptions parse the input from start.
	/// </summary>
	protected override SqlExecuteBodyOption ExecuteBodyOptions(in Fragment<Zenletia.Parsers.Coco.Token> s)
	{
		var c = default(CursorForFragment<Zenletia.Parsers.Coco.Token>);
		int start = 0;
		IList<SqlArgumentBase>? args = null;
		IList<Zenletia.Parsers.Coco.Token>? commas = null;
		if (s.MλAlloc(ref c))
		{
			start = c.c.RootIndex;
			c.c.Save();
			Fragment<Zenletia.Parsers.Coco.Token> fragment = c.c.CreateFragment();
			if (!NullableFailTest.MλIsFail<bool>(ArgsListNoParenthesis(in fragment, out args, out commas)))
			{
				c.c.Sync();
				if (!ReferenceFailTest.MλIsFail<IList<SqlArgumentBase>>(args))
				{
					c.c.Commit();
					c.c.SyncParent();
					return CreateExecuteBodyArgumentList(args, commas);
				}
			}
			c.c.Rollback();
		}
		c.c.Reset(start);
		return base.ExecuteBodyOptions(in s);
	}

	/// <summary>
	/// Requires DEFAULT and returns null without it. After DEFAULT, a failed DefaultOption still
	/// yields a clause, built with a null option.
	/// </summary>
	protected override SqlDefaultClause? DefaultClause(in Fragment<Zenletia.Parsers.Coco.Token> s)
	{
		var c = default(CursorForFragment<Zenletia.Parsers.Coco.Token>);
		int start = 0;
		Zenletia.Parsers.Coco.Token? defaultToken = null;
		if (s.MλAlloc(ref c))
		{
			start = c.c.RootIndex;
			if (!c.c.MoveNext())
			{
				c.c.Reset(start);
				return null;
			}
			if (c.c.Value is null || !c.c.Value.MλMatch<RObjectType>(AnsiTokens._DEFAULT, this, default(RObjectType)))
			{
				this.MλFailed(c.c.Value);
				c.c.Reset(start);
				return null;
			}
			this.MλMatched(c.c.Value);
			defaultToken = c.c.Value;
			// Two saves are stacked: Rollback drops the inner one when DefaultOption fails, and
			// Restore returns to the outer one, just after DEFAULT.
			c.c.Save();
			c.c.Save();
			Fragment<Zenletia.Parsers.Coco.Token> fragment = c.c.CreateFragment();
			SqlDefaultOption defOption = DefaultOption(ref fragment);
			if (!ReferenceFailTest.MλIsFail<SqlDefaultOption>(defOption))
			{
				c.c.Sync();
				c.c.Commit();
				c.c.SyncParent();
				return CreateDefaultClause(defaultToken, defOption);
			}
			c.c.Rollback();
		}
		// Reached when DefaultOption fails, so the parent cursor is synced to the DEFAULT token
		// alone before the partial clause is built.
		c.c.Restore();
		c.c.SyncParent();
		return CreateDefaultClause(defaultToken, null);
	}
	/// <summary>
	/// Requires CHECK, then parses CheckBody and passes the constraint name definition ndef through
	/// unchanged. If CheckBody fails, the constraint is still created with a null body, using the
	/// same two-save rewind as DefaultClause.
	/// </summary>
	protected override SqlCheckColumnConstraint CheckColumnConstraint(SqlConstraintNameDefinition? ndef, in Fragment<Zenletia.Parsers.Coco.Token> s)
	{
		var c = default(CursorForFragment<Zenletia.Parsers.Coco.Token>);
		int start = 0;
		Zenletia.Parsers.Coco.Token? checkToken = null;
		if (s.MλAlloc(ref c))
		{
			start = c.c.RootIndex;
			if (!c.c.MoveNext())
			{
				c.c.Reset(start);
				return null;
			}
			if (c.c.Value is null || !c.c.Value.MλMatch<RObjectType>(AnsiTokens._CHECK, this, default(RObjectType)))
			{
				this.MλFailed(c.c.Value);
				c.c.Reset(start);
				return null;
			}
			this.MλMatched(c.c.Value);
			checkToken = c.c.Value;
			c.c.Save();
			c.c.Save();
			Fragment<Zenletia.Parsers.Coco.Token> fragment = c.c.CreateFragment();
			SqlCheckBody checkBody = CheckBody(ref fragment);
			if (!ReferenceFailTest.MλIsFail<SqlCheckBody>(checkBody))
			{
				c.c.Sync();
				c.c.Commit();
				c.c.SyncParent();
				return CreateCheckColumnConstraint(ndef, checkToken, checkBody);
			}
			c.c.Rollback();
		}
		c.c.Restore();
		c.c.SyncParent();
		return CreateCheckColumnConstraint(ndef, checkToken, null);
	}
	/// <summary>
	/// Tries the enable/disable option, then a COMMENT clause, then base.ColumnDefinitionOption,
	/// each from the same start position. The first success is returned, so the dialect options
	/// take precedence over base options that share a prefix.
	/// </summary>
	protected override ISqlColumnDefinitionOption? ColumnDefinitionOption(in Fragment<Zenletia.Parsers.Coco.Token> s)
	{
		var c = default(CursorForFragment<Zenletia.Parsers.Coco.Token>);
		int start = 0;
		Fragment<Zenletia.Parsers.Coco.Token> fragment;
		if (s.MλAlloc(ref c))
		{
			start = c.c.RootIndex;
			c.c.Save();
			fragment = c.c.CreateFragment();
			HvEnableOrDisable c1 = EnableDisableOption(in fragment);
			if (ReferenceFailTest.MλIsFail<HvEnableOrDisable>(c1))
				c.c.Rollback();
			else
			{
				c.c.Sync();
				c.c.Commit();
				c.c.SyncParent();
				return c1;
			}
		}
		c.c.Reset(start);
		// Reallocates the cursor from s so the COMMENT attempt begins afresh after the failed
		// enable/disable attempt.
		if (s.MλAlloc(ref c))
		{
			start = c.c.RootIndex;
			c.c.Save();
			fragment = c.c.CreateFragment();
			SqlCommentClause t1 = Comment(ref fragment);
			if (ReferenceFailTest.MλIsFail<SqlCommentClause>(t1))
				c.c.Rollback();
			else
			{
				c.c.Sync();
				c.c.Commit();
				c.c.SyncParent();
				return t1;
			}
		}
		c.c.Reset(start);
		return base.ColumnDefinitionOption(in s);
	}
}
