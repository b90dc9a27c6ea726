/*
 * Parses a group of DB2 table-option clauses: partition bound lists with optional parentheses, a
 * HASH SPACE literal and an INCLUSIVE or EXCLUSIVE marker, plus VALUE COMPRESSION, WITH RESTRICT
 * ON DROP, and NOT LOGGED INITIALLY with an ON ROLLBACK action. Each rule allocates a cursor over
 * its token fragment, reads tokens with MoveNext and tests them with MλMatch, reporting each
 * outcome through MλMatched or MλFailed. A rule that succeeds calls SyncParent and then a Create
 * factory; one whose required part fails resets to its root index and returns null. Sub-rules run
 * on a fragment cut from the cursor between a Save and either Sync/Commit or Rollback.
 */
using Zenletia.Matchine.Runtime;
using Zenletia.Matchine.Runtime.Collections;
using Zenletia.Matchine.Runtime.Matcher;
using Zenletia.Parsers.Coco;
using Miberia.AnsiSql.AST;
using Miberia.AnsiSql.Parser;
using Miberia.DB2.Sql.Ast;
using System.Collections.Generic;
using AnsiTokens = Miberia.AnsiSql.Parser.Tokens;
using NullableOps = Zenletia.Matchine.Runtime.FailTest.Nullable.MatcherOps;
using ResultOps = Zenletia.Matchine.Runtime.FailTest.AnyTypeButStructMatch.MatcherOps;

namespace Miberia.DB2.Sql.Parser
{
	public partial class Db2Parser : SqlParser
	{
		//StartingEndingOptions : LPAR? StartingEndingClauseElement ( COMMA StartingEndingClauseElement )* RPAR? PartitionHashSpace? ( INCLUSIVE | EXCLUSIVE )?;
		protected virtual Miberia.DB2.Sql.Ast.Db2StartingEndingOptions StartingEndingOptions(in Fragment<Token> s)
		{
			CursorForFragment<Token> c = default;
			Token openParen = null;
			IList<Db2StartingEndingClauseElement> elements = null;
			IList<Token> separators = null;
			Token closeParen = null;
			Db2PartitionHashSpace hashSpace = null;
			Token bound = null;
			// Stays true only when a token was read after the hash space and it was not INCLUSIVE,
			// so EXCLUSIVE is tested against that same token without reading another.
			var tryExclusive = true;
			if (s.MλAlloc(ref c))
			{
				var rootIndex = c.c.RootIndex;
				c.c.Save();
				// Set once an opening LPAR is consumed, so a failed element list can be retried
				// once from before the parenthesis.
				var canRetryWithoutParen = false;
				if (c.c.MoveNext())
				{
					if (c.c.Value is not null && c.c.Value.MλMatch(AnsiTokens._LPAR, this, default(RObjectType)))
					{
						MλMatched(c.c.Value);
						openParen = c.c.Value;
						canRetryWithoutParen = true;
					}
					else
					{
						MλFailed(c.c.Value);
						// A non-LPAR token is put back so the element list starts on it.
						c.c.Restore();
					}
				}
				// Runs at most twice: first after the LPAR if one was taken, then once more from
				// the position saved before it. For example, "1, 2" skips the paren, and Seq
				// parses both values on the first pass.
				while (true)
				{
					c.c.Save();
					var elementsFragment = c.c.CreateFragment();
					// Seq parses one or more clause elements separated by COMMA, filling elements
					// and separators through ref; a result that is not a failure ends the loop.
					if (!NullableOps.MλIsFail(Seq<Db2StartingEndingClauseElement, Db2Parser>(this, ref elementsFragment, (p, s2) => p.StartingEndingClauseElement(s2), AnsiTokens._COMMA, ref elements, ref separators, false, 1, int.MaxValue)))
						break;
					c.c.Rollback();
					// With no parenthesis to drop, or after the retry has already failed, the
					// whole rule fails and the outer Save is also rolled back.
					if (!canRetryWithoutParen)
					{
						c.c.Rollback();
						c.c.Reset(rootIndex);
						return null;
					}
					c.c.Restore();
					canRetryWithoutParen = false;
					// Clearing openParen keeps the later RPAR check from running for a list that
					// no longer starts with a parenthesis.
					openParen = null;
				}
				c.c.Sync();
				c.c.Commit();
				c.c.Save();
				if (c.c.MoveNext())
				{
					var closed = false;
					// RPAR is only looked for when an LPAR was taken; otherwise the token read is
					// put back for the caller. A missing RPAR does not fail the rule, and
					// closeParen stays null.
					if (openParen is not null)
					{
						if (c.c.Value is not null && c.c.Value.MλMatch(AnsiTokens._RPAR, this, default(RObjectType)))
						{
							MλMatched(c.c.Value);
							closeParen = c.c.Value;
							closed = true;
						}
						else MλFailed(c.c.Value);
					}
					if (!closed) c.c.Restore();
				}
				c.c.Save();
				c.c.Save();
				// The hash space is optional: if it fails, both saves are undone, the position is
				// unchanged and hashSpace stays null.
				var hashSpaceFragment = c.c.CreateFragment();
				var hashSpaceResult = PartitionHashSpace(in hashSpaceFragment);
				if (ResultOps.MλIsFail(hashSpaceResult))
				{
					c.c.Rollback();
					c.c.Restore();
				}
				else
				{
					c.c.Sync();
					c.c.Commit();
					hashSpace = hashSpaceResult;
				}
				c.c.Save();
				// At end of input nothing is read, so the EXCLUSIVE test is skipped as well.
				if (!c.c.MoveNext())
				{
					c.c.Restore();
					tryExclusive = false;
				}
				else if (c.c.Value is not null && c.c.Value.MλMatch(Tokens._INCLUSIVE, this, default(RObjectType)))
				{
					MλMatched(c.c.Value);
					bound = c.c.Value;
					tryExclusive = false;
				}
				else MλFailed(c.c.Value);
			}
			else
			{
				c.c.Restore();
			}
			if (tryExclusive)
			{
				// If neither INCLUSIVE nor EXCLUSIVE matches, the token is restored and bound
				// stays null. For example, "(1) INCLUSIVE" yields bound INCLUSIVE, and "(1)
				// EXCLUSIVE" reaches this test with the same token.
				if (c.c.Value is not null && c.c.Value.MλMatch(Tokens._EXCLUSIVE, this, default(RObjectType)))
				{
					MλMatched(c.c.Value);
					bound = c.c.Value;
				}
				else
				{
					MλFailed(c.c.Value);
					c.c.Restore();
				}
			}
			c.c.SyncParent();
			// Optional parts that were absent are passed as null.
			return CreateStartingEndingOptions(openParen, elements, separators, closeParen, hashSpace, bound);
		}
		//PartitionHashSpace : HASH SPACE LiteralExpression;
		protected virtual Miberia.DB2.Sql.Ast.Db2PartitionHashSpace PartitionHashSpace(in Fragment<Token> s)
		{
			CursorForFragment<Token> c = default;
			var rootIndex = 0;
			Token hashKeyword = null;
			Token spaceKeyword = null;
			SqlLiteralExpr literal = null;
			// Each step runs only if every earlier step succeeded, so the first mismatch falls
			// through to the reset below.
			var parsed = s.MλAlloc(ref c);
			if (parsed)
			{
				rootIndex = c.c.RootIndex;
				parsed = c.c.MoveNext();
			}
			if (parsed)
			{
				parsed = c.c.Value is not null && c.c.Value.MλMatch(AnsiTokens._HASH, this, default(RObjectType));
				if (parsed)
				{
					MλMatched(c.c.Value);
					hashKeyword = c.c.Value;
				}
				else MλFailed(c.c.Value);
			}
			if (parsed) parsed = c.c.MoveNext();
			if (parsed)
			{
				parsed = c.c.Value is not null && c.c.Value.MλMatch(AnsiTokens._SPACE, this, default(RObjectType));
				if (parsed)
				{
					MλMatched(c.c.Value);
					spaceKeyword = c.c.Value;
				}
				else MλFailed(c.c.Value);
			}
			if (parsed)
			{
				c.c.Save();
				var fragment = c.c.CreateFragment();
				var expression = LiteralExpression(ref fragment);
				if (ResultOps.MλIsFail(expression))
				{
					c.c.Rollback();
					parsed = false;
				}
				else
				{
					c.c.Sync();
					c.c.Commit();
					// The expression must be an SqlLiteralExpr; any other result is treated as a
					// failure even after the commit, and the rule resets and returns null.
					literal = expression as SqlLiteralExpr;
					parsed = literal is not null;
				}
			}
			if (!parsed)
			{
				c.c.Reset(rootIndex);
				return null;
			}
			c.c.SyncParent();
			return CreatePartitionHashSpace(hashKeyword, spaceKeyword, literal);
		}
		//StartingEndingClauseElement : MINVALUE | MAXVALUE | LiteralExpression;
		protected virtual Miberia.DB2.Sql.Ast.Db2StartingEndingClauseElement StartingEndingClauseElement(in Fragment<Token> s)
		{
			CursorForFragment<Token> c = default;
			var rootIndex = 0;
			var attempted = false;
			var matched = false;
			if (s.MλAlloc(ref c))
			{
				rootIndex = c.c.RootIndex;
				// MINVALUE and MAXVALUE are both tested against this one token; MAXVALUE is tried
				// only after MINVALUE fails.
				if (c.c.MoveNext())
				{
					c.c.Save();
					attempted = true;
					if (c.c.Value is not null && c.c.Value.MλMatch(AnsiTokens._MINVALUE, this, default(RObjectType)))
					{
						MλMatched(c.c.Value);
						matched = true;
					}
					else MλFailed(c.c.Value);
				}
			}
			else
			{
				c.c.Restore();
				attempted = true;
			}
			if (attempted && !matched)
			{
				if (c.c.Value is not null && c.c.Value.MλMatch(AnsiTokens._MAXVALUE, this, default(RObjectType)))
				{
					MλMatched(c.c.Value);
					matched = true;
				}
				else
				{
					MλFailed(c.c.Value);
					// Undoes the Save taken before the keyword tests, before the literal path is
					// tried.
					c.c.Rollback();
				}
			}
			if (matched)
			{
				// The current token is whichever of MINVALUE or MAXVALUE matched, and it is
				// wrapped as a keyword node.
				var keyword = c.c.Value;
				c.c.SyncParent();
				return CreateStartingEndingClauseElement(CreateMinValueMaxValueKeywordAST(keyword));
			}
			// The cursor is reset and allocated again so that the literal parse starts at the
			// beginning of the fragment. For example, "42" fails both keyword tests and is parsed
			// here as a literal.
			c.c.Reset(rootIndex);
			if (s.MλAlloc(ref c))
			{
				rootIndex = c.c.RootIndex;
				c.c.Save();
				var fragment = c.c.CreateFragment();
				var expression = LiteralExpression(ref fragment);
				if (ResultOps.MλIsFail(expression))
				{
					c.c.Rollback();
				}
				else
				{
					c.c.Sync();
					c.c.Commit();
					// A parsed expression that is not a literal falls through to the reset and
					// null result.
					if (expression is SqlLiteralExpr literal)
					{
						c.c.SyncParent();
						return CreateStartingEndingClauseElement(literal);
					}
				}
			}
			c.c.Reset(rootIndex);
			return null;
		}
		//ValueCompression : VALUE COMPRESSION;
		protected virtual Miberia.DB2.Sql.Ast.Db2ValueCompression ValueCompression(in Fragment<Token> s)
		{
			CursorForFragment<Token> c = default;
			var rootIndex = 0;
			Token valueKeyword = null;
			Token compressionKeyword = null;
			// Requires VALUE followed directly by COMPRESSION; a mismatch on either keyword resets
			// to the root index.
			var parsed = s.MλAlloc(ref c);
			if (parsed)
			{
				rootIndex = c.c.RootIndex;
				parsed = c.c.MoveNext();
			}
			if (parsed)
			{
				parsed = c.c.Value is not null && c.c.Value.MλMatch(AnsiTokens._VALUE, this, default(RObjectType));
				if (parsed)
				{
					MλMatched(c.c.Value);
					valueKeyword = c.c.Value;
				}
				else MλFailed(c.c.Value);
			}
			if (parsed) parsed = c.c.MoveNext();
			if (parsed)
			{
				parsed = c.c.Value is not null && c.c.Value.MλMatch(AnsiTokens._COMPRESSION, this, default(RObjectType));
				if (parsed)
				{
					MλMatched(c.c.Value);
					compressionKeyword = c.c.Value;
				}
				else MλFailed(c.c.Value);
			}
			if (!parsed)
			{
				c.c.Reset(rootIndex);
				return null;
			}
			c.c.SyncParent();
			return CreateValueCompression(valueKeyword, compressionKeyword);
		}
		//WithRestrictOnDrop : WITH RESTRICT ON DROP;
		protected virtual Miberia.DB2.Sql.Ast.Db2WithRestrictOnDrop WithRestrictOnDrop(in Fragment<Token> s)
		{
			CursorForFragment<Token> c = default;
			var rootIndex = 0;
			Token withKeyword = null;
			Token restrictKeyword = null;
			Token onKeyword = null;
			Token dropKeyword = null;
			// The four keywords must appear in order. For example, "WITH RESTRICT ON DELETE" fails
			// on the fourth token, and the rule resets and returns null.
			var parsed = s.MλAlloc(ref c);
			if (parsed)
			{
				rootIndex = c.c.RootIndex;
				parsed = c.c.MoveNext();
			}
			if (parsed)
			{
				parsed = c.c.Value is not null && c.c.Value.MλMatch(AnsiTokens._WITH, this, default(RObjectType));
				if (parsed)
				{
					MλMatched(c.c.Value);
					withKeyword = c.c.Value;
				}
				else MλFailed(c.c.Value);
			}
			if (parsed) parsed = c.c.MoveNext();
			if (parsed)
			{
				parsed = c.c.Value is not null && c.c.Value.MλMatch(AnsiTokens._RESTRICT, this, default(RObjectType));
				if (parsed)
				{
					MλMatched(c.c.Value);
					restrictKeyword = c.c.Value;
				}
				else MλFailed(c.c.Value);
			}
			if (parsed) parsed = c.c.MoveNext();
			if (parsed)
			{
				parsed = c.c.Value is not null && c.c.Value.MλMatch(AnsiTokens._ON, this, default(RObjectType));
				if (parsed)
				{
					MλMatched(c.c.Value);
					onKeyword = c.c.Value;
				}
				else MλFailed(c.c.Value);
			}
			if (parsed) parsed = c.c.MoveNext();
			if (parsed)
			{
				parsed = c.c.Value is not null && c.c.Value.MλMatch(AnsiTokens._DROP, this, default(RObjectType));
				if (parsed)
				{
					MλMatched(c.c.Value);
					dropKeyword = c.c.Value;
				}
				else MλFailed(c.c.Value);
			}
			if (!parsed)
			{
				c.c.Reset(rootIndex);
				return null;
			}
			c.c.SyncParent();
			return CreateWithRestrictOnDrop(withKeyword, restrictKeyword, onKeyword, dropKeyword);
		}
		//NotLoggedInitially : NOT? LOGGED INITIALLY? OnRollback?;
		protected virtual Miberia.DB2.Sql.Ast.Db2NotLoggedInitially NotLoggedInitially(in Fragment<Token> s)
		{
			CursorForFragment<Token> c = default;
			Token notKeyword = null;
			Token loggedKeyword = null;
			Token initiallyKeyword = null;
			Db2OnRollback onRollback = null;
			if (s.MλAlloc(ref c))
			{
				var rootIndex = c.c.RootIndex;
				c.c.Save();
				// Same retry scheme as the parenthesis in StartingEndingOptions, but here LOGGED
				// is required even though NOT is optional.
				var canRetryWithoutNot = false;
				if (c.c.MoveNext())
				{
					if (c.c.Value is not null && c.c.Value.MλMatch(AnsiTokens._NOT, this, default(RObjectType)))
					{
						MλMatched(c.c.Value);
						notKeyword = c.c.Value;
						canRetryWithoutNot = true;
					}
					else
					{
						MλFailed(c.c.Value);
						c.c.Restore();
					}
				}
				// On the retry, MoveNext reads the token that the NOT test had consumed. For
				// example, "NOT NULL" matches NOT, fails on LOGGED, then tests NOT against LOGGED
				// and returns null.
				while (true)
				{
					var logged = c.c.MoveNext();
					if (logged)
					{
						logged = c.c.Value is not null && c.c.Value.MλMatch(Tokens._LOGGED, this, default(RObjectType));
						if (logged)
						{
							MλMatched(c.c.Value);
							loggedKeyword = c.c.Value;
						}
						else MλFailed(c.c.Value);
					}
					if (logged) break;
					if (!canRetryWithoutNot)
					{
						c.c.Rollback();
						c.c.Reset(rootIndex);
						return null;
					}
					c.c.Restore();
					canRetryWithoutNot = false;
					notKeyword = null;
				}
				c.c.Save();
				if (c.c.MoveNext())
				{
					if (c.c.Value is not null && c.c.Value.MλMatch(AnsiTokens._INITIALLY, this, default(RObjectType)))
					{
						MλMatched(c.c.Value);
						initiallyKeyword = c.c.Value;
					}
					else
					{
						MλFailed(c.c.Value);
						// INITIALLY is optional; any other token is put back.
						c.c.Restore();
					}
				}
				c.c.Save();
				c.c.Save();
				// ON ROLLBACK is optional: on failure both saves are undone and onRollback stays
				// null.
				var fragment = c.c.CreateFragment();
				var rollbackClause = OnRollback(in fragment);
				if (ResultOps.MλIsFail(rollbackClause))
				{
					c.c.Rollback();
					c.c.Restore();
				}
				else
				{
					c.c.Sync();
					c.c.Commit();
					onRollback = rollbackClause;
				}
			}
			else
			{
				c.c.Restore();
			}
			c.c.SyncParent();
			return CreateNotLoggedInitially(notKeyword, loggedKeyword, initiallyKeyword, onRollback);
		}
		//OnRollback : ON ROLLBACK ( DELETE | PRESERVE ) ROWS;
		protected virtual Miberia.DB2.Sql.Ast.Db2OnRollback OnRollback(in Fragment<Token> s)
		{
			CursorForFragment<Token> c = default;
			var rootIndex = 0;
			Token onKeyword = null;
			Token rollbackKeyword = null;
			Token actionKeyword = null;
			Token rowsKeyword = null;
			var actionMatched = false;
			var restore = true;
			if (s.MλAlloc(ref c))
			{
				rootIndex = c.c.RootIndex;
				// ON and ROLLBACK are required in order, and a third token must exist before
				// either action keyword is tested.
				var parsed = c.c.MoveNext();
				if (parsed)
				{
					parsed = c.c.Value is not null && c.c.Value.MλMatch(AnsiTokens._ON, this, default(RObjectType));
					if (parsed)
					{
						MλMatched(c.c.Value);
						onKeyword = c.c.Value;
					}
					else MλFailed(c.c.Value);
				}
				if (parsed) parsed = c.c.MoveNext();
				if (parsed)
				{
					parsed = c.c.Value is not null && c.c.Value.MλMatch(AnsiTokens._ROLLBACK, this, default(RObjectType));
					if (parsed)
					{
						MλMatched(c.c.Value);
						rollbackKeyword = c.c.Value;
					}
					else MλFailed(c.c.Value);
				}
				if (parsed) parsed = c.c.MoveNext();
				if (!parsed)
				{
					c.c.Reset(rootIndex);
					return null;
				}
				// This save marks the action token so that PRESERVE can be tested on it after
				// DELETE is followed by something other than ROWS.
				c.c.Save();
				actionMatched = c.c.Value is not null && c.c.Value.MλMatch(AnsiTokens._DELETE, this, default(RObjectType));
				if (actionMatched) MλMatched(c.c.Value);
				else MλFailed(c.c.Value);
				// The DELETE test moved nothing on its own, so a failed DELETE is followed
				// directly by the PRESERVE test on the same token.
				restore = false;
			}
			var preserveTried = false;
			// Makes at most two passes, DELETE and then PRESERVE; each matched action must be
			// followed by ROWS to succeed. For example, "ON ROLLBACK PRESERVE ROWS" fails DELETE,
			// matches PRESERVE, then reads ROWS.
			while (true)
			{
				if (actionMatched)
				{
					actionKeyword = c.c.Value;
					if (c.c.MoveNext())
					{
						if (c.c.Value is not null && c.c.Value.MλMatch(AnsiTokens._ROWS, this, default(RObjectType)))
						{
							MλMatched(c.c.Value);
							rowsKeyword = c.c.Value;
							c.c.SyncParent();
							return CreateOnRollback(onKeyword, rollbackKeyword, actionKeyword, rowsKeyword);
						}
						MλFailed(c.c.Value);
					}
					// DELETE or PRESERVE without a following ROWS returns to the saved action
					// token.
					restore = true;
				}
				if (restore) c.c.Restore();
				// After PRESERVE has been tried there is no other alternative, so the loop ends in
				// failure.
				if (preserveTried) break;
				preserveTried = true;
				actionMatched = c.c.Value is not null && c.c.Value.MλMatch(AnsiTokens._PRESERVE, this, default(RObjectType));
				if (actionMatched) MλMatched(c.c.Value);
				else MλFailed(c.c.Value);
				restore = false;
			}
			// Undoes the Save taken before the action token, then resets to the root index.
			c.c.Rollback();
			c.c.Reset(rootIndex);
			return null;
		}
	}
}
