/*
 * Parses several SQL constructs: the USING item list, ASC/DESC, NULLS FIRST/LAST ordering, WHERE
 * clauses and common table expressions. Each method allocates a context from its input fragment,
 * reads tokens or calls sub-rules on child fragments, and on success calls SyncParent and returns
 * a node, mostly one built by a Create method. On failure it resets to the start node and returns
 * null. Optional parts are tracked with bits: a clear bit means the part was taken, and a later
 * failure restores the saved position, sets the bit and retries without that part. UsingItem and
 * WhereClause then try TryRecover with a recovery set.
 */
namespace Miberia.AnsiSql.Parser;

using System.Collections;
using System.Collections.Generic;
using Zenletia.Parsers.Coco;
using Zenletia.Common.Tools.Parser;
using Zenletia.Common.AST;

using Zenletia.Matchine.Runtime.Matcher;
using Zenletia.Matchine.Runtime.Collections;
using Zenletia.Matchine.Runtime.FailTest;
using MatcherOps = Zenletia.Matchine.Runtime.FailTest.AnyTypeButStructMatch.MatcherOps;

using Miberia.AnsiSql.AST;

public partial class SqlParser : BaseParser<SqlSource>, ISqlParser
{
	// using-statement : USING [LPAR] using-item {COMMA using-item} [RPAR]
	protected virtual SqlUsing Using(in Fragment<Token> s)
	{
		// If allocation fails, none of the parsing runs and null is returned.
		if (s.MλAlloc(out var ctx))
		{
			var startNode = ctx.RootIndex;

			if (ctx.MoveNext())
			{
				// tUsing stays null unless the first token matches USING, and only then is the
				// rest parsed.
				Token tUsing = null;

				if (ctx.Value == null)
				{
					_ = Tokens._USING;
					MλFailed(curType, ctx.Value);
				}
				else
				{
					if (!ctx.Value.MλMatch(Tokens._USING, curType, parent: this))
					{
						MλFailed(curType, ctx.Value);
					}
					else
					{
						MλMatched(curType, ctx.Value);
						tUsing = ctx.Value;
						// [LPAR] UsingItem {COMMA UsingItem} [RPAR]
						ctx.Save();
						// LPAR and RPAR are bits in parentheses. A bit is set when that
						// parenthesis is absent and clear when it was matched, which is what the
						// test after L1 reads.
						const uint LPAR = 2;
						const uint RPAR = 1;
						uint parentheses = 0;

						Token tLpar = null;
						Token tRpar = null;
						Token tLpar_save = tLpar;
						Token tRpar_save = tRpar;

						// With no token after USING, the opening parenthesis counts as absent and
						// the item list is still tried.
						if (!ctx.MoveNext())
						{
							parentheses |= LPAR;
						}
						else
						{
							parentheses &= ~LPAR;
							tLpar_save = tLpar;

							if (ctx.Value == null)
							{
								_ = Tokens._LPAR;
								MλFailed(curType, ctx.Value);
							}
							else
							{
								if (!ctx.Value.MλMatch(Tokens._LPAR, curType, parent: this))
								{
									MλFailed(curType, ctx.Value);
								}
								else
								{
									MλMatched(curType, ctx.Value);
									tLpar = ctx.Value;
								}
							}

							// A token that is not '(' is handed back through Restore so the item
							// list starts at it. Example: for USING a, b the LPAR bit is set and a
							// and b are parsed as items.
							if (tLpar == null)
							{
								ctx.Restore();
								parentheses |= LPAR;
								tLpar = tLpar_save;
							}
						}

						// L0 is entered a second time only after an item list that followed a
						// matched '(' failed; the list is then parsed starting at that
						// parenthesis.
						L0:

						ctx.Save();

						IList<ISqlUsingItem> _items = null;
						IList<Token> _comma = null;
						var t = ctx.CreateFragment();
						// Seq requires at least one UsingItem with COMMA between items and passes
						// ArgumentRecovery along; a failed result goes to L1.
						if (MatcherOps.MλIsFail(this.Seq<ISqlUsingItem, SqlParser, SqlUsingItem>(ref t, (p, s) => p.UsingItem(s), Tokens._COMMA, ArgumentRecovery, SqlUsingItem.Factory, ref _items, ref _comma, emptyAllowed: false, 1, int.MaxValue)))
						{
							goto L1;
						}
						ctx.Sync();
						// A failed item collection also goes to L1, even when Seq itself did not
						// fail.
						if (MatcherOps.MλIsFail(_items))
						{
							goto L1;
						}
						ctx.Commit();
						ctx.Save();
						if (!ctx.MoveNext())
						{
							parentheses |= RPAR;
						}
						else
						{
							parentheses &= ~RPAR;
							tRpar_save = tRpar;

							// The closing parenthesis is only looked for when an opening one was
							// taken; without '(' the token is restored and tRpar stays null.
							if (tLpar != null)
							{
								if (ctx.Value == null)
								{
									_ = Tokens._RPAR;
									MλFailed(curType, ctx.Value);
								}
								else
								{
									if (!ctx.Value.MλMatch(Tokens._RPAR, curType, parent: this))
									{
										MλFailed(curType, ctx.Value);
									}
									else
									{
										MλMatched(curType, ctx.Value);
										tRpar = ctx.Value;
									}
								}
							}

							// A missing or different closing token is restored instead of failing.
							// So USING (a, b without ')' still returns a node, with tRpar null.
							if (tRpar == null)
							{
								ctx.Restore();
								parentheses |= RPAR;
								tRpar = tRpar_save;
							}
						}

						goto L2;

						L1:

						ctx.Rollback();
						// A clear LPAR bit means '(' was consumed. It is given back and marked
						// absent, and the items are parsed again starting at it, so an item that
						// itself begins with '(' can still match.
						if ((parentheses & LPAR) == 0)
						{
							ctx.Restore();
							parentheses |= LPAR;
							tLpar = tLpar_save;
							goto L0;
						}
						// With no parenthesis left to give back, the statement fails and control
						// goes to the reset at L3.
						ctx.Rollback();
						goto L3;

						L2:

						ctx.SyncParent();
						return CreateUsing(tUsing, tLpar, _items, _comma, tRpar);
					}
				}
			}
		// Every failure after allocation arrives here and resets to the start node before null is
		// returned.
		L3:
			ctx.Reset(startNode);
		}
		return null;
	}

	// using-item : arg-select
	protected virtual ISqlUsingItem UsingItem(in Fragment<Token> s)
	{
		//ArgSelect
		if (s.MλAlloc(out var ctx))
		{
			var startNode = ctx.RootIndex;
			ctx.Save();

			var t = ctx.CreateFragment();
			// ArgSelect is the only alternative, and its match is wrapped by CreateUsingItem.
			var match = ArgSelect(t);
			if (MatcherOps.MλIsFail(match))
			{
				ctx.Rollback();
			}
			else
			{
				ctx.Sync();
				ctx.Commit();
				SqlArgumentBase _argSelect = match;
				ctx.SyncParent();
				return CreateUsingItem(_argSelect);
			}
			ctx.Reset(startNode);
		}

		SqlUsingItem result = null;

		// Recovering
		result = TryRecover(s, ArgumentRecovery, SqlUsingItem.Factory);
		if (!MatcherOps.MλIsFail(result))
		{
			return result;
		}

		return null;
	}
	
	// usingItem-list List<usingItem> : usingItem {comma usingItem}
	protected virtual bool? UsingItemList(in Fragment<Token> s, out IList<SqlArgumentBase> listArgs, out IList<Token> commas)
	{
		// The outs stay null only when allocation fails; otherwise they hold whatever ArgsList
		// assigned, even on a failed match.
		listArgs = null;
		commas = null;

		if (s.MλAlloc(out var ctx))
		{
			var startNode = ctx.RootIndex;
			ctx.Save();
			var t = ctx.CreateFragment();
			if (MatcherOps.MλIsFail(this.ArgsList(t, out listArgs, out commas)))
			{
				ctx.Rollback();
			}
			else
			{
				ctx.Sync();
				ctx.Commit();
				ctx.SyncParent();
				// Success returns true and every other path returns null, so false is never
				// returned.
				return true;
			}
			ctx.Reset(startNode);
		}
		return null;
	}
	// direction-stmt     : asc | desc
	protected virtual SqlDirection Direction(in Fragment<Token> s)
	{
		if (s.MλAlloc(out var ctx))
		{
			var startNode = ctx.RootIndex;
			ctx.Save();
			SqlAscDescDirection match = null;

			var _t1 = ctx.CreateFragment();
			// AscDescDirection is the only alternative, and its node is returned unchanged as the
			// direction.
			match = AscDescDirection(_t1);

			if (MatcherOps.MλIsFail(match))
			{
				ctx.Rollback();
			}
			else
			{
				ctx.Sync();
				ctx.Commit();
				SqlAscDescDirection _e = match;
				ctx.SyncParent();
				return _e;
			}
			ctx.Reset(startNode);
		}
		return null;
	}
	// _asc-Desc : asc | desc
	protected virtual SqlAscDescDirection AscDescDirection(in Fragment<Token> s)
	{
		if (s.MλAlloc(out var ctx))
		{
			var startNode = ctx.RootIndex;
			// Bit 1 of flags_aux marks that DESC has been tried, so the test at s_2 runs once.
			uint flags_aux = 0;
			Token asc = null;

			// With no token left, the rule resets and returns null.
			if (!ctx.MoveNext())
			{
				ctx.Reset(startNode);
			}
			else
			{
				ctx.Save();
				flags_aux &= (uint.MaxValue ^ (0 | 1));

				if (ctx.Value == null)
				{
					_ = Tokens._ASC;
					MλFailed(curType, ctx.Value);
					goto s_2;
				}
				if (!ctx.Value.MλMatch(Tokens._ASC, curType, parent: this))
				{
					MλFailed(curType, ctx.Value);
					goto s_2;
				}
				MλMatched(curType, ctx.Value);

			s_1:;

				// ASC and DESC both arrive here, so asc holds whichever keyword token matched.
				asc = ctx.Value;
				goto f_0;

			s_2:;

				if ((flags_aux & (0 + 1)) == 0)
				{
					flags_aux |= (0 + 1);

					if (ctx.Value == null)
					{
						_ = Tokens._DESC;
						MλFailed(curType, ctx.Value);
						goto g_0;
					}
					if (!ctx.Value.MλMatch(Tokens._DESC, curType, parent: this))
					{
						MλFailed(curType, ctx.Value);
						goto g_0;
					}
					MλMatched(curType, ctx.Value);
					goto s_1;
				g_0:;
				}
				// When neither keyword matches, the Save above is rolled back and the context is
				// reset.
				ctx.Rollback();
				ctx.Reset(startNode);
				goto s_3;
			f_0:;
				ctx.SyncParent();
				return CreateAscDescDirection(asc);
			}
		s_3:;
		}
		return null;
	}

	// order-direction    : expression [direction-stmt] [NULLS (FIRST|LAST)]
	protected virtual SqlOrderDirection OrderDirection(in Fragment<Token> s)
	{
		if (s.MλAlloc(out var ctx))
		{
			var startNode = ctx.RootIndex;
			// Bit 2 of flags_aux tracks the optional direction and bit 1 tracks the optional NULLS
			// clause; the *_save locals hold the values put back when an optional part is dropped.
			uint flags_aux = 0;
			SqlExpr expression = null;
			SqlDirection direction = null;
			SqlDirection direction_save = direction;
			SqlNullsFirstLast nullFirstLast = null;
			SqlNullsFirstLast nullFirstLast_save = nullFirstLast;

			ctx.Save();
			var _t1 = ctx.CreateFragment();
			var match = Expression(_t1);

			// The expression is required, so its failure resets and returns null.
			if (MatcherOps.MλIsFail(match))
			{
				ctx.Rollback();
				ctx.Reset(startNode);
			}
			else
			{
				ctx.Sync();
				ctx.Commit();
				expression = match;
				ctx.Save();
				flags_aux &= (uint.MaxValue ^ 2);

				direction_save = direction;
				ctx.Save();
				var __ = ctx.CreateFragment();
				var directionMatch = Direction(__);
				// A missing direction jumps to s_2, which marks it absent, restores the position
				// and continues at L1 with the NULLS clause.
				if (MatcherOps.MλIsFail(directionMatch))
				{
					ctx.Rollback();
					goto s_2;
				}
				else
				{
					ctx.Sync();
					ctx.Commit();
					direction = directionMatch;
				}

				L1:

				ctx.Save();
				flags_aux &= (uint.MaxValue ^ 1);

				nullFirstLast_save = nullFirstLast;
				ctx.Save();
				var _t2 = ctx.CreateFragment();
				var nullsMatch = NullsFirstLast(_t2);

				if (MatcherOps.MλIsFail(nullsMatch))
				{
					ctx.Rollback();
				}
				else
				{
					ctx.Sync();
					ctx.Commit();
					nullFirstLast = nullsMatch;
					goto g_0;
				}

			s_1:;

				// Bit 1 was just cleared, so this branch always runs once, and a missing NULLS
				// clause ends with nullFirstLast null. Example: a DESC gives (a, DESC, null); a
				// NULLS LAST reaches L1 through s_2 and gives (a, null, NULLS LAST).
				if ((flags_aux & (0 + 1)) == 0)
				{
					flags_aux |= (0 + 1);
					ctx.Restore();
					nullFirstLast = nullFirstLast_save;
					goto g_0;
				}
				ctx.Rollback();

			s_2:;

				if ((flags_aux & (0 + 2)) == 0)
				{
					flags_aux |= (0 + 2);
					ctx.Restore();
					direction = direction_save;
					goto L1;
				}
				ctx.Rollback();

			s_3:;

				ctx.Reset(startNode);
				goto s_4;
			g_0:;
				ctx.SyncParent();
				return CreateOrderDirection(expression, direction, nullFirstLast);
			}
		s_4:;
		}
		return null;
	}

	// NULLS (FIRST|LAST)    : (NULLS FIRST) | (NULLS LAST)
	protected virtual SqlNullsFirstLast NullsFirstLast(in Fragment<Token> s)
	{
		if (s.MλAlloc(out var ctx))
		{
			var startNode = ctx.RootIndex;
			uint flags_aux = 0;
			Token nulls = null;
			Token firstLast = null;

			if (!ctx.MoveNext())
			{
				ctx.Reset(startNode);
			}
			else
			{
				if (ctx.Value == null)
				{
					_ = Tokens._NULLS;
					MλFailed(curType, ctx.Value);
					goto s_3;
				}
				if (!ctx.Value.MλMatch(Tokens._NULLS, curType, parent: this))
				{
					MλFailed(curType, ctx.Value);
					goto s_3;
				}
				MλMatched(curType, ctx.Value);
				nulls = ctx.Value;
				// NULLS with no following token fails the whole rule, because both words are
				// required.
				if (!ctx.MoveNext())
				{
					goto s_3;
				}
				// The Save before the second token lets a failed FIRST and LAST be rolled back;
				// bit 1 limits the LAST test to one run.
				ctx.Save();
				flags_aux &= (uint.MaxValue ^ (0 | 1));

				if (ctx.Value == null)
				{
					_ = Tokens._FIRST;
					MλFailed(curType, ctx.Value);
					goto s_1;
				}
				if (!ctx.Value.MλMatch(Tokens._FIRST, curType, parent: this))
				{
					MλFailed(curType, ctx.Value);
					goto s_1;
				}
				MλMatched(curType, ctx.Value);

			s_0:;

				// FIRST and LAST both reach here, so firstLast holds whichever one matched.
				firstLast = ctx.Value;
				goto f_0;

			s_1:;

				if ((flags_aux & (0 + 1)) == 0)
				{
					flags_aux |= (0 + 1);

					if (ctx.Value == null)
					{
						_ = Tokens._LAST;
						MλFailed(curType, ctx.Value);
						goto g_0;
					}
					if (!ctx.Value.MλMatch(Tokens._LAST, curType, parent: this))
					{
						MλFailed(curType, ctx.Value);
						goto g_0;
					}
					MλMatched(curType, ctx.Value);
					goto s_0;
				g_0:;
				}
				ctx.Rollback();
			s_3:;
				// A missing or wrong NULLS token also lands here, resetting to the start node.
				ctx.Reset(startNode);
				goto s_4;
			f_0:;
				ctx.SyncParent();
				return CreateNullsFirstLast(nulls, firstLast);
			}
		s_4:;
		}
		return null;
	}

	// where-clause       : WHERE expression
	protected virtual SqlWhereClause WhereClause(in Fragment<Token> s)
	{
		//Where Expression
		if (s.MλAlloc(out var ctx))
		{
			var startNode = ctx.RootIndex;

			Token tWhere = null;

			// WHERE must be the first token, and an expression must follow it.
			if (ctx.MoveNext())
			{
				if (ctx.Value == null)
				{
					_ = Tokens._WHERE;
					MλFailed(curType, ctx.Value);
				}
				else
				{
					if (!ctx.Value.MλMatch(Tokens._WHERE, curType, parent: this))
					{
						MλFailed(curType, ctx.Value);
					}
					else
					{
						MλMatched(curType, ctx.Value);
						tWhere = ctx.Value;

						ctx.Save();
						var t = ctx.CreateFragment();
						var match = Expression(t);
						if (MatcherOps.MλIsFail(match))
						{
							ctx.Rollback();
						}
						else
						{
							ctx.Sync();
							ctx.Commit();
							SqlExpr _expression = match;
							ctx.SyncParent();
							return CreateWhereClause(tWhere, _expression);
						}
					}
				}
			}
			ctx.Reset(startNode);
		}

		SqlWhereClause result = null;

		// Recovering
		result = TryRecover(s, WhereClauseRecovery, SqlWhereClause.Factory);
		if (!MatcherOps.MλIsFail(result))
		{
			return result;
		}

		return null;
	}

	// common-table-expression : [RECURSIVE] name [column-name-list] [AS] LPAR (DmlStatement | QuerySelect) RPAR [search-clause] [cycle-clause]
	protected virtual SqlCommonTableExpression CommonTableExpression(in Fragment<Token> s)
	{

		if (s.MλAlloc(out var ctx))
		{
			var startNode = ctx.RootIndex;
			// flags_aux bits: 16 is RECURSIVE, 8 is the column-name list, 4 is AS, 2 is the search
			// clause and 1 is the cycle clause. A clear bit means the part was taken; the matching
			// label below restores, sets the bit, puts back the *_save value and resumes right
			// after that part.
			uint flags_aux = 0;
			Token recursive = null;
			Token recursive_save = recursive;
			SqlName name = null;
			SqlColumnNameList exp = null;
			SqlColumnNameList exp_save = exp;
			Token as_ = null;
			Token as__save = as_;
			Token lpar = null;
			ISqlDml q = null;
			Token rpar = null;
			SqlSearchClause search = null;
			SqlSearchClause search_save = search;
			SqlCycleClause cycle = null;
			SqlCycleClause cycle_save = cycle;

			ctx.Save();
			// With no token at all, RECURSIVE is marked absent and Name is still tried.
			if (!ctx.MoveNext())
			{
				flags_aux |= 16;
			}
			else
			{
				flags_aux &= (uint.MaxValue ^ 16);
				recursive_save = recursive;

				if (ctx.Value == null)
				{
					_ = Tokens._RECURSIVE;
					MλFailed(curType, ctx.Value);
					goto s_10;
				}
				if (!ctx.Value.MλMatch(Tokens._RECURSIVE, curType, parent: this))
				{
					MλFailed(curType, ctx.Value);
					goto s_10;
				}
				MλMatched(curType, ctx.Value);
				recursive = ctx.Value;
			}

		// s_0 is re-entered from s_10 when RECURSIVE had matched but a later step failed, so Name
		// is tried again at that same token.
		s_0:;

			ctx.Save();
			var _t1 = ctx.CreateFragment();
			var match = Name(_t1);

			// The name is required; its failure goes to s_10, which can only drop RECURSIVE.
			if (MatcherOps.MλIsFail(match))
			{
				ctx.Rollback();
				goto s_10;
			}
			ctx.Sync();
			ctx.Commit();
			name = match;
			ctx.Save();
			flags_aux &= (uint.MaxValue ^ 8);

			exp_save = exp;
			ctx.Save();
			var __ = ctx.CreateFragment();
			var expMatch = ColumnNameList(__);
			// A missing column list goes to s_9, which marks it absent and continues at L1.
			if (MatcherOps.MλIsFail(expMatch))
			{
				ctx.Rollback();
				goto s_9;
			}
			ctx.Sync();
			ctx.Commit();
			exp = expMatch;

		L1:

			ctx.Save();
			if (!ctx.MoveNext())
			{
				flags_aux |= 4;
			}
			else
			{
				flags_aux &= (uint.MaxValue ^ 4);
				as__save = as_;

				if (ctx.Value == null)
				{
					_ = Tokens._AS;
					MλFailed(curType, ctx.Value);
					goto s_8;
				}
				if (!ctx.Value.MλMatch(Tokens._AS, curType, parent: this))
				{
					MλFailed(curType, ctx.Value);
					goto s_8;
				}
				MλMatched(curType, ctx.Value);
				as_ = ctx.Value;
			}

		s_5:;

			// s_5 is re-entered from s_8 after AS is given back, so '(' is then tested at the
			// token that had matched AS.
			if (!ctx.MoveNext())
			{
				goto s_8;
			}

			if (ctx.Value == null)
			{
				_ = Tokens._LPAR;
				MλFailed(curType, ctx.Value);
				goto s_8;
			}
			if (!ctx.Value.MλMatch(Tokens._LPAR, curType, parent: this))
			{
				MλFailed(curType, ctx.Value);
				goto s_8;
			}
			MλMatched(curType, ctx.Value);
			lpar = ctx.Value;
			ctx.Save();
			var _t2 = ctx.CreateFragment();
			// The body is parsed by DmlOrQuery. Its failure, like a missing '(' or ')', goes to
			// s_8.
			var queryMatch = DmlOrQuery(_t2);

			if (MatcherOps.MλIsFail(queryMatch))
			{
				ctx.Rollback();
				goto s_8;
			}
			ctx.Sync();
			ctx.Commit();
			q = queryMatch;

			if (!ctx.MoveNext())
			{
				goto s_8;
			}

			if (ctx.Value == null)
			{
				_ = Tokens._RPAR;
				MλFailed(curType, ctx.Value);
				goto s_8;
			}
			if (!ctx.Value.MλMatch(Tokens._RPAR, curType, parent: this))
			{
				MλFailed(curType, ctx.Value);
				goto s_8;
			}
			MλMatched(curType, ctx.Value);
			rpar = ctx.Value;

			// After ')' both clauses are optional, and s_7 and the bit-1 test each run once, so
			// once ')' matches a node is always returned.
			ctx.Save();
			flags_aux &= (uint.MaxValue ^ 2);
			search_save = search;

			ctx.Save();
			var __1 = ctx.CreateFragment();
			var searchMatch = SearchClause(__1);
			if (MatcherOps.MλIsFail(searchMatch))
			{
				ctx.Rollback();
				goto s_7;
			}
			ctx.Sync();
			ctx.Commit();
			search = searchMatch;

		L0:

			ctx.Save();
			flags_aux &= (uint.MaxValue ^ 1);

			cycle_save = cycle;

			ctx.Save();
			var __2 = ctx.CreateFragment();
			var cycleMatch = CycleClause(__2);

			if (MatcherOps.MλIsFail(cycleMatch))
			{
				ctx.Rollback();
			}
			else
			{
				ctx.Sync();
				ctx.Commit();
				cycle = cycleMatch;
				goto L2;
			}

			// Bit 1 was cleared above, so a missing cycle clause is restored once and the node is
			// built with cycle null.
			if ((flags_aux & 1) == 0)
			{
				flags_aux |= 1;
				ctx.Restore();
				cycle = cycle_save;
				goto L2;
			}
			ctx.Rollback();

		s_7:;

			if ((flags_aux & 2) == 0)
			{
				flags_aux |= 2;
				ctx.Restore();
				search = search_save;
				goto L0;
			}
			ctx.Rollback();

		s_8:;

			// If AS was taken, it is handed back and '(' is retried. If not, control falls to s_9
			// to drop the column list and then to s_10 to drop RECURSIVE. Example: for RECURSIVE t
			// (c) AS ( followed by a bad body, the retries drop AS, then the column list, then
			// RECURSIVE, and then give up.
			if ((flags_aux & 4) == 0)
			{
				ctx.Restore();
				flags_aux |= 4;
				as_ = as__save;
				goto s_5;
			}
			ctx.Rollback();

		s_9:;

			if ((flags_aux & 8) == 0)
			{
				flags_aux |= 8;
				ctx.Restore();
				exp = exp_save;
				goto L1;
			}
			ctx.Rollback();

		s_10:;

			if ((flags_aux & 16) == 0)
			{
				ctx.Restore();
				flags_aux |= 16;
				recursive = recursive_save;
				goto s_0;
			}
			ctx.Rollback();
			// All optional parts have been dropped without success, so the context is reset and
			// null is returned.
			ctx.Reset(startNode);

			goto s_12;

		L2:

			ctx.SyncParent();
			// Every optional part that was not taken reaches CreateCTE as null, while name, lpar,
			// q and rpar are always set.
			return CreateCTE(recursive, name, exp, as_, lpar, q, rpar, search, cycle);
		}
	s_12:;
		return null;
	}
}
