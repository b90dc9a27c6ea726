/*
 * Implements PostgreSQL grammar rules for a backtracking token parser: FOR clauses that wrap a
 * query, cursor-open arguments, array subscripts, FILTER after functions, typed casts, EXECUTE,
 * and PREPARE. Each rule gets a cursor on the incoming fragment, records its root index and tries
 * its alternatives in order. Each sub-rule runs on a child fragment between Save and either Commit
 * (success) or Rollback (failure). SyncParent hands the consumed position back to the caller. On
 * total failure a rule resets to the recorded root index and returns null, or defers to the base
 * SqlParser rule when it overrides one.
 */
using Zenletia.Matchine.Runtime;
using Zenletia.Matchine.Runtime.Collections;
using Zenletia.Matchine.Runtime.FailTest.AnyTypeButStructMatch;
using Zenletia.Matchine.Runtime.Matcher;
using Zenletia.Parsers.Coco;
using Zenletia.Common.AST;
using Zenletia.Common.Tools.Parser;
using Miberia.AnsiSql.AST;
using Miberia.AnsiSql.Parser;
using Miberia.Pg.Sql.Ast;

namespace Miberia.Pg.Sql.Parser
{
	public partial class PgParser : SqlParser
	{
		/// <summary>
		/// Parses the FOR keyword followed by a query, and builds the node from the FOR token and
		/// that query; any other first token makes it return null.
		/// </summary>
		private PgForQueryOrExecute ForQueryOrExecute(in Fragment<Token> s)
		{
			CursorForFragment<Token> c = default(CursorForFragment<Token>);
			int cursor = 0;
			Token tkFor = default(Token);
			if (s.MλAlloc(ref c))
			{
				cursor = c.c.RootIndex;
				if (c.c.MoveNext())
				{
					RObjectType flag = default(RObjectType);
					if (c.c.Value?.MλMatch<RObjectType>(Tokens._FOR, this, flag) != true)
					{
						MλFailed(c.c.Value);
					}
					else
					{
						MλMatched(c.c.Value);
						tkFor = c.c.Value;
						// The query is parsed on a child fragment taken after FOR, so a failed
						// ForQuery is rolled back without losing the matched FOR token.
						c.c.Save();
						Fragment<Token> fragment = c.c.CreateFragment();
						ISqlQuery queryOrExecute = ForQuery(in fragment);
						if (queryOrExecute.MλIsFail<ISqlQuery>())
						{
							c.c.Rollback();
						}
						else
						{
							c.c.Sync();
							c.c.Commit();
							c.c.SyncParent();
							return CreateForQueryOrExecute(tkFor, queryOrExecute);
						}
					}
				}
			}
			// Reached on every failed path, returning the cursor to the index recorded at entry so
			// the caller sees no tokens consumed.
			c.c.Reset(cursor);
			return null;
		}

		/// <summary>
		/// Full Query is tried before a bare QueryExpression; the first rule that succeeds wins, so
		/// an input both accept is returned as a Query.
		/// </summary>
		private ISqlQuery ForQuery(in Fragment<Token> s)
		{
			CursorForFragment<Token> c = default(CursorForFragment<Token>);
			int cursor = 0;
			if (s.MλAlloc(ref c))
			{
				cursor = c.c.RootIndex;
				c.c.Save();
				Fragment<Token> fragment = c.c.CreateFragment();
				ISqlQuery query = Query(ref fragment);
				if (query.MλIsFail<ISqlQuery>())
				{
					c.c.Rollback();
				}
				else
				{
					c.c.Sync();
					c.c.Commit();
					c.c.SyncParent();
					return query;
				}
			}
			c.c.Reset(cursor);
			// A fresh cursor is allocated for the second alternative after the reset, so it starts
			// from the same position as the first.
			if (s.MλAlloc(ref c))
			{
				cursor = c.c.RootIndex;
				c.c.Save();
				Fragment<Token> fragment2 = c.c.CreateFragment();
				ISqlQuery sqlQuery = QueryExpression(ref fragment2);
				if (sqlQuery.MλIsFail<ISqlQuery>())
				{
					c.c.Rollback();
				}
				else
				{
					c.c.Sync();
					c.c.Commit();
					c.c.SyncParent();
					return sqlQuery;
				}
			}
			c.c.Reset(cursor);
			return null;
		}

		/// <summary>
		/// A single parenthesized named assignment is tried before a general argument list, so
		/// input both rules accept becomes the assignment form. Both results go through overloads
		/// of CreateCursorOpenBoundValue.
		/// </summary>
		private PgCursorOpenBoundValue CursorOpenBoundValue(in Fragment<Token> s)
		{
			CursorForFragment<Token> c = default(CursorForFragment<Token>);
			int cursor = 0;
			if (s.MλAlloc(ref c))
			{
				cursor = c.c.RootIndex;
				c.c.Save();
				Fragment<Token> fragment = c.c.CreateFragment();
				PgArgumentAssignment argAssignment = ArgumentAssignment(in fragment);
				if (argAssignment.MλIsFail<PgArgumentAssignment>())
				{
					c.c.Rollback();
				}
				else
				{
					c.c.Sync();
					c.c.Commit();
					c.c.SyncParent();
					return CreateCursorOpenBoundValue(argAssignment);
				}
			}
			c.c.Reset(cursor);
			if (s.MλAlloc(ref c))
			{
				cursor = c.c.RootIndex;
				c.c.Save();
				Fragment<Token> fragment2 = c.c.CreateFragment();
				SqlArgumentList argumentList = ArgumentList(ref fragment2);
				if (argumentList.MλIsFail<SqlArgumentList>())
				{
					c.c.Rollback();
				}
				else
				{
					c.c.Sync();
					c.c.Commit();
					c.c.SyncParent();
					return CreateCursorOpenBoundValue(argumentList);
				}
			}
			c.c.Reset(cursor);
			return null;
		}

		/// <summary>
		/// Matches '(' name assign-expression ')'. The parentheses are read directly with MoveNext
		/// rather than through child fragments. That is why the success path calls only SyncParent
		/// after the closing token.
		/// </summary>
		protected virtual PgArgumentAssignment ArgumentAssignment(in Fragment<Token> s)
		{
			CursorForFragment<Token> c = default(CursorForFragment<Token>);
			int cursor = 0;
			Token tkParenOpen = default(Token);
			SqlName argumentName = default(SqlName);
			SqlLocalVariableAssignExpression assignExpr = default(SqlLocalVariableAssignExpression);
			Token tkParenClose = default(Token);
			if (s.MλAlloc(ref c))
			{
				cursor = c.c.RootIndex;
				if (c.c.MoveNext())
				{
					RObjectType flag = default(RObjectType);
					if (c.c.Value?.MλMatch<RObjectType>(Tokens._LPAR, this, flag) != true)
					{
						MλFailed(c.c.Value);
					}
					else
					{
						MλMatched(c.c.Value);
						tkParenOpen = c.c.Value;
						c.c.Save();
						Fragment<Token> fragment = c.c.CreateFragment();
						SqlName sqlName = Name(ref fragment);
						if (sqlName.MλIsFail<SqlName>())
						{
							c.c.Rollback();
						}
						else
						{
							c.c.Sync();
							c.c.Commit();
							argumentName = sqlName;
							c.c.Save();
							Fragment<Token> fragment2 = c.c.CreateFragment();
							SqlLocalVariableAssignExpression sqlLocalVariableAssignExpression = LocalVariableAssignExpression(ref fragment2);
							if (sqlLocalVariableAssignExpression.MλIsFail<SqlLocalVariableAssignExpression>())
							{
								c.c.Rollback();
							}
							else
							{
								c.c.Sync();
								c.c.Commit();
								assignExpr = sqlLocalVariableAssignExpression;
								// A missing closing parenthesis (end of tokens or another token)
								// fails the whole rule even though the name and expression were
								// committed; the final reset undoes them.
								if (c.c.MoveNext())
								{
									RObjectType flag2 = default(RObjectType);
									if (c.c.Value?.MλMatch<RObjectType>(Tokens._RPAR, this, flag2) != true)
									{
										MλFailed(c.c.Value);
									}
									else
									{
										MλMatched(c.c.Value);
										tkParenClose = c.c.Value;
										c.c.SyncParent();
										return CreateArgumentAssignment(tkParenOpen, argumentName, assignExpr, tkParenClose);
									}
								}
							}
						}
					}
				}
			}
			c.c.Reset(cursor);
			return null;
		}

		/// <summary>
		/// Tries a bracketed lower:upper subscript, e.g. "[1:5]" gives lower 1, colon, upper 5. A
		/// subscript without a colon such as "[3]" fails here and is handled by the base rule.
		/// </summary>
		protected override SqlDimsExpr DimsExpr(in Fragment<Token> s)
		{
			CursorForFragment<Token> c = default(CursorForFragment<Token>);
			int cursor = 0;
			Token tkOpen = default(Token);
			PgLowerUpperSubscript lottSubscript = default(PgLowerUpperSubscript);
			Token tkClose = default(Token);
			if (s.MλAlloc(ref c))
			{
				cursor = c.c.RootIndex;
				if (c.c.MoveNext())
				{
					RObjectType flag = default(RObjectType);
					if (c.c.Value?.MλMatch<RObjectType>(Tokens._LBRACK, this, flag) != true)
					{
						MλFailed(c.c.Value);
					}
					else
					{
						MλMatched(c.c.Value);
						tkOpen = c.c.Value;
						c.c.Save();
						Fragment<Token> fragment = c.c.CreateFragment();
						PgLowerUpperSubscript pgLowerUpperSubscript = LowerUpperSubscript(in fragment);
						if (pgLowerUpperSubscript.MλIsFail<PgLowerUpperSubscript>())
						{
							c.c.Rollback();
						}
						else
						{
							c.c.Sync();
							c.c.Commit();
							lottSubscript = pgLowerUpperSubscript;
							if (c.c.MoveNext())
							{
								RObjectType flag2 = default(RObjectType);
								if (c.c.Value?.MλMatch<RObjectType>(Tokens._RBRACK, this, flag2) != true)
								{
									MλFailed(c.c.Value);
								}
								else
								{
									MλMatched(c.c.Value);
									tkClose = c.c.Value;
									c.c.SyncParent();
									return CreateDimsExpr(tkOpen, lottSubscript, tkClose);
								}
							}
						}
					}
				}
			}
			c.c.Reset(cursor);
			// The PostgreSQL form is tried first, and the ANSI base rule is the fallback, run on
			// the original fragment.
			return base.DimsExpr(in s);
		}

		/// <summary>
		/// Both bounds are full expressions separated by a colon; a missing colon or a failed upper
		/// expression makes the rule return null.
		/// </summary>
		protected virtual PgLowerUpperSubscript LowerUpperSubscript(in Fragment<Token> s)
		{
			CursorForFragment<Token> c = default(CursorForFragment<Token>);
			int cursor = 0;
			SqlExpr lower = default(SqlExpr);
			Token tkColon = default(Token);
			SqlExpr upper = default(SqlExpr);
			if (s.MλAlloc(ref c))
			{
				cursor = c.c.RootIndex;
				c.c.Save();
				Fragment<Token> fragment = c.c.CreateFragment();
				SqlExpr sqlExpr = Expression(ref fragment);
				if (sqlExpr.MλIsFail<SqlExpr>())
				{
					c.c.Rollback();
				}
				else
				{
					c.c.Sync();
					c.c.Commit();
					lower = sqlExpr;
					// The lower expression is already committed when the colon test fails, but the
					// reset at the end still rewinds to the entry index.
					if (c.c.MoveNext())
					{
						RObjectType flag = default(RObjectType);
						if (c.c.Value?.MλMatch<RObjectType>(Tokens._COLON, this, flag) != true)
						{
							MλFailed(c.c.Value);
						}
						else
						{
							MλMatched(c.c.Value);
							tkColon = c.c.Value;
							c.c.Save();
							Fragment<Token> fragment2 = c.c.CreateFragment();
							SqlExpr sqlExpr3 = Expression(ref fragment2);
							if (sqlExpr3.MλIsFail<SqlExpr>())
							{
								c.c.Rollback();
							}
							else
							{
								c.c.Sync();
								c.c.Commit();
								upper = sqlExpr3;
								c.c.SyncParent();
								return CreateLowerUpperSubscript(lower, tkColon, upper);
							}
						}
					}
				}
			}
			c.c.Reset(cursor);
			return null;
		}

		/// <summary>
		/// A FILTER clause after a function call is tried first; otherwise the base rule decides
		/// what may follow the function.
		/// </summary>
		protected override ISqlPostFunction PostFunction(in Fragment<Token> s)
		{
			CursorForFragment<Token> c = default(CursorForFragment<Token>);
			int cursor = 0;
			if (s.MλAlloc(ref c))
			{
				cursor = c.c.RootIndex;
				c.c.Save();
				Fragment<Token> fragment = c.c.CreateFragment();
				SqlFilterClause filterClause = FilterClause(ref fragment);
				if (filterClause.MλIsFail<SqlFilterClause>())
				{
					c.c.Rollback();
				}
				else
				{
					c.c.Sync();
					c.c.Commit();
					c.c.SyncParent();
					return filterClause;
				}
			}
			c.c.Reset(cursor);
			return base.PostFunction(in s);
		}

		/// <summary>
		/// Matches a type alias keyword applied like a function to one parenthesized expression.
		/// The parts are handed to CreateFunctionCast in source order.
		/// </summary>
		protected virtual PgFunctionCast FunctionCast(in Fragment<Token> s)
		{
			CursorForFragment<Token> c = default(CursorForFragment<Token>);
			int cursor = 0;
			SqlTypeAliasKeywordBase timeType = default(SqlTypeAliasKeywordBase);
			Token tkParenOpen = default(Token);
			SqlExpr date = default(SqlExpr);
			Token tkParenClose = default(Token);
			if (s.MλAlloc(ref c))
			{
				cursor = c.c.RootIndex;
				c.c.Save();
				Fragment<Token> fragment = c.c.CreateFragment();
				SqlTypeAliasKeywordBase sqlTypeAliasKeywordBase = TypeAliasKeyword(ref fragment);
				if (sqlTypeAliasKeywordBase.MλIsFail<SqlTypeAliasKeywordBase>())
				{
					c.c.Rollback();
				}
				else
				{
					c.c.Sync();
					c.c.Commit();
					timeType = sqlTypeAliasKeywordBase;
					if (c.c.MoveNext())
					{
						RObjectType flag = default(RObjectType);
						if (c.c.Value?.MλMatch<RObjectType>(Tokens._LPAR, this, flag) != true)
						{
							MλFailed(c.c.Value);
						}
						else
						{
							MλMatched(c.c.Value);
							tkParenOpen = c.c.Value;
							c.c.Save();
							Fragment<Token> fragment2 = c.c.CreateFragment();
							SqlExpr sqlExpr = Expression(ref fragment2);
							if (sqlExpr.MλIsFail<SqlExpr>())
							{
								c.c.Rollback();
							}
							else
							{
								c.c.Sync();
								c.c.Commit();
								date = sqlExpr;
								if (c.c.MoveNext())
								{
									RObjectType flag2 = default(RObjectType);
									if (c.c.Value?.MλMatch<RObjectType>(Tokens._RPAR, this, flag2) != true)
									{
										MλFailed(c.c.Value);
									}
									else
									{
										MλMatched(c.c.Value);
										tkParenClose = c.c.Value;
										c.c.SyncParent();
										return CreateFunctionCast(timeType, tkParenOpen, date, tkParenClose);
									}
								}
							}
						}
					}
				}
			}
			c.c.Reset(cursor);
			return null;
		}

		/// <summary>
		/// EXECUTE IMMEDIATE is tried before plain EXECUTE, so the longer form is not cut short
		/// after its first keyword.
		/// </summary>
		protected override SqlExecuteStart ExecuteStart(in Fragment<Token> s)
		{
			CursorForFragment<Token> c = default(CursorForFragment<Token>);
			int cursor = 0;
			if (s.MλAlloc(ref c))
			{
				cursor = c.c.RootIndex;
				c.c.Save();
				Fragment<Token> fragment = c.c.CreateFragment();
				SqlExecuteImmediate executeImmediate = ExecuteImmediate(ref fragment);
				if (executeImmediate.MλIsFail<SqlExecuteImmediate>())
				{
					c.c.Rollback();
				}
				else
				{
					c.c.Sync();
					c.c.Commit();
					c.c.SyncParent();
					return executeImmediate;
				}
			}
			c.c.Reset(cursor);
			// Fallback: a lone EXECUTE token becomes the start node with nothing else consumed.
			if (s.MλAlloc(ref c))
			{
				cursor = c.c.RootIndex;
				if (c.c.MoveNext())
				{
					RObjectType flag = default(RObjectType);
					if (c.c.Value?.MλMatch<RObjectType>(Tokens._EXECUTE, this, flag) != true)
					{
						MλFailed(c.c.Value);
					}
					else
					{
						MλMatched(c.c.Value);
						Token tkExecute = c.c.Value;
						c.c.SyncParent();
						return CreateExecuteStart(tkExecute);
					}
				}
			}
			c.c.Reset(cursor);
			return null;
		}

		/// <summary>
		/// Parses the rest of PREPARE after its keyword: a name, then optional FROM, optional data
		/// type list, optional AS, then a statement followed by a semicolon. The three optional
		/// parts are searched depth first. Each part that matched is first kept, then dropped, and
		/// every later part is retried for each choice.
		/// </summary>
		protected override SqlPrepareStatement PrepareStatement(Token tkPrepare, in Fragment<Token> s)
		{
			CursorForFragment<Token> c = default(CursorForFragment<Token>);
			int cursor = 0;
			SqlName name = default(SqlName);
			Token tkFrom = default(Token);
			SqlDataTypeList dataTypeList = default(SqlDataTypeList);
			Token tkAs = default(Token);
			// These copies hold each optional part's value before its attempt, so dropping the
			// part on backtrack hands its earlier value to CreatePrepareStatement.
			Token tkFrom_saved = tkFrom;
			SqlDataTypeList dataTypeList_saved = dataTypeList;
			Token tkAs_saved = tkAs;
			// Without an allocated cursor the search starts at the retry of the AS alternative.
			bool resume = !s.MλAlloc(ref c);
			if (!resume)
			{
				cursor = c.c.RootIndex;
				c.c.Save();
				Fragment<Token> fragment = c.c.CreateFragment();
				SqlName sqlName = Name(ref fragment);
				if (sqlName.MλIsFail<SqlName>())
				{
					c.c.Rollback();
					c.c.Reset(cursor);
					return null;
				}
				c.c.Sync();
				c.c.Commit();
				name = sqlName;
				c.c.Save();
			}
			// Set once FROM is given up, either because no token remained or after the with-FROM
			// branch failed; the outer loop then runs one last pass without it.
			bool fromSkipped = false;
			while (true)
			{
				bool fromMatched = true;
				if (!fromSkipped && !resume)
				{
					if (!c.c.MoveNext())
					{
						// With no token left there is nothing to undo, so the single pass
						// continues as if FROM were skipped.
						fromSkipped = true;
					}
					else
					{
						tkFrom_saved = tkFrom;
						RObjectType flag = default(RObjectType);
						if (c.c.Value?.MλMatch<RObjectType>(Tokens._FROM_, this, flag) != true)
						{
							MλFailed(c.c.Value);
							// A non-FROM token ends this pass at once, and the loop retries from
							// the saved position with FROM skipped.
							fromMatched = false;
						}
						else
						{
							MλMatched(c.c.Value);
							tkFrom = c.c.Value;
						}
					}
				}
				if (fromMatched)
				{
					if (!resume)
					{
						c.c.Save();
					}
					bool dataTypeListSkipped = false;
					while (true)
					{
						bool dataTypeListParsed = true;
						// During resume the data type list is not attempted, and
						// dataTypeListParsed stays true so control reaches the AS stage directly.
						if (!dataTypeListSkipped && !resume)
						{
							dataTypeList_saved = dataTypeList;
							c.c.Save();
							Fragment<Token> fragment2 = c.c.CreateFragment();
							SqlDataTypeList sqlDataTypeList = DataTypeList(ref fragment2);
							if (sqlDataTypeList.MλIsFail<SqlDataTypeList>())
							{
								c.c.Rollback();
								dataTypeListParsed = false;
							}
							else
							{
								c.c.Sync();
								c.c.Commit();
								dataTypeList = sqlDataTypeList;
							}
						}
						if (dataTypeListParsed)
						{
							bool asSkipped = false;
							bool asMatched = true;
							// Resuming marks AS as unmatched and clears the flag, so the innermost
							// loop goes straight to the restore that retries the statement without
							// AS.
							if (resume)
							{
								asMatched = false;
								resume = false;
							}
							else
							{
								c.c.Save();
								// At end of input AS counts as skipped but asMatched stays true,
								// so the statement is still attempted once from here.
								if (!c.c.MoveNext())
								{
									asSkipped = true;
								}
								else
								{
									tkAs_saved = tkAs;
									RObjectType flag2 = default(RObjectType);
									if (c.c.Value?.MλMatch<RObjectType>(Tokens._AS, this, flag2) != true)
									{
										MλFailed(c.c.Value);
										asMatched = false;
									}
									else
									{
										MλMatched(c.c.Value);
										tkAs = c.c.Value;
									}
								}
							}
							while (true)
							{
								// Example: for "p AS SELECT 1" the token after p is not FROM, so
								// FROM is dropped. If DataTypeList rejects AS, the list is dropped
								// too. AS then matches and the statement is parsed, with tkFrom
								// and dataTypeList left at their defaults.
								if (asMatched)
								{
									c.c.Save();
									Fragment<Token> fragment3 = c.c.CreateFragment();
									ISqlStatement statement = LanguageStatement(ref fragment3, SqlParser.SemicolonFollow);
									if (statement.MλIsFail<ISqlStatement>())
									{
										c.c.Rollback();
									}
									else
									{
										c.c.Sync();
										c.c.Commit();
										c.c.SyncParent();
										return CreatePrepareStatement(tkPrepare, name, tkFrom, dataTypeList, tkAs, statement);
									}
								}
								// After a failed attempt that consumed AS, the cursor is restored
								// and AS dropped. The statement is then retried from the token
								// where AS was expected.
								if (!asSkipped)
								{
									c.c.Restore();
									asSkipped = true;
									tkAs = tkAs_saved;
									asMatched = true;
									continue;
								}
								c.c.Rollback();
								break;
							}
						}
						// Both data-type choices failed for this FROM choice only after this retry
						// without the list; the rollback below then returns control to the FROM
						// level.
						if (!dataTypeListSkipped)
						{
							dataTypeListSkipped = true;
							c.c.Restore();
							dataTypeList = dataTypeList_saved;
							continue;
						}
						c.c.Rollback();
						break;
					}
				}
				// The same drop-and-retry step one level out: restore to before FROM and run the
				// data type and AS search again.
				if (!fromSkipped)
				{
					c.c.Restore();
					fromSkipped = true;
					tkFrom = tkFrom_saved;
					continue;
				}
				c.c.Rollback();
				break;
			}
			// Reached only after every combination of FROM, data type list and AS failed to yield
			// a statement.
			c.c.Reset(cursor);
			return null;
		}
	}
}
