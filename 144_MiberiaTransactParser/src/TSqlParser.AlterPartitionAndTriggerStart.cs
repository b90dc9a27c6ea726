/*
 * Parses T-SQL statement pieces from a token fragment: ALTER PARTITION FUNCTION, ALTER PARTITION
 * SCHEME, the SPLIT or MERGE RANGE option, the CREATE OR ALTER TRIGGER heading, a FOR action time
 * and the trigger body. Each method allocates a cursor over its fragment and matches keyword
 * tokens in a fixed order. Sub-parts go to other rule methods through child fragments made with
 * CreateFragment. Each sub-rule call follows one pattern: Save first, then Rollback when
 * FailOps.MλIsFail reports failure, or Sync and Commit when it succeeds. On a mismatch a method
 * resets to its root index and returns null, except the overrides TriggerStart and ActionTime,
 * which hand the same fragment to the base SqlParser rule.
 */
using System.Collections.Generic;
using Zenletia.Common.AST;
using Zenletia.Matchine.Runtime;
using Zenletia.Matchine.Runtime.Collections;
using Zenletia.Matchine.Runtime.Matcher;
using Zenletia.Parsers.Coco;
using Miberia.AnsiSql.Parser;
using Miberia.AnsiSql.AST;
using Miberia.Transact.Sql.Ast;
using AnsiTokens = Miberia.AnsiSql.Parser.Tokens;
using BindingOps = Zenletia.Matchine.Runtime.MatcherOps;
using FailOps = Zenletia.Matchine.Runtime.FailTest.AnyTypeButStructMatch.MatcherOps;

namespace Miberia.Transact.Parser
{
	public partial class TSqlParser : SqlParser
	{
		
		/// <summary>
		/// Matches ALTER PARTITION FUNCTION followed by a Name, an ArgumentList and a
		/// RangeOptionStatement, all required. The three keyword tokens and the three sub-results
		/// are passed to CreateAlterPartitionFunction, and any failed step returns null.
		/// </summary>
		protected virtual TSqlAlterPartitionFunction AlterPartitionFunction(in Fragment<Token> s)
		{
			CursorForFragment<Token> c = default(CursorForFragment<Token>);
			
			if(!s.MλAlloc(ref c))
			{
				return null;
			}
			
			// RootIndex is captured once at entry, so every failure path below can Reset to the
			// place where this rule started.
			int RootIndex = c.c.RootIndex;
			
			// If the fragment runs out before ALTER, this counts as no match, like a wrong token.
			if(!c.c.MoveNext())
			{
				c.c.Reset(RootIndex);
				return null;
			}
			
			// A null token counts as a mismatch and is still reported through MλFailed before the
			// reset.
			if(c.c.Value == null || !c.c.Value.MλMatch(AnsiTokens._ALTER, this, default(RObjectType)))
			{
				MλFailed(c.c.Value);
				c.c.Reset(RootIndex);
				return null;
			}
			
			MλMatched(c.c.Value);
			
			Token alterToken = c.c.Value;
			
			if(!c.c.MoveNext())
			{
				c.c.Reset(RootIndex);
				return null;
			}
			
			if(c.c.Value == null || !c.c.Value.MλMatch(AnsiTokens._PARTITION, this, default(RObjectType)))
			{
				MλFailed(c.c.Value);
				c.c.Reset(RootIndex);
				return null;
			}
			
			MλMatched(c.c.Value);
			
			Token partitionToken = c.c.Value;
			
			if(!c.c.MoveNext())
			{
				c.c.Reset(RootIndex);
				return null;
			}
			
			if(c.c.Value == null || !c.c.Value.MλMatch(AnsiTokens._FUNCTION, this, default(RObjectType)))
			{
				MλFailed(c.c.Value);
				c.c.Reset(RootIndex);
				return null;
			}
			
			MλMatched(c.c.Value);
			
			Token functionToken = c.c.Value;
			
			// Save marks the point that Rollback returns to if Name fails. On success, Sync and
			// Commit keep the tokens that Name consumed.
			c.c.Save();
			
			Fragment<Token> F0 = c.c.CreateFragment();
			SqlName name = Name(ref F0);
			
			if(FailOps.MλIsFail(name))
			{
				c.c.Rollback();
				c.c.Reset(RootIndex);
				return null;
			}
			
			c.c.Sync();
			c.c.Commit();
			
			c.c.Save();
			
			Fragment<Token> F1 = c.c.CreateFragment();
			SqlArgumentList arguments = ArgumentList(ref F1);
			
			if(FailOps.MλIsFail(arguments))
			{
				c.c.Rollback();
				c.c.Reset(RootIndex);
				return null;
			}
			
			c.c.Sync();
			c.c.Commit();
			
			c.c.Save();
			
			Fragment<Token> F2 = c.c.CreateFragment();
			TSqlRangeOptionStatement rangeOption = RangeOptionStatement(in F2);
			
			if(FailOps.MλIsFail(rangeOption))
			{
				c.c.Rollback();
				c.c.Reset(RootIndex);
				return null;
			}
			
			c.c.Sync();
			c.c.Commit();
			
			// SyncParent is called only once, after every part has matched and just before the
			// node is built.
			c.c.SyncParent();
			
			return CreateAlterPartitionFunction(alterToken, partitionToken, functionToken, name, arguments, rangeOption);
		}
		
		/// <summary>
		/// Matches ALTER PARTITION SCHEME name NEXT USED, followed by an optional second name. Only
		/// a failure up to and including USED makes the rule return null.
		/// </summary>
		protected virtual TSqlAlterPartitionScheme AlterPartitionScheme(in Fragment<Token> s)
		{
			CursorForFragment<Token> c = default(CursorForFragment<Token>);
			
			if(!s.MλAlloc(ref c))
			{
				return null;
			}
			
			int RootIndex = c.c.RootIndex;
			
			if(!c.c.MoveNext())
			{
				c.c.Reset(RootIndex);
				return null;
			}
			
			if(c.c.Value == null || !c.c.Value.MλMatch(AnsiTokens._ALTER, this, default(RObjectType)))
			{
				MλFailed(c.c.Value);
				c.c.Reset(RootIndex);
				return null;
			}
			
			MλMatched(c.c.Value);
			
			Token alterToken = c.c.Value;
			
			if(!c.c.MoveNext())
			{
				c.c.Reset(RootIndex);
				return null;
			}
			
			if(c.c.Value == null || !c.c.Value.MλMatch(AnsiTokens._PARTITION, this, default(RObjectType)))
			{
				MλFailed(c.c.Value);
				c.c.Reset(RootIndex);
				return null;
			}
			
			MλMatched(c.c.Value);
			
			Token partitionToken = c.c.Value;
			
			if(!c.c.MoveNext())
			{
				c.c.Reset(RootIndex);
				return null;
			}
			
			// SCHEME and USED are taken from this parser's Tokens rather than AnsiTokens, unlike
			// the other keywords in this method.
			if(c.c.Value == null || !c.c.Value.MλMatch(Tokens._SCHEME, this, default(RObjectType)))
			{
				MλFailed(c.c.Value);
				c.c.Reset(RootIndex);
				return null;
			}
			
			MλMatched(c.c.Value);
			
			Token schemeToken = c.c.Value;
			
			c.c.Save();
			
			Fragment<Token> F0 = c.c.CreateFragment();
			SqlName name = Name(ref F0);
			
			if(FailOps.MλIsFail(name))
			{
				c.c.Rollback();
				c.c.Reset(RootIndex);
				return null;
			}
			
			c.c.Sync();
			c.c.Commit();
			
			if(!c.c.MoveNext())
			{
				c.c.Reset(RootIndex);
				return null;
			}
			
			if(c.c.Value == null || !c.c.Value.MλMatch(AnsiTokens._NEXT, this, default(RObjectType)))
			{
				MλFailed(c.c.Value);
				c.c.Reset(RootIndex);
				return null;
			}
			
			MλMatched(c.c.Value);
			
			Token nextToken = c.c.Value;
			
			if(!c.c.MoveNext())
			{
				c.c.Reset(RootIndex);
				return null;
			}
			
			if(c.c.Value == null || !c.c.Value.MλMatch(Tokens._USED, this, default(RObjectType)))
			{
				MλFailed(c.c.Value);
				c.c.Reset(RootIndex);
				return null;
			}
			
			MλMatched(c.c.Value);
			
			Token usedToken = c.c.Value;
			
			c.c.Save();
			
			// usedName stays null when no name follows USED, and CreateAlterPartitionScheme
			// receives that null.
			SqlName usedName = null;
			
			c.c.Save();
			
			Fragment<Token> F1 = c.c.CreateFragment();
			SqlName r0 = Name(ref F1);
			
			// When the optional Name fails, the code calls Rollback and then Restore and does not
			// return, so the statement still succeeds with usedName left null.
			if(FailOps.MλIsFail(r0))
			{
				c.c.Rollback();
				c.c.Restore();
			}
			else
			{
				c.c.Sync();
				c.c.Commit();
				usedName = r0;
			}
			
			// This line is reached whether or not the optional name matched.
			c.c.SyncParent();
			
			return CreateAlterPartitionScheme(alterToken, partitionToken, schemeToken, name, nextToken, usedToken, usedName);
		}
		
		/// <summary>
		/// Accepts either SPLIT RANGE expression or MERGE RANGE expression. The loop runs at most
		/// twice: first with the SPLIT test result, then with the MERGE test. For MERGE RANGE (5),
		/// SPLIT fails, mergeTried becomes true, MERGE matches, and the second pass parses RANGE
		/// and the expression.
		/// </summary>
		protected virtual TSqlRangeOptionStatement RangeOptionStatement(in Fragment<Token> s)
		{
			CursorForFragment<Token> c = default(CursorForFragment<Token>);
			
			if(!s.MλAlloc(ref c))
			{
				return null;
			}
			
			int RootIndex = c.c.RootIndex;
			
			if(!c.c.MoveNext())
			{
				c.c.Reset(RootIndex);
				return null;
			}
			
			// Save is taken after the first token is read, so a failed SPLIT attempt can Restore
			// before MERGE is tested.
			c.c.Save();
			
			bool mergeTried = false;
			bool keywordMatched;
			
			if(c.c.Value == null || !c.c.Value.MλMatch(Tokens._SPLIT, this, default(RObjectType)))
			{
				MλFailed(c.c.Value);
				keywordMatched = false;
			}
			else
			{
				MλMatched(c.c.Value);
				keywordMatched = true;
			}
			
			while(true)
			{
				if(keywordMatched)
				{
					// actionToken holds whichever keyword matched, SPLIT or MERGE, so the node
					// records which action was given.
					Token actionToken = c.c.Value;
					
					// If no token follows the keyword, or RANGE or the expression does not match,
					// control falls through to Restore and the next alternative.
					if(c.c.MoveNext())
					{
						if(c.c.Value == null || !c.c.Value.MλMatch(AnsiTokens._RANGE, this, default(RObjectType)))
						{
							MλFailed(c.c.Value);
						}
						else
						{
							MλMatched(c.c.Value);
							
							Token rangeToken = c.c.Value;
							
							c.c.Save();
							
							Fragment<Token> F0 = c.c.CreateFragment();
							SqlExpr r = Expression(ref F0);
							
							if(FailOps.MλIsFail(r))
							{
								c.c.Rollback();
							}
							else
							{
								c.c.Sync();
								c.c.Commit();
								
								c.c.SyncParent();
								
								return CreateRangeOptionStatement(actionToken, rangeToken, r);
							}
						}
					}
					
					c.c.Restore();
				}
				
				// mergeTried limits the MERGE test to one attempt. After the second pass fails,
				// the loop ends.
				if(mergeTried)
				{
					break;
				}
				
				mergeTried = true;
				
				if(c.c.Value != null && c.c.Value.MλMatch(AnsiTokens._MERGE, this, default(RObjectType)))
				{
					MλMatched(c.c.Value);
					keywordMatched = true;
				}
				else
				{
					MλFailed(c.c.Value);
					keywordMatched = false;
				}
			}
			
			// Both alternatives failed. Rollback pairs with the Save taken before the first
			// keyword test.
			c.c.Rollback();
			
			c.c.Reset(RootIndex);
			
			return null;
		}
		
		/// <summary>
		/// Matches CREATE OR ALTER TRIGGER name. Every mismatch, including a failed allocation or a
		/// missing token, calls base.TriggerStart with the original fragment s. Forms this override
		/// does not match are therefore left to the base rule.
		/// </summary>
		protected override SqlTriggerStart TriggerStart(in Fragment<Token> s)
		{
			CursorForFragment<Token> c = default(CursorForFragment<Token>);
			
			if(!s.MλAlloc(ref c))
			{
				return base.TriggerStart(in s);
			}
			
			int RootIndex = c.c.RootIndex;
			
			if(!c.c.MoveNext())
			{
				c.c.Reset(RootIndex);
				return base.TriggerStart(in s);
			}
			
			if(c.c.Value == null || !c.c.Value.MλMatch(AnsiTokens._CREATE, this, default(RObjectType)))
			{
				MλFailed(c.c.Value);
				c.c.Reset(RootIndex);
				return base.TriggerStart(in s);
			}
			
			MλMatched(c.c.Value);
			
			Token createToken = c.c.Value;
			
			if(!c.c.MoveNext())
			{
				c.c.Reset(RootIndex);
				return base.TriggerStart(in s);
			}
			
			if(c.c.Value == null || !c.c.Value.MλMatch(AnsiTokens._OR, this, default(RObjectType)))
			{
				MλFailed(c.c.Value);
				c.c.Reset(RootIndex);
				return base.TriggerStart(in s);
			}
			
			MλMatched(c.c.Value);
			
			Token orToken = c.c.Value;
			
			if(!c.c.MoveNext())
			{
				c.c.Reset(RootIndex);
				return base.TriggerStart(in s);
			}
			
			if(c.c.Value == null || !c.c.Value.MλMatch(AnsiTokens._ALTER, this, default(RObjectType)))
			{
				MλFailed(c.c.Value);
				c.c.Reset(RootIndex);
				return base.TriggerStart(in s);
			}
			
			MλMatched(c.c.Value);
			
			Token alterToken = c.c.Value;
			
			if(!c.c.MoveNext())
			{
				c.c.Reset(RootIndex);
				return base.TriggerStart(in s);
			}
			
			if(c.c.Value == null || !c.c.Value.MλMatch(AnsiTokens._TRIGGER, this, default(RObjectType)))
			{
				MλFailed(c.c.Value);
				c.c.Reset(RootIndex);
				return base.TriggerStart(in s);
			}
			
			MλMatched(c.c.Value);
			
			Token triggerToken = c.c.Value;
			
			c.c.Save();
			
			Fragment<Token> F0 = c.c.CreateFragment();
			// Name is the only sub-rule here. If it fails, the code rolls back and defers to the
			// base rule, like a keyword mismatch.
			SqlName name = Name(ref F0);
			
			if(FailOps.MλIsFail(name))
			{
				c.c.Rollback();
				c.c.Reset(RootIndex);
				return base.TriggerStart(in s);
			}
			
			c.c.Sync();
			c.c.Commit();
			
			c.c.SyncParent();
			
			return CreateCreateOrAlterTriggerStart(createToken, orToken, alterToken, triggerToken, name);
		}

		/// <summary>
		/// Accepts a single FOR token as the action time. Any other token, or an empty fragment,
		/// goes to base.ActionTime.
		/// </summary>
		protected override SqlActionTime ActionTime(in Fragment<Token> s)
		{
			CursorForFragment<Token> c = default(CursorForFragment<Token>);
			
			if(!s.MλAlloc(ref c))
			{
				return base.ActionTime(in s);
			}
			
			int RootIndex = c.c.RootIndex;
			
			if(c.c.MoveNext())
			{
				if(c.c.Value == null || !c.c.Value.MλMatch(AnsiTokens._FOR, this, default(RObjectType)))
				{
					MλFailed(c.c.Value);
				}
				else
				{
					MλMatched(c.c.Value);
					
					Token forToken = c.c.Value;
					
					// Only the FOR token is consumed before SyncParent and CreateForActionTime.
					c.c.SyncParent();
					
					return CreateForActionTime(forToken);
				}
			}
			
			c.c.Reset(RootIndex);
			
			return base.ActionTime(in s);
		}

		/// <summary>
		/// Parses a required TriggerOnClause, then a nested chain: optional TriggerWithClause,
		/// required ActionTime, optional EventSequenceOrLogon, optional MultipleTriggerEvent,
		/// optional WithAppend, optional NotForReplicationOption, and a required RoutineBody. Each
		/// optional level tries first with its clause and then, if nothing deeper reaches the
		/// routine body, once more without it. With five optional levels, that allows up to 32
		/// attempts.
		/// </summary>
		protected override Sequence<ISqlTriggerClause> TriggerBody(in Fragment<Token> s)
		{
			CursorForFragment<Token> c = default(CursorForFragment<Token>);
			
			if(!s.MλAlloc(ref c))
			{
				return null;
			}
			
			int RootIndex = c.c.RootIndex;
			
			// clauses starts as null and is passed by ref to AddBinding. The length snapshots
			// below count null as 0.
			IList<ISqlTriggerClause> clauses = null;
			
			c.c.Save();
			
			Fragment<Token> F0 = c.c.CreateFragment();
			SqlBaseTriggerOnClause onClause = TriggerOnClause(ref F0);
			
			if(FailOps.MλIsFail(onClause))
			{
				c.c.Rollback();
				c.c.Reset(RootIndex);
				return null;
			}
			
			c.c.Sync();
			c.c.Commit();
			
			ISqlTriggerClause firstClause = onClause;
			
			// A non-failed but null on-clause is also rejected before anything is added.
			if(firstClause == null)
			{
				c.c.Reset(RootIndex);
				return null;
			}
			
			BindingOps.AddBinding<ISqlTriggerClause, ISqlTriggerClause>(ref clauses, firstClause);
			
			bool matched = false;
			
			c.c.Save();
			
			// lengthBeforeWith records the list size before the optional clause. For example, with
			// the on-clause added the count is 1, and a WITH clause plus an action time make it 3.
			// If the body then fails, SetLength trims the list back to 1 before retrying without
			// WITH.
			int lengthBeforeWith = clauses == null ? 0 : clauses.Count;
			bool skipWith = false;
			
			while(true)
			{
				bool withOk = true;
				
				if(!skipWith)
				{
					c.c.Save();
					
					Fragment<Token> F1 = c.c.CreateFragment();
					ISqlTriggerClause withClause = TriggerWithClause(in F1);
					
					if(FailOps.MλIsFail(withClause))
					{
						c.c.Rollback();
						withOk = false;
					}
					else
					{
						c.c.Sync();
						c.c.Commit();
						BindingOps.AddBinding<ISqlTriggerClause, ISqlTriggerClause>(ref clauses, withClause);
					}
				}
				
				// withOk is true either when the WITH clause matched or when it was skipped. If
				// ActionTime then fails, matched stays false and the outer loop retries or gives
				// up.
				if(withOk)
				{
					c.c.Save();
					
					Fragment<Token> F2 = c.c.CreateFragment();
					SqlActionTime actionTime = ActionTime(in F2);
					
					if(FailOps.MλIsFail(actionTime))
					{
						c.c.Rollback();
					}
					else
					{
						c.c.Sync();
						c.c.Commit();
						BindingOps.AddBinding<ISqlTriggerClause, SqlActionTime>(ref clauses, actionTime);
						
						c.c.Save();
						
						int lengthBeforeEvent = clauses == null ? 0 : clauses.Count;
						bool skipEvent = false;
						
						while(true)
						{
							bool eventOk = true;
							
							if(!skipEvent)
							{
								c.c.Save();
								
								Fragment<Token> F3 = c.c.CreateFragment();
								ISqlTriggerClause eventClause = EventSequenceOrLogon(in F3);
								
								if(FailOps.MλIsFail(eventClause))
								{
									c.c.Rollback();
									eventOk = false;
								}
								else
								{
									c.c.Sync();
									c.c.Commit();
									BindingOps.AddBinding<ISqlTriggerClause, ISqlTriggerClause>(ref clauses, eventClause);
								}
							}
							
							if(eventOk)
							{
								c.c.Save();
								
								int lengthBeforeMultiple = clauses == null ? 0 : clauses.Count;
								bool skipMultiple = false;
								
								while(true)
								{
									bool multipleOk = true;
									
									if(!skipMultiple)
									{
										c.c.Save();
										
										Fragment<Token> F4 = c.c.CreateFragment();
										TSqlMultipleTriggerEvent multipleEvent = MultipleTriggerEvent(in F4);
										
										if(FailOps.MλIsFail(multipleEvent))
										{
											c.c.Rollback();
											multipleOk = false;
										}
										else
										{
											c.c.Sync();
											c.c.Commit();
											BindingOps.AddBinding<ISqlTriggerClause, TSqlMultipleTriggerEvent>(ref clauses, multipleEvent);
										}
									}
									
									if(multipleOk)
									{
										c.c.Save();
										
										int lengthBeforeAppend = clauses == null ? 0 : clauses.Count;
										bool skipAppend = false;
										
										while(true)
										{
											bool appendOk = true;
											
											if(!skipAppend)
											{
												c.c.Save();
												
												Fragment<Token> F5 = c.c.CreateFragment();
												ISqlTriggerClause appendClause = WithAppend(in F5);
												
												if(FailOps.MλIsFail(appendClause))
												{
													c.c.Rollback();
													appendOk = false;
												}
												else
												{
													c.c.Sync();
													c.c.Commit();
													BindingOps.AddBinding<ISqlTriggerClause, ISqlTriggerClause>(ref clauses, appendClause);
												}
											}
											
											if(appendOk)
											{
												c.c.Save();
												
												int lengthBeforeReplication = clauses == null ? 0 : clauses.Count;
												bool skipReplication = false;
												
												while(true)
												{
													bool replicationOk = true;
													
													if(!skipReplication)
													{
														c.c.Save();
														
														Fragment<Token> F6 = c.c.CreateFragment();
														TSqlNotForReplicationOption replicationOption = NotForReplicationOption(in F6);
														
														if(FailOps.MλIsFail(replicationOption))
														{
															c.c.Rollback();
															replicationOk = false;
														}
														else
														{
															c.c.Sync();
															c.c.Commit();
															BindingOps.AddBinding<ISqlTriggerClause, TSqlNotForReplicationOption>(ref clauses, replicationOption);
														}
													}
													
													if(replicationOk)
													{
														c.c.Save();
														
														Fragment<Token> F7 = c.c.CreateFragment();
														// RoutineBody is called with false. Its success is
														// the only place matched becomes true, and that
														// single flag ends every enclosing loop.
														SqlRoutineBody routineBody = RoutineBody(in F7, false);
														
														if(FailOps.MλIsFail(routineBody))
														{
															c.c.Rollback();
														}
														else
														{
															c.c.Sync();
															c.c.Commit();
															BindingOps.AddBinding<ISqlTriggerClause, SqlRoutineBody>(ref clauses, routineBody);
															matched = true;
														}
													}
													
													// Each level stops once the body matched or its
													// second, clause-skipping attempt is done. Otherwise
													// it sets skip, restores and trims the list to the
													// snapshot.
													if(matched || skipReplication)
													{
														break;
													}
													
													skipReplication = true;
													c.c.Restore();
													BindingOps.SetLength<ISqlTriggerClause>(clauses, lengthBeforeReplication);
												}
												
												// When no attempt at this level reached the body,
												// Rollback pairs with the Save taken before that
												// level's loop.
												if(!matched)
												{
													c.c.Rollback();
												}
											}
											
											if(matched || skipAppend)
											{
												break;
											}
											
											skipAppend = true;
											c.c.Restore();
											BindingOps.SetLength<ISqlTriggerClause>(clauses, lengthBeforeAppend);
										}
										
										if(!matched)
										{
											c.c.Rollback();
										}
									}
									
									if(matched || skipMultiple)
									{
										break;
									}
									
									skipMultiple = true;
									c.c.Restore();
									BindingOps.SetLength<ISqlTriggerClause>(clauses, lengthBeforeMultiple);
								}
								
								if(!matched)
								{
									c.c.Rollback();
								}
							}
							
							if(matched || skipEvent)
							{
								break;
							}
							
							skipEvent = true;
							c.c.Restore();
							BindingOps.SetLength<ISqlTriggerClause>(clauses, lengthBeforeEvent);
						}
						
						if(!matched)
						{
							c.c.Rollback();
						}
					}
				}
				
				// The outermost loop uses the same exit rule. Its second pass runs without the
				// WITH clause.
				if(matched || skipWith)
				{
					break;
				}
				
				skipWith = true;
				c.c.Restore();
				BindingOps.SetLength<ISqlTriggerClause>(clauses, lengthBeforeWith);
			}
			
			// No combination of optional clauses led to a routine body, so the whole rule fails
			// and resets.
			if(!matched)
			{
				c.c.Rollback();
				c.c.Reset(RootIndex);
				return null;
			}
			
			c.c.SyncParent();
			
			// The accumulated clauses, in parse order, are converted to a Sequence for the caller.
			return SequenceExt.ToSeq<ISqlTriggerClause>(clauses);
		}
	}
}
