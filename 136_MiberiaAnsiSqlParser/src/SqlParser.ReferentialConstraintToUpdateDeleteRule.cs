/*
 * Parses the SQL foreign-key constraint grammar with backtracking rules, from FOREIGN KEY (columns
 * [, period]) down through REFERENCES, MATCH types and ON UPDATE or ON DELETE rules. Each rule
 * opens a cursor over its fragment with MλAlloc, reads tokens with MoveNext and MλMatch, and hands
 * sub-rules a fragment from CreateFragment between a Save and either a Rollback on failure or a
 * Sync and Commit on success. Calls flow from ReferentialConstraintDefinition to
 * ReferencesSpecification, then to ReferencesSpecificationOption, then to MatchMatchType or
 * ReferentialTriggeredAction, and then to UpdateDeleteRule. A successful rule calls SyncParent and
 * builds its node through a Create factory. A failed rule resets the cursor to its root index and
 * returns null.
 */
using Zenletia.Common.Tools.Parser;
using Zenletia.Matchine.Runtime;
using Zenletia.Matchine.Runtime.Collections;
using Zenletia.Matchine.Runtime.FailTest.AnyTypeButStructMatch;
using MatcherOps = Zenletia.Matchine.Runtime.MatcherOps;
using Zenletia.Matchine.Runtime.Matcher;
using Zenletia.Parsers.Coco;
using Miberia.AnsiSql.AST;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace Miberia.AnsiSql.Parser
{
    #region regular
    public partial class SqlParser : BaseParser<SqlSource>, ISqlParser
    {
        #region ReferentialConstraintDefinition

        /// <summary>
        /// Matches FOREIGN KEY ( NameList [ , ReferencePeriodSpecification ] )
        /// ReferencesSpecification. The optional comma group is tried first. If anything after it
        /// fails, the parse is retried once without the group. On success the captured tokens and
        /// sub-results go to CreateReferentialConstraintDefinition.
        /// </summary>
        protected virtual SqlReferentialConstraintDefinition ReferentialConstraintDefinition(in Fragment<Token> s)
        {
            CursorForFragment<Token> c=default(CursorForFragment<Token>);
            // Root index from the cursor, used by Reset to undo everything this rule consumed when
            // it fails.
            int r=0;
            // Bit 0 records that the retry without the optional comma group has been used, so
            // ContChoice0 backtracks at most once.
            uint i=0;
            Token n1 = default(Token);
            Token n0 = default(Token);
            Token n2 = default(Token);
            SqlNameList n3 = default(SqlNameList);
            SqlNameList n13 = default(SqlNameList);
            Token n15 = default(Token);
            SqlReferencePeriodSpecification n16 = default(SqlReferencePeriodSpecification);
            SqlReferencePeriodSpecification n19 = default(SqlReferencePeriodSpecification);
            Token n23 = default(Token);
            SqlReferencesSpecification n24 = default(SqlReferencesSpecification);
            SqlReferencesSpecification n30 = default(SqlReferencesSpecification);
            (SqlReferencePeriodSpecification rps, Token comma) n20 = default((SqlReferencePeriodSpecification, Token));
            
            
            // Every token test below is nested in the previous one's success branch, so any
            // mismatch drops through to the Reset at the end of this block.
            if (s.MλAlloc(out c))
            {
                r = c.RootIndex;
                if (c.MoveNext())
                {
                    if (!(((object)(c.Value))!=null&&c.Value.MλMatch(Tokens._FOREIGN,this,RObjectType.Empty)))
                    {
                        MλFailed(c.Value);
                    }
                    else
                    {
                        MλMatched(c.Value);
                        
                        // n1 holds FOREIGN and n0 holds KEY. The final call passes them in that
                        // order, FOREIGN then KEY.
                        n1 = c.Value;
                        if (c.MoveNext())
                        {
                            if (!(c.Value != null&&c.Value.MλMatch(Tokens._KEY,this,RObjectType.Empty)))
                            {
                                MλFailed(c.Value);
                            }
                            else
                            {
                                MλMatched(c.Value);
                                
                                n0 = c.Value;
                                if (c.MoveNext())
                                {
                                    if (!(c.Value != null&&c.Value.MλMatch(Tokens._LPAR,this,RObjectType.Empty)))
                                    {
                                        MλFailed(c.Value);
                                    }
                                    else
                                    {
                                        MλMatched(c.Value);
                                        
                                        n2 = c.Value;
                                        {
                                            // Saved so that a failed NameList can be rolled back,
                                            // leaving the cursor just after the opening
                                            // parenthesis.
                                            c.Save();
                                            
                                            n3= NameList(c.CreateFragment());
                                            if (MatcherOps.MλIsFail(n3))
                                            {
                                                c.Rollback();
                                            }
                                            else
                                            {
                                                c.Sync();
                                                c.Commit();
                                            
                                                
                                                n13 = n3;
                                                // This Save marks the position right after the name
                                                // list. Restore in ContChoice0 returns here to retry
                                                // with no comma group.
                                                c.Save();
                                                if (!c.MoveNext())
                                                {
                                                    // Nothing follows the name list, so the bit is set
                                                    // to rule out a retry. ContChoice0 then rolls back
                                                    // instead of looping.
                                                    i|= 1;
                                                }
                                                else
                                                {
                                                    // Clearing the bit makes the one retry without the
                                                    // comma group available if later steps fail.
                                                    i&= ~((uint)1);
                                                    // Snapshots the period and comma values before this
                                                    // path sets them. When the group is skipped, the
                                                    // node gets these untouched defaults rather than a
                                                    // comma token from an abandoned attempt.
                                                    n20 = (n19, n15);
                                                    if (!(c.Value != null&&c.Value.MλMatch(Tokens._COMMA,this,RObjectType.Empty)))
                                                    {
                                                        MλFailed(c.Value);
                                                        // Without a comma, the group is absent. Control goes
                                                        // straight to the fallback, which restores the saved
                                                        // position and parses the closing parenthesis from
                                                        // there.
                                                        goto ContChoice0;
                                                    }
                                                    MλMatched(c.Value);
                                                    
                                                    n15 = c.Value;
                                                    c.Save();
                                                    
                                                    n16= ReferencePeriodSpecification(c.CreateFragment());
                                                    if (MatcherOps.MλIsFail(n16))
                                                    {
                                                        c.Rollback();
                                                        goto ContChoice0;
                                                    }
                                                    
                                                    c.Sync();
                                                    c.Commit();
                                                    
                                                    n19 = n16;
                                                }
                                                
                                                // Reached after the optional group succeeds, or
                                                // again from ContChoice0 with the cursor restored to
                                                // just after the name list.
                                                ContMainLoop0:
                                                if(c.MoveNext())
                                                {
                                                    if (!(c.Value != null&&c.Value.MλMatch(Tokens._RPAR,this,RObjectType.Empty)))
                                                    {
                                                        MλFailed(c.Value);
                                                    }
                                                    else
                                                    {
                                                        MλMatched(c.Value);
                                                        
                                                        n23 = c.Value;
                                                        c.Save();
                                                        
                                                        // The references clause must follow the closing
                                                        // parenthesis. Its failure also sends control into
                                                        // the fallback at ContChoice0.
                                                        n24= ReferencesSpecification(c.CreateFragment());
                                                        if (MatcherOps.MλIsFail(n24))
                                                        {
                                                            c.Rollback();
                                                        }
                                                        else
                                                        {
                                                            c.Sync();
                                                            c.Commit();
                                                        
                                                            
                                                            n30 = n24;
                                                            // Full success. This jumps past the Reset to build
                                                            // the node.
                                                            goto lb__3;
                                                        
                                                        }
                                                    
                                                    }
                                                
                                                }
                                                
                                                ContChoice0:
                                                if ((i & 1) ==0)
                                                {
                                                    i|= 1;
                                                    c.Restore();
                                                    n19 = n20.rps;
                                                    n15 = n20.comma;
                                                    goto ContMainLoop0;
                                                }
                                                
                                                c.Rollback();
                                            
                                            }
                                        }
                                    
                                    }
                                
                                }
                            
                            }
                        
                        }
                    
                    }
                
                }
                // Any failure inside the block ends here. The cursor is reset to its root so the
                // caller sees nothing consumed, and null is returned.
                c.Reset(r);
                goto lb__4;
                
            }
            lb__3:
            c.SyncParent();
            // n15 and n19 are the comma and period specification. They keep their default values
            // when the optional group was not taken.
            return CreateReferentialConstraintDefinition(n1,n0,n2,n13,n15,n19,n23,n30);
            lb__4:
            ;
            return null;
        }
        #endregion
        
        #region ReferencesSpecification

        /// <summary>
        /// Two alternatives tried in order: FOREIGN KEY REFERENCES target options, then plain
        /// REFERENCES target options. In each, target is ReferencedTableAndColumns and options is
        /// zero or more ReferencesSpecificationOption. The first alternative that matches decides
        /// the result. The second gets a freshly allocated cursor after the first is reset.
        /// </summary>
        protected virtual SqlReferencesSpecification ReferencesSpecification(in Fragment<Token> s)
        {
            CursorForFragment<Token> c=default(CursorForFragment<Token>);
            int r=0;
            
            Token n0 = default(Token);
            Token n1 = default(Token);
            Token n2 = default(Token);
            SqlReferencedTableAndColumns n3 = default(SqlReferencedTableAndColumns);
            SqlReferencedTableAndColumns n32 = default(SqlReferencedTableAndColumns);
            ISqlColumnDefinitionOption n34 = default(ISqlColumnDefinitionOption);
            IList<ISqlColumnDefinitionOption> n35 = default(IList<ISqlColumnDefinitionOption>);
            int n33 = default(int);
            
            Token n9 = default(Token);
            SqlReferencedTableAndColumns n10 = default(SqlReferencedTableAndColumns);
            SqlReferencedTableAndColumns n14 = default(SqlReferencedTableAndColumns);
            ISqlColumnDefinitionOption n15 = default(ISqlColumnDefinitionOption);
            IList<ISqlColumnDefinitionOption> n16 = default(IList<ISqlColumnDefinitionOption>);
            int n37 = default(int);
            
            
            if (s.MλAlloc(out c))
            {
                r = c.RootIndex;
                if (c.MoveNext())
                {
                    if (!(c.Value != null&&c.Value.MλMatch(Tokens._FOREIGN,this,RObjectType.Empty)))
                    {
                        MλFailed(c.Value);
                    }
                    else
                    {
                        MλMatched(c.Value);
                        
                        n0 = c.Value;
                        if (c.MoveNext())
                        {
                            if (!(c.Value != null&&c.Value.MλMatch(Tokens._KEY,this,RObjectType.Empty)))
                            {
                                MλFailed(c.Value);
                            }
                            else
                            {
                                MλMatched(c.Value);
                                
                                n1 = c.Value;
                                if (c.MoveNext())
                                {
                                    if (!(c.Value != null&&c.Value.MλMatch(Tokens._REFERENCES,this,RObjectType.Empty)))
                                    {
                                        MλFailed(c.Value);
                                    }
                                    else
                                    {
                                        MλMatched(c.Value);
                                        
                                        n2 = c.Value;
                                        // Saved so that a failed ReferencedTableAndColumns rolls
                                        // back to just after REFERENCES.
                                        c.Save();
                                        
                                        n3= ReferencedTableAndColumns(c.CreateFragment());
                                        if (MatcherOps.MλIsFail(n3))
                                        {
                                            c.Rollback();
                                        }
                                        else
                                        {
                                            c.Sync();
                                            c.Commit();
                                        
                                            
                                            n32 = n3;
                                            // n33 tracks how many options have been bound. It
                                            // starts at 0 because n35 is still null here.
                                            n33 = (n35==null?0:n35.Count);
                                            // Greedy loop that keeps taking options until one
                                            // fails. The failing attempt is rolled back, so the
                                            // tokens after the last good option stay unconsumed.
                                            // Order and repeats of options are not checked here.
                                            while (true)
                                            {
                                                c.Save();
                                                
                                                n34= ReferencesSpecificationOption(c.CreateFragment());
                                                if (MatcherOps.MλIsFail(n34))
                                                {
                                                    c.Rollback();
                                                    break;
                                                }
                                                
                                                c.Sync();
                                                c.Commit();
                                                // Appends the option, passing the list by reference.
                                                // If no option ever matches, this is never called
                                                // and n35 stays null.
                                                MatcherOps.AddBinding(ref n35,n34);
                                                n33 = (n35==null?0:n35.Count);
                                                continue;
                                                
                                            }
                                            // Trims the bound list to the count recorded after the
                                            // last successful option.
                                            MatcherOps.SetLength(n35,n33);
                                            goto lb__7;
                                        
                                        }
                                    
                                    }
                                
                                }
                            
                            }
                        
                        }
                    
                    }
                
                }
                // The first alternative failed somewhere. Its cursor is reset to the root before
                // the plain REFERENCES form is tried.
                c.Reset(r);
                goto lb__8;
                
            }
            lb__7:
            c.SyncParent();
            // Passes FOREIGN, KEY, a null third argument, the REFERENCES token, the target and the
            // option list, which is null when there were no options.
            return CreateForeignKeyReferencesSpecification(n0,n1,null,n2,n32,n35);
            lb__8:
            ;
            // Second alternative, for a clause starting directly with REFERENCES, as in a column
            // definition.
            if (s.MλAlloc(out c))
            {
                r = c.RootIndex;
                if (c.MoveNext())
                {
                    if (!(c.Value != null&&c.Value.MλMatch(Tokens._REFERENCES,this,RObjectType.Empty)))
                    {
                        MλFailed(c.Value);
                    }
                    else
                    {
                        MλMatched(c.Value);
                        
                        n9 = c.Value;
                        c.Save();
                        
                        n10= ReferencedTableAndColumns(c.CreateFragment());
                        if (MatcherOps.MλIsFail(n10))
                        {
                            c.Rollback();
                        }
                        else
                        {
                            c.Sync();
                            c.Commit();
                        
                            
                            n14 = n10;
                            // Same option loop as in the first alternative, but with its own list
                            // n16 and counter n37.
                            n37 = (n16==null?0:n16.Count);
                            while (true)
                            {
                                c.Save();
                                
                                n15= ReferencesSpecificationOption(c.CreateFragment());
                                if (MatcherOps.MλIsFail(n15))
                                {
                                    c.Rollback();
                                    break;
                                }
                                
                                c.Sync();
                                c.Commit();
                                MatcherOps.AddBinding(ref n16,n15);
                                n37 = (n16==null?0:n16.Count);
                                continue;
                                
                            }
                            MatcherOps.SetLength(n16,n37);
                            goto lb__11;
                        
                        }
                    
                    }
                
                }
                c.Reset(r);
                goto lb__12;
                
            }
            lb__11:
            c.SyncParent();
            // n16 is null when no option followed the referenced table and columns.
            return CreateReferencesSpecification(n9,n14,n16);
            lb__12:
            ;
            return null;
        }
        #endregion
        
        #region ReferencesSpecificationOption

        /// <summary>
        /// Ordered choice between a MATCH clause and a referential triggered action. The first
        /// sub-rule that succeeds gives the result, and both node types are returned as
        /// ISqlColumnDefinitionOption.
        /// </summary>
        protected virtual ISqlColumnDefinitionOption ReferencesSpecificationOption(in Fragment<Token> s)
        {
            CursorForFragment<Token> c=default(CursorForFragment<Token>);
            int r=0;
            
            SqlMatchMatchType n0 = default(SqlMatchMatchType);
            SqlMatchMatchType n1 = default(SqlMatchMatchType);
            
            SqlReferentialTriggeredAction n3 = default(SqlReferentialTriggeredAction);
            SqlReferentialTriggeredAction n4 = default(SqlReferentialTriggeredAction);
            
            if (s.MλAlloc(out c))
            {
                r = c.RootIndex;
                c.Save();
                
                n0= MatchMatchType(c.CreateFragment());
                if (MatcherOps.MλIsFail(n0))
                {
                    c.Rollback();
                }
                else
                {
                    c.Sync();
                    c.Commit();
                
                    
                    n1 = n0;
                    goto lb__14;
                
                }
                
                // MatchMatchType failed, so the cursor is reset before a new cursor is allocated
                // for the triggered-action alternative.
                c.Reset(r);
                goto lb__15;
                
            }
            lb__14:
            c.SyncParent();
            return n1;
            lb__15:
            ;
            // Second alternative, reached only when MatchMatchType did not match.
            if (s.MλAlloc(out c))
            {
                r = c.RootIndex;
                c.Save();
                
                n3= ReferentialTriggeredAction(c.CreateFragment());
                if (MatcherOps.MλIsFail(n3))
                {
                    c.Rollback();
                }
                else
                {
                    c.Sync();
                    c.Commit();
                
                    
                    n4 = n3;
                    goto lb__16;
                
                }
                
                c.Reset(r);
                goto lb__17;
                
            }
            lb__16:
            c.SyncParent();
            return n4;
            lb__17:
            ;
            // Neither alternative matched, so null tells the option loop in
            // ReferencesSpecification to stop.
            return null;
        }
        #endregion
        
        #region MatchMatchType

        /// <summary>
        /// Matches MATCH followed by exactly one of SIMPLE, PARTIAL or FULL, then builds the node
        /// from the MATCH token and the chosen keyword.
        /// </summary>
        protected virtual SqlMatchMatchType MatchMatchType(in Fragment<Token> s)
        {
            CursorForFragment<Token> c=default(CursorForFragment<Token>);
            int r=0;
            uint i=0;
            Token n0 = default(Token);
            Token n2 = default(Token);
            
            if (s.MλAlloc(out c))
            {
                r = c.RootIndex;
                if (c.MoveNext())
                {
                    if (!(c.Value != null&&c.Value.MλMatch(Tokens._MATCH,this,RObjectType.Empty)))
                    {
                        MλFailed(c.Value);
                    }
                    else
                    {
                        MλMatched(c.Value);
                        
                        n0 = c.Value;
                        if (c.MoveNext())
                        {
                            // No MoveNext happens between the three keyword tests, so each
                            // alternative examines the same token. Bits 1 and 2 mark PARTIAL and
                            // FULL as tried so each is attempted at most once.
                            c.Save();
                            i &= ~((uint)1);
                            i &= ~((uint)2);
                            if (!(c.Value != null&&c.Value.MλMatch(Tokens._SIMPLE,this,RObjectType.Empty)))
                            {
                                MλFailed(c.Value);
                                goto ContChoice1;
                            }
                            MλMatched(c.Value);
                            // Shared success point for all three keywords. n2 takes whichever
                            // keyword token matched.
                            ContMainLoop1:
                            n2 = c.Value;
                            goto lb__18;
                            // Trace for "MATCH FULL": SIMPLE fails and jumps here, bit 1 is clear
                            // so it is set and PARTIAL is tested and fails. At ContChoice2 bit 2
                            // is set and FULL matches, jumping back to ContMainLoop1 with n2 set
                            // to the FULL token.
                            ContChoice1:
                            if ((i & 1) ==0)
                            {
                                i|= 1;
                                if (!(c.Value != null&&c.Value.MλMatch(Tokens._PARTIAL,this,RObjectType.Empty)))
                                {
                                    MλFailed(c.Value);
                                    goto ContChoice2;
                                }
                                else
                                {
                                    MλMatched(c.Value);
                                    goto ContMainLoop1;
                                }
                            
                            }
                            
                            ContChoice2:
                            if ((i & 2) ==0)
                            {
                                i|= 2;
                                if (!(c.Value != null&&c.Value.MλMatch(Tokens._FULL,this,RObjectType.Empty)))
                                {
                                    MλFailed(c.Value);
                                }
                                else
                                {
                                    MλMatched(c.Value);
                                    goto ContMainLoop1;
                                }
                            
                            }
                            
                            c.Rollback();
                        
                        }
                    
                    }
                
                }
                c.Reset(r);
                goto lb__21;
                
            }
            lb__18:
            c.SyncParent();
            return CreateMatchMatchType(n0,n2);
            lb__21:
            ;
            return null;
        }
        #endregion
        
        #region ReferentialTriggeredAction

        /// <summary>
        /// Matches one UpdateDeleteRule followed by an optional second one, so "ON DELETE CASCADE
        /// ON UPDATE SET NULL" is read as a single option. Either order is accepted, and the two
        /// kinds are not compared here.
        /// </summary>
        protected virtual SqlReferentialTriggeredAction ReferentialTriggeredAction(in Fragment<Token> s)
        {
            CursorForFragment<Token> c=default(CursorForFragment<Token>);
            int r=0;
            uint i=0;
            SqlUpdateDeleteRule n0 = default(SqlUpdateDeleteRule);
            SqlUpdateDeleteRule n1 = default(SqlUpdateDeleteRule);
            SqlUpdateDeleteRule n2 = default(SqlUpdateDeleteRule);
            SqlUpdateDeleteRule n3 = default(SqlUpdateDeleteRule);
            SqlUpdateDeleteRule n4 = default(SqlUpdateDeleteRule);
            
            if (s.MλAlloc(out c))
            {
                r = c.RootIndex;
                c.Save();
                
                
                n0= UpdateDeleteRule(c.CreateFragment());
                if (MatcherOps.MλIsFail(n0))
                {
                    c.Rollback();
                }
                else
                {
                    c.Sync();
                    c.Commit();
                
                    
                    n1 = n0;
                    // Position after the first rule. If the second rule fails, Restore returns
                    // here so the first rule alone is the result.
                    c.Save();
                    i&= ~((uint)1);
                    // n3 still holds its default here. n4 keeps that value so a missing second
                    // rule can be reported as the default.
                    n4=n3;
                    c.Save();
                    
                    
                    n2= UpdateDeleteRule(c.CreateFragment());
                    if (MatcherOps.MλIsFail(n2))
                    {
                        c.Rollback();
                    }
                    else
                    {
                        c.Sync();
                        c.Commit();
                    
                        
                        n3 = n2;
                        goto lb__24;
                    
                    }
                    
                    // The second rule is optional. On its failure the cursor is restored to just
                    // after the first rule and n3 is reset to the default before building the
                    // node.
                    if ((i & 1) ==0)
                    {
                        i|= 1;
                        c.Restore();
                        n3 = n4;
                        goto lb__24;
                    
                    }
                    
                    c.Rollback();
                
                }
                c.Reset(r);
                goto lb__25;
                
            }
            lb__24:
            c.SyncParent();
            // n1 is the first rule and n3 the second, or the default value when only one rule was
            // present.
            return CreateUpdateDeleteRule(n1,n3);
            lb__25:
            ;
            return null;
        }
        #endregion
        
        #region UpdateDeleteRule

        /// <summary>
        /// Matches ON, then UPDATE or DELETE, then a ReferentialAction, and builds the node from
        /// the ON token, the UPDATE or DELETE token and the action.
        /// </summary>
        protected virtual SqlUpdateDeleteRule UpdateDeleteRule(in Fragment<Token> s)
        {
            CursorForFragment<Token> c=default(CursorForFragment<Token>);
            int r=0;
            uint i=0;
            Token n0 = default(Token);
            Token n1 = default(Token);
            SqlReferentialAction n2 = default(SqlReferentialAction);
            SqlReferentialAction n3 = default(SqlReferentialAction);
            
            if (s.MλAlloc(out c))
            {
                r = c.RootIndex;
                if (c.MoveNext())
                {
                    if (!(c.Value != null&&c.Value.MλMatch(Tokens._ON,this,RObjectType.Empty)))
                    {
                        MλFailed(c.Value);
                    }
                    else
                    {
                        MλMatched(c.Value);
                        
                        n0 = c.Value;
                        if (c.MoveNext())
                        {
                            // Saved before the keyword choice. Restore returns here if the action
                            // after a matched keyword fails, so DELETE can be tested on the same
                            // token.
                            c.Save();
                            i &= ~((uint)1);
                            if (!(c.Value != null&&c.Value.MλMatch(Tokens._UPDATE,this,RObjectType.Empty)))
                            {
                                MλFailed(c.Value);
                                goto ContChoice4;
                            }
                            MλMatched(c.Value);
                            // Shared continuation for both keywords. n1 takes the matched UPDATE
                            // or DELETE token, and the referential action is parsed next.
                            ContMainLoop4:
                            n1 = c.Value;
                            c.Save();
                            
                            
                            n2= ReferentialAction(c.CreateFragment());
                            if (MatcherOps.MλIsFail(n2))
                            {
                                c.Rollback();
                            }
                            else
                            {
                                c.Sync();
                                c.Commit();
                            
                                
                                n3 = n2;
                                goto lb__26;
                            
                            }
                            // The action after the keyword failed, so the cursor goes back to the
                            // keyword token. The DELETE test then runs if it has not been tried
                            // yet, as when UPDATE matched but no action followed.
                            c.Restore();
                            // Trace for "ON DELETE CASCADE": UPDATE fails and jumps here, bit 0 is
                            // set and DELETE matches, jumping to ContMainLoop4. ReferentialAction
                            // then parses CASCADE. If DELETE's action also fails, bit 0 is already
                            // set and the Rollback below runs.
                            ContChoice4:
                            if ((i & 1) ==0)
                            {
                                i|= 1;
                                if (!(c.Value != null&&c.Value.MλMatch(Tokens._DELETE,this,RObjectType.Empty)))
                                {
                                    MλFailed(c.Value);
                                }
                                else
                                {
                                    MλMatched(c.Value);
                                    goto ContMainLoop4;
                                }
                            
                            }
                            
                            c.Rollback();
                        
                        }
                    
                    }
                
                }
                c.Reset(r);
                goto lb__28;
                
            }
            lb__26:
            c.SyncParent();
            // n0 is the ON token, n1 the UPDATE or DELETE token, and n3 the parsed referential
            // action.
            return CreateUpdateDeleteRule(n0,n1,n3);
            lb__28:
            ;
            return null;
        }
        #endregion
    }
    #endregion
}
