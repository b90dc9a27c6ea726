/*
 * Parses statement pieces for PgParser: a flow-interruption statement with an optional name and
 * WHEN condition, an index expression with optional collation, a USING item, the ON and DO
 * conflict clauses, and CREATE PROCEDURE. Each rule allocates a cursor over its incoming fragment,
 * records the root index, and calls sub-rules on fragments created from that cursor. Each sub-rule
 * call is preceded by Save and followed by Rollback when the result is a fail, or Sync and Commit
 * when it matched. A completed rule calls SyncParent and passes its parts to a Create factory; a
 * failed one resets to the root index and returns null, a default value or the base-class result.
 */
using Zenletia.Matchine.Runtime.Matcher;
using Miberia.AnsiSql.AST;
using Miberia.AnsiSql.Parser;
using Miberia.Pg.Sql.Ast;
using System.Collections.Generic;
using Zenletia.Common.Tools.Parser;
using Zenletia.Parsers.Coco;

namespace Miberia.Pg.Sql.Parser;

using λFail = Zenletia.Matchine.Runtime.FailTest.AnyTypeButStructMatch;
using λCursor = Zenletia.Matchine.Runtime.CursorForFragment<Zenletia.Parsers.Coco.Token>;
using AnsiTokens = Miberia.AnsiSql.Parser.Tokens;
using Choice_PgKeyword_SqlUpdateStatement = Zenletia.Common.AST.Choice<Miberia.Pg.Sql.Ast.PgKeyword, Miberia.AnsiSql.AST.SqlUpdateStatement>;

public partial class PgParser : SqlParser
{
	/// <summary>
	/// Grammar: a required action, then an optional name, then an optional WHEN followed by an
	/// expression; a failed action resets the cursor and yields null.
	/// </summary>
	protected override SqlFlowInterruptionStatement FlowInterruptionStatement(in Zenletia.Matchine.Runtime.Collections.Fragment<Token> s)
    {
		// In flags, bit 4 records that the name alternative has already been abandoned, and bit 1
		// records that the empty branch of the WHEN part was taken.
		λCursor cursor = default;	uint flags = 0; SqlFlowInterruptionAction action, _tmp0 = null; SqlName name, _tmp1 = null; Token lastToken = null, whenToken, _tmp2 = null; SqlExpr condition, _tmp3 = null; int rootIndex = 0;
		(SqlExpr condition, Token when) _alt_saved3 = default;
		SqlName _alt_saved0 = null;
		if(!
		(s).MλAlloc
		(ref 
		cursor))
		 goto fail;
		rootIndex = cursor.c.RootIndex; 
		(cursor.c).Save();
		
		action = FlowInterruptionAction(cursor.c.CreateFragment());
		if(λFail.MatcherOps.MλIsFail(action ))
		{ (cursor.c).Rollback(); goto L3; }
		(cursor.c).Sync(); 
		(cursor.c).Commit(); 
		_tmp0 = action;
		(cursor.c).Save();
		
		// 4294967291 is ~4, so this clears bit 4 before the optional name is tried.
		flags &= 4294967291;
		// Keeps the prior name slot so it can be put back if the parsed name is dropped.
		_alt_saved0 = _tmp1;
		(cursor.c).Save();
		
		
		name = Name(cursor.c.CreateFragment());
		if(λFail.MatcherOps.MλIsFail(name ))
		{ (cursor.c).Rollback(); }
		else
		{ (cursor.c).Sync(); 
		(cursor.c).Commit(); 
		_tmp1 = name;
		// A parsed name survives only if the token at relative offset 0 can be read and is not
		// WHEN. If that token is WHEN, or cannot be read, control falls into L0, which drops the
		// name.
		if(Zenletia.Matchine.Runtime.MatcherOps.GetRelativeItem(ref cursor.c, 0, ref lastToken))
		{ flags &= 4294967293;
		// Not WHEN: the name is kept and parsing jumps straight to the WHEN part.
		if(lastToken == null || !lastToken.MλMatch<RObjectType>(AnsiTokens._WHEN, this, default(RObjectType)))
		{ this.MλFailed(lastToken); goto L1; }
		this.MλMatched(lastToken); } }
		// First arrival sets bit 4, restores the cursor and clears the name. A second arrival,
		// with bit 4 already set, abandons the whole statement.
		L0:
		if((flags & 4) != 0)
		{ (cursor.c).Rollback(); goto L3; }
		flags |= 4;
		(cursor.c).Restore();
		_tmp1 = _alt_saved0;
		L1:
		(cursor.c).Save();
		// End of input after the optional name means there is no condition; bit 1 is set and the
		// statement succeeds.
		if(!((cursor.c).MoveNext()))
		{ flags |= 1;
		 goto L4; }
		flags &= 4294967294;
		// Saves the WHEN token and condition so the empty branch can restore them.
		_alt_saved3 = (_tmp3, _tmp2);
		// Example: for the tokens after the action being WHEN followed by an expression, the WHEN
		// token and the parsed expression become the condition and control goes to L4.
		if((whenToken = cursor.c.Value) != null && whenToken.MλMatch<RObjectType>(AnsiTokens._WHEN, this, default(RObjectType)))
		{ this.MλMatched(whenToken); _tmp2 = whenToken;
		
		(cursor.c).Save();
		
		
		condition = Expression(cursor.c.CreateFragment());
		if(λFail.MatcherOps.MλIsFail(condition ))
		{ (cursor.c).Rollback(); }
		else
		{ (cursor.c).Sync(); 
		(cursor.c).Commit(); 
		_tmp3 = condition; goto L4; } }
		else { this.MλFailed(whenToken); }
		// Reached when the token is not WHEN or the expression failed. The first time, the cursor
		// is restored and the statement completes without a condition.
		L2:
		if((flags&1)==0)
		{ (cursor.c).Restore(); flags |= 1;
		
		(_tmp3, _tmp2) = _alt_saved3; goto L4; }
		(cursor.c).Rollback(); goto L0;
		L3:
		cursor.c.Reset(rootIndex); 
		goto fail;
		L4:(cursor.c).SyncParent();
		// Name and condition may be null here; the action is always set.
		return CreateFlowInterruptionStatement(_tmp0, _tmp1, _tmp2, _tmp3);
		fail: 
		return null;
	}

	/// <summary>
	/// Grammar: a required expression followed by an optional collation; without the expression the
	/// result is null.
	/// </summary>
	protected virtual PgIndexExpressionName IndexExpressionName(in Zenletia.Matchine.Runtime.Collections.Fragment<Token> s)
    {
		λCursor cursor = default;	uint flags = 0; SqlExpr expression, _tmp0 = null; SqlCollate collate, _tmp1 = null; int rootIndex = 0;
		SqlCollate _alt_saved0 = null;
		if(s.MλAlloc(ref cursor))
		{ rootIndex = cursor.c.RootIndex; 
		(cursor.c).Save();
		
		expression = Expression(cursor.c.CreateFragment());
		if(λFail.MatcherOps.MλIsFail(expression ))
		{ (cursor.c).Rollback(); goto L0; }
		(cursor.c).Sync(); 
		(cursor.c).Commit(); 
		_tmp0 = expression;
		(cursor.c).Save();
		
		// Bit 1 marks that the empty alternative for the collation has been used, which ends the
		// optional part.
		flags &= 4294967294;
		_alt_saved0 = _tmp1;
		(cursor.c).Save();
		

		
		collate = Collate(cursor.c.CreateFragment());
		if(λFail.MatcherOps.MλIsFail(collate ))
		{ (cursor.c).Rollback(); }
		else
		{ (cursor.c).Sync(); 
		(cursor.c).Commit(); 
		_tmp1 = collate; goto L1; }
		 }
		
		// A missing collation is not an error: the cursor is restored and the expression alone is
		// returned.
		if((flags&1)==0)
		{ flags |= 1;
		 (cursor.c).Restore(); _tmp1 = _alt_saved0; goto L1; }
		 (cursor.c).Rollback();
		
		L0:
		cursor.c.Reset(rootIndex); 
		goto fail;
		L1:(cursor.c).SyncParent();
		return CreateIndexExpressionName(_tmp0, _tmp1);
		fail: 
		return null;
	}

	/// <summary>
	/// Tries an ArgSelect argument with an optional correlation name. If the argument fails, the
	/// cursor is reset and the base class parses the same fragment instead.
	/// </summary>
	protected override ISqlUsingItem UsingItem(in Zenletia.Matchine.Runtime.Collections.Fragment<Token> s)
	{
		λCursor cursor = default;	uint flags = 0; SqlArgumentBase argument, _tmp0 = null; SqlAsCorrelationName correlationName, _tmp1 = null; int rootIndex = 0;
		SqlAsCorrelationName _alt_saved0 = null;
		if(s.MλAlloc(ref cursor))
		{ rootIndex = cursor.c.RootIndex; 
		(cursor.c).Save();
		
		argument = ArgSelect(cursor.c.CreateFragment());
		if(λFail.MatcherOps.MλIsFail(argument ))
		{ (cursor.c).Rollback(); goto L0; }
		(cursor.c).Sync(); 
		(cursor.c).Commit(); 
		_tmp0 = argument;
		(cursor.c).Save();
		
		flags &= 4294967294; 
		_alt_saved0 = _tmp1;
		(cursor.c).Save();
		
		
		correlationName = AsCorrelationName(cursor.c.CreateFragment());
		if(λFail.MatcherOps.MλIsFail(correlationName ))
		{ (cursor.c).Rollback(); }
		else
		{ (cursor.c).Sync(); 
		(cursor.c).Commit(); 
		_tmp1 = correlationName; goto L1; }
		 }
		
		// An absent correlation name still yields an item holding only the argument.
		if((flags&1)==0)
		{ flags |= 1;
		 (cursor.c).Restore(); _tmp1 = _alt_saved0; goto L1; }
		 (cursor.c).Rollback();
		
		L0:
		cursor.c.Reset(rootIndex); 
		goto L2;
		L1:(cursor.c).SyncParent();
		return CreateUsingItem(_tmp0, _tmp1);
		L2:
		return base.UsingItem(in s);
	}
	
	/// <summary>
	/// Requires ON followed by a constraint name definition. A missing ON or a failed definition
	/// resets the cursor and returns null.
	/// </summary>
	protected PgOnConstraintClause OnConstraintClause(in Zenletia.Matchine.Runtime.Collections.Fragment<Token> s)
    {
		λCursor cursor = default;	int rootIndex = 0; Token onToken = null; SqlConstraintNameDefinition definition, _tmp0 = null;
		if(
		(s).MλAlloc
		(ref 
		cursor))
		{ rootIndex = cursor.c.RootIndex; 
		if((cursor.c).MoveNext())
		{ if((onToken = cursor.c.Value) != null && onToken.MλMatch<RObjectType>(AnsiTokens._ON, this, default(RObjectType)))
		{ this.MλMatched(onToken); 
		(cursor.c).Save();
		 
		
		definition = ConstraintNameDefinition(cursor.c.CreateFragment());
		if(λFail.MatcherOps.MλIsFail(definition ))
		{ (cursor.c).Rollback(); }
		else
		{ (cursor.c).Sync(); 
		(cursor.c).Commit(); 
		_tmp0 = definition; goto L0; } }
		else { this.MλFailed(onToken); } } }
		
		cursor.c.Reset(rootIndex); 
		goto L1;
		L0:(cursor.c).SyncParent();
		return CreateOnConstraintClause(onToken, _tmp0);
		L1:
		return null;
	}

	/// <summary>
	/// Requires DO followed by a conflict action option; the DO token is handed to the factory
	/// along with the option.
	/// </summary>
	protected virtual PgConflictAction ConflictAction(in Zenletia.Matchine.Runtime.Collections.Fragment<Token> s)
    {
		λCursor cursor = default;	int rootIndex = 0; Token doToken = null; Choice_PgKeyword_SqlUpdateStatement option, _tmp0 = default;
		if(
		(s).MλAlloc(ref 
		cursor))
		{ rootIndex = cursor.c.RootIndex; 
		if((cursor.c).MoveNext())
		{ if((doToken = cursor.c.Value) != null && doToken.MλMatch<RObjectType>(AnsiTokens._DO, this, default(RObjectType)))
		{ this.MλMatched(doToken); 
		(cursor.c).Save();
		 
		
		option = ConflictActionOption(cursor.c.CreateFragment());
		if(λFail.MatcherOps.MλIsFail(option ))
		{ (cursor.c).Rollback(); }
		else
		{ (cursor.c).Sync(); 
		(cursor.c).Commit(); 
		_tmp0 = option; goto L0; } }
		else { this.MλFailed(doToken); } } }
		
		cursor.c.Reset(rootIndex); 
		goto L1;
		L0:(cursor.c).SyncParent();
		return CreateConflictAction(doToken, _tmp0);
		L1:
		return null;
	}

	/// <summary>
	/// Two alternatives in order. The first is the NOTHING token, from the Pg token set rather than
	/// the ANSI one. The second is an UPDATE statement. If both fail, the default Choice is
	/// returned.
	/// </summary>
	protected virtual Choice_PgKeyword_SqlUpdateStatement ConflictActionOption(in Zenletia.Matchine.Runtime.Collections.Fragment<Token> s)
	{
		λCursor cursor = default;	int rootIndex = 0; Token nothingToken, _tmp0 = null; ISqlDml statement; SqlUpdateStatement _tmp2 = null;
		 if(
		(s).MλAlloc(ref 
		cursor))
		{ rootIndex = cursor.c.RootIndex; 
		if((cursor.c).MoveNext())
		{ if((nothingToken = cursor.c.Value) != null && nothingToken.MλMatch<RObjectType>(Tokens._NOTHING, this, default(RObjectType)))
		{ this.MλMatched(nothingToken); _tmp0 = nothingToken; goto L0; }
		else { this.MλFailed(nothingToken); } } }
		
		cursor.c.Reset(rootIndex); 
		goto L1;
		L0:(cursor.c).SyncParent();
		// The NOTHING token becomes a keyword atom, which is returned as the Choice value.
		return ToAtom(_tmp0, Miberia.Pg.Sql.Ast.Keyword.Nothing, false);
		L1:
		if(
		(s).MλAlloc(ref 
		cursor))
		{ rootIndex = cursor.c.RootIndex; 
		(cursor.c).Save();
		
		statement = UpdateStatement(cursor.c.CreateFragment());
		if(λFail.MatcherOps.MλIsFail(statement ))
		{ (cursor.c).Rollback(); }
		else
		{ (cursor.c).Sync(); 
		(cursor.c).Commit(); 
		// UpdateStatement is typed as ISqlDml. A result that is not a SqlUpdateStatement falls
		// through, and the cursor is reset.
		if(statement is SqlUpdateStatement _tmp3)
		{ _tmp2 = _tmp3; goto L2; } }
		 }
		
		cursor.c.Reset(rootIndex); 
		goto L3;
		L2:(cursor.c).SyncParent();
		return _tmp2;
		L3:
		return default(Choice_PgKeyword_SqlUpdateStatement);
	}

	/// <summary>
	/// Sequence: procedure start, name, parameter list, zero or more characteristics, body, then
	/// zero or more trailing characteristics. Once the start has matched, a failure in any later
	/// required part triggers recovery from a CREATE token.
	/// </summary>
	protected override SqlCreateProcedure CreateProcedure(in Zenletia.Matchine.Runtime.Collections.Fragment<Token> s, bool isNested)
	{
		var _matched0 = false;

		λCursor cursor = default;	int rootIndex = 0; SqlProcedureStart start, _tmp0 = null; SqlName name, _tmp1 = null; SqlParameterList parameters, _tmp2 = null; ISqlRoutineCharacteristic characteristic, _tmp3; 
		IList<ISqlRoutineCharacteristic> characteristics = null; SqlRoutineBody body, _tmp4 = null; ISqlRoutineCharacteristic trailingCharacteristic, _tmp5; IList<ISqlRoutineCharacteristic> trailingCharacteristics = null; int v,count;
		if(s.MλAlloc(ref cursor))

		{ rootIndex = cursor.c.RootIndex; 
		(cursor.c).Save();
		
		start = ProcedureStart(cursor.c.CreateFragment());
		if(λFail.MatcherOps.MλIsFail(start ))
		{ (cursor.c).Rollback(); }
		else
		{ (cursor.c).Sync(); 
		(cursor.c).Commit(); 
		_tmp0 = start;
		// This loop runs once; its only effect besides the body is setting _matched0 to true,
		// which lets recovery run if a later part fails.
		for(v=1,_matched0 = v!=0;v!=0;v=0)
		{
			(cursor.c).Save();
			
			name = Name(cursor.c.CreateFragment());
			if(λFail.MatcherOps.MλIsFail(name ))
			{ (cursor.c).Rollback(); }
			else
			{ (cursor.c).Sync(); 
			(cursor.c).Commit(); 
			_tmp1 = name;
			(cursor.c).Save();
			
			
			parameters = ParameterList(cursor.c.CreateFragment());
			if(λFail.MatcherOps.MλIsFail(parameters ))
			{ (cursor.c).Rollback(); }
			else
			{ (cursor.c).Sync(); 
			(cursor.c).Commit(); 
			_tmp2 = parameters;
			// count treats a null list as empty and is updated only after each successful add, so
			// SetLength keeps exactly the matched characteristics.
			count = characteristics == null ? 0 : characteristics.Count;
			while(true)
			{
				 (cursor.c).Save();
				
				characteristic = RoutineCharacteristics(cursor.c.CreateFragment());
				if(λFail.MatcherOps.MλIsFail(characteristic ))
				{ (cursor.c).Rollback(); break; }
				(cursor.c).Sync(); 
				(cursor.c).Commit(); 
				_tmp3 = characteristic; Zenletia.Matchine.Runtime.MatcherOps.AddBinding<ISqlRoutineCharacteristic, ISqlRoutineCharacteristic>(ref characteristics, _tmp3);
				count = characteristics == null ? 0 : characteristics.Count;
			
			}
			Zenletia.Matchine.Runtime.MatcherOps.SetLength<ISqlRoutineCharacteristic>(characteristics, count);
			(cursor.c).Save();
			
			
			body = RoutineBody(cursor.c.CreateFragment());
			if(λFail.MatcherOps.MλIsFail(body ))
			{ (cursor.c).Rollback(); }
			else
			{ (cursor.c).Sync(); 
			(cursor.c).Commit(); 
			_tmp4 = body;
			count = trailingCharacteristics == null ? 0 : trailingCharacteristics.Count;
			while(true)
			{
				 (cursor.c).Save();
				
				// Trailing characteristics get !isNested as an extra argument, unlike the ones
				// before the body.
				trailingCharacteristic = RoutineCharacteristics(cursor.c.CreateFragment(), !isNested);
				if(λFail.MatcherOps.MλIsFail(trailingCharacteristic ))
				{ (cursor.c).Rollback(); break; }
				(cursor.c).Sync(); 
				(cursor.c).Commit(); 
				_tmp5 = trailingCharacteristic; Zenletia.Matchine.Runtime.MatcherOps.AddBinding<ISqlRoutineCharacteristic, ISqlRoutineCharacteristic>(ref trailingCharacteristics, _tmp5);
				count = trailingCharacteristics == null ? 0 : trailingCharacteristics.Count;
			
			}
			Zenletia.Matchine.Runtime.MatcherOps.SetLength<ISqlRoutineCharacteristic>(trailingCharacteristics, count);goto L0; } } }
		}
		}
		}

		
		cursor.c.Reset(rootIndex); 
		goto L1;
		L0:(cursor.c).SyncParent();
		// Either characteristics list may be null when nothing matched.
		return CreatePgCreateProcedure(_tmp0, _tmp1, _tmp2, characteristics, _tmp4, trailingCharacteristics);
		L1:
		#region [ context = NotNested ]
		
		Token createToken;PgCreateProcedure recovered = null;
		PgCreateProcedure _tmp6 = null;

		// Recovery needs the start to have matched and the first token of the original fragment to
		// be CREATE. TryRecover's null result resets the cursor and the method returns null.
		if(_matched0)
		{
			if(s.MλAlloc(ref cursor))
			{ rootIndex = cursor.c.RootIndex;
			if((cursor.c).MoveNext())
			{ if((createToken = cursor.c.Value) != null && createToken.MλMatch<RObjectType>(AnsiTokens._CREATE, this, default(RObjectType)))
			{ this.MλMatched(createToken);
			(cursor.c).Save();
			
			recovered = base.TryRecover<PgCreateProcedure>(createToken, cursor.c.CreateFragment(), CreateProcedureRecovery , Miberia.Pg.Sql.Ast.PgCreateProcedure.Factory);
			if(recovered == null)
			{ (cursor.c).Rollback(); }
			else
			{ (cursor.c).Sync();
			(cursor.c).Commit(); 
			_tmp6 = recovered; goto L2;} } else { this.MλFailed(createToken); }} }
			
			cursor.c.Reset(rootIndex); 
			goto L3;
		L2:
			(cursor.c).SyncParent();
			return _tmp6;
		L3:
			;
		}

		#endregion [ context = NotNested ]
		return null; 
	}

	/// <summary>
	/// Tries an atomic procedure body first; if it fails, the cursor is reset and the base class
	/// parses the same fragment.
	/// </summary>
	protected override SqlRoutineBody RoutineBody(in Zenletia.Matchine.Runtime.Collections.Fragment<Token> s)
	{
		λCursor cursor = default;	int rootIndex = 0; PgAtomicProcedureBody body, _tmp0 = null;
		if(
		(s).MλAlloc(ref 
		cursor))
		{ rootIndex = cursor.c.RootIndex; 
		(cursor.c).Save();
		
		body = AtomicProcedureBody(cursor.c.CreateFragment());
		if(λFail.MatcherOps.MλIsFail(body ))
		{ (cursor.c).Rollback(); }
		else
		{ (cursor.c).Sync(); 
		(cursor.c).Commit(); 
		_tmp0 = body; goto L0; } }
		
		cursor.c.Reset(rootIndex); 
		goto L1;
		L0:(cursor.c).SyncParent();
		return _tmp0;
		L1:
		return base.RoutineBody(in s);
	}
}
