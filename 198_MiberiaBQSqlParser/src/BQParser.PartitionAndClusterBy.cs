/*
 * Recognises partition expression forms and the cluster-by clause by ordered backtracking over a
 * token fragment. PartitionExpression tries, in order, a lone _PARTITIONDATE token, DATE(body), a
 * truncation call, a _RANGEBUCKET call with a parenthesized argument, and a bare column name, and
 * returns the first that matches or null. The body inside DATE(...) and inside the truncation call
 * comes from PartitionBody: either the _PARTITIONTIME token or a column name. Each method takes
 * its own cursor from the given fragment and calls SyncParent before every non-null return; every
 * path that returns null first resets to the root index it recorded. TruncPartition and ClusterBy
 * loop over alternatives and use bits of setCounter to remember which ones they have tried, so
 * that each is attempted once before giving up.
 */
using System;
using System.Collections.Generic;
using Zenletia.Common;
using Zenletia.Common.AST;
using Zenletia.Common.Tools.Parser;
using Zenletia.Parsers.Coco;
using Zenletia.Matchine.Runtime;
using Zenletia.Matchine.Runtime.Collections;
using BaseAST = Zenletia.Common.AST;
using Miberia.AnsiSql.AST;
using Miberia.AnsiSql.Parser;
using Miberia.BQ.Sql.Ast;
namespace Miberia.BQ.Sql.Parser
{
public partial class BQParser : Miberia.AnsiSql.Parser.SqlParser
{
/// <summary>
/// Ordered choice over five partition forms. The first alternative to succeed is returned
/// unchanged, so when two could match the same tokens the earlier one wins. Returns null when none
/// match.
/// </summary>
protected virtual Miberia.BQ.Sql.Ast.IBQPartitionExpr PartitionExpression(in Fragment<Zenletia.Parsers.Coco.Token> s)
{
	CursorForFragment<Zenletia.Parsers.Coco.Token> cursor = default(CursorForFragment<Zenletia.Parsers.Coco.Token>);
	int rootIndex = 0;
	Fragment<Zenletia.Parsers.Coco.Token> fragment;
	if (s.MλAlloc(ref cursor))
	{
		rootIndex = cursor.c.RootIndex;
		// A sub-rule gets a child fragment made after Save. A failed result is undone with
		// Rollback; a good one is kept by Sync and Commit and then passed up to this method's
		// caller by SyncParent.
		cursor.c.Save();
		fragment = cursor.c.CreateFragment();
		Miberia.BQ.Sql.Ast.BQPartitionDate partitionDate = PartitionDate(in fragment);
		if (Zenletia.Matchine.Runtime.FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail<Miberia.BQ.Sql.Ast.BQPartitionDate>(partitionDate))
		{
			cursor.c.Rollback();
		}
		else
		{
			cursor.c.Sync();
			cursor.c.Commit();
			cursor.c.SyncParent();
			return partitionDate;
		}
	}
	// Resetting to the recorded root index before the next alternative makes it start at the same
	// token as the one before it.
	cursor.c.Reset(rootIndex);
	if (s.MλAlloc(ref cursor))
	{
		rootIndex = cursor.c.RootIndex;
		cursor.c.Save();
		fragment = cursor.c.CreateFragment();
		Miberia.BQ.Sql.Ast.BQDatePartition datePartition = DatePartition(in fragment);
		if (Zenletia.Matchine.Runtime.FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail<Miberia.BQ.Sql.Ast.BQDatePartition>(datePartition))
		{
			cursor.c.Rollback();
		}
		else
		{
			cursor.c.Sync();
			cursor.c.Commit();
			cursor.c.SyncParent();
			return datePartition;
		}
	}
	cursor.c.Reset(rootIndex);
	if (s.MλAlloc(ref cursor))
	{
		rootIndex = cursor.c.RootIndex;
		cursor.c.Save();
		fragment = cursor.c.CreateFragment();
		Miberia.BQ.Sql.Ast.BQTruncPartition truncPartition = TruncPartition(in fragment);
		if (Zenletia.Matchine.Runtime.FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail<Miberia.BQ.Sql.Ast.BQTruncPartition>(truncPartition))
		{
			cursor.c.Rollback();
		}
		else
		{
			cursor.c.Sync();
			cursor.c.Commit();
			cursor.c.SyncParent();
			return truncPartition;
		}
	}
	cursor.c.Reset(rootIndex);
	if (s.MλAlloc(ref cursor))
	{
		rootIndex = cursor.c.RootIndex;
		cursor.c.Save();
		fragment = cursor.c.CreateFragment();
		Miberia.BQ.Sql.Ast.BQRangeBucketPartition rangeBucket = RangeBucket(in fragment);
		if (Zenletia.Matchine.Runtime.FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail<Miberia.BQ.Sql.Ast.BQRangeBucketPartition>(rangeBucket))
		{
			cursor.c.Rollback();
		}
		else
		{
			cursor.c.Sync();
			cursor.c.Commit();
			cursor.c.SyncParent();
			return rangeBucket;
		}
	}
	cursor.c.Reset(rootIndex);
	if (s.MλAlloc(ref cursor))
	{
		rootIndex = cursor.c.RootIndex;
		cursor.c.Save();
		fragment = cursor.c.CreateFragment();
		// The plain column name is the final fallback.
		Miberia.BQ.Sql.Ast.BQPartitionColumn partitionColumn = PartitionColumn(in fragment);
		if (Zenletia.Matchine.Runtime.FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail<Miberia.BQ.Sql.Ast.BQPartitionColumn>(partitionColumn))
		{
			cursor.c.Rollback();
		}
		else
		{
			cursor.c.Sync();
			cursor.c.Commit();
			cursor.c.SyncParent();
			return partitionColumn;
		}
	}
	cursor.c.Reset(rootIndex);
	return null;
}
/// <summary>
/// Matches exactly one token, _PARTITIONDATE, and wraps it with CreatePartitionDate. An empty
/// fragment or any other token yields null after Reset.
/// </summary>
protected virtual Miberia.BQ.Sql.Ast.BQPartitionDate PartitionDate(in Fragment<Zenletia.Parsers.Coco.Token> s)
{
	CursorForFragment<Zenletia.Parsers.Coco.Token> cursor = default(CursorForFragment<Zenletia.Parsers.Coco.Token>);
	int rootIndex = 0;
	if (s.MλAlloc(ref cursor))
	{
		rootIndex = cursor.c.RootIndex;
		if (cursor.c.MoveNext())
		{
			// A null token counts as a mismatch, and MλFailed is still called with it.
			if (cursor.c.Value == null || !cursor.c.Value.MλMatch(Tokens._PARTITIONDATE, this, default(Zenletia.Matchine.Runtime.Matcher.RObjectType)))
			{
				MλFailed(cursor.c.Value);
			}
			else
			{
				MλMatched(cursor.c.Value);
				Zenletia.Parsers.Coco.Token partitionDateToken = cursor.c.Value;
				cursor.c.SyncParent();
				return CreatePartitionDate(partitionDateToken);
			}
		}
	}
	cursor.c.Reset(rootIndex);
	return null;
}
/// <summary>
/// Parses DATE ( body ) in sequence. Each token is checked only after the previous one matched, and
/// any break in the chain drops through to the single Reset at the end. All four pieces, including
/// the tokens, go to CreateDatePartition.
/// </summary>
protected virtual Miberia.BQ.Sql.Ast.BQDatePartition DatePartition(in Fragment<Zenletia.Parsers.Coco.Token> s)
{
	CursorForFragment<Zenletia.Parsers.Coco.Token> cursor = default(CursorForFragment<Zenletia.Parsers.Coco.Token>);
	int rootIndex = 0;
	if (s.MλAlloc(ref cursor))
	{
		rootIndex = cursor.c.RootIndex;
		if (cursor.c.MoveNext())
		{
			if (cursor.c.Value == null || !cursor.c.Value.MλMatch(Miberia.AnsiSql.Parser.Tokens._DATE, this, default(Zenletia.Matchine.Runtime.Matcher.RObjectType)))
			{
				MλFailed(cursor.c.Value);
			}
			else
			{
				MλMatched(cursor.c.Value);
				Zenletia.Parsers.Coco.Token dateToken = cursor.c.Value;
				if (cursor.c.MoveNext())
				{
					if (cursor.c.Value == null || !cursor.c.Value.MλMatch(Miberia.AnsiSql.Parser.Tokens._LPAR, this, default(Zenletia.Matchine.Runtime.Matcher.RObjectType)))
					{
						MλFailed(cursor.c.Value);
					}
					else
					{
						MλMatched(cursor.c.Value);
						Zenletia.Parsers.Coco.Token openParen = cursor.c.Value;
						cursor.c.Save();
						Fragment<Zenletia.Parsers.Coco.Token> fragment = cursor.c.CreateFragment();
						// The body goes through PartitionBody, so it is either _PARTITIONTIME or a
						// column name.
						Miberia.BQ.Sql.Ast.BQPartitionBody body = PartitionBody(in fragment);
						if (Zenletia.Matchine.Runtime.FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail<Miberia.BQ.Sql.Ast.BQPartitionBody>(body))
						{
							cursor.c.Rollback();
						}
						else
						{
							cursor.c.Sync();
							cursor.c.Commit();
							if (cursor.c.MoveNext())
							{
								if (cursor.c.Value == null || !cursor.c.Value.MλMatch(Miberia.AnsiSql.Parser.Tokens._RPAR, this, default(Zenletia.Matchine.Runtime.Matcher.RObjectType)))
								{
									MλFailed(cursor.c.Value);
								}
								else
								{
									MλMatched(cursor.c.Value);
									Zenletia.Parsers.Coco.Token closeParen = cursor.c.Value;
									cursor.c.SyncParent();
									return CreateDatePartition(dateToken, openParen, body, closeParen);
								}
							}
						}
					}
				}
			}
		}
	}
	cursor.c.Reset(rootIndex);
	return null;
}
/// <summary>
/// Two alternatives: the _PARTITIONTIME token alone, or else a column name via PartitionColumn. The
/// token is tried first, so a matched _PARTITIONTIME token is never handed to PartitionColumn.
/// </summary>
protected virtual Miberia.BQ.Sql.Ast.BQPartitionBody PartitionBody(in Fragment<Zenletia.Parsers.Coco.Token> s)
{
	CursorForFragment<Zenletia.Parsers.Coco.Token> cursor = default(CursorForFragment<Zenletia.Parsers.Coco.Token>);
	int rootIndex = 0;
	if (s.MλAlloc(ref cursor))
	{
		rootIndex = cursor.c.RootIndex;
		if (cursor.c.MoveNext())
		{
			if (cursor.c.Value == null || !cursor.c.Value.MλMatch(Tokens._PARTITIONTIME, this, default(Zenletia.Matchine.Runtime.Matcher.RObjectType)))
			{
				MλFailed(cursor.c.Value);
			}
			else
			{
				MλMatched(cursor.c.Value);
				Zenletia.Parsers.Coco.Token partitionTimeToken = cursor.c.Value;
				cursor.c.SyncParent();
				return CreatePartitionTime(partitionTimeToken);
			}
		}
	}
	cursor.c.Reset(rootIndex);
	if (s.MλAlloc(ref cursor))
	{
		rootIndex = cursor.c.RootIndex;
		cursor.c.Save();
		Fragment<Zenletia.Parsers.Coco.Token> fragment = cursor.c.CreateFragment();
		Miberia.BQ.Sql.Ast.BQPartitionColumn column = PartitionColumn(in fragment);
		if (Zenletia.Matchine.Runtime.FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail<Miberia.BQ.Sql.Ast.BQPartitionColumn>(column))
		{
			cursor.c.Rollback();
		}
		else
		{
			cursor.c.Sync();
			cursor.c.Commit();
			cursor.c.SyncParent();
			return column;
		}
	}
	cursor.c.Reset(rootIndex);
	return null;
}
/// <summary>
/// Parses one name through Name, which takes the fragment by ref, and converts it with
/// CreateColumnName.
/// </summary>
protected virtual Miberia.BQ.Sql.Ast.BQPartitionColumn PartitionColumn(in Fragment<Zenletia.Parsers.Coco.Token> s)
{
	CursorForFragment<Zenletia.Parsers.Coco.Token> cursor = default(CursorForFragment<Zenletia.Parsers.Coco.Token>);
	int rootIndex = 0;
	if (s.MλAlloc(ref cursor))
	{
		rootIndex = cursor.c.RootIndex;
		cursor.c.Save();
		Fragment<Zenletia.Parsers.Coco.Token> fragment = cursor.c.CreateFragment();
		Miberia.AnsiSql.AST.SqlName name = Name(ref fragment);
		if (Zenletia.Matchine.Runtime.FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail<Miberia.AnsiSql.AST.SqlName>(name))
		{
			cursor.c.Rollback();
		}
		else
		{
			cursor.c.Sync();
			cursor.c.Commit();
			cursor.c.SyncParent();
			return CreateColumnName(name);
		}
	}
	cursor.c.Reset(rootIndex);
	return null;
}
/// <summary>
/// Parses a call FUNC ( body , UNIT ). FUNC is _DATETIMETRUNC, _DATETRUNC or _TIMESTAMPTRUNC, and
/// UNIT is DAY, HOUR, MONTH or YEAR. Bits 8 and 16 of setCounter mark _DATETRUNC and
/// _TIMESTAMPTRUNC as tried, and bits 1, 2 and 4 mark HOUR, MONTH and YEAR. _DATETIMETRUNC and DAY
/// are tested outside the loops and need no bit.
/// </summary>
protected virtual Miberia.BQ.Sql.Ast.BQTruncPartition TruncPartition(in Fragment<Zenletia.Parsers.Coco.Token> s)
{
	CursorForFragment<Zenletia.Parsers.Coco.Token> cursor = default(CursorForFragment<Zenletia.Parsers.Coco.Token>);
	uint setCounter = 0u;
	int rootIndex = 0;
	Zenletia.Parsers.Coco.Token truncToken = null;
	Zenletia.Parsers.Coco.Token openParen = null;
	Miberia.BQ.Sql.Ast.BQPartitionBody body = null;
	Zenletia.Parsers.Coco.Token comma = null;
	Zenletia.Parsers.Coco.Token unitToken = null;
	Zenletia.Parsers.Coco.Token closeParen = null;
	bool allocated = s.MλAlloc(ref cursor);
	bool functionMatched = false;
	bool inUnits = !allocated;
	if (allocated)
	{
		rootIndex = cursor.c.RootIndex;
		if (!cursor.c.MoveNext())
		{
			// With no first token there is nothing to test, so it returns at once.
			cursor.c.Reset(rootIndex);
			return null;
		}
		// Marks the function-name token. After each failed function attempt, Restore returns here
		// so the next name is tested on the same token.
		cursor.c.Save();
		setCounter &= ~(8u | 16u); // reset set counter
		// On a miss the cursor stays on this token, and the loop tries the other function names on
		// it.
		functionMatched = cursor.c.Value != null && cursor.c.Value.MλMatch(Tokens._DATETIMETRUNC, this, default(Zenletia.Matchine.Runtime.Matcher.RObjectType));
		if (functionMatched)
		{
			MλMatched(cursor.c.Value);
		}
		else
		{
			MλFailed(cursor.c.Value);
		}
	}
	// Outer loop, one pass per function name. A pass with functionMatched parses the rest of the
	// call; otherwise it only picks the next untried name and continues.
	while (true)
	{
		if (functionMatched || inUnits)
		{
			bool unitMatched = false;
			// On the first entry to the unit loop the cursor already sits on the unit token, so no
			// Restore is needed. restoreUnit turns true only after a unit matched but no )
			// followed.
			bool restoreUnit = inUnits;
			if (functionMatched)
			{
				truncToken = cursor.c.Value;
				if (cursor.c.MoveNext())
				{
					if (cursor.c.Value == null || !cursor.c.Value.MλMatch(Miberia.AnsiSql.Parser.Tokens._LPAR, this, default(Zenletia.Matchine.Runtime.Matcher.RObjectType)))
					{
						MλFailed(cursor.c.Value);
					}
					else
					{
						MλMatched(cursor.c.Value);
						openParen = cursor.c.Value;
						cursor.c.Save();
						Fragment<Zenletia.Parsers.Coco.Token> fragment = cursor.c.CreateFragment();
						Miberia.BQ.Sql.Ast.BQPartitionBody parsedBody = PartitionBody(in fragment);
						if (Zenletia.Matchine.Runtime.FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail<Miberia.BQ.Sql.Ast.BQPartitionBody>(parsedBody))
						{
							cursor.c.Rollback();
						}
						else
						{
							cursor.c.Sync();
							cursor.c.Commit();
							body = parsedBody;
							if (cursor.c.MoveNext())
							{
								if (cursor.c.Value == null || !cursor.c.Value.MλMatch(Miberia.AnsiSql.Parser.Tokens._COMMA, this, default(Zenletia.Matchine.Runtime.Matcher.RObjectType)))
								{
									MλFailed(cursor.c.Value);
								}
								else
								{
									MλMatched(cursor.c.Value);
									comma = cursor.c.Value;
									if (cursor.c.MoveNext())
									{
										// Marks the unit token so each unit alternative can be
										// retried on it.
										cursor.c.Save();
										// Clearing the unit bits lets HOUR, MONTH and YEAR be
										// tried again for each function name that gets this far.
										setCounter &= ~(1u | 2u | 4u); // reset set counter
										unitMatched = cursor.c.Value != null && cursor.c.Value.MλMatch(Miberia.AnsiSql.Parser.Tokens._DAY, this, default(Zenletia.Matchine.Runtime.Matcher.RObjectType));
										if (unitMatched)
										{
											MλMatched(cursor.c.Value);
										}
										else
										{
											MλFailed(cursor.c.Value);
										}
										// Set only when a token follows the comma. If the call
										// breaks off earlier, the unit loop is skipped and the
										// pass goes straight to Restore.
										inUnits = true;
									}
								}
							}
						}
					}
				}
			}
			if (inUnits)
			{
				// Each continue re-enters with unitMatched true and checks for ) after the unit
				// token. For a unit of MONTH: DAY failed after the comma, bit 1 is set and HOUR
				// fails, then bit 2 is set and MONTH matches. The loop stores MONTH as unitToken
				// and returns once ) follows.
				while (true)
				{
					if (unitMatched)
					{
						unitToken = cursor.c.Value;
						if (cursor.c.MoveNext())
						{
							if (cursor.c.Value == null || !cursor.c.Value.MλMatch(Miberia.AnsiSql.Parser.Tokens._RPAR, this, default(Zenletia.Matchine.Runtime.Matcher.RObjectType)))
							{
								MλFailed(cursor.c.Value);
							}
							else
							{
								MλMatched(cursor.c.Value);
								closeParen = cursor.c.Value;
								cursor.c.SyncParent();
								return CreateTruncPartition(truncToken, openParen, body, comma, unitToken, closeParen);
							}
						}
						restoreUnit = true;
					}
					if (restoreUnit)
					{
						cursor.c.Restore();
					}
					unitMatched = false;
					if ((setCounter & 1u) == 0u)
					{
						setCounter |= 1u;
						unitMatched = cursor.c.Value != null && cursor.c.Value.MλMatch(Miberia.AnsiSql.Parser.Tokens._HOUR, this, default(Zenletia.Matchine.Runtime.Matcher.RObjectType));
						if (unitMatched)
						{
							MλMatched(cursor.c.Value);
							continue;
						}
						MλFailed(cursor.c.Value);
					}
					if ((setCounter & 2u) == 0u)
					{
						setCounter |= 2u;
						unitMatched = cursor.c.Value != null && cursor.c.Value.MλMatch(Miberia.AnsiSql.Parser.Tokens._MONTH, this, default(Zenletia.Matchine.Runtime.Matcher.RObjectType));
						if (unitMatched)
						{
							MλMatched(cursor.c.Value);
							continue;
						}
						MλFailed(cursor.c.Value);
					}
					if ((setCounter & 4u) == 0u)
					{
						setCounter |= 4u;
						unitMatched = cursor.c.Value != null && cursor.c.Value.MλMatch(Miberia.AnsiSql.Parser.Tokens._YEAR, this, default(Zenletia.Matchine.Runtime.Matcher.RObjectType));
						if (unitMatched)
						{
							MλMatched(cursor.c.Value);
							continue;
						}
						MλFailed(cursor.c.Value);
					}
					break;
				}
				// All units are tried. Rollback drops the unit mark, and the Restore below goes
				// back to the function-name token.
				cursor.c.Rollback();
			}
			cursor.c.Restore();
			inUnits = false;
		}
		functionMatched = false;
		// The remaining function names are tested on the restored token, or on the current one
		// after a miss. A match continues the outer loop, which then parses the call.
		if ((setCounter & 8u) == 0u)
		{
			setCounter |= 8u;
			functionMatched = cursor.c.Value != null && cursor.c.Value.MλMatch(Tokens._DATETRUNC, this, default(Zenletia.Matchine.Runtime.Matcher.RObjectType));
			if (functionMatched)
			{
				MλMatched(cursor.c.Value);
				continue;
			}
			MλFailed(cursor.c.Value);
		}
		if ((setCounter & 16u) == 0u)
		{
			setCounter |= 16u;
			functionMatched = cursor.c.Value != null && cursor.c.Value.MλMatch(Tokens._TIMESTAMPTRUNC, this, default(Zenletia.Matchine.Runtime.Matcher.RObjectType));
			if (functionMatched)
			{
				MλMatched(cursor.c.Value);
				continue;
			}
			MλFailed(cursor.c.Value);
		}
		break;
	}
	// No function name led to a full call, so the mark from the start is dropped and the cursor is
	// reset.
	cursor.c.Rollback();
	cursor.c.Reset(rootIndex);
	return null;
}
/// <summary>
/// Parses _RANGEBUCKET followed by one expression. The result is accepted only when that expression
/// is a SqlParenthesizedExpr, which becomes the arguments node.
/// </summary>
protected virtual Miberia.BQ.Sql.Ast.BQRangeBucketPartition RangeBucket(in Fragment<Zenletia.Parsers.Coco.Token> s)
{
	CursorForFragment<Zenletia.Parsers.Coco.Token> cursor = default(CursorForFragment<Zenletia.Parsers.Coco.Token>);
	int rootIndex = 0;
	if (s.MλAlloc(ref cursor))
	{
		rootIndex = cursor.c.RootIndex;
		if (cursor.c.MoveNext())
		{
			if (cursor.c.Value == null || !cursor.c.Value.MλMatch(Tokens._RANGEBUCKET, this, default(Zenletia.Matchine.Runtime.Matcher.RObjectType)))
			{
				MλFailed(cursor.c.Value);
			}
			else
			{
				MλMatched(cursor.c.Value);
				Zenletia.Parsers.Coco.Token rangeBucketToken = cursor.c.Value;
				cursor.c.Save();
				Fragment<Zenletia.Parsers.Coco.Token> fragment = cursor.c.CreateFragment();
				Miberia.AnsiSql.AST.SqlExpr expression = Expression(ref fragment);
				if (Zenletia.Matchine.Runtime.FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail<Miberia.AnsiSql.AST.SqlExpr>(expression))
				{
					cursor.c.Rollback();
				}
				else
				{
					cursor.c.Sync();
					cursor.c.Commit();
					// An expression that parses but is not parenthesized still fails: control
					// drops to Reset even though the fragment was committed.
					if (expression is Miberia.AnsiSql.AST.SqlParenthesizedExpr arguments)
					{
						cursor.c.SyncParent();
						return CreateRangeBucketPartition(rangeBucketToken, arguments);
					}
				}
			}
		}
	}
	cursor.c.Reset(rootIndex);
	return null;
}
/// <summary>
/// Parses the cluster start, BY, and a comma-separated list of at least one expression, optionally
/// wrapped in parentheses that must come as a pair. Bit 2 of setCounter marks the
/// no-opening-parenthesis retry as done, and bit 1 marks the no-closing-parenthesis retry.
/// openParenBefore and closeParenBefore hold the values restored on those retries.
/// </summary>
protected override Miberia.AnsiSql.AST.SqlClusterBy ClusterBy(in Fragment<Zenletia.Parsers.Coco.Token> s)
{
	CursorForFragment<Zenletia.Parsers.Coco.Token> cursor = default(CursorForFragment<Zenletia.Parsers.Coco.Token>);
	uint setCounter = 0u;
	int columnsStart = 0;
	int rootIndex = 0;
	Miberia.AnsiSql.AST.SqlClusterStart clusterStart = null;
	Zenletia.Parsers.Coco.Token byToken = null;
	Zenletia.Parsers.Coco.Token openParen = null;
	System.Collections.Generic.IList<Miberia.AnsiSql.AST.SqlExpr> columns = null;
	System.Collections.Generic.IList<Zenletia.Parsers.Coco.Token> commas = null;
	Zenletia.Matchine.Runtime.Collections.Slice<Zenletia.Parsers.Coco.Token> columnsSlice = default(Zenletia.Matchine.Runtime.Collections.Slice<Zenletia.Parsers.Coco.Token>);
	Zenletia.Parsers.Coco.Token closeParen = null;
	Zenletia.Parsers.Coco.Token closeParenBefore = closeParen;
	Zenletia.Parsers.Coco.Token openParenBefore = openParen;
	Fragment<Zenletia.Parsers.Coco.Token> fragment;
	bool allocated = s.MλAlloc(ref cursor);
	bool parseColumns = false;
	bool inCloseAlternatives = !allocated;
	if (allocated)
	{
		rootIndex = cursor.c.RootIndex;
		cursor.c.Save();
		fragment = cursor.c.CreateFragment();
		// Failure of the start, or of BY after it, returns at once; only the parentheses are
		// backtracked.
		Miberia.AnsiSql.AST.SqlClusterStart parsedStart = ClusterStart(ref fragment);
		if (Zenletia.Matchine.Runtime.FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail<Miberia.AnsiSql.AST.SqlClusterStart>(parsedStart))
		{
			cursor.c.Rollback();
			cursor.c.Reset(rootIndex);
			return null;
		}
		cursor.c.Sync();
		cursor.c.Commit();
		clusterStart = parsedStart;
		if (!cursor.c.MoveNext())
		{
			cursor.c.Reset(rootIndex);
			return null;
		}
		if (cursor.c.Value == null || !cursor.c.Value.MλMatch(Miberia.AnsiSql.Parser.Tokens._BY, this, default(Zenletia.Matchine.Runtime.Matcher.RObjectType)))
		{
			MλFailed(cursor.c.Value);
			cursor.c.Reset(rootIndex);
			return null;
		}
		MλMatched(cursor.c.Value);
		byToken = cursor.c.Value;
		// Marks the position after BY. The no-parenthesis retry at the bottom of the outer loop
		// restores to it.
		cursor.c.Save();
		if (!cursor.c.MoveNext())
		{
			// With no token after BY, the opening parenthesis counts as absent and its retry is
			// marked as done.
			setCounter |= 2u;
			parseColumns = true;
		}
		else
		{
			setCounter &= ~2u; // reset set counter
			openParenBefore = openParen;
			if (cursor.c.Value != null && cursor.c.Value.MλMatch(Miberia.AnsiSql.Parser.Tokens._LPAR, this, default(Zenletia.Matchine.Runtime.Matcher.RObjectType)))
			{
				MλMatched(cursor.c.Value);
				openParen = cursor.c.Value;
				parseColumns = true;
			}
			else
			{
				// Not a parenthesis, so parseColumns stays false. The first pass of the outer loop
				// then only runs the retry, which restores to after BY and parses the columns
				// without a parenthesis.
				MλFailed(cursor.c.Value);
			}
		}
	}
	while (true)
	{
		if (parseColumns || inCloseAlternatives)
		{
			bool checkPairing = false;
			if (parseColumns)
			{
				cursor.c.Save();
				fragment = cursor.c.CreateFragment();
				// Requires at least one expression with no upper bound, separated by _COMMA
				// tokens. The expressions go into columns and the separators into commas.
				if (Zenletia.Matchine.Runtime.FailTest.Nullable.MatcherOps.MλIsFail<bool>(base.Seq<Miberia.AnsiSql.AST.SqlExpr, BQParser>(this, ref fragment, (BQParser p, Fragment<Zenletia.Parsers.Coco.Token> s2) => p.Expression(ref s2), Miberia.AnsiSql.Parser.Tokens._COMMA, ref columns, ref commas, false, 1, int.MaxValue)))
				{
					cursor.c.Rollback();
				}
				else
				{
					cursor.c.Sync();
					cursor.c.Commit();
					// columnsStart, one past the current root index, is where CreateSlice later
					// starts columnsSlice.
					columnsStart = cursor.c.RootIndex + 1;
					cursor.c.Save();
					if (!cursor.c.MoveNext())
					{
						setCounter |= 1u;
						checkPairing = true;
					}
					else
					{
						setCounter &= ~1u; // reset set counter
						closeParenBefore = closeParen;
						// Without an opening parenthesis no ) is looked for, and checkPairing
						// stays false, so the inner loop goes straight to its retry.
						if (openParen != null)
						{
							if (cursor.c.Value != null && cursor.c.Value.MλMatch(Miberia.AnsiSql.Parser.Tokens._RPAR, this, default(Zenletia.Matchine.Runtime.Matcher.RObjectType)))
							{
								MλMatched(cursor.c.Value);
								closeParen = cursor.c.Value;
								checkPairing = true;
							}
							else
							{
								MλFailed(cursor.c.Value);
							}
						}
					}
					inCloseAlternatives = true;
				}
			}
			if (inCloseAlternatives)
			{
				while (true)
				{
					if (checkPairing)
					{
						cursor.c.CreateSlice(columnsStart, ref columnsSlice);
						// Parentheses must come as neither or both. For example, if ( was read but
						// no ) follows the list, this check fails. The retry then restores and
						// leaves closeParen unset, the check fails again, and the inner loop
						// breaks so the outer loop can try again without the (.
						if ((openParen == null && closeParen == null) || (openParen != null && closeParen != null))
						{
							cursor.c.SyncParent();
							return CreateClusterBy(clusterStart, byToken, openParen, columns, commas, closeParen);
						}
					}
					if ((setCounter & 1u) == 0u)
					{
						// Restore gives back the token read after the list, so it stays unconsumed
						// when closeParen is absent.
						cursor.c.Restore();
						setCounter |= 1u;
						closeParen = closeParenBefore;
						checkPairing = true;
						continue;
					}
					break;
				}
				// Drops the mark set after the list before the outer loop runs its own retry.
				cursor.c.Rollback();
			}
			inCloseAlternatives = false;
		}
		// Retry without the opening parenthesis: return to just after BY and parse the list from
		// there, so any ( there becomes part of the first expression's input.
		if ((setCounter & 2u) == 0u)
		{
			cursor.c.Restore();
			setCounter |= 2u;
			openParen = openParenBefore;
			parseColumns = true;
			continue;
		}
		break;
	}
	// Both parenthesis alternatives failed, so the mark made after BY is dropped and the cursor is
	// reset.
	cursor.c.Rollback();
	cursor.c.Reset(rootIndex);
	return null;
}
}}
