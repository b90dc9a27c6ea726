/*
 * Adds T-SQL forms to the ANSI SQL parser by overriding two grammar rules and adding two new ones.
 * Each rule is an ordered choice. Every alternative allocates its own cursor over the input
 * fragment, records a root index, and resets to that root on any mismatch, so the next alternative
 * starts at the same token. The first alternative that succeeds calls SyncParent and returns its
 * node. ComparisonExpressions tries the not-less-than, not-greater-than, IS [NOT] DISTINCT FROM
 * and IS [NOT] forms on an already parsed left operand before the base rules, and
 * ValueExpressionPrimary tries six T-SQL primaries, including AsteriskExpression and
 * ContainsPredicate, before the base. An optional element is handled by a bit flag that allows
 * exactly one retry without it.
 */
using Zenletia.Matchine.Runtime;
using Zenletia.Matchine.Runtime.Matcher;
using Zenletia.Matchine.Runtime.FailTest.AnyTypeButStructMatch;
using System.Collections.Generic;
using Zenletia.Matchine.Runtime.Collections;
    using Zenletia.Parsers.Coco;
    using Miberia.AnsiSql.AST;
    using Miberia.AnsiSql.Parser;
    using Miberia.Transact.Sql.Ast;
    
    namespace Miberia.Transact.Parser
    {
            public partial class TSqlParser : SqlParser
        {
    
            /// <summary>
            /// ComparisonExpressions = NotLowerThanOperator UnaryExpression AddExpression  | NotGreaterThanOperator UnaryExpression AddExpression  | 'IS' ( 'NOT' )? DISTINCT 'FROM_' UnaryExpression AddExpression  | 'IS' ( 'NOT' )? UnaryExpression  | the base alternatives
            /// </summary>
            protected override SqlExpr ComparisonExpressions(SqlExpr l, in Fragment<Token> s)
            {
                // Alternative 1:  NotLowerThanOperator UnaryExpression AddExpression 
                // Test if the alternative matches.
                {
                    // Save parsing state
                    CursorForFragment<Token> cur = new CursorForFragment<Token>();
    
                    // root holds the cursor position where this alternative began. Every failure
                    // path ends with Reset(root), so the next alternative and the base rule see
                    // the input unconsumed.
                    int root = 0;
                    Token t0 = default;
                    SqlExpr e11 = default;
                    // t1 first holds the UnaryExpression result. It is then replaced by the
                    // AddExpression result, which was built with it as the left operand, and the
                    // final t1 becomes the right side passed to CreateNotLessThan.
                    SqlExpr l2, t1 = default;
    
                    // When MλAlloc reports false, the token tests are skipped and control goes
                    // straight to the reset.
                    if (s.MλAlloc(ref cur))
                    {
                        root = cur.c.RootIndex;
                        // Match NotLowerThanOperator (terminal)
                        if (cur.c.MoveNext())
                        {
                            // A null token counts as a match only when the expected token constant
                            // is itself null, so MλMatch is never called on a null value. Every
                            // terminal test in this file uses the same form.
                            if ((cur.c.Value == null?Tokens._NOTLESSTHAN==null:cur.c.Value.MλMatch(Tokens._NOTLESSTHAN,this,default)))
                            {
                                // MλMatched and MλFailed are called on each terminal test, for a
                                // hit and a miss respectively, before the cursor moves on.
                                MλMatched(cur.c.Value);
                                t0 = cur.c.Value;
                                // Save marks the position after the operator token. The sub-rule
                                // call below is then closed by either Rollback on failure or Sync
                                // and Commit on success, so each Save is closed exactly once.
                                cur.c.Save();
                                // Match UnaryExpression (python ccl non-terminal)
                                e11 = UnaryExpression(cur.c.CreateFragment());
                                if (e11.MλIsFail())
                                {
                                    // A failed UnaryExpression ends this alternative, because
                                    // control falls out of the nested ifs to the reset.
                                    cur.c.Rollback();
                                }
                                else
                                {
                                    cur.c.Sync(); cur.c.Commit();
                                    t1 = e11;
                                    cur.c.Save();
                                    // Match AddExpression (python ccl non-terminal)
                                    l2 = AddExpression(t1, cur.c.CreateFragment());
                                    if (l2.MλIsFail())
                                    {
                                        cur.c.Rollback();
                                    }
                                    else
                                    {
                                        cur.c.Sync(); cur.c.Commit();
                                        t1 = l2;
                                        // Both parts of the right side are parsed, and the jump
                                        // skips the reset.
                                        goto F0;
                                    }
                                }
                            }
                            else
                            {
                                MλFailed(cur.c.Value);
                            }
                        }
    
                    }
                        // This reset is reached on every failure of this alternative, including a
                        // missing first token or a first token that does not match.
                        cur.c.Reset(root);
                    goto _end;
                    F0:
                    cur.c.SyncParent();
                    // Only the success path calls SyncParent. l is the left operand from the
                    // caller, t0 the operator token and t1 the parsed right side.
                    return CreateNotLessThan(l,t0, t1);
                    _end:;
                }
                
    
                // Alternative 2:  NotGreaterThanOperator UnaryExpression AddExpression 
                // Test if the alternative matches.
                {
                    // Save parsing state
                    CursorForFragment<Token> cur = new CursorForFragment<Token>();
    
                    // This alternative mirrors the first one with the not-greater-than token, and
                    // the same Save, Commit and reset order applies.
                    int root = 0;
                    Token t2 = default;
                    SqlExpr e13 = default;
                    SqlExpr l5, t3 = default;
    
                    if (s.MλAlloc(ref cur))
                    {
                        root = cur.c.RootIndex;
                        // Match NotGreaterThanOperator (terminal)
                        if (cur.c.MoveNext())
                        {
                            if ((cur.c.Value == null?Tokens._NOTGREATERTHAN==null:cur.c.Value.MλMatch(Tokens._NOTGREATERTHAN,this,default)))
                            {
                                MλMatched(cur.c.Value);
                                t2 = cur.c.Value;
                                cur.c.Save();
                                // Match UnaryExpression (python ccl non-terminal)
                                e13 = UnaryExpression(cur.c.CreateFragment());
                                if (e13.MλIsFail())
                                {
                                    cur.c.Rollback();
                                }
                                else
                                {
                                    cur.c.Sync(); cur.c.Commit();
                                    t3 = e13;
                                    cur.c.Save();
                                    // Match AddExpression (python ccl non-terminal)
                                    l5 = AddExpression(t3, cur.c.CreateFragment());
                                    if (l5.MλIsFail())
                                    {
                                        cur.c.Rollback();
                                    }
                                    else
                                    {
                                        cur.c.Sync(); cur.c.Commit();
                                        t3 = l5;
                                        goto F1;
                                    }
                                }
                            }
                            else
                            {
                                MλFailed(cur.c.Value);
                            }
                        }
    
                    }
                        cur.c.Reset(root);
                    goto _end;
                    F1:
                    cur.c.SyncParent();
                    // The node is built from the caller's left operand l, the operator token t2
                    // and the right side t3.
                    return CreateNotGreaterThan(l,t2, t3);
                    _end:;
                }
                
    
                // Alternative 3:  'IS' ( 'NOT' )? DISTINCT 'FROM_' UnaryExpression AddExpression 
                // Test if the alternative matches.
                {
                    // Save parsing state
                    CursorForFragment<Token> cur = new CursorForFragment<Token>();
    
                    // Bit 0 of f18 records that the optional NOT has been given up. The
                    // alternative is therefore retried without NOT at most once, and a second
                    // failure rolls back and resets.
                    uint f18 = 0u;
                    int root = 0;
                    Token t4 = default;
                    Token t5 = default;
                    Token t6 = default;
                    Token t7 = default;
                    SqlExpr e16 = default;
                    SqlExpr l8 = default;
                    SqlExpr t9 = default;
                    // t5_m1 keeps t5's value from before the NOT attempt. A retry without NOT uses
                    // it to put t5 back, so CreateDistinctExpression then gets the earlier value
                    // instead of a NOT token.
                    Token t5_m1 = t5;
    
                    if (!s.MλAlloc(ref cur))
                    {
                        goto located_at_1;
                    }
                    root = cur.c.RootIndex;
                    // Match 'IS' (terminal)
                    if (!cur.c.MoveNext())
                    {
                        goto located_at_4;
                    }
                    // A failure on IS jumps past the retry logic straight to the reset, because
                    // nothing optional has been tried yet.
                    if (!(cur.c.Value == null?Miberia.AnsiSql.Parser.Tokens._IS==null:cur.c.Value.MλMatch(Miberia.AnsiSql.Parser.Tokens._IS,this,default)))
                    {
                        MλFailed(cur.c.Value);
                        goto located_at_4;
                    }
                    MλMatched(cur.c.Value);
                    t4 = cur.c.Value;
                    // This Save marks the position right after IS. Restore at located_at_1 returns
                    // to it for the retry without NOT, and the final Rollback closes it.
                    cur.c.Save();
                    // Match ( 'NOT' )? (non-nullable sub-expression) 
                    // Optional operator. It always matches.
                    if (!(cur.c.MoveNext()))
                    {
                        // At the end of input there is no NOT to retry, so the bit is set at once
                        // and any later failure goes straight to Rollback.
                        f18 |= 1u;
                    }
                    else
                    {
                        // The mask clears only bit 0, which arms the single retry while the NOT
                        // branch is taken and might still be undone.
                        f18 &= 4294967294u;
                        t5_m1 = t5;
                        // Match 'NOT' (terminal)
                        if ((cur.c.Value == null?Miberia.AnsiSql.Parser.Tokens._NOT==null:cur.c.Value.MλMatch(Miberia.AnsiSql.Parser.Tokens._NOT,this,default)))
                        {
                                MλMatched(cur.c.Value);
                                t5 = cur.c.Value;
                        }
                        else
                        {
                            MλFailed(cur.c.Value);
                            // Any token other than NOT sends control to the retry. The retry
                            // restores the cursor to just after IS, so DISTINCT is tested against
                            // this same token.
                            goto located_at_1;
                        }
                    }
                    // Control reaches this point after NOT was matched, after the end of input, or
                    // from the retry with NOT skipped.
                    located_at_0:
                    // Match DISTINCT (terminal)
                    if (cur.c.MoveNext())
                    {
                        // DISTINCT and FROM_ must follow one after the other with no Save between
                        // them. A mismatch on either one falls through to located_at_1.
                        if ((cur.c.Value == null?Miberia.AnsiSql.Parser.Tokens._DISTINCT==null:cur.c.Value.MλMatch(Miberia.AnsiSql.Parser.Tokens._DISTINCT,this,default)))
                        {
                            MλMatched(cur.c.Value);
                            t6 = cur.c.Value;
                            // Match 'FROM_' (terminal)
                            if (cur.c.MoveNext())
                            {
                                if ((cur.c.Value == null?Miberia.AnsiSql.Parser.Tokens._FROM_==null:cur.c.Value.MλMatch(Miberia.AnsiSql.Parser.Tokens._FROM_,this,default)))
                                {
                                    MλMatched(cur.c.Value);
                                    t7 = cur.c.Value;
                                    cur.c.Save();
                                    // Match UnaryExpression (python ccl non-terminal)
                                    e16 = UnaryExpression(cur.c.CreateFragment());
                                    // The right side is parsed with UnaryExpression and then
                                    // AddExpression, as in the first two alternatives, and t9 ends
                                    // as the AddExpression result.
                                    if (e16.MλIsFail())
                                    {
                                        cur.c.Rollback();
                                    }
                                    else
                                    {
                                        cur.c.Sync(); cur.c.Commit();
                                        t9 = e16;
                                        cur.c.Save();
                                        // Match AddExpression (python ccl non-terminal)
                                        l8 = AddExpression(t9, cur.c.CreateFragment());
                                        if (l8.MλIsFail())
                                        {
                                            cur.c.Rollback();
                                        }
                                        else
                                        {
                                            cur.c.Sync(); cur.c.Commit();
                                            t9 = l8;
                                            goto F2;
                                        }
                                    }
                                }
                                else
                                {
                                    MλFailed(cur.c.Value);
                                }
                            }
                        }
                        else
                        {
                            MλFailed(cur.c.Value);
                        }
                    }
                    // Example: for IS DISTINCT FROM followed by an operand, the NOT test fails on
                    // DISTINCT and control lands here with bit 0 clear. The cursor is restored to
                    // just after IS, and the match resumes at located_at_0, where DISTINCT now
                    // matches. For IS NOT DISTINCT FROM, NOT is matched and this label is reached
                    // only if a later part fails.
                    located_at_1:
                    if ((f18 & 1u)==0)
                    {
                        cur.c.Restore();
                        f18 |= 1u;
                        t5 = t5_m1;
                        goto located_at_0;
                    }
                    // On the second failure, Rollback closes the Save made after IS before the
                    // reset.
                    cur.c.Rollback();
                    located_at_4:
                    cur.c.Reset(root);
                    goto _end;
                    F2:
                    cur.c.SyncParent();
                    // t4 is IS, t5 is the NOT token or its earlier value when NOT was skipped, t6
                    // and t7 are DISTINCT and FROM_, and t9 is the right side.
                    return CreateDistinctExpression(l,t4, t5, t6, t7, t9);
                    _end:;
                }
                
    
                // Alternative 4:  'IS' ( 'NOT' )? UnaryExpression 
                // Test if the alternative matches.
                {
                    // Save parsing state
                    CursorForFragment<Token> cur = new CursorForFragment<Token>();
    
                    // f23 uses bit 1 (value 2) as its retry flag, with the same once-only rule as
                    // f18. Because alternatives are tried in order, input that fully matches the
                    // DISTINCT FROM form has already been taken by the previous alternative.
                    uint f23 = 0u;
                    int root = 0;
                    Token t10 = default;
                    Token t11 = default;
                    SqlExpr e20 = default;
                    SqlExpr t12 = default;
                    // t11_m2 keeps t11's value from before the NOT attempt, so the retry can undo
                    // a consumed NOT.
                    Token t11_m2 = t11;
    
                    if (!s.MλAlloc(ref cur))
                    {
                        goto located_at_3;
                    }
                    root = cur.c.RootIndex;
                    // Match 'IS' (terminal)
                    if (!cur.c.MoveNext())
                    {
                        goto located_at_5;
                    }
                    if (!(cur.c.Value == null?Miberia.AnsiSql.Parser.Tokens._IS==null:cur.c.Value.MλMatch(Miberia.AnsiSql.Parser.Tokens._IS,this,default)))
                    {
                        MλFailed(cur.c.Value);
                        goto located_at_5;
                    }
                    MλMatched(cur.c.Value);
                    t10 = cur.c.Value;
                    // This Save marks the position after IS. located_at_3 restores to it when the
                    // NOT branch must be dropped, and the final Rollback closes it.
                    cur.c.Save();
                    // Match ( 'NOT' )? (non-nullable sub-expression) 
                    // Optional operator. It always matches.
                    if (!(cur.c.MoveNext()))
                    {
                        // At the end of input the retry bit is set at once, so a failing
                        // UnaryExpression leads directly to Rollback.
                        f23 |= 2u;
                    }
                    else
                    {
                        // The mask clears only bit 1, which arms the one retry without NOT.
                        f23 &= 4294967293u;
                        t11_m2 = t11;
                        // Match 'NOT' (terminal)
                        if ((cur.c.Value == null?Miberia.AnsiSql.Parser.Tokens._NOT==null:cur.c.Value.MλMatch(Miberia.AnsiSql.Parser.Tokens._NOT,this,default)))
                        {
                                MλMatched(cur.c.Value);
                                t11 = cur.c.Value;
                        }
                        else
                        {
                            MλFailed(cur.c.Value);
                            // A token other than NOT triggers the retry, and UnaryExpression is
                            // then parsed starting at that same token.
                            goto located_at_3;
                        }
                    }
                    // Example: for IS NOT followed by an operand, t11 is the NOT token and
                    // UnaryExpression parses the operand. If UnaryExpression fails there,
                    // located_at_3 restores to just after IS and UnaryExpression is tried again
                    // starting at NOT itself, with t11 reset.
                    located_at_2:
                    cur.c.Save();
                    // Match UnaryExpression (python ccl non-terminal)
                    e20 = UnaryExpression(cur.c.CreateFragment());
                    if (e20.MλIsFail())
                    {
                        cur.c.Rollback();
                    }
                    else
                    {
                        cur.c.Sync(); cur.c.Commit();
                        t12 = e20;
                        goto F3;
                    }
                    // This point is also reached when UnaryExpression fails after its own
                    // Rollback. Only the first arrival with bit 1 clear retries.
                    located_at_3:
                    if ((f23 & 2u)==0)
                    {
                        cur.c.Restore();
                        f23 |= 2u;
                        t11 = t11_m2;
                        goto located_at_2;
                    }
                    // Rollback closes the Save made after IS before the cursor resets to root.
                    cur.c.Rollback();
                    located_at_5:
                    cur.c.Reset(root);
                    goto _end;
                    F3:
                    cur.c.SyncParent();
                    // t10 is IS, t11 is NOT or its pre-attempt value when no NOT was consumed, and
                    // t12 is the operand.
                    return CreateComparisonExpressionIs(l,t10, t11, t12);
                    _end:;
                }
                
                // When none of the four T-SQL forms matches, each alternative has already reset
                // its cursor, so the base rules parse from the same start with the same left
                // operand.
                return base.ComparisonExpressions(l,in s);
            }
    
            /// <summary>
            /// ValueExpressionPrimary = ConvertFunction | AtNameExpr | AsteriskExpression | OdbcEscapeSequence | DefaultTSqlArgument | ContainsPredicate | the base alternatives
            /// </summary>
            protected override SqlExpr ValueExpressionPrimary(in Fragment<Token> s)
            {
                // Alternative 1:  ConvertFunction 
                // Test if the alternative matches.
                {
                    // Save parsing state
                    CursorForFragment<Token> cur = new CursorForFragment<Token>();
    
                    // Each alternative here wraps a single sub-rule. It saves, calls the sub-rule
                    // on a fresh fragment, and then commits and returns the node, or rolls back
                    // and resets.
                    int root = 0;
                    SqlExpr e30 = default;
                    SqlExpr t13 = default;
    
                    if (s.MλAlloc(ref cur))
                    {
                        root = cur.c.RootIndex;
                        cur.c.Save();
                        // Match ConvertFunction (python ccl non-terminal)
                        e30 = ConvertFunction(cur.c.CreateFragment());
                        if (e30.MλIsFail())
                        {
                            cur.c.Rollback();
                        }
                        else
                        {
                            cur.c.Sync(); cur.c.Commit();
                            t13 = e30;
                            // The first success wins and later alternatives are not tried, so
                            // ConvertFunction takes precedence over any input another alternative
                            // could also match.
                            goto F4;
                        }

                        
    
                    }
                        cur.c.Reset(root);
                    goto _end;
                    F4:
                    cur.c.SyncParent();
                    return t13;
                    _end:;
                }
                
    
                // Alternative 2:  AtNameExpr 
                // Test if the alternative matches.
                {
                    // Save parsing state
                    CursorForFragment<Token> cur = new CursorForFragment<Token>();
    
                    // This alternative is tried only after ConvertFunction failed and its cursor
                    // was reset to root.
                    int root = 0;
                    SqlExpr e35 = default;
                    SqlExpr t14 = default;
    
                    if (s.MλAlloc(ref cur))
                    {
                        root = cur.c.RootIndex;
                        cur.c.Save();
                        // Match AtNameExpr (python ccl non-terminal)
                        e35 = AtNameExpr(cur.c.CreateFragment());
                        if (e35.MλIsFail())
                        {
                            cur.c.Rollback();
                        }
                        else
                        {
                            cur.c.Sync(); cur.c.Commit();
                            t14 = e35;
                            goto F5;
                        }

                        
    
                    }
                        cur.c.Reset(root);
                    goto _end;
                    F5:
                    cur.c.SyncParent();
                    return t14;
                    _end:;
                }
                
    
                // Alternative 3:  AsteriskExpression 
                // Test if the alternative matches.
                {
                    // Save parsing state
                    CursorForFragment<Token> cur = new CursorForFragment<Token>();
    
                    // AsteriskExpression returns null when it does not match, and its result goes
                    // through the same MλIsFail test as the other sub-rules.
                    int root = 0;
                    SqlExpr e37 = default;
                    SqlExpr t15 = default;
    
                    if (s.MλAlloc(ref cur))
                    {
                        root = cur.c.RootIndex;
                        cur.c.Save();
                        // Match AsteriskExpression (python ccl non-terminal)
                        e37 = AsteriskExpression(cur.c.CreateFragment());
                        if (e37.MλIsFail())
                        {
                            cur.c.Rollback();
                        }
                        else
                        {
                            cur.c.Sync(); cur.c.Commit();
                            t15 = e37;
                            goto F6;
                        }

                        
    
                    }
                        cur.c.Reset(root);
                    goto _end;
                    F6:
                    cur.c.SyncParent();
                    return t15;
                    _end:;
                }
                
    
                // Alternative 4:  OdbcEscapeSequence 
                // Test if the alternative matches.
                {
                    // Save parsing state
                    CursorForFragment<Token> cur = new CursorForFragment<Token>();
    
                    int root = 0;
                    // Each alternative has its own result type. Because each is returned from a
                    // method typed SqlExpr, TSqlOdbcScalarFunction, SqlArgumentBase and
                    // TSqlContainsPredicate must convert to SqlExpr.
                    TSqlOdbcScalarFunction e39 = default;
                    TSqlOdbcScalarFunction t16 = default;
    
                    if (s.MλAlloc(ref cur))
                    {
                        root = cur.c.RootIndex;
                        cur.c.Save();
                        // Match OdbcEscapeSequence (python ccl non-terminal)
                        e39 = OdbcEscapeSequence(cur.c.CreateFragment());
                        if (e39.MλIsFail())
                        {
                            cur.c.Rollback();
                        }
                        else
                        {
                            cur.c.Sync(); cur.c.Commit();
                            t16 = e39;
                            goto F7;
                        }

                        
    
                    }
                        cur.c.Reset(root);
                    goto _end;
                    F7:
                    cur.c.SyncParent();
                    return t16;
                    _end:;
                }
                
    
                // Alternative 5:  DefaultTSqlArgument 
                // Test if the alternative matches.
                {
                    // Save parsing state
                    CursorForFragment<Token> cur = new CursorForFragment<Token>();
    
                    int root = 0;
                    SqlArgumentBase e41 = default;
                    SqlArgumentBase t17 = default;
    
                    if (s.MλAlloc(ref cur))
                    {
                        root = cur.c.RootIndex;
                        cur.c.Save();
                        // Match DefaultTSqlArgument (python ccl non-terminal)
                        e41 = DefaultTSqlArgument(cur.c.CreateFragment());
                        if (e41.MλIsFail())
                        {
                            cur.c.Rollback();
                        }
                        else
                        {
                            cur.c.Sync(); cur.c.Commit();
                            t17 = e41;
                            goto F8;
                        }

                        
    
                    }
                        cur.c.Reset(root);
                    goto _end;
                    F8:
                    cur.c.SyncParent();
                    return t17;
                    _end:;
                }
                
    
                // Alternative 6:  ContainsPredicate 
                // Test if the alternative matches.
                {
                    // Save parsing state
                    CursorForFragment<Token> cur = new CursorForFragment<Token>();
    
                    int root = 0;
                    // ContainsPredicate is the last T-SQL option, so a CONTAINS call is parsed
                    // here only when none of the five earlier alternatives matched.
                    TSqlContainsPredicate e43 = default;
                    TSqlContainsPredicate t18 = default;
    
                    if (s.MλAlloc(ref cur))
                    {
                        root = cur.c.RootIndex;
                        cur.c.Save();
                        // Match ContainsPredicate (python ccl non-terminal)
                        e43 = ContainsPredicate(cur.c.CreateFragment());
                        if (e43.MλIsFail())
                        {
                            cur.c.Rollback();
                        }
                        else
                        {
                            cur.c.Sync(); cur.c.Commit();
                            t18 = e43;
                            goto F9;
                        }

                        
    
                    }
                        cur.c.Reset(root);
                    goto _end;
                    F9:
                    cur.c.SyncParent();
                    return t18;
                    _end:;
                }
                
                // All six alternatives failed and reset, so the base rules see the original
                // fragment.
                return base.ValueExpressionPrimary(in s);
            }
            
            /// <summary>
            /// AsteriskExpression = '*' 
            /// </summary>
            protected virtual SqlExpr AsteriskExpression(in Fragment<Token> s)
            {
                // Alternative 1:  '*' 
                // Test if the alternative matches.
                {
                    // Save parsing state
                    CursorForFragment<Token> cur = new CursorForFragment<Token>();
    
                    // root lets the single terminal test be undone. With no sub-rule call here, no
                    // Save is made.
                    int root = 0;
                    // v17 starts as default and is passed by ref to AddBinding with the matched
                    // token. The result is the first argument of CreateQualifiedNameExpr.
                    IList<Token> v17 = default;
    
                    if (s.MλAlloc(ref cur))
                    {
                        root = cur.c.RootIndex;
                        // Match '*' (terminal)
                        if (cur.c.MoveNext())
                        {
                            if ((cur.c.Value == null?Miberia.AnsiSql.Parser.Tokens._TIMES==null:cur.c.Value.MλMatch(Miberia.AnsiSql.Parser.Tokens._TIMES,this,default)))
                            {
                                MλMatched(cur.c.Value);
                                // The star token goes through the same binding call used for name
                                // parts, which lets the result be built as a qualified-name
                                // expression.
                                Zenletia.Matchine.Runtime.MatcherOps.AddBinding(ref v17, cur.c.Value);
                                goto F11;
                            }
                            else
                            {
                                MλFailed(cur.c.Value);
                            }
                        }
    
                    }
                        cur.c.Reset(root);
                    goto _end;
                    F11:
                    cur.c.SyncParent();
                    // The second argument is null, so the expression is built from the bound star
                    // token alone.
                    return CreateQualifiedNameExpr(v17,null);
                    _end:;
                }
                
                // When the star token is absent, the method returns null instead of a node.
                return null;
            }
                
    
            /// <summary>
            /// ContainsPredicate = 'CONTAINS' '(' ContainsColumnSpec ',' Expression ContainsLanguage? ')' 
            /// </summary>
            protected virtual TSqlContainsPredicate ContainsPredicate(in Fragment<Token> s)
            {
                // Alternative 1:  'CONTAINS' '(' ContainsColumnSpec ',' Expression ContainsLanguage? ')' 
                // Test if the alternative matches.
                {
                    // Save parsing state
                    CursorForFragment<Token> cur = new CursorForFragment<Token>();
    
                    // Bit 0 of f49 marks that ContainsLanguage has been dropped. It allows one
                    // retry of the closing parenthesis without the language.
                    uint f49 = 0u;
                    int root = 0;
                    Token v18 = default;
                    Token v12 = default;
                    ITSqlContainsColumnSpec e45, t22 = default;
                    Token v19 = default;
                    SqlExpr e46, t23 = default;
                    TSqlContainsLanguage e48, t25 = default;
                    // t25_m3 remembers t25 from before the optional attempt, so the retry can
                    // clear a language that was parsed.
                    TSqlContainsLanguage t25_m3 = t25;
                    Token v20 = default;
    
                    if (!s.MλAlloc(ref cur))
                    {
                        goto located_at_6;
                    }
                    root = cur.c.RootIndex;
                    // Match 'CONTAINS' (terminal)
                    if (!cur.c.MoveNext())
                    {
                        goto located_at_7;
                    }
                    // Failures before the optional part (CONTAINS, '(', the column spec, ',' or
                    // the Expression) all jump to located_at_7 and reset with no retry, because
                    // nothing optional has been tried yet.
                    if (!(cur.c.Value == null?Miberia.AnsiSql.Parser.Tokens._CONTAINS==null:cur.c.Value.MλMatch(Miberia.AnsiSql.Parser.Tokens._CONTAINS,this,default)))
                    {
                        MλFailed(cur.c.Value);
                        goto located_at_7;
                    }
                    MλMatched(cur.c.Value);
                    v18 = cur.c.Value;
                    // Match '(' (terminal)
                    if (!cur.c.MoveNext())
                    {
                        goto located_at_7;
                    }
                    if (!(cur.c.Value == null?Miberia.AnsiSql.Parser.Tokens._LPAR==null:cur.c.Value.MλMatch(Miberia.AnsiSql.Parser.Tokens._LPAR,this,default)))
                    {
                        MλFailed(cur.c.Value);
                        goto located_at_7;
                    }
                    MλMatched(cur.c.Value);
                    v12 = cur.c.Value;
                    // This Save brackets the ContainsColumnSpec call, which is closed by Rollback
                    // on failure or by Sync and Commit on success.
                    cur.c.Save();
                    // Match ContainsColumnSpec (python ccl non-terminal)
                    e45 = ContainsColumnSpec(cur.c.CreateFragment());
                    if (e45.MλIsFail())
                    {
                        cur.c.Rollback();
                        goto located_at_7;
                    }
                    cur.c.Sync(); cur.c.Commit();
                    t22 = e45;
                    // Match ',' (terminal)
                    if (!cur.c.MoveNext())
                    {
                        goto located_at_7;
                    }
                    if (!(cur.c.Value == null?Miberia.AnsiSql.Parser.Tokens._COMMA==null:cur.c.Value.MλMatch(Miberia.AnsiSql.Parser.Tokens._COMMA,this,default)))
                    {
                        MλFailed(cur.c.Value);
                        goto located_at_7;
                    }
                    MλMatched(cur.c.Value);
                    v19 = cur.c.Value;
                    // The search expression is parsed by the general Expression rule, with its own
                    // Save closed right after the call.
                    cur.c.Save();
                    // Match Expression (python ccl non-terminal)
                    e46 = Expression(cur.c.CreateFragment());
                    if (e46.MλIsFail())
                    {
                        cur.c.Rollback();
                        goto located_at_7;
                    }
                    cur.c.Sync(); cur.c.Commit();
                    t23 = e46;
                    // Match ContainsLanguage? (ccl non-terminal optional operator)
                    cur.c.Save();
                    // The outer Save just above marks the point before the optional language:
                    // Restore returns there on a retry and the closing Rollback releases it.
                    // Clearing bit 0 arms the single retry.
                    f49 &= 4294967294u;
                    t25_m3 = t25;
                    // This inner Save is only for the ContainsLanguage call and is closed by the
                    // Rollback or Commit that follows.
                    cur.c.Save();
                    // Match ContainsLanguage (python ccl non-terminal)
                    e48 = ContainsLanguage(cur.c.CreateFragment());
                    if (e48.MλIsFail())
                    {
                        cur.c.Rollback();
                        // When the language is absent, control jumps to the retry, which restores
                        // to before the language and tests ')' at the same token.
                        goto located_at_6;
                    }
                    cur.c.Sync(); cur.c.Commit();
                    t25 = e48;
                    // Control reaches this point with the language parsed, or from the retry with
                    // it skipped.
                    located_at_5:
                    // Match ')' (terminal)
                    if (cur.c.MoveNext())
                    {
                        if ((cur.c.Value == null?Miberia.AnsiSql.Parser.Tokens._RPAR==null:cur.c.Value.MλMatch(Miberia.AnsiSql.Parser.Tokens._RPAR,this,default)))
                        {
                            MλMatched(cur.c.Value);
                            v20 = cur.c.Value;
                            goto F10;
                        }
                        else
                        {
                            MλFailed(cur.c.Value);
                        }
                    }
                    // Example: once the column spec and Expression have parsed and the next token
                    // is ')', the ContainsLanguage call fails and control arrives here with bit 0
                    // clear. The cursor is restored to just after the expression, and ')' then
                    // matches. If ')' fails while the bit is set, the Rollback and reset end the
                    // rule.
                    located_at_6:
                    // If the optional operator does not match then the match continues without it.
                    if ((f49 & 1u)==0)
                    {
                        f49 |= 1u;
                        cur.c.Restore();
                        t25 = t25_m3;
                        goto located_at_5;
                    }
                    // Rollback closes the outer Save made before the optional language.
                    cur.c.Rollback();
                    located_at_7:
                    cur.c.Reset(root);
                    goto _end;
                    F10:
                    cur.c.SyncParent();
                    // t25 is the parsed language, or its pre-attempt value when the language was
                    // skipped. v18, v12, v19 and v20 are the CONTAINS, '(', ',' and ')' tokens,
                    // t22 is the column spec and t23 the search expression.
                    return CreateContainsPredicate(v18, v12, t22, v19, t23, t25, v20);
                    _end:;
                }
                
                // The rule returns null when its single alternative fails.
                return null;
            }
    }
}
