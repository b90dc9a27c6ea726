/*
 * Recursive-descent matchers over a token fragment for table option lists, hash index option
 * lists, a VOLATILE table scope, an AS name reference with a data-filling option and optional AND
 * [NO] statistics, and the bodies of hash index and index creation. Each method allocates a cursor
 * from its fragment, records the root index r, and matches tokens one by one or hands a child
 * fragment to a nested rule. Each nested rule is bracketed by Save, then Sync and Commit on
 * success or Rollback on failure. A successful rule calls SyncParent and builds its node through a
 * Create factory. A failed rule resets to r and returns null, or for the overrides defers to the
 * base rule on the same fragment. Optional parts use a saved checkpoint plus bit 0 of a local flag
 * q, which allows one retry with the optional part omitted.
 */
using System.Collections.Generic;
using Zenletia.Common.Tools.Parser;
using Zenletia.Matchine.Runtime;
using Zenletia.Matchine.Runtime.Collections;
using Zenletia.Matchine.Runtime.Matcher;
using Zenletia.Parsers.Coco;
using Miberia.AnsiSql.AST;
using Miberia.AnsiSql.Parser;
using Miberia.T12Data.Sql.Ast;
using NullableOps = Zenletia.Matchine.Runtime.FailTest.Nullable.MatcherOps;
using RefOps = Zenletia.Matchine.Runtime.FailTest.AnyTypeButStructMatch.MatcherOps;
namespace Miberia.T12Data.Sql.Parser
{
	public partial class TdParser : SqlParser
	{
		/// <summary>
		/// Matches a leading comma, then one or more comma-separated TableOption items (minimum 1,
		/// maximum int.MaxValue). Failed items go through TableOptionsRecovery, and nodes come from
		/// TdAccount.Factory. For ", A, B" it passes the comma, the two parsed options in n2 and
		/// the separator tokens in seps to CreateOptions.
		/// </summary>
		protected virtual TdOptions TableOptions(in Fragment<Token> s)
		{
			CursorForFragment<Token> c = default;
			int r = 0;
			Token comma = null;
			IList<TdOption> n2 = null;
			IList<Token> seps = null;
			if (s.MλAlloc(ref c))
			{
				r = c.c.RootIndex;
				if (c.c.MoveNext())
				{
					// The rule must start with a comma; a non-comma or null token is reported
					// through MλFailed and the rule yields null.
					if (!(c.c.Value is not null && c.c.Value.MλMatch<RObjectType>(Tokens._COMMA, this, default(RObjectType))))
					{
						MλFailed(c.c.Value);
					}
					else
					{
						MλMatched(c.c.Value);
						comma = c.c.Value;
						// The checkpoint brackets the list parse. On list failure it is rolled
						// back and the cursor then resets to r, so the leading comma is given back
						// as well.
						c.c.Save();
						Fragment<Token> fragment = c.c.CreateFragment();
						if (!NullableOps.MλIsFail<bool>(base.Seq<TdOption, TdParser, TdAccount>(this, ref fragment,
							new BaseParser.SequenceElementParser<TdOption, TdParser>((p, s2) => p.TableOption(in s2)),
							Tokens._COMMA, TableOptionsRecovery, TdAccount.Factory, ref n2, ref seps, false, 1, int.MaxValue)))
						{
							c.c.Sync();
							c.c.Commit();
							c.c.SyncParent();
							return CreateOptions(comma, n2, seps);
						}
						c.c.Rollback();
					}
				}
			}
			c.c.Reset(r);
			return null;
		}
		/// <summary>
		/// Same shape as TableOptions, but each item is parsed by HashIndexOption; it shares
		/// TableOptionsRecovery and TdAccount.Factory with the table option list.
		/// </summary>
		protected virtual TdOptions HashIndexOptions(in Fragment<Token> s)
		{
			CursorForFragment<Token> c = default;
			int r = 0;
			Token comma = null;
			IList<TdOption> n2 = null;
			IList<Token> seps = null;
			if (s.MλAlloc(ref c))
			{
				r = c.c.RootIndex;
				if (c.c.MoveNext())
				{
					if (!(c.c.Value is not null && c.c.Value.MλMatch<RObjectType>(Tokens._COMMA, this, default(RObjectType))))
					{
						MλFailed(c.c.Value);
					}
					else
					{
						MλMatched(c.c.Value);
						comma = c.c.Value;
						c.c.Save();
						Fragment<Token> fragment = c.c.CreateFragment();
						if (!NullableOps.MλIsFail<bool>(base.Seq<TdOption, TdParser, TdAccount>(this, ref fragment,
							new BaseParser.SequenceElementParser<TdOption, TdParser>((p, s2) => p.HashIndexOption(in s2)),
							Tokens._COMMA, TableOptionsRecovery, TdAccount.Factory, ref n2, ref seps, false, 1, int.MaxValue)))
						{
							c.c.Sync();
							c.c.Commit();
							c.c.SyncParent();
							return CreateOptions(comma, n2, seps);
						}
						c.c.Rollback();
					}
				}
			}
			c.c.Reset(r);
			return null;
		}
		/// <summary>
		/// A single VOLATILE token is enough to build a volatile scope, so no child checkpoint is
		/// needed. Any other token resets to r and lets the base rule parse the same fragment from
		/// its start.
		/// </summary>
		protected override SqlTableScope TableScope(in Fragment<Token> s)
		{
			CursorForFragment<Token> c = default;
			int r = 0;
			Token tk = null;
			if (s.MλAlloc(ref c))
			{
				r = c.c.RootIndex;
				if (c.c.MoveNext())
				{
					if (!(c.c.Value is not null && c.c.Value.MλMatch<RObjectType>(Tokens._VOLATILE, this, default(RObjectType))))
					{
						MλFailed(c.c.Value);
					}
					else
					{
						MλMatched(c.c.Value);
						tk = c.c.Value;
						c.c.SyncParent();
						return CreateVolatileTableScope(tk);
					}
				}
			}
			c.c.Reset(r);
			return base.TableScope(in s);
		}
		/// <summary>
		/// Tries the AS-reference form first; only when that fails does the base parser's table
		/// contents source rule run on the untouched fragment.
		/// </summary>
		protected override ISqlTableContentsSource TableContentsSource(in Fragment<Token> s)
		{
			CursorForFragment<Token> c = default;
			int r = 0;
			TdAsTableOrViewReference viewOrTable = null;
			TdAsTableOrViewReference mexpr = null;
			if (s.MλAlloc(ref c))
			{
				r = c.c.RootIndex;
				c.c.Save();
				Fragment<Token> fragment = c.c.CreateFragment();
				viewOrTable = AsTableOrViewReference(in fragment);
				if (RefOps.MλIsFail(viewOrTable))
				{
					c.c.Rollback();
				}
				else
				{
					c.c.Sync();
					c.c.Commit();
					mexpr = viewOrTable;
					c.c.SyncParent();
					return mexpr;
				}
			}
			c.c.Reset(r);
			return base.TableContentsSource(in s);
		}
		/// <summary>
		/// Requires AS, a name and a data-filling option, and a failure in any of these returns
		/// null after resetting to r. An AND statistics clause may follow; when it fails the
		/// reference is still built without it.
		/// </summary>
		protected virtual TdAsTableOrViewReference AsTableOrViewReference(in Fragment<Token> s)
		{
			CursorForFragment<Token> c = default;
			int r = 0;
			Token oprtr = null;
			SqlName name = null;
			SqlName alias = null;
			SqlDataFillingOption optionalDataFillingOption = null;
			SqlDataFillingOption optionalDataFillingOption_default = null;
			TdAndStatistics andStatistics = null;
			TdAndStatistics andStatistics_default = null;
			TdAndStatistics andStatistics_last = andStatistics_default;
			// Set only when the optional statistics clause matched; it decides below whether to
			// restore the checkpoint taken before that clause.
			bool parsed = false;
			if (s.MλAlloc(ref c))
			{
				r = c.c.RootIndex;
				if (!c.c.MoveNext())
				{
					c.c.Reset(r);
					return null;
				}
				if (!(c.c.Value is not null && c.c.Value.MλMatch<RObjectType>(Tokens._AS, this, default(RObjectType))))
				{
					MλFailed(c.c.Value);
					c.c.Reset(r);
					return null;
				}
				MλMatched(c.c.Value);
				oprtr = c.c.Value;
				c.c.Save();
				Fragment<Token> fragment = c.c.CreateFragment();
				name = Name(in fragment);
				if (RefOps.MλIsFail(name))
				{
					c.c.Rollback();
					c.c.Reset(r);
					return null;
				}
				c.c.Sync();
				c.c.Commit();
				alias = name;
				c.c.Save();
				fragment = c.c.CreateFragment();
				optionalDataFillingOption = DataFillingOption(in fragment);
				if (RefOps.MλIsFail(optionalDataFillingOption))
				{
					c.c.Rollback();
					c.c.Reset(r);
					return null;
				}
				c.c.Sync();
				c.c.Commit();
				optionalDataFillingOption_default = optionalDataFillingOption;
				// Two checkpoints: the inner one is rolled back if AndStatistics fails, the outer
				// one is what Restore returns to when the clause is dropped.
				c.c.Save();
				andStatistics_last = andStatistics_default;
				c.c.Save();
				fragment = c.c.CreateFragment();
				andStatistics = AndStatistics(in fragment);
				if (RefOps.MλIsFail(andStatistics))
				{
					c.c.Rollback();
				}
				else
				{
					c.c.Sync();
					c.c.Commit();
					andStatistics_default = andStatistics;
					parsed = true;
				}
			}
			// Without statistics the cursor returns to the point just after the data-filling
			// option, and andStatistics_default goes back to its initial null.
			if (!parsed)
			{
				c.c.Restore();
				andStatistics_default = andStatistics_last;
			}
			c.c.SyncParent();
			return CreateAsTableOrViewReference(oprtr, alias, optionalDataFillingOption_default, andStatistics_default);
		}
		/// <summary>
		/// Parses AND, an optional NO, then a StatisticsStat. Bit 0 of q records that the variant
		/// without NO has been tried, which caps the loop below at two passes.
		/// </summary>
		protected virtual TdAndStatistics AndStatistics(in Fragment<Token> s)
		{
			CursorForFragment<Token> c = default;
			uint q = 0u;
			int r = 0;
			Token oprtr = null;
			Token optionalNo = null;
			TdStatisticsStat statisticsStat = null;
			TdStatisticsStat statisticsStat_default = null;
			Token optionalNo_default = optionalNo;
			bool tryStatistics = false;
			if (s.MλAlloc(ref c))
			{
				r = c.c.RootIndex;
				if (!c.c.MoveNext())
				{
					c.c.Reset(r);
					return null;
				}
				if (!(c.c.Value is not null && c.c.Value.MλMatch<RObjectType>(Tokens._AND, this, default(RObjectType))))
				{
					MλFailed(c.c.Value);
					c.c.Reset(r);
					return null;
				}
				MλMatched(c.c.Value);
				oprtr = c.c.Value;
				c.c.Save();
				// With nothing after AND there is no NO to skip, so the bit is set at once and
				// StatisticsStat gets a single attempt.
				if (!c.c.MoveNext())
				{
					q |= 1u;
					tryStatistics = true;
				}
				else
				{
					// The mask keeps every bit but bit 0, leaving the "NO omitted" retry still
					// available.
					q &= 4294967294u;
					optionalNo_default = optionalNo;
					if (!(c.c.Value is not null && c.c.Value.MλMatch<RObjectType>(Tokens._NO, this, default(RObjectType))))
					{
						MλFailed(c.c.Value);
					}
					else
					{
						MλMatched(c.c.Value);
						optionalNo = c.c.Value;
						tryStatistics = true;
					}
				}
			}
			// Trace for "AND STATS": NO fails, so the first pass skips StatisticsStat. The bit is
			// clear, so the cursor restores to just after AND, optionalNo returns to null, and
			// StatisticsStat is tried once. If "AND NO ..." fails StatisticsStat, the same retry
			// parses from the NO token instead.
			while (true)
			{
				if (tryStatistics)
				{
					c.c.Save();
					Fragment<Token> fragment = c.c.CreateFragment();
					statisticsStat = StatisticsStat(in fragment);
					if (!RefOps.MλIsFail(statisticsStat))
					{
						c.c.Sync();
						c.c.Commit();
						statisticsStat_default = statisticsStat;
						c.c.SyncParent();
						return CreateAndStatistics(oprtr, optionalNo, statisticsStat_default);
					}
					c.c.Rollback();
				}
				if ((q & 1u) != 0u)
				{
					break;
				}
				c.c.Restore();
				q |= 1u;
				optionalNo = optionalNo_default;
				tryStatistics = true;
			}
			// Both passes failed: the open checkpoint is rolled back and the whole rule gives up
			// its AND token.
			c.c.Rollback();
			c.c.Reset(r);
			return null;
		}
		/// <summary>
		/// Requires HASH, INDEX and a name, then optional hash index options. After them come the
		/// column list, ON, a second name, a BY column list and an ordering. tk is only forwarded
		/// to the ten-argument CreateHashIndex factory.
		/// </summary>
		private TdCreateHashIndex CreateHashIndex(Token tk, in Fragment<Token> s)
		{
			CursorForFragment<Token> c = default;
			uint q = 0u;
			int r = 0;
			Token HASH = null;
			Token INDEX = null;
			SqlName name = null;
			SqlName name_default = null;
			TdOptions opts = null;
			TdOptions opts_default = null;
			TdMultipleColumns multipleColumns = null;
			TdMultipleColumns multipleColumns_default = null;
			Token prefix2 = null;
			SqlName name2 = null;
			SqlName name_default2 = null;
			TdByMultipleColumns byMultipleColumns = null;
			TdByMultipleColumns byMultipleColumns_default = null;
			TdOrdering ordering = null;
			TdOrdering ordering_default = null;
			TdOptions opts_last = opts_default;
			Fragment<Token> fragment;
			bool tryColumns = false;
			if (s.MλAlloc(ref c))
			{
				r = c.c.RootIndex;
				if (!c.c.MoveNext())
				{
					c.c.Reset(r);
					return null;
				}
				if (!(c.c.Value is not null && c.c.Value.MλMatch<RObjectType>(Tokens._HASH, this, default(RObjectType))))
				{
					MλFailed(c.c.Value);
					c.c.Reset(r);
					return null;
				}
				MλMatched(c.c.Value);
				HASH = c.c.Value;
				if (!c.c.MoveNext())
				{
					c.c.Reset(r);
					return null;
				}
				if (!(c.c.Value is not null && c.c.Value.MλMatch<RObjectType>(Tokens._INDEX, this, default(RObjectType))))
				{
					MλFailed(c.c.Value);
					c.c.Reset(r);
					return null;
				}
				MλMatched(c.c.Value);
				INDEX = c.c.Value;
				c.c.Save();
				fragment = c.c.CreateFragment();
				name = Name(in fragment);
				if (RefOps.MλIsFail(name))
				{
					c.c.Rollback();
					c.c.Reset(r);
					return null;
				}
				c.c.Sync();
				c.c.Commit();
				name_default = name;
				c.c.Save();
				q &= 4294967294u;
				opts_last = opts_default;
				c.c.Save();
				fragment = c.c.CreateFragment();
				opts = HashIndexOptions(in fragment);
				if (RefOps.MλIsFail(opts))
				{
					c.c.Rollback();
				}
				else
				{
					c.c.Sync();
					c.c.Commit();
					opts_default = opts;
					tryColumns = true;
				}
			}
			while (true)
			{
				// The first pass runs with the options when they matched. A failure anywhere in
				// the column/ON/name/BY/ordering chain drops to the retry check below, which
				// restores to just after the index name and tries the chain without options.
				if (tryColumns)
				{
					c.c.Save();
					fragment = c.c.CreateFragment();
					multipleColumns = MultipleColumns(in fragment);
					if (RefOps.MλIsFail(multipleColumns))
					{
						c.c.Rollback();
					}
					else
					{
						c.c.Sync();
						c.c.Commit();
						multipleColumns_default = multipleColumns;
						// Running out of tokens or finding something other than ON here is not
						// fatal by itself; control falls through to the retry logic.
						if (c.c.MoveNext())
						{
							if (!(c.c.Value is not null && c.c.Value.MλMatch<RObjectType>(Tokens._ON, this, default(RObjectType))))
							{
								MλFailed(c.c.Value);
							}
							else
							{
								MλMatched(c.c.Value);
								prefix2 = c.c.Value;
								c.c.Save();
								fragment = c.c.CreateFragment();
								name2 = Name(in fragment);
								if (RefOps.MλIsFail(name2))
								{
									c.c.Rollback();
								}
								else
								{
									c.c.Sync();
									c.c.Commit();
									name_default2 = name2;
									c.c.Save();
									fragment = c.c.CreateFragment();
									byMultipleColumns = ByMultipleColumns(in fragment);
									if (RefOps.MλIsFail(byMultipleColumns))
									{
										c.c.Rollback();
									}
									else
									{
										c.c.Sync();
										c.c.Commit();
										byMultipleColumns_default = byMultipleColumns;
										c.c.Save();
										fragment = c.c.CreateFragment();
										ordering = Ordering(in fragment);
										if (RefOps.MλIsFail(ordering))
										{
											c.c.Rollback();
										}
										else
										{
											c.c.Sync();
											c.c.Commit();
											ordering_default = ordering;
											c.c.SyncParent();
											return CreateHashIndex(tk, HASH, INDEX, name_default, opts_default, multipleColumns_default, prefix2, name_default2, byMultipleColumns_default, ordering_default);
										}
									}
								}
							}
						}
					}
				}
				if ((q & 1u) != 0u)
				{
					break;
				}
				// Second and last pass: the options checkpoint is restored and opts_default goes
				// back to null, so options are not reported.
				q |= 1u;
				c.c.Restore();
				opts_default = opts_last;
				tryColumns = true;
			}
			// Neither the with-options nor the without-options pass matched the full chain.
			c.c.Rollback();
			c.c.Reset(r);
			return null;
		}
		/// <summary>
		/// Matches BY followed by a column list; either part failing resets to r and returns null.
		/// </summary>
		private TdByMultipleColumns ByMultipleColumns(in Fragment<Token> s)
		{
			CursorForFragment<Token> c = default;
			int r = 0;
			Token prefix = null;
			TdMultipleColumns multipleColumns = null;
			TdMultipleColumns multipleColumns_default = null;
			if (s.MλAlloc(ref c))
			{
				r = c.c.RootIndex;
				if (c.c.MoveNext())
				{
					if (!(c.c.Value is not null && c.c.Value.MλMatch<RObjectType>(Tokens._BY, this, default(RObjectType))))
					{
						MλFailed(c.c.Value);
					}
					else
					{
						MλMatched(c.c.Value);
						prefix = c.c.Value;
						c.c.Save();
						Fragment<Token> fragment = c.c.CreateFragment();
						multipleColumns = MultipleColumns(in fragment);
						if (RefOps.MλIsFail(multipleColumns))
						{
							c.c.Rollback();
						}
						else
						{
							c.c.Sync();
							c.c.Commit();
							multipleColumns_default = multipleColumns;
							c.c.SyncParent();
							return CreateByMultipleColumns(prefix, multipleColumns_default);
						}
					}
				}
			}
			c.c.Reset(r);
			return null;
		}
		/// <summary>
		/// Parses one or more comma-separated IndexCreateDefinition items through the Seq overload
		/// that takes no recovery or factory. It then requires ON and a TdTemporaryOptional result,
		/// and builds the node through the five-argument CreateIndex factory.
		/// </summary>
		private TdCreateIndex CreateIndex(Token tk, in Fragment<Token> s)
		{
			CursorForFragment<Token> c = default;
			int r = 0;
			IList<TdIndex> TdIndexes = null;
			IList<Token> seps = null;
			Token prefix = null;
			TdTemporary temporary = null;
			TdTemporary temporary_default = null;
			if (s.MλAlloc(ref c))
			{
				r = c.c.RootIndex;
				c.c.Save();
				Fragment<Token> fragment = c.c.CreateFragment();
				if (NullableOps.MλIsFail<bool>(base.Seq<TdIndex, TdParser>(this, ref fragment,
					new BaseParser.SequenceElementParser<TdIndex, TdParser>((p, s2) => p.IndexCreateDefinition(in s2)),
					Tokens._COMMA, ref TdIndexes, ref seps, false, 1, int.MaxValue)))
				{
					c.c.Rollback();
					c.c.Reset(r);
					return null;
				}
				c.c.Sync();
				// The collected list is checked separately after Sync, so a Seq call that reports
				// success but yields a failed list still rolls back and returns null.
				if (RefOps.MλIsFail(TdIndexes))
				{
					c.c.Rollback();
					c.c.Reset(r);
					return null;
				}
				c.c.Commit();
				// If ON is missing or the temporary part fails, the committed index list is
				// discarded by the final reset to r.
				if (c.c.MoveNext())
				{
					if (!(c.c.Value is not null && c.c.Value.MλMatch<RObjectType>(Tokens._ON, this, default(RObjectType))))
					{
						MλFailed(c.c.Value);
					}
					else
					{
						MλMatched(c.c.Value);
						prefix = c.c.Value;
						c.c.Save();
						fragment = c.c.CreateFragment();
						temporary = TdTemporaryOptional(in fragment);
						if (RefOps.MλIsFail(temporary))
						{
							c.c.Rollback();
						}
						else
						{
							c.c.Sync();
							c.c.Commit();
							temporary_default = temporary;
							c.c.SyncParent();
							return CreateIndex(tk, TdIndexes, seps, prefix, temporary_default);
						}
					}
				}
			}
			c.c.Reset(r);
			return null;
		}
	}
}
