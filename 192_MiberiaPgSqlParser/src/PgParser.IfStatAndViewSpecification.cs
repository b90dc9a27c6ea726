/*
 * Adds PostgreSQL-specific parsing rules to the base SQL parser, each working over a token
 * fragment: a WITH (...) parameter list, WITHOUT OIDS, IF blocks with else-if and else branches,
 * parenthesised queries with trailing clauses, and extra alternatives for query primaries and view
 * specifications. Each rule allocates a cursor from its fragment, matches terminals with MλMatch,
 * reports each token through MλMatched or MλFailed, and hands sub-fragments to other rules. A
 * failed rule resets the cursor to its root index and returns null, which is the signal that loops
 * and ordered choices test with MλIsFail. Optional parts are retried through bit flags and saved
 * values, so a later mismatch can undo an earlier optional match.
 */
using System;
using System.Linq;
using Zenletia.Parsers.Coco;
using Miberia.AnsiSql.AST;
using Miberia.AnsiSql.Parser;
using Zenletia.Matchine.Runtime;
using System.Collections.Generic;
using Miberia.Pg.Sql.Ast;
namespace Miberia.Pg.Sql.Parser;

#pragma warning disable CS8073
public partial class PgParser: SqlParser
{
	#pragma warning restore CS1591
	#region Generated Methods



	/// <summary>
	/// Matches WITH, a left parenthesis, one or more NameExprValue items separated by commas, and a
	/// right parenthesis, and returns CreateWithClause's node or null. base.Seq fills parameters
	/// and commas through ref, so a list of two items gives two parameters and one comma.
	/// </summary>
	protected virtual Miberia.Pg.Sql.Ast.PgWithClause With(in Zenletia.Matchine.Runtime.Collections.Fragment<Zenletia.Parsers.Coco.Token> s)
	{
		var cursor = new Zenletia.Matchine.Runtime.CursorForFragment<Zenletia.Parsers.Coco.Token>();
		int rootIndex = 0;
		Zenletia.Parsers.Coco.Token withToken = default;
		Zenletia.Parsers.Coco.Token leftParen = default;
		System.Collections.Generic.IList<Miberia.AnsiSql.AST.SqlNameExprValue> parameters = default;
		System.Collections.Generic.IList<Zenletia.Parsers.Coco.Token> commas = default;
		Zenletia.Parsers.Coco.Token rightParen = default;
		// If no cursor can be allocated from the fragment, control skips every match and falls to
		// L0, so the rule returns null.
		if (s.MλAlloc (ref cursor))
		{
			rootIndex = cursor.RootIndex;
			// Terminal 'Expression Sql.Sql.T_WITH'
			if (cursor.MoveNext ())
			{
				if (!(( cursor.Value != null) && ((cursor.Value).MλMatch (Miberia.AnsiSql.Parser.Tokens._WITH, this))))
				{
					this.MλFailed (cursor.Value);
				}
				else
				{
					{
						this.MλMatched (cursor.Value);
						withToken = cursor.Value;
						// Terminal 'Expression Sql.Sql.T_LPAR'

						if (cursor.MoveNext ())
						{
							if (!(( cursor.Value != null) && ((cursor.Value).MλMatch (Miberia.AnsiSql.Parser.Tokens._LPAR, this))))
							{
								this.MλFailed (cursor.Value);
							}
							else
							{
								this.MλMatched (cursor.Value);
								leftParen = cursor.Value;
								// This Save pairs with the Rollback at L1 when the list fails, or
								// with the Sync and Commit that follow a successful list.
								cursor.Save ();
								// Aggregation 'seq (  one(Expression  Pg.Sql.PgParser.NameExprValue)  repetition( one(Expression  'Expression "," Sql.Sql.T_COMMA'
								var parametersFragment = cursor.CreateFragment ();
								// Seq calls NameExprValue for each item and expects a comma token
								// between items, with at least 1 and at most int.MaxValue items,
								// so an empty pair of parentheses fails the list.
								var sequenceResult = base.Seq<Miberia.AnsiSql.AST.SqlNameExprValue, PgParser> (this, parametersFragment, ( PgParser parser, Zenletia.Matchine.Runtime.Collections.Fragment<Zenletia.Parsers.Coco.Token> fragment) =>      {
	return parser. NameExprValue (fragment); 
}
, Miberia.AnsiSql.Parser.Tokens._COMMA, ref parameters, ref commas, false, 1, int.MaxValue)
								;
								// A failed list fails the whole clause: L1 rolls back and then
								// falls to L0, which resets to rootIndex and returns null.
								if (Zenletia.Matchine.Runtime.FailTest.Nullable.MatcherOps.MλIsFail (sequenceResult))
								goto L1;
								cursor.Sync ();
								cursor.Commit ();
								// Terminal 'Expression Sql.Sql.T_RPAR'

								if (cursor.MoveNext ())
								{
									if (!(( cursor.Value != null) && ((cursor.Value).MλMatch (Miberia.AnsiSql.Parser.Tokens._RPAR, this))))
									{
										this.MλFailed (cursor.Value);
									}
									else
									{
										this.MλMatched (cursor.Value);
										rightParen = cursor.Value;
										// Only a matched closing parenthesis reaches L2. Any
										// earlier mismatch or end of input drops out of the nested
										// ifs to L0.
										goto L2;
									}
								}
							}
						}
					}
				}
			}
		}
// Common failure exit. Resetting to rootIndex puts the cursor back where it was before WITH.
L0: 
;
		cursor.Reset (rootIndex);
		goto L3;
L1: 
;
		cursor.Rollback ();
		goto L0;
L2: 
;
		cursor.SyncParent ();
		return CreateWithClause (withToken, leftParen, parameters, commas, rightParen);
L3: 
;
		return null;
	}



	/// <summary>
	/// Matches the two-token sequence WITHOUT OIDS and returns CreateWithOutClause's node. If
	/// either token is missing or does not match, it resets to rootIndex and returns null.
	/// </summary>
	protected virtual Miberia.Pg.Sql.Ast.PgWithOutClause WithOut(in Zenletia.Matchine.Runtime.Collections.Fragment<Zenletia.Parsers.Coco.Token> s)
	{
		var cursor = new Zenletia.Matchine.Runtime.CursorForFragment<Zenletia.Parsers.Coco.Token>();
		int rootIndex = 0;
		Zenletia.Parsers.Coco.Token withoutToken = default;
		Zenletia.Parsers.Coco.Token oidsToken = default;
		if (s.MλAlloc (ref cursor))
		{
			rootIndex = cursor.RootIndex;
			// Terminal 'Expression Sql.Sql.T_WITHOUT'
			if (cursor.MoveNext ())
			{
				if (!(( cursor.Value != null) && ((cursor.Value).MλMatch (Miberia.AnsiSql.Parser.Tokens._WITHOUT, this))))
				{
					this.MλFailed (cursor.Value);
				}
				else
				{
					{
						this.MλMatched (cursor.Value);
						withoutToken = cursor.Value;
						// Terminal 'Expression Pg.Sql.T_OIDS'
						if (cursor.MoveNext ())
						{
							if (!(( cursor.Value != null) && ((cursor.Value).MλMatch (Miberia.Pg.Sql.Parser.Tokens._OIDS, this))))
							{
								this.MλFailed (cursor.Value);
							}
							else
							{
								this.MλMatched (cursor.Value);
								oidsToken = cursor.Value;
								goto L0;
							}
						}
					}
				}
			}
		}
		// Every mismatch reaches this reset, including running out of tokens right after WITHOUT.
		cursor.Reset (rootIndex);
		goto L1;
L0: 
;
		cursor.SyncParent ();
		return CreateWithOutClause (withoutToken, oidsToken);
L1: 
;
		return null;
	}

	/// <summary>
	/// Parses IF, a condition, THEN, zero or more statements, zero or more else-if branches, an
	/// optional else, and END IF. statements and elseIfs stay null when nothing matches them, and
	/// elseClause stays null when no else is kept.
	/// </summary>
	protected override Miberia.AnsiSql.AST.SqlBaseIf IfStat( in Zenletia.Matchine.Runtime.Collections.Fragment<Zenletia.Parsers.Coco.Token> s)
	{
		var cursor = new Zenletia.Matchine.Runtime.CursorForFragment<Zenletia.Parsers.Coco.Token>();
		uint backtrackFlags = 0;
		int rootIndex = 0;
		Zenletia.Parsers.Coco.Token ifToken = default;
		Miberia.AnsiSql.AST.SqlExpr conditionResult = default;
		Miberia.AnsiSql.AST.SqlExpr condition = default;
		Zenletia.Parsers.Coco.Token thenToken = default;
		Miberia.AnsiSql.AST.ISqlStatement statement = default;
		System.Collections.Generic.IList<Miberia.AnsiSql.AST.ISqlStatement> statements = default;
		Miberia.AnsiSql.AST.SqlElseIf elseIf = default;
		System.Collections.Generic.IList<Miberia.AnsiSql.AST.SqlElseIf> elseIfs = default;
		Miberia.AnsiSql.AST.SqlElse elseResult = default;
		Miberia.AnsiSql.AST.SqlElse elseClause = default;
		Zenletia.Parsers.Coco.Token endToken = default;
		Zenletia.Parsers.Coco.Token endIfToken = default;
		// Snapshot of elseClause that L1 puts back when the optional else is abandoned.
		Miberia.AnsiSql.AST.SqlElse savedElseClause = elseClause;
		int elseIfCount = 0;
		int statementCount = 0;
		if (!(s.MλAlloc (ref cursor)))
		goto L1;
		rootIndex = cursor.RootIndex;
		// Terminal 'Expression Sql.T_IF_'
		if (!(cursor.MoveNext ()))
		goto L2;
		if (!(( cursor.Value != null) && ((cursor.Value).MλMatch (Miberia.AnsiSql.Parser.Tokens._IF_, this))))
		{
			this.MλFailed (cursor.Value);
			goto L2;
		}
		this.MλMatched (cursor.Value);
		ifToken = cursor.Value;
		// Save pairs with the Rollback on a failed condition or with Sync and Commit on success. A
		// failed condition ends the whole rule through L2.
		cursor.Save ();
		// Marker (Default)       Expression Pg.Sql.PgParser.Expression
		{
	var fragment = cursor.CreateFragment (); 
	conditionResult = this.Expression (fragment);
} 
		if (Zenletia.Matchine.Runtime.FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail (conditionResult))
		{
			cursor.Rollback ();
			goto L2;
		}
		cursor.Sync ();
		cursor.Commit ();	condition = conditionResult;
		if (!(cursor.MoveNext ()))
		goto L2;
		if (!(( cursor.Value != null) && ((cursor.Value).MλMatch (Miberia.AnsiSql.Parser.Tokens._THEN, this))))
		{
			this.MλFailed (cursor.Value);
			goto L2;
		}
		this.MλMatched (cursor.Value);
		thenToken = cursor.Value;
		statementCount = statements == null ? 0 : statements.Count;
		// Greedy loop: each successful statement is committed and appended with AddBinding, and
		// the first failure rolls back only that attempt and ends the loop. For `IF c THEN a; b;
		// END IF` the loop takes two statements and stops at END.
		while (true)
		{
			cursor.Save ();
			// Marker (Default)       (Default)       (Default)       (Default)          Language.Language [!(Default)]             Pg.Sql.PgParser.LanguageStatementWithSemicolon
		{
	var fragment = cursor.CreateFragment (); 
	statement = this.LanguageStatementWithSemicolon (fragment, Miberia.AnsiSql.Parser.SqlParser.SemicolonFollow);
} 
			if (Zenletia.Matchine.Runtime.FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail (statement))
			{
				cursor.Rollback ();
				break;
			}
			cursor.Sync ();
			cursor.Commit ();		Zenletia.Matchine.Runtime.MatcherOps.AddBinding(ref statements,statement);
		statementCount = statements == null ? 0 : statements.Count;
		}
		// Trims statements to statementCount, the count recorded after the last committed
		// statement.
		Zenletia.Matchine.Runtime.MatcherOps.SetLength(statements,statementCount);
		elseIfCount = elseIfs == null ? 0 : elseIfs.Count;
		// Else-if branches are gathered the same way as statements, stopping at the first one
		// ElseIf cannot parse.
		while (true)
		{
			cursor.Save ();
			// Marker (Default)       Pg.Sql.PgParser.ElseIf
		{
	var fragment = cursor.CreateFragment (); 
	elseIf = this.ElseIf (fragment);
} 
			if (Zenletia.Matchine.Runtime.FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail (elseIf))
			{
				cursor.Rollback ();
				break;
			}
			cursor.Sync ();
			cursor.Commit ();		Zenletia.Matchine.Runtime.MatcherOps.AddBinding(ref elseIfs,elseIf);
		elseIfCount = elseIfs == null ? 0 : elseIfs.Count;
		}
		Zenletia.Matchine.Runtime.MatcherOps.SetLength(elseIfs,elseIfCount);
		// The outer Save is the point L1's Restore returns to, and the inner Save belongs to the
		// Else attempt. Clearing bit 1 marks the without-else alternative as not yet tried.
		cursor.Save ();
		backtrackFlags &= (~(uint) (1));
		savedElseClause = elseClause;
		cursor.Save ();
		// Marker (Default)       Pg.Sql.PgParser.Else
		{
	var fragment = cursor.CreateFragment (); 
	elseResult = this.Else (fragment);
} 
		// A missing else jumps to L1, which retries END IF from the saved position with elseClause
		// reset.
		if (Zenletia.Matchine.Runtime.FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail (elseResult))
		{
			cursor.Rollback ();
			goto L1;
		}
		cursor.Sync ();
		cursor.Commit ();	elseClause = elseResult;
// L0 runs at most twice: once after the else attempt succeeds, and once more after backtracking
// without the else.
L0: 
;
		if (cursor.MoveNext ())
		{
			if (!(( cursor.Value != null) && ((cursor.Value).MλMatch (Miberia.AnsiSql.Parser.Tokens._END_, this))))
			{
				this.MλFailed (cursor.Value);
			}
			else
			{
				{
					this.MλMatched (cursor.Value);
					endToken = cursor.Value;
					// Terminal 'Expression Sql.T_IF_'

					if (cursor.MoveNext ())
					{
						if (!(( cursor.Value != null) && ((cursor.Value).MλMatch (Miberia.AnsiSql.Parser.Tokens._IF_, this))))
						{
							this.MλFailed (cursor.Value);
						}
						else
						{
							this.MλMatched (cursor.Value);
							endIfToken = cursor.Value;
							goto L3;
						}
					}
				}
			}
		}
L1: 
;
		// On the first failure, with bit 1 still clear, the bit is set, the position before the
		// else is restored, and END IF is retried without the else. Example: if Else matched but
		// END IF then failed, the second pass tries END IF right after the else-ifs. A second
		// failure rolls back and resets, and the method returns null.
		if (((backtrackFlags) & ( 1)) == ( 0))
		{
			backtrackFlags |= 1;
			cursor.Restore ();
			elseClause = savedElseClause;
			goto L0;
		}
		cursor.Rollback ();
L2: 
;
		// All failures end here: the cursor returns to rootIndex and the method returns null.
		cursor.Reset (rootIndex);
		goto L4;
L3: 
;
		cursor.SyncParent ();
		// ifToken is the opening IF, and endToken with endIfToken are the END and IF tokens that
		// close the block.
		return CreateIfStatement(ifToken,condition,thenToken,statements,elseIfs,elseClause,endToken,endIfToken);
L4: 
;
		return null;
	}



	/// <summary>
	/// Parses one else-if branch: ElseIfStart, a condition Expression, THEN, and zero or more
	/// statements. Statements here come from LanguageStatement rather than the
	/// LanguageStatementWithSemicolon used in IfStat, with the same SemicolonFollow argument. A
	/// null result ends IfStat's else-if loop.
	/// </summary>
	protected override Miberia.AnsiSql.AST.SqlElseIf ElseIf(in Zenletia.Matchine.Runtime.Collections.Fragment<Zenletia.Parsers.Coco.Token> s)
	{
		var cursor = new Zenletia.Matchine.Runtime.CursorForFragment<Zenletia.Parsers.Coco.Token>();
		int rootIndex = 0;
		Miberia.AnsiSql.AST.ISqlElseIfStart startResult = default;
		Miberia.AnsiSql.AST.ISqlElseIfStart start = default;
		Miberia.AnsiSql.AST.SqlExpr conditionResult = default;
		Miberia.AnsiSql.AST.SqlExpr condition = default;
		Zenletia.Parsers.Coco.Token thenToken = default;
		Miberia.AnsiSql.AST.ISqlStatement statement = default;
		System.Collections.Generic.IList<Miberia.AnsiSql.AST.ISqlStatement> statements = default;
		int statementCount = 0;
		if (s.MλAlloc (ref cursor))
		{
			rootIndex = cursor.RootIndex;
			cursor.Save ();
			// Marker (Default)       Pg.Sql.PgParser.ElseIfStart
			{
	var fragment = cursor.CreateFragment (); 
	startResult = this.ElseIfStart (fragment);
} 
			if (Zenletia.Matchine.Runtime.FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail (startResult))
			{
				cursor.Rollback ();
			}
			else
			{
				{
					cursor.Sync ();
					cursor.Commit ();					start = startResult;
					cursor.Save ();
					// Marker (Default)       Expression Pg.Sql.PgParser.Expression
					{
	var fragment = cursor.CreateFragment (); 
	conditionResult = this.Expression (fragment);
} 
					if (Zenletia.Matchine.Runtime.FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail (conditionResult))
					{
						cursor.Rollback ();
					}
					else
					{
						{
							cursor.Sync ();
							cursor.Commit ();							condition = conditionResult;
							// Terminal 'Expression Sql.Sql.T_THEN'
							if (cursor.MoveNext ())
							{
								if (!(( cursor.Value != null) && ((cursor.Value).MλMatch (Miberia.AnsiSql.Parser.Tokens._THEN, this))))
								{
									this.MλFailed (cursor.Value);
								}
								else
								{
									this.MλMatched (cursor.Value);
									thenToken = cursor.Value;
									statementCount = statements == null ? 0 : statements.Count;
									// Same greedy collection as in IfStat. Collection stops at the
									// first statement that fails and keeps those committed before
									// it. A branch with no statements leaves statements null and
									// still succeeds.
									while (true)
									{
										cursor.Save ();
										// Marker (Default)       (Default)       (Default)       (Default)          Language.Language [!(Default)]             Pg.Sql.PgParser.LanguageStatement
		{
	var fragment = cursor.CreateFragment (); 
	statement = this.LanguageStatement (fragment, Miberia.AnsiSql.Parser.SqlParser.SemicolonFollow);
} 
										if (Zenletia.Matchine.Runtime.FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail (statement))
										{
											cursor.Rollback ();
											break;
										}
										cursor.Sync ();
										cursor.Commit ();					Zenletia.Matchine.Runtime.MatcherOps.AddBinding(ref statements,statement);
		statementCount = statements == null ? 0 : statements.Count;
									}
									Zenletia.Matchine.Runtime.MatcherOps.SetLength(statements,statementCount);
									goto L0;
								}
							}
						}
					}
				}
			}
		}
		// A failed start, condition or THEN token lands here, so the caller's position is
		// unchanged.
		cursor.Reset (rootIndex);
		goto L1;
L0: 
;
		cursor.SyncParent ();
		return CreateElseIf(start,condition,thenToken,statements);
L1: 
;
		return null;
	}



	/// <summary>
	/// Parses `( body [OrderBy] [offset] [fetch first] )` followed by an optional outer OrderBy.
	/// Each optional part is tried once, and a backtrack bit allows one more pass without it: bit 8
	/// for the inner OrderBy, 4 for the offset, 2 for fetch-first and 1 for the outer OrderBy.
	/// </summary>
	protected override Miberia.AnsiSql.AST.SqlSetQuery NestedQuery(in Zenletia.Matchine.Runtime.Collections.Fragment<Zenletia.Parsers.Coco.Token> s)
	{
		var cursor = new Zenletia.Matchine.Runtime.CursorForFragment<Zenletia.Parsers.Coco.Token>();
		uint backtrackFlags = 0;
		int rootIndex = 0;
		Zenletia.Parsers.Coco.Token leftParen = default;
		Miberia.AnsiSql.AST.ISqlSetQuery bodyResult = default;
		Miberia.AnsiSql.AST.ISqlSetQuery body = default;
		Miberia.AnsiSql.AST.SqlOrderBy orderByResult = default;
		Miberia.AnsiSql.AST.SqlOrderBy orderBy = default;
		Miberia.AnsiSql.AST.SqlResultOffsetClause offsetResult = default;
		Miberia.AnsiSql.AST.SqlResultOffsetClause offset = default;
		Miberia.AnsiSql.AST.SqlFetchFirstClause fetchFirstResult = default;
		Miberia.AnsiSql.AST.SqlFetchFirstClause fetchFirst = default;
		Zenletia.Parsers.Coco.Token rightParen = default;
		Miberia.AnsiSql.AST.SqlOrderBy outerOrderByResult = default;
		Miberia.AnsiSql.AST.SqlOrderBy outerOrderBy = default;
		// Saved copies of each optional result. Each backtrack label puts its copy back when it
		// skips that part.
		Miberia.AnsiSql.AST.SqlOrderBy savedOuterOrderBy = outerOrderBy;
		Miberia.AnsiSql.AST.SqlFetchFirstClause savedFetchFirst = fetchFirst;
		Miberia.AnsiSql.AST.SqlResultOffsetClause savedOffset = offset;
		Miberia.AnsiSql.AST.SqlOrderBy savedOrderBy = orderBy;
		if (!(s.MλAlloc (ref cursor)))
		goto L3;
		rootIndex = cursor.RootIndex;
		// Terminal 'Expression Sql.T_LPAR'
		if (!(cursor.MoveNext ()))
		goto L7;
		if (!(( cursor.Value != null) && ((cursor.Value).MλMatch (Miberia.AnsiSql.Parser.Tokens._LPAR, this))))
		{
			this.MλFailed (cursor.Value);
			goto L7;
		}
		this.MλMatched (cursor.Value);
		leftParen = cursor.Value;
		cursor.Save ();
		// Marker (Default)       Expression Pg.Sql.PgParser.QueryExpressionBody
		{
	var fragment = cursor.CreateFragment (); 
	bodyResult = this.QueryExpressionBody (fragment);
} 
		if (Zenletia.Matchine.Runtime.FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail (bodyResult))
		{
			cursor.Rollback ();
			goto L7;
		}
		cursor.Sync ();
		cursor.Commit ();	body = bodyResult;
		// The outer Save is the restore point for skipping the inner OrderBy, and the inner Save
		// covers the attempt itself. The same double Save repeats for each optional part.
		cursor.Save ();
		backtrackFlags = (backtrackFlags & (~(uint) (8)));
		savedOrderBy = orderBy;
		cursor.Save ();
		// Marker (Default)       Expression Pg.Sql.PgParser.OrderBy
		{
	var fragment = cursor.CreateFragment (); 
	orderByResult = this.OrderBy (fragment);
} 
		// No inner OrderBy: L6 sets bit 8, restores, resets orderBy and continues at L0 with the
		// offset.
		if (Zenletia.Matchine.Runtime.FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail (orderByResult))
		{
			cursor.Rollback ();
			goto L6;
		}
		cursor.Sync ();
		cursor.Commit ();	orderBy = orderByResult;
L0: 
;
		cursor.Save ();
		backtrackFlags = (backtrackFlags & (~(uint) (4)));
		savedOffset = offset;
		cursor.Save ();
		// Marker (Default)       Expression Pg.Sql.PgParser.ResultOffsetClause
		{
	var fragment = cursor.CreateFragment (); 
	offsetResult = this.ResultOffsetClause (fragment);
} 
		if (Zenletia.Matchine.Runtime.FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail (offsetResult))
		{
			cursor.Rollback ();
			goto L5;
		}
		cursor.Sync ();
		cursor.Commit ();	offset = offsetResult;
L1: 
;
		cursor.Save ();
		backtrackFlags = (backtrackFlags & (~(uint) (2)));
		savedFetchFirst = fetchFirst;
		cursor.Save ();
		// Marker (Default)       Expression Pg.Sql.PgParser.FetchFirstClause
		{
	var fragment = cursor.CreateFragment (); 
	fetchFirstResult = this.FetchFirstClause (fragment);
} 
		if (Zenletia.Matchine.Runtime.FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail (fetchFirstResult))
		{
			cursor.Rollback ();
			goto L4;
		}
		cursor.Sync ();
		cursor.Commit ();	fetchFirst = fetchFirstResult;
L2: 
;
		if (!(cursor.MoveNext ()))
		goto L4;
		// A missing right parenthesis goes to L4, which first retries without fetch-first. Once
		// bit 2 is set, control falls through to L5 and then L6, dropping the offset and then the
		// inner OrderBy. Each retry runs the following parts again, because passing their Save
		// lines clears their bits. When all bits are spent, L7 resets.
		if (!(( cursor.Value != null) && ((cursor.Value).MλMatch (Miberia.AnsiSql.Parser.Tokens._RPAR, this))))
		{
			this.MλFailed (cursor.Value);
			goto L4;
		}
		this.MλMatched (cursor.Value);
		rightParen = cursor.Value;
		cursor.Save ();
		backtrackFlags = (backtrackFlags & (~(uint) (1)));
		savedOuterOrderBy = outerOrderBy;
		cursor.Save ();
		// Marker (Default)       Expression Pg.Sql.PgParser.OrderBy
		{
	var fragment = cursor.CreateFragment (); 
	outerOrderByResult = this.OrderBy (fragment);
} 
		// A failed outer OrderBy rolls back and falls into L3. There, with bit 1 clear, L3
		// restores the position after the parenthesis and succeeds without the outer OrderBy.
		if (Zenletia.Matchine.Runtime.FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail (outerOrderByResult))
		{
			cursor.Rollback ();
		}
		else
		{
			cursor.Sync ();
			cursor.Commit ();			outerOrderBy = outerOrderByResult;
			goto L8;
		}
L3: 
;
		// Bit 1 is cleared each time the closing parenthesis is matched. So after a failed outer
		// OrderBy this branch is always taken, and it leads to L8.
		if (((backtrackFlags) & ( 1)) == ( 0))
		{
			backtrackFlags |= 1;
			cursor.Restore ();
			outerOrderBy = savedOuterOrderBy;
			goto L8;
		}
		cursor.Rollback ();
L4: 
;
		if (((backtrackFlags) & ( 2)) == ( 0))
		{
			backtrackFlags |= 2;
			cursor.Restore ();
			fetchFirst = savedFetchFirst;
			goto L2;
		}
		cursor.Rollback ();
L5: 
;
		if (((backtrackFlags) & ( 4)) == ( 0))
		{
			backtrackFlags |= 4;
			cursor.Restore ();
			offset = savedOffset;
			goto L1;
		}
		cursor.Rollback ();
L6: 
;
		if (((backtrackFlags) & ( 8)) == ( 0))
		{
			backtrackFlags |= 8;
			cursor.Restore ();
			orderBy = savedOrderBy;
			goto L0;
		}
		cursor.Rollback ();
// Reached when the opening parenthesis or the body fails, or when every backtrack bit is spent.
L7: 
;
		cursor.Reset (rootIndex);
		goto L9;
L8: 
;
		cursor.SyncParent ();
		// orderBy, offset and fetchFirst are null when their parts were skipped, and outerOrderBy
		// is null when no OrderBy follows the parenthesis.
		return CreateNestedQuery(leftParen,body,orderBy,offset,fetchFirst,rightParen,outerOrderBy);
L9: 
;
		return null;
	}



	/// <summary>
	/// Ordered choice: ValuesQuery first, then WithClause, then the base rule. The first
	/// alternative that succeeds is returned as is, without a wrapping node. Each attempt allocates
	/// its cursor from the same fragment s, so every alternative starts at the same position.
	/// </summary>
	protected override Miberia.AnsiSql.AST.ISqlSetQuery QueryExpressionPrimary(in Zenletia.Matchine.Runtime.Collections.Fragment<Zenletia.Parsers.Coco.Token> s)
	{
		var cursor = new Zenletia.Matchine.Runtime.CursorForFragment<Zenletia.Parsers.Coco.Token>();
		int rootIndex = 0;
		Miberia.Pg.Sql.Ast.PgValuesQuery valuesQueryResult = default;
		Miberia.Pg.Sql.Ast.PgValuesQuery valuesQuery = default;
		if (s.MλAlloc (ref cursor))
		{
			rootIndex = cursor.RootIndex;
			cursor.Save ();
			// Marker (Default)       Expression Pg.Sql.PgParser.ValuesQuery
			{
	var fragment = cursor.CreateFragment (); 
	valuesQueryResult = this.ValuesQuery (fragment);
} 
			if (Zenletia.Matchine.Runtime.FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail (valuesQueryResult))
			{
				cursor.Rollback ();
			}
			else
			{
				{
					cursor.Sync ();
					cursor.Commit ();					valuesQuery = valuesQueryResult;
					goto L0;
				}
			}
		}
		// Reached when allocation fails or when ValuesQuery fails, and in either case WithClause
		// is tried next.
		cursor.Reset (rootIndex);
		goto L1;
L0: 
;
		cursor.SyncParent ();
		return valuesQuery;
L1: 
;
		Miberia.AnsiSql.AST.ISqlSetQuery withClauseResult = default;
		Miberia.AnsiSql.AST.ISqlSetQuery withClause = default;
		if (s.MλAlloc (ref cursor))
		{
			rootIndex = cursor.RootIndex;
			cursor.Save ();
			// Marker (Default)       Expression Pg.Sql.PgParser.WithClause
			{
	var fragment = cursor.CreateFragment (); 
	withClauseResult = this.WithClause (fragment);
} 
			if (Zenletia.Matchine.Runtime.FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail (withClauseResult))
			{
				cursor.Rollback ();
			}
			else
			{
				{
					cursor.Sync ();
					cursor.Commit ();					withClause = withClauseResult;
					goto L2;
				}
			}
		}
		cursor.Reset (rootIndex);
		goto L3;
L2: 
;
		cursor.SyncParent ();
		return withClause;
L3: 
;
		// The base grammar gets the fragment only when both PostgreSQL alternatives fail.
		return base.QueryExpressionPrimary(s);
	}



	/// <summary>
	/// Ordered choice over WithViewParameters, UsingOption and TableSpace before falling back to
	/// the base rule. Each alternative starts again from fragment s after the previous one resets,
	/// and the first success is returned directly.
	/// </summary>
	protected override Miberia.AnsiSql.AST.ISqlViewSpecification ViewSpecification(in Zenletia.Matchine.Runtime.Collections.Fragment<Zenletia.Parsers.Coco.Token> s)
	{
		var cursor = new Zenletia.Matchine.Runtime.CursorForFragment<Zenletia.Parsers.Coco.Token>();
		int rootIndex = 0;
		Miberia.Pg.Sql.Ast.PgWithViewParameters viewParametersResult = default;
		Miberia.Pg.Sql.Ast.PgWithViewParameters viewParameters = default;
		if (s.MλAlloc (ref cursor))
		{
			rootIndex = cursor.RootIndex;
			cursor.Save ();
			// Marker (Default)       Expression Pg.Sql.PgParser.WithViewParameters
			{
	var fragment = cursor.CreateFragment (); 
	viewParametersResult = this.WithViewParameters (fragment);
} 
			if (Zenletia.Matchine.Runtime.FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail (viewParametersResult))
			{
				cursor.Rollback ();
			}
			else
			{
				{
					cursor.Sync ();
					cursor.Commit ();					viewParameters = viewParametersResult;
					goto L0;
				}
			}
		}
		// A failed WithViewParameters attempt resets here and moves on to UsingOption.
		cursor.Reset (rootIndex);
		goto L1;
L0: 
;
		cursor.SyncParent ();
		return viewParameters;
L1: 
;
		Miberia.Pg.Sql.Ast.PgUsing usingOptionResult = default;
		Miberia.Pg.Sql.Ast.PgUsing usingOption = default;
		if (s.MλAlloc (ref cursor))
		{
			rootIndex = cursor.RootIndex;
			cursor.Save ();
			// Marker (Default)       Expression Pg.Sql.PgParser.UsingOption
			{
	var fragment = cursor.CreateFragment (); 
	usingOptionResult = this.UsingOption (fragment);
} 
			if (Zenletia.Matchine.Runtime.FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail (usingOptionResult))
			{
				cursor.Rollback ();
			}
			else
			{
				{
					cursor.Sync ();
					cursor.Commit ();					usingOption = usingOptionResult;
					goto L2;
				}
			}
		}
		// A failed UsingOption attempt resets here and moves on to TableSpace.
		cursor.Reset (rootIndex);
		goto L3;
L2: 
;
		cursor.SyncParent ();
		return usingOption;
L3: 
;
		Miberia.Pg.Sql.Ast.PgTableSpace tableSpaceResult = default;
		Miberia.Pg.Sql.Ast.PgTableSpace tableSpace = default;
		if (s.MλAlloc (ref cursor))
		{
			rootIndex = cursor.RootIndex;
			cursor.Save ();
			// Marker (Default)       Expression Pg.Sql.PgParser.TableSpace
			{
	var fragment = cursor.CreateFragment (); 
	tableSpaceResult = this.TableSpace (fragment);
} 
			if (Zenletia.Matchine.Runtime.FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail (tableSpaceResult))
			{
				cursor.Rollback ();
			}
			else
			{
				{
					cursor.Sync ();
					cursor.Commit ();					tableSpace = tableSpaceResult;
					goto L4;
				}
			}
		}
		cursor.Reset (rootIndex);
		goto L5;
L4: 
;
		cursor.SyncParent ();
		return tableSpace;
L5: 
;
		// The base rule is reached only after all three PostgreSQL alternatives have failed.
		return base.ViewSpecification(s);
	}

	#endregion
}
