/*
 * Extends PgParser with PostgreSQL-specific grammar rules: deciding when tokens cannot be read as
 * an alias, parsing TRIM operands, CREATE GROUP, REFRESH MATERIALIZED VIEW and its trailing
 * option, and routing that statement through Ddl. Each method allocates a cursor over its token
 * fragment and tries alternatives in a fixed order. Before each alternative it resets to the saved
 * rootIndex, so every alternative starts from the first token. It calls SyncParent only on
 * success. Otherwise it falls back to the base SqlParser rule or to TryRecover, and recovery is
 * attempted only once the leading keywords have matched.
 */
using Zenletia.Common.AST;
using Zenletia.Common.Tools.Parser;
using Zenletia.Matchine.Runtime;
using Zenletia.Matchine.Runtime.Collections;
using Zenletia.Matchine.Runtime.Matcher;
using Zenletia.Parsers.Coco;
using Miberia.AnsiSql.AST;
using Miberia.AnsiSql.Parser;
using Miberia.Pg.Sql.Ast;
using AnsiTokens = Miberia.AnsiSql.Parser.Tokens;
using FailMatcherOps = Zenletia.Matchine.Runtime.FailTest.AnyTypeButStructMatch.MatcherOps;

namespace Miberia.Pg.Sql.Parser
{
	public partial class PgParser : SqlParser
	{
		/// <summary>
		/// Returns true when the fragment starts with a join keyword followed by JOIN or OUTER,
		/// with ORDER, or with PIVOT followed by a left parenthesis. For example, "LEFT JOIN",
		/// "FULL OUTER", "ORDER" and "PIVOT (" all return true. Any other start, such as "LEFT x"
		/// or a bare "PIVOT", is left to the base rule. This override never answers false by
		/// itself.
		/// </summary>
		protected override bool? IsInvalidIdentForAlias(in Zenletia.Matchine.Runtime.Collections.Fragment<Zenletia.Parsers.Coco.Token> s)
		{
			Zenletia.Matchine.Runtime.CursorForFragment<Zenletia.Parsers.Coco.Token> cursor = default(Zenletia.Matchine.Runtime.CursorForFragment<Zenletia.Parsers.Coco.Token>);
			int rootIndex = 0;
			Zenletia.Parsers.Coco.Token next = null;
			// The loop tests the same current token against these keywords in turn, so at most one
			// of them can match.
			var joinKeywords = new[] { AnsiTokens._LEFT, AnsiTokens._RIGHT, AnsiTokens._INNER, AnsiTokens._CROSS, AnsiTokens._FULL };
			int firstKeyword = 0;
			bool atKeyword = false;
			if (s.MλAlloc(ref cursor))
			{
				rootIndex = cursor.c.RootIndex;
				if (cursor.c.MoveNext())
				{
					cursor.c.Save();
					atKeyword = true;
				}
			}
			else
			{
				MλFailed(next);
				cursor.c.Restore();
				firstKeyword = 1;
				atKeyword = true;
			}
			if (atKeyword)
			{
				// Example: for "CROSS APPLY", CROSS matches at i = 3 but APPLY is neither JOIN nor
				// OUTER. Restore rewinds, FULL fails on the same token, and the loop ends in
				// Rollback.
				for (int i = firstKeyword; i < joinKeywords.Length; i++)
				{
					if (cursor.c.Value is null || !cursor.c.Value.MλMatch<Zenletia.Matchine.Runtime.Matcher.RObjectType>(joinKeywords[i], this, default(Zenletia.Matchine.Runtime.Matcher.RObjectType)))
					{
						MλFailed(cursor.c.Value);
						continue;
					}
					MλMatched(cursor.c.Value);
					// Peeks the token one position ahead without moving the cursor. A join keyword
					// is only disqualifying when this following token exists and is JOIN or OUTER.
					if (Zenletia.Matchine.Runtime.MatcherOps.GetRelativeItem<Zenletia.Parsers.Coco.Token>(ref cursor.c, 1, ref next))
					{
						if (next is not null && next.MλMatch<Zenletia.Matchine.Runtime.Matcher.RObjectType>(AnsiTokens._JOIN, this, default(Zenletia.Matchine.Runtime.Matcher.RObjectType)))
						{
							MλMatched(next);
							cursor.c.SyncParent();
							return true;
						}
						MλFailed(next);
						if (next is not null && next.MλMatch<Zenletia.Matchine.Runtime.Matcher.RObjectType>(AnsiTokens._OUTER, this, default(Zenletia.Matchine.Runtime.Matcher.RObjectType)))
						{
							MλMatched(next);
							cursor.c.SyncParent();
							return true;
						}
						MλFailed(next);
					}
					cursor.c.Restore();
				}
				cursor.c.Rollback();
			}
			// Rewinds to rootIndex so the ORDER check reads the first token again, not whatever
			// the loop left behind.
			cursor.c.Reset(rootIndex);

			// ORDER alone is enough to reject the alias, so only a single token is examined.
			if (s.MλAlloc(ref cursor))
			{
				rootIndex = cursor.c.RootIndex;
				if (cursor.c.MoveNext())
				{
					if (cursor.c.Value is not null && cursor.c.Value.MλMatch<Zenletia.Matchine.Runtime.Matcher.RObjectType>(AnsiTokens._ORDER, this, default(Zenletia.Matchine.Runtime.Matcher.RObjectType)))
					{
						MλMatched(cursor.c.Value);
						cursor.c.SyncParent();
						return true;
					}
					MλFailed(cursor.c.Value);
				}
			}
			cursor.c.Reset(rootIndex);

			// PIVOT counts only when '(' follows, so a plain PIVOT can still fall through and be
			// accepted as an alias name.
			Zenletia.Parsers.Coco.Token afterPivot = null;
			if (s.MλAlloc(ref cursor))
			{
				rootIndex = cursor.c.RootIndex;
				if (cursor.c.MoveNext())
				{
					if (cursor.c.Value is null || !cursor.c.Value.MλMatch<Zenletia.Matchine.Runtime.Matcher.RObjectType>(AnsiTokens._PIVOT, this, default(Zenletia.Matchine.Runtime.Matcher.RObjectType)))
					{
						MλFailed(cursor.c.Value);
					}
					else
					{
						MλMatched(cursor.c.Value);
						if (Zenletia.Matchine.Runtime.MatcherOps.GetRelativeItem<Zenletia.Parsers.Coco.Token>(ref cursor.c, 1, ref afterPivot))
						{
							if (afterPivot is not null && afterPivot.MλMatch<Zenletia.Matchine.Runtime.Matcher.RObjectType>(AnsiTokens._LPAR, this, default(Zenletia.Matchine.Runtime.Matcher.RObjectType)))
							{
								MλMatched(afterPivot);
								cursor.c.SyncParent();
								return true;
							}
							MλFailed(afterPivot);
						}
					}
				}
			}
			cursor.c.Reset(rootIndex);
			// None of the PostgreSQL cases matched, so the base dialect's rules decide.
			return base.IsInvalidIdentForAlias(s);
		}

		/// <summary>
		/// Parses TRIM operands in two attempts. The first tries a trim specification followed
		/// optionally by "expression FROM". If that fails, the second restores the cursor, clears
		/// the specification and requires "expression FROM". An attempt succeeds when a
		/// specification was parsed, or when both an expression and FROM were found. Success builds
		/// the node via CreateTrimOperandsSpec; otherwise the base rule is used.
		/// </summary>
		protected override SqlTrimOperandsSpec TrimOperandsSpec(in Zenletia.Matchine.Runtime.Collections.Fragment<Zenletia.Parsers.Coco.Token> s)
		{
			Zenletia.Matchine.Runtime.CursorForFragment<Zenletia.Parsers.Coco.Token> cursor = default(Zenletia.Matchine.Runtime.CursorForFragment<Zenletia.Parsers.Coco.Token>);
			int rootIndex = 0;
			int sliceStart = 0;
			SqlTrimSpecification parsedSpec = null;
			SqlTrimSpecification trimSpec = null;
			Zenletia.Matchine.Runtime.Collections.Slice<Zenletia.Parsers.Coco.Token> slice = default(Zenletia.Matchine.Runtime.Collections.Slice<Zenletia.Parsers.Coco.Token>);
			SqlExpr parsedExpr = null;
			SqlExpr expr = null;
			Zenletia.Parsers.Coco.Token fromToken = null;
			(Zenletia.Parsers.Coco.Token fr, SqlExpr expr) saved = default;
			// Holds the initial null so the second attempt can discard any specification parsed by
			// the first.
			SqlTrimSpecification noSpec = trimSpec;

			// When resumeAfterExpression is false, it parses an expression and expects FROM right
			// after it. On any shortfall it restores the saved cursor and the (fromToken, expr)
			// snapshot, then applies the success test again. With a specification already parsed,
			// that restore path still succeeds, so the operands reduce to the specification alone.
			bool TryOperands(bool resumeAfterExpression)
			{
				if (!resumeAfterExpression)
				{
					sliceStart = cursor.c.RootIndex + 1;
					cursor.c.Save();
					// Snapshot taken before parsing, so a failed expression or missing FROM leaves
					// expr and fromToken as they were.
					saved = (fromToken, expr);
					cursor.c.Save();
					parsedExpr = Expression(cursor.c.CreateFragment());
					if (FailMatcherOps.MλIsFail(parsedExpr))
					{
						cursor.c.Rollback();
					}
					else
					{
						cursor.c.Sync();
						cursor.c.Commit();
						expr = parsedExpr;
						if (cursor.c.MoveNext())
						{
							if (cursor.c.Value is not null && cursor.c.Value.MλMatch<Zenletia.Matchine.Runtime.Matcher.RObjectType>(AnsiTokens._FROM_, this, default(Zenletia.Matchine.Runtime.Matcher.RObjectType)))
							{
								MλMatched(cursor.c.Value);
								fromToken = cursor.c.Value;
								cursor.c.CreateSlice(sliceStart, ref slice);
								// && binds tighter than ||, so this reads trimSpec != null ||
								// (expr != null && fromToken != null).
								if (trimSpec is not null || expr is not null && fromToken is not null)
								{
									return true;
								}
							}
							else
							{
								MλFailed(cursor.c.Value);
							}
						}
					}
				}
				// Reached on failure or on a resumed call. With no specification and a null
				// snapshot, the test fails and the cursor rolls back.
				cursor.c.Restore();
				fromToken = saved.fr;
				expr = saved.expr;
				cursor.c.CreateSlice(sliceStart, ref slice);
				if (trimSpec is not null || expr is not null && fromToken is not null)
				{
					return true;
				}
				cursor.c.Rollback();
				return false;
			}

			bool matched;
			if (s.MλAlloc(ref cursor))
			{
				rootIndex = cursor.c.RootIndex;
				// Two saves: the inner one is paired with the TrimSpecification attempt, and the
				// outer one is what the second attempt restores to.
				cursor.c.Save();
				cursor.c.Save();
				parsedSpec = TrimSpecification(cursor.c.CreateFragment());
				if (FailMatcherOps.MλIsFail(parsedSpec))
				{
					cursor.c.Rollback();
					matched = false;
				}
				else
				{
					cursor.c.Sync();
					cursor.c.Commit();
					trimSpec = parsedSpec;
					matched = TryOperands(false);
				}
			}
			else
			{
				matched = TryOperands(true);
			}
			// Second attempt without a specification. Here both an expression and FROM must
			// appear, because trimSpec is null again.
			if (!matched)
			{
				cursor.c.Restore();
				trimSpec = noSpec;
				matched = TryOperands(false);
			}
			if (matched)
			{
				cursor.c.SyncParent();
				return CreateTrimOperandsSpec(trimSpec, expr, fromToken);
			}
			// Undo the outer save and rewind before delegating, so the base rule sees the whole
			// fragment.
			cursor.c.Rollback();
			cursor.c.Reset(rootIndex);
			return base.TrimOperandsSpec(s);
		}

		/// <summary>
		/// Parses "CREATE GROUP name" followed by an optional role option. isNested is passed
		/// inverted to WithRoleOption. After GROUP has matched, a failure to read the name triggers
		/// TryRecover instead of a plain null result.
		/// </summary>
		protected virtual PgCreateGroup CreateGroup(in Zenletia.Matchine.Runtime.Collections.Fragment<Zenletia.Parsers.Coco.Token> s, bool isNested)
		{
			bool recoverable = false;
			Zenletia.Matchine.Runtime.CursorForFragment<Zenletia.Parsers.Coco.Token> cursor = default(Zenletia.Matchine.Runtime.CursorForFragment<Zenletia.Parsers.Coco.Token>);
			int rootIndex = 0;
			Zenletia.Parsers.Coco.Token createToken = null;
			Zenletia.Parsers.Coco.Token groupToken = null;
			SqlName parsedName = null;
			SqlName name = null;
			PgWithRoleOption parsedOption = null;
			PgWithRoleOption option = null;
			PgWithRoleOption noOption = option;
			if (s.MλAlloc(ref cursor))
			{
				rootIndex = cursor.c.RootIndex;
				if (cursor.c.MoveNext())
				{
					if (cursor.c.Value is not null && cursor.c.Value.MλMatch<Zenletia.Matchine.Runtime.Matcher.RObjectType>(AnsiTokens._CREATE, this, default(Zenletia.Matchine.Runtime.Matcher.RObjectType)))
					{
						MλMatched(cursor.c.Value);
						createToken = cursor.c.Value;
						if (cursor.c.MoveNext())
						{
							if (cursor.c.Value is not null && cursor.c.Value.MλMatch<Zenletia.Matchine.Runtime.Matcher.RObjectType>(AnsiTokens._GROUP, this, default(Zenletia.Matchine.Runtime.Matcher.RObjectType)))
							{
								MλMatched(cursor.c.Value);
								groupToken = cursor.c.Value;
								// From this point the input is committed to being CREATE GROUP,
								// which enables recovery below.
								recoverable = true;
								cursor.c.Save();
								parsedName = Name(cursor.c.CreateFragment());
								if (FailMatcherOps.MλIsFail(parsedName))
								{
									cursor.c.Rollback();
								}
								else
								{
									cursor.c.Sync();
									cursor.c.Commit();
									name = parsedName;
									// The option is optional: on failure, Rollback undoes the
									// inner save and Restore the outer one, and option returns to
									// null without failing the statement.
									cursor.c.Save();
									noOption = option;
									cursor.c.Save();
									parsedOption = WithRoleOption(cursor.c.CreateFragment(), !isNested);
									if (FailMatcherOps.MλIsFail(parsedOption))
									{
										cursor.c.Rollback();
										cursor.c.Restore();
										option = noOption;
									}
									else
									{
										cursor.c.Sync();
										cursor.c.Commit();
										option = parsedOption;
									}
									cursor.c.SyncParent();
									return CreateCreateGroup(createToken, groupToken, name, option);
								}
							}
							else
							{
								MλFailed(cursor.c.Value);
							}
						}
					}
					else
					{
						MλFailed(cursor.c.Value);
					}
				}
				// A missing CREATE or GROUP keyword leaves recoverable false, so the method
				// returns null without attempting recovery.
				cursor.c.Reset(rootIndex);
			}
			else
			{
				cursor.c.Restore();
				option = noOption;
				cursor.c.SyncParent();
				return CreateCreateGroup(createToken, groupToken, name, option);
			}
			PgCreateGroup recovered = null;
			if (recoverable)
			{
				// Recovery runs over the original fragment with the rule-specific recovery
				// callback and node factory. Its result is used only when it is not a fail value.
				recovered = base.TryRecover<PgCreateGroup>(s, CreateGroupRecovery, PgCreateGroup.Factory);
				if (!FailMatcherOps.MλIsFail(recovered))
				{
					return recovered;
				}
			}
			return null;
		}

		/// <summary>
		/// Tries REFRESH MATERIALIZED VIEW before the base DDL rules, so this statement takes
		/// precedence over any base alternative.
		/// </summary>
		protected override ISqlDdl Ddl(in Zenletia.Matchine.Runtime.Collections.Fragment<Zenletia.Parsers.Coco.Token> s, bool isNested)
		{
			Zenletia.Matchine.Runtime.CursorForFragment<Zenletia.Parsers.Coco.Token> cursor = default(Zenletia.Matchine.Runtime.CursorForFragment<Zenletia.Parsers.Coco.Token>);
			int rootIndex = 0;
			PgRefreshMaterializedView parsed = null;
			PgRefreshMaterializedView refresh = null;
			if (s.MλAlloc(ref cursor))
			{
				rootIndex = cursor.c.RootIndex;
				cursor.c.Save();
				parsed = RefreshMaterializedView(cursor.c.CreateFragment());
				if (FailMatcherOps.MλIsFail(parsed))
				{
					cursor.c.Rollback();
				}
				else
				{
					cursor.c.Sync();
					cursor.c.Commit();
					refresh = parsed;
					cursor.c.SyncParent();
					return refresh;
				}
			}
			// Rewind so the base Ddl starts from the first token after the failed attempt.
			cursor.c.Reset(rootIndex);
			return base.Ddl(s, isNested);
		}

		/// <summary>
		/// Parses "REFRESH MATERIALIZED VIEW", an optional CONCURRENTLY, a name and an optional
		/// trailing option. CONCURRENTLY is resolved by at most two passes: first with the keyword
		/// consumed if present, then with the cursor restored so Name reads that token itself.
		/// Recovery is attempted only after VIEW has matched.
		/// </summary>
		protected virtual PgRefreshMaterializedView RefreshMaterializedView(in Zenletia.Matchine.Runtime.Collections.Fragment<Zenletia.Parsers.Coco.Token> s)
		{
			bool recoverable = false;
			Zenletia.Matchine.Runtime.CursorForFragment<Zenletia.Parsers.Coco.Token> cursor = default(Zenletia.Matchine.Runtime.CursorForFragment<Zenletia.Parsers.Coco.Token>);
			bool withoutConcurrentlyTried = false;
			int rootIndex = 0;
			Zenletia.Parsers.Coco.Token refreshToken = null;
			Zenletia.Parsers.Coco.Token materializedToken = null;
			Zenletia.Parsers.Coco.Token viewToken = null;
			Zenletia.Parsers.Coco.Token concurrentlyToken = null;
			SqlName parsedName = null;
			SqlName name = null;
			Zenletia.Common.AST.Choice<SqlWithOrWithoutData, SqlCascadeRestrictKeyword> parsedOption = default(Zenletia.Common.AST.Choice<SqlWithOrWithoutData, SqlCascadeRestrictKeyword>);
			Zenletia.Common.AST.Choice<SqlWithOrWithoutData, SqlCascadeRestrictKeyword> option = default(Zenletia.Common.AST.Choice<SqlWithOrWithoutData, SqlCascadeRestrictKeyword>);
			Zenletia.Common.AST.Choice<SqlWithOrWithoutData, SqlCascadeRestrictKeyword> noOption = option;
			// Holds the initial null so a retry can drop a CONCURRENTLY token consumed by the
			// first pass.
			Zenletia.Parsers.Coco.Token noConcurrently = concurrentlyToken;
			if (s.MλAlloc(ref cursor))
			{
				rootIndex = cursor.c.RootIndex;
				if (cursor.c.MoveNext())
				{
					if (cursor.c.Value is not null && cursor.c.Value.MλMatch<Zenletia.Matchine.Runtime.Matcher.RObjectType>(AnsiTokens._REFRESH, this, default(Zenletia.Matchine.Runtime.Matcher.RObjectType)))
					{
						MλMatched(cursor.c.Value);
						refreshToken = cursor.c.Value;
						if (cursor.c.MoveNext())
						{
							if (cursor.c.Value is not null && cursor.c.Value.MλMatch<Zenletia.Matchine.Runtime.Matcher.RObjectType>(AnsiTokens._MATERIALIZED, this, default(Zenletia.Matchine.Runtime.Matcher.RObjectType)))
							{
								MλMatched(cursor.c.Value);
								materializedToken = cursor.c.Value;
								if (cursor.c.MoveNext())
								{
									if (cursor.c.Value is not null && cursor.c.Value.MλMatch<Zenletia.Matchine.Runtime.Matcher.RObjectType>(AnsiTokens._VIEW, this, default(Zenletia.Matchine.Runtime.Matcher.RObjectType)))
									{
										MλMatched(cursor.c.Value);
										viewToken = cursor.c.Value;
										recoverable = true;
										cursor.c.Save();
										// With no token after VIEW, the no-CONCURRENTLY case is
										// already in effect, so a failing Name ends the loop
										// instead of retrying.
										if (!cursor.c.MoveNext())
										{
											withoutConcurrentlyTried = true;
										}
										else
										{
											noConcurrently = concurrentlyToken;
											if (cursor.c.Value is not null && cursor.c.Value.MλMatch<Zenletia.Matchine.Runtime.Matcher.RObjectType>(Tokens._CONCURRENTLY, this, default(Zenletia.Matchine.Runtime.Matcher.RObjectType)))
											{
												MλMatched(cursor.c.Value);
												concurrentlyToken = cursor.c.Value;
											}
											else
											{
												MλFailed(cursor.c.Value);
												cursor.c.Restore();
												withoutConcurrentlyTried = true;
												concurrentlyToken = noConcurrently;
											}
										}
										// Runs at most twice, since withoutConcurrentlyTried is
										// set before the second pass and a second failure breaks
										// out. Example: in "REFRESH MATERIALIZED VIEW
										// CONCURRENTLY", the first pass takes CONCURRENTLY, and
										// Name fails at the end of the input. The second pass
										// restores the cursor and hands that token to Name.
										while (true)
										{
											cursor.c.Save();
											parsedName = Name(cursor.c.CreateFragment());
											if (!FailMatcherOps.MλIsFail(parsedName))
											{
												cursor.c.Sync();
												cursor.c.Commit();
												name = parsedName;
												cursor.c.Save();
												// The trailing option is optional: failure rolls
												// back both saves and keeps the default option, and
												// the statement still succeeds.
												noOption = option;
												cursor.c.Save();
												parsedOption = RefreshMaterializedViewTrailingOption(cursor.c.CreateFragment());
												if (FailMatcherOps.MλIsFail(parsedOption))
												{
													cursor.c.Rollback();
													cursor.c.Restore();
													option = noOption;
												}
												else
												{
													cursor.c.Sync();
													cursor.c.Commit();
													option = parsedOption;
												}
												cursor.c.SyncParent();
												return CreateRefreshMaterializedView(refreshToken, materializedToken, viewToken, concurrentlyToken, name, option);
											}
											cursor.c.Rollback();
											if (withoutConcurrentlyTried)
											{
												break;
											}
											// Rewinds to just after VIEW and retries without
											// CONCURRENTLY.
											cursor.c.Restore();
											withoutConcurrentlyTried = true;
											concurrentlyToken = noConcurrently;
										}
										// Pairs with the save taken after VIEW before falling
										// through to reset and recovery.
										cursor.c.Rollback();
									}
									else
									{
										MλFailed(cursor.c.Value);
									}
								}
							}
							else
							{
								MλFailed(cursor.c.Value);
							}
						}
					}
					else
					{
						MλFailed(cursor.c.Value);
					}
				}
				cursor.c.Reset(rootIndex);
			}
			else
			{
				cursor.c.Restore();
				option = noOption;
				cursor.c.SyncParent();
				return CreateRefreshMaterializedView(refreshToken, materializedToken, viewToken, concurrentlyToken, name, option);
			}
			PgRefreshMaterializedView recovered = null;
			if (recoverable)
			{
				recovered = base.TryRecover<PgRefreshMaterializedView>(s, RefreshMaterializedViewRecovery, PgRefreshMaterializedView.Factory);
				if (!FailMatcherOps.MλIsFail(recovered))
				{
					return recovered;
				}
			}
			return null;
		}

		/// <summary>
		/// Returns a Choice holding either a WITH/WITHOUT DATA clause or a CASCADE/RESTRICT
		/// keyword, tried in that order. The default Choice is returned when neither is present.
		/// </summary>
		protected virtual Zenletia.Common.AST.Choice<SqlWithOrWithoutData, SqlCascadeRestrictKeyword> RefreshMaterializedViewTrailingOption(in Zenletia.Matchine.Runtime.Collections.Fragment<Zenletia.Parsers.Coco.Token> s)
		{
			Zenletia.Matchine.Runtime.CursorForFragment<Zenletia.Parsers.Coco.Token> cursor = default(Zenletia.Matchine.Runtime.CursorForFragment<Zenletia.Parsers.Coco.Token>);
			int rootIndex = 0;
			SqlWithOrWithoutData parsedData = null;
			SqlWithOrWithoutData withData = null;
			if (s.MλAlloc(ref cursor))
			{
				rootIndex = cursor.c.RootIndex;
				cursor.c.Save();
				parsedData = WithOrWithoutData(cursor.c.CreateFragment());
				if (FailMatcherOps.MλIsFail(parsedData))
				{
					cursor.c.Rollback();
				}
				else
				{
					cursor.c.Sync();
					cursor.c.Commit();
					withData = parsedData;
					cursor.c.SyncParent();
					return new Zenletia.Common.AST.Choice<SqlWithOrWithoutData, SqlCascadeRestrictKeyword>(withData);
				}
			}
			// Rewind so the keyword check starts again at the first token.
			cursor.c.Reset(rootIndex);

			Zenletia.Parsers.Coco.Token keyword = null;
			bool matched = false;
			bool tryRestrict = false;
			if (s.MλAlloc(ref cursor))
			{
				rootIndex = cursor.c.RootIndex;
				if (cursor.c.MoveNext())
				{
					cursor.c.Save();
					// CASCADE is tested first. On a mismatch, tryRestrict sends the same current
					// token to the RESTRICT check.
					if (cursor.c.Value is not null && cursor.c.Value.MλMatch<Zenletia.Matchine.Runtime.Matcher.RObjectType>(AnsiTokens._CASCADE, this, default(Zenletia.Matchine.Runtime.Matcher.RObjectType)))
					{
						MλMatched(cursor.c.Value);
						matched = true;
					}
					else
					{
						MλFailed(cursor.c.Value);
						tryRestrict = true;
					}
				}
			}
			else
			{
				cursor.c.Restore();
				tryRestrict = true;
			}
			if (tryRestrict)
			{
				if (cursor.c.Value is not null && cursor.c.Value.MλMatch<Zenletia.Matchine.Runtime.Matcher.RObjectType>(AnsiTokens._RESTRICT, this, default(Zenletia.Matchine.Runtime.Matcher.RObjectType)))
				{
					MλMatched(cursor.c.Value);
					matched = true;
				}
				else
				{
					MλFailed(cursor.c.Value);
					cursor.c.Rollback();
				}
			}
			if (matched)
			{
				// The current token is whichever of CASCADE or RESTRICT matched, and
				// ToCascadeRestrictKeyword converts it into the keyword node.
				keyword = cursor.c.Value;
				cursor.c.SyncParent();
				return new Zenletia.Common.AST.Choice<SqlWithOrWithoutData, SqlCascadeRestrictKeyword>(ToCascadeRestrictKeyword(keyword));
			}
			cursor.c.Reset(rootIndex);
			// Neither form matched, so the cursor is rewound and an empty Choice is returned.
			return default(Zenletia.Common.AST.Choice<SqlWithOrWithoutData, SqlCascadeRestrictKeyword>);
		}
	}
}
