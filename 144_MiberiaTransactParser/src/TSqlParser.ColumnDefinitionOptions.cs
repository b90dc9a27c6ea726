/*
 * Parses the T-SQL options that may follow a column in a table definition, and the extra T-SQL
 * table elements, on top of the ANSI SQL parser whose rules it overrides. Each rule allocates a
 * cursor over its token fragment and tries its parts in order. Before a sub-rule it saves the
 * cursor, then rolls back if the result tests as a failure, or syncs and commits if it succeeds. A
 * rule that succeeds syncs the parent and builds its node through a Create method.
 * GeneratedAlwaysAddClause calls back into ColumnDefinitionOption for its trailing options, so the
 * two rules share one cursor.
 */
using System.Collections.Generic;
using Zenletia.Matchine.Runtime;
using Zenletia.Matchine.Runtime.Collections;
using Zenletia.Matchine.Runtime.Matcher;
using Zenletia.Parsers.Coco;
using Miberia.AnsiSql.AST;
using Miberia.AnsiSql.Parser;
using Miberia.Transact.Sql.Ast;
using AnsiSqlTokens = Miberia.AnsiSql.Parser.Tokens;
using FailOps = Zenletia.Matchine.Runtime.FailTest.AnyTypeButStructMatch.MatcherOps;

namespace Miberia.Transact.Parser
{
	public partial class TSqlParser : SqlParser
	{
		/// <summary>
		/// Ordered choice over seven T-SQL column options: the first alternative whose result does
		/// not test as a failure is returned, so input that two rules could accept goes to the
		/// earlier one. After each failed attempt the cursor is reset to the recorded root index so
		/// that every alternative starts from the same token, and the base ANSI rule gets the
		/// fragment only when all seven fail.
		/// </summary>
		protected override ISqlColumnDefinitionOption ColumnDefinitionOption(in Fragment<Token> s)
		{
			CursorForFragment<Token> cursor = default;
			int rootIndex = 0;
			Fragment<Token> fragment;

			if (s.MλAlloc(ref cursor))
			{
				rootIndex = cursor.c.RootIndex;
				cursor.c.Save();
				fragment = cursor.c.CreateFragment();
				TSqlAsExpressionColumnOption asExpressionOption = AsExpressionColumnOption(in fragment);
				if (FailOps.MλIsFail(asExpressionOption))
				{
					cursor.c.Rollback();
				}
				else
				{
					cursor.c.Sync();
					cursor.c.Commit();
					cursor.c.SyncParent();
					return asExpressionOption;
				}
			}
			// Runs both when the alternative failed and when the cursor could not be allocated, so
			// the next alternative always starts from rootIndex.
			cursor.c.Reset(rootIndex);

			if (s.MλAlloc(ref cursor))
			{
				rootIndex = cursor.c.RootIndex;
				cursor.c.Save();
				fragment = cursor.c.CreateFragment();
				TSqlPersistedColumnOption persistedOption = PersistedColumnOption(in fragment);
				if (FailOps.MλIsFail(persistedOption))
				{
					cursor.c.Rollback();
				}
				else
				{
					cursor.c.Sync();
					cursor.c.Commit();
					cursor.c.SyncParent();
					return persistedOption;
				}
			}
			cursor.c.Reset(rootIndex);

			if (s.MλAlloc(ref cursor))
			{
				rootIndex = cursor.c.RootIndex;
				cursor.c.Save();
				fragment = cursor.c.CreateFragment();
				TSqlColumnEncryptedOption encryptedOption = ColumnEncryptedOption(in fragment);
				if (FailOps.MλIsFail(encryptedOption))
				{
					cursor.c.Rollback();
				}
				else
				{
					cursor.c.Sync();
					cursor.c.Commit();
					cursor.c.SyncParent();
					return encryptedOption;
				}
			}
			cursor.c.Reset(rootIndex);

			if (s.MλAlloc(ref cursor))
			{
				rootIndex = cursor.c.RootIndex;
				cursor.c.Save();
				fragment = cursor.c.CreateFragment();
				TSqlColumnIndex columnIndex = ColumnIndex(in fragment);
				if (FailOps.MλIsFail(columnIndex))
				{
					cursor.c.Rollback();
				}
				else
				{
					cursor.c.Sync();
					cursor.c.Commit();
					cursor.c.SyncParent();
					return columnIndex;
				}
			}
			cursor.c.Reset(rootIndex);

			if (s.MλAlloc(ref cursor))
			{
				rootIndex = cursor.c.RootIndex;
				cursor.c.Save();
				fragment = cursor.c.CreateFragment();
				TSqlColumnMaskedOption maskedOption = ColumnMaskedOption(in fragment);
				if (FailOps.MλIsFail(maskedOption))
				{
					cursor.c.Rollback();
				}
				else
				{
					cursor.c.Sync();
					cursor.c.Commit();
					cursor.c.SyncParent();
					return maskedOption;
				}
			}
			cursor.c.Reset(rootIndex);

			if (s.MλAlloc(ref cursor))
			{
				rootIndex = cursor.c.RootIndex;
				cursor.c.Save();
				fragment = cursor.c.CreateFragment();
				TSqlColumnOptionKeyword optionKeyword = ColumnOptionKeyword(in fragment);
				if (FailOps.MλIsFail(optionKeyword))
				{
					cursor.c.Rollback();
				}
				else
				{
					cursor.c.Sync();
					cursor.c.Commit();
					cursor.c.SyncParent();
					return optionKeyword;
				}
			}
			cursor.c.Reset(rootIndex);

			if (s.MλAlloc(ref cursor))
			{
				rootIndex = cursor.c.RootIndex;
				cursor.c.Save();
				fragment = cursor.c.CreateFragment();
				TSqlNotForReplicationOption notForReplicationOption = NotForReplicationOption(in fragment);
				if (FailOps.MλIsFail(notForReplicationOption))
				{
					cursor.c.Rollback();
				}
				else
				{
					cursor.c.Sync();
					cursor.c.Commit();
					cursor.c.SyncParent();
					return notForReplicationOption;
				}
			}
			cursor.c.Reset(rootIndex);

			// Reached only when none of the seven T-SQL alternatives matched.
			return base.ColumnDefinitionOption(in s);
		}

		/// <summary>
		/// Matches AS followed by an expression, as in the computed column "total AS price * qty".
		/// Both parts are required: a missing first token, a first token other than AS, or a
		/// failing Expression resets the cursor and returns null.
		/// </summary>
		protected virtual TSqlAsExpressionColumnOption AsExpressionColumnOption(in Fragment<Token> s)
		{
			CursorForFragment<Token> cursor = default;
			int rootIndex = 0;
			Token asToken = null;
			SqlExpr expression = null;
			if (s.MλAlloc(ref cursor))
			{
				rootIndex = cursor.c.RootIndex;
				if (cursor.c.MoveNext())
				{
					// A null token value counts as a non-match, just like a different keyword.
					bool isAs = cursor.c.Value is not null
						&& cursor.c.Value.MλMatch(AnsiSqlTokens._AS, this, default(RObjectType));
					if (!isAs)
					{
						this.MλFailed(cursor.c.Value);
					}
					else
					{
						this.MλMatched(cursor.c.Value);
						asToken = cursor.c.Value;
						cursor.c.Save();
						Fragment<Token> fragment = cursor.c.CreateFragment();
						SqlExpr expressionResult = Expression(ref fragment);
						if (FailOps.MλIsFail(expressionResult))
						{
							cursor.c.Rollback();
						}
						else
						{
							cursor.c.Sync();
							cursor.c.Commit();
							expression = expressionResult;
							cursor.c.SyncParent();
							// The node keeps the AS token as well as the parsed expression.
							return CreateAsExpressionColumnOption(asToken, expression);
						}
					}
				}
			}
			cursor.c.Reset(rootIndex);
			return null;
		}

		/// <summary>
		/// Matches PERSISTED with an optional NOT NULL clause after it. When the clause is absent
		/// the node is still built, with a null clause. A missing first token or any other keyword
		/// resets the cursor and returns null.
		/// </summary>
		protected virtual TSqlPersistedColumnOption PersistedColumnOption(in Fragment<Token> s)
		{
			CursorForFragment<Token> cursor = default;
			int rootIndex = 0;
			Token persistedToken = null;
			SqlNotNullClause notNullClause = null;
			if (s.MλAlloc(ref cursor))
			{
				rootIndex = cursor.c.RootIndex;
				if (!cursor.c.MoveNext())
				{
					cursor.c.Reset(rootIndex);
					return null;
				}
				bool isPersisted = cursor.c.Value is not null
					&& cursor.c.Value.MλMatch(Tokens._PERSISTED, this, default(RObjectType));
				if (!isPersisted)
				{
					this.MλFailed(cursor.c.Value);
					cursor.c.Reset(rootIndex);
					return null;
				}
				this.MλMatched(cursor.c.Value);
				persistedToken = cursor.c.Value;
				// Every optional part in this file opens with two saves. One is undone by the
				// Rollback after a failed sub-rule, and the other by the Restore that follows.
				cursor.c.Save();
				cursor.c.Save();
				Fragment<Token> fragment = cursor.c.CreateFragment();
				SqlNotNullClause notNullResult = NotNullClause(ref fragment);
				if (!FailOps.MλIsFail(notNullResult))
				{
					cursor.c.Sync();
					cursor.c.Commit();
					notNullClause = notNullResult;
					cursor.c.SyncParent();
					return CreatePersistedColumnOption(persistedToken, notNullClause);
				}
				cursor.c.Rollback();
			}
			// Reached when the NOT NULL clause did not match, so the option holds only the
			// PERSISTED token.
			cursor.c.Restore();
			notNullClause = null;
			cursor.c.SyncParent();
			return CreatePersistedColumnOption(persistedToken, notNullClause);
		}

		/// <summary>
		/// Column-level INDEX clause, parsed in two passes. The first pass is a guard. For INDEX, a
		/// name and a clustering keyword followed by an opening parenthesis, it returns null and
		/// leaves that input to the other rules. The second pass parses INDEX and a required name,
		/// then four optional parts in fixed order.
		/// </summary>
		protected virtual TSqlColumnIndex ColumnIndex(in Fragment<Token> s)
		{
			CursorForFragment<Token> cursor = default;
			int rootIndex = 0;
			Token lookahead = null;
			Fragment<Token> fragment;

			if (s.MλAlloc(ref cursor))
			{
				rootIndex = cursor.c.RootIndex;
				if (cursor.c.MoveNext())
				{
					bool isIndex = cursor.c.Value is not null
						&& cursor.c.Value.MλMatch(AnsiSqlTokens._INDEX, this, default(RObjectType));
					if (!isIndex)
					{
						this.MλFailed(cursor.c.Value);
					}
					else
					{
						this.MλMatched(cursor.c.Value);
						cursor.c.Save();
						fragment = cursor.c.CreateFragment();
						SqlName lookaheadName = Name(ref fragment);
						if (FailOps.MλIsFail(lookaheadName))
						{
							cursor.c.Rollback();
						}
						else
						{
							cursor.c.Sync();
							cursor.c.Commit();
							cursor.c.Save();
							fragment = cursor.c.CreateFragment();
							TSqlClusteredNonClusteredKeyword lookaheadKeyword = ClusteredNonClusteredKeyword(in fragment);
							if (FailOps.MλIsFail(lookaheadKeyword))
							{
								cursor.c.Rollback();
							}
							else
							{
								cursor.c.Sync();
								cursor.c.Commit();
								// Checks the token at relative offset 1 after the keyword. For
								// "INDEX ix_a CLUSTERED (col)" that token is "(" and the guard
								// returns null. For "INDEX ix_a CLUSTERED WITH (...)" it is WITH,
								// so MλFailed is recorded and parsing falls through to the second
								// pass. The guard applies only when a clustering keyword is
								// present.
								if (MatcherOps.GetRelativeItem(ref cursor.c, 1, ref lookahead))
								{
									bool isLeftParen = lookahead is not null
										&& lookahead.MλMatch(AnsiSqlTokens._LPAR, this, default(RObjectType));
									if (!isLeftParen)
									{
										this.MλFailed(lookahead);
									}
									else
									{
										this.MλMatched(lookahead);
										cursor.c.SyncParent();
										// A null result makes this rule fail, so
										// ColumnDefinitionOption goes on to its next alternative.
										return null;
									}
								}
							}
						}
					}
				}
			}
			// Reached whenever the guard did not fire, so the second pass reads INDEX again from
			// the start.
			cursor.c.Reset(rootIndex);

			// Optional parts that are absent stay null and reach CreateColumnIndex that way.
			Token indexToken = null;
			SqlName indexName = null;
			TSqlClusteredNonClusteredKeyword clusteredKeyword = null;
			TSqlWithIndexOption withIndexOption = null;
			TSqlOnPartitionOrExpr onPartition = null;
			TSqlFileStreamOn fileStreamOn = null;
			if (s.MλAlloc(ref cursor))
			{
				rootIndex = cursor.c.RootIndex;
				if (!cursor.c.MoveNext())
				{
					cursor.c.Reset(rootIndex);
					return null;
				}
				bool isIndex = cursor.c.Value is not null
					&& cursor.c.Value.MλMatch(AnsiSqlTokens._INDEX, this, default(RObjectType));
				if (!isIndex)
				{
					this.MλFailed(cursor.c.Value);
					cursor.c.Reset(rootIndex);
					return null;
				}
				this.MλMatched(cursor.c.Value);
				indexToken = cursor.c.Value;
				cursor.c.Save();
				fragment = cursor.c.CreateFragment();
				SqlName nameResult = Name(ref fragment);
				if (FailOps.MλIsFail(nameResult))
				{
					cursor.c.Rollback();
					cursor.c.Reset(rootIndex);
					return null;
				}
				cursor.c.Sync();
				cursor.c.Commit();
				indexName = nameResult;

				// The four optional parts below share one pattern: a failing sub-rule is rolled
				// back and restored, so it consumes nothing and its field stays null. Because they
				// are tried once each in the order ClusteredNonClusteredKeyword, WithIndexOption,
				// OnPartitionOrExpr, FileStreamOn, a part written before one that precedes it in
				// this order is not matched here.
				cursor.c.Save();
				cursor.c.Save();
				fragment = cursor.c.CreateFragment();
				TSqlClusteredNonClusteredKeyword keywordResult = ClusteredNonClusteredKeyword(in fragment);
				if (FailOps.MλIsFail(keywordResult))
				{
					cursor.c.Rollback();
					cursor.c.Restore();
				}
				else
				{
					cursor.c.Sync();
					cursor.c.Commit();
					clusteredKeyword = keywordResult;
				}

				cursor.c.Save();
				cursor.c.Save();
				fragment = cursor.c.CreateFragment();
				TSqlWithIndexOption withResult = WithIndexOption(in fragment);
				if (FailOps.MλIsFail(withResult))
				{
					cursor.c.Rollback();
					cursor.c.Restore();
				}
				else
				{
					cursor.c.Sync();
					cursor.c.Commit();
					withIndexOption = withResult;
				}

				cursor.c.Save();
				cursor.c.Save();
				fragment = cursor.c.CreateFragment();
				TSqlOnPartitionOrExpr onPartitionResult = OnPartitionOrExpr(in fragment);
				if (FailOps.MλIsFail(onPartitionResult))
				{
					cursor.c.Rollback();
					cursor.c.Restore();
				}
				else
				{
					cursor.c.Sync();
					cursor.c.Commit();
					onPartition = onPartitionResult;
				}

				cursor.c.Save();
				cursor.c.Save();
				fragment = cursor.c.CreateFragment();
				TSqlFileStreamOn fileStreamResult = FileStreamOn(in fragment);
				if (FailOps.MλIsFail(fileStreamResult))
				{
					cursor.c.Rollback();
					cursor.c.Restore();
				}
				else
				{
					cursor.c.Sync();
					cursor.c.Commit();
					fileStreamOn = fileStreamResult;
				}
			}
			else
			{
				cursor.c.Restore();
			}
			cursor.c.SyncParent();
			return CreateColumnIndex(indexToken, indexName, clusteredKeyword, withIndexOption, onPartition, fileStreamOn);
		}

		/// <summary>
		/// Ordered choice for table elements: a column set definition, then a table-level index,
		/// then a generated-always add clause, and only then the base ANSI elements. Input accepted
		/// by an earlier alternative never reaches a later one.
		/// </summary>
		protected override ISqlTableElement TableElement(in Fragment<Token> s)
		{
			CursorForFragment<Token> cursor = default;
			int rootIndex = 0;
			Fragment<Token> fragment;

			if (s.MλAlloc(ref cursor))
			{
				rootIndex = cursor.c.RootIndex;
				cursor.c.Save();
				fragment = cursor.c.CreateFragment();
				TSqlColumnSetDefinition columnSet = ColumnSetDefinition(in fragment);
				if (FailOps.MλIsFail(columnSet))
				{
					cursor.c.Rollback();
				}
				else
				{
					cursor.c.Sync();
					cursor.c.Commit();
					cursor.c.SyncParent();
					return columnSet;
				}
			}
			cursor.c.Reset(rootIndex);

			if (s.MλAlloc(ref cursor))
			{
				rootIndex = cursor.c.RootIndex;
				cursor.c.Save();
				fragment = cursor.c.CreateFragment();
				TSqlTableIndex tableIndex = TableIndex(in fragment);
				if (FailOps.MλIsFail(tableIndex))
				{
					cursor.c.Rollback();
				}
				else
				{
					cursor.c.Sync();
					cursor.c.Commit();
					cursor.c.SyncParent();
					return tableIndex;
				}
			}
			cursor.c.Reset(rootIndex);

			if (s.MλAlloc(ref cursor))
			{
				rootIndex = cursor.c.RootIndex;
				cursor.c.Save();
				fragment = cursor.c.CreateFragment();
				TSqlGeneratedAlwaysAddClause generatedAlways = GeneratedAlwaysAddClause(in fragment);
				if (FailOps.MλIsFail(generatedAlways))
				{
					cursor.c.Rollback();
				}
				else
				{
					cursor.c.Sync();
					cursor.c.Commit();
					cursor.c.SyncParent();
					return generatedAlways;
				}
			}
			cursor.c.Reset(rootIndex);

			// Only reached after all three T-SQL alternatives failed, each with the cursor reset
			// to rootIndex.
			return base.TableElement(in s);
		}

		/// <summary>
		/// Parses column data, optional column constraints, required column values, then zero or
		/// more column definition options. If the values fail after the constraints matched, the
		/// rule drops the constraints, restores the cursor to where they began and tries the values
		/// once more. A failure with no constraints in the parse returns null.
		/// </summary>
		protected virtual TSqlGeneratedAlwaysAddClause GeneratedAlwaysAddClause(in Fragment<Token> s)
		{
			CursorForFragment<Token> cursor = default;
			int rootIndex = 0;
			TSqlGeneratedAlwaysColumnData columnData = null;
			TSqlGeneratedAlwaysColumnConstraints columnConstraints = null;
			TSqlGeneratedAlwaysColumnValues columnValues = null;
			IList<ISqlColumnDefinitionOption> options = null;
			Fragment<Token> fragment;
			bool constraintsMatched = false;

			if (s.MλAlloc(ref cursor))
			{
				rootIndex = cursor.c.RootIndex;
				cursor.c.Save();
				fragment = cursor.c.CreateFragment();
				TSqlGeneratedAlwaysColumnData dataResult = GeneratedAlwaysColumnData(in fragment);
				if (FailOps.MλIsFail(dataResult))
				{
					cursor.c.Rollback();
					cursor.c.Reset(rootIndex);
					return null;
				}
				cursor.c.Sync();
				cursor.c.Commit();
				columnData = dataResult;

				// The outer save is the point that Restore returns to when the constraints are
				// dropped. The inner one is rolled back when GeneratedAlwaysColumnConstraints
				// fails.
				cursor.c.Save();
				cursor.c.Save();
				fragment = cursor.c.CreateFragment();
				TSqlGeneratedAlwaysColumnConstraints constraintsResult = GeneratedAlwaysColumnConstraints(in fragment);
				if (FailOps.MλIsFail(constraintsResult))
				{
					cursor.c.Rollback();
				}
				else
				{
					cursor.c.Sync();
					cursor.c.Commit();
					columnConstraints = constraintsResult;
					constraintsMatched = true;
				}
			}

			// constraintsSkipped records that the constraints are already out of the parse, which
			// limits the loop to two value attempts. Example: data and constraints match but the
			// values fail, so the flag is set, the cursor restored and the values retried, and a
			// second failure returns null. If the constraints failed at the start, only one
			// attempt is made.
			bool constraintsSkipped = false;
			if (!constraintsMatched)
			{
				constraintsSkipped = true;
				cursor.c.Restore();
				columnConstraints = null;
			}

			while (true)
			{
				cursor.c.Save();
				fragment = cursor.c.CreateFragment();
				TSqlGeneratedAlwaysColumnValues valuesResult = GeneratedAlwaysColumnValues(in fragment);
				if (!FailOps.MλIsFail(valuesResult))
				{
					cursor.c.Sync();
					cursor.c.Commit();
					columnValues = valuesResult;
					// count starts from the options already bound and is refreshed after each
					// option that succeeds, then handed to SetLength once the loop ends.
					int count = options == null ? 0 : options.Count;
					while (true)
					{
						cursor.c.Save();
						fragment = cursor.c.CreateFragment();
						// Recurses into the ordered choice above, so any T-SQL or ANSI column
						// option may follow the values. The loop stops at the first failing
						// option, and that attempt is rolled back.
						ISqlColumnDefinitionOption option = ColumnDefinitionOption(in fragment);
						if (FailOps.MλIsFail(option))
						{
							cursor.c.Rollback();
							break;
						}
						cursor.c.Sync();
						cursor.c.Commit();
						MatcherOps.AddBinding(ref options, option);
						count = options == null ? 0 : options.Count;
					}
					MatcherOps.SetLength(options, count);
					cursor.c.SyncParent();
					return CreateGeneratedAlwaysAddClause(columnData, columnConstraints, columnValues, options);
				}
				cursor.c.Rollback();

				// The extra Rollback pairs with the outer save made before the constraints. The
				// cursor is then reset to rootIndex so the caller sees no tokens consumed.
				if (constraintsSkipped)
				{
					cursor.c.Rollback();
					cursor.c.Reset(rootIndex);
					return null;
				}
				constraintsSkipped = true;
				cursor.c.Restore();
				columnConstraints = null;
			}
		}
	}
}
