/*
 * Parses six SQL value-expression forms from a token fragment: CASE expressions, TREAT(expr AS
 * name), NEW name followed by an argument list, the DEFAULT keyword, parenthesized comma-separated
 * expressions, and POSITION(expr [USING expr]). Each rule opens a cursor over its fragment with
 * MλAlloc, records the starting RootIndex and matches tokens left to right, handing each sub-rule
 * such as Expression, Name, CaseOption or ArgumentList a child fragment created at the current
 * cursor position. Each Save is closed by Sync plus Commit when the sub-rule succeeds, or by
 * Rollback when it fails. A failed rule resets the cursor to the recorded index and returns null.
 * A successful rule calls SyncParent and passes the captured tokens and subtrees to a Create*
 * factory.
 */
namespace Miberia.AnsiSql.Parser
{
    using System;
    using System.Collections.Generic;
    using Zenletia.Matchine.Runtime;
    
    using Zenletia.Matchine.Runtime.Matcher;
    using Zenletia.Parsers.Coco;
    using Zenletia.Common.Tools.Parser;
    using Zenletia.Matchine.Runtime.Collections;
    using Miberia.AnsiSql.AST;
    
    using IPath = System.Collections.Immutable.ImmutableArray<System.Int32>;
    using Zenletia.Common;
    
    #pragma warning disable 472, 1634
    
    public partial class SqlParser : BaseParser<SqlSource>, ISqlParser
    {
        
        /// <summary>
        /// Wraps a single CaseExpr attempt and widens the result to SqlExpr. It returns null when
        /// no CASE expression starts at the fragment, so callers can try other alternatives from
        /// the same position.
        /// </summary>
        protected virtual SqlExpr CaseSpecification( in Fragment<Token> s )
        {
            CursorForFragment<Token> cursor_01;
            Int32 old_position_01;
            SqlCaseExpr m_SqlCaseExpr_01 = default(SqlCaseExpr);
            SqlCaseExpr n_SqlCaseExpr_01 = default(SqlCaseExpr);
            SqlExpr d_SqlExpr_01 = default(SqlExpr);
            SqlExpr dyn_01 = default(SqlExpr);
            // When MλAlloc yields no cursor, the method skips all matching and returns null
            // through _l__2.
            if( s.MλAlloc( out cursor_01 ) )
            {
                // The starting index is kept so a failed attempt can put the cursor back exactly
                // where it began.
                old_position_01 = cursor_01.c.RootIndex;
                {
                    cursor_01.c.Save();
                    {
                        Fragment<Token> CaseExpr100_UnaryNode = cursor_01.c.CreateFragment();
                        // CaseExpr is given a fresh child fragment, so whatever it consumes is
                        // only taken into this cursor by the Sync that follows a success.
                        m_SqlCaseExpr_01 = this.CaseExpr( CaseExpr100_UnaryNode );
                    }
                    if( MatcherOps.MλIsFail( m_SqlCaseExpr_01 ) )
                    {
                        cursor_01.c.Rollback();
                    }
                    else
                    {
                        // Sync runs before Commit so that the tokens consumed by the child
                        // fragment are applied to this cursor before the save point is discarded.
                        cursor_01.c.Sync();
                        cursor_01.c.Commit();
                        n_SqlCaseExpr_01 = m_SqlCaseExpr_01;
                        goto _l__1;
                    }
                }
                // Only the failure path reaches this Reset, because the success branch jumps over
                // it to _l__1.
                cursor_01.c.Reset( old_position_01 );
            }
            goto _l__2;
        _l__1:
            cursor_01.c.SyncParent();
            // The CaseExpr result passes through two locals unchanged, so on success the returned
            // value is the same SqlCaseExpr instance.
            d_SqlExpr_01 = n_SqlCaseExpr_01;
            dyn_01 = d_SqlExpr_01;
            goto _l__3;
        _l__2:
            dyn_01 = null;
        _l__3:
            return dyn_01;
        }
        
        /// <summary>
        /// Entry point for CASE parsing. It always delegates to CaseExprDeepRecursionValidation, so
        /// callers such as CaseSpecification go through that check rather than calling CaseExprRule
        /// directly.
        /// </summary>
        protected SqlCaseExpr CaseExpr( in Fragment<Token> s )
        {
            {
                return this.CaseExprDeepRecursionValidation( s );
            }
        }
        
        /// <summary>
        /// Matches CASE [operand] CaseOption+ END in up to two passes. The first pass parses an
        /// operand Expression right after CASE. If that fails, or no options and END follow it, the
        /// cursor is restored to just after CASE and a second pass runs without an operand. Two
        /// bits of OText_01 drive this: bit 1 means at least one option matched in the current
        /// pass, and bit 2 means the operand-less pass has already been tried.
        /// </summary>
        protected virtual SqlCaseExpr CaseExprRule( in Fragment<Token> s )
        {
            CursorForFragment<Token> cursor_01;
            UInt32 OText_01 = 0;
            Int32 old_position_01;
            Token d_Token_01 = default(Token);
            SqlExpr m_SqlExpr_01 = default(SqlExpr);
            SqlExpr n_SqlExpr_01 = default(SqlExpr);
            SqlCaseOption m_Single_SqlCaseOption_01 = default(SqlCaseOption);
            IList<SqlCaseOption> n_Single_SqlCaseOption_01 = default(IList<SqlCaseOption>);
            Token o_Token_01 = default(Token);
            SqlExpr lhs_01 = default(SqlExpr);
            Int32 aux_cast_to_int32_01 = 0;
            // Holds the operand's value before any attempt, which is null here, so the retry can
            // clear an operand that the first pass had set.
            SqlExpr lhs_initial_expr_01 = lhs_01;
            if( s.MλAlloc( out cursor_01 ) )
            {
                old_position_01 = cursor_01.c.RootIndex;
                if( cursor_01.c.MoveNext() )
                {
                    // When the current token is null, the test checks the expected token object's
                    // own type instead of calling MλMatch. The same pattern is used for every
                    // keyword and punctuation check below.
                    if( ((cursor_01.c.Value == null) ? (Tokens._CASE is RObjectType) : cursor_01.c.Value.MλMatch<RObjectType>(Tokens._CASE, this, default(RObjectType))) )
                    {
                        this.MλMatched( cursor_01.c.Value );
                        d_Token_01 = cursor_01.c.Value;
                        // This save point, taken just after CASE, is the one that the retry
                        // Restore at _l1_fail returns to.
                        cursor_01.c.Save();
                        // 4294967293U is every bit except 2, so this clears the "retry done" flag
                        // before the first pass starts.
                        OText_01 = OText_01 & 4294967293U;
                        lhs_initial_expr_01 = lhs_01;
                        {
                            cursor_01.c.Save();
                            {
                                Fragment<Token> dataExpr_UnaryNode = cursor_01.c.CreateFragment();
                                m_SqlExpr_01 = this.Expression( dataExpr_UnaryNode );
                            }
                            if( MatcherOps.MλIsFail( m_SqlExpr_01 ) )
                            {
                                cursor_01.c.Rollback();
                                // A missing operand is not final: the jump goes to _l1_fail, which
                                // starts the operand-less pass.
                                goto _l1_fail;
                            }
                            else
                            {
                                cursor_01.c.Sync();
                                cursor_01.c.Commit();
                                lhs_01 = m_SqlExpr_01;
                            }
                        }
                    // Both passes resume here. The first pass arrives by falling through, and the
                    // second arrives by goto with lhs_01 reset.
                    _l2_inner:
                        OText_01 = OText_01 & 4294967294U;
                        // The count is taken before the loop, so a pass that adds nothing still
                        // has a defined length to pass to SetLength.
                        aux_cast_to_int32_01 = ((n_Single_SqlCaseOption_01 == null) ? 0 : n_Single_SqlCaseOption_01.Count);
                        // Options are consumed greedily until CaseOption fails. Its failed attempt
                        // is rolled back, so the cursor stays right after the last good option.
                        for( ; ; )
                        {
                            cursor_01.c.Save();
                            {
                                Fragment<Token> CaseOption201_UnaryNode = cursor_01.c.CreateFragment();
                                m_Single_SqlCaseOption_01 = this.CaseOption( CaseOption201_UnaryNode );
                            }
                            if( MatcherOps.MλIsFail( m_Single_SqlCaseOption_01 ) )
                            {
                                cursor_01.c.Rollback();
                                break;
                            }
                            else
                            {
                                cursor_01.c.Sync();
                                cursor_01.c.Commit();
                                // AddBinding appends the option to n_Single_SqlCaseOption_01 by
                                // ref, and the loop then records the new count and sets bit 1.
                                MatcherOps.AddBinding( ref n_Single_SqlCaseOption_01, m_Single_SqlCaseOption_01 );
                                OText_01 = OText_01 | 1U;
                                aux_cast_to_int32_01 = ((n_Single_SqlCaseOption_01 == null) ? 0 : n_Single_SqlCaseOption_01.Count);
                            }
                        }
                        // Requires at least one CaseOption. With zero options the code skips END
                        // and falls into _l1_fail, so "CASE x END" fails in both passes.
                        if( ((OText_01 & 1U) != 0) ? true : false )
                        {
                            // The list is trimmed to the count recorded in aux_cast_to_int32_01,
                            // which is the number of entries after the last successful AddBinding.
                            MatcherOps.SetLength( n_Single_SqlCaseOption_01, aux_cast_to_int32_01 );
                            if( (cursor_01.c.MoveNext()) ? true : false )
                            {
                                if( ((cursor_01.c.Value == null) ? (Tokens._END_ is RObjectType) : cursor_01.c.Value.MλMatch<RObjectType>(Tokens._END_, this, default(RObjectType))) )
                                {
                                    this.MλMatched( cursor_01.c.Value );
                                    o_Token_01 = cursor_01.c.Value;
                                    // Once END is matched the rule is complete, and control leaves
                                    // through _l3_succ without closing the save point taken after
                                    // CASE.
                                    goto _l3_succ;
                                }
                                else
                                {
                                    this.MλFailed( cursor_01.c.Value );
                                }
                            }
                        }
                    // Reached when the operand, the options or END fails. For "CASE x WHEN 1 THEN
                    // 2 END" the first pass succeeds and this label is never reached. When the
                    // first pass fails, bit 2 is still clear, so one operand-less retry is made.
                    _l1_fail:
                        if( ((OText_01 & 2U) == 0) ? true : false )
                        {
                            OText_01 = OText_01 | 2U;
                            // Restore rewinds to the save point taken after CASE, and resetting
                            // lhs_01 makes the second pass produce a CASE with no operand.
                            cursor_01.c.Restore();
                            lhs_01 = lhs_initial_expr_01;
                            goto _l2_inner;
                        }
                        // Both passes have failed, so the save point taken after CASE is dropped
                        // before the cursor Reset below.
                        cursor_01.c.Rollback();
                    }
                    else
                    {
                        this.MλFailed( cursor_01.c.Value );
                    }
                }
                cursor_01.c.Reset( old_position_01 );
            }
            goto _l3_end;
        _l3_succ:
            cursor_01.c.SyncParent();
            // lhs_01 is null when the operand-less pass succeeded. The CASE and END tokens are
            // passed as well, presumably for source positions.
            return CreateCaseExpr( d_Token_01 , lhs_01 , n_Single_SqlCaseOption_01 , o_Token_01 );
        _l3_end:
            return null;
        }
        
        /// <summary>
        /// Matches the strict sequence TREAT ( Expression AS Name ) with no optional parts. Any
        /// token or sub-rule mismatch falls through to the Reset and returns null.
        /// </summary>
        protected virtual SqlExpr TreatExpression( in Fragment<Token> s )
        {
            CursorForFragment<Token> cursor_01;
            Int32 old_position_01;
            Token d_Token_01 = default(Token);
            Token o_Token_01 = default(Token);
            SqlExpr m_SqlExpr_01 = default(SqlExpr);
            SqlExpr o_SqlExpr_01 = default(SqlExpr);
            Token m_Token_01 = default(Token);
            SqlName m_SqlName_01 = default(SqlName);
            SqlName o_SqlName_01 = default(SqlName);
            Token p_Token_01 = default(Token);
            if( s.MλAlloc( out cursor_01 ) )
            {
                old_position_01 = cursor_01.c.RootIndex;
                if( (cursor_01.c.MoveNext()) ? true : false )
                {
                    // A wrong first token is reported through MλFailed at the matching else
                    // branch, then the cursor is reset.
                    if( ((cursor_01.c.Value == null) ? (Tokens._TREAT is RObjectType) : cursor_01.c.Value.MλMatch<RObjectType>(Tokens._TREAT, this, default(RObjectType))) )
                    {
                        this.MλMatched( cursor_01.c.Value );
                        d_Token_01 = cursor_01.c.Value;
                        if( (cursor_01.c.MoveNext()) ? true : false )
                        {
                            if( ((cursor_01.c.Value == null) ? (Tokens._LPAR is RObjectType) : cursor_01.c.Value.MλMatch<RObjectType>(Tokens._LPAR, this, default(RObjectType))) )
                            {
                                this.MλMatched( cursor_01.c.Value );
                                o_Token_01 = cursor_01.c.Value;
                                // The save point covers only the inner expression, so a failed
                                // Expression rolls back just what it consumed before the outer
                                // Reset.
                                cursor_01.c.Save();
                                {
                                    Fragment<Token> Expression1003_BinaryNode = cursor_01.c.CreateFragment();
                                    m_SqlExpr_01 = this.Expression( Expression1003_BinaryNode );
                                }
                                if( MatcherOps.MλIsFail( m_SqlExpr_01 ) )
                                {
                                    // After this Rollback there is no retry, and control drops to
                                    // the Reset at the end of the method.
                                    cursor_01.c.Rollback();
                                }
                                else
                                {
                                    cursor_01.c.Sync();
                                    cursor_01.c.Commit();
                                    o_SqlExpr_01 = m_SqlExpr_01;
                                    if( (cursor_01.c.MoveNext()) ? true : false )
                                    {
                                        if( ((cursor_01.c.Value == null) ? (Tokens._AS is RObjectType) : cursor_01.c.Value.MλMatch<RObjectType>(Tokens._AS, this, default(RObjectType))) )
                                        {
                                            this.MλMatched( cursor_01.c.Value );
                                            m_Token_01 = cursor_01.c.Value;
                                            // AS is matched as a token first, and only then does
                                            // Name get its own child fragment and save point.
                                            cursor_01.c.Save();
                                            {
                                                Fragment<Token> Name1005_UnaryNode = cursor_01.c.CreateFragment();
                                                m_SqlName_01 = this.Name( Name1005_UnaryNode );
                                            }
                                            if( MatcherOps.MλIsFail( m_SqlName_01 ) )
                                            {
                                                cursor_01.c.Rollback();
                                            }
                                            else
                                            {
                                                cursor_01.c.Sync();
                                                cursor_01.c.Commit();
                                                o_SqlName_01 = m_SqlName_01;
                                                if( (cursor_01.c.MoveNext()) ? true : false )
                                                {
                                                    if( ((cursor_01.c.Value == null) ? (Tokens._RPAR is RObjectType) : cursor_01.c.Value.MλMatch<RObjectType>(Tokens._RPAR, this, default(RObjectType))) )
                                                    {
                                                        this.MλMatched( cursor_01.c.Value );
                                                        p_Token_01 = cursor_01.c.Value;
                                                        // Success requires the closing parenthesis directly
                                                        // after the name. Anything else, including running
                                                        // out of tokens, fails the whole TREAT expression.
                                                        goto _l0_succ;
                                                    }
                                                    else
                                                    {
                                                        this.MλFailed( cursor_01.c.Value );
                                                    }
                                                }
                                            }
                                        }
                                        else
                                        {
                                            this.MλFailed( cursor_01.c.Value );
                                        }
                                    }
                                }
                            }
                            else
                            {
                                this.MλFailed( cursor_01.c.Value );
                            }
                        }
                    }
                    else
                    {
                        this.MλFailed( cursor_01.c.Value );
                    }
                }
                cursor_01.c.Reset( old_position_01 );
            }
            goto _l1_end;
        _l0_succ:
            cursor_01.c.SyncParent();
            // All six pieces are passed, including the TREAT, parenthesis and AS tokens.
            return CreateTreatExpr( d_Token_01 , o_Token_01 , o_SqlExpr_01 , m_Token_01 , o_SqlName_01 , p_Token_01 );
        _l1_end:
            return null;
        }
    
        /// <summary>
        /// Matches NEW Name ArgumentList. The name and the argument list are both required here,
        /// because a failure in either one rolls back and fails the rule.
        /// </summary>
        protected virtual SqlExpr NewExpression( in Fragment<Token> s )
        {
            CursorForFragment<Token> cursor_01;
            Int32 old_position_01;
            Token d_Token_01 = default(Token);
            SqlName m_SqlName_01 = default(SqlName);
            SqlName o_SqlName_01 = default(SqlName);
            SqlArgumentList m_SqlArgumentList_01 = default(SqlArgumentList);
            SqlArgumentList nullable_ArgList_01 = default(SqlArgumentList);
            if( s.MλAlloc( out cursor_01 ) )
            {
                old_position_01 = cursor_01.c.RootIndex;
                if( (cursor_01.c.MoveNext()) ? true : false )
                {
                    if( ((cursor_01.c.Value == null) ? (Tokens._NEW is RObjectType) : cursor_01.c.Value.MλMatch<RObjectType>(Tokens._NEW, this, default(RObjectType))) )
                    {
                        this.MλMatched( cursor_01.c.Value );
                        d_Token_01 = cursor_01.c.Value;
                        cursor_01.c.Save();
                        {
                            Fragment<Token> Name1015_UnaryNode = cursor_01.c.CreateFragment();
                            m_SqlName_01 = this.Name( Name1015_UnaryNode );
                        }
                        if( MatcherOps.MλIsFail( m_SqlName_01 ) )
                        {
                            cursor_01.c.Rollback();
                        }
                        else
                        {
                            cursor_01.c.Sync();
                            cursor_01.c.Commit();
                            o_SqlName_01 = m_SqlName_01;
                            // A second save point is opened only after the name is committed, so a
                            // failing ArgumentList undoes only the argument tokens before the full
                            // Reset.
                            cursor_01.c.Save();
                            {
                                Fragment<Token> ArgumentList1016_UnaryNode = cursor_01.c.CreateFragment();
                                m_SqlArgumentList_01 = this.ArgumentList( ArgumentList1016_UnaryNode );
                            }
                            if( MatcherOps.MλIsFail( m_SqlArgumentList_01 ) )
                            {
                                cursor_01.c.Rollback();
                            }
                            else
                            {
                                cursor_01.c.Sync();
                                cursor_01.c.Commit();
                                // This is the only path that assigns nullable_ArgList_01, and it
                                // leads directly to success. The factory therefore always receives
                                // the parsed list.
                                nullable_ArgList_01 = m_SqlArgumentList_01;
                                goto _l0_succ;
                            }
                        }
                    }
                    else
                    {
                        this.MλFailed( cursor_01.c.Value );
                    }
                }
                cursor_01.c.Reset( old_position_01 );
            }
            goto _l1_end;
        _l0_succ:
            cursor_01.c.SyncParent();
            // CreateNewExpr receives the NEW token, the type name and the argument list.
            return this.CreateNewExpr( d_Token_01 , o_SqlName_01 , nullable_ArgList_01 );
        _l1_end:
            return null;
        }

        /// <summary>
        /// Recognises the lone DEFAULT keyword as an expression. It consumes exactly one token and
        /// needs no save points, because there is no sub-rule to undo.
        /// </summary>
        protected virtual SqlExpr DefaultKeywordExpr( in Fragment<Token> s )
        {
            CursorForFragment<Token> cursor_01;
            Int32 old_position_01;
            Token d_Token_01 = default(Token);
            if( s.MλAlloc( out cursor_01 ) )
            {
                old_position_01 = cursor_01.c.RootIndex;
                if( (cursor_01.c.MoveNext()) ? true : false )
                {
                    if( ((cursor_01.c.Value == null) ? (Tokens._DEFAULT is RObjectType) : cursor_01.c.Value.MλMatch<RObjectType>(Tokens._DEFAULT, this, default(RObjectType))) )
                    {
                        this.MλMatched( cursor_01.c.Value );
                        d_Token_01 = cursor_01.c.Value;
                        goto _l0_succ;
                    }
                    else
                    {
                        this.MλFailed( cursor_01.c.Value );
                    }
                }
                cursor_01.c.Reset( old_position_01 );
            }
            goto _l1_end;
        _l0_succ:
            cursor_01.c.SyncParent();
            // Only the DEFAULT token is passed, because the expression has no other parts.
            return this.CreateDefaultKeywordExpr( d_Token_01 );
        _l1_end:
            return null;
        }

        /// <summary>
        /// Entry point for parenthesized value lists. It always delegates to
        /// ParenthesizedValueExprDeepRecursionValidation, in the same way CaseExpr does.
        /// </summary>
        protected SqlExpr ParenthesizedValueExpression( in Fragment<Token> s )
        {
            {
                return this.ParenthesizedValueExprDeepRecursionValidation( s );
            }
        }
        
        /// <summary>
        /// Matches ( Expression {, Expression} ) through the shared Seq helper and then requires
        /// the closing parenthesis. The element list and the auxiliary token list that Seq fills
        /// are both handed to CreateParenthesizedExpr.
        /// </summary>
        protected virtual SqlExpr ParenthesizedValueExpressionRule( in Fragment<Token> s )
        {
            CursorForFragment<Token> cursor_01;
            Int32 old_position_01;
            Token start_01 = default(Token);
            IList<SqlExpr> argList_01 = default(IList<SqlExpr>);
            IList<Token> __auxList_01 = default(IList<Token>);
            Token end_01 = default(Token);
            if( s.MλAlloc( out cursor_01 ) )
            {
                old_position_01 = cursor_01.c.RootIndex;
                if( (cursor_01.c.MoveNext()) ? true : false )
                {
                    if( ((cursor_01.c.Value == null) ? (Tokens._LPAR is RObjectType) : cursor_01.c.Value.MλMatch<RObjectType>(Tokens._LPAR, this, default(RObjectType))) )
                    {
                        this.MλMatched( cursor_01.c.Value );
                        start_01 = cursor_01.c.Value;
                        cursor_01.c.Save();
                        {
                            // Seq takes this fragment by ref, so it can consume the element
                            // sequence inside it before the cursor syncs.
                            Fragment<Token> L21660 = (cursor_01.c).CreateFragment();
                            // Each element is parsed by Expression through the delegate, with
                            // Tokens._COMMA as the separator. ColumnsValuesRecovery and
                            // SqlArgument.Factory are passed through, and argList_01 and
                            // __auxList_01 are filled by ref.
                            if( (((this.Seq<SqlExpr, SqlParser, SqlArgument>( this, ref L21660 , new BaseParser.SequenceElementParser<SqlExpr, SqlParser>( delegate(SqlParser p, Fragment<Token> s2)
                                    {
                                        return (p.Expression( s2 ));
                                    } ), Tokens._COMMA, ColumnsValuesRecovery, SqlArgument.Factory, ref argList_01, ref __auxList_01 , false, 0 , Int32.MaxValue  )) is true) ? true : false) )
                            {
                                cursor_01.c.Sync();
                                cursor_01.c.Commit();
                                if( (cursor_01.c.MoveNext()) ? true : false )
                                {
                                    if( ((cursor_01.c.Value == null) ? (Tokens._RPAR is RObjectType) : cursor_01.c.Value.MλMatch<RObjectType>(Tokens._RPAR, this, default(RObjectType))) )
                                    {
                                        this.MλMatched( cursor_01.c.Value );
                                        end_01 = cursor_01.c.Value;
                                        goto _l0_succ;
                                    }
                                    else
                                    {
                                        // When the token after the list is not ")", it is reported
                                        // and the rule fails. The Seq result was already
                                        // committed, but the final Reset still rewinds everything.
                                        this.MλFailed( cursor_01.c.Value );
                                    }
                                }
                            }
                            else
                            {
                                cursor_01.c.Rollback();
                            }
                        }
                    }
                    else
                    {
                        this.MλFailed( cursor_01.c.Value );
                    }
                }
                cursor_01.c.Reset( old_position_01 );
            }
            goto _l1_end;
        _l0_succ:
            cursor_01.c.SyncParent();
            // CreateParenthesizedExpr receives both parenthesis tokens, the parsed expressions and
            // the auxiliary token list collected by Seq.
            return this.CreateParenthesizedExpr( start_01 , argList_01 , __auxList_01 , end_01 );
        _l1_end:
            return null;
        }

        /// <summary>
        /// Matches POSITION ( Expression [USING Expression] ). The optional USING clause is tried
        /// first. If it is absent or broken, the cursor is restored to just after the search
        /// expression and only ")" is expected. Bit 1 of OText_01 marks that the optional clause
        /// has been settled, either skipped or already retried, so the fallback runs at most once.
        /// </summary>
        protected virtual SqlPositionExpression PositionExpression( in Fragment<Token> s )
        {
            CursorForFragment<Token> cursor_01;
            UInt32 OText_01 = 0;
            Int32 old_position_01;
            Token d_Token_01 = default(Token);
            Token m_Token_01 = default(Token);
            SqlExpr m_SqlExpr_01 = default(SqlExpr);
            SqlExpr searchString_01 = default(SqlExpr);
            Token m_Token_01_01 = default(Token);
            SqlExpr m_SqlExpr_01_01 = default(SqlExpr);
            SqlExpr n_SqlExpr_01 = default(SqlExpr);
            Token e_Token_01 = default(Token);
            // Holds the values of the USING token and expression from before the optional attempt,
            // so the fallback can restore them to their defaults.
            bc<SqlExpr, Token> auxForNullableList_100_bc_01 = default(bc< SqlExpr, Token>);
            if( s.MλAlloc( out cursor_01 ) )
            {
                old_position_01 = cursor_01.c.RootIndex;
                if( (cursor_01.c.MoveNext()) ? true : false )
                {
                    if( ((cursor_01.c.Value == null) ? (Tokens._POSITION is RObjectType) : cursor_01.c.Value.MλMatch<RObjectType>(Tokens._POSITION, this, default(RObjectType))) )
                    {
                        this.MλMatched( cursor_01.c.Value );
                        d_Token_01 = cursor_01.c.Value;
                        if( (cursor_01.c.MoveNext()) ? true : false )
                        {
                            if( ((cursor_01.c.Value == null) ? (Tokens._LPAR is RObjectType) : cursor_01.c.Value.MλMatch<RObjectType>(Tokens._LPAR, this, default(RObjectType))) )
                            {
                                this.MλMatched( cursor_01.c.Value );
                                m_Token_01 = cursor_01.c.Value;
                                cursor_01.c.Save();
                                {
                                    Fragment<Token> searchExpression1011_UnaryNode = cursor_01.c.CreateFragment();
                                    m_SqlExpr_01 = this.Expression( searchExpression1011_UnaryNode );
                                }
                                if( MatcherOps.MλIsFail( m_SqlExpr_01 ) )
                                {
                                    cursor_01.c.Rollback();
                                }
                                else
                                {
                                    cursor_01.c.Sync();
                                    cursor_01.c.Commit();
                                    searchString_01 = m_SqlExpr_01;
                                    // This save point marks the spot right after the search
                                    // expression, and it is where the fallback Restore returns.
                                    cursor_01.c.Save();
                                    // With no token left, the optional clause is marked as
                                    // settled. The ")" check that follows also finds no token, so
                                    // the rule then fails at _l1_fail.
                                    if( !((cursor_01.c.MoveNext()) ? true : false) )
                                    {
                                        OText_01 = OText_01 | 1U;
                                    }
                                    else
                                    {
                                        OText_01 = OText_01 & 4294967294U;
                                        // The snapshot is taken while n_SqlExpr_01 and
                                        // m_Token_01_01 still hold their defaults, so a
                                        // half-parsed USING clause can be undone.
                                        auxForNullableList_100_bc_01 = new bc<SqlExpr, Token>( n_SqlExpr_01 , m_Token_01_01 );
                                        if( ((cursor_01.c.Value == null) ? (Tokens._USING is RObjectType) : cursor_01.c.Value.MλMatch<RObjectType>(Tokens._USING, this, default(RObjectType))) )
                                        {
                                            this.MλMatched( cursor_01.c.Value );
                                            m_Token_01_01 = cursor_01.c.Value;
                                            cursor_01.c.Save();
                                            {
                                                Fragment<Token> charsExpression1011_UnaryNode = cursor_01.c.CreateFragment();
                                                m_SqlExpr_01_01 = this.Expression( charsExpression1011_UnaryNode );
                                            }
                                            if( MatcherOps.MλIsFail( m_SqlExpr_01_01 ) )
                                            {
                                                cursor_01.c.Rollback();
                                                goto _l1_fail;
                                            }
                                            else
                                            {
                                                cursor_01.c.Sync();
                                                cursor_01.c.Commit();
                                                n_SqlExpr_01 = m_SqlExpr_01_01;
                                            }
                                        }
                                        else
                                        {
                                            // For "POSITION(a)", the ")" lands here as a non-USING
                                            // token. Control goes to _l1_fail, which rewinds and
                                            // then accepts ")" at _l0_opt0.
                                            this.MλFailed( cursor_01.c.Value );
                                            goto _l1_fail;
                                        }
                                    }
                                // Both routes continue here: the one after a complete USING clause
                                // and the fallback after the optional clause was skipped.
                                _l0_opt0:
                                    if( (cursor_01.c.MoveNext()) ? true : false )
                                    {
                                        if( ((cursor_01.c.Value == null) ? (Tokens._RPAR is RObjectType) : cursor_01.c.Value.MλMatch<RObjectType>(Tokens._RPAR, this, default(RObjectType))) )
                                        {
                                            this.MλMatched( cursor_01.c.Value );
                                            e_Token_01 = cursor_01.c.Value;
                                            goto _l3_succ;
                                        }
                                        else
                                        {
                                            this.MλFailed( cursor_01.c.Value );
                                        }
                                    }
                                // Reached when USING, its expression or the closing ")" fails. On
                                // the first visit bit 1 is clear, so the cursor rewinds and
                                // control returns to _l0_opt0 without the USING part. On a second
                                // visit the rule gives up.
                                _l1_fail:
                                    if( ((OText_01 & 1U) == 0) ? true : false )
                                    {
                                        // Restore returns to the point saved after the search
                                        // expression, and bit 1 is set so this branch cannot loop.
                                        cursor_01.c.Restore();
                                        OText_01 = OText_01 | 1U;
                                        n_SqlExpr_01 = auxForNullableList_100_bc_01.unit;
                                        m_Token_01_01 = auxForNullableList_100_bc_01.us;
                                        goto _l0_opt0;
                                    }
                                    // Once the fallback has also failed, the save point is dropped
                                    // before the outer Reset.
                                    cursor_01.c.Rollback();
                                }
                            }
                            else
                            {
                                this.MλFailed( cursor_01.c.Value );
                            }
                        }
                    }
                    else
                    {
                        this.MλFailed( cursor_01.c.Value );
                    }
                }
                cursor_01.c.Reset( old_position_01 );
            }
            goto _l2_end;
        _l3_succ:
            cursor_01.c.SyncParent();
            // The USING token and its expression keep their default values when the clause was
            // absent, so the factory can tell the one-argument form apart.
            return CreatePostionExpression( d_Token_01 , m_Token_01 , searchString_01 , m_Token_01_01 , n_SqlExpr_01 , e_Token_01 );
        _l2_end:
            return null;
        }
    }
}
