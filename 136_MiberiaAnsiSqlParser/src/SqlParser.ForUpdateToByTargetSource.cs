/*
 * Parses the row-locking clause of a query and the MERGE statement with its WHEN [NOT] MATCHED
 * clauses, turning tokens into AST nodes through the Create* factory methods. Each rule method
 * gets a cursor over its input fragment, matches keywords itself and calls other rule methods on
 * child fragments, bracketing each call with Save and then either Rollback or Sync plus Commit.
 * Optional parts are handled by goto labels and a bit mask, MλRecoveryDepth, with one bit per
 * optional element. When a later step fails, the catch label for that element rewinds to the
 * element's checkpoint once and resumes without it. A rule that fails completely resets the cursor
 * to its starting index and returns null, except that ForUpdate first tries TryRecover.
 */
#pragma warning disable
using System.Collections;
using System.Collections.Generic;
using System.Collections.Immutable;
using Zenletia.Common.AST;
using Zenletia.Common.Tools;
using Zenletia.Common.Tools.Parser;
using Zenletia.Matchine.Runtime;
using Zenletia.Matchine.Runtime.Collections;
using Zenletia.Matchine.Runtime.Matcher;
using Zenletia.Matchine.Runtime.FailTest;
using Zenletia.Parsers.Coco;
using Zenletia.Parsers;
using Miberia.AnsiSql.AST;

namespace Miberia.AnsiSql.Parser
{
public partial class SqlParser
{
                        /// <summary>
                        /// Matches FOR, then a lock strength from LockStrengthOption, then an
                        /// optional OF followed by an expression, and builds the node with
                        /// CreateForUpdate; of and exprOf stay null when OF is absent.
                        /// </summary>
                        protected virtual SqlForUpdate ForUpdate(in Fragment<Token> s)
                        {
                                        CursorForFragment<Token> MλSrc = default;

                                                  // Bit 1 marks that the optional OF clause has been
                                                  // given up, so its recovery at MλTryCatch1 runs at
                                                  // most once.
                                                  uint MλRecoveryDepth = 0;

                    int MλRootIndex = default;
                    Token __for = default;
         SqlLockStrengthBase lockStrengthOption = default; 
         SqlLockStrengthBase forUpdate = default;
         Token of = default;
         SqlExpr expression = default; 
         SqlExpr exprOf = default; 
         // Values of of and exprOf from before the OF attempt, put back if that attempt is undone.
         SqlExpr MλSavedExprOf = default;
         Token MλSavedOf = default;

MλTryOption0:               
                            if (!s.MλAlloc(ref MλSrc)) goto MλTryCatch1;
                            // Start index kept so MλTryCatch0 can reset the cursor after FOR or
                            // the lock strength fails to match.
                            MλRootIndex = MλSrc.c.RootIndex;
                            if (!MλSrc.c.MoveNext()) goto MλTryCatch0;
                    if (MλSrc.c.Value == null || !MλSrc.c.Value.MλMatch(Tokens._FOR, this, default))
                            { MλFailed(MλSrc.c.Value); goto MλTryCatch0; }
                        MλMatched(MλSrc.c.Value);
                         
                              __for = MλSrc.c.Value;
                             MλSrc.c.Save(); 
                          // The lock strength is required: if the sub-rule fails, this rule gives
                          // up through MλTryCatch0 rather than building a clause without it.
                          var MλMatched1 = lockStrengthOption = LockStrengthOption(MλSrc.c.CreateFragment());
 if (MλMatched1.MλIsFail()) { MλSrc.c.Rollback(); goto MλTryCatch0;} else { MλSrc.c.Sync(); MλSrc.c.Commit(); }
                     
                              forUpdate = lockStrengthOption;
                             // Checkpoint taken after the lock strength, which MλTryCatch1
                             // restores when the OF clause does not match.
                             MλSrc.c.Save(); 
                            // No token after the lock strength means there is no OF clause; the
                            // bit is set so recovery is treated as spent and the node is built
                            // with of and exprOf null.
                            if (!MλSrc.c.MoveNext()){ MλRecoveryDepth |= 1u; goto MλTryInsert1; }
                            else MλRecoveryDepth &= ~1u;
                 
                            MλSavedExprOf = exprOf;
                            MλSavedOf = of;
                    if (MλSrc.c.Value == null || !MλSrc.c.Value.MλMatch(Tokens._OF, this, default))
                            { MλFailed(MλSrc.c.Value); goto MλTryCatch1; }
                        MλMatched(MλSrc.c.Value);
                         
                              of = MλSrc.c.Value;
                             MλSrc.c.Save(); 
                          var MλMatched2 = expression = Expression(MλSrc.c.CreateFragment());
 if (MλMatched2.MλIsFail()) { MλSrc.c.Rollback(); goto MλTryCatch1;} else { MλSrc.c.Sync(); MλSrc.c.Commit(); }
                     
                              exprOf = expression;
                                 goto MλTryInsert1;  
// Reached when OF or its expression fails. With bit 1 clear, the cursor goes back to the
// checkpoint, of and exprOf are put back, and the clause is built without OF; for FOR UPDATE
// NOWAIT the NOWAIT token fails the OF test, and the result keeps FOR and UPDATE only.
MλTryCatch1: if((MλRecoveryDepth & 1u) == 0)
                            { MλSrc.c.Restore(); MλRecoveryDepth |= 1u; exprOf = MλSavedExprOf; of = MλSavedOf; goto MλTryInsert1; }
                        MλSrc.c.Rollback();
// Everything matched so far is dropped and the cursor returns to the start index before recovery
// is tried.
MλTryCatch0:
                            MλSrc.c.Reset(MλRootIndex);
                            goto MλBody;
// Success path, reached with or without the OF clause.
MλTryInsert1:MλSrc.c.SyncParent();
        {
#line 340 "../../..\Platform\Definition\Miberia.AnsiSql\Model\SqlParser.g:1320"
            return CreateForUpdate(__for, forUpdate, of, exprOf);
        }
MλBody:;
            SqlForUpdate MλMatched0 = default;
                                                SqlForUpdate MλMatched3 = default;
                            
// Fallback when normal matching fails: TryRecover runs ForUpdateRecovery on the original fragment
// and builds its result through SqlForUpdate.Factory.
MλMatch0:        MλMatched0 = TryRecover(in s, ForUpdateRecovery, SqlForUpdate.Factory);
                if (!MλMatched0.MλIsFail()) { MλMatched3 = MλMatched0; 
            goto MλConfirm0;}
                                        // Both normal matching and recovery failed.
                                        return null;
        MλConfirm0:
                                                return MλMatched3;
                        }
                        /// <summary>
                        /// Matches the single keyword UPDATE and wraps it with CreteLockUpdate; any
                        /// other token, or no token, resets the cursor and yields null.
                        /// </summary>
                        protected virtual SqlLockStrengthBase LockStrengthOption(in Fragment<Token> s)
                        {
                                        CursorForFragment<Token> MλSrc = default;

                    int MλRootIndex = default;
                    Token __update = default;

MλTryOption0:               
                            if (!s.MλAlloc(ref MλSrc)) goto MλTryCatch0;
                            MλRootIndex = MλSrc.c.RootIndex;
                            if (!MλSrc.c.MoveNext()) goto MλTryCatch0;
                    if (MλSrc.c.Value == null || !MλSrc.c.Value.MλMatch(Tokens._UPDATE, this, default))
                            { MλFailed(MλSrc.c.Value); goto MλTryCatch0; }
                        MλMatched(MλSrc.c.Value);
                         
                              __update = MλSrc.c.Value;
                       goto MλTryInsert1;  
MλTryCatch0:
                            MλSrc.c.Reset(MλRootIndex);
                            goto MλBody;
MλTryInsert1:MλSrc.c.SyncParent();
        {
#line 325 "../../..\Platform\Definition\Miberia.AnsiSql\Model\SqlParser.g:1265"
            return CreteLockUpdate(__update);
        }
MλBody:;
            {
#line 327 "../../..\Platform\Definition\Miberia.AnsiSql\Model\SqlParser.g:1270"
            // Failure result, which ForUpdate tests with MλIsFail.
            return null;
        }
                        }
                        /// <summary>
                        /// Matches MERGE [INTO] target [alias] USING source ON condition followed
                        /// by one or more WHEN clauses, and passes every matched token and node to
                        /// CreateMergeStatement.
                        /// </summary>
                        protected virtual SqlMergeStatement MergeStatement(in Fragment<Token> s)
                        {
                                        CursorForFragment<Token> MλSrc = default;

                                                  // Bit 4 covers the optional INTO, bit 2 covers the
                                                  // optional alias, and bit 1 records that at least
                                                  // one WHEN clause matched.
                                                  uint MλRecoveryDepth = 0;

                    int MλRootIndex = default;
                    Token merge = default;
         Token into = default;
         SqlMergeTarget target = default; 
         SqlMergeTarget mergeTarget = default; 
         SqlAsCorrelationName alias = default; 
         SqlAsCorrelationName correlationName = default; 
         Token @using = default;
         SqlMergeUsing mergeUsing = default; 
         SqlMergeUsing source = default; 
         Token on = default;
         SqlExpr condition = default; 
         SqlExpr expr = default; 
         IList<ISqlMergeMatchOperation> clauses = default; 
         ISqlMergeMatchOperation whenMatched = default; 
         // Number of WHEN clauses accepted so far, used to trim the list after the loop ends.
         int MλCount1 = 0;
         SqlAsCorrelationName MλSavedObject1 = default;
         Token MλSavedObject2 = default;

MλTryOption0:               
                            if (!s.MλAlloc(ref MλSrc)) goto MλTryCatch2;
                            MλRootIndex = MλSrc.c.RootIndex;
                            // MERGE is required; without it the rule ends at MλTryCatch4 with
                            // null.
                            if (!MλSrc.c.MoveNext()) goto MλTryCatch4;
                    if (MλSrc.c.Value == null || !MλSrc.c.Value.MλMatch(Tokens._MERGE, this, default))
                            { MλFailed(MλSrc.c.Value); goto MλTryCatch4; }
                        MλMatched(MλSrc.c.Value);
                         
                              merge = MλSrc.c.Value;
                             MλSrc.c.Save(); 
                          // No token after MERGE: INTO is marked as given up and the target is
                          // tried at this point, which leads to null if it fails.
                          if (!MλSrc.c.MoveNext()){ MλRecoveryDepth |= 4u; goto MλClause1; }
                            else MλRecoveryDepth &= ~4u;
                 
                            // Earlier value of into, put back if MλTryCatch3 drops the INTO
                            // keyword.
                            MλSavedObject2 = into;
                    if (MλSrc.c.Value == null || !MλSrc.c.Value.MλMatch(Tokens._INTO, this, default))
                            { MλFailed(MλSrc.c.Value); goto MλTryCatch3; }
                        MλMatched(MλSrc.c.Value);
                         
                              into = MλSrc.c.Value;
// The target is required. Its failure goes to MλTryCatch3, which retries once from the checkpoint
// after MERGE with INTO dropped while bit 4 is clear.
MλClause1:                   MλSrc.c.Save();
                          var MλMatched1 = target = MergeTarget(MλSrc.c.CreateFragment());
 if (MλMatched1.MλIsFail()) { MλSrc.c.Rollback(); goto MλTryCatch3;} else { MλSrc.c.Sync(); MλSrc.c.Commit(); }
                     
                              mergeTarget = target;
                             // Checkpoint before the optional alias, with bit 2 cleared so that
                             // MλTryCatch2 may still drop the alias once.
                             MλSrc.c.Save(); 
                            MλRecoveryDepth &= ~2u;
                        MλSavedObject1 = alias;
                             MλSrc.c.Save(); 
                          var MλMatched2 = correlationName = AsCorrelationName(MλSrc.c.CreateFragment());
 // A failed alias, or any failure from USING through ON, sends control to MλTryCatch2.
 if (MλMatched2.MλIsFail()) { MλSrc.c.Rollback(); goto MλTryCatch2;} else { MλSrc.c.Sync(); MλSrc.c.Commit(); }
                     
                              alias = correlationName;
// Entry point when parsing resumes after the alias has been dropped.
MλClause3:
                            if (!MλSrc.c.MoveNext()) goto MλTryCatch2;
                    if (MλSrc.c.Value == null || !MλSrc.c.Value.MλMatch(Tokens._USING, this, default))
                            { MλFailed(MλSrc.c.Value); goto MλTryCatch2; }
                        MλMatched(MλSrc.c.Value);
                         
                              @using = MλSrc.c.Value;
                             MλSrc.c.Save(); 
                          var MλMatched3 = mergeUsing = MergeUsing(MλSrc.c.CreateFragment());
 if (MλMatched3.MλIsFail()) { MλSrc.c.Rollback(); goto MλTryCatch2;} else { MλSrc.c.Sync(); MλSrc.c.Commit(); }
                     
                              source = mergeUsing;
                            if (!MλSrc.c.MoveNext()) goto MλTryCatch2;
                    if (MλSrc.c.Value == null || !MλSrc.c.Value.MλMatch(Tokens._ON, this, default))
                            { MλFailed(MλSrc.c.Value); goto MλTryCatch2; }
                        MλMatched(MλSrc.c.Value);
                         
                              on = MλSrc.c.Value;
                             MλSrc.c.Save(); 
                          var MλMatched5 = condition = Expression(MλSrc.c.CreateFragment());
 if (MλMatched5.MλIsFail()) { MλSrc.c.Rollback(); goto MλTryCatch2;} else { MλSrc.c.Sync(); MλSrc.c.Commit(); }
                     
                              expr = condition;
                            // Bit 1 is cleared so that it shows only whether the loop below
                            // matches any WHEN clause.
                            MλRecoveryDepth &= ~1u;
                        MλCount1 = clauses == null ? 0 : clauses.Count;
// Loop that adds WHEN clauses one at a time until MergeWhenMatchedClause fails.
MλClause5:
                             MλSrc.c.Save(); 
                          var MλMatched7 = whenMatched = MergeWhenMatchedClause(MλSrc.c.CreateFragment());
 if (MλMatched7.MλIsFail()) { MλSrc.c.Rollback(); goto MλBody7;} else { MλSrc.c.Sync(); MλSrc.c.Commit(); }
                     
                              // Appends the clause to clauses, creating the list on first use,
                              // then sets bit 1 and updates the count.
                              Zenletia.Matchine.Runtime.MatcherOps.AddBinding(ref clauses, whenMatched);
                             MλRecoveryDepth |= 1u;
                        MλCount1 = clauses == null ? 0 : clauses.Count;
            goto MλClause5;
                         // With at least one clause, the list is cut back to MλCount1 and the
                         // statement is built. For two WHEN clauses followed by a token that does
                         // not start a third, the count is 2. With zero clauses, control falls
                         // into the catch chain below.
                         MλBody7:if ((MλRecoveryDepth & 1u) != 0) { Zenletia.Matchine.Runtime.MatcherOps.SetLength(clauses, MλCount1); goto MλInsert3; }
// While bit 2 is clear, this rewinds to the checkpoint before the alias, restores alias and
// resumes at USING; otherwise it rolls back one level and moves on to the INTO recovery.
MλTryCatch2: if((MλRecoveryDepth & 2u) == 0)
                            { MλRecoveryDepth |= 2u; MλSrc.c.Restore(); alias = MλSavedObject1; goto MλClause3; }
                        MλSrc.c.Rollback();
// While bit 4 is clear, this rewinds to just after MERGE, restores into and tries the target
// without INTO; otherwise it moves on to full failure.
MλTryCatch3: if ((MλRecoveryDepth & 4u) == 0)
                            { MλSrc.c.Restore(); MλRecoveryDepth |= 4u; into = MλSavedObject2; goto MλClause1; }
                        MλSrc.c.Rollback();
// Full failure: the cursor returns to its start index and the method returns null.
MλTryCatch4:
                            MλSrc.c.Reset(MλRootIndex);
                            goto MλBody;
MλInsert3:MλSrc.c.SyncParent();
        {
#line 789 "../../..\Platform\Definition\Miberia.AnsiSql\Model\SqlParser.g:768"
            return CreateMergeStatement(merge, into, mergeTarget, alias, @using, source, on, expr, clauses);
        }
MλBody:;
            {
#line 791 "../../..\Platform\Definition\Miberia.AnsiSql\Model\SqlParser.g:773"
            return null;
        }
                        }
                        /// <summary>
                        /// Delegates to MergeTargetName and returns that node unchanged, or null
                        /// when it fails.
                        /// </summary>
                        protected virtual SqlMergeTarget MergeTarget(in Fragment<Token> s)
                        {
                                        CursorForFragment<Token> MλSrc = default;

                    int MλRootIndex = default;
                    SqlMergeTarget name = default; 
         SqlMergeTarget mergeTargetName = default; 

MλTryOption0:               
                            if (!s.MλAlloc(ref MλSrc)) goto MλTryCatch1;
                            MλRootIndex = MλSrc.c.RootIndex;
                        MλSrc.c.Save();
                          var MλMatched0 = name = MergeTargetName(MλSrc.c.CreateFragment());
 if (MλMatched0.MλIsFail()) { MλSrc.c.Rollback(); goto MλTryCatch1;} else { MλSrc.c.Sync(); MλSrc.c.Commit(); }
                     
                              mergeTargetName = name;
                       goto MλTryInsert1;  
MλTryCatch1:
                            MλSrc.c.Reset(MλRootIndex);
                            goto MλBody;
MλTryInsert1:MλSrc.c.SyncParent();
        {
#line 749 "../../..\Platform\Definition\Miberia.AnsiSql\Model\SqlParser.g:689"
            return mergeTargetName;
        }
MλBody:;
            {
#line 751 "../../..\Platform\Definition\Miberia.AnsiSql\Model\SqlParser.g:694"
            return null;
        }
                        }
                        /// <summary>
                        /// Parses a Name and wraps it with CreateMergeTargetName; the cursor is
                        /// reset and null returned when no name matches.
                        /// </summary>
                        protected virtual SqlMergeTarget MergeTargetName(in Fragment<Token> s)
                        {
                                        CursorForFragment<Token> MλSrc = default;

                    int MλRootIndex = default;
                    SqlName name = default; 
         SqlName mergeTargetName = default; 

MλTryOption0:               
                            if (!s.MλAlloc(ref MλSrc)) goto MλTryCatch1;
                            MλRootIndex = MλSrc.c.RootIndex;
                        MλSrc.c.Save();
                          var MλMatched0 = name = Name(MλSrc.c.CreateFragment());
 if (MλMatched0.MλIsFail()) { MλSrc.c.Rollback(); goto MλTryCatch1;} else { MλSrc.c.Sync(); MλSrc.c.Commit(); }
                     
                              mergeTargetName = name;
                       goto MλTryInsert1;  
MλTryCatch1:
                            MλSrc.c.Reset(MλRootIndex);
                            goto MλBody;
MλTryInsert1:MλSrc.c.SyncParent();
        {
#line 775 "../../..\Platform\Definition\Miberia.AnsiSql\Model\SqlParser.g:715"
            return CreateMergeTargetName(mergeTargetName);
        }
MλBody:;
            {
#line 777 "../../..\Platform\Definition\Miberia.AnsiSql\Model\SqlParser.g:720"
            return null;
        }
                        }
                        /// <summary>
                        /// Parses a table reference as the MERGE source and wraps it with
                        /// CreateMergeUsingTableReference, or returns null.
                        /// </summary>
                        protected virtual SqlMergeUsing MergeUsing(in Fragment<Token> s)
                        {
                                        CursorForFragment<Token> MλSrc = default;

                    int MλRootIndex = default;
                    SqlTableReference tableReference = default; 
         SqlTableReference mergeUsingTableReference = default; 

MλTryOption0:               
                            if (!s.MλAlloc(ref MλSrc)) goto MλTryCatch1;
                            MλRootIndex = MλSrc.c.RootIndex;
                        MλSrc.c.Save();
                          var MλMatched0 = tableReference = TableReference(MλSrc.c.CreateFragment());
 if (MλMatched0.MλIsFail()) { MλSrc.c.Rollback(); goto MλTryCatch1;} else { MλSrc.c.Sync(); MλSrc.c.Commit(); }
                     
                              mergeUsingTableReference = tableReference;
                       goto MλTryInsert1;  
MλTryCatch1:
                            MλSrc.c.Reset(MλRootIndex);
                            goto MλBody;
MλTryInsert1:MλSrc.c.SyncParent();
        {
#line 810 "../../..\Platform\Definition\Miberia.AnsiSql\Model\SqlParser.g:804"
            return CreateMergeUsingTableReference(tableReference);
        }
MλBody:;
            {
#line 812 "../../..\Platform\Definition\Miberia.AnsiSql\Model\SqlParser.g:809"
            return null;
        }
                        }
                        /// <summary>
                        /// Matches WHEN [NOT] MATCHED [BY TARGET|SOURCE] [AND] [condition] THEN
                        /// followed by a merge action. WHEN, MATCHED, THEN and the action are
                        /// required, and the other four parts are optional.
                        /// </summary>
                        protected virtual ISqlMergeMatchOperation MergeWhenMatchedClause(in Fragment<Token> s)
                        {
                                        CursorForFragment<Token> MλSrc = default;

                                                  // Bit 8 covers NOT, bit 4 covers the BY clause, bit
                                                  // 2 covers AND and bit 1 covers the condition; a set
                                                  // bit means that part has already been dropped.
                                                  uint MλRecoveryDepth = 0;

                    int MλRootIndex = default;
                    Token when = default;
         Token not = default;
         Token matched = default;
         SqlByTargetSource tsRCL = default; 
         SqlByTargetSource byTargetSource = default; 
         Token and = default;
         SqlExpr searchCondition = default; 
         SqlExpr clauseCondition = default; 
         Token then = default;
         SqlMergeQuerySpecification update = default; 
         SqlMergeQuerySpecification mergeQuerySpecification = default; 
         SqlExpr MλSavedObject3 = default;
         Token MλSavedObject4 = default;
         SqlByTargetSource MλSavedObject5 = default;
         Token MλSavedObject6 = default;

MλTryOption0:               
                            if (!s.MλAlloc(ref MλSrc)) goto MλTryCatch4;
                            MλRootIndex = MλSrc.c.RootIndex;
                            // WHEN is required; without it the rule resets and returns null.
                            if (!MλSrc.c.MoveNext()) goto MλTryCatch8;
                    if (MλSrc.c.Value == null || !MλSrc.c.Value.MλMatch(Tokens._WHEN, this, default))
                            { MλFailed(MλSrc.c.Value); goto MλTryCatch8; }
                        MλMatched(MλSrc.c.Value);
                         
                              when = MλSrc.c.Value;
                             MλSrc.c.Save(); 
                          // No token after WHEN: NOT is marked as given up, and the MATCHED test
                          // that follows then fails, which leads to null.
                          if (!MλSrc.c.MoveNext()){ MλRecoveryDepth |= 8u; goto MλClause1; }
                            else MλRecoveryDepth &= ~8u;
                 
                            // Earlier value of not, put back if MλTryCatch7 drops the NOT keyword.
                            MλSavedObject6 = not;
                    if (MλSrc.c.Value == null || !MλSrc.c.Value.MλMatch(Tokens._NOT, this, default))
                            { MλFailed(MλSrc.c.Value); goto MλTryCatch7; }
                        MλMatched(MλSrc.c.Value);
                         
                              not = MλSrc.c.Value;
// MATCHED is required. If NOT matched but MATCHED does not follow, MλTryCatch7 retries once at the
// NOT position with NOT dropped.
MλClause1: if (!MλSrc.c.MoveNext()) goto MλTryCatch7;
                    if (MλSrc.c.Value == null || !MλSrc.c.Value.MλMatch(Tokens._MATCHED, this, default))
                            { MλFailed(MλSrc.c.Value); goto MλTryCatch7; }
                        MλMatched(MλSrc.c.Value);
                         
                              matched = MλSrc.c.Value;
                             // Checkpoint before the optional BY clause, which MλTryCatch6 rewinds
                             // to so it can resume at MλClause2 without it.
                             MλSrc.c.Save(); 
                            MλRecoveryDepth &= ~4u;
                        MλSavedObject5 = byTargetSource;
                    MλSrc.c.Save();
                          var MλMatched2 = tsRCL = ByTargetSource(MλSrc.c.CreateFragment());
 if (MλMatched2.MλIsFail()) { MλSrc.c.Rollback(); goto MλTryCatch6;} else { MλSrc.c.Sync(); MλSrc.c.Commit(); }
                     
                              byTargetSource = tsRCL;
MλClause2:
                             MλSrc.c.Save(); 
                          // No token here means AND is marked as given up and parsing goes on to
                          // the condition.
                          if (!MλSrc.c.MoveNext()){ MλRecoveryDepth |= 2u; goto MλClause3; }
                            else MλRecoveryDepth &= ~2u;
                        MλSavedObject4 = and;
                    if (MλSrc.c.Value == null || !MλSrc.c.Value.MλMatch(Tokens._AND, this, default))
                            { MλFailed(MλSrc.c.Value); goto MλTryCatch5; }
                        MλMatched(MλSrc.c.Value);
                         
                              and = MλSrc.c.Value;
MλClause3:
                             MλSrc.c.Save(); 
                            // The condition has its own checkpoint and bit, so it is optional
                            // whether or not AND matched.
                            MλRecoveryDepth &= ~1u;
                        MλSavedObject3 = searchCondition;
                             MλSrc.c.Save(); 
                          var MλMatched4 = clauseCondition = Expression(MλSrc.c.CreateFragment());
 if (MλMatched4.MλIsFail()) { MλSrc.c.Rollback(); goto MλTryCatch4;} else { MλSrc.c.Sync(); MλSrc.c.Commit(); }
                     
                              searchCondition = clauseCondition;
MλClause4:
                            if (!MλSrc.c.MoveNext()) goto MλTryCatch4;
                    if (MλSrc.c.Value == null || !MλSrc.c.Value.MλMatch(Tokens._THEN, this, default))
                            { MλFailed(MλSrc.c.Value); goto MλTryCatch4; }
                        MλMatched(MλSrc.c.Value);
                         
                              then = MλSrc.c.Value;
                             MλSrc.c.Save(); 
                          // The action after THEN is required; its failure also starts the
                          // recovery chain.
                          var MλMatched7 = update = MergeQuerySpecification(MλSrc.c.CreateFragment());
 if (MλMatched7.MλIsFail()) { MλSrc.c.Rollback(); goto MλTryCatch4;} else { MλSrc.c.Sync(); MλSrc.c.Commit(); }
                     
                              mergeQuerySpecification = update;
                                 goto MλTryInsert5;
// Start of the recovery chain, ordered from the innermost optional part outward: condition, AND,
// BY clause, NOT. Each link whose bit is clear rewinds to its checkpoint, restores its variable
// and resumes right after that part. A link whose bit is set rolls back and falls through to the
// next link.
MλTryCatch4: if((MλRecoveryDepth & 1u) == 0)
                            { MλRecoveryDepth |= 1u; MλSrc.c.Restore(); searchCondition = MλSavedObject3; goto MλClause4; }
                        MλSrc.c.Rollback();
MλTryCatch5: if((MλRecoveryDepth & 2u) == 0)
                            { MλSrc.c.Restore(); MλRecoveryDepth |= 2u; and = MλSavedObject4; goto MλClause3; }
                        MλSrc.c.Rollback();
MλTryCatch6: if((MλRecoveryDepth & 4u) == 0)
                            { MλRecoveryDepth |= 4u; MλSrc.c.Restore(); byTargetSource = MλSavedObject5; goto MλClause2; }
                        MλSrc.c.Rollback();
MλTryCatch7: if((MλRecoveryDepth & 8u) == 0)
                            { MλSrc.c.Restore(); MλRecoveryDepth |= 8u; not = MλSavedObject6; goto MλClause1; }
                        MλSrc.c.Rollback();
// All recovery options are used up, so the cursor is reset to its start index and null is
// returned.
MλTryCatch8:
                            MλSrc.c.Reset(MλRootIndex);
                            goto MλBody;
MλTryInsert5:MλSrc.c.SyncParent();
        {
#line 623 "../../..\Platform\Definition\Miberia.AnsiSql\Model\SqlParser.g:593"
            return CreateMergeWhenMatchedClause(when, not, matched, byTargetSource, and, searchCondition, then, mergeQuerySpecification);
        }
MλBody:;
                                return null;
                        }
                        /// <summary>
                        /// Matches BY followed by TARGET or SOURCE and builds the node with
                        /// CreateByTargetSource; the second token is stored in target in either
                        /// case.
                        /// </summary>
                        protected virtual SqlByTargetSource ByTargetSource(in Fragment<Token> s)
                        {
                                        CursorForFragment<Token> MλSrc = default;

                                                  uint MλRecoveryDepth = 0;

                    int MλRootIndex = default;
                    Token by = default;
         Token target = default; 

MλTryOption0:               
                            if (!s.MλAlloc(ref MλSrc)) goto MλTryCatch3;
                            MλRootIndex = MλSrc.c.RootIndex;
                            if (!MλSrc.c.MoveNext()) goto MλTryCatch1;
                    if (MλSrc.c.Value == null || !MλSrc.c.Value.MλMatch(Tokens._BY, this, default))
                            { MλFailed(MλSrc.c.Value); goto MλTryCatch1; }
                        MλMatched(MλSrc.c.Value);
                         
                              by = MλSrc.c.Value;
                             // A token must follow BY; end of input resets the cursor and returns
                             // null.
                             if (!MλSrc.c.MoveNext()) goto MλTryCatch1;
                             MλSrc.c.Save();
                                    MλRecoveryDepth &= ~1u;
                    // TARGET is tried first. On a mismatch the same current token is tested
                    // against SOURCE at MλTryCatch2.
                    if (MλSrc.c.Value == null || !MλSrc.c.Value.MλMatch(Tokens._TARGET, this, default))
                            { MλFailed(MλSrc.c.Value); goto MλTryCatch2; }
                        MλMatched(MλSrc.c.Value);
// Shared landing point for both alternatives, so target holds whichever keyword matched.
MλClause0:   target = MλSrc.c.Value;
                goto MλTryInsert1;  
// Bit 1 limits the SOURCE attempt to once. If SOURCE also fails, the rule rolls back and falls to
// MλTryCatch1, which resets the cursor and returns null.
MλTryCatch2: if((MλRecoveryDepth & 1u) == 0)
                            { MλRecoveryDepth |= 1u;
                    if (MλSrc.c.Value == null || !MλSrc.c.Value.MλMatch(Tokens._SOURCE, this, default))
                            { MλFailed(MλSrc.c.Value); }
                    else { MλMatched(MλSrc.c.Value); goto MλClause0; }
                            }
                        MλSrc.c.Rollback();
MλTryCatch1: MλSrc.c.Reset(MλRootIndex);
                            goto MλBody;
MλTryCatch3: MλSrc.c.Restore();
                            goto MλTryCatch2;
MλTryInsert1:MλSrc.c.SyncParent();
        {
#line 664 "../../..\Platform\Definition\Miberia.AnsiSql\Model\SqlParser.g:653"
            return CreateByTargetSource(by, target);
        }
MλBody:;
            {
#line 666 "../../..\Platform\Definition\Miberia.AnsiSql\Model\SqlParser.g:658"
            return null;
        }
                        }
                }
}

#pragma warning restore
