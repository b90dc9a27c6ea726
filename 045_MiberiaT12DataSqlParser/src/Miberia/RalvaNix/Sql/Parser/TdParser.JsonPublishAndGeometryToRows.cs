/*
 * Recursive-descent rules over a token fragment. Each rule allocates its own cursor, matches
 * tokens in order, and returns a built node, or null after resetting the cursor to its start mark.
 * JsonPublish and GeometryToRows share one shape: keyword, '(', optional OnExpression, optional
 * UsingNameValues, ')', a required AsClause and an optional ColumnNameList, and they backtrack
 * over the two optional clauses. UsingNameValues collects one or more UsingSpec results, each a
 * name or the STOREDAS keyword followed by a parenthesized ExpressionList. Sub-rules run on
 * fragments cut from the current cursor, bracketed by Save and then Commit or Rollback, and a
 * success ends with SyncParent before the node factory is called.
 */
using System.Collections.Generic;
using Zenletia.Matchine.Runtime;
using Zenletia.Matchine.Runtime.Collections;
using Zenletia.Matchine.Runtime.Matcher;
using Zenletia.Parsers.Coco;
using Miberia.AnsiSql.AST;
using Miberia.AnsiSql.Parser;
using Miberia.T12Data.Sql.Ast;
using AnsiTokens = Miberia.AnsiSql.Parser.Tokens;
using NullableFailTest = Zenletia.Matchine.Runtime.FailTest.Nullable.MatcherOps;
using ObjectFailTest = Zenletia.Matchine.Runtime.FailTest.AnyTypeButStructMatch.MatcherOps;
using RuntimeOps = Zenletia.Matchine.Runtime.MatcherOps;

namespace Miberia.T12Data.Sql.Parser;

public partial class TdParser : SqlParser
{
	/// <summary>
	/// Returns CreateJsonPublish's node, or null with the cursor reset to JsonPublishMark when no
	/// combination of the optional ON and USING clauses leads to a full match.
	/// </summary>
	protected SqlExpr JsonPublish(in Fragment<Token> s)
	{
		CursorForFragment<Token> cursor = default(CursorForFragment<Token>);
		int JsonPublishMark = 0;
		Token jsonPublishKeyword = null;
		Token lpar = null;
		TdOnExpression onExpression = null;
		TdUsingNameValues usingClause = null;
		Token rpar = null;
		SqlAsClause asClause = null;
		SqlColumnNameList columnNameList = null;
		// MλAlloc binds a cursor over the fragment s; without one there is nothing to parse and
		// the rule fails.
		if (!s.MλAlloc(ref cursor))
		{
			cursor.c.Reset(JsonPublishMark);
			return null;
		}
		// The root index is recorded as the mark that the failure paths reset to, so a failed call
		// leaves the caller's position unchanged.
		JsonPublishMark = cursor.c.RootIndex;
		if (!cursor.c.MoveNext())
		{
			cursor.c.Reset(JsonPublishMark);
			return null;
		}
		if (cursor.c.Value is null || !cursor.c.Value.MλMatch<RObjectType>(Tokens._JSON_PUBLISH, this, default(RObjectType)))
		{
			MλFailed(cursor.c.Value);
			cursor.c.Reset(JsonPublishMark);
			return null;
		}
		MλMatched(cursor.c.Value);
		jsonPublishKeyword = cursor.c.Value;
		if (!cursor.c.MoveNext())
		{
			cursor.c.Reset(JsonPublishMark);
			return null;
		}
		if (cursor.c.Value is null || !cursor.c.Value.MλMatch<RObjectType>(AnsiTokens._LPAR, this, default(RObjectType)))
		{
			MλFailed(cursor.c.Value);
			cursor.c.Reset(JsonPublishMark);
			return null;
		}
		MλMatched(cursor.c.Value);
		lpar = cursor.c.Value;

		// Two checkpoints are taken. The inner one is consumed by the OnExpression attempt through
		// Commit or Rollback. The outer one stays, so that Restore can later return to just after
		// '(' and retry with the ON clause treated as absent.
		cursor.c.Save();
		TdOnExpression onBackup = onExpression;
		bool onSkipped = false;
		bool onTaken = false;
		cursor.c.Save();
		Fragment<Token> fragment = cursor.c.CreateFragment();
		SqlExpr onResult = OnExpression(in fragment);
		if (ObjectFailTest.MλIsFail<SqlExpr>(onResult))
		{
			cursor.c.Rollback();
		}
		else
		{
			cursor.c.Sync();
			cursor.c.Commit();
			// Only a TdOnExpression result counts as a present ON clause; any other result leaves
			// onTaken false, so the loop below restores the position and proceeds as if ON were
			// absent.
			TdOnExpression tdOnExpression = onResult as TdOnExpression;
			if (tdOnExpression is not null)
			{
				onExpression = tdOnExpression;
				onTaken = true;
			}
		}
		// Each pass of this loop is one choice for the ON clause: first as parsed, when taken,
		// then absent. A further pass finds onSkipped set, drops the outer checkpoint and breaks
		// to the failure return. For example, when ON parses but the rest fails, pass two restores
		// to after '(' and clears onExpression.
		while (true)
		{
			if (!onTaken)
			{
				if (onSkipped)
				{
					cursor.c.Rollback();
					break;
				}
				onSkipped = true;
				cursor.c.Restore();
				onExpression = onBackup;
			}
			// Cleared so that, if the remainder fails and the loop comes round again, the "ON
			// absent" alternative is tried instead of repeating the same one.
			onTaken = false;

			// The same two-checkpoint pattern is used for the optional USING clause, nested inside
			// the ON choice. Together the loops try at most four combinations: ON and USING, ON
			// only, USING only, neither.
			cursor.c.Save();
			TdUsingNameValues usingBackup = usingClause;
			bool usingSkipped = false;
			bool usingTaken = false;
			cursor.c.Save();
			fragment = cursor.c.CreateFragment();
			TdUsingNameValues usingResult = UsingNameValues(in fragment);
			if (ObjectFailTest.MλIsFail<TdUsingNameValues>(usingResult))
			{
				cursor.c.Rollback();
			}
			else
			{
				cursor.c.Sync();
				cursor.c.Commit();
				usingClause = usingResult;
				usingTaken = true;
			}
			// Inner choice loop for USING. On a later failure, continue moves to the "USING
			// absent" alternative, and after that the break hands control back to the outer loop
			// to change the ON choice.
			while (true)
			{
				if (!usingTaken)
				{
					if (usingSkipped)
					{
						cursor.c.Rollback();
						break;
					}
					usingSkipped = true;
					cursor.c.Restore();
					usingClause = usingBackup;
				}
				usingTaken = false;

				// A missing token, or a token other than ')', is not final here; continue
				// backtracks to the next USING or ON alternative.
				if (!cursor.c.MoveNext())
					continue;
				if (cursor.c.Value is null || !cursor.c.Value.MλMatch<RObjectType>(AnsiTokens._RPAR, this, default(RObjectType)))
				{
					MλFailed(cursor.c.Value);
					continue;
				}
				MλMatched(cursor.c.Value);
				rpar = cursor.c.Value;

				cursor.c.Save();
				fragment = cursor.c.CreateFragment();
				// The AS clause is required: if it fails, its checkpoint is rolled back and the
				// next alternative of the optional clauses is tried.
				SqlAsClause asResult = AsClause(ref fragment);
				if (ObjectFailTest.MλIsFail<SqlAsClause>(asResult))
				{
					cursor.c.Rollback();
					continue;
				}
				cursor.c.Sync();
				cursor.c.Commit();
				asClause = asResult;

				// The column name list is optional but tried only once. On failure, Rollback
				// undoes the attempt and Restore returns to just after the AS clause, leaving
				// columnNameList at its backup value, which is still null here.
				cursor.c.Save();
				SqlColumnNameList columnBackup = columnNameList;
				cursor.c.Save();
				fragment = cursor.c.CreateFragment();
				SqlColumnNameList columnResult = ColumnNameList(ref fragment);
				if (ObjectFailTest.MλIsFail<SqlColumnNameList>(columnResult))
				{
					cursor.c.Rollback();
					cursor.c.Restore();
					columnNameList = columnBackup;
				}
				else
				{
					cursor.c.Sync();
					cursor.c.Commit();
					columnNameList = columnResult;
				}
				// SyncParent passes the consumed position back to the caller's cursor before the
				// node is built.
				cursor.c.SyncParent();
				return CreateJsonPublish(jsonPublishKeyword, lpar, onExpression, usingClause, rpar, asClause, columnNameList);
			}
		}
		// Reached only after the outer loop has broken out, which happens once both ON
		// alternatives are exhausted.
		cursor.c.Reset(JsonPublishMark);
		return null;
	}

	/// <summary>
	/// Same grammar and backtracking as JsonPublish, differing only in the leading keyword token
	/// (Tokens._GEOMETRYTOROWS) and in building the node with CreateGeometryToRows.
	/// </summary>
	protected SqlExpr GeometryToRows(in Fragment<Token> s)
	{
		CursorForFragment<Token> cursor = default(CursorForFragment<Token>);
		int GeometryToRowsMark = 0;
		Token geometryToRowsKeyword = null;
		Token lpar = null;
		TdOnExpression onExpression = null;
		TdUsingNameValues usingClause = null;
		Token rpar = null;
		SqlAsClause asClause = null;
		SqlColumnNameList columnNameList = null;
		if (!s.MλAlloc(ref cursor))
		{
			cursor.c.Reset(GeometryToRowsMark);
			return null;
		}
		GeometryToRowsMark = cursor.c.RootIndex;
		if (!cursor.c.MoveNext())
		{
			cursor.c.Reset(GeometryToRowsMark);
			return null;
		}
		if (cursor.c.Value is null || !cursor.c.Value.MλMatch<RObjectType>(Tokens._GEOMETRYTOROWS, this, default(RObjectType)))
		{
			MλFailed(cursor.c.Value);
			cursor.c.Reset(GeometryToRowsMark);
			return null;
		}
		MλMatched(cursor.c.Value);
		geometryToRowsKeyword = cursor.c.Value;
		if (!cursor.c.MoveNext())
		{
			cursor.c.Reset(GeometryToRowsMark);
			return null;
		}
		if (cursor.c.Value is null || !cursor.c.Value.MλMatch<RObjectType>(AnsiTokens._LPAR, this, default(RObjectType)))
		{
			MλFailed(cursor.c.Value);
			cursor.c.Reset(GeometryToRowsMark);
			return null;
		}
		MλMatched(cursor.c.Value);
		lpar = cursor.c.Value;

		cursor.c.Save();
		TdOnExpression onBackup = onExpression;
		bool onSkipped = false;
		bool onTaken = false;
		cursor.c.Save();
		Fragment<Token> fragment = cursor.c.CreateFragment();
		SqlExpr onResult = OnExpression(in fragment);
		if (ObjectFailTest.MλIsFail<SqlExpr>(onResult))
		{
			cursor.c.Rollback();
		}
		else
		{
			cursor.c.Sync();
			cursor.c.Commit();
			TdOnExpression tdOnExpression = onResult as TdOnExpression;
			if (tdOnExpression is not null)
			{
				onExpression = tdOnExpression;
				onTaken = true;
			}
		}
		while (true)
		{
			if (!onTaken)
			{
				if (onSkipped)
				{
					cursor.c.Rollback();
					break;
				}
				onSkipped = true;
				cursor.c.Restore();
				onExpression = onBackup;
			}
			onTaken = false;

			cursor.c.Save();
			TdUsingNameValues usingBackup = usingClause;
			bool usingSkipped = false;
			bool usingTaken = false;
			cursor.c.Save();
			fragment = cursor.c.CreateFragment();
			TdUsingNameValues usingResult = UsingNameValues(in fragment);
			if (ObjectFailTest.MλIsFail<TdUsingNameValues>(usingResult))
			{
				cursor.c.Rollback();
			}
			else
			{
				cursor.c.Sync();
				cursor.c.Commit();
				usingClause = usingResult;
				usingTaken = true;
			}
			while (true)
			{
				if (!usingTaken)
				{
					if (usingSkipped)
					{
						cursor.c.Rollback();
						break;
					}
					usingSkipped = true;
					cursor.c.Restore();
					usingClause = usingBackup;
				}
				usingTaken = false;

				if (!cursor.c.MoveNext())
					continue;
				if (cursor.c.Value is null || !cursor.c.Value.MλMatch<RObjectType>(AnsiTokens._RPAR, this, default(RObjectType)))
				{
					MλFailed(cursor.c.Value);
					continue;
				}
				MλMatched(cursor.c.Value);
				rpar = cursor.c.Value;

				cursor.c.Save();
				fragment = cursor.c.CreateFragment();
				SqlAsClause asResult = AsClause(ref fragment);
				if (ObjectFailTest.MλIsFail<SqlAsClause>(asResult))
				{
					cursor.c.Rollback();
					continue;
				}
				cursor.c.Sync();
				cursor.c.Commit();
				asClause = asResult;

				cursor.c.Save();
				SqlColumnNameList columnBackup = columnNameList;
				cursor.c.Save();
				fragment = cursor.c.CreateFragment();
				SqlColumnNameList columnResult = ColumnNameList(ref fragment);
				if (ObjectFailTest.MλIsFail<SqlColumnNameList>(columnResult))
				{
					cursor.c.Rollback();
					cursor.c.Restore();
					columnNameList = columnBackup;
				}
				else
				{
					cursor.c.Sync();
					cursor.c.Commit();
					columnNameList = columnResult;
				}
				cursor.c.SyncParent();
				return CreateGeometryToRows(geometryToRowsKeyword, lpar, onExpression, usingClause, rpar, asClause, columnNameList);
			}
		}
		cursor.c.Reset(GeometryToRowsMark);
		return null;
	}

	/// <summary>
	/// Matches the ON keyword followed by one Expression. If either part fails, it returns null
	/// with the cursor reset, which JsonPublish and GeometryToRows treat as the clause being
	/// absent.
	/// </summary>
	protected SqlExpr OnExpression(in Fragment<Token> s)
	{
		CursorForFragment<Token> cursor = default(CursorForFragment<Token>);
		int OnExpressionMark = 0;
		Token onKeyword = null;
		SqlExpr expression = null;
		if (s.MλAlloc(ref cursor))
		{
			OnExpressionMark = cursor.c.RootIndex;
			if (cursor.c.MoveNext())
			{
				if (cursor.c.Value is null || !cursor.c.Value.MλMatch<RObjectType>(AnsiTokens._ON, this, default(RObjectType)))
				{
					MλFailed(cursor.c.Value);
				}
				else
				{
					MλMatched(cursor.c.Value);
					onKeyword = cursor.c.Value;
					cursor.c.Save();
					Fragment<Token> fragment = cursor.c.CreateFragment();
					SqlExpr result = Expression(ref fragment);
					if (ObjectFailTest.MλIsFail<SqlExpr>(result))
					{
						cursor.c.Rollback();
					}
					else
					{
						cursor.c.Sync();
						cursor.c.Commit();
						expression = result;
						cursor.c.SyncParent();
						return CreateOnExpression(onKeyword, expression);
					}
				}
			}
		}
		cursor.c.Reset(OnExpressionMark);
		return null;
	}

	/// <summary>
	/// Matches USING followed by one or more UsingSpec entries, read greedily until one fails; with
	/// no entry at all the rule returns null. For example, "USING a(1) b(2)" ends with specs
	/// holding two items and count equal to 2.
	/// </summary>
	protected TdUsingNameValues UsingNameValues(in Fragment<Token> s)
	{
		CursorForFragment<Token> cursor = default(CursorForFragment<Token>);
		int UsingNameValuesMark = 0;
		Token usingKeyword = null;
		TdUsingSpec spec = null;
		IList<TdUsingSpec> specs = null;
		int count = 0;
		if (s.MλAlloc(ref cursor))
		{
			UsingNameValuesMark = cursor.c.RootIndex;
			if (cursor.c.MoveNext())
			{
				if (cursor.c.Value is null || !cursor.c.Value.MλMatch<RObjectType>(AnsiTokens._USING, this, default(RObjectType)))
				{
					MλFailed(cursor.c.Value);
				}
				else
				{
					MλMatched(cursor.c.Value);
					usingKeyword = cursor.c.Value;
					bool matchedAny = false;
					while (true)
					{
						// Each iteration checkpoints before UsingSpec, so a failed attempt rolls
						// back to just after the last accepted spec, which is where the list ends.
						cursor.c.Save();
						Fragment<Token> fragment = cursor.c.CreateFragment();
						spec = UsingSpec(in fragment);
						if (ObjectFailTest.MλIsFail<TdUsingSpec>(spec))
						{
							cursor.c.Rollback();
							break;
						}
						cursor.c.Sync();
						cursor.c.Commit();
						// AddBinding receives specs by ref, starting from null; count follows its
						// size after each addition and is the length SetLength applies below.
						RuntimeOps.AddBinding<TdUsingSpec, TdUsingSpec>(ref specs, spec);
						matchedAny = true;
						count = specs == null ? 0 : specs.Count;
					}
					if (matchedAny)
					{
						RuntimeOps.SetLength<TdUsingSpec>(specs, count);
						cursor.c.SyncParent();
						return CreateUsingNameValues(usingKeyword, specs);
					}
				}
			}
		}
		cursor.c.Reset(UsingNameValuesMark);
		return null;
	}

	/// <summary>
	/// Two alternatives are tried in order on the same fragment s: a Name then '(' expression list
	/// ')', or the STOREDAS keyword then '(' expression list ')'. Both return through
	/// CreateUsingSpec.
	/// </summary>
	protected TdUsingSpec UsingSpec(in Fragment<Token> s)
	{
		CursorForFragment<Token> cursor = default(CursorForFragment<Token>);
		int UsingSpecMark = 0;
		SqlName functionName = null;
		Token lpar = null;
		IList<SqlExpr> listExpr = null;
		IList<Token> listToken = null;
		Token rpar = null;
		Fragment<Token> fragment;
		if (s.MλAlloc(ref cursor))
		{
			UsingSpecMark = cursor.c.RootIndex;
			cursor.c.Save();
			fragment = cursor.c.CreateFragment();
			SqlName nameResult = Name(ref fragment);
			if (ObjectFailTest.MλIsFail<SqlName>(nameResult))
			{
				cursor.c.Rollback();
			}
			else
			{
				cursor.c.Sync();
				cursor.c.Commit();
				functionName = nameResult;
				if (cursor.c.MoveNext())
				{
					if (cursor.c.Value is null || !cursor.c.Value.MλMatch<RObjectType>(AnsiTokens._LPAR, this, default(RObjectType)))
					{
						MλFailed(cursor.c.Value);
					}
					else
					{
						MλMatched(cursor.c.Value);
						lpar = cursor.c.Value;
						cursor.c.Save();
						fragment = cursor.c.CreateFragment();
						// ExpressionList reports success through its bool result and its items
						// through out parameters. The attempt fails if the call fails or if
						// listExpr is a fail value, and only otherwise is the checkpoint
						// committed.
						bool listFailed = NullableFailTest.MλIsFail<bool>(ExpressionList(ref fragment, out listExpr, out listToken));
						if (!listFailed)
						{
							cursor.c.Sync();
							listFailed = ObjectFailTest.MλIsFail<IList<SqlExpr>>(listExpr);
						}
						if (listFailed)
						{
							cursor.c.Rollback();
						}
						else
						{
							cursor.c.Commit();
							if (cursor.c.MoveNext())
							{
								if (cursor.c.Value is null || !cursor.c.Value.MλMatch<RObjectType>(AnsiTokens._RPAR, this, default(RObjectType)))
								{
									MλFailed(cursor.c.Value);
								}
								else
								{
									MλMatched(cursor.c.Value);
									rpar = cursor.c.Value;
									cursor.c.SyncParent();
									return CreateUsingSpec(functionName, lpar, listExpr, listToken, rpar);
								}
							}
						}
					}
				}
			}
		}
		// Reset to the mark before the second alternative, which allocates a fresh cursor from s
		// so that the STOREDAS form starts from the same token as the name form.
		cursor.c.Reset(UsingSpecMark);

		Token storedAsKeyword = null;
		Token lpar_1 = null;
		IList<SqlExpr> listExpr_1 = null;
		IList<Token> listToken_1 = null;
		Token rpar_1 = null;
		if (s.MλAlloc(ref cursor))
		{
			UsingSpecMark = cursor.c.RootIndex;
			if (cursor.c.MoveNext())
			{
				if (cursor.c.Value is null || !cursor.c.Value.MλMatch<RObjectType>(Tokens._STOREDAS, this, default(RObjectType)))
				{
					MλFailed(cursor.c.Value);
				}
				else
				{
					MλMatched(cursor.c.Value);
					storedAsKeyword = cursor.c.Value;
					if (cursor.c.MoveNext())
					{
						if (cursor.c.Value is null || !cursor.c.Value.MλMatch<RObjectType>(AnsiTokens._LPAR, this, default(RObjectType)))
						{
							MλFailed(cursor.c.Value);
						}
						else
						{
							MλMatched(cursor.c.Value);
							lpar_1 = cursor.c.Value;
							cursor.c.Save();
							fragment = cursor.c.CreateFragment();
							bool listFailed = NullableFailTest.MλIsFail<bool>(ExpressionList(ref fragment, out listExpr_1, out listToken_1));
							if (!listFailed)
							{
								cursor.c.Sync();
								listFailed = ObjectFailTest.MλIsFail<IList<SqlExpr>>(listExpr_1);
							}
							if (listFailed)
							{
								cursor.c.Rollback();
							}
							else
							{
								cursor.c.Commit();
								if (cursor.c.MoveNext())
								{
									if (cursor.c.Value is null || !cursor.c.Value.MλMatch<RObjectType>(AnsiTokens._RPAR, this, default(RObjectType)))
									{
										MλFailed(cursor.c.Value);
									}
									else
									{
										MλMatched(cursor.c.Value);
										rpar_1 = cursor.c.Value;
										cursor.c.SyncParent();
										// The STOREDAS keyword is wrapped by CreateSimpleName, so
										// both alternatives give CreateUsingSpec a name in the
										// same position.
										return CreateUsingSpec(CreateSimpleName(storedAsKeyword), lpar_1, listExpr_1, listToken_1, rpar_1);
									}
								}
							}
						}
					}
				}
			}
		}
		cursor.c.Reset(UsingSpecMark);
		return null;
	}

	/// <summary>
	/// Matches an Expression followed by a required NullTreatment. An expression without one does
	/// not match, and the rule returns null with the cursor reset.
	/// </summary>
	protected SqlExpr ExprWithNullTreatment(in Fragment<Token> s)
	{
		CursorForFragment<Token> cursor = default(CursorForFragment<Token>);
		int ExprWithNullTreatmentMark = 0;
		SqlExpr expression = null;
		SqlNullTreatment nullTreatment = null;
		if (s.MλAlloc(ref cursor))
		{
			ExprWithNullTreatmentMark = cursor.c.RootIndex;
			cursor.c.Save();
			Fragment<Token> fragment = cursor.c.CreateFragment();
			SqlExpr expressionResult = Expression(ref fragment);
			if (ObjectFailTest.MλIsFail<SqlExpr>(expressionResult))
			{
				cursor.c.Rollback();
			}
			else
			{
				cursor.c.Sync();
				cursor.c.Commit();
				expression = expressionResult;
				cursor.c.Save();
				fragment = cursor.c.CreateFragment();
				SqlNullTreatment nullTreatmentResult = NullTreatment(ref fragment);
				if (ObjectFailTest.MλIsFail<SqlNullTreatment>(nullTreatmentResult))
				{
					cursor.c.Rollback();
				}
				else
				{
					cursor.c.Sync();
					cursor.c.Commit();
					nullTreatment = nullTreatmentResult;
					cursor.c.SyncParent();
					return CreateExprWithNullTreatment(expression, nullTreatment);
				}
			}
		}
		cursor.c.Reset(ExprWithNullTreatmentMark);
		return null;
	}
}
