/*
 * Parses the SET SESSION CHARACTERISTICS statement with its transaction modes and isolation
 * levels, plus trigger action times and OR-separated trigger event lists. Each rule gets a cursor
 * over its input fragment from MλAlloc and records the cursor's root index as start. It then tries
 * its alternatives in a fixed order, resetting to that start before the next alternative or before
 * returning null. Keyword tokens are checked one at a time with MλMatch and reported through
 * MλMatched or MλFailed. Sub-rules run on a child fragment created after Save; a success is kept
 * with Sync, Commit and SyncParent, and a failure is undone with Rollback. Control flows from
 * SetSessionStatements through SessionCharacteristic and TransactionMode down to
 * TransactionModeAccess, IsolationLevel and SimpleValueSpecification, and the matched tokens and
 * sub-results are passed to the Create methods.
 */
using System.Collections.Generic;

using Zenletia.Matchine.Runtime;
using Zenletia.Matchine.Runtime.Collections;
using Zenletia.Matchine.Runtime.Matcher;
using Zenletia.Parsers.Coco;

using Miberia.AnsiSql.AST;


using static Zenletia.Common.Tools.Parser.BaseParser;

using AnyTypeFail = Zenletia.Matchine.Runtime.FailTest.AnyTypeButStructMatch.MatcherOps;
using NullableFail = Zenletia.Matchine.Runtime.FailTest.Nullable.MatcherOps;

namespace Miberia.AnsiSql.Parser;

public partial class SqlParser : Zenletia.Common.Tools.Parser.BaseParser<SqlSource>, ISqlParser
{
     /// <summary>
     /// Has a single alternative that delegates to SetSessionCharacteristicsStatement. It forwards
     /// the already-built setSession node so the statement created there receives it. It returns
     /// null when that rule fails or no cursor could be allocated from s.
     /// </summary>
     protected virtual ISqlTopLevelStatement SetSessionStatements(SqlSetSessionAbstract setSession, in Fragment<Token> s)
     {
          // The cursor starts as a default value and is filled in by MλAlloc; start keeps the root
          // index so that Reset can return to where this rule began.
          var cursor = default(CursorForFragment<Token>);
          // If MλAlloc fails, start stays 0 and the Reset below still runs with that value.
          var start = 0;
          if (s.MλAlloc(ref cursor))
          {
               start = cursor.c.RootIndex;
               // Save comes before CreateFragment so that the Rollback on failure and the Commit
               // on success below both act on the state taken here.
               cursor.c.Save();
               var fragment = cursor.c.CreateFragment();
               var statement = SetSessionCharacteristicsStatement(setSession, in fragment);
               // AnyTypeFail.MλIsFail judges the returned node; on failure the saved state is
               // rolled back and control falls through to Reset and null.
               if (AnyTypeFail.MλIsFail(statement))
                    cursor.c.Rollback();
               else
               {
                    // On success the order is Sync, Commit, then SyncParent; every sub-rule call
                    // in this file uses this same sequence before returning.
                    cursor.c.Sync();
                    cursor.c.Commit();
                    cursor.c.SyncParent();
                    return statement;
               }
          }
          cursor.c.Reset(start);
          return null;
     }
     /// <summary>
     /// Matches CHARACTERISTICS, then AS, then a comma-separated list of session characteristics,
     /// for example CHARACTERISTICS AS TRANSACTION READ ONLY. Each token is checked inside the
     /// previous one's success branch, so a missing or wrong token anywhere ends in Reset and a
     /// null return.
     /// </summary>
     protected virtual ISqlTopLevelStatement SetSessionCharacteristicsStatement(SqlSetSessionAbstract setSession, in Fragment<Token> s)
     {
          var cursor = default(CursorForFragment<Token>);
          var start = 0;
          if (s.MλAlloc(ref cursor))
          {
               start = cursor.c.RootIndex;
               // A false MoveNext means the fragment has no more tokens; no failure is reported
               // then, and control goes straight to the Reset below.
               if (cursor.c.MoveNext())
               {
                    // Because of the ?. operator, a null Value yields null, which is not true, so
                    // it takes the MλFailed branch just like a token that does not match.
                    if (cursor.c.Value?.MλMatch(Tokens._CHARACTERISTICS, this, default(RObjectType)) != true)
                         this.MλFailed(cursor.c.Value);
                    else
                    {
                         this.MλMatched(cursor.c.Value);
                         // The keyword tokens are kept so they can be passed to
                         // CreateSetSessionCharacteristicsStatement along with the parsed list.
                         var characteristicsKeyword = cursor.c.Value;
                         if (cursor.c.MoveNext())
                         {
                              if (cursor.c.Value?.MλMatch(Tokens._AS, this, default(RObjectType)) != true)
                                   this.MλFailed(cursor.c.Value);
                              else
                              {
                                   this.MλMatched(cursor.c.Value);
                                   var asKeyword = cursor.c.Value;
                                   cursor.c.Save();
                                   var fragment = cursor.c.CreateFragment();
                                   // Both lists start as null and are filled by Seq through its
                                   // ref parameters; they are only read after Seq reports success.
                                   IList<SqlSessionCharacteristic> characteristics = null;
                                   IList<Token> commas = null;
                                   // Seq calls SessionCharacteristic on the child fragment, using
                                   // COMMA as the separator, with the arguments false, 1 and
                                   // int.MaxValue. The lambda is static and captures nothing, so
                                   // the parser is passed in explicitly. The bool result is tested
                                   // with NullableFail rather than AnyTypeFail.
                                   if (!NullableFail.MλIsFail<bool>(base.Seq<SqlSessionCharacteristic, SqlParser>(this, ref fragment, static (parser, part) => parser.SessionCharacteristic(in part), Tokens._COMMA, ref characteristics, ref commas, false, 1, int.MaxValue)))
                                   {
                                        cursor.c.Sync();
                                        cursor.c.Commit();
                                        cursor.c.SyncParent();
                                        // The separator tokens collected in commas go into the
                                        // node next to the characteristics, so the node keeps both
                                        // the items and the commas between them.
                                        return CreateSetSessionCharacteristicsStatement(setSession, characteristicsKeyword, asKeyword, characteristics, commas);
                                   }
                                   // After Rollback, control falls out of the nested branches to
                                   // the Reset at the end of the method.
                                   cursor.c.Rollback();
                              }
                         }
                    }
               }
          }
          cursor.c.Reset(start);
          return null;
     }
     /// <summary>
     /// Matches TRANSACTION followed by a comma-separated list of transaction modes, for example
     /// TRANSACTION READ ONLY, ISOLATION LEVEL SERIALIZABLE. It has one alternative, and it returns
     /// null when either the keyword or the list fails.
     /// </summary>
     protected virtual SqlSessionCharacteristic SessionCharacteristic(in Fragment<Token> s)
     {
          var cursor = default(CursorForFragment<Token>);
          var start = 0;
          if (s.MλAlloc(ref cursor))
          {
               start = cursor.c.RootIndex;
               if (cursor.c.MoveNext())
               {
                    if (cursor.c.Value?.MλMatch(Tokens._TRANSACTION, this, default(RObjectType)) != true)
                         this.MλFailed(cursor.c.Value);
                    else
                    {
                         this.MλMatched(cursor.c.Value);
                         var transactionKeyword = cursor.c.Value;
                         cursor.c.Save();
                         var fragment = cursor.c.CreateFragment();
                         // These are filled by Seq through ref, as in
                         // SetSessionCharacteristicsStatement; modes holds the parsed modes and
                         // commas holds the separators between them.
                         IList<SqlTransactionMode> modes = null;
                         IList<Token> commas = null;
                         // Each list item is parsed by TransactionMode on a fresh part handed to
                         // the static lambda.
                         if (!NullableFail.MλIsFail<bool>(base.Seq<SqlTransactionMode, SqlParser>(this, ref fragment, static (parser, part) => parser.TransactionMode(in part), Tokens._COMMA, ref modes, ref commas, false, 1, int.MaxValue)))
                         {
                              cursor.c.Sync();
                              cursor.c.Commit();
                              cursor.c.SyncParent();
                              return CreateSessionTransactionCharacteristics(transactionKeyword, modes, commas);
                         }
                         cursor.c.Rollback();
                    }
               }
          }
          cursor.c.Reset(start);
          return null;
     }
     /// <summary>
     /// Tries three alternatives in order, and the first to succeed wins: an access mode through
     /// TransactionModeAccess, ISOLATION LEVEL followed by an isolation level, and DIAGNOSTICS SIZE
     /// followed by a simple value specification.
     /// </summary>
     protected virtual SqlTransactionMode TransactionMode(in Fragment<Token> s)
     {
          var cursor = default(CursorForFragment<Token>);
          var start = 0;
          if (s.MλAlloc(ref cursor))
          {
               start = cursor.c.RootIndex;
               cursor.c.Save();
               var fragment = cursor.c.CreateFragment();
               // The access alternative runs entirely in a child fragment, so a failure here is
               // undone by Rollback before the keyword alternatives are tried.
               var access = TransactionModeAccess(in fragment);
               if (AnyTypeFail.MλIsFail(access))
                    cursor.c.Rollback();
               else
               {
                    cursor.c.Sync();
                    cursor.c.Commit();
                    cursor.c.SyncParent();
                    return access;
               }
          }
          // Resetting to start before the second alternative makes ISOLATION be matched against
          // the first token of s, not against the position left by the failed access attempt.
          cursor.c.Reset(start);
          // MλAlloc is called again on the same s, so each alternative gets a cursor set up from
          // the beginning of the fragment.
          if (s.MλAlloc(ref cursor))
          {
               start = cursor.c.RootIndex;
               if (cursor.c.MoveNext())
               {
                    if (cursor.c.Value?.MλMatch(Tokens._ISOLATION, this, default(RObjectType)) != true)
                         this.MλFailed(cursor.c.Value);
                    else
                    {
                         this.MλMatched(cursor.c.Value);
                         var isolationKeyword = cursor.c.Value;
                         if (cursor.c.MoveNext())
                         {
                              if (cursor.c.Value?.MλMatch(Tokens._LEVEL, this, default(RObjectType)) != true)
                                   this.MλFailed(cursor.c.Value);
                              else
                              {
                                   this.MλMatched(cursor.c.Value);
                                   var levelKeyword = cursor.c.Value;
                                   cursor.c.Save();
                                   var fragment = cursor.c.CreateFragment();
                                   // The level is parsed in a child fragment after ISOLATION
                                   // LEVEL; if IsolationLevel returns a failure, the saved state
                                   // is rolled back and the DIAGNOSTICS alternative is tried next.
                                   var isolationLevel = IsolationLevel(in fragment);
                                   if (AnyTypeFail.MλIsFail(isolationLevel))
                                        cursor.c.Rollback();
                                   else
                                   {
                                        cursor.c.Sync();
                                        cursor.c.Commit();
                                        cursor.c.SyncParent();
                                        return CreateTransactionModeIsolationLevel(isolationKeyword, levelKeyword, isolationLevel);
                                   }
                              }
                         }
                    }
               }
          }
          // Before trying DIAGNOSTICS SIZE, the cursor goes back to start, which was set again by
          // the second alternative's MλAlloc when that succeeded.
          cursor.c.Reset(start);
          if (s.MλAlloc(ref cursor))
          {
               start = cursor.c.RootIndex;
               if (cursor.c.MoveNext())
               {
                    if (cursor.c.Value?.MλMatch(Tokens._DIAGNOSTICS, this, default(RObjectType)) != true)
                         this.MλFailed(cursor.c.Value);
                    else
                    {
                         this.MλMatched(cursor.c.Value);
                         var diagnosticsKeyword = cursor.c.Value;
                         if (cursor.c.MoveNext())
                         {
                              if (cursor.c.Value?.MλMatch(Tokens._SIZE, this, default(RObjectType)) != true)
                                   this.MλFailed(cursor.c.Value);
                              else
                              {
                                   this.MλMatched(cursor.c.Value);
                                   var sizeKeyword = cursor.c.Value;
                                   cursor.c.Save();
                                   var fragment = cursor.c.CreateFragment();
                                   // The value after SIZE is limited only by what
                                   // SimpleValueSpecification accepts; this rule itself checks
                                   // nothing more about it.
                                   var size = SimpleValueSpecification(in fragment);
                                   if (AnyTypeFail.MλIsFail(size))
                                        cursor.c.Rollback();
                                   else
                                   {
                                        cursor.c.Sync();
                                        cursor.c.Commit();
                                        cursor.c.SyncParent();
                                        return CreateTransactionModeDiagnosticSize(diagnosticsKeyword, sizeKeyword, size);
                                   }
                              }
                         }
                    }
               }
          }
          // This is reached only when all three alternatives have failed, and null signals that to
          // the Seq call in SessionCharacteristic.
          cursor.c.Reset(start);
          return null;
     }
     /// <summary>
     /// Matches READ ONLY or READ WRITE, tried in that order. For READ WRITE, the first alternative
     /// matches READ, reports MλFailed on WRITE, and resets; the second alternative then reads READ
     /// again and matches WRITE.
     /// </summary>
     protected virtual SqlTransactionMode TransactionModeAccess(in Fragment<Token> s)
     {
          var cursor = default(CursorForFragment<Token>);
          var start = 0;
          if (s.MλAlloc(ref cursor))
          {
               start = cursor.c.RootIndex;
               if (cursor.c.MoveNext())
               {
                    if (cursor.c.Value?.MλMatch(Tokens._READ, this, default(RObjectType)) != true)
                         this.MλFailed(cursor.c.Value);
                    else
                    {
                         this.MλMatched(cursor.c.Value);
                         var readKeyword = cursor.c.Value;
                         if (cursor.c.MoveNext())
                         {
                              if (cursor.c.Value?.MλMatch(Tokens._ONLY, this, default(RObjectType)) != true)
                                   this.MλFailed(cursor.c.Value);
                              else
                              {
                                   this.MλMatched(cursor.c.Value);
                                   var onlyKeyword = cursor.c.Value;
                                   // These alternatives consume only keyword tokens and create no
                                   // child fragment, so only SyncParent is called, with no Save or
                                   // Commit.
                                   cursor.c.SyncParent();
                                   return CreateTransactionModeAccessReadOnly(readKeyword, onlyKeyword);
                              }
                         }
                    }
               }
          }
          // The reset is needed because both alternatives begin with READ; without it, the second
          // alternative would start after the READ already consumed by the first.
          cursor.c.Reset(start);
          if (s.MλAlloc(ref cursor))
          {
               start = cursor.c.RootIndex;
               if (cursor.c.MoveNext())
               {
                    if (cursor.c.Value?.MλMatch(Tokens._READ, this, default(RObjectType)) != true)
                         this.MλFailed(cursor.c.Value);
                    else
                    {
                         this.MλMatched(cursor.c.Value);
                         var readKeyword = cursor.c.Value;
                         if (cursor.c.MoveNext())
                         {
                              if (cursor.c.Value?.MλMatch(Tokens._WRITE, this, default(RObjectType)) != true)
                                   this.MλFailed(cursor.c.Value);
                              else
                              {
                                   this.MλMatched(cursor.c.Value);
                                   var writeKeyword = cursor.c.Value;
                                   cursor.c.SyncParent();
                                   return CreateTransactionModeAccessReadWrite(readKeyword, writeKeyword);
                              }
                         }
                    }
               }
          }
          cursor.c.Reset(start);
          return null;
     }
     /// <summary>
     /// Tries four alternatives in order: READ UNCOMMITTED, READ COMMITTED, REPEATABLE READ and
     /// SERIALIZABLE, each built only from keyword tokens. For READ COMMITTED, the first
     /// alternative fails on COMMITTED, the cursor resets, and the second alternative matches both
     /// tokens.
     /// </summary>
     protected virtual SqlIsolationLevel IsolationLevel(in Fragment<Token> s)
     {
          var cursor = default(CursorForFragment<Token>);
          var start = 0;
          if (s.MλAlloc(ref cursor))
          {
               start = cursor.c.RootIndex;
               if (cursor.c.MoveNext())
               {
                    if (cursor.c.Value?.MλMatch(Tokens._READ, this, default(RObjectType)) != true)
                         this.MλFailed(cursor.c.Value);
                    else
                    {
                         this.MλMatched(cursor.c.Value);
                         var readKeyword = cursor.c.Value;
                         if (cursor.c.MoveNext())
                         {
                              if (cursor.c.Value?.MλMatch(Tokens._UNCOMMITTED, this, default(RObjectType)) != true)
                                   this.MλFailed(cursor.c.Value);
                              else
                              {
                                   this.MλMatched(cursor.c.Value);
                                   var uncommittedKeyword = cursor.c.Value;
                                   cursor.c.SyncParent();
                                   return CreateIsolationLevelReadUncommitted(readKeyword, uncommittedKeyword);
                              }
                         }
                    }
               }
          }
          cursor.c.Reset(start);
          if (s.MλAlloc(ref cursor))
          {
               start = cursor.c.RootIndex;
               if (cursor.c.MoveNext())
               {
                    if (cursor.c.Value?.MλMatch(Tokens._READ, this, default(RObjectType)) != true)
                         this.MλFailed(cursor.c.Value);
                    else
                    {
                         this.MλMatched(cursor.c.Value);
                         var readKeyword = cursor.c.Value;
                         if (cursor.c.MoveNext())
                         {
                              if (cursor.c.Value?.MλMatch(Tokens._COMMITTED, this, default(RObjectType)) != true)
                                   this.MλFailed(cursor.c.Value);
                              else
                              {
                                   this.MλMatched(cursor.c.Value);
                                   var committedKeyword = cursor.c.Value;
                                   cursor.c.SyncParent();
                                   return CreateIsolationLevelReadCommitted(readKeyword, committedKeyword);
                              }
                         }
                    }
               }
          }
          // REPEATABLE READ puts READ second, so after a reset here the REPEATABLE check sees the
          // first token of s again.
          cursor.c.Reset(start);
          if (s.MλAlloc(ref cursor))
          {
               start = cursor.c.RootIndex;
               if (cursor.c.MoveNext())
               {
                    if (cursor.c.Value?.MλMatch(Tokens._REPEATABLE, this, default(RObjectType)) != true)
                         this.MλFailed(cursor.c.Value);
                    else
                    {
                         this.MλMatched(cursor.c.Value);
                         var repeatableKeyword = cursor.c.Value;
                         if (cursor.c.MoveNext())
                         {
                              if (cursor.c.Value?.MλMatch(Tokens._READ, this, default(RObjectType)) != true)
                                   this.MλFailed(cursor.c.Value);
                              else
                              {
                                   this.MλMatched(cursor.c.Value);
                                   var readKeyword = cursor.c.Value;
                                   cursor.c.SyncParent();
                                   return CreateIsolationLevelRepeatableRead(repeatableKeyword, readKeyword);
                              }
                         }
                    }
               }
          }
          // SERIALIZABLE is the only single-token level, and a token after it is not examined by
          // this rule.
          cursor.c.Reset(start);
          if (s.MλAlloc(ref cursor))
          {
               start = cursor.c.RootIndex;
               if (cursor.c.MoveNext())
               {
                    if (cursor.c.Value?.MλMatch(Tokens._SERIALIZABLE, this, default(RObjectType)) != true)
                         this.MλFailed(cursor.c.Value);
                    else
                    {
                         this.MλMatched(cursor.c.Value);
                         var serializableKeyword = cursor.c.Value;
                         cursor.c.SyncParent();
                         return CreateIsolationLevelSerializable(serializableKeyword);
                    }
               }
          }
          cursor.c.Reset(start);
          return null;
     }
     /// <summary>
     /// Tries BEFORE, AFTER and INSTEAD OF in that order. BEFORE and AFTER each take one token,
     /// while INSTEAD must be followed by OF, or the rule resets and returns null.
     /// </summary>
     protected virtual SqlActionTime ActionTime(in Fragment<Token> s)
     {
          var cursor = default(CursorForFragment<Token>);
          var start = 0;
          if (s.MλAlloc(ref cursor))
          {
               start = cursor.c.RootIndex;
               if (cursor.c.MoveNext())
               {
                    if (cursor.c.Value?.MλMatch(Tokens._BEFORE, this, default(RObjectType)) != true)
                         this.MλFailed(cursor.c.Value);
                    else
                    {
                         this.MλMatched(cursor.c.Value);
                         var beforeKeyword = cursor.c.Value;
                         cursor.c.SyncParent();
                         return CreateBeforeActionTime(beforeKeyword);
                    }
               }
          }
          cursor.c.Reset(start);
          if (s.MλAlloc(ref cursor))
          {
               start = cursor.c.RootIndex;
               if (cursor.c.MoveNext())
               {
                    if (cursor.c.Value?.MλMatch(Tokens._AFTER, this, default(RObjectType)) != true)
                         this.MλFailed(cursor.c.Value);
                    else
                    {
                         this.MλMatched(cursor.c.Value);
                         var afterKeyword = cursor.c.Value;
                         cursor.c.SyncParent();
                         return CreateAfterActionTime(afterKeyword);
                    }
               }
          }
          // The last alternative needs two tokens, so an INSTEAD with no following token or with a
          // token other than OF still leads to the final Reset.
          cursor.c.Reset(start);
          if (s.MλAlloc(ref cursor))
          {
               start = cursor.c.RootIndex;
               if (cursor.c.MoveNext())
               {
                    if (cursor.c.Value?.MλMatch(Tokens._INSTEAD, this, default(RObjectType)) != true)
                         this.MλFailed(cursor.c.Value);
                    else
                    {
                         this.MλMatched(cursor.c.Value);
                         var insteadKeyword = cursor.c.Value;
                         if (cursor.c.MoveNext())
                         {
                              if (cursor.c.Value?.MλMatch(Tokens._OF, this, default(RObjectType)) != true)
                                   this.MλFailed(cursor.c.Value);
                              else
                              {
                                   this.MλMatched(cursor.c.Value);
                                   var ofKeyword = cursor.c.Value;
                                   cursor.c.SyncParent();
                                   return CreateInsteadOfActionTime(insteadKeyword, ofKeyword);
                              }
                         }
                    }
               }
          }
          cursor.c.Reset(start);
          return null;
     }
     /// <summary>
     /// Parses one or more trigger events separated by OR tokens by passing Tokens._OR to Seq
     /// instead of a comma. The OR tokens are collected in separators and passed to
     /// CreateTriggerEventsList along with the events.
     /// </summary>
     protected virtual SqlTriggerEventsList TriggerEventsList(in Fragment<Token> s)
     {
          var cursor = default(CursorForFragment<Token>);
          var start = 0;
          if (s.MλAlloc(ref cursor))
          {
               start = cursor.c.RootIndex;
               cursor.c.Save();
               var fragment = cursor.c.CreateFragment();
               IList<SqlTriggerEvent> events = null;
               IList<Token> separators = null;
               // Each event is parsed by TriggerEvent; a failed sequence is rolled back, and the
               // method then resets to start and returns null.
               if (!NullableFail.MλIsFail<bool>(base.Seq<SqlTriggerEvent, SqlParser>(this, ref fragment, static (parser, part) => parser.TriggerEvent(in part), Tokens._OR, ref events, ref separators, false, 1, int.MaxValue)))
               {
                    cursor.c.Sync();
                    cursor.c.Commit();
                    cursor.c.SyncParent();
                    return CreateTriggerEventsList(events, separators);
               }
               cursor.c.Rollback();
          }
          cursor.c.Reset(start);
          return null;
     }
}
