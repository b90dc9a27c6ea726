/*
 * Parses Oracle-specific pieces of CREATE statements: constraint options, start options such as NO
 * FORCE, and full CREATE PROCEDURE and CREATE FUNCTION headers and bodies. Each method tries its
 * alternatives in order and stops at the first one whose sub-parser does not fail. Around each
 * attempt it calls Save, then Rollback on failure or Sync and Commit on success, and calls
 * SyncParent once before it returns a result. Optional parts are retried along a second path that
 * a bit in a local retry mask selects. When a procedure or function start matched but the rest
 * failed, the parse is retried from a CREATE token through TryRecover.
 */
#pragma warning disable
#nullable disable
using Zenletia.Common.AST;
using Zenletia.Parsers.Coco;
using System.Collections.Generic;
using System.Collections.Immutable;
using Miberia.AnsiSql.AST;
using Miberia.AnsiSql.Parser;
using static Miberia.AnsiSql.Parser.Tokens;
using Miberia.Ora.Sql.Ast;
using Zenletia.Matchine.Runtime;
using Zenletia.Matchine.Runtime.Matcher;
using Zenletia.Matchine.Runtime.Collections;
using Zenletia.Common.Tools.Parser;

namespace Miberia.Ora.Parser
{
	public partial class OraParser: SqlParser
	{

		/// <summary>
		/// Ordered choice: an out-of-line constraint is tried first, and only if that fails is a
		/// name followed by a column constraint sequence tried; each success is wrapped by
		/// CreateConstraintsOptions.
		/// </summary>
		protected virtual OraConstraintsOptions ConstraintsOptions(in Fragment<Token> s){

  var s0 = default(CursorForFragment<Token>);
	var r1 = 0;
	OraColumnOutOfLineConstraint e1 = default;
	OraColumnOutOfLineConstraint f1 = default;
   
  if(s.MλAlloc(ref s0)){
		r1 = s0.c.RootIndex;
		s0.c.Save();
	  {
	    var s2 = s0.c.CreateFragment();
	    e1 = OutOfLineConstraint(in s2,false);
	  }
		// A failed sub-parse is detected through MλIsFail rather than a null check, and it only
		// discards this attempt's Save.
		if(FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail<OraColumnOutOfLineConstraint>(e1)){
		  s0.c.Rollback();
		}else{
		  s0.c.Sync();
		  s0.c.Commit();
		  f1 = e1;
		  goto L1;
		}
	}
	// Reset to the root index saved before the first attempt so the second alternative starts from
	// the same position.
	s0.c.Reset(r1);
  goto L0_2;

    L1:;
    s0.c.SyncParent();
    return CreateConstraintsOptions(f1)    ;
    L0_2:;
    
	OraIdentWithColumnConstraintSeq e2 = default;
	OraIdentWithColumnConstraintSeq f2 = default;
   
  if(s.MλAlloc(ref s0)){
		r1 = s0.c.RootIndex;
		s0.c.Save();
	  {
	    var s2 = s0.c.CreateFragment();
	    e2 = IdentWithColumnsConstraintSeq(in s2);
	  }
		if(FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail<OraIdentWithColumnConstraintSeq>(e2)){
		  s0.c.Rollback();
		}else{
		  s0.c.Sync();
		  s0.c.Commit();
		  f2 = e2;
		  goto L2;
		}
	}
	s0.c.Reset(r1);
  goto L0_4;

    L2:;
    s0.c.SyncParent();
    return CreateConstraintsOptions(f2)    ;
    L0_4:;
    // Neither alternative matched, so null signals failure to the caller.
    return null;
  }

		/// <summary>
		/// Both parts are required in sequence: a failed name skips the constraint parse, and a
		/// failed constraint sequence discards the name as well.
		/// </summary>
		protected virtual OraIdentWithColumnConstraintSeq IdentWithColumnsConstraintSeq(in Fragment<Token> s){

  var s0 = default(CursorForFragment<Token>);
	var r1 = 0;
	SqlName e1 = default;
	SqlName f1 = default;
	OraColumnConstraintSequence e2 = default;
	OraColumnConstraintSequence f2 = default;
   
  if(s.MλAlloc(ref s0)){
		r1 = s0.c.RootIndex;
		s0.c.Save();
    {
	    var s2 = s0.c.CreateFragment();
	    e1 = Name(ref s2);
    }

		if(FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail<SqlName>(e1)){
		  s0.c.Rollback();
		}else{
		  s0.c.Sync();
		  s0.c.Commit();
		  f1 = e1;
		  {
		    s0.c.Save();
		    var s2 = s0.c.CreateFragment();
		    e2 = ColumnConstraintSequence(in s2);
		  }
		  if(FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail<OraColumnConstraintSequence>(e2)){
		    s0.c.Rollback();
		  }else{
		    s0.c.Sync();
		    s0.c.Commit();
		    f2 = e2;
		    goto L1;
		  }
		}
	}
	// Either part failing ends here, and the method returns null.
	s0.c.Reset(r1);
  goto L0_2;

    L1:;
    s0.c.SyncParent();
    return CreateIdentWithColumnsConstraintSeq(f1, f2)    ;
    L0_2:;
    return null;
  }

		/// <summary>
		/// Tries NO FORCE, then an edition option, and only when both fail defers to the base SQL
		/// parser's start options.
		/// </summary>
		protected override SqlStartOption StartOption(in Fragment<Token> s) {

  var s0 = default(CursorForFragment<Token>);
	var r1 = 0;
	OraNoForce e1 = default;
	OraNoForce f1 = default;
   
  if(s.MλAlloc(ref s0)){
		r1 = s0.c.RootIndex;
		s0.c.Save();
	  {
	    var s2 = s0.c.CreateFragment();
	    e1 = NoForce(in s2);
	  }
		if(FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail<OraNoForce>(e1)){
		  s0.c.Rollback();
		}else{
		  s0.c.Sync();
		  s0.c.Commit();
		  f1 = e1;
		  goto L1;
		}
	}
	s0.c.Reset(r1);
  goto L0_2;

    L1:;
    s0.c.SyncParent();
    return  f1;
    L0_2:;
    
	OraEditionOption e2 = default;
	OraEditionOption f2 = default;
   
  if(s.MλAlloc(ref s0)){
		r1 = s0.c.RootIndex;
		s0.c.Save();
	  {
	    var s2 = s0.c.CreateFragment();
	    e2 = EditionOption(in s2);
	  }
		if(FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail<OraEditionOption>(e2)){
		  s0.c.Rollback();
		}else{
		  s0.c.Sync();
		  s0.c.Commit();
		  f2 = e2;
		  goto L3;
		}
	}
	s0.c.Reset(r1);
  goto L0_4;

    L3:;
    s0.c.SyncParent();
    return  f2;
    L0_4:;
    // Oracle alternatives were exhausted, so generic start options are still accepted.
    return base.StartOption(in s) ;
  }

		/// <summary>
		/// Parses procedure start, subprogram name, an optional parameter list, any number of
		/// routine characteristics and a body, with error recovery from a CREATE token when the
		/// full parse fails.
		/// </summary>
		protected override SqlCreateProcedure CreateProcedure(in Fragment<Token> s, bool isNested) {

	// Set once the procedure start matches; it decides whether recovery is attempted after a later
	// failure.
	bool m = false;
	var s0 = default(CursorForFragment<Token>);
	// Bit 2 tracks the WRAPPED check and bit 1 tracks the retry without a parameter list; each
	// path is taken at most once.
	uint retry = 0;
	var r1 = 0;
	SqlProcedureStart e1 = default;
	SqlProcedureStart f1 = default;
	SqlName e2 = default;
	SqlName f2 = default;
	Token f3 = default;
	SqlParameterList s4 = default;
	SqlParameterList e5 = default;
	ISqlRoutineCharacteristic ctemp6 = default!;
	IList<ISqlRoutineCharacteristic> e6 = default!;
	SqlRoutineBody e7 = default;
	SqlRoutineBody f7 = default;
	int i = 0;
	SqlParameterList s4_backtrack = s4;
	Token f3_backtrack = f3;
   
  if(!s.MλAlloc(ref s0)){
	goto L2;
  }
	r1 = s0.c.RootIndex;
	s0.c.Save();
	{
	  var s2 = s0.c.CreateFragment();
	  e1 = ProcedureStart(ref s2);
	}
	if(FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail<SqlProcedureStart>(e1)){
	  s0.c.Rollback();
	  goto L8;
	}
	s0.c.Sync();
	s0.c.Commit();
	f1 = e1;
	m = (1) != 0;
	s0.c.Save();
	{
	  var s2 = s0.c.CreateFragment();
	  e2 = PlSubprogramName(in s2);
	}
	if(FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail<SqlName>(e2)){
	  s0.c.Rollback();
	  goto L8;
	}
	s0.c.Sync();
	s0.c.Commit();
	f2 = e2;
	s0.c.Save();
	// With no token left, bit 2 is set and control falls straight into the parameter-list attempt.
	if (!s0.c.MoveNext()){
	  retry |= 2;
	}else{
	  retry &= 0xFFFFFFFD;
	  f3_backtrack = f3;
	  if((object)s0.c.Value == null ||
	     !(s0.c.Value.MλMatch<RObjectType>(Tokens._WRAPPED,
	        this, default(RObjectType)))){
	    MλFailed(s0.c.Value);
	    goto L3;
	  }
	  MλMatched(s0.c.Value);
	  f3 = s0.c.Value;
	  // A WRAPPED match clears m, so a later failure skips recovery; either way control goes to
	  // L3, which restores and continues at L0.
	  m = (0) != 0;
	  goto L3;
	}
L0:;
	s0.c.Save();
	retry &= 0xFFFFFFFE;
	// The parameter value from before this attempt is kept so that the retry path can clear a
	// partially matched list.
	s4_backtrack = e5;
	s0.c.Save();
	{
	  var s2 = s0.c.CreateFragment();
	  s4 = ParameterList(ref s2);
	}
	if(FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail<SqlParameterList>(s4)){
	  s0.c.Rollback();
	  // A failed parameter list goes to L2, which retries once from L1 with the list left at its
	  // earlier value, so a procedure without parameters still parses.
	  goto L2;
	}
	s0.c.Sync();
	s0.c.Commit();
	e5 = s4;
L1:;
	// i starts at the current count of characteristics, so it carries over when this loop runs a
	// second time after a retry.
	i = e6 == null ? 0 : e6.Count;
	while(true){
	  s0.c.Save();
	  {
	    var s2 = s0.c.CreateFragment();
	    ctemp6 = RoutineCharacteristics(ref s2);
	  }
	  if(FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail<ISqlRoutineCharacteristic>(ctemp6)){
	    s0.c.Rollback();
	    break;
	  }else{
	    s0.c.Sync();
	    s0.c.Commit();
	    // Each characteristic is appended, and the loop ends at the first one that fails to parse,
	    // so zero characteristics is valid.
	    MatcherOps.AddBinding<ISqlRoutineCharacteristic,ISqlRoutineCharacteristic>(ref e6,ctemp6);
	    i = e6 == null ? 0 : e6.Count;
	  }
	}
	// The list is trimmed to i, the count recorded after the last successful append.
	MatcherOps.SetLength<ISqlRoutineCharacteristic>(e6,i);
	s0.c.Save();
	{
	  var s2 = s0.c.CreateFragment();
	  e7 = RoutineBody(ref s2);
	}
	if(FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail<SqlRoutineBody>(e7)){
	  s0.c.Rollback();
	}else{
	  s0.c.Sync();
	  s0.c.Commit();
	  f7 = e7;
	  goto L4;
	}
L2:;
	// A body failure after a successful parameter list also arrives here, so the whole tail is
	// tried once more without parameters before giving up.
	if((retry & 1) == 0){
	  retry |= 1;
	  s0.c.Restore();
	  e5 = s4_backtrack;
	  goto L1;
	}else{
	  s0.c.Rollback();
	}
L3:;
	// Reached from the WRAPPED check with bit 2 clear; it restores, resets f3 and goes to the
	// parameter list, so f3 never reaches the result.
	if((retry & 2)==0){
	  s0.c.Restore();
	  retry |= 2;
	  f3 = f3_backtrack;
	  goto L0;
	}else{
	  s0.c.Rollback();
	}
L8:;
	s0.c.Reset(r1);
	goto L5;

  L4:;
  s0.c.SyncParent();
  // Note that e5 and e6 are passed directly and may be null when the parameter list or the
  // characteristics were absent.
  return base.CreateCreateProcedure( f1,
    f2,  e5, e6, f7);
  L5:;
	
  Token e8 = default(Token);
  SqlCreateProcedure f8 = default(SqlCreateProcedure);
  SqlCreateProcedure f9 = default(SqlCreateProcedure);
  // Recovery runs only if the start matched and WRAPPED did not; it needs the fragment's first
  // token to be CREATE and hands that token to TryRecover with the procedure recovery rules.
  if(m){
     if(s.MλAlloc(ref s0)){
       r1 = s0.c.RootIndex;
       if (s0.c.MoveNext()){
         if((object)s0.c.Value == null ||
            !(s0.c.Value.MλMatch<RObjectType>(Miberia.AnsiSql.Parser.Tokens._CREATE,
               this, default(RObjectType)))){
           MλFailed(s0.c.Value);
         }else{
           MλMatched(s0.c.Value);
           e8 = s0.c.Value;
           s0.c.Save();
           Token t0=e8;
           {
             var s1 = s0.c.CreateFragment();
             f8 = TryRecover<SqlCreateProcedure>(t0, ref s1,
               CreateProcedureRecovery,SqlCreateProcedure.Factory);
           }
           if(FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail<SqlCreateProcedure>(f8)){
             s0.c.Rollback();
           }else{
             s0.c.Sync();
             s0.c.Commit();
             f9 = f8;
             goto L6;
           }
         }
       }
     }
     s0.c.Reset(r1);
     goto L7;

    L6:;
    s0.c.SyncParent();
    return f9;
    L7:;
  }
  return null;
	}

		/// <summary>
		/// Parses function start and subprogram name, then delegates parameters, RETURNS,
		/// characteristics and body to CreateFunctionBody, with the same CREATE-based recovery as
		/// procedures.
		/// </summary>
		protected override SqlCreateFunction CreateFunction(in Fragment<Token> s, bool isNested) {

	bool m = false;
	var s0 = default(CursorForFragment<Token>);
	uint retry = 0;
	var r1 = 0;
	SqlFunctionDefinitionStart e1 = default;
	SqlFunctionDefinitionStart f1 = default;
	SqlName e2 = default;
	SqlName f2 = default;
	Token f3 = default;
	SqlCreateFunction e4 = default;
	SqlCreateFunction f4 = default;
	Token f3_backtrack = f3;
   
  if(!s.MλAlloc(ref s0)){
	goto L1;
  }
	r1 = s0.c.RootIndex;
	s0.c.Save();
	{
	  var s2 = s0.c.CreateFragment();
	  e1 = FunctionDefinitionStart(ref s2);
	}
	if(FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail<SqlFunctionDefinitionStart>(e1)){
	  s0.c.Rollback();
	  goto L2;
	}
	s0.c.Sync();
	s0.c.Commit();
	f1 = e1;
	m = (1) != 0;
	s0.c.Save();
	{
	  var s2 = s0.c.CreateFragment();
	  e2 = PlSubprogramName(in s2);
	}
	if(FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail<SqlName>(e2)){
	  s0.c.Rollback();
	  goto L2;
	}
	s0.c.Sync();
	s0.c.Commit();
	f2 = e2;
	s0.c.Save();
	// Here a single retry bit guards the WRAPPED check; running out of tokens sets it and falls
	// through to the body attempt at L0.
	if (!s0.c.MoveNext()){
	  retry |= 1;
	}else{
	  retry &= 0xFFFFFFFE;
	  f3_backtrack = f3;
	  if((object)s0.c.Value == null ||
	     !(s0.c.Value.MλMatch<RObjectType>(Tokens._WRAPPED,
	        this, default(RObjectType)))){
	    MλFailed(s0.c.Value);
	    goto L1;
	  }
	  MλMatched(s0.c.Value);
	  f3 = s0.c.Value;
	  m = (0) != 0;
	  goto L1;
	}
// The start and name already parsed are passed in so that the body parser can build the complete
// function node.
L0:;
	s0.c.Save();
	{
	  var s2 = s0.c.CreateFragment();
	  e4 = CreateFunctionBody(in s2,f1,f2);
	}
	if(FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail<SqlCreateFunction>(e4)){
	  s0.c.Rollback();
	}else{
	  s0.c.Sync();
	  s0.c.Commit();
	  f4 = e4;
	  goto L3;
	}
L1:;
	// Both outcomes of the WRAPPED check arrive with the bit clear, restore and try the body once;
	// a second arrival means the body failed, and the attempt is abandoned.
	if((retry & 1)==0){
	  s0.c.Restore();
	  retry |= 1;
	  f3 = f3_backtrack;
	  goto L0;
	}else{
	  s0.c.Rollback();
	}
L2:;
	s0.c.Reset(r1);
	goto L4;

  L3:;
  s0.c.SyncParent();
  return f4;
  L4:;
	
  Token e5 = default(Token);
  SqlCreateFunction f5 = default(SqlCreateFunction);
  SqlCreateFunction f6 = default(SqlCreateFunction);
  // m is still true only if the start matched and no WRAPPED token was seen, for example when the
  // name parsed but the body did not.
  if(m){
     if(s.MλAlloc(ref s0)){
       r1 = s0.c.RootIndex;
       if (s0.c.MoveNext()){
         if((object)s0.c.Value == null ||
            !(s0.c.Value.MλMatch<RObjectType>(Miberia.AnsiSql.Parser.Tokens._CREATE,
               this, default(RObjectType)))){
           MλFailed(s0.c.Value);
         }else{
           MλMatched(s0.c.Value);
           e5 = s0.c.Value;
           s0.c.Save();
           Token t0=e5;
           {
             var s1 = s0.c.CreateFragment();
             f5 = TryRecover<SqlCreateFunction>(t0, ref s1,
               CreateFunctionRecovery,SqlCreateFunction.Factory);
           }
           if(FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail<SqlCreateFunction>(f5)){
             s0.c.Rollback();
           }else{
             s0.c.Sync();
             s0.c.Commit();
             f6 = f5;
             goto L5;
           }
         }
       }
     }
     s0.c.Reset(r1);
     goto L6;

    L5:;
    s0.c.SyncParent();
    return f6;
    L6:;
  }
  return null;
	}

    /// <summary>
    /// The parameter list is optional, and RETURNS and the body are required: on any failure the
    /// sequence is retried once from L0 with parameters cleared, and only the second failure
    /// returns null.
    /// </summary>
    protected SqlCreateFunction CreateFunctionBody(in Fragment<Token> s,
        SqlFunctionDefinitionStart fs,
        SqlName name)
    {
	var s0 = default(CursorForFragment<Token>);
	uint retry = 0;
	var r1 = 0;
	SqlParameterList s2 = default;
	SqlParameterList e3 = default;
	SqlReturnsClause e4 = default;
	SqlReturnsClause f4 = default;
	ISqlRoutineCharacteristic ctemp5 = default!;
	IList<ISqlRoutineCharacteristic> e5 = default!;
	SqlRoutineBody e6 = default;
	SqlRoutineBody f6 = default;
	int i = 0;
	SqlParameterList s2_backtrack = e3;
   
  if(!s.MλAlloc(ref s0)){
	goto L1;
  }
	r1 = s0.c.RootIndex;
	s0.c.Save();
	// Bit 1 is cleared, so the first pass includes the parameter list and a failure can still take
	// the no-parameter retry.
	retry &= 0xFFFFFFFE;
	s2_backtrack = e3;
	{
	  s0.c.Save();
	  var s3 = s0.c.CreateFragment();
	  s2 = ParameterList(ref s3);
	}
	if(FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail<SqlParameterList>(s2)){
	  s0.c.Rollback();
	  goto L1;
	}else{
	  s0.c.Sync();
	  s0.c.Commit();
	  e3 = s2;
	}
L0:;
       s0.c.Save();
       {
         var s3 = s0.c.CreateFragment();
         e4 = ReturnsClause(ref s3);
       }
       // Without a RETURNS clause this pass fails and falls through to L1, skipping
       // characteristics and the body.
       if(FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail<SqlReturnsClause>(e4)){
         s0.c.Rollback();
       }else{
         s0.c.Sync();
         s0.c.Commit();
         f4 = e4;
        i = e5 == null ? 0 : e5.Count;
       while(true){
         s0.c.Save();
         {
           var s3 = s0.c.CreateFragment();
           ctemp5 = RoutineCharacteristics(ref s3);
         }
         if(FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail<ISqlRoutineCharacteristic>(ctemp5)){
           s0.c.Rollback();
           break;
         }else{
           s0.c.Sync();
           s0.c.Commit();
           MatcherOps.AddBinding<ISqlRoutineCharacteristic,ISqlRoutineCharacteristic>(ref e5,ctemp5);
           i = e5 == null ? 0 : e5.Count;
         }
       }
       MatcherOps.SetLength<ISqlRoutineCharacteristic>(e5,i);
       s0.c.Save();
       {
         var s3 = s0.c.CreateFragment();
         e6 = RoutineBody(ref s3);
       }
       if(FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail<SqlRoutineBody>(e6)){
         s0.c.Rollback();
       }else{
         s0.c.Sync();
         s0.c.Commit();
         f6 = e6;
         goto L2;
       }
      }
L1:;
      // For example, if the parameter list parses but the body does not, the first arrival
      // restores, clears e3 and re-parses from RETURNS; the second arrival rolls back and resets.
      if((retry & 1) == 0){
       retry |= 1;
       s0.c.Restore();
       e3 = s2_backtrack;
       goto L0;
      }else{
        s0.c.Rollback();
      }
      s0.c.Reset(r1);
      goto L3;
L2:;
  s0.c.SyncParent();
  // The sixth argument is always null here; the characteristics list may be null when none
  // matched.
  return CreateCreateFunctionDefinition(
    fs, name, e3, f4, e5, null, f6);
  L3:;
  return null;

    }

		/// <summary>
		/// Parses NO followed by FORCE, but also has a path where only FORCE is matched.
		/// </summary>
		protected virtual OraNoForce NoForce(in Fragment<Token> s) {

	var s0 = default(CursorForFragment<Token>);
	uint retry = 0;
	var r1 = 0;
	Token f1 = default;
	Token f2 = default;
	Token f1_backtrack = f1;
   
  if(!s.MλAlloc(ref s0)){
	goto L0;
  }
		r1 = s0.c.RootIndex;
		s0.c.Save();
		if (!s0.c.MoveNext()){
		  retry |= 1;
		}else{
		  retry &= 0xFFFFFFFE;
		  f1_backtrack = f1;
		  if((object)s0.c.Value == null ||
		     !(s0.c.Value.MλMatch<RObjectType>(Miberia.AnsiSql.Parser.Tokens._NO,
		        this, default(RObjectType)))){
		    MλFailed(s0.c.Value);
		    goto L0;
		  }else{
		    MλMatched(s0.c.Value);
		    f1 = s0.c.Value;
		  }
		}
// FORCE is required: if it does not match, control drops to L0 for the single retry.
L1:;
		if (s0.c.MoveNext()){
		  if((object)s0.c.Value == null ||
		     !(s0.c.Value.MλMatch<RObjectType>(Miberia.AnsiSql.Parser.Tokens._FORCE,
		        this, default(RObjectType)))){
		    MλFailed(s0.c.Value);
		  }else{
		    MλMatched(s0.c.Value);
		    f2 = s0.c.Value;
		    goto L2;
		  }
		}
L0:;
       	// After a failed NO or FORCE, this restores, resets f1 and tries FORCE again, so the
       	// result can carry a default NO token; a second failure rolls back.
       	if((retry & 1)==0){
       	  s0.c.Restore();
       	  retry |= 1;
       	  f1 = f1_backtrack;
       	  goto L1;
       	}else{
       	  s0.c.Rollback();
       	}
  s0.c.Reset(r1);
  goto L3;
L2:;
  s0.c.SyncParent();
  // f1 may be default when the FORCE-only path succeeded.
  return CreateNoForce(f1,f2);
  L3:;
  return null;
	}

	}
}
