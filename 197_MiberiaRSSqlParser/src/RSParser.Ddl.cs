/*
 * Parses Redshift-only SQL on top of the PostgreSQL parser: the SYSLOG ACCESS role option, CREATE
 * and ALTER DATASHARE with their clause lists, and an entry point that tries Redshift DDL forms
 * before handing the input to the base DDL rules. Every rule follows the same cursor protocol. It
 * allocates a cursor over the input fragment and records its root index. It calls Save before a
 * sub-attempt, then Sync and Commit on success or Rollback on failure. It calls Reset to the root
 * when the whole rule fails and SyncParent before returning a node. Datashare statements parse
 * their clauses with Seq, which calls DataShareClause for each comma-separated item. Once the
 * leading keywords have matched, a failed statement is retried through TryRecover so a partial
 * node can still be returned.
 */
using System;
using System.Collections.Generic;
using Zenletia.Common.Tools.Parser;
using Zenletia.Matchine.Runtime;
using Zenletia.Matchine.Runtime.Collections;
using Zenletia.Matchine.Runtime.Matcher;
using Zenletia.Parsers.Coco;
using Miberia.AnsiSql.AST;
using Miberia.Pg.Sql.Ast;
using Miberia.Pg.Sql.Parser;
using Miberia.RS.Sql.Ast;
using rt = Zenletia.Matchine.Runtime.FailTest.AnyTypeButStructMatch.MatcherOps;
using rtn = Zenletia.Matchine.Runtime.FailTest.Nullable.MatcherOps;
using MB_Parser = Miberia.Pg.Sql.Parser.Tokens;
using RsParser = Miberia.RS.Sql.Parser.Tokens;

namespace Miberia.RS.Sql.Parser;

/// <summary>
/// RSParser adds RedShift-specific additions
/// </summary>
public partial class RSParser : PgParser
{
	#region Syslog Role Option

	//syslogRoleElem - RedShift create role accepts the SYSLOG ACCESS property
	// with the RESTRICTED or UNRESTRICTED value
	protected virtual IPgRoleOption SyslogRoleOption(in Fragment<Token> s)
	{
		CursorForFragment<Token> cursor = default(CursorForFragment<Token>);
		// Bit 0 of tried records that UNRESTRICTED has been tested, so the tryUnrestricted block
		// runs at most once.
		uint tried=0;
		int rootIndex=0;
		Token syslogToken = null;
		Token accessToken = null;
		Token valueToken = null;

		// A failed allocation returns null before any cursor state exists, so it jumps past the
		// Reset done at matchFailed.
		if(!s.MλAlloc(out cursor))  goto allocFailed;
		rootIndex = cursor.c.RootIndex;

		if(!cursor.c.MoveNext())
			goto matchFailed;

		// A null token counts as a mismatch; MλFailed or MλMatched reports the outcome before the
		// code branches.
		if(cursor.c.Value is null || !cursor.c.Value.MλMatch(Tokens._SYSLOG, this, RObjectType.Default))
		{
			MλFailed(cursor.c.Value);
 			goto matchFailed;
		}

		MλMatched(cursor.c.Value);
		syslogToken = cursor.c.Value;
		if(!cursor.c.MoveNext())
			goto matchFailed;

		if(cursor.c.Value is null || !cursor.c.Value.MλMatch(Miberia.AnsiSql.Parser.Tokens._ACCESS, this, RObjectType.Default))
		{
			MλFailed(cursor.c.Value);
 			goto matchFailed;
		}

		MλMatched(cursor.c.Value);
		accessToken = cursor.c.Value;

		if(!cursor.c.MoveNext())
			goto matchFailed;

		// RESTRICTED
		cursor.c.Save();
		// Save marks the value token's position; both alternatives test this same token, because a
		// failed RESTRICTED test does not advance the cursor.
		tried&=~(1u << 0);
		if(cursor.c.Value is null || !cursor.c.Value.MλMatch(MB_Parser._RESTRICTED, this, RObjectType.Default))
		{
			MλFailed(cursor.c.Value);
 			goto tryUnrestricted;
		}

		MλMatched(cursor.c.Value);
		// Shared exit for both value keywords, e.g. SYSLOG ACCESS UNRESTRICTED reaches here from
		// the second test and keeps the UNRESTRICTED token as valueToken.
		valueMatched:;
		valueToken=cursor.c.Value;
		goto matchResult;

		tryUnrestricted:;
		// UNRESTRICTED
		if((tried & (1u << 0)) == 0)
		{
			tried |= (1u << 0);
			if(cursor.c.Value is null || !cursor.c.Value.MλMatch(Tokens._UNRESTRICTED, this, RObjectType.Default))
			{
				MλFailed(cursor.c.Value);
			}
			else
			{
				MλMatched(cursor.c.Value);
				goto valueMatched;
			}
		}
		// Neither value keyword matched: the saved mark is dropped, then matchFailed resets to the
		// rule's start and null is returned.
		cursor.c.Rollback();

		matchFailed:
		cursor.c.Reset(rootIndex);
		return null;

		allocFailed:
		return null;

		matchResult:
		cursor.c.SyncParent();
		// SyncParent pushes the consumed position to the caller's fragment before the three tokens
		// become the option node.
		return CreateSyslogRoleOption(syslogToken, accessToken, valueToken);
	}
	#endregion

	#region Ddl

	protected override ISqlDdl Ddl(in Fragment<Token> s, bool isNested)
	{
		CursorForFragment<Token> cursor = default(CursorForFragment<Token>);
		int rootIndex=0;
		ISqlDdl result=null;
		RSCreateDataShare createDataShare=null;
		RSCreateIdentityProvider createIdentityProvider=null;
		RSCreateExternalFunction createExternalFunction=null;
		RSAlterDataShare alterDataShare=null;

		Fragment<Token> nRes;
		{
		// Each block is one alternative of an ordered choice, run on a fresh cursor over s; on
		// failure, Rollback and Reset to rootIndex leave the next alternative starting from the
		// same token.
		if(s.MλAlloc(out cursor))
		{
		 rootIndex=cursor.c.RootIndex;
		  cursor.c.Save();
		  nRes = cursor.c.CreateFragment();
		  createDataShare=CreateDataShare(in nRes);
		  if(rt.MλIsFail(createDataShare))
		  {
		   cursor.c.Rollback();
		  }
		  else
		  {
		   cursor.c.Sync();
		   cursor.c.Commit();
		   result=createDataShare;
		   goto matchResult;
		  }
		}
		cursor.c.Reset(rootIndex);
		}
		{
		if(s.MλAlloc(out cursor))
		{
		 rootIndex=cursor.c.RootIndex;
		  cursor.c.Save();
		  nRes = cursor.c.CreateFragment();
		  createIdentityProvider=CreateIdentityProvider(in nRes);
		  if(rt.MλIsFail(createIdentityProvider))
		  {
		   cursor.c.Rollback();
		  }
		  else
		  {
		   cursor.c.Sync();
		   cursor.c.Commit();
		   result=createIdentityProvider;
		   goto matchResult;
		  }
		}
		cursor.c.Reset(rootIndex);
		}
		{
		if(s.MλAlloc(out cursor))
		{
		 rootIndex=cursor.c.RootIndex;
		  cursor.c.Save();
		  nRes = cursor.c.CreateFragment();
		  createExternalFunction=CreateExternalFunction(in nRes);
		  if(rt.MλIsFail(createExternalFunction))
		  {
		   cursor.c.Rollback();
		  }
		  else
		  {
		   cursor.c.Sync();
		   cursor.c.Commit();
		   result=createExternalFunction;
		   goto matchResult;
		  }
		}
		cursor.c.Reset(rootIndex);
		}
		{
		if(s.MλAlloc(out cursor))
		{
		 rootIndex=cursor.c.RootIndex;
		  cursor.c.Save();
		  nRes = cursor.c.CreateFragment();
		  alterDataShare=AlterDataShare(in nRes);
		  if(rt.MλIsFail(alterDataShare))
		  {
		   cursor.c.Rollback();
		  }
		  else
		  {
		   cursor.c.Sync();
		   cursor.c.Commit();
		   result=alterDataShare;
		   goto matchResult;
		  }
		}
		cursor.c.Reset(rootIndex);
		}
		// No Redshift form matched, so the PostgreSQL DDL rules get the unchanged input; isNested
		// is only passed on here.
		return base.Ddl(in s, isNested);

		matchResult:
		cursor.c.SyncParent();
		return result;
	}
	#endregion

	#region Create Datashare Statement

// create_datashare_statement
	protected virtual RSCreateDataShare CreateDataShare(in Fragment<Token> s)
	{
	// canRecover becomes true only after CREATE DATASHARE has matched. Input not starting with
	// those keywords returns null without recovery, letting Ddl try its next alternative.
	bool canRecover = false;
	CursorForFragment<Token> cursor = default(CursorForFragment<Token>);
	uint tried=0;
	int rootIndex=0;
	Token createToken=null;
	Token dataShareToken=null;
	SqlName nameResult=null;
	SqlName name=null;
	IList<IRSDataShareClause> clauses=null;
	IList<Token> commas=null;
	(IList<Token> commas, IList<IRSDataShareClause> dataShareClauses) savedClauses=default;
	Fragment<Token> fragment;

	if(s.MλAlloc(out cursor))
	{
		rootIndex = cursor.c.RootIndex;

		// CREATE
		if(!cursor.c.MoveNext())
			goto matchFailed;
		if(cursor.c.Value is null || !cursor.c.Value.MλMatch(Miberia.AnsiSql.Parser.Tokens._CREATE, this, RObjectType.Default))
		{
			MλFailed(cursor.c.Value);
 			goto matchFailed;
		}

		MλMatched(cursor.c.Value);
		createToken = cursor.c.Value;
		// DATASHARE
		if(!cursor.c.MoveNext())
			goto matchFailed;
		if(cursor.c.Value is null || !cursor.c.Value.MλMatch(RsParser._DATASHARE, this, RObjectType.Default))
		{
			MλFailed(cursor.c.Value);
 			goto matchFailed;
		}

		MλMatched(cursor.c.Value);
		dataShareToken = cursor.c.Value;
		// Name
		canRecover = true;

		cursor.c.Save();
		fragment = cursor.c.CreateFragment();
		// Name works on its own child fragment; a failed name goes to matchFailed and, with
		// canRecover set, on to recovery.
		nameResult = Name(ref fragment);
		if(rt.MλIsFail(nameResult))
		{
			cursor.c.Rollback();
			goto matchFailed;
		}
		cursor.c.Sync();
		cursor.c.Commit();
		name = nameResult;
		// RSDataShareClauses
		cursor.c.Save();
		// The outer Save and the snapshot in savedClauses make the clause list optional: if Seq
		// fails, the cursor and both lists are put back and the statement is still built.
		tried&=~(1u << 0);
		savedClauses = (commas, clauses);
		cursor.c.Save();
		fragment = cursor.c.CreateFragment();
		// Seq parses one to int.MaxValue DataShareClause items separated by commas, filling
		// clauses and commas; it gets DataShareClausesRecovery and the RSSetPublicAccessibleClause
		// factory for items that fail.
		if(!rtn.MλIsFail(Seq<IRSDataShareClause, RSParser, RSSetPublicAccessibleClause>(this, ref fragment, (p,s2) => p.DataShareClause(in s2), 
	 Miberia.AnsiSql.Parser.Tokens._COMMA, DataShareClausesRecovery, RSSetPublicAccessibleClause.Factory, ref clauses, ref commas, false, 1, int.MaxValue)))
		{
			cursor.c.Sync();
			if(!rt.MλIsFail(clauses)){cursor.c.Commit(); goto matchResult;}
		}
		cursor.c.Rollback();
	}
	else
		return null;
	// On the first clause-list failure, bit 0 is set so this fallback runs once. The cursor
	// returns to just after the name and the lists revert to their snapshot, which is null here.
	// So CREATE DATASHARE sales with nothing after it yields a node with no clauses.
	if((tried & (1u << 0)) == 0)
	{
		tried |= (1u << 0);
		cursor.c.Restore();
		commas=savedClauses.commas;
		clauses=savedClauses.dataShareClauses;
		goto matchResult;
	}
	cursor.c.Rollback();

	matchFailed:;
	// The cursor goes back to the rule's start so recovery re-reads the input from CREATE.
	cursor.c.Reset(rootIndex);
	goto recovery;

	matchResult:;
	cursor.c.SyncParent();
	return CreateCreateDataShare(createToken, dataShareToken, name, clauses, commas);

	recovery:;
	  Token recoveryToken = null;
	  RSCreateDataShare recovered = null, recoveredResult = null;
	if(canRecover){
		{
		if(s.MλAlloc(out cursor))
		{
		 rootIndex=cursor.c.RootIndex;
		  if(!cursor.c.MoveNext())
		  {
		  }
		  else
		  {
		   if(cursor.c.Value is null || !cursor.c.Value.MλMatch(Miberia.AnsiSql.Parser.Tokens._CREATE, this, RObjectType.Default))
		   {
		    MλFailed(cursor.c.Value);
		   }
		   else
		   {
		    MλMatched(cursor.c.Value);
		    recoveryToken = cursor.c.Value;
		    cursor.c.Save();
		    Token recoveryNula=recoveryToken;
		    fragment = cursor.c.CreateFragment();
		    // The CREATE token and a fragment after it go to TryRecover, which may build a partial
		    // RSCreateDataShare through CreateDataShareRecovery and the factory.
		    recovered = TryRecover<RSCreateDataShare>(recoveryNula, ref fragment, CreateDataShareRecovery, RSCreateDataShare.Factory);
		    if(rt.MλIsFail(recovered))
		    {
		     cursor.c.Rollback();
		    }
		    else
		    {
		     cursor.c.Sync();
		     cursor.c.Commit();
		     recoveredResult=recovered;
		     goto recoveryResult;
		    }
		   }
		  }
		}
		cursor.c.Reset(rootIndex);
		}
	}
	// Either recovery was not allowed or it failed; null tells Ddl this alternative did not match.
	return null;

	recoveryResult:
	cursor.c.SyncParent();
	return recoveredResult;
	}

#endregion

	#region Alter Datashare Statement

// alter_datashare_statement
	protected virtual RSAlterDataShare AlterDataShare(in Fragment<Token> s)
	{
	bool canRecover = false;
	CursorForFragment<Token> cursor = default(CursorForFragment<Token>);
	// Bit 0 marks the empty-clause fallback as used, bit 1 marks REMOVE as tested, and bit 2 marks
	// the action keyword as absent.
	uint tried=0;
	int rootIndex=0;
	Token alterToken=null;
	Token dataShareToken=null;
	SqlName nameResult=null;
	SqlName name=null;
	Token actionToken=null;
	IList<IRSDataShareClause> clauses=null;
	IList<Token> commas=null;
	(IList<Token> commas, IList<IRSDataShareClause> dataShareClauses) savedClauses=default;
// savedActionToken is the action value put back when parsing retries without an action.
Token savedActionToken = actionToken;
	Fragment<Token> fragment;

	if(!s.MλAlloc(out cursor))
		return null;
	rootIndex = cursor.c.RootIndex;

	// ALTER
	if(!cursor.c.MoveNext())
		goto matchFailed;
	if(cursor.c.Value is null || !cursor.c.Value.MλMatch(Miberia.AnsiSql.Parser.Tokens._ALTER, this, RObjectType.Default))
	{
		MλFailed(cursor.c.Value);
 		goto matchFailed;
	}

	MλMatched(cursor.c.Value);
	alterToken = cursor.c.Value;
	// DATASHARE
	if(!cursor.c.MoveNext())
		goto matchFailed;
	if(cursor.c.Value is null || !cursor.c.Value.MλMatch(RsParser._DATASHARE, this, RObjectType.Default))
	{
		MλFailed(cursor.c.Value);
 		goto matchFailed;
	}

	MλMatched(cursor.c.Value);
	dataShareToken = cursor.c.Value;
	// Name
	canRecover = true;

	cursor.c.Save();
	fragment = cursor.c.CreateFragment();
	nameResult = Name(ref fragment);
	if(rt.MλIsFail(nameResult))
	{
		cursor.c.Rollback();
		goto matchFailed;
	}
	cursor.c.Sync();
	cursor.c.Commit();
	name = nameResult;
	// [ ADD | REMOVE ]
	cursor.c.Save();
	// At end of input after the name there is no action token: the saved position is restored and
	// bit 2 set, so the clause list is attempted with no action.
	if(!cursor.c.MoveNext())
	{
		cursor.c.Restore();
		tried |= (1u << 2);
		goto clausesStart;
	}
	tried&=~(1u << 2);
	savedActionToken = actionToken; 
	// The action token is first tested against ADD; a mismatch jumps to tryRemove, which tests the
	// same token against REMOVE.
	tried&=~(1u << 1);
	// ADD
	if(cursor.c.Value is null || !cursor.c.Value.MλMatch(Miberia.AnsiSql.Parser.Tokens._ADD, this, RObjectType.Default))
	{
		MλFailed(cursor.c.Value);
 		goto tryRemove;
	}
	MλMatched(cursor.c.Value);

	actionMatched:;
	// Shared exit for ADD and REMOVE, e.g. ALTER DATASHARE s1 REMOVE followed by a clause stores
	// the REMOVE token, and clause parsing starts at the token after it.
	actionToken = cursor.c.Value;

	clausesStart:;
	cursor.c.Save();
	// Bit 0 is cleared on every entry here, so each pass through the clause list gets its own
	// one-time empty-list fallback.
	tried&=~(1u << 0);
	savedClauses = (commas, clauses);
	cursor.c.Save();
	fragment = cursor.c.CreateFragment();
	if(!rtn.MλIsFail(Seq<IRSDataShareClause, RSParser, RSSetPublicAccessibleClause>(this, ref fragment, (p,s2) => p.DataShareClause(in s2), 
 Miberia.AnsiSql.Parser.Tokens._COMMA, DataShareClausesRecovery, RSSetPublicAccessibleClause.Factory, ref clauses, ref commas, false, 1, int.MaxValue)))
	{
		cursor.c.Sync();
		if(!rt.MλIsFail(clauses)){cursor.c.Commit(); goto matchResult;}
	}
	cursor.c.Rollback();

	clausesFailed:;
	// When the list fails, the statement is still built with the action token, if any, and with
	// the lists restored to their snapshot. So ALTER DATASHARE s1 ADD with nothing after it still
	// returns a node.
	if((tried & (1u << 0)) == 0)
	{
		tried |= (1u << 0);
		cursor.c.Restore();
		commas=savedClauses.commas;
		clauses=savedClauses.dataShareClauses;
		goto matchResult;
	}
	cursor.c.Rollback();
	if((tried & (1u << 2)) != 0){cursor.c.Rollback();goto matchFailed;}
	cursor.c.Restore();

	tryRemove:;
	// REMOVE
	if((tried & (1u << 1)) == 0)
	{
		tried |= (1u << 1);
		if(cursor.c.Value is null || !cursor.c.Value.MλMatch(MB_Parser._REMOVE, this, RObjectType.Default))
		{
			MλFailed(cursor.c.Value);
		}
		else
		{
			MλMatched(cursor.c.Value);
			goto actionMatched;
		}
	}
	// Neither ADD nor REMOVE matched. The position saved before the action token is restored,
	// actionToken reverts, and bit 2 is set. That token is then read again as the first token of
	// the clause list.
	if((tried & (1u << 2)) == 0)
	{
		tried |= (1u << 2);
		cursor.c.Restore();
		actionToken=savedActionToken;
		goto clausesStart;
	}
	cursor.c.Rollback();

	matchFailed:;
	cursor.c.Reset(rootIndex);
	goto recovery;

	matchResult:;
	cursor.c.SyncParent();
	// The node gets a null actionToken whenever the action keyword was absent.
	return CreateAlterDataShare(alterToken, dataShareToken, name, actionToken, clauses, commas);

	recovery:;
	  Token recoveryToken = null;
	  RSAlterDataShare recovered = null, recoveredResult = null;
	// Recovery mirrors CreateDataShare's, keyed on the ALTER token and AlterDataShareRecovery.
	if(canRecover){
		{
		if(s.MλAlloc(out cursor))
		{
		 rootIndex=cursor.c.RootIndex;
		  if(!cursor.c.MoveNext())
		  {
		  }
		  else
		  {
		   if(cursor.c.Value is null || !cursor.c.Value.MλMatch(Miberia.AnsiSql.Parser.Tokens._ALTER, this, RObjectType.Default))
		   {
		    MλFailed(cursor.c.Value);
		   }
		   else
		   {
		    MλMatched(cursor.c.Value);
		    recoveryToken = cursor.c.Value;
		    cursor.c.Save();
		    Token recoveryNula=recoveryToken;
		    fragment = cursor.c.CreateFragment();
		    recovered = TryRecover<RSAlterDataShare>(recoveryNula, ref fragment, AlterDataShareRecovery, RSAlterDataShare.Factory);
		    if(rt.MλIsFail(recovered))
		    {
		     cursor.c.Rollback();
		    }
		    else
		    {
		     cursor.c.Sync();
		     cursor.c.Commit();
		     recoveredResult=recovered;
		     goto recoveryResult;
		    }
		   }
		  }
		}
		cursor.c.Reset(rootIndex);
		}
	}
	return null;

	recoveryResult:
	cursor.c.SyncParent();
	return recoveredResult;
	}
	#endregion

	#region Datashare Clause

//data_share_clause
	protected virtual IRSDataShareClause DataShareClause(in Fragment<Token> s)
	{
		CursorForFragment<Token> cursor = default(CursorForFragment<Token>);
		int rootIndex=0;
		IRSDataShareClause result=null;
		IRSDataShareClause publicAccessible=null;
		IRSDataShareClause managedBy=null;
		IRSDataShareClause includeNew=null;
		IRSDataShareClause table=null;
		IRSDataShareClause schema=null;
		IRSDataShareClause function=null;
		RSSetPublicAccessibleClause recovered=null;

		Fragment<Token> nRes;
		{
		// Six clause parsers are tried in a fixed order, each on a fresh cursor; the first success
		// wins, so an earlier parser that accepts a form shadows any later parser for it.
		if(s.MλAlloc(out cursor))
		{
		 rootIndex=cursor.c.RootIndex;
		  cursor.c.Save();
		  nRes = cursor.c.CreateFragment();
		  publicAccessible=DataSharePublicAccessibleClause(in nRes);
		  if(rt.MλIsFail(publicAccessible))
		  {
		   cursor.c.Rollback();
		  }
		  else
		  {
		   cursor.c.Sync();
		   cursor.c.Commit();
		   result=publicAccessible;
		   goto matchResult;
		  }
		}
		cursor.c.Reset(rootIndex);
		}
		{
		if(s.MλAlloc(out cursor))
		{
		 rootIndex=cursor.c.RootIndex;
		  cursor.c.Save();
		  nRes = cursor.c.CreateFragment();
		  managedBy=DataShareManagedByClause(in nRes);
		  if(rt.MλIsFail(managedBy))
		  {
		   cursor.c.Rollback();
		  }
		  else
		  {
		   cursor.c.Sync();
		   cursor.c.Commit();
		   result=managedBy;
		   goto matchResult;
		  }
		}
		cursor.c.Reset(rootIndex);
		}
		{
		if(s.MλAlloc(out cursor))
		{
		 rootIndex=cursor.c.RootIndex;
		  cursor.c.Save();
		  nRes = cursor.c.CreateFragment();
		  includeNew=DataShareIncludenewClause(in nRes);
		  if(rt.MλIsFail(includeNew))
		  {
		   cursor.c.Rollback();
		  }
		  else
		  {
		   cursor.c.Sync();
		   cursor.c.Commit();
		   result=includeNew;
		   goto matchResult;
		  }
		}
		cursor.c.Reset(rootIndex);
		}
		{
		if(s.MλAlloc(out cursor))
		{
		 rootIndex=cursor.c.RootIndex;
		  cursor.c.Save();
		  nRes = cursor.c.CreateFragment();
		  table=DataShareTableClause(in nRes);
		  if(rt.MλIsFail(table))
		  {
		   cursor.c.Rollback();
		  }
		  else
		  {
		   cursor.c.Sync();
		   cursor.c.Commit();
		   result=table;
		   goto matchResult;
		  }
		}
		cursor.c.Reset(rootIndex);
		}
		{
		if(s.MλAlloc(out cursor))
		{
		 rootIndex=cursor.c.RootIndex;
		  cursor.c.Save();
		  nRes = cursor.c.CreateFragment();
		  schema=DataShareSchemaClause(in nRes);
		  if(rt.MλIsFail(schema))
		  {
		   cursor.c.Rollback();
		  }
		  else
		  {
		   cursor.c.Sync();
		   cursor.c.Commit();
		   result=schema;
		   goto matchResult;
		  }
		}
		cursor.c.Reset(rootIndex);
		}
		{
		if(s.MλAlloc(out cursor))
		{
		 rootIndex=cursor.c.RootIndex;
		  cursor.c.Save();
		  nRes = cursor.c.CreateFragment();
		  function=DataShareFunctionClause(in nRes);
		  if(rt.MλIsFail(function))
		  {
		   cursor.c.Rollback();
		  }
		  else
		  {
		   cursor.c.Sync();
		   cursor.c.Commit();
		   result=function;
		   goto matchResult;
		  }
		}
		cursor.c.Reset(rootIndex);
		}
		{
		if(s.MλAlloc(out cursor))
		{
		 rootIndex=cursor.c.RootIndex;
		  // When every clause form fails, recovery runs on s itself rather than on a child
		  // fragment. It uses the same recovery rule and factory that Seq uses and may return an
		  // RSSetPublicAccessibleClause.
		  recovered=TryRecoverForEndingOptionals<RSSetPublicAccessibleClause>(in s, DataShareClausesRecovery, RSSetPublicAccessibleClause.Factory, true);
		  if(!rt.MλIsFail(recovered))
		  {
		   result=recovered;
		   goto matchResult;
		  }
		}
		cursor.c.Reset(rootIndex);
		}

		// Null tells Seq that no clause was found at this position.
		return null;

		matchResult:
		cursor.c.SyncParent();
		return result;
	}
#endregion
}
