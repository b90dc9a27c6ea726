/*
 * Parser rules for SQL join types and table factors, each taking a token fragment and returning an
 * AST node or default on failure. Every rule allocates a cursor over its fragment, records the
 * root index, matches keywords with MλMatch and reports each outcome through MλMatched or
 * MλFailed. Sub-rules run on a fresh fragment between Save and either Sync/Commit on success or
 * Rollback on failure. A successful rule calls SyncParent before building its node, and every
 * failure path resets to the recorded root index. Rules with alternatives reset and allocate the
 * cursor again between tries, so the first alternative that matches wins.
 */
using Zenletia.Common.Tools.Parser;
using Zenletia.Matchine.Runtime;
using Zenletia.Matchine.Runtime.Collections;
using Zenletia.Matchine.Runtime.Matcher;
using Zenletia.Parsers.Coco;
using Miberia.AnsiSql.AST;
using System.Collections.Generic;
using Tokens = Miberia.AnsiSql.Parser.Tokens;
using AnyTypeMatch = Zenletia.Matchine.Runtime.FailTest.AnyTypeButStructMatch.MatcherOps;
using NullableMatch = Zenletia.Matchine.Runtime.FailTest.Nullable.MatcherOps;
#region Type aliases
using RAny = Zenletia.Matchine.Runtime.Matcher.RObjectType;
#endregion Type aliases


namespace Miberia.AnsiSql.Parser;
public partial class SqlParser : global::Zenletia.Common.Tools.Parser.BaseParser<SqlSource>, ISqlParser {

	/// <summary>
	/// Tries INNER alone first, then LEFT, RIGHT or FULL with an optional OUTER. For example, "LEFT
	/// JOIN" gives keyword LEFT with outer null, and "FULL OUTER JOIN" gives FULL and OUTER; both
	/// leave JOIN for the caller.
	/// </summary>
	protected virtual SqlJoinType JoinType(in Fragment<Token> s)
	{
		//INNER | ((LEFT | RIGHT | FULL) [OUTER])
		var cursor = default(CursorForFragment<Token>);
		// Root index taken right after allocation; every failure path resets to it so the caller's
		// position is unchanged.
		var rootSavepoint = 0;
		Token inner = null;
		if (s.MλAlloc(ref cursor))
		{
			rootSavepoint = cursor.c.RootIndex;
			if (cursor.c.MoveNext())
			{
				// INNER
				if (cursor.c.Value == null || !cursor.c.Value.MλMatch<RAny>(Tokens._INNER, this, default))
				{
					MλFailed(cursor.c.Value);
				}
				else
				{
					MλMatched(cursor.c.Value);
					inner = cursor.c.Value;
					cursor.c.SyncParent();
					// The INNER branch returns without looking at the next token, so in "INNER
					// OUTER" the OUTER token is left unconsumed here.
					return CreateInner(inner);
				}
			}
		}
		// Rewinds so the LEFT/RIGHT/FULL alternative starts at the same token the INNER test
		// examined.
		cursor.c.Reset(rootSavepoint);

		Token keyword = null;
		Token outer = null;
		// Keeps outer's value from before the OUTER attempt so a failed match can put it back,
		// which leaves it null.
		Token outerBackup = outer;
		if (!s.MλAlloc(ref cursor))
		{
			// When the fragment cannot be allocated, no join type is present, so this fails with
			// the cursor reset.
			cursor.c.Reset(rootSavepoint);
			return default;
		}
		rootSavepoint = cursor.c.RootIndex;
		if (cursor.c.MoveNext())
		{
			// Savepoint taken before the keyword loop; the Rollback further down returns to it
			// when none of the three keywords matches.
			cursor.c.Save();
			var keywordMatched = false;
			// LEFT | RIGHT | FULL
			foreach (var keywordToken in new[] { Tokens._LEFT, Tokens._RIGHT, Tokens._FULL })
			{
				if (cursor.c.Value != null && cursor.c.Value.MλMatch<RAny>(keywordToken, this, default))
				{
					MλMatched(cursor.c.Value);
					keywordMatched = true;
					break;
				}
				MλFailed(cursor.c.Value);
			}
			if (keywordMatched)
			{
				keyword = cursor.c.Value;
				// Savepoint after the keyword, so a token that is not OUTER can be handed back by
				// Restore instead of being consumed.
				cursor.c.Save();
				if (cursor.c.MoveNext())
				{
					outerBackup = outer;
					// OUTER
					if (cursor.c.Value == null || !cursor.c.Value.MλMatch<RAny>(Tokens._OUTER, this, default))
					{
						MλFailed(cursor.c.Value);
						cursor.c.Restore();
						outer = outerBackup;
					}
					else
					{
						MλMatched(cursor.c.Value);
						outer = cursor.c.Value;
					}
				}
				// Reached whether or not OUTER matched, and also when no token follows the
				// keyword; in those cases outer stays null. The keyword token is converted through
				// ToOuterJoinTypeKeyword before the node is built.
				cursor.c.SyncParent();
				return CreateJoinTypeOuter(ToOuterJoinTypeKeyword(keyword), outer);
			}
			cursor.c.Rollback();
		}
		cursor.c.Reset(rootSavepoint);
		return default;
	}

	/// <summary>
	/// Parses an UNNEST call followed by table factor options. UnnestFunction is typed as SqlExpr,
	/// so only a result that is a SqlUnnestFunction continues; any other expression drops to the
	/// reset and default.
	/// </summary>
	protected virtual SqlCollectionDerivedTableFactor CollectionDerivedTableFactor(in Fragment<Token> s)
	{
		//UnnestFunction SeqTableFactorOption
		var cursor = default(CursorForFragment<Token>);
		var rootSavepoint = 0;
		SqlExpr function = null;
		SqlUnnestFunction unnest = null;
		IList<ISqlTableFactorOption> options = null;
		if (s.MλAlloc(ref cursor))
		{
			rootSavepoint = cursor.c.RootIndex;
			cursor.c.Save();
			var fragment = cursor.c.CreateFragment();
			function = UnnestFunction(in fragment);
			// On a failed sub-rule the Rollback returns to the savepoint before it; on success
			// Sync then Commit keep the position the sub-rule reached.
			if (AnyTypeMatch.MλIsFail(function))
			{
				cursor.c.Rollback();
			}
			else
			{
				cursor.c.Sync();
				cursor.c.Commit();
				unnest = function as SqlUnnestFunction;
				if (unnest != null)
				{
					cursor.c.Save();
					fragment = cursor.c.CreateFragment();
					// The options list arrives through the out parameter, and the factor is built
					// only when SeqTableFactorOption does not report failure.
					if (!AnyTypeMatch.MλIsFail(SeqTableFactorOption(in fragment, out options)))
					{
						cursor.c.Sync();
						cursor.c.Commit();
						cursor.c.SyncParent();
						return CreateCollectionDerivedTableFactor(unnest, options);
					}
					cursor.c.Rollback();
				}
			}
		}
		cursor.c.Reset(rootSavepoint);
		return default;
	}

	/// <summary>
	/// Parses TABLE followed by a parenthesized value expression and table factor options. Like the
	/// unnest rule, it casts the expression and continues only for a SqlParenthesizedExpr.
	/// </summary>
	protected virtual SqlTableFunctionFactor TableFunctionFactor(in Fragment<Token> s)
	{
		//TABLE ParenthesizedValueExpression SeqTableFactorOption
		var cursor = default(CursorForFragment<Token>);
		var rootSavepoint = 0;
		Token table = null;
		SqlExpr value = null;
		SqlParenthesizedExpr parenthesized = null;
		IList<ISqlTableFactorOption> options = null;
		if (s.MλAlloc(ref cursor))
		{
			rootSavepoint = cursor.c.RootIndex;
			if (cursor.c.MoveNext())
			{
				// TABLE
				if (cursor.c.Value == null || !cursor.c.Value.MλMatch<RAny>(Tokens._TABLE, this, default))
				{
					MλFailed(cursor.c.Value);
				}
				else
				{
					MλMatched(cursor.c.Value);
					table = cursor.c.Value;
					cursor.c.Save();
					var fragment = cursor.c.CreateFragment();
					value = ParenthesizedValueExpression(in fragment);
					if (AnyTypeMatch.MλIsFail(value))
					{
						cursor.c.Rollback();
					}
					else
					{
						cursor.c.Sync();
						cursor.c.Commit();
						// A value that passes the fail test but is not a SqlParenthesizedExpr
						// leaves parenthesized null and falls through to the final reset.
						parenthesized = value as SqlParenthesizedExpr;
						if (parenthesized != null)
						{
							cursor.c.Save();
							fragment = cursor.c.CreateFragment();
							if (!AnyTypeMatch.MλIsFail(SeqTableFactorOption(in fragment, out options)))
							{
								cursor.c.Sync();
								cursor.c.Commit();
								cursor.c.SyncParent();
								return CreateTableFunctionFactor(table, parenthesized, options);
							}
							cursor.c.Rollback();
						}
					}
				}
			}
		}
		cursor.c.Reset(rootSavepoint);
		return default;
	}

	/// <summary>
	/// Wraps an ONLY (name) specification with the options that follow it. Both parts must succeed,
	/// or the cursor is reset and default returned.
	/// </summary>
	protected virtual SqlOnlyOuterSpecFactor OnlyOuterSpecFactor(in Fragment<Token> s)
	{
		//OnlyOuterSpec SeqTableFactorOption
		var cursor = default(CursorForFragment<Token>);
		var rootSavepoint = 0;
		SqlOnlyOuterSpec spec = null;
		IList<ISqlTableFactorOption> options = null;
		if (s.MλAlloc(ref cursor))
		{
			rootSavepoint = cursor.c.RootIndex;
			cursor.c.Save();
			var fragment = cursor.c.CreateFragment();
			spec = OnlyOuterSpec(in fragment);
			if (AnyTypeMatch.MλIsFail(spec))
			{
				cursor.c.Rollback();
			}
			else
			{
				cursor.c.Sync();
				cursor.c.Commit();
				cursor.c.Save();
				fragment = cursor.c.CreateFragment();
				if (!AnyTypeMatch.MλIsFail(SeqTableFactorOption(in fragment, out options)))
				{
					cursor.c.Sync();
					cursor.c.Commit();
					cursor.c.SyncParent();
					return CreateOnlyOuterSpecFactor(spec, options);
				}
				cursor.c.Rollback();
			}
		}
		cursor.c.Reset(rootSavepoint);
		return default;
	}

	/// <summary>
	/// Parses PARTITION BY followed by a parenthesized column list. PARTITION and BY must be
	/// consecutive tokens; any other token after PARTITION makes the rule fail.
	/// </summary>
	protected virtual SqlPartitionedJoinTable PartitionedJoinTable(in Fragment<Token> s)
	{
		//PARTITION BY JoinColumnReferenceList
		var cursor = default(CursorForFragment<Token>);
		var rootSavepoint = 0;
		Token partition = null;
		Token by = null;
		SqlJoinColumnReferenceList columns = null;
		if (s.MλAlloc(ref cursor))
		{
			rootSavepoint = cursor.c.RootIndex;
			if (cursor.c.MoveNext())
			{
				// PARTITION
				if (cursor.c.Value == null || !cursor.c.Value.MλMatch<RAny>(Tokens._PARTITION, this, default))
				{
					MλFailed(cursor.c.Value);
				}
				else
				{
					MλMatched(cursor.c.Value);
					partition = cursor.c.Value;
					if (cursor.c.MoveNext())
					{
						// BY
						if (cursor.c.Value == null || !cursor.c.Value.MλMatch<RAny>(Tokens._BY, this, default))
						{
							MλFailed(cursor.c.Value);
						}
						else
						{
							MλMatched(cursor.c.Value);
							by = cursor.c.Value;
							cursor.c.Save();
							var fragment = cursor.c.CreateFragment();
							columns = JoinColumnReferenceList(in fragment);
							if (AnyTypeMatch.MλIsFail(columns))
							{
								cursor.c.Rollback();
							}
							else
							{
								cursor.c.Sync();
								cursor.c.Commit();
								cursor.c.SyncParent();
								return CreatePartitionedJoinTable(partition, by, columns);
							}
						}
					}
				}
			}
		}
		cursor.c.Reset(rootSavepoint);
		return default;
	}

	/// <summary>
	/// Parses a parenthesized, comma-separated list of names. For example, "(a, b)" yields names
	/// [a, b], commas [","] and the two parenthesis tokens.
	/// </summary>
	protected virtual SqlJoinColumnReferenceList JoinColumnReferenceList(in Fragment<Token> s)
	{
		//LPAR Name {"," Name}* RPAR
		var cursor = default(CursorForFragment<Token>);
		var rootSavepoint = 0;
		Token open = null;
		IList<SqlName> names = null;
		IList<Token> commas = null;
		Token close = null;
		if (s.MλAlloc(ref cursor))
		{
			rootSavepoint = cursor.c.RootIndex;
			if (cursor.c.MoveNext())
			{
				// LPAR
				if (cursor.c.Value == null || !cursor.c.Value.MλMatch<RAny>(Tokens._LPAR, this, default))
				{
					MλFailed(cursor.c.Value);
				}
				else
				{
					MλMatched(cursor.c.Value);
					open = cursor.c.Value;
					cursor.c.Save();
					var fragment = cursor.c.CreateFragment();
					// Seq fills names and commas by reference, using COMMA as the separator; the
					// bounds passed are 1 and int.MaxValue. Its result is checked with the
					// Nullable fail test rather than the AnyTypeButStruct one.
					if (NullableMatch.MλIsFail(Seq<SqlName, SqlParser>(this, ref fragment,
						new BaseParser.SequenceElementParser<SqlName, SqlParser>((parser, element) => parser.Name(in element)),
						Tokens._COMMA, ref names, ref commas, false, 1, int.MaxValue)))
					{
						cursor.c.Rollback();
					}
					else
					{
						cursor.c.Sync();
						cursor.c.Commit();
						// After the list, the next token must be RPAR, or the rule fails and
						// resets.
						if (cursor.c.MoveNext())
						{
							// RPAR
							if (cursor.c.Value == null || !cursor.c.Value.MλMatch<RAny>(Tokens._RPAR, this, default))
							{
								MλFailed(cursor.c.Value);
							}
							else
							{
								MλMatched(cursor.c.Value);
								close = cursor.c.Value;
								cursor.c.SyncParent();
								return CreateJoinColumnReferenceList(open, names, commas, close);
							}
						}
					}
				}
			}
		}
		cursor.c.Reset(rootSavepoint);
		return default;
	}

	/// <summary>
	/// Parses ONLY ( Name ), for example "ONLY (t)", keeping all four parts for the node.
	/// </summary>
	protected virtual SqlOnlyOuterSpec OnlyOuterSpec(in Fragment<Token> s)
	{
		//ONLY LPAR Name RPAR
		var cursor = default(CursorForFragment<Token>);
		var rootSavepoint = 0;
		Token only = null;
		Token open = null;
		SqlName name = null;
		Token close = null;
		if (s.MλAlloc(ref cursor))
		{
			rootSavepoint = cursor.c.RootIndex;
			if (cursor.c.MoveNext())
			{
				// ONLY
				if (cursor.c.Value == null || !cursor.c.Value.MλMatch<RAny>(Tokens._ONLY, this, default))
				{
					MλFailed(cursor.c.Value);
				}
				else
				{
					MλMatched(cursor.c.Value);
					only = cursor.c.Value;
					if (cursor.c.MoveNext())
					{
						// LPAR
						if (cursor.c.Value == null || !cursor.c.Value.MλMatch<RAny>(Tokens._LPAR, this, default))
						{
							MλFailed(cursor.c.Value);
						}
						else
						{
							MλMatched(cursor.c.Value);
							open = cursor.c.Value;
							cursor.c.Save();
							var fragment = cursor.c.CreateFragment();
							name = Name(in fragment);
							if (AnyTypeMatch.MλIsFail(name))
							{
								cursor.c.Rollback();
							}
							else
							{
								cursor.c.Sync();
								cursor.c.Commit();
								if (cursor.c.MoveNext())
								{
									// RPAR
									if (cursor.c.Value == null || !cursor.c.Value.MλMatch<RAny>(Tokens._RPAR, this, default))
									{
										MλFailed(cursor.c.Value);
									}
									else
									{
										MλMatched(cursor.c.Value);
										close = cursor.c.Value;
										cursor.c.SyncParent();
										return CreateOnlyOuterSpec(only, open, name, close);
									}
								}
							}
						}
					}
				}
			}
		}
		cursor.c.Reset(rootSavepoint);
		return default;
	}

	/// <summary>
	/// Tries a plain Name with options first, then TableOrQueryFactorExpression. If the name
	/// matches but the options fail, everything is rolled back and the second alternative restarts
	/// from the same token.
	/// </summary>
	protected virtual SqlTableOrQueryFactorBase TableOrQueryFactor(in Fragment<Token> s)
	{
		//Name SeqTableFactorOption | TableOrQueryFactorExpression
		var cursor = default(CursorForFragment<Token>);
		var rootSavepoint = 0;
		SqlName name = null;
		IList<ISqlTableFactorOption> options = null;
		Fragment<Token> fragment;
		if (s.MλAlloc(ref cursor))
		{
			rootSavepoint = cursor.c.RootIndex;
			cursor.c.Save();
			fragment = cursor.c.CreateFragment();
			name = Name(in fragment);
			if (AnyTypeMatch.MλIsFail(name))
			{
				cursor.c.Rollback();
			}
			else
			{
				cursor.c.Sync();
				cursor.c.Commit();
				cursor.c.Save();
				fragment = cursor.c.CreateFragment();
				if (!AnyTypeMatch.MλIsFail(SeqTableFactorOption(in fragment, out options)))
				{
					cursor.c.Sync();
					cursor.c.Commit();
					cursor.c.SyncParent();
					return CreateTableOrQueryFactor(name, options);
				}
				cursor.c.Rollback();
			}
		}
		// Rewinds to the root index before the expression alternative so it sees the fragment from
		// its start.
		cursor.c.Reset(rootSavepoint);

		SqlTableOrQueryFactorBase expression = null;
		if (s.MλAlloc(ref cursor))
		{
			rootSavepoint = cursor.c.RootIndex;
			cursor.c.Save();
			fragment = cursor.c.CreateFragment();
			expression = TableOrQueryFactorExpression(in fragment);
			if (AnyTypeMatch.MλIsFail(expression))
			{
				cursor.c.Rollback();
			}
			else
			{
				cursor.c.Sync();
				cursor.c.Commit();
				cursor.c.SyncParent();
				// The expression alternative returns the sub-rule's node as is, without building a
				// new one here.
				return expression;
			}
		}
		cursor.c.Reset(rootSavepoint);
		return default;
	}

	/// <summary>
	/// Tries a host parameter name with options first, then a qualified name with options. Both
	/// branches build their node through the same CreateTableOrQueryFactor call with a SqlExpr
	/// argument.
	/// </summary>
	protected virtual SqlTableOrQueryFactorBase TableOrQueryFactorExpression(in Fragment<Token> s)
	{
		//HostParameterName SeqTableFactorOption | QualifiedNameExpr SeqTableFactorOption
		var cursor = default(CursorForFragment<Token>);
		var rootSavepoint = 0;
		SqlHostParameterName parameterName = null;
		SqlExpr hostParameter = null;
		IList<ISqlTableFactorOption> options = null;
		Fragment<Token> fragment;
		if (s.MλAlloc(ref cursor))
		{
			rootSavepoint = cursor.c.RootIndex;
			cursor.c.Save();
			fragment = cursor.c.CreateFragment();
			parameterName = HostParameterName(in fragment);
			if (AnyTypeMatch.MλIsFail(parameterName))
			{
				cursor.c.Rollback();
			}
			else
			{
				cursor.c.Sync();
				cursor.c.Commit();
				// Storing the parameter as SqlExpr makes the call below bind to the same
				// CreateTableOrQueryFactor overload the qualified-name branch uses.
				hostParameter = parameterName;
				cursor.c.Save();
				fragment = cursor.c.CreateFragment();
				if (!AnyTypeMatch.MλIsFail(SeqTableFactorOption(in fragment, out options)))
				{
					cursor.c.Sync();
					cursor.c.Commit();
					cursor.c.SyncParent();
					return CreateTableOrQueryFactor(hostParameter, options);
				}
				cursor.c.Rollback();
			}
		}
		// Rewinds before the qualified-name alternative so a partial host-parameter match leaves
		// no consumed tokens behind.
		cursor.c.Reset(rootSavepoint);

		SqlExpr qualifiedName = null;
		// The second alternative fills its own options variable, separate from the one the
		// host-parameter branch may have filled.
		IList<ISqlTableFactorOption> qualifiedOptions = null;
		if (s.MλAlloc(ref cursor))
		{
			rootSavepoint = cursor.c.RootIndex;
			cursor.c.Save();
			fragment = cursor.c.CreateFragment();
			qualifiedName = QualifiedNameExpr(in fragment);
			if (AnyTypeMatch.MλIsFail(qualifiedName))
			{
				cursor.c.Rollback();
			}
			else
			{
				cursor.c.Sync();
				cursor.c.Commit();
				cursor.c.Save();
				fragment = cursor.c.CreateFragment();
				if (!AnyTypeMatch.MλIsFail(SeqTableFactorOption(in fragment, out qualifiedOptions)))
				{
					cursor.c.Sync();
					cursor.c.Commit();
					cursor.c.SyncParent();
					return CreateTableOrQueryFactor(qualifiedName, qualifiedOptions);
				}
				cursor.c.Rollback();
			}
		}
		cursor.c.Reset(rootSavepoint);
		return default;
	}

	/// <summary>
	/// Parses FOR SYSTEM_TIME and hands the rest to ForKeywordTimePeriodAfter. The two matched
	/// tokens are passed in so that rule builds the whole node, and its result is returned
	/// unchanged.
	/// </summary>
	protected virtual SqlForKeywordTime ForKeywordTimePeriod(in Fragment<Token> s)
	{
		//FOR SYSTEM_TIME ForKeywordTimePeriodAfter
		var cursor = default(CursorForFragment<Token>);
		var rootSavepoint = 0;
		Token forToken = null;
		Token systemTime = null;
		SqlForKeywordTime period = null;
		if (s.MλAlloc(ref cursor))
		{
			rootSavepoint = cursor.c.RootIndex;
			if (cursor.c.MoveNext())
			{
				// FOR
				if (cursor.c.Value == null || !cursor.c.Value.MλMatch<RAny>(Tokens._FOR, this, default))
				{
					MλFailed(cursor.c.Value);
				}
				else
				{
					MλMatched(cursor.c.Value);
					forToken = cursor.c.Value;
					if (cursor.c.MoveNext())
					{
						// SYSTEM_TIME
						if (cursor.c.Value == null || !cursor.c.Value.MλMatch<RAny>(Tokens._SYSTEM_TIME, this, default))
						{
							MλFailed(cursor.c.Value);
						}
						else
						{
							MλMatched(cursor.c.Value);
							systemTime = cursor.c.Value;
							cursor.c.Save();
							var fragment = cursor.c.CreateFragment();
							// The period rule receives a fragment starting after SYSTEM_TIME. When
							// it fails, the Rollback and final reset leave FOR and SYSTEM_TIME
							// unconsumed.
							period = ForKeywordTimePeriodAfter(forToken, systemTime, in fragment);
							if (AnyTypeMatch.MλIsFail(period))
							{
								cursor.c.Rollback();
							}
							else
							{
								cursor.c.Sync();
								cursor.c.Commit();
								cursor.c.SyncParent();
								return period;
							}
						}
					}
				}
			}
		}
		cursor.c.Reset(rootSavepoint);
		return default;
	}

}
