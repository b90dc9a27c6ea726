/*
 * Extends the ANSI SQL recursive-descent parser with Oracle rules: ENABLE/DISABLE ON QUERY
 * COMPUTATION and QUERY REWRITE clauses, labelled statements, insert column lists that accept WHEN
 * as a column name, and USABLE/UNUSABLE and invalidation options for creating and altering
 * indexes. The rules share one cursor protocol. Each allocates a cursor over its fragment and
 * records its root index as start. It calls Save before a tentative match, then Commit and Sync
 * after a nested rule succeeds or Rollback after it fails, and calls SyncParent before building a
 * node through a Create factory. A failing rule resets the cursor to start and returns null, which
 * callers test with MλIsFail, while the overrides try the Oracle alternatives first and then hand
 * the input to the base rule.
 */
using System.Collections.Generic;
using Zenletia.Common.AST;
using Zenletia.Common.Tools.Parser;
using Zenletia.Matchine.Runtime;
using Zenletia.Matchine.Runtime.Collections;
using Zenletia.Matchine.Runtime.Matcher;
using Zenletia.Parsers.Coco;
using Miberia.AnsiSql.AST;
using Miberia.AnsiSql.Parser;
using Miberia.Ora.Sql.Ast;
using AnsiTokens = Miberia.AnsiSql.Parser.Tokens;
using FailOps = Zenletia.Matchine.Runtime.FailTest.AnyTypeButStructMatch.MatcherOps;
using NullableFailOps = Zenletia.Matchine.Runtime.FailTest.Nullable.MatcherOps;
using RuntimeOps = Zenletia.Matchine.Runtime.MatcherOps;

namespace Miberia.Ora.Parser;

public partial class OraParser : Miberia.AnsiSql.Parser.SqlParser
{
	/// <summary>
	/// <c>OnQueryComputationClause ::= (ENABLE | DISABLE) ON QUERY COMPUTATION</c>
	/// </summary>
	protected virtual OraOnQueryComputationClause OnQueryComputationClause(in Fragment<Token> s)
	{
		// ENABLE and DISABLE share one loop. The first pass follows ENABLE; after a failed tail
		// the cursor is restored and DISABLE is tried once against the same first token, guarded
		// by disableTried. For "DISABLE ON QUERY COMPUTATION", ENABLE fails, the first pass skips
		// the tail, DISABLE matches, and the second pass consumes ON, QUERY and COMPUTATION and
		// returns the node.
		CursorForFragment<Token> cursor = default;
		int start = 0;
		Token option = null;
		Token on = null;
		Token query = null;
		Token computation = null;
		bool optionMatched = false;
		bool disableTried = false;
		if (s.MλAlloc(ref cursor))
		{
			start = cursor.c.RootIndex;
			if (!cursor.c.MoveNext())
			{
				cursor.c.Reset(start);
				return null;
			}
			// Marks the first token's position, which the later Restore goes back to before
			// DISABLE is tested.
			cursor.c.Save();
			if (cursor.c.Value != null && cursor.c.Value.MλMatch<RObjectType>(AnsiTokens._ENABLE, this, default(RObjectType)))
			{
				MλMatched(cursor.c.Value);
				optionMatched = true;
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
		while (true)
		{
			if (optionMatched)
			{
				// The token that matched ENABLE or DISABLE is kept for the node. The next three
				// keywords must follow in exact order, and any mismatch or end of input falls
				// through to the Restore below.
				option = cursor.c.Value;
				if (cursor.c.MoveNext())
				{
					if (cursor.c.Value != null && cursor.c.Value.MλMatch<RObjectType>(AnsiTokens._ON, this, default(RObjectType)))
					{
						MλMatched(cursor.c.Value);
						on = cursor.c.Value;
						if (cursor.c.MoveNext())
						{
							if (cursor.c.Value != null && cursor.c.Value.MλMatch<RObjectType>(AnsiTokens._QUERY, this, default(RObjectType)))
							{
								MλMatched(cursor.c.Value);
								query = cursor.c.Value;
								if (cursor.c.MoveNext())
								{
									if (cursor.c.Value != null && cursor.c.Value.MλMatch<RObjectType>(Tokens._COMPUTATION, this, default(RObjectType)))
									{
										MλMatched(cursor.c.Value);
										computation = cursor.c.Value;
										cursor.c.SyncParent();
										return CreateOnQueryComputationClause(option, on, query, computation);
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
					else
					{
						MλFailed(cursor.c.Value);
					}
				}
				cursor.c.Restore();
			}
			// A failure after the DISABLE pass ends the rule, so the loop runs at most two passes.
			if (disableTried)
			{
				break;
			}
			disableTried = true;
			// The cursor sits on the first token here, either because ENABLE never matched or
			// because Restore moved back. A DISABLE mismatch ends the rule at once.
			if (cursor.c.Value != null && cursor.c.Value.MλMatch<RObjectType>(AnsiTokens._DISABLE, this, default(RObjectType)))
			{
				MλMatched(cursor.c.Value);
				optionMatched = true;
			}
			else
			{
				MλFailed(cursor.c.Value);
				break;
			}
		}
		// Both alternatives failed, so the saved state is dropped and the cursor returns to start.
		cursor.c.Rollback();
		cursor.c.Reset(start);
		return null;
	}

	/// <summary>
	/// <c>QueryRewriteClause ::= (ENABLE | DISABLE) QUERY REWRITE</c>
	/// </summary>
	protected virtual OraQueryRewriteClause QueryRewriteClause(in Fragment<Token> s)
	{
		// Uses the same two-pass ENABLE/DISABLE scheme as OnQueryComputationClause, with the
		// two-keyword tail QUERY REWRITE. For example, "ENABLE QUERY FOO" fails at REWRITE and
		// restores; DISABLE is then tested against ENABLE, fails, and the rule returns null.
		CursorForFragment<Token> cursor = default;
		int start = 0;
		Token option = null;
		Token query = null;
		Token rewrite = null;
		bool optionMatched = false;
		bool disableTried = false;
		if (s.MλAlloc(ref cursor))
		{
			start = cursor.c.RootIndex;
			if (!cursor.c.MoveNext())
			{
				cursor.c.Reset(start);
				return null;
			}
			cursor.c.Save();
			if (cursor.c.Value != null && cursor.c.Value.MλMatch<RObjectType>(AnsiTokens._ENABLE, this, default(RObjectType)))
			{
				MλMatched(cursor.c.Value);
				optionMatched = true;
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
		while (true)
		{
			if (optionMatched)
			{
				option = cursor.c.Value;
				if (cursor.c.MoveNext())
				{
					if (cursor.c.Value != null && cursor.c.Value.MλMatch<RObjectType>(AnsiTokens._QUERY, this, default(RObjectType)))
					{
						MλMatched(cursor.c.Value);
						query = cursor.c.Value;
						if (cursor.c.MoveNext())
						{
							if (cursor.c.Value != null && cursor.c.Value.MλMatch<RObjectType>(Tokens._REWRITE, this, default(RObjectType)))
							{
								MλMatched(cursor.c.Value);
								rewrite = cursor.c.Value;
								cursor.c.SyncParent();
								return CreateOraQueryRewriteClause(option, query, rewrite);
							}
							MλFailed(cursor.c.Value);
						}
					}
					else
					{
						MλFailed(cursor.c.Value);
					}
				}
				cursor.c.Restore();
			}
			if (disableTried)
			{
				break;
			}
			disableTried = true;
			if (cursor.c.Value != null && cursor.c.Value.MλMatch<RObjectType>(AnsiTokens._DISABLE, this, default(RObjectType)))
			{
				MλMatched(cursor.c.Value);
				optionMatched = true;
			}
			else
			{
				MλFailed(cursor.c.Value);
				break;
			}
		}
		cursor.c.Rollback();
		cursor.c.Reset(start);
		return null;
	}

	/// <summary>
	/// Parses one or more labels followed by exactly one statement. Input with no leading label
	/// fails even if a statement follows.
	/// </summary>
	protected override SqlBaseLabeledStat LabeledStat(in Fragment<Token> s)
	{
		CursorForFragment<Token> cursor = default;
		bool anyLabel = false;
		int start = 0;
		IList<SqlLabelTagged> labels = null;
		IList<ISqlStatement> statements = null;
		if (s.MλAlloc(ref cursor))
		{
			start = cursor.c.RootIndex;
			int labelCount = labels == null ? 0 : labels.Count;
			// The label loop is greedy. Each LabelTagged attempt gets its own fragment and is
			// committed on success; the first failure is rolled back and ends the loop without
			// failing the rule.
			while (true)
			{
				cursor.c.Save();
				Fragment<Token> labelFragment = cursor.c.CreateFragment();
				SqlLabelTagged label = LabelTagged(in labelFragment);
				if (FailOps.MλIsFail<SqlLabelTagged>(label))
				{
					cursor.c.Rollback();
					break;
				}
				cursor.c.Sync();
				cursor.c.Commit();
				RuntimeOps.AddBinding<SqlLabelTagged, SqlLabelTagged>(ref labels, label);
				anyLabel = true;
				labelCount = labels == null ? 0 : labels.Count;
			}
			if (anyLabel)
			{
				// labelCount is refreshed after every added label, so here it equals the number of
				// labels bound.
				RuntimeOps.SetLength<SqlLabelTagged>(labels, labelCount);
				int statementCount = 0;
				// The loop condition caps the statements at one. LanguageStatement receives
				// SemicolonFollow, and a failed attempt is rolled back, leaving statementCount at
				// 0 so the rule fails.
				while (statementCount != 1)
				{
					cursor.c.Save();
					Fragment<Token> statementFragment = cursor.c.CreateFragment();
					ISqlStatement statement = LanguageStatement(in statementFragment, SemicolonFollow);
					if (FailOps.MλIsFail<ISqlStatement>(statement))
					{
						cursor.c.Rollback();
						break;
					}
					cursor.c.Sync();
					cursor.c.Commit();
					RuntimeOps.AddBinding<ISqlStatement, ISqlStatement>(ref statements, statement);
					statementCount++;
				}
				if (statementCount >= 1)
				{
					cursor.c.SyncParent();
					return CreateLabeledStat(labels, statements);
				}
			}
		}
		// Reached when no label matched or no statement followed the labels. Resetting to start
		// gives up the tokens those labels consumed.
		cursor.c.Reset(start);
		return null;
	}
	
	/// <summary>
	/// <list type="bullet">
	/// <item><description>
	/// <para>
	/// <c>&lt;InsertColumnList&gt; ::= PAR_L InsertColumnName (COMMA InsertColumnName)* PAR_R;</c>
	/// </para>
	/// </description></item>
	/// </list>
	/// </summary>
	protected override SqlInsertColumnList InsertColumnList(in Fragment<Token> s)
	{
		// Matches PAR_L, a comma-separated sequence of InsertColumnName, then PAR_R. The columns
		// and commas lists collect the items and separators that go into the node.
		CursorForFragment<Token> cursor = default;
		int start = 0;
		Token leftPar = null;
		IList<SqlExpr> columns = null;
		IList<Token> commas = null;
		Token rightPar = null;
		if (s.MλAlloc(ref cursor))
		{
			start = cursor.c.RootIndex;
			if (cursor.c.MoveNext())
			{
				if (!(cursor.c.Value != null && cursor.c.Value.MλMatch<RObjectType>(AnsiTokens._LPAR, this, default(RObjectType))))
				{
					MλFailed(cursor.c.Value);
				}
				else
				{
					MλMatched(cursor.c.Value);
					leftPar = cursor.c.Value;
					cursor.c.Save();
					Fragment<Token> columnsFragment = cursor.c.CreateFragment();
					// Seq parses InsertColumnName items separated by COMMA and needs at least 1
					// item, with up to int.MaxValue allowed. An empty "()" fails here and the rule
					// returns null.
					if (NullableFailOps.MλIsFail<bool>(base.Seq<SqlExpr, OraParser>(this, ref columnsFragment, new BaseParser.SequenceElementParser<SqlExpr, OraParser>((OraParser parser, Fragment<Token> fragment) => parser.InsertColumnName(in fragment)), AnsiTokens._COMMA, ref columns, ref commas, false, 1, int.MaxValue)))
					{
						cursor.c.Rollback();
					}
					else
					{
						cursor.c.Sync();
						cursor.c.Commit();
						// A missing or different token after the list fails the whole rule, as in
						// "(a, b" with no PAR_R.
						if (cursor.c.MoveNext())
						{
							if (!(cursor.c.Value != null && cursor.c.Value.MλMatch<RObjectType>(AnsiTokens._RPAR, this, default(RObjectType))))
							{
								MλFailed(cursor.c.Value);
							}
							else
							{
								MλMatched(cursor.c.Value);
								rightPar = cursor.c.Value;
								cursor.c.SyncParent();
								return CreateInsertColumnList(leftPar, columns, commas, rightPar);
							}
						}
					}
				}
			}
		}
		cursor.c.Reset(start);
		return null;
	}
	
	/// <summary>
	/// `InsertColumnName ::= WHEN (COMMA | PAR_R)$0 | QualifiedNameExpr`
	/// </summary>
	protected virtual SqlExpr InsertColumnName(in Fragment<Token> s)
	{
		// WHEN is a keyword, so the first alternative accepts it as a column name only when the
		// next token is COMMA or PAR_R, as in "(id, when)". Otherwise QualifiedNameExpr is tried
		// from the start of the fragment.
		CursorForFragment<Token> cursor = default;
		int start = 0;
		Token keyword = null;
		Token next = null;
		bool allocated = s.MλAlloc(ref cursor);
		bool tryClosingPar = !allocated;
		if (allocated)
		{
			start = cursor.c.RootIndex;
			if (cursor.c.MoveNext())
			{
				if (!(cursor.c.Value != null && cursor.c.Value.MλMatch<RObjectType>(AnsiTokens._WHEN, this, default(RObjectType))))
				{
					MλFailed(cursor.c.Value);
				}
				else
				{
					MλMatched(cursor.c.Value);
					keyword = cursor.c.Value;
					// Peeks at the token after WHEN without moving the cursor onto it. The COMMA
					// or PAR_R is then left for the enclosing Seq or InsertColumnList to match.
					if (RuntimeOps.GetRelativeItem<Token>(ref cursor.c, 1, ref next))
					{
						if (next != null && next.MλMatch<RObjectType>(AnsiTokens._COMMA, this, default(RObjectType)))
						{
							MλMatched(next);
							cursor.c.SyncParent();
							// The name node is built from the WHEN token alone, and the peeked
							// token is not part of it.
							return CreateAstNameExpr(keyword);
						}
						MλFailed(next);
						tryClosingPar = true;
					}
				}
			}
		}
		// After a follower that is not COMMA, the same peeked token is tested against PAR_R, which
		// covers WHEN as the last column in "(a, when)".
		if (tryClosingPar)
		{
			if (next != null && next.MλMatch<RObjectType>(AnsiTokens._RPAR, this, default(RObjectType)))
			{
				MλMatched(next);
				cursor.c.SyncParent();
				return CreateAstNameExpr(keyword);
			}
			MλFailed(next);
		}
		// The second alternative restarts from start, so tokens read by the WHEN attempt do not
		// affect it.
		cursor.c.Reset(start);

		if (s.MλAlloc(ref cursor))
		{
			start = cursor.c.RootIndex;
			cursor.c.Save();
			Fragment<Token> nameFragment = cursor.c.CreateFragment();
			SqlExpr name = QualifiedNameExpr(in nameFragment);
			if (FailOps.MλIsFail<SqlExpr>(name))
			{
				cursor.c.Rollback();
			}
			else
			{
				cursor.c.Sync();
				cursor.c.Commit();
				cursor.c.SyncParent();
				return name;
			}
		}
		cursor.c.Reset(start);
		return null;
	}
	
	/// <summary>
	/// Wraps a parsed InsertColumnList in the Oracle node. It fails exactly when InsertColumnList
	/// fails.
	/// </summary>
	protected virtual OraInsertColumnList InsertColumnsList(in Fragment<Token> s)
	{
		CursorForFragment<Token> cursor = default;
		int start = 0;
		if (s.MλAlloc(ref cursor))
		{
			start = cursor.c.RootIndex;
			cursor.c.Save();
			Fragment<Token> listFragment = cursor.c.CreateFragment();
			SqlInsertColumnList columnList = InsertColumnList(in listFragment);
			if (FailOps.MλIsFail<SqlInsertColumnList>(columnList))
			{
				cursor.c.Rollback();
			}
			else
			{
				cursor.c.Sync();
				cursor.c.Commit();
				cursor.c.SyncParent();
				return CreateOraInsertColumnList(columnList);
			}
		}
		cursor.c.Reset(start);
		return null;
	}
	
	/// <summary>
	/// Tries the Oracle column-list form on the same fragment first. If that fails, it resets and
	/// delegates to the base rule with cl and oc. The Oracle path does not read cl or oc, and it
	/// returns columnsList directly as the SqlInsertIntoValues result.
	/// </summary>
	protected override SqlInsertIntoValues InsertValuesConstructorOrSubQuery(SqlInsertColumnList cl, SqlOverrideClause oc, in Fragment<Token> s)
	{
		CursorForFragment<Token> cursor = default;
		int start = 0;
		if (s.MλAlloc(ref cursor))
		{
			start = cursor.c.RootIndex;
			OraInsertColumnList columnsList = InsertColumnsList(in s);
			if (!FailOps.MλIsFail<OraInsertColumnList>(columnsList))
			{
				cursor.c.SyncParent();
				return columnsList;
			}
		}
		cursor.c.Reset(start);
		return base.InsertValuesConstructorOrSubQuery(cl, oc, in s);
	}
	
	/// <summary>
	/// Matches a single USABLE or UNUSABLE token. When USABLE fails, the same token, not the next
	/// one, is tested against UNUSABLE.
	/// </summary>
	protected virtual OraUsableUnusableOption UsableUnusableOption(in Fragment<Token> s)
	{
		CursorForFragment<Token> cursor = default;
		int start = 0;
		Token option = null;
		bool matched = false;
		if (s.MλAlloc(ref cursor))
		{
			start = cursor.c.RootIndex;
			if (!cursor.c.MoveNext())
			{
				cursor.c.Reset(start);
				return null;
			}
			cursor.c.Save();
			if (cursor.c.Value != null && cursor.c.Value.MλMatch<RObjectType>(Tokens._USABLE, this, default(RObjectType)))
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
		if (!matched)
		{
			if (cursor.c.Value != null && cursor.c.Value.MλMatch<RObjectType>(Tokens._UNUSABLE, this, default(RObjectType)))
			{
				MλMatched(cursor.c.Value);
				matched = true;
			}
			else
			{
				MλFailed(cursor.c.Value);
			}
		}
		// The node holds whichever of the two keywords matched, read from the current cursor
		// value.
		if (matched)
		{
			option = cursor.c.Value;
			cursor.c.SyncParent();
			return CreateUsableUnusableOption(option);
		}
		cursor.c.Rollback();
		cursor.c.Reset(start);
		return null;
	}

	/// <summary>
	/// Requires USABLE or UNUSABLE, then accepts an optional ONLINE and an optional
	/// deferred/immediate invalidation. Once the first keyword matches, the rule always returns a
	/// node; for example, "UNUSABLE ONLINE" yields a node whose invalidation is null.
	/// </summary>
	protected virtual OraAlterUsableUnusableOption AlterUsableUnusableOption(in Fragment<Token> s)
	{
		CursorForFragment<Token> cursor = default;
		int start = 0;
		Token option = null;
		Token online = null;
		OraDeferredImmediateInvalidation invalidation = null;
		// When the fragment cannot be allocated the rule fails and no node is built.
		if (!s.MλAlloc(ref cursor))
		{
			cursor.c.Reset(start);
			return null;
		}
		start = cursor.c.RootIndex;
		if (!cursor.c.MoveNext())
		{
			cursor.c.Reset(start);
			return null;
		}
		cursor.c.Save();
		if (cursor.c.Value != null && cursor.c.Value.MλMatch<RObjectType>(Tokens._USABLE, this, default(RObjectType)))
		{
			MλMatched(cursor.c.Value);
		}
		else
		{
			MλFailed(cursor.c.Value);
			if (cursor.c.Value != null && cursor.c.Value.MλMatch<RObjectType>(Tokens._UNUSABLE, this, default(RObjectType)))
			{
				MλMatched(cursor.c.Value);
			}
			else
			{
				MλFailed(cursor.c.Value);
				cursor.c.Rollback();
				cursor.c.Reset(start);
				return null;
			}
		}
		option = cursor.c.Value;
		// ONLINE is optional. On a mismatch, Restore returns to the saved position so that token
		// stays for the invalidation attempt, and end of input after the keyword simply leaves
		// online null.
		cursor.c.Save();
		if (cursor.c.MoveNext())
		{
			if (cursor.c.Value != null && cursor.c.Value.MλMatch<RObjectType>(Tokens._ONLINE, this, default(RObjectType)))
			{
				MλMatched(cursor.c.Value);
				online = cursor.c.Value;
			}
			else
			{
				MλFailed(cursor.c.Value);
				cursor.c.Restore();
			}
		}
		cursor.c.Save();
		cursor.c.Save();
		Fragment<Token> invalidationFragment = cursor.c.CreateFragment();
		OraDeferredImmediateInvalidation parsedInvalidation = DeferredInmediateInvalidation(in invalidationFragment);
		// A failed invalidation is undone with Rollback and Restore, so invalidation stays null
		// and the node is still built from option and online.
		if (FailOps.MλIsFail<OraDeferredImmediateInvalidation>(parsedInvalidation))
		{
			cursor.c.Rollback();
			cursor.c.Restore();
		}
		else
		{
			cursor.c.Sync();
			cursor.c.Commit();
			invalidation = parsedInvalidation;
		}
		cursor.c.SyncParent();
		return CreateAlterUsableUnusableOption(option, online, invalidation);
	}

	/// <summary>
	/// Tries the alternatives in a fixed order: the invalidation option first, then
	/// USABLE/UNUSABLE, then the base parser's index options. Each attempt after a failure restarts
	/// from start.
	/// </summary>
	protected override ISqlCreateIndexOption CreateIndexOption(in Fragment<Token> s)
	{
		CursorForFragment<Token> cursor = default;
		int start = 0;
		Fragment<Token> optionFragment;
		if (s.MλAlloc(ref cursor))
		{
			start = cursor.c.RootIndex;
			cursor.c.Save();
			optionFragment = cursor.c.CreateFragment();
			OraDeferredImmediateInvalidation invalidation = DeferredInmediateInvalidation(in optionFragment);
			if (FailOps.MλIsFail<OraDeferredImmediateInvalidation>(invalidation))
			{
				cursor.c.Rollback();
			}
			else
			{
				cursor.c.Sync();
				cursor.c.Commit();
				cursor.c.SyncParent();
				return invalidation;
			}
		}
		cursor.c.Reset(start);

		if (s.MλAlloc(ref cursor))
		{
			start = cursor.c.RootIndex;
			cursor.c.Save();
			optionFragment = cursor.c.CreateFragment();
			OraUsableUnusableOption usableOption = UsableUnusableOption(in optionFragment);
			if (FailOps.MλIsFail<OraUsableUnusableOption>(usableOption))
			{
				cursor.c.Rollback();
			}
			else
			{
				cursor.c.Sync();
				cursor.c.Commit();
				cursor.c.SyncParent();
				return usableOption;
			}
		}
		cursor.c.Reset(start);
		return base.CreateIndexOption(in s);
	}
}
