/*
 * Parses several BQ SQL constructs from a token fragment into AST nodes: interval expressions and
 * types, ANY TYPE, typed and DATETIME literals, extra type keywords, OPTIONS lists and WITH
 * CONNECTION clauses. Each rule allocates a cursor over its input fragment and records the start
 * index. It then matches keywords one token at a time, reporting each through MλMatched or
 * MλFailed. Nested pieces go to sub-rules on child fragments taken after Save, followed by
 * Rollback on failure or Sync plus Commit on success. Success paths call SyncParent and build the
 * node through a Create helper, while failure paths Reset to the start index and return null.
 * TypeAliasKeyword instead falls back to the base-class rule when nothing matches.
 */
using Zenletia.Common.Tools.Parser;
using Zenletia.Matchine.Runtime;
using Zenletia.Matchine.Runtime.Collections;
using Zenletia.Matchine.Runtime.Matcher;
using Zenletia.Parsers.Coco;
using Miberia.AnsiSql.AST;
using Miberia.AnsiSql.Parser;
using Miberia.BQ.Sql.Ast;
using System.Numerics;
using Zenletia.Matchine.Runtime.FailTest;
using Zenletia.Matchine.Runtime.FailTest.AnyTypeButStructMatch;
using Zenletia.Matchine.Runtime.FailTest.Nullable;
using System.Collections.Generic;

namespace Miberia.BQ.Sql.Parser
{
  public partial class BQParser : SqlParser
	{

    #region Production rules

		/// <summary>
		/// Parses INTERVAL, an optional sign, then an expression. If a sign was taken but no
		/// expression follows it, the sign is dropped and Expression is retried on all tokens after
		/// INTERVAL. Null is returned, with the cursor reset, when INTERVAL is missing or neither
		/// attempt parses.
		/// </summary>
		protected virtual BQIntervalExpr IntervalExpr(in Fragment<Token> s)
		{
			var cursor = default(CursorForFragment<Token>);
			// Start position of this rule; every failure path resets to it.
			int rootIndex = 0;
			Token intervalToken = null;
			SqlSign sign = null;
			// True while the current attempt keeps a parsed sign; it is cleared after a signed
			// attempt fails, so the loop runs at most twice.
			bool keepSign = false;

			if (s.MλAlloc(ref cursor))
			{
				rootIndex = cursor.c.RootIndex;
				if (!cursor.c.MoveNext())
				{
					cursor.c.Reset(rootIndex);
					return null;
				}
				if (cursor.c.Value is null || !cursor.c.Value.MλMatch(Miberia.AnsiSql.Parser.Tokens._INTERVAL, this, default(RObjectType)))
				{
					MλFailed(cursor.c.Value);
					cursor.c.Reset(rootIndex);
					return null;
				}
				MλMatched(cursor.c.Value);
				intervalToken = cursor.c.Value;
				// Checkpoint just after INTERVAL; the loop's Restore relies on it when the sign is
				// dropped.
				cursor.c.Save();

				// The sign is optional: the expression is tried with it first, then without it.
				cursor.c.Save();
				Fragment<Token> signFragment = cursor.c.CreateFragment();
				SqlSign parsedSign = Sign(in signFragment);
				// A failed Sign leaves keepSign false, so the loop's first pass already runs
				// unsigned.
				if (parsedSign.MλIsFail())
				{
					cursor.c.Rollback();
				}
				else
				{
					cursor.c.Sync();
					cursor.c.Commit();
					sign = parsedSign;
					keepSign = true;
				}
			}

			while (true)
			{
				// Trace for a failed signed attempt: pass one keeps the sign and Expression fails,
				// so keepSign becomes false; pass two restores to after INTERVAL, clears sign and
				// tries again; if that also fails, the loop breaks.
				if (!keepSign)
				{
					cursor.c.Restore();
					sign = null;
				}
				cursor.c.Save();
				Fragment<Token> expressionFragment = cursor.c.CreateFragment();
				SqlExpr expression = Expression(in expressionFragment);
				if (!expression.MλIsFail())
				{
					cursor.c.Sync();
					cursor.c.Commit();
					cursor.c.SyncParent();
					// Recomposition.
					return CreateIntervalExpression(intervalToken, sign, expression);
				}
				cursor.c.Rollback();
				if (!keepSign)
				{
					break;
				}
				keepSign = false;
			}

			// Both attempts failed: drop the checkpoint taken after INTERVAL and reset, so no
			// tokens count as consumed.
			cursor.c.Rollback();
			cursor.c.Reset(rootIndex);
			return null;
		}

		/// <summary>
		/// Parses INTERVAL with an optional qualifier. Only a missing INTERVAL yields null. When
		/// IntervalQualifier fails, the cursor goes back to just after INTERVAL and a type with a
		/// null qualifier is built, so a bare INTERVAL still succeeds.
		/// </summary>
		protected override SqlIntervalType IntervalType(in Fragment<Token> s)
		{
			var cursor = default(CursorForFragment<Token>);
			int rootIndex = 0;
			Token intervalToken = null;
			SqlIntervalQualifier qualifier = null;

			if (s.MλAlloc(ref cursor))
			{
				rootIndex = cursor.c.RootIndex;
				if (!cursor.c.MoveNext())
				{
					cursor.c.Reset(rootIndex);
					return null;
				}
				if (cursor.c.Value is null || !cursor.c.Value.MλMatch(Miberia.AnsiSql.Parser.Tokens._INTERVAL, this, default(RObjectType)))
				{
					MλFailed(cursor.c.Value);
					cursor.c.Reset(rootIndex);
					return null;
				}
				MλMatched(cursor.c.Value);
				intervalToken = cursor.c.Value;
				cursor.c.Save();

				// The qualifier is optional.
				cursor.c.Save();
				Fragment<Token> qualifierFragment = cursor.c.CreateFragment();
				SqlIntervalQualifier parsedQualifier = IntervalQualifier(in qualifierFragment);
				if (!parsedQualifier.MλIsFail())
				{
					cursor.c.Sync();
					cursor.c.Commit();
					qualifier = parsedQualifier;
					cursor.c.SyncParent();
					// Recomposition.
					return CreateIntervalType(intervalToken, qualifier);
				}
				cursor.c.Rollback();
			}

			// Reached when the qualifier failed: Restore to the checkpoint after INTERVAL so no
			// qualifier tokens stay consumed.
			cursor.c.Restore();
			qualifier = null;
			cursor.c.SyncParent();
			return CreateIntervalType(intervalToken, qualifier);
		}

		/// <summary>
		/// Accepts exactly two consecutive tokens, ANY_ then TYPE; any mismatch or end of input
		/// falls through to the reset at the bottom and returns null.
		/// </summary>
		protected virtual BQAnyType AnyType(in Fragment<Token> s)
		{
			var cursor = default(CursorForFragment<Token>);
			int rootIndex = 0;
			Token anyToken = null;
			Token typeToken = null;

			if (s.MλAlloc(ref cursor))
			{
				rootIndex = cursor.c.RootIndex;
				if (cursor.c.MoveNext())
				{
					if (cursor.c.Value is null || !cursor.c.Value.MλMatch(Miberia.AnsiSql.Parser.Tokens._ANY_, this, default(RObjectType)))
					{
						MλFailed(cursor.c.Value);
					}
					else
					{
						MλMatched(cursor.c.Value);
						anyToken = cursor.c.Value;
						if (cursor.c.MoveNext())
						{
							if (cursor.c.Value is null || !cursor.c.Value.MλMatch(Miberia.AnsiSql.Parser.Tokens._TYPE, this, default(RObjectType)))
							{
								MλFailed(cursor.c.Value);
							}
							else
							{
								MλMatched(cursor.c.Value);
								typeToken = cursor.c.Value;
								cursor.c.SyncParent();
								// Recomposition.
								return CreateAnyType(anyToken, typeToken);
							}
						}
					}
				}
			}

			cursor.c.Reset(rootIndex);
			return null;
		}

		/// <summary>
		/// Parses a type keyword from TypeAliasKeyword followed by whatever BQLiteral accepts. Both
		/// must succeed or the cursor is reset and null returned. Because TypeAliasKeyword falls
		/// back to the base rule, keywords accepted there also qualify here.
		/// </summary>
		protected BQLiteralDataTypeExpression LiteralDataTypeExpression(in Fragment<Token> s)
		{
			var cursor = default(CursorForFragment<Token>);
			int rootIndex = 0;
			SqlTypeAliasKeywordBase typeAlias = null;
			SqlLiteral literal = null;

			if (s.MλAlloc(ref cursor))
			{
				rootIndex = cursor.c.RootIndex;
				cursor.c.Save();
				Fragment<Token> fragment = cursor.c.CreateFragment();
				SqlTypeAliasKeywordBase parsedTypeAlias = TypeAliasKeyword(in fragment);
				if (parsedTypeAlias.MλIsFail())
				{
					cursor.c.Rollback();
				}
				else
				{
					cursor.c.Sync();
					cursor.c.Commit();
					typeAlias = parsedTypeAlias;
					cursor.c.Save();
					// The fragment variable is reused: the new child fragment starts after the
					// type keyword.
					fragment = cursor.c.CreateFragment();
					SqlLiteral parsedLiteral = BQLiteral(in fragment);
					if (parsedLiteral.MλIsFail())
					{
						cursor.c.Rollback();
					}
					else
					{
						cursor.c.Sync();
						cursor.c.Commit();
						literal = parsedLiteral;
						cursor.c.SyncParent();
						// Recomposition.
						return CreateLiteralDataTypeExpression(typeAlias, literal);
					}
				}
			}

			cursor.c.Reset(rootIndex);
			return null;
		}

		/// <summary>
		/// DATETIME followed by a BQLiteral; a DATETIME with no literal after it yields null.
		/// </summary>
		protected BQDatetimeLiteral DateTimeLiteral(in Fragment<Token> s)
		{
			var cursor = default(CursorForFragment<Token>);
			int rootIndex = 0;
			Token datetimeToken = null;
			SqlLiteral literal = null;

			if (s.MλAlloc(ref cursor))
			{
				rootIndex = cursor.c.RootIndex;
				if (cursor.c.MoveNext())
				{
					if (cursor.c.Value is null || !cursor.c.Value.MλMatch(Miberia.AnsiSql.Parser.Tokens._DATETIME, this, default(RObjectType)))
					{
						MλFailed(cursor.c.Value);
					}
					else
					{
						MλMatched(cursor.c.Value);
						datetimeToken = cursor.c.Value;
						cursor.c.Save();
						Fragment<Token> fragment = cursor.c.CreateFragment();
						SqlLiteral parsedLiteral = BQLiteral(in fragment);
						if (parsedLiteral.MλIsFail())
						{
							cursor.c.Rollback();
						}
						else
						{
							cursor.c.Sync();
							cursor.c.Commit();
							literal = parsedLiteral;
							cursor.c.SyncParent();
							// Recomposition.
							return CreateDatetimeLiteral(datetimeToken, literal);
						}
					}
				}
			}

			cursor.c.Reset(rootIndex);
			return null;
		}

		/// <summary>
		/// Tries BIGDECIMAL, BIGNUMERIC, BYTES, FLOAT64, INT64, JSON and STRING on a single token,
		/// in that order, and turns the first match into an alias via ToSqlTypeAlias. When none
		/// matches, or the input is empty, base.TypeAliasKeyword gets the original fragment, so
		/// inherited keywords stay reachable.
		/// </summary>
		protected override SqlTypeAliasKeywordBase TypeAliasKeyword(in Fragment<Token> s)
		{
			var cursor = default(CursorForFragment<Token>);
			int rootIndex = 0;
			bool matched = false;

			if (s.MλAlloc(ref cursor))
			{
				rootIndex = cursor.c.RootIndex;
				if (!cursor.c.MoveNext())
				{
					cursor.c.Reset(rootIndex);
					// Empty input goes to the base rule rather than returning null.
					return base.TypeAliasKeyword(in s);
				}
				cursor.c.Save();
				// matched threads through the chain below: once it is true, every later check is
				// skipped, so only the first matching keyword counts.
				matched = cursor.c.Value is not null && cursor.c.Value.MλMatch(Tokens._BIGDECIMAL, this, default(RObjectType));
				if (!matched)
				{
					MλFailed(cursor.c.Value);
				}
			}
			else
			{
				cursor.c.Restore();
			}

			// Alternatives are tried in order on the same token.
			if (!matched)
			{
				matched = cursor.c.Value is not null && cursor.c.Value.MλMatch(Tokens._BIGNUMERIC, this, default(RObjectType));
				if (!matched)
				{
					MλFailed(cursor.c.Value);
				}
			}
			if (!matched)
			{
				matched = cursor.c.Value is not null && cursor.c.Value.MλMatch(Tokens._BYTES, this, default(RObjectType));
				if (!matched)
				{
					MλFailed(cursor.c.Value);
				}
			}
			if (!matched)
			{
				matched = cursor.c.Value is not null && cursor.c.Value.MλMatch(Tokens._FLOAT64, this, default(RObjectType));
				if (!matched)
				{
					MλFailed(cursor.c.Value);
				}
			}
			if (!matched)
			{
				matched = cursor.c.Value is not null && cursor.c.Value.MλMatch(Tokens._INT64, this, default(RObjectType));
				if (!matched)
				{
					MλFailed(cursor.c.Value);
				}
			}
			if (!matched)
			{
				matched = cursor.c.Value is not null && cursor.c.Value.MλMatch(Miberia.AnsiSql.Parser.Tokens._JSON, this, default(RObjectType));
				if (!matched)
				{
					MλFailed(cursor.c.Value);
				}
			}
			if (!matched)
			{
				matched = cursor.c.Value is not null && cursor.c.Value.MλMatch(Miberia.AnsiSql.Parser.Tokens._STRING, this, default(RObjectType));
				// Every failed alternative reports through MλFailed, so a token matching none of
				// them produces one report per keyword before the base rule runs.
				if (!matched)
				{
					MλFailed(cursor.c.Value);
				}
			}

			if (matched)
			{
				MλMatched(cursor.c.Value);
				Token typeToken = cursor.c.Value;
				cursor.c.SyncParent();
				// Recomposition.
				return ToSqlTypeAlias(typeToken);
			}

			// Drop the Save taken before the first check and reset, so the base rule starts from
			// the fragment's beginning.
			cursor.c.Rollback();
			cursor.c.Reset(rootIndex);
			return base.TypeAliasKeyword(in s);
		}

		/// <summary>
		/// Parses the OPTIONS keyword, a left parenthesis, a comma-separated list of NameExprValue
		/// items, and a right parenthesis. Any missing piece resets the cursor and yields null.
		/// </summary>
		protected BQOptions BQPropertiesOptions(in Fragment<Token> s)
		{
			var cursor = default(CursorForFragment<Token>);
			int rootIndex = 0;
			Token optionsToken = null;
			Token openToken = null;
			IList<ISqlDdlOption> options = null;
			IList<Token> commas = null;
			Token closeToken = null;

			if (s.MλAlloc(ref cursor))
			{
				rootIndex = cursor.c.RootIndex;
				if (cursor.c.MoveNext())
				{
					if (cursor.c.Value is null || !cursor.c.Value.MλMatch(Tokens._OPTIONS, this, default(RObjectType)))
					{
						MλFailed(cursor.c.Value);
					}
					else
					{
						MλMatched(cursor.c.Value);
						optionsToken = cursor.c.Value;
						if (cursor.c.MoveNext())
						{
							if (cursor.c.Value is null || !cursor.c.Value.MλMatch(Miberia.AnsiSql.Parser.Tokens._LPAR, this, default(RObjectType)))
							{
								MλFailed(cursor.c.Value);
							}
							else
							{
								MλMatched(cursor.c.Value);
								openToken = cursor.c.Value;
								cursor.c.Save();
								Fragment<Token> fragment = cursor.c.CreateFragment();
								// Seq fills options and commas through ref, with _COMMA as
								// separator and bounds 1 and int.MaxValue on the item count.
								if (Seq<ISqlDdlOption, BQParser>(this, ref fragment, new BaseParser.SequenceElementParser<ISqlDdlOption, BQParser>((BQParser parser, Fragment<Token> element) => parser.NameExprValue(in element)), Miberia.AnsiSql.Parser.Tokens._COMMA, ref options, ref commas, false, 1, int.MaxValue).MλIsFail())
								{
									// A failed list drops its checkpoint, resets to the start and
									// returns null at once.
									cursor.c.Rollback();
									cursor.c.Reset(rootIndex);
									return null;
								}
								cursor.c.Sync();
								cursor.c.Commit();
								// A missing or wrong closing parenthesis also ends in the reset
								// below, even though the list was committed.
								if (cursor.c.MoveNext())
								{
									if (cursor.c.Value is null || !cursor.c.Value.MλMatch(Miberia.AnsiSql.Parser.Tokens._RPAR, this, default(RObjectType)))
									{
										MλFailed(cursor.c.Value);
									}
									else
									{
										MλMatched(cursor.c.Value);
										closeToken = cursor.c.Value;
										cursor.c.SyncParent();
										// Recomposition.
										return CreateOptions(optionsToken, openToken, options, commas, closeToken);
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
		/// REMOTE WITH CONNECTION followed by a required Name; it has the same shape as
		/// ConnectionClause with a leading REMOTE token.
		/// </summary>
		protected BQRemoteFunction RemoteFunction(in Fragment<Token> s)
		{
			var cursor = default(CursorForFragment<Token>);
			int rootIndex = 0;
			Token remoteToken = null;
			Token withToken = null;
			Token connectionToken = null;
			SqlName connectionName = null;

			if (s.MλAlloc(ref cursor))
			{
				rootIndex = cursor.c.RootIndex;
				if (cursor.c.MoveNext())
				{
					if (cursor.c.Value is null || !cursor.c.Value.MλMatch(Tokens._REMOTE, this, default(RObjectType)))
					{
						MλFailed(cursor.c.Value);
					}
					else
					{
						MλMatched(cursor.c.Value);
						remoteToken = cursor.c.Value;
						if (cursor.c.MoveNext())
						{
							if (cursor.c.Value is null || !cursor.c.Value.MλMatch(Miberia.AnsiSql.Parser.Tokens._WITH, this, default(RObjectType)))
							{
								MλFailed(cursor.c.Value);
							}
							else
							{
								MλMatched(cursor.c.Value);
								withToken = cursor.c.Value;
								if (cursor.c.MoveNext())
								{
									if (cursor.c.Value is null || !cursor.c.Value.MλMatch(Miberia.AnsiSql.Parser.Tokens._CONNECTION, this, default(RObjectType)))
									{
										MλFailed(cursor.c.Value);
									}
									else
									{
										MλMatched(cursor.c.Value);
										connectionToken = cursor.c.Value;
										cursor.c.Save();
										Fragment<Token> fragment = cursor.c.CreateFragment();
										SqlName parsedName = Name(in fragment);
										if (parsedName.MλIsFail())
										{
											cursor.c.Rollback();
										}
										else
										{
											cursor.c.Sync();
											cursor.c.Commit();
											connectionName = parsedName;
											cursor.c.SyncParent();
											// Recomposition.
											return CreateRemoteFunction(remoteToken, withToken, connectionToken, connectionName);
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
		/// WITH CONNECTION followed by a required Name; any missing piece resets to the start and
		/// returns null with nothing consumed.
		/// </summary>
		protected BQConnectionClause ConnectionClause(in Fragment<Token> s)
		{
			var cursor = default(CursorForFragment<Token>);
			int rootIndex = 0;
			Token withToken = null;
			Token connectionToken = null;
			SqlName connectionName = null;

			if (s.MλAlloc(ref cursor))
			{
				rootIndex = cursor.c.RootIndex;
				if (cursor.c.MoveNext())
				{
					if (cursor.c.Value is null || !cursor.c.Value.MλMatch(Miberia.AnsiSql.Parser.Tokens._WITH, this, default(RObjectType)))
					{
						MλFailed(cursor.c.Value);
					}
					else
					{
						MλMatched(cursor.c.Value);
						withToken = cursor.c.Value;
						if (cursor.c.MoveNext())
						{
							if (cursor.c.Value is null || !cursor.c.Value.MλMatch(Miberia.AnsiSql.Parser.Tokens._CONNECTION, this, default(RObjectType)))
							{
								MλFailed(cursor.c.Value);
							}
							else
							{
								MλMatched(cursor.c.Value);
								connectionToken = cursor.c.Value;
								cursor.c.Save();
								Fragment<Token> fragment = cursor.c.CreateFragment();
								SqlName parsedName = Name(in fragment);
								if (parsedName.MλIsFail())
								{
									cursor.c.Rollback();
								}
								else
								{
									cursor.c.Sync();
									cursor.c.Commit();
									connectionName = parsedName;
									cursor.c.SyncParent();
									// Recomposition.
									return CreateConnectionClause(withToken, connectionToken, connectionName);
								}
							}
						}
					}
				}
			}

			// Shared failure exit for every branch above that did not return.
			cursor.c.Reset(rootIndex);
			return null;
		}
		#endregion
	}
}
