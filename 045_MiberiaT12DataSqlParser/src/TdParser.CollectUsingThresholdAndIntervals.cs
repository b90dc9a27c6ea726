/*
 * Parses optional statistics-collection clauses for a threshold, a maximum interval count and a
 * maximum value length. Each private method takes a token fragment and returns a node built by its
 * matching Create method, or null when the tokens do not fit. Each method binds a cursor to the
 * fragment, records its root index, then matches fixed keywords in order, failing at once on a
 * wrong or absent token. Optional parts are tried after saving the cursor and restored if they
 * fail, with a bit in a local flags word so each fallback runs once. Every clause ends with an
 * optional ForCurrent whose failure still lets the clause succeed.
 */
using Zenletia.Common.Tools.Parser;
using Zenletia.Matchine.Runtime;
using Zenletia.Matchine.Runtime.Collections;
using Zenletia.Matchine.Runtime.Matcher;
using Zenletia.Parsers;
using Zenletia.Parsers.Coco;
using Miberia.AnsiSql.Parser;
using Miberia.T12Data.Sql.Ast;
using MatcherOps = Zenletia.Matchine.Runtime.FailTest.AnyTypeButStructMatch.MatcherOps;

namespace Miberia.T12Data.Sql.Parser;

public partial class TdParser : SqlParser
{
 #region CollectUsingSystemThreshold
 /// <summary>
 /// Matches SYSTEM THRESHOLD, then an optional DAYS or % token, then an optional ForCurrent. For
 /// "SYSTEM THRESHOLD %" tD holds the % token; when the third token is some other keyword, tD stays
 /// default.
 /// </summary>
 private TdCollectUsingThresholdOption CollectUsingSystemThreshold( in Fragment<Token> s )
 {
  CursorForFragment< Token > t;  t = default;
  // Backtracking flags: bit 1 marks that the ForCurrent fallback was taken, bit 2 that % was tried
  // in place of DAYS, and bit 4 that the optional unit token was skipped. The masks below clear
  // single bits: 4294967291U is ~4 and (uint)-3 is ~2.
  uint /* NoState[*] */ fℙ = 0;
  // Root index of the cursor, read after binding and passed to Reset on failure so the fragment is
  // left where it started.
  int /* RootIndex */ rℙ = 0; 

  Token /* token:"SYSTEM" */ tS = (default)!;
  Token /* token:"THRESHOLD" */ tT = (default)!;
  Token /* token:"DAYS" */ tD = (default)!;
  TdForCurrent /* append 'Fct[ForCurrent]' */ rFC12 = default!;
  TdForCurrent /* append 'Fct[ForCurrent]' */ rFC18 = default!;
  // Snapshots of the ForCurrent result and of tD, copied back when the matching optional part is
  // abandoned so a failed attempt leaves no partial value behind.
  TdForCurrent /* store/restore for 'rFC18' */ rFC18ℙ = rFC18; // Start
  Token /* save/restore for 'tD' */ tDℙ = tD; // Start

  // The loop body runs once: it leaves through break on failure or return on success, and goto
  // next_01 only jumps within the body.
  while( true ) // ()
  {
   #region Fragment<Token> s: => CursorForFragment<Token> t;
   if( !s.MλAlloc( ref t ) )
    goto fail_01;
   #endregion Fragment<Token> s: => CursorForFragment<Token> t;

   rℙ = t.c.RootIndex;

   // 'tS'
   #region Try( any ) => <tS = Value! = any>;
   if( !t.c.MoveNext() )
    goto fail_00;

   // A missing token (MoveNext false) or any token other than SYSTEM fails the whole clause; each
   // tested token is passed to MλFailed or MλMatched.
   if
   (
    t.c.Value is not { } u
    || !u.MλMatch( ( Miberia.AnsiSql.Parser.Tokens._SYSTEM ), ( this ), ( default( RObjectType ) ) )
   )
   {
    this.MλFailed( t.c.Value );
    goto fail_00;
   }
   this.MλMatched( t.c.Value );
   tS = u;
   #endregion Try( any ) => <tS = Value! = any>;

   // 'tT'
   #region Try( any ) => <tT = Value! = any>;
   if( !t.c.MoveNext() )
    goto fail_00;

   if
   (
    t.c.Value is not { } v
    || !v.MλMatch( ( Tokens._THRESHOLD ), ( this ), ( default( RObjectType ) ) )
   )
   {
    this.MλFailed( t.c.Value );
    goto fail_00;
   }
   this.MλMatched( t.c.Value );
   tT = v;
   #endregion Try( any ) => <tT = Value! = any>;

   #region Try( 'fragment-0' ) => <tD = Value!, 'fragment-0'> [cut:'fragment-1'];
   // The position before the optional unit token is saved so a non-matching token can be given
   // back by Restore.
   t.c.Save();

   //  attempt cut
   if( !t.c.MoveNext() )
   {
    //  cut fragment
    t.c.Restore();
    // No token follows THRESHOLD, so the unit counts as absent and bit 4 records the skip before
    // moving on to ForCurrent.
    fℙ |= 4;
    goto next_01;
   }
   // A token exists, so the skip and %-tried bits are cleared and the current tD is snapshotted.
   // Example: fℙ = 6 becomes 2 after the first mask and 0 after the second.
   fℙ &= unchecked(4294967291U);
   tDℙ = tD;
   fℙ &= unchecked( (uint)-3 );

   // 'tD'
   if
   (
    t.c.Value is not { } w
    || !w.MλMatch( ( Miberia.AnsiSql.Parser.Tokens._DAYS ), ( this ), ( default( RObjectType ) ) )
   )
   {
    this.MλFailed( t.c.Value );
    // A token that is not DAYS is not rejected yet; fail_02 retries the same token as %.
    goto fail_02;
   }
   this.MλMatched( t.c.Value );

   iter_0:;
   // Reached directly after DAYS or by jumping back after %, so tD holds whichever unit token
   // matched.
   tD = t.c.Value;
   #endregion Try( 'fragment-0' ) => <tD = Value!, 'fragment-0'> [cut:'fragment-1'];

   next_01:;
   #region 'fC'
   // Two saves are taken. The outer one is the fallback position if ForCurrent fails. The inner
   // one is dropped by Rollback on failure or committed after Sync on success.
   t.c.Save();

   fℙ &= unchecked( (uint)-2 );
   rFC18ℙ = rFC18;

   t.c.Save();

   // call 'fFC'
   Fragment<Token> x = t.c.CreateFragment();
   // ForCurrent parses a child fragment created at the cursor, and its result is tested with
   // MλIsFail rather than for null.
   rFC12 = ForCurrent( in x );
   if( MatcherOps.MλIsFail( rFC12 ) )
    t.c.Rollback();
   else
   {
    t.c.Sync();
    t.c.Commit();

    rFC18 = rFC12;
    goto success_00;
   }

   fail_01:;
   // First failure of ForCurrent: the cursor returns to the outer save, rFC18 reverts to its
   // snapshot (default on the first pass), and the clause still succeeds without a ForCurrent
   // part.
   if( ( fℙ & 1 ) == 0 )
   {
    fℙ |= 1;

    t.c.Restore();
    rFC18 = rFC18ℙ;
    goto success_00;
   }

   // Reached only when bit 1 is already set. If the unit was skipped (bit 4), both saves are
   // rolled back and the clause fails; otherwise backtracking re-enters the unit alternatives.
   t.c.Rollback();
   if( ( fℙ & 4 ) != 0 )
   {
    t.c.Rollback();
    goto fail_00;
   }

   t.c.Restore();
   // fail_02 tries % on the token that failed DAYS, once, guarded by bit 2.
   fail_02:;
   if( ( fℙ & 2 ) == 0 )
   {
    fℙ |= 2;

    #region Try( '%' ) => <tD = Value!, '%'>;
    if
    (
     t.c.Value is not { } z
     || !z.MλMatch( ( Miberia.AnsiSql.Parser.Tokens._PERCENT ), ( this ), ( default( RObjectType ) ) )
    )
    {
     this.MλFailed( t.c.Value );
     goto fail_04;
    }
    this.MλMatched( t.c.Value );
    goto iter_0;

    fail_04:;
    #endregion Try( '%' ) => <tD = Value!, '%'>;
   }

   // Neither DAYS nor % fit. If the unit has not been skipped yet, the cursor returns to before
   // that token and tD reverts. Parsing then continues at ForCurrent with that token unconsumed.
   if( ( fℙ & 4 ) == 0 )
   {
    fℙ |= 4;
    t.c.Restore();
    tD = tDℙ;
    goto next_01;
   }

   t.c.Rollback();
   #endregion 'fC'

   fail_00:;
   // Returns the cursor to the root index recorded at the start, then leaves the loop so the
   // method returns null.
   t.c.Reset( rℙ );
   break;

   success_00:;

   t.c.SyncParent();
   // tD may be default here when the unit was absent or skipped, and rFC18 may be its default
   // snapshot.
   return CreateCollectUsingSystemThreshold( tS, tT, tD, rFC18 );
  } // while

  // fail
  return null!;
 } // CollectUsingSystemThreshold
 #endregion CollectUsingSystemThreshold

 #region CollectUsingNoThreshold
 /// <summary>
 /// Same algorithm as CollectUsingSystemThreshold, except the first keyword is NO instead of
 /// SYSTEM. tD may be DAYS, % or default, and rFC19 is default when ForCurrent does not match.
 /// </summary>
 private TdCollectUsingThresholdOption CollectUsingNoThreshold( in Fragment<Token> s )
 {
  CursorForFragment< Token > t;  t = default;
  uint /* NoState[*] */ fℙ = 0;
  int /* RootIndex */ rℙ = 0; 

  Token /* token:"NO" */ tS = (default)!;
  Token /* token:"THRESHOLD" */ tT = (default)!;
  Token /* token:"DAYS" */ tD = (default)!;
  TdForCurrent /* append 'Fct[ForCurrent]' */ rFC12 = default!;
  TdForCurrent /* append 'Fct[ForCurrent]' */ rFC19 = default!;
  TdForCurrent /* store/restore for 'rFC19' */ rFC19ℙ = rFC19; // Start
  Token /* save/restore for 'tD' */ tDℙ = tD; // Start

  while( true ) // ()
  {
   #region Fragment<Token> s: => CursorForFragment<Token> t;
   if( !s.MλAlloc( ref t ) )
    goto fail_01;
   #endregion Fragment<Token> s: => CursorForFragment<Token> t;

   rℙ = t.c.RootIndex;

   // 'tS'
   #region Try( any ) => <tS = Value! = any>;
   if( !t.c.MoveNext() )
    goto fail_00;

   // Requires NO as the first token; any other leading token makes the method return null after
   // Reset.
   if
   (
    t.c.Value is not { } u
    || !u.MλMatch( ( Miberia.AnsiSql.Parser.Tokens._NO ), ( this ), ( default( RObjectType ) ) )
   )
   {
    this.MλFailed( t.c.Value );
    goto fail_00;
   }
   this.MλMatched( t.c.Value );
   tS = u;
   #endregion Try( any ) => <tS = Value! = any>;

   // 'tT'
   #region Try( any ) => <tT = Value! = any>;
   if( !t.c.MoveNext() )
    goto fail_00;

   if
   (
    t.c.Value is not { } v
    || !v.MλMatch( ( Tokens._THRESHOLD ), ( this ), ( default( RObjectType ) ) )
   )
   {
    this.MλFailed( t.c.Value );
    goto fail_00;
   }
   this.MλMatched( t.c.Value );
   tT = v;
   #endregion Try( any ) => <tT = Value! = any>;

   #region Try( 'fragment-0' ) => <tD = Value!, 'fragment-0'> [cut:'fragment-1'];
   // Saves before the optional unit; running out of tokens sets bit 4 and skips straight to
   // ForCurrent.
   t.c.Save();

   //  attempt cut
   if( !t.c.MoveNext() )
   {
    //  cut fragment
    t.c.Restore();
    fℙ |= 4;
    goto next_01;
   }
   fℙ &= unchecked(4294967291U);
   tDℙ = tD;
   fℙ &= unchecked( (uint)-3 );

   // 'tD'
   if
   (
    t.c.Value is not { } w
    || !w.MλMatch( ( Miberia.AnsiSql.Parser.Tokens._DAYS ), ( this ), ( default( RObjectType ) ) )
   )
   {
    this.MλFailed( t.c.Value );
    // A token that is not DAYS is retried as % at fail_02 before the unit is dropped.
    goto fail_02;
   }
   this.MλMatched( t.c.Value );

   iter_0:;
   tD = t.c.Value;
   #endregion Try( 'fragment-0' ) => <tD = Value!, 'fragment-0'> [cut:'fragment-1'];

   next_01:;
   #region 'fC'
   t.c.Save();

   fℙ &= unchecked( (uint)-2 );
   rFC19ℙ = rFC19;

   t.c.Save();

   // call 'fFC'
   Fragment<Token> x = t.c.CreateFragment();
   rFC12 = ForCurrent( in x );
   if( MatcherOps.MλIsFail( rFC12 ) )
    t.c.Rollback();
   else
   {
    t.c.Sync();
    t.c.Commit();

    rFC19 = rFC12;
    goto success_00;
   }

   fail_01:;
   // ForCurrent failed for the first time: the cursor is restored and the clause succeeds with
   // rFC19 reverted, so the ForCurrent part stays optional.
   if( ( fℙ & 1 ) == 0 )
   {
    fℙ |= 1;

    t.c.Restore();
    rFC19 = rFC19ℙ;
    goto success_00;
   }

   t.c.Rollback();
   if( ( fℙ & 4 ) != 0 )
   {
    t.c.Rollback();
    goto fail_00;
   }

   t.c.Restore();
   fail_02:;
   if( ( fℙ & 2 ) == 0 )
   {
    fℙ |= 2;

    #region Try( '%' ) => <tD = Value!, '%'>;
    if
    (
     t.c.Value is not { } z
     || !z.MλMatch( ( Miberia.AnsiSql.Parser.Tokens._PERCENT ), ( this ), ( default( RObjectType ) ) )
    )
    {
     this.MλFailed( t.c.Value );
     goto fail_04;
    }
    this.MλMatched( t.c.Value );
    goto iter_0;

    fail_04:;
    #endregion Try( '%' ) => <tD = Value!, '%'>;
   }

   // The unit token was neither DAYS nor %: the cursor goes back to before it and parsing
   // continues at ForCurrent, leaving tD at its snapshot.
   if( ( fℙ & 4 ) == 0 )
   {
    fℙ |= 4;
    t.c.Restore();
    tD = tDℙ;
    goto next_01;
   }

   t.c.Rollback();
   #endregion 'fC'

   fail_00:;
   t.c.Reset( rℙ );
   break;

   success_00:;

   t.c.SyncParent();
   return CreateCollectUsingNoThreshold( tS, tT, tD, rFC19 );
  } // while

  // fail
  return null!;
 } // CollectUsingNoThreshold
 #endregion CollectUsingNoThreshold

 #region CollectUsingThresholdNumber
 /// <summary>
 /// Tries two forms in order. First: THRESHOLD, an integer constant and a required DAYS or %. If
 /// that fails: THRESHOLD, a real constant accepted by IsFixedPointNumber and a required %. Both
 /// end with an optional ForCurrent and build the node through the same Create method.
 /// </summary>
 private TdCollectUsingThresholdOption CollectUsingThresholdNumber( in Fragment<Token> s )
 {
  CursorForFragment< Token > t;  t = default;
  uint /* NoState[*] */ fℙ = 0;
  int /* RootIndex */ rℙ = 0; 

  Token /* token:"THRESHOLD" */ tT = (default)!;
  Token /* token:"INTCON" */ tI = (default)!;
  Token /* token:"DAYS" */ tD = (default)!;
  TdForCurrent /* append 'Fct[ForCurrent]' */ rFC11 = default!;
  TdForCurrent /* append 'Fct[ForCurrent]' */ rFC16 = default!;
  TdForCurrent /* store/restore for 'rFC16' */ rFC16ℙ = rFC16; // Start

  while( true ) // ()
  {
   #region Fragment<Token> s: => CursorForFragment<Token> t;
   if( !s.MλAlloc( ref t ) )
    goto fail_01;
   #endregion Fragment<Token> s: => CursorForFragment<Token> t;

   rℙ = t.c.RootIndex;

   // 'tT'
   #region => <tT = Value! [no-risk]>;
   if( !t.c.MoveNext() )
    goto fail_00;

   // THRESHOLD then INTCON must appear; a mismatch jumps to fail_00, which resets and moves on to
   // the real-number form instead of returning.
   if
   (
    t.c.Value is not { } u
    || !u.MλMatch( ( Tokens._THRESHOLD ), ( this ), ( default( RObjectType ) ) )
   )
   {
    this.MλFailed( t.c.Value );
    goto fail_00;
   }
   this.MλMatched( t.c.Value );
   tT = u;
   #endregion => <tT = Value! [no-risk])>;

   // 'tI'
   #region => <tI = Value! [no-risk]>;
   if( !t.c.MoveNext() )
    goto fail_00;

   if
   (
    t.c.Value is not { } v
    || !v.MλMatch( ( Miberia.AnsiSql.Parser.Tokens._INTCON ), ( this ), ( default( RObjectType ) ) )
   )
   {
    this.MλFailed( t.c.Value );
    goto fail_00;
   }
   this.MλMatched( t.c.Value );
   tI = v;
   #endregion => <tI = Value! [no-risk])>;

   #region Try( 'fragment-0' ) => <tD = Value!, 'fragment-0'>;
   // Unlike the other threshold methods, the unit is required here, so running out of tokens fails
   // this form.
   if( !t.c.MoveNext() )
    goto fail_00;

   t.c.Save();
   // Clears the %-tried bit so the fallback at fail_02 can run once for this token.
   fℙ &= unchecked( (uint)-3 );

   // 'tD'
   if
   (
    t.c.Value is not { } w
    || !w.MλMatch( ( Miberia.AnsiSql.Parser.Tokens._DAYS ), ( this ), ( default( RObjectType ) ) )
   )
   {
    // A token that is not DAYS goes to fail_02, which tries % on the same token; for "THRESHOLD 10
    // %" tD binds to the % token.
    this.MλFailed( t.c.Value );
    goto fail_02;
   }
   this.MλMatched( t.c.Value );

   iter_0:;
   tD = t.c.Value;
   #endregion Try( 'fragment-0' ) => <tD = Value!, 'fragment-0'>;

   #region 'fC'
   t.c.Save();

   fℙ &= unchecked( (uint)-2 );
   rFC16ℙ = rFC16;

   t.c.Save();

   // call 'fFC'
   Fragment<Token> x = t.c.CreateFragment();
   rFC11 = ForCurrent( in x );
   if( MatcherOps.MλIsFail( rFC11 ) )
    t.c.Rollback();
   else
   {
    t.c.Sync();
    t.c.Commit();

    rFC16 = rFC11;
    goto success_00;
   }

   fail_01:;
   if( ( fℙ & 1 ) == 0 )
   {
    fℙ |= 1;

    // The first ForCurrent failure restores the cursor and still succeeds, with rFC16 back to its
    // default snapshot.
    t.c.Restore();
    rFC16 = rFC16ℙ;
    goto success_00;
   }

   // Reached only if bit 1 was already set; the saves are unwound and the unit alternatives are
   // re-entered at fail_02.
   t.c.Rollback();

   t.c.Restore();
   fail_02:;
   if( ( fℙ & 2 ) == 0 )
   {
    fℙ |= 2;

    #region Try( '%' ) => <tD = Value!, '%'>;
    if
    (
     t.c.Value is not { } z
     || !z.MλMatch( ( Miberia.AnsiSql.Parser.Tokens._PERCENT ), ( this ), ( default( RObjectType ) ) )
    )
    {
     this.MλFailed( t.c.Value );
     goto fail_04;
    }
    this.MλMatched( t.c.Value );
    goto iter_0;

    fail_04:;
    #endregion Try( '%' ) => <tD = Value!, '%'>;
   }

   // Neither DAYS nor % matched: the save taken before the unit is discarded and this form fails.
   t.c.Rollback();
   #endregion 'fC'

   fail_00:;
   t.c.Reset( rℙ );
   // Unlike break in the other methods, failure here jumps past the loop into the second form,
   // after first resetting the cursor to its root index.
   goto next_00;

   success_00:;

   t.c.SyncParent();
   return CreateCollectUsingThresholdNumber( tT, tI, tD, rFC16 );
  } // while;

  next_00:;

  // Locals for the second form, kept apart from the first form's tokens so a partial first match
  // does not reach the result.
  Token /* token:"THRESHOLD" */ tT1 = (default)!;
  Token /* token:rtReal<"REALCON" */ tR = (default)!;
  Token /* token:"%" */ tD1 = (default)!;
  TdForCurrent /* append 'Fct[ForCurrent]' */ rFC12 = default!;
  TdForCurrent /* append 'Fct[ForCurrent]' */ rFC201 = default!;
  TdForCurrent /* store/restore for 'rFC201' */ rFC201ℙ = rFC201; // Start

  // Re-binds t to fragment s for the second attempt and records a new root index.
  if( !s.MλAlloc( ref t ) )
   goto fail2_01;

  rℙ = t.c.RootIndex;

  // 'tT1'
  #region => <tT1 = Value! [no-risk]>;
  if( !t.c.MoveNext() )
   goto fail2_00;

  if
  (
   t.c.Value is not { } u2
   || !u2.MλMatch( ( Tokens._THRESHOLD ), ( this ), ( default( RObjectType ) ) )
  )
  {
   this.MλFailed( t.c.Value );
   goto fail2_00;
  }
  this.MλMatched( t.c.Value );
  tT1 = u2;
  #endregion => <tT1 = Value! [no-risk])>;

  // 'tR'
  #region => <tR = Value! [no-risk]>;
  if( !t.c.MoveNext() )
   goto fail2_00;

  if
  (
   t.c.Value is not { } v2
   || !v2.MλMatch( ( Miberia.AnsiSql.Parser.Tokens._REALCON ), ( this ), ( default( RObjectType ) ) )
  )
  {
   this.MλFailed( t.c.Value );
   goto fail2_00;
  }
  this.MλMatched( t.c.Value );
  tR = v2;
  #endregion => <tR = Value! [no-risk])>;

  #region => <%IsFixedPointNumber(tR)>;
  // The real constant must also pass IsFixedPointNumber, and only then is the next token fetched;
  // a false result or running out of tokens fails this form. Only % is accepted after it; DAYS is
  // not tried here.
  if( !IsFixedPointNumber( ( tR ) ) || !t.c.MoveNext() )
   goto fail2_00;
  #endregion => <%IsFixedPointNumber(tR)>;

  // 'tD1'
  #region => <tD1 = Value!, '%'>;
  if
  (
   t.c.Value is not { } w2
   || !w2.MλMatch( ( Miberia.AnsiSql.Parser.Tokens._PERCENT ), ( this ), ( default( RObjectType ) ) )
  )
  {
   this.MλFailed( t.c.Value );
   goto fail2_00;
  }
  this.MλMatched( t.c.Value );
  tD1 = w2;
  #endregion => <tD1 = Value!, '%'>;

  #region 'fC'
  t.c.Save();

  // Clears bit 4, which this form uses for its single ForCurrent fallback; the first form uses
  // only bits 1 and 2.
  fℙ &= unchecked(4294967291U);
  rFC201ℙ = rFC201;

  t.c.Save();

  // call 'fFC'
  Fragment<Token> x2 = t.c.CreateFragment();
  rFC12 = ForCurrent( in x2 );
  if( MatcherOps.MλIsFail( rFC12 ) )
   t.c.Rollback();
  else
  {
   t.c.Sync();
   t.c.Commit();

   rFC201 = rFC12;
   goto success2_00;
  }

  fail2_01:;
  // The first ForCurrent failure restores the cursor and succeeds with rFC201 reverted; a second
  // arrival rolls back and fails.
  if( ( fℙ & 4 ) == 0 )
  {
   fℙ |= 4;

   t.c.Restore();
   rFC201 = rFC201ℙ;
   goto success2_00;
  }

  t.c.Rollback();
  #endregion 'fC'

  fail2_00:;
  // The second form failed as well: the cursor is reset to its root index and the method returns
  // null.
  t.c.Reset( rℙ );
  goto next2_00;

  success2_00:;

  t.c.SyncParent();
  // tR takes the place that tI has in the first form, and tD1 is always the % token.
  return CreateCollectUsingThresholdNumber( tT1, tR, tD1, rFC201 );

  next2_00:;

  // fail
  return null!;
 } // CollectUsingThresholdNumber
 #endregion CollectUsingThresholdNumber

 #region CollectUsingSystemMaxIntervals
 /// <summary>
 /// Matches SYSTEM MAXINTERVALS followed by an optional ForCurrent. There is no unit token, so only
 /// bit 1 of fℙ is used.
 /// </summary>
 private TdCollectUsingMaxIntervalsOption CollectUsingSystemMaxIntervals( in Fragment<Token> s )
 {
  CursorForFragment< Token > t;  t = default;
  uint /* NoState[*] */ fℙ = 0;
  int /* RootIndex */ rℙ = 0; 

  Token /* token:"SYSTEM" */ tS = (default)!;
  Token /* token:"MAXINTERVALS" */ tM = (default)!;
  TdForCurrent /* append 'Fct[ForCurrent]' */ rFC11 = default!;
  TdForCurrent /* append 'Fct[ForCurrent]' */ rFC18 = default!;
  TdForCurrent /* store/restore for 'rFC18' */ rFC18ℙ = rFC18; // Start

  while( true ) // ()
  {
   #region Fragment<Token> s: => CursorForFragment<Token> t;
   if( !s.MλAlloc( ref t ) )
    goto fail_01;
   #endregion Fragment<Token> s: => CursorForFragment<Token> t;

   rℙ = t.c.RootIndex;

   // 'tS'
   #region => <tS = Value! [no-risk]>;
   if( !t.c.MoveNext() )
    goto fail_00;

   if
   (
    t.c.Value is not { } u
    || !u.MλMatch( ( Miberia.AnsiSql.Parser.Tokens._SYSTEM ), ( this ), ( default( RObjectType ) ) )
   )
   {
    this.MλFailed( t.c.Value );
    goto fail_00;
   }
   this.MλMatched( t.c.Value );
   tS = u;
   #endregion => <tS = Value! [no-risk])>;

   // 'tM'
   #region => <tM = Value! [no-risk]>;
   if( !t.c.MoveNext() )
    goto fail_00;

   if
   (
    t.c.Value is not { } v
    || !v.MλMatch( ( Tokens._MAXINTERVALS ), ( this ), ( default( RObjectType ) ) )
   )
   {
    this.MλFailed( t.c.Value );
    goto fail_00;
   }
   this.MλMatched( t.c.Value );
   tM = v;
   #endregion => <tM = Value! [no-risk])>;

   #region Try( ForCurrent ) => <reduce-1>;
   // ForCurrent is optional: on failure the cursor goes back to the first save and the node is
   // built with rFC18 at its default snapshot.
   t.c.Save();

   fℙ &= unchecked( (uint)-2 );
   rFC18ℙ = rFC18;

   t.c.Save();

   // call 'fFC'
   Fragment<Token> w = t.c.CreateFragment();
   rFC11 = ForCurrent( in w );
   if( MatcherOps.MλIsFail( rFC11 ) )
    t.c.Rollback();
   else
   {
    t.c.Sync();
    t.c.Commit();

    rFC18 = rFC11;
    goto success_00;
   }

   fail_01:;
   if( ( fℙ & 1 ) == 0 )
   {
    fℙ |= 1;

    t.c.Restore();
    rFC18 = rFC18ℙ;
    goto success_00;
   }

   t.c.Rollback();
   #endregion Try( ForCurrent ) => <reduce-1>;

   fail_00:;
   t.c.Reset( rℙ );
   break;

   success_00:;

   t.c.SyncParent();
   return CreateCollectUsingSystemMaxIntervals( tS, tM, rFC18 );
  } // while

  // fail
  return null!;
 } // CollectUsingSystemMaxIntervals
 #endregion CollectUsingSystemMaxIntervals

 #region CollectUsingMaxIntervalsNumber
 /// <summary>
 /// Matches MAXINTERVALS, an integer constant and an optional ForCurrent. Returns null if either
 /// required token is missing or different.
 /// </summary>
 private TdCollectUsingMaxIntervalsOption CollectUsingMaxIntervalsNumber( in Fragment<Token> s )
 {
  CursorForFragment< Token > t;  t = default;
  uint /* NoState[*] */ fℙ = 0;
  int /* RootIndex */ rℙ = 0; 

  Token /* token:"MAXINTERVALS" */ tM = (default)!;
  Token /* token:"INTCON" */ tI = (default)!;
  TdForCurrent /* append 'Fct[ForCurrent]' */ rFC11 = default!;
  TdForCurrent /* append 'Fct[ForCurrent]' */ rFC18 = default!;
  TdForCurrent /* store/restore for 'rFC18' */ rFC18ℙ = rFC18; // Start

  while( true ) // ()
  {
   #region Fragment<Token> s: => CursorForFragment<Token> t;
   if( !s.MλAlloc( ref t ) )
    goto fail_01;
   #endregion Fragment<Token> s: => CursorForFragment<Token> t;

   rℙ = t.c.RootIndex;

   // 'tM'
   #region => <tM = Value! [no-risk]>;
   if( !t.c.MoveNext() )
    goto fail_00;

   if
   (
    t.c.Value is not { } u
    || !u.MλMatch( ( Tokens._MAXINTERVALS ), ( this ), ( default( RObjectType ) ) )
   )
   {
    this.MλFailed( t.c.Value );
    goto fail_00;
   }
   this.MλMatched( t.c.Value );
   tM = u;
   #endregion => <tM = Value! [no-risk])>;

   // 'tI'
   #region => <tI = Value! [no-risk]>;
   if( !t.c.MoveNext() )
    goto fail_00;

   // The count must be an INTCON token; a real constant or any other token fails the clause after
   // Reset.
   if
   (
    t.c.Value is not { } v
    || !v.MλMatch( ( Miberia.AnsiSql.Parser.Tokens._INTCON ), ( this ), ( default( RObjectType ) ) )
   )
   {
    this.MλFailed( t.c.Value );
    goto fail_00;
   }
   this.MλMatched( t.c.Value );
   tI = v;
   #endregion => <tI = Value! [no-risk])>;

   #region Try( ForCurrent ) => <reduce-1>;
   t.c.Save();

   fℙ &= unchecked( (uint)-2 );
   rFC18ℙ = rFC18;

   t.c.Save();

   // call 'fFC'
   Fragment<Token> w = t.c.CreateFragment();
   rFC11 = ForCurrent( in w );
   if( MatcherOps.MλIsFail( rFC11 ) )
    t.c.Rollback();
   else
   {
    t.c.Sync();
    t.c.Commit();

    rFC18 = rFC11;
    goto success_00;
   }

   fail_01:;
   // A ForCurrent failure is absorbed here the first time, so MAXINTERVALS with a count and
   // nothing matching after it still yields a node.
   if( ( fℙ & 1 ) == 0 )
   {
    fℙ |= 1;

    t.c.Restore();
    rFC18 = rFC18ℙ;
    goto success_00;
   }

   t.c.Rollback();
   #endregion Try( ForCurrent ) => <reduce-1>;

   fail_00:;
   t.c.Reset( rℙ );
   break;

   success_00:;

   t.c.SyncParent();
   return CreateCollectUsingMaxIntervalsNumber( tM, tI, rFC18 );
  } // while

  // fail
  return null!;
 } // CollectUsingMaxIntervalsNumber
 #endregion CollectUsingMaxIntervalsNumber

 #region CollectUsingSystemMaxValueLength
 /// <summary>
 /// Matches SYSTEM MAXVALUELENGTH followed by an optional ForCurrent, the same shape as
 /// CollectUsingSystemMaxIntervals with a different second keyword.
 /// </summary>
 private TdCollectUsingMaxValueLengthOption CollectUsingSystemMaxValueLength( in Fragment<Token> s )
 {
  CursorForFragment< Token > t;  t = default;
  uint /* NoState[*] */ fℙ = 0;
  int /* RootIndex */ rℙ = 0; 

  Token /* token:"SYSTEM" */ tS = (default)!;
  Token /* token:"MAXVALUELENGTH" */ tM = (default)!;
  TdForCurrent /* append 'Fct[ForCurrent]' */ rFC11 = default!;
  TdForCurrent /* append 'Fct[ForCurrent]' */ rFC18 = default!;
  TdForCurrent /* store/restore for 'rFC18' */ rFC18ℙ = rFC18; // Start

  while( true ) // ()
  {
   #region Fragment<Token> s: => CursorForFragment<Token> t;
   if( !s.MλAlloc( ref t ) )
    goto fail_01;
   #endregion Fragment<Token> s: => CursorForFragment<Token> t;

   rℙ = t.c.RootIndex;

   // 'tS'
   #region => <tS = Value! [no-risk]>;
   if( !t.c.MoveNext() )
    goto fail_00;

   if
   (
    t.c.Value is not { } u
    || !u.MλMatch( ( Miberia.AnsiSql.Parser.Tokens._SYSTEM ), ( this ), ( default( RObjectType ) ) )
   )
   {
    this.MλFailed( t.c.Value );
    goto fail_00;
   }
   this.MλMatched( t.c.Value );
   tS = u;
   #endregion => <tS = Value! [no-risk])>;

   // 'tM'
   #region => <tM = Value! [no-risk]>;
   if( !t.c.MoveNext() )
    goto fail_00;

   // MAXVALUELENGTH must follow SYSTEM directly; SYSTEM followed by another keyword fails here and
   // the method returns null.
   if
   (
    t.c.Value is not { } v
    || !v.MλMatch( ( Tokens._MAXVALUELENGTH ), ( this ), ( default( RObjectType ) ) )
   )
   {
    this.MλFailed( t.c.Value );
    goto fail_00;
   }
   this.MλMatched( t.c.Value );
   tM = v;
   #endregion => <tM = Value! [no-risk])>;

   #region Try( ForCurrent ) => <reduce-1>;
   t.c.Save();

   fℙ &= unchecked( (uint)-2 );
   rFC18ℙ = rFC18;

   t.c.Save();

   // call 'fFC'
   Fragment<Token> w = t.c.CreateFragment();
   rFC11 = ForCurrent( in w );
   if( MatcherOps.MλIsFail( rFC11 ) )
    t.c.Rollback();
   else
   {
    t.c.Sync();
    t.c.Commit();

    rFC18 = rFC11;
    goto success_00;
   }

   fail_01:;
   // As in the other methods, the first ForCurrent failure restores the cursor and the clause
   // still succeeds.
   if( ( fℙ & 1 ) == 0 )
   {
    fℙ |= 1;

    t.c.Restore();
    rFC18 = rFC18ℙ;
    goto success_00;
   }

   t.c.Rollback();
   #endregion Try( ForCurrent ) => <reduce-1>;

   fail_00:;
   t.c.Reset( rℙ );
   break;

   success_00:;

   t.c.SyncParent();
   // The node gets both keyword tokens and either the matched ForCurrent result or its default
   // snapshot.
   return CreateCollectUsingSystemMaxValueLength( tS, tM, rFC18 );
  } // while

  // fail
  return null!;
 } // CollectUsingSystemMaxValueLength
 #endregion CollectUsingSystemMaxValueLength
}
