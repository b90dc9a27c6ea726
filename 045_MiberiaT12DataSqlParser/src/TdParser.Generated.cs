/*
 * Grammar rules of a backtracking token parser for a SQL dialect that extend or override the ANSI
 * SqlParser base and turn a fragment of tokens into AST nodes built by Create... factory calls.
 * Each rule allocates a cursor over its fragment with MλAlloc and records the cursor's root index.
 * It then wraps every sub-rule call in Save, followed either by Rollback on failure or by Sync and
 * Commit on success. A rule that succeeds calls SyncParent and returns a node. One that fails
 * resets the cursor to the recorded index and returns null, except RightExpression and RoleName,
 * which hand the same fragment to the base rule instead. Keyword steps advance with MoveNext,
 * compare the current token with MλMatch and report it through MλMatched or MλFailed.
 */
namespace Miberia.T12Data.Sql.Parser
{
	using System;
    using System.Collections;
    using System.Collections.Generic;
	using Zenletia.Common.AST;
	using Zenletia.Common.Tools.Parser;
	using Zenletia.Parsers;
	using Zenletia.Parsers.Coco;
	using Zenletia.Matchine.Runtime;
	using Zenletia.Matchine.Runtime.Collections;
	using Zenletia.Matchine.Runtime.Matcher;
	using FailTest = Zenletia.Matchine.Runtime.FailTest;
	using Miberia.AnsiSql.AST;
	using Miberia.AnsiSql.Parser;
	using Miberia.T12Data.Sql.Ast;
    using System.Collections.Immutable;
    using System.Collections.Concurrent;
    using System.Linq;

    public partial class TdParser : SqlParser
	{
		/// <summary>
		/// Parses a trigger body into one flat list of clauses, in this order: an optional
		/// execution-status keyword, the action time, an optional temporal option, the events list,
		/// the ON clause, an optional order, an optional REFERENCING clause and the triggered
		/// action. It runs as a state machine. Each optional element is tried first. If a later
		/// required element fails, the nearest optional element that was taken is undone and the
		/// rest is parsed again without it. Null is returned only after every combination has
		/// failed.
		/// </summary>
		protected override Sequence<ISqlTriggerClause> TriggerBody(in Fragment<Token> s)
		{
			// Forward steps, each of which parses the next stretch of the body.
			const int ActionTimeStep = 0;
			const int EventsListStep = 1;
			const int ReferencingStep = 2;
			const int TriggeredActionStep = 3;
			// Retry steps, each of which decides whether one optional element can still be skipped
			// or whether control must move further back.
			const int RetryReferencing = 4;
			const int RetryOrder = 5;
			const int RetryTemporalOption = 6;
			const int RetryKeyword = 7;

			CursorForFragment<Token> cursorForFragment;
		
			cursorForFragment = default(CursorForFragment<Token>);
		
			// One bit per optional element: 1 for referencing, 2 for order, 4 for the temporal
			// option and 8 for the keyword. A clear bit means the skip alternative is still open,
			// and a set bit means both choices have been tried.
			uint zeroLoopLabel;
			zeroLoopLabel = 0u;
		
			int oldEndIndex_X1;
			oldEndIndex_X1 = 0;
			TdTriggerExecutionStatusKeyword v_X1_2;
			// Clauses matched so far, in input order. The list stays null until the first
			// AddBinding, which is why every count below treats null as 0.
			IList<ISqlTriggerClause> v_X1_1 = null;
			SqlActionTime v_X1_4;
			TdTemporalOption v_X1_6;
			SqlTriggerEventsList v_X1_9;
			SqlBaseTriggerOnClause v_X1_11;
			TdTriggerOrder v_X1_13;
			SqlTriggerReferencing v_X1_15;
			SqlTriggeredAction v_X1_17;
			// List lengths taken just before each optional element (X2 keyword, X3 temporal
			// option, X4 order, X5 referencing), so that a retry can cut off whatever that element
			// and later steps added.
			int seqLength_X5;
			int seqLength_X4;
			int seqLength_X3;
			int seqLength_X2;
			seqLength_X5 = default(int);
			seqLength_X4 = default(int);
			seqLength_X3 = default(int);
			seqLength_X2 = default(int);
			int step;
			if (s.MλAlloc(out cursorForFragment))
			{
				oldEndIndex_X1 = cursorForFragment.c.RootIndex;
				// This outer save marks the position before the optional keyword. It stays open so
				// that RetryKeyword can come back to it even after later steps have run.
				cursorForFragment.c.Save();
				// Clears bit 8 so the keyword keeps its skip alternative.
				zeroLoopLabel &= 4294967287u;
				seqLength_X2 = ((v_X1_1 == null) ? 0 : v_X1_1.Count);
				cursorForFragment.c.Save();
				{
					Fragment<Token> s_offset_X2;
					s_offset_X2 = cursorForFragment.c.CreateFragment();
					v_X1_2 = CreateOrReplaceTriggerExecutionStatusKeyword(in s_offset_X2);
				}
				// A failed keyword rolls back only the inner save, and RetryKeyword then goes on
				// without it.
				if (FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail(v_X1_2))
				{
					cursorForFragment.c.Rollback();
					step = RetryKeyword;
				}
				else
				{
					cursorForFragment.c.Sync();
					cursorForFragment.c.Commit();
					ISqlTriggerClause tmp_X1_19;
					tmp_X1_19 = v_X1_2;
					// A keyword that yields a null clause is handled like a failed match, so
					// parsing goes on without it.
					if ((object)tmp_X1_19 == null)
					{
						step = RetryKeyword;
					}
					else
					{
						MatcherOps.AddBinding(ref v_X1_1, tmp_X1_19);
						step = ActionTimeStep;
					}
				}
			}
			else
			{
				// When no cursor could be allocated, the rule fails at once, as the other rules do.
				cursorForFragment.c.Reset(oldEndIndex_X1);
				return null;
			}
			// Each pass runs one step, which either moves forward, picks a Retry step after a
			// failure, or returns.
			while (true)
			{
				switch (step)
				{
					case ActionTimeStep:
						cursorForFragment.c.Save();
						{
							Fragment<Token> s_offset_X5;
							s_offset_X5 = cursorForFragment.c.CreateFragment();
							v_X1_4 = ActionTime(in s_offset_X5);
						}
						// ActionTime is required, so when it fails the only remaining choice is to
						// drop the keyword, if one was taken.
						if (FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail(v_X1_4))
						{
							cursorForFragment.c.Rollback();
							step = RetryKeyword;
							break;
						}
						cursorForFragment.c.Sync();
						cursorForFragment.c.Commit();
						MatcherOps.AddBinding(ref v_X1_1, v_X1_4);
						cursorForFragment.c.Save();
						// Clearing bit 4 here, like the clears before the order and referencing
						// steps, reopens the skip alternative of each later optional element
						// whenever a retry leads the path back through it.
						zeroLoopLabel &= 4294967291u;
						seqLength_X3 = ((v_X1_1 == null) ? 0 : v_X1_1.Count);
						cursorForFragment.c.Save();
						{
							Fragment<Token> s_offset_X8;
							s_offset_X8 = cursorForFragment.c.CreateFragment();
							v_X1_6 = TriggerTemporalOption(in s_offset_X8);
						}
						// A missing temporal option is skipped through RetryTemporalOption, which
						// resumes at the events list.
						if (FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail(v_X1_6))
						{
							cursorForFragment.c.Rollback();
							step = RetryTemporalOption;
							break;
						}
						cursorForFragment.c.Sync();
						cursorForFragment.c.Commit();
						MatcherOps.AddBinding(ref v_X1_1, v_X1_6);
						step = EventsListStep;
						break;

					case EventsListStep:
						cursorForFragment.c.Save();
						{
							Fragment<Token> s_offset_X11;
							s_offset_X11 = cursorForFragment.c.CreateFragment();
							v_X1_9 = TriggerEventsList(in s_offset_X11);
						}
						// The events list and the ON clause are both required. A failure in either
						// sends control back to drop the temporal option first and then the
						// keyword.
						if (FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail(v_X1_9))
						{
							cursorForFragment.c.Rollback();
							step = RetryTemporalOption;
							break;
						}
						cursorForFragment.c.Sync();
						cursorForFragment.c.Commit();
						MatcherOps.AddBinding(ref v_X1_1, v_X1_9);
						cursorForFragment.c.Save();
						{
							Fragment<Token> s_offset_X14;
							s_offset_X14 = cursorForFragment.c.CreateFragment();
							v_X1_11 = TriggerOnClause(in s_offset_X14);
						}
						if (FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail(v_X1_11))
						{
							cursorForFragment.c.Rollback();
							step = RetryTemporalOption;
							break;
						}
						cursorForFragment.c.Sync();
						cursorForFragment.c.Commit();
						MatcherOps.AddBinding(ref v_X1_1, v_X1_11);
						cursorForFragment.c.Save();
						zeroLoopLabel &= 4294967293u;
						seqLength_X4 = ((v_X1_1 == null) ? 0 : v_X1_1.Count);
						cursorForFragment.c.Save();
						{
							Fragment<Token> s_offset_X17;
							s_offset_X17 = cursorForFragment.c.CreateFragment();
							v_X1_13 = TriggerOrder(in s_offset_X17);
						}
						// A failed order is skipped through RetryOrder, which resumes at
						// ReferencingStep.
						if (FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail(v_X1_13))
						{
							cursorForFragment.c.Rollback();
							step = RetryOrder;
							break;
						}
						cursorForFragment.c.Sync();
						cursorForFragment.c.Commit();
						MatcherOps.AddBinding(ref v_X1_1, v_X1_13);
						step = ReferencingStep;
						break;

					case ReferencingStep:
						cursorForFragment.c.Save();
						// Clears bit 1 and records the list length so REFERENCING can later be
						// removed if the triggered action fails.
						zeroLoopLabel &= 4294967294u;
						seqLength_X5 = ((v_X1_1 == null) ? 0 : v_X1_1.Count);
						cursorForFragment.c.Save();
						{
							Fragment<Token> s_offset_X20;
							s_offset_X20 = cursorForFragment.c.CreateFragment();
							v_X1_15 = TriggerReferencing(in s_offset_X20);
						}
						if (FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail(v_X1_15))
						{
							cursorForFragment.c.Rollback();
							step = RetryReferencing;
							break;
						}
						cursorForFragment.c.Sync();
						cursorForFragment.c.Commit();
						MatcherOps.AddBinding(ref v_X1_1, v_X1_15);
						step = TriggeredActionStep;
						break;

					case TriggeredActionStep:
						cursorForFragment.c.Save();
						{
							Fragment<Token> s_offset_X23;
							s_offset_X23 = cursorForFragment.c.CreateFragment();
							v_X1_17 = TriggeredAction(in s_offset_X23);
						}
						// If the triggered action fails, RetryReferencing first retries it without
						// the REFERENCING clause. When that has already been tried, control falls
						// back to the order, then the temporal option, then the keyword.
						if (FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail(v_X1_17))
						{
							cursorForFragment.c.Rollback();
							step = RetryReferencing;
							break;
						}
						cursorForFragment.c.Sync();
						cursorForFragment.c.Commit();
						MatcherOps.AddBinding(ref v_X1_1, v_X1_17);
						cursorForFragment.c.SyncParent();
						// Reaching this point means ActionTime, the events list, the ON clause and
						// the action were all added, so the list is not null here.
						return v_X1_1.ToSeq();

					case RetryReferencing:
						// Example: suppose the keyword, temporal option, order and referencing all
						// matched but the action keeps failing. Referencing is dropped first (bit
						// 1). Next the order is dropped (bit 2); ReferencingStep clears bit 1
						// again, so referencing is tried both with and without. The temporal
						// option (bit 4) and then the keyword (bit 8) follow in the same way.
						if ((zeroLoopLabel & 1u) == 0)
						{
							zeroLoopLabel |= 1u;
							// Restore goes back to the position saved before referencing, and
							// SetLength removes the clauses added from there on, so the list again
							// matches the input consumed.
							cursorForFragment.c.Restore();
							MatcherOps.SetLength(v_X1_1, seqLength_X5);
							step = TriggeredActionStep;
						}
						else
						{
							// Both choices for referencing are spent, so the open save is
							// discarded and the next decision back is revisited.
							cursorForFragment.c.Rollback();
							step = RetryOrder;
						}
						break;

					case RetryOrder:
						if ((zeroLoopLabel & 2u) == 0)
						{
							zeroLoopLabel |= 2u;
							cursorForFragment.c.Restore();
							MatcherOps.SetLength(v_X1_1, seqLength_X4);
							step = ReferencingStep;
						}
						else
						{
							cursorForFragment.c.Rollback();
							step = RetryTemporalOption;
						}
						break;

					// Skipping the temporal option resumes at EventsListStep, which passes through
					// the order and referencing steps again with their bits cleared.
					case RetryTemporalOption:
						if ((zeroLoopLabel & 4u) == 0)
						{
							zeroLoopLabel |= 4u;
							cursorForFragment.c.Restore();
							MatcherOps.SetLength(v_X1_1, seqLength_X3);
							step = EventsListStep;
						}
						else
						{
							cursorForFragment.c.Rollback();
							step = RetryKeyword;
						}
						break;

					case RetryKeyword:
						if ((zeroLoopLabel & 8u) == 0)
						{
							zeroLoopLabel |= 8u;
							cursorForFragment.c.Restore();
							MatcherOps.SetLength(v_X1_1, seqLength_X2);
							step = ActionTimeStep;
							break;
						}
						// Every combination has failed: the keyword save is discarded, the cursor
						// returns to where the rule began, and the rule fails.
						cursorForFragment.c.Rollback();
						cursorForFragment.c.Reset(oldEndIndex_X1);
						return null;
				}
			}
		}

		/// <summary>
		/// Parses a SET clause through UpdateSetClause and wraps it with
		/// CreateSetTriggeredStatement. It returns null when the clause does not match.
		/// </summary>
		protected virtual TdSetTriggeredStatement SetTriggeredStatement(in Fragment<Token> s)
		{
			CursorForFragment<Token> cursorForFragment;
		
			cursorForFragment = default(CursorForFragment<Token>);
		
			int oldEndIndex_X2;
			oldEndIndex_X2 = 0;
			SqlUpdateSetClause v_X2_2;
			SqlUpdateSetClause result_X2_5;
			if (s.MλAlloc(out cursorForFragment))
			{
				oldEndIndex_X2 = cursorForFragment.c.RootIndex;
				cursorForFragment.c.Save();
				{
					Fragment<Token> s_offset_X24;
					s_offset_X24 = cursorForFragment.c.CreateFragment();
					v_X2_2 = UpdateSetClause(in s_offset_X24);
				}
				if (FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail(v_X2_2))
				{
					cursorForFragment.c.Rollback();
				}
				else
				{
					cursorForFragment.c.Sync();
					cursorForFragment.c.Commit();
					result_X2_5 = v_X2_2;
					cursorForFragment.c.SyncParent();
					return CreateSetTriggeredStatement(result_X2_5);
				}
			}
			cursorForFragment.c.Reset(oldEndIndex_X2);
			return null;
		}

		/// <summary>
		/// Matches a unary expression followed by one or more cast arguments and builds a cast node
		/// from both. If the unary expression fails, or no cast argument follows it, the cursor is
		/// reset and the base rule parses the whole fragment again from its start. A plain right
		/// expression therefore still parses.
		/// </summary>
		protected override SqlExpr RightExpression(in Fragment<Token> s)
		{
			CursorForFragment<Token> cursorForFragment;
		
			cursorForFragment = default(CursorForFragment<Token>);
		
			uint zeroLoopLabel;
			zeroLoopLabel = 0u;
		
			int oldEndIndex_X3;
			oldEndIndex_X3 = 0;
			SqlExpr v_X3_2;
			IList<TdCastArgument> v_X3_1 = null;
			TdCastArgument v_X3_4;
			SqlExpr result_X3_5;
			int seqLength_X6;
			seqLength_X6 = default(int);
			if (s.MλAlloc(out cursorForFragment))
			{
				oldEndIndex_X3 = cursorForFragment.c.RootIndex;
				cursorForFragment.c.Save();
				{
					Fragment<Token> s_offset_X25;
					s_offset_X25 = cursorForFragment.c.CreateFragment();
					v_X3_2 = UnaryExpression(in s_offset_X25);
				}
				if (FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail(v_X3_2))
				{
					cursorForFragment.c.Rollback();
				}
				else
				{
					cursorForFragment.c.Sync();
					cursorForFragment.c.Commit();
					result_X3_5 = v_X3_2;
					// Bit 1 records whether the loop matched at least one cast argument.
					zeroLoopLabel &= 4294967294u;
					seqLength_X6 = ((v_X3_1 == null) ? 0 : v_X3_1.Count);
					// Takes cast arguments until one fails. The failed attempt is rolled back, so
					// the cursor stays just after the last match; for example, an expression
					// followed by two cast arguments gives a list of 2.
					while (true)
					{
						cursorForFragment.c.Save();
						{
							Fragment<Token> s_offset_X26;
							s_offset_X26 = cursorForFragment.c.CreateFragment();
							v_X3_4 = CastArgument(in s_offset_X26);
						}
						if (FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail(v_X3_4))
						{
							cursorForFragment.c.Rollback();
							break;
						}
						cursorForFragment.c.Sync();
						cursorForFragment.c.Commit();
						MatcherOps.AddBinding(ref v_X3_1, v_X3_4);
						zeroLoopLabel |= 1u;
						seqLength_X6 = ((v_X3_1 == null) ? 0 : v_X3_1.Count);
					}
					if ((zeroLoopLabel & 1u) != 0)
					{
						// Trims the list to the count taken after the last successful match, which
						// with this loop equals its current length.
						MatcherOps.SetLength(v_X3_1, seqLength_X6);
						cursorForFragment.c.SyncParent();
						return CreateRightExpressionTdCast(result_X3_5, v_X3_1);
					}
				}
			}
			cursorForFragment.c.Reset(oldEndIndex_X3);
			return base.RightExpression(s);
		}

		/// <summary>
		/// Ordered choice among three alternatives over the same fragment: a privilege-action list,
		/// then a BUT NOT exclusion list, then the PRIVILEGES keyword. The first alternative to
		/// succeed wins, so the order matters whenever more than one could match. The result is
		/// null when none matches.
		/// </summary>
		protected virtual ITdMonitorPrivilegeOption MonitorPrivilegeOption(in Fragment<Token> s)
		{
			CursorForFragment<Token> cursorForFragment;
		
			cursorForFragment = default(CursorForFragment<Token>);
		
			int oldEndIndex_X4;
			oldEndIndex_X4 = 0;
			TdMonitorPrivilegesList v_X4_2;
			TdMonitorPrivilegesList result_X4_5;
			if (s.MλAlloc(out cursorForFragment))
			{
				oldEndIndex_X4 = cursorForFragment.c.RootIndex;
				cursorForFragment.c.Save();
				{
					Fragment<Token> s_offset_X27;
					s_offset_X27 = cursorForFragment.c.CreateFragment();
					v_X4_2 = MonitorPrivilegesList(in s_offset_X27);
				}
				if (FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail(v_X4_2))
				{
					cursorForFragment.c.Rollback();
				}
				else
				{
					cursorForFragment.c.Sync();
					cursorForFragment.c.Commit();
					result_X4_5 = v_X4_2;
					cursorForFragment.c.SyncParent();
					return result_X4_5;
				}
			}
			cursorForFragment.c.Reset(oldEndIndex_X4);
			TdMonitorExcludePrivileges v_X4_8;
			TdMonitorExcludePrivileges result_X4_10;
			// A fresh cursor is allocated from the same fragment, so this alternative also starts
			// at the fragment's beginning.
			if (s.MλAlloc(out cursorForFragment))
			{
				oldEndIndex_X4 = cursorForFragment.c.RootIndex;
				cursorForFragment.c.Save();
				{
					Fragment<Token> s_offset_X28;
					s_offset_X28 = cursorForFragment.c.CreateFragment();
					v_X4_8 = MonitorExcludePrivileges(in s_offset_X28);
				}
				if (FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail(v_X4_8))
				{
					cursorForFragment.c.Rollback();
				}
				else
				{
					cursorForFragment.c.Sync();
					cursorForFragment.c.Commit();
					result_X4_10 = v_X4_8;
					cursorForFragment.c.SyncParent();
					return result_X4_10;
				}
			}
			cursorForFragment.c.Reset(oldEndIndex_X4);
			TdPrivilegeOption v_X4_12;
			TdPrivilegeOption result_X4_14;
			if (s.MλAlloc(out cursorForFragment))
			{
				oldEndIndex_X4 = cursorForFragment.c.RootIndex;
				cursorForFragment.c.Save();
				{
					Fragment<Token> s_offset_X29;
					s_offset_X29 = cursorForFragment.c.CreateFragment();
					v_X4_12 = PrivilegeOption(in s_offset_X29);
				}
				if (FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail(v_X4_12))
				{
					cursorForFragment.c.Rollback();
				}
				else
				{
					cursorForFragment.c.Sync();
					cursorForFragment.c.Commit();
					result_X4_14 = v_X4_12;
					cursorForFragment.c.SyncParent();
					return result_X4_14;
				}
			}
			cursorForFragment.c.Reset(oldEndIndex_X4);
			return null;
		}

		/// <summary>
		/// Matches privilege actions separated by COMMA tokens through Seq, with 1 and 2147483647
		/// passed as its count bounds. The action list and the token list are both handed to
		/// CreateMonitorPrivilegesList.
		/// </summary>
		protected virtual TdMonitorPrivilegesList MonitorPrivilegesList(in Fragment<Token> s)
		{
			CursorForFragment<Token> cursorForFragment;
		
			cursorForFragment = default(CursorForFragment<Token>);
		
			int oldEndIndex_X5;
			oldEndIndex_X5 = 0;
			IList<TdPrivilegeAction> v_X5_2 = null;
			IList<Token> v_X5_1 = null;
			if (s.MλAlloc(out cursorForFragment))
			{
				oldEndIndex_X5 = cursorForFragment.c.RootIndex;
				cursorForFragment.c.Save();
				{
					Fragment<Token> s_offset_X30;
					s_offset_X30 = cursorForFragment.c.CreateFragment();
					// Seq gets its own fragment at the current position, and its result is tested
					// with the Nullable fail test.
					if (!FailTest.Nullable.MatcherOps.MλIsFail(Seq<TdPrivilegeAction, TdParser>(this, in s_offset_X30, new BaseParser.SequenceElementParser<TdPrivilegeAction, TdParser>((TdParser p, Fragment<Token> s2) => p.PrivilegeAction(in s2)), Miberia.AnsiSql.Parser.Tokens._COMMA, ref v_X5_2, ref v_X5_1, false, 1, 2147483647)))
					{
						cursorForFragment.c.Sync();
						cursorForFragment.c.Commit();
						cursorForFragment.c.SyncParent();
						return CreateMonitorPrivilegesList(v_X5_2, v_X5_1);
					}
					else
					{
						cursorForFragment.c.Rollback();
					}
				}
			}
			cursorForFragment.c.Reset(oldEndIndex_X5);
			return null;
		}

		/// <summary>
		/// Matches BUT, then NOT, then the same comma-separated privilege-action list. Both keyword
		/// tokens are passed to CreateMonitorExcludePrivileges along with the lists. Running out of
		/// tokens or a mismatch at any point resets the cursor and returns null.
		/// </summary>
		protected virtual TdMonitorExcludePrivileges MonitorExcludePrivileges(in Fragment<Token> s)
		{
			CursorForFragment<Token> cursorForFragment;
		
			cursorForFragment = default(CursorForFragment<Token>);
		
			int oldEndIndex_X6;
			oldEndIndex_X6 = 0;
			Token v_X6_2;
			Token v_X6_4;
			IList<TdPrivilegeAction> v_X6_3 = null;
			IList<Token> v_X6_1 = null;
			if (s.MλAlloc(out cursorForFragment))
			{
				oldEndIndex_X6 = cursorForFragment.c.RootIndex;
				if (cursorForFragment.c.MoveNext())
				{
					bool cond_X6_19;
					// A null current token counts as a mismatch and is not passed to MλMatch.
					if ((object)cursorForFragment.c.Value == null){
						_ = Tokens._BUT;
						cond_X6_19 = false;}
						else
						{cond_X6_19 = cursorForFragment.c.Value.MλMatch(Tokens._BUT, this, default(RObjectType));}
					if (!cond_X6_19)
					{
						// The mismatched token is reported, and the rule then falls through to the
						// reset at the end.
						MλFailed(cursorForFragment.c.Value);
					}
					else
					{
						MλMatched(cursorForFragment.c.Value);
						v_X6_2 = cursorForFragment.c.Value;
						if (cursorForFragment.c.MoveNext())
						{
							bool cond_X6_20;
							if ((object)cursorForFragment.c.Value == null){
								_ = Miberia.AnsiSql.Parser.Tokens._NOT;
								cond_X6_20 = false;}
								else
								{cond_X6_20 = cursorForFragment.c.Value.MλMatch(Miberia.AnsiSql.Parser.Tokens._NOT, this, default(RObjectType));}
							if (!cond_X6_20)
							{
								MλFailed(cursorForFragment.c.Value);
							}
							else
							{
								MλMatched(cursorForFragment.c.Value);
								v_X6_4 = cursorForFragment.c.Value;
								cursorForFragment.c.Save();
								{
									Fragment<Token> s_offset_X31;
									s_offset_X31 = cursorForFragment.c.CreateFragment();
									if (!FailTest.Nullable.MatcherOps.MλIsFail(Seq<TdPrivilegeAction, TdParser>(this, in s_offset_X31, new BaseParser.SequenceElementParser<TdPrivilegeAction, TdParser>((TdParser p, Fragment<Token> s2) => p.PrivilegeAction(in s2)), Miberia.AnsiSql.Parser.Tokens._COMMA, ref v_X6_3, ref v_X6_1, false, 1, 2147483647)))
									{
										cursorForFragment.c.Sync();
										cursorForFragment.c.Commit();
										cursorForFragment.c.SyncParent();
										return CreateMonitorExcludePrivileges(v_X6_2, v_X6_4, v_X6_3, v_X6_1);
									}
									else
									{
										cursorForFragment.c.Rollback();
									}
								}
							}
						}
					}
				}
			}
			cursorForFragment.c.Reset(oldEndIndex_X6);
			return null;
		}

		/// <summary>
		/// Matches the single keyword PRIVILEGES and builds the option from that token.
		/// </summary>
		protected virtual TdPrivilegeOption PrivilegeOption(in Fragment<Token> s)
		{
			CursorForFragment<Token> cursorForFragment;
		
			cursorForFragment = default(CursorForFragment<Token>);
		
			int oldEndIndex_X7;
			oldEndIndex_X7 = 0;
			Token v_X7_2;
			if (s.MλAlloc(out cursorForFragment))
			{
				oldEndIndex_X7 = cursorForFragment.c.RootIndex;
				if (cursorForFragment.c.MoveNext())
				{
					bool cond_X7_7;
					if ((object)cursorForFragment.c.Value == null){
						_ = Miberia.AnsiSql.Parser.Tokens._PRIVILEGES;
						cond_X7_7 = false;}
						else
						{cond_X7_7 = cursorForFragment.c.Value.MλMatch(Miberia.AnsiSql.Parser.Tokens._PRIVILEGES, this, default(RObjectType));}
					if (!cond_X7_7)
					{
						MλFailed(cursorForFragment.c.Value);
					}
					else
					{
						MλMatched(cursorForFragment.c.Value);
						v_X7_2 = cursorForFragment.c.Value;
						cursorForFragment.c.SyncParent();
						return CreatePrivilegeOption(v_X7_2);
					}
				}
			}
			cursorForFragment.c.Reset(oldEndIndex_X7);
			return null;
		}

		/// <summary>
		/// Tries ALL followed by a name first. If ALL is absent or no name follows it, the cursor
		/// is reset and the base RoleName rule parses the fragment from its start.
		/// </summary>
		protected override SqlRoleName RoleName(in Fragment<Token> s)
		{
			CursorForFragment<Token> cursorForFragment;
		
			cursorForFragment = default(CursorForFragment<Token>);
		
			int oldEndIndex_X8;
			oldEndIndex_X8 = 0;
			Token v_X8_2;
			SqlName v_X8_4;
			SqlName result_X8_5;
			if (s.MλAlloc(out cursorForFragment))
			{
				oldEndIndex_X8 = cursorForFragment.c.RootIndex;
				if (cursorForFragment.c.MoveNext())
				{
					bool cond_X8_7;
					if ((object)cursorForFragment.c.Value == null){
						_ = Miberia.AnsiSql.Parser.Tokens._ALL;
						cond_X8_7 = false;}
						else
						{cond_X8_7 = cursorForFragment.c.Value.MλMatch(Miberia.AnsiSql.Parser.Tokens._ALL, this, default(RObjectType));}
					if (!cond_X8_7)
					{
						MλFailed(cursorForFragment.c.Value);
					}
					else
					{
						MλMatched(cursorForFragment.c.Value);
						v_X8_2 = cursorForFragment.c.Value;
						cursorForFragment.c.Save();
						{
							Fragment<Token> s_offset_X33;
							s_offset_X33 = cursorForFragment.c.CreateFragment();
							v_X8_4 = Name(in s_offset_X33);
						}
						if (FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail(v_X8_4))
						{
							cursorForFragment.c.Rollback();
						}
						else
						{
							cursorForFragment.c.Sync();
							cursorForFragment.c.Commit();
							result_X8_5 = v_X8_4;
							cursorForFragment.c.SyncParent();
							return CreateRoleName(v_X8_2, result_X8_5);
						}
					}
				}
			}
			cursorForFragment.c.Reset(oldEndIndex_X8);
			return base.RoleName(s);
		}

		/// <summary>
		/// Matches PERMANENT followed by a name list. Both parts are required, otherwise the result
		/// is null.
		/// </summary>
		protected virtual TdPermanentUsers PermanentUsers(in Fragment<Token> s)
		{
			CursorForFragment<Token> cursorForFragment;
		
			cursorForFragment = default(CursorForFragment<Token>);
		
			int oldEndIndex_X9;
			oldEndIndex_X9 = 0;
			Token v_X9_2;
			SqlNameList v_X9_4;
			SqlNameList result_X9_5;
			if (s.MλAlloc(out cursorForFragment))
			{
				oldEndIndex_X9 = cursorForFragment.c.RootIndex;
				if (cursorForFragment.c.MoveNext())
				{
					bool cond_X9_7;
					if ((object)cursorForFragment.c.Value == null){
						_ = Tokens._PERMANENT;
						cond_X9_7 = false;}
						else
						{cond_X9_7 = cursorForFragment.c.Value.MλMatch(Tokens._PERMANENT, this, default(RObjectType));}
					if (!cond_X9_7)
					{
						MλFailed(cursorForFragment.c.Value);
					}
					else
					{
						MλMatched(cursorForFragment.c.Value);
						v_X9_2 = cursorForFragment.c.Value;
						cursorForFragment.c.Save();
						{
							Fragment<Token> s_offset_X36;
							s_offset_X36 = cursorForFragment.c.CreateFragment();
							v_X9_4 = NameList(in s_offset_X36);
						}
						if (FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail(v_X9_4))
						{
							cursorForFragment.c.Rollback();
						}
						else
						{
							cursorForFragment.c.Sync();
							cursorForFragment.c.Commit();
							result_X9_5 = v_X9_4;
							cursorForFragment.c.SyncParent();
							return CreatePermanentUsers(v_X9_2, result_X9_5);
						}
					}
				}
			}
			cursorForFragment.c.Reset(oldEndIndex_X9);
			return null;
		}

		/// <summary>
		/// Matches WITH, then PROFILE, then a name. Each keyword needs another token from MoveNext,
		/// and any missing part resets the cursor and returns null.
		/// </summary>
		protected virtual TdWithProfile WithProfile(in Fragment<Token> s)
		{
			CursorForFragment<Token> cursorForFragment;
		
			cursorForFragment = default(CursorForFragment<Token>);
		
			int oldEndIndex_X10;
			oldEndIndex_X10 = 0;
			Token v_X10_2;
			Token v_X10_4;
			SqlName v_X10_6;
			SqlName result_X10_7;
			if (s.MλAlloc(out cursorForFragment))
			{
				oldEndIndex_X10 = cursorForFragment.c.RootIndex;
				if (cursorForFragment.c.MoveNext())
				{
					bool cond_X10_9;
					if ((object)cursorForFragment.c.Value == null){
						_ = Miberia.AnsiSql.Parser.Tokens._WITH;
						cond_X10_9 = false;}
						else
						{cond_X10_9 = cursorForFragment.c.Value.MλMatch(Miberia.AnsiSql.Parser.Tokens._WITH, this, default(RObjectType));}
					if (!cond_X10_9)
					{
						MλFailed(cursorForFragment.c.Value);
					}
					else
					{
						MλMatched(cursorForFragment.c.Value);
						v_X10_2 = cursorForFragment.c.Value;
						if (cursorForFragment.c.MoveNext())
						{
							bool cond_X10_10;
							if ((object)cursorForFragment.c.Value == null){
								_ = Miberia.AnsiSql.Parser.Tokens._PROFILE;
								cond_X10_10 = false;}
								else
								{cond_X10_10 = cursorForFragment.c.Value.MλMatch(Miberia.AnsiSql.Parser.Tokens._PROFILE, this, default(RObjectType));}
							if (!cond_X10_10)
							{
								MλFailed(cursorForFragment.c.Value);
							}
							else
							{
								MλMatched(cursorForFragment.c.Value);
								v_X10_4 = cursorForFragment.c.Value;
								cursorForFragment.c.Save();
								{
									Fragment<Token> s_offset_X38;
									s_offset_X38 = cursorForFragment.c.CreateFragment();
									v_X10_6 = Name(in s_offset_X38);
								}
								if (FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail(v_X10_6))
								{
									cursorForFragment.c.Rollback();
								}
								else
								{
									cursorForFragment.c.Sync();
									cursorForFragment.c.Commit();
									result_X10_7 = v_X10_6;
									cursorForFragment.c.SyncParent();
									return CreateWithProfile(v_X10_2, v_X10_4, result_X10_7);
								}
							}
						}
					}
				}
			}
			cursorForFragment.c.Reset(oldEndIndex_X10);
			return null;
		}
	}
}
