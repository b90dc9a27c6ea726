/*
 * Parses the statements allowed in a procedural block, plus EXPLAIN PLAN, as ordered choices and
 * sequences over the rule methods of the partial OraParser class. Statement tries each statement
 * form in a fixed order and returns the first one that parses; if none does, it hands its input to
 * TryRecover. ExplainPlanStatement matches EXPLAIN and PLAN and loops over ExplainCharacteristic,
 * which tries SetStatementId and then IntoTableName. It then parses the FOR target by calling
 * Statement again. Each sub-rule call is wrapped in the same steps on the shared cursor cur: Save
 * first, then Rollback on failure, or Sync and Commit on success, Reset to a recorded root index
 * when a branch is abandoned, and SyncParent before a parsed result is returned.
 */
using Zenletia.Common.Tools.Parser;
using Zenletia.Matchine.Runtime;
using Zenletia.Matchine.Runtime.Collections;
using Zenletia.Matchine.Runtime.Matcher;
using Zenletia.Matchine.Runtime.FailTest.AnyTypeButStructMatch;
using System.Collections.Generic;
using Miberia.Ora.Sql.Ast;
using Miberia.AnsiSql.Parser;
using Miberia.AnsiSql.AST;
using Zenletia.Common.AST;

namespace Miberia.Ora.Parser
{
	public partial class OraParser
	{
		/// <summary>
		/// Returns the first statement form that parses, trying them in the order the grammar
		/// comment lists them. Whenever two forms could accept the same tokens, the earlier one
		/// wins; for instance, input that ProcedureCall accepts never reaches
		/// ProcedureCallWithoutParentheses. When every form fails, the recovery step at the end
		/// builds a SqlStatementWithTermination from the original fragment. Null is returned only
		/// when recovery fails as well.
		/// </summary>
		protected virtual ISqlStatement Statement(in Fragment<Zenletia.Parsers.Coco.Token> s, FollowSet follow)
		{
			/// <GRAMMAR>
			///Start<StatementWithTermination> =
			///	  PlPragmaStat<PlPragmaStat>
			///	| PlSqlBlock<PlSqlBlock>
			///	| PlAssignmentStatement<PlAssignmentStatement>
			///	| Loop<Loop>
			///	| CaseStatement<CaseStatement>
			///	| FlowInterruptionStatement<FlowInterruptionStatement>
			///	| CursorForLoopStatement<CursorLoopStatement>
			///	| Execute<Query>
			///	| ForLoopStatement<ForLoopStatement>
			///	| ForAllStatement<ForAllStatement>
			///	| GotoStatement<GotoStatement>
			///	| IfStat<If>
			///	| NullStatement<NullStatement>
			///	| OpenForStatement<OpenForStatement>
			///	| PipeRowStatement<PipeRowStatement>
			///	| RaiseStatement<Raise>
			///	| While<While>
			/// | Statement< ISqlTopLevelStatement isNested=true >
			/// | PlCollectionMethodCall<OraPlCollectionMethodCall>
			/// | PlRecordCall<OraPlRecordCall>
			/// | ProcedureCall<OraPlProcedureCall>
			/// | ProcedureDataBaseRef<OraPlProcedureCall>
			/// | ProcedureCallWithoutParentheses<OraPlProcedureCall>
			///	| ERROR< RecoverInStatement(StatRecovery, statement: SqlStatementWithTermination, SqlStatementWithTermination.Factory) >
			///	;
			///
			///ExplainPlanStatement<isNested>
			///  = "EXPLAIN" "PLAN"
			///		ExplainCharacteristic* 
			///		"FOR" Statement< ISqlTopLevelStatement isNested=isNested >
			///  ;
			///
			/// ExplainCharacteristic = SetStatementId<OraSetStatementId> | IntoTableName<OraInto>; 
			///  
			///  IntoTableName= "INTO" Name<SqlName> ;
			/// 
		#region StatementWithTermination
				CursorForFragment<Zenletia.Parsers.Coco.Token> cur = default;
				// Each alternative uses a pair of locals. The first receives whatever the rule
				// returns. The second is assigned only after a successful Commit, so the test
				// after the label sees a result only when the attempt was kept.
				OraPlPragmaStat Start1 = null;
				OraPlPragmaStat Start2 = null;
				// The root index is recorded before the attempt so that the Reset below can put
				// the cursor back where this alternative began. It stays 0 if MλAlloc returns
				// false.
				var Start1RootIndex = 0;
				// The same cur is reused by every alternative. Each alternative calls MλAlloc on
				// the same input fragment s and, when it gives up, resets to the root index it
				// recorded, so the next alternative is tried from that point.
				if(s.MλAlloc(ref cur))
				{
					Start1RootIndex = cur.c.RootIndex;
					// Save marks the position before the sub-rule runs. On each path it is closed
					// by exactly one Rollback (failure) or Commit (success).
					cur.c.Save();
					{
						// The sub-rule gets its own fragment created from the cursor and reads its
						// tokens through that fragment.
						var f = cur.c.CreateFragment();
						Start1 = PlPragmaStat(in f);
					}
					// A failure result means this form did not match. The position is rolled back
					// and control falls through to the Reset, leaving Start2 null.
					if(Start1.MλIsFail())
					{
						cur.c.Rollback();
					}
					else
					{
						// On success, Sync and then Commit are called and the result is copied
						// into Start2. The goto skips the Reset to the starting root index, which
						// would otherwise move the cursor back over the tokens just matched.
						cur.c.Sync();
						cur.c.Commit();
						Start2 = Start1;
						goto Start6;
					}
				}
				// This line is reached only when the attempt failed or MλAlloc returned false. The
				// cursor goes back to the recorded root index before the next alternative is
				// tried.
				cur.c.Reset(Start1RootIndex);
				Start6:
				if((!Start2.MλIsFail()))
				{
					// SyncParent is called only on this success path, just before a parsed
					// alternative is returned to the caller.
					cur.c.SyncParent();
					return Start2;
				}
				{
					OraPlSqlBlock Start3 = null;
					OraPlSqlBlock Start4 = null;
					var Start3RootIndex = 0;
					if(s.MλAlloc(ref cur))
					{
						Start3RootIndex = cur.c.RootIndex;
						cur.c.Save();
						var f = cur.c.CreateFragment();
						Start3 = PlSqlBlock(in f);
						if(Start3.MλIsFail())
						{
							cur.c.Rollback();
						}
						else
						{
							cur.c.Sync();
							cur.c.Commit();
							Start4 = Start3;
							goto Start5;
						}
					}
					cur.c.Reset(Start3RootIndex);
					Start5:
					if((!Start4.MλIsFail()))
					{
						cur.c.SyncParent();
						return Start4;
					}
					{
						// Assignment is tried before the loop, case and procedure-call forms. A
						// statement that begins like an assignment target is therefore claimed
						// here whenever the whole assignment parses.
						OraPlAssignmentStatement Start7 = null;
						OraPlAssignmentStatement Start8 = null;
						var Start7RootIndex = 0;
						if(s.MλAlloc(ref cur))
						{
							Start7RootIndex = cur.c.RootIndex;
							cur.c.Save();
							var f = cur.c.CreateFragment();
							Start7 = PlAssignmentStatement(in f);
							if(Start7.MλIsFail())
							{
								cur.c.Rollback();
							}
							else
							{
								cur.c.Sync();
								cur.c.Commit();
								Start8 = Start7;
								goto Start9;
							}
						}
						cur.c.Reset(Start7RootIndex);
						Start9:
						if((!Start8.MλIsFail()))
						{
							cur.c.SyncParent();
							return Start8;
						}
						{
							SqlLoop Start10 = null;
							SqlLoop Start11 = null;
							var Start10RootIndex = 0;
							if(s.MλAlloc(ref cur))
							{
								Start10RootIndex = cur.c.RootIndex;
								cur.c.Save();
								var f = cur.c.CreateFragment();
								// Loop takes its fragment by ref, unlike the in calls around it,
								// so the rule may replace the local f. The fragment is discarded
								// after the call either way.
								Start10 = Loop(ref f);
								if(Start10.MλIsFail())
								{
									cur.c.Rollback();
								}
								else
								{
									cur.c.Sync();
									cur.c.Commit();
									Start11 = Start10;
									goto Start12;
								}
							}
							cur.c.Reset(Start10RootIndex);
							Start12:
							if((!Start11.MλIsFail()))
							{
								cur.c.SyncParent();
								return Start11;
							}
							{
								SqlCaseStatement Start13 = null;
								SqlCaseStatement Start14 = null;
								var Start13RootIndex = 0;
								if(s.MλAlloc(ref cur))
								{
									Start13RootIndex = cur.c.RootIndex;
									cur.c.Save();
									var f = cur.c.CreateFragment();
									Start13 = CaseStatement(in f);
									if(Start13.MλIsFail())
									{
										cur.c.Rollback();
									}
									else
									{
										cur.c.Sync();
										cur.c.Commit();
										Start14 = Start13;
										goto Start15;
									}
								}
								cur.c.Reset(Start13RootIndex);
								Start15:
								if((!Start14.MλIsFail()))
								{
									cur.c.SyncParent();
									return Start14;
								}
								{
									SqlFlowInterruptionStatement Start16 = null;
									SqlFlowInterruptionStatement Start17 = null;
									var Start16RootIndex = 0;
									if(s.MλAlloc(ref cur))
									{
										Start16RootIndex = cur.c.RootIndex;
										cur.c.Save();
										var f = cur.c.CreateFragment();
										// FlowInterruptionStatement also takes its fragment by
										// ref. This follows each rule's own signature and does not
										// change the save, commit and reset steps around the call.
										Start16 = FlowInterruptionStatement(ref f);
										if(Start16.MλIsFail())
										{
											cur.c.Rollback();
										}
										else
										{
											cur.c.Sync();
											cur.c.Commit();
											Start17 = Start16;
											goto Start18;
										}
									}
									cur.c.Reset(Start16RootIndex);
									Start18:
									if((!Start17.MλIsFail()))
									{
										cur.c.SyncParent();
										return Start17;
									}
									{
										OraPlCursorForLoop Start19 = null;
										OraPlCursorForLoop Start20 = null;
										var Start19RootIndex = 0;
										if(s.MλAlloc(ref cur))
										{
											Start19RootIndex = cur.c.RootIndex;
											cur.c.Save();
											var f = cur.c.CreateFragment();
											// The cursor FOR loop is tried before
											// ForLoopStatement. A FOR loop that the cursor form
											// accepts is returned as OraPlCursorForLoop, and the
											// plain FOR loop rule only sees input the cursor form
											// rejected.
											Start19 = CursorForLoopStatement(in f);
											if(Start19.MλIsFail())
											{
												cur.c.Rollback();
											}
											else
											{
												cur.c.Sync();
												cur.c.Commit();
												Start20 = Start19;
												goto Start21;
											}
										}
										cur.c.Reset(Start19RootIndex);
										Start21:
										if((!Start20.MλIsFail()))
										{
											cur.c.SyncParent();
											return Start20;
										}
										{
											SqlQuery Start22 = null;
											SqlQuery Start23 = null;
											var Start22RootIndex = 0;
											if(s.MλAlloc(ref cur))
											{
												Start22RootIndex = cur.c.RootIndex;
												cur.c.Save();
												var f = cur.c.CreateFragment();
												// Execute yields a SqlQuery. Its result is returned
												// directly as the statement.
												Start22 = Execute(ref f);
												if(Start22.MλIsFail())
												{
													cur.c.Rollback();
												}
												else
												{
													cur.c.Sync();
													cur.c.Commit();
													Start23 = Start22;
													goto Start24;
												}
											}
											cur.c.Reset(Start22RootIndex);
											Start24:
											if((!Start23.MλIsFail()))
											{
												cur.c.SyncParent();
												return Start23;
											}
											{
												OraPlForLoopStatement Start25 = null;
												OraPlForLoopStatement Start26 = null;
												var Start25RootIndex = 0;
												if(s.MλAlloc(ref cur))
												{
													Start25RootIndex = cur.c.RootIndex;
													cur.c.Save();
													var f = cur.c.CreateFragment();
													Start25 = ForLoopStatement(in f);
													if(Start25.MλIsFail())
													{
														cur.c.Rollback();
													}
													else
													{
														cur.c.Sync();
														cur.c.Commit();
														Start26 = Start25;
														goto Start27;
													}
												}
												cur.c.Reset(Start25RootIndex);
												Start27:
												if((!Start26.MλIsFail()))
												{
													cur.c.SyncParent();
													return Start26;
												}
												{
													OraPlForAllStatement Start28 = null;
													OraPlForAllStatement Start29 = null;
													var Start28RootIndex = 0;
													if(s.MλAlloc(ref cur))
													{
														Start28RootIndex = cur.c.RootIndex;
														cur.c.Save();
														var f = cur.c.CreateFragment();
														// FORALL gets its own rule, tried after both FOR
														// loop forms have failed.
														Start28 = ForAllStatement(in f);
														if(Start28.MλIsFail())
														{
															cur.c.Rollback();
														}
														else
														{
															cur.c.Sync();
															cur.c.Commit();
															Start29 = Start28;
															goto Start30;
														}
													}
													cur.c.Reset(Start28RootIndex);
													Start30:
													if((!Start29.MλIsFail()))
													{
														cur.c.SyncParent();
														return Start29;
													}
													{
														SqlGoto Start31 = null;
														SqlGoto Start32 = null;
														var Start31RootIndex = 0;
														if(s.MλAlloc(ref cur))
														{
															Start31RootIndex = cur.c.RootIndex;
															cur.c.Save();
															var f = cur.c.CreateFragment();
															Start31 = GotoStatement(ref f);
															if(Start31.MλIsFail())
															{
																cur.c.Rollback();
															}
															else
															{
																cur.c.Sync();
																cur.c.Commit();
																Start32 = Start31;
																goto Start33;
															}
														}
														cur.c.Reset(Start31RootIndex);
														Start33:
														if((!Start32.MλIsFail()))
														{
															cur.c.SyncParent();
															return Start32;
														}
														{
															SqlBaseIf Start34 = null;
															SqlBaseIf Start35 = null;
															var Start34RootIndex = 0;
															if(s.MλAlloc(ref cur))
															{
																Start34RootIndex = cur.c.RootIndex;
																cur.c.Save();
																var f = cur.c.CreateFragment();
																// IfStat returns the SqlBaseIf type, so the node
																// returned here is typed by that base type rather
																// than by a concrete IF class.
																Start34 = IfStat(ref f);
																if(Start34.MλIsFail())
																{
																	cur.c.Rollback();
																}
																else
																{
																	cur.c.Sync();
																	cur.c.Commit();
																	Start35 = Start34;
																	goto Start36;
																}
															}
															cur.c.Reset(Start34RootIndex);
															Start36:
															if((!Start35.MλIsFail()))
															{
																cur.c.SyncParent();
																return Start35;
															}
															{
																SqlNullStatement Start37 = null;
																SqlNullStatement Start38 = null;
																var Start37RootIndex = 0;
																if(s.MλAlloc(ref cur))
																{
																	Start37RootIndex = cur.c.RootIndex;
																	cur.c.Save();
																	var f = cur.c.CreateFragment();
																	// The null statement is tried only after the
																	// control-flow forms above have failed.
																	Start37 = NullStatement(ref f);
																	if(Start37.MλIsFail())
																	{
																		cur.c.Rollback();
																	}
																	else
																	{
																		cur.c.Sync();
																		cur.c.Commit();
																		Start38 = Start37;
																		goto Start39;
																	}
																}
																cur.c.Reset(Start37RootIndex);
																Start39:
																if((!Start38.MλIsFail()))
																{
																	cur.c.SyncParent();
																	return Start38;
																}
																{
																	OraPlOpenForStatement Start40 = null;
																	OraPlOpenForStatement Start41 = null;
																	var Start40RootIndex = 0;
																	if(s.MλAlloc(ref cur))
																	{
																		Start40RootIndex = cur.c.RootIndex;
																		cur.c.Save();
																		var f = cur.c.CreateFragment();
																		// OpenForStatement and PipeRowStatement are each
																		// tried only after the null statement has been
																		// rejected.
																		Start40 = OpenForStatement(in f);
																		if(Start40.MλIsFail())
																		{
																			cur.c.Rollback();
																		}
																		else
																		{
																			cur.c.Sync();
																			cur.c.Commit();
																			Start41 = Start40;
																			goto Start42;
																		}
																	}
																	cur.c.Reset(Start40RootIndex);
																	Start42:
																	if((!Start41.MλIsFail()))
																	{
																		cur.c.SyncParent();
																		return Start41;
																	}
																	{
																		OraPlPipeRowStatement Start43 = null;
																		OraPlPipeRowStatement Start44 = null;
																		var Start43RootIndex = 0;
																		if(s.MλAlloc(ref cur))
																		{
																			Start43RootIndex = cur.c.RootIndex;
																			cur.c.Save();
																			var f = cur.c.CreateFragment();
																			Start43 = PipeRowStatement(in f);
																			if(Start43.MλIsFail())
																			{
																				cur.c.Rollback();
																			}
																			else
																			{
																				cur.c.Sync();
																				cur.c.Commit();
																				Start44 = Start43;
																				goto Start45;
																			}
																		}
																		cur.c.Reset(Start43RootIndex);
																		Start45:
																		if((!Start44.MλIsFail()))
																		{
																			cur.c.SyncParent();
																			return Start44;
																		}
																		{
																			SqlRaise Start46 = null;
																			SqlRaise Start47 = null;
																			var Start46RootIndex = 0;
																			if(s.MλAlloc(ref cur))
																			{
																				Start46RootIndex = cur.c.RootIndex;
																				cur.c.Save();
																				var f = cur.c.CreateFragment();
																				// RaiseStatement and While follow; While is the last
																				// of the procedural-only forms before plain SQL
																				// statements are tried.
																				Start46 = RaiseStatement(in f);
																				if(Start46.MλIsFail())
																				{
																					cur.c.Rollback();
																				}
																				else
																				{
																					cur.c.Sync();
																					cur.c.Commit();
																					Start47 = Start46;
																					goto Start48;
																				}
																			}
																			cur.c.Reset(Start46RootIndex);
																			Start48:
																			if((!Start47.MλIsFail()))
																			{
																				cur.c.SyncParent();
																				return Start47;
																			}
																			{
																				SqlWhile Start49 = null;
																				SqlWhile Start50 = null;
																				var Start49RootIndex = 0;
																				if(s.MλAlloc(ref cur))
																				{
																					Start49RootIndex = cur.c.RootIndex;
																					cur.c.Save();
																					var f = cur.c.CreateFragment();
																					Start49 = While(ref f);
																					if(Start49.MλIsFail())
																					{
																						cur.c.Rollback();
																					}
																					else
																					{
																						cur.c.Sync();
																						cur.c.Commit();
																						Start50 = Start49;
																						goto Start51;
																					}
																				}
																				cur.c.Reset(Start49RootIndex);
																				Start51:
																				if((!Start50.MλIsFail()))
																				{
																					cur.c.SyncParent();
																					return Start50;
																				}
																				{
																					ISqlTopLevelStatement Start52 = null;
																					ISqlTopLevelStatement Start53 = null;
																					var Start52RootIndex = 0;
																					if(s.MλAlloc(ref cur))
																					{
																						Start52RootIndex = cur.c.RootIndex;
																						cur.c.Save();
																						var f = cur.c.CreateFragment();
																						// A nested top-level SQL statement is tried only
																						// after every procedural form has failed. The true
																						// argument is the isNested flag named in the grammar
																						// comment, whereas ExplainPlanStatement passes its
																						// own caller's value through.
																						Start52 = Statement(ref f, true);
																						if(Start52.MλIsFail())
																						{
																							cur.c.Rollback();
																						}
																						else
																						{
																							cur.c.Sync();
																							cur.c.Commit();
																							Start53 = Start52;
																							goto Start54;
																						}
																					}
																					cur.c.Reset(Start52RootIndex);
																					Start54:
																					if((!Start53.MλIsFail()))
																					{
																						cur.c.SyncParent();
																						// The explicit cast turns the top-level statement
																						// into the declared return type. It throws
																						// InvalidCastException at run time if the parsed
																						// object does not implement ISqlStatement.
																						return (ISqlStatement)Start53;
																					}
																					{
																						OraPlCollectionMethodCall Start55 = null;
																						OraPlCollectionMethodCall Start56 = null;
																						var Start55RootIndex = 0;
																						if(s.MλAlloc(ref cur))
																						{
																							Start55RootIndex = cur.c.RootIndex;
																							cur.c.Save();
																							var f = cur.c.CreateFragment();
																							// The four call forms come last. Collection method
																							// calls and record calls come before the procedure
																							// calls, so input they accept is never returned as
																							// an OraPlProcedureCall.
																							Start55 = PlCollectionMethodCall(in f);
																							if(Start55.MλIsFail())
																							{
																								cur.c.Rollback();
																							}
																							else
																							{
																								cur.c.Sync();
																								cur.c.Commit();
																								Start56 = Start55;
																								goto Start57;
																							}
																						}
																						cur.c.Reset(Start55RootIndex);
																						Start57:
																						if((!Start56.MλIsFail()))
																						{
																							cur.c.SyncParent();
																							return Start56;
																						}
																						{
																							OraPlRecordCall Start58 = null;
																							OraPlRecordCall Start59 = null;
																							var Start58RootIndex = 0;
																							if(s.MλAlloc(ref cur))
																							{
																								Start58RootIndex = cur.c.RootIndex;
																								cur.c.Save();
																								var f = cur.c.CreateFragment();
																								Start58 = PlRecordCall(in f);
																								if(Start58.MλIsFail())
																								{
																									cur.c.Rollback();
																								}
																								else
																								{
																									cur.c.Sync();
																									cur.c.Commit();
																									Start59 = Start58;
																									goto Start60;
																								}
																							}
																							cur.c.Reset(Start58RootIndex);
																							Start60:
																							if((!Start59.MλIsFail()))
																							{
																								cur.c.SyncParent();
																								return Start59;
																							}
																							{
																								OraPlProcedureCall Start61 = null;
																								OraPlProcedureCall Start62 = null;
																								var Start61RootIndex = 0;
																								if(s.MλAlloc(ref cur))
																								{
																									Start61RootIndex = cur.c.RootIndex;
																									cur.c.Save();
																									var f = cur.c.CreateFragment();
																									// ProcedureCall, ProcedureDataBaseRef and
																									// ProcedureCallWithoutParentheses all return
																									// OraPlProcedureCall. A caller cannot tell from the
																									// type which of the three matched; only their order
																									// here decides it.
																									Start61 = ProcedureCall(in f);
																									if(Start61.MλIsFail())
																									{
																										cur.c.Rollback();
																									}
																									else
																									{
																										cur.c.Sync();
																										cur.c.Commit();
																										Start62 = Start61;
																										goto Start63;
																									}
																								}
																								cur.c.Reset(Start61RootIndex);
																								Start63:
																								if((!Start62.MλIsFail()))
																								{
																									cur.c.SyncParent();
																									return Start62;
																								}
																								{
																									OraPlProcedureCall Start64 = null;
																									OraPlProcedureCall Start65 = null;
																									var Start64RootIndex = 0;
																									if(s.MλAlloc(ref cur))
																									{
																										Start64RootIndex = cur.c.RootIndex;
																										cur.c.Save();
																										var f = cur.c.CreateFragment();
																										Start64 = ProcedureDataBaseRef(in f);
																										if(Start64.MλIsFail())
																										{
																											cur.c.Rollback();
																										}
																										else
																										{
																											cur.c.Sync();
																											cur.c.Commit();
																											Start65 = Start64;
																											goto Start66;
																										}
																									}
																									cur.c.Reset(Start64RootIndex);
																									Start66:
																									if((!Start65.MλIsFail()))
																									{
																										cur.c.SyncParent();
																										return Start65;
																									}
																									{
																										OraPlProcedureCall Start67 = null;
																										OraPlProcedureCall Start68 = null;
																										var Start67RootIndex = 0;
																										if(s.MλAlloc(ref cur))
																										{
																											Start67RootIndex = cur.c.RootIndex;
																											cur.c.Save();
																											var f = cur.c.CreateFragment();
																											// The form without parentheses is the last real
																											// alternative, so it only sees input that every
																											// other statement form has refused.
																											Start67 = ProcedureCallWithoutParentheses(in f);
																											if(Start67.MλIsFail())
																											{
																												cur.c.Rollback();
																											}
																											else
																											{
																												cur.c.Sync();
																												cur.c.Commit();
																												Start68 = Start67;
																												goto Start69;
																											}
																										}
																										cur.c.Reset(Start67RootIndex);
																										Start69:
																										if((!Start68.MλIsFail()))
																										{
																											cur.c.SyncParent();
																											return Start68;
																										}
																										{
																											SqlStatementWithTermination Start70 = null;
																											SqlStatementWithTermination Start71 = null;
																											// Recovery receives the original fragment s, not a
																											// child fragment of cur, together with StatRecovery
																											// and the SqlStatementWithTermination factory.
																											// Unlike the alternatives, it is not wrapped in
																											// Save/Commit, and SyncParent is not called before
																											// its result is returned.
																											Start70 = base.TryRecover<SqlStatementWithTermination>(in s, StatRecovery, SqlStatementWithTermination.Factory);
																											if((!Start70.MλIsFail()))
																											{
																												Start71 = Start70;
																												return Start71;
																											}
																										}
																										// Null means that no statement form parsed and that
																										// recovery produced nothing either.
																										return null;
																									}
																								}
																							}
																						}
																					}
																				}
																			}
																		}
																	}
																}
															}
														}
													}
												}
											}
										}
									}
								}
							}
						}
					}
				}
		#endregion
		}

		/// <summary>
		/// Parses the sequence EXPLAIN PLAN, then any characteristics, then FOR and a statement.
		/// Any missing piece sends control to the single Reset and null return, so a partial match
		/// such as EXPLAIN PLAN with no FOR yields nothing. For example, with EXPLAIN PLAN INTO
		/// plan_t FOR SELECT ..., the loop gathers one OraInto and stops when ExplainCharacteristic
		/// fails on FOR. The FOR keyword is then matched, and Statement parses the target using the
		/// caller's isNested value.
		/// </summary>
		protected virtual OraExplainPlan ExplainPlanStatement(in Fragment<Zenletia.Parsers.Coco.Token> s, bool isNested)
		{
			/// <GRAMMAR>
			///  
			///ExplainPlanStatement<isNested>
			///  = "EXPLAIN" "PLAN"
			///		ExplainCharacteristic* 
			///		"FOR" Statement< ISqlTopLevelStatement isNested=isNested >
			///  ;
			/// </GRAMMAR>

			/// <GRAMMAR>
			///ExplainCharacteristic = SetStatementId<OraSetStatementId> | IntoTableName<OraInto>; 
			/// </GRAMMAR>

{ 
			Zenletia.Parsers.Coco.Token explainToken = null;
			Zenletia.Parsers.Coco.Token planToken = null;
			// Holds each characteristic result in turn. It has no initializer because every loop
			// pass assigns it before reading it.
			IOraExplainPlanCharacteristic f125ExplainCharacteristicExplainCharacteristic;
			// Stays null until the first characteristic is added through AddBinding, which
			// receives it by ref.
			IList<IOraExplainPlanCharacteristic> ExplainCharacteristics = null;
			Zenletia.Parsers.Coco.Token forToken = null;
			// stat receives whatever Statement returns, while stat_1 is set only after a
			// successful Commit, so only stat_1 reaches the node factory.
			ISqlTopLevelStatement stat = null;
			ISqlTopLevelStatement stat_1 = null;
			CursorForFragment<Zenletia.Parsers.Coco.Token> cur = default;
			// Recorded so that every failure path can return the cursor to where EXPLAIN was
			// expected.
			var ExplainPlanStatementRootIndex = 0;
			if(s.MλAlloc(ref cur))
			{
				ExplainPlanStatementRootIndex = cur.c.RootIndex;
				// Keywords are matched one token at a time. MoveNext advances the cursor, a null
				// Value counts as a mismatch, and MλMatch compares the token with the expected
				// kind. No Save is taken for single tokens, because a mismatch abandons the whole
				// rule.
				if(cur.c.MoveNext())
				{
					if((cur.c.Value == null ? false : cur.c.Value.MλMatch(Tokens._EXPLAIN, this, default(RObjectType)))== false)
					{
						// MλFailed and MλMatched report the outcome for the current token. After
						// MλFailed nothing else in the rule runs, and control falls through to the
						// final Reset.
						this.MλFailed(cur.c.Value);
					}
					else
					{
						this.MλMatched(cur.c.Value);
						explainToken= cur.c.Value;
						if(cur.c.MoveNext())
						{
							// PLAN must follow EXPLAIN directly; any other token here ends the
							// rule with null.
							if((cur.c.Value == null ? false : cur.c.Value.MλMatch(Tokens._PLAN, this, default(RObjectType)))== false)
							{
								this.MλFailed(cur.c.Value);
							}
							else
							{
								this.MλMatched(cur.c.Value);
								planToken= cur.c.Value;
								{
									// i holds the list count after the last characteristic that
									// was kept. It starts at the count before the loop, which is 0
									// while the list is still null.
									var i = ExplainCharacteristics == null ? 0 : ExplainCharacteristics.Count;
									while(true)
									{
										OraParser f129OraParser = this;
										// Each characteristic is tried under its own Save. A
										// failed attempt is rolled back before the loop exits,
										// which leaves the cursor just after the last kept
										// characteristic, where FOR is expected.
										cur.c.Save();
										var f = cur.c.CreateFragment();
										// The call goes through a local holding this, so it
										// dispatches exactly as a direct call to the virtual
										// ExplainCharacteristic would.
										f125ExplainCharacteristicExplainCharacteristic = f129OraParser.ExplainCharacteristic(in f);
										if(f125ExplainCharacteristicExplainCharacteristic.MλIsFail())
										{
											cur.c.Rollback();
											// The loop has no count limit and ends only when a
											// characteristic fails to parse, so zero
											// characteristics is valid and control goes straight
											// on to FOR.
											break;
										}
										else
										{
											cur.c.Sync();
											cur.c.Commit();
											// Each kept characteristic is appended in source
											// order, so INTO before SET STATEMENT_ID keeps that
											// order in the list.
											Zenletia.Matchine.Runtime.MatcherOps.AddBinding(ref ExplainCharacteristics, f125ExplainCharacteristicExplainCharacteristic);
										}
										// Recomputed after every kept item so that, when the loop
										// ends, i equals the number of characteristics actually
										// parsed.
										i = ExplainCharacteristics == null ? 0 : ExplainCharacteristics.Count;
									}
									
									// fixup
									ExplainCharacteristics.SetLength(i);
									
								}
								if(cur.c.MoveNext())
								{
									// FOR is matched against the fully qualified
									// Miberia.AnsiSql.Parser.Tokens._FOR, while EXPLAIN and PLAN
									// use the unqualified Tokens name.
									if((cur.c.Value == null ? false : cur.c.Value.MλMatch(Miberia.AnsiSql.Parser.Tokens._FOR, this, default(RObjectType)))== false)
									{
										this.MλFailed(cur.c.Value);
									}
									else
									{
										this.MλMatched(cur.c.Value);
										forToken= cur.c.Value;
										cur.c.Save();
										var f = cur.c.CreateFragment();
										// isNested is passed through unchanged, so the explained
										// statement is parsed under the same nesting flag as the
										// EXPLAIN PLAN that contains it.
										stat = Statement(ref f, isNested);
										if(stat.MλIsFail())
										{
											cur.c.Rollback();
										}
										else
										{
											cur.c.Sync();
											cur.c.Commit();
											stat_1 = stat;
											// The goto skips the Reset and null return below,
											// which would otherwise discard the fully matched
											// statement.
											goto ExplainPlanStatement1;
										}
									}
								}
							}
						}
					}
				}
			}
			// Every failure path lands here. The cursor returns to the rule's start, and null is
			// returned without building a node.
			cur.c.Reset(ExplainPlanStatementRootIndex);
			return null;
			ExplainPlanStatement1:
			cur.c.SyncParent();
			// The three keyword tokens, the characteristics list and the target statement go to
			// CreateOraExplainPlan. The cast of stat_1 throws InvalidCastException at run time if
			// the parsed statement does not implement ISqlStatement.
			return CreateOraExplainPlan(explainToken, planToken, ExplainCharacteristics, forToken, (ISqlStatement)stat_1);
}
		}
		
		/// <summary>
		/// Ordered choice between SetStatementId and IntoTableName, with SetStatementId tried
		/// first. Each attempt uses the same save, rollback, commit and reset steps as Statement.
		/// Null is returned when neither form parses, and the EXPLAIN PLAN loop takes that as its
		/// signal to stop.
		/// </summary>
		protected virtual IOraExplainPlanCharacteristic ExplainCharacteristic(in Fragment<Zenletia.Parsers.Coco.Token> s)
		{
			/// <GRAMMAR>
			///ExplainCharacteristic = SetStatementId<OraSetStatementId> | IntoTableName<OraInto>; 
			/// </GRAMMAR>

			{ 
				CursorForFragment<Zenletia.Parsers.Coco.Token> cur = default;
				OraSetStatementId SetStatementId100 = null;
				OraSetStatementId SetStatementId101 = null;
				var SetStatementId100RootIndex = 0;
				if(s.MλAlloc(ref cur))
				{
					SetStatementId100RootIndex = cur.c.RootIndex;
					cur.c.Save();
					var f = cur.c.CreateFragment();
					SetStatementId100 = SetStatementId(in f);
					if(SetStatementId100.MλIsFail())
					{
						cur.c.Rollback();
					}
					else
					{
						cur.c.Sync();
						cur.c.Commit();
						SetStatementId101 = SetStatementId100;
						goto ExplainCharacteristic1;
					}
				}
				// This line is reached when SET STATEMENT_ID did not parse or MλAlloc returned
				// false. The cursor returns to its starting root index so that INTO is tried from
				// the same token.
				cur.c.Reset(SetStatementId100RootIndex);
				ExplainCharacteristic1:
				if((!SetStatementId101.MλIsFail()))
				{
					cur.c.SyncParent();
					return SetStatementId101;
				}
				{
					// The INTO form is tried only after SetStatementId has been rejected at this
					// position.
					OraInto IntoTableName102 = null;
					OraInto IntoTableName103 = null;
					var IntoTableName102RootIndex = 0;
					if(s.MλAlloc(ref cur))
					{
						IntoTableName102RootIndex = cur.c.RootIndex;
						cur.c.Save();
						var f = cur.c.CreateFragment();
						IntoTableName102 = IntoTableName(in f);
						if(IntoTableName102.MλIsFail())
						{
							cur.c.Rollback();
						}
						else
						{
							cur.c.Sync();
							cur.c.Commit();
							IntoTableName103 = IntoTableName102;
							goto ExplainCharacteristic2;
						}
					}
					// When both forms fail, the cursor is reset to where this characteristic
					// began, and the caller's loop rolls back its own Save as well.
					cur.c.Reset(IntoTableName102RootIndex);
					ExplainCharacteristic2:
					if((!IntoTableName103.MλIsFail()))
					{
						cur.c.SyncParent();
						return IntoTableName103;
					}
					// Null here tells ExplainPlanStatement that no more characteristics follow.
					return null;
				}
			}
		}

		/// <summary>
		/// Matches INTO followed by a name, for example INTO plan_t, and builds an OraInto from the
		/// INTO token and the parsed SqlName. It returns null, with the cursor reset, when either
		/// part is missing.
		/// </summary>
		protected virtual OraInto IntoTableName(in Fragment<Zenletia.Parsers.Coco.Token> s)
		{
			/// <GRAMMAR>
			///  IntoTableName= "INTO" Name<SqlName> ;
			///
			/// </GRAMMAR>

{ 
			Zenletia.Parsers.Coco.Token intoToken = null;
			SqlName Name104 = null;
			SqlName Name105 = null;
			CursorForFragment<Zenletia.Parsers.Coco.Token> cur = default;
			var IntoTableNameRootIndex = 0;
			if(s.MλAlloc(ref cur))
			{
				IntoTableNameRootIndex = cur.c.RootIndex;
				if(cur.c.MoveNext())
				{
					// INTO is matched against the Miberia.AnsiSql.Parser.Tokens kind. A null Value
					// or any other token sends the rule to the final Reset.
					if((cur.c.Value == null ? false : cur.c.Value.MλMatch(Miberia.AnsiSql.Parser.Tokens._INTO, this, default(RObjectType)))== false)
					{
						this.MλFailed(cur.c.Value);
					}
					else
					{
						this.MλMatched(cur.c.Value);
						intoToken= cur.c.Value;
						cur.c.Save();
						var f = cur.c.CreateFragment();
						// Name takes its fragment by ref. Its result is kept only after Sync and
						// Commit; a failure rolls back to just after INTO and then falls to the
						// Reset.
						Name104 = Name(ref f);
						if(Name104.MλIsFail())
						{
							cur.c.Rollback();
						}
						else
						{
							cur.c.Sync();
							cur.c.Commit();
							Name105 = Name104;
							goto IntoTableName3;
						}
					}
				}
			}
			// The cursor goes back to the rule's start, so a lone INTO with no name consumes
			// nothing.
			cur.c.Reset(IntoTableNameRootIndex);
			return null;
			IntoTableName3:
			cur.c.SyncParent();
			// SyncParent runs first, and only then is the node built from the INTO token and the
			// committed name.
			return CreateOraInto(intoToken, Name105);
}
		}
	}
}
