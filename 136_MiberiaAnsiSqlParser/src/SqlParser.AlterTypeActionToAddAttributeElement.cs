/*
 * Parsing rules for ALTER TYPE attribute actions and for the SIGNAL and RESIGNAL statements, each
 * taking a token fragment and returning an AST node built by a Create… method, or null when it
 * does not match. Every rule follows one cursor protocol. MλAlloc binds a CursorForFragment to the
 * input, and RootIndex is kept as a memento. Each sub-rule gets a Save and a child fragment from
 * CreateFragment, then either Rollback on failure or Sync and Commit on success. SyncParent
 * precedes every successful return, and Reset(memento) runs when an alternative fails. Optional
 * elements use bits in local option masks so each "element absent" fallback is taken at most once,
 * with Restore returning the cursor to the position saved before the attempt. AlterTypeAction
 * calls AddAttributeElement, SIGNAL and RESIGNAL share ConditionNameOrSqlState and SignalSet, and
 * SignalSet repeats SignalConditionInformationItem.
 */
namespace Miberia.AnsiSql.Parser;

using global::Zenletia.Common.Tools.Parser;
using global::Miberia.AnsiSql.AST;
using Zenletia.Matchine.Runtime;
using Zenletia.Matchine.Runtime.Collections;
using Zenletia.Matchine.Runtime.Matcher;
using Zenletia.Matchine.Runtime.FailTest.AnyTypeButStructMatch;
using Zenletia.Matchine.Runtime.FailTest.Nullable;

public partial class SqlParser : BaseParser<SqlSource>, ISqlParser
{
    /// <summary>
    /// $match alter_type_action$
    /// </summary>
    protected virtual ISqlAlterStatementAction AlterTypeAction(in Fragment<Zenletia.Parsers.Coco.Token> s)
    {
        // Both alternatives share this one cursor, and each block calls MλAlloc on the same input
        // fragment s again.
        var cursor = new CursorForFragment<Zenletia.Parsers.Coco.Token>();
        {   
            int memento0 = 0;    
            ISqlAlterStatementAction ret0 = default;
            ISqlAlterStatementAction a0 = default;

            Fragment<Zenletia.Parsers.Coco.Token> frag0;
        
            if(s.MλAlloc(ref cursor))
            {   
                // RootIndex is kept so Reset can put the cursor back where this alternative began
                // if it fails.
                memento0 = cursor.c.RootIndex;

                cursor.c.Save();

                {
                    frag0 = cursor.c.CreateFragment();
                    // Ordered choice: AddAttributeElement is tried first, and DropAttributeElement
                    // only runs when it fails.
                    ret0 = AddAttributeElement(in frag0);
                }
                if(ret0.MλIsFail())
                {   
                    cursor.c.Rollback();
                } 
                else
                {   
                    // On success the child's progress is synced into this cursor and the save
                    // point committed before jumping to the return.
                    cursor.c.Sync();

                    cursor.c.Commit();
                    a0 = ret0;
                    goto matched0;
                }
            }                

            // Reset to the alternative's start so the next block begins from the same tokens.
            cursor.c.Reset(memento0);
            goto unmatched0;


        matched0:

            cursor.c.SyncParent();
            return a0;


        unmatched0:;
        }
        {   
            int memento1 = 0;    
            ISqlAlterStatementAction ret1 = default;
            ISqlAlterStatementAction a1 = default;

            Fragment<Zenletia.Parsers.Coco.Token> frag1;
        
            if(s.MλAlloc(ref cursor))
            {   
                memento1 = cursor.c.RootIndex;

                cursor.c.Save();

                {
                    frag1 = cursor.c.CreateFragment();
                    ret1 = DropAttributeElement(in frag1);
                }
                if(ret1.MλIsFail())
                {   
                    cursor.c.Rollback();
                } 
                else
                {   
                    cursor.c.Sync();

                    cursor.c.Commit();
                    a1 = ret1;
                    goto matched1;
                }
            }                

            cursor.c.Reset(memento1);
            goto unmatched1;


        matched1:

            cursor.c.SyncParent();
            return a1;


        unmatched1:;
        }

        // Returned only when neither alternative matched.
        return null;
    }
    
    /// <summary>
    /// $match signal_statement$
    /// </summary>
    protected virtual SqlSignal SignalStatement(in Fragment<Zenletia.Parsers.Coco.Token> s)
    {
        var cursor = new CursorForFragment<Zenletia.Parsers.Coco.Token>();
        {   
            // Bit 0x1 records that the "no SET clause" fallback has been taken, so it happens at
            // most once.
            uint optionMask0 = 0;
            int memento0 = 0;    
            Zenletia.Parsers.Coco.Token a0 = default;
            SqlConditionNameOrSqlState a1 = default;
            SqlSignalSet a2 = default;
            // ignore0 is the value a2 reverts to when SignalSet is skipped; it starts as default.
            var ignore0 = a2;


            if(s.MλAlloc(ref cursor))
            {   
                memento0 = cursor.c.RootIndex;

                
                {   
            
                    // The first token must be SIGNAL; a missing token or any other token fails the
                    // whole rule.
                    if(!cursor.c.MoveNext()) goto failed0;
                
                    if (!(cursor.c.Value is not null && cursor.c.Value.MλMatch(Tokens._SIGNAL, this))) 
                    {
                        MλFailed(cursor.c.Value);
                        goto failed0;
                    }
                            
                    MλMatched(cursor.c.Value);
                    a0 = cursor.c.Value;                
                }
                
                cursor.c.Save();
                {
                
                    var frag0 = cursor.c.CreateFragment();
                    // Unlike in RESIGNAL, the condition here is required: its failure goes
                    // straight to failed0.
                    a1 = ConditionNameOrSqlState(in frag0);
                }
                if(a1.MλIsFail())
                {   
                    cursor.c.Rollback();
                    goto failed0;
                } 
                else
                {   
                    cursor.c.Sync();

                    cursor.c.Commit();
                }

                // This outer save point marks the position after the condition and is what Restore
                // returns to if SignalSet does not match; the inner Save below covers the
                // SignalSet call itself.
                cursor.c.Save();
                optionMask0 &= 0xfffffffe;
                ignore0 = a2;

                cursor.c.Save();
                {

                    var frag0 = cursor.c.CreateFragment();
                    a2 = SignalSet(in frag0);
                }
                if(a2.MλIsFail())
                {   
                    cursor.c.Rollback();
                    
                } 
                else
                {   
                    cursor.c.Sync();

                    cursor.c.Commit();
                    goto matched0;
                }
            }                

            // Reached after SignalSet fails: the statement still matches without it. Example:
            // "SIGNAL my_cond" sets the bit, restores, and yields CreateSignal(SIGNAL token,
            // condition, default).
            if((optionMask0 & 0x00000001) == 0)
            {

                optionMask0 = optionMask0 | 0x00000001;
                cursor.c.Restore();
                a2 = ignore0;
                goto matched0;
            }

            cursor.c.Rollback();


        failed0:

            cursor.c.Reset(memento0);
            goto unmatched0;


        matched0:

            cursor.c.SyncParent();
            // a2 is default when no SET clause was parsed.
            return CreateSignal(a0, a1, a2);


        unmatched0:;
        }

        return null;
    }
    
    /// <summary>
    /// $match resignal_statement$
    /// </summary>
    protected virtual SqlResignal ResignalStatement(in Fragment<Zenletia.Parsers.Coco.Token> s)
    {
        var cursor = new CursorForFragment<Zenletia.Parsers.Coco.Token>();
        {   
            // optionMask0 bit 0x1 guards the fallback for a missing SignalSet, and optionMask1 bit
            // 0x2 guards the one for a missing condition; each fallback is taken once.
            uint optionMask0 = 0;
            uint optionMask1 = 0;
            int memento0 = 0;    
            Zenletia.Parsers.Coco.Token a0 = default;
            SqlConditionNameOrSqlState a1 = default;
            SqlSignalSet a2 = default;
            var ignore0 = a2;
            var ignore1 = a1;


            if(!s.MλAlloc(ref cursor)) goto unmatched0optional;

            memento0 = cursor.c.RootIndex;

                
            {   
            
                if(!cursor.c.MoveNext()) goto failed0;
    
                // RESIGNAL must be the first token; otherwise the rule resets and returns null.
                if (!(cursor.c.Value is not null && cursor.c.Value.MλMatch(Tokens._RESIGNAL, this))) 
                {
                    MλFailed(cursor.c.Value);
                    goto failed0;
                }
                            
                MλMatched(cursor.c.Value);
                a0 = cursor.c.Value;        
            }


            cursor.c.Save();
            // The condition after RESIGNAL is optional, and ignore1 keeps the value a1 reverts to
            // when it is skipped.
            optionMask1 &= 0xfffffffd;
            ignore1 = a1;

            cursor.c.Save();
            {

                var frag1 = cursor.c.CreateFragment();
                a1 = ConditionNameOrSqlState(in frag1);
            }
            if(a1.MλIsFail())
            {   
                cursor.c.Rollback();
                // A failed condition jumps to unmatched1optional, which restores the cursor and
                // continues at optionalLabel0 to try SignalSet anyway.
                goto unmatched1optional;
            } 
            else
            {   
                cursor.c.Sync();

                cursor.c.Commit();
            }

                
        // Reached directly after a parsed condition, or from unmatched1optional after the
        // condition was skipped.
        optionalLabel0:

            cursor.c.Save();
            optionMask0 &= 0xfffffffe;
            ignore0 = a2;

            cursor.c.Save();
            {

                var frag0 = cursor.c.CreateFragment();
                a2 = SignalSet(in frag0);
            }
            if(a2.MλIsFail())
            {   
                cursor.c.Rollback();
                        
            } 
            else
            {   
                cursor.c.Sync();

                cursor.c.Commit();
                goto matched0;
            }


        // SignalSet absent: restore and still match. So a bare "RESIGNAL" yields
        // CreateResignal(token, default, default), and "RESIGNAL SET …" keeps a1 default.
        unmatched0optional:

            if((optionMask0 & 0x00000001) == 0)
            {

                optionMask0 = optionMask0 | 0x00000001;
                cursor.c.Restore();
                a2 = ignore0;
                goto matched0;
            }

            cursor.c.Rollback();


        // Condition absent: a1 reverts to ignore1 and parsing goes on to the optional SignalSet.
        unmatched1optional:
    
            if((optionMask1 & 0x00000002) == 0)
            {
    
                optionMask1 = optionMask1 | 0x00000002;
                cursor.c.Restore();
                a1 = ignore1;
                goto optionalLabel0;
            }

            cursor.c.Rollback();


        failed0:

            cursor.c.Reset(memento0);
            goto unmatched0;


        matched0:

            cursor.c.SyncParent();
            // a1 and a2 are each either a parsed node or the default left by their fallback.
            return CreateResignal(a0, a1, a2);


        unmatched0:;
        }

        return null;
    }
    
    /// <summary>
    /// $match condition_name_or_sql_state$
    /// </summary>
    protected virtual SqlConditionNameOrSqlState ConditionNameOrSqlState(in Fragment<Zenletia.Parsers.Coco.Token> s)
    {
        var cursor = new CursorForFragment<Zenletia.Parsers.Coco.Token>();
        {   
            int memento0 = 0;    
            SqlConditionNameOrSqlState ret0 = default;
            SqlErrorStateCondition a0 = default;
            SqlErrorStateCondition a1 = a0;


            if(s.MλAlloc(ref cursor))
            {   
                memento0 = cursor.c.RootIndex;

                cursor.c.Save();
                {
                
                    var frag0 = cursor.c.CreateFragment();
                    // ErrorStateCondition is tried before Name, so input that both could match is
                    // built through CreateConditionSqlState.
                    a0 = ErrorStateCondition(in frag0);
                }
                if(a0.MλIsFail())
                {   
                    cursor.c.Rollback();
                } 
                else
                {   
                    cursor.c.Sync();

                    cursor.c.Commit();
                    a1 = a0;
                    goto matched0;
                }
            }                

            // The cursor is reset to this alternative's start before the Name alternative is
            // tried.
            cursor.c.Reset(memento0);
            goto unmatched0;


        matched0:

            cursor.c.SyncParent();
            return CreateConditionSqlState(a1);


        unmatched0:;
        }
        {   
            int memento1 = 0;    
            SqlConditionNameOrSqlState ret1 = default;
            SqlName a2 = default;
            SqlName a3 = a2;


            if(s.MλAlloc(ref cursor))
            {   
                memento1 = cursor.c.RootIndex;

                cursor.c.Save();
                {
                
                    var frag0 = cursor.c.CreateFragment();
                    // Fallback form: a plain name, wrapped by CreateConditionName.
                    a2 = Name(in frag0);
                }
                if(a2.MλIsFail())
                {   
                    cursor.c.Rollback();
                } 
                else
                {   
                    cursor.c.Sync();

                    cursor.c.Commit();
                    a3 = a2;
                    goto matched1;
                }
            }                

            cursor.c.Reset(memento1);
            goto unmatched1;


        matched1:

            cursor.c.SyncParent();
            return CreateConditionName(a3);


        unmatched1:;
        }

        // Neither an error-state condition nor a name matched.
        return null;
    }
    
    /// <summary>
    /// $match signal_set$
    /// </summary>
    protected virtual SqlSignalSet SignalSet(in Fragment<Zenletia.Parsers.Coco.Token> s)
    {
        var cursor = new CursorForFragment<Zenletia.Parsers.Coco.Token>();
        {   
            int memento0 = 0;    
            Zenletia.Parsers.Coco.Token a0 = default;
            System.Collections.Generic.IList<SqlSignalConditionInformationItem> a1 = default;
            System.Collections.Generic.IList<Zenletia.Parsers.Coco.Token> a2 = default;


            if(s.MλAlloc(ref cursor))
            {   
                memento0 = cursor.c.RootIndex;

                
                {   
            
                    // SET must come first; a missing or different token fails the rule.
                    if(!cursor.c.MoveNext()) goto failed0;
    
                    if (!(cursor.c.Value is not null && cursor.c.Value.MλMatch(Tokens._SET, this))) 
                    {
                        MλFailed(cursor.c.Value);
                        goto failed0;
                    }
                            
                    MλMatched(cursor.c.Value);
                    a0 = cursor.c.Value;                
                }
                
                cursor.c.Save();
                {
                
                    var frag0 = cursor.c.CreateFragment();
                    // Seq parses SignalConditionInformationItem repeatedly with COMMA between
                    // items, given 1 and int.MaxValue as count bounds. For "SET MESSAGE_TEXT =
                    // 'a', CONDITION_NUMBER = 1" a1 holds two items, and a2 receives a token list
                    // from Seq. A Seq failure fails the whole rule.
                    if(Seq<SqlSignalConditionInformationItem, SqlParser>(
                        this,
                        ref frag0, 
                        new SequenceElementParser<SqlSignalConditionInformationItem, SqlParser>((p, s2) => p.SignalConditionInformationItem(in s2)), 
                        Tokens._COMMA, ref a1, 
                        ref a2, 
                        false, 
                        1, 
                        int.MaxValue
                    ).MλIsFail())
                    {   
                        cursor.c.Rollback();
                        goto failed0;
                    } 
                    else
                    {   
                        cursor.c.Sync();

                        cursor.c.Commit();
                        goto matched0;
                    }
                }
            }                


        failed0:

            cursor.c.Reset(memento0);
            goto unmatched0;


        matched0:

            cursor.c.SyncParent();
            // a0 is the SET token; a1 and a2 come from Seq.
            return CreateSignalSet(a0, a1, a2);


        unmatched0:;
        }

        return null;
    }
    
    /// <summary>
    /// $match signal_condition_information_item$
    /// </summary>
    protected virtual SqlSignalConditionInformationItem SignalConditionInformationItem(in Fragment<Zenletia.Parsers.Coco.Token> s)
    {
        var cursor = new CursorForFragment<Zenletia.Parsers.Coco.Token>();
        {   
            // The low six bits mark which of the six keywords after CLASS_ORIGIN have already been
            // tried for this token.
            uint optionMask0 = 0;
            int memento0 = 0;    
            Zenletia.Parsers.Coco.Token a0 = default;
            Zenletia.Parsers.Coco.Token a1 = default;
            SqlExpr a2 = default;
            SqlExpr a3 = default;


            if(!s.MλAlloc(ref cursor)) goto unmatched0optional;

            memento0 = cursor.c.RootIndex;

            // The keyword token is read once, and the Save right after it lets unmatched0optional
            // return here to test the next keyword against that same token.
            if(!cursor.c.MoveNext()) goto failed0;
            cursor.c.Save();

            // Clears bits 0x1 to 0x20 so every keyword is available for this attempt.
            optionMask0 &= 0xffffffc0;

            if (!(cursor.c.Value is not null && cursor.c.Value.MλMatch(Tokens._CLASS_ORIGIN, this))) 
            {
                MλFailed(cursor.c.Value);
                // CLASS_ORIGIN is checked first; any other token goes on to the keyword list
                // below.
                goto matched0optional_next;
            }
                            
            MλMatched(cursor.c.Value);


        // Shared tail for every keyword: "=" and an Expression must follow it.
        matched0optional0:

            a0 = cursor.c.Value;

            if(!cursor.c.MoveNext()) goto unmatched0optional;
                
            if (!(cursor.c.Value is not null && cursor.c.Value.MλMatch(Tokens._EQ, this))) 
            {
                MλFailed(cursor.c.Value);
                // A missing or wrong "=" fails only this keyword, not the rule: control restores
                // and moves on to the remaining keywords.
                goto unmatched0optional;
            }
                            
            MλMatched(cursor.c.Value);
            a1 = cursor.c.Value;
                
            cursor.c.Save();
            {
                
                var frag0 = cursor.c.CreateFragment();
                a2 = Expression(in frag0);
            }
            // An Expression failure also falls through to unmatched0optional and the next keyword.
            if(a2.MλIsFail())
            {   
                cursor.c.Rollback();
            } 
            else
            {   
                cursor.c.Sync();

                cursor.c.Commit();
                a3 = a2;
                goto matched0;
            }                


        // Returns to the save point taken just after the keyword token was read.
        unmatched0optional:

            cursor.c.Restore();


        // Each keyword is tried once in a fixed order, with its bit set first so a later return
        // here skips it. Example: for "MESSAGE_TEXT = …", CLASS_ORIGIN fails, then bits 0x1, 0x2
        // and 0x4 are set as CONDITION_IDENTIFIER, CONDITION_NUMBER and MESSAGE_LENGTH fail, and
        // bit 0x8 matches MESSAGE_TEXT and jumps to matched0optional0.
        matched0optional_next:

            if((optionMask0 & 0x00000001) == 0) 
            {

                optionMask0 |= 0x00000001;
                    
                
                if (cursor.c.Value is not null && cursor.c.Value.MλMatch(Tokens._CONDITION_IDENTIFIER, this)) 
                {
                    MλMatched(cursor.c.Value);
                    

                    goto matched0optional0; 
                }
                MλFailed(cursor.c.Value);
            }
            
            if((optionMask0 & 0x00000002) == 0) 
            {

                optionMask0 |= 0x00000002;
                    
                
                if (cursor.c.Value is not null && cursor.c.Value.MλMatch(Tokens._CONDITION_NUMBER, this)) 
                {
                    MλMatched(cursor.c.Value);
                    

                    goto matched0optional0; 
                }
                MλFailed(cursor.c.Value);
            }
            
            if((optionMask0 & 0x00000004) == 0) 
            {

                optionMask0 |= 0x00000004;
                    
                
                if (cursor.c.Value is not null && cursor.c.Value.MλMatch(Tokens._MESSAGE_LENGTH, this)) 
                {
                    MλMatched(cursor.c.Value);
                    

                    goto matched0optional0; 
                }
                MλFailed(cursor.c.Value);
            }
            
            if((optionMask0 & 0x00000008) == 0) 
            {

                optionMask0 |= 0x00000008;
                    
                
                if (cursor.c.Value is not null && cursor.c.Value.MλMatch(Tokens._MESSAGE_TEXT, this)) 
                {
                    MλMatched(cursor.c.Value);
                    

                    goto matched0optional0; 
                }
                MλFailed(cursor.c.Value);
            }
            
            if((optionMask0 & 0x00000010) == 0) 
            {

                optionMask0 |= 0x00000010;
                    
                
                if (cursor.c.Value is not null && cursor.c.Value.MλMatch(Tokens._RETURNED_SQLSTATE, this)) 
                {
                    MλMatched(cursor.c.Value);
                    

                    goto matched0optional0; 
                }
                MλFailed(cursor.c.Value);
            }
            
            if((optionMask0 & 0x00000020) == 0) 
            {

                optionMask0 |= 0x00000020;
                    
                
                if (cursor.c.Value is not null && cursor.c.Value.MλMatch(Tokens._SUBCLASS_ORIGIN, this)) 
                {
                    MλMatched(cursor.c.Value);
                    

                    goto matched0optional0; 
                }
                MλFailed(cursor.c.Value);
            }

            // All six bits are set and no keyword led to a full "keyword = expression": the rule
            // resets and returns null.
            cursor.c.Rollback();


        failed0:

            cursor.c.Reset(memento0);
            goto unmatched0;


        matched0:

            cursor.c.SyncParent();
            // a0 is the keyword token, a1 the "=" token and a3 the parsed expression.
            return CreateSignalConditionInformationItem(a0, a1, a3);


        unmatched0:;
        }

        return null;
    }
    
    /// <summary>
    /// $match add_attribute_element$
    /// </summary>
    protected virtual ISqlAlterStatementAction AddAttributeElement(in Fragment<Zenletia.Parsers.Coco.Token> s)
    {
        var cursor = new CursorForFragment<Zenletia.Parsers.Coco.Token>();
        {   
            // optionMask0 bit 0x1 guards the skipped DefaultClause and optionMask1 bit 0x2 the
            // skipped Collate. optionMask2 uses 0x1 for the RESTRICT attempt and 0x2 for the "no
            // trailing keyword" fallback.
            uint optionMask0 = 0;
            uint optionMask1 = 0;
            uint optionMask2 = 0;
            int memento0 = 0;    
            Zenletia.Parsers.Coco.Token a0 = default;
            Zenletia.Parsers.Coco.Token a1 = default;
            SqlName a2 = default;
            SqlName a3 = default;
            SqlDataType a4 = default;
            SqlDataType a5 = default;
            SqlDefaultClause a6 = default;
            SqlDefaultClause a7 = default;
            SqlCollate a8 = default;
            SqlCollate a9 = default;
            Zenletia.Parsers.Coco.Token ta0 = default;
            // ra0 keeps the ta0 value to revert to when neither CASCADE nor RESTRICT follows; ca0
            // and da0 do the same for a9 and a7.
            Zenletia.Parsers.Coco.Token ra0 = ta0;
            SqlCollate ca0 = a9;
            SqlDefaultClause da0 = a7;


            if(!s.MλAlloc(ref cursor)) goto unmatched0alloc;

            memento0 = cursor.c.RootIndex;


                
            {   
            
                // ADD and then ATTRIBUTE must be the first two tokens, or the rule fails.
                if(!cursor.c.MoveNext()) goto failed0;
                
                if (!(cursor.c.Value is not null && cursor.c.Value.MλMatch(Tokens._ADD, this))) 
                {
                    MλFailed(cursor.c.Value);
                    goto failed0;
                }
                            
                MλMatched(cursor.c.Value);
                a0 = cursor.c.Value;
                
                if(!cursor.c.MoveNext()) goto failed0;
                
                if (!(cursor.c.Value is not null && cursor.c.Value.MλMatch(Tokens._ATTRIBUTE, this))) 
                {
                    MλFailed(cursor.c.Value);
                    goto failed0;
                }
                            
                MλMatched(cursor.c.Value);
                a1 = cursor.c.Value;                
            }
                
            cursor.c.Save();
            {
                
                var frag0 = cursor.c.CreateFragment();
                // Name and then Type are required; either failing resets to memento0 and returns
                // null.
                a2 = Name(in frag0);
            }
            if(a2.MλIsFail())
            {   
                cursor.c.Rollback();
                goto failed0;
            } 
            else
            {   
                cursor.c.Sync();

                cursor.c.Commit();
                a3 = a2;
            }

            cursor.c.Save();
            {
                
                var frag1 = cursor.c.CreateFragment();
                a4 = Type(in frag1);
            }
            if(a4.MλIsFail())
            {   
                cursor.c.Rollback();
                goto failed0;
            } 
            else
            {   
                cursor.c.Sync();

                cursor.c.Commit();
                a5 = a4;
            }

            cursor.c.Save();
            // DefaultClause is optional: its failure jumps to unmatched0optional, which restores
            // and continues at optionalLabel0.
            optionMask0 &= 0xfffffffe;
            da0 = a7;

            cursor.c.Save();
            {
                
                var frag2 = cursor.c.CreateFragment();
                a6 = DefaultClause(in frag2);
            }
            if(a6.MλIsFail())
            {   
                cursor.c.Rollback();
                goto unmatched0optional;
            } 
            else
            {   
                cursor.c.Sync();

                cursor.c.Commit();
                a7 = a6;
            }


        // Collate is optional in the same way, falling back through unmatched1optional to
        // optionalLabel1.
        optionalLabel0:

            cursor.c.Save();
            optionMask1 &= 0xfffffffd;
            ca0 = a9;

            cursor.c.Save();
            {
                
                var frag3 = cursor.c.CreateFragment();
                a8 = Collate(in frag3);
            }
            if(a8.MλIsFail())
            {   
                cursor.c.Rollback();
                goto unmatched1optional;
            } 
            else
            {   
                cursor.c.Sync();

                cursor.c.Commit();
                a9 = a8;
            }


        // Optional trailing CASCADE or RESTRICT; this Save lets a non-matching token be given
        // back.
        optionalLabel1:

            cursor.c.Save();

            // No token left after the earlier elements: the rule matches without a trailing
            // keyword and ta0 stays default.
            if(!cursor.c.MoveNext()) 
            {
                cursor.c.Restore();
                optionMask2 |= 0x00000002;
                goto matched0;
            }        
            // Both bits are cleared so the RESTRICT attempt and the absent fallback are each
            // available once.
            optionMask2 = optionMask2 & 0xfffffffd;
            ra0 = ta0;
            optionMask2 = optionMask2 & 0xfffffffe;

            if (!(cursor.c.Value is not null && cursor.c.Value.MλMatch(Tokens._CASCADE, this))) 
            {
                MλFailed(cursor.c.Value);
                goto unmatched2optional;
            }
            MλMatched(cursor.c.Value);


        // Shared by CASCADE and RESTRICT: the matched token becomes ta0.
        letLabel0:

            ta0 = cursor.c.Value;
            goto matched0;


        // CASCADE failed, so RESTRICT is tried against the same current token.
        unmatched2optional:
        
            if((optionMask2 & 0x00000001) == 0) 
            {

                optionMask2 |= 0x00000001;
                
                
                if (cursor.c.Value is not null && cursor.c.Value.MλMatch(Tokens._RESTRICT, this)) 
                {
                    MλMatched(cursor.c.Value);

                    goto letLabel0; 
                }
                MλFailed(cursor.c.Value);
            }
                
            // Neither keyword matched: Restore undoes the MoveNext so the token is left
            // unconsumed, and ta0 reverts to ra0.
            if((optionMask2 & 0x00000002) == 0) 
            {

                optionMask2 = optionMask2 | 0x00000002;
                cursor.c.Restore();
                ta0 = ra0; 
                goto matched0;
            }

            cursor.c.Rollback();


        // Collate absent: a9 reverts to ca0 and parsing continues at the trailing keyword.
        unmatched1optional:

            if((optionMask1 & 0x00000002) == 0)
            {

                optionMask1 = optionMask1 | 0x00000002;
                cursor.c.Restore();
                a9 = ca0;
                goto optionalLabel1;
            }

            cursor.c.Rollback();


        // DefaultClause absent: a7 reverts to da0 and parsing continues at Collate.
        unmatched0optional:

            if((optionMask0 & 0x00000001) == 0)
            {

                optionMask0 = optionMask0 | 0x00000001;
                cursor.c.Restore();
                a7 = da0;
                goto optionalLabel0;
            }

            cursor.c.Rollback();


        failed0:

            cursor.c.Reset(memento0);
            goto unmatched0;


        unmatched0alloc:

            if((optionMask2 & 0x00000002) == 0)
            {
                cursor.c.Restore();
                goto unmatched2optional;
            }

            cursor.c.Rollback();
            goto unmatched1optional;


        matched0:

            cursor.c.SyncParent();
            // Example: "ADD ATTRIBUTE x INT RESTRICT" fails DefaultClause and Collate and restores
            // after each. It then fails CASCADE and matches RESTRICT, yielding
            // CreateAddAttributeElement(ADD, ATTRIBUTE, x, INT, default, default, RESTRICT token).
            return CreateAddAttributeElement(a0, a1, a3, a5, a7, a9, ta0);


        unmatched0:;
        }

        // Reached only when the rule did not match.
        return null;
    }
    


}
