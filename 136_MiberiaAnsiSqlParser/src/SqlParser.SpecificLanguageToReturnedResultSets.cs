/*
 * Recognises the clauses of an SQL routine definition over a token fragment: the specific
 * language, a SPECIFIC name, VOLATILE or IMMUTABLE, the AS routine body, PARAMETER STYLE and
 * DYNAMIC RESULT SETS. Each rule calls MλAlloc on its input fragment to get a cursor and records
 * the root index. On failure it resets to that index and returns null. Sub-rules run on a child
 * fragment placed between Save and then either Rollback on failure or Sync and Commit on success.
 * SyncParent passes the consumed position up to the caller just before the node is built. The
 * keyword-choice rules share one shape and test a fixed list of tokens against a single token.
 */
using System.Collections.Generic;
using System.Linq;
using Zenletia.Common.Tools.Parser;
using Zenletia.Matchine.Runtime;
using Zenletia.Matchine.Runtime.Collections;
using Zenletia.Parsers.Coco;
using Miberia.AnsiSql.AST;
using RObjectType = Zenletia.Matchine.Runtime.Matcher.RObjectType;
using RMatcherOps = Zenletia.Matchine.Runtime.MatcherOps;
using FailOps = Zenletia.Matchine.Runtime.FailTest.AnyTypeButStructMatch.MatcherOps;
using NullableFailOps = Zenletia.Matchine.Runtime.FailTest.Nullable.MatcherOps;

namespace Miberia.AnsiSql.Parser
{
	public partial class SqlParser : BaseParser<SqlSource>, ISqlParser
	{
		/// <summary>
		/// Matches one token against the language keywords in array order and builds the node from
		/// the first keyword that matches. For example, with the input token COBOL, the rule fails
		/// on ADA and C and then matches on the third entry.
		/// </summary>
		protected virtual SqlSpecificLanguage SpecificLanguage(in Fragment<Token> s)
		{
			var cursor = default(CursorForFragment<Token>);
			int rootIndex = 0;
			int firstAlternative = 0;
			// The order matters only for the resume path, which skips the first entry (ADA).
			var languages = new[] { Tokens._ADA, Tokens._C, Tokens._COBOL, Tokens._FORTRAN, Tokens._M, Tokens._MUMPS, Tokens._PASCAL, Tokens._PLI, Tokens._SQL };
			// When MλAlloc returns true, the rule starts fresh from the first keyword. When it
			// returns false, the rule restores the saved state and starts from the second keyword.
			if (s.MλAlloc(ref cursor))
			{
				rootIndex = cursor.c.RootIndex;
				if (!cursor.c.MoveNext())
				{
					cursor.c.Reset(rootIndex);
					return null;
				}
				// The saved state is what the resume branch below brings back with Restore.
				cursor.c.Save();
			}
			else
			{
				cursor.c.Restore();
				firstAlternative = 1;
			}
			// Every alternative tests the same current token. MoveNext runs only once, before the
			// loop, so a failed keyword consumes nothing.
			foreach (var language in languages.Skip(firstAlternative))
			{
				var token = cursor.c.Value;
				if (token is not null && token.MλMatch(language, this, default(RObjectType)))
				{
					MλMatched(token);
					var matched = cursor.c.Value;
					// SyncParent runs only on success, so the caller's position moves forward past
					// the matched keyword.
					cursor.c.SyncParent();
					return CreateSpecificLanguage(matched);
				}
				MλFailed(token);
			}
			// No keyword matched. The saved state is dropped and the cursor goes back to the root
			// index so that the caller can try something else.
			cursor.c.Rollback();
			cursor.c.Reset(rootIndex);
			return null;
		}
		/// <summary>
		/// Needs the SPECIFIC keyword followed by a Name. If either part is missing, the rule fails
		/// as a whole and returns null.
		/// </summary>
		protected virtual SqlSpecificName SpecificName(in Fragment<Token> s)
		{
			var cursor = default(CursorForFragment<Token>);
			int rootIndex = 0;
			if (s.MλAlloc(ref cursor))
			{
				rootIndex = cursor.c.RootIndex;
				if (cursor.c.MoveNext())
				{
					var token = cursor.c.Value;
					if (token is not null && token.MλMatch(Tokens._SPECIFIC, this, default(RObjectType)))
					{
						MλMatched(token);
						var specific = cursor.c.Value;
						// The saved state is taken after SPECIFIC, so a failed Name rolls back
						// only the child fragment. The reset at the end then also undoes the
						// keyword.
						cursor.c.Save();
						var fragment = cursor.c.CreateFragment();
						var name = Name(in fragment);
						// The sub-rule result is checked with FailOps.MλIsFail, not with a direct
						// null test. All other nested calls in this file are checked the same way.
						if (FailOps.MλIsFail<SqlName>(name))
						{
							cursor.c.Rollback();
						}
						else
						{
							cursor.c.Sync();
							cursor.c.Commit();
							cursor.c.SyncParent();
							return CreateSpecificName(specific, name);
						}
					}
					else
					{
						MλFailed(token);
					}
				}
			}
			// This point is reached on all failure paths: an empty fragment, a wrong first token,
			// or a failed Name.
			cursor.c.Reset(rootIndex);
			return null;
		}
		/// <summary>
		/// Same single-token choice shape as SpecificLanguage, with two alternatives. On the resume
		/// path, only IMMUTABLE is tested.
		/// </summary>
		protected virtual SqlReturnBehaviorClause ReturnBehaviorClause(in Fragment<Token> s)
		{
			var cursor = default(CursorForFragment<Token>);
			int rootIndex = 0;
			int firstAlternative = 0;
			var behaviors = new[] { Tokens._VOLATILE, Tokens._IMMUTABLE };
			if (s.MλAlloc(ref cursor))
			{
				rootIndex = cursor.c.RootIndex;
				if (!cursor.c.MoveNext())
				{
					cursor.c.Reset(rootIndex);
					return null;
				}
				cursor.c.Save();
			}
			else
			{
				cursor.c.Restore();
				firstAlternative = 1;
			}
			foreach (var behavior in behaviors.Skip(firstAlternative))
			{
				var token = cursor.c.Value;
				if (token is not null && token.MλMatch(behavior, this, default(RObjectType)))
				{
					MλMatched(token);
					var matched = cursor.c.Value;
					cursor.c.SyncParent();
					return CreateReturnBehaviorClause(matched);
				}
				MλFailed(token);
			}
			cursor.c.Rollback();
			cursor.c.Reset(rootIndex);
			return null;
		}
		/// <summary>
		/// A two-part sequence: RoutineBodyStart and then RoutineBodyOptions. Each part runs on its
		/// own child fragment. After the first part succeeds it is committed, so the second
		/// fragment begins after it.
		/// </summary>
		protected virtual SqlRoutineBodyDefinition RoutineBodyDefinition(in Fragment<Token> s)
		{
			var cursor = default(CursorForFragment<Token>);
			int rootIndex = 0;
			if (s.MλAlloc(ref cursor))
			{
				rootIndex = cursor.c.RootIndex;
				cursor.c.Save();
				var fragment = cursor.c.CreateFragment();
				var start = RoutineBodyStart(in fragment);
				if (FailOps.MλIsFail<SqlRoutineBodyStart>(start))
				{
					cursor.c.Rollback();
				}
				else
				{
					cursor.c.Sync();
					cursor.c.Commit();
					// A new Save is needed because the previous one was consumed by Commit.
					// Without it, Rollback on a failed options part would have no state to return
					// to.
					cursor.c.Save();
					fragment = cursor.c.CreateFragment();
					var options = RoutineBodyOptions(in fragment);
					if (FailOps.MλIsFail<SqlRoutineBodyOptions>(options))
					{
						cursor.c.Rollback();
					}
					else
					{
						cursor.c.Sync();
						cursor.c.Commit();
						cursor.c.SyncParent();
						return CreateRoutineBodyDefinition(start, options);
					}
				}
			}
			// When the options part fails, the committed start part is still undone here, because
			// the reset goes back to the root index recorded on entry.
			cursor.c.Reset(rootIndex);
			return null;
		}
		/// <summary>
		/// Accepts only the AS token and returns it as the start node.
		/// </summary>
		protected virtual SqlRoutineBodyStart RoutineBodyStart(in Fragment<Token> s)
		{
			var cursor = default(CursorForFragment<Token>);
			int rootIndex = 0;
			if (s.MλAlloc(ref cursor))
			{
				rootIndex = cursor.c.RootIndex;
				if (cursor.c.MoveNext())
				{
					var token = cursor.c.Value;
					if (token is not null && token.MλMatch(Tokens._AS, this, default(RObjectType)))
					{
						MλMatched(token);
						var asToken = cursor.c.Value;
						cursor.c.SyncParent();
						return CreateRoutineBodyStartAs(asToken);
					}
					MλFailed(token);
				}
			}
			cursor.c.Reset(rootIndex);
			return null;
		}
		/// <summary>
		/// An ordered choice between a literal body and a dollar-quoted body. The first one that
		/// succeeds wins, so a body that could parse both ways is always taken as a literal.
		/// </summary>
		protected virtual SqlRoutineBodyOptions RoutineBodyOptions(in Fragment<Token> s)
		{
			var cursor = default(CursorForFragment<Token>);
			int rootIndex = 0;
			Fragment<Token> fragment;
			if (s.MλAlloc(ref cursor))
			{
				rootIndex = cursor.c.RootIndex;
				cursor.c.Save();
				fragment = cursor.c.CreateFragment();
				var literal = RoutineBodyLiteral(in fragment);
				if (FailOps.MλIsFail<SqlRoutineBodyLiteral>(literal))
				{
					cursor.c.Rollback();
				}
				else
				{
					cursor.c.Sync();
					cursor.c.Commit();
					cursor.c.SyncParent();
					return literal;
				}
			}
			// The reset rewinds to the root index before the second alternative, so that the
			// dollar-quote attempt reads from the same starting token.
			cursor.c.Reset(rootIndex);
			// MλAlloc is called a second time on the same fragment to get a cursor for the second
			// alternative.
			if (s.MλAlloc(ref cursor))
			{
				rootIndex = cursor.c.RootIndex;
				cursor.c.Save();
				fragment = cursor.c.CreateFragment();
				var dollarQuote = RoutineBodyDollarQuote(in fragment);
				if (FailOps.MλIsFail<SqlRoutineBodyDollarQuote>(dollarQuote))
				{
					cursor.c.Rollback();
				}
				else
				{
					cursor.c.Sync();
					cursor.c.Commit();
					cursor.c.SyncParent();
					return dollarQuote;
				}
			}
			cursor.c.Reset(rootIndex);
			return null;
		}
		/// <summary>
		/// Parses one or more literal expressions separated by commas. Seq fills both lists by ref:
		/// for the input 'a', 'b', literals holds two expressions and separators holds one comma
		/// token.
		/// </summary>
		protected virtual SqlRoutineBodyLiteral RoutineBodyLiteral(in Fragment<Token> s)
		{
			var cursor = default(CursorForFragment<Token>);
			int rootIndex = 0;
			IList<SqlExpr> literals = null;
			IList<Token> separators = null;
			if (s.MλAlloc(ref cursor))
			{
				rootIndex = cursor.c.RootIndex;
				cursor.c.Save();
				var fragment = cursor.c.CreateFragment();
				// The bounds are a minimum of 1 and a maximum of int.MaxValue, so an empty list
				// makes Seq fail and the rule returns null.
				if (!NullableFailOps.MλIsFail<bool>(base.Seq<SqlExpr, SqlParser>(this, ref fragment, new BaseParser.SequenceElementParser<SqlExpr, SqlParser>((p, s2) =>
				{
					return p.LiteralExpression(s2);
				}), Tokens._COMMA, ref literals, ref separators, false, 1, int.MaxValue)))
				{
					cursor.c.Sync();
					cursor.c.Commit();
					cursor.c.SyncParent();
					return CreateRoutineBodyLiteral(literals, separators);
				}
				cursor.c.Rollback();
			}
			cursor.c.Reset(rootIndex);
			return null;
		}
		/// <summary>
		/// Parses $$, then zero or more statements, then a closing $$. For example, "$$ s1 s2 $$"
		/// gives two statements that lie between the opening and closing tokens.
		/// </summary>
		protected virtual SqlRoutineBodyDollarQuote RoutineBodyDollarQuote(in Fragment<Token> s)
		{
			var cursor = default(CursorForFragment<Token>);
			int rootIndex = 0;
			IList<ISqlStatement> statements = null;
			int count = 0;
			if (s.MλAlloc(ref cursor))
			{
				rootIndex = cursor.c.RootIndex;
				if (cursor.c.MoveNext())
				{
					var token = cursor.c.Value;
					if (token is not null && token.MλMatch(Tokens._DOUBLEDOLLARSIGN, this, default(RObjectType)))
					{
						MλMatched(token);
						var opening = cursor.c.Value;
						// Statements are still null at this point, so count starts at 0.
						count = statements == null ? 0 : statements.Count;
						// Statements are read until one fails. The failing attempt is rolled back,
						// so the closing $$ stays available to the check that follows the loop.
						while (true)
						{
							cursor.c.Save();
							var fragment = cursor.c.CreateFragment();
							// RoutineFollow is passed to LanguageStatement as a second argument,
							// together with the fragment.
							var statement = LanguageStatement(in fragment, RoutineFollow);
							if (FailOps.MλIsFail<ISqlStatement>(statement))
							{
								cursor.c.Rollback();
								break;
							}
							cursor.c.Sync();
							cursor.c.Commit();
							// AddBinding takes the list by ref, so that it can create the list
							// when the first statement arrives. Count is then taken again from the
							// list.
							RMatcherOps.AddBinding<ISqlStatement, ISqlStatement>(ref statements, statement);
							count = statements == null ? 0 : statements.Count;
						}
						// The list is trimmed to the last recorded count before it is passed to
						// the node.
						RMatcherOps.SetLength<ISqlStatement>(statements, count);
						// If the closing $$ is missing, the rule fails and the statements already
						// parsed are discarded by the reset.
						if (cursor.c.MoveNext())
						{
							var closingToken = cursor.c.Value;
							if (closingToken is not null && closingToken.MλMatch(Tokens._DOUBLEDOLLARSIGN, this, default(RObjectType)))
							{
								MλMatched(closingToken);
								var closing = cursor.c.Value;
								cursor.c.SyncParent();
								return CreateRoutineBodyDollarQuote(opening, statements, closing);
							}
							MλFailed(closingToken);
						}
					}
					else
					{
						MλFailed(token);
					}
				}
			}
			cursor.c.Reset(rootIndex);
			return null;
		}
		/// <summary>
		/// Needs PARAMETER, then STYLE, then a style keyword. Only the keyword uses a child
		/// fragment. The two fixed tokens are read directly from this cursor.
		/// </summary>
		protected virtual SqlParameterStyleClause ParameterStyleClause(in Fragment<Token> s)
		{
			var cursor = default(CursorForFragment<Token>);
			int rootIndex = 0;
			if (s.MλAlloc(ref cursor))
			{
				rootIndex = cursor.c.RootIndex;
				if (cursor.c.MoveNext())
				{
					var token = cursor.c.Value;
					if (token is not null && token.MλMatch(Tokens._PARAMETER, this, default(RObjectType)))
					{
						MλMatched(token);
						var parameter = cursor.c.Value;
						if (cursor.c.MoveNext())
						{
							var styleToken = cursor.c.Value;
							if (styleToken is not null && styleToken.MλMatch(Tokens._STYLE, this, default(RObjectType)))
							{
								MλMatched(styleToken);
								var style = cursor.c.Value;
								cursor.c.Save();
								var fragment = cursor.c.CreateFragment();
								var keyword = ParameterStyleKeyword(in fragment);
								if (FailOps.MλIsFail<SqlStyleKeyword>(keyword))
								{
									cursor.c.Rollback();
								}
								else
								{
									cursor.c.Sync();
									cursor.c.Commit();
									cursor.c.SyncParent();
									return CreateParameterStyleClause(parameter, style, keyword);
								}
							}
							else
							{
								MλFailed(styleToken);
							}
						}
					}
					else
					{
						MλFailed(token);
					}
				}
			}
			cursor.c.Reset(rootIndex);
			return null;
		}
		/// <summary>
		/// A choice between SQL and GENERAL with the same single-token shape as SpecificLanguage.
		/// On the resume path, only GENERAL is tested.
		/// </summary>
		protected virtual SqlStyleKeyword ParameterStyleKeyword(in Fragment<Token> s)
		{
			var cursor = default(CursorForFragment<Token>);
			int rootIndex = 0;
			int firstAlternative = 0;
			var styles = new[] { Tokens._SQL, Tokens._GENERAL };
			if (s.MλAlloc(ref cursor))
			{
				rootIndex = cursor.c.RootIndex;
				if (!cursor.c.MoveNext())
				{
					cursor.c.Reset(rootIndex);
					return null;
				}
				cursor.c.Save();
			}
			else
			{
				cursor.c.Restore();
				firstAlternative = 1;
			}
			foreach (var style in styles.Skip(firstAlternative))
			{
				var token = cursor.c.Value;
				if (token is not null && token.MλMatch(style, this, default(RObjectType)))
				{
					MλMatched(token);
					var matched = cursor.c.Value;
					cursor.c.SyncParent();
					return CreateParameterStyleKeyword(matched);
				}
				MλFailed(token);
			}
			cursor.c.Rollback();
			cursor.c.Reset(rootIndex);
			return null;
		}
		/// <summary>
		/// Matches the four-token sequence DYNAMIC RESULT SETS followed by an integer constant, for
		/// example "DYNAMIC RESULT SETS 3". All four tokens are kept for the node. The token
		/// variable is reused for each step.
		/// </summary>
		protected virtual SqlDynamicResultSetRoutineCharacteristic ReturnedResultSetsCharacteristic(in Fragment<Token> s)
		{
			var cursor = default(CursorForFragment<Token>);
			int rootIndex = 0;
			if (s.MλAlloc(ref cursor))
			{
				rootIndex = cursor.c.RootIndex;
				if (cursor.c.MoveNext())
				{
					var token = cursor.c.Value;
					if (token is not null && token.MλMatch(Tokens._DYNAMIC, this, default(RObjectType)))
					{
						MλMatched(token);
						var dynamicToken = cursor.c.Value;
						if (cursor.c.MoveNext())
						{
							token = cursor.c.Value;
							if (token is not null && token.MλMatch(Tokens._RESULT, this, default(RObjectType)))
							{
								MλMatched(token);
								var result = cursor.c.Value;
								if (cursor.c.MoveNext())
								{
									token = cursor.c.Value;
									if (token is not null && token.MλMatch(Tokens._SETS, this, default(RObjectType)))
									{
										MλMatched(token);
										var sets = cursor.c.Value;
										if (cursor.c.MoveNext())
										{
											token = cursor.c.Value;
											if (token is not null && token.MλMatch(Tokens._INTCON, this, default(RObjectType)))
											{
												MλMatched(token);
												var number = cursor.c.Value;
												cursor.c.SyncParent();
												return CreateSqlDynamicResultSetRoutineCharacteristic(dynamicToken, result, sets, number);
											}
											MλFailed(token);
										}
									}
									else
									{
										MλFailed(token);
									}
								}
							}
							else
							{
								MλFailed(token);
							}
						}
					}
					else
					{
						MλFailed(token);
					}
				}
			}
			// This point is reached when any of the four tokens is missing or does not match. The
			// partial read is discarded by resetting to the root index.
			cursor.c.Reset(rootIndex);
			return null;
		}
	}
}
