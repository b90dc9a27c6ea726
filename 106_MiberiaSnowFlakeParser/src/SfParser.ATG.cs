/*
 * Extends the base SQL parser with grammar rules for one dialect. The new rules are a secondary
 * index clause with an optional INCLUDE column list, plus overrides that try dialect-specific
 * table-contents sources and CREATE TABLE options before falling back to the base rules. Each rule
 * allocates a cursor over the token fragment it receives and matches tokens one by one with
 * MλMatch. It calls sub-rules on child fragments made from the cursor, bracketing each attempt
 * with Save, then Sync and Commit on success, or Rollback on failure. A rule signals no match by
 * returning null, which callers test with MλIsFail, and rewinds its cursor with Reset(rootIndex)
 * first.
 */
using System.Collections.Generic;
using Zenletia.Matchine.Runtime;
using Zenletia.Matchine.Runtime.Collections;
using Zenletia.Matchine.Runtime.Matcher;
using Zenletia.Parsers.Coco;
using Miberia.AnsiSql.AST;
using Miberia.AnsiSql.Parser;
using Miberia.SnowFlake.Sql.Ast;
using FailOps = Zenletia.Matchine.Runtime.FailTest.AnyTypeButStructMatch.MatcherOps;
using SqlTokens = Miberia.AnsiSql.Parser.Tokens;

namespace Miberia.SnowFlake.Parser
{

public partial class SfParser : SqlParser // class derived from SqlParser
{
	/// <summary>
	/// Matches INDEX, a Name, "(", one or more comma-separated column names, ")" and an optional
	/// INCLUDE clause. It returns null as soon as any required part is missing, after rewinding to
	/// rootIndex.
	/// </summary>
	private SqlSecondaryIndex SecondaryIndex(in Fragment<Token> s)
	{
		CursorForFragment<Token> cursor = default(CursorForFragment<Token>);
		int rootIndex = 0;
		Token indexKeyword = null;
		SqlName name = null;
		Token leftParen = null;
		IList<SqlColumnNameElement> columnNames = null;
		IList<Token> commas = null;
		Token comma = null;
		Token rightParen = null;
		SqlIncludeColumns includeColumns = null;
		// MλAlloc fills the cursor from the fragment. rootIndex is kept so that every failure path
		// below can rewind to the start of this rule.
		if (s.MλAlloc(ref cursor))
		{
			rootIndex = cursor.c.RootIndex;
			// Running out of tokens before INDEX counts as no match, not as an error.
			if (!cursor.c.MoveNext())
			{
				cursor.c.Reset(rootIndex);
				return null;
			}
			bool matched = cursor.c.Value is not null
				&& cursor.c.Value.MλMatch<RObjectType>(SqlTokens._INDEX, this, default(RObjectType));
			if (!matched)
			{
				MλFailed(cursor.c.Value);
				cursor.c.Reset(rootIndex);
				return null;
			}
			MλMatched(cursor.c.Value);
			indexKeyword = cursor.c.Value;
			// The save point guards the Name sub-rule. On failure, Rollback drops it before Reset,
			// so each save point is popped exactly once.
			cursor.c.Save();
			Fragment<Token> fragment = cursor.c.CreateFragment();
			name = Name(in fragment);
			if (FailOps.MλIsFail<SqlName>(name))
			{
				cursor.c.Rollback();
				cursor.c.Reset(rootIndex);
				return null;
			}
			cursor.c.Sync();
			cursor.c.Commit();

			if (!cursor.c.MoveNext())
			{
				cursor.c.Reset(rootIndex);
				return null;
			}
			matched = cursor.c.Value is not null
				&& cursor.c.Value.MλMatch<RObjectType>(SqlTokens._LPAR, this, default(RObjectType));
			if (!matched)
			{
				MλFailed(cursor.c.Value);
				cursor.c.Reset(rootIndex);
				return null;
			}
			MλMatched(cursor.c.Value);
			leftParen = cursor.c.Value;
			cursor.c.Save();
			fragment = cursor.c.CreateFragment();
			SqlColumnNameElement firstColumn = ColumnNameElement(in fragment);
			if (FailOps.MλIsFail<SqlColumnNameElement>(firstColumn))
			{
				cursor.c.Rollback();
				cursor.c.Reset(rootIndex);
				return null;
			}
			cursor.c.Sync();
			cursor.c.Commit();
			// AddBinding takes the list by ref, so columnNames, which starts null, is created on
			// the first add.
			MatcherOps.AddBinding<SqlColumnNameElement, SqlColumnNameElement>(ref columnNames, firstColumn);

			(int commaCount, int columnCount, Token comma) saved = default;
			bool endOfInput = false;
			while (true)
			{
				// This per-pass save point is popped by Commit at the end of a complete pass.
				// Otherwise it is left for the Rollback after the loop, which puts the cursor back
				// before the token that stopped the loop.
				cursor.c.Save();
				if (!cursor.c.MoveNext())
				{
					endOfInput = true;
					break;
				}
				// The snapshot is taken only after MoveNext succeeds. On end of input it still
				// holds the previous pass's counts.
				saved = (commas == null ? 0 : commas.Count, columnNames == null ? 0 : columnNames.Count, comma);
				matched = cursor.c.Value is not null
					&& cursor.c.Value.MλMatch<RObjectType>(SqlTokens._COMMA, this, default(RObjectType));
				if (!matched)
				{
					MλFailed(cursor.c.Value);
					break;
				}
				MλMatched(cursor.c.Value);
				comma = cursor.c.Value;
				cursor.c.Save();
				fragment = cursor.c.CreateFragment();
				SqlColumnNameElement nextColumn = ColumnNameElement(in fragment);
				if (FailOps.MλIsFail<SqlColumnNameElement>(nextColumn))
				{
					cursor.c.Rollback();
					break;
				}
				cursor.c.Sync();
				cursor.c.Commit();
				// The column is added before the comma, so a comma is only kept when the column
				// after it also parsed.
				MatcherOps.AddBinding<SqlColumnNameElement, SqlColumnNameElement>(ref columnNames, nextColumn);
				if (FailOps.MλIsFail<Token>(comma))
				{
					break;
				}
				MatcherOps.AddBinding<Token, Token>(ref commas, comma);
				cursor.c.Commit();
			}
			// Trimming is skipped on end of input because the snapshot is stale. For "(a, b" with
			// no more tokens, the last snapshot is 0 commas and 1 column, and trimming would drop
			// b.
			if (!endOfInput)
			{
				// After a comma that matched but had no column after it, e.g. "(a, )", these calls
				// restore the lists and the comma to their state at the start of that pass.
				MatcherOps.SetLength<Token>(commas, saved.commaCount);
				MatcherOps.SetLength<SqlColumnNameElement>(columnNames, saved.columnCount);
				comma = saved.comma;
			}
			// Pops the pass save point left by the break, so the next MoveNext re-reads the token
			// that ended the list, expected to be ")".
			cursor.c.Rollback();

			if (!cursor.c.MoveNext())
			{
				cursor.c.Reset(rootIndex);
				return null;
			}
			matched = cursor.c.Value is not null
				&& cursor.c.Value.MλMatch<RObjectType>(SqlTokens._RPAR, this, default(RObjectType));
			if (!matched)
			{
				MλFailed(cursor.c.Value);
				cursor.c.Reset(rootIndex);
				return null;
			}
			MλMatched(cursor.c.Value);
			rightParen = cursor.c.Value;
			// The INCLUDE clause is optional. If it fails, Rollback and Restore undo the attempt,
			// and the index is still built with includeColumns left null.
			cursor.c.Save();

			cursor.c.Save();
			fragment = cursor.c.CreateFragment();
			SqlIncludeColumns include = IncludeColumns(in fragment);
			if (FailOps.MλIsFail<SqlIncludeColumns>(include))
			{
				cursor.c.Rollback();
				cursor.c.Restore();
			}
			else
			{
				cursor.c.Sync();
				cursor.c.Commit();
				includeColumns = include;
			}
		}
		else
		{
			cursor.c.Restore();
		}
		// SyncParent runs on every path that reaches the result constructor.
		cursor.c.SyncParent();
		return CreateSecondaryIndex(indexKeyword,
		                            name,
		                            leftParen,
		                            columnNames,
		                            commas,
		                            rightParen,
		                            includeColumns);
	}

	/// <summary>
	/// Matches INCLUDE "(" column {"," column} ")". The nested checks leave a single success
	/// return, in the innermost branch; every mismatch falls through to the shared Reset at the
	/// end.
	/// </summary>
	private SqlIncludeColumns IncludeColumns(in Fragment<Token> s)
	{
		CursorForFragment<Token> cursor = default(CursorForFragment<Token>);
		int rootIndex = 0;
		Token include = null;
		Token leftParen = null;
		IList<SqlColumnNameElement> columnNames = null;
		IList<Token> commas = null;
		Token comma = null;
		Token rightParen = null;
		if (s.MλAlloc(ref cursor))
		{
			rootIndex = cursor.c.RootIndex;
			// Unlike SecondaryIndex, running out of tokens here just skips to the common failure
			// exit.
			if (cursor.c.MoveNext())
			{
				bool matched = cursor.c.Value is not null
					&& cursor.c.Value.MλMatch<RObjectType>(SqlTokens._INCLUDE, this, default(RObjectType));
				if (!matched)
				{
					MλFailed(cursor.c.Value);
				}
				else
				{
					MλMatched(cursor.c.Value);
					include = cursor.c.Value;
					if (cursor.c.MoveNext())
					{
						matched = cursor.c.Value is not null
							&& cursor.c.Value.MλMatch<RObjectType>(SqlTokens._LPAR, this, default(RObjectType));
						if (!matched)
						{
							MλFailed(cursor.c.Value);
						}
						else
						{
							MλMatched(cursor.c.Value);
							leftParen = cursor.c.Value;
							cursor.c.Save();
							Fragment<Token> fragment = cursor.c.CreateFragment();
							SqlColumnNameElement firstColumn = ColumnNameElement(in fragment);
							if (FailOps.MλIsFail<SqlColumnNameElement>(firstColumn))
							{
								cursor.c.Rollback();
							}
							else
							{
								cursor.c.Sync();
								cursor.c.Commit();
								MatcherOps.AddBinding<SqlColumnNameElement, SqlColumnNameElement>(ref columnNames, firstColumn);

								(int commaCount, int columnCount, Token comma) saved = default;
								bool endOfInput = false;
								while (true)
								{
									// Same list loop as in SecondaryIndex. Each complete pass
									// commits two save points, and an incomplete pass leaves its
									// save point for the Rollback after the loop.
									cursor.c.Save();
									if (!cursor.c.MoveNext())
									{
										endOfInput = true;
										break;
									}
									saved = (commas == null ? 0 : commas.Count, columnNames == null ? 0 : columnNames.Count, comma);
									matched = cursor.c.Value is not null
										&& cursor.c.Value.MλMatch<RObjectType>(SqlTokens._COMMA, this, default(RObjectType));
									if (!matched)
									{
										MλFailed(cursor.c.Value);
										break;
									}
									MλMatched(cursor.c.Value);
									comma = cursor.c.Value;
									cursor.c.Save();
									fragment = cursor.c.CreateFragment();
									SqlColumnNameElement nextColumn = ColumnNameElement(in fragment);
									if (FailOps.MλIsFail<SqlColumnNameElement>(nextColumn))
									{
										cursor.c.Rollback();
										break;
									}
									cursor.c.Sync();
									cursor.c.Commit();
									MatcherOps.AddBinding<SqlColumnNameElement, SqlColumnNameElement>(ref columnNames, nextColumn);
									if (FailOps.MλIsFail<Token>(comma))
									{
										break;
									}
									MatcherOps.AddBinding<Token, Token>(ref commas, comma);
									cursor.c.Commit();
								}
								// Same reason as in SecondaryIndex: on end of input the snapshot
								// is from an earlier pass, so trimming to it would lose the last
								// column.
								if (!endOfInput)
								{
									MatcherOps.SetLength<Token>(commas, saved.commaCount);
									MatcherOps.SetLength<SqlColumnNameElement>(columnNames, saved.columnCount);
									comma = saved.comma;
								}
								cursor.c.Rollback();

								if (cursor.c.MoveNext())
								{
									matched = cursor.c.Value is not null
										&& cursor.c.Value.MλMatch<RObjectType>(SqlTokens._RPAR, this, default(RObjectType));
									if (!matched)
									{
										MλFailed(cursor.c.Value);
									}
									else
									{
										MλMatched(cursor.c.Value);
										rightParen = cursor.c.Value;
										// SyncParent is called only on success; the failure exit
										// below only resets.
										cursor.c.SyncParent();
										return CreateIncludeColumns(include,
										                            leftParen,
										                            columnNames,
										                            commas,
										                            rightParen);
									}
								}
							}
						}
					}
				}
			}
		}
		// Every partial match ends here, rewinding to the rule's starting position before
		// returning null.
		cursor.c.Reset(rootIndex);
		return null;
	}

	/// <summary>
	/// Tries the dialect's table-contents forms in a fixed order: clone source, LIKE source, then
	/// using-template source. The first one that matches wins, and if none match the base rule is
	/// used.
	/// </summary>
	protected override ISqlTableContentsSource TableContentsSource(in Fragment<Token> s)
	{
		CursorForFragment<Token> cursor = default(CursorForFragment<Token>);
		int rootIndex = 0;
		Fragment<Token> fragment;

		// Each alternative allocates a fresh cursor from the same fragment s, so every attempt
		// starts at the same first token.
		if (s.MλAlloc(ref cursor))
		{
			rootIndex = cursor.c.RootIndex;
			cursor.c.Save();
			fragment = cursor.c.CreateFragment();
			SfCloneTableSource cloneSource = CloneTableSource(in fragment);
			if (!FailOps.MλIsFail<SfCloneTableSource>(cloneSource))
			{
				cursor.c.Sync();
				cursor.c.Commit();
				cursor.c.SyncParent();
				return cloneSource;
			}
			cursor.c.Rollback();
		}
		// Reached only when the attempt failed, because a success returns above. The reset undoes
		// any tokens consumed by the failed alternative before the next one is tried.
		cursor.c.Reset(rootIndex);

		if (s.MλAlloc(ref cursor))
		{
			rootIndex = cursor.c.RootIndex;
			cursor.c.Save();
			fragment = cursor.c.CreateFragment();
			SqlTableLikeClause tableLike = LikeTableSource(in fragment);
			if (!FailOps.MλIsFail<SqlTableLikeClause>(tableLike))
			{
				cursor.c.Sync();
				cursor.c.Commit();
				cursor.c.SyncParent();
				return tableLike;
			}
			cursor.c.Rollback();
		}
		cursor.c.Reset(rootIndex);

		if (s.MλAlloc(ref cursor))
		{
			rootIndex = cursor.c.RootIndex;
			cursor.c.Save();
			fragment = cursor.c.CreateFragment();
			SfUsingTemplateTableSource usingTemplate = UsingTemplateSource(in fragment);
			if (!FailOps.MλIsFail<SfUsingTemplateTableSource>(usingTemplate))
			{
				cursor.c.Sync();
				cursor.c.Commit();
				cursor.c.SyncParent();
				return usingTemplate;
			}
			cursor.c.Rollback();
		}
		cursor.c.Reset(rootIndex);

		// The base rule receives the original fragment, with nothing consumed by the failed
		// dialect attempts.
		return base.TableContentsSource(in s);
	}

	/// <summary>
	/// Tries nine dialect option rules in order: DDL configuration element, row access,
	/// aggregation, join, privacy and storage lifecycle policies, contact, tag and prior names. The
	/// first match is returned. enableRecovery is only passed on to the base rule.
	/// </summary>
	protected override ISqlCreateTableOption CreateTableOptions(in Fragment<Token> s, bool enableRecovery)
	{
		CursorForFragment<Token> cursor = default(CursorForFragment<Token>);
		int rootIndex = 0;
		Fragment<Token> fragment;

		// A DDL configuration element is tried before the WITH-prefixed policy clauses, so if both
		// could match the same tokens, the configuration element wins.
		if (s.MλAlloc(ref cursor))
		{
			rootIndex = cursor.c.RootIndex;
			cursor.c.Save();
			fragment = cursor.c.CreateFragment();
			ISqlCreateTableOption ddlConfigElement = TableDdlConfigurationElement(in fragment);
			if (!FailOps.MλIsFail<ISqlCreateTableOption>(ddlConfigElement))
			{
				cursor.c.Sync();
				cursor.c.Commit();
				cursor.c.SyncParent();
				return ddlConfigElement;
			}
			cursor.c.Rollback();
		}
		// Rewinds to this attempt's root so the next alternative starts from the same token.
		cursor.c.Reset(rootIndex);

		if (s.MλAlloc(ref cursor))
		{
			rootIndex = cursor.c.RootIndex;
			cursor.c.Save();
			fragment = cursor.c.CreateFragment();
			SfRowAccessPolicy rowAccessPolicy = WithRowAccessPolicy(in fragment);
			if (!FailOps.MλIsFail<SfRowAccessPolicy>(rowAccessPolicy))
			{
				cursor.c.Sync();
				cursor.c.Commit();
				cursor.c.SyncParent();
				return rowAccessPolicy;
			}
			cursor.c.Rollback();
		}
		cursor.c.Reset(rootIndex);

		if (s.MλAlloc(ref cursor))
		{
			rootIndex = cursor.c.RootIndex;
			cursor.c.Save();
			fragment = cursor.c.CreateFragment();
			SfWithAggregationPolicy withAggregationPolicy = WithAggregationPolicy(in fragment);
			if (!FailOps.MλIsFail<SfWithAggregationPolicy>(withAggregationPolicy))
			{
				cursor.c.Sync();
				cursor.c.Commit();
				cursor.c.SyncParent();
				return withAggregationPolicy;
			}
			cursor.c.Rollback();
		}
		cursor.c.Reset(rootIndex);

		if (s.MλAlloc(ref cursor))
		{
			rootIndex = cursor.c.RootIndex;
			cursor.c.Save();
			fragment = cursor.c.CreateFragment();
			SfWithJoinPolicy joinPolicy = WithJoinPolicy(in fragment);
			if (!FailOps.MλIsFail<SfWithJoinPolicy>(joinPolicy))
			{
				cursor.c.Sync();
				cursor.c.Commit();
				cursor.c.SyncParent();
				return joinPolicy;
			}
			cursor.c.Rollback();
		}
		cursor.c.Reset(rootIndex);

		if (s.MλAlloc(ref cursor))
		{
			rootIndex = cursor.c.RootIndex;
			cursor.c.Save();
			fragment = cursor.c.CreateFragment();
			SfWithPrivacyPolicy privacyPolicy = WithPrivacyPolicy(in fragment);
			if (!FailOps.MλIsFail<SfWithPrivacyPolicy>(privacyPolicy))
			{
				cursor.c.Sync();
				cursor.c.Commit();
				cursor.c.SyncParent();
				return privacyPolicy;
			}
			cursor.c.Rollback();
		}
		cursor.c.Reset(rootIndex);

		if (s.MλAlloc(ref cursor))
		{
			rootIndex = cursor.c.RootIndex;
			cursor.c.Save();
			fragment = cursor.c.CreateFragment();
			SfWithStorageLifecyclePolicy withStorageLifecyclePolicy = WithStorageLifecyclePolicy(in fragment);
			if (!FailOps.MλIsFail<SfWithStorageLifecyclePolicy>(withStorageLifecyclePolicy))
			{
				cursor.c.Sync();
				cursor.c.Commit();
				cursor.c.SyncParent();
				return withStorageLifecyclePolicy;
			}
			cursor.c.Rollback();
		}
		cursor.c.Reset(rootIndex);

		if (s.MλAlloc(ref cursor))
		{
			rootIndex = cursor.c.RootIndex;
			cursor.c.Save();
			fragment = cursor.c.CreateFragment();
			SfWithContactClause withContact = WithContactClause(in fragment);
			if (!FailOps.MλIsFail<SfWithContactClause>(withContact))
			{
				cursor.c.Sync();
				cursor.c.Commit();
				cursor.c.SyncParent();
				return withContact;
			}
			cursor.c.Rollback();
		}
		cursor.c.Reset(rootIndex);

		if (s.MλAlloc(ref cursor))
		{
			rootIndex = cursor.c.RootIndex;
			cursor.c.Save();
			fragment = cursor.c.CreateFragment();
			SfWithTagOption withTag = WithTagOption(in fragment);
			if (!FailOps.MλIsFail<SfWithTagOption>(withTag))
			{
				cursor.c.Sync();
				cursor.c.Commit();
				cursor.c.SyncParent();
				return withTag;
			}
			cursor.c.Rollback();
		}
		cursor.c.Reset(rootIndex);

		if (s.MλAlloc(ref cursor))
		{
			rootIndex = cursor.c.RootIndex;
			cursor.c.Save();
			fragment = cursor.c.CreateFragment();
			SfWithPriorNames withPriorNames = WithPriorNames(in fragment);
			if (!FailOps.MλIsFail<SfWithPriorNames>(withPriorNames))
			{
				cursor.c.Sync();
				cursor.c.Commit();
				cursor.c.SyncParent();
				return withPriorNames;
			}
			cursor.c.Rollback();
		}
		cursor.c.Reset(rootIndex);

		// Fallback for options the dialect rules above do not recognise. It receives the
		// unconsumed fragment s.
		return base.CreateTableOptions(in s, enableRecovery);
	}
}
}
