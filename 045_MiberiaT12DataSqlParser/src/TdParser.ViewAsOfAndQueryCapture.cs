/*
 * Parses the AS OF clause of a view definition, DATE and TIMESTAMP expressions, and the BEGIN
 * QUERY CAPTURE statement with its sub-clauses. Each rule is a TdParser method that takes a token
 * fragment and returns an AST node, or default when it does not match. Every rule follows one
 * pattern: allocate a cursor over the fragment, match keyword tokens in order, hand a new fragment
 * to sub-rules such as UnaryExpression, Expression or Name, and pass the matched pieces to a
 * Create... factory. Sub-rule calls are bracketed by Save, then Rollback on failure or Sync and
 * Commit on success. SyncParent runs just before the factory call. Optional clauses are tracked as
 * bit flags in a local uint, so that when a later required part fails the parser can treat an
 * optional clause as absent and try again.
 */
using System.Collections;
using System.Collections.Generic;
using System.Collections.Immutable;
using System.Linq.Expressions;
using Zenletia.Common.AST;
using Zenletia.Common.Tools.Parser;
using Zenletia.Matchine.Runtime;
using Zenletia.Matchine.Runtime.Collections;
using Zenletia.Matchine.Runtime.FailTest.AnyTypeButStructMatch;
using Zenletia.Matchine.Runtime.FailTest.Nullable;
using Zenletia.Matchine.Runtime.Matcher;
using Zenletia.Parsers.Coco;
using Miberia.AnsiSql.Parser;
using Miberia.AnsiSql.AST;
using Miberia.T12Data.Sql.Ast;
using static Miberia.AnsiSql.Parser.Tokens;
namespace Miberia.T12Data.Sql.Parser
   {
    public partial class TdParser : SqlParser
     {
      /// <summary>
      /// Matches AS and OF, then a unary expression, and succeeds only when that expression is a
      /// SqlFunctionExpr; any other kind of expression, a missing token or a wrong token ends in
      /// the cursor reset and default being returned.
      /// </summary>
      protected virtual TdCreateViewAsOf CreateViewAsOf(in Fragment<Token> s)
       {TdCreateViewAsOf CreateViewAsOfλret = default;
        {
         Token _1;
         Token _2;
         SqlExpr _3;
         // Stays default unless the parsed expression is a SqlFunctionExpr; only then is it passed
         // to the factory, together with the two keyword tokens.
         SqlFunctionExpr __ = default;
         {
           CursorForFragment<Token> λ;
           int λBegin;
           // When MλAlloc gives no cursor, nothing is tried and the method goes straight to the
           // error exit.
           if (s.MλAlloc(out λ))
             {
              // The starting root index is kept so that every failure path can Reset the cursor to
              // where this rule began.
              λBegin = λ.c.RootIndex;

              if (λ.c.MoveNext())
                {
                 // The null-conditional with ?? false treats a missing token value as a mismatch,
                 // which is then reported through MλFailed like any wrong token.
                 if (!(λ.c.Value?.MλMatch(_AS, this) ?? false))
                    this.MλFailed(λ.c.Value);
                 else
                   {this.MλMatched(λ.c.Value);
                    _1 = λ.c.Value;

                    if (λ.c.MoveNext())
                    {
                     if (!(λ.c.Value?.MλMatch(_OF, this) ?? false))
                        this.MλFailed(λ.c.Value);
                     else
                       {this.MλMatched(λ.c.Value);
                        _2 = λ.c.Value;
                        {
                         // A checkpoint is set before the sub-rule gets its own fragment; Rollback
                         // discards it when the sub-rule fails, while Sync and Commit keep what
                         // the sub-rule consumed.
                         λ.c.Save();
                         {
                           Fragment<Token> λ0 = λ.c.CreateFragment();
                           // The sub-rule's result is tested with MλIsFail rather than being
                           // compared with null.
                           _3 = this.UnaryExpression(in λ0);
                         }

                         if (_3.MλIsFail())

                               λ.c.Rollback();

                          else
                             {
                              λ.c.Sync();
                              λ.c.Commit();
                              {if (_3 is SqlFunctionExpr λ0)
                              {__ =λ0;

               // SyncParent runs only on the success path, right before the node is built and the
               // method jumps to MλFound.
               λ.c.SyncParent();
               CreateViewAsOfλret =
                   CreateCreateViewAsOf(_1, _2, __);goto MλFound;

                              }}}}}}}
                }
                // Every failed step of this rule ends here, including a parsed expression that is
                // not a function call; the cursor goes back to λBegin before the error exit.
                λ.c.Reset(λBegin);
             }
           // MλFound can only be reached by a goto from a success path, so falling through here
           // skips it and the method returns default.
           goto MλError;
           MλFound:;
             return CreateViewAsOfλret;
           MλError:;}
          return default;}
       }
      /// <summary>
      /// Matches DATE followed by a full Expression and builds a TdDateExpression from the keyword
      /// token and the expression; if either part is missing it resets and returns default.
      /// </summary>
      protected virtual TdDateExpression DateExpression(in Fragment<Token> s)
       {TdDateExpression DateExpressionλret = default;
        {
         Token _1;
         SqlExpr _2;
         SqlExpr _3;
         {
           CursorForFragment<Token> λ;
           int λBegin;
           if (s.MλAlloc(out λ))
             {
              λBegin = λ.c.RootIndex;

              if (λ.c.MoveNext())
                {
                 if (!(λ.c.Value?.MλMatch(_DATE, this) ?? false))
                    this.MλFailed(λ.c.Value);
                 else
                   {this.MλMatched(λ.c.Value);
                    _1 = λ.c.Value;
                    {
                     λ.c.Save();
                     {
                       Fragment<Token> λ0 = λ.c.CreateFragment();
                       _2 = this.Expression(in λ0);
                     }

                     if (_2.MλIsFail())

                           λ.c.Rollback();

                      else
                         {
                          λ.c.Sync();
                          λ.c.Commit();
                             // The expression reaches _3 only on the committed path, so the
                             // factory never receives a failed sub-rule result.
                             _3 = _2;

          λ.c.SyncParent();
          DateExpressionλret =
              this.CreateDateExpression(_1
          , _3);goto MλFound;}}}

                }
                λ.c.Reset(λBegin);
             }
           goto MλError;
           MλFound:;
             return DateExpressionλret;
           MλError:;}
          return default;}
       }
      /// <summary>
      /// Matches TIMESTAMP, an optional WithWithoutTimeZone clause, then an Expression. When
      /// Expression fails after the optional clause was taken, the rule drops the clause once and
      /// retries, so Expression is attempted at most twice.
      /// </summary>
      protected virtual TdTimestampExpression TimestampExpression(in Fragment<Token> s)
       {TdTimestampExpression TimestampExpressionλret = default;
        {
         Token _1;
         // Stays null while the optional clause is absent or has been dropped during backtracking;
         // λ3 keeps the value that _2 is put back to on each retry.
         SqlWithWithoutTimeZone ? _2 = null;
         SqlWithWithoutTimeZone _3;
         SqlExpr _4;
         SqlExpr _5;
         {uint λ1 = 0u;
          SqlWithWithoutTimeZone ? λ3 = _2;
          {
           CursorForFragment<Token> λ;
           int λBegin;

           if (s.MλAlloc(out λ))
             {
              λBegin = λ.c.RootIndex;

              if (λ.c.MoveNext())
                {
                 if (!(λ.c.Value?.MλMatch(_TIMESTAMP, this) ?? false))
                    this.MλFailed(λ.c.Value);
                 else
                   {this.MλMatched(λ.c.Value);
                    _1 = λ.c.Value;
                    {
                     λ.c.Save();
                     // Bit 0 of λ1 marks the optional clause as already treated as absent;
                     // clearing it here means the clause is tried first, and dropping it later is
                     // still allowed.
                     λ1 &= 0xFFFFFFFE;
                     λ3 = _2;
                     {
                      λ.c.Save();
                      {
                        Fragment<Token> λ0 = λ.c.CreateFragment();
                        _3 = this.WithWithoutTimeZone(in λ0);
                      }
                      // A missing time-zone clause is not an error: bit 0 is set, the cursor
                      // returns to the checkpoint taken before the clause, and parsing goes on at
                      // L2 with _2 null.
                      if (_3.MλIsFail())
                      {λ.c.Rollback();
                           λ1 |= 1u;
                           λ.c.Restore();
                           _2 = λ3;
                           goto L2;}

                      λ.c.Sync();
                      λ.c.Commit();
                         _2 = _3;
                     }
                  L2:
                     {
                      λ.c.Save();
                      {
                        Fragment<Token> λ0 = λ.c.CreateFragment();
                        _4 = this.Expression(in λ0);
                      }

                      // A failed Expression first discards its own checkpoint; what happens next
                      // depends on whether the optional clause can still be dropped.
                      if (_4.MλIsFail())
                            {λ.c.Rollback();
                             // With bit 0 clear, the clause was taken, so it is dropped and
                             // Expression is re-read from the token after TIMESTAMP; if the clause
                             // consumed tokens that Expression needed, the second attempt gets
                             // them. With bit 0 already set there is no further fallback.
                             if ((λ1 & 1u)==0u)
                            {λ1 |= 1u;

                                  λ.c.Restore();
                                  _2 = λ3;
                                  goto L2;}
  // This second Rollback discards the checkpoint saved before the optional clause, after which the
  // rule resets and fails.
  λ.c.Rollback();}

                       else
                          {
                           λ.c.Sync();
                           λ.c.Commit();
                              _5 = _4;

           // On success _2 is either the parsed clause or null, and _5 holds the committed
           // expression.
           λ.c.SyncParent();
           TimestampExpressionλret =
               this.CreateTimestampExpression(_1
           , _2, _5);goto MλFound;
          }}}}

                }
                λ.c.Reset(λBegin);
             }}}
           goto MλError;
           MλFound:;
             return TimestampExpressionλret;
           MλError:;
          return default;}
       }
      /// <summary>
      /// Matches BEGIN QUERY CAPTURE, then three optional clauses in fixed order (the FOR clause,
      /// WITH options and INTO), then a required AS WORKLOAD clause. Clause combinations are
      /// retried from the last optional clause backward, giving at most eight attempts at the
      /// workload clause.
      /// </summary>
      protected virtual ISqlTopLevelStatement BeginQueryCapture(in Fragment<Token> s)
       {ISqlTopLevelStatement BeginQueryCaptureλret = default;
        {
         Token _1;
         Token _2;
         Token _3;
         // Each optional clause has a nullable result (_4, _6, _8), a raw sub-rule result (_5, _7,
         // _9) and a saved copy (λ2, λ4, λ7) used to null it again when backtracking.
         TdQueryCaptureForIndezalnoTiais ? _4 = null;
         TdQueryCaptureForIndezalnoTiais _5;
         TdQueryCaptureWith ? _6 = null;
         TdQueryCaptureWith _7;
         TdQueryCaptureInto ? _8 = null;
         TdQueryCaptureInto _9;
         TdQueryCaptureAsWorkload _10;
         {uint λ1 = 0u;
          TdQueryCaptureInto ? λ7 = _8;
          TdQueryCaptureWith ? λ4 = _6;
          TdQueryCaptureForIndezalnoTiais ? λ2 = _4;
          {
           CursorForFragment<Token> λ;
           int λBegin;

           if (s.MλAlloc(out λ))
             {
              λBegin = λ.c.RootIndex;

              if (λ.c.MoveNext())
                {
                 if (!(λ.c.Value?.MλMatch(_BEGIN, this) ?? false))
                    this.MλFailed(λ.c.Value);
                 else
                   {this.MλMatched(λ.c.Value);
                    _1 = λ.c.Value;

                    if (λ.c.MoveNext())
                    {
                     if (!(λ.c.Value?.MλMatch(_QUERY, this) ?? false))
                        this.MλFailed(λ.c.Value);
                     else
                       {this.MλMatched(λ.c.Value);
                        _2 = λ.c.Value;

                        if (λ.c.MoveNext())
                        {
                         if (!(λ.c.Value?.MλMatch(Tokens._CAPTURE, this) ?? false))
                            this.MλFailed(λ.c.Value);
                         else
                           {this.MλMatched(λ.c.Value);
                            _3 = λ.c.Value;
                            {
                             λ.c.Save();
                             // In λ1, bit 4 belongs to the FOR clause, bit 2 to WITH and bit 1 to
                             // INTO, and a set bit means that clause is currently treated as
                             // absent. Each clause clears its own bit when its block is entered,
                             // so jumping back to an earlier label retries every later clause as
                             // present again.
                             λ1 &= 0xFFFFFFFB;
                             λ2 = _4;
                             {
                              λ.c.Save();
                              {
                                Fragment<Token> λ0 = λ.c.CreateFragment();
                                _5 = this.QueryCaptureForIndezalnoTiais(λ0);
                              }
                              // A missing FOR clause is not an error: bit 4 is set, the cursor
                              // returns to the checkpoint, and parsing continues at L1 with _4
                              // null.
                              if (_5.MλIsFail())
                              {λ.c.Rollback();
                                   λ1 |= 4u;
                                   λ.c.Restore();
                                   _4 = λ2;
                                   goto L1;}

                              λ.c.Sync();
                              λ.c.Commit();
                                 _4 = _5;
                             }
                          // Re-entry point for the WITH clause; arriving here from the workload
                          // failure path means the FOR clause has just been dropped.
                          L1:
                             {
                              λ.c.Save();
                              λ1 &= 0xFFFFFFFD;
                              λ4 = _6;
                             {
                              λ.c.Save();
                              {
                                Fragment<Token> λ0 = λ.c.CreateFragment();
                                _7 = this.QueryCaptureWithOptions(λ0);
                              }
                              if (_7.MλIsFail())
                              {λ.c.Rollback();
                                   λ1 |= 2u;
                                   λ.c.Restore();
                                   _6 = λ4;
                                   goto L4;}

                              λ.c.Sync();
                              λ.c.Commit();
                                 _6 = _7;
                             }
                          // Re-entry point for the INTO clause; arriving here from the workload
                          // failure path means the WITH clause has just been dropped.
                          L4:
                             {
                              λ.c.Save();
                              λ1 &= 0xFFFFFFFE;
                              λ7 = _8;
                             {
                              λ.c.Save();
                              {
                                Fragment<Token> λ0 = λ.c.CreateFragment();
                                _9 = this.QueryCaptureInto(λ0);
                              }
                              if (_9.MλIsFail())
                              {λ.c.Rollback();
                                   λ1 |= 1u;
                                   λ.c.Restore();
                                   _8 = λ7;
                                   goto L7;}

                              λ.c.Sync();
                              λ.c.Commit();
                                 _8 = _9;
                             }
                          // AS WORKLOAD is tried here, either after the clauses above or after
                          // INTO has been dropped.
                          L7:
                             {
                              λ.c.Save();
                              {
                                Fragment<Token> λ0 = λ.c.CreateFragment();
                                _10 = this.QueryCaptureAsWorkload(λ0);
                              }

                              // Example: for BEGIN QUERY CAPTURE AS WORKLOAD w, the FOR, WITH and
                              // INTO sub-rules each fail and set bits 4, 2 and 1, and the workload
                              // clause then matches, so the factory receives null for _4, _6 and
                              // _8.
                              if (_10.MλIsFail())
                                    {λ.c.Rollback();
                                     // The first fallback drops INTO, the next drops WITH and
                                     // retries INTO, and the last drops FOR and retries WITH and
                                     // INTO.
                                     if ((λ1 & 1u)==0u)
                                    {λ1 |= 1u;

                                          λ.c.Restore();
                                          _8 = λ7;
                                          goto L7;}
                                     // Each further Rollback discards the checkpoint of a clause
                                     // whose choices are used up before moving on to the clause
                                     // before it.
                                     λ.c.Rollback();
                                        if ((λ1 & 2u)==0u)
                                    {λ1 |= 2u;

                                          λ.c.Restore();
                                          _6 = λ4;
                                          goto L4;}
                                     λ.c.Rollback();
                                        if ((λ1 & 4u)==0u)
                                    {λ1 |= 4u;

                                          λ.c.Restore();
                                          _4 = λ2;
                                          goto L1;}
          // All three optional clauses are already absent, so the last checkpoint is discarded and
          // the statement fails.
          λ.c.Rollback();}

                           else
                              {
                               λ.c.Sync();
                               λ.c.Commit();

               // _10 is passed straight to the factory; this branch is only reached when MλIsFail
               // returned false for it.
               λ.c.SyncParent();
               BeginQueryCaptureλret =
                   CreateBeginQueryCapture(
                       _1, _2
               , _3, _4
               , _6, _8
               , _10);goto MλFound;
              }}}}}}}}}}
                }
                λ.c.Reset(λBegin);
             }}}
           goto MλError;
           MλFound:;
             return BeginQueryCaptureλret;
           MλError:;
          return default;}
       }
      /// <summary>
      /// Matches FOR followed by INDEX_ANALYSIS; there is no sub-rule, so no checkpoint is taken,
      /// and any mismatch resets the cursor and returns default.
      /// </summary>
      protected virtual TdQueryCaptureForIndezalnoTiais QueryCaptureForIndezalnoTiais(in Fragment<Token> s)
       {TdQueryCaptureForIndezalnoTiais QueryCaptureForIndezalnoTiaisλret = default;
        {
         Token _1;
         Token _2;
         {
           CursorForFragment<Token> λ;
           int λBegin;
           if (s.MλAlloc(out λ))
             {
              λBegin = λ.c.RootIndex;

              if (λ.c.MoveNext())
                {
                 if (!(λ.c.Value?.MλMatch(_FOR, this) ?? false))
                    this.MλFailed(λ.c.Value);
                 else
                   {this.MλMatched(λ.c.Value);
                    _1 = λ.c.Value;

                    if (λ.c.MoveNext())
                    {
                     if (!(λ.c.Value?.MλMatch(Tokens._INDEX_ANALYSIS, this) ?? false))
                        this.MλFailed(λ.c.Value);
                     else
                       {this.MλMatched(λ.c.Value);
                        _2 = λ.c.Value;
               λ.c.SyncParent();
               QueryCaptureForIndezalnoTiaisλret =
                   CreateQueryCaptureForIndezalnoTiais(
                       _1, _2);goto MλFound;
              }}}
                }
                λ.c.Reset(λBegin);
             }
           goto MλError;
           MλFound:;
             return QueryCaptureForIndezalnoTiaisλret;
           MλError:;}
          return default;}
       }
      /// <summary>
      /// Matches WITH followed by a comma-separated list of one or more QueryCaptureWithOption
      /// items, and passes the keyword and the collected lists to CreateQueryLoggingWithOptions.
      /// </summary>
      protected virtual TdQueryCaptureWith QueryCaptureWithOptions(in Fragment<Token> s)
       {TdQueryCaptureWith QueryCaptureWithOptionsλret = default;
        {
         Token _1;
         // Both lists start null; they are filled through ref by Seq and handed to the factory as
         // they are.
         IList<TdQueryCaptureWithOption> _2 = null;
         IList<Token> ? _3 = null;
         {
           CursorForFragment<Token> λ;
           int λBegin;
           if (s.MλAlloc(out λ))
             {
              λBegin = λ.c.RootIndex;

              if (λ.c.MoveNext())
                {
                 if (!(λ.c.Value?.MλMatch(_WITH, this) ?? false))
                    this.MλFailed(λ.c.Value);
                 else
                   {this.MλMatched(λ.c.Value);
                    _1 = λ.c.Value;
                    λ.c.Save();
                    {
                     Fragment<Token> λ0 = λ.c.CreateFragment();
                     // Seq parses items separated by _COMMA, with a minimum of 1 and a maximum of
                     // int.MaxValue, and the lambda adapts the in-parameter rule to the delegate
                     // Seq takes. The empty statement after the condition means a failed list does
                     // nothing here and falls through to the Rollback below.
                     if ((this.Seq<TdQueryCaptureWithOption, TdParser>(this, ref λ0,(TdParser p, Fragment<Token> s2)=>p.QueryCaptureWithOption(in s2),
                           _COMMA, ref _2, ref _3, false, 1, int.MaxValue)).MλIsFail());
                     else
                        {
                         λ.c.Sync();
                         λ.c.Commit();
                    {

               λ.c.SyncParent();
               QueryCaptureWithOptionsλret =
                   CreateQueryLoggingWithOptions(
                       _1, _2
               , _3);goto MλFound;
              }}}

                      // Reached only when the option list failed; it discards the checkpoint taken
                      // after WITH, and then the cursor is reset.
                      λ.c.Rollback();
                  }
                }
                λ.c.Reset(λBegin);
             }
           goto MλError;
           MλFound:;
             return QueryCaptureWithOptionsλret;
           MλError:;}
          return default;}
       }
      /// <summary>
      /// Has two alternatives: an optional DETAILED followed by STATSUSAGE, or VERBOSE on its own.
      /// The first is tried with one cursor; if it fails, the cursor is reset and the second is
      /// tried with a new cursor from the same fragment.
      /// </summary>
      protected virtual TdQueryCaptureWithOption QueryCaptureWithOption(in Fragment<Token> s)
       {TdQueryCaptureWithOption QueryCaptureWithOptionλret = default;
        {
         Token ? _1 = null;
         Token _3;
         // λ1 keeps _1's value from before the attempt (null) so that it can be restored when
         // DETAILED is dropped, and bit 0 of λ2 marks DETAILED as already skipped.
         Token ? λ1 = _1;
         {uint λ2 = 0u;
          {
           CursorForFragment<Token> λ;
           int λBegin;

         if (s.MλAlloc(out λ))
           {
            λBegin = λ.c.RootIndex;
            // A checkpoint is taken before the optional DETAILED so that the cursor can return to
            // the first token when DETAILED is absent.
            λ.c.Save();
            if (λ.c.MoveNext())
              {
               λ2 &= 0xFFFFFFFE;
               λ1 = _1;

               if (!(λ.c.Value?.MλMatch(Tokens._DETAILED, this) ?? false))
                  this.MλFailed(λ.c.Value);
               else
                 {this.MλMatched(λ.c.Value);
                  _1 = λ.c.Value;
                 goto L1;
            }}

               // Reached when the first token is missing or is not DETAILED: DETAILED is marked
               // absent and STATSUSAGE is looked for at the first token instead.
               λ.c.Restore();
               λ2 |= 1u;
                  _1 = λ1;

         L1:
               if (λ.c.MoveNext())
                 {
                  if (!(λ.c.Value?.MλMatch(Tokens._STATSUSAGE, this) ?? false))
                     this.MλFailed(λ.c.Value);
                  else
                    {this.MλMatched(λ.c.Value);
                     _3 = λ.c.Value;
               λ.c.SyncParent();
               QueryCaptureWithOptionλret =
                   CreateQueryCaptureStatUsageOption(
                       _1, _3);goto MλFound;
                    }}

                    // If STATSUSAGE failed after DETAILED was taken, DETAILED is dropped and
                    // STATSUSAGE is retried at the first token. For example, with DETAILED VERBOSE
                    // the retry reads DETAILED as STATSUSAGE and fails, and with bit 0 set the
                    // first alternative gives up.
                    if ((λ2 & 1u)==0u)
                       {λ.c.Restore();
                       λ2 |= 1u;
                       _1 = λ1;
         goto L1;}
         // The checkpoint is discarded and the cursor reset before the VERBOSE alternative is
         // tried.
         λ.c.Rollback();
             λ.c.Reset(λBegin);
            }}

                 {
                  // Allocating a second cursor from the same fragment means VERBOSE is read from
                  // the rule's starting token, whatever the first alternative consumed.
                  CursorForFragment<Token> λ;
                  int λBegin;
                  Token _2;
                  if (s.MλAlloc(out λ))
                    {
                     λBegin = λ.c.RootIndex;
                     if (λ.c.MoveNext())
                       {
                        if (!(λ.c.Value?.MλMatch(Tokens._VERBOSE, this) ?? false))
                           this.MλFailed(λ.c.Value);
                        else
                          {this.MλMatched(λ.c.Value);
                           _2 = λ.c.Value;
                      λ.c.SyncParent();
                      QueryCaptureWithOptionλret =
                          CreateQueryCaptureVerboseOption(
                              _2);goto MλFound;
                     }}
                      λ.c.Reset(λBegin);
                     }
                 }
                    // Reached when both alternatives fail, or when no cursor could be allocated
                    // for either of them.
                    goto MλError;
                    MλFound:;
                      return QueryCaptureWithOptionλret;
                    MλError:;}
           return default;}
       }
      /// <summary>
      /// Matches INTO followed by a Name; the name is passed to the factory only after the Name
      /// sub-rule's tokens have been committed.
      /// </summary>
      protected virtual TdQueryCaptureInto QueryCaptureInto(in Fragment<Token> s)
       {TdQueryCaptureInto QueryCaptureIntoλret = default;
        {
         Token _1;
         SqlName _2;
         SqlName _3;
         {
           CursorForFragment<Token> λ;
           int λBegin;
           if (s.MλAlloc(out λ))
             {
              λBegin = λ.c.RootIndex;

              if (λ.c.MoveNext())
                {
                 if (!(λ.c.Value?.MλMatch(_INTO, this) ?? false))
                    this.MλFailed(λ.c.Value);
                 else
                   {this.MλMatched(λ.c.Value);
                    _1 = λ.c.Value;
                    {
                     λ.c.Save();
                     {
                       Fragment<Token> λ0 = λ.c.CreateFragment();
                       _2 = this.Name(in λ0);
                     }

                     if (_2.MλIsFail())

                           λ.c.Rollback();

                      else
                         {
                          λ.c.Sync();
                          λ.c.Commit();
                             _3 = _2;

          λ.c.SyncParent();
          // The factory receives the INTO token and the committed name; a failed Name leads to the
          // Reset below and a default result instead.
          QueryCaptureIntoλret =
              this.CreateQueryCaptureInto(
          _1
          , _3);goto MλFound;}}}

                }
                λ.c.Reset(λBegin);
             }
           goto MλError;
           MλFound:;
             return QueryCaptureIntoλret;
           MλError:;}
          return default;}
       }
      /// <summary>
      /// Matches AS, WORKLOAD and a Name, all required, and passes the two keyword tokens and the
      /// name to CreateQueryCaptureAsWorkload.
      /// </summary>
      protected virtual TdQueryCaptureAsWorkload QueryCaptureAsWorkload(in Fragment<Token> s)
       {TdQueryCaptureAsWorkload QueryCaptureAsWorkloadλret = default;
        {
         Token _1;
         Token _2;
         SqlName _3;
         SqlName _4;
         {
           CursorForFragment<Token> λ;
           int λBegin;
           if (s.MλAlloc(out λ))
             {
              λBegin = λ.c.RootIndex;

              if (λ.c.MoveNext())
                {
                 if (!(λ.c.Value?.MλMatch(_AS, this) ?? false))
                    this.MλFailed(λ.c.Value);
                 else
                   {this.MλMatched(λ.c.Value);
                    _1 = λ.c.Value;

                    if (λ.c.MoveNext())
                    {
                     if (!(λ.c.Value?.MλMatch(Tokens._WORKLOAD, this) ?? false))
                        this.MλFailed(λ.c.Value);
                     else
                       {this.MλMatched(λ.c.Value);
                        _2 = λ.c.Value;
                        {
                         λ.c.Save();
                         {
                           Fragment<Token> λ0 = λ.c.CreateFragment();
                           _3 = this.Name(in λ0);
                         }

                         if (_3.MλIsFail())

                               λ.c.Rollback();

                          else
                             {
                              λ.c.Sync();
                              λ.c.Commit();
                                 // The name is copied only on the committed path, so _4 is never a
                                 // failed sub-rule result when the factory runs.
                                 _4 = _3;

          λ.c.SyncParent();
          QueryCaptureAsWorkloadλret =
              this.CreateQueryCaptureAsWorkload(
          _1
          , _2
          , _4);goto MλFound;}}}}}

                }
                λ.c.Reset(λBegin);
             }
           goto MλError;
           MλFound:;
             return QueryCaptureAsWorkloadλret;
           MλError:;}
          return default;}
       }
     }
   }
