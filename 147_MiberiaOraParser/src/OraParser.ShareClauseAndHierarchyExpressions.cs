/*
 * Backtracking recursive-descent rules for the HIERARCHY share clause and for hierarchy member and
 * navigation expressions, each returning an AST node on success or null on failure. Every rule
 * tries its alternatives in order from the same start index, and the first one that succeeds wins.
 * Within an alternative, terminals are matched one token at a time with MoveNext and MλMatch.
 * Sub-rules run on a fragment made from the cursor, bracketed by Save, then Rollback on failure or
 * Sync and Commit on success. MemberExpression, HierNavigationExpression, HierAncestorExpression
 * and HierParentExpression call one another recursively, so member expressions can nest inside
 * HIER_ANCESTOR and HIER_PARENT.
 */
using Zenletia.Matchine.Runtime;
using Zenletia.Matchine.Runtime.Collections;
using Zenletia.Matchine.Runtime.FailTest.AnyTypeButStructMatch;
using Zenletia.Matchine.Runtime.Matcher;

using Zenletia.Parsers.Coco;

using Miberia.AnsiSql.AST;
using Miberia.AnsiSql.Parser;

using Miberia.Ora.Sql.Ast;


namespace Miberia.Ora.Parser;

/// <summary>
///  Parser for the Oracle database.
/// </summary>
public partial class OraParser : SqlParser {

	/// <summary>
	/// ['HIERARCHY' ⏺ 0b #WS? Name #WS? ShareClauseRef].
	/// </summary>	
	protected virtual OraShareClause ShareClause(in Fragment<Token> s)
	{
		// The cursor is filled by MλAlloc for each alternative. If allocation fails, start0 stays
		// 0 and control goes straight to the Reset and the null return.
		CursorForFragment<Token> c = default;

		// alternative 0
		int start0 = default;
		Token hierarchyToken;
		SqlName hierarchyName;
		OraShareClauseRef clauseRef;
		// The clause only succeeds as the full sequence HIERARCHY, Name, ShareClauseRef. A failure
		// at any step falls through to the Reset below.
		if (s.MλAlloc(ref c))
		{
			start0 = c.RootIndex;
			// If MoveNext finds no token, the alternative fails. The `?? false` in the match test
			// also treats a null token as a mismatch.
			if (c.MoveNext())
			{
				// match terminal `HIERARCHY`
				if (!(((c.Value)?.MλMatch(Miberia.AnsiSql.Parser.Tokens._HIERARCHY, this, default(RObjectType))) ?? false))
				{
					// The mismatched token is reported to MλFailed before the alternative is
					// abandoned.
					MλFailed(c.Value);
				}
				else
				{
					MλMatched(c.Value);
					hierarchyToken = c.Value;
					
					{
						// Save marks the position so that Rollback can undo whatever the sub-rule
						// consumed if it fails.
						c.Save();
						var f = c.CreateFragment();
						SqlName parsedName = Name(ref f);
						if (parsedName.MλIsFail())
							c.Rollback(); // Name
						else
						{
							// On success, Sync and then Commit keep the tokens the sub-rule
							// consumed and drop the saved mark, so the next match starts after the
							// name.
							c.Sync();
							c.Commit();
							hierarchyName = parsedName;
							
							{
								c.Save();
								f = c.CreateFragment();
								OraShareClauseRef parsedRef = ShareClauseRef(in f);
								if (parsedRef.MλIsFail())
									c.Rollback(); // ShareClauseRef
								else
								{
									c.Sync();
									c.Commit();
									clauseRef = parsedRef;
									// SyncParent runs before each successful return; every success
									// path in these rules does this.
									c.SyncParent(); return CreateShareClause(hierarchyToken, hierarchyName, clauseRef);
								} // ShareClauseRef
							}
						}
					} // Name
				}
			}
		}
		// Rewinding to the alternative's start index means a failed rule leaves no tokens
		// consumed. Callers detect the null result with MλIsFail.
		c.Reset(start0);
		
		return /* fail */ null;
	} // ShareClause

	/// <summary>
	/// ['PARENT' ⏺ 0b] | ['LEVEL' ⏺ 0b #WS? Name] | ['MEMBER' ⏺ 0b #WS? MemberExpression].
	/// </summary>
	protected virtual OraShareClauseRef ShareClauseRef(in Fragment<Token> s)
	{
		// Three keyword-led alternatives: PARENT, LEVEL followed by a name, or MEMBER followed by
		// a member expression. Each alternative rewinds to its own start before the next is tried.
		CursorForFragment<Token> c = default;

		// alternative 0
		int start0 = default;
		Token parentToken;
		if (s.MλAlloc(ref c))
		{
			start0 = c.RootIndex;
			if (c.MoveNext())
			{
				// match terminal `PARENT`
				if (!(((c.Value)?.MλMatch(Tokens._PARENT, this, default(RObjectType))) ?? false))
				{
					MλFailed(c.Value);
				}
				else
				{
					MλMatched(c.Value);
					parentToken = c.Value;
					c.SyncParent(); return CreateShareClauseRefParent(parentToken);
				}
			}
		}
		// Rewinds after PARENT fails, so LEVEL is tested against the same first token.
		c.Reset(start0);

		// alternative 1
		int start1 = default;
		Token levelToken;
		SqlName name;
		SqlName levelName;
		if (s.MλAlloc(ref c))
		{
			start1 = c.RootIndex;
			if (c.MoveNext())
			{
				// match terminal `LEVEL`
				if (!(((c.Value)?.MλMatch(Miberia.AnsiSql.Parser.Tokens._LEVEL, this, default(RObjectType))) ?? false))
				{
					MλFailed(c.Value);
				}
				else
				{
					MλMatched(c.Value);
					levelToken = c.Value;
					
					{
						c.Save();
						var f = c.CreateFragment();
						SqlName parsedName = Name(ref f);
						if (parsedName.MλIsFail())
							c.Rollback(); // Name
						else
						{
							c.Sync();
							c.Commit();
							name = parsedName;
							// The name is copied into levelName, which is the value passed to the
							// factory.
							levelName = name;
							c.SyncParent(); return CreateShareClauseRefLevel(levelToken, levelName);
						} // Name
					}
				}
			}
		}
		// Rewinds so that MEMBER is tested from the same start position as the earlier
		// alternatives.
		c.Reset(start1);

		// alternative 2
		int start2 = default;
		Token memberToken;
		OraMemberExpression member;
		OraMemberExpression memberExpr;
		if (s.MλAlloc(ref c))
		{
			start2 = c.RootIndex;
			if (c.MoveNext())
			{
				// match terminal `MEMBER`
				if (!(((c.Value)?.MλMatch(Miberia.AnsiSql.Parser.Tokens._MEMBER, this, default(RObjectType))) ?? false))
				{
					MλFailed(c.Value);
				}
				else
				{
					MλMatched(c.Value);
					memberToken = c.Value;
					
					{
						c.Save();
						var f = c.CreateFragment();
						OraMemberExpression parsedMember = MemberExpression(in f);
						if (parsedMember.MλIsFail())
							c.Rollback(); // MemberExpression
						else
						{
							c.Sync();
							c.Commit();
							member = parsedMember;
							memberExpr = member;
							c.SyncParent(); return CreateShareClauseRefMember(memberToken, memberExpr);
						} // MemberExpression
					}
				}
			}
		}
		c.Reset(start2);
		
		// Null is returned when none of PARENT, LEVEL or MEMBER led to a full match.
		return /* fail */ null;
	} // ShareClauseRef

	/// <summary>
	/// ['ALL' ⏺ 0b] | ['NULL' ⏺ 0b] | CurrentMember | HierNavigationExpression | Name [#WS? '[' ⏺ 1 LiteralExpression ']' ⏺ 2].
	/// </summary>
	protected virtual OraMemberExpression MemberExpression(in Fragment<Token> s)
	{
		// Alternatives are tried in order ALL, NULL, CurrentMember, HierNavigationExpression, then
		// Name with a bracketed literal. Because the first success wins, an input matching an
		// earlier alternative is never parsed by a later one.
		CursorForFragment<Token> c = default;

		// alternative 0
		int start0 = default;
		Token allToken;
		if (s.MλAlloc(ref c))
		{
			start0 = c.RootIndex;
			if (c.MoveNext())
			{
				// match terminal `ALL`
				if (!(((c.Value)?.MλMatch(Miberia.AnsiSql.Parser.Tokens._ALL, this, default(RObjectType))) ?? false))
				{
					MλFailed(c.Value);
				}
				else
				{
					MλMatched(c.Value);
					allToken = c.Value;
					c.SyncParent(); return CreateMemberExpressionAll(allToken);
				}
			}
		}
		c.Reset(start0);

		// alternative 1
		int start1 = default;
		Token nullToken;
		if (s.MλAlloc(ref c))
		{
			start1 = c.RootIndex;
			if (c.MoveNext())
			{
				// match terminal `NULL`
				if (!(((c.Value)?.MλMatch(Miberia.AnsiSql.Parser.Tokens._NULL, this, default(RObjectType))) ?? false))
				{
					MλFailed(c.Value);
				}
				else
				{
					MλMatched(c.Value);
					nullToken = c.Value;
					c.SyncParent(); return CreateMemberExpressionNull(nullToken);
				}
			}
		}
		c.Reset(start1);

		// alternative 2
		int start2 = default;
		OraCurrentMember current;
		OraCurrentMember currentMember;
		if (s.MλAlloc(ref c))
		{
			start2 = c.RootIndex;
			
			{
				c.Save();
				var f = c.CreateFragment();
				// No leading keyword is matched here; the whole alternative is delegated to
				// CurrentMember on a fresh fragment.
				OraCurrentMember parsedCurrent = CurrentMember(in f);
				if (parsedCurrent.MλIsFail())
					c.Rollback(); // CurrentMember
				else
				{
					c.Sync();
					c.Commit();
					current = parsedCurrent;
					currentMember = current;
					c.SyncParent(); return CreateMemberExpressionMember(currentMember);
				} // CurrentMember
			}
		}
		c.Reset(start2);

		// alternative 3
		int start3 = default;
		OraHierNavigationExpression navigation;
		OraHierNavigationExpression navigationExpr;
		if (s.MλAlloc(ref c))
		{
			start3 = c.RootIndex;
			
			{
				c.Save();
				var f = c.CreateFragment();
				// A navigation result is wrapped by CreateHierNavigationExpression.
				// HierNavigationExpression itself returns its sub-node unwrapped.
				OraHierNavigationExpression parsedNavigation = HierNavigationExpression(in f);
				if (parsedNavigation.MλIsFail())
					c.Rollback(); // HierNavigationExpression
				else
				{
					c.Sync();
					c.Commit();
					navigation = parsedNavigation;
					navigationExpr = navigation;
					c.SyncParent(); return CreateHierNavigationExpression(navigationExpr);
				} // HierNavigationExpression
			}
		}
		c.Reset(start3);

		// alternative 4
		int start4 = default;
		// Name followed by `[`, a literal and `]`. The code requires the opening bracket, so a
		// bare name does not match and this alternative is reset.
		SqlName name;
		SqlName memberName;
		Token lbrackToken;
		SqlExpr literalExpr;
		SqlLiteralExpr literal;
		Token rbrackToken;
		if (s.MλAlloc(ref c))
		{
			start4 = c.RootIndex;
			
			{
				c.Save();
				var f = c.CreateFragment();
				SqlName parsedName = Name(ref f);
				if (parsedName.MλIsFail())
					c.Rollback(); // Name
				else
				{
					c.Sync();
					c.Commit();
					name = parsedName;
					memberName = name;
					// match terminal `[`
					if (c.MoveNext())
					{
						if (!(((c.Value)?.MλMatch(Miberia.AnsiSql.Parser.Tokens._LBRACK, this, default(RObjectType))) ?? false))
						{
							MλFailed(c.Value);
						}
						else
						{
							MλMatched(c.Value);
							lbrackToken = c.Value;
							
							{
								c.Save();
								f = c.CreateFragment();
								// LiteralExpression is typed as returning SqlExpr, so its result
								// is narrowed by the switch below.
								SqlExpr parsedLiteral = LiteralExpression(ref f);
								if (parsedLiteral.MλIsFail())
									c.Rollback(); // LiteralExpression
								else
								{
									c.Sync();
									c.Commit();
									literalExpr = parsedLiteral;
									// Only a SqlLiteralExpr result continues. Any other SqlExpr
									// matches no case, leaves the switch, and the alternative
									// fails through the Reset.
									switch (literalExpr)
									{
									case SqlLiteralExpr matchedLiteral:
										literal = matchedLiteral;
										// match terminal `]`
										if (c.MoveNext())
										{
											if (!(((c.Value)?.MλMatch(Miberia.AnsiSql.Parser.Tokens._RBRACK, this, default(RObjectType))) ?? false))
											{
												MλFailed(c.Value);
											}
											else
											{
												MλMatched(c.Value);
												rbrackToken = c.Value;
												c.SyncParent(); return CreateMemberExpressionExpr(memberName, lbrackToken, literal, rbrackToken);
											}
										}
										// Reached when `]` is missing or mismatched; the
										// alternative then fails.
										break;
									}
								} // LiteralExpression
							}
						}
					}
				} // Name
			}
		}
		// After this last alternative fails, the whole rule returns null with the cursor rewound.
		c.Reset(start4);
		
		return /* fail */ null;
	} // MemberExpression

	/// <summary>
	/// HierAncestorExpression | HierParentExpression | HierLeadLagExpression.
	/// </summary>
	protected virtual OraHierNavigationExpression HierNavigationExpression(in Fragment<Token> s)
	{
		// Tries ancestor, then parent, then lead/lag, and returns the first parsed node as is,
		// with no factory call.
		CursorForFragment<Token> c = default;

		// alternative 0
		int start0 = default;
		OraHierAncestorExpression ancestor;
		if (s.MλAlloc(ref c))
		{
			start0 = c.RootIndex;
			
			{
				c.Save();
				var f = c.CreateFragment();
				OraHierAncestorExpression parsedAncestor = HierAncestorExpression(in f);
				if (parsedAncestor.MλIsFail())
					c.Rollback(); // HierAncestorExpression
				else
				{
					c.Sync();
					c.Commit();
					ancestor = parsedAncestor;
					c.SyncParent(); return ancestor;
				} // HierAncestorExpression
			}
		}
		c.Reset(start0);

		// alternative 1
		int start1 = default;
		OraHierParentExpression parent;
		if (s.MλAlloc(ref c))
		{
			start1 = c.RootIndex;
			
			{
				c.Save();
				var f = c.CreateFragment();
				OraHierParentExpression parsedParent = HierParentExpression(in f);
				if (parsedParent.MλIsFail())
					c.Rollback(); // HierParentExpression
				else
				{
					c.Sync();
					c.Commit();
					parent = parsedParent;
					c.SyncParent(); return parent;
				} // HierParentExpression
			}
		}
		c.Reset(start1);

		// alternative 2
		int start2 = default;
		OraHierLeadLagExpression leadLag;
		if (s.MλAlloc(ref c))
		{
			start2 = c.RootIndex;
			
			{
				c.Save();
				var f = c.CreateFragment();
				OraHierLeadLagExpression parsedLeadLag = HierLeadLagExpression(in f);
				if (parsedLeadLag.MλIsFail())
					c.Rollback(); // HierLeadLagExpression
				else
				{
					c.Sync();
					c.Commit();
					leadLag = parsedLeadLag;
					c.SyncParent(); return leadLag;
				} // HierLeadLagExpression
			}
		}
		c.Reset(start2);
		
		return /* fail */ null;
	} // HierNavigationExpression

	/// <summary>
	/// ['HIER_ANCESTOR' ⏺ 0b #WS? '(' ⏺ 1 #WS? MemberExpression #WS? '@' ⏺ 2 #WS? {'LEVEL' | 'DEPTH'} ⏺ 3 #WS? Expression #WS? ')' ⏺ 4].
	/// </summary>
	protected virtual OraHierAncestorExpression HierAncestorExpression(in Fragment<Token> s)
	{
		// Parses HIER_ANCESTOR ( member @ LEVEL|DEPTH expr ). The keyword after `@` is a two-way
		// choice driven by a bit flag and a retry loop.
		CursorForFragment<Token> c = default;

		// alternative 0
		int start0 = default;
		// Bit 0 records whether the DEPTH branch has already been tried, which stops the choice
		// loop after two attempts.
		uint triedDepth = default;
		Token hierAncestorToken;
		Token lparToken;
		OraMemberExpression member;
		OraMemberExpression memberExpr;
		Token atToken;
		Token levelToken;
		SqlExpr expression;
		SqlExpr levelExpression;
		Token rparToken;
		if (s.MλAlloc(ref c))
		{
			start0 = c.RootIndex;
			if (c.MoveNext())
			{
				// match terminal `HIER_ANCESTOR`
				if (!(((c.Value)?.MλMatch(Tokens._HIER_ANCESTOR, this, default(RObjectType))) ?? false))
				{
					MλFailed(c.Value);
				}
				else
				{
					MλMatched(c.Value);
					hierAncestorToken = c.Value;
					if (c.MoveNext())
					{
						// match terminal `(`
						if (!(((c.Value)?.MλMatch(Miberia.AnsiSql.Parser.Tokens._LPAR, this, default(RObjectType))) ?? false))
						{
							MλFailed(c.Value);
						}
						else
						{
							MλMatched(c.Value);
							lparToken = c.Value;
							
							{
								c.Save();
								var f = c.CreateFragment();
								OraMemberExpression parsedMember = MemberExpression(in f);
								if (parsedMember.MλIsFail())
									c.Rollback(); // MemberExpression
								else
								{
									c.Sync();
									c.Commit();
									member = parsedMember;
									memberExpr = member;
									if (c.MoveNext())
									{
										// match terminal `@`
										if (!(((c.Value)?.MλMatch(Miberia.AnsiSql.Parser.Tokens._AT, this, default(RObjectType))) ?? false))
										{
											MλFailed(c.Value);
										}
										else
										{
											MλMatched(c.Value);
											atToken = c.Value;
											if (c.MoveNext())
											{
												// choice between `LEVEL` and `DEPTH`
												c.Save();
												// Clearing bit 0 (4294967294u is all ones except the
												// lowest bit) marks DEPTH as untried before LEVEL is
												// tested.
												triedDepth &= 4294967294u;
												// LEVEL is tested first against the token after `@`.
												// The Save just above lets each branch restore this
												// position.
												bool keywordMatched = ((c.Value)?.MλMatch(Miberia.AnsiSql.Parser.Tokens._LEVEL, this, default(RObjectType))) ?? false;
												if (keywordMatched)
													MλMatched(c.Value);
												else
													MλFailed(c.Value);
												// Trace for "@ DEPTH 2 )": LEVEL fails, so the body
												// is skipped; bit 0 is clear, so it is set; DEPTH
												// matches; the loop repeats and parses 2 and `)`. If
												// both keywords fail, the second break exits.
												while (true)
												{
													if (keywordMatched)
													{
														// levelToken holds whichever keyword matched, LEVEL
														// or DEPTH, and it is passed on as such.
														levelToken = c.Value;
														c.Save();
														f = c.CreateFragment();
														SqlExpr parsedExpr = Expression(ref f);
														if (parsedExpr.MλIsFail())
															c.Rollback(); // Expression
														else
														{
															c.Sync();
															c.Commit();
															expression = parsedExpr;
															levelExpression = expression;
															// match terminal `)`
															if (c.MoveNext())
															{
																if (!(((c.Value)?.MλMatch(Miberia.AnsiSql.Parser.Tokens._RPAR, this, default(RObjectType))) ?? false))
																{
																	MλFailed(c.Value);
																}
																else
																{
																	MλMatched(c.Value);
																	rparToken = c.Value;
																	c.SyncParent(); return CreateHierAncestorExpression(hierAncestorToken, lparToken, memberExpr, atToken, levelToken, levelExpression, rparToken);
																}
															}
														} // Expression
														// If the expression or `)` fails after a keyword
														// matched, Restore returns to the saved keyword
														// position so DEPTH can be tried there.
														c.Restore();
													}
													// If DEPTH has already been tried, there is nothing
													// left to try.
													if ((triedDepth & 0b00000000000000000000000000000001) != 0)
														break;
													triedDepth |= 0b00000000000000000000000000000001;
													// DEPTH is matched against the same current token
													// that LEVEL was tested on, not the next one.
													keywordMatched = ((c.Value)?.MλMatch(Miberia.AnsiSql.Parser.Tokens._DEPTH, this, default(RObjectType))) ?? false;
													if (!keywordMatched)
													{
														MλFailed(c.Value);
														break;
													}
													MλMatched(c.Value);
												}
												// Rollback discards the save made before the keyword
												// choice once both branches have failed.
												c.Rollback();
											}
										}
									}
								} // MemberExpression
							}
						}
					}
				}
			}
		}
		// Any failure from HIER_ANCESTOR onward rewinds to start0 and yields null.
		c.Reset(start0);
		
		return /* fail */ null;
	} // HierAncestorExpression

	/// <summary>
	/// ['HIER_PARENT' ⏺ 0b #WS? '(' ⏺ 1 #WS? MemberExpression #WS? ')' ⏺ 2].
	/// </summary>
	protected virtual OraHierParentExpression HierParentExpression(in Fragment<Token> s)
	{
		// The same pattern as HIER_ANCESTOR without the `@` part: keyword, `(`, a nested member
		// expression, `)`.
		CursorForFragment<Token> c = default;

		// alternative 0
		int start0 = default;
		Token hierParentToken;
		Token lparToken;
		OraMemberExpression member;
		OraMemberExpression memberExpr;
		Token rparToken;
		if (s.MλAlloc(ref c))
		{
			start0 = c.RootIndex;
			if (c.MoveNext())
			{
				// match terminal `HIER_PARENT`
				if (!(((c.Value)?.MλMatch(Tokens._HIER_PARENT, this, default(RObjectType))) ?? false))
				{
					MλFailed(c.Value);
				}
				else
				{
					MλMatched(c.Value);
					hierParentToken = c.Value;
					if (c.MoveNext())
					{
						// match terminal `(`
						if (!(((c.Value)?.MλMatch(Miberia.AnsiSql.Parser.Tokens._LPAR, this, default(RObjectType))) ?? false))
						{
							MλFailed(c.Value);
						}
						else
						{
							MλMatched(c.Value);
							lparToken = c.Value;
							
							{
								c.Save();
								var f = c.CreateFragment();
								OraMemberExpression parsedMember = MemberExpression(in f);
								if (parsedMember.MλIsFail())
									c.Rollback(); // MemberExpression
								else
								{
									c.Sync();
									c.Commit();
									member = parsedMember;
									memberExpr = member;
									// match terminal `)`
									if (c.MoveNext())
									{
										if (!(((c.Value)?.MλMatch(Miberia.AnsiSql.Parser.Tokens._RPAR, this, default(RObjectType))) ?? false))
										{
											MλFailed(c.Value);
										}
										else
										{
											MλMatched(c.Value);
											rparToken = c.Value;
											// All four parts are handed to the factory, including
											// the parenthesis tokens.
											c.SyncParent(); return CreateHierParentExpression(hierParentToken, lparToken, memberExpr, rparToken);
										}
									}
								} // MemberExpression
							}
						}
					}
				}
			}
		}
		// Rewinds when any of the four steps fails, so callers such as HierNavigationExpression
		// can try their next alternative.
		c.Reset(start0);
		
		return /* fail */ null;
	} // HierParentExpression
} // OraParser
