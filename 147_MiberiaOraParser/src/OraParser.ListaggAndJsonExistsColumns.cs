/*
 * Backtracking recognizers for SQL grammar rules: suffixes after a function call, the TRUNCATE
 * part of a LISTAGG overflow clause, WITHIN GROUP, JSON EXISTS and value column definitions, and
 * an ON EMPTY/ERROR behavior. Each method allocates a cursor over its token fragment and wraps
 * every sub-rule call in Save, then Sync and Commit on success or Rollback on failure. A
 * successful rule calls SyncParent and builds its node with a Create factory; a failed one Resets
 * to its root index and returns null. Each optional part has a flag bit that is cleared before the
 * part is tried. A skip label sets that bit, restores the checkpoint and resumes at the next part,
 * and the skip labels are chained in reverse order, so a later part that can't match falls back to
 * the previous option's skip.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using System.Collections.Generic;
using System.Linq;
using System.IO;
using Zenletia.Common.AST;
using Zenletia.Common.Tools.Parser;
using Zenletia.Parsers.Coco;
using Zenletia.Matchine.Runtime;
using Zenletia.Matchine.Runtime.Matcher;
using Zenletia.Matchine.Runtime.Collections;
using static Zenletia.Matchine.Runtime.FailTest.AnyTypeButStructMatch.MatcherOps;

using Miberia.AnsiSql.AST;
using Miberia.AnsiSql.Parser;
using Miberia.Ora.Sql.Ast;

namespace Miberia.Ora.Parser
{
	public partial class OraParser : SqlParser
	{
		#region post function

		/// <summary>
		/// Tries four sub-rules in a fixed order and returns the first that does not fail, so an
		/// earlier alternative that matches hides any later one.
		/// </summary>
		protected override ISqlPostFunction PostFunction(in Fragment<Token> s)
		{
			var cursor = new CursorForFragment<Token>();
			var rootIndex = 0;

			// over (partition by) or over (order by)
			if (s.MλAlloc(ref cursor))
			{
				// rootIndex is taken from each allocation so that the Reset after a failed attempt
				// puts the cursor back where this rule began before the next alternative allocates
				// again.
				rootIndex = cursor.c.RootIndex;
				// Checkpoint before the sub-rule: Rollback drops it on failure, while Sync and
				// Commit keep the tokens the sub-rule consumed.
				cursor.c.Save();
				var partitionClause = this.OverPartitionClause(cursor.c.CreateFragment());
				if (partitionClause.MλIsFail())
					cursor.c.Rollback();
				else
				{
					cursor.c.Sync();
					cursor.c.Commit();
					var result = partitionClause;
					// SyncParent passes the consumed position up to the caller's fragment before
					// returning.
					cursor.c.SyncParent();
					return result;
				}
			}
			cursor.c.Reset(rootIndex);

			// over ( analytic clause )
			if (s.MλAlloc(ref cursor))
			{
				rootIndex = cursor.c.RootIndex;
				cursor.c.Save();
				var analyticClause = this.OverAnalyticClause(cursor.c.CreateFragment());
				if (analyticClause.MλIsFail())
					cursor.c.Rollback();
				else
				{
					cursor.c.Sync();
					cursor.c.Commit();
					var result = analyticClause;
					cursor.c.SyncParent();
					return result;
				}
			}
			cursor.c.Reset(rootIndex);

			// keep_dense_rank
			if (s.MλAlloc(ref cursor))
			{
				rootIndex = cursor.c.RootIndex;
				cursor.c.Save();
				var keepDenseRank = this.KeepDenseRank(cursor.c.CreateFragment());
				if (keepDenseRank.MλIsFail())
					cursor.c.Rollback();
				else
				{
					cursor.c.Sync();
					cursor.c.Commit();
					var result = keepDenseRank;
					cursor.c.SyncParent();
					return result;
				}
			}
			cursor.c.Reset(rootIndex);

			// av ( analytic clause )
			if (s.MλAlloc(ref cursor))
			{
				rootIndex = cursor.c.RootIndex;
				cursor.c.Save();
				var avWindowClause = this.OverAvWindowClause(cursor.c.CreateFragment());
				if (avWindowClause.MλIsFail())
					cursor.c.Rollback();
				else
				{
					cursor.c.Sync();
					cursor.c.Commit();
					var result = avWindowClause;
					cursor.c.SyncParent();
					return result;
				}
			}
			cursor.c.Reset(rootIndex);

			// When none of the four match, the base parser's suffix rules get their turn.
			return base.PostFunction(in s);
		}

		#endregion
		#region ListaggOverflowTruncate

		/*
		<listagg overflow truncate> ::= 
			TRUNCATE [ <filter character string> ] 
			[ WITH | WITHOUT COUNT ]
		*/
		protected override SqlListaggOverflowTruncate ListaggOverflowTruncate(in Fragment<Token> s)
		{
			// TRUNCATE is required, while the filter literal and the count clause are each
			// optional. Bit 2 of flags marks the filter as skipped and bit 1 marks the count, so
			// each optional part is tried first with and then without.
			var cursor = new CursorForFragment<Token>();
			uint flags = 0;
			int rootIndex = 0;
			Token truncateToken = null;
			SqlLiteral literalResult = null;
			SqlLiteral filter = null;
			SqlWithOrWithoutCount countResult = null;
			SqlWithOrWithoutCount count = null;
			// savedCount and savedFilter hold the values from before an attempt, so a skip can put
			// them back.
			SqlWithOrWithoutCount savedCount = count;
			SqlLiteral savedFilter = filter;
			if (!s.MλAlloc(ref cursor))
				goto NoCount;
			rootIndex = cursor.c.RootIndex;

			// A missing token, or any token other than TRUNCATE, fails the whole rule, because
			// nothing before TRUNCATE is optional.
			if (!cursor.c.MoveNext())
				goto Fail;
			if (!(cursor.c.Value?.MλMatch(Tokens._TRUNCATE, this) ?? false))
			{
				MλFailed(cursor.c.Value);
				goto Fail;
			}
			MλMatched(cursor.c.Value);
			truncateToken = cursor.c.Value;

			// Outer checkpoint for the optional filter. The inner Save belongs to the Literal
			// call, and the skip branch's Restore returns to this outer one.
			cursor.c.Save();
			flags &= 0xfffffffd;
			savedFilter = filter;
			cursor.c.Save();
			literalResult = this.Literal(cursor.c.CreateFragment());
			if (literalResult.MλIsFail())
			{
				cursor.c.Rollback();
				// For example, with "TRUNCATE WITH COUNT", Literal fails on WITH. NoFilter then
				// leaves filter at its saved value, restores to just after TRUNCATE and jumps to
				// CountPart, where WITH COUNT matches.
				goto NoFilter;
			}
			cursor.c.Sync();
			cursor.c.Commit();
			filter = literalResult;
		CountPart:
			cursor.c.Save();
			flags &= 0xfffffffe;
			savedCount = count;
			cursor.c.Save();
			// For example, with "TRUNCATE 'x'", the literal matches and this call fails at the
			// end. NoCount then skips the count, so the rule still succeeds and count stays null.
			countResult = this.WithOrWithoutCount(cursor.c.CreateFragment());
			if (countResult.MλIsFail())
				cursor.c.Rollback();
			else
			{
				cursor.c.Sync();
				cursor.c.Commit();
				count = countResult;
				goto match_group_0;
			}
		NoCount:
			if ((flags & 1) == 0)
			{
				flags |= 1;
				cursor.c.Restore();
				count = savedCount;
				goto match_group_0;
			}
			cursor.c.Rollback();
		NoFilter:
			if ((flags & 2) == 0)
			{
				flags |= 2;
				cursor.c.Restore();
				filter = savedFilter;
				goto CountPart;
			}
			cursor.c.Rollback();
		Fail:
			cursor.c.Reset(rootIndex);
			goto Failure;
		match_group_0:
			cursor.c.SyncParent();
			// The factory receives null for any optional part that was skipped.
			return CreateListaggOverflowTruncate(truncateToken, filter, count);
		Failure:
			return null;
		}

		#endregion
		#region WithinGroup
		/*
		<within group> ::=
			WITHIN GROUP <left paren> <order by clause> <right paren>
		*/
		protected virtual SqlWithinGroup WithinGroup(in Fragment<Token> s)
		{
			// The WITHIN GROUP prefix is optional (bit 1 of flags marks it as skipped), while the
			// parenthesised ORDER BY is required, so "( ORDER BY x )" on its own is also accepted.
			var cursor = new CursorForFragment<Token>();
			uint flags = 0;
			int rootIndex = 0;
			Token withinToken = null;
			Token groupToken = null;
			Token leftParen = null;
			SqlOrderBy orderByResult = null;
			SqlOrderBy orderBy = null;
			Token rightParen = null;
			bf<Token, Token> saved = null;
			if (!s.MλAlloc(ref cursor))
				goto Fail;
			rootIndex = cursor.c.RootIndex;
			// Checkpoint before the prefix; the Fail branch restores it so that the parenthesis
			// part can be retried from here without the prefix.
			cursor.c.Save();
			// With no token left, the prefix is marked as skipped, and the parenthesis part that
			// follows then fails for lack of a token.
			if (!cursor.c.MoveNext())
				flags |= 1;
			else
			{
				flags &= 0xfffffffe;
				// The token values from before the match are kept in saved, so the skip branch can
				// restore them.
				saved = new bf<Token, Token>(groupToken, withinToken);
				if (!(cursor.c.Value?.MλMatch(Tokens._WITHIN, this) ?? false))
				{
					MλFailed(cursor.c.Value);
					goto Fail;
				}
				MλMatched(cursor.c.Value);
				withinToken = cursor.c.Value;
				if (!cursor.c.MoveNext())
					goto Fail;
				if (!(cursor.c.Value?.MλMatch(Tokens._GROUP, this) ?? false))
				{
					MλFailed(cursor.c.Value);
					goto Fail;
				}
				MλMatched(cursor.c.Value);
				groupToken = cursor.c.Value;
			}
		// Every failure in this part falls through to Fail. For example, "WITHIN GROUP ( x" fails
		// at the missing ORDER BY. The rule then retries from the checkpoint without the prefix,
		// where WITHIN is not a left paren, and gives up.
		Parenthesis:
			if (cursor.c.MoveNext())
			{
				if (!(cursor.c.Value?.MλMatch(Tokens._LPAR, this) ?? false))
					MλFailed(cursor.c.Value);
				else
				{
					MλMatched(cursor.c.Value);
					leftParen = cursor.c.Value;
					cursor.c.Save();
					orderByResult = this.OrderBy(cursor.c.CreateFragment());
					if (orderByResult.MλIsFail())
						cursor.c.Rollback();
					else
					{
						cursor.c.Sync();
						cursor.c.Commit();
						orderBy = orderByResult;
						if (cursor.c.MoveNext())
						{
							if (!(cursor.c.Value?.MλMatch(Tokens._RPAR, this) ?? false))
								MλFailed(cursor.c.Value);
							else
							{
								MλMatched(cursor.c.Value);
								rightParen = cursor.c.Value;
								goto match_group_0;
							}
						}
					}
				}
			}
		Fail:
			if ((flags & 1) == 0)
			{
				cursor.c.Restore();
				flags |= 1;
				groupToken = saved.g;
				withinToken = saved.w;
				goto Parenthesis;
			}
			cursor.c.Rollback();
			cursor.c.Reset(rootIndex);
			goto Failure;
		match_group_0:
			cursor.c.SyncParent();
			return CreateWithinGroup(withinToken, groupToken, leftParen, orderBy, rightParen);
		Failure:
			return null;
		}
		#endregion
		#region JsonExistsColumn

		protected virtual OraJsonExistsColumn JsonExistsColumn(in Fragment<Token> s)
		{
			// Parts in order: a name, an optional data type (bit 2), EXISTS, an optional PATH
			// followed by a literal (bit 1), then zero or more behaviors. The skip labels run
			// NoPath, then NoType, then Fail.
			var cursor = new CursorForFragment<Token>();
			uint flags = 0;
			int rootIndex = 0;
			SqlName nameResult = null;
			SqlName columnName = null;
			SqlDataType typeResult = null;
			SqlDataType dataType = null;
			Token existsToken = null;
			Token pathToken = null;
			SqlExpr pathResult = null;
			SqlLiteralExpr path = null;
			SqlJsonTableBehavior behavior = null;
			System.Collections.Generic.IList<SqlJsonTableBehavior> behaviors = null;
			int behaviorCount = 0;
			bg<SqlLiteralExpr, Token> savedPath = null;
			// savedType and savedPath are refreshed before each attempt and hold the values a skip
			// restores.
			SqlDataType savedType = dataType;

			if (!s.MλAlloc(ref cursor))
				goto NoPath;
			rootIndex = cursor.c.RootIndex;
			cursor.c.Save();
			// The column name is required; a failure here goes straight to Fail without trying any
			// option.
			nameResult = this.Name(cursor.c.CreateFragment());
			if (nameResult.MλIsFail())
			{
				cursor.c.Rollback();
				goto Fail;
			}
			cursor.c.Sync();
			cursor.c.Commit();
			columnName = nameResult;

			// Outer checkpoint for the optional type. Clearing bit 2 lets NoType try the skip
			// once.
			cursor.c.Save();
			flags &= 0xfffffffd;
			savedType = dataType;
			cursor.c.Save();
			typeResult = this.Type(cursor.c.CreateFragment());
			if (typeResult.MλIsFail())
			{
				cursor.c.Rollback();
				goto NoType;
			}
			cursor.c.Sync();
			cursor.c.Commit();
			dataType = typeResult;
		// If Type does not match, or matches but no EXISTS follows, NoType undoes the type and
		// control returns here, with EXISTS tried right after the name.
		Exists:
			if (!cursor.c.MoveNext())
				goto NoType;
			if (!(cursor.c.Value?.MλMatch(Tokens._EXISTS, this) ?? false))
			{
				MλFailed(cursor.c.Value);
				goto NoType;
			}
			MλMatched(cursor.c.Value);
			existsToken = cursor.c.Value;
			// Checkpoint before the optional PATH part. An end of input right after EXISTS marks
			// the path as skipped and continues with the behaviors.
			cursor.c.Save();
			if (!cursor.c.MoveNext())
				flags |= 1;
			else
			{
				flags &= 0xfffffffe;
				savedPath = new bg<SqlLiteralExpr, Token>(path, pathToken);
				if (!(cursor.c.Value?.MλMatch(Tokens._PATH, this) ?? false))
				{
					MλFailed(cursor.c.Value);
					goto NoPath;
				}
				MλMatched(cursor.c.Value);
				pathToken = cursor.c.Value;
				cursor.c.Save();
				pathResult = this.LiteralExpression(cursor.c.CreateFragment());
				if (pathResult.MλIsFail())
				{
					cursor.c.Rollback();
					goto NoPath;
				}
				cursor.c.Sync();
				cursor.c.Commit();
				// The path must come back as a literal expression. Any other result goes to
				// NoPath, which restores to just before PATH and leaves that token unconsumed.
				var literalPath = pathResult as SqlLiteralExpr;
				if (literalPath == null)
					goto NoPath;
				path = literalPath;
			}
		Behaviors:
			behaviorCount = behaviors == null ? 0 : behaviors.Count;
			// Collects behaviors until one fails. Each failed try is rolled back, so the cursor
			// stays where the last behavior ended. behaviors stays null when none matched.
			while (true)
			{
				cursor.c.Save();
				behavior = this.JsonExistsColumnBehavior(cursor.c.CreateFragment());
				if (behavior.MλIsFail())
				{
					cursor.c.Rollback();
					break;
				}
				else
				{
					cursor.c.Sync();
					cursor.c.Commit();
					MatcherOps.AddBinding(ref behaviors, behavior);
					behaviorCount = behaviors == null ? 0 : behaviors.Count;
				}
			}
			// SetLength receives the count recorded after the last successful addition.
			MatcherOps.SetLength(behaviors, behaviorCount);
			goto match_group_0;
		NoPath:
			if ((flags & 1) == 0)
			{
				cursor.c.Restore();
				flags |= 1;
				path = savedPath.exp;
				pathToken = savedPath.path;
				goto Behaviors;
			}
			cursor.c.Rollback();
		NoType:
			if ((flags & 2) == 0)
			{
				flags |= 2;
				cursor.c.Restore();
				dataType = savedType;
				goto Exists;
			}
			cursor.c.Rollback();
		Fail:
			cursor.c.Reset(rootIndex);
			goto Failure;
		match_group_0:
			cursor.c.SyncParent();
			return CreateJsonExistsColumn(columnName, dataType, existsToken, pathToken, path, behaviors);
		Failure:
			return null;
		}
		#endregion
		#region JsonValueColumn

		protected virtual OraJsonValueColumn JsonValueColumn(in Fragment<Token> s)
		{
			// Parts in order: a name, an optional data type (bit 4), an optional TRUNCATE (bit 2),
			// an optional PATH literal (bit 1), then zero or more behaviors. Everything after the
			// name is optional, so a bare name followed by end of input is accepted.
			var cursor = new CursorForFragment<Token>();
			uint flags = 0;
			int rootIndex = 0;
			SqlName nameResult = null;
			SqlName columnName = null;
			SqlDataType typeResult = null;
			SqlDataType dataType = null;
			Token truncateToken = null;
			Token pathToken = null;
			SqlExpr pathResult = null;
			SqlLiteralExpr path = null;
			SqlJsonTableBehavior behavior = null;
			System.Collections.Generic.IList<SqlJsonTableBehavior> behaviors = null;
			int behaviorCount = 0;
			bg<SqlLiteralExpr, Token> savedPath = null;
			Token savedTruncate = truncateToken;
			SqlDataType savedType = dataType;

			if (!s.MλAlloc(ref cursor))
				goto NoPath;
			rootIndex = cursor.c.RootIndex;
			cursor.c.Save();
			nameResult = this.Name(cursor.c.CreateFragment());
			if (nameResult.MλIsFail())
			{
				cursor.c.Rollback();
				goto Fail;
			}
			cursor.c.Sync();
			cursor.c.Commit();
			columnName = nameResult;

			cursor.c.Save();
			flags &= 0xfffffffb;
			savedType = dataType;
			cursor.c.Save();
			// For example, with "c PATH '$.a'", TypeValidating refuses PATH, NoType skips the
			// type, NoTruncate skips TRUNCATE, and the path part matches.
			typeResult = this.TypeValidating(cursor.c.CreateFragment());
			if (typeResult.MλIsFail())
			{
				cursor.c.Rollback();
				goto NoType;
			}
			cursor.c.Sync();
			cursor.c.Commit();
			dataType = typeResult;
		// An end of input here marks TRUNCATE as skipped and continues at Path; any other token
		// that is not TRUNCATE goes through NoTruncate.
		Truncate:
			cursor.c.Save();
			if (!cursor.c.MoveNext())
				flags |= 2;
			else
			{
				flags &= 0xfffffffd;
				savedTruncate = truncateToken;
				if (!(cursor.c.Value?.MλMatch(Tokens._TRUNCATE, this) ?? false))
				{
					MλFailed(cursor.c.Value);
					goto NoTruncate;
				}
				MλMatched(cursor.c.Value);
				truncateToken = cursor.c.Value;
			}
		Path:
			cursor.c.Save();
			if (!cursor.c.MoveNext())
				flags |= 1;
			else
			{
				flags &= 0xfffffffe;
				savedPath = new bg<SqlLiteralExpr, Token>(path, pathToken);
				if (!(cursor.c.Value?.MλMatch(Tokens._PATH, this) ?? false))
				{
					MλFailed(cursor.c.Value);
					goto NoPath;
				}
				MλMatched(cursor.c.Value);
				pathToken = cursor.c.Value;
				cursor.c.Save();
				pathResult = this.LiteralExpression(cursor.c.CreateFragment());
				if (pathResult.MλIsFail())
				{
					cursor.c.Rollback();
					goto NoPath;
				}
				cursor.c.Sync();
				cursor.c.Commit();
				// As with EXISTS columns, a path that is not a literal sends control to NoPath,
				// which leaves the PATH token unconsumed.
				var literalPath = pathResult as SqlLiteralExpr;
				if (literalPath == null)
					goto NoPath;
				path = literalPath;
			}
		Behaviors:
			behaviorCount = behaviors == null ? 0 : behaviors.Count;
			while (true)
			{
				cursor.c.Save();
				behavior = this.JsonTableRegularColumnBehavior(cursor.c.CreateFragment());
				if (behavior.MλIsFail())
				{
					cursor.c.Rollback();
					break;
				}
				else
				{
					cursor.c.Sync();
					cursor.c.Commit();
					MatcherOps.AddBinding(ref behaviors, behavior);
					behaviorCount = behaviors == null ? 0 : behaviors.Count;
				}
			}
			MatcherOps.SetLength(behaviors, behaviorCount);
			goto match_group_0;
		NoPath:
			if ((flags & 1) == 0)
			{
				cursor.c.Restore();
				flags |= 1;
				path = savedPath.exp;
				pathToken = savedPath.path;
				goto Behaviors;
			}
			cursor.c.Rollback();
		NoTruncate:
			if ((flags & 2) == 0)
			{
				cursor.c.Restore();
				flags |= 2;
				truncateToken = savedTruncate;
				goto Path;
			}
			cursor.c.Rollback();
		NoType:
			if ((flags & 4) == 0)
			{
				flags |= 4;
				cursor.c.Restore();
				dataType = savedType;
				goto Truncate;
			}
			cursor.c.Rollback();
		Fail:
			cursor.c.Reset(rootIndex);
			goto Failure;
		match_group_0:
			cursor.c.SyncParent();
			return CreateJsonValueColumn(columnName, dataType, truncateToken, pathToken, path, behaviors);
		Failure:
			return null;
		}
		/// <summary>
		/// Reads one token. A missing token, or TRUNCATE, PATH or IN, fails without calling Type,
		/// which keeps TRUNCATE and PATH for the parts JsonValueColumn parses next. Otherwise Type
		/// parses from the start of s, so this look-ahead only decides whether Type is tried.
		/// </summary>
		private SqlDataType TypeValidating(in Fragment<Token> s)
		{
			var cursor = new CursorForFragment<Token>();
			int rootIndex = 0;
			SqlDataType typeResult = null;
			SqlDataType dataType = null;
			if (!s.MλAlloc(ref cursor))
				goto Fail;
			rootIndex = cursor.c.RootIndex;
			if (!cursor.c.MoveNext() || cursor.c.Value.kind == Tokens._TRUNCATE || cursor.c.Value.kind == Tokens._PATH || cursor.c.Value.kind == Tokens._IN)
				goto Fail;
			typeResult = Type(in s);
			if (typeResult.MλIsFail())
				goto Fail;
			else
			{
				dataType = typeResult;
				goto match_group_0;
			}
		Fail:
			cursor.c.Reset(rootIndex);
			goto Failure;
		match_group_0:
			cursor.c.SyncParent();
			return dataType;
		Failure:
			return null;
		}

		#endregion
		#region JsonExistsColumnBehavior

		protected virtual SqlJsonTableBehavior JsonExistsColumnBehavior(in Fragment<Token> s)
		{
			// Parts in order: a behavior start, ON, then EMPTY or ERROR. Both event keywords are
			// tested against the same token, and bit 1 of flags marks that ERROR has been tried.
			var cursor = new CursorForFragment<Token>();
			uint flags = 0;
			int rootIndex = 0;
			SqlJsonTableBehaviorStart startResult = null;
			SqlJsonTableBehaviorStart behaviorStart = null;
			Token onToken = null;
			Token eventToken = null;
			if (!s.MλAlloc(ref cursor))
				goto NotAllocated;
			rootIndex = cursor.c.RootIndex;
			cursor.c.Save();
			startResult = this.JsonExistsColumnBehaviorStart(cursor.c.CreateFragment());
			if (startResult.MλIsFail())
			{
				cursor.c.Rollback();
				goto Fail;
			}
			cursor.c.Sync();
			cursor.c.Commit();
			behaviorStart = startResult;
			if (!cursor.c.MoveNext())
				goto Fail;
			if (!(cursor.c.Value?.MλMatch(Tokens._ON, this) ?? false))
			{
				MλFailed(cursor.c.Value);
				goto Fail;
			}
			MλMatched(cursor.c.Value);
			onToken = cursor.c.Value;
			if (!cursor.c.MoveNext())
				goto Fail;
			// This checkpoint is taken after moving onto the event token, so the ERROR test reads
			// the same token that the EMPTY test rejected.
			cursor.c.Save();
			flags &= 0xfffffffe;
			if (!(cursor.c.Value?.MλMatch(Tokens._EMPTY, this) ?? false))
			{
				MλFailed(cursor.c.Value);
				goto NotEmpty;
			}
			MλMatched(cursor.c.Value);
		Matched:
			eventToken = cursor.c.Value;
			goto match_group_0;
		NotEmpty:
			if ((flags & 1) == 0)
			{
				flags |= 1;
				// For example, with "... ON ERROR", EMPTY fails, this branch matches ERROR and
				// jumps back to Matched, which records it as the event token.
				if (cursor.c.Value?.MλMatch(Tokens._ERROR, this) ?? false)
				{
					MλMatched(cursor.c.Value);
					goto Matched;
				}
				MλFailed(cursor.c.Value);
			}
			// If neither keyword matched, the rule rolls back and resets to its root.
			cursor.c.Rollback();
		Fail:
			cursor.c.Reset(rootIndex);
			goto Failure;
		NotAllocated:
			cursor.c.Restore();
			goto NotEmpty;
		match_group_0:
			cursor.c.SyncParent();
			// eventToken holds whichever of EMPTY or ERROR matched.
			return CreateJsonTableBehavior(behaviorStart, onToken, eventToken);
		Failure:
			return null;
		}

		#endregion
	}
}
