/*
 * Adds Oracle-specific matchers to the SQL parser for table-factor options, routine
 * characteristics, the VERSIONS BETWEEN clause, the AGGREGATE USING clause and a parenthesized
 * plus marker. Each method allocates a cursor over the incoming token fragment and records its
 * root index, then matches tokens or sub-rules in a fixed order. A sub-rule runs on a fragment
 * made from the cursor after Save, followed by Rollback if it failed or Sync and Commit if it
 * succeeded. Success paths call SyncParent and return a node, while failure paths Reset to the
 * root index and return null or defer to the base SqlParser method. Alternatives form an ordered
 * choice in which the first success wins.
 */
using System.Collections;
using System.Collections.Generic;

using Zenletia.Common.AST;
using Zenletia.Common.Tools.Parser;
using Zenletia.Matchine.Runtime;
using Zenletia.Matchine.Runtime.Collections;
using Zenletia.Matchine.Runtime.Matcher;

using Zenletia.Parsers.Coco;
using Miberia.AnsiSql.Parser;
using Miberia.AnsiSql.AST;

using FailMatcher = Zenletia.Matchine.Runtime.FailTest.AnyTypeButStructMatch.MatcherOps;

namespace Miberia.Ora.Parser
{
	public partial class OraParser
		: SqlParser
	{
		/// <summary>
		/// Matches exactly three tokens in sequence: a left parenthesis, a plus sign and a right
		/// parenthesis. For input "( + )", all three match and CreateParenthesizePlus receives the
		/// three tokens. The method returns null if any token is missing, null or different.
		/// </summary>
		protected virtual Miberia.Ora.Sql.Ast.OraParenthesizedPlus ParenthesizedPlus(in Zenletia.Matchine.Runtime.Collections.Fragment<Zenletia.Parsers.Coco.Token> s)
		{
			CursorForFragment<Zenletia.Parsers.Coco.Token>			cursor;
			cursor = default(Zenletia.Matchine.Runtime.CursorForFragment<Zenletia.Parsers.Coco.Token>);

			// Holds the cursor's starting position, so every failure path can Reset to it whatever
			// depth the match reached.
			int														rootIndex = 0;
			Zenletia.Parsers.Coco.Token							leftParen = null;
			Zenletia.Parsers.Coco.Token							plus = null;
			Zenletia.Parsers.Coco.Token							rightParen = null;

			if (s.MλAlloc(ref cursor))
			{
				rootIndex = cursor.c.RootIndex;
				if (cursor.c.MoveNext())
				{
					// A null token counts as a mismatch and is still reported through MλFailed, so
					// a short input fails the same way as a wrong token.
					if (!(!(cursor.c.Value is null) && cursor.c.Value.MλMatch(Miberia.AnsiSql.Parser.Tokens._LPAR, this, default(RObjectType))))
					{
						MλFailed(cursor.c.Value);
					}
					else
					{
						MλMatched(cursor.c.Value);
						leftParen = cursor.c.Value;
						if (cursor.c.MoveNext())
						{
							if (!(!(cursor.c.Value is null) && cursor.c.Value.MλMatch(Miberia.AnsiSql.Parser.Tokens._PLUS, this, default(RObjectType))))
							{
								MλFailed(cursor.c.Value);
							}
							else
							{
								MλMatched(cursor.c.Value);
								plus = cursor.c.Value;
								if (cursor.c.MoveNext())
								{
									if (!(!(cursor.c.Value is null) && cursor.c.Value.MλMatch(Miberia.AnsiSql.Parser.Tokens._RPAR, this, default(RObjectType))))
									{
										MλFailed(cursor.c.Value);
									}
									else
									{
										MλMatched(cursor.c.Value);
										rightParen = cursor.c.Value;
										// SyncParent runs only on this success path and always
										// before the node is returned.
										cursor.c.SyncParent();
										return CreateParenthesizePlus(leftParen, plus, rightParen);
									}
								}
							}
						}
					}
				}
			}

			// Every failed or exhausted branch above falls through to this line, so the method
			// leaves the cursor at its root index and reports no match with null.
			cursor.c.Reset(rootIndex);
			return null;

		}

		/// <summary>
		/// Tries the Oracle options in this order: optional-field name object, sample clause,
		/// parenthesized plus, flashback query, row pattern, versions clause. The first one that
		/// does not fail is returned. Only when all six fail does the ANSI base rule run, and it is
		/// the only code here that receives the options list. Reordering the attempts changes which
		/// rule wins when two could accept the same tokens.
		/// </summary>
		protected override Miberia.AnsiSql.AST.ISqlTableFactorOption TableFactorOption(in Zenletia.Matchine.Runtime.Collections.Fragment<Zenletia.Parsers.Coco.Token> s, IList<Miberia.AnsiSql.AST.ISqlTableFactorOption> options)
		{
			CursorForFragment<Zenletia.Parsers.Coco.Token>			cursor;
			cursor = default(Zenletia.Matchine.Runtime.CursorForFragment<Zenletia.Parsers.Coco.Token>);

			int														rootIndex = 0;
			Zenletia.Matchine.Runtime.Collections.Fragment<Zenletia.Parsers.Coco.Token> fragment;

			if (s.MλAlloc(ref cursor))
			{
				rootIndex = cursor.c.RootIndex;
				// Save marks the point that Rollback returns to if the sub-rule fails. On success,
				// Sync and Commit keep the tokens the sub-rule consumed.
				cursor.c.Save();
				fragment = cursor.c.CreateFragment();
				Miberia.Ora.Sql.Ast.OraNameObjectOptionalField	optionalField = NameObjectOptionalField(in fragment);
				// The sub-rule's result is tested with MλIsFail rather than against null, and that
				// test alone decides between Rollback and accepting the node.
				if (FailMatcher.MλIsFail(optionalField))
				{
					cursor.c.Rollback();
				}
				else
				{
					cursor.c.Sync();
					cursor.c.Commit();
					cursor.c.SyncParent();
					return optionalField;
				}
			}
			// Resetting before the next attempt means each alternative starts at the same root
			// token, not where a failed attempt stopped.
			cursor.c.Reset(rootIndex);

			if (s.MλAlloc(ref cursor))
			{
				rootIndex = cursor.c.RootIndex;
				cursor.c.Save();
				fragment = cursor.c.CreateFragment();
				Miberia.Ora.Sql.Ast.OraSampleClause				sampleClause = SampleClause(in fragment);
				if (FailMatcher.MλIsFail(sampleClause))
				{
					cursor.c.Rollback();
				}
				else
				{
					cursor.c.Sync();
					cursor.c.Commit();
					cursor.c.SyncParent();
					return sampleClause;
				}
			}
			cursor.c.Reset(rootIndex);

			if (s.MλAlloc(ref cursor))
			{
				rootIndex = cursor.c.RootIndex;
				cursor.c.Save();
				fragment = cursor.c.CreateFragment();
				Miberia.Ora.Sql.Ast.OraParenthesizedPlus		parenthesizedPlus = ParenthesizedPlus(in fragment);
				if (FailMatcher.MλIsFail(parenthesizedPlus))
				{
					cursor.c.Rollback();
				}
				else
				{
					cursor.c.Sync();
					cursor.c.Commit();
					cursor.c.SyncParent();
					return parenthesizedPlus;
				}
			}
			cursor.c.Reset(rootIndex);

			if (s.MλAlloc(ref cursor))
			{
				rootIndex = cursor.c.RootIndex;
				cursor.c.Save();
				fragment = cursor.c.CreateFragment();
				Miberia.Ora.Sql.Ast.OraFlashbackQueryClause	flashbackClause = FlashbackQueryClause(in fragment);
				if (FailMatcher.MλIsFail(flashbackClause))
				{
					cursor.c.Rollback();
				}
				else
				{
					cursor.c.Sync();
					cursor.c.Commit();
					cursor.c.SyncParent();
					return flashbackClause;
				}
			}
			cursor.c.Reset(rootIndex);

			if (s.MλAlloc(ref cursor))
			{
				rootIndex = cursor.c.RootIndex;
				cursor.c.Save();
				fragment = cursor.c.CreateFragment();
				Miberia.Ora.Sql.Ast.OraRowPattern				rowPattern = RowPattern(in fragment);
				if (FailMatcher.MλIsFail(rowPattern))
				{
					cursor.c.Rollback();
				}
				else
				{
					cursor.c.Sync();
					cursor.c.Commit();
					cursor.c.SyncParent();
					return rowPattern;
				}
			}
			cursor.c.Reset(rootIndex);

			if (s.MλAlloc(ref cursor))
			{
				rootIndex = cursor.c.RootIndex;
				cursor.c.Save();
				fragment = cursor.c.CreateFragment();
				Miberia.Ora.Sql.Ast.OraVersionsClause			versionsClause = VersionsClause(in fragment);
				if (FailMatcher.MλIsFail(versionsClause))
				{
					cursor.c.Rollback();
				}
				else
				{
					cursor.c.Sync();
					cursor.c.Commit();
					cursor.c.SyncParent();
					return versionsClause;
				}
			}
			cursor.c.Reset(rootIndex);

			// Reached only after every Oracle alternative has failed and the cursor has been
			// reset, so the base rule sees the untouched fragment.
			return base.TableFactorOption(in s, options);

		}

		/// <summary>
		/// Gives the Oracle routine properties priority over the ANSI characteristics. The
		/// enableRecovery flag is passed only to the base rule, never to RoutinePropertyClause.
		/// </summary>
		protected override Miberia.AnsiSql.AST.ISqlRoutineCharacteristic RoutineCharacteristics(in Zenletia.Matchine.Runtime.Collections.Fragment<Zenletia.Parsers.Coco.Token> s, bool enableRecovery)
		{
			CursorForFragment<Zenletia.Parsers.Coco.Token>			cursor;
			cursor = default(Zenletia.Matchine.Runtime.CursorForFragment<Zenletia.Parsers.Coco.Token>);

			int														rootIndex = 0;
			Zenletia.Matchine.Runtime.Collections.Fragment<Zenletia.Parsers.Coco.Token> fragment;

			if (s.MλAlloc(ref cursor))
			{
				rootIndex = cursor.c.RootIndex;
				cursor.c.Save();
				fragment = cursor.c.CreateFragment();
				Miberia.AnsiSql.AST.ISqlRoutineCharacteristic	property = RoutinePropertyClause(in fragment);
				if (FailMatcher.MλIsFail(property))
				{
					cursor.c.Rollback();
				}
				else
				{
					cursor.c.Sync();
					cursor.c.Commit();
					cursor.c.SyncParent();
					return property;
				}
			}
			cursor.c.Reset(rootIndex);

			// The base rule runs only when RoutinePropertyClause failed, after the cursor has been
			// reset to the root index.
			return base.RoutineCharacteristics(in s, enableRecovery);

		}

		/// <summary>
		/// Ordered choice over nine routine property clauses: sharing, invoker rights, accessible
		/// by, default collation, deterministic, parallel enable, pipelined, result cache and SQL
		/// macro. Unlike the overrides above, it has no fallback and returns null when none
		/// matches.
		/// </summary>
		protected virtual Miberia.AnsiSql.AST.ISqlRoutineCharacteristic RoutinePropertyClause(in Zenletia.Matchine.Runtime.Collections.Fragment<Zenletia.Parsers.Coco.Token> s)
		{
			CursorForFragment<Zenletia.Parsers.Coco.Token>			cursor;
			cursor = default(Zenletia.Matchine.Runtime.CursorForFragment<Zenletia.Parsers.Coco.Token>);

			int														rootIndex = 0;
			Zenletia.Matchine.Runtime.Collections.Fragment<Zenletia.Parsers.Coco.Token> fragment;

			if (s.MλAlloc(ref cursor))
			{
				rootIndex = cursor.c.RootIndex;
				cursor.c.Save();
				fragment = cursor.c.CreateFragment();
				Miberia.Ora.Sql.Ast.OraPlSharingClause			sharing = PlSharingClause(in fragment);
				if (FailMatcher.MλIsFail(sharing))
				{
					cursor.c.Rollback();
				}
				else
				{
					cursor.c.Sync();
					cursor.c.Commit();
					cursor.c.SyncParent();
					return sharing;
				}
			}
			cursor.c.Reset(rootIndex);

			if (s.MλAlloc(ref cursor))
			{
				rootIndex = cursor.c.RootIndex;
				cursor.c.Save();
				fragment = cursor.c.CreateFragment();
				Miberia.Ora.Sql.Ast.OraPlInvokerRightsClause	invokerRights = PlInvokerRightsClause(in fragment);
				if (FailMatcher.MλIsFail(invokerRights))
				{
					cursor.c.Rollback();
				}
				else
				{
					cursor.c.Sync();
					cursor.c.Commit();
					cursor.c.SyncParent();
					return invokerRights;
				}
			}
			cursor.c.Reset(rootIndex);

			if (s.MλAlloc(ref cursor))
			{
				rootIndex = cursor.c.RootIndex;
				cursor.c.Save();
				fragment = cursor.c.CreateFragment();
				Miberia.Ora.Sql.Ast.OraPlAccessibleByClause	accessibleBy = PlAccessibleByClause(in fragment);
				if (FailMatcher.MλIsFail(accessibleBy))
				{
					cursor.c.Rollback();
				}
				else
				{
					cursor.c.Sync();
					cursor.c.Commit();
					cursor.c.SyncParent();
					return accessibleBy;
				}
			}
			cursor.c.Reset(rootIndex);

			if (s.MλAlloc(ref cursor))
			{
				rootIndex = cursor.c.RootIndex;
				cursor.c.Save();
				fragment = cursor.c.CreateFragment();
				Miberia.Ora.Sql.Ast.OraPlDefaultCollationClause	defaultCollation = PlDefaultCollationClause(in fragment);
				if (FailMatcher.MλIsFail(defaultCollation))
				{
					cursor.c.Rollback();
				}
				else
				{
					cursor.c.Sync();
					cursor.c.Commit();
					cursor.c.SyncParent();
					return defaultCollation;
				}
			}
			cursor.c.Reset(rootIndex);

			if (s.MλAlloc(ref cursor))
			{
				rootIndex = cursor.c.RootIndex;
				cursor.c.Save();
				fragment = cursor.c.CreateFragment();
				Miberia.Ora.Sql.Ast.OraPlDeterministicClause	deterministic = PlDeterministicClause(in fragment);
				if (FailMatcher.MλIsFail(deterministic))
				{
					cursor.c.Rollback();
				}
				else
				{
					cursor.c.Sync();
					cursor.c.Commit();
					cursor.c.SyncParent();
					return deterministic;
				}
			}
			cursor.c.Reset(rootIndex);

			if (s.MλAlloc(ref cursor))
			{
				rootIndex = cursor.c.RootIndex;
				cursor.c.Save();
				fragment = cursor.c.CreateFragment();
				Miberia.Ora.Sql.Ast.OraPlParallelEnableClause	parallelEnable = PlParallelEnableClause(in fragment);
				if (FailMatcher.MλIsFail(parallelEnable))
				{
					cursor.c.Rollback();
				}
				else
				{
					cursor.c.Sync();
					cursor.c.Commit();
					cursor.c.SyncParent();
					return parallelEnable;
				}
			}
			cursor.c.Reset(rootIndex);

			if (s.MλAlloc(ref cursor))
			{
				rootIndex = cursor.c.RootIndex;
				cursor.c.Save();
				fragment = cursor.c.CreateFragment();
				Miberia.Ora.Sql.Ast.OraPlPipelinedClause		pipelined = PlPipelinedClause(in fragment);
				if (FailMatcher.MλIsFail(pipelined))
				{
					cursor.c.Rollback();
				}
				else
				{
					cursor.c.Sync();
					cursor.c.Commit();
					cursor.c.SyncParent();
					return pipelined;
				}
			}
			cursor.c.Reset(rootIndex);

			if (s.MλAlloc(ref cursor))
			{
				rootIndex = cursor.c.RootIndex;
				cursor.c.Save();
				fragment = cursor.c.CreateFragment();
				Miberia.Ora.Sql.Ast.OraPlResultCacheClause		resultCache = PlResultCache(in fragment);
				if (FailMatcher.MλIsFail(resultCache))
				{
					cursor.c.Rollback();
				}
				else
				{
					cursor.c.Sync();
					cursor.c.Commit();
					cursor.c.SyncParent();
					return resultCache;
				}
			}
			cursor.c.Reset(rootIndex);

			if (s.MλAlloc(ref cursor))
			{
				rootIndex = cursor.c.RootIndex;
				cursor.c.Save();
				fragment = cursor.c.CreateFragment();
				Miberia.Ora.Sql.Ast.OraPlSqlMacroClause		sqlMacro = PlSqlMacroClause(in fragment);
				if (FailMatcher.MλIsFail(sqlMacro))
				{
					cursor.c.Rollback();
				}
				else
				{
					cursor.c.Sync();
					cursor.c.Commit();
					cursor.c.SyncParent();
					return sqlMacro;
				}
			}
			cursor.c.Reset(rootIndex);

			// Null here is the failure result that RoutineCharacteristics tests with MλIsFail
			// before falling back to the base rule.
			return null;

		}

		/// <summary>
		/// Matches VERSIONS BETWEEN, then SCN or TIMESTAMP, then a lower value, AND and an upper
		/// value, all parsed by VersionsClauseValue. SCN is tried first in the straight-line code.
		/// If SCN fails, or anything after it fails, the loop below retries the same token as
		/// TIMESTAMP. The loop tries TIMESTAMP at most once.
		/// </summary>
		protected virtual Miberia.Ora.Sql.Ast.OraVersionsClause VersionsClause(in Zenletia.Matchine.Runtime.Collections.Fragment<Zenletia.Parsers.Coco.Token> s)
		{
			CursorForFragment<Zenletia.Parsers.Coco.Token>			cursor;
			cursor = default(Zenletia.Matchine.Runtime.CursorForFragment<Zenletia.Parsers.Coco.Token>);

			// A bit mask of alternatives already tried. Bit 0 is set once the TIMESTAMP attempt
			// has been made and stops the loop from trying it again.
			uint													triedAlternatives = 0u;
			int														rootIndex = 0;
			Zenletia.Parsers.Coco.Token							versionsToken = null;
			Zenletia.Parsers.Coco.Token							betweenToken = null;
			Zenletia.Parsers.Coco.Token							kindToken = null;
			Zenletia.Common.AST.Choice<Miberia.AnsiSql.AST.SqlMinMaxValueKeyword, Miberia.AnsiSql.AST.SqlExpr>							lowerCandidate = default(Zenletia.Common.AST.Choice<Miberia.AnsiSql.AST.SqlMinMaxValueKeyword, Miberia.AnsiSql.AST.SqlExpr>);
			Zenletia.Common.AST.Choice<Miberia.AnsiSql.AST.SqlMinMaxValueKeyword, Miberia.AnsiSql.AST.SqlExpr>							lowerValue = default(Zenletia.Common.AST.Choice<Miberia.AnsiSql.AST.SqlMinMaxValueKeyword, Miberia.AnsiSql.AST.SqlExpr>);
			Zenletia.Parsers.Coco.Token							andToken = null;
			Zenletia.Common.AST.Choice<Miberia.AnsiSql.AST.SqlMinMaxValueKeyword, Miberia.AnsiSql.AST.SqlExpr>							upperCandidate = default(Zenletia.Common.AST.Choice<Miberia.AnsiSql.AST.SqlMinMaxValueKeyword, Miberia.AnsiSql.AST.SqlExpr>);
			Zenletia.Common.AST.Choice<Miberia.AnsiSql.AST.SqlMinMaxValueKeyword, Miberia.AnsiSql.AST.SqlExpr>							upperValue = default(Zenletia.Common.AST.Choice<Miberia.AnsiSql.AST.SqlMinMaxValueKeyword, Miberia.AnsiSql.AST.SqlExpr>);
			Zenletia.Matchine.Runtime.Collections.Fragment<Zenletia.Parsers.Coco.Token> fragment;

			bool													tryAlternatives = false;
			bool													restorePending = false;
			// Set when a kind keyword has just matched, telling the loop to parse the two bounds
			// that follow it.
			bool													kindMatched = false;

			if (!s.MλAlloc(ref cursor))
			{
				tryAlternatives = true;
				restorePending = true;
			}
			else
			{
				rootIndex = cursor.c.RootIndex;
				if (cursor.c.MoveNext())
				{
					if (!(!(cursor.c.Value is null) && cursor.c.Value.MλMatch(Tokens._VERSIONS, this, default(RObjectType))))
					{
						this.MλFailed(cursor.c.Value);
					}
					else
					{
						this.MλMatched(cursor.c.Value);
						versionsToken = cursor.c.Value;
						if (cursor.c.MoveNext())
						{
							if (!(!(cursor.c.Value is null) && cursor.c.Value.MλMatch(Miberia.AnsiSql.Parser.Tokens._BETWEEN, this, default(RObjectType))))
							{
								this.MλFailed(cursor.c.Value);
							}
							else
							{
								this.MλMatched(cursor.c.Value);
								betweenToken = cursor.c.Value;
								if (cursor.c.MoveNext())
								{
									// The loop is entered whenever a token exists after BETWEEN,
									// even if SCN then fails, so TIMESTAMP still gets its chance.
									tryAlternatives = true;
									// This Save marks the kind token. Later, Restore returns to
									// this mark before the TIMESTAMP test.
									cursor.c.Save();
									// Clears only bit 0 (4294967294 is all bits but the lowest),
									// marking TIMESTAMP as not yet tried.
									triedAlternatives &= 4294967294u;
									// A failed SCN test does not move the cursor, so the loop
									// tests TIMESTAMP against the same token without needing
									// Restore.
									if (!(!(cursor.c.Value is null) && cursor.c.Value.MλMatch(Tokens._SCN, this, default(RObjectType))))
									{
										this.MλFailed(cursor.c.Value);
									}
									else
									{
										this.MλMatched(cursor.c.Value);
										kindMatched = true;
									}
								}
							}
						}
					}
				}
			}

			if (tryAlternatives)
			{
				while (true)
				{
					// Parses lower value, AND and upper value after whichever kind keyword
					// matched. For "VERSIONS BETWEEN SCN 1 AND 2", lower is 1, AND matches, upper
					// is 2 and the clause is created.
					if (kindMatched)
					{
						kindMatched = false;
						// The cursor is still on the matched SCN or TIMESTAMP token, and that
						// token becomes the clause's kind.
						kindToken = cursor.c.Value;
						cursor.c.Save();
						fragment = cursor.c.CreateFragment();
						lowerCandidate = VersionsClauseValue(in fragment);
						if (FailMatcher.MλIsFail(lowerCandidate))
						{
							cursor.c.Rollback();
						}
						else
						{
							cursor.c.Sync();
							cursor.c.Commit();
							lowerValue = lowerCandidate;
							// A bound counts as present only if one side of the Choice is
							// non-null, so a result that is not flagged as failed but is empty is
							// still rejected. MoveNext then steps onto the token expected to be
							// AND.
							if ((lowerValue.Value1 is object || lowerValue.Value2 is object) && cursor.c.MoveNext())
							{
								if (!(!(cursor.c.Value is null) && cursor.c.Value.MλMatch(Miberia.AnsiSql.Parser.Tokens._AND, this, default(RObjectType))))
								{
									this.MλFailed(cursor.c.Value);
								}
								else
								{
									this.MλMatched(cursor.c.Value);
									andToken = cursor.c.Value;
									cursor.c.Save();
									fragment = cursor.c.CreateFragment();
									upperCandidate = VersionsClauseValue(in fragment);
									if (FailMatcher.MλIsFail(upperCandidate))
									{
										cursor.c.Rollback();
									}
									else
									{
										cursor.c.Sync();
										cursor.c.Commit();
										upperValue = upperCandidate;
										// The upper bound must also carry a value before the
										// clause is built.
										if (upperValue.Value1 is object || upperValue.Value2 is object)
										{
											cursor.c.SyncParent();
											return CreateVersionsClause(versionsToken, betweenToken, kindToken, lowerValue, andToken, upperValue);
										}
									}
								}
							}
						}
						// Any failure after the kind keyword ends up here. For "VERSIONS BETWEEN
						// SCN 1 OR 2", AND fails, so the cursor is restored and TIMESTAMP is then
						// tested on the SCN token, fails, and the method returns null.
						restorePending = true;
					}

					if (restorePending)
					{
						cursor.c.Restore();
						restorePending = false;
					}

					// True only on the first pass through the loop. After the bit is set, a later
					// failure goes straight to Rollback and break.
					if ((triedAlternatives & 1u) == 0u)
					{
						triedAlternatives |= 1u;
						if (!(cursor.c.Value is null) && cursor.c.Value.MλMatch(Miberia.AnsiSql.Parser.Tokens._TIMESTAMP, this, default(RObjectType)))
						{
							this.MλMatched(cursor.c.Value);
							kindMatched = true;
							// Going round the loop again with kindMatched set runs the bound
							// parsing for TIMESTAMP.
							continue;
						}
						this.MλFailed(cursor.c.Value);
					}

					// The bit is already set here, so no alternatives remain and the loop ends.
					cursor.c.Rollback();
					break;
				}
			}

			// Shared exit for every failure, including a missing VERSIONS or BETWEEN, which skips
			// the loop entirely.
			cursor.c.Reset(rootIndex);
			return null;

		}

		/// <summary>
		/// Matches AGGREGATE USING followed by a name parsed by Name. On success it returns
		/// CreateAggregateClause with the two keyword tokens and the name. It returns null if
		/// either keyword or the name is missing.
		/// </summary>
		protected virtual Miberia.Ora.Sql.Ast.OraAggregateClause AggregateClause(in Zenletia.Matchine.Runtime.Collections.Fragment<Zenletia.Parsers.Coco.Token> s)
		{
			CursorForFragment<Zenletia.Parsers.Coco.Token>			cursor;
			cursor = default(Zenletia.Matchine.Runtime.CursorForFragment<Zenletia.Parsers.Coco.Token>);

			int														rootIndex = 0;
			Zenletia.Parsers.Coco.Token							aggregateToken = null;
			Zenletia.Parsers.Coco.Token							usingToken = null;
			Miberia.AnsiSql.AST.SqlName							implementationName = null;
			Zenletia.Matchine.Runtime.Collections.Fragment<Zenletia.Parsers.Coco.Token> fragment;

			if (s.MλAlloc(ref cursor))
			{
				rootIndex = cursor.c.RootIndex;
				if (cursor.c.MoveNext())
				{
					if (!(!(cursor.c.Value is null) && cursor.c.Value.MλMatch(Tokens._AGGREGATE, this, default(RObjectType))))
					{
						MλFailed(cursor.c.Value);
					}
					else
					{
						MλMatched(cursor.c.Value);
						aggregateToken = cursor.c.Value;
						if (cursor.c.MoveNext())
						{
							if (!(!(cursor.c.Value is null) && cursor.c.Value.MλMatch(Miberia.AnsiSql.Parser.Tokens._USING, this, default(RObjectType))))
							{
								MλFailed(cursor.c.Value);
							}
							else
							{
								MλMatched(cursor.c.Value);
								usingToken = cursor.c.Value;
								// Save marks the position after USING, so a failed name parse can
								// Rollback to it before the final Reset.
								cursor.c.Save();

								fragment = cursor.c.CreateFragment();
								// Unlike the other sub-rule calls here, Name takes the fragment by
								// ref rather than in.
								implementationName = Name(ref fragment);
								if (FailMatcher.MλIsFail(implementationName))
								{
									cursor.c.Rollback();
								}
								else
								{
									cursor.c.Sync();
									cursor.c.Commit();
									cursor.c.SyncParent();
									return CreateAggregateClause(aggregateToken, usingToken, implementationName);
								}

							}
						}
					}
				}
			}

			cursor.c.Reset(rootIndex);
			return null;

		}
	}
}
